using System;
using System.Reflection;
using FluentFTP;

namespace System.Net.FtpClient
{
    /// <summary>
    /// An FTPS client (implicit TLS) for the scans' uploads, handing on to FluentFTP.
    /// </summary>
    public class FtpsClient
    {
        private readonly string host;
        private readonly int port;
        private readonly string user;
        private readonly string password;
        private readonly bool forcePort;

        static FtpsClient()
        {
            // Mono's TLS sends no close_notify when a data connection ends, and the server then
            // refuses the upload; Mono's settings turn it on. The type exists only under Mono.
            Type settings = Type.GetType("Mono.Security.Interface.MonoTlsSettings, Mono.Security");
            object defaults = settings == null ? null : settings.GetProperty("DefaultSettings").GetValue(null);
            PropertyInfo closeNotify = settings == null ? null : settings.GetProperty("SendCloseNotify", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (closeNotify != null)
                closeNotify.SetValue(defaults, true);
        }

        /// <summary>
        /// forcePort: data connections in active mode (PORT) instead of passive.
        /// </summary>
        public FtpsClient(string host, int port, string user, string password, bool forcePort)
        {
            this.host = host;
            this.port = port;
            this.user = user;
            this.password = password;
            this.forcePort = forcePort;
        }

        /// <summary>
        /// Uploads the local file into the remote folder under its name.
        /// </summary>
        public bool doPutFile(string localFile, string remoteFolder)
        {
            using (FluentFTP.FtpClient client = Connect())
                return client.UploadFile(localFile, remoteFolder.TrimEnd('/') + "/" + IO.Path.GetFileName(localFile)) == FtpStatus.Success;
        }

        /// <summary>
        /// Creates the folder name under the remote parent folder; true once it is there.
        /// </summary>
        public bool doCreateDirectory(string remoteParent, string name)
        {
            string folder = remoteParent.TrimEnd('/') + "/" + name;
            using (FluentFTP.FtpClient client = Connect())
                return client.CreateDirectory(folder) || client.DirectoryExists(folder);
        }

        private FluentFTP.FtpClient Connect()
        {
            FluentFTP.FtpClient client = new FluentFTP.FtpClient(host, user, password, port);
            client.Config.EncryptionMode = FtpEncryptionMode.Implicit;
            client.Config.ValidateAnyCertificate = true;
            client.Config.DataConnectionType = forcePort ? FtpDataConnectionType.PORT : FtpDataConnectionType.PASV;
            client.Connect();
            return client;
        }
    }
}
