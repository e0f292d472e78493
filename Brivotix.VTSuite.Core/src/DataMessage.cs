/*
 * Parses and builds the XML messages exchanged with a printer, keeping every field as name-to-text
 * pairs in one dictionary. ProcessMessage empties that dictionary and refills it from the root's
 * child elements. The typed properties read and write the same dictionary, turning flags into
 * "1"/"0" and numbers and enums into decimal text. processXML turns whatever the dictionary holds
 * at that moment into the xml string that getXML returns, so it must run after the last property
 * is set and before getXML. A received field that no setter touches goes back in the answer
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Xml;

namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// The message a printer sends to the service and gets back: XML with one element a field,
    /// &lt;DataMessage&gt;&lt;Command&gt;VALIDATE&lt;/Command&gt;&lt;UserName&gt;…&lt;/UserName&gt;…&lt;/DataMessage&gt;.
    /// Flags travel as 1 or 0, numbers and the user type and place to authenticate as numbers.
    /// The answer holds every field received or set.
    /// </summary>
    public class DataMessage
    {
        /// <summary>
        /// One entry per element name, with names compared case-sensitively, so "username" is not
        /// read by UserName. A repeated element or a second Set overwrites the earlier value rather
        /// than adding another.
        /// </summary>
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        /// <summary>
        /// Empty until processXML runs; it goes stale if fields change afterwards and processXML is
        /// not called again.
        /// </summary>
        private string xml = "";
        private Socket socket;

        /// <summary>
        /// Reads the fields of a received message; a message that isn't XML leaves them empty.
        /// </summary>
        public void ProcessMessage(string message)
        {
            // Cleared first so that fields of an earlier message never carry over. On a parse
            // failure the message is left with no fields, and every property then reads as "",
            // false or 0.
            fields.Clear();
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, no external resource named in the document is fetched while it
                // loads.
                document.XmlResolver = null;
                // Malformed text throws XmlException here, which the catch below swallows, leaving
                // the fields empty.
                document.LoadXml(message);
                // Only direct children of the root are read, and text or comment nodes are
                // skipped. A nested element's InnerText joins all of its descendant text, so
                // <Data><a>x</a><b>y</b></Data> stores Data = "xy".
                foreach (XmlNode node in document.DocumentElement.ChildNodes)
                    if (node.NodeType == XmlNodeType.Element)
                        fields[node.Name] = node.InnerText;
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Builds the answer from the fields.
        /// </summary>
        public void processXML()
        {
            // The root is always written as DataMessage, whatever root the received message had.
            StringBuilder answer = new StringBuilder("<DataMessage>");
            // Values are escaped with SecurityElement.Escape, so "a<b" is written as "a&lt;b".
            // Keys are written as they stand; they come from received element names or property
            // names.
            foreach (KeyValuePair<string, string> field in fields)
                answer.Append("<" + field.Key + ">" + SecurityElement.Escape(field.Value) + "</" + field.Key + ">");
            xml = answer.Append("</DataMessage>").ToString();
        }

        /// <summary>
        /// Returns the last processXML result, or "" if it has not run yet.
        /// </summary>
        public string getXML()
        {
            return xml;
        }

        public void setSocket(Socket socket)
        {
            this.socket = socket;
        }

        /// <summary>
        /// A missing field reads as "", so an absent field and an empty one look the same to every
        /// property.
        /// </summary>
        private string Text(string name)
        {
            string value;
            return fields.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>
        /// After trimming, only "1" or "true" in any case counts as true. "yes", "2", an empty
        /// value or a missing field all give false.
        /// </summary>
        private bool Flag(string name)
        {
            string value = Text(name).Trim();
            return value.Equals("1") || value.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Current-culture int.TryParse: "12" gives 12, while "1.5", "abc", "" or "3000000000"
        /// (past int range) give 0, the same as a missing field.
        /// </summary>
        private int Number(string name)
        {
            int value;
            return int.TryParse(Text(name), out value) ? value : 0;
        }

        private void Set(string name, string value)
        {
            // A null value is stored as "", so the element is still written, empty, rather than
            // left out.
            fields[name] = value ?? "";
        }

        private void Set(string name, bool value)
        {
            fields[name] = value ? "1" : "0";
        }

        private void Set(string name, int value)
        {
            fields[name] = value.ToString();
        }

        /// <summary>
        /// Each property maps to the element of the same name. Reading a missing field does not add
        /// it; only a setter adds one, which then appears in the answer.
        /// </summary>
        public string Command { get { return Text("Command"); } set { Set("Command", value); } }
        public string Result { get { return Text("Result"); } set { Set("Result", value); } }
        public string Description { get { return Text("Description"); } set { Set("Description", value); } }
        public string UserName { get { return Text("UserName"); } set { Set("UserName", value); } }
        public string Password { get { return Text("Password"); } set { Set("Password", value); } }
        public string MFPIdentificator { get { return Text("MFPIdentificator"); } set { Set("MFPIdentificator", value); } }
        public string Domains { get { return Text("Domains"); } set { Set("Domains", value); } }
        public string Body { get { return Text("Body"); } set { Set("Body", value); } }
        public string Subject { get { return Text("Subject"); } set { Set("Subject", value); } }
        public string Data { get { return Text("Data"); } set { Set("Data", value); } }
        public string TotalQuota { get { return Text("TotalQuota"); } set { Set("TotalQuota", value); } }
        public string CurrentQuota { get { return Text("CurrentQuota"); } set { Set("CurrentQuota", value); } }
        public string Permision { get { return Text("Permision"); } set { Set("Permision", value); } }
        public string SaveInfo { get { return Text("SaveInfo"); } set { Set("SaveInfo", value); } }
        public bool FlagCardID { get { return Flag("FlagCardID"); } set { Set("FlagCardID", value); } }
        public bool FlagPinID { get { return Flag("FlagPinID"); } set { Set("FlagPinID", value); } }
        public bool FlagColorCopy { get { return Flag("FlagColorCopy"); } set { Set("FlagColorCopy", value); } }
        public bool FlagColorPrint { get { return Flag("FlagColorPrint"); } set { Set("FlagColorPrint", value); } }
        public bool NeedPassword { get { return Flag("NeedPassword"); } set { Set("NeedPassword", value); } }
        public bool MfpAdministrator { get { return Flag("MfpAdministrator"); } set { Set("MfpAdministrator", value); } }
        public bool IlimitedCopy { get { return Flag("IlimitedCopy"); } set { Set("IlimitedCopy", value); } }
        public bool IlimitedEmail { get { return Flag("IlimitedEmail"); } set { Set("IlimitedEmail", value); } }
        public bool IlimitedFtp { get { return Flag("IlimitedFtp"); } set { Set("IlimitedFtp", value); } }
        public bool IlimitedFax { get { return Flag("IlimitedFax"); } set { Set("IlimitedFax", value); } }
        public bool IlimitedPrint { get { return Flag("IlimitedPrint"); } set { Set("IlimitedPrint", value); } }
        public bool IlimitedEco { get { return Flag("IlimitedEco"); } set { Set("IlimitedEco", value); } }
        /// <summary>
        /// The stored number is cast without a range check, so "7" yields an unnamed UserType
        /// value. A missing field gives 0, which is DoesNotExist here and DataBase for
        /// PlaceToAuthenticate below.
        /// </summary>
        public UserType UserType { get { return (UserType)Number("UserType"); } set { Set("UserType", (int)value); } }
        public PlaceToAuthenticate PlaceToAuthenticate { get { return (PlaceToAuthenticate)Number("PlaceToAuthenticate"); } set { Set("PlaceToAuthenticate", (int)value); } }

        // A print job: its pages, kind, name, queue, protocol, file and client.
        public int Mono { get { return Number("Mono"); } set { Set("Mono", value); } }
        public int Color { get { return Number("Color"); } set { Set("Color", value); } }
        /// <summary>
        /// Written as "1"/"0" like the other flags, so Duplex = true round-trips as "1".
        /// </summary>
        public bool Duplex { get { return Flag("Duplex"); } set { Set("Duplex", value); } }
        public string JobType { get { return Text("JobType"); } set { Set("JobType", value); } }
        public string JobName { get { return Text("JobName"); } set { Set("JobName", value); } }
        public string JobQueue { get { return Text("JobQueue"); } set { Set("JobQueue", value); } }
        public string JobProtocol { get { return Text("JobProtocol"); } set { Set("JobProtocol", value); } }
        public string JobFilePath { get { return Text("JobFilePath"); } set { Set("JobFilePath", value); } }
        public string JobClient { get { return Text("JobClient"); } set { Set("JobClient", value); } }

        // Its page sizes, page coverage ("black,cyan,magenta,yellow|…"), counters and cartridges ("serial|yield").
        public string SzSdPicked { get { return Text("SzSdPicked"); } set { Set("SzSdPicked", value); } }
        public string SzSdMonoSafe { get { return Text("SzSdMonoSafe"); } set { Set("SzSdMonoSafe", value); } }
        public string SzSdColorSafe { get { return Text("SzSdColorSafe"); } set { Set("SzSdColorSafe", value); } }
        public string SzShSafe { get { return Text("SzShSafe"); } set { Set("SzShSafe", value); } }
        public string SzSdBlankSafe { get { return Text("SzSdBlankSafe"); } set { Set("SzSdBlankSafe", value); } }
        public string SzSdScanned { get { return Text("SzSdScanned"); } set { Set("SzSdScanned", value); } }
        public string TotCategory { get { return Text("TotCategory"); } set { Set("TotCategory", value); } }
        /// <summary>
        /// Counters read as 0 when absent or not an integer, so a count sent with a decimal point
        /// is lost.
        /// </summary>
        public int PSpicked { get { return Number("PSpicked"); } set { Set("PSpicked", value); } }
        public int PrintBlank { get { return Number("PrintBlank"); } set { Set("PrintBlank", value); } }
        public int PrintMono { get { return Number("PrintMono"); } set { Set("PrintMono", value); } }
        public int PrintColor { get { return Number("PrintColor"); } set { Set("PrintColor", value); } }
        public int ScanBlank { get { return Number("ScanBlank"); } set { Set("ScanBlank", value); } }
        public int ScanMono { get { return Number("ScanMono"); } set { Set("ScanMono", value); } }
        public int ScanColor { get { return Number("ScanColor"); } set { Set("ScanColor", value); } }
        /// <summary>
        /// Kept as raw text and never split here, so any format the printer sends passes through
        /// unchanged.
        /// </summary>
        public string TBlack { get { return Text("TBlack"); } set { Set("TBlack", value); } }
        public string TCyan { get { return Text("TCyan"); } set { Set("TCyan", value); } }
        public string TMagenta { get { return Text("TMagenta"); } set { Set("TMagenta", value); } }
        public string TYellow { get { return Text("TYellow"); } set { Set("TYellow", value); } }
    }
}
