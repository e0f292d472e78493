/*
 * Drives Quota, Transaction, Cartridge and SenderMail against a database pool from Vts.Pool. Users
 * and printers are seeded through Vts helpers, and results are checked by reading rows back. A
 * Quota sets its Result code when decCurrentQuota or getTotalQuota refuses, so each refusal is
 * followed by a check of that code. Several tests build a fresh Quota after a charge, so the
 * second reading comes from stored rows and not from the first object's fields. The report test
 * writes one job through Quota, SizePage, DetailsPage and Counter, then reads it back through
 * every Transaction loader.
 */
using System;
using System.Data;
using System.Net.Mail;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;
using Xunit;

namespace Brivotix.Tests
{
    public class AccountingTests
    {
        [Fact]
        public void APrintOverTheQuotaIsRefused()
        {
            PoolManager pool = Vts.Pool();
            // The print limit given here is 5, and the 6-page print charged through the long
            // overload goes one page past it.
            User user = Vts.NewUser(pool, 5, 0, false);
            Quota over = new Quota(pool, user.UserId, user.GroupId) { MfpId = Vts.NewMfp(pool).MFPId };
            Assert.False(over.decCurrentQuota("5", 6, 0, false, "Print", "big.pdf", "q", "LPR", "/big", "10.0.0.5", "", DateTime.Now.Ticks, Vts.Logger));
            Assert.Equal(Quota.QUOTA_EXCEEDED, over.Result);
        }

        [Fact]
        public void CopyIsRefusedWhenUsedUpOrNotAllowedAndPassesWhenUnlimited()
        {
            PoolManager pool = Vts.Pool();
            MFP mfp = Vts.NewMfp(pool);
            User limited = Vts.NewUser(pool, 0, 2, false);
            // MfpIdentificator takes the printer's MAC address; the charge below resolves it to
            // the numeric MfpId, as the assertion after it checks.
            Quota quota = new Quota(pool, limited.UserId, limited.GroupId) { MfpIdentificator = mfp.MacAddress };
            // With a copy limit of 2 the total reads 2,10,0,0,0,0. After 2 pages are copied, a
            // fresh Quota reads 0 in that first place and refuses even a single further copy.
            Assert.Equal("2,10,0,0,0,0", quota.getTotalQuota(Commands.GET_QUOTA));
            Assert.True(quota.decCurrentQuota(Commands.DEC_QUOTA_COPY, "2", false, "copy"));
            Assert.Equal(mfp.MFPId, quota.MfpId);
            Quota again = new Quota(pool, limited.UserId, limited.GroupId) { MfpIdentificator = mfp.MacAddress };
            Assert.Equal("0,10,0,0,0,0", again.getCurrentQuota(Commands.GET_QUOTA));
            Assert.False(again.decCurrentQuota(Commands.DEC_QUOTA_COPY, "1", false, "copy"));
            Assert.Equal(Quota.QUOTA_EXCEEDED, again.Result);
            // A function the user may not use is refused with FUNCTION_NOT_ALLOWED, which is kept
            // apart from the QUOTA_EXCEEDED of a used-up quota.
            Assert.False(again.decCurrentQuota(Commands.DEC_QUOTA_FAX, "1", false, "fax"));
            Assert.Equal(Quota.FUNCTION_NOT_ALLOWED, again.Result);

            // With both limits at 0 and true passed, a 50-page copy is still accepted, and the 50
            // pages are still added to UsedQuotaCopy.
            User unlimited = Vts.NewUser(pool, 0, 0, true);
            Assert.True(new Quota(pool, unlimited.UserId, unlimited.GroupId).decCurrentQuota(Commands.DEC_QUOTA_COPY, "50", true, "copy"));
            Assert.Equal(50, new User(unlimited.UserId, pool, Vts.Logger).UsedQuotaCopy);

            // A user id of -1 matches no user, so the query returns FAILED and records
            // USER_NOT_FOUND in Result.
            Quota nobody = new Quota(pool, -1, 2);
            Assert.Equal(Quota.FAILED, nobody.getTotalQuota(Commands.GET_QUOTA_PRINT));
            Assert.Equal(Quota.USER_NOT_FOUND, nobody.Result);
        }

        [Fact]
        public void UniqueQuotaTypeDrawsEveryFunctionFromThePrintQuota()
        {
            PoolManager pool = Vts.Pool();
            User user = Vts.NewUser(pool, 4, 100, false);
            // QuotaType only reaches the stored row through Update, and the fresh Quota objects
            // below read that row. Under UNIQUE, an email charge of 3 comes off the print quota of
            // 4 and leaves 1. A 2-page copy is then refused even though the copy quota is 100.
            user.QuotaType = QuotaType.UNIQUE;
            user.Update();
            Assert.True(new Quota(pool, user.UserId, user.GroupId).decCurrentQuota(Commands.DEC_QUOTA_EMAIL, "3", false, "mail"));
            Assert.Equal("1", new Quota(pool, user.UserId, user.GroupId).getCurrentQuota(Commands.GET_QUOTA_PRINT));
            Assert.False(new Quota(pool, user.UserId, user.GroupId).decCurrentQuota(Commands.DEC_QUOTA_COPY, "2", false, "copy"));
        }

        [Fact]
        public void SenderMailFailsWithoutAServer()
        {
            MailMessage message = new MailMessage { Subject = "scan", Body = "attached" };
            // Port 1 on the loopback address has no mail server, so send reports failure by
            // returning false.
            SenderMail nowhere = new SenderMail(message, false, "127.0.0.1", 1, null, new MailAddress("vtsuite@localhost", "VTSuite"), Vts.Logger, "", "");
            nowhere.SendTo = new MailAddress("user@localhost");
            Assert.False(nowhere.send());
        }

        [Fact]
        public void ReportsReadBackTheTransactionsWrittenThroughQuota()
        {
            PoolManager pool = Vts.Pool();
            User user = Vts.NewUser(pool, 100, 100, false);
            MFP mfp = Vts.NewMfp(pool);
            Quota quota = new Quota(pool, user.UserId, user.GroupId) { MfpId = mfp.MFPId };
            // jobId ties the print charge, SizePage, DetailsPage and both counters to one
            // transaction.
            long jobId = DateTime.Now.Ticks;
            Assert.True(quota.decCurrentQuota(Commands.DEC_QUOTA_COPY, "4", false, "copy"));
            Assert.True(quota.decCurrentQuota(Commands.DEC_QUOTA_EMAIL, "1", true, "mail"));
            // Traced totals: 4 copy pages, 1 email and a print of 2 and 3 pages give Total and
            // SumQuantity 10, and QuantityPrint 5 (2 + 3); Color 4 and Mono 6 also add up to 10.
            Assert.True(quota.decCurrentQuota("0", 2, 3, false, "Print", "job", "q", "LPR", "/f", "10.1.1.1", "", jobId, Vts.Logger));
            SizePage size = new SizePage(pool, Vts.Logger, jobId, user.UserId, mfp.MFPId);
            // loadDataTransaction fills TransactionId, which DetailsPage and both Counter rows
            // need.
            size.loadDataTransaction();
            new DetailsPage(pool, Vts.Logger, jobId, user.UserId, "2,1,1,1|40,1,1,1", mfp.MFPId, "C001,5|C002,15|C003,30|C004,100|",
                            user.GroupId, size.TransactionId).Create();
            // Two counter readings for one transaction: the report takes its initial mono counter
            // from the first reading (10) and its final colour counter from the second (23).
            new Counter(pool).Crear(mfp.MFPId, size.TransactionId, 1, 0, 10, 20, 0, 0, 0);
            new Counter(pool).Crear(mfp.MFPId, size.TransactionId, 1, 0, 12, 23, 0, 0, 0);

            // The report still finds the job on the seeded printer with MFPId 0 and GroupId -1, so
            // those values leave the printer and group unfiltered. The date window runs from
            // yesterday to tomorrow and so covers rows written today.
            Transaction report = new Transaction(pool)
            {
                UserId = user.UserId, MFPId = 0, GroupId = -1, Operation = 10,
                OperationFrom = DateTime.Today.AddDays(-1), OperationTo = DateTime.Today.AddDays(1)
            };
            DataTable total = report.LoadDataTotal();
            Assert.Equal("10", total.Rows[0]["Total"].ToString());
            // Colour coverage is built from the detail string and the category list given to
            // DetailsPage; Categoria4 reads back the 100 given for C004.
            Assert.Equal("C1:1, C2:0, C3:0, C4:1", total.Rows[0]["Color Coverage"].ToString());
            Assert.Equal("10", total.Rows[0]["Counter Ini Print Mono"].ToString());
            Assert.Equal("23", total.Rows[0]["Counter Final Print Color"].ToString());
            Assert.Equal(100, report.Categoria4);

            DataTable operations = report.LoadDataByOperations();
            // Four operation rows are expected, with COPY first. Date is compared on its first ten
            // characters, which form the yyyy-MM-dd part.
            Assert.Equal(4, operations.Rows.Count);
            Assert.Equal("COPY", operations.Rows[0]["Function"].ToString());
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), operations.Rows[0]["Date"].ToString().Substring(0, 10));
            Assert.Equal("No", operations.Rows[2]["Duplex"].ToString());
            Assert.Equal(4, report.QuantityCopy);
            Assert.Equal(5, report.QuantityPrint);
            Assert.Equal(2, report.QuantityTransactionPrint);

            DataTable byUser = report.LoadDataByUsers();
            Assert.Equal(user.UserName, byUser.Rows[0]["UserName"].ToString());
            Assert.Equal("4", byUser.Rows[0]["Copy"].ToString());
            Assert.Equal("5", byUser.Rows[0]["Print"].ToString());
            Assert.Equal("4", byUser.Rows[0]["Color"].ToString());
            Assert.Equal("6", byUser.Rows[0]["Mono"].ToString());

            // The group report is filtered by printer instead of user (UserId 0 with the seeded
            // MFPId), and it counts the single email.
            report.UserId = 0;
            report.MFPId = mfp.MFPId;
            DataTable byGroup = report.LoadDataByGroups();
            Assert.Equal("Users", byGroup.Rows[0]["Description"].ToString());
            Assert.Equal("1", byGroup.Rows[0]["Email"].ToString());

            report.UserId = user.UserId;
            Assert.Equal("10", report.SumQuantity());
            DataTable colour = report.LoadDetailsColor();
            Assert.Equal(2, colour.Rows.Count);
            Assert.Equal(user.UserName, colour.Rows[0]["username"].ToString());

            Assert.NotNull(report.LoadUserData());
            Assert.NotNull(report.LoadMFPData());
            Assert.NotNull(report.LoadGroupData());
            // LoadDetailsData returns null for the argument x, while the three lookups above each
            // return a value.
            Assert.Null(report.LoadDetailsData("x"));
        }

        [Fact]
        public void ACartridgeIsRegisteredOnce()
        {
            PoolManager pool = Vts.Pool();
            MFP mfp = Vts.NewMfp(pool);
            // The serial contains an apostrophe, so RegisterCartridges and the count query below
            // both run with a quote in their text.
            string serial = Vts.Unique("c'");
            Cartridge cartridge = new Cartridge(pool, mfp.MFPId);
            // Entries are comma-separated, and each is colour|serial|yield. Registering the Black
            // cartridge a second time adds no row, so two rows remain.
            cartridge.RegisterCartridges("Black |" + serial + "|1500.5,Cyan |" + serial + "c|800");
            cartridge.RegisterCartridges("Black |" + serial + "|1500.5");
            Assert.Equal("2", Vts.Scalar("SELECT COUNT(*) FROM Cartridge WHERE MfpId = " + mfp.MFPId).ToString());
            // The yield reads back with two decimals, and the colour keeps the trailing space it
            // had in the input.
            Assert.Equal("1500.50", Vts.Scalar("SELECT Yield FROM Cartridge WHERE Color = 'Black ' AND MfpId = " + mfp.MFPId).ToString());
        }
    }
}
