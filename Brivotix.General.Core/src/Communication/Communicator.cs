using System;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Brivotix.General.Core.Communication
{
    /// <summary>
    /// One side of a connection that carries XML messages as UTF-8 text.
    /// </summary>
    public class Communicator
    {
        private Socket socket;

        public Communicator(Socket socket)
        {
            this.socket = socket;
        }

        /// <summary>
        /// Reads one whole message: until its first element is closed, or until the other side
        /// stops sending, by closing or by resetting the connection.
        /// </summary>
        public string Read()
        {
            StringBuilder message = new StringBuilder();
            byte[] buffer = new byte[8192];
            Decoder decoder = Encoding.UTF8.GetDecoder();
            char[] chars = new char[buffer.Length];
            int read;
            try
            {
                while ((read = socket.Receive(buffer)) > 0)
                {
                    message.Append(chars, 0, decoder.GetChars(buffer, 0, read, chars, 0));
                    Match root = Regex.Match(message.ToString(), @"^\s*(<\?[^>]*\?>\s*)?<([\w.:-]+)");
                    if (root.Success && message.ToString().TrimEnd().EndsWith("</" + root.Groups[2].Value + ">"))
                        break;
                }
            }
            catch (SocketException)
            {
            }
            return message.ToString();
        }

        /// <summary>
        /// Sends a message; a side the other end has already closed is not an error.
        /// </summary>
        public void Write(string message)
        {
            try
            {
                socket.Send(Encoding.UTF8.GetBytes(message));
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// Ends the conversation in both directions and closes the socket; a side the other end
        /// has already closed is not an error. Callers read the end points before.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            socket.Close();
        }
    }
}
