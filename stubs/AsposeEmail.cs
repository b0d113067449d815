// Stand-in for Aspose.Email's IMAP client, which no registry here serves: only the members that
// this program calls, handing the IMAP work to MailKit. Folder names pass on as the caller writes them.
using System;
using MailKit;
using MailKit.Security;
using MimeKit;
using StandIns;

namespace Aspose.Email.Clients.Imap {
    public class ImapClient : IDisposable {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();
        private readonly string host, username, password;
        private readonly int port;

        public ImapClient(string host, int port, string username, string password) {
            this.host = host;
            this.port = port;
            this.username = username;
            this.password = password;
        }

        /// <summary>Milliseconds that one operation may take.</summary>
        public int Timeout {
            get { return client.Timeout; }
            set { client.Timeout = value; }
        }

        // Connects and logs in when first used; a failed login is tried again on the next use.
        private MailKit.Net.Imap.ImapClient Session {
            get {
                if (!client.IsConnected) {
                    client.Connect(host, port, SecureSocketOptions.Auto);
                }
                if (!client.IsAuthenticated) {
                    client.Authenticate(username, password);
                }
                return client;
            }
        }

        public bool ExistFolder(string folderName) {
            try {
                Session.GetFolder(folderName);
                return true;
            }
            catch (FolderNotFoundException) {
                return false;
            }
        }

        public void CreateFolder(string folderName) {
            StandIn.CreateFolder(Session, folderName);
        }

        public void AppendMessage(string folderName, MimeMessage message) {
            Session.GetFolder(folderName).Append(message, MessageFlags.None);
        }

        public void Dispose() {
            if (client.IsConnected) {
                client.Disconnect(true);
            }
            client.Dispose();
        }
    }
}
