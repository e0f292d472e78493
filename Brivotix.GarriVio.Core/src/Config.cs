/*
 * Reads an XML settings file into public fields for three upload streams (a main stream with an
 * Index variant, Digiturf and Cheques), plus timing, image-width and cleanup-path settings. The
 * constructor only records the file path and creates a logger, so every field except timeToSleep
 * keeps its type default until load() runs. load() parses the whole file once, then looks up each
 * setting by element name in a fixed order, logging most values as it goes. Scalar settings take
 * the first matching element, and list settings take every match. Several numeric settings get a
 * default before their lookup, while the text settings have no default.
 */
using System;
using System.Text;
using Brivotix.General.Core;
using System.Xml;
using System.Collections;


namespace Brivotix.GarriVio.Core
{
    /// <summary>
    /// Numeric values are fixed at ftp = 0 and ftps = 1; load() maps only the text "ftp" (any case)
    /// to ftp, and any other text to ftps.
    /// </summary>
    public enum protocol
    {
        ftp = 0,
        ftps = 1
    }

    /// <summary>
    /// Holds the service settings loaded from an XML file by load(); fields keep their previous
    /// values until load() runs and reassigns them.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Set once in the constructor and read again on every load() call, so a later load sees
        /// any edits to the file.
        /// </summary>
        string filename;

        public String officeCode;
        /// <summary>
        /// Null until the first load(); afterwards it holds one string per RootPath element.
        /// </summary>
        public ArrayList rootPath;
        public ArrayList rootPathDigiturf;
        public ArrayList rootPathCheques;
        public String server;
        public string pathServer;
        public string userName;
        public string password;
        public int port;
        public bool forcePort;
        public int timeInMinutes;
        public int timeWarning;
        public string serverIndex;
        public string pathServerIndex;
        public string userNameIndex;
        public string passwordIndex;
        public int portIndex;
        public bool forcePortIndex;
        public int timeInMinutesIndex;
        public protocol protocoloIndex;

        public string serverDigiturf;
        public string pathServerDigiturf;
        public string userNameDigiturf;
        public string passwordDigiturf;
        public int portDigiturf;
        public bool forcePortDigiturf;
        public protocol protocolo;


        public string serverCheques;
        public string pathServerCheques;
        public string userNameCheques;
        public string passwordCheques;
        public int portCheques;
        public bool forcePortCheques;

        /// <summary>
        /// Each entry has the form "text;filter", built near the end of load().
        /// </summary>
        public String[] pathsToDelete;
        public int refresh;
        public int widthToGire;
        /// <summary>
        /// Starts at 60 and is not reset by load(), so a value set through the property survives a
        /// reload whose file lacks a valid TimeToSleep.
        /// </summary>
        private int timeToSleep = 60;

        /// <summary>
        /// Plain get/set with no range check; any int, including zero or a negative one, is stored
        /// as given.
        /// </summary>
        public int TimeToSleep
        {
            get { return timeToSleep; }
            set { timeToSleep = value; }
        }

        /// <summary>
        /// Created in the constructor and written to throughout load(), one line per setting read.
        /// </summary>
        private Logger logger;

        /// <summary>
        /// Only stores the file name; nothing is read until load() is called.
        /// </summary>
        public Config(string filename)
        {
            this.filename = filename;
            // Only the logger is created here; no file access happens until load().
            logger = new Logger("ConfigLog_");                        
        }
        /// <summary>
        /// Settings are read in the order written below. If a step throws, the fields set before it
        /// keep their new values and the fields after it keep what they held before, so a failed
        /// reload can leave a mix of old and new settings.
        /// </summary>
        public bool load()
        {
            // A missing or unreadable file throws here, before any field has been touched.
            String xmlContents = System.IO.File.ReadAllText(filename);
            XmlDocument doc = new XmlDocument();                    
            // Malformed XML throws from LoadXml, again before any field changes.
            doc.LoadXml(xmlContents);            
            XmlElement root = doc.DocumentElement;
            // OfficeCode has no default, so when the element is absent officeCode keeps its
            // earlier value, which is null on a first load.
            XmlNodeList nodes = root.GetElementsByTagName("OfficeCode");

            // Each scalar setting takes only the first matching element found anywhere under the
            // root, since GetElementsByTagName searches all descendants, not just direct children.
            if (nodes != null && nodes.Count > 0)
                officeCode = nodes.Item(0).InnerText;
            // Logged whether or not the element was found, so a null value shows up as an empty
            // entry.
            logger.Write("this.officeCode:" + officeCode);

            //Tiempo dormido del programa
            try
            {
                // A missing or non-numeric TimeToSleep is logged and leaves the default of 60, so
                // this one setting never aborts the load.
                nodes = root.GetElementsByTagName("TimeToSleep");

                // int.Parse rejects text such as "" or "1.5", and the catch below absorbs that; it
                // is the only setting read with such protection.
                if (nodes != null && nodes.Count > 0)
                    timeToSleep = int.Parse(nodes.Item(0).InnerText);
            }
            catch (Exception ex)
            {
                logger.Write("Error reading TimeToSleep:" + ex);
            }
            logger.Write("this.timeToSleep:" + timeToSleep.ToString());


            // Unlike the scalar settings, all RootPath elements are collected.
            nodes = root.GetElementsByTagName("RootPath");
            // The list is recreated on every load, so repeated calls do not accumulate paths;
            // every RootPath element is kept, in document order, and an absent tag gives an empty
            // list.
            rootPath = new ArrayList();
            if (nodes != null && nodes.Count > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    rootPath.Add(nodes.Item(i).InnerText);                    
                    logger.Write("rootPath["+i+"]:"+ nodes.Item(i).InnerText);
                }
            }

            // The default is set before the lookup, so an absent Protocol element gives ftps. The
            // text is lowered but not trimmed: "FTP" becomes ftp, while " ftp" with a space
            // becomes ftps.
            this.protocolo = protocol.ftps;
            nodes = root.GetElementsByTagName("Protocol");
            if (nodes != null && nodes.Count > 0)
                this.protocolo = nodes.Item(0).InnerText.ToLower().Equals("ftp") ? protocol.ftp : protocol.ftps;
            logger.Write("this.protocolo:" + protocolo.ToString());

            // Tag matching is on the full name, so this lookup does not pick up ServerIndex,
            // ServerDigiturf or ServerCheques.
            nodes = root.GetElementsByTagName("Server");
            if (nodes != null && nodes.Count > 0)
                server = nodes.Item(0).InnerText;            
            logger.Write("this.server:" + server);

            // 990 is the default for every stream's port and is used whenever the Port element is
            // absent.
            this.port = 990;
            // Unlike TimeToSleep, a non-numeric Port is not caught; int.Parse throws out of load()
            // and stops all later settings from being read.
            nodes = root.GetElementsByTagName("Port");
            if (nodes != null && nodes.Count > 0)
                this.port = int.Parse(nodes.Item(0).InnerText);            
            logger.Write("this.port:" + port.ToString());

            // Only the text "true" in any case turns this on; "1", "yes" or an empty element leave
            // it false.
            nodes = root.GetElementsByTagName("ForcePort");
            this.forcePort = false;
            if (nodes != null && nodes.Count > 0)
                this.forcePort = nodes.Item(0).InnerText.ToLower().Equals("true");            
            logger.Write("this.forcePort:" + forcePort.ToString());

            // No default: an absent UserName leaves the earlier value, which is null on a first
            // load.
            nodes = root.GetElementsByTagName("UserName");
            if (nodes != null && nodes.Count > 0)
                userName = nodes.Item(0).InnerText;            
            logger.Write("this.userName:" + userName);

            // The element text is Base64; the decoded bytes are read as UTF-8 text, and the result
            // is not written to the log.
            nodes = root.GetElementsByTagName("Password");
            if (nodes != null && nodes.Count > 0)
                password = Encoding.UTF8.GetString(new Base64().decode(nodes.Item(0).InnerText));

            // Defaults of 5 minutes for sending and 2 for the warning apply only when the element
            // is absent.
            this.timeInMinutes = 5;
            // Default of 5 as set just above; a non-numeric value throws out of load() like Port.
            nodes = root.GetElementsByTagName("TimeToSendFiles");
            if (nodes != null && nodes.Count > 0)
                timeInMinutes = int.Parse(nodes.Item(0).InnerText);            
            logger.Write("this.TimeToSendFiles:" + timeInMinutes.ToString());

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("PathServer");
            if (nodes != null && nodes.Count > 0)
                pathServer = nodes.Item(0).InnerText;            
            logger.Write("this.pathServer:" + pathServer);

            this.timeWarning = 2;
            nodes = root.GetElementsByTagName("TimeToWarning");
            if (nodes != null && nodes.Count > 0)
                timeWarning = int.Parse(nodes.Item(0).InnerText);            
            logger.Write("this.timeWarning:" + timeWarning.ToString());

            // Read separately from Protocol with the same text-to-enum rule, so the Index stream
            // can use a different protocol from the main one.
            this.protocoloIndex = protocol.ftps;
            nodes = root.GetElementsByTagName("ProtocolIndex");
            if (nodes != null && nodes.Count > 0)
                this.protocoloIndex = nodes.Item(0).InnerText.ToLower().Equals("ftp") ? protocol.ftp : protocol.ftps;            
            logger.Write("this.protocoloIndex:" + protocoloIndex.ToString());

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("ServerIndex");            
            if (nodes != null && nodes.Count > 0)            
                this.serverIndex = nodes.Item(0).InnerText;            
            logger.Write("this.serverIndex:" + serverIndex);

            // Defaults to 990 independently of Port, so setting Port alone does not change the
            // Index port.
            this.portIndex = 990;
            nodes = root.GetElementsByTagName("PortIndex");            
            if (nodes != null && nodes.Count > 0)
                this.portIndex = int.Parse(nodes.Item(0).InnerText);            
            logger.Write("this.portIndex:" + portIndex.ToString());

            nodes = root.GetElementsByTagName("ForcePortIndex");
            this.forcePortIndex = false;
            if (nodes != null && nodes.Count > 0)
                this.forcePortIndex = nodes.Item(0).InnerText.ToLower().Equals("true");            
            logger.Write("this.forcePortIndex:" + forcePortIndex.ToString());

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("UserNameIndex");
            if (nodes != null && nodes.Count > 0)            
                this.userNameIndex = nodes.Item(0).InnerText;
            logger.Write("this.userNameIndex:" + userNameIndex);

            // Decoded from Base64 to UTF-8 the same way as Password; absent leaves the earlier
            // value.
            nodes = root.GetElementsByTagName("PasswordIndex");
            if (nodes != null && nodes.Count > 0)
                this.passwordIndex = Encoding.UTF8.GetString(new Base64().decode(nodes.Item(0).InnerText));

            this.timeInMinutesIndex = 5;
            // Default of 5; like the other int.Parse calls outside the try block, bad text aborts
            // the rest of load().
            nodes = root.GetElementsByTagName("TimeToSendFilesIndex");
            if (nodes != null && nodes.Count > 0)
                timeInMinutesIndex = int.Parse(nodes.Item(0).InnerText);            
            logger.Write("this.timeInMinutesIndex:" + timeInMinutesIndex.ToString());

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("PathServerIndex");
            if (nodes != null && nodes.Count > 0)
                pathServerIndex = nodes.Item(0).InnerText;            
            logger.Write("this.pathServerIndex:" + pathServerIndex);

            // Recreated on each load, like rootPath, so an absent tag gives an empty list rather
            // than keeping the old one.
            rootPathDigiturf = new ArrayList();
            nodes = root.GetElementsByTagName("RootPathDigiturf");
            if (nodes != null && nodes.Count > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    rootPathDigiturf.Add(nodes.Item(i).InnerText);
                    logger.Write("this.rootPathDigiturf[" + i + "]:" + nodes.Item(i).InnerText);
                }
            }

            // The Digiturf group reads server, port, force-port, user, password and path, but no
            // protocol or send-interval element of its own.
            nodes = root.GetElementsByTagName("ServerDigiturf");
            if (nodes != null && nodes.Count > 0)
                this.serverDigiturf = nodes.Item(0).InnerText;
            logger.Write("this.serverDigiturf:" + serverDigiturf);

            // Defaults to 990 independently of the other port settings.
            this.portDigiturf = 990;
            nodes = root.GetElementsByTagName("PortDigiturf");
            if (nodes != null && nodes.Count > 0)
                this.portDigiturf = int.Parse(nodes.Item(0).InnerText);
            logger.Write("this.portDigiturf:" + portDigiturf.ToString());

            // Same rule as ForcePort: only "true" in any case gives true.
            nodes = root.GetElementsByTagName("ForcePortDigiturf");
            this.forcePortDigiturf = false;
            if (nodes != null && nodes.Count > 0)
                this.forcePortDigiturf = nodes.Item(0).InnerText.ToLower().Equals("true");
            logger.Write("this.forcePortDigiturf:" + forcePortDigiturf.ToString());

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("UserNameDigiturf");
            if (nodes != null && nodes.Count > 0)
                this.userNameDigiturf = nodes.Item(0).InnerText;
            logger.Write("this.userNameDigiturf:" + userNameDigiturf);

            // Base64-decoded to UTF-8 like the other passwords.
            nodes = root.GetElementsByTagName("PasswordDigiturf");
            if (nodes != null && nodes.Count > 0)
                this.passwordDigiturf = Encoding.UTF8.GetString(new Base64().decode(nodes.Item(0).InnerText));

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("PathServerDigiturf");
            if (nodes != null && nodes.Count > 0)
                pathServerDigiturf = nodes.Item(0).InnerText;
            logger.Write("this.pathServerDigiturf:" + pathServerDigiturf);

            //Con Cheques
            rootPathCheques = new ArrayList();
            // Recreated on each load, like the other two root lists.
            nodes = root.GetElementsByTagName("RootPathCheques");
            if (nodes != null && nodes.Count > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    rootPathCheques.Add(nodes.Item(i).InnerText);
                    logger.Write("this.rootPathCheques[" + i + "]:" + nodes.Item(i).InnerText);
                }
            }
            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("ServerCheques");
            if (nodes != null && nodes.Count > 0)
                this.serverCheques = nodes.Item(0).InnerText;
            logger.Write("this.serverCheques:" + serverCheques);

            // Defaults to 990 independently of the other port settings.
            this.portCheques = 990;
            nodes = root.GetElementsByTagName("PortCheques");
            if (nodes != null && nodes.Count > 0)
                this.portCheques = int.Parse(nodes.Item(0).InnerText);
            logger.Write("this.portCheques:" + portCheques);

            // Same rule as ForcePort: only "true" in any case gives true.
            nodes = root.GetElementsByTagName("ForcePortCheques");
            this.forcePortCheques = false;
            if (nodes != null && nodes.Count > 0)
                this.forcePortCheques = nodes.Item(0).InnerText.ToLower().Equals("true");
            logger.Write("this.forcePortCheques:" + forcePortCheques.ToString());

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("UserNameCheques");
            if (nodes != null && nodes.Count > 0)
                this.userNameCheques = nodes.Item(0).InnerText;
            logger.Write("this.userNameCheques:" + userNameCheques);

            // Base64-decoded to UTF-8 like the other passwords.
            nodes = root.GetElementsByTagName("PasswordCheques");
            if (nodes != null && nodes.Count > 0)
                this.passwordCheques = Encoding.UTF8.GetString(new Base64().decode(nodes.Item(0).InnerText));
            logger.Write("this.pathServerDigiturf:" + pathServerDigiturf);

            // No default; absent leaves the earlier value.
            nodes = root.GetElementsByTagName("PathServerCheques");
            if (nodes != null && nodes.Count > 0)
                pathServerCheques = nodes.Item(0).InnerText;
            logger.Write("this.pathServerCheques:" + pathServerCheques);

            // Defaults to 60 when TimeRefreshVisor is absent; non-numeric text throws out of
            // load().
            this.refresh = 60;
            nodes = root.GetElementsByTagName("TimeRefreshVisor");
            if (nodes != null && nodes.Count > 0)
                refresh = int.Parse(nodes.Item(0).InnerText);
            logger.Write("this.refresh:" + refresh);

            // Defaults to 2000 when WidthToGire is absent; non-numeric text throws out of load().
            this.widthToGire = 2000;
            nodes = root.GetElementsByTagName("WidthToGire");
            if (nodes != null && nodes.Count > 0)
                widthToGire = int.Parse(nodes.Item(0).InnerText);
            logger.Write("this.widthToGire:" + widthToGire);
            
            // "Path" matches any element with that exact name in the whole document, but not
            // PathServer and the like, because tag matching is on the full name.
            nodes = root.GetElementsByTagName("Path");
            // With no Path elements the field is not assigned at all, so on a reload the array
            // from the previous load() is kept unchanged.
            if (nodes != null && nodes.Count > 0)
            {
                // The array is only created when at least one Path exists, so with none
                // pathsToDelete stays null rather than empty.
                pathsToDelete = new string[nodes.Count];
                // Entries follow document order, so pathsToDelete[i] comes from the i-th Path
                // element found anywhere under the root.
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes.Item(i);
                    // Each entry is "text;filter", with "N" when the filter attribute is absent,
                    // e.g. a Path with text C:\scan and no attribute becomes "C:\scan;N".
                    String filter = node.Attributes.GetNamedItem("filter") != null ? node.Attributes.GetNamedItem("filter").InnerText : "N";
                    // Callers split on ';', so a path containing ';' would break that split.
                    pathsToDelete[i] = node.InnerText + ";" + filter;
                    logger.Write("this.pathsToDelete{" + i + "]:" + pathsToDelete[i]);
                }
            }
            
            // Always true when it returns; any failure surfaces as an exception instead.
            return true;
        }
    }
}
