/*
 * Fills the list itself from the users_load procedure. LoadAll empties the list, makes one User
 * per returned row (created with id -1, then filled from the row) and returns the new count.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;
using DbParameter = Brivotix.General.Core.DataBase.Parameter;

namespace Brivotix.VTSuite.Core
{
    /**
    * Users
    */
    public class Users : ArrayList
    {
        PoolManager connections;

        private Logger logger;

        public Users(PoolManager connections, Logger logger)
        {
            this.connections = connections;
            this.logger = logger;
        }

        /**
        * Load the users whose name holds the filter (all of them for null or "")
        */
        public int LoadAll(string ls_filter)
        {
            DataTable dataTable = Procedures.Call(connections, logger, "Users", "users_load", new DbParameter("pFilter", ls_filter ?? ""));
            // The list is cleared before the null check, so a failed call leaves it empty and
            // returns 0 instead of keeping the previous users.
            Clear();
            if (dataTable == null)
                return 0;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                User user = new User(-1, connections, logger);
                user.Fill(dataRow);
                Add(user);
            }
            return Count;
        }
    }
}
