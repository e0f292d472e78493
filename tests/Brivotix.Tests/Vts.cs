/*
 * Helpers shared by the tests. Pool connects two DataBase objects from the configuration file
 * beside the tests, adds them to a PoolManager and passes an administrator with id 1 to
 * UUser.SetUser, again on each call. NewUser and NewMfp create rows under unique names so tests
 * never collide. Scalar runs one query through a new DataBase, and Root finds the project folder.
 */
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
            // Two connections; PoolManager lends each to one caller at a time.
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

        // A user of group 2 with the given print and copy quotas and rights.
        public static User NewUser(PoolManager pool, int printQuota, int copyQuota, bool unlimitedCopy)
        {
            // An id of -1 builds a new user, and Create adds it. Email quota is fixed at 10; fax,
            // FTP and eco are left to their defaults.
            User user = new User(-1, pool, Logger)
            {
                UserName = Unique("u"), GroupId = 2, QuotaType = QuotaType.EACH, CanPrint = true, CanCopy = true, CanEmail = true,
                CurrentQuotaPrint = printQuota, CurrentQuotaCopy = copyQuota, CurrentQuotaEmail = 10, FlagIlimitedCopy = unlimitedCopy,
                FlagNeedPassword = true
            };
            user.Create();
            return user;
        }

        public static MFP NewMfp(PoolManager pool)
        {
            string mac = Unique("m");
            // Created active, with "SN" plus the identifier as its serial number.
            MFP mfp = new MFP(mac, "SN" + mac, "Model;1;true;40", "TEST", pool) { Description = "Printer " + mac, Status = Status.ACTIVE };
            mfp.Create();
            return mfp;
        }

        public static object Scalar(string sql)
        {
            // A new DataBase for each query, outside any pool.
            return new DataBase(AppDomain.CurrentDomain.BaseDirectory + "Brivotix.VTSuite.DataBase.Configuration.xml").ExecuteScalar(sql);
        }

        // The project's folder, where the services script keeps .run/.
        public static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one folder at a time until one holds scripts/services.sh. If no ancestor
            // holds it, the climb reaches the root and then throws.
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir, "scripts", "services.sh")))
                dir = System.IO.Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static string Unique(string prefix)
        {
            // The first 10 hex digits of a new GUID: "u" gives an 11-character name.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }
    }
}
