/*
 * Drives the whole upload end to end. Each test writes MBOX files into its own temporary folder,
 * fills in and starts a real MainWindow through Run, and lets a timer record and close every
 * dialog. It then reads the server's folders back over a separate MailKit connection and checks
 * the console log. Tests run one at a time because they share the log files and the one server
 * account, and RunId keeps each run's folders apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using PSTConverterWizard;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    /// <summary>
    /// Runs the upload through the window against the local Dovecot (scripts/imap-server.sh) and
    /// reads back what landed on the server and what the console log says.
    /// </summary>
    public class UploadTests {
        const string Caption = "MBOX to IMAP Upload";
        /// <summary>
        /// Run's dialog text is caption plus message, so a finished run's summary is expected as
        /// this prefix followed by the typed folder name.
        /// </summary>
        const string Summary = Caption + ": Congratulations! Export process has been completed.\n\nGo to your default email client MBOX files. Migrated MBOX files contain the name ";
        const string Reminder = Caption + ": Kindly activate your license";
        const string Completed = "Completed successfully migrating files";

        // Each run of the tests names its folders anew, so that no run sees an earlier one's mail.
        static readonly string RunId = DateTime.Now.ToString("MMddHHmmss");
        /// <summary>
        /// These paths name the same files that MainWindow writes under its program folder,
        /// Log\ConsoleLog.txt and Output\import_log.txt.
        /// </summary>
        static readonly string LogFile = Path.Combine(Application.StartupPath, "Log", "ConsoleLog.txt");
        static readonly string SessionLogFile = Path.Combine(Application.StartupPath, "Output", "import_log.txt");
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own fresh GUID-named
        /// directory and never reads another test's MBOX files.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uploader-tests", Guid.NewGuid().ToString("N"))).FullName;

        // Writes an MBOX file holding one message per subject.
        string Mbox(string name, params string[] subjects) {
            // The name may hold a subdirectory, as in "Work.mbox.sbd/Projects", which is why its
            // parent directory is created first.
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Each message is a "From " separator line, three headers, a blank line and a one-line
            // body. Mbox("Home.mbox", "h1") therefore holds exactly one message with subject h1.
            File.WriteAllText(path, string.Concat(subjects.Select(subject =>
                "From sender@example.com Sat Aug  1 00:00:00 2026\nFrom: sender@example.com\nTo: test@example.com\nSubject: " + subject + "\n\nBody\n\n")));
            return path;
        }

        // Work.mbox with the subfolder directory Work.mbox.sbd (Projects and its .msf index), and Home.mbox.
        string[] TwoFiles() {
            Mbox("Work.mbox.sbd/Projects", "p1");
            // ReadFolderStructure skips files ending in ".msf", so this index must not become a
            // folder. Projects has no ".mbox" suffix, so its folder name stays "Projects".
            File.WriteAllText(Path.Combine(dir, "Work.mbox.sbd", "Projects.msf"), "index");
            return new[] { Mbox("Work.mbox", "w1", "w2"), Mbox("Home.mbox", "h1") };
        }

        // Shows the window, fills it, lists the files as the Add button does and clicks Start; a
        // Timer closes each dialog the run shows. Gives each dialog as "caption: text".
        static List<string> Run(string folder, int client, string[] files, Action<MainWindow> setUp = null, string password = "test") {
            // Deleting the log first makes Log() show only this run, so a Completed line left by
            // an earlier run cannot satisfy the assertions.
            File.Delete(LogFile);
            List<string> dialogs = new List<string>();
            using (MainWindow window = new MainWindow())
            using (Timer timer = new Timer { Interval = 100 }) {
                window.Show();
                window.hostBox.Text = "127.0.0.1";
                window.portBox.Value = 10143;
                window.userBox.Text = "test";
                window.passwordBox.Text = password;
                window.clientBox.SelectedIndex = client;
                window.c0e0c1b70ab917e6a4d4968c8187cfb89.Text = folder;
                window.AddFiles(files);
                setUp?.Invoke(window);
                timer.Tick += (sender, e) => {
                    // ToList takes a snapshot because closing a form changes Application.OpenForms
                    // during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form != window).ToList()) {
                        // The dialog's text is read from a private field by reflection. If a form
                        // has no such field, the value is null and only "caption: " is recorded.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        dialogs.Add(form.Text + ": " + text?.GetValue(form));
                        form.Close();
                    }
                };
                timer.Start();
                // PerformClick runs startButton_Click synchronously, so the window is disposed and
                // the dialogs list returned only after that handler returns.
                window.startButton.PerformClick();
            }
            return dialogs;
        }

        static string[] Log() {
            // A missing log yields an empty array, so a run that never logged passes Assert.Empty
            // instead of throwing.
            return File.Exists(LogFile) ? File.ReadAllLines(LogFile) : new string[0];
        }

        // The subjects in the folder, in order; FolderNotFoundException where there is no such folder.
        static string[] Subjects(string folder) {
            using (ImapClient client = new ImapClient()) {
                client.Connect("127.0.0.1", 10143, SecureSocketOptions.Auto);
                client.Authenticate("test", "test");
                IMailFolder mailFolder = client.GetFolder(folder);
                mailFolder.Open(FolderAccess.ReadOnly);
                // Fetch(0, -1) covers every message from the first to the last, in server order.
                // The folder is opened read-only so the check changes nothing on the server.
                return mailFolder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(message => message.Envelope.Subject).ToArray();
            }
        }

        [Fact]
        public void UploadsThroughTheAsposeClient() {
            string folder = "Aspose" + RunId;
            List<string> dialogs = Run(folder, 0, TwoFiles());
            Assert.Equal(new[] { "w1", "w2" }, Subjects(folder + "\\Work"));
            Assert.Equal(new[] { "p1" }, Subjects(folder + "\\Work\\Projects"));
            Assert.Equal(new[] { "h1" }, Subjects(folder + "\\Home"));
            Assert.Contains(Completed, Log());
            // Two dialogs are expected: the summary, then the licence reminder, since the
            // not-activated flag starts out true.
            Assert.Equal(new[] { Summary + folder, Reminder }, dialogs);
        }

        [Fact]
        public void UploadsThroughTheMailBeeClientWithTheSessionLog() {
            string folder = "MailBee" + RunId;
            File.Delete(SessionLogFile);
            List<string> dialogs = Run(folder, 1, TwoFiles(), window => window.sessionLogBox.Checked = true);
            Assert.Equal(new[] { "w1", "w2" }, Subjects(folder + "\\Work"));
            Assert.Equal(new[] { "p1" }, Subjects(folder + "\\Work\\Projects"));
            Assert.Equal(new[] { "h1" }, Subjects(folder + "\\Home"));
            Assert.Contains(Completed, Log());
            Assert.Equal(new[] { Summary + folder, Reminder }, dialogs);
            // In the C# literal, "\\\\" is two backslashes, which is how IMAP quotes a single
            // backslash inside a quoted mailbox name.
            Assert.Contains("APPEND \"" + folder + "\\\\Home\"", File.ReadAllText(SessionLogFile));
        }

        [Fact]
        public void TheSslClientIsRefusedForWantOfALicence() {
            string folder = "Ssl" + RunId;
            List<string> dialogs = Run(folder, 0, TwoFiles(), window => window.c21af53bea48ce05a1f84054553c2d121.Checked = true);
            // With the SSL box ticked, only the licence dialog is expected, with no folder made
            // and nothing logged.
            Assert.Equal(new[] { Caption + ": This feature requires license!" }, dialogs);
            Assert.Throws<FolderNotFoundException>(() => Subjects(folder + "\\Work"));
            Assert.Empty(Log());
        }

        [Fact]
        public void CancelDuringTheFirstFileStopsBeforeTheSecond() {
            string folder = "Cancel" + RunId;
            List<string> dialogs = Run(folder, 0, TwoFiles(), window =>
                window.cb3a2e9ec4dd0ec6f262f09faec175cb7.TextChanged += (sender, e) => window.cancelButton.PerformClick());
            // Both of Work's messages are still expected, so cancelling takes effect between
            // files, not between messages.
            Assert.Equal(new[] { "w1", "w2" }, Subjects(folder + "\\Work"));
            Assert.Throws<FolderNotFoundException>(() => Subjects(folder + "\\Home"));
            Assert.Contains("Cancel migrating files", Log());
            Assert.StartsWith(Caption + ": Migration Process Cancelled!", dialogs[0]);
        }

        // The folder rules.
        [Fact]
        public void TheNoFolderBoxUploadsIntoTheInbox() {
            string subject = "Inbox" + RunId;
            Run("", 0, new[] { Mbox("Inbox.mbox", subject) }, window => window.c75980b87e1cbebc038be92c7b3dcf45c.Checked = true);
            // Contains rather than Equal, because INBOX keeps messages from every earlier run.
            Assert.Contains(subject, Subjects("INBOX"));
            Assert.Contains(Completed, Log());
        }

        [Fact]
        public void ProviderCode29UploadsStraightIntoTheTypedFolder() {
            string folder = "Code29" + RunId;
            // Index 4 selects providerCodes[4], which is 29. All three messages are then expected
            // in the typed folder, in file order, with no per-file subfolders.
            Run(folder, 1, TwoFiles(), window => window.providerBox.SelectedIndex = 4);
            Assert.Equal(new[] { "w1", "w2", "h1" }, Subjects(folder));
            Assert.Throws<FolderNotFoundException>(() => Subjects(folder + "\\Work"));
        }

        [Fact]
        public void ASecondRunIntoFoldersThatExistDoesNotFail() {
            string folder = "Again" + RunId;
            string[] files = TwoFiles();
            Run(folder, 1, files);
            // The second run uses the other client on the same folders. Appending there must not
            // fail, so every folder ends up holding each message twice.
            List<string> dialogs = Run(folder, 0, files);
            Assert.Equal(new[] { "w1", "w2", "w1", "w2" }, Subjects(folder + "\\Work"));
            Assert.Equal(new[] { "p1", "p1" }, Subjects(folder + "\\Work\\Projects"));
            Assert.Equal(new[] { Summary + folder, Reminder }, dialogs);
        }

        // A wrong password ends the run in the error dialog, which has no caption, through either client.
        [Fact]
        public void AWrongPasswordEndsInTheErrorDialog() {
            // MailBee runs first, then Aspose. Run deletes the log each time, so each pass checks
            // only its own run, and a single dialog starting ": " means an empty caption.
            foreach (int client in new[] { 1, 0 }) {
                List<string> dialogs = Run("Wrong" + RunId, client, TwoFiles(), null, "wrong");
                Assert.StartsWith(": ", Assert.Single(dialogs));
                Assert.DoesNotContain(Completed, Log());
            }
        }
    }
}
