/*
 * Copies mail into PST folders from three kinds of source: folders of an OLM archive, folders of
 * another PST, and directories of .eml or .emlx files. Each export method shows the current folder
 * on labelMigratingFolder, creates a matching subfolder under the target folder, then turns each
 * item into a MapiMessage and adds it, reporting progress through progressBar1 and label1 via
 * Invoke. The methods share form state: m_bool stops their loops when set, m_BoolEmptyFolder skips
 * folders with no items and no subfolders, and m_BoolSplitPST with m_FileSplitAt, m_LastCreatedPST
 * and m_PSDes moves output into a fresh PST once the current file grows past the limit. A failing
 * item is logged and skipped, so one bad message does not end the folder, and the file-based
 * exports add the bytes they copied to the usage counters in CForLaunchUp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Pst;
using System.IO;
using Microsoft.Win32;
using Aspose.Email.Mapi;
using Aspose.Email;
using Aspose.Cells;
using System.Data.OleDb;
using System.Linq;
using Aspose.Imaging;
using Aspose.Slides;
using System.Text.Json;
using System.Data.SqlClient;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        #region Export OLM to PST
        /// <summary>
        /// Exports one OLM folder as a new IPF.Note subfolder of created_f, then, when recursive is
        /// true, calls itself for each subfolder with the new folder as parent and strView extended
        /// by a backslash and the subfolder name, so the label shows the full nested path.
        /// created_f is passed by ref but is only read here, never reassigned.
        /// </summary>
        public void ExportRecurseOlmToPST(OlmFolder fI, ref FolderInfo created_f, bool recursive, string strView)
        {
            try
            {
                // Control.Invoke runs each UI update on the thread that owns the control, so this
                // method can be called from a worker thread.
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    labelMigratingFolder.Text = strView;
                }));
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    this.toolTip1.SetToolTip(this.labelMigratingFolder, strView);
                }));

                // The bar is reset to 0 and its maximum to 0 before the message count is known;
                // the real maximum is set once iTotal has been worked out.
                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Value = 0;
                }));
                iProcessing = 0;
                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Maximum = 0;
                }));
                // Stays null when the folder reports no messages, which the count below treats as
                // zero items.
                List<OlmMessageInfo> list = null;

                if (fI.MessageCount > 0)
                {
                    if (fI.MessageCount > 10)
                    {
                        // Free or expired use takes only the first 10 messages of a folder; a
                        // folder of 25 messages yields a list of 10, while a licensed run takes
                        // all 25.
                        if ((CForLaunchUp.m_bFreeVersion) || (CForLaunchUp.m_bExpiredVersion))
                        {
                            list = fI.EnumerateMessages(0, 10).ToList();
                        }
                        else
                        {
                            list = fI.EnumerateMessages().ToList();
                        }
                    }
                    else
                    {
                        list = fI.EnumerateMessages().ToList();
                    }
                }

                int iTotal = 0;
                // A null or empty list gives iTotal 0, so the batch loop below never runs but the
                // folder may still be created.
                if (list == null || list.Count == 0)
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = list.Count;
                }
                FolderInfo created_f_1 = null;

                // With m_BoolEmptyFolder set, a folder with no messages and no subfolders is not
                // created and the method returns here; a folder with subfolders but no messages is
                // still created so its children have a parent.
                if (m_BoolEmptyFolder)
                {
                    if (iTotal > 0 || fI.SubFolders.Count > 0)
                        created_f_1 = created_f.AddSubFolder(fI.Name, "IPF.Note");
                    else
                        return;
                }
                else
                {
                    created_f_1 = created_f.AddSubFolder(fI.Name, "IPF.Note");
                }

                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Maximum = iTotal;
                }));
                // Splits the list into batches of 1000 indexes. For iTotal 2500: 2 full batches,
                // remainder 500, so iUpto is 3. For iTotal 500, iDivisonBy1000 is 0 and iUpto is
                // 1. For iTotal 2000, the remainder is 0 and iUpto is 2.
                int iDivisonBy1000 = iTotal / 1000;
                int iRemainingItems = iTotal % 1000;
                int iCnt = 0;
                int iUpto = 0;
                if (iDivisonBy1000 == 0)
                {
                    iUpto = 1;
                }
                else if (iRemainingItems != 0)
                {
                    iUpto = iDivisonBy1000 + 1;
                }
                else
                {
                    iUpto = iDivisonBy1000;
                }
                // When iTotal is 0, iUpto is still 1, so this guard is what keeps an empty folder
                // from entering the batch loop.
                if (iTotal > 0)
                {
                    for (; iUpto > iCnt; iCnt++)
                    {
                        // Checked before each batch and again before each message, so setting
                        // m_bool stops the export within one item.
                        if (m_bool)
                            break;
                        int start = 0;
                        int end = 0;
                        // Only the last batch uses the remainder. For iTotal 2500 the batches
                        // cover [0,1000), [1000,2000) and [2000,2500); for iTotal 2000 the last
                        // batch is [1000,2000) because the remainder is 0.
                        if ((iUpto - 1) == iCnt)
                        {
                            if (iRemainingItems != 0)
                            {
                                start = iCnt * 1000;
                                end = start + iRemainingItems;
                            }
                            else
                            {
                                start = iCnt * 1000;
                                end = start + 1000;
                            }
                        }
                        else
                        {
                            start = iCnt * 1000;
                            end = start + 1000;
                        }

                        // j indexes the whole list, not the batch, so every message from 0 to
                        // iTotal-1 is visited exactly once across all batches.
                        for (int j = start; j < end; j++)
                        {
                            if (m_bool)
                                break;
                            try
                            {
                                // A failure while updating the bar or label is swallowed so that
                                // display problems never stop the export itself.
                                progressBar1.Invoke(new Action(() =>
                                {
                                    progressBar1.Value = j;
                                }));
                                label1.Invoke(new Action(() =>
                                {
                                    label1.Text = "Exporting item No.- " + j.ToString() + " of " + iTotal.ToString();
                                }));

                            }
                            catch (Exception)
                            {

                            }

                            // m_OLM is the open OLM storage; each OlmMessageInfo is turned into a
                            // full MapiMessage before it can be written into the PST folder.
                            OlmMessageInfo msg = list[j];
                            MapiMessage mapimsg = m_OLM.ExtractMapiMessage(msg);

                            try
                            {
                                // A message that cannot be added is written to WriteLog with its
                                // stack trace, and to WriteLogOuter without it when
                                // m_BoolLogReport is set; the loop then moves on to the next
                                // message.
                                created_f_1.AddMessage(mapimsg);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }

                            }
                        }
                    }
                }
                // Subfolders are visited only after all of this folder's messages, and m_bool is
                // checked between them so a stop request ends the walk at the next folder.
                if (recursive && fI.SubFolders.Count > 0)
                {
                    foreach (OlmFolder subfolder in fI.SubFolders)
                    {
                        if (m_bool)
                            break;
                        // The newly created folder becomes the parent for the subfolder, so the
                        // PST tree mirrors the OLM tree level by level.
                        this.ExportRecurseOlmToPST(subfolder, ref created_f_1, recursive, strView + "\\" + subfolder.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error not caught per message, such as a failure creating the folder,
                // abandons this folder and its subfolders after logging.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
        #endregion

        #region Export PST to PST
        /// <summary>
        /// Copies the messages of fSource, a folder of the source store m_PS, into a folder under
        /// fRoot whose path mirrors the source path with known store-root prefixes removed. It does
        /// not visit subfolders itself. If the folder contents cannot be listed, the catch below
        /// reopens the source file at strSourcePath and repeats the copy using message entry IDs.
        /// </summary>
        public void ExportSubPstToPST(FolderInfo fRoot, FolderInfo fSource, string strView, string strFileCreatedBackup, string strStoreName, string strSourcePath)
        {
            try
            {
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    labelMigratingFolder.Text = strView;
                }));
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    this.toolTip1.SetToolTip(this.labelMigratingFolder, strView);
                }));

                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Value = 0;
                }));
                iProcessing = 0;
                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Maximum = 0;
                }));

                MessageInfoCollection msgInfoCollection = null;

                // This inner try exists so the specific "Could not read messages in folder" error
                // can be handled by the fallback in its catch instead of ending the folder.
                try
                {
                    // retrieve the list of all messages
                    msgInfoCollection = msgInfoCollection = fSource.GetContents();
                    // A null or empty collection gives iTotal 0; the folder is then created or
                    // skipped according to m_BoolEmptyFolder.
                    int iTotal = 0;
                    if (msgInfoCollection == null || msgInfoCollection.Count == 0)
                    {
                        iTotal = 0;
                    }
                    else
                    {
                        iTotal = msgInfoCollection.Count;
                    }
                    FolderInfo created_f = null;
                    // Each listed root-name segment is removed wherever it occurs, so a source
                    // path that reads "Top of Personal Folders\Inbox" becomes "Inbox" and the copy
                    // lands under the target root instead of under a copy of the source root.
                    string strPathReplace = fSource.RetrieveFullPath();


                    strPathReplace = strPathReplace.Replace(@"Top of Outlook data file\", "");
                    strPathReplace = strPathReplace.Replace(@"Top of Personal Folders\", "");
                    strPathReplace = strPathReplace.Replace(@"\Root - Mailbox\IPM_SUBTREE\", "");
                    if (m_BoolEmptyFolder)
                    {
                        if (iTotal > 0 || fSource.HasSubFolders)
                        {
                            // Passing true lets a backslash-separated path create its intermediate
                            // folders, so "Inbox\Work" yields both levels under fRoot.
                            created_f = fRoot.AddSubFolder(strPathReplace, true);
                            // The source's container class is copied so the new folder keeps its
                            // type, such as a calendar or contacts folder, rather than a plain
                            // mail folder.
                            created_f.ChangeContainerClass(fSource.ContainerClass);
                        }
                        else
                            return;
                    }
                    else
                    {
                        created_f = fRoot.AddSubFolder(strPathReplace, true);
                        created_f.ChangeContainerClass(fSource.ContainerClass);
                    }

                    progressBar1.Invoke(new Action(() =>
                    {
                        progressBar1.Maximum = iTotal;
                    }));

                    if (iTotal > 0)
                    {
                        string strFileCreatedBackupV2 = strFileCreatedBackup;
                        FileInfo f1 = null;

                        int iLoop = 0;
                        // j runs from 0 to iTotal-1 and the label shows j+1, so the first message
                        // is reported as item 1 of iTotal.
                        for (int j = 0; j < iTotal; j++)
                        {
                            try
                            {
                                if (m_bool)
                                    break;

                                #region Spliting Check_Box
                                // iLoop counts messages and resets at 10, so the size of the
                                // current output file is checked once per 10 messages, at j = 9,
                                // 19, 29 and so on.
                                if (m_BoolSplitPST)
                                {
                                    iLoop = iLoop + 1;
                                    if (iLoop == 10)
                                    {
                                        f1 = new FileInfo(m_LastCreatedPST);
                                        // m_LastCreatedPST names the file currently being written;
                                        // FileSize converts its byte length before it is compared
                                        // with the m_FileSplitAt limit.
                                        if (FileSize(f1.Length) >= m_FileSplitAt)
                                        {
                                            // The new file name is always derived from the
                                            // original strFileCreatedBackup, not from the last
                                            // split file.
                                            strFileCreatedBackupV2 = FunToReturnAcceptedPath(strFileCreatedBackup);
                                            // The current output store is disposed before the next
                                            // one is created, so the finished file is closed
                                            // before writing moves on.
                                            m_PSDes.Dispose();
                                            m_PSDes = PersonalStorage.Create(strFileCreatedBackupV2, FileFormatVersion.Unicode);
                                            f1 = new FileInfo(strFileCreatedBackupV2);
                                            m_LastCreatedPST = strFileCreatedBackupV2;

                                            // provide the store a friendly display name
                                            m_PSDes.Store.ChangeDisplayName(strStoreName);

                                            // Only the local fRoot changes; the caller's reference
                                            // still points at the old store, while m_PSDes holds
                                            // the new one.
                                            fRoot = m_PSDes.RootFolder;

                                            // The same folder path is recreated in the new file so
                                            // the remaining messages of this folder continue under
                                            // an identically named folder.
                                            created_f = fRoot.AddSubFolder(strPathReplace, true);
                                            created_f.ChangeContainerClass(fSource.ContainerClass);
                                        }
                                        iLoop = 0;
                                    }
                                }
                                #endregion
                                try
                                {
                                    progressBar1.Invoke(new Action(() =>
                                    {
                                        progressBar1.Value = j;
                                    }));
                                    label1.Invoke(new Action(() =>
                                    {
                                        label1.Text = "Exporting item No.- " + (j + 1).ToString() + " of " + iTotal.ToString();
                                    }));

                                }
                                catch (Exception)
                                {

                                }
                                MessageInfo msg = msgInfoCollection[j];

                                // extract a MapiMessage from the message file and add it to target folder
                                MapiMessage mapimsg = m_PS.ExtractMessage(msg);

                                // funToReturnFurtherProcess decides from the message whether it is
                                // copied; messages it rejects are skipped without logging.
                                bool boolFiltering = funToReturnFurtherProcess(mapimsg);
                                if (boolFiltering)
                                {

                                    created_f.AddMessage(mapimsg);
                                }
                            }
                            catch (Exception ex)
                            {
                                // The try covers the split, extraction and add, so a failure at
                                // any of these steps skips only the current message.
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    // Only this exact message text triggers the fallback; any other error here is
                    // logged and the folder is abandoned.
                    if (ex.Message.Equals("Could not read messages in folder"))
                    {
                        // The source store is disposed before being reopened, so no two handles to
                        // the source file are used at once.
                        if ((m_PS) != null)
                        {
                            m_PS.Dispose();
                        }
                        else
                        {
                            m_PS = null;
                        }

                        // The source file is opened again at strSourcePath and stored back into
                        // m_PS, which later calls to these methods also use.
                        m_PS = PersonalStorage.FromFile(strSourcePath, false);
                        // fSource is looked up again by entry ID because the old FolderInfo
                        // belonged to the disposed store instance.
                        m_PS.TryToGetFolderById(fSource.EntryIdString, out fSource);
                        // FindMessages returns the entry ID strings of the folder's messages,
                        // which are then extracted one by one instead of through GetContents.
                        IList<string> msgIdCollection = m_PS.FindMessages(fSource.EntryIdString);
                        // From here the steps repeat the main path, with msgIdCollection in place
                        // of msgInfoCollection: count, create or skip the folder, then copy with
                        // the same splitting and filtering rules.
                        int iTotal = 0;
                        if (msgIdCollection == null || msgIdCollection.Count == 0)
                        {
                            iTotal = 0;
                        }
                        else
                        {
                            iTotal = msgIdCollection.Count;
                        }
                        FolderInfo created_f = null;
                        string strPathReplace = fSource.RetrieveFullPath();


                        strPathReplace = strPathReplace.Replace(@"Top of Outlook data file\", "");
                        strPathReplace = strPathReplace.Replace(@"Top of Personal Folders\", "");
                        strPathReplace = strPathReplace.Replace(@"\Root - Mailbox\IPM_SUBTREE\", "");
                        if (m_BoolEmptyFolder)
                        {
                            if (iTotal > 0 || fSource.HasSubFolders)
                            {
                                created_f = fRoot.AddSubFolder(strPathReplace, true);
                                created_f.ChangeContainerClass(fSource.ContainerClass);
                            }
                            else
                                return;
                        }
                        else
                        {
                            created_f = fRoot.AddSubFolder(strPathReplace, true);
                            created_f.ChangeContainerClass(fSource.ContainerClass);
                        }

                        progressBar1.Invoke(new Action(() =>
                        {
                            progressBar1.Maximum = iTotal;
                        }));

                        if (iTotal > 0)
                        {
                            string strFileCreatedBackupV2 = strFileCreatedBackup;
                            FileInfo f1 = null;

                            int iLoop = 0;
                            for (int j = 0; j < iTotal; j++)
                            {
                                try
                                {
                                    if (m_bool)
                                        break;

                                    #region Spliting Check_Box
                                    // The same split rule as the main path applies: a size check
                                    // every 10th message and, past m_FileSplitAt, a new output
                                    // file with the folder recreated.
                                    if (m_BoolSplitPST)
                                    {
                                        iLoop = iLoop + 1;
                                        if (iLoop == 10)
                                        {
                                            f1 = new FileInfo(m_LastCreatedPST);
                                            if (FileSize(f1.Length) >= m_FileSplitAt)
                                            {
                                                strFileCreatedBackupV2 = FunToReturnAcceptedPath(strFileCreatedBackup);
                                                m_PSDes.Dispose();
                                                m_PSDes = PersonalStorage.Create(strFileCreatedBackupV2, FileFormatVersion.Unicode);
                                                f1 = new FileInfo(strFileCreatedBackupV2);
                                                m_LastCreatedPST = strFileCreatedBackupV2;

                                                // provide the store a friendly display name
                                                m_PSDes.Store.ChangeDisplayName(strStoreName);

                                                fRoot = m_PSDes.RootFolder;

                                                created_f = fRoot.AddSubFolder(strPathReplace, true);
                                                created_f.ChangeContainerClass(fSource.ContainerClass);
                                            }
                                            iLoop = 0;
                                        }
                                    }
                                    #endregion
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() =>
                                        {
                                            progressBar1.Value = j;
                                        }));
                                        label1.Invoke(new Action(() =>
                                        {
                                            label1.Text = "Exporting item No.- " + (j + 1).ToString() + " of " + iTotal.ToString();
                                        }));

                                    }
                                    catch (Exception)
                                    {

                                    }

                                    // extract a MapiMessage from the message file and add it to target folder
                                    MapiMessage mapimsg = m_PS.ExtractMessage(msgIdCollection[j]);

                                    bool boolFiltering = funToReturnFurtherProcess(mapimsg);
                                    if (boolFiltering)
                                    {

                                        created_f.AddMessage(mapimsg);
                                    }
                                }
                                catch (Exception exI)
                                {
                                    // Failures inside the fallback loop are logged per message and
                                    // the loop continues with the next entry ID.
                                    WriteLog(System.DateTime.Now.ToString() + "___" + exI.Message + "\n" + exI.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exI.Message + "\n______________________________________\n");
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs errors from the UI calls at the start or from inside the fallback itself;
                // the folder is then left as far as it got.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
        #endregion

        #region Export EMLs to PST
        /// <summary>
        /// Returns paths of 259 characters or fewer unchanged. Longer paths get the extended-length
        /// prefix: "\\server\share\..." becomes "\\?\UNC\server\share\..." and "C:\..." becomes
        /// "\\?\C:\...". A path that already starts with "\\?\" is left as is.
        /// </summary>
        public string funToVerifyLongPath(string strPath)
        {
            if (strPath.Length > 259)
            {
                #region  verify UNC /UNC sharing
                // Leading backslashes are trimmed before "\\?\UNC\" is added, so the share name
                // follows the prefix directly.
                if (strPath.StartsWith(@"\\") && !strPath.StartsWith(@"\\?\"))
                {
                    strPath = strPath.TrimStart(new Char[] { '\\' });
                    strPath = @"\\?\UNC\" + strPath;
                }
                #endregion
                #region verify local path
                // After the UNC rewrite the path starts with "\\?\", so this second check cannot
                // prefix it a second time.
                if (strPath.Contains(":") && !strPath.StartsWith(@"\\?\"))
                {
                    strPath = "\\\\?\\" + strPath;
                }
                #endregion
            }
            return strPath;
        }
        /// <summary>
        /// Copies every *.eml file directly inside sDir, without subdirectories, into a folder
        /// named strFCreate under fRoot. Along the way it applies the filter, the split rule, and
        /// the size ceiling for free or expired use, and at the end adds the bytes it copied to the
        /// stored usage totals.
        /// </summary>
        public void ExportEMLFolderToPST(string sDir, string strFCreate, FolderInfo fRoot, string strFileCreatedBackup)
        {
            try
            {
                sDir = funToVerifyLongPath(sDir);
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    labelMigratingFolder.Text = strFCreate;
                }));
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    // The tooltip shows sDir after the long-path prefix may have been added, while
                    // the label shows the target folder name.
                    this.toolTip1.SetToolTip(this.labelMigratingFolder, sDir);
                }));
                
                string searchPattern = "*.eml";
                string[] filesPath = null;


                try
                {
                    filesPath = Directory.GetFiles(sDir, searchPattern);
                }
                catch(Exception ex)
                {
                 
                    if (sDir.StartsWith(@"\\") && !sDir.StartsWith(@"\\?\"))
                    {
                        sDir = sDir.TrimStart(new Char[] { '\\' });
                        sDir = @"\\?\UNC\" + sDir;
                    }
                    if (sDir.Contains(":") && !sDir.StartsWith(@"\\?\"))
                    {
                        sDir = "\\\\?\\" + sDir;
                    }


                    filesPath = Directory.GetFiles(sDir, searchPattern);
                }
                int iTotal = filesPath.Length;
                FolderInfo created_f = null;

                if (m_BoolEmptyFolder)
                {
                    
                    // A directory with no .eml files but with subdirectories still gets a folder,
                    // so content from nested directories has a parent.
                    if(iTotal > 0 || Directory.GetDirectories(sDir).Length != 0)
                    {
                        created_f = fRoot.AddSubFolder(strFCreate, true);
                        created_f.ChangeContainerClass("IPF.Note");
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    created_f = fRoot.AddSubFolder(strFCreate, true);
                    created_f.ChangeContainerClass("IPF.Note");
                }
                {
                    
                    // iStart is 1-based and counts every file attempted, so the label reads "1 of
                    // N" for the first file.
                    int iStart = 1;

                    progressBar1.Invoke(new Action(() =>
                    {
                        progressBar1.Maximum = iTotal;
                    }));

                    string strFileCreatedBackupV2 = strFileCreatedBackup;
                    FileInfo f1 = null;
                    int iLoop = 0;
                    // lFileSize sums the on-disk sizes of files accepted by the filter in this
                    // directory only; it drives both the free-use ceiling and the totals saved at
                    // the end.
                    long lFileSize = 0;
                    // Byte ceiling for free or expired use, compared with this run's bytes plus
                    // the previously used free total.
                    Int64 lTC = 268435456000;
                    foreach (var f in filesPath)
                    {
                        try
                        {
                            if (m_bool)
                                break;
                            #region Free/Expired
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                // The check runs before a file is loaded, so the file that takes
                                // the total past lTC is still added and the loop stops at the next
                                // file.
                                if(lFileSize + CForLaunchUp.m_UsedSizeFree >= lTC)
                                {
                                    break;
                                }
                            }
                            #endregion
                            #region Spliting Check_Box
                            if (m_BoolSplitPST)
                            {
                                iLoop = iLoop + 1;
                                if (iLoop == 10)
                                {
                                    f1 = new FileInfo(m_LastCreatedPST);
                                    if (FileSize(f1.Length) >= m_FileSplitAt)
                                    {
                                        // The display name is read before the store is disposed,
                                        // because it cannot be read from the closed store
                                        // afterwards, and it is reused for the new file.
                                        string storeNameDis = m_PSDes.Store.DisplayName;
                                        strFileCreatedBackupV2 = FunToReturnAcceptedPath(strFileCreatedBackup);
                                        m_PSDes.Dispose();
                                        m_PSDes = PersonalStorage.Create(strFileCreatedBackupV2, FileFormatVersion.Unicode);
                                        f1 = new FileInfo(strFileCreatedBackupV2);
                                        m_LastCreatedPST = strFileCreatedBackupV2;

                                        // provide the store a friendly display name
                                        m_PSDes.Store.ChangeDisplayName(storeNameDis);

                                        fRoot = m_PSDes.RootFolder;

                                        created_f = fRoot.AddSubFolder(strFCreate, true);
                                        created_f.ChangeContainerClass("IPF.Note");
                                    }
                                    iLoop = 0;
                                }
                            }
                            #endregion
                            try
                            {
                                progressBar1.Invoke(new Action(() =>
                                {
                                    progressBar1.Value = iStart;
                                }));
                                label1.Invoke(new Action(() =>
                                {
                                    label1.Text = "Exporting item No.- " + iStart.ToString() + " of " + iTotal.ToString();
                                }));

                            }
                            catch (Exception)
                            {

                            }
                            // PreserveTnefAttachments keeps TNEF attachments as they are on load;
                            // this is the one load option that differs from the .emlx export.
                            EmlLoadOptions loadOptions = new EmlLoadOptions();
                            loadOptions.PreserveTnefAttachments = true;
                            // funToReturnLongPathValid adjusts each file path before loading,
                            // separately from the directory path handled above.
                            MailMessage loadedMessage = MailMessage.Load(funToReturnLongPathValid(f), loadOptions);

                            // The message is converted once for the filter and again for the add,
                            // so each accepted file is converted twice.
                            bool boolFiltering = funToReturnFurtherProcess(MapiMessage.FromMailMessage(loadedMessage));
                            if (boolFiltering)
                            {
                                FileInfo f2 = new FileInfo(f);
                                // The file size is added only when the filter accepts it, and
                                // before AddMessage, so a file that then fails to add is still
                                // counted.
                                lFileSize = lFileSize + (int)f2.Length;
                                created_f.AddMessage(MapiMessage.FromMailMessage(loadedMessage));
                            }

                      
                        }
                        catch (Exception ex)
                        {
                            WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                      
                        // Incremented after the try, so a failed file still advances the counter;
                        // a break exits before it.
                        iStart++;
                    }
                    #region Log Collecting
                    // Licensed runs add the bytes to m_UsedSize and store the AES-encrypted total
                    // as "v12" on both m_LMkey and m_CUkey; free or expired runs add to
                    // m_UsedSizeFree and store it as "v7" on m_LMkey only. Nothing is written when
                    // no bytes were copied.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (lFileSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize += lFileSize;
                                string lValue = CForLaunchUp.m_UsedSize.ToString();

                                if (lValue != "")
                                {
                                    lValue = AesOperation.Encrypt(lValue, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue("v12", lValue);
                                    m_CUkey.SetValue("v12", lValue);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while saving the total is logged but does not undo the
                                // export already done.
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (lFileSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree += lFileSize;
                                string lValue = CForLaunchUp.m_UsedSizeFree.ToString();

                                lValue = AesOperation.Encrypt(lValue, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v7", lValue);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
        /// <summary>
        /// Same flow as ExportEMLFolderToPST, applied to *.emlx files: long-path handling,
        /// empty-folder skip, free-use ceiling, split every 10 files, filter, and usage totals.
        /// </summary>
        public void ExportEMLXFolderToPST(string sDir, string strFCreate, FolderInfo fRoot, string strFileCreatedBackup)
        {
            try
            {
                sDir = funToVerifyLongPath(sDir);
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    labelMigratingFolder.Text = strFCreate;
                }));
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    this.toolTip1.SetToolTip(this.labelMigratingFolder, sDir);
                }));

                string searchPattern = "*.emlx";
                string[] filesPath = null;


                try
                {
                    filesPath = Directory.GetFiles(sDir, searchPattern);
                }
                catch (Exception ex)
                {

                    if (sDir.StartsWith(@"\\") && !sDir.StartsWith(@"\\?\"))
                    {
                        sDir = sDir.TrimStart(new Char[] { '\\' });
                        sDir = @"\\?\UNC\" + sDir;
                    }
                    // As in the .eml export, this retry adds the prefix regardless of length; a
                    // second failure goes to the outer catch.
                    if (sDir.Contains(":") && !sDir.StartsWith(@"\\?\"))
                    {
                        sDir = "\\\\?\\" + sDir;
                    }


                    filesPath = Directory.GetFiles(sDir, searchPattern);
                }
                int iTotal = filesPath.Length;
                FolderInfo created_f = null;

                if (m_BoolEmptyFolder)
                {

                    if (iTotal > 0 || Directory.GetDirectories(sDir).Length != 0)
                    {
                        created_f = fRoot.AddSubFolder(strFCreate, true);
                        created_f.ChangeContainerClass("IPF.Note");
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    created_f = fRoot.AddSubFolder(strFCreate, true);
                    created_f.ChangeContainerClass("IPF.Note");
                }
                {

                    int iStart = 1;

                    progressBar1.Invoke(new Action(() =>
                    {
                        progressBar1.Maximum = iTotal;
                    }));

                    string strFileCreatedBackupV2 = strFileCreatedBackup;
                    FileInfo f1 = null;
                    int iLoop = 0;
                    long lFileSize = 0;
                    // Same ceiling as the .eml export, checked before each file against this run's
                    // bytes plus the used free total.
                    Int64 lTC = 268435456000;
                    foreach (var f in filesPath)
                    {
                        try
                        {
                            if (m_bool)
                                break;
                            #region Free/Expired
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (lFileSize + CForLaunchUp.m_UsedSizeFree >= lTC)
                                {
                                    break;
                                }
                            }
                            #endregion
                            #region Spliting Check_Box
                            if (m_BoolSplitPST)
                            {
                                iLoop = iLoop + 1;
                                if (iLoop == 10)
                                {
                                    f1 = new FileInfo(m_LastCreatedPST);
                                    if (FileSize(f1.Length) >= m_FileSplitAt)
                                    {
                                        // The current store's display name is kept so the new
                                        // split file shows the same name.
                                        string storeNameDis = m_PSDes.Store.DisplayName;
                                        strFileCreatedBackupV2 = FunToReturnAcceptedPath(strFileCreatedBackup);
                                        m_PSDes.Dispose();
                                        m_PSDes = PersonalStorage.Create(strFileCreatedBackupV2, FileFormatVersion.Unicode);
                                        f1 = new FileInfo(strFileCreatedBackupV2);
                                        m_LastCreatedPST = strFileCreatedBackupV2;

                                        // provide the store a friendly display name
                                        m_PSDes.Store.ChangeDisplayName(storeNameDis);

                                        fRoot = m_PSDes.RootFolder;

                                        created_f = fRoot.AddSubFolder(strFCreate, true);
                                        created_f.ChangeContainerClass("IPF.Note");
                                    }
                                    iLoop = 0;
                                }
                            }
                            #endregion
                            try
                            {
                                progressBar1.Invoke(new Action(() =>
                                {
                                    progressBar1.Value = iStart;
                                }));
                                label1.Invoke(new Action(() =>
                                {
                                    label1.Text = "Exporting item No.- " + iStart.ToString() + " of " + iTotal.ToString();
                                }));

                            }
                            catch (Exception)
                            {

                            }
                            EmlLoadOptions loadOptions = new EmlLoadOptions();
                            // Loaded with default EmlLoadOptions, without the TNEF setting used
                            // for .eml files.
                            MailMessage loadedMessage = MailMessage.Load(funToReturnLongPathValid(f), loadOptions);

                            bool boolFiltering = funToReturnFurtherProcess(MapiMessage.FromMailMessage(loadedMessage));
                            if (boolFiltering)
                            {
                                FileInfo f2 = new FileInfo(f);
                                // Only files the filter accepts add to lFileSize, which later
                                // feeds the usage totals.
                                lFileSize = lFileSize + (int)f2.Length;
                                created_f.AddMessage(MapiMessage.FromMailMessage(loadedMessage));
                            }


                        }
                        catch (Exception ex)
                        {
                            WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }

                        // Counts every file attempted, including failed ones, so progress reaches
                        // iTotal unless the loop breaks.
                        iStart++;
                    }
                    #region Log Collecting
                    // The totals are saved once per directory, after the loop, so a run stopped by
                    // m_bool still records the bytes copied before it stopped.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (lFileSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize += lFileSize;
                                string lValue = CForLaunchUp.m_UsedSize.ToString();

                                if (lValue != "")
                                {
                                    lValue = AesOperation.Encrypt(lValue, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue("v12", lValue);
                                    m_CUkey.SetValue("v12", lValue);
                                }
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (lFileSize > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree += lFileSize;
                                string lValue = CForLaunchUp.m_UsedSizeFree.ToString();

                                lValue = AesOperation.Encrypt(lValue, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v7", lValue);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
        #endregion
    }
}
