/*
 * Holds one device's print, scan and fax page counters plus a host string, filled either from a
 * semicolon-separated string in the constructor or from the MFP table by Load. Update writes the
 * counters and host back to that device's MFP row and, only when the update changes a row, adds a
 * timestamped snapshot to the MFPStats history table. Each database step borrows a connection from
 * the shared pool and hands it back with Free. Exceptions are caught and logged, never thrown, and
 * Load and Update report them by returning false.
 */
#define TRACE
#define DEBUG

using System;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;

using Brivotix.General.Core.DataBase;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;

namespace Brivotix.VTSuite.Core
{
    public class MFPStats
    {
        #region Fields

        /// <summary>
        /// Device key used in the WHERE clauses of Load and Update and as the MFPId of each history
        /// row.
        /// </summary>
        private int mfpId = 0;
        public int PrintBlank = 0;
        public int PrintColor = 0;
        public int PrintMono = 0;
        public int PickedPage = 0;
        public int ScanBlank = 0;
        public int ScanColor = 0;
        public int ScanMono = 0;
        public int FaxBlank = 0;
        public int FaxColor = 0;
        public int FaxMono = 0;
        public int ScanNet = 0;
        public int ScanFlat = 0;
        public int ScanAdfSimplex = 0;
        public int ScanAdfDuplex = 0;
        public int ScanUsb = 0;
        public string StatusSupplies;
        public string SupplyEvents;
        public string IPHost;
        public int PaperJams = 0;
        public int CoverOpen = 0;
        public int PaperLoad = 0;
        public int PaperChange = 0;
        public int ScanPaperJams = 0;


        private PoolManager connections;
        Brivotix.General.Core.Logger logger;
        #endregion
        #region Constructors
        /// <summary>
        /// The data string is positional: indexes 0 to 9 fill PrintBlank, PrintColor, PrintMono,
        /// PickedPage, ScanBlank, ScanColor, ScanMono, FaxBlank, FaxColor and FaxMono in that
        /// order, and index 10 fills IPHost.
        /// </summary>
        public MFPStats(int mfpID, string data, PoolManager connections, Brivotix.General.Core.Logger logger)
        {
            this.mfpId = mfpID;
            this.logger = new Logger("VTSuiteService_ErrorLog");
            this.logger = logger;
            this.connections = connections;

            try
            {
                // An empty string skips parsing, so every counter stays 0 and IPHost stays null; a
                // null string throws inside the try and is only logged.
                if (!data.Equals(""))
                {
                    string[] values = data.Split(';');

                    this.PrintBlank = int.Parse(values[0]);
                    this.PrintColor = int.Parse(values[1]);
                    this.PrintMono = int.Parse(values[2]);
                    this.PickedPage = int.Parse(values[3]);
                    this.ScanBlank = int.Parse(values[4]);
                    this.ScanColor = int.Parse(values[5]);
                    this.ScanMono = int.Parse(values[6]);
                    this.FaxBlank = int.Parse(values[7]);
                    this.FaxColor = int.Parse(values[8]);
                    this.FaxMono = int.Parse(values[9]);

                    this.IPHost = values[10];

                }


            }
            catch (Exception ex)
            {
                // The exception ends here, so the object keeps whichever fields were set before
                // the failing parse.
                logger.Write("Error saving MFPStats:" + data + "[" + ex + "]");
            }

        }

        /// <summary>
        /// Returns true whenever the query yields a table, even an empty one, which leaves the
        /// fields unchanged; if several rows match, the last row's values are kept.
        /// </summary>
        public bool Load()
        {
            DataBase db = null;

            try
            {


                string query = " SELECT IPHost, PrintBlank, PrintColor, PrintMono, PickedPage, ScanBlank, ScanColor, ScanMono, FaxBlank,FaxColor,FaxMono FROM MFP " +
                                   " WHERE MFPId = " + mfpId;
                db = (DataBase)this.connections.Get();
                DataTable dt = db.Execute(query);

                // A null table is the only result treated as failure apart from an exception.
                if (dt == null)
                {
                    this.connections.Free(db);
                    return false;
                }
                else
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        this.IPHost = row["IPHost"].ToString();
                        // An empty text value counts as 0, so a database NULL becomes "" from
                        // ToString, then "0", then 0 rather than a parse error.
                        this.PrintBlank = int.Parse(row["PrintBlank"].ToString().Equals("") ? "0" : row["PrintBlank"].ToString());
                        this.PrintColor = int.Parse(row["PrintColor"].ToString().Equals("") ? "0" : row["PrintColor"].ToString());
                        this.PrintMono = int.Parse(row["PrintMono"].ToString().Equals("") ? "0" : row["PrintMono"].ToString());
                        this.PickedPage = int.Parse(row["PickedPage"].ToString().Equals("") ? "0" : row["PickedPage"].ToString());
                        this.ScanBlank = int.Parse(row["ScanBlank"].ToString().Equals("") ? "0" : row["ScanBlank"].ToString());
                        this.ScanColor = int.Parse(row["ScanColor"].ToString().Equals("") ? "0" : row["ScanColor"].ToString());
                        this.ScanMono = int.Parse(row["ScanMono"].ToString().Equals("") ? "0" : row["ScanMono"].ToString());
                        this.FaxBlank = int.Parse(row["FaxBlank"].ToString().Equals("") ? "0" : row["FaxBlank"].ToString());
                        this.FaxColor = int.Parse(row["FaxColor"].ToString().Equals("") ? "0" : row["FaxColor"].ToString());
                        this.FaxMono = int.Parse(row["FaxMono"].ToString().Equals("") ? "0" : row["FaxMono"].ToString());

                    }
                    this.connections.Free(db);
                    return true;

                }

            }
            catch (Exception e)
            {
                // db is still null when Get itself threw, so a connection is only returned if one
                // was taken.
                if (db != null)
                    this.connections.Free(db);

                // Captures the stack at this catch with file and line details, logged next to the
                // exception's own trace.
                StackTrace strace = new StackTrace(true);

                logger.Write("Error = " + e.ToString() + "\r\n StackTrace =" + strace.ToString(), " || MFP - Load");
                return false;
            }
        }

        public bool Update()
        {
            DataBase db = null;

            try
            {

                string query = " UPDATE MFP   SET   PrintBlank=" + this.PrintBlank + ",        PrintColor=" + this.PrintColor + ",        PrintMono=" + this.PrintMono +
                                ",        PickedPage=" + this.PickedPage + ",        ScanBlank=" + this.ScanBlank + ",        ScanColor=" + this.ScanColor +
                                ",        ScanMono=" + this.ScanMono + ",        FaxBlank=" + this.FaxBlank + ",        FaxColor=" + this.FaxColor + ",        FaxMono=" + this.FaxMono +
                                ",        IPHost='" + (this.IPHost ?? "").Replace("'", "''") + "' WHERE MFPId=" + this.mfpId;

                db = (DataBase)this.connections.Get();
                int val = db.ExecuteNonQuery(query);
                // The first connection goes back to the pool before the history insert borrows
                // another.
                this.connections.Free(db);

                // val counts affected rows; 0 means no MFP row has this mfpId, so no history row
                // is added and the result is false.
                if (val > 0)
                {

                    // getdate() stamps the snapshot with the database server's clock.
                    query = " INSERT INTO MFPStats([MFPId],[DateStats],[PrintBlank],[PrintColor],[PrintMono],[PickedPage],[ScanBlank],[ScanColor],[ScanMono],[FaxBlank],[FaxColor],[FaxMono])" +
                            "  VALUES(" + this.mfpId + ",getdate()," + this.PrintBlank + "," + this.PrintColor + "," + this.PrintMono + "," + this.PickedPage +
                            "," + this.ScanBlank + "," + this.ScanColor + "," + this.ScanMono + "," + this.FaxBlank + "," + this.FaxColor + "," + this.FaxMono + ")";

                    db = (DataBase)this.connections.Get();
                    // The history row's id is kept apart, so later calls on this object still use
                    // the printer's mfpId in their WHERE clauses.
                    long statsId = db.ExecuteInsert(query);
                    this.connections.Free(db);
                    // Success means ExecuteInsert returned zero or more.
                    return (statsId >= 0);


                }
                else return false;


            }
            catch (Exception e)
            {
                // Returns the connection held in db, if any, before logging.
                if (db != null)
                    connections.Free(db);

                StackTrace strace = new StackTrace(true);

                logger.Write("Error = " + e.ToString() + "\r\n StackTrace =" + strace.ToString(), " || MFP - Update");
                return false;
            }
        }

        #endregion


    }
}
