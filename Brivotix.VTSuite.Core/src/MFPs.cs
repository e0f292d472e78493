/*
 * Keeps a list of MFP objects read from the MFP table, optionally narrowed to those whose
 * Description contains a filter text, all sharing one PoolManager. LoadAll holds a pool connection
 * only for the single query and gives each MFP just its id, Description and Status, so callers
 * that need other columns must call Load on the item.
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
    * MFPs
    */
    public class MFPs : ArrayList
    {
        PoolManager connections;

        private Logger logger = new Logger("VTSuiteService_ErrorLog");

        public MFPs(PoolManager connections)
        {
            this.connections = connections;
        }

        /**
        * Load all MFPs
        *
        * @param ls_filter filter
        */
        public int LoadAll(string ls_filter)
        {
            DataBase dataBase = null;
            try
            {
                string stringSQL = " SELECT * FROM MFP ";

                // A null or empty filter loads every row; otherwise the filter "lab" becomes LIKE
                // '%lab%' on Description.
                if (ls_filter != null && ls_filter != "")
                {
                    stringSQL += " WHERE Description like '%" + SqlText.Escape(ls_filter) + "%'";
                }

                dataBase = (DataBase)connections.Get();

                DataTable dataTable = dataBase.Execute(stringSQL);

                connections.Free(dataBase);
                // Freed once: the catch below frees only a connection still held.
                dataBase = null;

                // On a null table the list keeps its old contents and -1 is returned, because
                // Clear runs only after a successful query.
                if (dataTable == null)
                {
                    return -1;
                }

                // Clean the array
                this.Clear();

                // Fill attributes
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The id-only constructor leaves MacAddress at "-1" and the other fields at
                    // their defaults. Status is cast straight from the stored integer, unlike
                    // MFP.Load, which maps 1 to ACTIVE and everything else to INACTIVE.
                    MFP mfp = new MFP(int.Parse(dataRow["MFPId"].ToString()), connections);
                    mfp.Description = dataRow["Description"].ToString();
                    mfp.Status = (Status)int.Parse(dataRow["Status"].ToString());

                    Add(mfp);
                }

                return Count;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);
                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || MFPs - LoadAll");
                // An error while filling returns 0 and leaves in the list the items added so far.
                return 0;
            }
        }
    }

}
