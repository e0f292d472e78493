using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Diagnostics;

using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;
using Brivotix.General.Core.DataBase;
using System.Threading;

namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// Defines the configuration properties of the application
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Defines the name of config file
        /// </summary>
        private string filename;

        /// <summary>
        /// Defines the instance of logger
        /// </summary>
        private Logger logger;

        /// <summary>
        /// Define the IP address to listen
        /// </summary>
        private string serverIP = "127.0.0.1";

        /// <summary>
        /// Define the IP address to listen
        /// </summary>
        /// 
        public string ServerIP
        {
            get { return serverIP; }
            set { serverIP = value; }
        }
        /// <summary>
        /// Define the port of server
        /// </summary>
        private int serverPort = 60503;

        public int ServerPort
        {
            get { return serverPort; }
            set { serverPort = value; }
        }

        ///<summary>
        ///Defines the EndPoint server
        /// </summary>
        private IPEndPoint localEndPoint;
        public IPEndPoint LocalEndPoint
        {
            get { return localEndPoint; }
            set { localEndPoint = value; }
        }

        /// <summary>
        /// Define the typeAuthentication application
        /// </summary>
        private AuthenticationType typeAuthentication;
        public AuthenticationType TypeAuthentication
        {
            get { return typeAuthentication; }
            set { typeAuthentication = value; }
        }
        /// <summary>
        /// Define the placeToAuthenticate application
        /// </summary>
        private PlaceToAuthenticate placeToAuthenticate;
        public PlaceToAuthenticate PlaceToAuthenticate
        {
            get { return placeToAuthenticate; }
            set { placeToAuthenticate = value; }
        }

        /// <summary>
        /// Define the mode to log application
        /// </summary>
        private bool modeLog;
        public bool ModeLog
        {
            get { return modeLog; }
            set { modeLog = value; }
        }

		/// <summary>
        /// Define the mode demo 
        /// </summary>
        private bool modeDemo;
        public bool ModeDemo
        {
            get { return modeDemo; }
            set { modeDemo = value; }
        }

        /// <summary>
        /// Define the Instance of ActiveDirectory
        /// </summary>
        private ServersAD servers;
        public ServersAD Servers
        {
            get { return servers; }
            set { servers = value; }
        }

        /// <summary>
        ///Defines the activeDirectoryType application
        /// </summary>
        private ActiveDirectoryType typeAD;
        public ActiveDirectoryType TypeAD
        {
            get { return typeAD; }
            set { typeAD = value; }
        }
        /// <summary>
        ///Defines the attributte for find the user
        /// </summary>
        private string userAttribute;
        public string UserAttribute
        {
            get { return userAttribute; }
            set { userAttribute = value; }
        }

        /// <summary>
        ///Defines the attributte authenticate method NDS
        /// </summary>
        private int authenticateMethodNDS;
        public int AuthenticateMethodNDS
        {
            get { return authenticateMethodNDS; }
            set { authenticateMethodNDS = value; }
        }

        /// <summary>
        /// Defines the connection to access to database
        /// </summary>
        private PoolManager connections;

        public PoolManager Connections
        {
            get { return connections; }
            set { connections = value; }
        }

        /// <summary>
        /// Defines if the connection is secure or  not
        /// </summary>
        private bool secureMethod;

        public bool SecureMethod
        {
            get { return secureMethod; }
            set { secureMethod = value; }
        }

        /// <summary>
        /// Defines the Ssl Port connection AD
        /// </summary>
        private int sslPortAD;

        public int SslPortAD
        {
            get { return sslPortAD; }
            set { sslPortAD = value; }
        }

        /// <summary>
        /// Defines the port connection AD
        /// </summary>
        private int portAD;

        public int PortAD
        {
            get { return portAD; }
            set { portAD = value; }
        }

        /// <summary>
        /// Define the category of application
        /// </summary>
        private string category;

        public string Category
        {
            get { return category; }
            set { category = value; }
        }

        /// <summary>
        /// Define if application will send keepAliveMessages
        /// </summary>
        private bool serverAliveActive;

        public bool ServerAliveActive
        {
            get { return serverAliveActive; }
            set { serverAliveActive = value; }
        }

        /// <summary>
        /// Define the timeToSleep of ServerAlive
        /// </summary>
        private int serverAliveTimeToSleep;

        public int ServerAliveTimeToSleep
        {
            get { return serverAliveTimeToSleep; }
            set { serverAliveTimeToSleep = value; }
        }

        /// <summary>
        /// Define the timeToRefresh of monitor
        /// </summary>
        private int monitorTimeToRefresh;

        public int MonitorTimeToRefresh
        {
            get { return monitorTimeToRefresh; }
            set { monitorTimeToRefresh = value; }
        }

        /// <summary>
        /// Define the name of monitor
        /// </summary>
        private string monitorServiceName;

        public string MonitorServiceName
        {
            get { return monitorServiceName; }
            set { monitorServiceName = value; }
        }

        /// <summary>
        /// Define if is active the recheck of mfps
        /// </summary>
        private bool mfpMonitorActive;

        public bool MFPMonitorActive
        {
            get { return mfpMonitorActive; }
            set { mfpMonitorActive = value; }
        }

        /// <summary>
        /// Define the File with the ips mfps
        /// </summary>
        private string mfpMonitorIPFile;

        public string MFPMonitorIPFile
        {
            get { return mfpMonitorIPFile; }
            set { mfpMonitorIPFile = value; }
        }

        private int mfpMonitorTimeToSleep;

        public int MFPMonitorTimeToSleep
        {
            get { return mfpMonitorTimeToSleep; }
            set { mfpMonitorTimeToSleep = value; }
        }

        private Status groupsLDAP;

        public Status GroupsLDAP
        {
            get { return groupsLDAP; }
            set { groupsLDAP = value; }
        }

        

        /// <summary>
        /// Constructor of the Config Class
        /// </summary>
        /// <param name="filename">Name of filename configuration</param>
        public Config(string filename)
        {
            this.filename = filename;

            this.logger = new Logger("VTSuite.Service_ErrorLog");
        }

        /// <summary>
        /// Load the all configuration parameters 
        /// </summary>
        /// <returns>True if all configuration is ok or false in a another case</returns>
        public bool Load()
        {
            // Every call resets these defaults first, so a key removed from the file between loads
            // falls back to its default instead of keeping the old value.
            try
            {
                // Set initialization parameters
                modeDemo = false;
                modeLog = false;
                serverAliveActive = false;
                serverAliveTimeToSleep = 300000;
				monitorServiceName = "Brivotix.VTSuite.Service";
                monitorTimeToRefresh = 1000;
                mfpMonitorActive = false;
                mfpMonitorTimeToSleep = 10000;
                mfpMonitorIPFile = "IP.txt";

                // Set before the file check, so a missing file still leaves a listening endpoint
                // on all interfaces. Load then returns false.
                localEndPoint = new IPEndPoint(IPAddress.Any, serverPort);

                
                if (!File.Exists(filename))
                    return false;

                string xml = File.ReadAllText(filename);
                XmlDocument doc = new XmlDocument();
                // Setting the resolver to null stops external DTDs and entities from being fetched
                // while parsing.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlElement element = doc.DocumentElement;

                // Read IP server
                XmlNodeList nodes = element.GetElementsByTagName("IPServer");
                // GetElementsByTagName searches the whole tree, so the first matching element
                // anywhere in the document wins.
                if (nodes != null && nodes.Count > 0)
                    serverIP = nodes.Item(0).InnerText;

                // Read port server
                nodes = element.GetElementsByTagName("PortServer");
                // The endpoint is rebuilt after both IP and port are read, so this order matters.
                // It uses the first address DNS returns for serverIP. A name that resolves to
                // nothing throws, and Load returns false.
                if (nodes != null && nodes.Count > 0)
                    serverPort = Convert.ToInt32(nodes.Item(0).InnerText);

                // Define EndPoint
                localEndPoint = new IPEndPoint( Dns.GetHostAddresses( serverIP)[0], serverPort);

                // Read mode log
                nodes = element.GetElementsByTagName("Log");
                // Only "yes" in any letter case counts as true. Any other text gives false.
                if (nodes != null && nodes.Count > 0)
                    modeLog = nodes.Item(0).InnerText.ToLower().Equals("yes");

                // Read mode demo
                nodes = element.GetElementsByTagName("Demo");
                if (nodes != null && nodes.Count > 0)
                    modeDemo = nodes.Item(0).InnerText.ToLower().Equals("yes");

                // Read serverAliveActive
                nodes = element.GetElementsByTagName("ServerAliveActive");
                if (nodes != null && nodes.Count > 0)
                    serverAliveActive = nodes.Item(0).InnerText.ToLower().Equals("yes");

                // Read serverAliveTimeToSleep
                nodes = element.GetElementsByTagName("ServerAliveTimeToSleep");
                // The file value is in seconds and is stored in milliseconds, for example 300
                // gives 300000. The default is already in milliseconds.
                if (nodes != null && nodes.Count > 0)
                    serverAliveTimeToSleep = Convert.ToInt32(nodes.Item(0).InnerText) * 1000;

                 // Read monitorTimeToRefresh
                nodes = element.GetElementsByTagName("MonitorTimeToRefresh");
                // Taken as-is with no unit conversion, unlike ServerAliveTimeToSleep.
                if (nodes != null && nodes.Count > 0)
                    monitorTimeToRefresh = Convert.ToInt32(nodes.Item(0).InnerText);

                 // Read monitorServiceName
                nodes = element.GetElementsByTagName("MonitorServiceName");
                if (nodes != null && nodes.Count > 0)
                    monitorServiceName = nodes.Item(0).InnerText;

                // Read mfpMonitorActive
                nodes = element.GetElementsByTagName("MFPMonitorActive");
                if (nodes != null && nodes.Count > 0)
                    mfpMonitorActive = nodes.Item(0).InnerText.ToLower().Equals("yes");

                // Read mfpMonitorTimeToSleep
                nodes = element.GetElementsByTagName("MFPMonitorTimeToSleep");
                // Taken as-is with no unit conversion, unlike ServerAliveTimeToSleep.
                if (nodes != null && nodes.Count > 0)
                    mfpMonitorTimeToSleep = Convert.ToInt32(nodes.Item(0).InnerText);

                // Read mfpMonitorIPFile
                nodes = element.GetElementsByTagName("MFPMonitorIPFile");
                if (nodes != null && nodes.Count > 0)
                    mfpMonitorIPFile = nodes.Item(0).InnerText;

                // Read the authentication type
                nodes = element.GetElementsByTagName("Authentication");
                // The integer is cast to the enum without a range check, so an undefined number is
                // accepted as given.
                if (nodes != null && nodes.Count > 0)
                    typeAuthentication = (AuthenticationType)Convert.ToInt32(nodes.Item(0).InnerText);

                // Read the Place to authenticate 
                nodes = element.GetElementsByTagName("PlaceToAuthenticate");
                if (nodes != null && nodes.Count > 0)
                    placeToAuthenticate = (PlaceToAuthenticate) int.Parse( nodes.Item(0).InnerText);
                //Read userAttribute 
                nodes = element.GetElementsByTagName("UserAttribute");
                // From here on, each default is assigned just before its read instead of in the
                // reset block. Either way, the default still applies on every load.
                userAttribute = "sAMAccountName";
                if (nodes != null && nodes.Count > 0)
                    userAttribute = nodes.Item(0).InnerText;
                //Read authenticateMethodNDS
                nodes = element.GetElementsByTagName("AuthenticateMethodNDS");
                authenticateMethodNDS = 1;
                if (nodes != null && nodes.Count > 0)
                    authenticateMethodNDS = int.Parse (nodes.Item(0).InnerText);

                 // Read groupsLDAP
                nodes = element.GetElementsByTagName("GroupsLDAP");
                groupsLDAP = Status.Inactive;
                if (nodes != null && nodes.Count > 0)
                    groupsLDAP = (Status)int.Parse(nodes.Item(0).InnerText);

                 // Read the secure method
                nodes = element.GetElementsByTagName("Secure");
                secureMethod = false;
                if (nodes != null && nodes.Count > 0)
                    secureMethod = nodes.Item(0).InnerText.ToLower().Equals("yes");

                //Read the authenticationPort
                nodes = element.GetElementsByTagName("ADPort");
                // 389 and 636 are the standard LDAP and LDAPS ports. They are used when ADPort or
                // SSLADPort is absent.
                portAD = 389;
                if (nodes != null && nodes.Count > 0)
                    portAD = int.Parse(nodes.Item(0).InnerText);

                //Read the SSLauthenticationPort
                nodes = element.GetElementsByTagName("SSLADPort");
                sslPortAD = 636;
                if (nodes != null && nodes.Count > 0)
                    sslPortAD = int.Parse(nodes.Item(0).InnerText);

                //Read the  activeDirectoryType 
                nodes = element.GetElementsByTagName("ActiveDirectoryType");
                typeAD = ActiveDirectoryType.AD_MS;
                if (nodes != null && nodes.Count > 0)
                    typeAD = (ActiveDirectoryType)int.Parse(nodes.Item(0).InnerText);

                // The server list is rebuilt on each load. Every child node of the first Servers
                // element is passed to ServerAD, including comment nodes.
                servers = new ServersAD();
                // Read the element Servers for get all active directorys
                nodes = element.GetElementsByTagName("Servers");
                if (nodes != null && nodes.Count > 0)
                {
                    foreach (XmlNode el in nodes.Item(0).ChildNodes)
                        servers.Add( new ServerAD(el));
                }              

                // Se crea el pull de conexiones a la base de datos
                nodes = element.GetElementsByTagName("ConnectionsToDatabase");

                // A value of two is used when the element is absent. Zero or a negative count
                // creates a pool with no connections.
                int numConnections = 2;

                if (nodes != null && nodes.Count > 0)
                    numConnections = Convert.ToInt32(nodes.Item(0).InnerText);

                connections = new PoolManager();
                connections.setRetry(1000);
                connections.setSleep(120);
                // Connections open one after another with a one-second pause, so startup takes at
                // least numConnections seconds, for example 5 connections take 5 seconds or more.
                for (int i = 0; i < numConnections; i++)
                {
                    DataBase dataBase = new DataBase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brivotix.VTSuite.DataBase.Configuration.xml"));
                    dataBase.Connect();
                    connections.Add(dataBase);
                    System.Threading.Thread.Sleep(1000);
                    logger.Write("Connection i:" + dataBase.Status.ToString());
                }
                // The category is read through the pool just built, so the pool must exist before
                // this call.
                Parameter parameter = new Parameter(Connections);
                category = parameter.loadCategory();
                return true;
            }
            catch (Exception e)
            {
                // Any parse, DNS or database error lands here. Fields already read keep their new
                // values and Load returns false.
                StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                logger.Write("Error = " + e.ToString()
                                       + "\r\n StackTrace =" + stackTrace.ToString(), "Config - Load");
                return false;
            }
        }
    }
}
