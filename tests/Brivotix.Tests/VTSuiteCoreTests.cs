using System.IO;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;
using Xunit;

namespace Brivotix.Tests
{
    // What the service's and the configurator's tests don't reach: their settings and users load
    // and sign in through the same paths.
    public class VTSuiteCoreTests
    {
        [Fact]
        public void ConfigLoadRefusesAMissingFile()
        {
            Assert.False(new Config(Path.GetTempFileName() + ".missing").Load());
        }

        [Fact]
        public void AnInactiveUserIsRefused()
        {
            PoolManager pool = Vts.Pool();
            User user = Vts.NewUser(pool, 1, 1, false);
            user.Status = Status.INACTIVE;
            Assert.True(user.Update());
            User inactive = new User(user.UserName, "", pool, Vts.Logger);
            Assert.False(inactive.ValidateUser(new Domain { Name = "LOCAL" }, "", false, AuthenticationType.Simple, "", "", "", ActiveDirectoryType.AD_MS, null, ""));
            Assert.Equal(User.INACTIVE, inactive.ErrorCode);
        }
    }
}
