using System;
using System.Data;
using System.Diagnostics;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;
using DbParameter = Brivotix.General.Core.DataBase.Parameter;

namespace Brivotix.VTSuite.Core
{
    /**
    * SizePage
    * The page sizes a printer reports for a print job (picked, mono, colour, blank, scanned …),
    * each kept as a SizePage row of the job's transaction.
    */
    public class SizePage
    {
        private PoolManager connections;
        private Logger logger;
        private long jobId;
        private int userId;
        private int mfpId;

        public int TransactionId { get; set; }

        public SizePage(PoolManager connections, Logger logger, long jobId, int userId, int mfpId)
        {
            this.connections = connections;
            this.logger = logger;
            this.jobId = jobId;
            this.userId = userId;
            this.mfpId = mfpId;
        }

        /// <summary>
        /// Finds the job's transaction: the last one written for the job by this user on this
        /// printer.
        /// </summary>
        public bool loadDataTransaction()
        {
            DataTable dataTable = Call("job_transaction", new DbParameter("pJobId", jobId), new DbParameter("pUserId", userId),
                                       new DbParameter("pMFPId", mfpId));
            if (dataTable == null)
                return false;
            TransactionId = int.Parse(dataTable.Rows[0]["TransactionId"].ToString());
            return true;
        }

        /// <summary>
        /// Keeps one page size of the given kind for the job's transaction.
        /// </summary>
        public bool Create(string value, string kind)
        {
            return Call("sizepage_add", new DbParameter("pTransactionId", TransactionId), new DbParameter("pJobId", jobId),
                        new DbParameter("pUserId", userId), new DbParameter("pMFPId", mfpId),
                        new DbParameter("pKind", kind), new DbParameter("pValue", value)) != null;
        }

        private DataTable Call(string procedure, params DbParameter[] parameters)
        {
            return Procedures.Call(connections, logger, "SizePage", procedure, parameters);
        }
    }
}
