using System;
using System.IO;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;
using Xunit;

namespace Brivotix.Tests
{
    public class VTSuiteCoreTests
    {
        [Fact]
        public void ConfigLoadReadsSettingsServersPoolAndCategories()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, @"<Configuration><IPServer>127.0.0.1</IPServer><PortServer>60999</PortServer>
                <Log>yes</Log><Demo>no</Demo><Authentication>1</Authentication><PlaceToAuthenticate>1</PlaceToAuthenticate>
                <GroupsLDAP>1</GroupsLDAP><Secure>yes</Secure><ActiveDirectoryType>0</ActiveDirectoryType><ConnectionsToDatabase>1</ConnectionsToDatabase>
                <Servers><Server><Name>DC1</Name><Address>127.0.0.1</Address><User>cn=reader</User><Password>c2VjcmV0</Password><LoginType>DN</LoginType>
                  <Domains><Domain><Name>BRIVOTIX</Name><Path>LDAP://127.0.0.1:3890/dc=brivotix,dc=local</Path></Domain>
                           <Domain><Name>SALES</Name><Path>LDAP://127.0.0.1:3890/dc=sales,dc=local</Path></Domain></Domains></Server></Servers>
                </Configuration>");
            Config config = new Config(file);
            Assert.True(config.Load());
            Assert.Equal("127.0.0.1:60999", config.LocalEndPoint.ToString());
            Assert.True(config.ModeLog);
            Assert.False(config.ModeDemo);
            Assert.Equal(AuthenticationType.Secure, config.TypeAuthentication);
            Assert.Equal(PlaceToAuthenticate.Network, config.PlaceToAuthenticate);
            Assert.Equal(Status.ACTIVE, config.GroupsLDAP);
            Assert.True(config.SecureMethod);
            Assert.Equal(1, config.Connections.getCount());
            Assert.Equal("DC1\\BRIVOTIX;DC1\\SALES", config.Servers.ToString());
            ServerAD server = config.Servers.GetServerByName("dc1");
            Assert.Equal("secret", server.ActiveDirectoryPassword);
            Assert.Equal("LDAP://127.0.0.1:3890/dc=sales,dc=local", server.Domains.GetDomainByName("SALES").Path);
            Assert.Null(config.Servers.GetServerByName("other"));
            Assert.Equal("C001,5|C002,15|C003,30|C004,100|", config.Category);
            Assert.False(new Config(file + ".missing").Load());
        }

        [Fact]
        public void UserIsCreatedLoadedCheckedUpdatedAndDeleted()
        {
            PoolManager pool = Vts.Pool();
            string name = Vts.Unique("user");
            User user = new User(-1, pool, Vts.Logger);
            user.UserName = name;
            user.GroupId = 2;
            user.CardID = name + "card";
            user.FlagNeedPassword = true;
            user.CanPrint = true;
            user.CurrentQuotaPrint = 50;
            user.SetPassword("first");
            user.SetPinID(name + "pin");
            Assert.True(user.Create());
            Assert.True(user.UserId > 2);

            User byName = new User(name, "", pool, Vts.Logger);
            Assert.True(byName.Load());
            Assert.Equal(user.UserId, byName.UserId);
            Assert.Equal("Users", byName.GroupDescription);
            Assert.Equal("admin", byName.CreateUser);
            Assert.Equal(name, new User(user.UserId, pool, Vts.Logger).UserName);
            User byCard = new User("", "", pool, Vts.Logger) { CardID = name + "card" };
            Assert.True(byCard.LoadByCardID());
            Assert.Equal(name, byCard.UserName);
            User other = new User(-1, pool, Vts.Logger);
            Assert.True(other.existUserName(name));
            Assert.True(other.existCardID(name + "card"));
            Assert.True(other.existPinID(name + "pin"));
            Assert.False(byName.existUserName(name));
            other.SetPinID(name + "pin");
            Assert.True(other.LoadByPinID());
            Assert.Equal(name, other.UserName);

            Domain domain = new Domain { Name = "LOCAL" };
            Assert.True(new User(name, "first", pool, Vts.Logger).ValidateUser(domain, "first", false, AuthenticationType.Simple, "", "", "", ActiveDirectoryType.AD_MS, null, ""));
            User wrong = new User(name, "", pool, Vts.Logger);
            Assert.False(wrong.ValidateUser(domain, "second", false, AuthenticationType.Simple, "", "", "", ActiveDirectoryType.AD_MS, null, ""));
            Assert.Equal(User.WRONG_PASSWORD, wrong.ErrorCode);

            Assert.False(new User(name, "bad", pool, Vts.Logger) { UserId = user.UserId }.updatePassword("second"));
            User changing = new User(name, "first", pool, Vts.Logger);
            Assert.True(changing.Load());
            Assert.True(changing.updatePassword("second"));
            Assert.True(new User(name, "", pool, Vts.Logger).ValidateUser(domain, "second", false, AuthenticationType.Simple, "", "", "", ActiveDirectoryType.AD_MS, null, ""));

            byName.Status = Status.INACTIVE;
            byName.Surname = "Changed";
            Assert.True(byName.Update());
            User inactive = new User(name, "", pool, Vts.Logger);
            Assert.False(inactive.ValidateUser(domain, "second", false, AuthenticationType.Simple, "", "", "", ActiveDirectoryType.AD_MS, null, ""));
            Assert.Equal(User.INACTIVE, inactive.ErrorCode);
            Assert.Equal("Changed", inactive.Surname);

            Users users = new Users(pool, Vts.Logger);
            Assert.Equal(1, users.LoadAll(name));
            Assert.Equal(name, users[0].ToString());

            Assert.True(byName.Delete());
            User gone = new User(name, "", pool, Vts.Logger);
            Assert.False(gone.Load());
            Assert.Equal(User.NOT_FOUND, gone.ErrorCode);
        }

        [Fact]
        public void ValidateCreateUserCreatesAnUnknownNameLikeTheUnknownUser()
        {
            PoolManager pool = Vts.Pool();
            string name = Vts.Unique("print");
            User user = new User(name, "", pool, Vts.Logger);
            Assert.True(user.ValidateCreateUser());
            Assert.True(user.UserId > 2);
            Assert.Equal(2, user.GroupId);
            Assert.True(new User(name, "", pool, Vts.Logger).Load());
        }

        [Fact]
        public void GroupsLoadAndPermissionsReachTheirUsers()
        {
            PoolManager pool = Vts.Pool();
            Groups groups = new Groups(pool);
            Assert.True(groups.LoadAll(null) >= 2);
            Assert.Equal(1, groups.LoadAll("Administrators"));
            Assert.True(((Group)groups[0]).FlagIlimitedPrint);

            User user = new User(-1, pool, Vts.Logger) { UserName = Vts.Unique("perm"), GroupId = 2, CanFax = false, FlagIlimitedPrint = true };
            Assert.True(user.Create());
            Assert.True(groups.UpdatePermission());
            User reloaded = new User(user.UserId, pool, Vts.Logger);
            Assert.True(reloaded.CanFax);
            Assert.False(reloaded.FlagIlimitedPrint);
        }

        [Fact]
        public void MfpIsCreatedLoadedByMacAndSerialUpdatedListedAndDeleted()
        {
            PoolManager pool = Vts.Pool();
            string mac = Vts.Unique("a1");
            MFP mfp = new MFP(mac, "SN" + mac, "ModelX;2;true;40", "TEST", pool);
            mfp.Description = "Printer " + mac;
            mfp.Status = Status.ACTIVE;
            Assert.True(mfp.Create());

            MFP byMac = new MFP(mac, "", "", "", pool);
            Assert.True(byMac.Load());
            Assert.Equal(mfp.MFPId, byMac.MFPId);
            Assert.Equal("ModelX", byMac.Model);
            Assert.True(byMac.IsColor);
            Assert.Equal(FrameworkVersion.V1_2, byMac.FrameworkVersion);
            Assert.Equal("admin", byMac.CreateUser);
            Assert.True(new MFP("0x" + mac, "", "", "", pool).Load());
            MFP bySerial = new MFP("", "SN" + mac, "", "", pool);
            Assert.True(bySerial.LoadSerial());
            Assert.Equal(mfp.MFPId, bySerial.MFPId);

            byMac.Description = "Renamed " + mac;
            byMac.FlagAuthenticationPin = true;
            Assert.True(byMac.Update());
            MFP reloaded = new MFP(mac, "", "", "", pool);
            Assert.True(reloaded.Load());
            Assert.Equal("Renamed " + mac, reloaded.Description);
            Assert.True(reloaded.FlagAuthenticationPin);

            MFPs mfps = new MFPs(pool);
            Assert.Equal(1, mfps.LoadAll("Renamed " + mac));
            Assert.Equal(Status.ACTIVE, ((MFP)mfps[0]).Status);

            Assert.True(reloaded.Delete());
            Assert.False(new MFP(mac, "", "", "", pool).Load());
        }

        [Fact]
        public void ParameterIsReadUpdatedAndListed()
        {
            PoolManager pool = Vts.Pool();
            Parameter parameter = new Parameter("MAX0", pool);
            Assert.True(parameter.loadData());
            string before = parameter.Value;
            parameter.Value = "250";
            Assert.True(parameter.Update());
            Parameter reread = new Parameter("MAX0", pool);
            Assert.True(reread.loadData());
            Assert.Equal("250", reread.Value);
            Assert.Equal("admin", reread.UpdateUser);
            reread.Value = before;
            reread.Update();
            Assert.False(new Parameter("NONE", pool).loadData());

            Parameters parameters = new Parameters(pool);
            Assert.Equal(4, parameters.LoadAll("C00"));
            Assert.True(parameters.LoadAll(null) >= 25);
        }
    }
}
