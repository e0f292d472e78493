/*
 * A list of Group objects loaded through groups_load, together with a call that runs
 * groups_update_permission on the same pool. LoadAll replaces the list's contents, and every Group
 * it builds shares the list's pool so it can be saved or deleted later.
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
    * Groups
    */
    public class Groups : ArrayList
    {
        /// <summary>
        /// Handed to each Group that LoadAll creates.
        /// </summary>
        PoolManager connections;

        private Logger logger = new Logger("VTSuiteService_ErrorLog");

        public Groups(PoolManager connections)
        {
            this.connections = connections;
        }

        /**
        * Load the groups whose description holds the filter (all of them for null or "")
        */
        public int LoadAll(string ls_filter)
        {
            DataTable dataTable = Call("groups_load", new DbParameter("pFilter", ls_filter ?? ""));
            // Cleared only after the call, so a failed call still leaves the list empty and
            // returns 0.
            Clear();
            if (dataTable == null)
                return 0;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                Group group = new Group(connections);
                group.Fill(dataRow);
                Add(group);
            }
            return Count;
        }

        /**
        * Copy each group's rights to the users of the group
        */
        public bool UpdatePermission()
        {
            // True when the call did not fail; any rows it answers are ignored.
            return Call("groups_update_permission") != null;
        }

        private DataTable Call(string procedure, params DbParameter[] parameters)
        {
            return Procedures.Call(connections, logger, "Groups", procedure, parameters);
        }
    }
}
