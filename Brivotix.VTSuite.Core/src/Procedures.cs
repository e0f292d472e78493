using System;
using System.Data;
using System.Diagnostics;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;
using DbParameter = Brivotix.General.Core.DataBase.Parameter;

namespace Brivotix.VTSuite.Core
{
    /**
    * The schema's stored procedures, run on a connection of the pool.
    */
    internal static class Procedures
    {
        /**
        * A flag as the schema keeps it, 1 or 0.
        */
        public static DbParameter Bit(string name, bool value)
        {
            return new DbParameter(name, value ? 1 : 0);
        }

        /**
        * The procedure's rows, or null when it answers none or fails (the failure is logged as
        * the caller's).
        */
        public static DataTable Call(PoolManager connections, Logger logger, string caller, string procedure, params DbParameter[] parameters)
        {
            DataBase dataBase = null;
            try
            {
                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(procedure, parameters);
                connections.Free(dataBase);
                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + new StackTrace(true), " || " + caller + " - " + procedure);
                return null;
            }
        }
    }
}
