// Stand-in for Chilkat's IMAP class, which no registry here serves: only the members that this
// program calls. UnlockComponent is its licence check and always refuses: no code unlocks it.
// The other members hand the IMAP work to MailKit and give false on failure.
using MailKit;
using MailKit.Security;
using MimeKit;
using StandIns;

namespace Chilkat {
    public class Imap {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        public bool Ssl { get; set; }

        public int Port { get; set; }

        public bool UnlockComponent(string unlockCode) {
            return false;
        }

        public bool Connect(string hostname) {
            return StandIn.Try(() => client.Connect(hostname, Port, Ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.Auto));
        }

        public bool Login(string login, string password) {
            return StandIn.Try(() => client.Authenticate(login, password));
        }

        public bool CreateMailbox(string mailbox) {
            return StandIn.Try(() => StandIn.CreateFolder(client, mailbox));
        }

        public bool AppendMail(string mailbox, MimeMessage email) {
            return StandIn.Try(() => client.GetFolder(mailbox).Append(email, MessageFlags.None));
        }

        public bool Disconnect() {
            return StandIn.Try(() => client.Disconnect(true));
        }
    }
}
