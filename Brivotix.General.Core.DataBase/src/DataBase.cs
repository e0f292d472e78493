/*
 * Wraps one OleDb connection and runs text queries, stored procedures, inserts and scalar reads
 * against it; the connection string comes from an XML configuration file or from the caller. Each
 * query method locks the instance, opens the connection if it is closed, and enlists its command
 * in the current transaction if there is one. It then closes the connection again unless Connect
 * has handed the connection's lifetime to the caller. The parameter overloads turn each Parameter
 * into an OleDbParameter in array order and copy Out and InOut values back by the same index. The
 * DataTable-returning Execute overloads give null rather than an empty table when no rows come
 * back.
 */
using System;
using System.Xml;
using System.Data.OleDb;
using System.Data;
using Brivotix.General.Core;

namespace Brivotix.General.Core.DataBase
{

	/// <summary>
	/// Manage a database connections, table and procedures access.
	/// </summary> 
	public class DataBase : MarshalByRefObject
	{
		/// <summary>DataBase type</summary>
		public enum DataBaseType{
			/// <summary>Microsoft Access</summary>
			MSAccess = 0,   
			/// <summary>Microsoft Sql Server</summary>
			MSSql = 1,      
			/// <summary>Oracle data base</summary>
			Oracle = 2,   
			/// <summary>Sybase data base</summary>
			Sybase = 3,
			/// <summary>DB2</summary>
			DB2=4
		};
		/// <summary>
		/// Chooses the connection string layout in CreateStringConnection; Oracle drops the Initial
		/// Catalog part.
		/// </summary>
		private DataBaseType oDBType;
		private string strDataSource;  
		private string strInitialCatalog;
		private string strUserId;      
		private string strPassword;

		/// <summary>Data provider name</summary>
		protected string strProvider;  
		/// <summary>Connection string</summary>
		protected string strConnection;  
		/// <summary>Connection</summary>
		protected OleDbConnection oCn;
        /// <summary>
        /// Applied to every OleDbCommand built here; the DataAdapter-based Execute overloads do not
        /// set it. It stays 0 when the configuration has no CommandTimeOut element, and 0 means no
        /// time limit for an OleDb command.
        /// </summary>
        private int intCommandTimeOut;

		private bool isLogging = false;
		/// <summary>
		/// Current transaction, or null; each command is enlisted in it while it is set.
		/// </summary>
		private OleDbTransaction oTran;
		private Logger logger;
		/// <summary>
		/// True means the caller opened the connection with Connect and owns its lifetime, so query
		/// methods leave it open; false means each query method closes it after use. Both
		/// constructors set it to false.
		/// </summary>
		private bool isHandledConnected = true;

		/// <summary>
		/// Create a new instance of DataBase.
		/// </summary>
		/// <param name="loadXMLConfig">Load from default xml configuration file</param>
        public DataBase(bool loadXMLConfig)
		{
			logger = new Logger("Brivotix.Database");
			oCn = new OleDbConnection();
			// Until Connect is called, every query opens and closes the connection on its own.
			isHandledConnected = false;
			// An empty path loads the default file beside the application. Passing false builds no
			// connection string, so ConnectionString must be set before the first query.
			if(loadXMLConfig) LoadXMLConfig("");
            logger.Write("Database Logger started on " + DateTime.Now);
		}

        /// <summary>
        /// Create a new instance of DataBase. 
        /// </summary>
        /// <param name="fileXMLConfig">Path to configuration file</param> 
		public DataBase(string fileXMLConfig)
		{
			logger = new Logger("Brivotix.Database");
            logger.Write("Database Logger started on " + DateTime.Now);
			oCn = new OleDbConnection();
			isHandledConnected = false;
			// An empty string here also falls back to the default configuration file; a missing or
			// unreadable file throws.
			LoadXMLConfig(fileXMLConfig);
            logger.Write("Database Logger started on " + DateTime.Now);
		}

        /// <summary>
        /// Open connection
        /// </summary>
        public void Connect()
        {
            //Open connection
            if (oCn.State != ConnectionState.Open)
            {
                // Opening an already open OleDbConnection throws, hence the state check; the
                // stored connection string is used unchanged.
                this.OpenConnection("");
            }
            // From here on, no query method closes the connection until Disconnect is called.
            isHandledConnected = true;
        }


        /// <summary>
        /// Connection status
        /// </summary>
        public ConnectionState Status {
            get
            {
                // Reflects the live connection, so it reads Closed between calls unless Connect
                // was used.
                return oCn.State;
            }
        }


        /// <summary>
        /// Close connection
        /// </summary>
        public void Disconnect()
        {
            //Close connection
            if (oCn.State == ConnectionState.Open)
            {
                // Only an open connection resets the flag; closing it discards the transaction,
                // which DbConnection.Close rolls back if still pending.
                isHandledConnected = false;
                oTran = null;
                this.CloseConnection();
            }
        }



		/// <summary>
		/// Connection String
		/// </summary>
		public string ConnectionString
		{
			set
			{
				// Kept in the field and pushed to the connection; the connection rejects the
				// change while it is open.
				strConnection = value;
				oCn.ConnectionString = value;
			}
			get
			{
				return strConnection;
			}
		}
		/// <summary>
		/// Get and Set DataBase type
		/// </summary>
		public  DataBaseType DBType
		{
			get 
			{
				return oDBType;
			}
			set 
			{
				// Only stores the type; the connection string changes only when
				// CreateStringConnection runs again.
				oDBType = value;
			}
		}

        /// <summary>
        /// Start Transaction
        /// </summary>
        public void StartTransaction()
        {
            // Without Connect the next query would close the connection after use and end the
            // transaction, so callers need Connect first to keep a transaction across calls.
            if (oCn.State != ConnectionState.Open)
            {
                logger.Write("Need connection first.");
                throw new Exception("Need connection first.");
            }
            // Every later query on this instance enlists in oTran until Commit, Rollback or
            // Disconnect clears it.
            oTran = oCn.BeginTransaction();            
        }

        /// <summary>
        /// Commit Transaction 
        /// </summary>
        public void CommitTransaction()
        {
            // Does nothing when there is no transaction or the connection is closed, so a second
            // commit is harmless.
            if ((oCn.State == ConnectionState.Open) && (oTran != null))
            {
                oTran.Commit();
                oTran = null;
            }
        }

        /// <summary>
        /// Run Rollback 
        /// </summary>
        public void RollbackTransaction()
        {
            // Like CommitTransaction, silently does nothing without an open connection and a live
            // transaction.
            if ((oCn.State == ConnectionState.Open) && (oTran != null))
            {
                oTran.Rollback();
                oTran = null;
            }
        }

		/// <summary>
		/// Execute SQL sentence (Is not necesary the connection)
		/// </summary>
        /// <param name="query">SQL Query</param>
		/// <returns>Data Table with results</returns>
        public DataTable Execute(string query)
        {
            this.logger.Write("Init Execute without par:" + query);
            // The lock serialises use of the single connection and transaction across threads;
            // Monitor locks are re-entrant, so nested calls such as GetNextSequence and
            // OpenConnection do not block themselves.
            lock (this)
            {
                // An empty query returns before the connection is opened, so nothing needs
                // closing; a null query throws NullReferenceException here.
                if (query.Equals(""))
                    return null;

                DataTable oTable = new DataTable();
                if (oCn.State != ConnectionState.Open)
                {
                    this.OpenConnection("");
                }

                OleDbDataAdapter oAdapter = new OleDbDataAdapter(query, oCn);
                // While a local transaction is pending, OleDb refuses commands whose Transaction
                // property is not set, so this is required, not optional.
                if (oTran != null)
                    oAdapter.SelectCommand.Transaction = oTran;
                oAdapter.Fill(oTable);

                // Callers test for null rather than Rows.Count; a query returning 0 rows gives
                // null.
                if (oTable.Rows.Count <= 0)
                    oTable = null;

                oAdapter.Dispose();
                oAdapter = null;

                this.logger.Write("End Execute");

                // Closing happens only on success; an exception from Fill leaves the connection
                // open.
                if (!isHandledConnected)
                {
                    this.CloseConnection();
                }

                return oTable;
            }
        }



        /// <summary>
        /// Get next sequence (Only Oracle)
        /// </summary>
        /// <param name="sequence">sequence name</param>
        /// <returns></returns>
        public long GetNextSequence(string sequence) {
            // Execute takes the same lock again inside, which the re-entrant lock allows.
            lock (this)
            {

                // The name is placed into the text as given; for sequence ORDERS_SEQ the query is
                // SELECT ORDERS_SEQ.nextval FROM DUAL.
                string strSQL = "SELECT " + sequence + ".nextval FROM DUAL";

                DataTable dt = Execute(strSQL);

                // Execute turns an empty result into null, which maps to -1.
                if (dt == null)
                {
                    return -1;
                }
                foreach (DataRow row in dt.Rows)
                {
                    // Only the first row is read, through its text; a value shown as 105 parses to
                    // 105L.
                    return long.Parse(row[0].ToString());
                }
                return -1;

            }
        }

        /// <summary>
        /// Execute the SQl sentence or procedure with parameters
        /// </summary>
        /// <param name="procedureName">SQL Sentense or procedure name</param>
        /// <param name="parameters">array list of parameters</param>
        /// <returns>Data Table with results</returns>
        public DataTable Execute(string procedureName, params Parameter[] parameters)
        {
            // An array's ToString gives its type name, so the log shows no parameter values.
            this.logger.Write("Init Execute with par:" + procedureName + "-" + parameters.ToString());
            try
            {
                lock (this)
                {
                    if (oCn.State != ConnectionState.Open)
                    {
                        this.OpenConnection("");
                    }
                    OleDbCommand oCommand = new OleDbCommand(procedureName, this.oCn);
                    if (oTran != null)
                        oCommand.Transaction = oTran;
                    oCommand.CommandTimeout = intCommandTimeOut;
                    // The name is always sent as a stored procedure call, whatever text it holds.
                    oCommand.CommandType = CommandType.StoredProcedure;
                    OleDbParameter oleParam;

                    // Parameters are added in array order; the output copy below relies on this to
                    // match OleDbParameters by index.
                    for (int i = 0; i < parameters.GetLength(0); i++)
                    {
                        oleParam = new OleDbParameter(parameters[i].Name, parameters[i].Value);
                        SetParameterDirection(oleParam, parameters[i].Direction);
                        SetParameterType(oleParam, parameters[i].Type);
                        // Copied as is, including 0 from the constructors that set no size.
                        oleParam.Size = parameters[i].Size;
                        oCommand.Parameters.Add(oleParam);
                    }

                    OleDbDataReader oRead = oCommand.ExecuteReader();

                    DataTable oTable;
                    // With no rows there is nothing to build, so output values are copied back,
                    // the connection is closed if unmanaged, and null is returned.
                    if (oRead.HasRows)
                        oTable = new DataTable();
                    else
                    {
                        oRead.Close();
                        // The provider fills the output values only once the reader is closed.
                        for (int i = 0; i < parameters.GetLength(0); i++)
                        {
                            if ((parameters[i].Direction == Parameter.Directions.InOut) || (parameters[i].Direction == Parameter.Directions.Out))
                                parameters[i].Value = oCommand.Parameters[i].Value;
                        }
                        oCommand.Dispose();
                        if (!isHandledConnected)
                        {
                            this.CloseConnection();
                        }
                        return null;
                    }

                    // Counts rows read so that the column set is built once, from the first row.
                    int row = 0;

                    while (oRead.Read())
                    {
                        if (row == 0)
                        {
                            for (int i = 0; i < oRead.FieldCount; i++)
                            {
                                // A DataColumn made from only a name has type string, so values
                                // are stored as text; a DBNull stays DBNull.
                                DataColumn oCol = new DataColumn(oRead.GetName(i));
                                oTable.Columns.Add(oCol);
                            }
                        }
                        DataRow oRow = oTable.NewRow();
                        for (int i = 0; i < oRead.FieldCount; i++)
                            oRow[i] = oRead[i];
                        oTable.Rows.Add(oRow);
                        row++;
                    }

                    oRead.Close();
                    oRead = null;

                    // Output values are copied back into the caller's Parameter objects by index,
                    // once the reader is closed. This works because the OleDb collection was filled
                    // in the same order as the array.
                    for (int i = 0; i < parameters.GetLength(0); i++)
                    {
                        if ((parameters[i].Direction == Parameter.Directions.InOut) || (parameters[i].Direction == Parameter.Directions.Out))
                            parameters[i].Value = oCommand.Parameters[i].Value;
                    }
                    oCommand.Dispose();
                    oCommand = null;

                    this.logger.Write("End Execute with par");

                    // Closed only after the reader and command are released, since the reader
                    // needs the open connection.
                    if (!isHandledConnected)
                    {
                        this.CloseConnection();
                    }

                    return oTable;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

		/// <summary>
		/// Fill a dataset with query results
		/// </summary>
		/// <param name="query">SQL query</param>
        /// <param name="dataset">output dataset</param>
        /// <param name="dataTableName"></param>
		/// <returns></returns>
		public int Execute(string query, DataSet dataset, string dataTableName)
		{
			this.logger.Write("Init Execute:" + query);
            lock (this)
            {

                DataTable dtTable = null;

                // Reuses a table of the same name already in the dataset, so Fill adds the query's
                // rows to the rows it already holds.
                foreach (DataTable table in dataset.Tables)
                {
                    if (table.TableName == dataTableName)
                        dtTable = table;
                }

                if (oCn.State != ConnectionState.Open)
                {
                    this.OpenConnection("");
                }

                OleDbDataAdapter oAdapter = new OleDbDataAdapter(query, oCn);
                if (oTran != null)
                    oAdapter.SelectCommand.Transaction = oTran;

                // With no matching table, a new one carries the requested name for when it is
                // added to the dataset.
                if (dtTable == null)
                    dtTable = new DataTable(dataTableName);

                oAdapter.Fill(dtTable);

                // A table that ends up with no rows is disposed; a new one is then never added to
                // the dataset.
                if (dtTable.Rows.Count <= 0)
                {
                    dtTable.Dispose();
                    dtTable = null;
                }
                else
                {
                    // A table found in the dataset already has DataSet set, so only a newly
                    // created table is added; this avoids adding the same table twice.
                    if (dtTable.DataSet == null)
                        dataset.Tables.Add(dtTable);
                }

                oAdapter.Dispose();
                oAdapter = null;

                this.logger.Write("End Execute");

                if (!isHandledConnected)
                {
                    this.CloseConnection();
                }

                // The result is 1 whether or not rows were found; callers must inspect the
                // dataset.
                return 1;
            }
		}

		/// <summary>
		/// Execute INSERT SQL query (INSERT INTO TABLE (COL1, COL2...) VALUES (VAL1, VAL2...), 
        /// if the table has an autoincremental primary key, you must generate first.
		/// </summary>
		/// <param name="query">Insert query</param>
		/// <returns>Autoincremental number</returns>
		public long ExecuteInsert(string query)
		{
			this.logger.Write("Init ExecuteInsert without par:" + query);
            lock (this)
            {
                if (oCn.State != ConnectionState.Open)
                {
                    this.OpenConnection("");
                }

                //Run command
                OleDbCommand oCommand = new OleDbCommand(query, oCn);
                if (oTran != null)
                    oCommand.Transaction = oTran;
                oCommand.CommandTimeout = intCommandTimeOut;
                oCommand.CommandType = CommandType.Text;

                oCommand.ExecuteNonQuery();

                // The identity query below must run on the same open connection as the insert,
                // because @@IDENTITY is per session, so the connection is closed only after both
                // commands.
                oCommand.Dispose();
                //Get insert ID

                oCommand = new OleDbCommand("Select @@IDENTITY", oCn);
                // Enlisted for the same reason as the insert: a pending transaction rejects
                // commands without it.
                if (oTran != null)
                    oCommand.Transaction = oTran;
                oCommand.CommandTimeout = intCommandTimeOut;
                oCommand.CommandType = CommandType.Text;

                object newId = oCommand.ExecuteScalar();
                // The provider returns the identity as a number, a decimal for SQL Server and an
                // integer for Access, for example 42m becomes 42. A statement that generated no
                // identity yields DBNull, which maps to -1.
                long identity = (newId == null || newId is DBNull) ? -1 : Convert.ToInt64(newId);
                oCommand.Dispose();
                oCommand = null;
                this.logger.Write("End ExecuteInsert");

                // Closing before the identity read would lose the session value, so this comes
                // last.
                if (!isHandledConnected)
                {
                    this.CloseConnection();
                }

                return identity;
            }
		}

		/// <summary>
		/// Execute INSERT, DELETE, UPDATE query
		/// </summary>
		/// <param name="query">SQL query</param>
		/// <returns>Number of affected rows</returns>
		public int ExecuteNonQuery(string query)
		{
			this.logger.Write("Init ExecuteNonQuery without par:"+ query);
            lock (this)
            {
                if (oCn.State != ConnectionState.Open)
                {
                    this.OpenConnection("");
                }

                //Run command
                OleDbCommand oCommand = new OleDbCommand(query, oCn);
                if (oTran != null)
                    oCommand.Transaction = oTran;
                oCommand.CommandTimeout = intCommandTimeOut;
                oCommand.CommandType = CommandType.Text;

                // ExecuteNonQuery counts rows changed by INSERT, UPDATE and DELETE and returns -1
                // for other statements.
                int rowsAffected = oCommand.ExecuteNonQuery();

                oCommand.Dispose();
                oCommand = null;

                this.logger.Write("End ExecuteNonQuery without par");


                if (!isHandledConnected)
                {
                    this.CloseConnection();
                }

                return rowsAffected;
            }
		}

		/// <summary>
		/// Execute DELETE, UPDATE or call procedure with parameters
		/// </summary>
		/// <param name="procedureName">SQL sentence or procedure name</param>
		/// <param name="parameters">Procedure parameters</param>
		/// <returns>Number of affected rows in modifications queries</returns>
		public int ExecuteNonQuery(string procedureName, params Parameter[] parameters)
		{
			this.logger.Write("Init ExecuteNonQuery with par:" + procedureName + " :" + parameters.ToString());
            lock (this)
            {

                if (oCn.State != ConnectionState.Open)
                {
                    this.OpenConnection("");
                }

                OleDbCommand oCommand = new OleDbCommand(procedureName, this.oCn);
                if (oTran != null)
                    oCommand.Transaction = oTran;
                oCommand.CommandTimeout = intCommandTimeOut;
                // As in the table overload, the name always runs as a stored procedure.
                oCommand.CommandType = CommandType.StoredProcedure;

                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    OleDbParameter oleParam = new OleDbParameter(parameters[i].Name, parameters[i].Value);
                    SetParameterDirection(oleParam, parameters[i].Direction);
                    SetParameterType(oleParam, parameters[i].Type);
                    oleParam.Size = parameters[i].Size;
                    oCommand.Parameters.Add(oleParam);
                }

                int rowsAffected = oCommand.ExecuteNonQuery();

                // No reader is involved, so output values are ready as soon as ExecuteNonQuery
                // returns and are copied back by array index.
                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    if ((parameters[i].Direction == Parameter.Directions.InOut) || (parameters[i].Direction == Parameter.Directions.Out))
                        parameters[i].Value = oCommand.Parameters[i].Value;
                }

                oCommand.Dispose();
                oCommand = null;

                this.logger.Write("End ExecuteNonQuery with par");

                if (!isHandledConnected)
                {
                    this.CloseConnection();
                }

                return rowsAffected;
            }
		}

		/// <summary>
		/// Execute SQL query (not necesary the connection)
		/// </summary>
		/// <param name="query">Query string</param>
		/// <returns>An object with first column of first row of the result</returns>
		///<example>
		///<code>
		///object o;
		///query = "Select count(*) from List";
		///o = oDatabase.ExecuteScalar(query);
		///int total = (int)o;
		///</code>
		/// </example>

		public object ExecuteScalar(string query)
		{
			this.logger.Write("Init ExecuteScalar without par: " + query);
            lock (this)
            {
                if (oCn.State != ConnectionState.Open)
                {
                    this.OpenConnection("");
                }

                OleDbCommand oCommand = new OleDbCommand(query, oCn);
                if (oTran != null)
                    oCommand.Transaction = oTran;
                oCommand.CommandTimeout = intCommandTimeOut;
                oCommand.CommandType = CommandType.Text;

                // Returns the first column of the first row, null when the result has no rows and
                // DBNull when that value is a database null.
                object o = oCommand.ExecuteScalar();

                oCommand.Dispose();
                oCommand = null;

                this.logger.Write("End ExecuteScalar without par");

                if (!isHandledConnected)
                {
                    this.CloseConnection();
                }

                return o;
            }
		}

		/// <summary>
		/// Execute SQL query with parameters (not necesary the connection)
		/// </summary>
		/// <param name="procedureName">Query string or procedure name</param>
		/// <param name="parameters">procedure parameters</param>
		/// <returns>An object with first column of first row of the result</returns>
		///<example>
		///<code>
		///object o;
		///Parameter[] params = {new Parameter("idList", 12)};
		/// ***Use the procedure
		///parms = oDatabase.ExecuteScalar("PackGetUserName", params);
		/// ***Use query
		///	query = "Select userName from Users where idUser=@IdUser";
		///	o = oDatabase.ExecuteScalar(query, params);
		///***
		///This is similar to
		/// parms = oDatabase.ExecuteScalar("PackGetUserName", idList);
		/// where PackGetUserName is the following procedure:
		/// ***
		///CREATE PROCEDURE PackGetUserName  @IdUser int AS
		///Select userName from Users where idUser=@IdUser
		///go
		///</code>
		/// </example>
        public object ExecuteScalar(string procedureName, params Parameter[] parameters)
        {
            // Concatenating the array adds only its type name to the log.
            this.logger.Write("Init ExecuteScalar with par: " + procedureName + parameters);
            lock (this)
            {
                if (oCn.State != ConnectionState.Open)
                {
                    this.OpenConnection("");
                }

                OleDbCommand oCommand = new OleDbCommand(procedureName, this.oCn);
                if (oTran != null)
                    oCommand.Transaction = oTran;
                oCommand.CommandTimeout = intCommandTimeOut;
                oCommand.CommandType = CommandType.StoredProcedure;

                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    OleDbParameter oleParam = new OleDbParameter(parameters[i].Name, parameters[i].Value);
                    SetParameterDirection(oleParam, parameters[i].Direction);
                    SetParameterType(oleParam, parameters[i].Type);
                    oleParam.Size = parameters[i].Size;
                    oCommand.Parameters.Add(oleParam);
                }

                // ExecuteScalar has closed its internal reader when it returns, so the output
                // values read below are already filled.
                object oReturn = oCommand.ExecuteScalar();

                for (int i = 0; i < parameters.GetLength(0); i++)
                {
                    if ((parameters[i].Direction == Parameter.Directions.InOut) || (parameters[i].Direction == Parameter.Directions.Out))
                        parameters[i].Value = oCommand.Parameters[i].Value;
                }

                oCommand.Dispose();
                oCommand = null;

                this.logger.Write("End ExecuteScalar");

                if (!isHandledConnected)
                {
                    this.CloseConnection();
                }

                return oReturn;
            }
		}

		
		//Private methods

        /// <summary>
        /// Open the connection, optionally with a new connection string.
        /// </summary>
		private void OpenConnection(string connectionString)
		{
			lock(this)
			{
				// Every caller in this class passes an empty string, so the connection string
				// already set on the connection is what gets used.
				if((connectionString != null) && (connectionString != ""))
				{
					oCn.ConnectionString = connectionString;
				}

				// Throws if the connection string is missing or the database is unreachable;
				// callers do not catch, so the exception reaches the caller of the query method.
				oCn.Open();
			}
		}

        /// <summary>
        /// Close the connection
        /// </summary>
		private void CloseConnection()
		{
			lock(this)
			{
				// A closed connection is left as is, so this can be called any number of times.
				if (oCn.State == ConnectionState.Open)
				{
					try
					{
						// Errors while closing are swallowed so the query result still reaches the
						// caller.
						oCn.Close();
					}
					catch (Exception )
					{
					}
				}
			}
		}

		/// <summary>
		/// Load the XML configuration file (given path or the default file in the application directory)
		/// </summary>
		/// <param name="filePath">File string</param>
        private void LoadXMLConfig(string filePath)
        {
            lock (this)
            {
                XmlDocument xmlConf = new XmlDocument();
                // Any non-empty value is treated as a path; both load failures are logged and
                // rethrown as a plain Exception with the original message.
                if (filePath != "")
                {
                    try
                    {
                        xmlConf.Load(filePath);
                    }
                    catch (Exception e)
                    {
                        logger.Write("Cannot load xml configuration file. Error is: \n" + e.Message);
                        throw new Exception("Cannot load xml configuration file. Error is: \n" + e.Message);
                    }
                }
                else
                {
                    try
                    {
                        // Resolved against the application base directory, not the current working
                        // directory.
                        xmlConf.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brivotix.General.Core.DataBase.Configuration.xml"));
                    }
                    catch (Exception e)
                    {
                        logger.Write("Cannot load xml configuration file. Error is: \n" + e.Message);
                        throw new Exception("Cannot load xml configuration file. Error is: \n" + e.Message);
                    }
                }

                XmlElement xmlRoot = xmlConf.DocumentElement;
                XmlNodeList xmlConnections = xmlRoot.GetElementsByTagName("Connection");
                // Only the first Connection element is read; if there is none, xmlConnection is
                // null and the loop below throws NullReferenceException.
                XmlNode xmlConnection = xmlConnections.Item(0);
                // Unknown child elements are ignored, and a repeated element overwrites the
                // earlier value.
                foreach (XmlNode nodeElem in xmlConnection.ChildNodes)
                {
                    switch (nodeElem.Name)
                    {
                        case "Provider":
                            strProvider = nodeElem.InnerText;
                            logger.Write("Provider:" + strProvider);
                            break;
                        case "DataSource":
                            strDataSource = nodeElem.InnerText;
                            logger.Write("DataSource:" + strDataSource);
                            break;
                        case "InitialCatalog":
                            strInitialCatalog = nodeElem.InnerText;
                            logger.Write("InitialCatalog:" + strInitialCatalog);
                            break;
                        case "UserId":
                            strUserId = nodeElem.InnerText;
                            logger.Write("UserId:" + strUserId);
                            break;
                        case "Log":
                            // Case and surrounding spaces are ignored, so " YES " turns logging on
                            // and anything else turns it off.
                            isLogging = nodeElem.InnerText.ToLower().Trim().Equals("yes");
                            logger.Write("Loggin:" + isLogging.ToString());
                            DEBUG.setLogging(isLogging);
                            break;
                        case "Password":
                            try
                            {
                                // The element text goes through Base64().decode and the bytes are
                                // read as UTF-8; on failure the password keeps its previous value.
                                strPassword = System.Text.Encoding.UTF8.GetString(new Base64().decode(nodeElem.InnerText));
                            }
                            catch (Exception e)
                            {
                                // Logging is forced on just for this message and then restored to
                                // its previous setting.
                                bool wasLogging = DEBUG.isLogging();
                                DEBUG.setLogging(true);
                                logger.Write("Error getting password from configuration file:" + e + "\nRemember, Password must be blinding by Brivotix.BlindingPassword.exe");
                                DEBUG.setLogging(wasLogging);
                            }
                            break;
                        case "DataBaseType":
                            // Values other than the exact strings "1" to "4" give MSSql.
                            oDBType = SelectDBType(nodeElem.InnerText);
                            logger.Write("DB:" + oDBType.ToString());
                            break;
                        case "CommandTimeOut":
                            // int.Parse throws FormatException for non-numeric text, which aborts
                            // the whole load.
                            intCommandTimeOut = int.Parse(nodeElem.InnerText);
                            logger.Write("Timeout" + intCommandTimeOut);
                            break;
                    }

                }
                xmlConf = null;

                // Runs after all elements are read, so element order in the file does not matter.
                this.CreateStringConnection();
            }
        }



        /// <summary>
        /// Convert the string of database to Enum (1:Access, 2:Microsoft Sql, 3:Oracle, 4:Sybase
        /// </summary>
        /// <param name="type">string to convert</param>
        /// <returns>Enum of DataBaseType</returns>
        private DataBaseType SelectDBType(string type)
        {
            DataBaseType dbtype;
            // Matching is exact text: "3" gives Oracle, while " 3", "0", "5" or "Oracle" fall to
            // the default MSSql. DB2 is never produced here.
            switch (type)
            {
                case "1":
                    dbtype = DataBaseType.MSAccess;
                    break;
                case "2":
                    dbtype = DataBaseType.MSSql;
                    break;
                case "3":
                    dbtype = DataBaseType.Oracle;
                    break;
                case "4":
                    dbtype = DataBaseType.Sybase;
                    break;
                default:
                    dbtype = DataBaseType.MSSql;
                    break;
            }
            return dbtype;
        }

        /// <summary>
        /// Create the base database connection string 
        /// </summary>
        protected void CreateStringConnection()
        {
            switch (this.oDBType)
            {
                case DataBaseType.MSAccess:
                case DataBaseType.MSSql:
                case DataBaseType.Sybase:
                    this.strConnection = "Provider = " + this.strProvider + ";Data Source = " + this.strDataSource + ";";
                    this.strConnection = this.strConnection + "Initial Catalog = " + this.strInitialCatalog + ";";
                    if (this.strUserId != "")
                    {
                        this.strConnection = this.strConnection + "User Id = " + this.strUserId + ";Password = " + this.strPassword + ";";
                    }
                    break;
                case DataBaseType.Oracle:
                    this.strConnection = "Provider = " + this.strProvider + ";Data Source = " + this.strDataSource + ";";
                    if (this.strUserId != "")
                    {
                        this.strConnection = this.strConnection + "User Id = " + this.strUserId + ";Password = " + this.strPassword + ";";
                    }
                    break;
                case DataBaseType.DB2:
                    this.strConnection = "Provider=" + this.strProvider + ";Data Source="+this.strDataSource+";UID="+this.strUserId+";PWD="+this.strPassword+";";
                    break;
            }
            // The result has the form "Provider = P;Data Source = S;Initial Catalog = C;User Id =
            // U;Password = W;" with the configured values in place of the letters.
            this.strConnection = "Provider = " + this.strProvider + ";Data Source = " + this.strDataSource + ";";
            // For Oracle the Initial Catalog part is left out, giving "Provider = P;Data Source =
            // S;" before any credentials.
            if (this.oDBType != DataBaseType.Oracle)
                this.strConnection = this.strConnection + "Initial Catalog = " + this.strInitialCatalog + ";";
            // Only an empty UserId skips the credentials; a UserId never set is null, which is not
            // "", so "User Id = ;Password = ;" is appended.
            if (this.strUserId != "")
            {
                this.strConnection = this.strConnection + "User Id = " + this.strUserId + ";Password = " + this.strPassword + ";";
            }
            // The next OpenConnection uses this string; setting it while the connection is open
            // throws.
            this.oCn.ConnectionString = this.strConnection;
            
        }

        /// <summary>
        /// Set direction to stored or query parameter
        /// </summary>
        private void SetParameterDirection(OleDbParameter oleParam, Parameter.Directions direction)
        {
            // An unmatched value leaves the OleDbParameter at its default direction, Input.
            switch (direction)
            {
                case Parameter.Directions.In:
                    oleParam.Direction = ParameterDirection.Input;
                    break;
                case Parameter.Directions.InOut:
                    oleParam.Direction = ParameterDirection.InputOutput;
                    break;
                case Parameter.Directions.Out:
                    oleParam.Direction = ParameterDirection.Output;
                    break;
                case Parameter.Directions.Return:
                    oleParam.Direction = ParameterDirection.ReturnValue;
                    break;
            }
        }

        /// <summary>
        /// Set data type to stored or query parameter
        /// </summary>
        private void SetParameterType(OleDbParameter oleParam, Parameter.Types type)
        {
            // Overrides the type OleDbParameter inferred from the value; all eight Parameter.Types
            // members are mapped.
            switch (type)
            {
                case Parameter.Types.Boolean:
                    oleParam.OleDbType = OleDbType.Boolean;
                    break;
                case Parameter.Types.Char:
                    oleParam.OleDbType = OleDbType.Char;
                    break;
                // Currency is sent as OleDbType.Double, not as a currency type.
                case Parameter.Types.Currency:
                    oleParam.OleDbType = OleDbType.Double;
                    break;
                case Parameter.Types.Date:
                    oleParam.OleDbType = OleDbType.Date;
                    break;
                case Parameter.Types.Decimal:
                    oleParam.OleDbType = OleDbType.Decimal;
                    break;
                case Parameter.Types.Numeric:
                    oleParam.OleDbType = OleDbType.Numeric;
                    break;
                case Parameter.Types.Single:
                    oleParam.OleDbType = OleDbType.Single;
                    break;
                case Parameter.Types.Varchar:
                    oleParam.OleDbType = OleDbType.VarChar;
                    break;
            }
        }


    
    }
}
