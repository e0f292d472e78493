/*
 * Holds GeneralParameter rows as a list of Parameter objects, optionally filtered by a substring
 * of the id. LoadAll first reads the matching ids with one pooled connection, then calls loadData
 * on each new Parameter, which takes its own connection and queries that row again.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;

namespace Brivotix.VTSuite.Core 
{
    /**
    * Parameters
    */
    public class Parameters : ArrayList
    {
        private Logger logger = new Logger("VTSuiteService_ErrorLog");
        PoolManager connections;

        public Parameters(PoolManager connections)
        {
            this.connections = connections;
        }


        /**
        * Load all parameters
        *
        * @param ls_filter filter
        */
        public int LoadAll(string ls_filter)
        {
            DataBase dataBase = null;
            try
            {
                string stringSQL = " SELECT *  FROM GeneralParameter p";
                // A null or empty filter loads all parameters.
                if (ls_filter != null && ls_filter != "")
                {
                    stringSQL = stringSQL + " WHERE GeneralParameterID like '%" + SqlText.Escape(ls_filter) + "%'";
                }

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(stringSQL);

                connections.Free(dataBase);
                dataBase = null;

                // Returns -1 without touching the current list when the query gives no table.
                if (dataTable == null)
                {
                    return -1;
                }

                // Clean the array
                this.Clear();

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    Parameter parameter = new Parameter(dataRow["GeneralParameterId"].ToString(), connections);
                    // loadData's result is ignored, so a parameter that fails to load is still
                    // added with only its id set.
                    parameter.loadData();
                    Add(parameter);
                }

                return Count;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, "Parameters - LoadAll");
                // An exception while filling returns 0 but leaves in the list the parameters
                // already added.
                return 0;
            }
        }
    }
}
