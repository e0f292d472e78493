using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Windows.Forms;

namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// Settings for directory server connecting
    /// </summary>
    public class Settings
        {
            /// <summary>
            /// The server to connect to.
            /// </summary>
            public string Server = null;
            /// <summary>
            /// The port on which the directory server is listening on.
            /// </summary>
            public int Port = 389;
            /// <summary>
            /// The distinguish name of the service account to use to login. leave null for anonymous.
            /// </summary>
            public string ServiceAccountDn = null;
            /// <summary>
            /// The password of the service account.
            /// </summary>
            public string ServiceAccountPassword = null;
            /// <summary>
            /// The searchbase to search for all of the role members. This will be everything underneath the organization unit.
            /// </summary>
            public string SearchBase = null;
        }
    }
