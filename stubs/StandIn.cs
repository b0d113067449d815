// Shared by the stand-ins in this folder: the calls that give false on failure instead of throwing,
// and where a folder is made.
using System;
using MailKit.Net.Imap;

namespace StandIns {
    internal static class StandIn {
        public static bool Try(Action action) {
            try {
                action();
                return true;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>Makes the folder under the account's root, with the full name as written.</summary>
        public static void CreateFolder(ImapClient client, string folderName) {
            client.GetFolder(client.PersonalNamespaces[0]).Create(folderName, true);
        }
    }
}
