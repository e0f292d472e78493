using System;
using System.Data.SqlClient;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;

namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// Define properties of Counter 
    /// </summary>
    public class Counter
    {

        /// <summary>
        /// Define logger
        /// </summary>
        private Logger logger;

        /// <summary>
        /// Define connections to database
        /// </summary>
        private PoolManager connections;

        /// <summary>
        /// Constructor of Counter
        /// </summary>
        public Counter(PoolManager connections)
        {
            this.connections = connections;

            this.logger = new Logger("VTSuiteService_ErrorLog");
        }

        /// <summary>
        /// Register table counter a log of impression and copy
        /// </summary>
        /// <param name="mfpId">Id mfp</param>
        /// <param name="transactionid">transactionid</param>
        /// <param name="pSpicked">pSpicked</param>
        /// <param name="printBlank">printBlank</param>
        /// <param name="printMono">printMono</param>
        /// <param name="printColor">printColor</param>
        /// <param name="scanBlank">scanBlank</param>
        /// <param name="scanMono">scanMono</param>
        /// <param name="scanColor">scanColor</param>
        public void Crear(int mfpId, int transactionid, int pSpicked, int printBlank, int printMono, int printColor, int scanBlank, int scanMono, int scanColor)
        {
            // Writes one counter row per call. All values are integers concatenated into the SQL,
            // so no quoting is needed, and DateRegister uses the database server's clock.
            DataBase dataBase = null;
            try
            {
                String sql = "INSERT INTO COUNTER ([MFPId], [transactionid],[pSpicked],[PrintBlank],[PrintMono],[PrintColor],[ScanBlank],[ScanMono],[ScanColor],[DateRegister])"
                        + "VALUES ( "
                        + mfpId + ","
                        + transactionid + ","
                        + pSpicked + ","
                        + printBlank + ","
                        + printMono + ","
                        + printColor + ","
                        + scanBlank + ","
                        + scanMono + ","
                        + scanColor + ","
                        + "  getdate())";
                dataBase = (DataBase)connections.Get();
                dataBase.ExecuteNonQuery(sql);


                connections.Free(dataBase);
            }
            catch (Exception e)
            {
                // The pooled connection goes back on both the success and the failure path.
                // Failures are only logged and never reach the caller.
                if (dataBase != null) connections.Free(dataBase);
                logger.Write("ERROR:" + e.ToString() + " || Counter - Crear");
            }
        }
    }
}
