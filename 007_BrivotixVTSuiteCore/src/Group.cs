using System;
using System.Data;

namespace Brivotix.VTSuite.Core
{
    /**
    * Group
    * This class will be the bean associated with the <b>Group</b> table: the rights and quotas
    * that a new user of the group starts with.
    */
    public class Group
    {
        public int GroupId { get; set; }

        public string Description { get; set; }

        public Status Status { get; set; }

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

        internal void Fill(DataRow row)
        {
            GroupId = User.Number(row, "GroupId");
            Description = row["Description"].ToString();
            Status = User.Number(row, "Status") == 1 ? Status.ACTIVE : Status.INACTIVE;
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

        public override string ToString()
        {
            return Description;
        }
    }
}
