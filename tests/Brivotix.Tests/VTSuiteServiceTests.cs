/*
 * Runs the service's server in-process and talks to it over TCP as printers do. The fixture picks
 * a free port, writes an edited copy of the shipped settings beside the tests, copies the printer
 * list and notes how long the logs are before it starts the server. xUnit shares one fixture
 * across every test in VTSuiteServiceTests and disposes it after the last one. Printer sends one
 * XML DataMessage per connection, half-closes the socket, reads the reply and flattens it into a
 * name-to-text dictionary. The tests check each answer's codes, then read the database through Vts
 * to confirm what the server stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;
using Brivotix.VTSuite.Core;
using Xunit;

namespace Brivotix.Tests
{
    // The service's server, started as VTSuiteService.OnStart starts it, from the shipped
    // settings file with a free port, and stopped at the end.
    public class VTSuiteServerFixture : IDisposable
    {
        /// <summary>
        /// Chosen once by the constructor; every Printer and raw connection in the tests uses it.
        /// </summary>
        public readonly int Port;
        public readonly Brivotix.VTSuite.Server.VTSuiteServer Server;
        // How long the day's logs were before this server started: earlier runs and other servers
        // write to the same files.
        private readonly Dictionary<string, long> logsBefore = new Dictionary<string, long>();

        /// <summary>
        /// Uses the settings as shipped, apart from the fixed replacements in the other
        /// constructor.
        /// </summary>
        public VTSuiteServerFixture() : this(settings => settings)
        {
        }

        /// <summary>
        /// edit receives the text after the port, interval and file-name replacements, so a
        /// subclass can change the settings further before the file is written.
        /// </summary>
        protected VTSuiteServerFixture(Func<string, string> edit)
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped straight
            // away so the server can bind that port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string shipped = Path.Combine(Vts.Root(), "Brivotix.VTSuite.Service");
            // Each Replace only acts when the shipped value is exactly the one shown, closing "<"
            // included; otherwise the text passes through unchanged. The alive and monitor
            // intervals are cut from 60 s to 1 s so their log lines appear within WaitFor's 10 s.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "Brivotix.VTSuite.Server.Config.xml",
                edit(File.ReadAllText(Path.Combine(shipped, "Brivotix.VTSuite.Server.Config.xml")).Replace("<PortServer>60503<", "<PortServer>" + Port + "<")
                    .Replace("<ServerAliveTimeToSleep>60<", "<ServerAliveTimeToSleep>1<").Replace("<MFPMonitorTimeToSleep>60000<", "<MFPMonitorTimeToSleep>1000<")
                    .Replace("<MFPMonitorIPFile>IP.txt<", "<MFPMonitorIPFile>Printers.txt<")));
            // The printers' list under the name the settings give it.
            File.Copy(Path.Combine(shipped, "IP.txt"), AppDomain.CurrentDomain.BaseDirectory + "Printers.txt", true);
            // With IP.txt removed, the monitor can find the list only under the name the edited
            // settings give it.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "IP.txt");
            // Only these two logs are tracked, and Written accepts only these names.
            foreach (string log in new[] { "VTSuite.Service_ServerAlive", "VTSuite.MFPAlives" })
                logsBefore[log] = File.Exists(LogFile(log)) ? new FileInfo(LogFile(log)).Length : 0;
            Server = new Brivotix.VTSuite.Server.VTSuiteServer();
            Server.start();
        }

        private static string LogFile(string name)
        {
            // One file per day, named from the current short date with slashes turned into dashes,
            // so a run that passes midnight reads a different file.
            return AppDomain.CurrentDomain.BaseDirectory + "Logs/" + name + "_Log_" + DateTime.Now.ToShortDateString().Replace("/", "-") + ".log";
        }

        // What this server wrote to one of those logs.
        public string Written(string name)
        {
            byte[] log = File.Exists(LogFile(name)) ? File.ReadAllBytes(LogFile(name)) : new byte[0];
            // Decodes only the bytes past the length recorded at start. If the file is no longer
            // than that, for instance a fresh file for a new day, the result is empty.
            return log.Length > logsBefore[name] ? Encoding.UTF8.GetString(log, (int)logsBefore[name], log.Length - (int)logsBefore[name]) : "";
        }

        public void Dispose()
        {
            // Logging is turned back off after the server stops, undoing the switch made by the
            // log test.
            Server.Stop();
            DEBUG.setLogging(false);
        }
    }

    // A printer's side of the conversation.
    public class Printer
    {
        private readonly int port;

        public Printer(int port)
        {
            this.port = port;
        }

        // Sends a message as a printer does and returns the answer's fields.
        public Dictionary<string, string> Send(params string[] nameValues)
        {
            // Arguments are read in pairs as element name and value, inserted without escaping. An
            // odd count throws when nameValues[i + 1] is read.
            StringBuilder message = new StringBuilder("<DataMessage>");
            for (int i = 0; i < nameValues.Length; i += 2)
                message.Append("<" + nameValues[i] + ">" + nameValues[i + 1] + "</" + nameValues[i] + ">");
            return SendText(message.Append("</DataMessage>").ToString());
        }

        public Dictionary<string, string> SendText(string message)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream stream = client.GetStream();
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                stream.Write(bytes, 0, bytes.Length);
                // Closing the send side marks the end of the message for the server. ReadToEnd
                // then returns once the server closes its side.
                client.Client.Shutdown(SocketShutdown.Send);
                string answer = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                XmlDocument document = new XmlDocument();
                // Throws if the answer is not XML. Only the root's direct children become fields,
                // and a repeated name keeps its last value.
                document.LoadXml(answer);
                Dictionary<string, string> fields = new Dictionary<string, string>();
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                    fields[node.Name] = node.InnerText;
                return fields;
            }
        }

        public static string B64(string text)
        {
            return new Base64().encode(Encoding.UTF8.GetBytes(text));
        }
    }

    public class VTSuiteServiceTests : IClassFixture<VTSuiteServerFixture>
    {
        private readonly VTSuiteServerFixture fixture;
        private readonly Printer printer;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own pool, and the
        /// administrator is signed in again.
        /// </summary>
        private readonly PoolManager pool = Vts.Pool();

        public VTSuiteServiceTests(VTSuiteServerFixture fixture)
        {
            this.fixture = fixture;
            printer = new Printer(fixture.Port);
        }

        private Dictionary<string, string> Send(params string[] nameValues)
        {
            return printer.Send(nameValues);
        }

        private static string B64(string text)
        {
            return Printer.B64(text);
        }

        /// <summary>
        /// Same polling as elsewhere, every 50 ms for up to 10 s, with a final assert.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000) Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public void EchoAnswersAndUnknownCommandsAre98()
        {
            Assert.Equal("00", Send("Command", "ECHO", "MFPIdentificator", "m1")["Result"]);
            Dictionary<string, string> unknown = Send("Command", "PRINT_EVERYTHING");
            Assert.Equal("98", unknown["Result"]);
            Assert.Equal("Command not valid", unknown["Description"]);
            // A message with no closing DataMessage tag is answered with 98 as well.
            Assert.Equal("98", printer.SendText("<DataMessage><Command>ECHO</Command>")["Result"]);
        }

        [Fact]
        public void AConnectionClosedWithoutAMessageLeavesTheServiceServing()
        {
            // Connects and closes without sending anything.
            new TcpClient("127.0.0.1", fixture.Port).Close();
            // Reset while the service waits for the message, as a printer switched off mid-connection
            // does: the socket alone, and (Mono's TcpClient.Close) after closing its side.
            TcpClient reset = new TcpClient("127.0.0.1", fixture.Port) { LingerState = new LingerOption(true, 0) };
            TcpClient closedThenReset = new TcpClient("127.0.0.1", fixture.Port) { LingerState = new LingerOption(true, 0) };
            // The pauses let the server accept both connections and then see the resets before the
            // final ECHO checks that it still answers.
            Thread.Sleep(500);
            reset.Client.Close();
            closedThenReset.Close();
            Thread.Sleep(500);
            Assert.Equal("00", Send("Command", "ECHO", "MFPIdentificator", "m1")["Result"]);
        }

        [Fact]
        public void AnUnknownPrinterIsRegisteredAndItsSignInModeRead()
        {
            // A fresh identifier, so the server has never seen this printer.
            string mac = Vts.Unique("p");
            // The Result field carries the model and settings; the server stores the description
            // as the model, a dash and the identifier.
            Dictionary<string, string> mode = Send("Command", "GET_AUTHENTICATION_MODE", "MFPIdentificator", mac,
                                                   "Description", "SN" + mac, "Result", "ModelZ;1;true;80");
            Assert.Equal("00", mode["Result"]);
            Assert.Equal("0", mode["FlagPinID"]);
            Assert.Equal("1,1,1,1,1,1,", mode["SaveInfo"]);
            MFP mfp = new MFP(mac, "", "", "", pool);
            Assert.True(mfp.Load());
            Assert.Equal("ModelZ-" + mac, mfp.Description);
            Assert.Equal("GET_AUTHENTICATION_MODE", mfp.LastFunction);

            // Turning on PIN sign-in in the database changes what GET_DATA_INIT reports, and the
            // Description sent this time replaces the stored serial number.
            mfp.FlagAuthenticationPin = true;
            mfp.Update();
            Dictionary<string, string> init = Send("Command", "GET_DATA_INIT", "MFPIdentificator", mac, "Description", "SN2" + mac, "Result", "");
            Assert.Equal("1", init["FlagPinID"]);
            MFP reloaded = new MFP(mac, "", "", "", pool);
            reloaded.Load();
            Assert.Equal("SN2" + mac, reloaded.SerialNumber);

            // Each command that reaches a known printer is stored as its last function.
            Assert.Equal("00", Send("Command", "GET_DATA_INIT_VP", "MFPIdentificator", mac, "Description", "SN2" + mac, "Result", "")["Result"]);
            reloaded.Load();
            Assert.Equal("GET_DATA_INIT_VP", reloaded.LastFunction);
        }

        [Fact]
        public void CardsAndPinsAreSetAndPreValidateFindsTheUserByEach()
        {
            User user = Vts.NewUser(pool, 10, 10, false);
            string card = Vts.Unique("card");
            // The card is sent as plain text, while the PIN goes Base64-encoded; both embed the
            // unique card string, so neither collides with another test's.
            Assert.Equal("00", Send("Command", "SET_CARDID_USER", "UserName", user.UserName, "Password", card)["Result"]);
            Assert.Equal("00", Send("Command", "SET_PINID_USER", "UserName", user.UserName, "Password", B64("4321" + card))["Result"]);

            Dictionary<string, string> byName = Send("Command", "PRE_VALIDATE", "UserName", user.UserName, "Password", "");
            Assert.Equal("00", byName["Result"]);
            Assert.Equal("1", byName["NeedPassword"]);
            Assert.Equal("1,1,0,0,1,0", byName["Permision"]);
            Assert.Equal("1", byName["FlagCardID"]);
            // Looking up by card with FlagCardID 1 returns the owner's name and asks for no
            // password.
            Dictionary<string, string> byCard = Send("Command", "PRE_VALIDATE", "UserName", card, "FlagCardID", "1");
            Assert.Equal(user.UserName, byCard["UserName"]);
            Assert.Equal("0", byCard["NeedPassword"]);
            Dictionary<string, string> byPin = Send("Command", "PRE_VALIDATE", "UserName", B64("4321" + card), "FlagPinID", "1");
            Assert.Equal(user.UserName, byPin["UserName"]);
            // A name that matches no user, card or PIN gives 81 and user type 0.
            Dictionary<string, string> nobody = Send("Command", "PRE_VALIDATE", "UserName", "nobody" + card);
            Assert.Equal("81", nobody["Result"]);
            Assert.Equal("0", nobody["UserType"]);
        }

        [Fact]
        public void ValidateChecksTheDatabasePasswordAndChangePasswordSetsIt()
        {
            User user = Vts.NewUser(pool, 10, 10, false);
            // The password is stored in the database and the user is marked as needing one, so
            // VALIDATE compares against it.
            user.SetPassword("first");
            user.FlagNeedPassword = true;
            user.Update();
            Dictionary<string, string> valid = Send("Command", "VALIDATE", "UserName", user.UserName, "Password", B64("first"));
            Assert.Equal("00", valid["Result"]);
            Assert.Equal("1", valid["UserType"]);
            Assert.Equal("LOCAL\\BRIVOTIX", valid["Domains"]);
            Assert.Equal(User.WRONG_PASSWORD, Send("Command", "VALIDATE", "UserName", user.UserName, "Password", B64("other"))["Result"]);

            // CHANGE_PASSWORD carries the old password in Password and the new one,
            // Base64-encoded, in MFPIdentificator. Once it succeeds, the old one is refused.
            Assert.Equal("00", Send("Command", "CHANGE_PASSWORD", "UserName", user.UserName, "Password", B64("first"), "MFPIdentificator", B64("second"))["Result"]);
            Assert.Equal("00", Send("Command", "VALIDATE", "UserName", user.UserName, "Password", B64("second"))["Result"]);
            Assert.Equal(User.WRONG_PASSWORD, Send("Command", "CHANGE_PASSWORD", "UserName", user.UserName, "Password", B64("first"), "MFPIdentificator", B64("third"))["Result"]);
        }

        [Fact]
        public void SendMailReachesTheUserAndTheAdministrator()
        {
            User user = Vts.NewUser(pool, 10, 10, false);
            // A local address, so the mail goes to the sink whose log the test reads.
            user.Email = user.UserName + "@localhost";
            user.Update();
            MFP mfp = Vts.NewMfp(pool);
            Dictionary<string, string> answer = Send("Command", "SEND_MAIL", "UserName", user.UserName, "MFPIdentificator", mfp.MacAddress,
                                                     "Description", "", "Body", "scan attached", "Subject", "Scan");
            Assert.Equal("00", answer["Result"]);
            Assert.Equal("Email sent confirmation.", answer["Description"]);
            // The mail sink's log in the project's .run folder; the check needs the header lines
            // the server wrote.
            string sink = File.ReadAllText(Path.Combine(Vts.Root(), ".run", "smtp.log"));
            Assert.Contains("<" + user.UserName + "@localhost>", sink);
            Assert.Contains("Subject: Scan from " + mfp.Description, sink);
        }

        [Fact]
        public void QuotasAreReadAndUsedByCopiesMailsFaxesFtpAndEcoCopies()
        {
            // Print 7 and copy 5; NewUser sets email to 10, and fax, FTP and eco are 3 each.
            User user = Vts.NewUser(pool, 7, 5, false);
            user.CanFax = user.CanFtp = user.CanEco = true;
            user.CurrentQuotaFax = user.CurrentQuotaFtp = user.CurrentQuotaEco = 3;
            user.Update();
            MFP mfp = Vts.NewMfp(pool);
            Dictionary<string, string> quota = Send("Command", "GET_QUOTA", "UserName", user.UserName, "MFPIdentificator", mfp.MacAddress);
            // The list reads copy 5, email 10, two quotas of 3, print 7, then 3. After the five
            // decrements of 2 below, the copy, email and 3-quotas drop by 2 while print stays 7:
            // 3,8,1,1,7,1.
            Assert.Equal("5,10,3,3,7,3", quota["TotalQuota"]);
            foreach (string command in new[] { "DEC_QUOTA_COPY", "DEC_QUOTA_EMAIL", "DEC_QUOTA_FAX", "DEC_QUOTA_FTP", "DEC_QUOTA_ECO" })
                Assert.Equal("00", Send("Command", command, "UserName", user.UserName, "MFPIdentificator", mfp.MacAddress, "CurrentQuota", "2", "Data", "x")["Result"]);
            Assert.Equal("3,8,1,1,7,1", Send("Command", "GET_QUOTA", "UserName", user.UserName, "MFPIdentificator", mfp.MacAddress)["CurrentQuota"]);
            // Fax has 1 left, so a request for 2 is refused. The refused call is still stored as
            // the printer's last function.
            Assert.Equal(Quota.QUOTA_EXCEEDED, Send("Command", "DEC_QUOTA_FAX", "UserName", user.UserName, "MFPIdentificator", mfp.MacAddress, "CurrentQuota", "2")["Result"]);
            MFP used = new MFP(mfp.MacAddress, "", "", "", pool);
            used.Load();
            Assert.Equal("DEC_QUOTA_FAX", used.LastFunction);

            // Reports the print quota alone: 7 total and 7 left, untouched by the copy and mail
            // decrements.
            Dictionary<string, string> print = Send("Command", "GET_QUOTA_PRINT", "UserName", user.UserName, "MFPIdentificator", mfp.MacAddress,
                                                    "Description", mfp.SerialNumber, "Result", "", "Data", "");
            Assert.Equal("7", print["TotalQuota"]);
            Assert.Equal("7", print["CurrentQuota"]);
        }

        [Fact]
        public void PrintJobsAreChargedWithSizesDetailsCountersCartridgesAndStats()
        {
            User user = Vts.NewUser(pool, 20, 0, false);
            MFP mfp = Vts.NewMfp(pool);
            // Ticks give a job number no earlier run has used. The Description field carries it,
            // and the later calls reuse it to match the job.
            long jobId = DateTime.Now.Ticks;
            string serial = Vts.Unique("t");
            // Charged 3 through CurrentQuota. The request also carries two sizes (picked and
            // scanned), page coverage per category, counters, and a black cartridge serial with
            // its level.
            Dictionary<string, string> answer = Send("Command", "DEC_QUOTA_PRINT", "UserName", user.UserName, "MFPIdentificator", mfp.MacAddress,
                "Description", jobId.ToString(), "Result", "", "JobType", "Print", "JobName", "report", "JobQueue", "q1", "JobProtocol", "LPR",
                "JobFilePath", "/spool/r", "JobClient", "10.2.2.2", "Mono", "2", "Color", "1", "Duplex", "1", "CurrentQuota", "3",
                "SzSdPicked", "A4", "SzSdScanned", "A3", "TotCategory", "1,0,0,0|50,10,10,10",
                "PSpicked", "1", "PrintMono", "120", "PrintColor", "30", "TBlack", serial + "|1000", "TCyan", "", "TMagenta", "", "TYellow", "");
            Assert.Equal("00", answer["Result"]);
            Assert.Equal(3, new User(user.UserId, pool, Vts.Logger).UsedQuotaPrint);
            string transaction = Vts.Scalar("SELECT MAX(TransactionId) FROM `Transaction` WHERE JobId = " + jobId).ToString();
            Assert.Equal("2", Vts.Scalar("SELECT COUNT(*) FROM SizePage WHERE TransactionId = " + transaction).ToString());
            // The page details are polled for rather than read at once, since they may be written
            // after the answer.
            WaitFor(() => Vts.Scalar("SELECT COUNT(*) FROM DetailsPage WHERE TransactionId = " + transaction).ToString() == "2");
            // A page of 80% coverage falls in the settings' fourth category (C004, up to 100).
            Assert.Equal("4", Vts.Scalar("SELECT Category FROM DetailsPage WHERE PageId = 2 AND TransactionId = " + transaction).ToString());
            Assert.Equal("120", Vts.Scalar("SELECT PrintMono FROM Counter WHERE TransactionId = " + transaction).ToString());
            // The serial is unique, so a count of 1 shows this job's cartridge report created it.
            Assert.Equal("1", Vts.Scalar("SELECT COUNT(*) FROM Cartridge WHERE SerialNumber = '" + serial + "'").ToString());

            string unknownUser = Vts.Unique("job");
            // A name the database does not know; the charge still succeeds and the user is
            // created.
            Assert.Equal("00", Send("Command", "DEC_QUOTA_PRINT", "UserName", unknownUser, "MFPIdentificator", mfp.MacAddress,
                "Description", (jobId + 1).ToString(), "JobType", "Print", "Mono", "1", "TBlack", "")["Result"]);
            Assert.True(new User(unknownUser, "", pool, Vts.Logger).Load());
            // A job's later part, sent with no user name, is charged to the user of the job.
            Assert.Equal("00", Send("Command", "DEC_QUOTA_PRINT", "UserName", "", "MFPIdentificator", mfp.MacAddress,
                "Description", jobId.ToString(), "JobType", "Print", "Mono", "1", "TBlack", "")["Result"]);
            // The earlier 3 plus the 1 charged here.
            Assert.Equal(4, new User(user.UserId, pool, Vts.Logger).UsedQuotaPrint);

            // Stats come as semicolon-separated values, and the last one is stored as the
            // printer's IP address.
            Assert.Equal("00", Send("Command", "SET_STATS", "MFPIdentificator", mfp.MacAddress, "Description", "", "Result", "1;2;3;4;5;6;7;8;9;10;10.0.0.9")["Result"]);
            Assert.Equal("10.0.0.9", Vts.Scalar("SELECT IPHost FROM MFP WHERE MFPId = " + mfp.MFPId).ToString());
            // Stats updated twice through one object still go to their printer.
            MFPStats stats = new MFPStats(mfp.MFPId, "1;2;3;4;5;6;7;8;9;10;10.0.0.9", pool, Vts.Logger);
            Assert.True(stats.Update());
            stats.PrintMono = 33;
            Assert.True(stats.Update());
            Assert.Equal("33", Vts.Scalar("SELECT PrintMono FROM MFP WHERE MFPId = " + mfp.MFPId).ToString());
        }

        [Fact]
        public void ServerAliveAndMfpAlivesWriteTheirLogs()
        {
            // Every DataBase made since the server started set logging from its own settings.
            DEBUG.setLogging(true);
            // These lines come from the server's timed checks, which the fixture shortened to 1 s.
            WaitFor(() => fixture.Written("VTSuite.Service_ServerAlive").Contains("It's alive->"));
            WaitFor(() => fixture.Written("VTSuite.MFPAlives").Contains("[Success,]"));
        }
    }
}
