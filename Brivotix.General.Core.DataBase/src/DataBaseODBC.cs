using System;
using System.Data;
using System.Data.Odbc;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;


namespace Brivotix.General.Core.DataBase
{
    /// <summary>
    /// 	Class encapsulates most common database procedures for ODBC
    /// </summary>
	public class DataBaseODBC : MarshalByRefObject
	{		
        /// <summary>
        /// 	Global variables
        /// </summary>
		private string strDataSource;
		private string strInitialCatalog;
		private string strUserId;
		private string strPassword;		

		protected string strProvider;
		protected string strConnection;
		
        /// <summary>
        /// Connects to database.
        /// </summary>
		protected OdbcConnection oCn;		

		private int intCommandTimeOut;

        /// <summary>
        /// Transaction object reference
        /// </summary>
		private OdbcTransaction oTran;

        /// <summary>
        /// Connection string property
        /// </summary>
        public string ConnectionString {
            // GET
            get { return strConnection; }
            // SET
            set { 
                strConnection = value;
                // oCn is created in every constructor, so the setter can always forward the value.
                // Changing it while the connection is open makes ADO.NET throw.
                oCn.ConnectionString = value; 
            }
        }

        /// <summary>
        /// Indicate that the connection is handled outside of the class if "TRUE".
        /// </summary>
        private bool isHandledConnected = true;

        /// <summary>
        /// Loads configuration and creates connection string
        /// </summary>
        /// <param name="loadXMLConfig"> TRUE to load the XML configuration file from the default path </param>        
		public DataBaseODBC(bool loadXMLConfig) {
			oCn = new OdbcConnection ();
            // The constructors start in self-managed mode, where each call opens and closes the
            // connection. The field's initial true is always overwritten here.
            isHandledConnected = false;
            if (loadXMLConfig)
				LoadXMLConfig("");
		}

        /// <summary>
        /// Loads configuration and creates connection string
        /// </summary>
        /// <param name="fileXMLConfig"> Local path to XML configuration file. If not provided try to take the default value </param>
		public DataBaseODBC(string fileXMLConfig) {
			oCn = new OdbcConnection ();
            isHandledConnected = false;
            LoadXMLConfig(fileXMLConfig);			
		}

        /// <summary>
        /// Connect to database and set isHandleConnected to true.
        /// </summary>
        public void Connect() {
            if (oCn.State != System.Data.ConnectionState.Open) {
                OpenConnection("");
            }
            // From here on, the command methods leave the connection open until Disconnect is
            // called.
            isHandledConnected = true;
        }

        /// <summary>
        /// Disconnect to database and set isHandleConnected to false.
        /// </summary>
        public void Disconnect() {
            if (oCn.State == System.Data.ConnectionState.Open) {
                // The transaction reference is dropped before closing. Closing an open
                // transaction's connection rolls it back on the server.
                isHandledConnected = false;
                oTran = null;
                CloseConnection();
            }
        }

        /// <summary>
        /// Begins a database transaction.
        /// </summary>        
		public void StartTransaction()
		{
			// A transaction needs an already open connection. Call Connect first, or the
			// auto-close after each command would end it.
			if (oCn.State != System.Data.ConnectionState.Open) {
				throw (new Exception("Need connection first."));
			}
			oTran = oCn.BeginTransaction();		
		}
        
        /// <summary>
        /// Commits the current database transaction.
        /// </summary>
        public void CommitTransaction()
		{
            // Both calls are silent no-ops when there is no open connection or no transaction.
            // oTran is cleared afterwards, so later commands run outside the finished transaction.
            if (oCn.State == System.Data.ConnectionState.Open)
                if (oTran != null) {
                    oTran.Commit();
                    oTran = null;
                }
		}
        
        /// <summary>
        /// Rolls back a transaction from a pending state.
        /// </summary>
        public void RollbackTransaction() {
            if (oCn.State == System.Data.ConnectionState.Open)
                if (oTran != null) {
                    oTran.Rollback();
                    oTran = null;
                }
        }


        /// <summary>
        /// Execute a SELECT query and returns a DataTable object.
        /// </summary>
        /// <param name="query">A SELECT SQL statement</param>
        /// <returns>Return a DataTable object.</returns>
        /// <seealso cref="DataTable"/>
        public DataTable Execute(string query) {
            // Every public method locks on this instance, so calls on one object are serialized.
            // The private helpers take the same lock again, which C# monitors allow because they
            // are reentrant.
            lock (this) {
                // An empty query returns null without touching the connection. A null query throws
                // here.
                if (query.Equals("")) {
                    return null;
                }
                DataTable oData = new DataTable();

                if (oCn.State != System.Data.ConnectionState.Open) {
                    OpenConnection("");
                }

                OdbcDataAdapter oDataAdapter = new OdbcDataAdapter(query, oCn);

                //Checks for transaction
                if (oTran != null) {
                    oDataAdapter.SelectCommand.Transaction = oTran;
                }
                oDataAdapter.Fill(oData);

                // An empty result is reported as null, not as an empty table, so callers must
                // check for null.
                if (oData.Rows.Count <= 0) {
                    oData = null;
                }
                oDataAdapter.Dispose();
                oDataAdapter = null;
                // The connection is closed after each call only when the caller has not taken
                // ownership of it through Connect. Otherwise it stays open for later calls and any
                // transaction.
                if (!isHandledConnected) {
                    CloseConnection();
                }
                return oData;
            }
        }

        /// <summary>
        /// Get the next value of a Sequence
        /// </summary>
        /// <param name="sequence">Sequence name</param>
        /// <returns>Returns next value in long format, if the sequence not exist returns -1</returns>
        public long GetNextSequence(string sequence) {
            lock (this) {
                // The name is concatenated into SQL text, so only a bare or schema-qualified
                // identifier is accepted, e.g. "SEQ_ORDERS" or "APP.SEQ_ORDERS". Anything else,
                // including null, returns -1 before any database call.
                if (sequence == null || !Regex.IsMatch(sequence, @"^[A-Za-z_][A-Za-z0-9_$#]*(\.[A-Za-z_][A-Za-z0-9_$#]*)?$")) {
                    return -1;
                }
                // The FROM DUAL and nextval syntax ties this call to databases that support them.
                string sql = "SELECT " + sequence + ".nextval FROM DUAL";
                DataTable oData = Execute(sql);
                if (oData == null) {
                    return -1;
                } else {
                    foreach (DataRow drow in oData.Rows) {
                        // Only the first row's first column is read. The loop exits on it, and a
                        // value that is not a whole number throws instead of returning -1.
                        return long.Parse(drow[0].ToString());
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Execute system defined stores procedures SELECT type
        /// </summary>
        /// <param name="procedureName">Procedure name to execute</param>
        /// <param name="parameters">Array of parameters for the procedure</param>
        /// <seealso cref="OdbcParameter"/>
        /// <returns>Returns the result (Values) of the system stored</returns>
        public DataTable Execute(string procedureName, params Parameter[] parameters)
        {
            try
            {
                lock (this)
                {
                    OdbcDataReader oReader;
                    DataTable oData;
                    OdbcParameter oParam;
                    DataColumn oCol;
                    DataRow oRow;
                    int intCount;

                    if (oCn.State != System.Data.ConnectionState.Open)
                    {
                        OpenConnection("");
                    }

                    OdbcCommand cmdProc = new OdbcCommand(procedureName, oCn);
                    if (oTran != null)
                    {
                        cmdProc.Transaction = oTran;
                    }
                    // The timeout comes from CommandTimeOut in the XML file. It is left at 0 when
                    // the element is absent, and for ODBC 0 means no limit. The text query
                    // overload through the adapter does not apply it.
                    cmdProc.CommandTimeout = intCommandTimeOut;
                    cmdProc.CommandType = System.Data.CommandType.StoredProcedure;

                    for (int i = 0; i < parameters.GetLength(0); i++)
                    {
                        oParam = new OdbcParameter(parameters[i].Name, parameters[i].Value);
                        SetParameterDirection(oParam, parameters[i].Direction);
                        SetParameterType(oParam, parameters[i].Type);
                        // Size is always set from the caller, even for input parameters. Output
                        // strings need it large enough to hold the returned value.
                        oParam.Size = parameters[i].Size;
                        cmdProc.Parameters.Add(oParam);
                    }

                    oReader = cmdProc.ExecuteReader();
                    // With no rows, null is returned once the reader is closed, the output values
                    // are copied, the command is disposed and the connection is closed.
                    if (oReader.HasRows)
                        oData = new DataTable();
                    else
                    {
                        oReader.Close();
                        for (int i = 0; i < parameters.GetLength(0); i++)
                        {
                            if (parameters[i].Direction == Parameter.Directions.InOut || parameters[i].Direction == Parameter.Directions.Out)
                                parameters[i].Value = cmdProc.Parameters[i].Value;
                        }
                        cmdProc.Dispose();
                        if (!isHandledConnected)
                        {
                            CloseConnection();
                        }
                        return null;
                    }

                    intCount = 0;
                    while (oReader.Read())
                    {
                        // Columns are built from the reader's field names only once, on the first
                        // row, and are untyped. Each row then copies the values by ordinal.
                        if (intCount == 0) // Make Columns
                        {
                            for (int i=0;i<oReader.FieldCount;i++)
                            {
                                oCol = new DataColumn(oReader.GetName(i));
                                oData.Columns.Add(oCol);
                            }
                        }
                        oRow = oData.NewRow();
                        for (int i=0;i<oReader.FieldCount;i++)
                            oRow[i] = oReader[i];
                        oData.Rows.Add(oRow);
                        intCount++;
                    }
                    oReader.Close();
                    oReader = null;
                    // Output values are copied back by position, so cmdProc.Parameters[i] matches
                    // parameters[i] only because both were built in the same order. They are
                    // copied once the reader is closed, as the driver fills them only then.
                    for (int i = 0; i < parameters.GetLength(0); i++)
                    {
                        if (parameters[i].Direction == Parameter.Directions.InOut || parameters[i].Direction == Parameter.Directions.Out)
                            parameters[i].Value = cmdProc.Parameters[i].Value;
                    }
                    cmdProc.Dispose();
                    cmdProc = null;
                    if (!isHandledConnected)
                    {
                        CloseConnection();
                    }
                    return oData;
                }
            }
            catch (Exception e) {
                // Rethrowing this way resets the exception's stack trace to this method.
                throw e;
            }
        }

        /// <summary>
        /// Execute a SELECT query and fill a DataTable object and add it to a DataSet object.
        /// </summary>
        /// <param name="query">A SELECT SQL statement</param>
        /// <param name="dataset">A DataSet where the DataTable is stored.</param>
        /// <param name="dataTableName">DataTable Name</param>
        /// <returns>Returns 1 if no errors</returns>
        /// <seealso cref="DataTable" />
        /// <seealso cref="DataSet" />
        public int Execute(string query, DataSet dataset, string dataTableName)
        {
            lock (this)
            {
                DataTable oData = null;
                // If the dataset already holds a table with this name, the rows are filled into
                // that table. When names repeat, the last match wins.
                foreach (DataTable dtTable in dataset.Tables)
                {
                    if (dtTable.TableName == dataTableName)
                        oData = dtTable;
                }

                if (oCn.State != System.Data.ConnectionState.Open)
                {
                    OpenConnection("");
                }

                OdbcDataAdapter oDataAdapter = new OdbcDataAdapter(query, oCn);

                //Checks for transaction
                if (oTran != null)
                {
                    oDataAdapter.SelectCommand.Transaction = oTran;
                }
                if (oData == null)
                    oData = new DataTable(dataTableName);

                oDataAdapter.Fill(oData);

                // An empty new or existing table is disposed and not added. An existing table that
                // is still empty stays in the dataset, because Dispose does not remove it.
                if (oData.Rows.Count <= 0)
                {
                    oData.Dispose();
                    oData = null;
                }
                else if (oData.DataSet == null)
                {
                    dataset.Tables.Add(oData);
                }
                oDataAdapter.Dispose();
                oDataAdapter = null;
                if (!isHandledConnected)
                {
                    CloseConnection();
                }
                // 1 is returned on every path that completes. Failures surface as exceptions.
                return 1;
            }
        }

        /// <summary>
        /// Execute a INSERT SQL query and returns a identity column
        /// </summary>
        /// <param name="query">A INSERT SQL statement</param>
        /// <returns>Returns the last identity value (@@IDENTITY), -1 if there is none.</returns>
        /// <seealso cref="DataTable" />
        public long ExecuteInsert(string query) {
            lock (this) {
                if (oCn.State != System.Data.ConnectionState.Open) {
                    OpenConnection("");
                }
                OdbcCommand cmdProc = new OdbcCommand(query, oCn);
                if (oTran != null) {
                    cmdProc.Transaction = oTran;
                }
                cmdProc.CommandTimeout = intCommandTimeOut;
                cmdProc.CommandType = System.Data.CommandType.Text;
                cmdProc.ExecuteNonQuery();
                cmdProc.Dispose();

                // The identity is read on the same connection and transaction as the insert, so it
                // reflects that insert and not one made on another connection.
                cmdProc = new OdbcCommand("Select @@IDENTITY", oCn);
                if (oTran != null) {
                    cmdProc.Transaction = oTran;
                }
                cmdProc.CommandTimeout = intCommandTimeOut;
                cmdProc.CommandType = System.Data.CommandType.Text;
                Object id = cmdProc.ExecuteScalar();
                // @@IDENTITY comes back as a decimal through ODBC and is converted to long, e.g.
                // 42m becomes 42. A null or DBNull result gives -1.
                long returnid = (id == null || id is DBNull) ? -1 : Convert.ToInt64(id);
                cmdProc.Dispose();
                cmdProc = null;
                if (!isHandledConnected) {
                    CloseConnection();
                }
                return returnid;
            }
        }

        /// <summary>
        /// Executes a SQL and stored procedures that don't return a table of result.
        /// </summary>
        /// <param name="query">A SQL statement</param>
        /// <returns>Number of row affected</returns>
        public int ExecuteNonQuery(string query) {            
            lock (this) {
                if (oCn.State != System.Data.ConnectionState.Open) {
                    OpenConnection("");
                }
                OdbcCommand cmdProc = new OdbcCommand(query, oCn);
                if (oTran != null) {
                    cmdProc.Transaction = oTran;
                }
                cmdProc.CommandTimeout = intCommandTimeOut;
                cmdProc.CommandType = System.Data.CommandType.Text;
                int rowsAffected = cmdProc.ExecuteNonQuery();
                cmdProc.Dispose();
                cmdProc = null;
                if (!isHandledConnected) {
                    CloseConnection();
                }
                return rowsAffected;
            }
        }

        /// <summary>
        /// Executes a system stored that don't return a table of result.
        /// </summary>
        /// <param name="procedureName">Procedure name to execute</param>       
        /// <param name="parameters">Array of parameters for the procedure</param>
        /// <seealso cref="OdbcParameter" />
        /// <returns>Row affected</returns>
        public int ExecuteNonQuery(string procedureName, params Parameter[] parameters)
        {
            lock (this)
            {
                if (oCn.State != System.Data.ConnectionState.Open)
                {
                    OpenConnection("");
                }
                OdbcCommand cmdProc = new OdbcCommand(procedureName, oCn);
                if (oTran != null)
                {
                    cmdProc.Transaction = oTran;
                }
                cmdProc.CommandTimeout = intCommandTimeOut;
                cmdProc.CommandType = System.Data.CommandType.StoredProcedure;

                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    OdbcParameter oParam = new OdbcParameter(parameters[i].Name, parameters[i].Value);
                    SetParameterDirection(oParam, parameters[i].Direction);
                    SetParameterType(oParam, parameters[i].Type);                    
                    oParam.Size = parameters[i].Size;
                    cmdProc.Parameters.Add(oParam);
                }

                int rowsAffected = cmdProc.ExecuteNonQuery();

                // Output parameters are copied back by index after execution, which relies on the
                // command's parameter order matching the caller's array.
                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    if (parameters[i].Direction == Parameter.Directions.InOut || parameters[i].Direction == Parameter.Directions.Out)
                        parameters[i].Value = cmdProc.Parameters[i].Value;
                }

                cmdProc.Dispose();
                cmdProc = null;
                if (!isHandledConnected)
                {
                    CloseConnection();
                }
                return rowsAffected;
            }
        }

        /// <summary>
        /// Executes a SQL query and returns a single result.
        /// </summary>
        /// <param name="query">A SQL statement</param>
        /// <returns>It's object that returns the result</returns>
        public object ExecuteScalar(string query)
        {
            lock (this)
            {
                if (oCn.State != System.Data.ConnectionState.Open)
                {
                    OpenConnection("");
                }
                OdbcCommand cmdProc = new OdbcCommand(query, oCn);
                if (oTran != null)
                {
                    cmdProc.Transaction = oTran;
                }
                cmdProc.CommandTimeout = intCommandTimeOut;
                cmdProc.CommandType = System.Data.CommandType.Text;
                object oResult = cmdProc.ExecuteScalar();
                cmdProc.Dispose();
                cmdProc = null;
                if (!isHandledConnected)
                {
                    CloseConnection();
                }
                return oResult;
            }
        }

        /// <summary>
        /// Executes a system stored returns a single result.
        /// </summary>
        /// <param name="procedureName">Procedure name to execute</param>        
        /// <param name="parameters">Array of parameters for the procedure</param>
        /// <seealso cref="OdbcParameter" />
        /// <returns>The result object of the system stored</returns>
        public object ExecuteScalar(string procedureName, params Parameter [] parameters) 
		{
            lock (this) { 
			    if (oCn.State != System.Data.ConnectionState.Open) {
				    OpenConnection ("");
			    }
			    OdbcCommand cmdProc = new OdbcCommand(procedureName, oCn);
                if(oTran != null) {
				    cmdProc.Transaction = oTran;				
			    }
			    cmdProc.CommandTimeout = intCommandTimeOut;
			    cmdProc.CommandType = System.Data.CommandType.StoredProcedure;	
			
			    for(int i = 0; i< parameters.GetLength(0); i++) {										
                    OdbcParameter oParam = new OdbcParameter (parameters[i].Name, parameters[i].Value);
				    SetParameterDirection (oParam, parameters[i].Direction);
				    SetParameterType (oParam, parameters[i].Type);
                    oParam.Size = parameters[i].Size;
                    cmdProc.Parameters.Add (oParam); 
			    }

                object oResult = cmdProc.ExecuteScalar();

                // Same positional copy-back as above, done after ExecuteScalar has run the
                // procedure.
                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    if (parameters[i].Direction == Parameter.Directions.InOut || parameters[i].Direction == Parameter.Directions.Out)
                        parameters[i].Value = cmdProc.Parameters[i].Value;
                }
                cmdProc.Dispose();
                cmdProc = null;
                if (!isHandledConnected)
                {
                    CloseConnection();
                }                

                return oResult;
            }
		}

        /// <summary>
        /// Create the DataBase Connection
        /// </summary>
        private void OpenConnection(string connectionString) {
            lock (this) {
                // Null or empty keeps the connection string built from the configuration. Every
                // current caller passes an empty string.
                if ((connectionString != null) && (connectionString != "")) {
                    oCn.ConnectionString = connectionString;
                }
                oCn.Open();
            }
        }

        /// <summary>
        /// Close the DataBase Connection
        /// </summary>
        private void CloseConnection() {
            lock (this) {
                // Close errors are swallowed so that cleanup after a command never replaces the
                // command's own result or exception.
                if (oCn.State == System.Data.ConnectionState.Open) {
                    try {
                        oCn.Close();
                    } catch (Exception) {
                    }
                }
            }
        }

        /// <summary>
        /// Load XML configuration file for the standar operation
        /// </summary>
        /// <param name="filePath">Local path to XML configuration file</param>
		private void LoadXMLConfig(string filePath) {
            lock (this) {
                XmlDocument oXmlDocument = new XmlDocument();
                // With the resolver cleared, the document does not fetch external DTDs or entities
                // while loading.
                oXmlDocument.XmlResolver = null;

                if (filePath != "") {
                    try {
                        oXmlDocument.Load(filePath);
                    } catch (Exception exc) {
                        throw new Exception("Cannot load xml configuration file. Error is: \n" + exc.Message);
                    }
                } else {
                    try {
                        // The default file is looked up next to the application's base directory,
                        // not the working directory.
                        oXmlDocument.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brivotix.General.Core.DataBase.Configuration.xml"));
                    } catch (Exception exc) {
                        throw new Exception("Cannot load xml configuration file. Error is: \n" + exc.Message);
                    }
                }

                XmlElement oRoot = oXmlDocument.DocumentElement;
                // Only the first Connection element is read. If there is none, Item(0) is null and
                // the loop throws.
                XmlNodeList oConnections = oRoot.GetElementsByTagName("Connection");

                //Connección a la base de datos
                XmlNode oConnection = oConnections.Item(0);
                foreach (XmlNode xNode in oConnection.ChildNodes) {
                    switch (xNode.Name) {
                        case "Provider":
                            strProvider = xNode.InnerText;
                            continue;
                        case "DataSource":
                            strDataSource = xNode.InnerText;
                            continue;
                        case "InitialCatalog":
                            strInitialCatalog = xNode.InnerText;
                            continue;
                        case "UserId":
                            strUserId = xNode.InnerText;
                            continue;
                        case "Password":
                            // If decoding fails, the error is logged with logging forced on and
                            // then restored, and strPassword keeps its previous value, which is
                            // null on first load. Here break and continue both move to the next
                            // node.
                            try {
                                strPassword = System.Text.Encoding.UTF8.GetString(new Base64().decode(xNode.InnerText));
                            } catch (Exception ex) {
                                bool old = DEBUG.isLogging();
                                DEBUG.setLogging(true);
                                new Logger("Brivotix.Database").Write("Error getting password from configuratio file:" + ex + "\n" +
                                    "Remember, Password must be blinding by Brivotix.BlindingPassword.exe");
                                DEBUG.setLogging(old);
                            }
                            break;
                        case "CommandTimeOut":
                            // A CommandTimeOut value that is not an integer throws and stops the
                            // whole configuration load.
                            intCommandTimeOut = int.Parse (xNode.InnerText);
                            continue;
                        default:
                            continue;
                    }
                }
                oXmlDocument = null;
                // The connection string is built only after all nodes are read, so the order of
                // elements in the file does not matter.
                CreateStringConnection();
            }
		}

        /// <summary>
        /// Creates DataBase connection string from the loaded configuration
        /// </summary>
		protected void CreateStringConnection() {
			// Only the DSN, user id and password go into the connection string; DataSource and
			// InitialCatalog are read from the file but not used here, so the catalog comes from
			// the DSN definition.
			strConnection = "DSN=" + this.strProvider + ";UID=" + this.strUserId + ";PWD=" + this.strPassword + ";";
			oCn.ConnectionString = strConnection;
		}		

        /// <summary>
        /// Set the parameter direction
        /// </summary>
        /// <seealso cref="OdbcParameter" />
        /// <seealso cref="Parameter.Directions" />
        private void SetParameterDirection(OdbcParameter oParam, Parameter.Directions direction) {
            // An unknown value leaves the OdbcParameter default, which is Input.
            switch (direction) {
                case Parameter.Directions.In:
                    oParam.Direction = System.Data.ParameterDirection.Input;
                    break;
                case Parameter.Directions.InOut:
                    oParam.Direction = System.Data.ParameterDirection.InputOutput;
                    break;
                case Parameter.Directions.Out:
                    oParam.Direction = System.Data.ParameterDirection.Output;
                    break;
                case Parameter.Directions.Return:
                    oParam.Direction = System.Data.ParameterDirection.ReturnValue;
                    break;
            }
        }

        /// <summary>
        /// Set the parameter type
        /// </summary>
        /// <seealso cref="OdbcParameter" />
        /// <seealso cref="Parameter.Types" />
        private void SetParameterType (OdbcParameter oParam, Parameter.Types type) {			
			// Types not listed keep the type ADO.NET inferred from the value. Currency maps to
			// Double and Single to Real.
			switch(type) {
				case Parameter.Types.Boolean:
					oParam.OdbcType = OdbcType.Bit;
					break;
				case Parameter.Types.Char:
					oParam.OdbcType = OdbcType.Char;
					break;
				case Parameter.Types.Currency:
					oParam.OdbcType = OdbcType.Double;
					break;
				case Parameter.Types.Date:
					oParam.OdbcType = OdbcType.Date;
					break;
				case Parameter.Types.Decimal:
					oParam.OdbcType = OdbcType.Decimal;
					break;
				case Parameter.Types.Numeric:
					oParam.OdbcType = OdbcType.Numeric;
					break;
				case Parameter.Types.Single:
					oParam.OdbcType = OdbcType.Real;
					break;
				case Parameter.Types.Varchar:
					oParam.OdbcType = OdbcType.VarChar;
					break;
			}
		}
	}
}
