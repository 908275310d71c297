/*
 * Exports mail from a tree of selected folders into mboxrd files, and from an OLM file into a PST.
 * For EML and MSG folders, the code walks the tree node by node. Each node's message files are
 * loaded with Aspose.Email, filtered by funToReturnFurtherProcess and appended to one mbox file
 * per folder. An mbox file is instead read whole and rewritten. Loops stop when m_bool is set, and
 * progress reaches the form's controls through Invoke. The file exports add each written file's
 * size to CForLaunchUp totals, store the encrypted total, and stop at lLimitFree in free or
 * expired mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Olm;
using Path = System.IO.Path;
using File = System.IO.File;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        //EML
        public void ExportRecurseEMLFolderToMBOX(String dDir, TreeNode tr, Boolean recursive)
        {
            // The whole body is in one try, including the recursion below. Any uncaught failure,
            // such as a second GetFiles failure, is logged and ends this node and its unvisited
            // children without reaching the caller.
            try
            {
                // Only nodes whose StateImageIndex is 1 or 2 export their own files. The recursion
                // below still visits every child whatever this node's state, so a node in another
                // state can still have exported children.
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    // The node's Tag must be a FolderIdGetSet. Its Path is the source folder on
                    // disk and also gives the output mbox file its name.
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;
                    // Invoke runs the assignment on the thread that owns the label, which WinForms
                    // requires when the caller is on another thread.
                    labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = objSubNode.Path));
                    labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path)));

                    string mainDir = "";
                    String strDirFilter = "*.eml";
                    // funToVerifyLongPath prepares the path first. If listing still fails, the
                    // catch retries once with an extended-length prefix.
                    String Directory_to_process = funToVerifyLongPath(objSubNode.Path);

                    String[] files = null;
                    try
                    {
                        // Only *.eml files directly inside the folder are taken. Subfolders are
                        // reached through the tree nodes, not by searching the disk.
                        files = Directory.GetFiles(Directory_to_process, strDirFilter);
                    }
                    catch (Exception)
                    {
                        // The retry uses the \\?\ form. A network path such as \\server\share\Mail
                        // loses its leading backslashes and becomes \\?\UNC\server\share\Mail,
                        // while a drive path such as C:\Mail becomes \\?\C:\Mail. The second test
                        // skips paths that already carry the prefix, including the UNC form just
                        // built.
                        if (Directory_to_process.StartsWith("\\\\") && !Directory_to_process.StartsWith("\\\\?\\"))
                        {
                            Directory_to_process = Directory_to_process.TrimStart(new char[] { '\\' });
                            Directory_to_process = "\\\\?\\UNC\\" + Directory_to_process;
                        }
                        if (Directory_to_process.Contains(":") && !Directory_to_process.StartsWith("\\\\?\\"))
                        {
                            Directory_to_process = "\\\\?\\" + Directory_to_process;
                        }
                        files = Directory.GetFiles(Directory_to_process, strDirFilter);
                    }

                    int iTotal = files.Length;
                    // strToCreateDirectory receives the destination and the file count and returns
                    // the directory the mbox file goes into. It is called even when the count is
                    // 0.
                    mainDir = strToCreateDirectory(dDir, iTotal);

                    // With no EML files no writer is created, so this folder gets no mbox file,
                    // but its children are still visited below.
                    if (iTotal > 0)
                    {
                        int iCount = 1;
                        progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));
                        string strExtension = "";
                        // When m_BoolExclude is set, the output file gets no extension at all.
                        if (!m_BoolExclude)
                        {
                            strExtension = ".mbox";
                        }
                        // One mboxrd writer serves the whole folder, and its file is named after
                        // the last part of the source path: D:\Mail\Inbox gives Inbox.mbox in
                        // mainDir. GetFileNameWithoutExtension also drops anything after a final
                        // dot, so a folder named Old.Mail gives Old.mbox.
                        var storageDir = new MboxrdStorageWriter(FunToReturnAcceptedPath(mainDir + "\\" + Path.GetFileNameWithoutExtension(objSubNode.Path) + strExtension), false);
                        // lUseSize counts bytes of source files written for this folder only. It
                        // is added to the stored totals after the loop.
                        long lUseSize = 0;
                        // This is the byte ceiling for free or expired mode. It is compared with
                        // CForLaunchUp.m_UsedSizeFree plus this folder's lUseSize.
                        long lLimitFree = 268435456000L;
                        foreach (string fileName in files)
                        {
                            try
                            {
                                String fileName1 = funToVerifyLongPath(fileName);
                                // Once m_bool is true, the export stops at the next file. The
                                // break skips iCount++ and falls through to the totals and Dispose
                                // below, so files already written are kept and counted.
                                if (m_bool) { break; }
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                {
                                    // The limit is checked before each file, so the file that
                                    // crosses it is still written and the stop applies to the next
                                    // one. Example: with 10 bytes of room left and a 50-byte file,
                                    // that file is written and the loop breaks before the
                                    // following file.
                                    if ((lUseSize + CForLaunchUp.m_UsedSizeFree) >= lLimitFree)
                                    {
                                        break;
                                    }
                                }

                                // Progress updates have their own empty catch, so a failing UI
                                // call never skips the message itself.
                                try
                                {
                                    // Value counts from 1, so the last file sets it to iTotal, the
                                    // Maximum set above.
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = iCount));
                                    label1.Invoke(new Action(() => label1.Text = "Exporting item No.- " + iCount.ToString() + " of " + iTotal.ToString()));
                                }
                                catch (Exception)
                                { }

                                // PreserveTnefAttachments asks the EML loader to keep TNEF
                                // attachments as attachments when reading each file.
                                var options = new Aspose.Email.EmlLoadOptions();
                                options.PreserveTnefAttachments = true;
                                // The message is loaded through funToReturnLongPathValid's form of
                                // the path, while its size below is read from fileName1.
                                MailMessage msg1 = Aspose.Email.MailMessage.Load(funToReturnLongPathValid(fileName1), options);
                                // funToReturnFurtherProcess decides on the MAPI form of the
                                // message. Only accepted messages are written and counted, so a
                                // rejected file adds nothing to lUseSize.
                                if (funToReturnFurtherProcess(MapiMessage.FromMailMessage(msg1)))
                                {
                                    FileInfo fileInfo = new FileInfo(fileName1);
                                    // The size added is the source file's length on disk, not the
                                    // number of bytes the mbox writer produces.
                                    lUseSize = lUseSize + (int)(fileInfo.Length);
                                    storageDir.WriteMessage(msg1);
                                }
                            }
                            catch (Exception ae)
                            {
                                // A failure on one file is logged and the loop moves on to the
                                // next. iCount still advances, so the numbering stays aligned with
                                // the file list.
                                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                }
                            }
                            iCount++;
                        }

                        // In licensed mode, this folder's bytes join m_UsedSize, which is
                        // encrypted and saved as v12 in both m_LMkey and m_CUkey. The else branch,
                        // for free or expired mode, adds to m_UsedSizeFree and saves it as v7 in
                        // m_LMkey only. Nothing is saved when no file was written.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            if (lUseSize > 0)
                            {
                                try
                                {
                                    // Example: m_UsedSize of 1000 and lUseSize of 250 give 1250,
                                    // and the decimal text "1250" is what gets encrypted.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lUseSize;
                                    String s = CForLaunchUp.m_UsedSize.ToString();
                                    if (s != "")
                                    {
                                        // AesOperation.Encrypt receives the text along with the
                                        // values from funToIV and funToAESKEY. The same encrypted
                                        // string is written to both keys.
                                        s = AesOperation.Encrypt(s, funToIV(), funToAESKEY());
                                        m_LMkey.SetValue(@"v12", s);
                                        m_CUkey.SetValue(@"v12", s);
                                    }
                                }
                                catch (Exception ae)
                                {
                                    // A failure while storing the total is logged. By then the
                                    // in-memory m_UsedSize has already been increased.
                                    WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (lUseSize > 0)
                            {
                                try
                                {
                                    // The free-mode counter is raised in memory, so the limit
                                    // check of any later folder exported in this session sees the
                                    // new value.
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lUseSize;
                                    String s = CForLaunchUp.m_UsedSizeFree.ToString();
                                    s = AesOperation.Encrypt(s, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue(@"v7", s);
                                }
                                catch (Exception ae)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }

                        // Disposing finishes this folder's mbox file once all its messages are
                        // written and the totals are stored.
                        if (storageDir != null)
                        {
                            storageDir.Dispose();
                        }
                    }
                }

                // Children are visited depth-first after this node's own files, each with a
                // destination one level below dDir.
                if (recursive)
                {
                    if (tr.Nodes != null)
                    {
                        if (tr.Nodes.Count > 0)
                        {
                            foreach (TreeNode c_tr in tr.Nodes)
                            {
                                // Every level checks m_bool, so setting it stops this loop and the
                                // loops of all calling levels.
                                if (m_bool) { break; }
                                // The child's subfolder name is the last segment of its source
                                // path. For example, D:\Mail\Inbox\Work puts its output under
                                // dDir\Work.
                                String[] temp_arr2 = ((FolderIdGetSet)c_tr.Tag).Path.Split('\\');
                                String tmp_str2 = temp_arr2[temp_arr2.Length - 1];
                                ExportRecurseEMLFolderToMBOX(dDir + "\\" + tmp_str2, c_tr, recursive);
                            }

                        }
                    }
                }
            }
            catch (Exception ae)
            {
                // The full message and stack trace go to WriteLog. WriteLogOuter gets only the
                // message, and only when m_BoolLogReport is set.
                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                }
            }
        }

        //MSG
        public void ExportRecursiveMSGFolderToMBOX(TreeNode tr, string path, Boolean recursive)
        {
            // Builds the output root from Kernel_Email_Converter.m_MainPath and the node's tree
            // path, then starts the recursive MSG export there.
            try
            {
                // Colons are removed from the tree path only, so m_MainPath keeps its drive colon.
                // Example: m_MainPath E:\Out and FullPath C:\Mail \Inbox give E:\Out\C\Mail\Inbox
                // once each segment is trimmed below.
                String[] tSplit = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                String tmp_Path = "";
                foreach (String TempSplit in tSplit)
                {
                    // The first segment starts the path, and each later one is joined with a
                    // backslash after trimming surrounding spaces.
                    if (tmp_Path.Equals(""))
                    {
                        tmp_Path = TempSplit.Trim();
                    }
                    else
                    {
                        tmp_Path = tmp_Path + "\\" + TempSplit.Trim();
                    }
                }
                // The joined path passes through funToMakeDirAcceptable before it becomes the
                // destination root.
                tmp_Path = funToMakeDirAcceptable(tmp_Path);
                ExportRecurseMSGFolderToMBOX(tmp_Path, tr, recursive);
            }
            catch (Exception ae)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                }
            }
        }
        /// <summary>
        /// Follows the same flow as the EML export. The node's *.msg files are loaded, filtered and
        /// written to one mbox named after the folder, then counted against the usage totals. Child
        /// nodes follow when recursive is true.
        /// </summary>
        public void ExportRecurseMSGFolderToMBOX(String dDir, TreeNode tr, Boolean recursive)
        {
            try
            {
                // As in the EML export, this state check gates only this node's files, not the
                // visit to its children.
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;
                    labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = objSubNode.Path));
                    labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path)));

                    string mainDir = "";
                    String strDirFilter = "*.msg";
                    String Directory_to_process = funToVerifyLongPath(objSubNode.Path);

                    String[] files = null;
                    try
                    {
                        // Uses the same two-step listing as the EML export: on failure, it retries
                        // once with the \\?\ or \\?\UNC\ prefix.
                        files = Directory.GetFiles(Directory_to_process, strDirFilter);
                    }
                    catch (Exception)
                    {
                        if (Directory_to_process.StartsWith("\\\\") && !Directory_to_process.StartsWith("\\\\?\\"))
                        {
                            Directory_to_process = Directory_to_process.TrimStart(new char[] { '\\' });
                            Directory_to_process = "\\\\?\\UNC\\" + Directory_to_process;
                        }
                        if (Directory_to_process.Contains(":") && !Directory_to_process.StartsWith("\\\\?\\"))
                        {
                            Directory_to_process = "\\\\?\\" + Directory_to_process;
                        }
                        files = Directory.GetFiles(Directory_to_process, strDirFilter);
                    }

                    int iTotal = files.Length;
                    mainDir = strToCreateDirectory(dDir, iTotal);

                    if (iTotal > 0)
                    {
                        int iCount = 1;
                        long lUseSize = 0;
                        long lLimitFree = 268435456000L;
                        progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));
                        string strExtension = "";
                        if (!m_BoolExclude)
                        {
                            strExtension = ".mbox";
                        }
                        // The output is named after the last part of the source folder path, with
                        // .mbox added unless m_BoolExclude is set.
                        var storageDir = new MboxrdStorageWriter(FunToReturnAcceptedPath(mainDir + "\\" + Path.GetFileNameWithoutExtension(objSubNode.Path) + strExtension), false);
                        foreach (string fileName in files)
                        {
                            try
                            {
                                String fileName1 = funToVerifyLongPath(fileName);
                                // m_bool is checked once per file, and a break keeps whatever was
                                // already written and counted.
                                if (m_bool) { break; }
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                {
                                    // This is the same per-file free-mode check as the EML export,
                                    // so the file that crosses the limit is still written.
                                    if ((lUseSize + CForLaunchUp.m_UsedSizeFree) >= lLimitFree)
                                    {
                                        break;
                                    }
                                }

                                try
                                {
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = iCount));
                                    label1.Invoke(new Action(() => label1.Text = "Exporting item No.- " + iCount.ToString() + " of " + iTotal.ToString()));
                                }
                                catch (Exception)
                                { }

                                // MsgLoadOptions are used with their default settings, whereas the
                                // EML path sets TNEF handling.
                                var options = new Aspose.Email.MsgLoadOptions();
                                MailMessage msg1 = Aspose.Email.MailMessage.Load(funToReturnLongPathValid(fileName1), options);
                                // Only messages accepted by funToReturnFurtherProcess are written
                                // and add their file length to lUseSize.
                                if (funToReturnFurtherProcess(MapiMessage.FromMailMessage(msg1)))
                                {
                                    FileInfo fileInfo = new FileInfo(fileName1);
                                    lUseSize = lUseSize + (int)(fileInfo.Length);
                                    storageDir.WriteMessage(msg1);
                                }
                            }
                            catch (Exception ae)
                            {
                                // A failing MSG file is logged and skipped, and iCount still
                                // advances.
                                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                }
                            }
                            iCount++;
                        }

                        // Licensed totals go to v12 in both keys; free or expired totals go to v7
                        // in m_LMkey.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            if (lUseSize > 0)
                            {
                                try
                                {
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lUseSize;
                                    String s = CForLaunchUp.m_UsedSize.ToString();
                                    if (s != "")
                                    {
                                        s = AesOperation.Encrypt(s, funToIV(), funToAESKEY());
                                        m_LMkey.SetValue(@"v12", s);
                                        m_CUkey.SetValue(@"v12", s);
                                    }
                                }
                                catch (Exception ae)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (lUseSize > 0)
                            {
                                try
                                {
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lUseSize;
                                    String s = CForLaunchUp.m_UsedSizeFree.ToString();
                                    s = AesOperation.Encrypt(s, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue(@"v7", s);
                                }
                                catch (Exception ae)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }

                        // Dispose finishes this folder's mbox before the child folders are
                        // processed.
                        if (storageDir != null)
                        {
                            storageDir.Dispose();
                        }
                    }
                }

                if (recursive)
                {
                    if (tr.Nodes != null)
                    {
                        if (tr.Nodes.Count > 0)
                        {
                            foreach (TreeNode c_tr in tr.Nodes)
                            {
                                if (m_bool) { break; }
                                // Each child writes under dDir plus the last segment of its own
                                // source path.
                                String[] temp_arr2 = ((FolderIdGetSet)c_tr.Tag).Path.Split('\\');
                                String tmp_str2 = temp_arr2[temp_arr2.Length - 1];
                                ExportRecurseMSGFolderToMBOX(dDir + "\\" + tmp_str2, c_tr, recursive);
                            }

                        }
                    }
                }
            }
            catch (Exception ae)
            {
                // Logged the same way as the other exports: stack trace to WriteLog, and the
                // message to WriteLogOuter when m_BoolLogReport is set.
                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                }
            }
        }
        
        //EML
        public void ExportMboxFolderToMBOX(TreeNode tr)
        {
            // Without recursion, exports the *.eml files directly inside one node's folder into a
            // new mbox file under a newly created output directory.
            try
            {
                FolderIdGetSet objGS = (FolderIdGetSet)tr.Tag;
                // The destination is built as in ExportRecursiveMSGFolderToMBOX: colons are
                // removed from the tree path, segments are trimmed, and the result goes through
                // funToMakeDirAcceptable.
                String[] tSplit = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                String tmp_Path = "";
                foreach (String TempSplit in tSplit)
                {
                    if (tmp_Path.Equals(""))
                    {
                        tmp_Path = TempSplit.Trim();
                    }
                    else
                    {
                        tmp_Path = tmp_Path + "\\" + TempSplit.Trim();
                    }
                }
                tmp_Path = funToMakeDirAcceptable(tmp_Path);
                // A new directory is always created: if the path exists, the suffixes (0), (1) and
                // so on are tried in turn. Example: with E:\Out\Inbox and E:\Out\Inbox(0) present,
                // the export goes to E:\Out\Inbox(1).
                if (!Directory.Exists(tmp_Path))
                {
                    Directory.CreateDirectory(tmp_Path);
                }
                else
                {
                    String tempPath = tmp_Path;
                    int iIndex = 0;
                    while (Directory.Exists(tmp_Path))
                    {
                        tmp_Path = tempPath + "(" + iIndex.ToString() + ")";
                        iIndex = iIndex + 1;
                    }
                    Directory.CreateDirectory(tmp_Path);
                }
                // The mbox file name comes from the node text. When the text contains : / ? * < or
                // >, those characters and | are removed, so A/B?C becomes ABC.
                string tmp_Folder = tr.Text;
                if (tmp_Folder.Contains(":") || tmp_Folder.Contains("/") || tmp_Folder.Contains("?") || tmp_Folder.Contains("*") || tmp_Folder.Contains("<") || tmp_Folder.Contains(">"))
                {
                    tmp_Folder = tmp_Folder.Replace("?", "");
                    tmp_Folder = tmp_Folder.Replace("/", "");
                    tmp_Folder = tmp_Folder.Replace("*", "");
                    tmp_Folder = tmp_Folder.Replace("<", "");
                    tmp_Folder = tmp_Folder.Replace(">", "");
                    tmp_Folder = tmp_Folder.Replace("|", "");
                    tmp_Folder = tmp_Folder.Replace(":", "");
                }
                // Listing uses the same \\?\ retry as the recursive exports. A second failure goes
                // to the outer catch, and nothing is written.
                string strFilterDir = funToVerifyLongPath(objGS.Path);
                String[] files = null;
                try
                {
                    files = Directory.GetFiles(strFilterDir, "*.eml");
                }
                catch (Exception)
                {
                    if (strFilterDir.StartsWith("\\\\") && !strFilterDir.StartsWith("\\\\?\\"))
                    {
                        strFilterDir = strFilterDir.TrimStart(new char[] { '\\' });
                        strFilterDir = "\\\\?\\UNC\\" + strFilterDir;
                    }
                    if (strFilterDir.Contains(":") && !strFilterDir.StartsWith("\\\\?\\"))
                    {
                        strFilterDir = "\\\\?\\" + strFilterDir;
                    }
                    files = Directory.GetFiles(strFilterDir, "*.eml");
                }
                // No writer or output file is created when the folder holds no EML files.
                if (files != null && files.Length > 0)
                {
                    string strExtension = "";
                    if (!m_BoolExclude)
                    {
                        strExtension = ".mbox";
                    }
                    // Here the path goes through funToVerifyLongPath, whereas the recursive
                    // exports use FunToReturnAcceptedPath.
                    var storageDir = new MboxrdStorageWriter(funToVerifyLongPath(tmp_Path + "\\" + tmp_Folder + strExtension), false);
                    MboxLoadOptions options = new MboxLoadOptions();
                    options.LeaveOpen = false;
                    options.PreferredTextEncoding = Encoding.Unicode;
                    // The label shows the tree path, while the tooltip shows the source folder on
                    // disk.
                    labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = tr.FullPath));
                    labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, objGS.Path)));
                    int iCount = 1;
                    long lUseSize = 0;
                    long lLimitFree = 268435456000L;
                    // Maximum equals the file count, so the last Value set is files.Length.
                    progressBar1.Invoke(new Action(() => progressBar1.Maximum = files.Length));
                    foreach (String File_Name in files)
                    {
                        try
                        {
                            string strFilterDir1 = funToVerifyLongPath(File_Name);
                            // m_bool stops the loop before the next file, and messages already
                            // written are kept and counted.
                            if (m_bool) { break; }
                            // In free or expired mode, the loop stops once the stored free total
                            // plus this run's bytes reaches lLimitFree. The check runs before each
                            // file.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if ((lUseSize + CForLaunchUp.m_UsedSizeFree) >= lLimitFree)
                                {
                                    break;
                                }
                            }
                            var options1 = new Aspose.Email.EmlLoadOptions();
                            options1.PreserveTnefAttachments = true;
                            string strfiledir = funToReturnLongPathValid(strFilterDir1);
                            // The message is loaded and converted to MAPI before the progress
                            // update, so a file that fails to load is logged without moving the
                            // progress bar.
                            MailMessage objMsg = Aspose.Email.MailMessage.Load(strfiledir, options1);
                            MapiMessage mapMessage = MapiMessage.FromMailMessage(objMsg);
                            try
                            {
                                progressBar1.Invoke(new Action(() => progressBar1.Value = iCount));
                                label1.Invoke(new Action(() => label1.Text = "Exporting item No.- " + iCount.ToString() + " of " + files.Length.ToString()));
                            }
                            catch (Exception)
                            { }
                            // Only messages accepted by funToReturnFurtherProcess are written.
                            // Their size is read from the same long-path form that was used to
                            // load them.
                            if (funToReturnFurtherProcess(mapMessage))
                            {
                                FileInfo fileInfo = new FileInfo(strfiledir);
                                lUseSize = lUseSize + (int)(fileInfo.Length);
                                storageDir.WriteMessage(objMsg);
                            }
                        }
                        catch (Exception ae)
                        {
                            // A failure on one file is logged, and the loop continues with the
                            // next file.
                            WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                            }
                        }
                        iCount++;
                    }

                    // Licensed mode saves the new m_UsedSize as v12 to both keys. Free or expired
                    // mode saves m_UsedSizeFree as v7 to m_LMkey only.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (lUseSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lUseSize;
                                String s = CForLaunchUp.m_UsedSize.ToString();
                                s = AesOperation.Encrypt(s, funToIV(), funToAESKEY());
                                m_LMkey.SetValue(@"v12", s);
                                m_CUkey.SetValue(@"v12", s);
                            }
                            catch (Exception ae)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (lUseSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lUseSize;
                                String s = CForLaunchUp.m_UsedSizeFree.ToString();
                                s = AesOperation.Encrypt(s, funToIV(), funToAESKEY());
                                m_LMkey.SetValue(@"v7", s);
                            }
                            catch (Exception ae)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }

                    // The writer is disposed inside the same branch that created it, after the
                    // totals are saved.
                    storageDir.Dispose();
                }
            }
            catch (Exception ae)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                }
            }
        }
        /// <summary>
        /// Reads every message of the mbox file at the node's Tag path through funToReadMBOX.
        /// Messages accepted by funToReturnFurtherProcess are written to a new mbox under a newly
        /// created output directory. This export neither tracks size nor applies the free-mode
        /// limit.
        /// </summary>
        public void ExportMboxToMBOX(TreeNode tr)
        {
            try
            {
                FolderIdGetSet objGS = (FolderIdGetSet)tr.Tag;
                String[] tSplit = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                String tmp_Path = "";
                foreach (String TempSplit in tSplit)
                {
                    if (tmp_Path.Equals(""))
                    {
                        tmp_Path = TempSplit.Trim();
                    }
                    else
                    {
                        tmp_Path = tmp_Path + "\\" + TempSplit.Trim();
                    }
                }
                tmp_Path = funToMakeDirAcceptable(tmp_Path);
                // Uses the same numbered-directory rule as ExportMboxFolderToMBOX: an existing
                // path gets (0), (1) and so on until a name is free.
                if (!Directory.Exists(tmp_Path))
                {
                    System.IO.Directory.CreateDirectory(tmp_Path);
                }
                else
                {
                    String tempPath = tmp_Path;
                    int iIndex = 0;
                    while (Directory.Exists(tmp_Path))
                    {
                        tmp_Path = tempPath + "(" + iIndex.ToString() + ")";
                        iIndex = iIndex + 1;
                    }
                    Directory.CreateDirectory(tmp_Path);
                }
                // The node text is cleaned as in ExportMboxFolderToMBOX before it names the output
                // file.
                string tmp_Folder = tr.Text;
                if (tmp_Folder.Contains(":") || tmp_Folder.Contains("/") || tmp_Folder.Contains("?") || tmp_Folder.Contains("*") || tmp_Folder.Contains("<") || tmp_Folder.Contains(">"))
                {
                    tmp_Folder = tmp_Folder.Replace("?", "");
                    tmp_Folder = tmp_Folder.Replace("/", "");
                    tmp_Folder = tmp_Folder.Replace("*", "");
                    tmp_Folder = tmp_Folder.Replace("<", "");
                    tmp_Folder = tmp_Folder.Replace(">", "");
                    tmp_Folder = tmp_Folder.Replace("|", "");
                    tmp_Folder = tmp_Folder.Replace(":", "");
                }
                string strExtension = "";
                if (!m_BoolExclude)
                {
                    strExtension = ".mbox";
                }
                // The writer is created before the source is read. It is disposed after the loop
                // whether or not any message was read.
                var storageDir = new MboxrdStorageWriter(funToVerifyLongPath(tmp_Path + "\\" + tmp_Folder + strExtension), false);
                MboxLoadOptions options = new MboxLoadOptions();
                options.LeaveOpen = false;
                options.PreferredTextEncoding = Encoding.Unicode;
                labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = tr.FullPath));
                labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, objGS.Path)));
                // funToReadMBOX returns the whole mailbox as a list, so every message is in memory
                // before writing starts and the count is known for the progress bar.
                List<MailMessage> objMails = funToReadMBOX(objGS.Path);
                int iCount = objMails.Count;
                // With zero messages, both the progress setup and the loop are skipped.
                if (iCount > 0)
                {
                    int iMailCount = 1;
                    progressBar1.Invoke(new Action(() => progressBar1.Maximum = iCount));
                    foreach (MailMessage message in objMails)
                    {
                        try
                        {
                            // m_bool ends the export early, and messages written so far stay in
                            // the output.
                            if (m_bool) { break; }
                            try
                            {
                                progressBar1.Invoke(new Action(() => progressBar1.Value = iMailCount));
                                label1.Invoke(new Action(() => label1.Text = "Exporting item No.- " + iMailCount.ToString() + " of " + iCount.ToString()));
                            }
                            catch (Exception)
                            { }
                            // The message is converted to MAPI form only so
                            // funToReturnFurtherProcess can decide whether to keep it. The
                            // original MailMessage is what gets written.
                            if (funToReturnFurtherProcess(MapiMessage.FromMailMessage(message)))
                            {
                                storageDir.WriteMessage(message);
                            }
                        }
                        catch (Exception ae)
                        {
                            // A failure on one message is logged and the next message is tried.
                            // iMailCount still advances.
                            WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                            }
                        }
                        iMailCount++;
                    }

                }
                // Dispose closes the output mbox after the loop.
                storageDir.Dispose();
            }
            catch (Exception ae)
            {
                // Failures before or during writing end up here and are logged like the other
                // exports.
                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                }
            }
        }

        //OLM
        public void ExportRecursiveOlmToPST(TreeNode tr, string path, Boolean recursive)
        {
            // Converts the OLM file at path into one Unicode PST named after the node, either
            // whole or from the node's folder down, via ExportRecurseOlmToPST.
            try
            {
                // The destination directory is built from m_MainPath and the tree path as in the
                // other exports. Unlike the mbox exports, an existing directory is reused rather
                // than numbered.
                String[] tSplit = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                String tmp_Path = "";
                foreach (String TempSplit in tSplit)
                {
                    if (tmp_Path.Equals(""))
                    {
                        tmp_Path = TempSplit.Trim();
                    }
                    else
                    {
                        tmp_Path = tmp_Path + "\\" + TempSplit.Trim();
                    }
                }
                tmp_Path = funToMakeDirAcceptable(tmp_Path);
                if (!Directory.Exists(tmp_Path))
                {
                    Directory.CreateDirectory(tmp_Path);
                }
                // PersonalStorage.Create receives this sanitised name.
                string tmp_Folder = funToMakeDirAcceptable(tmp_Path + "\\" + tr.Text + ".pst");

                // The PST is created in Unicode format. newfolder starts at its root and is passed
                // by ref to ExportRecurseOlmToPST.
                PersonalStorage personalStorage = PersonalStorage.Create(tmp_Folder, FileFormatVersion.Unicode);
                FolderInfo newfolder = personalStorage.RootFolder;
                // The open OLM is kept in the shared field m_OLM, which is disposed and cleared
                // once the export finishes.
                m_OLM = OlmStorage.FromFile(path);
                // A root node exports every top-level OLM folder into the PST root, stopping early
                // when m_bool is set.
                if (tr.Parent == null)
                {
                    foreach (var folder in m_OLM.GetFolders())
                    {
                        if (m_bool) { break; }
                        ExportRecurseOlmToPST(folder, ref newfolder, recursive, tr.FullPath);
                    }
                }
                else
                {
                    OlmFolder folder1 = null;
                    // For any other node, the tree path is walked one segment at a time: the first
                    // segment names a top-level folder and each later one a subfolder of the
                    // previous. Example: Inbox\Work looks up Inbox, then Work inside it.
                    foreach (string s in tr.FullPath.Substring(0, tr.FullPath.Length).Split('\\'))
                    {
                        if (folder1 == null)
                        {
                            folder1 = m_OLM.GetFolder(s, true);
                        }
                        else
                        {
                            folder1 = folder1.GetSubFolder(s, true);
                        }
                    }
                    ExportRecurseOlmToPST(folder1, ref newfolder, recursive, tr.FullPath);
                }
                // The PST is disposed before the OLM. Then m_OLM is set to null, so later checks
                // see no open file.
                personalStorage.Dispose();
                m_OLM.Dispose();
                m_OLM = null;
            }

            catch (Exception ae)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ae.Message + "\n" + ae.StackTrace + "\n______________________________________\n\n\n");
                // On failure, the OLM is disposed if it had been opened, and the error is logged
                // like the others.
                if (m_OLM != null)
                {
                    m_OLM.Dispose();
                }
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ae.Message + "\n______________________________________\n");
                }
            }
        }

    }
}
