/*
 * Extracts the file attachments of EML and EMLX messages listed on a tree node and saves them
 * under an output folder built from that node, and starts a recursive MSG export for a node. Each
 * search export turns the node's FullPath, placed under Kernel_Email_Converter.m_MainPath, into a
 * normalized directory path and passes it to strToCreateDirectory. It then loads each listed file
 * with Aspose.Email, filters the attachments by extension according to the ExtractAttachments
 * settings, and hands the remaining attachments to FunToSaveAttachmentUnique. Progress goes to the
 * form's labels and progress bar through Invoke, and the shared m_bool flag is checked before each
 * file. The bytes of the files read are added together, limited for free or expired editions, and
 * afterwards added to a CForLaunchUp usage total, which is encrypted and written through m_LMkey
 * and m_CUkey.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static System.IO.Path;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Exports the attachments of every EML file in the node's FolderIdGetSet.files. tr.Tag
        /// must hold a FolderIdGetSet: a Tag of another type throws InvalidCastException, and a
        /// null Tag fails when files is read. In either case the error is logged and nothing is
        /// extracted. The method returns nothing, and its catch blocks log errors instead of
        /// passing them to the caller.
        /// </summary>
        public void ExportSearchEMLFolder(TreeNode tr)
        {
            // Holds the bytes of every file whose size was read during this call. It drives both
            // the free-edition limit check and the usage total that is written after the loop.
            long lTotalSizeUploaded = 0L;
            // The limit for free or expired editions. It is compared with this call's bytes plus
            // the stored CForLaunchUp.m_UsedSizeFree.
            long lLimitSize = 268435456000L;
            try
            {
                FolderIdGetSet folderIdGetSet = (FolderIdGetSet)tr.Tag;
                // Colons are removed only from the node's FullPath, not from m_MainPath, so a
                // drive-letter node becomes a plain folder name. With m_MainPath "C:\Out" and
                // FullPath "D:\Mail\ Inbox " the pieces are "C:", "Out", "D", "Mail" and " Inbox
                // ", which the loop below trims and rejoins as "C:\Out\D\Mail\Inbox".
                string[] strArray = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string path = "";
                // A network root such as \\server\share is kept: the first empty segment sets the
                // path to one backslash, the second empty segment leaves it unchanged, and
                // "server" is then appended after another backslash.
                foreach (string tre in strArray)
                {
                    // An empty segment comes from a leading or doubled backslash. A leading one
                    // starts the path with "\\"; later ones are skipped.
                    if (tre == "")
                        path = path == "" ? "\\" : path;
                    else if (path == "")
                        path = tre.Trim();
                    else
                        path = path + "\\" + tre.Trim();
                }
                // strToCreateDirectory receives the result of funToMakeDirAcceptable, not the raw
                // joined path.
                string path2 = funToMakeDirAcceptable(path);
                try
                {
                    // Invoke runs each control update on the thread that owns the control, so this
                    // method does not have to run on that thread. The full node path goes into
                    // both the label text and its tooltip.
                    labelMigratingFolder.Invoke((Action)(() => labelMigratingFolder.Text = tr.FullPath));
                    labelMigratingFolder.Invoke((Action)(() => toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath)));
                    string strFolderPSTName = "";
                    // iTotal is fixed before the loop and serves as both the progress maximum and
                    // the "of N" count. An empty files array makes it 0, so the loop body never
                    // runs and no usage is recorded.
                    int iTotal = folderIdGetSet.files.Length;
                    // strToCreateDirectory receives the file count as well as the path. Its return
                    // value is the folder into which every saved attachment of this node is
                    // placed.
                    strFolderPSTName = strToCreateDirectory(path2, iTotal);
                    // iCounter starts at 1, so the first file shows as item 1 of iTotal and the
                    // bar reaches its Maximum on the last file.
                    int iCounter = 1;
                    progressBar1.Invoke((Action)(() => progressBar1.Maximum = iTotal));
                    // Each file is handled inside its own try, so a file that fails is logged and
                    // the loop goes on to the next one.
                    foreach (string file in folderIdGetSet.files)
                    {
                        try
                        {
                            // The path returned by funToVerifyLongPath is used to read the file
                            // size, and it is passed through funToReturnLongPathValid again before
                            // the message is loaded.
                            string filePath = funToVerifyLongPath(file);
                            // m_bool is read before each file. Once it is set, the loop ends
                            // without touching the remaining files, and the usage booking after
                            // the loop still counts the files already read.
                            if (m_bool)
                                break;
                            // Only free or expired editions are limited. The check runs before the
                            // current file's size is added, so the last file can push the total
                            // past the limit. For example, with 10 bytes of room left and a
                            // 50-byte file, the file is processed, the total ends 40 bytes over,
                            // and the next iteration breaks.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                // m_UsedSizeFree holds the usage from earlier calls and is updated
                                // only after this loop ends, so this call's running bytes must be
                                // added to it here.
                                if (lTotalSizeUploaded + CForLaunchUp.m_UsedSizeFree >= lLimitSize)
                                    break;
                            }
                            // The size is added as soon as it is read, before the message is
                            // loaded, so a file that then fails to load still counts toward the
                            // total. A missing file throws FileNotFoundException when its Length
                            // is read and adds nothing.
                            FileInfo fileInfo2 = new FileInfo(filePath);
                            lTotalSizeUploaded += fileInfo2.Length;
                            // The progress updates have their own try, so a failed UI update does
                            // not stop the extraction of this file.
                            try
                            {
                                // Invoke waits for the delegate to finish, so the lambda reads the
                                // iCounter value that belongs to this file.
                                progressBar1.Invoke((Action)(() => progressBar1.Value = iCounter));
                                label1.Invoke((Action)(() => label1.Text = "Extracting item No.- " + iCounter.ToString() + " of " + iTotal.ToString()));
                            }
                            catch (Exception)
                            {
                            }
                            // Apart from this load-options setup, this method and
                            // ExportSearchEMLXFolder run the same steps. PreserveTnefAttachments
                            // is switched on before the message is loaded.
                            Aspose.Email.EmlLoadOptions emlLoadOptions = new Aspose.Email.EmlLoadOptions();
                            emlLoadOptions.PreserveTnefAttachments = true;
                            // Only the attachment collection of the loaded MapiMessage is used.
                            // The method writes no message body or other message property
                            // anywhere.
                            MapiAttachmentCollection mapiAttachmentCollection = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(filePath), emlLoadOptions).Attachments;
                            // A message without attachments still advances the progress counter
                            // and counts in the size total.
                            if (mapiAttachmentCollection.Count != 0)
                            {
                                foreach (MapiAttachment attachment in mapiAttachmentCollection)
                                {
                                    // Attachments without a LongFileName are skipped in every
                                    // filter mode, because the name supplies both the extension
                                    // for the test and the output file name.
                                    if (!string.IsNullOrEmpty(attachment.LongFileName))
                                    {
                                        // There are three modes. With m_BoolFilter off, every
                                        // named attachment is saved. With it on, m_BoolInclude
                                        // chooses between saving only the matching extensions and
                                        // saving everything except them.
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            // Include mode saves an attachment only when its
                                            // extension matches an entry in m_ExtFilter, so an
                                            // empty filter list saves nothing.
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                bool flag = false;
                                                foreach (string ext in ExtractAttachments.m_ExtFilter)
                                                {
                                                    // Path.GetExtension returns the extension with its
                                                    // dot, so filter entries take the form ".pdf". The
                                                    // test ignores case, so "Report.PDF" matches ".pdf",
                                                    // and "data.tar.gz" yields ".gz". Scanning continues
                                                    // after a match, but the flag is only ever set to
                                                    // true.
                                                    if (GetExtension(attachment.LongFileName).Equals(ext, StringComparison.CurrentCultureIgnoreCase))
                                                        flag = true;
                                                }
                                                if (flag)
                                                {
                                                    try
                                                    {
                                                        string str2 = attachment.LongFileName;
                                                        // Each character that Path.GetInvalidFileNameChars
                                                        // reports is replaced with '_', so "a/b:c.txt"
                                                        // becomes "a_b_c.txt" and the attachment name is not
                                                        // split into folders.
                                                        foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (str2.Contains(invalidFileNameChar))
                                                                str2 = str2.Replace(invalidFileNameChar, '_');
                                                        }
                                                        // Only attachments that have binary data are saved.
                                                        // When BinaryData is null, the sanitized name is
                                                        // logged and the attachment is skipped.
                                                        if (attachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(strFolderPSTName + "\\" + str2, "MSG", attachment);
                                                        else
                                                        {
                                                            // WriteLog receives the timestamped entry followed
                                                            // by extra blank lines. WriteLogOuter receives the
                                                            // same text only when m_BoolLogReport is set.
                                                            WriteLog(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n\n\n");
                                                            if (MigrationLevel.m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n");
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode saves an attachment unless its
                                                // extension matches an entry, so an empty
                                                // m_ExtFilter saves every named attachment.
                                                bool flag = true;
                                                foreach (string ext in ExtractAttachments.m_ExtFilter)
                                                {
                                                    // This uses the same dotted, case-ignoring
                                                    // comparison as the include branch. Any single match
                                                    // clears the flag, and no later entry sets it back.
                                                    if (GetExtension(attachment.LongFileName).Equals(ext, StringComparison.CurrentCultureIgnoreCase))
                                                        flag = false;
                                                }
                                                if (flag)
                                                {
                                                    try
                                                    {
                                                        // A name such as "x?.doc" is saved as "x_.doc".
                                                        // Every forbidden character maps to the same '_', so
                                                        // the order of replacement does not change the
                                                        // result.
                                                        string str2 = attachment.LongFileName;
                                                        foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (str2.Contains(invalidFileNameChar))
                                                                str2 = str2.Replace(invalidFileNameChar, '_');
                                                        }
                                                        // FunToSaveAttachmentUnique receives the full target
                                                        // path built from strFolderPSTName and the sanitized
                                                        // name, together with "MSG". The same "MSG" is
                                                        // passed in every branch and in both the EML and
                                                        // EMLX methods.
                                                        if (attachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(strFolderPSTName + "\\" + str2, "MSG", attachment);
                                                        else
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n\n\n");
                                                            if (MigrationLevel.m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n");
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // When saving throws, WriteLog receives the message
                                                        // and the stack trace, while WriteLogOuter receives
                                                        // the message alone.
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (MigrationLevel.m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no filter, every attachment that has a
                                            // LongFileName goes through the same sanitize-and-save
                                            // steps as the filtered branches.
                                            try
                                            {
                                                string str2 = attachment.LongFileName;
                                                foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                                                {
                                                    if (str2.Contains(invalidFileNameChar))
                                                        str2 = str2.Replace(invalidFileNameChar, '_');
                                                }
                                                // As in the filtered branches, an attachment with
                                                // null data is logged rather than passed to the save
                                                // call.
                                                if (attachment.BinaryData != null)
                                                    FunToSaveAttachmentUnique(strFolderPSTName + "\\" + str2, "MSG", attachment);
                                                else
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n\n\n");
                                                    if (MigrationLevel.m_BoolLogReport)
                                                        WriteLogOuter(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n");
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                if (MigrationLevel.m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure anywhere in one file's handling, such as a failed load,
                            // ends up here. The counter below still advances, so the later files
                            // keep their numbering.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (MigrationLevel.m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                        // The counter is incremented after both success and failure, but not when
                        // a break leaves the loop.
                        int num = iCounter;
                        iCounter = num + 1;
                    }
                    // Usage is booked once per call, after the loop, to the paid or the free
                    // counter depending on the same edition flags that the limit check uses. A
                    // call that read no bytes writes nothing.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (lTotalSizeUploaded > 0L)
                        {
                            try
                            {
                                // The in-memory total is increased before encryption. If
                                // encryption or either SetValue throws, the stored values lag
                                // behind CForLaunchUp.m_UsedSize until a later call writes the
                                // total again.
                                CForLaunchUp.m_UsedSize += lTotalSizeUploaded;
                                // The running total is stored as its decimal string, encrypted
                                // with the IV and key returned by Export_Operation. The same
                                // ciphertext is written under "v12" through both m_LMkey and
                                // m_CUkey.
                                string cipherText = CForLaunchUp.m_UsedSize.ToString();
                                string cipher = AesOperation.Encrypt(cipherText, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // If this first SetValue throws, the write through m_CUkey is not
                                // reached.
                                m_LMkey.SetValue("v12", cipher);
                                m_CUkey.SetValue("v12", cipher);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    else if (lTotalSizeUploaded > 0L)
                    {
                        try
                        {
                            // For free or expired editions the bytes go into m_UsedSizeFree, the
                            // value the per-file limit check reads. It is written under "v7"
                            // through m_LMkey only.
                            CForLaunchUp.m_UsedSizeFree += lTotalSizeUploaded;
                            string cipherText = CForLaunchUp.m_UsedSizeFree.ToString();
                            string cipher = AesOperation.Encrypt(cipherText, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                            m_LMkey.SetValue("v7", cipher);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catch handles failures from the label updates, strToCreateDirectory or
                    // the progress maximum, which stop the whole folder before any file is read.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            catch (Exception ex)
            {
                // This catch handles failures in reading tr.Tag or building the path, which happen
                // before any output folder is requested.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }

        /// <summary>
        /// Runs the same steps as ExportSearchEMLFolder for a node whose files are EMLX messages;
        /// only the Aspose load options differ. A change to filtering, the limit or usage booking
        /// has to be made in both methods to keep them in step.
        /// </summary>
        public void ExportSearchEMLXFolder(TreeNode tr)
        {
            // This count is local, so separate calls each start at zero and share only the stored
            // CForLaunchUp totals.
            long lTotalSizeUploaded = 0L;
            // This is the same limit as in the EML method, compared with this call's bytes plus
            // the stored free usage.
            long lLimitSize = 268435456000L;
            try
            {
                FolderIdGetSet folderIdGetSet = (FolderIdGetSet)tr.Tag;
                // With FullPath "Archive:\Sent" the colon is dropped, and the folder becomes
                // "Archive\Sent" under m_MainPath.
                string[] strArray = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string path = "";
                // Two backslashes in a row collapse to one, because only an empty first segment is
                // kept, as a single leading backslash.
                foreach (string tre in strArray)
                {
                    if (tre == "")
                        path = path == "" ? "\\" : path;
                    else if (path == "")
                        path = tre.Trim();
                    else
                        path = path + "\\" + tre.Trim();
                }
                // The acceptable form of the path, not the joined path itself, is passed on to
                // strToCreateDirectory.
                string path2 = funToMakeDirAcceptable(path);
                try
                {
                    labelMigratingFolder.Invoke((Action)(() => labelMigratingFolder.Text = tr.FullPath));
                    labelMigratingFolder.Invoke((Action)(() => toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath)));
                    string strFolderPSTName = "";
                    int iTotal = folderIdGetSet.files.Length;
                    // Attachments are written under the returned folder name, not under path2.
                    strFolderPSTName = strToCreateDirectory(path2, iTotal);
                    int iCounter = 1;
                    // Maximum is set before the first Value update, so each Value from 1 to iTotal
                    // stays within range. A Value outside the range would throw, and the try
                    // around the updates would catch it.
                    progressBar1.Invoke((Action)(() => progressBar1.Maximum = iTotal));
                    foreach (string file in folderIdGetSet.files)
                    {
                        try
                        {
                            string filePath = funToVerifyLongPath(file);
                            // The m_bool flag is checked before each file, as in the EML method.
                            // Files already read keep their bytes in the total.
                            if (m_bool)
                                break;
                            // For free or expired editions, this call's bytes plus the stored free
                            // usage must stay below lLimitSize when each new file starts.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (lTotalSizeUploaded + CForLaunchUp.m_UsedSizeFree >= lLimitSize)
                                    break;
                            }
                            FileInfo fileInfo2 = new FileInfo(filePath);
                            // The file's bytes count as soon as its size is read, whether or not
                            // the message loads afterwards.
                            lTotalSizeUploaded += fileInfo2.Length;
                            try
                            {
                                // If a progress update throws, the file is still processed.
                                progressBar1.Invoke((Action)(() => progressBar1.Value = iCounter));
                                label1.Invoke((Action)(() => label1.Text = "Extracting item No.- " + iCounter.ToString() + " of " + iTotal.ToString()));
                            }
                            catch (Exception)
                            {
                            }
                            // The EMLX loader has PreserveEmbeddedMessageFormat set to true before
                            // loading. The attachments it returns are then handled the same way as
                            // in the EML path.
                            Aspose.Email.EmlxLoadOptions emlxLoadOptions = new Aspose.Email.EmlxLoadOptions();
                            emlxLoadOptions.PreserveEmbeddedMessageFormat = true;
                            MapiAttachmentCollection mapiAttachmentCollection = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(filePath), emlxLoadOptions).Attachments;
                            if (mapiAttachmentCollection.Count != 0)
                            {
                                foreach (MapiAttachment attachment in mapiAttachmentCollection)
                                {
                                    // Unnamed attachments are never saved by this method.
                                    if (!string.IsNullOrEmpty(attachment.LongFileName))
                                    {
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // The flag starts false and is set by any matching
                                                // entry, so the attachment is saved if its extension
                                                // appears anywhere in the list.
                                                bool flag = false;
                                                foreach (string ext in ExtractAttachments.m_ExtFilter)
                                                {
                                                    // Extensions are compared as whole strings:
                                                    // "photo.JPEG" matches ".jpeg" but not ".jpg".
                                                    if (GetExtension(attachment.LongFileName).Equals(ext, StringComparison.CurrentCultureIgnoreCase))
                                                        flag = true;
                                                }
                                                if (flag)
                                                {
                                                    try
                                                    {
                                                        string str2 = attachment.LongFileName;
                                                        // After this loop, the name contains none of the
                                                        // characters that GetInvalidFileNameChars lists.
                                                        foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (str2.Contains(invalidFileNameChar))
                                                                str2 = str2.Replace(invalidFileNameChar, '_');
                                                        }
                                                        // A null BinaryData leads to a log entry instead of
                                                        // a save.
                                                        if (attachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(strFolderPSTName + "\\" + str2, "MSG", attachment);
                                                        else
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n\n\n");
                                                            if (MigrationLevel.m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n");
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The flag starts true and is cleared by any
                                                // matching entry, so a listed extension blocks the
                                                // save.
                                                bool flag = true;
                                                foreach (string ext in ExtractAttachments.m_ExtFilter)
                                                {
                                                    // The comparison uses the current culture and
                                                    // ignores case.
                                                    if (GetExtension(attachment.LongFileName).Equals(ext, StringComparison.CurrentCultureIgnoreCase))
                                                        flag = false;
                                                }
                                                if (flag)
                                                {
                                                    try
                                                    {
                                                        string str2 = attachment.LongFileName;
                                                        foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (str2.Contains(invalidFileNameChar))
                                                                str2 = str2.Replace(invalidFileNameChar, '_');
                                                        }
                                                        // Each saved attachment goes to strFolderPSTName
                                                        // joined with its sanitized name.
                                                        if (attachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(strFolderPSTName + "\\" + str2, "MSG", attachment);
                                                        else
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n\n\n");
                                                            if (MigrationLevel.m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n");
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (MigrationLevel.m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // With filtering off, every named attachment goes
                                                // straight to sanitizing and saving.
                                                string str2 = attachment.LongFileName;
                                                foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                                                {
                                                    if (str2.Contains(invalidFileNameChar))
                                                        str2 = str2.Replace(invalidFileNameChar, '_');
                                                }
                                                if (attachment.BinaryData != null)
                                                    FunToSaveAttachmentUnique(strFolderPSTName + "\\" + str2, "MSG", attachment);
                                                else
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n\n\n");
                                                    if (MigrationLevel.m_BoolLogReport)
                                                        WriteLogOuter(DateTime.Now.ToString() + "___    \n" + str2 + "   can't be saved due to null data." + "\n______________________________________\n");
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                if (MigrationLevel.m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A per-file failure is logged here, and the loop continues with the
                            // next file.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (MigrationLevel.m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                        // The counter advances after every file the loop reaches, whether it
                        // succeeded or failed.
                        int num = iCounter;
                        iCounter = num + 1;
                    }
                    // Bytes are booked only after the loop, and only when some were read.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (lTotalSizeUploaded > 0L)
                        {
                            try
                            {
                                // The paid total grows first and is then stored in encrypted form
                                // under "v12".
                                CForLaunchUp.m_UsedSize += lTotalSizeUploaded;
                                string cipherText = CForLaunchUp.m_UsedSize.ToString();
                                string cipher = AesOperation.Encrypt(cipherText, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // The same ciphertext is written through both keys.
                                m_LMkey.SetValue("v12", cipher);
                                m_CUkey.SetValue("v12", cipher);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    else if (lTotalSizeUploaded > 0L)
                    {
                        try
                        {
                            // The free total grows here, and it is what the limit check reads on
                            // later calls.
                            CForLaunchUp.m_UsedSizeFree += lTotalSizeUploaded;
                            string cipherText = CForLaunchUp.m_UsedSizeFree.ToString();
                            string cipher = AesOperation.Encrypt(cipherText, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                            m_LMkey.SetValue("v7", cipher);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catch handles failures in folder setup or in the progress and label
                    // updates before the loop.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            catch (Exception ex)
            {
                // This catch handles failures in reading the node's Tag or building its path.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }

        /// <summary>
        /// Builds the same normalized folder path for the node and passes it, together with the
        /// node, to ExportRecurseMSGFolder. Unlike the search exports, this method itself does no
        /// progress reporting, filtering or usage booking.
        /// </summary>
        public void ExportRecursiveMSGFolder(TreeNode tr, string path)
        {
            try
            {
                // The path is built the same way as in the search exports: colons are removed from
                // FullPath, segments are trimmed, and empty segments are dropped except a leading
                // one.
                string[] strArray = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string path2 = "";
                foreach (string tre in strArray)
                {
                    // As above, only a leading empty segment starts the path with "\\".
                    if (tre == "")
                        path2 = path2 == "" ? "\\" : path2;
                    else if (path2 == "")
                        path2 = tre.Trim();
                    else
                        path2 = path2 + "\\" + tre.Trim();
                }
                // ExportRecurseMSGFolder receives the result of funToMakeDirAcceptable as its
                // first argument. This method itself does not create a directory.
                string empty = funToMakeDirAcceptable(path2);
                ExportRecurseMSGFolder(empty, tr);
            }
            catch (Exception ex)
            {
                // Errors from building the path, or thrown by ExportRecurseMSGFolder, are logged
                // here and not passed to the caller.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }
    }
}
