/*
 * Scans configured root folders on a timer, uploads each ready subfolder to a remote server and
 * then marks it as sent. run walks three lists in turn, rootPath, rootPathDigiturf and
 * rootPathCheques, calling doSendAutomatic with isCredit 1, 2 or 3. That method picks subfolders
 * whose name starts with 'P' and whose creation time plus the configured minutes has passed, and
 * doSendAndRename uploads them. Mode 1 zips the folder and sends one file over FTPS or plain FTP,
 * while modes 2 and 3 create a remote directory and upload each file over FTPS. A sent folder's
 * first letter becomes 'E', which keeps it out of later scans, and a comma-separated record goes
 * to the VisorLog chosen by pos.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Brivotix.General.Core;
using Brivotix.General.Core.Threading;
using Brivotix.GarriVio.Core;


namespace Brivotix.GarriVio.Server
{
    public class SenderFiles: Thread
    {
        private Logger logger;
        private Logger logDebug;
        private Config config;
        /// <summary>
        /// One VisorLog per rootPath entry, in list order; the pos passed down from run indexes it.
        /// </summary>
        private VisorLog[] log;
        /// <summary>
        /// The constructor replaces this with config.TimeToSleep, which run multiplies by 1000
        /// before each sleep.
        /// </summary>
        private int timeToSleep = 60 * 1000;
        private bool running = true;
        /// <summary>
        /// Set by OnChanged from watcher events, which arrive on a thread other than run's, and
        /// reset at the start of isLock.
        /// </summary>
        public bool folderChanged = false;
        /// <summary>
        /// Stores the shared Config and builds the log array before run starts; its size is fixed
        /// by rootPath.Count at this moment.
        /// </summary>
        public SenderFiles(Config configurator)
        {
            config = configurator;
            logger = new Logger("GarriVio.SenderFiles");
            timeToSleep = config.TimeToSleep;
            logDebug = new Logger("Debug_GarriVio_sender");
            log = new VisorLog[config.rootPath.Count];
            int cnt = 0;
            foreach (string s in config.rootPath)
            {
                logDebug.Write("Creating VisorLog for:" + s);
                log[cnt] = new VisorLog("Log", s);
                cnt++;
            }
        }
        /// <summary>
        /// Clears running so run's loop ends after its current pass, then calls base.stop.
        /// </summary>
        public void Stop()
        {
            this.running = false;
            base.stop();
            logDebug.Write("Service SenderFiles Stopped");
        }
        /// <summary>
        /// Builds one comma-separated record and writes it to log[pos]. folderName is split at its
        /// first '-': for 12345-ABC, account is 12345 and reference is ABC. A name with no '-'
        /// makes Substring throw, which the caller's catch turns into a false result. Each time is
        /// written as yyyyMMdd then HHmmss in 24-hour form, first the folder's creation time and
        /// then the current time.
        /// </summary>
        private void doPutLog(string officeCode, string folderPath, string folderName, string userName, int cntImages, int cntImagesTiff, string tipoEnvio, string maquina, string carpeta, int pos)
        {
            string account = folderName.Substring(0, folderName.IndexOf('-'));
            string reference = folderName.Substring(folderName.IndexOf('-') + 1);
            DateTime fechaCrea = Directory.GetCreationTime(folderPath);
            DateTime fechaEnvio = DateTime.Now;
            string message = officeCode + "," +
                fechaCrea.Year.ToString() + fechaCrea.Month.ToString("00") + fechaCrea.Day.ToString("00") + "," + fechaCrea.Hour.ToString("00") + fechaCrea.Minute.ToString("00") + fechaCrea.Second.ToString("00") + "," +
                fechaEnvio.Year.ToString() + fechaEnvio.Month.ToString("00") + fechaEnvio.Day.ToString("00") + "," + fechaEnvio.Hour.ToString("00") + fechaEnvio.Minute.ToString("00") + fechaEnvio.Second.ToString("00") + "," +
                userName + "," + account + "," + reference + "," + cntImages.ToString() + "," + cntImagesTiff.ToString() + "," + cntImages.ToString() + "," + cntImages.ToString() + ",0," + tipoEnvio + "," + maquina + "," + carpeta;

            // Field order: office, created date, created time, sent date, sent time, user,
            // account, reference, image count, TIFF count, image count twice more, a fixed 0, send
            // type, machine and remote folder.
            log[pos].Write(message);
        }

        /// <summary>
        /// Counts only the files directly inside path, not in subfolders, skipping any whose bare
        /// name equals except exactly and case-sensitively.
        /// </summary>
        private int getFileCnt(string path, string except)
        {
            int cnt = 0;
            string[] files = Directory.GetFiles(path);
            foreach (string s in files)
            {
                if (!s.Substring(s.LastIndexOf(Path.DirectorySeparatorChar) + 1).Equals(except))
                    cnt++;
            }
            return cnt;
        }

        /// <summary>
        /// Same walk as getFileCnt, but counts only paths containing .tif after position 0; the
        /// search covers the whole path text, also matches .tiff, and is case-sensitive.
        /// </summary>
        private int getFileCntTiff(string path, string except)
        {
            int cnt = 0;
            string[] files = Directory.GetFiles(path);
            foreach (string s in files)
            {
                if (!s.Substring(s.LastIndexOf(Path.DirectorySeparatorChar) + 1).Equals(except))
                    if (s.IndexOf(".tif") > 0)
                        cnt++;
            }
            return cnt;
        }

        /// <summary>
        /// Looks at the single character just before the last '.' in the name: 0001B.tif yields B
        /// and true, 0001A.tif yields false. A name with no '.', or with '.' first, gives a
        /// negative start index and throws.
        /// </summary>
        private bool isPar(string number)
        {
            string letter = number.Substring(number.LastIndexOf(".") - 1, 1);
            return (letter.Equals("B"));
        }
        /// <summary>
        /// Returns the first installed GDI+ encoder whose MIME type equals format exactly, or null
        /// when none does.
        /// </summary>
        private ImageCodecInfo GetEncoderInfo(String format)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j <encoders.Length; ++j)
            {
                if (encoders[j].MimeType.Equals(format))
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// Rewrites, in place, each image directly inside path that is narrower than
        /// config.widthToGire: it is turned a quarter turn, 270 degrees when isPar sees B and 90
        /// otherwise, and saved as TIFF. Wider images are left untouched. Any file that cannot be
        /// loaded as an image, or that fails to rotate or encode, lands in the catch and is left as
        /// it was, with nothing logged.
        /// </summary>
        private void doProcessBeforeSend(string path, string except)
        {


            string[] files = Directory.GetFiles(path);
            foreach (string s in files)
            {
                if (!s.Equals(except))
                {
                    Image img = null;
                    try
                    {
                        img = Image.FromFile(s);
                        // Width is read before rotation, so after the turn the image's old height
                        // becomes its width.
                        if (img.Size.Width < config.widthToGire)
                        {
                            //Rotar
                            if (isPar(s.Substring(s.LastIndexOf(Path.DirectorySeparatorChar) + 1)))
                            {
                                img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                logger.Write("Rotate270:" + s);
                            }
                            else
                            {
                                img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                logger.Write("Rotate90:" + s);
                            }

                            MemoryStream encoded = new MemoryStream();
                            ImageCodecInfo codec = GetEncoderInfo("image/tiff");
                            if (codec != null)
                            {
                                logger.Write("Using Encoder " + codec.FormatDescription);
                                EncoderParameters encoderParameters = new EncoderParameters(1);
                                // CCITT Group 4 compression, a bilevel TIFF scheme.
                                EncoderParameter encoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression,
                                    (Int64)EncoderValue.CompressionCCITT4);
                                encoderParameters.Param[0] = encoderParameter;

                                // Encoded into memory first and saved over the file it was loaded
                                // from only once encoding succeeded. An encoder failure lands in
                                // the catch below, which skips the file silently, so the file is
                                // then sent unmodified.
                                img.Save(encoded, codec, encoderParameters);
                            }
                            else
                            {
                                // Fallback when GetEncoderInfo finds no image/tiff encoder: saved
                                // as ImageFormat.Tiff without parameters.
                                logger.Write("Using Encoder default");
                                img.Save(encoded, ImageFormat.Tiff);
                            }
                            // Released first: Image.FromFile keeps the file locked.
                            img.Dispose();
                            File.WriteAllBytes(s, encoded.ToArray());
                            
                        }
                        img.Dispose();


                    }
                    catch (System.Exception)
                    {
                        if (img != null)
                            img.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Shared by all four watcher events; any change, rename, delete or create inside the
        /// watched tree marks the folder as busy.
        /// </summary>
        private void OnChanged(Object source, FileSystemEventArgs e)
        {
            this.folderChanged = true;
        }
        
        /// <summary>
        /// Blocks the caller for about four seconds, 200 waits of 20 ms, while a FileSystemWatcher
        /// on folderPath and its subfolders reports changes. Returns true if anything changed in
        /// that window, meaning files are still arriving, so the caller skips the folder until a
        /// later pass. The flag is cleared first so an earlier folder's events don't count.
        /// </summary>
        public bool isLock(string folderPath)
        {
            this.folderChanged = false;
            FileSystemWatcher watcher = new FileSystemWatcher(folderPath);
            // Add event handlers.
            watcher.Changed += new FileSystemEventHandler(OnChanged);
            watcher.Renamed += new RenamedEventHandler(OnChanged);
            watcher.Deleted += new FileSystemEventHandler(OnChanged);
            watcher.Created += new FileSystemEventHandler(OnChanged);
            // Begin watching.
            watcher.IncludeSubdirectories = true;
            watcher.NotifyFilter = NotifyFilters.Attributes |
                                 NotifyFilters.CreationTime |
                                 NotifyFilters.DirectoryName |
                                 NotifyFilters.FileName |
                                 NotifyFilters.LastAccess |
                                 NotifyFilters.LastWrite |
                                 NotifyFilters.Security |
                                 NotifyFilters.Size;
            watcher.EnableRaisingEvents = true;
            int segCnt=0;
            while (segCnt++ < 200)
            {
                System.Threading.Thread.Sleep(20);
            }
            watcher.EnableRaisingEvents = false;
            return this.folderChanged;
        }

        /// <summary>
        /// Sends one folder and returns true only when the upload finished and the log record was
        /// written. A folder that is still changing, or that holds no files other than Thumbs.db,
        /// returns false untouched and keeps its 'P' name, so doSendAutomatic retries it on the
        /// next pass; an upload failure does the same. On success, unless flagResend is set, the
        /// folder's first letter is replaced by 'E'. isCredit picks the transport: 1 zips the
        /// folder, while 2 and 3 upload file by file to the Digiturf or Cheques servers.
        /// </summary>
        private bool doSendAndRename(string folderPath, bool flagResend, string tipoEnvio, int isCredit, int pos)
        {
            logDebug.Write("getting Lock for " + folderPath);
            if (isLock(folderPath))
            {
                logDebug.Write("Folder " + folderPath + " is not ready, Continue NEXT.");
                return false;
            }



            int cnt = getFileCnt(folderPath, "Thumbs.db");
            logDebug.Write("Sending " + folderPath + "files:" + cnt.ToString());
            if (cnt == 0)
            {
                logDebug.Write("Folder " + folderPath + " has 0 files, not sended!");
                return false;
            }
            logDebug.Write("Processing:" + folderPath + " for iscredit=" + isCredit.ToString());
            protocol proto;
            int puerto;
            bool forcePortMode;


            string path="";
            string server;
            string pathServerAux;
            string user = "";
            string password = "";
            try
            {
                //Calculamos si es entrada, cheques o digiturf, para elegir protocolo, servidor, ruta...
                if (isCredit == 1)
                {

                    // A full path containing INDEX anywhere takes the index server's settings and
                    // is sent without the image rework below.
                    if (folderPath.IndexOf("INDEX") >= 0)
                    {
                        // An INDEX folder goes to the index server with its own settings. The path
                        // is used only for the log's folder column.
                        path = config.serverIndex + config.pathServerIndex;
                        server = config.serverIndex;
                        pathServerAux = config.pathServerIndex;

                        user = config.userNameIndex;
                        password = config.passwordIndex;
                        proto = config.protocoloIndex;
                        puerto = config.portIndex;
                        forcePortMode = config.forcePortIndex;
                    }
                    else
                    {
                        // Images are rotated and recompressed before zipping, so the zip carries
                        // the reworked files.
                        doProcessBeforeSend(folderPath, "Thumbs.db");
                        path = config.server + config.pathServer;
                        server = config.server;
                        pathServerAux = config.pathServer;
                        user = config.userName;
                        password = config.password;
                        proto = config.protocolo;
                        puerto = config.port;
                        forcePortMode = config.forcePort;
                    }
                    // The folder name minus its first letter: for ...\P123-A this gives 123-A.
                    string fileName = folderPath.Substring(folderPath.LastIndexOf(Path.DirectorySeparatorChar) + 2);
                    logDebug.Write("fileName:" + fileName);
                    using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                    {
                        zip.StatusMessageTextWriter = System.Console.Out;
                        zip.AddDirectory(folderPath);
                        // The file count again excludes Thumbs.db. With office code 07 and three
                        // files, P123-A becomes 07-123-A-3.zip in the temp folder, whose path from
                        // GetTempPath ends in a separator.
                        string nameZipFile = config.officeCode + "-" + fileName + "-" + getFileCnt(folderPath, "Thumbs.db").ToString() + ".zip";
                        string pathFileZip = System.IO.Path.GetTempPath()+nameZipFile;
                        logDebug.Write("Adding folder to " + nameZipFile + " on "+pathFileZip);
                        // A zip of the same name from an earlier try is removed before saving.
                        if (File.Exists(pathFileZip))
                        {
                            logDebug.Write("Deleting " + pathFileZip + " because exists");
                            File.Delete(pathFileZip);
                        }
                        zip.Save(pathFileZip);
                        logDebug.Write("End create zip:" + pathFileZip);
                        try
                        {
                            bool processOk = false;
                            // FTPS or plain FTP, as the settings loaded into proto above say.
                            if (proto == protocol.ftps)
                            {
                                System.Net.FtpClient.FtpsClient ftpCli =
                                    new System.Net.FtpClient.FtpsClient(server, puerto,
                                    user, password, forcePortMode);
                                processOk = ftpCli.doPutFile(pathFileZip, pathServerAux);
                            }
                            else
                            {
                                Brivotix.General.Core.Communication.SimpleFTP ftp = new Brivotix.General.Core.Communication.SimpleFTP();
                                ftp.connect(server, puerto, user, password);
                                ftp.bin();
                                ftp.cwd(pathServerAux);
                                FileInfo fi = new FileInfo(pathFileZip);
                                processOk = ftp.stor(fi);
                            }

                            // A false result from either client returns without renaming, so the
                            // folder stays eligible.
                            if (!processOk)
                            {
                                logDebug.Write("Error Sending " + folderPath + ": Error on connection. Server:" + config.server + "-user:" + config.userName);
                                logger.Write("Sending " + folderPath + ": Error on connection. Server:" + config.server + "-user:" + config.userName);
                                return false;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            logDebug.Write("Error sending " + folderPath + ":" + ex);
                            logger.Write("Error sending " + folderPath + ":" + ex);
                            return false;
                        }
                        logDebug.Write("flagResend:" + flagResend.ToString());
                        if (!flagResend)
                        {
                            // Only the first letter of the last path segment changes: ...\P123-A
                            // becomes ...\E123-A. Since doSendAutomatic only takes names starting
                            // with 'P', this is what stops the folder from being sent again.
                            StringBuilder newName = new StringBuilder(folderPath);
                            newName[folderPath.LastIndexOf(Path.DirectorySeparatorChar) + 1] = 'E';
                            // If an E folder of that name exists already, it is moved aside under
                            // a name ending in _ and the current tick count, so the move that
                            // follows doesn't collide.
                            logDebug.Write("Renaming folder folderPath:" + folderPath + " to " + newName);
                            //Segunda pasada del mismo día
                            if (Directory.Exists(newName.ToString()))
                                Directory.Move(newName.ToString(), newName.ToString() + "_" + System.DateTime.Now.Ticks.ToString());
                            Directory.Move(folderPath, newName.ToString());
                            // The log step below reads the creation time and file counts from the
                            // renamed folder.
                            folderPath = newName.ToString();
                        }
                    }
                }
                else if (isCredit == 2)
                {
                    path = config.serverDigiturf + config.pathServerDigiturf;
                    System.Net.FtpClient.FtpsClient ftpCli =
                                new System.Net.FtpClient.FtpsClient(config.serverDigiturf, config.portDigiturf,
                                config.userNameDigiturf, config.passwordDigiturf, config.forcePortDigiturf);
                    string[] files = Directory.GetFiles(folderPath);
                    // The split runs over the whole path, so a '-' in a parent folder shifts the
                    // parts, and a name with fewer than two '-' makes folderRoot[2] throw, which
                    // the catch turns into false.
                    string[] folderRoot = (folderPath.Split('-'));
                    string folderName=folderRoot[0].Substring(folderRoot[0].LastIndexOf(Path.DirectorySeparatorChar)+2);
                    // For ...\P12-34-56 holding three files, the remote name is 12, then today as
                    // yyyyMMdd, the office code, 34, 56 and 3, joined by '-'.
                    string folderNameNew = folderName + "-" + DateTime.Now.ToString("yyyyMMdd") + "-" + config.officeCode + "-" +
                        folderRoot[1] + "-" + folderRoot[2] + "-" + getFileCnt(folderPath, "Thumbs.db").ToString();
                    // The remote directory is created under pathServerDigiturf before any file
                    // goes up; if that fails, nothing is sent.
                    bool processOk=ftpCli.doCreateDirectory(config.pathServerDigiturf, folderNameNew);
                    if (!processOk)
                    {
                        logDebug.Write("Error creating " + config.pathServerDigiturf + folderNameNew + ": Server:" +
                            config.serverDigiturf + "-user:" + config.userNameDigiturf);
                        logger.Write("Error creating "+config.pathServerDigiturf+folderNameNew+ ": Server:" + 
                            config.serverDigiturf + "-user:" + config.userNameDigiturf);
                        return false;
                    }
                    processOk = true;
                    // Every file directly in the folder is sent, Thumbs.db included, even though
                    // the count in the name excludes it. The first failure returns false without
                    // renaming, so on a later pass the whole folder, already-sent files too, is
                    // handled again.
                    foreach (string s in files)
                    {
                        processOk &= ftpCli.doPutFile(s, config.pathServerDigiturf+folderNameNew);
                        if (!processOk)
                        {
                            logDebug.Write("Error sending " + config.pathServerDigiturf + folderNameNew + s+ ": Server:" +
                                 config.serverDigiturf + "-user:" + config.userNameDigiturf );
                            logger.Write("Error sending " + config.pathServerDigiturf + folderNameNew + s+ ": Server:" +
                                 config.serverDigiturf + "-user:" + config.userNameDigiturf);
                            return false;
                        }
                    }
                    logDebug.Write("flagResend:" + flagResend.ToString());
                    if (!flagResend)
                    {
                        StringBuilder newName = new StringBuilder(folderPath);
                        newName[folderPath.LastIndexOf(Path.DirectorySeparatorChar) + 1] = 'E';
                        logDebug.Write("Renaming folder folderPath:" + folderPath + " to " + newName);
                        //Segunda pasada del mismo día
                        if (Directory.Exists(newName.ToString()))
                            Directory.Move(newName.ToString(), newName.ToString() + "_" + System.DateTime.Now.Ticks.ToString());
                        Directory.Move(folderPath, newName.ToString());
                        folderPath = newName.ToString();
                    }
                }
                else if (isCredit == 3)
                {
                    
                    // Same steps as the isCredit 2 branch, with the Cheques server settings.
                    path = config.serverCheques + config.pathServerCheques;
                    System.Net.FtpClient.FtpsClient ftpCli =
                                new System.Net.FtpClient.FtpsClient(config.serverCheques, config.portCheques,
                                config.userNameCheques, config.passwordCheques, config.forcePortCheques);
                    string[] files = Directory.GetFiles(folderPath);
                    string[] folderRoot = (folderPath.Split('-'));
                    string folderName = folderRoot[0].Substring(folderRoot[0].LastIndexOf(Path.DirectorySeparatorChar) + 2);
                    string folderNameNew = folderName + "-" + DateTime.Now.ToString("yyyyMMdd") + "-" + config.officeCode + "-" + folderRoot[1] + "-" + folderRoot[2] + "-" + getFileCnt(folderPath, "Thumbs.db").ToString();
                    bool processOk = ftpCli.doCreateDirectory(config.pathServerCheques, folderNameNew);
                    if (!processOk)
                    {
                        logDebug.Write("Error creating " + config.pathServerCheques + folderNameNew + ": Server:" + 
                                   config.serverCheques + "-user:" + config.userNameCheques);
                        logger.Write("Error creating " + config.pathServerCheques + folderNameNew + ": Server:" + 
                                   config.serverCheques + "-user:" + config.userNameCheques);
                        return false;
                    }
                    processOk = true;
                    foreach (string s in files)
                    {
                        processOk &= ftpCli.doPutFile(s, config.pathServerCheques + folderNameNew);
                        if (!processOk)
                        {
                            logDebug.Write("Error sending " + config.pathServerCheques + folderNameNew + s+ ": Server:" + 
                                       config.serverCheques + "-user:" + config.userNameCheques);
                            logger.Write("Error sending " + config.pathServerCheques + folderNameNew + s+ ": Server:" + 
                                       config.serverCheques + "-user:" + config.userNameCheques);
                            return false;
                        }
                    }
                    logDebug.Write("flagResend:" + flagResend.ToString());
                    if (!flagResend)
                    {
                        StringBuilder newName = new StringBuilder(folderPath);
                        newName[folderPath.LastIndexOf(Path.DirectorySeparatorChar) + 1] = 'E';
                        logDebug.Write("Renaming folder folderPath:" + folderPath + " to " + newName);
                        //Segunda pasada del mismo día
                        if (Directory.Exists(newName.ToString()))
                            Directory.Move(newName.ToString(), newName.ToString() + "_" + System.DateTime.Now.Ticks.ToString());
                        Directory.Move(folderPath, newName.ToString());
                        folderPath = newName.ToString();
                    }
                }


                // Name of the Windows account the process runs under, written into the record.
                System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent());
                string userName = principal.Identity.Name;
                logDebug.Write("username:" + userName);
                // For a remote path such as host/dir/, the folder column gets dir/, the text after
                // the first '/'; with no '/', it gets the whole path. For isCredit values other
                // than 1 to 3 no branch runs, path stays empty and the method still logs and
                // returns true.
                doPutLog("OFI" + config.officeCode, folderPath, folderPath.Substring(folderPath.LastIndexOf(Path.DirectorySeparatorChar) + 2),
                    userName, getFileCnt(folderPath, "Thumbs.db"), getFileCntTiff(folderPath, "Thumbs.db"),
                    tipoEnvio, System.Environment.MachineName, path.Substring(path.IndexOf("/") + 1), pos);
                return true;

            }
            catch (System.Exception ex)
            {
                logDebug.Write("Error sending " + folderPath + ":" + ex);
                logger.Write("Error sending " + folderPath + ":" + ex);
                return false;
            }

        }
        /// <summary>
        /// Looks at the immediate subfolders of path whose name starts with 'P' and sends each one
        /// whose creation time plus the interval lies before now. The interval is
        /// config.timeInMinutes, or config.timeInMinutesIndex when the full path contains INDEX.
        /// With an interval of 30, a folder created at 10:00 is first sent by the pass after 10:30.
        /// A failure that escapes, such as a missing root folder, is logged and ends the scan of
        /// this root only.
        /// </summary>
        public void doSendAutomatic(string path, int isCredit, int pos)
        {
            try
            {
                string[] dirs = Directory.GetDirectories(path);
                foreach (string dir in dirs)
                {
                    if (dir[dir.LastIndexOf(Path.DirectorySeparatorChar) + 1] == 'P')
                    {
                        logger.Write("Processing " + dir + ":" + Directory.GetCreationTime(dir).ToString() + "-NOW:" + DateTime.Now.ToString());
                        DateTime creation = Directory.GetCreationTime(dir);
                        logger.Write("Create date:" + creation.ToString());
                        int intervalMinutes = config.timeInMinutes;
                        if (dir.IndexOf("INDEX") >= 0)
                        {
                            logger.Write("Using for INDEX:" + config.timeInMinutesIndex.ToString());
                            intervalMinutes = config.timeInMinutesIndex;
                        }
                        else
                        {
                            intervalMinutes = config.timeInMinutes;
                        }

                        // Negative when the deadline is earlier than now; a deadline equal to now
                        // still waits for a later pass.
                        int diferencia = creation.AddMinutes(intervalMinutes).CompareTo(DateTime.Now);

                        if (diferencia < 0)
                        {
                            bool processOk = false;
                            logger.Write("TO SEND FOLDER BECAUSE DEADLINE->" + intervalMinutes.ToString() + " - " + dir + " - CREATION: " + creation.ToString() + " --- NOW:" + DateTime.Now.ToString());
                            processOk = doSendAndRename(dir, false, "Automatic", isCredit, pos);
                            logger.Write("File " + dir + (processOk ? " sended" : " not sended"));
                        }
                        else
                        {
                            logger.Write("NO PROCESSED YET->" + intervalMinutes.ToString() + " - " + dir + " - CREATION: " + creation.ToString() + " --- NOW:" + DateTime.Now.ToString());
                        }
                    }
                }

            }
            catch (System.Exception e)
            {
                logger.Write("Error envio automático:" + e);
            }
        }

        /// <summary>
        /// Each pass handles all three lists before sleeping. pos restarts at 0 for each list, so
        /// the Digiturf and Cheques records go to the VisorLog of the rootPath entry at the same
        /// position.
        /// </summary>
        public override void run()
        {
            try
            {
                while (running)
                {
                    logger.Write("Init Process for " + config.rootPath.Count.ToString());
                    int cntFolder = 0;
                    foreach (string s in config.rootPath)
                    {
                        logger.Write("Processing:" + s);
                        doSendAutomatic(s, 1, cntFolder);
                        cntFolder++;
                    }
                    cntFolder = 0;
                    foreach (string s in config.rootPathDigiturf)
                    {
                        logger.Write("Processing:" + s);
                        doSendAutomatic(s, 2, cntFolder);
                        cntFolder++;
                    }
                    cntFolder = 0;
                    foreach (string s in config.rootPathCheques)
                    {
                        logger.Write("Processing:" + s);
                        doSendAutomatic(s, 3, cntFolder);
                        cntFolder++;
                    }
                    // A config.TimeToSleep of 60 becomes sleep(60000).
                    base.sleep(timeToSleep*1000);
                }

            }
            catch (System.Exception ex)
            {
                logger.Write("Error on Thread Listening:" + ex);
            }


        }
    }
}
