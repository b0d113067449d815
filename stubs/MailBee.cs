// Stand-in for MailBee.NET's IMAP client, which no registry here serves: only the members that
// this program calls, handing the IMAP work to MailKit. Folder names pass on as the caller writes them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MailKit;
using MailKit.Security;
using MimeKit;
using StandIns;

namespace MailBee.ImapMail {
    public class FolderCollection : List<string> { }

    /// <summary>Once Enabled, writes the IMAP conversation to Filename, up to MaxSize bytes.</summary>
    public class SessionLog : IProtocolLogger {
        public bool Enabled { get; set; }

        public string Filename { get; set; }

        public long MaxSize { get; set; }

        public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

        public void LogConnect(Uri uri) {
            byte[] line = Encoding.ASCII.GetBytes("Connected to " + uri + "\r\n");
            Write(line, 0, line.Length);
        }

        public void LogClient(byte[] buffer, int offset, int count) {
            Write(buffer, offset, count);
        }

        public void LogServer(byte[] buffer, int offset, int count) {
            Write(buffer, offset, count);
        }

        private void Write(byte[] buffer, int offset, int count) {
            if (!Enabled) {
                return;
            }
            using (FileStream file = new FileStream(Filename, FileMode.Append)) {
                file.Write(buffer, offset, (int)Math.Max(0, Math.Min(count, MaxSize - file.Length)));
            }
        }

        public void Dispose() { }
    }

    public class Imap {
        private readonly MailKit.Net.Imap.ImapClient client;

        public Imap() {
            client = new MailKit.Net.Imap.ImapClient(Log);
        }

        public SessionLog Log { get; } = new SessionLog();

        /// <summary>
        /// Connect, Login and CreateFolder give false on failure in this stub, unlike MailBee.NET,
        /// which by default throws.
        /// </summary>
        public bool Connect(string serverName, int port) {
            return StandIn.Try(() => client.Connect(serverName, port, SecureSocketOptions.Auto));
        }

        public bool Login(string accountName, string password) {
            return StandIn.Try(() => client.Authenticate(accountName, password));
        }

        /// <summary>The folders whose full name is folderName.</summary>
        public FolderCollection DownloadFolders(bool subscribedOnly, string parentFolderName, string folderName) {
            FolderCollection folders = new FolderCollection();
            foreach (IMailFolder folder in client.GetFolders(client.PersonalNamespaces[0], subscribedOnly)) {
                if (folder.FullName == folderName) {
                    folders.Add(folder.FullName);
                }
            }
            return folders;
        }

        public bool CreateFolder(string folderName) {
            return StandIn.Try(() => StandIn.CreateFolder(client, folderName));
        }

        public bool UploadMessage(MimeMessage message, string folderName) {
            client.GetFolder(folderName).Append(message, MessageFlags.None);
            return true;
        }

        public bool Disconnect() {
            return StandIn.Try(() => client.Disconnect(true));
        }
    }
}
