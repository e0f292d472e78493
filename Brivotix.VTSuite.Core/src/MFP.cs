/*
 * Holds one row of the MFP table in memory and moves it to and from the database through a shared
 * PoolManager of DataBase connections. An instance is built from an id only, from a MAC address
 * plus a semicolon-packed device description, or from every column. It is then filled by Load or
 * LoadSerial, or written by Create, Update and Delete. Each database method takes a connection
 * from the pool, frees it before returning or in its catch block, logs exceptions and reports
 * failure as false instead of throwing. Load can call Update itself, so an address found through
 * the "0x" handling is stored back in its shortened form.
 */
using System;
using System.Data;
using System.Diagnostics;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;

namespace Brivotix.VTSuite.Core 
{
    /**
    * MFP
    * This class will be the bean associated with the <b>MFP</b> table. 
    */
    public class MFP
    {
        //Logger
        private Logger logger = new Logger("VTSuiteService_ErrorLog");

        /************************************
         *      Properties of the class      
         ************************************/

        /**
        * getter method
        * 
        * @return integer
        */
        public int MFPId
        {
            // Set to -1 before Load or LoadSerial to make them look up by MacAddress or
            // SerialNumber instead of by id; Create replaces it with the id of the inserted row.
            get { return mfpId; }
            set { mfpId = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string MacAddress
        {
            // Load and Update drop the first two characters of this value whenever it contains
            // "0x" anywhere, so the form they store has no prefix.
            get { return macAddress; }
            set { macAddress = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        /**
        * getter method
        * 
        * @return bool
        */
        public bool FlagAuthenticationCard
        {
            get { return flagAuthenticationCard; }
            set { flagAuthenticationCard = value; }
        }

        /// <summary>
        /// Stored as 1 or 0; Load and LoadSerial read an empty column as false.
        /// </summary>
        public bool FlagAuthenticationPin
        {
            get { return flagAuthenticationPin; }
            set { flagAuthenticationPin = value; }
        }

        /// <summary>
        /// Written to the database as the enum's integer value; when the column is empty, Load
        /// substitutes 99 and LoadSerial substitutes 3.
        /// </summary>
        public FrameworkVersion FrameworkVersion
        {
            get { return frameworkVersion; }
            set { frameworkVersion = value; }
        }

        /**
        * getter method
        * 
        * @return Status
        */
        public Status Status
        {
            // Create and Update write the enum's integer value, while Load and LoadSerial map a
            // stored 1 to ACTIVE and any other number to INACTIVE.
            get { return status; }
            set { status = value; }
        }

        /**
        * getter method
        * 
        * @return number
        */
        public int CreateUserId
        {
            // Filled by Load and LoadSerial from the CreateUser column, which holds a user id;
            // CreateUser then receives the matching UserName.
            get { return createUserId; }
            set { createUserId = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string CreateUser
        {
            // Set to "DELETED" by Load and LoadSerial when the lookup finds no UserName for
            // CreateUserId.
            get { return createUser; }
            set { createUser = value; }
        }

        /**
        * getter method
        * 
        * @return date
        */
        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        /**
        * getter method
        * 
        * @return number
        */
        public int UpdateUserId
        {
            get { return updateUserId; }
            set { updateUserId = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string UpdateUser
        {
            get { return updateUser; }
            set { updateUser = value; }
        }

        /**
        * getter method
        * 
        * @return date
        */
        public DateTime UpdateDate
        {
            get { return updateDate; }
            set { updateDate = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string Model
        {
            get { return model; }
            set { model = value; }
        }

        /**
        * getter method
        * 
        * @return bool
        */
        public bool IsColor
        {
            get { return isColor; }
            set { isColor = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string DiskSize
        {
            get { return diskSize; }
            set { diskSize = value; }
        }

        /// <summary>
        /// The second constructor sets this to the local DateTime.Now, but Create and Update store
        /// the server's getdate() and not this value.
        /// </summary>
        public DateTime LastAccess
        {
            get { return lastAccess; }
            set { lastAccess = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string LastFunction
        {
            get { return lastFunction; }
            set { lastFunction = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public string IPHost
        {
            get { return ipHost; }
            set { ipHost = value; }
        }

        // Properties of  the class
        private int mfpId;
        private string description;
        private string macAddress;
        private string serialNumber;
        private bool flagAuthenticationCard;
        private bool flagAuthenticationPin;
        private FrameworkVersion frameworkVersion;
        private Status status;
        private int createUserId;
        private string createUser;
        private DateTime createDate;
        private int updateUserId;
        private string updateUser;
        private DateTime updateDate;
        private string model;
        private bool isColor;
        private string diskSize;
        private DateTime lastAccess;
        private string lastFunction;
        private string ipHost;

        // Pool of Database connections
        private PoolManager connections;

        /*************************************************
         *      Constructors of the class      
         *************************************************/
        /**
        * NOTE: This one shall use
        * Constructor.
        * 
        * @param mfpId
        */
        public MFP(int mfpId, PoolManager connections)
        {
            // Only the id is known, so Load will query by MFPId; the placeholder MAC address "-1"
            // is replaced by the stored value when Load reads the row.
            this.mfpId = mfpId;

            this.MacAddress = "-1";
            this.connections = connections;
        }

        /**
        * NOTE: This one shall use
        * Constructor. This one will be used when a new registry is being
        * created.
        *
        * @param mfpMAC
        * @param serialNumber
        */
        public MFP(string mfpMAC, string serialNumber, string dataAdd, string lastFunction, PoolManager connections) 
        {
            // An id of -1 makes Load search by MacAddress and LoadSerial by SerialNumber; Create
            // later replaces it with the id of the inserted row.
            this.mfpId = -1;

            this.MacAddress = mfpMAC;
            this.serialNumber = serialNumber;
            // IN: dataAdd = model + ";" + frameworkVersion + ";" + is_color + ";" + mfpDiskSize;

            try
            {
                // For "M1;3;true;500" the fields become "M1", (FrameworkVersion)3, true and "500";
                // only the exact lower-case "true" sets isColor. An empty dataAdd leaves all four
                // fields at their defaults.
                if (!dataAdd.Equals(""))
                {
                    string[] infoSplit = dataAdd.Split(';');
                    this.model = infoSplit[0];
                    this.frameworkVersion = (FrameworkVersion)int.Parse(infoSplit[1]);
                    this.isColor = infoSplit[2].Equals("true");
                    this.diskSize = infoSplit[3];
                }
            }
            catch (Exception ex)
            {
                // Fewer than four parts, a non-numeric version or a null dataAdd ends up here;
                // fields parsed before the failure keep their values and construction continues.
                logger.Write("Error on saving dataAdd:" + dataAdd + "[" + ex + "]");
            }

            // Local time of the call; Create does not write it and stores the server's getdate()
            // instead.
            this.lastAccess = DateTime.Now;
            this.lastFunction = lastFunction;

            this.connections = connections;
        }

        /**
        * Important Note: This one shall use
        * Constructor.
        * 
        * @param mfpId
        * @param description
        * @param macaddress
        * @param flagAuthenticationCard
        * @param flagAuthenticationPin
        * @param frameworkVersion
        * @param status
        * @param model
        * @param isColor
        * @param diskSize
        * @param lastAccess
        * @param lastFunction
        * @param createUserId
        * @param createUser
        * @param createDate
        * @param updateUserId
        * @param updateUser
        * @param updateDate
        */
        public MFP(int mfpId, string description, string macaddress, bool flagAuthenticationCard, bool flagAuthenticationPin,
                   FrameworkVersion frameworkVersion, Status status,
                   string model, bool isColor, string diskSize,
                   DateTime lastAccess, string lastFunction,
                   int createUserId, string createUser, DateTime createDate,
                   int updateUserId, string updateUser, DateTime updateDate,
                   PoolManager connections)
        {
            // Sets every column directly and runs no query, so CreateUser and UpdateUser are
            // whatever the caller passes.
            this.mfpId = mfpId;
            this.description = description;
            this.macAddress = macaddress;
            this.flagAuthenticationCard = flagAuthenticationCard;
            this.flagAuthenticationPin = flagAuthenticationPin;
            this.frameworkVersion = frameworkVersion;
            this.status = status;
            this.model = model;
            this.isColor = isColor;
            this.diskSize = diskSize;
            this.lastFunction = lastFunction;
            this.lastAccess = lastAccess;
            this.createDate = createDate;
            this.updateDate = updateDate;
            this.createUserId = createUserId;
            this.updateUserId = updateUserId;
            this.createUser = createUser;
            this.updateUser = updateUser;
            this.connections = connections;
        }

        /************************************
         *      Methods of the class         *
         ************************************/

        /**
        * Loads the attributes of the class
        * 
        * @return
        */
        public bool Load()
        {
            // hasRemovedHex records that the MAC address was changed to find the row; if it is
            // true after loading, Update is called to store the shortened form.
            bool hasRemovedHex = false;
            DataBase dataBase = null;
            // Any "0x" in the value, not only a leading one, causes the first two characters to be
            // dropped: "0x00AB" becomes "00AB".
            if (MacAddress.IndexOf("0x") >= 0)
            {
                hasRemovedHex = true;
                MacAddress = MacAddress.Substring(2);
            }
            // Keeps the searched-for address, because the row's own MacAddress overwrites the
            // property in the fill loop below.
            String databaseMacAddress = MacAddress;

            try
            {
                // An mfpId of -1 means search by MAC address; any other value searches by id and
                // ignores the address.
                string stringSQL = " SELECT g.* FROM MFP g  WHERE " + (mfpId == -1 ? 
                        " g.MacAddress = '" + SqlText.Escape(MacAddress) + "'" : 
                        " g.MFPId = " + mfpId);
                dataBase = (DataBase) connections.Get();

                DataTable dataTable = dataBase.Execute(stringSQL);
                // A null table triggers two more MAC lookups even when the first query was by id:
                // first without the value's first two characters, then with "0x" in front. If
                // either returns a table, hasRemovedHex becomes true and the row is later written
                // back by Update.
                if (dataTable == null)
                {
                    if (!(MacAddress.Equals("")))
                    {
                        // A value shorter than two characters makes Substring throw here; the
                        // catch then frees the connection and returns false.
                        stringSQL = " SELECT g.* FROM MFP g  WHERE  g.MacAddress = '" + SqlText.Escape(MacAddress.Substring(2)) + "'";
                        dataTable = dataBase.Execute(stringSQL);

                        if (dataTable == null)
                        {
                            // Uses the full current value, so "00AB" is tried as "0x00AB".
                            stringSQL = " SELECT g.* FROM MFP g  WHERE  g.MacAddress = '0x" + SqlText.Escape(MacAddress) + "'";
                            dataTable = dataBase.Execute(stringSQL);
                            if (dataTable == null)
                            {
                                connections.Free(dataBase);
                                return false;
                            }
                        }
                        hasRemovedHex = true;
                    }
                    else
                    {
                        // An empty address leaves nothing to retry, so the load fails.
                        connections.Free(dataBase);
                        return false;
                    }
                }
                // Fill attributes
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Only the first row is read because of the break below. If the table has no
                    // rows, every field keeps its current value and the method still returns true.
                    mfpId = int.Parse(dataRow["MFPId"].ToString());
                    description = dataRow["Description"].ToString();
                    MacAddress = dataRow["MacAddress"].ToString();
                    SerialNumber = dataRow["SerialNumber"].ToString();
                    // An empty flag column counts as false; a non-empty one must parse as an
                    // integer, and only 1 means true.
                    FlagAuthenticationCard = !(dataRow["FlagAuthenticationCard"].ToString().Equals("")) &&
                                             (int.Parse(dataRow["FlagAuthenticationCard"].ToString()) == 1);
                    FlagAuthenticationPin = !(dataRow["FlagAuthenticationPin"].ToString().Equals("")) &&
                                             (int.Parse(dataRow["FlagAuthenticationPin"].ToString()) == 1);
                    // An empty column becomes 99 cast to FrameworkVersion; LoadSerial uses 3 in
                    // the same case.
                    FrameworkVersion = (FrameworkVersion)(dataRow["FrameworkVersion"].ToString().Equals("") ? 99 :
                                       int.Parse(dataRow["FrameworkVersion"].ToString()));
                    Status = (int.Parse(dataRow["Status"].ToString()) == 1 ? Status.ACTIVE : Status.INACTIVE);
                    IsColor = int.Parse(dataRow["IsColor"].ToString()) == 1;
                    Model = dataRow["Model"].ToString();
                    DiskSize = dataRow["DiskSize"].ToString();
                    LastFunction = dataRow["LastFunction"].ToString();
                    LastAccess = DateTime.Parse(dataRow["LastAccess"].ToString());
                    // The CreateUser and UpdateUser columns hold user ids; the names are fetched
                    // by the two lookups below.
                    createUserId = int.Parse(dataRow["CreateUser"].ToString());
                    createDate = DateTime.Parse(dataRow["CreateDate"].ToString());
                    updateUserId = int.Parse(dataRow["UpdateUser"].ToString());
                    updateDate = DateTime.Parse(dataRow["UpdateDate"].ToString());
                    break;
                }

                // Default that stays when the lookup returns null or no row for this user id.
                createUser = "DELETED";

                stringSQL = "SELECT UserName FROM [User] WHERE UserId = " + createUserId;

                dataTable = dataBase.Execute(stringSQL);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        createUser = dataRow["UserName"].ToString();
                    }
                }

                updateUser = "DELETED";

                stringSQL = "SELECT UserName FROM [User] WHERE UserId = " + updateUserId;

                dataTable = dataBase.Execute(stringSQL);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        updateUser = dataRow["UserName"].ToString();
                    }
                }

                // The connection is freed before Update runs, because Update takes its own
                // connection from the pool.
                connections.Free(dataBase);

                // The searched-for address, cut once more if it still contains "0x", replaces the
                // one read from the row, and Update writes it back. Update's result is not
                // checked, so Load returns true whether or not that write succeeded.
                if (hasRemovedHex)
                {
                    if (databaseMacAddress.IndexOf("0x") >= 0)
                        databaseMacAddress = databaseMacAddress.Substring(2);

                    macAddress = databaseMacAddress;
                    Update();
                }

                return true;
            }
            catch (Exception ex)
            {
                // A column that fails to parse, such as a non-numeric Status or an unreadable
                // date, ends here with false; fields set before the failure keep their new values.
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || MFP - Load");
                return false;
            }
        }

        /// <summary>
        /// Works like Load but searches by SerialNumber when mfpId is -1, makes no MAC retries and
        /// never calls Update.
        /// </summary>
        public bool LoadSerial()
        {

            DataBase dataBase = null;

            try
            {
                string stringSQL = " SELECT g.* FROM MFP g  WHERE " + (mfpId == -1 ? " g.SerialNumber = '" + SqlText.Escape(SerialNumber) + "'" : " g.MFPId = " + mfpId);
                dataBase = (DataBase)connections.Get();

                DataTable dataTable = dataBase.Execute(stringSQL);
                if (dataTable == null)
                {
                    connections.Free(dataBase);
                    return false;
                }

                // Fill attributes
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // There is no break here, so when several rows match, the values of the last
                    // row remain.
                    mfpId = int.Parse(dataRow["MFPId"].ToString());
                    description = dataRow["Description"].ToString();
                    MacAddress = dataRow["MacAddress"].ToString();
                    SerialNumber = dataRow["SerialNumber"].ToString();
                    FlagAuthenticationCard = !(dataRow["FlagAuthenticationCard"].ToString().Equals("")) && 
                                             (int.Parse(dataRow["FlagAuthenticationCard"].ToString()) == 1);
                    FlagAuthenticationPin = !(dataRow["FlagAuthenticationPin"].ToString().Equals("")) &&
                                                 (int.Parse(dataRow["FlagAuthenticationPin"].ToString()) == 1);
                    // An empty FrameworkVersion column becomes 3 here, whereas Load uses 99.
                    FrameworkVersion = (FrameworkVersion)(dataRow["FrameworkVersion"].ToString().Equals("") ? 3 :
                                       int.Parse(dataRow["FrameworkVersion"].ToString()));
                    Status = (int.Parse(dataRow["Status"].ToString()) == 1 ? Status.ACTIVE : Status.INACTIVE);
                    IsColor = int.Parse(dataRow["IsColor"].ToString()) == 1;
                    Model = dataRow["Model"].ToString();
                    DiskSize = dataRow["DiskSize"].ToString();
                    LastFunction = dataRow["LastFunction"].ToString();
                    LastAccess = DateTime.Parse(dataRow["LastAccess"].ToString());
                    createUserId = int.Parse(dataRow["CreateUser"].ToString());
                    createDate = DateTime.Parse(dataRow["CreateDate"].ToString());
                    updateUserId = int.Parse(dataRow["UpdateUser"].ToString());
                    updateDate = DateTime.Parse(dataRow["UpdateDate"].ToString());

                }

                createUser = "DELETED";

                stringSQL = "SELECT UserName FROM [User] WHERE UserId = " + createUserId;

                dataTable = dataBase.Execute(stringSQL);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        createUser = dataRow["UserName"].ToString();
                    }
                }

                updateUser = "DELETED";

                stringSQL = "SELECT UserName FROM [User] WHERE UserId = " + updateUserId;

                dataTable = dataBase.Execute(stringSQL);
                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        updateUser = dataRow["UserName"].ToString();
                    }
                }

                connections.Free(dataBase);

                return true;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                // Logs under the same " || MFP - Load" tag as Load, so entries from the two
                // methods look alike.
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || MFP - Load");
                return false;
            }

        }

        /**
        * Verify if the MFP has access in this MFPGroup 
        *
        * @return
        */
        public bool VerifyMFPAccess(int groupId)
        {
            DataBase dataBase = null;

            try
            {
                // mfpId must already hold a real id, set by a constructor, Load, LoadSerial or
                // Create, since it is the only link to the MFP row.
                string stringSQL = " SELECT * FROM MFPAccess WHERE GroupId = " + groupId + " AND MFPId = " + mfpId;

                dataBase = (DataBase)connections.Get();

                DataTable dataTable = dataBase.Execute(stringSQL);

                connections.Free(dataBase);

                // Returns true whenever Execute gives a non-null table; the number of rows in it
                // is not checked.
                if (dataTable == null) return false;

                return true;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || MFP - VerifyMFPAccess");

                return false;
            }
        }

        /**
        * Update the MFP
        *
        * @return
        */
        public bool Update()
        {
            DataBase dataBase = null;
            try
            {
                // Strips the first two characters if "0x" appears anywhere; the property and the
                // macAddress field written below share storage, so the shortened value is the one
                // saved.
                if (MacAddress.IndexOf("0x") >= 0)
                    MacAddress = MacAddress.Substring(2);

                // LastAccess and UpdateDate get the server's getdate() and not the instance
                // fields, and UpdateUser comes from UUser.GetUserId(). The WHERE clause uses
                // mfpId, so the instance must hold a loaded or created id.
                string stringSQL = " UPDATE MFP  " +
                                   "   SET   Description='" + SqlText.Escape(description) + "',        MacAddress='" + SqlText.Escape(macAddress) + "', " +
                                   "        SerialNumber='" + SqlText.Escape(serialNumber) + "', " +
                                   "        Status=" + ((int)Status) + ",        Model='" + SqlText.Escape(model) + "', " +
                                   "        DiskSize='" + SqlText.Escape(diskSize) + "',        IsColor=" + (isColor ? 1 : 0) + ", " +
                                   "        LastFunction='" + SqlText.Escape(lastFunction) + "', " +
                                   "        LastAccess=getdate(), " +
                                   "        FlagAuthenticationCard=" + (flagAuthenticationCard ? "1" : "0") + ", " +
                                   "        FlagAuthenticationPin=" + (flagAuthenticationPin ? "1" : "0") + ", " +
                                   "        FrameworkVersion=" + ((int)frameworkVersion) + ", " +
                                   "        UpdateDate=getdate(), " +
                                   "        UpdateUser=" + UUser.GetUserId() +
                                   " WHERE MFPId=" + mfpId;

                dataBase = (DataBase) connections.Get();

                int response = dataBase.ExecuteNonQuery(stringSQL);

                connections.Free(dataBase);
                // Any non-negative count means success, including 0 rows affected.
                return (response >= 0);
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || MFP - Update");
                return false;
            }
        }

        /**
        * Delete the MFP
        *
        * @return
        */
        public bool Delete()
        {

            DataBase dataBase = null;
            try
            {
                string stringSQL = " DELETE MFP  WHERE MFPId=" + mfpId;

                dataBase = (DataBase)connections.Get();
                int response = dataBase.ExecuteNonQuery(stringSQL);
                connections.Free(dataBase);

                // A delete that matched no row returns 0, which still counts as true.
                return (response >= 0);
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || MFP - Delete");
                return false;
            }
        }

        /**
        * Create a MFP
        *
        * @return
        */
        public bool Create()
        {
            DataBase dataBase = null;
            try
            {
                // CreateUser and UpdateUser both get UUser.GetUserId(), and LastAccess, CreateDate
                // and UpdateDate all get the server's getdate(); the instance's matching fields
                // are not used.
                string stringSQL = " INSERT INTO MFP" +
                        "([Description] " +
                        ",[MacAddress] " +
                        ", [SerialNumber] " +
                        ", [FlagAuthenticationCard]" +
                        ",[FlagAuthenticationPin]" +
                        ",[FrameworkVersion]" +
                        ",[Status] " +
                        ", [Model]" +
                        ",[IsColor]" +
                        ",[DiskSize]" +
                        ",[LastFunction]" +
                        ",[LastAccess]" +
                        ",[CreateUser] " +
                        ", [CreateDate] " +
                        ", [UpdateUser] " +
                        ", [UpdateDate]) " +
                        " VALUES(" +
                        "'" + SqlText.Escape(description) + "'," +
                        "'" + SqlText.Escape(macAddress) + "'," +
                        "'" + SqlText.Escape(serialNumber) + "'," +
                        (flagAuthenticationCard ? "1" : "0") + "," +
                        (flagAuthenticationPin ? "1" : "0") + "," +
                        ((int)frameworkVersion) + "," +
                        ((int)status) + ", " +
                        "'" + SqlText.Escape(model) + "'," +
                        (isColor ? "1" : "0") + "," +
                        "'" + SqlText.Escape(diskSize) + "'," +
                        "'" + SqlText.Escape(lastFunction) + "'," +
                        " getdate()," +
                        UUser.GetUserId() + ", " +
                        " getdate(), " +
                        UUser.GetUserId() + ", " +
                        " getdate() )";

                dataBase = (DataBase)connections.Get();

                // ExecuteInsert's result becomes the new id; a negative value makes Create return
                // false and leaves mfpId negative.
                mfpId = (int)dataBase.ExecuteInsert(stringSQL);

                connections.Free(dataBase);
                return (mfpId >= 0);
            }
            catch (Exception ex)
            {
                // If the insert throws, mfpId keeps its earlier value.
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || MFP - Create");
                return false;
            }
        }

        /**
        * Override the method toString to return the description of the MFP
        *
        * @return
        */
        public override string ToString()
        {
            // Status is printed through the enum's ToString, for example "12 - Lobby printer -
            // ACTIVE".
            return (mfpId + " - " + description + " - " + status);
        }
    }
}
