/*
 * Exports mail folders from OLM archives, PST files opened through PersonalStorage, and EMLX
 * directories into mbox files written with MboxrdStorageWriter, one file per folder, under an
 * output tree that mirrors the source tree beneath Kernel_Email_Converter.m_MainPath. The TreeNode
 * entry points build the output path from the node's FullPath and pass one folder to a recursive
 * worker, which exports that folder and then walks its subfolders depth first. The OLM, PST and
 * EMLX workers update the labels and progress bar through Invoke and poll the shared m_bool flag
 * to stop early. The PST route shares one PersonalStorage in m_PS: the entry point opens and
 * disposes it, and the worker may reopen it to recover a folder. Errors are logged with WriteLog,
 * and also with WriteLogOuter when m_BoolLogReport is set, and the export then carries on.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        /// <summary>
        /// Writes the messages of one OLM folder to an mbox file, then recurses into its subfolders
        /// when recursive is true. Messages are read from the m_OLM archive in batches of 1000. A
        /// failure while setting up the folder or extracting a message ends this folder's export,
        /// but the subfolder walk still runs because it sits outside the try.
        /// </summary>
        public void ExportRecurseOlmToMBOX(Aspose.Email.Storage.Olm.OlmFolder fI, string strfull, bool recursive)
        {
            string[] arrFullPath = strfull.Split('\\');
            string strPath = "";
            Aspose.Email.Storage.Mbox.MboxrdStorageWriter w = null;
            try
            {
                foreach (string strFPath in arrFullPath)
                {
                    // Rebuilds the path from its segments with each segment trimmed, so "C:\Out\
                    // Inbox " becomes "C:\Out\Inbox"; leading empty segments are dropped because
                    // strPath is still empty when they are joined.
                    strPath = strPath.Equals("") ? strPath = strFPath.Trim() : strPath = strPath + "\\" + strFPath.Trim();
                }

                // Invoke runs the label and tooltip updates on the control's UI thread; the
                // displayed text is the path relative to m_MainPath.
                labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", ""); }));
                labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", "")); }));

                // The cleaned path is the one used for the output directory and as the parent path
                // of every subfolder at the recursion below.
                strPath = funToMakeDirAcceptable(strPath);
                progressBar1.Invoke(new Action(() => { progressBar1.Value = 0; }));
                // Progress restarts at zero for each folder; the maximum stays 0 until the real
                // message count is known.
                iProcessing = 0;

                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = 0; }));

                List<Aspose.Email.Storage.Olm.OlmMessageInfo> lstMsgInfo = null;
                if (fI.MessageCount > 0)
                {
                    if (fI.MessageCount > 10)
                    {
                        // With CForLaunchUp.m_bFreeVersion or m_bExpiredVersion set, a folder
                        // holding more than 10 messages yields only its first 10; a folder with 10
                        // or fewer is read whole either way.
                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            lstMsgInfo = fI.EnumerateMessages(0, 10).ToList();
                        else lstMsgInfo = fI.EnumerateMessages().ToList();
                    }
                    else lstMsgInfo = fI.EnumerateMessages().ToList();
                }

                int iTotal = 0;
                // An empty folder leaves lstMsgInfo null, so iTotal stays 0 and the batch loop
                // below is skipped.
                if (lstMsgInfo == null || lstMsgInfo.Count == 0)
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = lstMsgInfo.Count;
                }
                string strNewPath = "";

                // The path returned here, not strPath itself, becomes the directory that holds
                // this folder's mbox file.
                strNewPath = strToCreateDirectory(strPath, iTotal);

                string strExcludeM = "";
                if (m_BoolExclude == false)
                {
                    strExcludeM = ".mbox";
                }
                // The file is named after the OLM folder, with ".mbox" added unless m_BoolExclude
                // is true, e.g. "Inbox" gives "...\Inbox.mbox".
                string sName = strNewPath + "\\" + fI.Name + strExcludeM;
                sName = funToMakeDirAcceptable(sName);
                // The writer is created even when iTotal is 0, so an empty OLM folder still
                // produces an mbox file.
                w = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(sName, false);
                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                // Splits the messages into batches of 1000: 2500 messages give iCnt 2 and
                // remainder 500, so 3 batches; 2000 give exactly 2; 7 give iCnt 0, so one batch.
                int iCnt = iTotal / 1000;
                int iRemainder = iTotal % 1000;
                int iINNER = 0;
                int iLoopTil = 0;
                if (iCnt == 0)
                {
                    iLoopTil = 1;
                }
                else if (iRemainder != 0)
                {
                    iLoopTil = iCnt + 1;
                }
                else iLoopTil = iCnt;

                if (iTotal > 0)
                {
                    for (; iLoopTil > iINNER; iINNER++)
                    {
                        if (m_bool)
                            break;

                        int iStart = 0;
                        int iEnd = 0;
                        // Only the last batch can be short: for 2500 messages the third batch runs
                        // from 2000 to 2500, while every earlier batch spans a full 1000.
                        if ((iLoopTil - 1) == iINNER)
                        {
                            if (iRemainder != 0)
                            {
                                iStart = (iINNER) * 1000;
                                iEnd = iStart + iRemainder;
                            }
                            else
                            {
                                iStart = (iINNER) * 1000;
                                iEnd = iStart + 1000;
                            }
                        }
                        else
                        {
                            iStart = (iINNER) * 1000;
                            iEnd = iStart + 1000;
                        }
                        // Indexes run from 0 to iTotal - 1 across all batches, so each lstMsgInfo
                        // entry is visited once.
                        for (int i = iStart; i < iEnd; i++)
                        {
                            if (m_bool)
                                break;

                            try
                            {
                                // UI update failures are swallowed so they cannot stop the export.
                                progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                label1.Invoke(new Action(() => { label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));

                            }
                            catch (Exception)
                            { }

                            Aspose.Email.Storage.Olm.OlmMessageInfo item = lstMsgInfo[i];

                            // Extraction and conversion happen outside the inner try. A failure
                            // there ends this folder through the outer catch, which disposes the
                            // writer.
                            MapiMessage messageX = m_OLM.ExtractMapiMessage(item);

                            // Conversion keeps the original e-mail addresses, embedded message
                            // format and RTF content.
                            var cOpt = new MailConversionOptions { KeepOriginalEmailAddresses = true, PreserveEmbeddedMessageFormat = true, PreserveRtfContent = true };
                            var newmessageX = messageX.ToMailMessage(cOpt);
                            // A failed write is logged and the loop moves on to the next message;
                            // the writer stays open.
                            try
                            {
                                w.WriteMessage(newmessageX);
                            }
                            catch (Exception sd)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + sd.Message + "\n" + sd.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + sd.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }

                // Disposing the writer closes the mbox file; a stop through m_bool also reaches
                // this line.
                w.Dispose();
            }
            catch (Exception exe)
            {
                // The writer may still be null if the failure came before it was created.
                if (w != null)
                    w.Dispose();
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }

            // Each subfolder's path is the cleaned parent path plus the subfolder name without
            // colons; m_bool returns at once and skips the remaining siblings.
            if (recursive == true)
            {
                if (fI.SubFolders.Count > 0)
                {
                    foreach (Aspose.Email.Storage.Olm.OlmFolder fcD in fI.SubFolders)
                    {
                        if (m_bool)
                            return;

                        string myS = strPath + "\\" + fcD.Name.Replace(":", "");
                        ExportRecurseOlmToMBOX(fcD, myS, recursive);
                    }
                }
            }

        }

        /// <summary>
        /// Opens the PST file at path into m_PS and exports the folder that tree node tr
        /// represents, then disposes m_PS. A root node exports the whole store; any other node is
        /// found through the Id in its FolderIdGetSet tag.
        /// </summary>
        public void ExportRecursivePstToMBOX(TreeNode tr, string id, string path, bool recursive)
        {
            try
            {
                path = funToVerifyLongPath(path);
                FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;

                // The output path is m_MainPath joined with the node's tree path with colons
                // removed, then trimmed segment by segment as in the other entry points.
                string[] arrFullPath = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string strPath = "";
                foreach (string strFPath in arrFullPath)
                {
                    strPath = strPath.Equals("") ? strPath = strFPath.Trim() : strPath = strPath + "\\" + strFPath.Trim();
                }
                strPath = funToMakeDirAcceptable(strPath);

                // A storage left in m_PS from an earlier export is disposed before the file is
                // opened again.
                if (m_PS != null)
                    m_PS.Dispose();

                m_PS = PersonalStorage.FromFile(path);

                // For the root node, a ".PST" extension (checked without regard to case) exports
                // from RootFolder; any other extension goes through the mailbox subtree lookup
                // below.
                if (tr.Parent == null)
                {
                    if (Path.GetExtension(path).ToUpper() == ".PST")
                    {
                        string PSFol = strPath;
                        // isRoot true makes the worker name the mbox file after the last segment
                        // of PSFol rather than the folder's display name.
                        ExportRecursePstToMBOX(m_PS.RootFolder, PSFol, recursive, true, path);
                    }
                    else
                    {
                        FolderInfo objFI = m_PS.RootFolder.GetSubFolder("Root - Mailbox");
                        FolderInfo objIPMSubtree = null;

                        // when "Root - Mailbox" not found, then find IPM_SUBTREE from one of the sub trees
                        if (objFI == null)
                        {
                            // Each top-level subfolder is checked for IPM_SUBTREE, stopping at the
                            // first one that has subfolders; when none has them, the lookup result
                            // of the last subfolder checked is used.
                            foreach (var subFolder in m_PS.RootFolder.GetSubFolders())
                            {
                                objIPMSubtree = subFolder?.GetSubFolder("IPM_SUBTREE");
                                if (objIPMSubtree?.HasSubFolders == true)
                                    break;
                            }
                        }
                        else
                            objIPMSubtree = objFI?.GetSubFolder("IPM_SUBTREE");

                        // Without an IPM_SUBTREE the user is told through a message box and
                        // nothing is exported.
                        if (objIPMSubtree == null)
                            TopMostMessageBox.Show(path + "\nIPM_SUBTREE not found under '" + "Root - Mailbox" + "'.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                        {
                            string PSFol = strPath;
                            ExportRecursePstToMBOX(objIPMSubtree, PSFol, recursive, true, path);
                        }
                    }
                }
                else
                {
                    FolderIdGetSet objNode = (FolderIdGetSet)tr.Tag;
                    FolderInfo fI = null;
                    // When the Id is not found in the store, nothing is exported and nothing is
                    // logged.
                    if (m_PS.TryToGetFolderById(objNode.Id, out fI))
                    {
                        ExportRecursePstToMBOX(fI, strPath, recursive, false, path);
                    }
                }
                // The worker may have swapped m_PS for a reopened storage, so this disposes
                // whichever storage is current and clears the field.
                m_PS.Dispose();
                m_PS = null;

            }
            catch (Exception exe)
            {
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                // On failure the storage is disposed but m_PS keeps the disposed object until the
                // next call replaces it.
                if (m_PS != null)
                    m_PS.Dispose();
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Writes one PST folder's messages to an mbox file and then recurses into its subfolders.
        /// If reading the folder fails with "Could not read messages in folder", the storage is
        /// reopened and the messages are found again by the folder's entry Id. Any other
        /// folder-level failure is logged and this folder is skipped, but its subfolders are still
        /// visited.
        /// </summary>
        public void ExportRecursePstToMBOX(FolderInfo fI, string strfull, bool recursive, bool isRoot, string path)
        {
            string[] arrFullPath = strfull.Split('\\');
            string strPath = "";
            try
            {
                foreach (string strFPath in arrFullPath)
                {
                    strPath = strPath.Equals("") ? strPath = strFPath.Trim() : strPath = strPath + "\\" + strFPath.Trim();
                }

                labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", ""); }));
                labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", "")); }));

                // The cleaned path is reused as the parent path for every subfolder, which the
                // recursion below appends to.
                strPath = funToMakeDirAcceptable(strPath);
                progressBar1.Invoke(new Action(() => { progressBar1.Value = 0; }));
                iProcessing = 0;
                {

                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = 0; }));

                    try
                    {
                        Aspose.Email.Storage.Pst.MessageInfoCollection arrMessages = null;

                        // GetContents is only called when the folder reports content, so an empty
                        // folder leaves arrMessages null and iTotal 0.
                        if (fI.ContentCount > 0)
                        {
                            arrMessages = fI.GetContents();
                        }

                        int iTotal = 0;
                        if (arrMessages == null || arrMessages.Count == 0)
                        {
                            iTotal = 0;
                        }
                        else
                        {
                            iTotal = arrMessages.Count;
                        }
                        string strNewPath = "";

                        strNewPath = strToCreateDirectory(strPath, iTotal);
                        // Unlike the OLM export, no mbox file is created for a folder with no
                        // messages.
                        if (iTotal > 0)
                        {
                            string strTemp = "";
                            // The root folder is named after the last segment of strfull, e.g.
                            // "C:\Out\Mailbox" gives "Mailbox"; other folders use their display
                            // name.
                            if (isRoot)
                            {
                                strTemp = Path.GetFileName(strfull);
                            }
                            else
                            {
                                strTemp = fI.DisplayName;
                            }

                            // When the name holds any of : / ? * < >, those characters and | are
                            // removed, so "Re: A/B" becomes "Re AB".
                            if (strTemp.Contains(":") || strTemp.Contains("/") || strTemp.Contains("?") ||
                                strTemp.Contains("*") || strTemp.Contains("<") || strTemp.Contains(">"))
                            {
                                strTemp = strTemp.Replace("?", "");
                                strTemp = strTemp.Replace("/", "");
                                strTemp = strTemp.Replace("*", "");
                                strTemp = strTemp.Replace("<", "");
                                strTemp = strTemp.Replace(">", "");
                                strTemp = strTemp.Replace("|", "");
                                strTemp = strTemp.Replace(":", "");
                            }
                            string strExcludeM = "";
                            if (m_BoolExclude == false)
                            {
                                strExcludeM = ".mbox";
                            }
                            string sName = strNewPath + "\\" + strTemp + strExcludeM;
                            sName = funToVerifyLongPath(sName);
                            Aspose.Email.Storage.Mbox.MboxrdStorageWriter w = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(sName, false);
                            progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));

                            if (iTotal > 0)
                            {
                                // Each message is handled in its own try, so one unreadable
                                // message is logged and the rest of the folder continues.
                                for (int i = 0; i < (iTotal); i++)
                                {
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                            label1.Invoke(new Action(() => { label1.Text = "Exporting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString(); }));
                                        }
                                        catch (Exception)
                                        { }
                                        var pstMessageInfo = arrMessages[i];

                                        // The message is turned into EML in memory and loaded back
                                        // as a MailMessage, which is what the mbox writer takes.
                                        var MAPIMsg = m_PS.ExtractMessage(pstMessageInfo);

                                        var option1 = new Aspose.Email.EmlSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat);

                                        var msgStream = new MemoryStream();
                                        MAPIMsg.Save(msgStream, option1);
                                        // The stream is rewound after saving, otherwise Load would
                                        // start reading at its end.
                                        msgStream.Position = 0;
                                        var MailMsg = MailMessage.Load(msgStream);

                                        // Only messages for which funToReturnFurtherProcess
                                        // returns true are written; the rest are skipped silently.
                                        if (funToReturnFurtherProcess(MAPIMsg))
                                        {
                                            w.WriteMessage(MailMsg);
                                        }


                                    }
                                    catch (Exception exe)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }

                            // Disposing the writer closes the mbox file, also after a stop through
                            // m_bool.
                            w.Dispose();
                        }
                    }
                    catch (Exception exe)
                    {
                        WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n__\n\n\n");
                        // Only this exact message text triggers recovery; any other failure is
                        // just logged, and this folder's messages are not exported.
                        if (exe.Message.Equals("Could not read messages in folder"))
                        {
                            if (m_PS != null)
                            {
                                m_PS.Dispose();
                            }
                            else m_PS = null;

                            // The storage is opened again from the same file path; m_PS now holds
                            // a new object, which the subfolder walk in the calling level detects.
                            m_PS = PersonalStorage.FromFile(path, false);
                            FolderInfo fi;
                            // The folder is found again in the reopened storage by its entry Id,
                            // and FindMessages returns the entry Ids of its messages.
                            m_PS.TryToGetFolderById(fI.EntryIdString, out fi);
                            IList<string> strLst = m_PS.FindMessages(fi.EntryIdString);
                            // Replacing fI makes the display name and the subfolder walk below use
                            // the folder from the reopened storage.
                            fI = fi;

                            int iTotal = 0;
                            if (strLst == null || strLst.Count == 0)
                            {
                                iTotal = 0;
                            }
                            else
                            {
                                iTotal = strLst.Count;
                            }
                            string strNewPath = "";

                            // From here the export repeats the normal path, except that each
                            // message is extracted by entry Id from strLst instead of from a
                            // MessageInfo.
                            strNewPath = strToCreateDirectory(strPath, iTotal);
                            if (iTotal > 0)
                            {
                                string strTemp = "";
                                if (isRoot)
                                {
                                    strTemp = Path.GetFileName(strfull);
                                }
                                else
                                {
                                    strTemp = fI.DisplayName;
                                }

                                // Same name cleanup as above: when any of : / ? * < > is present,
                                // those and | are removed.
                                if (strTemp.Contains(":") || strTemp.Contains("/") || strTemp.Contains("?") ||
                                    strTemp.Contains("*") || strTemp.Contains("<") || strTemp.Contains(">"))
                                {
                                    strTemp = strTemp.Replace("?", "");
                                    strTemp = strTemp.Replace("/", "");
                                    strTemp = strTemp.Replace("*", "");
                                    strTemp = strTemp.Replace("<", "");
                                    strTemp = strTemp.Replace(">", "");
                                    strTemp = strTemp.Replace("|", "");
                                    strTemp = strTemp.Replace(":", "");
                                }

                                string strExcludeM = "";
                                if (m_BoolExclude == false)
                                {
                                    strExcludeM = ".mbox";
                                }
                                string sName = strNewPath + "\\" + strTemp + strExcludeM;
                                sName = funToVerifyLongPath(sName);
                                Aspose.Email.Storage.Mbox.MboxrdStorageWriter w = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(sName, false);
                                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));

                                if (iTotal > 0)
                                {

                                    for (int i = 0; i < (iTotal); i++)
                                    {
                                        if (m_bool)
                                            break;
                                        try
                                        {

                                            try
                                            {
                                                progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                                label1.Invoke(new Action(() => { label1.Text = "Exporting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString(); }));
                                            }
                                            catch (Exception)
                                            { }

                                            MapiMessage MAPIMsg = null;

                                            // Extraction by entry Id string uses the reopened
                                            // storage in m_PS.
                                            MAPIMsg = m_PS.ExtractMessage(strLst[i]);

                                            var option1 = new Aspose.Email.EmlSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat);

                                            var msgStream = new MemoryStream();
                                            MAPIMsg.Save(msgStream, option1);
                                            msgStream.Position = 0;
                                            var MailMsg = MailMessage.Load(msgStream);

                                            // The same funToReturnFurtherProcess check decides
                                            // whether the converted message is written.
                                            if (funToReturnFurtherProcess(MAPIMsg))
                                            {
                                                w.WriteMessage(MailMsg);
                                            }



                                        }
                                        catch (Exception exe2)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + exe2.Message + "\n" + exe2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport == true)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exe2.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }

                                // Closes this folder's mbox file after the recovered messages are
                                // written.
                                w.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }


            // Runs whether or not this folder's export failed, since it sits outside the try; an
            // exception thrown here reaches the caller.
            if (recursive == true)
            {
                if (fI.HasSubFolders)
                {
                    // psWalk remembers the storage the subfolder list came from, so a change of
                    // m_PS during a child's export can be detected.
                    var psWalk = m_PS;
                    foreach (FolderInfo fcD in fI.GetSubFolders())
                    {
                        if (m_bool)
                            return;

                        // After a subfolder's recovery reopened m_PS, the rest are found again in it.
                        var fcNext = fcD;
                        // A failed lookup has still assigned fcNext through the out parameter, so
                        // it is set back to the subfolder from the original list.
                        if (m_PS != psWalk && !m_PS.TryToGetFolderById(fcD.EntryIdString, out fcNext))
                        {
                            fcNext = fcD;
                        }
                        // The child path is the cleaned parent path plus the display name without
                        // colons, e.g. parent "...\Mailbox" and "Sent: Old" give "...\Mailbox\Sent
                        // Old".
                        string myS = strPath + "\\" + fcNext.DisplayName.Replace(":", "");
                        ExportRecursePstToMBOX(fcNext, myS, recursive, false, path);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the output directory for an EML folder node from m_MainPath and the node's tree
        /// path, then hands the export to ExportRecurseEMLFolderToMBOX; a failure is logged.
        /// </summary>
        public void ExportRecursiveEMLFolderToMBOX(TreeNode tr, string path, bool recursive)
        {
            try
            {
                string strPath = Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                string[] arrFullPath = (strPath).Split('\\');
                string strNewDir = "";
                foreach (string strFPath in arrFullPath)
                {
                    // Each segment is trimmed and rejoined, so "C:\Out\ Mail \Inbox" becomes
                    // "C:\Out\Mail\Inbox".
                    strNewDir = strNewDir.Equals("") ? strNewDir = strFPath.Trim() : strNewDir = strNewDir + "\\" + strFPath.Trim();
                }
                strNewDir = funToMakeDirAcceptable(strNewDir);

                ExportRecurseEMLFolderToMBOX(strNewDir, tr, recursive);

            }
            catch (Exception exe)
            {
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Builds the output directory for an EMLX folder node in the same way and starts the
        /// recursive EMLX export from it; a failure is logged.
        /// </summary>
        public void ExportRecursiveEMLXFolderToMBOX(TreeNode tr, string path, bool recursive)
        {
            try
            {
                string strPath = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", ""));
                string[] arrFullPath = (strPath).Split('\\');
                string strNewDir = "";
                foreach (string strFPath in arrFullPath)
                {
                    strNewDir = strNewDir.Equals("") ? strNewDir = strFPath.Trim() : strNewDir = strNewDir + "\\" + strFPath.Trim();
                }
                strNewDir = funToMakeDirAcceptable(strNewDir);

                ExportRecurseEMLXFolderToMBOX(strNewDir, tr, recursive);

            }
            catch (Exception exe)
            {
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Writes the .emlx files of one directory node into a single mbox file under dDir and then
        /// recurses into the child nodes. The bytes written are added to a usage counter held in
        /// CForLaunchUp and stored encrypted in the registry. Any failure outside the per-file
        /// handling is logged and also skips this node's children, because the recursion sits
        /// inside the same try.
        /// </summary>
        public void ExportRecurseEMLXFolderToMBOX(string dDir, TreeNode tr, bool recursive)
        {
            try
            {
                // Only nodes whose state image is 1 or 2 are exported; other nodes are skipped,
                // though their children are still visited when recursive is true.
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;

                    labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = objSubNode.Path; }));
                    labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path); }));

                    string strNewDir = "";

                    string search = "*.emlx";

                    string f = funToVerifyLongPath(objSubNode.Path);

                    string[] aD = null;
                    // If listing fails, the path is retried with a long-path prefix:
                    // "\\srv\share\x" becomes "\\?\UNC\srv\share\x" and "C:\a" becomes "\\?\C:\a";
                    // a second failure reaches the outer catch.
                    try
                    {
                        aD = Directory.GetFiles(f, search);
                    }
                    catch (Exception)
                    {
                        if (f.StartsWith(@"\\") && !f.StartsWith(@"\\?\"))
                        {
                            f = f.TrimStart('\\');
                            f = @"\\?\UNC\" + f;
                        }
                        if (f.Contains(":") && !f.StartsWith(@"\\?\"))
                        {
                            f = @"\\?\" + f;
                        }
                        aD = Directory.GetFiles(f, search);
                    }
                    // GetFiles without a search option lists only the directory itself, so
                    // subdirectories come in solely through the child nodes.
                    int iTotal = aD.Length;

                    strNewDir = strToCreateDirectory(dDir, iTotal);
                    if (iTotal > 0)
                    {
                        // iI counts from 1 so the label shows "1 of n" for the first file.
                        int iI = 1;
                        // Since_PST_File_Start totals the on-disk size of the files written for
                        // this node; Since_PST_File_End is the fixed limit it is compared with.
                        long Since_PST_File_Start = 0;
                        long Since_PST_File_End = 268435456000;

                        progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                        string strExcludeM = "";
                        if (m_BoolExclude == false)
                        {
                            strExcludeM = ".mbox";
                        }
                        // The mbox file is named after the last segment of the source folder path
                        // without its extension, plus ".mbox" unless m_BoolExclude is true.
                        Aspose.Email.Storage.Mbox.MboxrdStorageWriter w = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(FunToReturnAcceptedPath(strNewDir + "\\" + Path.GetFileNameWithoutExtension(objSubNode.Path) + strExcludeM), false);

                        foreach (string strD2 in aD)
                        {
                            try
                            {
                                string path = funToVerifyLongPath(strD2);

                                if (m_bool)
                                    break;

                                // The limit is checked before each file, so the file that crosses
                                // it is still written: with a limit of 100, prior usage 90 and
                                // 8-byte files, files one and two are written (90, then 98), and
                                // the third stops the loop (106).
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (Since_PST_File_Start + CForLaunchUp.m_UsedSizeFree >= Since_PST_File_End)
                                        break;
                                }
                                try
                                {
                                    progressBar1.Invoke(new Action(() => { progressBar1.Value = iI; }));
                                    label1.Invoke(new Action(() => { label1.Text = "Exporting item No.- " + iI.ToString() + " of " + iTotal.ToString(); }));
                                }
                                catch (Exception)
                                { }

                                var emlxOption = new Aspose.Email.EmlxLoadOptions();
                                // The path goes through funToReturnLongPathValid before loading,
                                // and the file is parsed as EMLX through EmlxLoadOptions.
                                var mess = MailMessage.Load(funToReturnLongPathValid(path), emlxOption);

                                // The message is converted to MapiMessage only for the
                                // funToReturnFurtherProcess check; only messages that pass are
                                // counted and written.
                                if (funToReturnFurtherProcess(Aspose.Email.Mapi.MapiMessage.FromMailMessage(mess)))
                                {
                                    FileInfo fi = new FileInfo(path);
                                    // Usage is counted by the source file's size on disk, not by
                                    // the size written to the mbox.
                                    Since_PST_File_Start += fi.Length;

                                    w.WriteMessage(mess);
                                }

                            }
                            catch (Exception exe)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                }
                            }
                            // iI advances for failed and skipped files too, so the label numbering
                            // follows each file's position in the list.
                            iI++;
                        }
                        // Disposing the writer closes the mbox file, including after a stop
                        // through m_bool or the limit.
                        if (w != null)
                            w.Dispose();

                        // Without the free or expired flags, the bytes go to m_UsedSize and the
                        // encrypted total is stored as "v12" under both m_LMkey and m_CUkey.
                        if (!(CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion))
                        {
                            if (Since_PST_File_Start > 0)
                            {
                                try
                                {
                                    CForLaunchUp.m_UsedSize += Since_PST_File_Start;

                                    string strt = CForLaunchUp.m_UsedSize.ToString();
                                    if (strt != "")
                                    {
                                        strt = AesOperation.Encrypt(strt, funToIV(), funToAESKEY());
                                        m_LMkey.SetValue("v12", strt);
                                        m_CUkey.SetValue("v12", strt);
                                    }
                                }
                                catch (Exception exe)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport == true)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                    }
                                }
                            }

                        }
                        else
                        {
                            // With the free or expired flag set, the bytes go to m_UsedSizeFree,
                            // which the limit check above reads, and the encrypted total is stored
                            // as "v7" under m_LMkey only.
                            if (Since_PST_File_Start > 0)
                            {
                                try
                                {
                                    CForLaunchUp.m_UsedSizeFree += Since_PST_File_Start;
                                    string strt = CForLaunchUp.m_UsedSizeFree.ToString();
                                    strt = AesOperation.Encrypt(strt, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue("v7", strt);
                                }
                                catch (Exception exe)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport == true)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                    }
                }

                if (recursive == true)
                {
                    // Each child's output directory is dDir plus the last segment of the child's
                    // source path, e.g. source "D:\Mail\Work" gives dDir + "\Work"; m_bool stops
                    // the walk over the remaining children.
                    if (tr.Nodes != null)
                    {
                        if (tr.Nodes.Count > 0)
                        {
                            foreach (TreeNode tr2 in tr.Nodes)
                            {
                                if (m_bool)
                                    break;

                                string str12 = ((FolderIdGetSet)tr2.Tag).Path;
                                var arr12 = str12.Split('\\');
                                string sName2 = arr12[arr12.Length - 1];
                                ExportRecurseEMLXFolderToMBOX(dDir + "\\" + sName2, tr2, recursive);
                            }
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }
        }
    }
}
