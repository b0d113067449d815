using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MimeKit;

namespace PSTConverterWizard {
    public partial class MainWindow {

        // The window's controls.
        internal TextBox hostBox = new TextBox();
        internal NumericUpDown portBox = new NumericUpDown { Maximum = 65535, Value = 993 };
        internal TextBox userBox = new TextBox();
        internal TextBox passwordBox = new TextBox { UseSystemPasswordChar = true };
        internal ComboBox providerBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal ComboBox clientBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal TextBox c0e0c1b70ab917e6a4d4968c8187cfb89 = new TextBox();
        internal CheckBox c75980b87e1cbebc038be92c7b3dcf45c = new CheckBox { Text = "Upload into the account itself, with no new folder", AutoSize = true };
        internal CheckBox c21af53bea48ce05a1f84054553c2d121 = new CheckBox { Text = "Use the SSL client", AutoSize = true };
        internal CheckBox sessionLogBox = new CheckBox { Text = "Write the IMAP session log", AutoSize = true };
        internal ListBox fileList = new ListBox { Height = 100, HorizontalScrollbar = true };
        internal Button addButton = new Button { Text = "Add..." };
        internal Button startButton = new Button { Text = "Start" };
        internal Button cancelButton = new Button { Text = "Cancel", Enabled = false };
        internal Label cb3a2e9ec4dd0ec6f262f09faec175cb7 = new Label { AutoSize = true };

        /// <summary>The MBOX files to upload, each path with backslashes between its parts, as on Windows.</summary>
        internal ArrayList srcMboxFiles = new ArrayList();

        // Copied from the window by the Start button: host, port, user, password, the mail-provider
        // code, the client choice (0 Aspose, 1 MailBee) and whether to write the IMAP session log.
        private string c1ae46d842e1ec813fd855019e77e114f;
        private int c348d5711dd4ae5f0d065454f57599740;
        private string ced06307e1118f1cca5016e5e45f32ce8;
        private string cd6e050aecfdeac1bb16a8d1353b712cb;
        private int ca028ccb767d0ae7edd988b9dacb4400b;
        private int c4e98bc7b58f934d5d2116b268d26fcab;
        private bool c17965217c75b30c074f39d100b7472d5;

        // The cancel flag and the INBOX-fallback flag.
        private bool ccbc7ab2c7236a01b612275f24e1a0211;
        private bool c18495088063d29704fb3d4fa7b5a6de0;

        // The client and the file of the upload under way.
        private Chilkat.Imap cbed4dfb92891e12d43c2981caea5bb31;
        private Aspose.Email.Clients.Imap.ImapClient c2ebe0fd7ece16a830f7ded95cf35463d;
        private MailBee.ImapMail.Imap c1d4b98a90ac6f58e97d9e9107ce0c31f;
        private string ce567cdb4601176d86b777b179d86ebe5;

        // The caption of the dialogs and the window's title.
        private string c0ecb558eb083c33fbd5772779460c6a6 = "MBOX to IMAP Upload";

        // The program's folder, which holds Log\ConsoleLog.txt and Output\import_log.txt.
        private string c741d519d6563b1e306b99092043a99b0 = Application.StartupPath;

        // True while the licence is not activated.
        private bool cac095892aca604041b505806a627862e = true;

        // The provider codes that the upload run tests, in the order of providerBox's entries.
        private static readonly int[] providerCodes = { 13, 15, 27, 28, 29, 30 };

        public MainWindow() {
            Text = c0ecb558eb083c33fbd5772779460c6a6;
            ClientSize = new Size(560, 520);
            providerBox.Items.AddRange(new object[] { "Default mail client", "Thunderbird", "Yahoo", "Apple Mail", "Rediffmail", "Gmail" });
            providerBox.SelectedIndex = 0;
            clientBox.Items.AddRange(new object[] { "Aspose", "MailBee" });
            clientBox.SelectedIndex = 0;

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "IMAP host", hostBox);
            AddRow(table, "Port", portBox);
            AddRow(table, "User", userBox);
            AddRow(table, "Password", passwordBox);
            AddRow(table, "Mail provider", providerBox);
            AddRow(table, "IMAP client", clientBox);
            AddRow(table, "Folder to create", c0e0c1b70ab917e6a4d4968c8187cfb89);
            AddRow(table, "", c75980b87e1cbebc038be92c7b3dcf45c);
            AddRow(table, "", c21af53bea48ce05a1f84054553c2d121);
            AddRow(table, "", sessionLogBox);
            AddRow(table, "MBOX files", fileList);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { addButton, startButton, cancelButton });
            AddRow(table, "", buttons);
            AddRow(table, "", cb3a2e9ec4dd0ec6f262f09faec175cb7);
            Controls.Add(table);

            addButton.Click += addButton_Click;
            startButton.Click += startButton_Click;
            cancelButton.Click += (sender, e) => ccbc7ab2c7236a01b612275f24e1a0211 = true;
            Directory.CreateDirectory(c741d519d6563b1e306b99092043a99b0 + "\\Log");
            Directory.CreateDirectory(c741d519d6563b1e306b99092043a99b0 + "\\Output");
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control) {
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        private void addButton_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true }) {
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    AddFiles(dialog.FileNames);
                }
            }
        }

        /// <summary>Lists the files to upload, each path written with backslashes, as on Windows.</summary>
        internal void AddFiles(string[] fileNames) {
            foreach (string fileName in fileNames) {
                string path = fileName.Replace('/', '\\');
                srcMboxFiles.Add(path);
                fileList.Items.Add(path);
            }
        }

        private void startButton_Click(object sender, EventArgs e) {
            c1ae46d842e1ec813fd855019e77e114f = hostBox.Text;
            c348d5711dd4ae5f0d065454f57599740 = (int)portBox.Value;
            ced06307e1118f1cca5016e5e45f32ce8 = userBox.Text;
            cd6e050aecfdeac1bb16a8d1353b712cb = passwordBox.Text;
            ca028ccb767d0ae7edd988b9dacb4400b = providerCodes[providerBox.SelectedIndex];
            c4e98bc7b58f934d5d2116b268d26fcab = clientBox.SelectedIndex;
            c17965217c75b30c074f39d100b7472d5 = sessionLogBox.Checked;
            ccbc7ab2c7236a01b612275f24e1a0211 = false;
            c18495088063d29704fb3d4fa7b5a6de0 = false;
            startButton.Enabled = false;
            cancelButton.Enabled = true;
            c48339a31b314e34070c2bea56f1ab84b();
        }

        /// <summary>Sets the buttons back after a run.</summary>
        private void c938d62c200ad62ab648d743ee475f398() {
            startButton.Enabled = true;
            cancelButton.Enabled = false;
        }

        /// <summary>Appends the line to Log\ConsoleLog.txt.</summary>
        private void c21caf4cfe2d9737097acbe61a9f34969(string text) {
            File.AppendAllText(c741d519d6563b1e306b99092043a99b0 + "\\Log\\ConsoleLog.txt", text + Environment.NewLine);
        }

        /// <summary>Logs the folder that was made under INBOX.</summary>
        private void c390041a30ffe0e42fab1267fa7e97f0c(string folder) {
            c21caf4cfe2d9737097acbe61a9f34969("Folder created under INBOX: " + folder);
        }

        /// <summary>
        /// Appends each message of the MBOX file to the IMAP folder ("" is the INBOX) through
        /// whichever client is not null, then does the same for each MBOX file in the Thunderbird
        /// subfolder directory beside it (the file's name plus ".sbd"), each into a subfolder of
        /// the IMAP folder. subPath is the path of the file below the first one.
        /// </summary>
        private void ReadFolderStructure(int exportType, object tag, string folder, string mboxFile, string subPath, Label status,
                Aspose.Email.Clients.Imap.ImapClient asposeClient, Chilkat.Imap chilkatClient, MailBee.ImapMail.Imap mailbeeClient) {
            if (folder == "") {
                folder = "INBOX";
            }
            using (FileStream stream = File.OpenRead(mboxFile)) {
                MimeParser parser = new MimeParser(stream, MimeFormat.Mbox);
                for (int count = 1; !parser.IsEndOfStream; count++) {
                    MimeMessage message = parser.ParseMessage();
                    if (asposeClient != null) {
                        asposeClient.AppendMessage(folder, message);
                    }
                    else if (chilkatClient != null) {
                        chilkatClient.AppendMail(folder, message);
                    }
                    else {
                        mailbeeClient.UploadMessage(message, folder);
                    }
                    status.Text = "Uploading " + (subPath == "" ? folder : subPath) + ": message " + count;
                    Application.DoEvents();
                }
            }

            string subfolders = mboxFile + ".sbd";
            if (!Directory.Exists(subfolders)) {
                return;
            }
            string[] files = Directory.GetFiles(subfolders);
            Array.Sort(files);
            foreach (string file in files) {
                if (file.EndsWith(".msf")) {
                    continue;
                }
                string name = file.Substring(subfolders.Length + 1).Replace(".mbox", "");
                string subfolder = folder + "\\" + name;
                if (asposeClient != null) {
                    if (!asposeClient.ExistFolder(subfolder)) {
                        asposeClient.CreateFolder(subfolder);
                    }
                }
                else if (chilkatClient != null) {
                    chilkatClient.CreateMailbox(subfolder);
                }
                else if (mailbeeClient.DownloadFolders(false, null, subfolder).Count == 0) {
                    mailbeeClient.CreateFolder(subfolder);
                }
                ReadFolderStructure(exportType, tag, subfolder, file, subPath == "" ? name : subPath + "\\" + name, status, asposeClient, chilkatClient, mailbeeClient);
            }
        }

        /// <summary>A message box shown above every other window.</summary>
        internal static class TopMostMessageBox {
            public static DialogResult Show(string message, string caption) {
                using (Form owner = new Form { TopMost = true }) {
                    return MessageBox.Show(owner, message, caption);
                }
            }
        }
    }
}
