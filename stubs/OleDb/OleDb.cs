// Stand-in for SQL Server's OLE DB provider (System.Data.OleDb), which Mono does not implement:
// the classes and members that DataBase.cs calls, compiled into Brivotix.General.Core.DataBase.
// Each call is handed on to Mono's System.Data.Odbc and the MariaDB ODBC driver, the OLE DB
// connection string is turned into the MariaDB one, and T-SQL is rewritten by TSql before sending.
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly OdbcConnection odbc = new OdbcConnection();
        private string connectionString = "";

        public string ConnectionString
        {
            get { return connectionString; }
            // Only Data Source, Initial Catalog, User Id and Password reach ODBC, and Provider and
            // any other keyword are dropped. The getter still returns the string as it was set,
            // whereas the real OleDbConnection hands the whole string to the named provider.
            set { connectionString = value; odbc.ConnectionString = ToOdbc(value); }
        }

        public ConnectionState State { get { return odbc.State; } }

        public void Open() { odbc.Open(); }

        public void Close() { odbc.Close(); }

        public OleDbTransaction BeginTransaction() { return new OleDbTransaction(odbc.BeginTransaction()); }

        // "Provider = P;Data Source = host[,port];Initial Catalog = db;User Id = u;Password = p;"
        private static string ToOdbc(string oleDb)
        {
            if (string.IsNullOrEmpty(oleDb)) return "";
            Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in oleDb.Split(';'))
            {
                int equal = pair.IndexOf('=');
                if (equal > 0) keys[pair.Substring(0, equal).Trim()] = pair.Substring(equal + 1).Trim();
            }
            string value;
            // For example, "Data Source = db1,1433" gives Server=db1;Port=1433. Without a port,
            // 3306 is used, and without Data Source the host is 127.0.0.1.
            string[] server = (keys.TryGetValue("Data Source", out value) ? value : "127.0.0.1").Split(',');
            return "Driver={MariaDB Unicode};Server=" + server[0] + ";Port=" + (server.Length > 1 ? server[1] : "3306") +
                   ";Database=" + (keys.TryGetValue("Initial Catalog", out value) ? value : "") +
                   ";Uid=" + (keys.TryGetValue("User Id", out value) ? value : "") +
                   ";Pwd=" + (keys.TryGetValue("Password", out value) ? value : "") +
                   ";InitStmt=SET sql_mode='MSSQL,NO_BACKSLASH_ESCAPES';Option=2;Charset=utf8mb4;";
        }
    }

    public class OleDbTransaction
    {
        internal readonly OdbcTransaction odbc;

        internal OleDbTransaction(OdbcTransaction odbc) { this.odbc = odbc; }

        public void Commit() { odbc.Commit(); }

        public void Rollback() { odbc.Rollback(); }
    }

    public class OleDbCommand
    {
        internal readonly OdbcCommand odbc;
        private readonly string text;
        private OleDbTransaction transaction;

        public OleDbCommand(string text, OleDbConnection connection)
        {
            this.text = text;
            odbc = new OdbcCommand("", connection.odbc);
            Parameters = new OleDbParameterCollection(odbc.Parameters);
            CommandType = CommandType.Text;
        }

        public OleDbTransaction Transaction
        {
            get { return transaction; }
            set { transaction = value; odbc.Transaction = value == null ? null : value.odbc; }
        }

        // The MariaDB driver ignores a command timeout.
        public int CommandTimeout { get; set; }

        public CommandType CommandType { get; set; }

        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Prepared().ExecuteReader()); }

        public int ExecuteNonQuery() { return Prepared().ExecuteNonQuery(); }

        public object ExecuteScalar() { return Prepared().ExecuteScalar(); }

        public void Dispose() { odbc.Dispose(); }

        // A stored procedure goes as the ODBC call escape, a text command as MariaDB's SQL.
        internal OdbcCommand Prepared()
        {
            // Unlike the real command, which sends its text unchanged, the text is rebuilt at each
            // execution. A stored procedure gets one ? per parameter, so parameters bind in the
            // order they were added, not by name.
            odbc.CommandText = CommandType == CommandType.StoredProcedure
                ? "{call " + text + "(" + string.Join(",", Enumerable.Repeat("?", Parameters.Count)) + ")}"
                : TSql.ToMariaDb(text);
            return odbc;
        }
    }

    public class OleDbParameterCollection
    {
        private readonly OdbcParameterCollection odbc;
        private readonly List<OleDbParameter> list = new List<OleDbParameter>();

        internal OleDbParameterCollection(OdbcParameterCollection odbc) { this.odbc = odbc; }

        /// <summary>
        /// Count and the indexer see only parameters added through Add; this collection has no
        /// other members of the real OleDbParameterCollection.
        /// </summary>
        public int Count { get { return list.Count; } }

        public OleDbParameter this[int index] { get { return list[index]; } }

        public OleDbParameter Add(OleDbParameter parameter)
        {
            odbc.Add(parameter.odbc);
            list.Add(parameter);
            return parameter;
        }
    }

    public class OleDbParameter
    {
        internal readonly OdbcParameter odbc;

        public OleDbParameter(string name, object value) { odbc = new OdbcParameter(name, value ?? DBNull.Value); }

        public ParameterDirection Direction { get { return odbc.Direction; } set { odbc.Direction = value; } }

        public int Size { get { return odbc.Size; } set { odbc.Size = value; } }

        public object Value { get { return odbc.Value; } set { odbc.Value = value; } }

        // The ODBC parameter takes its type from the value.
        public OleDbType OleDbType { get; set; }
    }

    public class OleDbDataReader
    {
        private readonly OdbcDataReader odbc;

        internal OleDbDataReader(OdbcDataReader odbc) { this.odbc = odbc; }

        public bool HasRows { get { return odbc.HasRows; } }

        public int FieldCount { get { return odbc.FieldCount; } }

        public object this[int index] { get { return odbc[index]; } }

        public bool Read() { return odbc.Read(); }

        public string GetName(int index) { return odbc.GetName(index); }

        public void Close() { odbc.Close(); }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string query, OleDbConnection connection) { SelectCommand = new OleDbCommand(query, connection); }

        public OleDbCommand SelectCommand { get; private set; }

        public int Fill(DataTable table) { return new OdbcDataAdapter(SelectCommand.Prepared()).Fill(table); }

        public void Dispose() { SelectCommand.Dispose(); }
    }
}
