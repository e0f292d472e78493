using System;
using System.IO;
using System.Net;

namespace Brivotix.General.Core.Communication
{
    /// <summary>
    /// A plain FTP client: sign in, choose binary transfers and a remote folder, store files.
    /// </summary>
    public class SimpleFTP
    {
        private string server;
        private int port;
        private NetworkCredential credentials;
        private bool binary;
        private string folder = "/";

        /// <summary>
        /// Signs in to the server; throws when it refuses.
        /// </summary>
        public void connect(string server, int port, string user, string password)
        {
            this.server = server;
            this.port = port;
            credentials = new NetworkCredential(user, password);
            using (Request(WebRequestMethods.Ftp.PrintWorkingDirectory, "").GetResponse())
            {
            }
        }

        public void bin()
        {
            binary = true;
        }

        public void cwd(string folder)
        {
            this.folder = "/" + folder.Trim('/') + "/";
        }

        /// <summary>
        /// Stores the file under its name in the current remote folder.
        /// </summary>
        public bool stor(FileInfo file)
        {
            FtpWebRequest request = Request(WebRequestMethods.Ftp.UploadFile, file.Name);
            using (Stream upload = request.GetRequestStream())
            using (FileStream local = file.OpenRead())
                local.CopyTo(upload);
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                return response.StatusCode == FtpStatusCode.ClosingData || response.StatusCode == FtpStatusCode.FileActionOK;
        }

        private FtpWebRequest Request(string method, string name)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + server + ":" + port + folder + name);
            request.Method = method;
            request.Credentials = credentials;
            request.UseBinary = binary;
            return request;
        }
    }
}
