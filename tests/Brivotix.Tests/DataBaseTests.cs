/*
 * Runs the same insert, query, update, stored-procedure and transaction checks against both
 * DataBase and DataBaseODBC, picking the class from the kind string each theory receives. The
 * static constructor creates the table and the procedures once, through a DataBase, before any
 * test runs, so both kinds work on the same table. Open builds a new connection object for each
 * call, and Procedure turns a procedure name into the text each kind expects. Each test names its
 * rows with the kind plus twelve hex characters of a new GUID, so rows left by earlier runs or by
 * the other kind never match.
 */
using System;
using System.Data;
using System.Linq;
using Brivotix.General.Core.DataBase;
using Xunit;

namespace Brivotix.Tests
{
    // DataBase (through the OLE DB stand-in) and DataBaseODBC (through the data source Brivotix),
    // both built from Brivotix.General.Core.DataBase.Configuration.xml beside the tests.
    public class DataBaseTests
    {
        /// <summary>
        /// Runs once, before the first test; IF NOT EXISTS and CREATE OR REPLACE let it run again
        /// on a database that already holds these objects, and the procedures are redefined each
        /// time.
        /// </summary>
        static DataBaseTests()
        {
            dynamic db = new DataBase(true);
            db.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS DbTestItem (Id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50))");
            db.ExecuteNonQuery("CREATE OR REPLACE PROCEDURE DbTestFind(IN pName VARCHAR(50)) SELECT Id, Name FROM DbTestItem WHERE Name = pName");
            db.ExecuteNonQuery("CREATE OR REPLACE PROCEDURE DbTestRename(IN pOld VARCHAR(50), IN pNew VARCHAR(50)) UPDATE DbTestItem SET Name = pNew WHERE Name = pOld");
            // DbTestCount returns no rows and writes its result into its INOUT parameter, which
            // the tests read back from Parameter.Value.
            db.ExecuteNonQuery("CREATE OR REPLACE PROCEDURE DbTestCount(INOUT pCount INT) SET pCount = (SELECT COUNT(*) FROM DbTestItem)");
            db.ExecuteNonQuery("CREATE OR REPLACE PROCEDURE DbTestEcho(IN pValue FLOAT) SELECT pValue");
        }

        /// <summary>
        /// Any kind other than "OleDb" gets a DataBaseODBC. The object cast gives the conditional a
        /// single type, and the dynamic result lets both classes be called through the same member
        /// names without a shared type.
        /// </summary>
        static dynamic Open(string kind) { return kind == "OleDb" ? (object)new DataBase(true) : new DataBaseODBC(true); }

        // Mono's ODBC sends a procedure's name as it is, so DataBaseODBC is given the ODBC call escape.
        static string Procedure(string kind, string name, int count)
        {
            // For example, Procedure("Odbc", "DbTestRename", 2) gives "{call DbTestRename(?,?)}",
            // with one placeholder per Parameter passed, while "OleDb" keeps the bare name; count
            // must match the number of parameters given.
            return kind == "OleDb" ? name : "{call " + name + "(" + string.Join(",", Enumerable.Repeat("?", count)) + ")}";
        }

        [Theory]
        [InlineData("OleDb")]
        [InlineData("Odbc")]
        public void QueriesInsertsAndProcedures(string kind)
        {
            dynamic db = Open(kind);
            string name = kind + Guid.NewGuid().ToString("N").Substring(0, 12);

            // ExecuteInsert returns the generated Id of the new row, and the later queries use
            // that Id to find it.
            long id = db.ExecuteInsert("INSERT INTO DbTestItem (Name) VALUES ('" + name + "')");
            Assert.True(id > 0);
            DataTable rows = db.Execute("SELECT Id, Name FROM DbTestItem WHERE Id = " + id);
            Assert.Equal(name, rows.Rows[0]["Name"].ToString());
            // A query that matches no rows gives null rather than an empty table, and so does an
            // empty command text.
            Assert.Null(db.Execute("SELECT Id FROM DbTestItem WHERE Id = -1"));
            Assert.Null(db.Execute(""));

            DataSet dataSet = new DataSet();
            // This overload fills the named table of the given DataSet and returns the row count,
            // here 1 for the single matching Id.
            Assert.Equal(1, db.Execute("SELECT Name FROM DbTestItem WHERE Id = " + id, dataSet, "Items"));
            Assert.Equal(name, dataSet.Tables["Items"].Rows[0][0].ToString());

            Assert.Equal(1, db.ExecuteNonQuery("UPDATE DbTestItem SET Name = '" + name + "x' WHERE Id = " + id));
            Assert.Equal(name + "x", db.ExecuteScalar("SELECT Name FROM DbTestItem WHERE Id = " + id).ToString());

            // The rename turns name+"x" back into name, so the procedure reports one affected row
            // and DbTestFind can then look the row up by its first name.
            Assert.Equal(1, db.ExecuteNonQuery(Procedure(kind, "DbTestRename", 2), new Parameter("pOld", name + "x"), new Parameter("pNew", name)));
            DataTable found = db.Execute(Procedure(kind, "DbTestFind", 1), new Parameter("pName", name));
            Assert.Equal(id.ToString(), found.Rows[0]["Id"].ToString());
            Assert.Equal(id.ToString(), db.ExecuteScalar(Procedure(kind, "DbTestFind", 1), new Parameter("pName", name)).ToString());

            // An InOut parameter starting at 0; after the call its Value holds what the procedure
            // set, and it is compared as text with a direct COUNT(*).
            Parameter count = new Parameter("pCount", 0, Parameter.Types.Single, Parameter.Directions.InOut);
            db.ExecuteNonQuery(Procedure(kind, "DbTestCount", 1), count);
            Assert.Equal(db.ExecuteScalar("SELECT COUNT(*) FROM DbTestItem").ToString(), count.Value.ToString());

            // Through the reader overload a procedure hands back its output once its rows are read, and
            // one that finds no rows leaves the connection to the next command; a Single keeps its fraction.
            Parameter counted = new Parameter("pCount", 0, Parameter.Types.Single, Parameter.Directions.InOut);
            db.Execute(Procedure(kind, "DbTestCount", 1), counted);
            Assert.Equal(count.Value.ToString(), counted.Value.ToString());
            Assert.Null(db.Execute(Procedure(kind, "DbTestFind", 1), new Parameter("pName", "none")));
            Assert.Equal("2.5", db.ExecuteScalar(Procedure(kind, "DbTestEcho", 1), new Parameter("pValue", 2.5f, Parameter.Types.Single)).ToString());
        }

        [Theory]
        [InlineData("OleDb")]
        [InlineData("Odbc")]
        public void TransactionsRollBackAndCommit(string kind)
        {
            dynamic db = Open(kind);
            // Before Connect, StartTransaction throws; Assert.Throws passes only if the exception
            // is exactly System.Exception, not a subclass.
            Assert.Throws<Exception>(() => { db.StartTransaction(); });
            string name = kind + Guid.NewGuid().ToString("N").Substring(0, 12);
            string count = "SELECT COUNT(*) FROM DbTestItem WHERE Name = '" + name + "'";

            // The transaction needs an explicit connection, in this order: Connect,
            // StartTransaction, the work, rollback or commit, then Disconnect. The count inside
            // the transaction already sees the uncommitted row.
            db.Connect();
            db.StartTransaction();
            db.ExecuteInsert("INSERT INTO DbTestItem (Name) VALUES ('" + name + "')");
            Assert.Equal("1", db.ExecuteScalar(count).ToString());
            db.RollbackTransaction();
            db.Disconnect();
            // A new object uses its own connection, so it sees only committed rows: 0 after the
            // rollback.
            Assert.Equal("0", Open(kind).ExecuteScalar(count).ToString());

            db.Connect();
            db.StartTransaction();
            db.ExecuteNonQuery("INSERT INTO DbTestItem (Name) VALUES ('" + name + "')");
            db.CommitTransaction();
            db.Disconnect();
            // 1 after the commit, because the name belongs to this run alone.
            Assert.Equal("1", Open(kind).ExecuteScalar(count).ToString());
        }
    }
}
