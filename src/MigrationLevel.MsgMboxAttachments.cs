/*
 * Extracts attachments from MSG files, MBOX mailboxes and OLM archives into output folders that
 * follow a TreeNode hierarchy, and updates the form's progress controls as it goes. The two MSG
 * exports get their *.msg files differently: ExportRecurseMSGFolder lists them from disk and
 * recurses through child nodes, while ExportSearchMSGFolder takes them from one node's stored
 * list. Both load each file with Aspose.Email, pass every named attachment through the extension
 * filter in ExtractAttachments, and save matches with FunToSaveAttachmentUnique. They also add up
 * file sizes, stop early at a cap for free or expired copies, and write the new total to the
 * registry encrypted. The MBOX export converts each read message to a MapiMessage, and the OLM
 * export opens the archive into m_OLM, hands folders to ExportRecurseOLMAdd and then disposes it.
 */
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.Win32;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage;
using System.Net.Mail;
using static System.IO.Path;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Exports the attachments of the MSG files in tr's own folder when its state image is 1 or
        /// 2, then calls itself for every child node with dDir extended by that child's last path
        /// segment. The output tree therefore mirrors the node tree. Every call keeps its own size
        /// total and writes it to the registry before it recurses. The shared m_bool flag ends both
        /// the file loop and the child loop.
        /// </summary>
        public void ExportRecurseMSGFolder(string dDir, TreeNode tr)
        {
            // Counts the bytes of the MSG files handled by this call only. Children start again
            // from zero, so each folder adds its own total to the stored counter.
            long m_Size = 0;
            // The cap that this call's total plus CForLaunchUp.m_UsedSizeFree is checked against,
            // in the same byte units as FileInfo.Length.
            long m_MaxSize = 268435456000L;
            try
            {
                // Only nodes whose state image index is 1 or 2 export their own files. Every node
                // still reaches the child loop further down, so a node in another state still has
                // its children visited.
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    // Tag must hold a FolderIdGetSet. If it does not, the cast throws, the outer
                    // catch logs the error, and this node's children are not visited.
                    var objSubNode = (FolderIdGetSet)tr.Tag;
                    // Control.Invoke runs the update on the thread that owns the label and waits
                    // for it to finish. This lets the export run on a thread other than the UI
                    // thread.
                    labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = objSubNode.Path; }));
                    labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path); }));

                    // Process msg file from each folder
                    String m_ExpPath = "";

                    // Only files ending in .msg are listed. Other files in the folder are ignored.
                    String m_Type = "*.msg";
                    // The folder path goes through funToVerifyLongPath before listing. The result
                    // is what the retry below rewrites when the first listing fails.
                    String VerifiedPath = funToVerifyLongPath(objSubNode.Path);
                    String[] files = null;
                    try
                    {
                        // Directory.GetFiles with no SearchOption lists only the folder's top
                        // level. Subfolders are reached through child nodes, not through this
                        // search.
                        files = Directory.GetFiles(VerifiedPath, m_Type);
                    }
                    catch (Exception)
                    {
                        // On a failed listing, a UNC path gets the extended-length prefix. For
                        // example, "\\srv\share\Mail" loses both leading backslashes through
                        // TrimStart to give "srv\share\Mail", and then becomes
                        // "\\?\UNC\srv\share\Mail".
                        if (VerifiedPath.StartsWith("\\\\") && !VerifiedPath.StartsWith("\\\\?\\"))
                        {
                            VerifiedPath = VerifiedPath.TrimStart(@"\"[0]);
                            VerifiedPath = "\\\\?\\UNC\\" + VerifiedPath;
                        }
                        // A drive path such as "C:\Mail" becomes "\\?\C:\Mail". A UNC path
                        // rewritten above already starts with "\\?\", so it is not prefixed a
                        // second time.
                        if (VerifiedPath.Contains(":") && !VerifiedPath.StartsWith("\\\\?\\"))
                        {
                            VerifiedPath = "\\\\?\\" + VerifiedPath;
                        }

                        // If this second listing also throws, the error goes to the outer catch.
                        // It is logged there, and this folder's files and its children are both
                        // skipped.
                        files = Directory.GetFiles(VerifiedPath, m_Type);

                    }

                    // The file count sets the progress maximum and is passed to
                    // strToCreateDirectory.
                    int iTotal = files.Length;

                    // The folder returned by strToCreateDirectory is where every attachment from
                    // this folder is saved.
                    m_ExpPath = strToCreateDirectory(dDir, iTotal);

                    // Counting starts at 1, so the progress value runs from 1 up to iTotal. That
                    // matches the Maximum set next.
                    int iCount = 1;
                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));

                    foreach (string dtFile in files)
                    {
                        try
                        {
                            // Each listed path goes through funToVerifyLongPath before it is
                            // measured or loaded.
                            var originalLongPath = funToVerifyLongPath(dtFile);

                            // The stop flag is checked before every file. Breaking out still lets
                            // the size bookkeeping after the loop record the files already
                            // counted.
                            if (m_bool == true)
                            {
                                break;
                            }

                            // For free or expired copies, the loop stops before a file once the
                            // stored free usage plus this call's total reaches m_MaxSize. The
                            // check comes before the file's size is added, so the file that
                            // crosses the cap is still processed, and only the next one is
                            // refused.
                            if ((CForLaunchUp.m_bFreeVersion == true) || (CForLaunchUp.m_bExpiredVersion == true))
                            {
                                if (m_Size + CForLaunchUp.m_UsedSizeFree >= m_MaxSize)
                                    break;
                            }
                            FileInfo f1 = new FileInfo(originalLongPath);

                            // The size is added before the message is loaded. A file that then
                            // fails to load still counts toward the total.
                            m_Size = m_Size + (int)f1.Length;

                            try
                            {
                                // Progress updates have their own empty catch, so a failed UI
                                // update does not skip the file.
                                progressBar1.Invoke(new Action(() => { progressBar1.Value = iCount; }));
                                label1.Invoke(new Action(() => { label1.Text = "Extracting item No.- " + iCount.ToString() + " of " + iTotal.ToString(); }));
                            }
                            catch (Exception)
                            { }

                            String[] arrPST1 = originalLongPath.Split('\\');

                            Aspose.Email.MsgLoadOptions loadOptions = new Aspose.Email.MsgLoadOptions();
                            // The path goes through funToReturnLongPathValid before Aspose loads
                            // it. Default MsgLoadOptions are used.
                            var MAPI = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(originalLongPath), loadOptions);
                            MapiAttachmentCollection attachements = (MAPI).Attachments;

                            // Only attachments with a non-empty LongFileName are considered.
                            // Unnamed attachments are skipped without a log entry.
                            if (attachements.Count != 0)
                            {
                                foreach (MapiAttachment curAttachment in attachements)
                                {
                                    if (!string.IsNullOrEmpty(curAttachment.LongFileName))
                                    {
                                        // There are three modes. With the filter off, every named
                                        // attachment is saved. In include mode, only those whose
                                        // extension matches an entry are saved; in exclude mode,
                                        // only those that match no entry. Path.GetExtension keeps
                                        // the dot, so "a.PDF" gives ".PDF", which matches ".pdf"
                                        // ignoring case but not "pdf".
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Starts false and becomes true on any match. The
                                                // loop does not break early, but the result is the
                                                // same.
                                                Boolean m_Bool = false;
                                                foreach (string s1 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(curAttachment.LongFileName).Equals(s1, StringComparison.CurrentCultureIgnoreCase))
                                                        m_Bool = true;
                                                }
                                                if (m_Bool)
                                                {
                                                    try
                                                    {
                                                        string fileName = curAttachment.LongFileName;
                                                        // Each character not allowed in file names becomes
                                                        // an underscore. For example, "a:b?.txt" is saved as
                                                        // "a_b_.txt".
                                                        foreach (var c in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileName.Contains(c))
                                                            {
                                                                fileName = fileName.Replace(c, '_');
                                                            }
                                                        }
                                                        // Attachments with null BinaryData are logged as
                                                        // unsaved instead of being written. The cleaned name
                                                        // is joined to m_ExpPath with a backslash and passed
                                                        // to the saver together with "MSG".
                                                        if (curAttachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                        else
                                                        {
                                                            // WriteLog always receives the entry with the extra
                                                            // trailing newlines. WriteLogOuter gets a shorter
                                                            // version only when m_BoolLogReport is set.
                                                            WriteLog(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n\n\n");

                                                            if (m_BoolLogReport == true)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n");

                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode starts true, and any match turns it
                                                // false, so an empty m_ExtFilter saves every named
                                                // attachment.
                                                Boolean m_Bool = true;
                                                foreach (string s1 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(curAttachment.LongFileName).Equals(s1, StringComparison.CurrentCultureIgnoreCase))
                                                        m_Bool = false;
                                                }
                                                if (m_Bool)
                                                {
                                                    try
                                                    {
                                                        string fileName = curAttachment.LongFileName;
                                                        foreach (var c in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileName.Contains(c))
                                                            {
                                                                fileName = fileName.Replace(c, '_');
                                                            }
                                                        }
                                                        if (curAttachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                        else
                                                        {
                                                            // A null-data attachment is logged the same way in
                                                            // every filtered and unfiltered branch of the MSG
                                                            // exports.
                                                            WriteLog(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n\n\n");

                                                            if (m_BoolLogReport == true)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n");

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A save error is logged and the loop goes on with
                                                        // the next attachment. In the include branch above,
                                                        // the catch drops the error without logging it.
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                                        if (m_BoolLogReport == true)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // The filter is off, so every named attachment reaches
                                            // the save step.
                                            try
                                            {
                                                string fileName = curAttachment.LongFileName;
                                                foreach (var c in Path.GetInvalidFileNameChars())
                                                {
                                                    if (fileName.Contains(c))
                                                    {
                                                        fileName = fileName.Replace(c, '_');
                                                    }
                                                }
                                                if (curAttachment.BinaryData != null)
                                                    FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                else
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n\n\n");

                                                    if (m_BoolLogReport == true)
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n");

                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Failures when saving an unfiltered attachment are
                                                // logged per attachment and do not stop the
                                                // message's other attachments.
                                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                                if (m_BoolLogReport == true)
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception uyg)
                        {
                            // A file that cannot be read or parsed is logged, and the loop moves
                            // on to the next file.
                            WriteLog(DateTime.Now.ToString() + "___" + uyg.Message + "\n" + uyg.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport == true)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + uyg.Message + "\n______________________________________\n");
                        }

                        // The increment sits outside the try, so failed files still advance the
                        // progress counter.
                        iCount++;
                    }


                    // Licensed copies add the total to m_UsedSize and write the encrypted decimal
                    // string under "v12" in both m_LMkey and m_CUkey. Free or expired copies add
                    // it to m_UsedSizeFree and write it only to m_LMkey under "v7".
                    if ((CForLaunchUp.m_bFreeVersion == false) && (CForLaunchUp.m_bExpiredVersion == false))
                    {
                        // Nothing is written when no file was counted, for example in an empty
                        // folder or when the first file was refused.
                        if (m_Size > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + m_Size;
                                string s1 = CForLaunchUp.m_UsedSize.ToString();
                                // The counter is stored as its ToString form, encrypted with
                                // AesOperation using the IV and key from Export_Operation.
                                s1 = AesOperation.Encrypt(s1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", s1);
                                // The same ciphertext goes to both keys.
                                m_CUkey.SetValue("v12", s1);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    else
                    {
                        if (m_Size > 0)
                        {
                            try
                            {
                                // This running total is what the cap check at the start of each
                                // file adds to in later calls.
                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + m_Size;
                                string s1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                s1 = AesOperation.Encrypt(s1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // In this branch only the m_LMkey value is updated.
                                m_LMkey.SetValue("v7", s1);
                            }
                            catch (Exception ex)
                            {
                                // A failed counter update is logged. The attachments already saved
                                // stay in place.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }

                // Child nodes are visited whether or not this node's own files were exported.
                if ((tr.Nodes != null) && (tr.Nodes.Count > 0))
                {
                    foreach (TreeNode tr1 in tr.Nodes)
                    {
                        // Checking the stop flag here keeps remaining siblings from being visited
                        // after a stop.
                        if (m_bool == true)
                        {
                            break;
                        }

                        // The child's output folder name is the last segment of its Path. For
                        // example, "D:\Mail\Inbox" gives "Inbox", so its attachments go under
                        // dDir\Inbox.
                        var tObj = ((FolderIdGetSet)tr1.Tag);
                        String[] arrP = tObj.Path.Split('\\');

                        String m_Naming = arrP[arrP.Length - 1];

                        // Recursion goes as deep as the node tree.
                        ExportRecurseMSGFolder(dDir + "\\" + m_Naming, tr1);
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers the tag cast, the listing retry and the recursion. Errors in a
                // child call are caught inside that call first.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport == true)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }

        /// <summary>
        /// Exports the attachments of the MSG files named in one node's stored file list, without
        /// listing the disk and without recursing. The output folder comes from
        /// Kernel_Email_Converter.m_MainPath plus the node's FullPath. Size capping and counter
        /// updates work the same way as in ExportRecurseMSGFolder.
        /// </summary>
        public void ExportSearchMSGFolder(TreeNode tr)
        {
            // Bytes of the files handled by this call. They are added to the stored counter once,
            // after the loop.
            long m_Size = 0;
            // Compared with this call's total plus CForLaunchUp.m_UsedSizeFree for free or expired
            // copies.
            long m_MaxSize = 268435456000L;
            try
            {
                // If Tag is not a FolderIdGetSet, the cast throws and the outer catch logs it
                // before anything is exported.
                var tObj = (FolderIdGetSet)tr.Tag;

                // Colons are removed so a drive letter in FullPath becomes a plain folder name.
                // For example, m_MainPath "E:\Out" and FullPath "C:\Mail\Inbox" give
                // "E:\Out\C\Mail\Inbox".
                String m_EMainPath = Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                String[] arrPST = m_EMainPath.Split('\\');
                String m_MainPath_New = "";

                // The path is rebuilt segment by segment with each segment trimmed. A leading
                // empty segment, as of a "\\server" path, starts the result with "\"; a later
                // one is skipped.
                foreach (String m_Prop in arrPST)
                {
                    // For example, "\\srv\Out\C" splits into "", "", "srv", "Out", "C". The first
                    // empty segment sets "\", the second leaves it, and "srv" is then joined to
                    // give "\\srv". The two leading backslashes survive, ending as "\\srv\Out\C".
                    if (m_Prop == "")
                        m_MainPath_New = m_MainPath_New == "" ? "\\" : m_MainPath_New;
                    else if (m_MainPath_New == "")
                        m_MainPath_New = m_Prop.Trim();
                    else
                        m_MainPath_New = m_MainPath_New + "\\" + m_Prop.Trim();

                }
                // The rebuilt path goes through funToMakeDirAcceptable before the output folder is
                // created.
                m_MainPath_New = funToMakeDirAcceptable(m_MainPath_New);

                // Process message file from each selected folder
                try
                {
                    // The label shows the node's tree path, whereas the recursive export shows the
                    // source folder path.
                    labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = tr.FullPath; }));
                    labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath); }));

                    String m_File;

                    String m_ExpPath = "";

                    // The count comes from the node's stored file list. A null list throws here,
                    // and the inner catch logs it with no folder created.
                    int iTotal = tObj.files.Length;

                    m_ExpPath = strToCreateDirectory(m_MainPath_New, iTotal);

                    // Counting starts at 1, so the last file sets the progress value to iTotal.
                    int iCount = 1;
                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));

                    foreach (string dtFile in tObj.files)
                    {
                        try
                        {
                            // The stored path goes through funToVerifyLongPath before the stop and
                            // cap checks.
                            var originalLongPath = funToVerifyLongPath(dtFile);

                            if (m_bool == true)
                            {
                                break;
                            }

                            // The cap check comes before the file's size is added, so the file
                            // that first reaches the cap is still processed.
                            if ((CForLaunchUp.m_bFreeVersion == true) || (CForLaunchUp.m_bExpiredVersion == true))
                            {
                                if (m_Size + CForLaunchUp.m_UsedSizeFree >= m_MaxSize)
                                    break;
                            }
                            FileInfo f1 = new FileInfo(originalLongPath);

                            // Counted before loading, so unreadable files still add to the total.
                            m_Size = m_Size + (int)f1.Length;

                            m_File = originalLongPath;
                            try
                            {
                                // UI errors here are swallowed and do not skip the file.
                                progressBar1.Invoke(new Action(() => { progressBar1.Value = iCount; }));
                                label1.Invoke(new Action(() => { label1.Text = "Extracting item No.- " + iCount.ToString() + " of " + iTotal.ToString(); }));
                            }
                            catch (Exception)
                            { }
                            String[] arrPST1 = m_File.Split('\\');

                            Aspose.Email.MsgLoadOptions loadOptions = new Aspose.Email.MsgLoadOptions();
                            // m_File holds the converted path, which goes through
                            // funToReturnLongPathValid before loading.
                            var MAPI = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(m_File), loadOptions);
                            MapiAttachmentCollection attachements = (MAPI).Attachments;

                            if (attachements.Count != 0)
                            {
                                foreach (MapiAttachment curAttachment in attachements)
                                {
                                    // Attachments without a LongFileName are skipped.
                                    if (!string.IsNullOrEmpty(curAttachment.LongFileName))
                                    {
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Include mode: the attachment is saved only if its
                                                // extension, including the dot, equals some filter
                                                // entry ignoring case.
                                                Boolean m_Bool = false;
                                                foreach (string s1 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(curAttachment.LongFileName).Equals(s1, StringComparison.CurrentCultureIgnoreCase))
                                                        m_Bool = true;
                                                }
                                                if (m_Bool)
                                                {
                                                    try
                                                    {
                                                        string fileName = curAttachment.LongFileName;
                                                        // Invalid file-name characters are replaced with
                                                        // underscores before the name is joined to
                                                        // m_ExpPath.
                                                        foreach (var c in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileName.Contains(c))
                                                            {
                                                                fileName = fileName.Replace(c, '_');
                                                            }
                                                        }
                                                        // A null BinaryData is logged as unsaved. Only
                                                        // non-null data reaches FunToSaveAttachmentUnique.
                                                        if (curAttachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                        else
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n\n\n");

                                                            if (m_BoolLogReport == true)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n");

                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode: any matching entry blocks the save,
                                                // and no matches lets it through.
                                                Boolean m_Bool = true;
                                                foreach (string s1 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(curAttachment.LongFileName).Equals(s1, StringComparison.CurrentCultureIgnoreCase))
                                                        m_Bool = false;
                                                }
                                                if (m_Bool)
                                                {
                                                    try
                                                    {
                                                        string fileName = curAttachment.LongFileName;
                                                        foreach (var c in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileName.Contains(c))
                                                            {
                                                                fileName = fileName.Replace(c, '_');
                                                            }
                                                        }
                                                        if (curAttachment.BinaryData != null)
                                                            FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                        else
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n\n\n");

                                                            if (m_BoolLogReport == true)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n");

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Exclude-mode save errors are logged and processing
                                                        // continues.
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                                        if (m_BoolLogReport == true)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // With no filter, every named attachment is cleaned
                                            // and saved.
                                            try
                                            {
                                                string fileName = curAttachment.LongFileName;
                                                foreach (var c in Path.GetInvalidFileNameChars())
                                                {
                                                    if (fileName.Contains(c))
                                                    {
                                                        fileName = fileName.Replace(c, '_');
                                                    }
                                                }
                                                if (curAttachment.BinaryData != null)
                                                    FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                else
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n\n\n");

                                                    if (m_BoolLogReport == true)
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + "    \n" + fileName + "   can't be saved due to null data.\n______________________________________\n");

                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Unfiltered save errors are logged for each
                                                // attachment.
                                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                                if (m_BoolLogReport == true)
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception gfh)
                        {
                            // A failing message file is logged, and iCount still advances after
                            // the catch.
                            WriteLog(DateTime.Now.ToString() + "___" + gfh.Message + "\n" + gfh.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport == true)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + gfh.Message + "\n______________________________________\n");
                        }
                        iCount++;
                    }


                    // Licensed copies update m_UsedSize and both keys under "v12". Free or expired
                    // copies update m_UsedSizeFree and only m_LMkey under "v7".
                    if ((CForLaunchUp.m_bFreeVersion == false) && (CForLaunchUp.m_bExpiredVersion == false))
                    {
                        // Skipped when no file was counted.
                        if (m_Size > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + m_Size;
                                string s1 = CForLaunchUp.m_UsedSize.ToString();
                                // Stored as the encrypted decimal form of the running total.
                                s1 = AesOperation.Encrypt(s1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", s1);
                                m_CUkey.SetValue("v12", s1);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    else
                    {
                        if (m_Size > 0)
                        {
                            try
                            {
                                // Later cap checks in either MSG export read this updated
                                // free-usage total.
                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + m_Size;
                                string s1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                s1 = AesOperation.Encrypt(s1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v7", s1);
                            }
                            catch (Exception ex)
                            {
                                // A failed counter write is logged without undoing any saved
                                // attachments.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches errors from the file list, folder creation and counter logic. The
                    // outer catch handles errors from path building and the tag cast.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                    if (m_BoolLogReport == true)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            catch (Exception ex)
            {
                // Logs errors from the tag cast, path building or funToMakeDirAcceptable.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport == true)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }

        /// <summary>
        /// Reads every message in the MBOX file at path and saves their named attachments through
        /// the same filter rules as the MSG exports. The output folder is built from
        /// Kernel_Email_Converter.m_MainPath and tr.FullPath. No size is counted here, and no
        /// registry value is written.
        /// </summary>
        public void ExportMBOXFolder(TreeNode tr, String id, String path)
        {
            try
            {
                // The output path is built exactly as in ExportSearchMSGFolder: colons are
                // removed, segments trimmed, and a leading empty segment is kept as "\".
                String m_EMainPath = Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                String[] arrPST = m_EMainPath.Split('\\');
                String m_MainPath_New = "";

                foreach (String m_Prop in arrPST)
                {
                    if (m_Prop == "")
                        m_MainPath_New = m_MainPath_New == "" ? "\\" : m_MainPath_New;
                    else if (m_MainPath_New == "")
                        m_MainPath_New = m_Prop.Trim();
                    else
                        m_MainPath_New = m_MainPath_New + "\\" + m_Prop.Trim();

                }
                m_MainPath_New = funToMakeDirAcceptable(m_MainPath_New);
                // The label shows the MBOX file path instead of the tree path.
                labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = path; }));
                labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, path); }));

                // Process message file from each selected folder
                List<Aspose.Email.MailMessage> eOld = funToReadMBOX(path);

                // funToReadMBOX returns every message as a list before any is processed. The count
                // sets both the output folder call and the progress maximum.
                int iCount = eOld.Count;

                String m_ExpPath = "";

                // Called before the count check, so strToCreateDirectory runs even for a mailbox
                // with no messages.
                m_ExpPath = strToCreateDirectory(m_MainPath_New, iCount);

                // With no messages, the method ends after the folder call without touching the
                // progress bar.
                if (iCount > 0)
                {
                    // Counting starts at 0, so the first message shows as item 0, and the bar ends
                    // at iCount - 1 rather than at its Maximum.
                    int iCountInloop = 0;

                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iCount; }));

                    foreach (Aspose.Email.MailMessage eMessage in eOld)
                    {
                        try
                        {
                            // The shared stop flag is checked before each message.
                            if (m_bool == true)
                            {
                                break;
                            }

                            try
                            {
                                progressBar1.Invoke(new Action(() => { progressBar1.Value = iCountInloop; }));
                                label1.Invoke(new Action(() => { label1.Text = "Extracting item No.- " + iCountInloop.ToString() + " of " + iCount.ToString(); }));
                            }
                            catch (Exception)
                            { }

                            // Each MailMessage is converted to a MapiMessage, so the
                            // MapiAttachment filtering below can be applied to it.
                            MapiAttachmentCollection attachements = (MapiMessage.FromMailMessage(eMessage)).Attachments;
                            if (attachements.Count != 0)
                            {
                                foreach (MapiAttachment curAttachment in attachements)
                                {
                                    // Unnamed attachments are skipped.
                                    if (!string.IsNullOrEmpty(curAttachment.LongFileName))
                                    {
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Include mode: saved only when the extension, with
                                                // its dot, matches some entry ignoring case.
                                                Boolean m_Bool = false;
                                                foreach (string s1 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(curAttachment.LongFileName).Equals(s1, StringComparison.CurrentCultureIgnoreCase))
                                                        m_Bool = true;
                                                }
                                                if (m_Bool)
                                                {
                                                    try
                                                    {
                                                        string fileName = curAttachment.LongFileName;
                                                        foreach (var c in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileName.Contains(c))
                                                            {
                                                                fileName = fileName.Replace(c, '_');
                                                            }
                                                        }
                                                        // Here the check is on Content rather than
                                                        // BinaryData, and a null Content is skipped without
                                                        // a log entry.
                                                        if (curAttachment.Content != null)
                                                            FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Unlike the MSG include branch, an include-mode
                                                        // save error is logged here.
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                                        if (m_BoolLogReport == true)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode: any matching entry prevents the
                                                // save.
                                                Boolean m_Bool = true;
                                                foreach (string s1 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(curAttachment.LongFileName).Equals(s1, StringComparison.CurrentCultureIgnoreCase))
                                                        m_Bool = false;
                                                }
                                                if (m_Bool)
                                                {
                                                    try
                                                    {
                                                        string fileName = curAttachment.LongFileName;
                                                        foreach (var c in Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileName.Contains(c))
                                                            {
                                                                fileName = fileName.Replace(c, '_');
                                                            }
                                                        }
                                                        // Attachments with null Content are passed over
                                                        // without logging.
                                                        if (curAttachment.Content != null)
                                                            FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                                        if (m_BoolLogReport == true)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // With no filter, every named attachment with Content
                                            // is saved.
                                            try
                                            {
                                                string fileName = curAttachment.LongFileName;
                                                foreach (var c in Path.GetInvalidFileNameChars())
                                                {
                                                    if (fileName.Contains(c))
                                                    {
                                                        fileName = fileName.Replace(c, '_');
                                                    }
                                                }
                                                // Name cleaning and the Content check match the
                                                // filtered branches.
                                                if (curAttachment.Content != null)
                                                    FunToSaveAttachmentUnique(m_ExpPath + "\\" + fileName, "MSG", curAttachment);
                                            }
                                            catch (Exception ex)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                                if (m_BoolLogReport == true)
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A message whose conversion or attachment access fails is logged, and
                            // the loop continues.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport == true)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }

                        // Advanced for failed messages as well, so progress keeps pace with the
                        // list.
                        iCountInloop++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from path building, reading the MBOX or folder creation end the export
                // here.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport == true)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }

        /// <summary>
        /// Opens the OLM archive at path and exports through ExportRecurseOLMAdd. If tr has no
        /// parent, every top-level folder is exported. Otherwise only the folder named by id is
        /// exported. The archive is kept in the shared m_OLM field for the duration of the call.
        /// </summary>
        public void ExportRecursiveOLMAdd(TreeNode tr, String id, String path)
        {

            try
            {
                // Colons are removed from the tree path so a drive letter becomes a plain folder
                // name under m_MainPath.
                String m_EMainPath = Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                String[] arrPST = m_EMainPath.Split('\\');
                String m_MainPath_New = "";

                // Each segment is trimmed and joined with "\". A segment that arrives while the
                // result is still empty starts the result, so a leading empty segment leaves
                // nothing behind.
                foreach (String m_Prop in arrPST)
                {
                    if (m_MainPath_New.Equals(""))
                        m_MainPath_New = m_Prop.Trim();
                    else
                        m_MainPath_New = m_MainPath_New + "\\" + m_Prop.Trim();

                }
                // The joined path goes through funToMakeDirAcceptable before it is used as the
                // export root.
                m_MainPath_New = funToMakeDirAcceptable(m_MainPath_New);

                // The archive is kept in the m_OLM field rather than a local. It is disposed after
                // the export, and on failure the catch disposes it.
                m_OLM = OlmStorage.FromFile(path);

                // A node with no parent stands for the whole archive. Each top-level folder gets
                // its own subfolder under the export root.
                if (tr.Parent == null)
                {
                    foreach (OlmFolder f1 in m_OLM.GetFolders())
                    {
                        // The stop flag ends the loop over top-level folders.
                        if (m_bool == true)
                        {
                            break;
                        }

                        // Colons are removed from the folder name. For example, "Inbox" goes to
                        // m_MainPath_New + "\Inbox".
                        String m_NewExpFolderPath = m_MainPath_New + "\\" + f1.Name.Replace(":", "");
                        ExportRecurseOLMAdd(f1, m_NewExpFolderPath);
                    }
                }
                else
                {
                    OlmFolder f11 = null;
                    // id loses its last character before being split on "\". For example,
                    // "Inbox\Work\" gives "Inbox" then "Work". The first name is looked up with
                    // GetFolder and each later one with GetSubFolder. An empty id makes Substring
                    // throw, and the catch logs it.
                    foreach (String m_idPath in id.Substring(0, id.Length - 1).Split('\\'))
                    {
                        if (f11 == null)
                            f11 = m_OLM.GetFolder(m_idPath, true);
                        else
                            f11 = f11.GetSubFolder(m_idPath, true);
                    }

                    // The selected folder is exported straight into the node's output path,
                    // without adding its own name as in the root branch.
                    ExportRecurseOLMAdd(f11, m_MainPath_New);
                }
                // On success, the archive is disposed and the field cleared.
                m_OLM.Dispose();
                m_OLM = null;

            }
            catch (Exception ex)
            {
                // Errors from path building, opening the archive, folder lookup or the export
                // itself are logged here.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport == true)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                // Disposes the archive if it was opened before the failure.
                if (m_OLM != null)
                    m_OLM.Dispose();
            }

        }
    }
}
