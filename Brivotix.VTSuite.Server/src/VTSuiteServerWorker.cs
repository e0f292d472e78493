/*
 * Serves one client connection. run reads a single text message from the socket, and Process
 * parses it into a DataMessage. Process then carries out the message's command against
 * database-backed records (devices, users, quotas, parameters, mail settings) and writes the same
 * DataMessage back as XML before disconnecting. Many command cases first read request fields such
 * as Result and Description as inputs, then overwrite them with the reply code and text. The
 * helper methods mask passwords for logging, build the comma-separated save-info flags, fill mail
 * templates and read a license file. Every record class here reaches the database through the
 * configurator's Connections.
 */
using Brivotix.General.Core;
using Brivotix.General.Core.Communication;
using Brivotix.General.Core.DataBase;
using Brivotix.LicenseManager;
using Brivotix.VTSuite.Core;
using System;
using System.IO;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Exception = System.Exception;
using Thread = Brivotix.General.Core.Threading.Thread;
using Parameter = Brivotix.VTSuite.Core.Parameter;

namespace Brivotix.VTSuite.Server
{
    /// <summary>
    /// Each instance owns one accepted socket and answers one request on it, doing its work in run.
    /// </summary>
    internal class VTSuiteServerWorker : Thread
    {
        #region variables

        /// <summary>
        /// The accepted client connection; Process reads its end points for logging and hands it to
        /// the DataMessage, and run wraps it in a Communicator.
        /// </summary>
        private readonly Socket socket;
        /// <summary>
        /// Main log for request and response traces, errors and mail progress.
        /// </summary>
        private Logger logger;
        /// <summary>
        /// Separate log written only by the ECHO command, so keep-alive traffic stays out of the
        /// main log.
        /// </summary>
        private Logger loggerIAmAlive;
        
        /// <summary>
        /// Supplies the database Connections used by every record class here, plus the
        /// authentication place and type, the AD server list and the LDAP group switch.
        /// </summary>
        private Config configurator;

        #endregion

        #region constructors

        // definicion del constructor de la clase
        public VTSuiteServerWorker(Socket socket, Logger logger, Logger loggerIAmAlive, Config configurator)
        {
            // The constructor only stores its arguments; nothing is read from the socket until
            // run.
            this.socket = socket;
            this.logger = logger;
            this.loggerIAmAlive = loggerIAmAlive;

            this.configurator = configurator;
        }

        #endregion

        /// <summary>
        /// Masks secrets before a message is logged. It empties the text between &lt;Password&gt;
        /// and &lt;/Password&gt;. For CHANGE_PASSWORD messages it also empties the text between the
        /// MFPIdentificator tags, because that command sends the new password in that field.
        /// </summary>
        public string DeletePassword(string message)
        {
            // Null and empty input both give an empty string, so the result can be logged without
            // a null check.
            if (message == null || message.Equals("")) return "";
            int p = message.IndexOf("<Password>");
            // 10 is the length of "<Password>", so the opening tag is kept and the text resumes at
            // the closing tag: "a<Password>xyz</Password>b" becomes "a<Password></Password>b". The
            // test is p > 0, so a tag at the very start of the message is left as it is.
            message = p > 0 ? message.Substring(0, (p + 10)) + message.Substring(message.IndexOf("</Password>")) : message;
            p = message.IndexOf("CHANGE_PASSWORD");
            // Same cut using 18, the length of "<MFPIdentificator>"; it runs only when
            // CHANGE_PASSWORD appears after index 0, matching the CHANGE_PASSWORD case that reads
            // the new password from MFPIdentificator.
            message = p > 0 ? message.Substring(0, message.IndexOf("<MFPIdentificator>") + 18) + message.Substring(message.IndexOf("</MFPIdentificator>")) : message;
            return message;
        }

        /// <summary>
        /// Builds six comma-separated 0/1 flags from parameters P003, P006, P004, P005, P007 and
        /// P008, in that order, for the SaveInfo field of replies. A parameter that fails to load
        /// counts as "1".
        /// </summary>
        public string GetSaveInfo()
        {
            string saveInfo;
            // Each Parameter is a fresh object loaded by its code through
            // configurator.Connections; loadData reports whether a value was found.
            Parameter par = new Parameter("P003", configurator.Connections);
            if (par.loadData())
            {
                // Only a stored value of exactly "1" gives "1"; any other value, such as "0",
                // "yes" or an empty string, gives "0".
                saveInfo = (par.Value.ToLower().Equals("1") ? "1" : "0") + ",";
            }
            else
            {
                saveInfo = "1,";
            }
            par = new Parameter("P006", configurator.Connections);
            if (par.loadData())
            {
                saveInfo = saveInfo + (par.Value.ToLower().Equals("1") ? "1" : "0") + ",";
            }
            else
            {
                saveInfo = saveInfo + "1,";
            }
            par = new Parameter("P004", configurator.Connections);
            if (par.loadData())
            {
                saveInfo = saveInfo + (par.Value.ToLower().Equals("1") ? "1" : "0") + ",";
            }
            else
            {
                saveInfo = saveInfo + "1,";
            }
            par = new Parameter("P005", configurator.Connections);
            if (par.loadData())
            {
                saveInfo = saveInfo + (par.Value.ToLower().Equals("1") ? "1" : "0") + ",";
            }
            else
            {
                saveInfo = saveInfo + "1,";
            }
            par = new Parameter("P007", configurator.Connections);
            if (par.loadData())
            {
                saveInfo = saveInfo + (par.Value.ToLower().Equals("1") ? "1" : "0") + ",";
            }
            else
            {
                saveInfo = saveInfo + "1,";
            }
            par = new Parameter("P008", configurator.Connections);
            if (par.loadData())
            {
                saveInfo = saveInfo + (par.Value.ToLower().Equals("1") ? "1" : "0") + ",";
            }
            else
            {
                // This fallback adds no trailing comma, while the loaded branch above does. With
                // the first five loaded as 1,0,1,1,0, the result is "1,0,1,1,0,1," when P008 holds
                // "1", and "1,0,1,1,0,1" when P008 fails to load.
                saveInfo = saveInfo + "1";
            }
            return saveInfo;
        }
        /// <summary>
        /// Returns the first file in pathFiles that exists, read whole and encoded as Base64. Later
        /// paths are not checked once one is found, and an empty string means none of them exists.
        /// </summary>
        public string getLicense(string[] pathFiles)
        {
            foreach (string pathLicense in pathFiles)
            {
                FileInfo fileLicense = new FileInfo(pathLicense);
                if (fileLicense.Exists)
                {
                    logger.Write($"Found license in {pathLicense}");
                    // The file is read in full; if it disappears between the Exists check and this
                    // read, ReadAllBytes throws.
                    byte[] binaryLicense = System.IO.File.ReadAllBytes(pathLicense);
                    string base64 = new Base64().encode(binaryLicense);
                    return base64;
                }
            }
            return "";
        }

        /// <summary>
        /// Fills a mail template with request values. $MACHINE is replaced before $MAC because
        /// "$MAC" is a prefix of it: with mac "00:11" and machine "MX-1", "$MACHINE" becomes
        /// "MX-1", whereas the other order would give "00:11HINE". Placeholders absent from data
        /// are simply not replaced.
        /// </summary>
        public string FillVariables(string data, string user, string mac, string quota, string usedQuota, string machine)
        {
            return data.Replace("$USER", user).Replace("$MACHINE", machine).Replace("$MAC", mac).Replace("$CURRENTQUOTA", quota).Replace("$USEDQUOTA", usedQuota);
        }

        /// <summary>
        /// Handles one request from start to finish. It parses the text into a DataMessage, runs
        /// the case for its command, then serializes that same DataMessage as the reply, writes it
        /// and disconnects. An exception from any case, including a failed numeric conversion, is
        /// turned by the catch below into a reply with Result "100".
        /// </summary>
        public void Process(String dataReceive, Communicator communicator)
        {
            // One DataMessage serves as both the parsed request and the reply, so each case builds
            // its answer by overwriting request fields in place.
            DataMessage dm = new DataMessage();
            // we need the actual connection to close in order to return it to connection pool
            DataBase dataBase = null;
            // Fills dm's fields from the received text before anything reads dm.Command or the
            // other properties.
            dm.ProcessMessage(dataReceive);
            // Read once: under Mono the end point is asked of the connection each time, and is gone
            // (null, or a SocketException) once the other side has reset it; it then stays empty.
            string remoteEndPoint = "";
            try
            {
                // Concatenating with "" turns a null end point into an empty string instead of
                // throwing.
                remoteEndPoint = "" + socket.RemoteEndPoint;
            }
            catch (SocketException)
            {
            }
            // The raw request is logged only after DeletePassword has blanked its password fields.
            logger.Write("Init Receive from " + remoteEndPoint + " DataMessage:" + DeletePassword(dataReceive));
            // Gives the message access to the connection before any command runs.
            dm.setSocket(socket);

            // These locals, like variables declared inside individual cases, share one scope
            // across the whole switch. user, userName, password, quota, servers, success2 and
            // domainValidator are each declared in one case and reassigned in later ones, so
            // moving or renaming a declaration affects every case that uses it.
            Quota quota = null;
            String response;
            int accessId = 0;
            int groupId = 0;
            bool find = false;
            MFP theMFP = null;
            try
            {
                #region command
                // Most cases start by setting Result "00" and an empty Description, overwriting
                // them only on failure. Codes set here include "81" for a user not found, "82" for
                // a failed user update, "01" and "02" for mail not sent, "98" for an unknown
                // command and "99" for a missing transaction; others come from User.ErrorCode or
                // Quota.Result.
                switch (dm.Command)
                {
                    case "ECHO":
                        // Keep-alive: the device identifier, the Description (logged as its
                        // serial) and the user name go to the keep-alive log, and the reply
                        // carries only "00".
                        loggerIAmAlive.Write("MFP:" + socket.RemoteEndPoint.ToString() + "-" + dm.MFPIdentificator + "-Serial:" + dm.Description + "-" + dm.UserName);
                        dm.Result = "00";
                        dm.Description = "";
                        break;
                    case "GET_AUTHENTICATION_MODE":
                        // In this request Result carries a serial value and Description a second
                        // device value; both are read before being overwritten with the reply code
                        // and text. The Description value is what gets stored as SerialNumber when
                        // the device is new.
                        string serial = dm.Result;
                        dm.Result = "00";
                        response = dm.Description;
                        dm.Description = "";

                        MFP mfpGAM = new MFP(dm.MFPIdentificator, response, serial, "GET_AUTHENTICATION_MODE", configurator.Connections);
                        // A known device answers with its stored PIN and card authentication
                        // flags; an unknown one is created with both flags off and described as
                        // its model plus identifier.
                        if (mfpGAM.Load())
                        {
                            dm.FlagPinID = mfpGAM.FlagAuthenticationPin;
                            dm.FlagCardID = mfpGAM.FlagAuthenticationCard;
                        }
                        else
                        {
                            dm.FlagPinID = false;
                            dm.FlagCardID = false;
                            mfpGAM.Description = mfpGAM.Model + "-" + dm.MFPIdentificator;
                            mfpGAM.Status = Status.ACTIVE;
                            mfpGAM.FlagAuthenticationCard = false;
                            mfpGAM.SerialNumber = response;
                            mfpGAM.Create();
                        }
                        // Runs for both known and newly created devices, so each request of this
                        // kind stamps the last function and time.
                        mfpGAM.LastFunction = "GET_AUTHENTICATION_MODE";
                        mfpGAM.LastAccess = DateTime.Now;
                        mfpGAM.Update();

                        // P010 decides color copy. "1" turns it on and sends P011 as Domains; any
                        // other value clears UserName and turns it off. If P010 cannot be loaded,
                        // none of these fields, nor SaveInfo, is set.
                        Parameter par = new Parameter("P010", configurator.Connections);
                        if (par.loadData())
                        {
                            if (par.Value.Equals("1"))
                            {
                                dm.FlagColorCopy = true;
                                par = new Parameter("P011", configurator.Connections);
                                // The load result is not checked, so Domains gets par.Value
                                // whether or not P011 was found.
                                par.loadData();
                                dm.Domains = par.Value;
                            }
                            else
                            {
                                dm.UserName = "";
                                dm.FlagColorCopy = false;
                            }
                            dm.SaveInfo = GetSaveInfo();
                        }

                        break;
                    // Same device registration as GET_AUTHENTICATION_MODE, without returning
                    // authentication flags or parameters.
                    case "GET_DATA_INIT_VP":

                        string serialGDIVP = dm.Result;
                        dm.Result = "00";
                        response = dm.Description;
                        dm.Description = "";
                        theMFP = new MFP(dm.MFPIdentificator, response, serialGDIVP, "GET_DATA_INIT_VP", configurator.Connections);

                        // Only an unknown device is created; a known one keeps its stored serial
                        // number, unlike in GET_DATA_INIT.
                        if (!theMFP.Load())
                        {
                            theMFP.Description = theMFP.Model + "-" + dm.MFPIdentificator;
                            theMFP.Status = Status.ACTIVE;
                            theMFP.FlagAuthenticationCard = false;
                            theMFP.SerialNumber = response;
                            theMFP.Create();
                        }
                        theMFP.LastFunction = "GET_DATA_INIT_VP";
                        theMFP.LastAccess = DateTime.Now;
                        theMFP.Update();
                        break;

                    // Like GET_AUTHENTICATION_MODE, but a known device also has its serial number
                    // replaced by the Description value, and both outcomes are logged with the
                    // device's MacAddress.
                    case "GET_DATA_INIT":
                        string serialGDI = dm.Result;
                        dm.Result = "00";
                        response = dm.Description;
                        dm.Description = "";
                        theMFP = new MFP(dm.MFPIdentificator, response, serialGDI, "GET_DATA_INIT", configurator.Connections);

                        if (!theMFP.Load())
                        {
                            logger.Write("MFP for MAC: " + theMFP.MacAddress + " not Exists");
                            theMFP.Description = theMFP.Model + " - " + dm.MFPIdentificator;
                            theMFP.Status = Status.ACTIVE;
                            theMFP.FlagAuthenticationCard = false;
                            theMFP.SerialNumber = response;
                            dm.FlagPinID = false;
                            dm.FlagCardID = false;
                            // A new record is created first; the Update below then saves it again
                            // with the last-access stamp.
                            theMFP.Create();
                        }
                        else
                        {
                            theMFP.SerialNumber = response;
                            // This save stores the new serial number; the Update below is a second
                            // save for the last-access fields.
                            theMFP.Update();
                            logger.Write("MFP for MAC: " + theMFP.MacAddress + " - Serial:" + response + " Exists->" + theMFP.Description);
                            dm.FlagPinID = theMFP.FlagAuthenticationPin;
                            dm.FlagCardID = theMFP.FlagAuthenticationCard;
                        }
                        // dm.Command is "GET_DATA_INIT" in this case, so this stamps the same
                        // literal the other cases write by hand.
                        theMFP.LastFunction = dm.Command;
                        theMFP.LastAccess = DateTime.Now;
                        theMFP.Update();
                        // Same P010, P011 and SaveInfo handling as GET_AUTHENTICATION_MODE.
                        par = new Parameter("P010", configurator.Connections);
                        if (par.loadData())
                        {
                            if (par.Value.Equals("1"))
                            {
                                dm.FlagColorCopy = true;
                                par = new Parameter("P011", configurator.Connections);
                                par.loadData();
                                dm.Domains = par.Value;
                            }
                            else
                            {
                                dm.UserName = "";
                                dm.FlagColorCopy = false;
                            }
                            dm.SaveInfo = GetSaveInfo();
                        }
                        break;
                    // Stores a card number on an existing user: the request's Password field
                    // carries the card value, which is saved as given, and the card flag is set.
                    case "SET_CARDID_USER":
                        dm.Result = "00";
                        dm.Description = "";
                        // The user name is HTML-decoded here, unlike in SET_PINID_USER.
                        String userNameSC = AsciiUtils.htmlDecode(dm.UserName);
                        string[] domainValidatorSC = null;
                        // With network authentication, Domains holds "server\domain" and the part
                        // after the backslash prefixes the user name: Domains "SRV1\CORP" and user
                        // "jdoe" give "CORP\jdoe". With no backslash the name is left as it is.
                        if (configurator.PlaceToAuthenticate == PlaceToAuthenticate.Network)
                        {
                            domainValidatorSC = dm.Domains.Split('\\');
                            if (domainValidatorSC.Length > 1)
                                userNameSC = domainValidatorSC[1] + "\\" + userNameSC;
                        }
                        User userSC = new User(userNameSC, dm.Password, configurator.Connections, logger);
                        // An unknown user is not an error: the reply keeps Result "00" and nothing
                        // is stored.
                        if (userSC.Load())
                        {
                            userSC.CardID = dm.Password;
                            userSC.FlagCardID = true;
                            if (!userSC.Update())
                            {
                                dm.Result = "82";
                            }
                        }
                        break;
                    // Stores a PIN on an existing user, building the name as SET_CARDID_USER does
                    // but without HTML-decoding it.
                    case "SET_PINID_USER":
                        dm.Result = "00";
                        dm.Description = "";
                        String userNameSP = dm.UserName;
                        string[] domainValidatorSP = null;
                        if (configurator.PlaceToAuthenticate == PlaceToAuthenticate.Network)
                        {
                            domainValidatorSP = dm.Domains.Split('\\');
                            if (domainValidatorSP.Length > 1)
                                userNameSP = domainValidatorSP[1] + "\\" + userNameSP;
                        }
                        User userSP = new User(userNameSP, dm.Password, configurator.Connections, logger);
                        if (userSP.Load())
                        {

                            //agregado para validar con encriptado
                            userSP.PinID = new HashManager().Encode(AsciiUtils.htmlDecode(System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.Password))), "HASH_SALT_PLACEHOLDER");
                            // The PIN stored above is the Password field Base64-decoded, read as
                            // UTF-8, HTML-decoded and hashed with a fixed salt argument.
                            // PRE_VALIDATE hashes a PIN the same way before LoadByPinID, so the
                            // two chains must change together.
                            userSP.FlagPinID = true;
                            if (!userSP.Update())
                            {
                                dm.Result = "82";
                            }
                        }
                        break;
                    // Looks a user up before any password check, by card, PIN or name, and tells
                    // the device what the user may do and whether a password is still needed.
                    case "PRE_VALIDATE":
                        dm.Result = "00";
                        dm.Description = "";
                        logger.Write("User:" + dm.UserName);
                        User userPreValidate = new User(dm.UserName, dm.Password, configurator.Connections, logger);
                        bool existLocation = false;
                        // With FlagCardID set, the UserName field carries the card number; with
                        // FlagPinID set, it carries the Base64 PIN. A match by card or PIN clears
                        // FlagNeedPassword on the loaded user.
                        if (dm.FlagCardID)
                        {
                            userPreValidate.CardID = dm.UserName;
                            existLocation = userPreValidate.LoadByCardID();
                            if (existLocation) userPreValidate.FlagNeedPassword = false;
                        }
                        else if (dm.FlagPinID)
                        {
                            // Same decoding and hashing chain as SET_PINID_USER, so a stored hash
                            // can match.
                            userPreValidate.PinID = new HashManager().Encode(AsciiUtils.htmlDecode(System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.UserName))), "HASH_SALT_PLACEHOLDER");
                            existLocation = userPreValidate.LoadByPinID();
                            if (existLocation) userPreValidate.FlagNeedPassword = false;
                        }
                        else existLocation = userPreValidate.Load();
                        
                        // A user not found by any route gets "81", UserType.DoesNotExist and
                        // NeedPassword true.
                        if (!existLocation)
                        {
                            dm.NeedPassword = true;
                            dm.Result = "81";
                            dm.UserType = UserType.DoesNotExist;
                            dm.Description = "User not found.";
                        }
                        else
                        {
                            // For card or PIN logins with LDAP groups on, rights are returned only
                            // once ValidateGroupLDAP succeeds on some domain. This path does not
                            // return the resolved user name, NeedPassword or email, which the name
                            // path below does.
                            if (configurator.GroupsLDAP == Status.ACTIVE && (dm.FlagCardID || dm.FlagPinID))
                            {
                                bool success = false;
                                foreach (ServerAD serverAD in configurator.Servers)
                                {
                                    foreach (Domain domain in serverAD.Domains)
                                    {
                                        if (userPreValidate.ValidateGroupLDAP(domain))
                                        {
                                            dm.IlimitedCopy = userPreValidate.FlagIlimitedCopy;
                                            dm.IlimitedEmail = userPreValidate.FlagIlimitedEmail;
                                            dm.IlimitedFax = userPreValidate.FlagIlimitedFax;
                                            dm.IlimitedFtp = userPreValidate.FlagIlimitedFtp;
                                            dm.IlimitedPrint = userPreValidate.FlagIlimitedPrint;
                                            dm.IlimitedEco = userPreValidate.FlagIlimitedEco;
                                            dm.FlagColorCopy = userPreValidate.FlagColorCopy;
                                            dm.UserType = userPreValidate.UserType;
                                            dm.MfpAdministrator = userPreValidate.FlagAdministratorMFP;
                                            // Six flags in the order copy, email, ftp, fax, print,
                                            // eco: a user who may only copy and print gets
                                            // "1,0,0,0,1,0".
                                            dm.Permision = (userPreValidate.CanCopy ? "1" : "0") + "," + (userPreValidate.CanEmail ? "1" : "0") + "," + (userPreValidate.CanFtp ? "1" : "0") + "," + (userPreValidate.CanFax ? "1" : "0") + "," + (userPreValidate.CanPrint ? "1" : "0") + "," + (userPreValidate.CanEco ? "1" : "0");
                                            success = true;
                                            // Leaves the domain loop only; the success check below
                                            // then leaves the server loop, so the first matching
                                            // domain wins.
                                            break;
                                        }
                                    }
                                    if (success)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Returns the name as stored, so a card or PIN login answers with
                                // the user's real name.
                                dm.UserName = userPreValidate.UserName;
                                dm.FlagCardID = userPreValidate.FlagCardID;
                                dm.FlagPinID = userPreValidate.FlagPinID;
                                dm.NeedPassword = userPreValidate.FlagNeedPassword;
                                dm.IlimitedCopy = userPreValidate.FlagIlimitedCopy;
                                dm.IlimitedEmail = userPreValidate.FlagIlimitedEmail;
                                dm.IlimitedFax = userPreValidate.FlagIlimitedFax;
                                dm.IlimitedFtp = userPreValidate.FlagIlimitedFtp;
                                dm.IlimitedPrint = userPreValidate.FlagIlimitedPrint;
                                dm.IlimitedEco = userPreValidate.FlagIlimitedEco;
                                dm.FlagColorCopy = userPreValidate.FlagColorCopy;
                                dm.UserType = userPreValidate.UserType;
                                dm.MfpAdministrator = userPreValidate.FlagAdministratorMFP;
                                dm.Permision = (userPreValidate.CanCopy ? "1" : "0") + "," + (userPreValidate.CanEmail ? "1" : "0") + "," + (userPreValidate.CanFtp ? "1" : "0") + "," + (userPreValidate.CanFax ? "1" : "0") + "," + (userPreValidate.CanPrint ? "1" : "0") + "," + (userPreValidate.CanEco ? "1" : "0");

                                // Body carries the user's email address back to the device.
                                dm.Body = userPreValidate.Email;
                            }
                        }
                        // Set for every outcome, including "81", from whatever the User object
                        // holds.
                        dm.FlagCardID = userPreValidate.FlagCardID;
                        dm.FlagPinID = userPreValidate.FlagPinID;
                        dm.PlaceToAuthenticate = configurator.PlaceToAuthenticate;
                        // Domains is replaced by the text form of the configured server list.
                        dm.Domains = configurator.Servers.ToString();
                        break;
                    // Checks a user name and password against the configured servers and domains
                    // until one accepts, then returns rights as PRE_VALIDATE does. The user's
                    // flags are copied into the reply even when validation fails.
                    case "VALIDATE":
                        dm.Result = "00";
                        dm.Description = "";
                        // Called here before UserName and Password are read, which the other cases
                        // do not do.
                        dm.processXML();
                        logger.Write("User:" + dm.UserName);
                        String passwordValidate = "";
                        if (!dm.Password.Equals(""))
                            passwordValidate = AsciiUtils.htmlDecode(System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.Password)));
                        // Only whether a password was sent is logged, as a row of dots.
                        logger.Write("Password:" + (passwordValidate.Equals("") ? "" : "........"));
                        String userName = dm.UserName;
                        string[] domainValidator = null;
                        if (configurator.PlaceToAuthenticate == PlaceToAuthenticate.Network)
                        {
                            domainValidator = dm.Domains.Split('\\');
                            if (domainValidator.Length > 1)
                                userName = domainValidator[1] + "\\" + userName;
                        }
                        User user = new User(userName, passwordValidate, configurator.Connections, logger);

                        bool success2 = false;
                        ServersAD servers = configurator.Servers;
                        // The PlaceToAuthenticate test comes first, so domainValidator, which
                        // stays null outside network mode, is read only when it was set. When
                        // Domains names "server\domain", the search is narrowed to that one pair:
                        // "SRV1\CORP" tries only domain CORP on server SRV1.
                        if (configurator.PlaceToAuthenticate == PlaceToAuthenticate.Network && !dm.Domains.Equals("") && domainValidator.Length > 1)
                        {
                            domainValidator = dm.Domains.Split('\\');
                            ServerAD serverOneTime = servers.GetServerByName(domainValidator[0]);
                            Domain domainOneTime = serverOneTime.Domains.GetDomainByName(domainValidator[1]);
                            serverOneTime.Domains = new Domains { domainOneTime };
                            servers = new ServersAD { serverOneTime };
                        }
                        foreach (ServerAD serverAD in servers)
                        {
                            foreach (Domain domain in serverAD.Domains)
                            {
                                logger.Write($"  Validate on:{domain.Name}");
                                // Arguments are the candidate domain, the decoded password, false
                                // (GET_QUOTA_PRINT passes true), the authentication type, the
                                // server's AD address and credentials, the AD type, the whole
                                // configuration and the server's login type.
                                if (user.ValidateUser(domain,
                                        passwordValidate,
                                        false,
                                        configurator.TypeAuthentication,
                                        serverAD.ActiveDirectoryServer,
                                        serverAD.ActiveDirectoryUser,
                                        serverAD.ActiveDirectoryPassword,
                                        configurator.TypeAD,
                                        configurator,
                                        serverAD.LoginType))
                                {
                                    success2 = true;
                                    // With LDAP groups on, the group result is not checked; the
                                    // validation already counts as a success.
                                    if (configurator.GroupsLDAP == Status.ACTIVE)
                                        user.ValidateGroupLDAP(domain);
                                    // As in PRE_VALIDATE, this break and the success check below
                                    // stop at the first accepting domain.
                                    break;
                                }
                                else
                                {
                                    logger.Write($"Error validating {user.UserName} on:{serverAD}");
                                }
                            }
                            if (success2)
                            {
                                break;
                            }
                        }

                        if (!success2)
                        {
                            // The failing User supplies the code, so the device sees why it was
                            // refused.
                            dm.Result = user.ErrorCode;
                            dm.Description = "User not valid or database is not active. See application log on server.";
                        }
                        dm.NeedPassword = user.FlagNeedPassword;
                        dm.IlimitedCopy = user.FlagIlimitedCopy;
                        dm.IlimitedEmail = user.FlagIlimitedEmail;
                        dm.IlimitedFax = user.FlagIlimitedFax;
                        dm.IlimitedFtp = user.FlagIlimitedFtp;
                        dm.IlimitedPrint = user.FlagIlimitedPrint;
                        dm.IlimitedEco = user.FlagIlimitedEco;
                        dm.FlagColorCopy = user.FlagColorCopy;
                        dm.UserType = user.UserType;
                        dm.MfpAdministrator = user.FlagAdministratorMFP;
                        dm.PlaceToAuthenticate = configurator.PlaceToAuthenticate;
                        dm.Domains = configurator.Servers.ToString();
                        dm.Permision = (user.CanCopy ? "1" : "0") + "," + (user.CanEmail ? "1" : "0") + "," + (user.CanFtp ? "1" : "0") + "," + (user.CanFax ? "1" : "0") + "," + (user.CanPrint ? "1" : "0") + "," + (user.CanEco ? "1" : "0");
                        dm.Body = user.Email;
                        break;
                    // Changes a user's password. The current password arrives Base64-encoded in
                    // Password and the new one in MFPIdentificator, which is why DeletePassword
                    // also blanks that field for this command.
                    case "CHANGE_PASSWORD":
                        dm.Result = "00";
                        dm.Description = "";
                        String userNameCP = dm.UserName;
                        String passwordValidateCP = "";
                        if (!dm.Password.Equals(""))
                            passwordValidateCP = System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.Password));
                        if (configurator.PlaceToAuthenticate == PlaceToAuthenticate.Network)
                        {
                            // Reuses the domainValidator declared in the VALIDATE case; since the
                            // cases share one scope, it is not declared again.
                            domainValidator = dm.Domains.Split('\\');
                            if (domainValidator.Length > 1)
                                userNameCP = domainValidator[1] + "\\" + userNameCP;
                        }
                        User userCP = new User(userNameCP, passwordValidateCP, configurator.Connections, logger);
                        // The Load result is ignored; updatePassword decides the outcome.
                        userCP.Load();

                        // The loaded user is handed to UUser.SetUser before the password is
                        // updated.
                        UUser.SetUser(userCP);
                        string passwordNew = System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.MFPIdentificator));

                        // A failed update returns the User's ErrorCode with a fixed description.
                        if (!userCP.updatePassword(passwordNew))
                        {
                            dm.Result = userCP.ErrorCode;
                            dm.Description = "Error on change password";
                        }
                        break;
                    // Sends a notification mail built from the M parameters to the user, to the
                    // sender address as administrator, or to both. Description carries a device
                    // value used for the MFP lookup, Body carries text from the device, and
                    // Subject is used when M011 is absent.
                    case "SEND_MAIL":
                        logger.Write("Init sendmail for " + dm.Description);
                        MailMessage message = new MailMessage();
                        String emailTo = "";
                        dm.Result = "00";
                        response = dm.Description;
                        dm.Description = "";
                        userName = dm.UserName;
                        // Unlike the other cases, the domain prefix is applied whatever
                        // PlaceToAuthenticate is.
                        string[] domains = dm.Domains.Split('\\');
                        if (domains.Length > 1)
                            userName = domains[1] + "\\" + userName;
                        Parameter parameter = new Parameter("M000", configurator.Connections);
                        parameter.loadData();
                        logger.Write("M000:" + parameter.Value);
                        // M000 enables mail when it is 1; Convert.ToInt16 throws on a non-numeric
                        // value, which ends in the "100" reply.
                        int mailActiveValue = Convert.ToInt16(parameter.Value);
                        bool sendMailUser = false;
                        bool sendMailAdmin = false;
                        if (mailActiveValue == 1)
                        {
                            parameter = new Parameter("M002", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M002:" + parameter.Value);
                            string mailSenderName = parameter.Value;
                            parameter = new Parameter("M001", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M001:" + parameter.Value);
                            string emailSenderAddress = parameter.Value;
                            // M001 is the sender address and M002 its display name; this address
                            // also receives the administrator copy.
                            System.Net.Mail.MailAddress senderMailAddress = new System.Net.Mail.MailAddress(emailSenderAddress, mailSenderName);

                            parameter = new Parameter("M004", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M004:" + parameter.Value);
                            // M004 turns SSL on for any non-zero number; M005 and M006 give the
                            // SMTP host and port, M009 and M010 the SMTP login.
                            bool ssl = Convert.ToInt16(parameter.Value) == 0 ? false : true;
                            parameter = new Parameter("M005", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M005:" + parameter.Value);
                            string smtpIPOrName = parameter.Value;
                            parameter = new Parameter("M006", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M006:" + parameter.Value);
                            int smtpPort = Convert.ToInt16(parameter.Value);
                            
                            parameter = new Parameter("M009", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M009:" + parameter.Value);
                            string smtpUsername = parameter.Value;
                            parameter = new Parameter("M010", configurator.Connections);
                            parameter.loadData();
                            // Unlike the other parameters, M010 is not written to the log, so the
                            // SMTP password value stays out of it.
                            string smtpPasword = parameter.Value;

                            SenderMail senderMail = new SenderMail(message, ssl, smtpIPOrName, smtpPort, configurator.Connections, senderMailAddress, logger,smtpUsername, smtpPasword);

                            parameter = new Parameter("M007", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M007:" + parameter.Value);
                            // M007 "1" asks for a copy to the user.
                            sendMailUser = parameter.Value.Equals("1");
                            int userCurrentQuota = 0;
                            int usedQuota = 0;
                            User userSM = new User(userName, "", configurator.Connections, logger);
                            if (userSM.Load())
                            {
                                // A user without an email address turns the user copy off; if the
                                // user cannot be loaded at all, emailTo stays empty and the user
                                // send below is skipped.
                                if (!userSM.Email.Trim().Equals("") & sendMailUser)
                                {
                                    emailTo = userSM.Email.ToString();
                                }
                                else
                                    sendMailUser = false;
                                logger.Write("emailTo:" + emailTo);
                                // The template's quota values are the user's print quota; they
                                // stay 0 when the user is not found.
                                userCurrentQuota = userSM.CurrentQuotaPrint;
                                usedQuota = userSM.UsedQuotaPrint;
                            }
                            // The machine name for the template is the device's stored
                            // Description, looked up by identifier and the request's Description
                            // value.
                            MFP mfpSM = new MFP(dm.MFPIdentificator, response, "", "", configurator.Connections);
                            mfpSM.Load();
                            string machine = mfpSM.Description;
                            parameter = new Parameter("M003", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M003:" + parameter.Value);
                            string textVariablesChange = parameter.Value;
                            string mac = dm.MFPIdentificator;
                            string userEmail = userName;
                            string bodyAppend = dm.Body;
                            // M003 is the body template; the device's Body text follows after
                            // "\nFrom MFP:".
                            message.Body = FillVariables(textVariablesChange, userEmail, mac, userCurrentQuota.ToString(), usedQuota.ToString(), machine) + "\nFrom MFP:" + bodyAppend;
                            parameter = new Parameter("M011", configurator.Connections);
                            // M011, when present, is a subject template filled the same way;
                            // otherwise the request's Subject is used as sent.
                            if (parameter.loadData())
                            {
                                string subjectMail = parameter.Value;
                                logger.Write("M011:" + subjectMail);
                                message.Subject = FillVariables(subjectMail, userEmail, mac, userCurrentQuota.ToString(), usedQuota.ToString(), machine);
                            }
                            else
                                message.Subject = dm.Subject;
                            dm.Result = "00";
                            dm.Description = "";


                            parameter = new Parameter("M008", configurator.Connections);
                            parameter.loadData();
                            logger.Write("M008:" + parameter.Value);
                            sendMailAdmin = parameter.Value.Equals("1");
                            senderMail.MessageMail = message;

                            // With neither copy requested, the reply is "02" and nothing is sent;
                            // this break leaves the whole switch.
                            if (!sendMailAdmin && !sendMailUser)
                            {
                                dm.Result = "02";
                                dm.Description = "No admin copy, no user copy!";
                                break;
                            }

                            // Both start true, so a copy that is not attempted counts as sent.
                            bool successEmail = true;
                            bool successAdmin = true;

                            if (sendMailUser)
                                if (!emailTo.Trim().Equals(""))
                                {
                                    logger.Write("Sending mail to " + emailTo);
                                    senderMail.SendTo = new System.Net.Mail.MailAddress(emailTo, userSM.Name + " " + userSM.Surname);
                                    successEmail = senderMail.send();
                                }
                            // The administrator copy goes to the sender address, reusing the same
                            // SenderMail with its SendTo replaced.
                            if (sendMailAdmin)
                            {
                                logger.Write("Sending mail to administrator " + emailTo);
                                senderMail.SendTo = senderMailAddress;
                                successAdmin = senderMail.send();
                            }
                            if (!successAdmin)
                            {
                                logger.Write("SENDERMAIL - Unsent email to Administrator");
                                dm.Result = "01";
                                dm.Description = "Unsent email to Administrator";
                            }
                            // Checked after the administrator failure, so when both sends fail the
                            // description names the user copy; either failure gives "01".
                            if (!successEmail)
                            {
                                logger.Write("SENDERMAIL - Unsent email to User");
                                dm.Result = "01";
                                dm.Description = "Unsent email to User";
                            }
                            if (successEmail & successAdmin)
                            {
                                logger.Write("SENDERMAIL - Email sent confirmation.");
                                dm.Description = "Email sent confirmation.";
                            }
                        }
                        else
                        {
                            // Any M000 value other than 1 gives "01" and sends no mail.
                            logger.Write("SENDERMAIL - System configured not to send mail.");
                            dm.Result = "01";
                            dm.Description = "Unsent email";
                            break;
                        }

                        break;
                    // Validates the user behind a print job without a password and returns print
                    // quotas and rights. As in GET_DATA_INIT, the request's Result carries a
                    // serial value and Description a device value.
                    case "GET_QUOTA_PRINT":
                        // Stays 0 in this case, so the transaction lookup below searches for job
                        // id 0.
                        long jobId = 0;
                        String serialGQP = dm.Result;
                        dm.Result = "00";
                        response = dm.Description;
                        dm.Description = "";
                        String password = "";
                        if (dm.Data.Length > 0)
                            dm.Data = System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.Data));
                        userName = dm.UserName;
                        // Anonymous and raw-port job owners, compared case-insensitively, and an
                        // empty name are all charged to a user named "Unknown".
                        if (userName.ToLower().Equals("anonymous") || userName.ToLower().Equals("puerto 9") || userName.ToLower().Equals("port 9100") || userName.ToLower().Equals(""))
                            userName = "Unknown";
                        // The test uses the original UserName, so a name like "anonymous" still
                        // takes this first branch, with userName "Unknown".
                        if (!dm.UserName.Equals(""))
                        {
                            user = new User(userName, password, configurator.Connections, logger);
                        }
                        else
                        {
                            Transaction trans = new Transaction(configurator.Connections);
                            trans.LoadFromJobId(jobId);
                            user = new User(trans.UserId, configurator.Connections, logger);
                            // This branch runs only when UserName is empty, so userName is always
                            // "Unknown" here and UserId becomes -1.
                            if (userName == "Unknown")
                            {
                                user.UserId = -1;
                            }
                        }
                        success2 = false;
                        servers = configurator.Servers;
                        success2 = false;
                        // Same server and domain search as VALIDATE, but always over all servers,
                        // with an empty password and true as the third argument; the success check
                        // sits at the top of the outer loop instead of the bottom.
                        foreach (ServerAD serverAD in servers)
                        {
                            if (success2)
                            {
                                break;
                            }
                            foreach (Domain domain in serverAD.Domains)
                            {
                                if (user.ValidateUser(domain,
                                        password,
                                        true,
                                        configurator.TypeAuthentication,
                                        serverAD.ActiveDirectoryServer,
                                        serverAD.ActiveDirectoryUser,
                                        serverAD.ActiveDirectoryPassword,
                                        configurator.TypeAD,
                                        configurator,
                                        serverAD.LoginType))
                                {
                                    success2 = true;
                                    break;
                                }
                                else
                                {
                                    logger.Write($"Error validating {user.UserName} on:{serverAD}");
                                }
                            }
                        }
                        if (!success2)
                        {
                            dm.Result = user.ErrorCode;
                            dm.Description = "User not valid or database is not active. See application log on server.";
                        }
                        // Registers or updates the device as GET_DATA_INIT does, but without the
                        // last-access stamp.
                        theMFP = new MFP(dm.MFPIdentificator, response, serialGQP, "GET_QUOTA_PRINT", configurator.Connections);

                        if (!theMFP.Load())
                        {
                            theMFP.Description = theMFP.Model + "-" + dm.MFPIdentificator;
                            theMFP.Status = Status.ACTIVE;
                            theMFP.FlagAuthenticationCard = false;
                            theMFP.SerialNumber = response;
                            theMFP.Create();
                        }
                        else
                        {
                            theMFP.SerialNumber = response;
                            theMFP.Update();
                        }
                        quota = new Quota(configurator.Connections, user.UserId, user.GroupId);
                        quota.MfpIdentificator = dm.MFPIdentificator;
                        // "-9999999" marks a failed quota read, in which case the Quota's result
                        // and description replace the reply code; otherwise the value is returned.
                        String totalQuota = quota.getTotalQuota(dm.Command);
                        if (totalQuota.Equals("-9999999"))
                        {
                            dm.Result = quota.Result;
                            dm.Description = quota.Description;
                        }
                        else
                            dm.TotalQuota = totalQuota;
                        // Checked separately, so a failed current-quota read overrides any result
                        // set by the total read.
                        String currentQuota = quota.getCurrentQuota(dm.Command);
                        if (currentQuota.Equals("-9999999"))
                        {
                            dm.Result = quota.Result.ToString();
                            dm.Description = quota.Description;
                        }
                        else
                            dm.CurrentQuota = currentQuota;
                        dm.FlagColorPrint = user.FlagColorPrint;
                        dm.NeedPassword = user.FlagNeedPassword;
                        dm.IlimitedCopy = user.FlagIlimitedCopy;
                        dm.IlimitedEmail = user.FlagIlimitedEmail;
                        dm.IlimitedFax = user.FlagIlimitedFax;
                        dm.IlimitedFtp = user.FlagIlimitedFtp;
                        dm.IlimitedPrint = user.FlagIlimitedPrint;
                        dm.Permision = (user.CanCopy ? "1" : "0") + "," + (user.CanEmail ? "1" : "0") + "," + (user.CanFtp ? "1" : "0") + "," + (user.CanFax ? "1" : "0") + "," + (user.CanPrint ? "1" : "0") + "," + (user.CanEco ? "1" : "0");
                        // Domains is cleared, so no server list goes back with quota replies.
                        dm.SaveInfo = GetSaveInfo();
                        dm.Domains = "";
                        break;
                    // Returns quotas and flags for a user loaded by name and password, without any
                    // server validation; the Load result is not checked.
                    case "GET_QUOTA":

                        dm.Result = "00";
                        dm.Description = "";
                        String passwordGQ = "";
                        if (!dm.Password.Equals(""))
                            passwordGQ = System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.Password));
                        userName = dm.UserName;
                        string[] domainValidatorGQ = null;
                        if (configurator.PlaceToAuthenticate == PlaceToAuthenticate.Network)
                        {
                            domainValidatorGQ = dm.Domains.Split('\\');
                            if (domainValidatorGQ.Length > 1)
                                userName = domainValidatorGQ[1] + "\\" + userName;
                        }
                        user = new User(userName, passwordGQ, configurator.Connections, logger);
                        user.Load();
                        quota = new Quota(configurator.Connections, user.UserId, user.GroupId);
                        quota.MfpIdentificator = dm.MFPIdentificator;
                        totalQuota = quota.getTotalQuota(dm.Command);
                        if (totalQuota.Equals("-9999999"))
                        {
                            dm.Result = quota.Result;
                            dm.Description = quota.Description;
                        }
                        else
                            dm.TotalQuota = totalQuota;
                        currentQuota = quota.getCurrentQuota(dm.Command);
                        if (currentQuota.Equals("-9999999"))
                        {
                            dm.Result = quota.Result.ToString();
                            dm.Description = quota.Description;
                        }
                        else
                            dm.CurrentQuota = currentQuota;
                        dm.NeedPassword = user.FlagNeedPassword;
                        dm.IlimitedCopy = user.FlagIlimitedCopy;
                        dm.IlimitedEmail = user.FlagIlimitedEmail;
                        dm.IlimitedFax = user.FlagIlimitedFax;
                        dm.IlimitedFtp = user.FlagIlimitedFtp;
                        dm.IlimitedPrint = user.FlagIlimitedPrint;
                        dm.FlagColorCopy = user.FlagColorCopy;
                        dm.Domains = "";
                        break;
                    // The five non-print decrement commands share one path; the Command value
                    // tells the Quota which counter to charge.
                    case "DEC_QUOTA_COPY":
                    case "DEC_QUOTA_EMAIL":
                    case "DEC_QUOTA_FAX":
                    case "DEC_QUOTA_FTP":
                    case "DEC_QUOTA_ECO":
                        String serialDCQ = dm.Result;
                        dm.Result = "00";
                        dm.Description = "";
                        password = "";
                        if (!dm.Password.Equals(""))
                            password = System.Text.Encoding.UTF8.GetString(new Base64().decode(dm.Password));
                        userName = dm.UserName;
                        string[] domainValidatorDCQ = null;
                       
                        if (configurator.PlaceToAuthenticate == PlaceToAuthenticate.Network)
                        {
                            // Only this case checks Domains for null before splitting it.
                            if (dm.Domains != null)
                            {
                                domainValidatorDCQ = dm.Domains.Split('\\');
                                if (domainValidatorDCQ.Length > 1)
                                    userName = domainValidatorDCQ[1] + "\\" + userName;
                            }
                        }
                        user = new User(userName, password, configurator.Connections, logger);
                        user.Load();
                        quota = new Quota(configurator.Connections, user.UserId, user.GroupId);
                        quota.MfpIdentificator = dm.MFPIdentificator;
                        // Passes the command, the amount in CurrentQuota, the color flag and Data;
                        // a refusal returns the Quota's result and description.
                        if (!quota.decCurrentQuota(dm.Command, dm.CurrentQuota, dm.FlagColorCopy, dm.Data))
                        {
                            dm.Result = quota.Result.ToString();
                            dm.Description = quota.Description;
                        }
                        dm.Domains = "";
                        // The device is looked up after dm.Description has been reset or filled by
                        // the quota step, and its last function and access are then stamped.
                        MFP mfpDCQ = new MFP(dm.MFPIdentificator, dm.Description, serialDCQ, dm.Command, configurator.Connections);
                        mfpDCQ.Load();
                        mfpDCQ.LastFunction = dm.Command;
                        mfpDCQ.LastAccess = DateTime.Now;
                        mfpDCQ.Update();
                        break;
                    // Stores device statistics. The request's Result field carries the stats
                    // payload, passed with the device's MFPId before Result is set to "00";
                    // Description is not cleared.
                    case "SET_STATS":
                        mfpDCQ = new MFP(dm.MFPIdentificator, dm.Description, "", "", configurator.Connections);
                        mfpDCQ.Load();
                        MFPStats mfpStats = new MFPStats(mfpDCQ.MFPId, dm.Result, configurator.Connections, logger);
                        mfpStats.Update();
                        dm.Result = "00";
                        break;

                    // Charges a finished print job. Description carries the numeric job id and
                    // Result a serial value; page sizes, category details, counters and cartridge
                    // levels are then recorded.
                    case "DEC_QUOTA_PRINT":
                        String serialDQP = dm.Result;
                        dm.Result = "00";
                        String descJobId = dm.Description;
                        // Int64.Parse throws on a non-numeric or empty job id, which gives the
                        // "100" reply.
                        jobId = Int64.Parse(dm.Description);
                        userName = dm.UserName;
                        if (userName.ToLower().Equals("anonymous") || userName.ToLower().Equals(""))
                            userName = "Unknown";
                        password = "";
                        // The job id text is also the second MFP argument and, for a new device,
                        // its serial number.
                        theMFP = new MFP(dm.MFPIdentificator, descJobId, serialDQP, "DEC_QUOTA_PRINT", configurator.Connections);
                        if (!theMFP.Load())
                        {
                            theMFP.Description = theMFP.Model + "-" + dm.MFPIdentificator;
                            theMFP.Status = Status.ACTIVE;
                            theMFP.FlagAuthenticationCard = false;
                            theMFP.SerialNumber = descJobId;
                            theMFP.Create();
                        }
                        // Only jobs of type "Print" stamp the device's last access.
                        if (dm.JobType.Equals("Print"))
                        {
                            theMFP.LastAccess = DateTime.Now;
                            theMFP.LastFunction = "DEC_QUOTA_PRINT";
                            theMFP.Update();
                        }
                        // With no user name the job is charged to the user of its transaction.
                        if (!dm.UserName.Equals(""))
                        {
                            user = new User(userName, password, configurator.Connections, logger);
                            
                            // ValidateCreateUser decides whether the job is charged; the user and
                            // group ids are taken afterwards either way.
                            find = user.ValidateCreateUser();
                            //no podemos eliminar la validación de usuario y validar a partir de este punto solamente por el cambio de estatus
                            if(!find && user.ErrorCode.Equals("97"))
                            {
                                logger.Write("Usuario inactivo " + user.UserName +" ha impreso. Se procede a registrar porque ya fue impreso.");
                                find = true;
                            }
                            accessId = user.UserId;
                            groupId = user.GroupId;
                        }
                        else
                        {
                            Transaction trans = new Transaction(configurator.Connections);
                            // Charges the transaction's user and group; find is false when no
                            // transaction matches the job id.
                            find = trans.LoadFromJobId(jobId);
                            accessId = trans.UserId;
                            groupId = trans.GroupId;
                        }
                        if (find)
                        {
                            quota = new Quota(configurator.Connections, accessId, groupId);
                            quota.MfpId = theMFP.MFPId;

                            // Created before the decrement; its TransactionId is read later by the
                            // details and counter steps.
                            SizePage size = new SizePage(configurator.Connections, logger, jobId, accessId, theMFP.MFPId);
                            // The charge carries the job's amounts and details; the page size is
                            // passed as "PageSize:" plus SzSdPicked, and the client and Data are
                            // joined with a comma.
                            if (!quota.decCurrentQuota(dm.CurrentQuota, dm.Mono, dm.Color, dm.Duplex, dm.JobType, dm.JobName, dm.JobQueue, dm.JobProtocol, dm.JobFilePath, dm.JobClient + "," + dm.Data, "PageSize:" + dm.SzSdPicked, jobId, logger))
                            {
                                dm.Result = quota.Result.ToString();
                                dm.Description = quota.Description;
                            }
                            else
                            {
                                // Loads this job's transaction before the size records are
                                // written.
                                size.loadDataTransaction();
                                // Each non-empty size field becomes one size record under its own
                                // label.
                                if (dm.SzSdPicked != "")
                                {
                                    size.Create(dm.SzSdPicked,"SdPicked");
                                }
                                if (dm.SzSdMonoSafe != "")
                                {
                                    size.Create(dm.SzSdMonoSafe, "SdMonoSafe");
                                }
                                if (dm.SzSdColorSafe != "")
                                {
                                    size.Create(dm.SzSdColorSafe, "SdColorSafe");
                                }
                                if (dm.SzShSafe != "")
                                {
                                    size.Create(dm.SzShSafe, "ShSafe");
                                }
                                if (dm.SzSdBlankSafe != "")
                                {
                                    size.Create(dm.SzSdBlankSafe, "SdBlankSafe");
                                }
                                if (dm.SzSdScanned != "")
                                {
                                    size.Create(dm.SzSdScanned, "SdScanned");
                                }

                                if (!dm.TotCategory.Equals(""))
                                {
                                    DetailsPage details = new DetailsPage(configurator.Connections, logger, jobId, accessId, dm.TotCategory, theMFP.MFPId, configurator.Category, groupId, size.TransactionId);
                                    details.Jobtype = dm.JobType;
                                    // Category details are written on a thread of their own,
                                    // started and not joined, so the reply does not wait for them.
                                    System.Threading.Thread th = new System.Threading.Thread(new ThreadStart(details.Create));
                                    th.Start();
                                }
                            }
                            // Counters and cartridges are recorded whenever the job's user was
                            // found, whether or not the decrement succeeded.
                            Counter counter = new Counter(configurator.Connections);
                            counter.Crear(theMFP.MFPId, size.TransactionId, dm.PSpicked, dm.PrintBlank, dm.PrintMono, dm.PrintColor, dm.ScanBlank, dm.ScanMono, dm.ScanColor);

                            Cartridge cartridge = new Cartridge(configurator.Connections, quota.MfpId);
                            // Black is always listed; each other color is added only when its
                            // value is non-empty. TBlack "80", TCyan "", TMagenta "60" and TYellow
                            // "" give "Black |80,Magenta |60".
                            string registerType = "Black |" + dm.TBlack + (dm.TCyan.Length > 0 ? ",Cyan |" + dm.TCyan : "") + (dm.TMagenta.Length > 0 ? ",Magenta |" + dm.TMagenta : "") + (dm.TYellow.Length > 0 ? ",Yellow |" + dm.TYellow : "");
                            cartridge.RegisterCartridges(registerType);
                        }
                        else
                        {
                            // With no user and no matching transaction, the reply is "99".
                            dm.Result = "99";
                            dm.Description = "Error getting transaction record.";
                        }
                        break;
                    default:
                        // Any other command is answered with "98".
                        dm.Result = "98";
                        dm.Description = "Command not valid";
                        break;
                }
                #endregion
                dm.UserName = dm.UserName;
                // Serializes the field values as the case left them, before getXML is written.
                dm.processXML();
                communicator.Write(dm.getXML());
                // The reply is logged with DeletePassword applied, after it has been sent.
                logger.Write("Sending to " + remoteEndPoint + " at " + socket.LocalEndPoint.ToString() + " :" + DeletePassword(dm.getXML()));
                // The connection is closed after each reply; a worker answers only one request.
                communicator.Disconnect();
            }
            catch (System.Exception e)
            {
                // release our connection back to pool
                configurator.Connections.Free(dataBase);
                
                // Description carries the full exception text, which for an exception includes its
                // type, message and stack trace.
                dm.Result = "100";
                dm.Description = "" + e;
                dm.processXML();
                // The error reply still goes out on the same communicator, and then the connection
                // is closed.
                communicator.Write(dm.getXML());
                logger.Write("ERROR = " + e + " || VTSuiteServerWorker - Process");
                logger.Write("Sending to " + remoteEndPoint + " at " + socket.LocalEndPoint.ToString() + " :" + DeletePassword(dm.getXML()));
                communicator.Disconnect();
            }
        }

        //**************************************************************************
        #region Thread Members

        public override void run()
        {
            // Wraps the socket for this request's single read and write.
            Communicator communicator = new Communicator(socket);

            // The whole request is read once and HTML-decoded before parsing.
            string dataReceive = AsciiUtils.htmlDecode(communicator.Read());
            Process(dataReceive, communicator);
            // Drops the reference; Process disconnects it on both its normal and error paths.
            communicator = null;

        }

        #endregion
    }
}
