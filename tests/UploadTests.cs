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
        const string Summary = Caption + ": Congratulations! Export process has been completed.\n\nGo to your default email client MBOX files. Migrated MBOX files contain the name ";
        const string Reminder = Caption + ": Kindly activate your license";
        const string Completed = "Completed successfully migrating files";

        // Each run of the tests names its folders anew, so that no run sees an earlier one's mail.
        static readonly string RunId = DateTime.Now.ToString("MMddHHmmss");
        static readonly string LogFile = Path.Combine(Application.StartupPath, "Log", "ConsoleLog.txt");
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uploader-tests", Guid.NewGuid().ToString("N"))).FullName;

        // Writes an MBOX file holding one message per subject.
        string Mbox(string name, params string[] subjects) {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Concat(subjects.Select(subject =>
                "From sender@example.com Sat Aug  1 00:00:00 2026\nFrom: sender@example.com\nTo: test@example.com\nSubject: " + subject + "\n\nBody\n\n")));
            return path;
        }

        // Work.mbox with the subfolder directory Work.mbox.sbd (Projects and its .msf index), and Home.mbox.
        string[] TwoFiles(string prefix) {
            Mbox("Work.mbox.sbd/Projects", prefix + "p1");
            File.WriteAllText(Path.Combine(dir, "Work.mbox.sbd", "Projects.msf"), "index");
            return new[] { Mbox("Work.mbox", prefix + "w1", prefix + "w2"), Mbox("Home.mbox", prefix + "h1") };
        }

        // Shows the window, fills it, lists the files as the Add button does and clicks Start; a
        // Timer closes each dialog the run shows. Gives each dialog as "caption: text".
        static List<string> Run(string folder, int client, string[] files, Action<MainWindow> setUp = null, string password = "test") {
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
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form != window).ToList()) {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        dialogs.Add(form.Text + ": " + text?.GetValue(form));
                        form.Close();
                    }
                };
                timer.Start();
                window.startButton.PerformClick();
            }
            return dialogs;
        }

        static string[] Log() {
            return File.Exists(LogFile) ? File.ReadAllLines(LogFile) : new string[0];
        }

        // The subjects in the folder, in order; FolderNotFoundException where there is no such folder.
        static string[] Subjects(string folder) {
            using (ImapClient client = new ImapClient()) {
                client.Connect("127.0.0.1", 10143, SecureSocketOptions.Auto);
                client.Authenticate("test", "test");
                IMailFolder mailFolder = client.GetFolder(folder);
                mailFolder.Open(FolderAccess.ReadOnly);
                return mailFolder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(message => message.Envelope.Subject).ToArray();
            }
        }

        [Fact]
        public void UploadsThroughTheAsposeClient() {
            string folder = "Aspose" + RunId;
            List<string> dialogs = Run(folder, 0, TwoFiles(""));
            Assert.Equal(new[] { "w1", "w2" }, Subjects(folder + "\\Work"));
            Assert.Equal(new[] { "p1" }, Subjects(folder + "\\Work\\Projects"));
            Assert.Equal(new[] { "h1" }, Subjects(folder + "\\Home"));
            Assert.Contains(Completed, Log());
            Assert.Equal(new[] { Summary + folder, Reminder }, dialogs);
        }
    }
}
