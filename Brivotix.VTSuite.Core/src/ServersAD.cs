using System;
using System.Collections;
using System.Text;
using System.Xml;
using Brivotix.General.Core;

namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// A domain of a directory server: its name and the LDAP path of its entries (for example
    /// "LDAP://127.0.0.1:389/dc=brivotix,dc=local").
    /// </summary>
    public class Domain
    {
        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// The server whose service account searches the domain.
        /// </summary>
        public ServerAD Server { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The domains of a directory server.
    /// </summary>
    public class Domains : ArrayList
    {
        public Domain GetDomainByName(string name)
        {
            foreach (Domain domain in this)
                if (domain.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return domain;
            return null;
        }
    }

    /// <summary>
    /// A directory server of the settings file's Servers element:
    /// &lt;Server&gt;&lt;Name/&gt;&lt;Address/&gt;&lt;User/&gt;&lt;Password&gt;Base64&lt;/Password&gt;&lt;LoginType/&gt;
    /// &lt;Domains&gt;&lt;Domain&gt;&lt;Name/&gt;&lt;Path/&gt;&lt;/Domain&gt;&lt;/Domains&gt;&lt;/Server&gt;
    /// </summary>
    public class ServerAD
    {
        public string Name { get; set; }

        public string ActiveDirectoryServer { get; set; }

        public string ActiveDirectoryUser { get; set; }

        public string ActiveDirectoryPassword { get; set; }

        public string LoginType { get; set; }

        public Domains Domains { get; set; }

        public ServerAD(XmlNode node)
        {
            Domains = new Domains();
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "Name": Name = child.InnerText; break;
                    case "Address": ActiveDirectoryServer = child.InnerText; break;
                    case "User": ActiveDirectoryUser = child.InnerText; break;
                    case "Password":
                        ActiveDirectoryPassword = child.InnerText.Equals("") ? "" : Encoding.UTF8.GetString(new Base64().decode(child.InnerText));
                        break;
                    case "LoginType": LoginType = child.InnerText; break;
                    case "Domains":
                        foreach (XmlNode domain in child.ChildNodes)
                            Domains.Add(new Domain { Name = domain["Name"].InnerText, Path = domain["Path"].InnerText, Server = this });
                        break;
                }
            }
        }

        internal ServerAD Copy()
        {
            return (ServerAD)MemberwiseClone();
        }

        /// <summary>
        /// "server\domain" for each domain, separated by ';'.
        /// </summary>
        public override string ToString()
        {
            string list = "";
            foreach (Domain domain in Domains)
                list += (list.Equals("") ? "" : ";") + Name + "\\" + domain.Name;
            return list;
        }
    }

    /// <summary>
    /// The directory servers of the settings file.
    /// </summary>
    public class ServersAD : ArrayList
    {
        /// <summary>
        /// A copy of the named server, so that a caller narrowing its domains to the one a
        /// printer names leaves the settings as they are.
        /// </summary>
        public ServerAD GetServerByName(string name)
        {
            foreach (ServerAD server in this)
                if (server.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return server.Copy();
            return null;
        }

        /// <summary>
        /// The list of domains sent to the printers: "server\domain;server\domain…".
        /// </summary>
        public override string ToString()
        {
            string list = "";
            foreach (ServerAD server in this)
                list += (list.Equals("") || server.Domains.Count == 0 ? "" : ";") + server;
            return list;
        }
    }
}
