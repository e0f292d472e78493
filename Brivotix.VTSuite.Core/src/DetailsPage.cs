using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;
using DbParameter = Brivotix.General.Core.DataBase.Parameter;

namespace Brivotix.VTSuite.Core
{
    /**
    * DetailsPage
    * The toner coverage of each page of a print job, kept as DetailsPage rows with the coverage
    * category of the page.
    *
    * totCategory holds one entry a page, separated by '|': "black,cyan,magenta,yellow" (percent).
    * category is the service's category list "C001,5|C002,15|…", ordered by value: a page is of
    * the first category whose value its total coverage does not pass (the last one otherwise).
    */
    public class DetailsPage
    {
        private PoolManager connections;
        private Logger logger;
        private long jobId;
        private int userId;
        private string totCategory;
        private int mfpId;
        private string category;
        private int groupId;
        private int transactionId;

        public string Jobtype { get; set; }

        public DetailsPage(PoolManager connections, Logger logger, long jobId, int userId, string totCategory, int mfpId,
                           string category, int groupId, int transactionId)
        {
            this.connections = connections;
            this.logger = logger;
            this.jobId = jobId;
            this.userId = userId;
            this.totCategory = totCategory;
            this.mfpId = mfpId;
            this.category = category;
            this.groupId = groupId;
            this.transactionId = transactionId;
        }

        /// <summary>
        /// Writes the job's page rows; runs on a thread of its own.
        /// </summary>
        public void Create()
        {
            DataBase dataBase = null;
            try
            {
                string[] pages = totCategory.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                dataBase = (DataBase)connections.Get();
                for (int page = 0; page < pages.Length; page++)
                {
                    string[] pct = pages[page].Split(',');
                    decimal black = Percent(pct, 0), cyan = Percent(pct, 1), magenta = Percent(pct, 2), yellow = Percent(pct, 3);
                    decimal total = black + cyan + magenta + yellow;
                    dataBase.Execute("detailspage_add", new DbParameter("pTransactionId", transactionId), new DbParameter("pJobId", jobId),
                        new DbParameter("pUserId", userId), new DbParameter("pGroupId", groupId), new DbParameter("pMFPId", mfpId),
                        new DbParameter("pPageId", page + 1), new DbParameter("pCategory", CategoryOf(total)),
                        new DbParameter("pJobType", Jobtype ?? ""), new DbParameter("pPctTotal", total), new DbParameter("pPctBlack", black),
                        new DbParameter("pPctYellow", yellow), new DbParameter("pPctCyan", cyan), new DbParameter("pPctMagenta", magenta));
                }
                connections.Free(dataBase);
            }
            catch (Exception ex)
            {
                if (dataBase != null)
                    connections.Free(dataBase);
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + new StackTrace(true), " || DetailsPage - Create");
            }
        }

        private static decimal Percent(string[] pct, int index)
        {
            return index < pct.Length && pct[index].Trim() != "" ? decimal.Parse(pct[index], CultureInfo.InvariantCulture) : 0;
        }

        // The number of the first category (C00n) whose value the coverage does not pass.
        private int CategoryOf(decimal total)
        {
            int number = 0;
            foreach (string entry in category.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] idValue = entry.Split(',');
                number = int.Parse(idValue[0].Substring(1));
                if (total <= decimal.Parse(idValue[1], CultureInfo.InvariantCulture))
                    break;
            }
            return number;
        }
    }
}
