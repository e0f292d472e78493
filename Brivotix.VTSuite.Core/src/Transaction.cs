/*
 * Runs the reporting queries for device transactions. A caller sets the filter fields on one
 * instance (user, device, group, function code and a date range) and then calls a Load method.
 * That method builds SQL text from those fields, borrows a DataBase object from the shared
 * PoolManager, runs one or more statements on it and returns the resulting DataTable. Several
 * methods also write results back into the same instance, so the per-function counters, the four
 * categoria values and the user and group taken from a job mean something only after the method
 * that fills them has run. On failure every method frees the borrowed connection, logs the
 * exception with a stack trace and returns null, "0" or false instead of throwing.
 */
using System;
using System.Collections;
using Brivotix.LicenseManager;
using System.Windows.Forms;
using Brivotix.General.Core;
using System.Data;
using System.Data.SqlClient;
using Brivotix.General.Core.DataBase;


#pragma warning disable 1591 // no warnings for undocumented code

namespace Brivotix.VTSuite.Core
{
    using Brivotix.General.Core.PoolManager;

    /// <summary>
    /// Each instance is both query input and output. The filter fields are read on every call, and
    /// LoadDataByOperations, LoadDataByGroups, LoadDataByUsers, LoadDataTotal and LoadFromJobId
    /// overwrite counter, categoria or filter fields. Reusing one instance for a second report
    /// therefore replaces whatever the first call left behind.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// Created in the constructor and written only from the catch blocks. Each entry carries
        /// the exception text, a second stack trace and a tag naming the method.
        /// </summary>
        private Logger logger;
        private int transactionId;
        /// <summary>
        /// 0 means any user in every filter built here, because each query adds the test (t.UserId
        /// = x or x = 0). LoadFromJobId overwrites this field from the job's rows.
        /// </summary>
        private int userId;
        /// <summary>
        /// -1 drops the group condition from the detail, pivot and counter queries. Any other
        /// value, 0 included, becomes an exact t.GroupId match. LoadDataTotal passes the value
        /// unchanged to the stored procedure, and SumQuantity never reads it.
        /// </summary>
        private int groupId;
        /// <summary>
        /// Function code matched against t.Operation. The detail query labels 0 to 5 as COPY,
        /// EMAIL, FTP, FAX, PRINT and ECOCOPY, and the value 10 turns the function filter off.
        /// </summary>
        private int operation;
        /// <summary>
        /// Device id. 0 turns the device filter off, in the same way as userId.
        /// </summary>
        private int mfpId;
        private string operativeInf;
        /// <summary>
        /// Only the calendar day is used, as a yyyyMMdd string. The comparison is strict, so a row
        /// stamped exactly at midnight on this day falls outside the range.
        /// </summary>
        private DateTime operationFrom;
        /// <summary>
        /// Also reduced to its day, and the bound is an exclusive midnight, so nothing from this
        /// day itself is included. For example, From on day D at any time and To on day D+2 cover
        /// rows after midnight of D up to the end of D+1.
        /// </summary>
        private DateTime operationTo;
        /// <summary>
        /// These six fields hold page totals per function, the sum of Quantity. Each LoadDataBy
        /// method resets them to 0 and then sets only the functions that have rows in the period.
        /// </summary>
        private int quantityCopy;
        private int quantityEmail;
        private int quantityFtp;
        private int quantityFax;
        private int quantityPrint;
        private int quantityEco;
        /// <summary>
        /// These six fields hold transaction counts per function, the count(*) of matching rows,
        /// and are filled alongside the page totals. For example, two copy jobs of 5 and 7 pages
        /// leave QuantityCopy 12 and QuantityTransactionCopy 2.
        /// </summary>
        private int quantityTransactionCopy;
        private int quantityTransactionEmail;
        private int quantityTransactionFtp;
        private int quantityTransactionFax;
        private int quantityTransactionPrint;
        private int quantityTransactionEco;
        /// <summary>
        /// Set by the JobId property and by LoadFromJobId, which stores the value before its lookup
        /// runs.
        /// </summary>
        private long jobId;
        /// <summary>
        /// Filled by LoadDataTotal from the Value column of general parameter C001. Categoria2 to
        /// Categoria4 follow the same pattern with C002 to C004. All four start at 0 until that
        /// method runs.
        /// </summary>
        private int categoria1;
        private int categoria2;
        private int categoria3;
        private int categoria4;

        /// <summary>
        /// Supplied by the caller and shared with any other user of the same pool. Each method
        /// takes one DataBase from it with Get and must hand it back with Free exactly once. The
        /// catch blocks free it only when it was obtained, which is why every method starts with
        /// dataBase = null.
        /// </summary>
        private PoolManager connections;

        public int TransactionId
        {

            get { return transactionId; }
            set { transactionId = value; }

        }

        public int UserId
        {

            get { return userId; }
            set { userId = value; }

        }

        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; }

        }

        public int Operation
        {
            get { return operation; }
            set { operation = value; }
        }


        public int MFPId
        {
            get { return mfpId; }
            set { mfpId = value; }

        }

        public string OperativeInf
        {
            get { return operativeInf; }
            set { operativeInf = value; }

        }

        public DateTime OperationFrom
        {
            get { return operationFrom; }
            set { operationFrom = value; }

        }

        public DateTime OperationTo
        {
            get { return operationTo; }
            set { operationTo = value; }

        }

        public int QuantityCopy
        {
            get { return quantityCopy; }
            set { quantityCopy = value; }

        }

        public int QuantityEmail
        {
            get { return quantityEmail; }
            set { quantityEmail = value; }

        }

        public int QuantityFtp
        {
            get { return quantityFtp; }
            set { quantityFtp = value; }

        }

        public int QuantityFax
        {
            get { return quantityFax; }
            set { quantityFax = value; }
        }

        public int QuantityPrint
        {
            get { return quantityPrint; }
            set { quantityPrint = value; }
        }

        public int QuantityEco
        {
            get { return quantityEco; }
            set { quantityEco = value; }
        }

        public int QuantityTransactionCopy
        {
            get { return quantityTransactionCopy; }
            set { quantityTransactionCopy = value; }

        }

        public int QuantityTransactionEmail
        {
            get { return quantityTransactionEmail; }
            set { quantityTransactionEmail = value; }

        }

        public int QuantityTransactionFtp
        {
            get { return quantityTransactionFtp; }
            set { quantityTransactionFtp = value; }

        }

        public int QuantityTransactionFax
        {
            get { return quantityTransactionFax; }
            set { quantityTransactionFax = value; }
        }

        public int QuantityTransactionPrint
        {
            get { return quantityTransactionPrint; }
            set { quantityTransactionPrint = value; }
        }

        public int QuantityTransactionEco
        {
            get { return quantityTransactionEco; }
            set { quantityTransactionEco = value; }
        }

        public long JobId
        {
            get { return jobId; }
            set { jobId = value; }
        }

        public int Categoria1
        {
            get { return categoria1; }
            set { categoria1 = value; }
        }

        public int Categoria2
        {
            get { return categoria2; }
            set { categoria2 = value; }
        }

        public int Categoria3
        {
            get { return categoria3; }
            set { categoria3 = value; }
        }

        public int Categoria4
        {
            get { return categoria4; }
            set { categoria4 = value; }
        }

        /// <summary>
        /// Stores the pool without checking it. A null pool makes each Load method fail inside its
        /// try block, so the method logs the error and returns its failure value. Each instance
        /// gets its own Logger, always with the same log name.
        /// </summary>
        public Transaction(PoolManager connections)
        {
            this.connections = connections;
            this.logger = new Logger("VTSuiteService_ErrorLog");
        }

        /// <summary>
        /// Returns the coverage rows of every page of one transaction, or null if the id is not a
        /// whole number or the query fails.
        /// </summary>
        public DataTable LoadDetailsData(string TransactionId)
        {
            // Stays null until the pool hands out a connection, so the catch block can tell
            // whether there is anything to free.
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";

                // The parameter has the same name as the TransactionId property and hides it
                // inside this method, so the property value plays no part here.
                long transactionNumber;
                // Only a value that parses as a long reaches the SQL text. Anything else returns
                // null before a pooled connection is taken.
                if (!long.TryParse(TransactionId, out transactionNumber))
                {
                    return null;
                }

                // The parsed long is concatenated, not the caller's string, so the text is plain
                // digits with an optional minus sign. For example, " 42 " parses (surrounding
                // spaces are allowed) and yields where transactionid = 42, while "4a2" returns
                // null.
                SQLSentence = @"select transactionid, pageid, category, pcttotal, pctblack, pctyellow, pctcyan, pctmagenta " +
                                " from [detailspage] " + 
                                " where transactionid = " + transactionNumber;

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(SQLSentence);

                // The returned DataTable is an in-memory object, so it can still be read after the
                // connection goes back to the pool.
                connections.Free(dataBase);

                return dataTable;
            }
            catch (Exception ex)
            {
                // If the failure came from Get itself, dataBase is still null and there is nothing
                // to return to the pool.
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                // ex.ToString already holds the trace from the throw point. This second trace is
                // taken inside the catch block and records the chain of callers that led into this
                // method.
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), " || Transaction - LoadDetailsData");

                // A non-numeric id and a failed query both give null, so the return value alone
                // does not say which of the two happened.
                return null;
            }
        }

        /// <summary>
        /// Returns coverage details for the transactions that match the current filter properties.
        /// Returns null if the query fails.
        /// </summary>
        public DataTable LoadDetailsColor()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";

                // Only the date part is kept. For example, an OperationTo at 18:30 on some day
                // becomes midnight at the start of that day.
                string fromDate = operationFrom.ToString("yyyyMMdd");
                string toDate = operationTo.ToString("yyyyMMdd");

                // The filter properties use sentinel values: UserId 0 and MFPId 0 mean any user
                // and any device, and Operation 10 means any function. ORDER BY 1 sorts by
                // transactionid.
                SQLSentence = " select t.transactionid, username, quantity, color, pcttotal, category, pctblack, pctyellow, pctcyan, pctmagenta, Catinfo, Description," +
                                "operativeinf, dateoperation, value" +
                               " from [DetailsColor] as t " + 
                               " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                               " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                               " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                               (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                               " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                               " (t.DateOperation < cast('" + toDate + "' as datetime)) " + 
                               " AND t.Quantity > 0 ORDER BY 1";

                // Here is the filter traced for UserId 7, MFPId 0, Operation 10 and GroupId 3.
                // (t.UserId = 7 or 7 = 0) keeps user 7 only, (t.MFPId = 0 or 0 = 0) and
                // (t.Operation = 10 or 10 = 10) are always true, and (t.GroupId=3) AND is inserted
                // before the date tests. With GroupId -1 that piece is an empty string, and the
                // preceding and leads straight into the date test.
                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(SQLSentence);

                connections.Free(dataBase);

                // Rows come in transactionid order, and the Quantity > 0 test leaves out
                // transactions with no pages.
                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                // Same two traces as in LoadDetailsData. The tag names this method.
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(),
                                  " || Transaction - LoadDetailsColor");

                return null;
            }
        }




        /// <summary>
        /// Runs load_total_mfp and then reads tmp_total to get one summary row per device. It also
        /// reloads Categoria1 to Categoria4 from general parameters C001 to C004. Returns null if
        /// any step fails.
        /// </summary>
        public DataTable LoadDataTotal()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";

                // Same yyyyMMdd day strings as the other queries. Here they are passed to the
                // procedure as quoted arguments rather than cast to datetime inside the statement.
                string fromDate = operationFrom.ToString("yyyyMMdd");
                string toDate = operationTo.ToString("yyyyMMdd");


                // The arguments are userId, mfpId, groupId, operation, the two yyyyMMdd dates, and
                // a final 0, in that order. Changing the order changes what the procedure
                // receives.
                SQLSentence = " exec load_total_mfp " + userId.ToString() + "," + mfpId.ToString() + "," +
                    groupId.ToString() + " ," + operation.ToString() + ",'" + fromDate + "','" + toDate + "',0";

                // The procedure and the tmp_total select share one pooled connection, and the
                // connection is freed only after both have run.
                dataBase = (DataBase)connections.Get();
                // If the procedure call throws, the tmp_total select never runs, and the method
                // frees the connection in the catch block and returns null.
                DataTable dataTable = dataBase.Execute(SQLSentence);
                            
                // Black is the sum of the four mcateg columns and Color is the sum of the four
                // ccateg columns. For example, ccateg values 3, 0, 2 and 1 give Color 6 and the
                // text "C1:3, C2:0, C3:2, C4:1".
                SQLSentence = " select mfpdesc as [Device], suma as [Total], (mcateg_1+mcateg_2+mcateg_3+mcateg_4) as [Black]," +
                              "(ccateg_1+ccateg_2+ccateg_3+ccateg_4) as [Color], " +
                               "'C1:'+ cast(ccateg_1 as varchar)+', C2:'+cast(ccateg_2 as varchar)+', C3:'+ cast(ccateg_3 as varchar)+', C4:'+cast(ccateg_4 as varchar) as [Color Coverage], " +
                               "'C1:'+ cast(mcateg_1 as varchar)+', C2:'+cast(mcateg_2 as varchar)+', C3:'+ cast(mcateg_3 as varchar)+', C4:'+cast(mcateg_4 as varchar) as [Mono Coverage], " +
                               "INIprintmono as [Counter Ini Print Mono], INIprintcolor as [Counter Ini Print Color], INIdate as [Ini Date Register], " +
                               "FINprintmono as [Counter Final Print Mono], FINprintcolor as [Counter Final Print Color], FINdate as [Final Date Register] " +
                              " from tmp_total ";

                // The table returned by the procedure call is replaced by this result and is not
                // used.
                dataTable = dataBase.Execute(SQLSentence);

                // This reads every parameter whose id starts with C, but only C001 to C004 are
                // copied below. The categoria fields keep their earlier values when a matching row
                // is missing.
                SQLSentence = " select * from generalparameter where generalparameterid like 'C%' order by generalparameterid";

                // Still on the same connection, which is freed only after the loop. A parse
                // failure inside the loop therefore reaches the catch block with dataBase set, and
                // the connection is freed there.
                DataTable dataTaPG = dataBase.Execute(SQLSentence);

                // A null parameter table skips the categoria update, and the tmp_total summary is
                // still returned.
                if (dataTaPG != null)
                {
                    foreach (DataRow dataRow in dataTaPG.Rows)
                    {
                        // Ids are compared exactly and case-sensitively, so other ids returned by
                        // the LIKE, such as C005 or C01, fall through without effect.
                        switch (dataRow["generalparameterid"].ToString())
                        {
                            case "C001":
                                // A Value that is not an integer makes int.Parse throw, and the
                                // method then returns null. Any categoria fields already assigned
                                // keep their new values.
                                categoria1 = int.Parse(dataRow["Value"].ToString());
                                break;
                            // Rows arrive ordered by id, so C001 is parsed first. For example, a
                            // Value that fails to parse on C003 leaves Categoria1 and Categoria2
                            // already updated and Categoria3 and Categoria4 untouched.
                            case "C002":
                                categoria2 = int.Parse(dataRow["Value"].ToString());
                                break;
                            case "C003":
                                categoria3 = int.Parse(dataRow["Value"].ToString());
                                break;
                            case "C004":
                                categoria4 = int.Parse(dataRow["Value"].ToString());
                                break;
                        }
                    }
                }

                // Reached only when all three statements and every parse have succeeded.
                connections.Free(dataBase);
                // Column names such as [Counter Ini Print Mono] come from the aliases in the
                // tmp_total select, so any caller that reads columns by name depends on that text.
                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                // This tag is shared with LoadDataByOperations, LoadDataByGroups and
                // LoadDataByUsers, so only the stack traces in the entry tell those four methods
                // apart.
                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), "Transaction - LoadData");

                return null;
            }
        }

        /// <summary>
        /// Returns one row per matching transaction and fills the Quantity and QuantityTransaction
        /// properties for each function. Returns null if the query fails.
        /// </summary>
        public DataTable LoadDataByOperations()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";
                // The counters are reset first, so that a function with no rows reports 0 and not
                // a figure left over from an earlier call. If an exception occurs later, the
                // counters may be left at zero or only partly filled.
                quantityCopy = 0;
                quantityEmail = 0;
                quantityFtp = 0;
                quantityFax = 0;
                quantityPrint = 0;
                quantityEco = 0;
                quantityTransactionCopy = 0;
                quantityTransactionEmail = 0;
                quantityTransactionFax = 0;
                quantityTransactionFtp = 0;
                quantityTransactionPrint = 0;
                quantityTransactionEco = 0;

                // Both statements below use the same date, user and device conditions, so the
                // counters and the detail rows describe the same period.
                string fromDate = operationFrom.ToString("yyyyMMdd");
                string toDate = operationTo.ToString("yyyyMMdd");

                SQLSentence = "select \tt.TransactionId as [ID],  t.UserId, u.UserName as UserName, t.MFPId, m.[Description] as Device,  convert(varchar(40), t.DateOperation, 121 ) as [Date],  " +
                                        "CASE t.Operation WHEN  0 THEN 'COPY' WHEN 1 THEN 'EMAIL' WHEN 2 THEN 'FTP' WHEN 3 THEN 'FAX' WHEN 4 THEN 'PRINT' WHEN 5 THEN 'ECOCOPY' END as [Function],  " +
                                        "CASE t.duplex WHEN 0 THEN 'No' WHEN 1 THEN 'Yes' ELSE dbo.GetDuplex(t.OperativeInf) END as Duplex,  t.Quantity as Quantity, CASE t.Color WHEN 0 THEN 'No' ELSE 'Yes' END as Color,  " +
                                        "CASE t.Color WHEN 0  THEN 0 ELSE t.Quantity END as Q_Color,  CASE t.Color WHEN 0 THEN t.Quantity ELSE 0 END as Q_Black,  g.Description as GroupDes, " +
                                        "t.jobname, t.OperativeInf as Info, jobtype as [Type], ClientAddress as [Host], QueueName as [Queue] " +
                             " from [Transaction] t " +
                             " inner join [User] u on " +
                             " t.UserId = u.UserId " +
                             " inner join MFP m on " +
                             " t.MFPId = m.MFPId " +
                             " inner join [Group] g on " +
                             " t.groupid = g.groupid " +
                             " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                             " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                             " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                             (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                             " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                             " (t.DateOperation < cast('" + toDate + "' as datetime))" + 
                             " AND t.Quantity > 0 ORDER BY 1";

                // Function maps codes 0 to 5 to names and leaves any other code null. Duplex takes
                // 0 and 1 directly and passes every other value, null included, to dbo.GetDuplex
                // with OperativeInf. Color is No only for 0. Q_Color and Q_Black split Quantity by
                // that flag, so an 8-page row with Color 1 shows Q_Color 8 and Q_Black 0.
                dataBase = (DataBase)connections.Get();
                // The inner joins drop any transaction whose user, device or group row is missing.
                // ORDER BY 1 sorts by the ID column, and style 121 formats Date as text of the
                // form yyyy-mm-dd hh:mi:ss.mmm.
                DataTable dataTable = dataBase.Execute(SQLSentence);

                // The per-function totals leave out the Operation filter and the join to Group.
                // They therefore cover every function, even when Operation selects only one of
                // them.
                SQLSentence = " select t.Operation as [Function], count(*) QuantityOperations, sum(t.Quantity) Quantity " +
                             " from [Transaction] t " +
                             " inner join [User] u on " +
                             " t.UserId = u.UserId " +
                             " inner join MFP m on " +
                             " t.MFPId = m.MFPId " +
                             " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                             " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                             (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                             " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                             " (t.DateOperation < cast('" + toDate + "' as datetime)) AND t.Quantity > 0 GROUP BY t.Operation";

                // This query runs on the same connection as the detail query, before that
                // connection goes back to the pool.
                DataTable dataTableOperations = dataBase.Execute(SQLSentence);

                // A null result skips the loop, leaves every counter at the 0 set above and still
                // returns the detail table.
                if (dataTableOperations != null)
                {
                    foreach (DataRow dataRow in dataTableOperations.Rows)
                    {
                        // Function comes back as a number, and its string form is matched here.
                        // Codes other than 0 to 5 are ignored. For example, a row with Function 4,
                        // QuantityOperations 3 and Quantity 12 sets QuantityPrint to 12 and
                        // QuantityTransactionPrint to 3.
                        switch (dataRow["Function"].ToString())
                        {
                            case "0":
                                // sum(Quantity) is parsed as an int. A total above Int32.MaxValue
                                // throws, and the method then returns null.
                                quantityCopy = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionCopy = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "1":
                                quantityEmail = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionEmail = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "2":
                                quantityFtp = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionFtp = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "3":
                                quantityFax = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionFax = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "4":
                                quantityPrint = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionPrint = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "5":
                                quantityEco = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionEco = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                        }
                    }
                }


                // Freed only after the counters are filled, because both statements ran on this
                // connection. A parse failure before this point is freed in the catch block
                // instead.
                connections.Free(dataBase);

                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), "Transaction - LoadData");

                return null;
            }
        }

        /// <summary>
        /// Returns one row per group description with page totals per function, plus Color and Mono
        /// columns. It also fills the per-function counters in the same way as
        /// LoadDataByOperations. Returns null if the query fails.
        /// </summary>
        public DataTable LoadDataByGroups()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";
                // The counters are reset so that functions with no rows in the period report 0.
                quantityCopy = 0;
                quantityEmail = 0;
                quantityFtp = 0;
                quantityFax = 0;
                quantityPrint = 0;
                quantityEco = 0;
                quantityTransactionCopy = 0;
                quantityTransactionEmail = 0;
                quantityTransactionFax = 0;
                quantityTransactionFtp = 0;
                quantityTransactionPrint = 0;
                quantityTransactionEco = 0;

                string fromDate = operationFrom.ToString("yyyyMMdd");
                string toDate = operationTo.ToString("yyyyMMdd");

                // The three UNION ALL branches produce rows of (description, code, total). The
                // PIVOT then turns codes 0 to 5 into the function columns, and the extra codes 10
                // and 11 into the Color and Mono columns. A code with no rows for a group shows as
                // null, not 0.
                SQLSentence = " SELECT Description, [0] as Copy, [1] as Email, [2] as FTP, [3] as Fax, [4] as [Print], [5] as [EcoCopy], [10] as Color, [11] as Mono " +
                                " FROM " +
                                "	( " +
                                "        select  g.Description, t.Operation, sum(t.Quantity) Total " +
                                "        from	[Transaction] t " +
                                "               inner join [User] u on " +
                                "               t.UserId = u.UserId " +
                                "               inner join MFP m on " +
                                "               t.MFPId = m.MFPId " +
                                "               inner join [Group] g on " +
                                "               t.groupid = g.groupid "+ 
                                 " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                                 " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                                 " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                                 (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                                 " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                                 " (t.DateOperation < cast('" + toDate + "' as datetime)) " +
                                 " AND t.Quantity > 0 " +    
                                "        GROUP BY g.Description, t.Operation " +
                                "        UNION ALL " +
                                "        SELECT Description,10 Operation,Color Quantity " +
                                "FROM (select g.Description, sum(CASE t.Color WHEN 0 THEN 0 ELSE t.Quantity END) Color " +
                                "        from	[Transaction] t " +
                                "               inner join [User] u on " +
                                "               t.UserId = u.UserId " +
                                "              inner join MFP m on " +
                                "               t.MFPId = m.MFPId " +
                                "               inner join [Group] g on " +
                                "               t.groupid = g.groupid " +
                                 " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                                 " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                                 " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                                 (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                                 " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                                 " (t.DateOperation < cast('" + toDate + "' as datetime)) " +
                                 " AND t.Quantity > 0 " +    
                                "                    GROUP BY g.Description) as Tabla2 " +
                                "        UNION ALL " +
                                "        SELECT Description,11 Operation, Mono Quantity " +
                                "FROM ( select g.Description, sum(CASE t.Color WHEN 0 THEN t.Quantity WHEN 1 THEN 0 END) Mono " +
                                "        from	[Transaction] t " +
                                "               inner join [User] u on " +
                                "               t.UserId = u.UserId " +
                                "               inner join MFP m on " +
                                "               t.MFPId = m.MFPId " +
                                "               inner join [Group] g on " +
                                "               t.groupid = g.groupid " +
                               " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                                 " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                                 " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                                 (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                                 " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                                 " (t.DateOperation < cast('" + toDate + "' as datetime)) " +
                                 " AND t.Quantity > 0 " +    
                                "        GROUP BY g.Description) as Tabla2 " +
                                "  ) AS Result2 " +
                                "  PIVOT ( " +
                                "	sum(Result2.Total ) " +
                                "              FOR Result2.Operation IN " +
                                "                 ([0], [1], [2], [3], [4], [5], [10], [11])" +
                                "  ) AS Pvt " +
                                "  ORDER BY Description ";

                // In the Color branch every Color value other than 0, null included, counts as
                // color, while the Mono branch counts only Color 0, so each page lands in exactly
                // one of the two. For example, a group with a 10-page copy at Color 0 and a 6-page
                // print at Color 1 gets Copy 10, Print 6, Color 6 and Mono 10.
                dataBase = (DataBase)connections.Get();
                // Rows are keyed by g.Description, so two groups that share a description are
                // summed into one row. Codes 10 and 11 must stay distinct from any function code
                // stored in Operation, because the first branch groups by the real Operation value
                // and the pivot would add such rows into Color or Mono.
                DataTable dataTable = dataBase.Execute(SQLSentence);

                // Like the grouped table, these counters leave out the Operation filter. Unlike
                // it, they also ignore whether a Group row exists, because Group is not joined
                // here.
                SQLSentence = " select t.Operation as [Function], count(*) QuantityOperations, sum(t.Quantity) Quantity " +
                              " from [Transaction] t " +
                              " inner join [User] u on " +
                              " t.UserId = u.UserId " +
                              " inner join MFP m on " +
                              " t.MFPId = m.MFPId " +
                              " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                              " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                              (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                              " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                              " (t.DateOperation < cast('" + toDate + "' as datetime)) AND t.Quantity > 0 GROUP BY t.Operation";

                // Runs on the same connection before it is freed. Its rows go through the same
                // switch as in LoadDataByOperations.
                DataTable dataTableOperations = dataBase.Execute(SQLSentence);

                if (dataTableOperations != null)
                {
                    foreach (DataRow dataRow in dataTableOperations.Rows)
                    {
                        // Reads the Function alias of the counter query above. LoadDataByUsers
                        // reads Operation instead, so each switch must match its own query.
                        switch (dataRow["Function"].ToString())
                        {
                            case "0":
                                quantityCopy = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionCopy = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "1":
                                quantityEmail = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionEmail = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "2":
                                quantityFtp = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionFtp = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "3":
                                quantityFax = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionFax = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "4":
                                quantityPrint = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionPrint = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "5":
                                quantityEco = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionEco = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                        }
                    }
                }


                // Freed after the counters, as in LoadDataByOperations. The returned table holds
                // one row per group description, in description order.
                connections.Free(dataBase);

                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), "Transaction - LoadData");

                return null;
            }
        }

        /// <summary>
        /// Returns one row per user name with page totals per function, plus Color and Mono
        /// columns. It also fills the per-function counters. Returns null if the query fails.
        /// </summary>
        public DataTable LoadDataByUsers()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";
                // The counters are reset so that functions with no rows in the period report 0.
                quantityCopy = 0;
                quantityEmail = 0;
                quantityFtp = 0;
                quantityFax = 0;
                quantityPrint = 0;
                quantityEco = 0;
                quantityTransactionCopy = 0;
                quantityTransactionEmail = 0;
                quantityTransactionFax = 0;
                quantityTransactionFtp = 0;
                quantityTransactionPrint = 0;
                quantityTransactionEco = 0;

                string fromDate = operationFrom.ToString("yyyyMMdd");
                string toDate = operationTo.ToString("yyyyMMdd");

                // Rows are pivoted by user name, so two users who share a UserName are merged into
                // one row. isnull turns an all-null sum into 0 before the pivot, but a code with
                // no rows at all still shows as null.
                SQLSentence = " SELECT UserName, [0] as Copy, [1] as Email, [2] as FTP, [3] as Fax, [4] as [Print], [5] as [EcoCopy], [10] as Color, [11] as Mono " +
                             " FROM " +
                             "	( " +
                             "  select  u.username, t.Operation, isnull(sum(t.Quantity),0) Total " +
                             "  from	[Transaction] t " +
                             "    inner join [User] u on " +
                             "   t.UserId = u.UserId " +
                             "   inner join MFP m on " +
                             "    t.MFPId = m.MFPId " +
                             "    inner join [Group] g on " +
                             "   t.groupid = g.groupid " +
                             " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                             " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                             " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                             (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                             " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                             " (t.DateOperation < cast('" + toDate + "' as datetime)) " + 
                             " AND t.Quantity > 0 " +
                             "  GROUP BY u.username, t.Operation " +
                             "  UNION ALL " +
                             "  SELECT Tabla2.username,10 Operation,Color Quantity " +
                             "   FROM (" +
                             "      select u.username, isnull(sum(CASE t.Color WHEN 0 THEN 0 ELSE t.Quantity END),0) Color " +
                             "      from	[Transaction] t" +
                             "            inner join [User] u on" +
                             "            t.UserId = u.UserId" +
                             "            inner join MFP m on" +
                             "            t.MFPId = m.MFPId" +
                             "            inner join [Group] g on" +
                             "            t.groupid = g.groupid" +
                                 " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                                 " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                                 " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                                 (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                                 " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                                 " (t.DateOperation < cast('" + toDate + "' as datetime)) " +
                                 " AND t.Quantity > 0 " +    
                             "     GROUP BY u.username) as Tabla2" +
                             "  UNION ALL" +
                             "  SELECT Tabla2.UserName,11 Operation, Mono Quantity" +
                             "  FROM (" +
                             "      select u.UserName, isnull(sum(CASE t.Color WHEN 0 THEN t.Quantity WHEN 1 THEN 0 END),0) Mono" +
                             "     from	[Transaction] t" +
                             "           inner join [User] u on" +
                             "           t.UserId = u.UserId" +
                             "           inner join MFP m on" +
                             "           t.MFPId = m.MFPId" +
                             "           inner join [Group] g on" +
                             "           t.groupid = g.groupid" +
                                 " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                                 " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                                 " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                                 (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                                 " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                                 " (t.DateOperation < cast('" + toDate + "' as datetime)) " +
                                 " AND t.Quantity > 0 " +    
                             "         GROUP BY u.UserName) as Tabla2" +
                             "  ) AS Result2 " +
                             "   PIVOT (	" +
                             "sum(Result2.Total )" +
                             "              FOR Result2.Operation IN" +
                             "                 ([0], [1], [2], [3], [4], [5], [10], [11])" +
                             "  ) AS Pvt" +
                             "  ORDER BY UserName ";



                // Same three-branch pivot as LoadDataByGroups, keyed by u.username instead of
                // group description. The Group join still applies, so a transaction without a
                // Group row is left out here even when groupId is -1.
                dataBase = (DataBase)connections.Get();
                // ORDER BY UserName sorts the pivoted rows, and each row holds one distinct user
                // name.
                DataTable dataTable = dataBase.Execute(SQLSentence);

                // This column is aliased Operation rather than Function, so the switch below reads
                // dataRow["Operation"]. The two must change together.
                SQLSentence = " select t.Operation as Operation, count(*) QuantityOperations, sum(t.Quantity) Quantity " +
                             " from [Transaction] t " +
                             " inner join [User] u on " +
                             " t.UserId = u.UserId " +
                             " inner join MFP m on " +
                             " t.MFPId = m.MFPId " +
                             " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                             " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                             (groupId == -1 ? "" : "(t.GroupId=" + groupId.ToString() + ") AND") +
                             " (t.DateOperation > cast('" + fromDate + "' as datetime)) and " +
                             " (t.DateOperation < cast('" + toDate + "' as datetime)) AND t.Quantity > 0 GROUP BY t.Operation";

                // Like the counter queries in the other two LoadDataBy methods, this one has no
                // Operation test and no Group join. The group condition still applies to t.GroupId
                // when groupId is not -1.
                DataTable dataTableOperations = dataBase.Execute(SQLSentence);

                if (dataTableOperations != null)
                {
                    foreach (DataRow dataRow in dataTableOperations.Rows)
                    {
                        // Codes other than 0 to 5 are ignored. Any int.Parse overflow ends in the
                        // catch block, and the method returns null.
                        switch (dataRow["Operation"].ToString())
                        {
                            case "0":
                                quantityCopy = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionCopy = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "1":
                                quantityEmail = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionEmail = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "2":
                                quantityFtp = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionFtp = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "3":
                                quantityFax = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionFax = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "4":
                                quantityPrint = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionPrint = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                            case "5":
                                quantityEco = int.Parse(dataRow["Quantity"].ToString());
                                quantityTransactionEco = int.Parse(dataRow["QuantityOperations"].ToString());
                                break;
                        }
                    }
                }


                // Freed after the counters, as in the other two LoadDataBy methods. A parse
                // failure before this point is freed in the catch block.
                connections.Free(dataBase);

                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), "Transaction - LoadData");

                return null;
            }
        }

        /// <summary>
        /// Returns every user ordered by UserName, or null on failure. No filter property is used.
        /// </summary>
        public DataTable LoadUserData()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";

                // u.* returns whatever columns the User table has, so the shape of the result
                // follows the table definition rather than this code.
                SQLSentence = @" select u.*
                                 from [User] u order by UserName";

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(SQLSentence);

                connections.Free(dataBase);

                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), " || Transaction - LoadUserData");

                // A failure returns null, never an empty table, so callers must check for null
                // before reading Rows.
                return null;
            }
        }

        /// <summary>
        /// Returns every device ordered by Description, or null on failure.
        /// </summary>
        public DataTable LoadMFPData()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";

                // The MFPId column here holds the ids that the report queries compare with mfpId.
                SQLSentence = @" select m.*
                                 from MFP m order by Description";

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(SQLSentence);

                connections.Free(dataBase);

                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), " || Transaction - LoadMFPData");

                return null;
            }
        }

        /// <summary>
        /// Returns every group ordered by Description, or null on failure.
        /// </summary>
        public DataTable LoadGroupData()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";

                // [Group] is bracketed because GROUP is a reserved word in T-SQL, and the same
                // holds for [User] and [Transaction] in the other queries.
                SQLSentence = @" select g.*
                                 from [Group] g order by Description";

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(SQLSentence);

                connections.Free(dataBase);

                return dataTable;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), " || Transaction - LoadGroupData");

                return null;
            }
        }

        /// <summary>
        /// Returns the total Quantity for the current user, device, function and period as text.
        /// GroupId plays no part here. Returns "0" on failure.
        /// </summary>
        public string SumQuantity()
        {
            DataBase dataBase = null;

            try
            {
                string SQLSentence = "";

                string fromDate = operationFrom.ToString("yyyyMMdd");
                string toDate = operationTo.ToString("yyyyMMdd");

                // The dates here are plain yyyyMMdd strings, which the server converts to datetime
                // when comparing. Both bounds are strict, as in the other queries.
                SQLSentence = 
                     " select sum(Quantity) as Cantidad " +
                     " from [Transaction] t " +
                     " where (t.UserId = " + userId.ToString() + " or " + userId.ToString() + " = 0) and " +
                     " (t.MFPId  = " + mfpId.ToString() + " or " + mfpId.ToString() + " = 0) and " +
                     " (t.Operation  = " + operation.ToString() + " or " + operation.ToString() + " = 10) and " +
                     " ((t.DateOperation > '" + fromDate + "') and " +
                     " (t.DateOperation < '" + toDate + "' ))";

                // Unlike the report queries, this statement has no joins and no Quantity > 0 test.
                // Rows with zero or negative Quantity, and rows whose user or device row is
                // missing, still count. For example, transactions of 5, 3 and -2 pages give 6
                // here, while the report queries count only the first two, for 8.
                dataBase = (DataBase)connections.Get();
                // sum without GROUP BY always yields exactly one row, so Rows[0] exists whenever
                // Execute returns a table. If the table is null, reading Rows throws and the catch
                // block returns "0".
                DataTable dataTable = dataBase.Execute(SQLSentence);

                connections.Free(dataBase);
                // Cleared so that an exception on the next line does not make the catch block free
                // the same connection a second time.
                dataBase = null;

                // When no rows match, sum yields DBNull, and its string form is empty. The caller
                // therefore gets an empty string, not "0".
                return dataTable.Rows[0].ItemArray.GetValue(0).ToString();
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), " || Transaction - SumQuantity");

                // A real total of zero and a failure both reach the caller as "0".
                return "0";
            }
        }

        /// <summary>
        /// Sets UserId and GroupId from the Transaction rows that carry this JobId. Returns false
        /// if the query returns null or fails.
        /// </summary>
        public bool LoadFromJobId(long jobId)
        {
            DataBase dataBase = null;

            try
            {
                // JobId is stored before the query runs, so it keeps the new value even when the
                // lookup fails.
                this.jobId = jobId;
                // jobId is a long, so its text is digits with an optional minus sign. The
                // parameter hides the field of the same name, which is why the assignment above
                // uses this.
                string SQLSentence = 
                @" SELECT UserId, GroupId
                FROM [Transaction]
                WHERE JobId= " + jobId;

                dataBase = (DataBase)connections.Get();
                DataTable dataTable = dataBase.Execute(SQLSentence);

                connections.Free(dataBase);
                // Cleared so that a parse failure in the loop does not make the catch block free
                // this connection a second time.
                dataBase = null;

                // A null table is reported as failure without a log entry, because no exception
                // occurred.
                if (dataTable == null)
                {
                    return false;
                }

                // When several rows match, the last row read wins. When no row matches, the method
                // still returns true and leaves UserId and GroupId unchanged.
                foreach (DataRow dataRow in dataTable.Rows)
                {
                     // A null UserId or GroupId makes int.Parse throw, and the method then returns
                     // false. UserId may already have been overwritten by then.
                     userId = int.Parse(dataRow["UserId"].ToString());
                     groupId = int.Parse(dataRow["GroupId"].ToString());                   
                }

                return true;
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                {
                    connections.Free(dataBase);
                }

                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                this.logger.Write("Error = " + ex.ToString() + "\r\n StackTrace =" + stackTrace.ToString(), " || Transaction - LoadFromJobId");

                return false;
            }
        }
    }
}
