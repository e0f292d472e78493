using System;
using System.IO;
using System.Windows.Forms;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;

namespace Brivotix.VTSuite.AppConfig
{
    static class Program
    {
        /// <summary>
        /// Brivotix.VTSuite.AppConfig.exe user password: signs the database user in and opens the
        /// configurator over a pool of connections to the database of
        /// Brivotix.VTSuite.DataBase.Configuration.xml.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Logger logger = new Logger("VTSuite.Manager");
            PoolManager connections = new PoolManager();
            for (int i = 0; i < 2; i++)
            {
                DataBase dataBase = new DataBase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brivotix.VTSuite.DataBase.Configuration.xml"));
                dataBase.Connect();
                connections.Add(dataBase);
            }
            string password = args.Length > 1 ? args[1] : "";
            User user = new User(args.Length > 0 ? args[0] : "", password, connections, logger);
            // Only database users sign in here: the configurator has no directory to check a
            // network user's password against.
            if (!user.Load() || user.UserType == UserType.NETWORK_USER
                || !user.ValidateUser(new Domain { Name = "" }, password, false, AuthenticationType.Simple, "", "", "",
                                      ActiveDirectoryType.AD_MS, null, ""))
            {
                MessageBox.Show("The user or the password is not valid.", "VTSuite", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            UUser.SetUser(user);
            Application.Run(new frmConfigurator(connections, logger));
        }
    }
}
