/*
 * Records printer cartridges for one MFP id in the Cartridge table. RegisterCartridges takes a
 * comma-separated list of pipe-separated entries (color|serial|yield). For each entry,
 * loadDataCartridge looks it up by mfpId and serial, and Crear inserts it when that lookup returns
 * false. Each query borrows a DataBase from the shared PoolManager and returns it on success or in
 * the catch. Errors are logged and not rethrown.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;

namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// Define properties of Cartridge 
    /// </summary>
    public class Cartridge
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
        /// Define Id of Mfp 
        /// </summary>
        private int mfpId;

        public int MfpId
        {
            get { return mfpId; }
            set { mfpId = value; }
        }

        /// <summary>
        /// Constructor of Cartridge
        /// </summary>
        public Cartridge(PoolManager connections,int mfpId)
        {
            this.connections = connections;
            this.mfpId = mfpId;

            this.logger = new Logger("VTSuiteService_ErrorLog");
        }

        /// <summary>
        /// Register all the cartridges
        /// </summary>
        public void RegisterCartridges(string info)
        {

            try
            {
                // For example, "Black|A1|2500,Cyan|B2|1500" gives two entries, each handled on its
                // own.
                string[] InfoS = info.Split(new Char[] { ',' });

                for (int i = 0; i < InfoS.Length; i++)
                {
                    // The lookup also returns false when it fails, so a lookup error still leads
                    // to an insert attempt.
                    if (!loadDataCartridge(InfoS[i])) {
                        this.Crear(InfoS[i]);
                    } 
                }
            }
            catch (Exception e)
            {
                // loadDataCartridge and Crear catch their own errors, so this catch is reached
                // only by failures here, such as a null info.
                logger.Write("ERROR:" + e.ToString() + " || Cartridge - RegisterCartridges");
            }
        }

        public bool loadDataCartridge(string info)
        {
            DataBase dataBase = null;
            try
            {
                bool found = false;
                // An entry without a '|' makes InfoS[1] throw; the catch then returns false.
                string[] InfoS = info.Split(new Char[] { '|' });  
                // Doubling single quotes keeps the serial inside the SQL string literal.
                string sql = " SELECT *  FROM [Cartridge]  WHERE [mfpId] = " + mfpId  + " AND SerialNumber='" +  InfoS[1].Replace("'", "''") + "'";

                dataBase = (DataBase)connections.Get();
                var dtCartridge = dataBase.Execute(sql);
                connections.Free(dataBase);
                // The result counts as found whenever Execute returns a non-null value; the row
                // count is not checked.
                if (dtCartridge != null)
                {
                    found = true;
                }
                return found;
            }
            catch (Exception e)
            {
                // dataBase is still null if Get threw, so nothing is freed then.
                if (dataBase != null) connections.Free(dataBase);
                logger.Write("ERROR:" + e.ToString() + " || Cartridge - loadDataCartridge");
                return false;
            }
        }

        /// <summary>
        /// Register a cartridge in Cartridge table
        /// </summary>
        /// <param name="info">Information </param>
        public void Crear(string info)
        {
            DataBase dataBase = null;
            try
            {
                string[] InfoS = info.Split(new Char[] { '|' });

                // A yield that does not parse throws, and nothing is inserted. DateInstalled comes
                // from the server clock through getdate().
                string sql = "INSERT INTO Cartridge ([MfpId],[Color],[SerialNumber],[Yield],[DateInstalled])"
                    + "VALUES ( " +
                    "" + mfpId + "," +
                    "'" + InfoS[0].Replace("'", "''") + "'," +
                    "'" + InfoS[1].Replace("'", "''") + "'," +
                    "" + decimal.Parse(InfoS[2], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + "," +
                    "getdate()" +
                    ")";
                dataBase = (DataBase) connections.Get();
                dataBase.ExecuteNonQuery(sql);
                connections.Free(dataBase);
            }
            catch (Exception e)
            {
                if (dataBase != null) connections.Free(dataBase);
                logger.Write("ERROR:" + e.ToString() + " || Cartridge - Crear");
            }
        }
    }
}
