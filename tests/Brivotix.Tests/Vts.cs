using System;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;

namespace Brivotix.Tests
{
    // The pool of VTSuite database connections that Config.Load builds, and the administrator
    // signed in as the service does it.
    static class Vts
    {
        public static readonly Logger Logger = new Logger("Tests");

        public static PoolManager Pool()
        {
            PoolManager pool = new PoolManager();
            for (int i = 0; i < 2; i++)
            {
                DataBase dataBase = new DataBase(AppDomain.CurrentDomain.BaseDirectory + "Brivotix.VTSuite.DataBase.Configuration.xml");
                dataBase.Connect();
                pool.Add(dataBase);
            }
            User admin = new User("admin", "", pool, Logger);
            admin.UserId = 1;
            UUser.SetUser(admin);
            return pool;
        }

        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }
    }
}
