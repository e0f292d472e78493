/*
 * Maps one GeneralParameter row, identified by its text GeneralParameterId, to an object with a
 * description, a value and the user who last updated it. loadData reads the row and resolves the
 * UpdateUser id to a user name. Update writes Description and Value back with the current user and
 * the server time. loadCategory returns a packed list of the parameters whose ids start with "C".
 * Each method takes a DataBase connection from the shared PoolManager, frees it, and reports
 * errors through the log and a false or empty result.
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
    * Parameter
    * This class will be the bean associated with the <b>GeneralParameter</b> table. 
    */
    public class Parameter
    {
        //Logger
        Logger logger = new Logger("VTSuiteService_ErrorLog");

        /************************************
         *      Properties of the class      
         ************************************/

        /**
        * getter method
        * 
        * @return string
        */
        public String ParameterId
        {
            get { return parameterId; }
            set { parameterId = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        /**
        * getter method
        * 
        * @return string
        */
        public String Value
        {
            get { return value; }
            set { this.value = value; }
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
        public String UpdateUser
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

        // Properties of  the class
        private String parameterId;
        private String description;
        private String value;
        private int updateUserId;
        private String updateUser;
        private DateTime updateDate;
        // Pool of Database connections
        private PoolManager connections;

        /*************************************************
         *      Constructors of the class      
         *************************************************/

        /**
        * Constructor.
        * 
        */
        public Parameter(PoolManager connections)
        {
            this.connections = connections;
        }

        /**
        * Constructor.
        * 
        * @param parameterId
        */
        public Parameter(String parameterId, PoolManager connections)
        {
            this.parameterId = parameterId;
            this.connections = connections;
        }

        /**
        * Important Note: This one shall use
        * Constructor
        * 
        * @param parameterId
        * @param description
        * @param value
        * @param updateUserId
        * @param updateUser
        * @param updateDate
        */
        public Parameter(String parameterId, String description, String value, int updateUserId, String updateUser, DateTime updateDate, PoolManager connections)
        {
            this.parameterId = parameterId;
            this.description = description;
            this.value = value;
            this.updateUserId = updateUserId;
            this.UpdateUser = updateUser;
            this.updateDate = updateDate;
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
        public bool loadData()
        {
            DataBase dataBase = null;
            try
            {
                // parameterId must be set before this call, through the second or third
                // constructor or the ParameterId property.
                string stringSQL = " SELECT *  FROM [GeneralParameter]  WHERE [GeneralParameterId] = '" + SqlText.Escape(parameterId) + "'";

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(stringSQL);
                // A null table means failure; a non-null table with no rows still returns true and
                // leaves description and value unchanged.
                if (dataTable == null)
                {
                    connections.Free(dataBase);
                    return false;
                }

                // Fill attributes
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // There is no break, so if several rows matched, the values of the last row
                    // remain. UpdateUser holds a user id and must parse as an integer, or the
                    // catch returns false.
                    description = dataRow["Description"].ToString();
                    value = dataRow["Value"].ToString();
                    updateUserId = int.Parse(dataRow["UpdateUser"].ToString());
                }

                // Kept when the lookup returns null or finds no UserName for this id.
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
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || Parameter - loadData");
                return false;
            }
        }


        /// <summary>
        /// Returns "id,value|" for every parameter whose id starts with C, ordered by the value
        /// read as a number. Rows C1 = "2" and C2 = "1" give "C2,1|C1,2|"; a non-numeric value
        /// sorts as NULL, which SQL Server places first in ascending order.
        /// </summary>
        public string loadCategory()
        {
            DataBase dataBase = null;            
            String categoryList = "";
            try
            {
                string stringSQL = " SELECT *  FROM [GeneralParameter]  WHERE [GeneralParameterId] like 'C%' order by (CASE ISNUMERIC([value]) WHEN 1 THEN CAST([value] AS INT) ELSE NULL END) ASC";

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(stringSQL);

                // The connection is released before the rows are read, since only the DataTable is
                // needed from here on.
                connections.Free(dataBase);

                if (dataTable == null)
                {
                    return categoryList;
                }

                // Fill attributes
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Each entry ends with "|", so splitting the result on '|' yields an empty
                    // last element.
                    categoryList += dataRow["GeneralParameterId"].ToString() + "," + dataRow["Value"].ToString() + "|"; 
                }

               

                return categoryList;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, " || Parameter - loadCategory");
                // On error the list is empty, as when no rows match.
                return "";
            }
        }
        /**
        * Update Parameter
        *
        * @return
        */
        public bool Update()
        {
            DataBase dataBase = null;

            try
            {
                // Only Description and Value are written; UpdateDate uses the server's getdate(),
                // and UpdateUser comes from UUser.GetUserId() and not from the updateUser fields.
                string stringSQL = " UPDATE GeneralParameter  " +
                                   "   SET   [Description]='" + SqlText.Escape(description) + "',        [Value] ='" + SqlText.Escape(value) + "', " +
                                   "         UpdateDate=getdate(), " +
                                   "         UpdateUser=" + UUser.GetUserId() +
                                   "        WHERE GeneralParameterId= '" + SqlText.Escape(parameterId) + "'";

                dataBase = (DataBase)connections.Get();
                int response = dataBase.ExecuteNonQuery(stringSQL);

                connections.Free(dataBase);

                // Zero rows affected, as with an unknown parameterId, still returns true.
                return (response >= 0);
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);

                StackTrace stackTrace = new StackTrace(true);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + stackTrace, "Parameter - Update");
                return false;
            }
        }
        /**
        * Override the method toString to return the description of the Parameter
        *
        * @return
        */
        public override String ToString()
        {
            // Value is not included, and the string ends with a trailing " - ".
            return (parameterId + " - " + description + " - ");
        }
    }
}
