/*
 * Holds one group's default rights and quotas in memory and stores them through the schema's
 * procedures on a pooled connection, via Procedures.Call. Groups.LoadAll builds instances and
 * fills them from procedure rows through Fill. Create and Update both send every property through
 * Save; the create flag decides between inserting and updating, and on insert the id the database
 * returns is adopted. Any failure comes back as false, with the error logged under the name
 * "Group".
 */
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
    * Group
    * This class will be the bean associated with the <b>Group</b> table: the rights and quotas
    * that a new user of the group starts with.
    */
    public class Group
    {
        private PoolManager connections;
        /// <summary>
        /// Every instance opens its own logger on this log name, and Call hands it to
        /// Procedures.Call, which writes any failure to it.
        /// </summary>
        private Logger logger = new Logger("VTSuiteService_ErrorLog");

        /// <summary>
        /// A new group, -1 until created.
        /// </summary>
        public Group(PoolManager connections)
        {
            this.connections = connections;
            // Stays -1 until a Create succeeds; an Update on a new group sends -1 as the id.
            GroupId = -1;
            Description = "";
            // ACTIVE and Active are the same stored value, 1.
            Status = Status.ACTIVE;
        }

        public int GroupId { get; set; }

        public string Description { get; set; }

        public Status Status { get; set; }

        /// <summary>
        /// A group that is neither filled nor set keeps the defaults: UNIQUE quota, every flag
        /// false and every total 0.
        /// </summary>
        public QuotaType QuotaType { get; set; }

        public bool FlagQuotaCopy { get; set; }

        public int TotalQuotaCopy { get; set; }

        public bool FlagQuotaEmail { get; set; }

        public int TotalQuotaEmail { get; set; }

        public bool FlagQuotaFtp { get; set; }

        public int TotalQuotaFtp { get; set; }

        public bool FlagQuotaFax { get; set; }

        public int TotalQuotaFax { get; set; }

        public bool FlagQuotaPrint { get; set; }

        public int TotalQuotaPrint { get; set; }

        public bool FlagQuotaEco { get; set; }

        public int TotalQuotaEco { get; set; }

        public bool FlagIlimitedCopy { get; set; }

        public bool FlagIlimitedEmail { get; set; }

        public bool FlagIlimitedFtp { get; set; }

        public bool FlagIlimitedFax { get; set; }

        public bool FlagIlimitedPrint { get; set; }

        public bool FlagIlimitedEco { get; set; }

        public bool FlagColorCopy { get; set; }

        public bool FlagColorPrint { get; set; }

        public bool FlagNeedPassword { get; set; }

        /// <summary>
        /// Copies one result row, column by column, into the properties. The row must carry every
        /// column named here.
        /// </summary>
        internal void Fill(DataRow row)
        {
            GroupId = User.Number(row, "GroupId");
            Description = row["Description"].ToString();
            // Only a stored 1 is active; any other number, such as 2, becomes INACTIVE.
            Status = User.Number(row, "Status") == 1 ? Status.ACTIVE : Status.INACTIVE;
            // Cast without a range check, so an unknown stored number yields an unnamed QuotaType
            // value.
            QuotaType = (QuotaType)User.Number(row, "QuotaType");
            FlagQuotaCopy = User.Flag(row, "FlagQuotaCopy");
            FlagQuotaEmail = User.Flag(row, "FlagQuotaEmail");
            FlagQuotaFtp = User.Flag(row, "FlagQuotaFtp");
            FlagQuotaFax = User.Flag(row, "FlagQuotaFax");
            FlagQuotaPrint = User.Flag(row, "FlagQuotaPrint");
            FlagQuotaEco = User.Flag(row, "FlagQuotaEco");
            TotalQuotaCopy = User.Number(row, "TotalQuotaCopy");
            TotalQuotaEmail = User.Number(row, "TotalQuotaEmail");
            TotalQuotaFtp = User.Number(row, "TotalQuotaFtp");
            TotalQuotaFax = User.Number(row, "TotalQuotaFax");
            TotalQuotaPrint = User.Number(row, "TotalQuotaPrint");
            TotalQuotaEco = User.Number(row, "TotalQuotaEco");
            FlagIlimitedCopy = User.Flag(row, "FlagIlimitedCopy");
            FlagIlimitedEmail = User.Flag(row, "FlagIlimitedEmail");
            FlagIlimitedFtp = User.Flag(row, "FlagIlimitedFtp");
            FlagIlimitedFax = User.Flag(row, "FlagIlimitedFax");
            FlagIlimitedPrint = User.Flag(row, "FlagIlimitedPrint");
            FlagIlimitedEco = User.Flag(row, "FlagIlimitedEco");
            FlagColorCopy = User.Flag(row, "FlagColorCopy");
            FlagColorPrint = User.Flag(row, "FlagColorPrint");
            FlagNeedPassword = User.Flag(row, "FlagNeedPassword");
        }

        public bool Create()
        {
            return Save(1);
        }

        public bool Update()
        {
            return Save(0);
        }

        /// <summary>
        /// create is 1 to insert and 0 to update the row whose id is GroupId.
        /// </summary>
        private bool Save(int create)
        {
            // Flags are sent as 1/0 through Procedures.Bit, and a null Description is sent as "".
            DataTable dataTable = Call("group_save",
                new DbParameter("pCreate", create), new DbParameter("pGroupId", GroupId), new DbParameter("pDescription", Description ?? ""),
                new DbParameter("pStatus", (int)Status), new DbParameter("pQuotaType", (int)QuotaType),
                Procedures.Bit("pFlagQuotaCopy", FlagQuotaCopy), Procedures.Bit("pFlagQuotaEmail", FlagQuotaEmail), Procedures.Bit("pFlagQuotaFtp", FlagQuotaFtp),
                Procedures.Bit("pFlagQuotaFax", FlagQuotaFax), Procedures.Bit("pFlagQuotaPrint", FlagQuotaPrint), Procedures.Bit("pFlagQuotaEco", FlagQuotaEco),
                new DbParameter("pTotalQuotaCopy", TotalQuotaCopy), new DbParameter("pTotalQuotaEmail", TotalQuotaEmail),
                new DbParameter("pTotalQuotaFtp", TotalQuotaFtp), new DbParameter("pTotalQuotaFax", TotalQuotaFax),
                new DbParameter("pTotalQuotaPrint", TotalQuotaPrint), new DbParameter("pTotalQuotaEco", TotalQuotaEco),
                Procedures.Bit("pFlagIlimitedCopy", FlagIlimitedCopy), Procedures.Bit("pFlagIlimitedEmail", FlagIlimitedEmail), Procedures.Bit("pFlagIlimitedFtp", FlagIlimitedFtp),
                Procedures.Bit("pFlagIlimitedFax", FlagIlimitedFax), Procedures.Bit("pFlagIlimitedPrint", FlagIlimitedPrint), Procedures.Bit("pFlagIlimitedEco", FlagIlimitedEco),
                Procedures.Bit("pFlagColorCopy", FlagColorCopy), Procedures.Bit("pFlagColorPrint", FlagColorPrint), Procedures.Bit("pFlagNeedPassword", FlagNeedPassword),
                new DbParameter("pUpdateUser", UUser.GetUserId()));
            // Null means the call failed and was logged. A returned GroupId of 0 or less means the
            // procedure refused the save. For example, an answer of 0 returns false and a new
            // group keeps -1.
            if (dataTable == null || User.Number(dataTable.Rows[0], "GroupId") <= 0)
                return false;
            // Only an insert takes the returned id: an answer of 12 makes GroupId 12. An update
            // keeps its own id.
            if (create == 1)
                GroupId = User.Number(dataTable.Rows[0], "GroupId");
            return true;
        }

        /// <summary>
        /// Deletes the group; refused while users belong to it.
        /// </summary>
        public bool Delete()
        {
            DataTable dataTable = Call("group_delete", new DbParameter("pGroupId", GroupId));
            // The first column of the first row is the procedure's answer; only a positive number
            // counts as deleted.
            return dataTable != null && int.Parse(dataTable.Rows[0][0].ToString()) > 0;
        }

        /// <summary>
        /// Passes "Group" as the caller, so failures are logged as "|| Group - &lt;procedure&gt;".
        /// </summary>
        private DataTable Call(string procedure, params DbParameter[] parameters)
        {
            return Procedures.Call(connections, logger, "Group", procedure, parameters);
        }

        public override string ToString()
        {
            // A new group returns "", since the constructor sets Description to "".
            return Description;
        }
    }
}
