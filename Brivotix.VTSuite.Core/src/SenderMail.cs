/*
 * Sends one message per call through SMTP. The constructor stores the message and the server
 * settings, and the caller sets SendTo before calling send(). send() overwrites the message's From
 * and To with the stored sender and SendTo, then opens a new SmtpClient for that single send. Any
 * exception raised while sending is written to the logger and reported as false.
 */
using System;
using System.Net;
using System.Net.Mail;
using Brivotix.General.Core;
using Brivotix.General.Core.PoolManager;

namespace Brivotix.VTSuite.Core
{
    /**
    * SenderMail
    * Sends the scans' mails through the SMTP server of the M general parameters.
    */
    public class SenderMail
    {
        private bool ssl;
        private string smtpServer;
        private int port;
        private PoolManager connections;
        private MailAddress sender;
        private Logger logger;
        private string smtpUser;
        private string smtpPassword;

        public MailMessage MessageMail { get; set; }

        public MailAddress SendTo { get; set; }

        public SenderMail(MailMessage message, bool ssl, string smtpServer, int port, PoolManager connections, MailAddress sender,
                          Logger logger, string smtpUser, string smtpPassword)
        {
            MessageMail = message;
            this.ssl = ssl;
            this.smtpServer = smtpServer;
            this.port = port;
            this.connections = connections;
            this.sender = sender;
            this.logger = logger;
            this.smtpUser = smtpUser;
            this.smtpPassword = smtpPassword;
        }

        /// <summary>
        /// Sends MessageMail from the sender to SendTo; false when the server does not take it.
        /// </summary>
        public bool send()
        {
            try
            {
                MessageMail.From = sender;
                // To is cleared first, so a MailMessage reused for several recipients goes only to
                // the current SendTo and not also to each earlier one.
                MessageMail.To.Clear();
                // A null SendTo makes Add throw; the catch below turns that into a logged false.
                MessageMail.To.Add(SendTo);
                // The client is disposed after each send, so no connection is kept between calls.
                using (SmtpClient client = new SmtpClient(smtpServer, port))
                {
                    client.EnableSsl = ssl;
                    // Credentials are set only when a user name is given; without one, the client
                    // keeps its default and the stored password is not used.
                    if (!string.IsNullOrEmpty(smtpUser))
                        client.Credentials = new NetworkCredential(smtpUser, smtpPassword);
                    client.Send(MessageMail);
                }
                return true;
            }
            catch (Exception ex)
            {
                logger.Write("Error sending mail to " + SendTo + ": " + ex, " || SenderMail - send");
                return false;
            }
        }
    }
}
