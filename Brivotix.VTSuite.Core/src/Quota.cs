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
    * Quota
    * A user's quotas for the printers' functions: read as the user's allotment (CurrentQuota*)
    * and what is left of it (less UsedQuota*), and used by copies, e-mails, faxes, FTP sends, eco
    * copies and print jobs. With the UNIQUE quota type every function draws on the print quota.
    * Each use is added to the user's used quota and written as a Transaction row.
    */
    public class Quota
    {
        public const string FAILED = "-9999999";
        public const string USER_NOT_FOUND = "81";
        public const string QUOTA_EXCEEDED = "90";
        public const string FUNCTION_NOT_ALLOWED = "91";
        public const string NOT_SAVED = "99";

        // The operation codes of the Transaction rows, as the reports name them.
        public const int COPY = 0, EMAIL = 1, FTP = 2, FAX = 3, PRINT = 4, ECOCOPY = 5;

        private PoolManager connections;
        private Logger logger = new Logger("VTSuiteService_ErrorLog");
        private int userId;
        private int groupId;
        private User user;

        public string MfpIdentificator { get; set; }

        public int MfpId { get; set; }

        public string Result { get; set; }

        public string Description { get; set; }

        public Quota(PoolManager connections, int userId, int groupId)
        {
            this.connections = connections;
            this.userId = userId;
            this.groupId = groupId;
            Result = "00";
            Description = "";
        }

        /// <summary>
        /// The allotment: the print quota for GET_QUOTA_PRINT; for GET_QUOTA the copy, e-mail,
        /// FTP, fax, print and eco quotas, comma-separated.
        /// </summary>
        public string getTotalQuota(string command)
        {
            User user = LoadUser();
            if (user == null)
                return FAILED;
            return Quotas(user, command, operation => Allotment(user, operation));
        }

        /// <summary>
        /// What is left of the allotment, in the same form as getTotalQuota.
        /// </summary>
        public string getCurrentQuota(string command)
        {
            User user = LoadUser();
            if (user == null)
                return FAILED;
            return Quotas(user, command, operation => Allotment(user, operation) - Used(user, operation));
        }

        private string Quotas(User user, string command, Func<int, int> quota)
        {
            if (command.Equals(Commands.GET_QUOTA_PRINT))
                return quota(PRINT).ToString();
            return quota(COPY) + "," + quota(EMAIL) + "," + quota(FTP) + "," + quota(FAX) + "," + quota(PRINT) + "," + quota(ECOCOPY);
        }

        /// <summary>
        /// Uses the quota of a copy, e-mail, fax, FTP send or eco copy (the DEC_QUOTA_ command)
        /// of quantity pages; refused when the user may not use the function or, unless it is
        /// unlimited, when less than quantity is left.
        /// </summary>
        public bool decCurrentQuota(string command, string quantity, bool color, string data)
        {
            int operation;
            switch (command)
            {
                case Commands.DEC_QUOTA_COPY: operation = COPY; break;
                case Commands.DEC_QUOTA_EMAIL: operation = EMAIL; break;
                case Commands.DEC_QUOTA_FTP: operation = FTP; break;
                case Commands.DEC_QUOTA_FAX: operation = FAX; break;
                default: operation = ECOCOPY; break;
            }
            if (MfpId <= 0 && MfpIdentificator != null)
            {
                MFP mfp = new MFP(MfpIdentificator, "", "", "", connections);
                if (mfp.Load())
                    MfpId = mfp.MFPId;
            }
            return Use(operation, int.Parse(quantity), color ? 1 : 0, -1, data ?? "", 0, "", "", "", "") > 0;
        }

        /// <summary>
        /// Uses the print quota of a job's mono and colour pages, each kind written as its own
        /// Transaction row of the job.
        /// </summary>
        public bool decCurrentQuota(string currentQuota, int mono, int color, bool duplex, string jobType, string jobName,
                                    string jobQueue, string jobProtocol, string jobFilePath, string clientData, string pageSize,
                                    long jobId, Logger logger)
        {
            string[] client = (clientData ?? "").Split(new[] { ',' }, 2);
            string info = "Protocol:" + jobProtocol + ";File:" + jobFilePath + ";" + (client.Length > 1 ? client[1] : "") + ";" + pageSize;
            if (!Allowed(PRINT, mono + color))
                return false;
            foreach (int[] pages in new[] { new[] { 0, mono }, new[] { 1, color } })
            {
                if (pages[1] > 0 && Use(PRINT, pages[1], pages[0], duplex ? 1 : 0, info, jobId, jobName ?? "", jobType ?? "", client[0], jobQueue ?? "") <= 0)
                    return false;
            }
            return true;
        }

        private bool Allowed(int operation, int quantity)
        {
            User user = LoadUser();
            if (user == null)
                return false;
            bool can, unlimited;
            switch (operation)
            {
                case COPY: can = user.CanCopy; unlimited = user.FlagIlimitedCopy; break;
                case EMAIL: can = user.CanEmail; unlimited = user.FlagIlimitedEmail; break;
                case FTP: can = user.CanFtp; unlimited = user.FlagIlimitedFtp; break;
                case FAX: can = user.CanFax; unlimited = user.FlagIlimitedFax; break;
                case PRINT: can = user.CanPrint; unlimited = user.FlagIlimitedPrint; break;
                default: can = user.CanEco; unlimited = user.FlagIlimitedEco; break;
            }
            if (!can)
                return Refuse(FUNCTION_NOT_ALLOWED, "Function not allowed for the user.");
            if (!unlimited && Allotment(user, operation) - Used(user, operation) < quantity)
                return Refuse(QUOTA_EXCEEDED, "Quota exceeded.");
            return true;
        }

        // The new Transaction row's id, or 0 when refused or not written.
        private int Use(int operation, int quantity, int color, int duplex, string info, long jobId, string jobName,
                        string jobType, string client, string queue)
        {
            if (operation != PRINT && !Allowed(operation, quantity))
                return 0;
            DataTable dataTable = Procedures.Call(connections, logger, "Quota", "quota_use",
                new DbParameter("pUserId", userId), new DbParameter("pGroupId", groupId), new DbParameter("pMFPId", MfpId),
                new DbParameter("pOperation", operation), new DbParameter("pQuantity", quantity),
                new DbParameter("pUnique", LoadUser().QuotaType == QuotaType.UNIQUE ? 1 : 0),
                new DbParameter("pColor", color), new DbParameter("pDuplex", duplex), new DbParameter("pOperativeInf", info),
                new DbParameter("pJobId", jobId), new DbParameter("pJobName", jobName), new DbParameter("pJobType", jobType),
                new DbParameter("pClientAddress", client), new DbParameter("pQueueName", queue));
            if (dataTable == null)
            {
                Refuse(NOT_SAVED, "Error saving the transaction.");
                return 0;
            }
            return int.Parse(dataTable.Rows[0][0].ToString());
        }

        // The user, loaded once.
        private User LoadUser()
        {
            if (user == null && userId > 0)
                user = new User(userId, connections, logger);
            if (user == null || user.UserName.Equals(""))
            {
                Refuse(USER_NOT_FOUND, "User not found.");
                return null;
            }
            return user;
        }

        private bool Refuse(string result, string description)
        {
            Result = result;
            Description = description;
            return false;
        }

        private static int Allotment(User user, int operation)
        {
            if (user.QuotaType == QuotaType.UNIQUE)
                return user.CurrentQuotaPrint;
            switch (operation)
            {
                case COPY: return user.CurrentQuotaCopy;
                case EMAIL: return user.CurrentQuotaEmail;
                case FTP: return user.CurrentQuotaFtp;
                case FAX: return user.CurrentQuotaFax;
                case PRINT: return user.CurrentQuotaPrint;
                default: return user.CurrentQuotaEco;
            }
        }

        private static int Used(User user, int operation)
        {
            if (user.QuotaType == QuotaType.UNIQUE)
                return user.UsedQuotaPrint;
            switch (operation)
            {
                case COPY: return user.UsedQuotaCopy;
                case EMAIL: return user.UsedQuotaEmail;
                case FTP: return user.UsedQuotaFtp;
                case FAX: return user.UsedQuotaFax;
                case PRINT: return user.UsedQuotaPrint;
                default: return user.UsedQuotaEco;
            }
        }
    }
}
