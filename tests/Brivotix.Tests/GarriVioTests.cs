/*
 * Runs GarriVioServer end to end. Start writes the settings file the server reads and then starts
 * the server; Folder builds scanned folders of blank JPEG pages with a chosen age. The tests then
 * poll with WaitFor until the server has renamed folders or logged a failure. Results are checked
 * on the receiving side under /home/garrivio, including images read back out of the uploaded zips
 * by Unzipped. Each test instance gets its own temporary root, which Dispose deletes, but the
 * settings file and the receiving folders are shared, so a test clears what it checks there.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Brivotix.GarriVio.Server;
using Ionic.Zip;
using Xunit;

namespace Brivotix.Tests
{
    // GarriVioServer as the service starts it, from a settings file beside the tests whose roots
    // are folders made here, sending to the local vsftpd servers (their files are under
    // /home/garrivio) and cleaning old folders.
    public class GarriVioTests : IDisposable
    {
        // A 60x80 grayscale JPEG (8 bits, one component), as scanners write them.
        private const string GrayPage = "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABQODxIPDRQSEBIXFRQYHjIhHhwcHj0sLiQySUBMS0dARkVQWnNiUFVtVkVGZIhlbXd7gYKBTmCNl4x9lnN+gXz/wAALCABQADwBAREA/8QAGAABAQEBAQAAAAAAAAAAAAAAAAYHBQT/xAAqEAACAgECBQMDBQAAAAAAAAAAAQIDBAUGESE1dLISQVEVFlNVkpPR0v/aAAgBAQAAPwCk1fVaNHxY5GTCyUJTUEq0m+PBv3a+DkffOmfgy/2R/wBHu0jcmHrGVLHxq74zjBzbsikuHFL2b+TsAAEzv3otPcx8ZGflNsLrV3bS8omgAAEzv3otPcx8ZGflNsLrV3bS8omgAAE7vXGvytJqhjU2XTV6bjXByaXplz5ER9H1P9Oy/wCCX9FDsnAzMXVrp5OLfTB0NKVlbim/VHlzLgAAAAAAAAAAAAAAAAAAAAAAAAAA/9k=";

        /// <summary>
        /// A fresh GUID for each test instance (xUnit builds one instance per test), so scan
        /// folders are never shared between tests.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "garrivio" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The date that appears in the names of the delivered Digiturf and Cheques folders, as in
        /// 321-yyyyMMdd-001-A-B-1.
        /// </summary>
        private readonly string today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// The main password is the only setting a test chooses. It is written Base64-encoded by
        /// Printer.B64, so passing "wrong" affects only the main upload, while the INDEX, Digiturf
        /// and Cheques entries keep their fixed values.
        /// </summary>
        private GarriVioServer Start(string mainPassword)
        {
            foreach (string folder in new[] { "Scans", "INDEX", "Digiturf", "Cheques", "Temp" })
                Directory.CreateDirectory(Path.Combine(root, folder));
            // The file is written into the test binaries' folder before the server is created, so
            // the new server reads these values. Scans and INDEX are the two RootPath entries,
            // Digiturf and Cheques each have their own root and server, and Scans (with filter Y)
            // and Temp are the Path entries.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "Brivotix.Config.xml", @"<Configuration>
                <OfficeCode>001</OfficeCode><TimeToSleep>1</TimeToSleep><WidthToGire>200</WidthToGire>
                <RootPath>" + root + @"/Scans</RootPath><RootPath>" + root + @"/INDEX</RootPath>
                <Protocol>ftps</Protocol><Server>127.0.0.1</Server><Port>9990</Port><UserName>garrivio</UserName>
                <Password>" + Printer.B64(mainPassword) + @"</Password><PathServer>/upload/</PathServer><TimeToSendFiles>30</TimeToSendFiles>
                <ProtocolIndex>ftp</ProtocolIndex><ServerIndex>127.0.0.1</ServerIndex><PortIndex>2121</PortIndex><UserNameIndex>garrivio</UserNameIndex>
                <PasswordIndex>Z2Fycml2aW8=</PasswordIndex><PathServerIndex>/index/</PathServerIndex><TimeToSendFilesIndex>0</TimeToSendFilesIndex>
                <RootPathDigiturf>" + root + @"/Digiturf</RootPathDigiturf><ServerDigiturf>127.0.0.1</ServerDigiturf><PortDigiturf>9990</PortDigiturf>
                <UserNameDigiturf>garrivio</UserNameDigiturf><PasswordDigiturf>Z2Fycml2aW8=</PasswordDigiturf><PathServerDigiturf>/digiturf/</PathServerDigiturf>
                <RootPathCheques>" + root + @"/Cheques</RootPathCheques><ServerCheques>127.0.0.1</ServerCheques><PortCheques>9990</PortCheques>
                <UserNameCheques>garrivio</UserNameCheques><PasswordCheques>Z2Fycml2aW8=</PasswordCheques><PathServerCheques>/cheques/</PathServerCheques>
                <Path filter=""Y"">" + root + @"/Scans</Path><Path>" + root + @"/Temp</Path></Configuration>");
            GarriVioServer server = new GarriVioServer();
            server.start();
            return server;
        }

        // A scanned folder with its images (width x height each), made hoursOld hours ago.
        private string Folder(string path, double hoursOld, params int[] sizes)
        {
            string folder = Path.Combine(root, path);
            Directory.CreateDirectory(folder);
            // sizes holds width,height pairs. For example, Folder(p, 1, 100, 300, 300, 50) makes
            // page0A.jpg at 100x300 and page1A.jpg at 300x50. An odd count would index past the
            // end of the array.
            for (int i = 0; i < sizes.Length; i += 2)
                using (Bitmap image = new Bitmap(sizes[i], sizes[i + 1]))
                    image.Save(Path.Combine(folder, "page" + i / 2 + "A.jpg"), ImageFormat.Jpeg);
            // Mono takes a folder's creation time from its last write on Linux.
            Directory.SetLastWriteTime(folder, DateTime.Now.AddHours(-hoursOld));
            return folder;
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        /// <summary>
        /// Polls every 200 ms for up to 90 seconds, then asserts once more, so a condition that
        /// never holds fails the test instead of hanging it.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 90000) Thread.Sleep(200);
            Assert.True(condition());
        }

        private static Image Unzipped(string zip, string entry)
        {
            // The entry is extracted into memory and the stream is left open, because
            // Image.FromStream needs its stream for as long as the image lives; the caller
            // disposes the image.
            MemoryStream data = new MemoryStream();
            using (ZipFile file = ZipFile.Read(zip))
                file[entry].Extract(data);
            return Image.FromStream(data);
        }

        [Fact]
        public void FoldersAreZippedSentRenamedLoggedAndOldOnesCleaned()
        {
            // The first folder holds one tall and one wide page, so the assertions below cover
            // both the turned and the untouched case inside one zip.
            string sent = Folder("Scans/P123-REF1", 1, 100, 300, 300, 50);
            string young = Folder("Scans/P124-NEW", 0, 100, 300);
            string empty = Folder("Scans/P125-EMPTY", 1);
            string index = Folder("INDEX/P456-REF2", 0, 100, 300);
            string busy = Folder("INDEX/P457-BUSY", 0, 100, 300);
            string digiturf = Folder("Digiturf/P321-A-B", 1, 10, 10);
            string cheques = Folder("Cheques/P654-C-D", 1, 10, 10);
            string oldSent = Folder("Scans/E100-OLD", 48);
            string todaySent = Folder("Scans/E101-TODAY", 0);
            string oldOther = Folder("Temp/X200-OLD", 48);
            string oldNotSent = Folder("Scans/X300-OLD", 48);
            string gray = Folder("Scans/P126-GRAY", 0);
            // The grayscale page is written into an empty folder. The folder's age is set again
            // afterwards, because writing the file moves its last write time to now.
            File.WriteAllBytes(Path.Combine(gray, "page0A.jpg"), Convert.FromBase64String(GrayPage));
            Directory.SetLastWriteTime(gray, DateTime.Now.AddHours(-1));
            // What earlier runs sent is removed, so what is checked below is this run's.
            foreach (string file in new[] { "upload/001-123-REF1-2.zip", "upload/001-126-GRAY-1.zip", "index/001-456-REF2-1.zip" })
                File.Delete("/home/garrivio/" + file);
            // The delivered Digiturf and Cheques folders carry today's date, so deleting them
            // first lets the later File.Exists checks prove that this run created them.
            foreach (string folder in new[] { "digiturf/321-" + today + "-001-A-B-1", "cheques/654-" + today + "-001-C-D-1" })
                if (Directory.Exists("/home/garrivio/" + folder))
                    Directory.Delete("/home/garrivio/" + folder, true);
            bool writing = true;
            // Appends to a file in the INDEX folder every 100 ms until the finally block clears
            // writing, so that folder keeps changing for the whole run; the test expects it to be
            // left unsent.
            Thread writer = new Thread(() => { while (writing) { File.AppendAllText(Path.Combine(busy, "scan.txt"), "x"); Thread.Sleep(100); } });
            writer.Start();
            GarriVioServer server = Start("garrivio");
            try
            {
                // A sent folder is renamed from P to E, so P123-REF1 becomes E123-REF1. The wait
                // ends only once all five folders have been renamed.
                WaitFor(() => Directory.Exists(Path.Combine(root, "Scans/E123-REF1")) && Directory.Exists(Path.Combine(root, "INDEX/E456-REF2"))
                              && Directory.Exists(Path.Combine(root, "Digiturf/E321-A-B")) && Directory.Exists(Path.Combine(root, "Cheques/E654-C-D"))
                              && Directory.Exists(Path.Combine(root, "Scans/E126-GRAY")));
                // The zip name joins the office code 001, the folder's number and reference, and
                // its page count: 001-123-REF1-2.
                string zip = "/home/garrivio/upload/001-123-REF1-2.zip";
                Assert.True(File.Exists(zip));
                using (Image turned = Unzipped(zip, "page0A.jpg"))
                {
                    // page0A was 100x300, taller than it is wide, and comes back as a TIFF of
                    // 300x100, turned; page1A at 300x50 comes back still a JPEG.
                    Assert.Equal(ImageFormat.Tiff, turned.RawFormat);
                    Assert.Equal(new Size(300, 100), turned.Size);
                }
                using (Image wide = Unzipped(zip, "page1A.jpg"))
                    Assert.Equal(ImageFormat.Jpeg, wide.RawFormat);
                // Mono's TIFF encoder can't write the turned grayscale page: it is sent as it was.
                using (Image grayPage = Unzipped("/home/garrivio/upload/001-126-GRAY-1.zip", "page0A.jpg"))
                {
                    Assert.Equal(ImageFormat.Jpeg, grayPage.RawFormat);
                    Assert.Equal(new Size(60, 80), grayPage.Size);
                }
                // The INDEX folder's page comes back unturned, at its original 100x300.
                using (Image notTurned = Unzipped("/home/garrivio/index/001-456-REF2-1.zip", "page0A.jpg"))
                    Assert.Equal(new Size(100, 300), notTurned.Size);
                Assert.True(File.Exists("/home/garrivio/digiturf/321-" + today + "-001-A-B-1/page0A.jpg"));
                Assert.True(File.Exists("/home/garrivio/cheques/654-" + today + "-001-C-D-1/page0A.jpg"));
                // The line for P123-REF1 is in the Scans root's Log_digitalizacion.go. It starts
                // with OFI plus the office code and ends with the remote folder upload/.
                string[] log = File.ReadAllLines(Path.Combine(root, "Scans", "Log_digitalizacion.go"));
                Assert.Contains(log, line => line.StartsWith("OFI001,") && line.Contains(",123,REF1,2,0,2,2,0,Automatic,") && line.EndsWith(",upload/"));

                // Left in place: the folder too young to send, the one with no images, the one
                // still being written to, and E101, which is marked as sent but was made today.
                Assert.True(Directory.Exists(young));
                Assert.True(Directory.Exists(empty));
                Assert.True(Directory.Exists(busy));
                Assert.True(Directory.Exists(todaySent));
                // In Scans, which has filter Y, the 48-hour-old X300 folder is kept while the old
                // E100 folder is removed; in Temp the old X200 folder is removed too.
                Assert.True(Directory.Exists(oldNotSent));
                Assert.False(Directory.Exists(oldSent));
                Assert.False(Directory.Exists(oldOther));
            }
            finally
            {
                // writing is cleared first so that the writer thread ends, whatever happened in
                // the try block.
                writing = false;
                server.Stop();
            }
        }

        [Fact]
        public void AFailedUploadLeavesTheFolderToTheNextPass()
        {
            // 300x50 is a wide page, and the server is started with a main password other than
            // "garrivio", the one the other uploads use.
            string folder = Folder("Scans/P900-FAIL", 1, 300, 50);
            GarriVioServer server = Start("wrong");
            try
            {
                // The failure appears only in the day's SenderFiles log, whose name uses the short
                // date with '/' replaced by '-'. The wait ends once that log names this folder
                // with "not sended".
                WaitFor(() => File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Logs/GarriVio.SenderFiles_Log_" + DateTime.Now.ToShortDateString().Replace("/", "-") + ".log")
                              && File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Logs/GarriVio.SenderFiles_Log_" + DateTime.Now.ToShortDateString().Replace("/", "-") + ".log").Contains(folder + " not sended"));
                // The folder keeps its P name and no zip arrives, so a later pass can try the
                // folder again.
                Assert.True(Directory.Exists(folder));
                Assert.False(File.Exists("/home/garrivio/upload/001-900-FAIL-1.zip"));
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
