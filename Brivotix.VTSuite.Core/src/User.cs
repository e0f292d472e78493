/*
 * Holds one row of the User table with a user's rights, allotments and used quotas. It loads the
 * row by id, name, card or PIN through user_load and writes it back through user_save,
 * user_set_password and user_delete, all via Procedures.Call on the shared pool and logger.
 * Passwords and PINs are stored and compared as salted hashes. Sign-in goes through ValidateUser,
 * which checks the stored hash or binds to a directory, or through ValidateCreateUser, which
 * creates unknown names from user 2. ValidateGroupLDAP copies a matching database group's rights
 * into the object without saving them. Saves and password changes read UUser's signed-in user, so
 * UUser.SetUser must run before them.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.DirectoryServices;
using Brivotix.General.Core;
using Brivotix.General.Core.DataBase;
using Brivotix.General.Core.PoolManager;
using DbParameter = Brivotix.General.Core.DataBase.Parameter;
using Brivotix.LicenseManager;

namespace Brivotix.VTSuite.Core
{
    /**
    * User
    * This class will be the bean associated with the <b>User</b> table: a user's rights and
    * quotas, loaded and saved through the schema's user procedures. The properties stand in the
    * order of the columns that the configurator exports and loads back.
    */
    public class User
    {
        /// <summary>
        /// These codes are written to ErrorCode by the loads, Save, updatePassword and the
        /// validations. Quota keeps the same "81" as its own user-not-found result.
        /// </summary>
        public const string NOT_FOUND = "81";
        public const string NOT_SAVED = "82";
        public const string WRONG_PASSWORD = "83";
        public const string INACTIVE = "97";

        // Passwords and PINs are kept as this hash, as the service hashes the PINs it receives.
        private const string SALT = "HASH_SALT_PLACEHOLDER";

        /// <summary>
        /// The pool is not held between calls: Procedures.Call takes a connection for one procedure
        /// and frees it again, even when the procedure fails.
        /// </summary>
        private PoolManager connections;
        private Logger logger;
        // The password typed at sign-in, checked by ValidateUser's callers and updatePassword.
        private string typedPassword;

        /// <summary>
        /// -1 marks a user not loaded or not yet created. Save reads the id the procedure returns,
        /// and Create adopts it.
        /// </summary>
        public int UserId { get; set; }

        public int GroupId { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string Email { get; set; }

        public string UserName { get; set; }

        public bool FlagCardID { get; set; }

        /// <summary>
        /// The card is stored and compared as typed. PinID, by contrast, holds the hash set by
        /// SetPinID.
        /// </summary>
        public string CardID { get; set; }

        public bool FlagPinID { get; set; }

        public string PinID { get; set; }

        /// <summary>
        /// Holds the hash, never the plain text. ValidateUser and updatePassword compare it with
        /// Hash of what was typed, so a plain value set here would never match.
        /// </summary>
        public string Password { get; set; }

        public UserType UserType { get; set; }

        public bool FlagAdministratorMFP { get; set; }

        public bool CanCopy { get; set; }

        /// <summary>
        /// This is the allotment. Quota takes what is left by subtracting the matching UsedQuota
        /// property.
        /// </summary>
        public int CurrentQuotaCopy { get; set; }

        public bool CanEmail { get; set; }

        public int CurrentQuotaEmail { get; set; }

        public bool CanFtp { get; set; }

        public int CurrentQuotaFtp { get; set; }

        public bool CanFax { get; set; }

        public int CurrentQuotaFax { get; set; }

        public bool CanPrint { get; set; }

        public int CurrentQuotaPrint { get; set; }

        public bool CanEco { get; set; }

        public int CurrentQuotaEco { get; set; }

        public int UsedQuotaCopy { get; set; }

        public int UsedQuotaEmail { get; set; }

        public int UsedQuotaFtp { get; set; }

        public int UsedQuotaFax { get; set; }

        public int UsedQuotaPrint { get; set; }

        public int UsedQuotaEco { get; set; }

        public int QuotaMonth { get; set; }

        public int QuotaYear { get; set; }

        public bool FlagColorCopy { get; set; }

        public bool FlagColorPrint { get; set; }

        /// <summary>
        /// When this is false, ValidateUser returns true as soon as the user is found and active,
        /// without checking any password.
        /// </summary>
        public bool FlagNeedPassword { get; set; }

        public bool FlagIlimitedCopy { get; set; }

        public bool FlagIlimitedEmail { get; set; }

        public bool FlagIlimitedFtp { get; set; }

        public bool FlagIlimitedFax { get; set; }

        public bool FlagIlimitedPrint { get; set; }

        public bool FlagIlimitedEco { get; set; }

        /// <summary>
        /// Fill reads this from the CreateUserName column, so it holds a name. Save does not send
        /// it and writes the signed-in user's id instead.
        /// </summary>
        public string CreateUser { get; set; }

        public DateTime CreateDate { get; set; }

        public string UpdateUser { get; set; }

        public DateTime UpdateDate { get; set; }

        /// <summary>
        /// Why the last check failed: NOT_FOUND, WRONG_PASSWORD, NOT_SAVED or INACTIVE.
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// Read from the row for display only; Save does not send it.
        /// </summary>
        public string GroupDescription { get; set; }

        /// <summary>
        /// Fill sets ACTIVE only when the column is 1; any other value gives INACTIVE.
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// The domain of a network user named "domain\\user"; empty otherwise.
        /// </summary>
        public string Domain
        {
            // "corp\\bob" gives "corp". A name without a backslash, or a null name, gives "".
            get { return UserName != null && UserName.Contains("\\") ? UserName.Substring(0, UserName.IndexOf('\\')) : ""; }
        }

        /// <summary>
        /// Quota reads this: with UNIQUE, every function is allotted and charged against the print
        /// quota.
        /// </summary>
        public QuotaType QuotaType { get; set; }

        /// <summary>
        /// Clear leaves every text property as "" rather than null, so later Equals calls on
        /// Password or UserName do not throw. Quota relies on an empty UserName to tell that no
        /// user was found.
        /// </summary>
        public User(string userName, string password, PoolManager connections, Logger logger)
        {
            this.connections = connections;
            this.logger = logger;
            UserId = -1;
            UserName = userName;
            typedPassword = password;
            Clear();
        }

        /// <summary>
        /// A user loaded by id; -1 gives an empty user to fill and create.
        /// </summary>
        public User(int userId, PoolManager connections, Logger logger)
            : this("", "", connections, logger)
        {
            // This is set after the chained constructor has written -1. When LoadBy fails, the id
            // stays as given but UserName stays "", which Quota treats as user not found.
            UserId = userId;
            if (userId > 0)
                LoadBy("UserId", userId.ToString());
        }

        /// <summary>
        /// Only the text properties, ErrorCode, UserType and Status are reset here; numbers and
        /// flags keep their defaults. The method is called only from the constructor.
        /// </summary>
        private void Clear()
        {
            Name = Surname = Email = CardID = PinID = Password = CreateUser = UpdateUser = GroupDescription = "";
            ErrorCode = "";
            UserType = UserType.DATABASE_USER;
            Status = Status.ACTIVE;
        }

        public bool Load()
        {
            return LoadBy("UserName", UserName);
        }

        public bool LoadByCardID()
        {
            return LoadBy("CardID", CardID);
        }

        public bool LoadByPinID()
        {
            return LoadBy("PinID", PinID);
        }

        /// <summary>
        /// The key is a column name (UserId, UserName, CardID or PinID) that the procedure matches
        /// against the value. A null result means no row or a failed call, and both give NOT_FOUND.
        /// Otherwise the first row is taken.
        /// </summary>
        private bool LoadBy(string key, string value)
        {
            DataTable dataTable = Call("user_load", new DbParameter("pKey", key), new DbParameter("pValue", value ?? ""));
            if (dataTable == null)
            {
                ErrorCode = NOT_FOUND;
                return false;
            }
            Fill(dataTable.Rows[0]);
            return true;
        }

        /// <summary>
        /// Every listed column must be present and parse. A number column read as empty text makes
        /// int.Parse throw, and a date must parse with DateTime.Parse. UserType and QuotaType are
        /// cast from their integers without a range check.
        /// </summary>
        internal void Fill(DataRow row)
        {
            UserId = Number(row, "UserId");
            GroupId = Number(row, "GroupId");
            Name = row["Name"].ToString();
            Surname = row["Surname"].ToString();
            Email = row["Email"].ToString();
            UserName = row["UserName"].ToString();
            FlagCardID = Flag(row, "FlagCardID");
            CardID = row["CardID"].ToString();
            FlagPinID = Flag(row, "FlagPinID");
            PinID = row["PinID"].ToString();
            Password = row["Password"].ToString();
            UserType = (UserType)Number(row, "UserType");
            FlagAdministratorMFP = Flag(row, "FlagAdministratorMFP");
            CanCopy = Flag(row, "CanCopy");
            CanEmail = Flag(row, "CanEmail");
            CanFtp = Flag(row, "CanFtp");
            CanFax = Flag(row, "CanFax");
            CanPrint = Flag(row, "CanPrint");
            CanEco = Flag(row, "CanEco");
            CurrentQuotaCopy = Number(row, "CurrentQuotaCopy");
            CurrentQuotaEmail = Number(row, "CurrentQuotaEmail");
            CurrentQuotaFtp = Number(row, "CurrentQuotaFtp");
            CurrentQuotaFax = Number(row, "CurrentQuotaFax");
            CurrentQuotaPrint = Number(row, "CurrentQuotaPrint");
            CurrentQuotaEco = Number(row, "CurrentQuotaEco");
            UsedQuotaCopy = Number(row, "UsedQuotaCopy");
            UsedQuotaEmail = Number(row, "UsedQuotaEmail");
            UsedQuotaFtp = Number(row, "UsedQuotaFtp");
            UsedQuotaFax = Number(row, "UsedQuotaFax");
            UsedQuotaPrint = Number(row, "UsedQuotaPrint");
            UsedQuotaEco = Number(row, "UsedQuotaEco");
            QuotaMonth = Number(row, "QuotaMonth");
            QuotaYear = Number(row, "QuotaYear");
            FlagColorCopy = Flag(row, "FlagColorCopy");
            FlagColorPrint = Flag(row, "FlagColorPrint");
            FlagNeedPassword = Flag(row, "FlagNeedPassword");
            FlagIlimitedCopy = Flag(row, "FlagIlimitedCopy");
            FlagIlimitedEmail = Flag(row, "FlagIlimitedEmail");
            FlagIlimitedFtp = Flag(row, "FlagIlimitedFtp");
            FlagIlimitedFax = Flag(row, "FlagIlimitedFax");
            FlagIlimitedPrint = Flag(row, "FlagIlimitedPrint");
            FlagIlimitedEco = Flag(row, "FlagIlimitedEco");
            CreateUser = row["CreateUserName"].ToString();
            CreateDate = DateTime.Parse(row["CreateDate"].ToString());
            UpdateUser = row["UpdateUserName"].ToString();
            UpdateDate = DateTime.Parse(row["UpdateDate"].ToString());
            GroupDescription = row["GroupDescription"].ToString();
            Status = Number(row, "Status") == 1 ? Status.ACTIVE : Status.INACTIVE;
            QuotaType = (QuotaType)Number(row, "QuotaType");
        }

        /// <summary>
        /// The cell's text is parsed, so "42" gives 42. "" or "4.0" throws FormatException.
        /// </summary>
        internal static int Number(DataRow row, string column)
        {
            return int.Parse(row[column].ToString());
        }

        /// <summary>
        /// Only the exact text "1" is true; "0", "True" or an empty cell give false.
        /// </summary>
        internal static bool Flag(DataRow row, string column)
        {
            return row[column].ToString().Equals("1");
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
        /// pCreate is 1 for Create and 0 for Update. The procedure must answer a row whose UserId
        /// is positive. Password is sent as stored, so it must already be a hash.
        /// </summary>
        private bool Save(int create)
        {
            DataTable dataTable = Call("user_save",
                new DbParameter("pCreate", create), new DbParameter("pUserId", UserId),
                new DbParameter("pUserName", UserName ?? ""), new DbParameter("pPassword", Password ?? ""),
                new DbParameter("pName", Name ?? ""), new DbParameter("pSurname", Surname ?? ""), new DbParameter("pEmail", Email ?? ""),
                new DbParameter("pGroupId", GroupId), new DbParameter("pUserType", (int)UserType), new DbParameter("pStatus", (int)Status),
                new DbParameter("pCardID", CardID ?? ""), new DbParameter("pPinID", PinID ?? ""),
                Procedures.Bit("pFlagCardID", FlagCardID), Procedures.Bit("pFlagPinID", FlagPinID),
                Procedures.Bit("pCanCopy", CanCopy), Procedures.Bit("pCanEmail", CanEmail), Procedures.Bit("pCanFtp", CanFtp),
                Procedures.Bit("pCanFax", CanFax), Procedures.Bit("pCanPrint", CanPrint), Procedures.Bit("pCanEco", CanEco),
                new DbParameter("pCurrentQuotaCopy", CurrentQuotaCopy), new DbParameter("pCurrentQuotaEmail", CurrentQuotaEmail),
                new DbParameter("pCurrentQuotaFtp", CurrentQuotaFtp), new DbParameter("pCurrentQuotaFax", CurrentQuotaFax),
                new DbParameter("pCurrentQuotaPrint", CurrentQuotaPrint), new DbParameter("pCurrentQuotaEco", CurrentQuotaEco),
                new DbParameter("pUsedQuotaCopy", UsedQuotaCopy), new DbParameter("pUsedQuotaEmail", UsedQuotaEmail),
                new DbParameter("pUsedQuotaFtp", UsedQuotaFtp), new DbParameter("pUsedQuotaFax", UsedQuotaFax),
                new DbParameter("pUsedQuotaPrint", UsedQuotaPrint), new DbParameter("pUsedQuotaEco", UsedQuotaEco),
                Procedures.Bit("pFlagIlimitedCopy", FlagIlimitedCopy), Procedures.Bit("pFlagIlimitedEmail", FlagIlimitedEmail),
                Procedures.Bit("pFlagIlimitedFtp", FlagIlimitedFtp), Procedures.Bit("pFlagIlimitedFax", FlagIlimitedFax),
                Procedures.Bit("pFlagIlimitedPrint", FlagIlimitedPrint), Procedures.Bit("pFlagIlimitedEco", FlagIlimitedEco),
                Procedures.Bit("pFlagColorCopy", FlagColorCopy), Procedures.Bit("pFlagColorPrint", FlagColorPrint),
                Procedures.Bit("pFlagNeedPassword", FlagNeedPassword), Procedures.Bit("pFlagAdministratorMFP", FlagAdministratorMFP),
                new DbParameter("pQuotaType", (int)QuotaType), new DbParameter("pQuotaMonth", QuotaMonth), new DbParameter("pQuotaYear", QuotaYear),
                new DbParameter("pUpdateUser", UUser.GetUserId()));
            // Any answer without a positive UserId counts as not saved, even when the call itself
            // succeeded.
            if (dataTable == null || Number(dataTable.Rows[0], "UserId") <= 0)
            {
                ErrorCode = NOT_SAVED;
                return false;
            }
            // Only a create takes the new id. An update keeps the id it sent.
            if (create == 1)
                UserId = Number(dataTable.Rows[0], "UserId");
            return true;
        }

        public bool Delete()
        {
            DataTable dataTable = Call("user_delete", new DbParameter("pUserId", UserId));
            // Succeeds only when the first cell of the answer is above 0. A failed call gives null
            // and therefore false.
            return dataTable != null && int.Parse(dataTable.Rows[0][0].ToString()) > 0;
        }

        public void SetPassword(string password)
        {
            // Stores the hash, ready for Save and for later comparisons.
            Password = Hash(password);
        }

        public void SetPinID(string pin)
        {
            PinID = Hash(pin);
        }

        /// <summary>
        /// Every comparison depends on this giving the same text for the same input and salt. That
        /// is why SetPinID and existPinID both hash before storing or searching.
        /// </summary>
        private static string Hash(string text)
        {
            return new HashManager().Encode(text, SALT);
        }

        /// <summary>
        /// True when another user already has this name.
        /// </summary>
        public bool existUserName(string userName)
        {
            // The object's own UserId is sent with the name. This lets the procedure leave this
            // user out, so renaming a user to its current name is not a clash.
            return Exists("UserName", userName);
        }

        public bool existCardID(string cardID)
        {
            return Exists("CardID", cardID);
        }

        public bool existPinID(string pin)
        {
            // PINs are searched by their hash, since that is how SetPinID stores them.
            return Exists("PinID", Hash(pin));
        }

        private bool Exists(string key, string value)
        {
            DataTable dataTable = Call("user_exists", new DbParameter("pKey", key), new DbParameter("pValue", value), new DbParameter("pUserId", UserId));
            // Returns true only when the first cell is above 0. A failed call answers false, which
            // callers see as "free".
            return dataTable != null && int.Parse(dataTable.Rows[0][0].ToString()) > 0;
        }

        /// <summary>
        /// Sets a new password once the one typed at sign-in matches the stored one.
        /// </summary>
        public bool updatePassword(string newPassword)
        {
            // typedPassword is the one given to the name constructor. A user built by id has ""
            // here, so the comparison is against Hash("").
            if (!Password.Equals(Hash(typedPassword ?? "")))
            {
                ErrorCode = WRONG_PASSWORD;
                return false;
            }
            DataTable dataTable = Call("user_set_password", new DbParameter("pUserId", UserId), new DbParameter("pPassword", Hash(newPassword)),
                                       new DbParameter("pUpdateUser", UUser.GetUserId()));
            if (dataTable == null || int.Parse(dataTable.Rows[0][0].ToString()) <= 0)
            {
                ErrorCode = NOT_SAVED;
                return false;
            }
            // Updates the in-memory hash too, so a later check on this same object matches the new
            // password.
            Password = Hash(newPassword);
            return true;
        }

        /// <summary>
        /// Loads the user by name and checks it is active. A name not in the database is created
        /// with the rights, quotas and group of the Unknown user (id 2), so its job is accounted.
        /// </summary>
        public bool ValidateCreateUser()
        {
            // For an unknown name, user 2's row is loaded over every property, UserName included.
            // The name is therefore saved first and restored afterwards.
            if (!Load())
            {
                string userName = UserName;
                if (!LoadBy("UserId", "2"))
                    return false;
                UserName = userName;
                // The card, PIN and used quotas are cleared so the new user does not take over
                // user 2's identifiers or consumption. Allotments, flags, group and Status are
                // kept.
                CardID = PinID = "";
                FlagCardID = FlagPinID = false;
                UsedQuotaCopy = UsedQuotaEmail = UsedQuotaFtp = UsedQuotaFax = UsedQuotaPrint = UsedQuotaEco = 0;
                // Create inserts a new row and replaces the id 2 taken from the template with the
                // new id.
                if (!Create())
                    return false;
            }
            // This is also checked after a create, so a new user copied from an inactive user 2 is
            // refused.
            if (Status != Status.ACTIVE)
            {
                ErrorCode = INACTIVE;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Signs the user in: loads it by name, refuses an inactive one, then checks the password
        /// (unless onlyExists, or the user needs none): a database user's against the stored hash,
        /// a network user's against the domain's directory.
        /// </summary>
        public bool ValidateUser(Domain domain, string password, bool onlyExists, AuthenticationType authenticationType,
                                 string server, string serverUser, string serverPassword, ActiveDirectoryType typeAD,
                                 Config config, string loginType)
        {
            if (!Load())
                return false;
            if (Status != Status.ACTIVE)
            {
                ErrorCode = INACTIVE;
                return false;
            }
            if (onlyExists || !FlagNeedPassword)
                return true;
            // config.UserAttribute names the directory attribute matched against the account, for
            // example sAMAccountName. A null password counts as "" for database users.
            bool valid = UserType == UserType.NETWORK_USER
                ? ValidateDirectory(domain, password, authenticationType, serverUser, serverPassword, config.UserAttribute)
                : Password.Equals(Hash(password ?? ""));
            if (!valid)
                ErrorCode = WRONG_PASSWORD;
            return valid;
        }

        /// <summary>
        /// Finds the user's entry under the domain's path, as the server's service account, then
        /// binds as that entry with the password. An empty password is refused, since the
        /// directory would take it as an anonymous bind.
        /// </summary>
        private bool ValidateDirectory(Domain domain, string password, AuthenticationType authenticationType,
                                       string serverUser, string serverPassword, string userAttribute)
        {
            if (string.IsNullOrEmpty(password))
                return false;
            try
            {
                SearchResult entry = FindEntry(domain, serverUser, serverPassword, userAttribute, authenticationType);
                if (entry == null)
                    return false;
                string dn = entry.Path.Substring(entry.Path.IndexOf('/', "LDAP://".Length) + 1);
                // The entry binds to the domain's path using the user's DN and the typed password.
                // Rejected credentials surface as an exception from FindOne, which the catch below
                // turns into false.
                DirectoryEntry bound = new DirectoryEntry(domain.Path, dn, password, Binding(authenticationType));
                // The search with any objectClass forces the bind. A non-null answer means it
                // succeeded and the bound user can see at least one entry.
                DirectorySearcher searcher = new DirectorySearcher(bound, "(objectClass=*)");
                try
                {
                    return searcher.FindOne() != null;
                }
                finally
                {
                    Close(searcher);
                    Close(bound);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, never the password.
                logger.Write("Directory refused " + UserName + " in " + domain.Name + ": " + ex.Message, " || User - ValidateUser");
                return false;
            }
        }

        /// <summary>
        /// Takes the user's rights from the first directory group of the user that is also a
        /// group of the database (the group's description is the directory group's name).
        /// </summary>
        public bool ValidateGroupLDAP(Domain domain)
        {
            // The server's own service account and sAMAccountName are used here with Simple
            // binding. The caller's authentication choice and configured attribute are not
            // applied.
            try
            {
                SearchResult entry = FindEntry(domain, domain.Server.ActiveDirectoryUser, domain.Server.ActiveDirectoryPassword,
                                               "sAMAccountName", AuthenticationType.Simple);
                if (entry == null)
                    return false;
                foreach (object memberOf in entry.Properties["memberOf"])
                {
                    // For "CN=Sales,OU=Groups,DC=corp", the text up to the first comma is
                    // "CN=Sales", and the part after '=' is "Sales".
                    string name = memberOf.ToString().Split(',')[0];
                    name = name.Substring(name.IndexOf('=') + 1);
                    Groups groups = new Groups(connections);
                    groups.LoadAll(name);
                    foreach (Group group in groups)
                    {
                        // Groups whose description differs only in case still match. The first
                        // memberOf value that has a matching group wins.
                        if (!group.Description.Equals(name, StringComparison.OrdinalIgnoreCase))
                            continue;
                        // Only the in-memory object changes; a caller must call Update to keep
                        // these rights. Allotments and used quotas are not taken from the group.
                        GroupId = group.GroupId;
                        CanCopy = group.FlagQuotaCopy;
                        CanEmail = group.FlagQuotaEmail;
                        CanFtp = group.FlagQuotaFtp;
                        CanFax = group.FlagQuotaFax;
                        CanPrint = group.FlagQuotaPrint;
                        CanEco = group.FlagQuotaEco;
                        FlagIlimitedCopy = group.FlagIlimitedCopy;
                        FlagIlimitedEmail = group.FlagIlimitedEmail;
                        FlagIlimitedFtp = group.FlagIlimitedFtp;
                        FlagIlimitedFax = group.FlagIlimitedFax;
                        FlagIlimitedPrint = group.FlagIlimitedPrint;
                        FlagIlimitedEco = group.FlagIlimitedEco;
                        FlagColorCopy = group.FlagColorCopy;
                        FlagColorPrint = group.FlagColorPrint;
                        FlagNeedPassword = group.FlagNeedPassword;
                        QuotaType = group.QuotaType;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                logger.Write("Error = " + ex + "\r\n" + " StackTrace =" + new StackTrace(true), " || User - ValidateGroupLDAP");
                return false;
            }
        }

        // The user's entry, with its groups, found by the account part of the name ("domain\user").
        private SearchResult FindEntry(Domain domain, string serverUser, string serverPassword, string userAttribute,
                                       AuthenticationType authenticationType)
        {
            // "corp\\bob" gives "bob". A name without a backslash is used whole, since IndexOf
            // gives -1 and the cut starts at 0.
            string account = UserName.Substring(UserName.IndexOf('\\') + 1);
            // These are the LDAP filter escapes: "\\" becomes "\\5c", "*" becomes "\\2a", "("
            // becomes "\\28" and ")" becomes "\\29". The backslash is replaced first so the
            // escapes added later are not escaped again.
            foreach (string special in new[] { "\\", "*", "(", ")" })
                account = account.Replace(special, "\\" + ((int)special[0]).ToString("x2"));
            DirectoryEntry root = new DirectoryEntry(domain.Path, serverUser, serverPassword, Binding(authenticationType));
            DirectorySearcher searcher = new DirectorySearcher(root, "(" + userAttribute + "=" + account + ")");
            try
            {
                // memberOf is requested so ValidateGroupLDAP can read the groups. The result's
                // Path and Properties are read after this finally has closed the searcher and
                // root.
                searcher.PropertiesToLoad.Add("memberOf");
                return searcher.FindOne();
            }
            finally
            {
                Close(searcher);
                Close(root);
            }
        }

        /// <summary>
        /// Entries and searchers are disposed, so that their connections are not left to the
        /// finalizer, which can race with the connection's reader thread under Mono. Disposing
        /// races with it too, after the answer is in hand, in two ways: Mono's LDAP client throws
        /// a NullReferenceException from its Disconnect, borne here, or its reader thread meets
        /// the closed stream and throws an ObjectDisposedException there, where no catch of ours
        /// reaches; the legacy unhandled exception policy in the service's App.config keeps that
        /// one from ending the process. Disconnect also aborts the reader thread; inside the
        /// AppDomain that mono-service runs the service in, Mono 6.8 now and then fails an
        /// assertion on that abort and ends the process, which no setting here prevents.
        /// </summary>
        private static void Close(IDisposable directoryObject)
        {
            // Only NullReferenceException is swallowed. Any other exception from Dispose goes up
            // to the caller's catch: in ValidateDirectory that turns even a successful bind into
            // false.
            try
            {
                directoryObject.Dispose();
            }
            catch (NullReferenceException)
            {
            }
        }

        private static AuthenticationTypes Binding(AuthenticationType authenticationType)
        {
            // Anything other than Secure gives AuthenticationTypes.None, a simple bind.
            return authenticationType == AuthenticationType.Secure ? AuthenticationTypes.Secure : AuthenticationTypes.None;
        }

        private DataTable Call(string procedure, params DbParameter[] parameters)
        {
            // Passes "User" as the caller, so failures are logged as "User - procedure".
            return Procedures.Call(connections, logger, "User", procedure, parameters);
        }

/// <summary>
/// Shows the user by name in lists and text.
/// </summary>
public override string ToString()
        {
            return UserName;
        }
    }
}
