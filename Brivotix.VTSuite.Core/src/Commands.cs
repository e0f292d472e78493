using System.Net.Sockets;

namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// This class defines all the commands are send between 
    /// the clients and this application
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Define the command GetQuota
        /// </summary>
        public const string GET_QUOTA = "GET_QUOTA";

        /// <summary>
        /// These values travel verbatim between clients and the service. Renaming a constant is
        /// harmless, but changing its string breaks clients that send or expect it.
        /// </summary>
        public const string GET_QUOTA_PRINT = "GET_QUOTA_PRINT";
        /// <summary>
        /// Define the command SendMail
        /// </summary>
        public const string SEND_MAIL = "SEND_MAIL";

        /// <summary>
        /// Define the command DecQuotaCopy
        /// </summary>
        public const string DEC_QUOTA_COPY = "DEC_QUOTA_COPY";

        /// <summary>
        /// Define the command DecQuotaEmail
        /// </summary>
        public const string DEC_QUOTA_EMAIL = "DEC_QUOTA_EMAIL";
        /// <summary>
        /// Define the command DecQuotaFtp
        /// </summary>         
        public const string DEC_QUOTA_FTP = "DEC_QUOTA_FTP";
        /// <summary>
        /// Define the command DecQuotaFax
        /// </summary>
        public const string DEC_QUOTA_FAX = "DEC_QUOTA_FAX";
        /// <summary>
        /// Define the command DecQuotaPrint
        /// </summary>
        public const string DEC_QUOTA_PRINT = "DEC_QUOTA_PRINT";
        /// <summary>
        /// Matched as an exact, case-sensitive string like the other commands.
        /// </summary>
        public const string DEC_QUOTA_ECO = "DEC_QUOTA_ECO";
        /// <summary>
        /// Define the command SetStats
        /// </summary>
        public const string SET_STATS = "SET_STATS";
        /// <summary>
        /// Matched as an exact, case-sensitive string like the other commands.
        /// </summary>
        public const string UP_DETAILS_PRINT = "UP_DETAILS_PRINT";


        /// <summary>
        /// Define the command GetDataInit
        /// </summary>
        public const string GET_DATA_INIT = "GET_DATA_INIT";
        /// <summary>
        /// Define the command GetDataInitVp
        /// </summary>
        public const string GET_DATA_INIT_VP = "GET_DATA_INIT_VP";

        /// <summary>
        /// Define the command PreValidate
        /// </summary>
        public const string PRE_VALIDATE = "PRE_VALIDATE";

        /// <summary>
        /// Define the command Validate
        /// </summary>
        public const string VALIDATE = "VALIDATE";

        /// <summary>
        /// Define the command ChangePassword
        /// </summary>
        public const string CHANGE_PASSWORD = "CHANGE_PASSWORD";

        /// <summary>
        /// Define the command GetAuthenticationMode
        /// </summary>
        public const string GET_AUTHENTICATION_MODE = "GET_AUTHENTICATION_MODE";

        /// <summary>
        /// Define the command SetCardIdUser
        /// </summary>
        public const string SET_CARDID_USER = "SET_CARDID_USER";
        /// <summary>
        /// Define the command SetPinIdUser
        /// </summary>
        public const string SET_PINID_USER = "SET_PINID_USER";

        /// <summary>
        /// Define the command ChangCartridge
        /// </summary>
        public const string CHANG_CARTRIDGE = "CHANG_CARTRIDGE";

        /// <summary>
        /// Define the command Echo 
        /// </summary>
        public const string ECHO = "ECHO";
    }
}
