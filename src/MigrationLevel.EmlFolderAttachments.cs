/*
 * Runs the end of an extraction job and the work behind it for one form. The main work walks a
 * checked folder tree and pulls attachments out of the .emlx or .eml files in each folder. Each
 * folder's attachments go to an output directory tree that mirrors the source tree. Attachments
 * are filtered by extension, and their names are cleaned of invalid characters. Bytes read are
 * added to a running usage total, which is stored AES-encrypted in the registry. The shared flag
 * m_bool carries the user's stop choice from button1_Click and MigrationLevel_FormClosing to the
 * export loops. A loop checks it before each file and before each child folder, and quits at the
 * first check after it is set. The exports start at ExportRecursiveEMLXFolder or
 * ExportRecursiveEMLFolder, which build the root output path and then hand off to the recursive
 * workers.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static System.IO.Path;
namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {

        /// <summary>
        /// Has two modes, chosen by button1's caption. When the caption reads "Done", m_Choosed
        /// selects which extraction screen's folder-open flag applies. If that flag is set, the
        /// output folder is opened in the shell, or an info box says there is no data; either way
        /// the form is then disposed. Any other m_Choosed value, or a cleared flag, disposes the
        /// form without opening anything. With any other caption the button asks whether to stop,
        /// and only raises the stop flag.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.button1.Text == "Done")
                {
                    // The "Email" choice opens the folder only when both m_BoolOmitStructure and
                    // m_BoolFolderOpen are true. If either is false, the form just closes.
                    if (Kernel_Email_Converter.m_Choosed == "Email")
                    {
                        if (ExtractEmailAddresses.m_BoolOmitStructure == true)
                        {
                            if (ExtractEmailAddresses.m_BoolFolderOpen == true)
                            {
                                string strPath = Kernel_Email_Converter.m_MainPath;
                                // The path is run through funToReturnLongPathValid before anything
                                // else. Its result is both what is tested for existence and what
                                // is handed to the shell.
                                strPath = funToReturnLongPathValid(strPath);
                                if (Directory.Exists(strPath) == true)
                                {
                                    Program.funToOpenInShell(strPath);
                                }
                                else
                                {
                                    // Invoke runs the message box synchronously on objTop's
                                    // thread, with objTop as owner, so the form is not disposed
                                    // until the user dismisses it.
                                    objTop.Invoke(new Action(() => MessageBox.Show(objTop, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information)));
                                }
                                // The folder-opened flag is cleared only on the branches that
                                // tried to open a folder. The branches that simply dispose leave
                                // it as it was.
                                MigrationLevel.m_BoolFolderOpened = false;
                                this.Dispose();
                            }
                            else
                            {
                                this.Dispose();
                            }
                        }
                        else
                        {
                            this.Dispose();
                        }
                    }
                    else if (Kernel_Email_Converter.m_Choosed == "Attachment")
                    {
                        // The "Attachment" choice has the same flow as "Email", but it gates on a
                        // single flag, ExtractAttachments.m_BoolFolderOpen, with no omit-structure
                        // check.
                        if (ExtractAttachments.m_BoolFolderOpen == true)
                        {
                            string strPath = Kernel_Email_Converter.m_MainPath;
                            strPath = funToReturnLongPathValid(strPath);
                            if (Directory.Exists(strPath) == true)
                            {
                                Program.funToOpenInShell(strPath);
                            }
                            else
                            {
                                objTop.Invoke(new Action(() => MessageBox.Show(objTop, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information)));
                            }
                            MigrationLevel.m_BoolFolderOpened = false;
                            this.Dispose();
                        }
                        else
                        {
                            this.Dispose();
                        }
                    }
                    else if (Kernel_Email_Converter.m_Choosed == "Attachment_Selected")
                    {
                        // "Attachment_Selected" reads its flag from AttachmentExtractSelected,
                        // while the path still comes from Kernel_Email_Converter.m_MainPath.
                        if (AttachmentExtractSelected.m_BoolFolderOpen == true)
                        {
                            string strPath = Kernel_Email_Converter.m_MainPath;
                            strPath = funToReturnLongPathValid(strPath);
                            if (Directory.Exists(strPath) == true)
                            {
                                Program.funToOpenInShell(strPath);
                            }
                            else
                            {
                                objTop.Invoke(new Action(() => MessageBox.Show(objTop, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information)));
                            }
                            MigrationLevel.m_BoolFolderOpened = false;
                            this.Dispose();
                        }
                        else
                        {
                            this.Dispose();
                        }
                    }
                    else
                    {
                        // Any other value of m_Choosed, including null, just disposes the form
                        // without opening a folder.
                        this.Dispose();
                    }
                }
                else
                {
                    // Invoke waits for the delegate to finish, so dg holds the user's answer when
                    // it is tested. The None start value only matters if the delegate never
                    // assigns it.
                    DialogResult dg = DialogResult.None;
                    objTop.Invoke(new Action(() => dg = MessageBox.Show(objTop, "Do you want to stop the data extraction?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
                    if (dg == DialogResult.Yes)
                    {
                        // Setting m_bool does not close the form or interrupt work at once. The
                        // export loops see it at their next file or child-folder check and break
                        // out. Answering No leaves everything unchanged.
                        m_bool = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every catch in this file logs the same way. WriteLog gets the timestamp, message
                // and stack trace. WriteLogOuter gets only the timestamp and message, and only
                // when m_BoolLogReport is true. After logging, the handler returns normally.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }

        /// <summary>
        /// Close requests are refused while the caption is not "Done". The refusal is set before
        /// the question is asked, so even a Yes leaves the form open and only raises the stop flag.
        /// Once the caption is "Done", the close goes ahead and m_PS is released first if it was
        /// ever assigned.
        /// </summary>
        private void MigrationLevel_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult dg;
            try
            {
                if (this.button1.Text != "Done")
                {
                    e.Cancel = true;
                    // dg must be definitely assigned before it is read after the lambda, because
                    // an assignment inside a lambda does not count for the compiler. Abort is only
                    // that starting value, and the message box replaces it.
                    dg = DialogResult.Abort;
                    objTop.Invoke(new Action(() => dg = MessageBox.Show(objTop, "Do you want to stop the data extraction?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question)));
                    if (dg == DialogResult.Yes)
                    {
                        m_bool = true;
                        return;
                    }
                }
                else if (m_PS != null)
                {
                    // m_PS is disposed only on the finished path. When it is null, there is
                    // nothing to release and the close proceeds.
                    m_PS.Dispose();
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }

        private void progressBar1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Decides from a file name whether an attachment is saved. A name with no extension
        /// returns m_boolWithoutExtension, whatever the filter settings. With the filter off, every
        /// name is accepted. Exclude mode rejects names whose extension is listed. Include mode
        /// accepts only listed extensions. If the filter is on but neither mode is set, every name
        /// is accepted. Any exception makes it return false, so that attachment is skipped.
        /// </summary>
        private bool AttachmentFilter(string strFileName)
        {
            try
            {
                // GetExtension keeps the leading dot, for example ".pdf" for "a.pdf". A name
                // ending in a bare dot, such as "report.", gives "" and so counts as having no
                // extension.
                string strExt = GetExtension(strFileName);
                if (strExt == "")
                {
                    return m_boolWithoutExtension;
                }
                else
                {
                    if (ExtractAttachments.m_BoolFilter == true)
                    {
                        if (ExtractAttachments.m_BoolExclude == true)
                        {
                            // Matching uses plain == and is case-sensitive. An entry only matches
                            // if it is written exactly as GetExtension returns it, so "scan.PDF"
                            // does not match ".pdf".
                            foreach (string str in ExtractAttachments.m_ExtFilter)
                            {
                                if (strExt == str)
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (ExtractAttachments.m_BoolInclude == true)
                            {
                                foreach (string str in ExtractAttachments.m_ExtFilter)
                                {
                                    if (strExt == str)
                                    {
                                        return true;
                                    }
                                }
                                // Include mode with no matching entry rejects the name. An empty
                                // include list therefore rejects every name that has an extension.
                                return false;
                            }
                        }
                    }
                    // This is reached when the filter is off, when exclude mode found no match, or
                    // when the filter is on with neither mode set.
                    return true;
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
                return false;
            }
        }

        /// <summary>
        /// Loads each file directly inside strSrcPath as an Outlook message and hands its
        /// attachments to SaveAttachment. A file is loaded only if its Extension equals
        /// strFileExtension exactly, dot and case included. Subfolders are not searched. One
        /// failing file aborts the rest of the folder and returns false. The true result does not
        /// reflect SaveAttachment's own result, which is not checked.
        /// </summary>
        private bool ReadAttachments(string strSrcPath, string strDestPath, string strFileExtension, ref string strError)
        {
            try
            {
                DirectoryInfo d = new DirectoryInfo(strSrcPath);
                foreach (FileInfo fInfo in d.GetFiles())
                {
                    // FileInfo.Extension includes the dot and keeps the case on disk. With
                    // strFileExtension ".msg", a file named "A.MSG" is skipped.
                    if (fInfo.Extension == strFileExtension)
                    {
                        MsgLoadOptions options = new MsgLoadOptions();
                        MapiMessage mapiMessage = MapiMessage.Load(fInfo.FullName, options);
                        // Messages without attachments never reach SaveAttachment. If no message
                        // has any, the destination directory is never created.
                        if (mapiMessage.Attachments.Count > 0)
                        {
                            SaveAttachment(strDestPath, mapiMessage.Attachments, ref strError);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
                return false;
            }
        }

        /// <summary>
        /// Creates strDestPath if needed. Then each attachment whose DisplayName passes
        /// AttachmentFilter is written under its cleaned name. Names are not made unique, so two
        /// attachments with the same cleaned name point at the same file path. The first exception
        /// stops the remaining attachments of that message and returns false.
        /// </summary>
        private bool SaveAttachment(string strDestPath, List<MapiAttachment> mapiAttachment, ref string strError)
        {
            try
            {
                if (Directory.Exists(strDestPath) == false)
                {
                    Directory.CreateDirectory(strDestPath);
                }
                foreach (MapiAttachment item in mapiAttachment)
                {
                    if (AttachmentFilter(item.DisplayName))
                    {
                        string strFileName = item.DisplayName;
                        // Each character that is invalid in a file name becomes '_'. For example,
                        // "Q1/Q2 plan.docx" is saved as "Q1_Q2 plan.docx".
                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                        {
                            if (strFileName.Contains(c))
                            {
                                strFileName = strFileName.Replace(c, '_');
                            }
                        }
                        item.Save(Path.Combine(strDestPath, strFileName));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
                return false;
            }
        }

        /// <summary>
        /// Builds the root output directory for a tree node and starts the .emlx recursion there.
        /// The node's FullPath, with every colon removed, is appended to m_MainPath. Then each
        /// segment is trimmed and the segments are rejoined with single backslashes. For example,
        /// m_MainPath "D:\Out" and FullPath "C:\Mail\Inbox" give "D:\Out\C\Mail\Inbox".
        /// </summary>
        public void ExportRecursiveEMLXFolder(TreeNode tr, string path)
        {
            try
            {
                // Only the tree path loses its colons; m_MainPath keeps its drive colon. The split
                // keeps empty entries so that the loop below can detect a leading UNC double
                // backslash.
                string[] strPathArray = (Kernel_Email_Converter.m_MainPath + @"\" + tr.FullPath.Replace(":", "")).Split(new string[] { "\\" }, StringSplitOptions.None);
                string str = "";
                foreach (string strPath in strPathArray)
                {
                    // An empty segment, for example from a leading "\\" or a doubled separator,
                    // starts the path with a single backslash when nothing is gathered yet, and
                    // is skipped otherwise.
                    if (strPath == "")
                    {
                        if (str == "")
                        {
                            // For a UNC main path such as \\srv\share, the segments are "", "",
                            // "srv" and "share". The first empty segment gives "\", the second is
                            // skipped, and appending "srv" yields "\\srv", so the double leading
                            // backslash survives.
                            str = "\\";
                        }
                    }
                    else
                    {
                        if (str == "")
                        {
                            // Trimming each segment means a folder shown as "Inbox " writes to
                            // "Inbox" in the output tree.
                            str = strPath.Trim();
                        }
                        else
                        {
                            str = str + "\\" + strPath.Trim();
                        }
                    }
                }
                // funToMakeDirAcceptable gets the joined path before it becomes dDir. The
                // recursion only extends this result by appending child folder names.
                str = funToMakeDirAcceptable(str);
                // Failures while building the path are caught below and skip the whole node.
                // Failures inside the recursion are caught there, so they do not reach this
                // handler.
                this.ExportRecurseEMLXFolder(str, tr);
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }
    /// <summary>
    /// Handles one tree node, then recurses into its children. File work happens only for nodes
    /// whose StateImageIndex is 1 or 2; other nodes are passed over but their children are still
    /// visited. For a handled node, it lists the folder's .emlx files and gets the output directory
    /// from strToCreateDirectory. It then extracts each file's named attachments under the
    /// ExtractAttachments filter settings and adds this folder's byte count to the stored usage
    /// total. Each child writes under dDir plus the last segment of its own folder path.
    /// </summary>
    public void ExportRecurseEMLXFolder(string dDir, TreeNode tr)
        {
            // The byte count is local to one folder. Every recursion level adds its own total to
            // the stored counter at the end of its own file loop.
            long lngFilesSize = 0;
            // This fixed ceiling is compared with this folder's running bytes plus the stored
            // free-usage total, and only in the free or expired modes.
            long max256 = 268435456000;
            try
            {
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    // Tag must hold a FolderIdGetSet. Any other value throws here, and the outer
                    // catch then skips this node's files and all its children.
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;
                    // These Invoke calls run synchronously on the label's thread, so the folder
                    // name is shown before the file listing starts.
                    labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = objSubNode.Path));
                    labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path)));
                    string strPath = "";
                    
                    // The pattern has a four-character extension, so only files ending in .emlx
                    // are listed.
                    string pattern = "*.emlx";
                    // The path is passed through funToVerifyLongPath before the first listing
                    // attempt.
                    string directoryPath = funToVerifyLongPath(objSubNode.Path); ;
                    string[] FilePathArray = null;
                    try
                    {
                        FilePathArray = Directory.GetFiles(directoryPath, pattern);
                    }
                    catch (Exception ex)
                    {
                        // Any listing failure triggers one retry in extended-length form.
                        // "\\srv\share\dir" becomes "\\?\UNC\srv\share\dir", and "C:\dir" becomes
                        // "\\?\C:\dir". A path that already starts with \\?\ is left alone. If the
                        // retry also throws, the outer catch ends this node, children included.
                        if ((directoryPath.StartsWith(@"\\") && !directoryPath.StartsWith(@"\\?\")))
                        {
                            directoryPath = directoryPath.TrimStart('\\');
                            directoryPath = "\\\\?\\UNC\\" + directoryPath;
                        }
                        // After the UNC rewrite the path starts with \\?\, so this second test
                        // cannot add a second prefix to it.
                        if ((directoryPath.Contains(":") && !directoryPath.StartsWith(@"\\?\")))
                        {
                            directoryPath = @"\\?\" + directoryPath;
                        }
                        FilePathArray = Directory.GetFiles(directoryPath, pattern);

                    }
                    
                    // With no matching files, iTotal is 0. The output directory call and the
                    // progress maximum still run, but the loop body never does.
                    int iTotal = FilePathArray.Length;
                    // strToCreateDirectory returns the directory that strPath then holds, and
                    // every saved attachment of this folder is placed under it.
                    strPath = strToCreateDirectory(dDir, iTotal);
                    // i is 1-based so that it equals the position of the current file. It rises in
                    // the finally block, so a failed file still advances the "item i of N"
                    // display.
                    int i = 1;
                    progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));
                    foreach (string item in FilePathArray)
                    {
                        try
                        {
                            string subitem = funToVerifyLongPath(item);
                            // The stop flag is checked before any work on a file, so a confirmed
                            // stop takes effect at the start of the next file.
                            if (m_bool == true)
                            {
                                break;
                            }
                            // The ceiling is checked before the current file is counted, so the
                            // file that crosses it is still processed. For example, with stored
                            // usage at max256 minus 10 bytes and a 100-byte file, the check passes
                            // and the file is extracted. The next file then breaks the loop.
                            if (CForLaunchUp.m_bFreeVersion == true || CForLaunchUp.m_bExpiredVersion == true)
                            {
                                if ((lngFilesSize + CForLaunchUp.m_UsedSizeFree) >= max256)
                                {
                                    break;
                                }
                            }
                            FileInfo objFile = new FileInfo(subitem);
                            // The size is added before the message is loaded, so a file that later
                            // fails to load still counts toward the total.
                            lngFilesSize = lngFilesSize + (int)objFile.Length;
                            try
                            {
                                // The progress updates have their own empty catch, so a failure in
                                // a UI call does not skip extracting the file.
                                progressBar1.Invoke(new Action(() => progressBar1.Value = i));
                                label1.Invoke(new Action(() => label1.Text = "Extracting item No.- " + i.ToString() + " of " + iTotal.ToString()));
                            }
                            catch (Exception ex)
                            { }
                            #region 
                            EmlxLoadOptions opts = new EmlxLoadOptions();
                            opts.PreserveEmbeddedMessageFormat = true;
                            // The message is loaded from the funToReturnLongPathValid form of the
                            // path. Only its attachment collection is kept.
                            MapiAttachmentCollection attachments = MapiMessage.Load(funToReturnLongPathValid(subitem), opts).Attachments;
                            if (attachments.Count != 0)
                            {
                                foreach (Aspose.Email.Mapi.MapiAttachment attachment in attachments)
                                {
                                    // Attachments with a null or empty LongFileName are skipped
                                    // silently, with nothing logged.
                                    if (!string.IsNullOrEmpty(attachment.LongFileName))
                                    {
                                        // This filter reads the ExtractAttachments settings
                                        // directly and does not use AttachmentFilter. Comparison
                                        // ignores case, so "Scan.PDF" matches ".pdf". A name with
                                        // no extension gives "", which only an empty filter entry
                                        // would match, and m_boolWithoutExtension is not
                                        // consulted.
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Include mode starts as not saved and flips to
                                                // saved on any matching entry. The loop runs through
                                                // the whole list, but the outcome is the same as
                                                // stopping at the first match.
                                                bool blnFilter = false;
                                                foreach (string strFilter in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(attachment.LongFileName).Equals(strFilter, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        blnFilter = true;
                                                    }
                                                }
                                                if (blnFilter)
                                                {
                                                    // In include mode a failed save goes to the empty
                                                    // catch below and is not logged. The exclude and
                                                    // unfiltered branches log their failures.
                                                    try
                                                    {
                                                        string strFileName = attachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (strFileName.Contains(c))
                                                            {
                                                                strFileName = strFileName.Replace(c, '_');
                                                            }
                                                        }
                                                        // An attachment with no BinaryData is logged by name
                                                        // and not written.
                                                        if (attachment.BinaryData != null)
                                                        {
                                                            // The target is this folder's output directory plus
                                                            // the cleaned name. The "MSG" argument is passed
                                                            // through unchanged.
                                                            FunToSaveAttachmentUnique(strPath + "\\" + strFileName, "MSG", attachment);
                                                        }
                                                        else { WriteLog(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n\n\n"); if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n"); } }
                                                    }
                                                    catch (Exception ex)
                                                    { }
                                                }
                                            }
                                            else //exclude
                                            {
                                                // Exclude mode starts as saved and is vetoed by any
                                                // matching entry. An empty list therefore saves
                                                // every named attachment.
                                                bool blnFilter = true;
                                                foreach (string strFilter in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(attachment.LongFileName).Equals(strFilter, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        blnFilter = false;
                                                    }
                                                }
                                                if (blnFilter)
                                                {
                                                    try
                                                    {
                                                        string strFileName = attachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (strFileName.Contains(c))
                                                            {
                                                                strFileName = strFileName.Replace(c, '_');
                                                            }
                                                        }
                                                        if (attachment.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(strPath + "\\" + strFileName, "MSG", attachment);
                                                        }
                                                        else { WriteLog(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n\n\n"); if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n"); } }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                                        if (m_BoolLogReport == true)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With the filter off, every attachment that has a
                                            // LongFileName is saved after the same name cleaning.
                                            try
                                            {
                                                string strFileName = attachment.LongFileName;
                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                {
                                                    if (strFileName.Contains(c))
                                                    {
                                                        strFileName = strFileName.Replace(c, '_');
                                                    }
                                                }
                                                if (attachment.BinaryData != null)
                                                {
                                                    FunToSaveAttachmentUnique(strPath + "\\" + strFileName, "MSG", attachment);
                                                }
                                                else { WriteLog(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n\n\n"); if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n"); } }
                                            }
                                            catch (Exception ex)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                                if (m_BoolLogReport == true)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion ?>
                        }
                        catch (Exception ex)
                        {
                            // A failure on one file is logged here, and the loop moves on to the
                            // next file in the folder.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                            }
                        }
                        finally
                        {
                            i++;
                        }
                    }
                    // The stored total is updated only when this folder read some bytes. In paid
                    // mode the new m_UsedSize is encrypted with the key and IV from
                    // Export_Operation and written as "v12" under both m_LMkey and m_CUkey. In
                    // free or expired mode, m_UsedSizeFree is written as "v7" under m_LMkey only.
                    if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                    {
                        if (lngFilesSize > 0)
                        {
                            try
                            {
                                // The in-memory counter is raised before encryption and the
                                // registry writes. If a write throws, memory is ahead of the
                                // stored value.
                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lngFilesSize;
                                string s = CForLaunchUp.m_UsedSize.ToString();
                                s = AesOperation.Encrypt(s, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", s);
                                m_CUkey.SetValue("v12", s);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (lngFilesSize > 0)
                        {
                            try
                            {
                                // Later folders in the same run see this raised m_UsedSizeFree in
                                // their ceiling check, so the limit accumulates across the whole
                                // tree.
                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lngFilesSize;
                                string s = CForLaunchUp.m_UsedSizeFree.ToString();
                                s = AesOperation.Encrypt(s, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v7", s);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                }
                            }
                        }
                    }
                }
                // Children are visited whether or not this node's own files were processed. Their
                // output directories are built from their Tag paths, not from the tree text.
                if (tr.Nodes != null && tr.Nodes.Count > 0)
                {
                    foreach (TreeNode trChild in tr.Nodes)
                    {
                        if (m_bool == true)
                        {
                            break;
                        }
                        // The child's folder name is the last backslash segment of its Tag path.
                        // For example, "C:\Mail\Inbox\Work" gives dDir + "\Work". A Tag path
                        // ending in a backslash gives an empty segment, so the child writes into
                        // dDir itself.
                        string[] strPathArray = ((FolderIdGetSet)trChild.Tag).Path.Split(new string[] { "\\" }, StringSplitOptions.None);
                        string strPath = strPathArray[strPathArray.Length - 1];
                        this.ExportRecurseEMLXFolder(dDir + "\\" + strPath, trChild);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception that reaches here ends this node and its unvisited children. The
                // parent's loop still continues with the next sibling.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }

        /// <summary>
        /// Builds the root output path exactly as ExportRecursiveEMLXFolder does. It then starts
        /// the .eml recursion instead.
        /// </summary>
        public void ExportRecursiveEMLFolder(TreeNode tr, string path)
        {
            try
            {
                string[] strPathArray = (Kernel_Email_Converter.m_MainPath + @"\" + tr.FullPath.Replace(":", "")).Split(new string[] { "\\" }, StringSplitOptions.None);
                string str = "";
                foreach (string strPath in strPathArray)
                {
                    if (strPath == "")
                    {
                        if (str == "")
                        {
                            str = "\\";
                        }
                    }
                    else
                    {
                        if (str == "")
                        {
                            str = strPath.Trim();
                        }
                        else
                        {
                            str = str + "\\" + strPath.Trim();
                        }
                    }
                }
                str = funToMakeDirAcceptable(str);
                // Everything below the root is built inside ExportRecurseEMLFolder, which is
                // recursive and appends one folder segment per level.
                this.ExportRecurseEMLFolder(str, tr);
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }
       
        /// <summary>
        /// Same per-node flow as ExportRecurseEMLXFolder: state check, folder listing with the
        /// extended-path retry, the size ceiling, filtered attachment saving, counter persistence
        /// and child recursion. The differences are the file pattern and the load options.
        /// </summary>
        public void ExportRecurseEMLFolder(string dDir, TreeNode tr)
        {
            long lngFilesSize = 0;
            long max256 = 268435456000;
            try
            {
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;
                    labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = objSubNode.Path));
                    labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path)));
                    string strPath = "";

                    // A search pattern with a three-character extension also matches longer
                    // extensions that begin with it. So this listing returns .emlx files as well
                    // as .eml files, and both are loaded with the EML options.
                    string pattern = "*.eml";
                    string directoryPath = funToVerifyLongPath(objSubNode.Path); ;
                    string[] FilePathArray=null;
                    try
                    {
                        FilePathArray = Directory.GetFiles(directoryPath, pattern);
                    }
                    catch (Exception ex)
                    {
                        // Same extended-length retry as the .emlx worker: UNC paths gain \\?\UNC\,
                        // drive paths gain \\?\, and a second failure ends the node.
                        if ((directoryPath.StartsWith(@"\\") && !directoryPath.StartsWith(@"\\?\")))
                        {
                            directoryPath = directoryPath.TrimStart('\\');
                            directoryPath = "\\\\?\\UNC\\" + directoryPath;
                        }
                        if ((directoryPath.Contains(":") && !directoryPath.StartsWith(@"\\?\")))
                        {
                            directoryPath = @"\\?\" + directoryPath;
                        }
                        FilePathArray = Directory.GetFiles(directoryPath, pattern);

                    }
                  
                    int iTotal =FilePathArray.Length;
                    strPath = strToCreateDirectory(dDir, iTotal);
                    
                    int i = 1;
                    progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));
                    foreach (string item in FilePathArray)
                    {
                        try
                        {
                            string subitem = funToVerifyLongPath(item);
                            // The stop flag is checked per file, as in the .emlx worker, before
                            // the ceiling test and before any file work.
                            if (m_bool == true)
                            {
                                break;
                            }
                            if (CForLaunchUp.m_bFreeVersion == true || CForLaunchUp.m_bExpiredVersion == true)
                            {
                                // The ceiling is checked before the current file is counted, so
                                // the file that crosses the limit is still extracted.
                                if ((lngFilesSize + CForLaunchUp.m_UsedSizeFree) >= max256)
                                {
                                    break;
                                }
                            }
                            FileInfo objFile = new FileInfo(subitem);
                            lngFilesSize = lngFilesSize + (int)objFile.Length;
                            try
                            {
                                progressBar1.Invoke(new Action(() => progressBar1.Value = i));
                                label1.Invoke(new Action(() => label1.Text = "Extracting item No.- " + i.ToString() + " of " + iTotal.ToString()));
                            }
                            catch (Exception ex)
                            { }
                            #region ExportEml

                            EmlLoadOptions opts = new EmlLoadOptions();
                            // This is the only load option set for .eml files. The .emlx worker
                            // sets PreserveEmbeddedMessageFormat instead.
                            opts.PreserveTnefAttachments = true;

                            MapiAttachmentCollection attachments = MapiMessage.Load(funToReturnLongPathValid(subitem), opts).Attachments;
                            if (attachments.Count != 0)
                            {
                                foreach (Aspose.Email.Mapi.MapiAttachment attachment in attachments)
                                {
                                    if (!string.IsNullOrEmpty(attachment.LongFileName))
                                    {
                                        // The filter rules match the .emlx worker:
                                        // case-insensitive include or exclude against
                                        // ExtractAttachments.m_ExtFilter, with include-mode save
                                        // failures dropped without a log.
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                bool blnFilter = false;
                                                foreach (string strFilter in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(attachment.LongFileName).Equals(strFilter, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        blnFilter = true;
                                                    }
                                                }
                                                if (blnFilter)
                                                {
                                                    try
                                                    {
                                                        string strFileName = attachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (strFileName.Contains(c))
                                                            {
                                                                strFileName = strFileName.Replace(c, '_');
                                                            }
                                                        }
                                                        if (attachment.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(strPath + "\\" + strFileName, "MSG", attachment);
                                                        }
                                                        else { WriteLog(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n\n\n"); if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n"); } }
                                                    }
                                                    catch (Exception ex)
                                                    { }
                                                }
                                            }
                                            else //exclude
                                            {
                                                bool blnFilter = true;
                                                foreach (string strFilter in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(attachment.LongFileName).Equals(strFilter, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        blnFilter = false;
                                                    }
                                                }
                                                if (blnFilter)
                                                {
                                                    try
                                                    {
                                                        string strFileName = attachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (strFileName.Contains(c))
                                                            {
                                                                strFileName = strFileName.Replace(c, '_');
                                                            }
                                                        }
                                                        if (attachment.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(strPath + "\\" + strFileName, "MSG", attachment);
                                                        }
                                                        else { WriteLog(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n\n\n"); if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n"); } }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                                        if (m_BoolLogReport == true)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With the filter off, every named attachment with
                                            // data is saved under the folder's output directory.
                                            try
                                            {
                                                string strFileName = attachment.LongFileName;
                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                {
                                                    if (strFileName.Contains(c))
                                                    {
                                                        strFileName = strFileName.Replace(c, '_');
                                                    }
                                                }
                                                if (attachment.BinaryData != null)
                                                {
                                                    FunToSaveAttachmentUnique(strPath + "\\" + strFileName, "MSG", attachment);
                                                }
                                                else { WriteLog(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n\n\n"); if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strFileName + "   can't be saved due to null data.\n" + "______________________________________" + "\n"); } }
                                            }
                                            catch (Exception ex)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                                if (m_BoolLogReport == true)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            #endregion ?>
                        }
                        catch (Exception ex)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                            }
                        }
                        finally
                        {
                            i++;
                        }
                    }
                    // The usage total is persisted under the same registry values and keys, and in
                    // the same order, as in the .emlx worker.
                    if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                    {
                        if (lngFilesSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lngFilesSize;
                                string s = CForLaunchUp.m_UsedSize.ToString();
                                s = AesOperation.Encrypt(s, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", s);
                                m_CUkey.SetValue("v12", s);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (lngFilesSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lngFilesSize;
                                string s = CForLaunchUp.m_UsedSizeFree.ToString();
                                s = AesOperation.Encrypt(s, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v7", s);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                }
                            }
                        }
                    }
                }
                // Children recurse into the .eml worker only. A tree is never mixed between the
                // two formats in one run.
                if (tr.Nodes != null && tr.Nodes.Count > 0)
                {
                    foreach (TreeNode trChild in tr.Nodes)
                    {
                        if (m_bool == true)
                        {
                            break;
                        }
                        string[] strPathArray = ((FolderIdGetSet)trChild.Tag).Path.Split(new string[] { "\\" }, StringSplitOptions.None);
                        string strPath = strPathArray[strPathArray.Length - 1];
                        this.ExportRecurseEMLFolder(dDir + "\\" + strPath, trChild);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }
    }
}
