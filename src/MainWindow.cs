/*
 * Migrates every path in srcMboxFiles to an IMAP server, one file per pass, and then reports the
 * outcome. For each file it picks one of three clients: Chilkat Imap when
 * c21af53bea48ce05a1f84054553c2d121 is checked, otherwise Aspose ImapClient when
 * c4e98bc7b58f934d5d2116b268d26fcab is 0, and otherwise MailBee Imap. Each branch builds a target
 * folder path from the text of c0e0c1b70ab917e6a4d4968c8187cfb89 and the file name, creates that
 * folder on the server when needed, passes folder, file path and client to ReadFolderStructure,
 * and then closes the client. The flag ccbc7ab2c7236a01b612275f24e1a0211 can end the loop early
 * and turns the summary into a cancellation notice. After the loop, text chosen by
 * ca028ccb767d0ae7edd988b9dacb4400b is shown and logged, and the console log is opened if it
 * exists.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;

namespace PSTConverterWizard {
    public partial class MainWindow : System.Windows.Forms.Form {

        /// <summary>
        /// There are three ways to leave without the summary. A failed unlock returns at once. A
        /// server folder that the Chilkat branch cannot prepare calls
        /// c938d62c200ad62ab648d743ee475f398 and returns. An exception for any file also calls
        /// c938d62c200ad62ab648d743ee475f398 and returns.
        /// </summary>
        private void c48339a31b314e34070c2bea56f1ab84b() {
            try {
                // Entries are read through ToString, so the list only needs elements whose string
                // form is a file path.
                for (int i = 0; (i < srcMboxFiles.Count); i++) {
                    // This try wraps a single file, but its catch returns from the method. One
                    // failing file therefore stops all later files and the summary.
                    try {
                        if ((c21af53bea48ce05a1f84054553c2d121.Checked == true)) {
                            // These are declared outside the inner try so that they count as
                            // assigned after it. Every path out of the catch returns, so imap is
                            // always set when it is used below.
                            Chilkat.Imap imap;
                            bool success;
                            System.Windows.Forms.MessageBoxButtons val;
                            try {
                                imap = new Chilkat.Imap();
                                // A failed unlock shows the license message and returns from the
                                // whole method. No further files are handled and no summary is
                                // shown.
                                success = imap.UnlockComponent("CHILKAT_UNLOCK_CODE");
                                if ((success != true)) {
                                    val = MessageBoxButtons.OK;
                                    var ___ = System.Windows.Forms.MessageBox.Show("This feature requires license!", this.c0ecb558eb083c33fbd5772779460c6a6, val, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            catch {
                                // Any exception from constructing or unlocking the client is
                                // treated the same as an unlock that returned false.
                                val = MessageBoxButtons.OK;
                                var ___ = System.Windows.Forms.MessageBox.Show("This feature requires license!", this.c0ecb558eb083c33fbd5772779460c6a6, val, MessageBoxIcon.Hand);
                                return;
                            }
                            // SSL is always on in this branch. The port comes from
                            // c348d5711dd4ae5f0d065454f57599740 and the host from
                            // c1ae46d842e1ec813fd855019e77e114f.
                            imap.Ssl = true;
                            imap.Port = this.c348d5711dd4ae5f0d065454f57599740;
                            // If Connect returns false, nothing else happens for this file: no
                            // message appears and the loop goes on to the next path.
                            bool connected = imap.Connect(c1ae46d842e1ec813fd855019e77e114f);
                            success = true;
                            if ((connected == true)) {
                                success = imap.Login(this.ced06307e1118f1cca5016e5e45f32ce8, this.cd6e050aecfdeac1bb16a8d1353b712cb);
                                if ((success == true)) {
                                    // Cancellation is checked only after a successful login. The
                                    // break goes straight to the summary, which then reports a
                                    // cancellation.
                                    if ((this.ccbc7ab2c7236a01b612275f24e1a0211 == true)) {
                                        break;
                                    }
                                    
                                    // The folder name is the text after the last backslash, with
                                    // ".mbox" removed. For example, "C:\Mail\Inbox.mbox" gives
                                    // "Inbox". A path with no backslash leaves the name empty.
                                    // Replace removes every ".mbox" in the name, not only the one
                                    // at the end.
                                    string exportfoldername = string.Empty;
                                    int index = srcMboxFiles[i].ToString().LastIndexOf('\\');
                                    
                                    if ((index != -1))
                                    {
                                        exportfoldername = srcMboxFiles[i].ToString().Substring( (index + 1));
                                        exportfoldername = exportfoldername.Replace(".mbox", "");
                                    }
                                    
                                    // This base name is used untrimmed here, while the summary
                                    // trims it.
                                    string createfolder = this.c0e0c1b70ab917e6a4d4968c8187cfb89.Text;
                                    
                                    // An exception while creating folders is swallowed, and
                                    // success keeps whatever value it had when the exception was
                                    // thrown.
                                    try {
                                        // When c75980b87e1cbebc038be92c7b3dcf45c is checked, no
                                        // folder is created and an empty folder is passed on. When
                                        // ca028ccb767d0ae7edd988b9dacb4400b is 29, the base folder
                                        // is used without the file name and nothing is created, so
                                        // success stays true.
                                        if ((c75980b87e1cbebc038be92c7b3dcf45c.Checked == false)) {
                                            if ((ca028ccb767d0ae7edd988b9dacb4400b != 29)) {
                                                createfolder = (createfolder + ("\\" + exportfoldername));
                                                // First attempt: with base "Backup" and file
                                                // "Inbox", this creates "Backup\Inbox". If that
                                                // fails, the fallback creates "INBOX\Backup" and
                                                // then "INBOX\Backup\Inbox".
                                                success = imap.CreateMailbox(createfolder);
                                                if ((success == false)) {
                                                    createfolder = ("INBOX\\" + this.c0e0c1b70ab917e6a4d4968c8187cfb89.Text);
                                                    success = imap.CreateMailbox(createfolder);
                                                    if ((success == true)) {
                                                        // After the fallback parent is created, it is passed
                                                        // to c390041a30ffe0e42fab1267fa7e97f0c.
                                                        // c18495088063d29704fb3d4fa7b5a6de0 is set to true,
                                                        // and the other two branches read that flag when
                                                        // they name later folders.
                                                        c390041a30ffe0e42fab1267fa7e97f0c(createfolder);
                                                        c18495088063d29704fb3d4fa7b5a6de0 = true;
                                                        createfolder = (createfolder + ("\\" + exportfoldername));
                                                        success = imap.CreateMailbox(createfolder);
                                                    }
                                                }
                                            }
                                        }
                                        
                                        else {
                                            createfolder = string.Empty;
                                        }
                                    }
                                    
                                    catch {
                                    }
                                    
                                    // ReadFolderStructure runs only when the folder step
                                    // succeeded. Before the call, the client goes into
                                    // cbed4dfb92891e12d43c2981caea5bb31 and the file path into
                                    // ce567cdb4601176d86b777b179d86ebe5.
                                    if ((success == true)) {
                                        cbed4dfb92891e12d43c2981caea5bb31 = imap;
                                        ce567cdb4601176d86b777b179d86ebe5 = srcMboxFiles[i].ToString();
                                        try {
                                            // The Chilkat client goes in the eighth argument
                                            // position. The call at the end of the loop puts the
                                            // Aspose client in the seventh and the MailBee client
                                            // in the ninth.
                                            this.ReadFolderStructure(21, null, createfolder, srcMboxFiles[i].ToString(), "", cb3a2e9ec4dd0ec6f262f09faec175cb7, null, imap, null);
                                        }
                                        finally {
                                            // The finally disconnects even when
                                            // ReadFolderStructure throws. A failure to disconnect
                                            // is ignored, and any exception from the read then
                                            // reaches the per-file catch.
                                            try {
                                                imap.Disconnect();
                                            }
                                            catch {
                                            }
                                        }
                                    }
                                    
                                    else {
                                        // The warning depends on
                                        // ca028ccb767d0ae7edd988b9dacb4400b. Values 13, 15 and 28
                                        // also open a help page in the default browser. Values 27,
                                        // 29 and 30 show only the credentials message. Any other
                                        // value shows nothing before the run ends.
                                        val = MessageBoxButtons.OK;
                                        if (((ca028ccb767d0ae7edd988b9dacb4400b == 13) 
                                                    || (ca028ccb767d0ae7edd988b9dacb4400b == 28))) {
                                            String error = "IMMI is able to export your mails to the specified folder. However, port 993 i." +
"e. SSL port looks to be either blocked or not accepting connections in your netw" +
"ork. Therefore taking the export backup with IMMI will not be successful. Pleas" +
"e try with some other mail client (to export mbox to IMAP)";
                                            MessageBox.Show(error, this.c0ecb558eb083c33fbd5772779460c6a6, val, MessageBoxIcon.Warning);
                                            Process.Start("https://www.vendor-help.example/articles/migrate-mail-account");
                                        }
                                        
                                        else if ((ca028ccb767d0ae7edd988b9dacb4400b == 15)) {
                                            MessageBox.Show("Your mail server doesn\'t support IMAP emails.Hence Conversion Session is ended here" +
".Would you like to see other methods to proceed with this server mailbox ?", this.c0ecb558eb083c33fbd5772779460c6a6, val, MessageBoxIcon.Warning);
                                            Process.Start("https://www.vendor-help.example/articles/access-imap-server");
                                        }
                                        
                                        else if (((ca028ccb767d0ae7edd988b9dacb4400b == 29) 
                                                    || ((ca028ccb767d0ae7edd988b9dacb4400b == 30) 
                                                    || (ca028ccb767d0ae7edd988b9dacb4400b == 27)))) {
                                            MessageBox.Show("Entered username or password could be incorrect.Please try again with correct a" +
"ccount credentials.", this.c0ecb558eb083c33fbd5772779460c6a6, val, MessageBoxIcon.Warning);
                                        }
                                        
                                        // The run ends here without the summary.
                                        // c938d62c200ad62ab648d743ee475f398 is called first, as on
                                        // the other error paths.
                                        c938d62c200ad62ab648d743ee475f398();
                                        return;
                                    }
                                }
                                else {
                                    // A failed login disconnects and moves on to the next file
                                    // without telling the user.
                                    imap.Disconnect();
                                }
                            }
                        }
                        
                        else {
                            // Branch for the Aspose and MailBee clients.
                            string createfolder = c0e0c1b70ab917e6a4d4968c8187cfb89.Text;
                            Aspose.Email.Clients.Imap.ImapClient asposeClient = null;
                            // The MailBee instance is created here even on the Aspose path.
                            // Because of this, the ninth argument to ReadFolderStructure is never
                            // null.
                            MailBee.ImapMail.Imap imapClient = new MailBee.ImapMail.Imap();
                            
                            // In this branch, cancellation is checked before any connection is
                            // opened.
                            if ((ccbc7ab2c7236a01b612275f24e1a0211 == true)) {
                                break;
                            }
                            
                            string exportfoldername = string.Empty;
                            int index = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            
                            if ((index != -1))
                            {
                                exportfoldername = srcMboxFiles[i].ToString().Substring((index + 1));
                                exportfoldername = exportfoldername.Replace(".mbox", "");
                            }
                            
                            if ((c4e98bc7b58f934d5d2116b268d26fcab == 0)) {
                                asposeClient = new Aspose.Email.Clients.Imap.ImapClient(c1ae46d842e1ec813fd855019e77e114f, c348d5711dd4ae5f0d065454f57599740, ced06307e1118f1cca5016e5e45f32ce8, cd6e050aecfdeac1bb16a8d1353b712cb);
                                // Aspose takes this timeout in milliseconds, so 400000 is 400
                                // seconds.
                                asposeClient.Timeout = 400000;
                                try {
                                    if ((c75980b87e1cbebc038be92c7b3dcf45c.Checked == false)) {
                                        if ((ca028ccb767d0ae7edd988b9dacb4400b != 29)) {
                                            
                                            // If the Chilkat fallback set the flag earlier, "(2)"
                                            // is inserted before ".msf". For example, "Inbox.msf"
                                            // becomes "Inbox(2).msf". Names that do not contain
                                            // ".msf" are unchanged.
                                            if ((c18495088063d29704fb3d4fa7b5a6de0 == true)) {
                                                exportfoldername = exportfoldername.Replace(".msf", "(2).msf");
                                                createfolder = (createfolder + ("\\" + exportfoldername));
                                            }
                                            
                                            else {
                                                createfolder = (createfolder + ("\\" + exportfoldername));
                                            }
                                        }
                                        // Creating the folder only when ExistFolder reports it
                                        // missing stops a second file with the same name from
                                        // failing on creation. When the value is 29, the base
                                        // folder itself is checked.
                                        if ((asposeClient.ExistFolder(createfolder) == false)) {
                                            asposeClient.CreateFolder(createfolder);
                                        }
                                    }
                                    
                                    else {
                                        createfolder = string.Empty;
                                    }
                                }
                                
                                catch {
                                }
                                
                                // The client is stored even when folder preparation threw, because
                                // that exception was swallowed above.
                                c2ebe0fd7ece16a830f7ded95cf35463d = asposeClient;
                            }
                            
                            else {
                                // If Connect or Login returns false, nothing is reported.
                                // createfolder stays the untouched base text, and
                                // ReadFolderStructure still runs with a client that is not logged
                                // in.
                                try {
                                    imapClient = new MailBee.ImapMail.Imap();
                                    if ((imapClient.Connect(c1ae46d842e1ec813fd855019e77e114f, c348d5711dd4ae5f0d065454f57599740) == true)) {
                                        if ((imapClient.Login(ced06307e1118f1cca5016e5e45f32ce8, cd6e050aecfdeac1bb16a8d1353b712cb) == true)) {
                                            if ((c75980b87e1cbebc038be92c7b3dcf45c.Checked == false)) {
                                                if ((ca028ccb767d0ae7edd988b9dacb4400b != 29)) {
                                                    if ((c18495088063d29704fb3d4fa7b5a6de0 == true)) {
                                                        exportfoldername = exportfoldername.Replace(".msf", "(2).msf");
                                                        createfolder = (createfolder + ("\\" + exportfoldername));
                                                    }
                                                    
                                                    else {
                                                        createfolder = (createfolder + ("\\" + exportfoldername));
                                                    }
                                                }
                                                
                                                // The folder path is used as the name filter, so an
                                                // empty result means the folder does not exist yet.
                                                MailBee.ImapMail.FolderCollection folders = imapClient.DownloadFolders(false, null, createfolder);
                                                if ((folders.Count == 0)) {
                                                    imapClient.CreateFolder(createfolder);
                                                }
                                            }
                                            
                                            else {
                                                createfolder = string.Empty;
                                            }
                                            
                                            // This is set only after a successful login, so after
                                            // a failed login c1d4b98a90ac6f58e97d9e9107ce0c31f
                                            // keeps its earlier value.
                                            c1d4b98a90ac6f58e97d9e9107ce0c31f = imapClient;
                                            try {
                                                // When c17965217c75b30c074f39d100b7472d5 is set, the
                                                // session is logged to Output\import_log.txt under
                                                // c741d519d6563b1e306b99092043a99b0. The size cap is
                                                // 5242880 bytes, that is 5 × 1024 × 1024. Errors
                                                // while setting up the log are ignored.
                                                if ((c17965217c75b30c074f39d100b7472d5 != false)) {
                                                    imapClient.Log.Enabled = true;
                                                    imapClient.Log.Filename = (c741d519d6563b1e306b99092043a99b0 + "\\Output\\import_log.txt");
                                                    imapClient.Log.MaxSize = 5242880;
                                                }
                                            }
                                            
                                            catch {
                                            }
                                        }
                                    }
                                }
                                
                                catch {
                                }
                            }
                            // Both non-Chilkat clients record the current path here before the
                            // read starts.
                            ce567cdb4601176d86b777b179d86ebe5 = srcMboxFiles[i].ToString();
                            try {
                                this.ReadFolderStructure(21, null, createfolder, srcMboxFiles[i].ToString(), "", cb3a2e9ec4dd0ec6f262f09faec175cb7, asposeClient, null, imapClient);
                            }
                            finally {
                                // The client closed is the one the branch chose: Aspose is
                                // disposed when the selector is 0, and otherwise MailBee is
                                // disconnected, even if it never connected. Errors are ignored, so
                                // the loop continues with the next file.
                                try {
                                    if ((c4e98bc7b58f934d5d2116b268d26fcab == 0)) {
                                        asposeClient.Dispose();
                                    }
                                    
                                    else {
                                        imapClient.Disconnect();
                                    }
                                }
                                
                                catch {
                                }
                            }
                        }
                    }
                    
                    catch (System.Exception ex1) {
                        // The exception text is shown, and then the per-file failure ends the
                        // whole run.
                        MessageBox.Show(ex1.Message);
                        c938d62c200ad62ab648d743ee475f398();
                        return;
                    }
                }
                
                // When c75980b87e1cbebc038be92c7b3dcf45c is checked, the name is cleared, so the
                // appended sentence ends with an empty name.
                string foldername = c0e0c1b70ab917e6a4d4968c8187cfb89.Text.Trim();
                string message;
                // The message starts from the cancellation flag and then gets a sentence chosen by
                // ca028ccb767d0ae7edd988b9dacb4400b. Values other than 13, 15 and 27 to 30 get the
                // base text only. The two branches differ only in wording.
                if ((c75980b87e1cbebc038be92c7b3dcf45c.Checked == true)) {
                    foldername = "";
                    if ((ccbc7ab2c7236a01b612275f24e1a0211 == true)) {
                        message = "Migration Process Cancelled!";
                    }
                    else {
                        message = "Congratulations! Export process has been completed.";
                    }
                    
                    if ((ca028ccb767d0ae7edd988b9dacb4400b == 13)) {
                        message = (message + ("\n\nGo to your default mail client and see the folder with the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 28)) {
                        message = (message + ("\n\nGo and check your Apple mail client's MBOX files. Migrated MBOX files contain the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 15)) {
                        message = (message + ("\n\nMigrated Thunderbird MBOX files contain the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 29)) {
                        message = (message + ("\n\nMigrated Rediffmail have folder with the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 30)) {
                        message = (message + ("\n\nMigrated Gmail have folder with the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 27)) {
                        message = (message + ("\n\nMigrated Yahoo have folder with the name " + foldername));
                    }
                }
                
                else {
                    if ((ccbc7ab2c7236a01b612275f24e1a0211 == true)) {
                        message = "Migration Process Cancelled!";
                    }
                    else {
                        message = "Congratulations! Export process has been completed.";
                    }
                    
                    if ((ca028ccb767d0ae7edd988b9dacb4400b == 13)) {
                        message = (message + ("\n\nGo to your default email client MBOX files. Migrated MBOX files contain the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 28)) {
                        message = (message + ("\n\nGo and check your Apple mail client\'s MBOX files. Migrated MBOX files contain the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 15)) {
                        message = (message + ("\n\nMigrated Thunderbird MBOX files contain the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 29)) {
                        message = (message + ("\n\nMigrated Rediffmail have folder structure with the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 30)) {
                        message = (message + ("\n\nMigrated Gmail have folder structure with the name " + foldername));
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 27)) {
                        message = (message + ("\n\nMigrated Yahoo have folder structure with the name " + foldername));
                    }
                }
                
                // For values outside the listed ones, logmsg stays empty and the empty string is
                // still passed to c21caf4cfe2d9737097acbe61a9f34969. A second line then records
                // cancellation or completion. Any exception while logging is ignored.
                try {
                    string logmsg = string.Empty;
                    if ((ca028ccb767d0ae7edd988b9dacb4400b == 13)) {
                        logmsg = "Export process has been completed in Thunderbird email client the name of imported MBOX file is" +
" " + foldername;
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 28)) {
                        logmsg = "Export process has been completed in Apple email client the name of imported MBOX file is" +
" " + foldername;
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 15)) {
                        logmsg = "Export process has been completed in Thunderbird email client the name of imported MBOX file" +
" is " + foldername;
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 29)) {
                        logmsg = "Export process has been completed in Rediffmail email client and it contain folder structur" +
"e with the name " + foldername;
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 30)) {
                        logmsg = "Export process has been completed in Gmail email client and it contain folder structure wit" +
"h the name " + foldername;
                    }
                    
                    else if ((ca028ccb767d0ae7edd988b9dacb4400b == 27)) {
                        logmsg = "Export process has been completed in Yahoo email client and it contain folder structure wit" +
"h the name " + foldername;
                    }
                    
                    c21caf4cfe2d9737097acbe61a9f34969(logmsg);
                    if ((ccbc7ab2c7236a01b612275f24e1a0211 == true)) {
                        c21caf4cfe2d9737097acbe61a9f34969("Cancel migrating files");
                    }
                    
                    else {
                        c21caf4cfe2d9737097acbe61a9f34969("Completed successfully migrating files");
                    }
                }
                
                catch {
                }
                
                // This runs before the message boxes, matching the error paths.
                c938d62c200ad62ab648d743ee475f398();
                TopMostMessageBox.Show(message, this.c0ecb558eb083c33fbd5772779460c6a6);
                // When cac095892aca604041b505806a627862e is set, a second box follows the summary.
                if ((cac095892aca604041b505806a627862e == true)) {
                    message = "Kindly activate your license";
                    TopMostMessageBox.Show(message, this.c0ecb558eb083c33fbd5772779460c6a6);
                }
                
                // The console log is opened in Notepad only if the file exists. A missing log is
                // skipped without any message. The path is quoted so that no backslash or space
                // is taken apart on its way to Notepad.
                string logfile = (c741d519d6563b1e306b99092043a99b0 + "\\Log\\ConsoleLog.txt");
                
                if ((System.IO.File.Exists(logfile) == true)) {
                    Process.Start("notepad", "\"" + logfile + "\"");
                }
            }
            
            catch (System.Exception ex) {
                // Catches errors outside the per-file try, such as those from the summary, logging
                // or opening the log file. It shows the text and calls
                // c938d62c200ad62ab648d743ee475f398 without rethrowing.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                c938d62c200ad62ab648d743ee475f398();
            }
        }
    }
}
