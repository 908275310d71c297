/*
 * Walks the roots in Kernel_Email_Converter.m_ListRoot, decides which tree nodes under each root
 * to process, and saves the attachments of the mail items those nodes point to. The output goes
 * into folders under Kernel_Email_Converter.m_MainPath, and each folder mirrors the node's tree
 * path. Each node is dispatched on the Type string in its FolderIdGetSet tag and on its state
 * image. Some nodes go to the Export... and ExtractRecursivePST helpers of this form. Others are
 * read inline with Aspose.Email: EML, EMLX, MSG and MBOX folders, single MBOX files, and OST/PST
 * folders. Every attachment that passes the extension filter in ExtractAttachments is written
 * through FunToSaveAttachmentUnique. The loops share the abort flag m_bool, the progress controls
 * and the byte counters in CForLaunchUp. After each folder scan, the bytes read are added to the
 * paid or free counter and stored encrypted through m_LMkey and m_CUkey. All control changes go
 * through Invoke, so the work can run off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using static System.IO.Path;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        #region Start Extract

        /// <summary>
        /// Runs one complete extraction pass and reports the result on the form instead of
        /// returning a value. For each root it first builds the list of nodes, then handles each
        /// node according to its state image and Type. Only after the last root does it write the
        /// final status text, fill the progress bar, re-enable button2 when the choice is
        /// "Attachment" and close m_LMkey and m_CUkey. The keys are closed at the very end, so
        /// every usage write in the loops comes before that point within the same call.
        /// </summary>
        public void Extract2()
        {
            // Everything up to the final status text runs inside this try. Some exceptions escape
            // the per-file and per-attachment handlers below, for example a failed second
            // Directory.GetFiles call or a Tag that is not a FolderIdGetSet. Such an exception
            // abandons all remaining nodes and roots. It also skips both the "Extraction
            // Completed." text and the abort text, and lands in the catch near the end. The
            // closing block after that catch still runs.
            try
            {
                // Only the lower bound is fixed once per run. Value and Maximum are reset for
                // every node, and the branch that handles the node then sets Maximum to its own
                // item count.
                progressBar1.Invoke(new Action(() => { progressBar1.Minimum = 0; }));
                // m_bool is the abort flag that every loop in this method polls: the root loop,
                // the node loop and each file or message loop. It is cleared here so that a true
                // value left from an earlier pass cannot stop this pass before any work is done.
                m_bool = false;
                // Roots are taken in list order, and all queued nodes of one root are finished
                // before the next root is examined.
                foreach (var rT in Kernel_Email_Converter.m_ListRoot)
                {
                    // Abort check between roots. Once m_bool is true, no further root is touched
                    // and control goes to the final block, which then shows the abort text instead
                    // of the completion text.
                    if (m_bool)
                        break;
                    // The Tag of every root must hold a FolderIdGetSet. Any other object makes
                    // this cast throw, and that exception escapes to the outer catch, ending the
                    // run for all roots still waiting.
                    FolderIdGetSet rootGS = (FolderIdGetSet)rT.Tag;
                    // Chooses the licensing path. The paid check runs only when the launch state
                    // is neither free nor expired; in every other combination the free check below
                    // is used. Both paths test the same two root types and skip a root whose check
                    // returns false.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        // Only roots of Type "Outlook" or "OST/PST" are checked at this point.
                        // Roots of any other Type go straight to node selection. Single MBOX file
                        // nodes are checked later, one node at a time, inside the node loop.
                        if (rootGS.Type.Equals("Outlook") || rootGS.Type.Equals("OST/PST"))
                        {
                            // The two checked root types differ only in the second argument. An
                            // "Outlook" root passes its RootID twice, while an "OST/PST" root
                            // passes RootID and then its file Path.
                            if (rootGS.Type.Equals("Outlook"))
                            {
                                // A false result skips this root entirely: no node of it enters
                                // tr1 and nothing under it is extracted.
                                if (!funToValidateLicense(rootGS.RootID, rootGS.RootID))
                                    continue;
                            }
                            else
                            {
                                // For an "OST/PST" root the Path from the tag is the second
                                // argument. On false, continue moves on to the next root.
                                if (!funToValidateLicense(rootGS.RootID, rootGS.Path))
                                    continue;
                            }

                        }
                    }
                    else
                    {
                        // Free or expired mode runs the same type test, but through
                        // funToValidateLicenseFree.
                        if (rootGS.Type.Equals("Outlook") || rootGS.Type.Equals("OST/PST"))
                        {
                            if (rootGS.Type.Equals("Outlook"))
                            {
                                // Same argument pattern as the paid path: RootID twice for an
                                // "Outlook" root, and false skips the root.
                                if (!funToValidateLicenseFree(rootGS.RootID, rootGS.RootID))
                                    continue;
                            }
                            else
                            {
                                // RootID and Path for an "OST/PST" root under the free check.
                                // False skips the root and everything beneath it.
                                if (!funToValidateLicenseFree(rootGS.RootID, rootGS.Path))
                                    continue;
                            }

                        }
                    }
                    // tr1 holds the nodes of this root that will be processed, in order: the root
                    // itself first when it is included, then whatever FindCheckedNodesOthers
                    // appends from its subtree.
                    List<TreeNode> tr1 = new List<TreeNode>();
                    // The root's StateImageIndex decides what enters tr1. With 1, the root is
                    // queued and its subtree is searched only for the two MBOX root types. With 2,
                    // the root is queued and its subtree is always searched. With any other value,
                    // the root is left out and only its subtree is searched. A root can therefore
                    // reach the non-1 branch of the node loop only when its state is 2.
                    if (rT.StateImageIndex == 1 || rT.StateImageIndex == 2)
                    {
                        // State 1 root: the root is queued first. Its subtree is searched here
                        // only when the root is one of the two MBOX root types.
                        if (rT.StateImageIndex == 1)
                        {
                            tr1.Add(rT);
                            FolderIdGetSet obj1 = (FolderIdGetSet)rT.Tag;
                            // An MBOX root with child nodes also gets its descendants collected,
                            // because the state-1 MBOX scan below reads only the .eml files
                            // directly inside one folder. Example: an "MBOX Root Folder" root with
                            // child nodes gives tr1 = [root, then what FindCheckedNodesOthers
                            // adds]. The same root with no child nodes gives tr1 = [root].
                            if ((obj1.Type == "MBOX Root Folder" ||
                                 obj1.Type == "MBOX Root Folder File") && rT.Nodes.Count > 0)
                            {
                                // Appends the matching nodes from under this root to tr1, after
                                // the root itself, so the root's own folder is handled first.
                                FindCheckedNodesOthers(tr1, rT.Nodes);
                            }
                        }
                        else
                        {
                            // State 2: the root is queued first and its whole subtree is searched,
                            // whatever the root's Type.
                            tr1.Add(rT);
                            // Descendants follow the root in tr1, so the root's own folder is
                            // handled before any node below it.
                            FindCheckedNodesOthers(tr1, rT.Nodes);
                        }
                    }
                    else
                    {
                        // Any other root state: the root itself is not processed, only nodes
                        // collected from beneath it. If nothing is collected, tr1 stays empty and
                        // the node loop does nothing for this root.
                        FindCheckedNodesOthers(tr1, rT.Nodes);
                    }
                    // Each queued node is handled in turn. A failure caught inside a branch lets
                    // the next node run. An exception that leaves a branch instead goes to the
                    // outer catch and ends the whole run.
                    foreach (TreeNode tr in tr1)
                    {
                        // Abort check per node, so a stop takes effect at the next node even while
                        // the current root still has nodes queued.
                        if (m_bool)
                            break;
                        // The label first shows the node's tree path. The inline folder branches
                        // below replace it with the disk path from the tag once they start.
                        labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = tr.FullPath; }));
                        // The tooltip is kept in step with the label text, here and wherever the
                        // label changes further down.
                        labelMigratingFolder.Invoke(new Action(() =>
                        {
                            toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath);
                        }));
                        // Per-node reset: Value goes to 0 before Maximum is lowered to 0. The
                        // branch that then handles the node raises Maximum to its own item count
                        // before setting any Value.
                        progressBar1.Invoke(new Action(() => { progressBar1.Value = 0; }));
                        // iProcessing is form-level state, set back to 0 for every node before any
                        // handler runs.
                        iProcessing = 0;
                        progressBar1.Invoke(new Action(() => { progressBar1.Maximum = 0; }));
                        // The node's tag drives everything below. Type picks the branch, Path is
                        // the file or folder on disk, and Id goes to the PST lookups and to
                        // ExportMBOXFolder. RootID feeds the license checks of MBOX file nodes.
                        FolderIdGetSet objGS = (FolderIdGetSet)tr.Tag;
                        // State 1 sends most types to helper methods of this form; MBOX root and
                        // MBOX folder nodes are scanned inline here instead. Every other state
                        // goes to the else part below, where folders are scanned inline (top level
                        // only) and single-file types still go to helpers.
                        if (tr.StateImageIndex == 1)
                        {
                            // An "OST/PST" node in state 1 is handed to ExtractRecursivePST with
                            // the node, its folder Id and the store Path. No usage is recorded
                            // here for this case.
                            if (objGS.Type.Equals("OST/PST"))
                            {
                                ExtractRecursivePST(tr, objGS.Id, objGS.Path);
                            }
                            else if (objGS.Type.Equals("EML Folder"))
                            {

                                // EML folder in state 1: ExportRecursiveEMLFolder receives the
                                // node and the folder path, and no byte accounting happens in this
                                // method for it.
                                ExportRecursiveEMLFolder(tr, objGS.Path);


                            }
                            else if (objGS.Type == "MBOX Root Folder" || objGS.Type == "MBOX Folder")
                            {
                                // Output folder for this node: m_MainPath, a backslash, then the
                                // node's tree path with every colon removed. Example: m_MainPath
                                // "E:\Out" and FullPath "D:\Mail\Inbox" give
                                // "E:\Out\D\Mail\Inbox".
                                string sPathactual =
                                    Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                // The joined path is passed through funToMakeDirAcceptable, and
                                // the result is what strToCreateDirectory receives further down.
                                sPathactual = funToMakeDirAcceptable(sPathactual);
                                // From here on the label shows the folder on disk (objGS.Path)
                                // instead of the tree path set at the start of the node.
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    labelMigratingFolder.Text = objGS.Path;
                                }));
                                // Tooltip updated to the same disk path so label and tooltip stay
                                // equal.
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                }));
                                // strFolderPath only holds a value once strToCreateDirectory
                                // returns the folder that attachments are written into.
                                string strFolderPath = "";
                                // Only files matching "*.eml" directly in the folder are listed.
                                // GetFiles is called without a search option, so subfolders are
                                // not read; their nodes, when queued, are handled on their own.
                                string strEmlFiles = "*.eml";
                                // The folder path is first passed through funToVerifyLongPath. If
                                // listing still fails, the catch below builds the \\?\ form itself
                                // and tries once more.
                                string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                // Ends up holding the listing from whichever attempt succeeds. If
                                // both attempts fail, the exception from the second one has
                                // already left this block.
                                string[] fileCount = null;
                                try
                                {
                                    // First attempt, using the path exactly as funToVerifyLongPath
                                    // returned it.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }
                                catch (Exception ex)
                                {
                                    // Fallback for network paths that lack the long-path prefix:
                                    // the leading backslashes are stripped and \\?\UNC\ is placed
                                    // in front.
                                    if (prefixedFolderPath.StartsWith(@"\\") &&
                                        !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        // Example: "\\srv\share\mail" loses its leading
                                        // backslashes and becomes "srv\share\mail".
                                        prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                        // ...and then "\\?\UNC\srv\share\mail". A path that
                                        // already began with \\?\ was excluded by the test above
                                        // and keeps its form.
                                        prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                    }

                                    // Fallback for drive paths: a path that contains a colon and
                                    // is not yet prefixed gets \\?\ in front. A UNC path converted
                                    // just above already starts with \\?\ and is left alone.
                                    if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        // Example: "D:\mail" becomes "\\?\D:\mail".
                                        prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                    }

                                    // Second and last attempt. It is not wrapped in its own try,
                                    // so if it throws, the exception leaves this node and reaches
                                    // the outer catch of the method, ending the run for every
                                    // remaining node and root.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }

                                // iTotal is the number of .eml files found. It sets the progress
                                // maximum, the "of N" part of the status text and the count given
                                // to strToCreateDirectory.
                                int iTotal = fileCount.Length;
                                // strToCreateDirectory gets the output path and the file count,
                                // and its result is the folder every saved attachment goes into.
                                // It is called even when iTotal is 0, in which case the loop below
                                // does nothing.
                                strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                // i is the 1-based number of the file being handled and is used
                                // only for display. It advances after every file, whether that
                                // file succeeded or failed.
                                int i = 1;
                                // fileSize sums, in bytes, the length of each file handled in this
                                // folder. After the loop it is added to the usage counter in
                                // CForLaunchUp.
                                long fileSize = 0;
                                // Byte cap that is checked only in free or expired mode. It is
                                // compared with the stored free usage plus the bytes already read
                                // in this folder.
                                long limit = 268435456000;
                                // Maximum equals the file count, so setting Value = i moves the
                                // bar one step per file and fills it at the last file.
                                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                // Files are handled in the order GetFiles returned them.
                                foreach (var recon in fileCount)
                                {
                                    // Per-file try: a failure while measuring or loading one file
                                    // is logged by the catch below, and the next file is tried.
                                    try
                                    {

                                        // Each listed path goes through funToVerifyLongPath again
                                        // before it is measured or opened.
                                        string fileName = funToVerifyLongPath(recon);
                                        // Abort check per file. break leaves the loop before i++,
                                        // but the bytes already summed in fileSize are still added
                                        // to the usage counter after the loop.
                                        if (m_bool)
                                            break;
                                        // The cap applies only in free or expired mode; in paid
                                        // mode every listed file is processed.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            // The test runs before the current file is counted, so
                                            // the file that pushes the total past the cap is still
                                            // read and the next one stops the loop. Example:
                                            // stored free usage 268435000000 plus 400000 bytes so
                                            // far gives 268435400000, below 268435456000, so a
                                            // 100000-byte file is read. The next test sees
                                            // 268435500000, which meets the cap, and the loop
                                            // breaks.
                                            if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                            {
                                                // break ends the whole folder scan, not just this
                                                // file. The usage update after the loop still runs
                                                // with the bytes counted so far.
                                                break;
                                            }
                                        }

                                        // The file length is taken before the message is loaded,
                                        // so a file that later fails to parse still counts toward
                                        // fileSize and toward the stored usage.
                                        FileInfo fi = new FileInfo(fileName);
                                        fileSize += (int)fi.Length;
                                        // Progress updates have their own empty catch, so a failed
                                        // Invoke on the bar or label never keeps a file from being
                                        // processed.
                                        try
                                        {
                                            // Value set to the file number. With Maximum at
                                            // iTotal, the last file fills the bar.
                                            progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                            // Invoke runs the update on the UI thread and waits
                                            // for it, so the i captured by the lambda is still the
                                            // current file number when the text is built.
                                            label1.Invoke(new Action(() =>
                                            {
                                                label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                            }));
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                        string[] strArrBnm1 = fileName.Split('\\');
                                        // A fresh options object is built for every file before
                                        // loading.
                                        EmlLoadOptions eml_load = new EmlLoadOptions();
                                        // The option is set before MapiMessage.Load runs, because
                                        // the load reads it; this is the only option changed for
                                        // .eml files.
                                        eml_load.PreserveTnefAttachments = true;
                                        // The file is loaded as a MapiMessage through the path
                                        // from funToReturnLongPathValid, and only its attachment
                                        // collection is kept. A file that cannot be parsed throws
                                        // here and is logged by the per-file catch, with its bytes
                                        // already counted.
                                        MapiAttachmentCollection collection_inside =
                                            MapiMessage.Load(funToReturnLongPathValid(fileName), eml_load).Attachments;

                                        // Messages without attachments are passed over, although
                                        // their bytes are already counted in fileSize.
                                        if (collection_inside.Count != 0)
                                        {
                                            // Each attachment is judged and saved on its own, with
                                            // each save in its own try, so one bad attachment does
                                            // not lose the others of the same message.
                                            foreach (MapiAttachment curAttach in collection_inside)
                                            {
                                                // An attachment with a null or empty LongFileName is
                                                // never saved, whether or not a filter is active,
                                                // because both the extension test and the output
                                                // name depend on that name.
                                                if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                {
                                                    // Filter rules from ExtractAttachments. When
                                                    // m_BoolFilter is off, every named attachment is
                                                    // saved. When it is on, m_BoolInclude chooses
                                                    // between keeping only the listed extensions and
                                                    // keeping everything except them.
                                                    if (ExtractAttachments.m_BoolFilter)
                                                    {
                                                        // Include mode: an attachment is saved only if its
                                                        // extension equals one of the entries in
                                                        // m_ExtFilter.
                                                        if (ExtractAttachments.m_BoolInclude)
                                                        {
                                                            // bTemp becomes true at the first matching entry and
                                                            // stays true; the loop still runs over the rest of
                                                            // the list.
                                                            bool bTemp = false;
                                                            // m_ExtFilter is read once per attachment, in list
                                                            // order.
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // GetExtension returns the extension with its
                                                                // leading dot, and the comparison ignores case under
                                                                // the current culture. Example: "Report.PDF" gives
                                                                // ".PDF", which equals an entry ".pdf" but not an
                                                                // entry "pdf". A name without a dot gives an empty
                                                                // extension, which equals only an empty entry.
                                                                if (GetExtension(curAttach.LongFileName)
                                                                    .Equals(item, StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = true;
                                                                }
                                                            }

                                                            // With an empty m_ExtFilter, include mode saves
                                                            // nothing, because bTemp never becomes true.
                                                            if (bTemp)
                                                            {
                                                                // A failure in renaming or saving this one
                                                                // attachment is logged, and the next attachment of
                                                                // the same message follows.
                                                                try
                                                                {
                                                                    // validF starts as the attachment's own name and is
                                                                    // turned into a usable file name before saving.
                                                                    string validF = curAttach.LongFileName;
                                                                    // Every character from Path.GetInvalidFileNameChars
                                                                    // that occurs in the name is replaced by an
                                                                    // underscore. Example: "a:b?.txt" becomes
                                                                    // "a_b_.txt". Backslashes are on that list too, so a
                                                                    // name cannot point into a subfolder of
                                                                    // strFolderPath.
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            // Replace swaps every occurrence of the character at
                                                                            // once, so each invalid character needs only one
                                                                            // pass of the outer loop.
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Attachments whose Content is null are skipped
                                                                    // without a log entry. The rest go to
                                                                    // FunToSaveAttachmentUnique with the full target
                                                                    // path and the literal "MSG", which every branch of
                                                                    // this method passes unchanged.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // WriteLog receives the timestamp, the message and
                                                                    // the stack trace, followed by a separator line.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    // WriteLogOuter receives only the timestamp and the
                                                                    // message, and only when m_BoolLogReport is set.
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Exclude mode: bTemp starts true and any matching
                                                            // entry turns it false, so an attachment is saved
                                                            // only when its extension appears in no entry. With
                                                            // an empty m_ExtFilter, every named attachment is
                                                            // saved.
                                                            bool bTemp = true;
                                                            // All entries are checked; once bTemp is false,
                                                            // later entries cannot turn it back to true.
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // Same comparison as in include mode: dot included
                                                                // and case ignored under the current culture.
                                                                // "notes.TXT" matches ".txt" and is therefore left
                                                                // out.
                                                                if (GetExtension(curAttach.LongFileName)
                                                                    .Equals(item, StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    // One matching entry is enough to exclude the
                                                                    // attachment.
                                                                    bTemp = false;
                                                                }
                                                            }

                                                            // Only attachments whose extension is absent from
                                                            // the list reach the save.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Same renaming as in include mode before the save.
                                                                    string validF = curAttach.LongFileName;
                                                                    // Each invalid character is swapped for an
                                                                    // underscore, exactly as in the include branch, so
                                                                    // both modes produce the same output name for the
                                                                    // same attachment.
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Null-content attachments are again passed over
                                                                    // silently.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // The attachment-level failure is logged in full and
                                                                    // the loop moves to the next attachment.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    // Short form for the report log, written only when
                                                                    // m_BoolLogReport is on.
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Filter off: every attachment with a non-empty name
                                                        // is renamed and saved.
                                                        try
                                                        {
                                                            // The name starts from LongFileName, which the test
                                                            // above guarantees is not empty.
                                                            string validF = curAttach.LongFileName;
                                                            // Same invalid-character pass as the filtered
                                                            // branches.
                                                            foreach (char invalidFileNameChar in Path
                                                                         .GetInvalidFileNameChars())
                                                                if (validF.Contains(invalidFileNameChar))
                                                                {
                                                                    validF = validF.Replace(invalidFileNameChar, '_');
                                                                }

                                                            // As in the filtered branches, a null Content means
                                                            // nothing is written.
                                                            if (curAttach.Content != null)
                                                                FunToSaveAttachmentUnique(
                                                                    strFolderPath + @"\" + validF, "MSG", curAttach);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Logged per attachment, so a message with several
                                                            // failing attachments gives several log entries.
                                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                     ex.StackTrace +
                                                                     "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                              "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        {
                                            // Per-file catch: a failure while measuring or loading
                                            // one file is logged, and the loop moves on to i++ and
                                            // the next file.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            // The report log gets the short message form only when
                                            // m_BoolLogReport is set.
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }

                                    // i advances outside the try, so a failed file still uses up
                                    // its number. Example: with 3 files where the second fails to
                                    // load, the status shows item 1, 2 and then 3 of 3.
                                    i++;
                                }

                                // Usage accounting after the folder scan: in paid mode the bytes
                                // go to m_UsedSize, otherwise to m_UsedSizeFree.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    // In this MBOX branch the update also requires
                                    // Kernel_Email_Converter.m_ViewType to be one of the two MBOX
                                    // folder views; the node's own Type is not consulted. With any
                                    // other view type, or when no bytes were counted, nothing is
                                    // stored.
                                    if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" ||
                                         Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && fileSize > 0)
                                    {
                                        try
                                        {
                                            // The in-memory total grows first. If encryption or a
                                            // registry write then fails, the larger value stays in
                                            // memory while the stored value remains as it was.
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                            // The new total is turned into its decimal text before
                                            // encryption.
                                            string value = CForLaunchUp.m_UsedSize.ToString();
                                            // The text is encrypted with AesOperation.Encrypt,
                                            // using the IV and key returned by Export_Operation.
                                            value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // The paid total is written under the name "v12" to
                                            // m_LMkey first.
                                            m_LMkey.SetValue("v12", value);
                                            // ...then to m_CUkey under the same name. If the first
                                            // SetValue throws, this second write is not attempted.
                                            m_CUkey.SetValue("v12", value);
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed usage update is logged, and the node loop
                                            // carries on with the next node.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            // Report log entry for the failed update, written only
                                            // when m_BoolLogReport is on.
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // Free or expired mode, with the same view-type and byte
                                    // conditions.
                                    if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" ||
                                         Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && fileSize > 0)
                                    {
                                        try
                                        {
                                            // Free usage grows by the bytes read here, so the cap
                                            // check of the next folder scan starts from this
                                            // larger value.
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                            // Decimal text of the free total, encrypted next like
                                            // the paid total.
                                            string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                            // Same AesOperation call and the same IV and key as
                                            // the paid path.
                                            valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // The free total is written under "v7", to m_LMkey
                                            // only.
                                            m_LMkey.SetValue("v7", valueFree);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failure is logged; m_UsedSizeFree already holds the
                                            // larger value in memory.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (objGS.Type.Equals("EMLX Folder"))
                            {
                                // EMLX folder in state 1 goes to ExportRecursiveEMLXFolder with
                                // the node and the folder path.
                                ExportRecursiveEMLXFolder(tr, objGS.Path);
                            }
                            else if (objGS.Type.Equals("MSG Folder"))
                            {
                                // MSG folder in state 1 goes to ExportRecursiveMSGFolder in the
                                // same way.
                                ExportRecursiveMSGFolder(tr, objGS.Path);
                            }
                            else if (objGS.Type.Equals("MBOX File"))
                            {
                                // MBOX file nodes get a license check of their own at the node
                                // level, because the root-level check covers only "Outlook" and
                                // "OST/PST" roots.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    // Paid check with RootID passed twice. On false, continue
                                    // skips this node and takes the next one in tr1.
                                    if (objGS.Type.Equals("MBOX File") &&
                                        !funToValidateLicense(objGS.RootID, objGS.RootID))
                                        continue;
                                }
                                else
                                {
                                    // Free or expired check with the same arguments and the same
                                    // skip.
                                    if (objGS.Type.Equals("MBOX File") &&
                                        !funToValidateLicenseFree(objGS.RootID, objGS.RootID))
                                        continue;
                                }

                                // ExportMBOXFolder receives the node, the Id from the tag and the
                                // MBOX file path.
                                ExportMBOXFolder(tr, objGS.Id, objGS.Path);
                            }
                            else if (objGS.Type.Equals("EML File"))
                            {
                                // A single EML file node: only the node itself is passed to
                                // ExportSearchEMLFolder.
                                ExportSearchEMLFolder(tr);
                            }
                            else if (objGS.Type.Equals("EMLX File"))
                            {
                                // A single EMLX file node goes to ExportSearchEMLXFolder the same
                                // way.
                                ExportSearchEMLXFolder(tr);
                            }
                            else if (objGS.Type.Equals("MSG File"))
                            {
                                // A single MSG file node goes to ExportSearchMSGFolder. Any Type
                                // not listed in this chain gets no handling in state 1.
                                ExportSearchMSGFolder(tr);
                            }
                        }
                        else
                        {
                            // Non-1 state with a parent: the chain below handles descendants. A
                            // root can reach this else part only with state 2, and such a root
                            // fails this test and is handled by the else-if chain further down.
                            if (tr.Parent != null)
                            {
                                // OST/PST node: the contents of this one folder are read through
                                // GetContents and passed on with false as the last argument. This
                                // branch always ends the node with continue.
                                if (objGS.Type.Equals("OST/PST"))
                                {
                                    // Covers opening the store, the lookup and the retry. Anything
                                    // thrown here is logged by the catch below, and the store is
                                    // disposed.
                                    try
                                    {
                                        // Output path built as in the folder scans: m_MainPath, a
                                        // backslash and the colon-free tree path.
                                        string sPathactual =
                                            Kernel_Email_Converter.m_MainPath + "\\" +
                                            tr.FullPath.Replace(":", "");
                                        // Passed through funToMakeDirAcceptable before it goes to
                                        // the extraction helper.
                                        sPathactual = funToMakeDirAcceptable(sPathactual);
                                        // A store left open from an earlier node is disposed
                                        // before the next file is opened, since m_PS refers to one
                                        // store at a time.
                                        if (m_PS != null)
                                        {
                                            m_PS.Dispose();
                                        }

                                        // Opens the store file named in the tag. A missing or
                                        // unreadable file throws here; the outer catch of this
                                        // branch logs it and the node is skipped.
                                        m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(objGS.Path);
                                        FolderInfo f;
                                        // Looks the folder up by the Id from the tag. The result
                                        // of TryToGetFolderById is not checked, and whatever f
                                        // holds is used directly below.
                                        m_PS.TryToGetFolderById(objGS.Id, out f);
                                        // Inner try, so that the one known read failure can be
                                        // retried through a different way of listing the messages.
                                        try
                                        {
                                            {
                                                // GetContents lists the folder's messages as
                                                // MessageInfo entries.
                                                MessageInfoCollection messages = f.GetContents();
                                                // The list goes to FunToExtractAttachmentPstMIC
                                                // together with the output path and the tag, which
                                                // is passed twice, and false as the last argument.
                                                FunToExtractAttachmentPstMIC(sPathactual, objGS, objGS,
                                                    messages,
                                                    false);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // This first failure is written only to WriteLog, with
                                            // a shorter separator; the report log is not written
                                            // for it.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n__\n\n\n");
                                            // Only this exact message text triggers the second
                                            // attempt. Any other failure of GetContents or of the
                                            // extraction ends the node after this log entry.
                                            if (ex.Message.Equals("Could not read messages in folder"))
                                            {
                                                // The store that failed is disposed before the same
                                                // file is opened again.
                                                if (m_PS != null)
                                                {
                                                    m_PS.Dispose();
                                                }
                                                else
                                                {
                                                    m_PS = null;
                                                }

                                                // Reopens the file through the two-argument FromFile
                                                // overload, passing false as the second argument.
                                                m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(objGS.Path,
                                                    false);
                                                // A new FolderInfo is needed because the earlier one
                                                // came from the store that was just disposed.
                                                FolderInfo retryFolder;
                                                // Same lookup by Id in the reopened store. As
                                                // before, the result is not checked.
                                                m_PS.TryToGetFolderById(objGS.Id, out retryFolder);
                                                // FindMessages is given the folder's EntryIdString.
                                                // Its result, not a MessageInfoCollection, goes to
                                                // FunToExtractAttachmentPstMID, the counterpart of
                                                // the call used above.
                                                var tempMessages = m_PS.FindMessages(retryFolder.EntryIdString);
                                                FunToExtractAttachmentPstMID(sPathactual, objGS, objGS, tempMessages,
                                                    false);
                                            }
                                        }

                                        // continue ends this node here. The separate if-chain that
                                        // follows is reached only by nodes whose Type is not
                                        // "OST/PST".
                                        continue;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Catches failures in opening the store, in the lookup, or
                                        // anywhere in the retry path. Each is logged in full and
                                        // the node is dropped.
                                        WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                 "\n______________________________________\n\n\n");
                                        // Report log entry, only when m_BoolLogReport is set.
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                          "\n______________________________________\n");
                                        // The store is disposed, but m_PS still refers to it until
                                        // the next PST node replaces it or the end of the run
                                        // clears the field.
                                        if (m_PS != null)
                                        {
                                            m_PS.Dispose();
                                        }

                                        // Moves to the next queued node whether or not the store
                                        // could be disposed.
                                        continue;
                                    }
                                }

                                // EMLX folder in a non-1 state. The .emlx files directly in the
                                // folder are scanned inline with the same listing fallback, byte
                                // cap, filter and usage update as the MBOX scan in the state-1
                                // part.
                                if (objGS.Type.Equals("EMLX Folder"))
                                {
                                    // Output path from m_MainPath and the colon-free tree path, as
                                    // in every inline scan.
                                    string sPathactual =
                                        Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                    // Made acceptable through funToMakeDirAcceptable before
                                    // strToCreateDirectory sees it.
                                    sPathactual = funToMakeDirAcceptable(sPathactual);
                                    // Label switches to the EMLX folder's disk path for the
                                    // duration of this scan.
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        labelMigratingFolder.Text = objGS.Path;
                                    }));
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                    }));
                                    string strFolderPath = "";
                                    // Pattern "*.emlx" against the folder's top level only.
                                    string strEmlxFiles = "*.emlx";
                                    // Long-path form from funToVerifyLongPath for the first
                                    // listing attempt.
                                    string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                    string[] fileCount = null;
                                    try
                                    {
                                        // First listing attempt. If it throws, the catch rebuilds
                                        // the path with a \\?\ prefix and tries once more.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlxFiles);
                                    }
                                    catch (Exception ex)
                                    {
                                        // UNC fallback: "\\srv\share\emlx" becomes
                                        // "\\?\UNC\srv\share\emlx".
                                        if (prefixedFolderPath.StartsWith(@"\\") &&
                                            !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            // Stripping every leading backslash leaves
                                            // "srv\share\emlx" before the UNC prefix is added.
                                            prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                            prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                        }

                                        // Drive fallback: "D:\emlx" becomes "\\?\D:\emlx". A path
                                        // already carrying \\?\ is not prefixed a second time.
                                        if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                        }

                                        // Unprotected second attempt. A throw here escapes to the
                                        // outer catch of the method and ends the run.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlxFiles);
                                    }

                                    // File count for the progress bar, the status text and
                                    // strToCreateDirectory.
                                    int iTotal = fileCount.Length;
                                    // The output folder for this EMLX scan comes from
                                    // strToCreateDirectory, even when no file was found.
                                    strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                    // Display counter starting at 1, advanced after every file.
                                    int i = 1;
                                    // Bytes read in this folder only; reset for every node.
                                    long fileSize = 0;
                                    // Same byte cap as every other folder scan, used only in free
                                    // or expired mode.
                                    long limit = 268435456000;
                                    // Bar maximum equals the file count.
                                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                    foreach (var recon in fileCount)
                                    {
                                        try
                                        {
                                            // Long-path form of the file path, used both for
                                            // FileInfo and, through funToReturnLongPathValid, for
                                            // loading.
                                            string fileName = funToVerifyLongPath(recon);
                                            // Abort check before each file. Bytes counted so far
                                            // are still stored after the loop.
                                            if (m_bool)
                                                break;
                                            // Cap test only outside paid mode.
                                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                            {
                                                // The stored free total plus this folder's running
                                                // total is compared with the cap before the current
                                                // file is counted, so the file that crosses the cap
                                                // is still read.
                                                if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                                {
                                                    break;
                                                }
                                            }

                                            // Size taken before loading, so unreadable EMLX files
                                            // are still counted.
                                            FileInfo fi = new FileInfo(fileName);
                                            fileSize += (int)fi.Length;

                                            // UI update isolated by an empty catch, so a failed
                                            // Invoke does not skip the file.
                                            try
                                            {
                                                // The bar advances to the current file number.
                                                progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                                // Status text "Extracting item No.- i of iTotal",
                                                // built on the UI thread while the worker waits.
                                                label1.Invoke(new Action(() =>
                                                {
                                                    label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                                }));
                                            }
                                            catch (Exception ex)
                                            {
                                            }

                                            string[] strArrBnm1 = fileName.Split('\\');
                                            // EMLX files use EmlxLoadOptions, not the EML options
                                            // used for .eml files.
                                            EmlxLoadOptions eml_load = new EmlxLoadOptions();
                                            // PreserveEmbeddedMessageFormat is set to true before
                                            // loading; it is the only option changed for EMLX
                                            // files.
                                            eml_load.PreserveEmbeddedMessageFormat = true;
                                            // Load failure throws here and is handled by the
                                            // per-file catch; only the attachment collection is
                                            // kept from the message.
                                            MapiAttachmentCollection collection_inside =
                                                MapiMessage.Load(funToReturnLongPathValid(fileName), eml_load).Attachments;

                                            // No attachments means nothing more to do for this
                                            // file.
                                            if (collection_inside.Count != 0)
                                            {
                                                foreach (MapiAttachment curAttach in collection_inside)
                                                {
                                                    // Unnamed attachments are skipped in every filter
                                                    // mode.
                                                    if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                    {
                                                        // Same three filter modes as the other scans: off,
                                                        // include and exclude.
                                                        if (ExtractAttachments.m_BoolFilter)
                                                        {
                                                            if (ExtractAttachments.m_BoolInclude)
                                                            {
                                                                // Include mode: bTemp turns true once any entry
                                                                // matches.
                                                                bool bTemp = false;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // Extension with dot, compared without regard to
                                                                    // case. "photo.JPG" matches ".jpg".
                                                                    if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = true;
                                                                    }
                                                                }

                                                                // Saved only when a listed extension matched; with
                                                                // an empty list nothing is saved in this mode.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Output name starts as the attachment's
                                                                        // LongFileName.
                                                                        string validF = curAttach.LongFileName;
                                                                        // Invalid file-name characters become underscores;
                                                                        // "x|y.doc" becomes "x_y.doc".
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF = validF.Replace(
                                                                                    invalidFileNameChar, '_');
                                                                            }

                                                                        // Null Content is skipped silently. Otherwise the
                                                                        // attachment goes to FunToSaveAttachmentUnique under
                                                                        // strFolderPath with "MSG" as the second argument.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Full log entry for the failed save, after which
                                                                        // the next attachment is tried.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        // Short report entry only when m_BoolLogReport is
                                                                        // set.
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Exclude mode: bTemp stays true unless an entry
                                                                // matches, so with an empty list everything named is
                                                                // kept.
                                                                bool bTemp = true;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // Same dot-and-case comparison; "setup.EXE" against
                                                                    // ".exe" leaves the attachment out.
                                                                    if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = false;
                                                                    }
                                                                }

                                                                // Only non-listed extensions are saved.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Renaming step as above.
                                                                        string validF = curAttach.LongFileName;
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF = validF.Replace(
                                                                                    invalidFileNameChar, '_');
                                                                            }

                                                                        // Save guarded by the Content null test, as
                                                                        // everywhere in this method.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Logged per attachment.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // No filter: every named EMLX attachment with
                                                            // content is saved.
                                                            try
                                                            {
                                                                // Name taken from LongFileName before the character
                                                                // pass.
                                                                string validF = curAttach.LongFileName;
                                                                foreach (char invalidFileNameChar in Path
                                                                             .GetInvalidFileNameChars())
                                                                    if (validF.Contains(invalidFileNameChar))
                                                                    {
                                                                        validF = validF.Replace(invalidFileNameChar,
                                                                            '_');
                                                                    }

                                                                // Target path is strFolderPath, a backslash and the
                                                                // cleaned name.
                                                                if (curAttach.Content != null)
                                                                    FunToSaveAttachmentUnique(
                                                                        strFolderPath + @"\" + validF, "MSG", curAttach);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // Per-attachment failure entry.
                                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                         ex.StackTrace +
                                                                         "\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                  "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Per-file failure: the file is logged and the loop
                                            // continues with the next one.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }

                                        // Counter advances even when the file failed.
                                        i++;
                                    }

                                    // Usage accounting for EMLX. Unlike the MBOX branches there is
                                    // no view-type condition, so any positive fileSize is stored.
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // Nothing is written when no bytes were counted, for
                                        // example when the folder held no .emlx files.
                                        if (fileSize > 0)
                                        {
                                            try
                                            {
                                                // Paid total grows by this folder's bytes.
                                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                                string value = CForLaunchUp.m_UsedSize.ToString();
                                                // Encrypted text of the new paid total.
                                                value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Written under "v12" to m_LMkey...
                                                m_LMkey.SetValue("v12", value);
                                                // ...and to m_CUkey with the same value.
                                                m_CUkey.SetValue("v12", value);
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failed write is logged; the in-memory total
                                                // keeps the added bytes.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Free or expired path, again without any view-type
                                        // condition.
                                        if (fileSize > 0)
                                        {
                                            try
                                            {
                                                // Free total grows, so the next scan's cap check
                                                // includes these bytes.
                                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                                string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                                // Same AesOperation call as the paid path.
                                                valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Free total stored under "v7" in m_LMkey only.
                                                m_LMkey.SetValue("v7", valueFree);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logged failure; the scan of the next node starts
                                                // with the in-memory value.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                                else if (objGS.Type.Equals("EML Folder"))
                                {
                                    // EML folder in a non-1 state. The .eml files directly inside
                                    // are scanned inline, whereas state 1 sends EML folders to
                                    // ExportRecursiveEMLFolder.
                                    string sPathactual =
                                        Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                    // Output path passed through funToMakeDirAcceptable.
                                    sPathactual = funToMakeDirAcceptable(sPathactual);
                                    // Label shows the folder on disk while its files are read.
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        labelMigratingFolder.Text = objGS.Path;
                                    }));
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                    }));
                                    string strFolderPath = "";
                                    // Pattern "*.eml", top level only.
                                    string strEmlFiles = "*.eml";
                                    // Long-path form for the first listing attempt.
                                    string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                    string[] fileCount = null;
                                    try
                                    {
                                        // First attempt; the catch adds the \\?\ or \\?\UNC\
                                        // prefix for the second.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                    }
                                    catch (Exception ex)
                                    {
                                        // UNC case: "\\srv\share\eml" becomes
                                        // "\\?\UNC\srv\share\eml".
                                        if (prefixedFolderPath.StartsWith(@"\\") &&
                                            !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                            prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                        }

                                        // Drive case: "D:\eml" becomes "\\?\D:\eml".
                                        if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                        }

                                        // A throw from this second attempt is not caught here and
                                        // ends the run through the outer catch.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                    }

                                    // iTotal drives the bar, the status text and the folder call.
                                    int iTotal = fileCount.Length;
                                    // The output folder comes from strToCreateDirectory with the
                                    // file count.
                                    strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                    // Display numbering starts at 1.
                                    int i = 1;
                                    // Byte total for this folder only.
                                    long fileSize = 0;
                                    // Cap checked only outside paid mode.
                                    long limit = 268435456000;
                                    // One bar step per file.
                                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                    foreach (var recon in fileCount)
                                    {
                                        try
                                        {
                                            // Long-path form of the listed file.
                                            string fileName = funToVerifyLongPath(recon);
                                            // Abort check per file.
                                            if (m_bool)
                                                break;
                                            // Cap test applies only when the launch state is free
                                            // or expired.
                                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                            {
                                                // Test made before counting the current file, so the
                                                // file that crosses the cap is still processed.
                                                if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                                {
                                                    break;
                                                }
                                            }

                                            // Length taken before loading, so a file that cannot
                                            // be parsed still counts.
                                            FileInfo fi = new FileInfo(fileName);
                                            fileSize += (int)fi.Length;

                                            // Progress update with an empty catch.
                                            try
                                            {
                                                progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                                label1.Invoke(new Action(() =>
                                                {
                                                    label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                                }));
                                            }
                                            catch (Exception ex)
                                            {
                                            }

                                            string[] strArrBnm1 = fileName.Split('\\');
                                            EmlLoadOptions eml_load = new EmlLoadOptions();  //Define Eml load options
                                            eml_load.PreserveTnefAttachments = true; //***** Use Preserve TNEF attachment Property  
                                            // Load through funToReturnLongPathValid. A throw goes
                                            // to the per-file catch, and only the attachments are
                                            // used afterwards.
                                            MapiAttachmentCollection collection_inside =
                                                MapiMessage.Load(funToReturnLongPathValid(fileName), eml_load).Attachments;

                                            // Files without attachments contribute only their
                                            // size.
                                            if (collection_inside.Count != 0)
                                            {
                                                foreach (MapiAttachment curAttach in collection_inside)
                                                {
                                                    // Attachments without a name are not saved in any
                                                    // filter mode.
                                                    if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                    {
                                                        // Filter switch from ExtractAttachments.
                                                        if (ExtractAttachments.m_BoolFilter)
                                                        {
                                                            // Include mode for EML folders, the same rule as in
                                                            // the other scans.
                                                            if (ExtractAttachments.m_BoolInclude)
                                                            {
                                                                bool bTemp = false;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // ".ZIP" on an attachment equals an entry ".zip"
                                                                    // here because case is ignored.
                                                                    if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = true;
                                                                    }
                                                                }

                                                                // Saved only on a match.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Name cleaning starts from LongFileName.
                                                                        string validF = curAttach.LongFileName;
                                                                        // Invalid characters are replaced one kind at a
                                                                        // time.
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF = validF.Replace(
                                                                                    invalidFileNameChar, '_');
                                                                            }

                                                                        // Null Content is skipped; otherwise the attachment
                                                                        // is saved under strFolderPath.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Full log entry for the failed attachment.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Exclude mode for EML folders.
                                                                bool bTemp = true;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // A match clears bTemp, so the attachment is not
                                                                    // saved.
                                                                    if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = false;
                                                                    }
                                                                }

                                                                // Saved only when no entry matched.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Renaming as in include mode.
                                                                        string validF = curAttach.LongFileName;
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF = validF.Replace(
                                                                                    invalidFileNameChar, '_');
                                                                            }

                                                                        // Guarded save.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Failure logged per attachment.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // No filter: all named attachments with content are
                                                            // saved.
                                                            try
                                                            {
                                                                // Cleaning starts from the attachment name.
                                                                string validF = curAttach.LongFileName;
                                                                foreach (char invalidFileNameChar in Path
                                                                             .GetInvalidFileNameChars())
                                                                    if (validF.Contains(invalidFileNameChar))
                                                                    {
                                                                        validF = validF.Replace(invalidFileNameChar,
                                                                            '_');
                                                                    }

                                                                // Save to strFolderPath with "MSG" as the second
                                                                // argument.
                                                                if (curAttach.Content != null)
                                                                    FunToSaveAttachmentUnique(
                                                                        strFolderPath + @"\" + validF, "MSG", curAttach);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // Logged and the loop goes on.
                                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                         ex.StackTrace +
                                                                         "\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                  "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Per-file failure entry.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }

                                        // Numbering continues past failed files.
                                        i++;
                                    }

                                    // EML usage accounting, with no view-type condition, unlike
                                    // the MBOX branches.
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // Skipped when the folder gave no bytes.
                                        if (fileSize > 0)
                                        {
                                            try
                                            {
                                                // Paid total increased by this folder's bytes.
                                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                                string value = CForLaunchUp.m_UsedSize.ToString();
                                                // Encrypted decimal text of the paid total.
                                                value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Stored under "v12" in m_LMkey...
                                                m_LMkey.SetValue("v12", value);
                                                // ...and in m_CUkey.
                                                m_CUkey.SetValue("v12", value);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Write failure logged; in-memory total already
                                                // changed.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Free or expired path for EML folders.
                                        if (fileSize > 0)
                                        {
                                            try
                                            {
                                                // Free total increased, which tightens the cap for
                                                // later scans.
                                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                                string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                                // Encrypted like the paid value.
                                                valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Written under "v7" to m_LMkey only.
                                                m_LMkey.SetValue("v7", valueFree);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logged failure.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                                else if (objGS.Type == "MBOX Root Folder" || objGS.Type == "MBOX Folder")
                                {
                                    // MBOX root or MBOX folder node in a non-1 state. It is
                                    // scanned exactly like the state-1 MBOX case: .eml files
                                    // directly inside the folder, not an mbox file.
                                    string sPathactual =
                                        Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                    // Output path prepared with funToMakeDirAcceptable.
                                    sPathactual = funToMakeDirAcceptable(sPathactual);
                                    // Label shows the disk folder.
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        labelMigratingFolder.Text = objGS.Path;
                                    }));
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                    }));
                                    string strFolderPath = "";
                                    // Even for MBOX types this branch lists .eml files in the
                                    // folder.
                                    string strEmlFiles = "*.eml";
                                    // Long-path form for the first attempt.
                                    string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                    string[] fileCount = null;
                                    try
                                    {
                                        // First listing attempt.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                    }
                                    catch (Exception ex)
                                    {
                                        // UNC fallback to \\?\UNC\ form.
                                        if (prefixedFolderPath.StartsWith(@"\\") &&
                                            !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                            prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                        }

                                        // Drive fallback to \\?\ form.
                                        if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                        }

                                        // Second attempt; an exception here ends the run via the
                                        // outer catch.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                    }

                                    // Count of .eml files found.
                                    int iTotal = fileCount.Length;
                                    // Output folder from strToCreateDirectory.
                                    strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                    // Numbering starts at 1.
                                    int i = 1;
                                    // Bytes read in this folder.
                                    long fileSize = 0;
                                    // Cap for free or expired mode.
                                    long limit = 268435456000;
                                    // Bar maximum set to the file count.
                                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                    foreach (var recon in fileCount)
                                    {
                                        try
                                        {
                                            // Long-path form of the file.
                                            string fileName = funToVerifyLongPath(recon);
                                            // Abort check.
                                            if (m_bool)
                                                break;
                                            // Cap test only outside paid mode.
                                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                            {
                                                // Checked before the current file is counted.
                                                if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                                {
                                                    break;
                                                }
                                            }

                                            // Size added before loading.
                                            FileInfo fi = new FileInfo(fileName);
                                            fileSize += (int)fi.Length;
                                            // UI update whose failure is ignored.
                                            try
                                            {
                                                progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                                label1.Invoke(new Action(() =>
                                                {
                                                    label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                                }));
                                            }
                                            catch (Exception ex)
                                            {
                                            }

                                            string[] strArrBnm1 = fileName.Split('\\');
                                            EmlLoadOptions eml_load = new EmlLoadOptions();
                                            eml_load.PreserveTnefAttachments = true;
                                            // EML load; a parse failure is logged by the per-file
                                            // catch.
                                            MapiAttachmentCollection collection_inside =
                                                MapiMessage.Load(funToReturnLongPathValid(fileName), eml_load).Attachments;

                                            // Nothing to save when the collection is empty.
                                            if (collection_inside.Count != 0)
                                            {
                                                foreach (MapiAttachment curAttach in collection_inside)
                                                {
                                                    // Unnamed attachments skipped.
                                                    if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                    {
                                                        // Filter switch.
                                                        if (ExtractAttachments.m_BoolFilter)
                                                        {
                                                            // Include mode.
                                                            if (ExtractAttachments.m_BoolInclude)
                                                            {
                                                                bool bTemp = false;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // Extension compared with its dot and without regard
                                                                    // to case.
                                                                    if (GetExtension(curAttach.LongFileName)
                                                                        .Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = true;
                                                                    }
                                                                }

                                                                // Saved only on a match.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Name cleaning.
                                                                        string validF = curAttach.LongFileName;
                                                                        // Each invalid character is replaced by '_'.
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF =
                                                                                    validF.Replace(invalidFileNameChar,
                                                                                        '_');
                                                                            }

                                                                        // Null Content skipped.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Failure logged per attachment.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Exclude mode.
                                                                bool bTemp = true;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // A match excludes the attachment.
                                                                    if (GetExtension(curAttach.LongFileName)
                                                                        .Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = false;
                                                                    }
                                                                }

                                                                // Saved when no entry matched.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Name cleaning.
                                                                        string validF = curAttach.LongFileName;
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF =
                                                                                    validF.Replace(invalidFileNameChar,
                                                                                        '_');
                                                                            }

                                                                        // Guarded save.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Failure logged.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // No filter: every named attachment with content is
                                                            // saved.
                                                            try
                                                            {
                                                                // Name cleaning.
                                                                string validF = curAttach.LongFileName;
                                                                foreach (char invalidFileNameChar in Path
                                                                             .GetInvalidFileNameChars())
                                                                    if (validF.Contains(invalidFileNameChar))
                                                                    {
                                                                        validF = validF.Replace(invalidFileNameChar,
                                                                            '_');
                                                                    }

                                                                // Save into strFolderPath.
                                                                if (curAttach.Content != null)
                                                                    FunToSaveAttachmentUnique(
                                                                        strFolderPath + @"\" + validF, "MSG", curAttach);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // Failure logged.
                                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                         ex.StackTrace +
                                                                         "\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                  "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Per-file failure logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }

                                        // Counter advances regardless of outcome.
                                        i++;
                                    }

                                    // MBOX accounting, paid path.
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // As in the state-1 MBOX branch, the update needs
                                        // m_ViewType to be an MBOX folder view and a positive
                                        // fileSize. The node's own Type is not consulted.
                                        if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" ||
                                             Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && fileSize > 0)
                                        {
                                            try
                                            {
                                                // Paid total grows.
                                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                                string value = CForLaunchUp.m_UsedSize.ToString();
                                                // Encrypted decimal text.
                                                value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Written under "v12" to m_LMkey...
                                                m_LMkey.SetValue("v12", value);
                                                // ...and to m_CUkey.
                                                m_CUkey.SetValue("v12", value);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logged on failure.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Free path with the same view-type and byte test.
                                        if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" ||
                                             Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && fileSize > 0)
                                        {
                                            try
                                            {
                                                // Free total grows.
                                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                                string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                                // Encrypted like the paid value.
                                                valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Written under "v7" to m_LMkey only.
                                                m_LMkey.SetValue("v7", valueFree);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logged on failure.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                                else if (objGS.Type.Equals("MSG Folder"))
                                {
                                    // MSG folder in a non-1 state. The .msg files directly inside
                                    // are scanned inline, whereas state 1 uses
                                    // ExportRecursiveMSGFolder.
                                    string sPathactual =
                                        Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                    // Output path prepared.
                                    sPathactual = funToMakeDirAcceptable(sPathactual);
                                    // Label shows the disk folder.
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        labelMigratingFolder.Text = objGS.Path;
                                    }));
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                    }));
                                    string strFolderPath = "";
                                    // Pattern "*.msg", top level only.
                                    string strEmlFiles = "*.msg";
                                    // Long-path form for the first attempt.
                                    string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                    string[] fileCount = null;
                                    try
                                    {
                                        // First listing attempt.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                    }
                                    catch (Exception ex)
                                    {
                                        // UNC fallback.
                                        if (prefixedFolderPath.StartsWith(@"\\") &&
                                            !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                            prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                        }

                                        // Drive fallback.
                                        if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                        {
                                            prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                        }

                                        // Second attempt; a throw here ends the run.
                                        fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                    }

                                    // Number of .msg files.
                                    int iTotal = fileCount.Length;
                                    // Output folder for this scan.
                                    strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                    // Numbering from 1.
                                    int i = 1;
                                    // Bytes read in this folder.
                                    long fileSize = 0;
                                    // Free-mode cap.
                                    long limit = 268435456000;
                                    // One bar step per file.
                                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                    foreach (var recon in fileCount)
                                    {
                                        try
                                        {
                                            // Long-path form of the file.
                                            string fileName = funToVerifyLongPath(recon);
                                            // Abort check.
                                            if (m_bool)
                                                break;
                                            // Cap test outside paid mode.
                                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                            {
                                                // Checked before this file's size is added.
                                                if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                                {
                                                    break;
                                                }
                                            }

                                            // Size counted before loading, so failed files still
                                            // count.
                                            FileInfo fi = new FileInfo(fileName);
                                            fileSize += (int)fi.Length;
                                            // UI update whose failure is ignored.
                                            try
                                            {
                                                progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                                label1.Invoke(new Action(() =>
                                                {
                                                    label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                                }));
                                            }
                                            catch (Exception ex)
                                            {
                                            }

                                            string[] strArrBnm1 = fileName.Split('\\');
                                            // MSG files are loaded with a default MsgLoadOptions;
                                            // no option is changed.
                                            MsgLoadOptions msg_load = new MsgLoadOptions();
                                            // A parse failure throws here and is logged per file.
                                            MapiAttachmentCollection collection_inside =
                                                MapiMessage.Load(funToReturnLongPathValid(fileName), msg_load)
                                                    .Attachments;

                                            // Empty collection means no output for this file.
                                            if (collection_inside.Count != 0)
                                            {
                                                foreach (MapiAttachment curAttach in collection_inside)
                                                {
                                                    // Unnamed attachments skipped.
                                                    if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                    {
                                                        // Filter switch.
                                                        if (ExtractAttachments.m_BoolFilter)
                                                        {
                                                            // Include mode.
                                                            if (ExtractAttachments.m_BoolInclude)
                                                            {
                                                                bool bTemp = false;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // Dot-and-case comparison against each entry.
                                                                    if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = true;
                                                                    }
                                                                }

                                                                // Saved only on a match.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Name cleaning.
                                                                        string validF = curAttach.LongFileName;
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF = validF.Replace(
                                                                                    invalidFileNameChar, '_');
                                                                            }

                                                                        // Null Content skipped.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Logged per attachment.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Exclude mode.
                                                                bool bTemp = true;
                                                                foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                {
                                                                    // A match excludes.
                                                                    if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                            StringComparison.CurrentCultureIgnoreCase))
                                                                    {
                                                                        bTemp = false;
                                                                    }
                                                                }

                                                                // Saved only without a match.
                                                                if (bTemp)
                                                                {
                                                                    try
                                                                    {
                                                                        // Name cleaning.
                                                                        string validF = curAttach.LongFileName;
                                                                        foreach (char invalidFileNameChar in Path
                                                                                     .GetInvalidFileNameChars())
                                                                            if (validF.Contains(invalidFileNameChar))
                                                                            {
                                                                                validF = validF.Replace(
                                                                                    invalidFileNameChar, '_');
                                                                            }

                                                                        // Guarded save.
                                                                        if (curAttach.Content != null)
                                                                            FunToSaveAttachmentUnique(
                                                                                strFolderPath + @"\" + validF, "MSG",
                                                                                curAttach);
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        // Logged per attachment.
                                                                        WriteLog(DateTime.Now + "___" +
                                                                                 ex.Message + "\n" +
                                                                                 ex.StackTrace +
                                                                                 "\n______________________________________\n\n\n");
                                                                        if (m_BoolLogReport)
                                                                            WriteLogOuter(DateTime.Now + "___" +
                                                                                          ex.Message +
                                                                                          "\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // No filter: all named attachments with content.
                                                            try
                                                            {
                                                                // Name cleaning.
                                                                string validF = curAttach.LongFileName;
                                                                foreach (char invalidFileNameChar in Path
                                                                             .GetInvalidFileNameChars())
                                                                    if (validF.Contains(invalidFileNameChar))
                                                                    {
                                                                        validF = validF.Replace(invalidFileNameChar,
                                                                            '_');
                                                                    }

                                                                // Save to strFolderPath.
                                                                if (curAttach.Content != null)
                                                                    FunToSaveAttachmentUnique(
                                                                        strFolderPath + @"\" + validF, "MSG", curAttach);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // Logged.
                                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                         ex.StackTrace +
                                                                         "\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                  "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Per-file failure logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }

                                        // Counter advances.
                                        i++;
                                    }

                                    // MSG accounting, with no view-type condition.
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // Skipped when no bytes were counted.
                                        if (fileSize > 0)
                                        {
                                            try
                                            {
                                                // Paid total grows.
                                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                                string value = CForLaunchUp.m_UsedSize.ToString();
                                                // Encrypted.
                                                value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Written under "v12" to m_LMkey...
                                                m_LMkey.SetValue("v12", value);
                                                // ...and to m_CUkey.
                                                m_CUkey.SetValue("v12", value);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logged on failure.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Free path.
                                        if (fileSize > 0)
                                        {
                                            try
                                            {
                                                // Free total grows.
                                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                                string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                                // Encrypted.
                                                valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                                // Written under "v7" to m_LMkey only.
                                                m_LMkey.SetValue("v7", valueFree);
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logged on failure.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                                else if (objGS.Type.Equals("MBOX File"))
                                {
                                    // Single MBOX file below a parent, in a non-1 state. It gets
                                    // the same node-level license check as in state 1 and is then
                                    // read inline, not through ExportMBOXFolder.
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // Paid check with RootID twice; false skips the node.
                                        if (objGS.Type.Equals("MBOX File") &&
                                            !funToValidateLicense(objGS.RootID, objGS.RootID))
                                            continue;
                                    }
                                    else
                                    {
                                        // Free or expired check with the same arguments; false
                                        // skips the node.
                                        if (objGS.Type.Equals("MBOX File") &&
                                            !funToValidateLicenseFree(objGS.RootID, objGS.RootID))
                                            continue;
                                    }

                                    // Base output path from m_MainPath and the colon-free tree
                                    // path.
                                    string sPathactual =
                                        Kernel_Email_Converter.m_MainPath + "\\" +
                                        tr.FullPath.Replace(":", "");
                                    // Passed through funToMakeDirAcceptable; a subfolder is
                                    // appended to it below.
                                    sPathactual = funToMakeDirAcceptable(sPathactual);
                                    // Label shows the mbox file path.
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        labelMigratingFolder.Text = objGS.Path;
                                    }));
                                    labelMigratingFolder.Invoke(new Action(() =>
                                    {
                                        toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                    }));
                                    // funToReadMBOX reads the mailbox into a list of MailMessage
                                    // objects. The whole list exists before the first attachment
                                    // is saved.
                                    List<MailMessage> allMessage = funToReadMBOX(objGS.Path);
                                    // The message count sets the progress maximum and is given to
                                    // strToCreateDirectory.
                                    int iCount = allMessage.Count;
                                    // The path is split on backslashes to get its last segment.
                                    string[] strArrTemp = objGS.Path.Split('\\');
                                    // Example: "D:\Mail\Inbox.mbox" gives "Inbox.mbox".
                                    string newBoxName =
                                        strArrTemp[strArrTemp.Length - 1];
                                    // The last segment is split on dots...
                                    string[] strArrTemp1 = newBoxName.Split('.');
                                    // ...and only the text after the last dot is kept.
                                    // "Inbox.mbox" becomes "mbox", and "Work.old.mbox" also
                                    // becomes "mbox". A name without a dot, such as "Inbox", stays
                                    // "Inbox".
                                    newBoxName = strArrTemp1[strArrTemp1.Length - 1];
                                    // That text is appended to the output path, so the attachments
                                    // of this mailbox go into a subfolder named by it.
                                    sPathactual = sPathactual + @"\" + newBoxName;
                                    string strFolderPath = "";
                                    // Output folder made from the extended path and the message
                                    // count, even when the count is 0.
                                    strFolderPath = strToCreateDirectory(sPathactual, iCount);
                                    // With no messages nothing more happens for this node, and no
                                    // usage is recorded.
                                    if (iCount > 0)
                                    {
                                        // The counter starts at 0 here, unlike the folder scans.
                                        // The first message is shown as item 0, and the bar
                                        // reaches iCount - 1 before the final fill after all
                                        // roots.
                                        int i = 0;
                                        // Bar maximum equals the message count.
                                        progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iCount; }));
                                        // This loop has no free-mode cap test, and no usage update
                                        // follows it, so the mailbox's bytes are added to neither
                                        // counter.
                                        foreach (var msg in allMessage)
                                        {
                                            // Per-message try: a conversion or save failure is
                                            // logged and the next message follows.
                                            try
                                            {
                                                // Abort check per message.
                                                if (m_bool)
                                                    break;
                                                // UI update with an ignored failure.
                                                try
                                                {
                                                    progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                                    label1.Invoke(new Action(() =>
                                                    {
                                                        label1.Text = "Extracting item No.- " + i + " of " + iCount;
                                                    }));
                                                }
                                                catch (Exception ex)
                                                {
                                                }

                                                // Each MailMessage is turned into a MapiMessage with
                                                // FromMailMessage, giving the same attachment
                                                // collection type the file scans work on.
                                                MapiAttachmentCollection collection_inside = MapiMessage.FromMailMessage(msg).Attachments;

                                                // No attachments means nothing to save for this
                                                // message.
                                                if (collection_inside.Count != 0)
                                                {
                                                    foreach (MapiAttachment curAttach in collection_inside)
                                                    {
                                                        // Unnamed attachments skipped.
                                                        if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                        {
                                                            // Filter switch.
                                                            if (ExtractAttachments.m_BoolFilter)
                                                            {
                                                                // Include mode.
                                                                if (ExtractAttachments.m_BoolInclude)
                                                                {
                                                                    bool bTemp = false;
                                                                    foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                    {
                                                                        // Dot-and-case comparison.
                                                                        if (GetExtension(curAttach.LongFileName)
                                                                            .Equals(item,
                                                                                StringComparison.CurrentCultureIgnoreCase))
                                                                        {
                                                                            bTemp = true;
                                                                        }
                                                                    }

                                                                    // Saved only on a match.
                                                                    if (bTemp)
                                                                    {
                                                                        try
                                                                        {
                                                                            // Name cleaning.
                                                                            string validF = curAttach.LongFileName;
                                                                            // Invalid characters replaced with '_'.
                                                                            foreach (char invalidFileNameChar in Path
                                                                                         .GetInvalidFileNameChars())
                                                                                if (validF.Contains(
                                                                                        invalidFileNameChar))
                                                                                {
                                                                                    validF = validF.Replace(
                                                                                        invalidFileNameChar, '_');
                                                                                }

                                                                            // Null Content skipped; the output goes into the
                                                                            // mailbox subfolder.
                                                                            if (curAttach.Content != null)
                                                                                FunToSaveAttachmentUnique(
                                                                                    strFolderPath + @"\" + validF, "MSG",
                                                                                    curAttach);
                                                                        }
                                                                        catch (Exception ex)
                                                                        {
                                                                            // Failure logged.
                                                                            WriteLog(DateTime.Now + "___" +
                                                                                     ex.Message + "\n" +
                                                                                     ex.StackTrace +
                                                                                     "\n______________________________________\n\n\n");
                                                                            if (m_BoolLogReport)
                                                                                WriteLogOuter(DateTime.Now + "___" +
                                                                                    ex.Message +
                                                                                    "\n______________________________________\n");
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Exclude mode.
                                                                    bool bTemp = true;
                                                                    foreach (var item in ExtractAttachments.m_ExtFilter)
                                                                    {
                                                                        // A match excludes.
                                                                        if (GetExtension(curAttach.LongFileName)
                                                                            .Equals(item,
                                                                                StringComparison.CurrentCultureIgnoreCase))
                                                                        {
                                                                            bTemp = false;
                                                                        }
                                                                    }

                                                                    // Saved only without a match.
                                                                    if (bTemp)
                                                                    {
                                                                        try
                                                                        {
                                                                            // Name cleaning.
                                                                            string validF = curAttach.LongFileName;
                                                                            foreach (char invalidFileNameChar in Path
                                                                                         .GetInvalidFileNameChars())
                                                                                if (validF.Contains(
                                                                                        invalidFileNameChar))
                                                                                {
                                                                                    validF = validF.Replace(
                                                                                        invalidFileNameChar, '_');
                                                                                }

                                                                            // Guarded save.
                                                                            if (curAttach.Content != null)
                                                                                FunToSaveAttachmentUnique(
                                                                                    strFolderPath + @"\" + validF, "MSG",
                                                                                    curAttach);
                                                                        }
                                                                        catch (Exception ex)
                                                                        {
                                                                            // Failure logged.
                                                                            WriteLog(DateTime.Now + "___" +
                                                                                     ex.Message + "\n" +
                                                                                     ex.StackTrace +
                                                                                     "\n______________________________________\n\n\n");
                                                                            if (m_BoolLogReport)
                                                                                WriteLogOuter(DateTime.Now + "___" +
                                                                                    ex.Message +
                                                                                    "\n______________________________________\n");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // No filter.
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF = validF.Replace(invalidFileNameChar,
                                                                                '_');
                                                                        }

                                                                    // Save into the mailbox subfolder.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Failure logged.
                                                                    WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Per-message failure logged.
                                                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                         "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                  "\n______________________________________\n");
                                            }



                                            // Counter advances after every message.
                                            i++;
                                        }
                                    }
                                }
                                else if (objGS.Type.Equals("EML File"))
                                {
                                    // EML file node below a parent goes to ExportSearchEMLFolder.
                                    ExportSearchEMLFolder(tr);
                                }
                                else if (objGS.Type.Equals("EMLX File"))
                                {
                                    // EMLX file node goes to ExportSearchEMLXFolder.
                                    ExportSearchEMLXFolder(tr);
                                }
                                else if (objGS.Type.Equals("MSG File"))
                                {
                                    // MSG file node goes to ExportSearchMSGFolder.
                                    ExportSearchMSGFolder(tr);
                                }
                            }
                            else if (objGS.Type.Equals("EMLX Folder"))
                            {
                                // Root node in state 2, reached because it has no parent. The EMLX
                                // root folder is scanned inline exactly as in the child EMLX
                                // branch, and its descendants follow as their own nodes in tr1.
                                string sPathactual =
                                    Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                // Output path prepared.
                                sPathactual = funToMakeDirAcceptable(sPathactual);
                                // Label shows the disk folder.
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    labelMigratingFolder.Text = objGS.Path;
                                }));
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                }));
                                string strFolderPath = "";
                                // Pattern "*.emlx", top level only.
                                string strEmlxFiles = "*.emlx";
                                // Long-path form.
                                string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                string[] fileCount = null;
                                try
                                {
                                    // First listing attempt.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlxFiles);
                                }
                                catch (Exception ex)
                                {
                                    // UNC fallback.
                                    if (prefixedFolderPath.StartsWith(@"\\") &&
                                        !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                        prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                    }

                                    // Drive fallback.
                                    if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                    }

                                    // Second attempt; a throw ends the run.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlxFiles);
                                }

                                // File count.
                                int iTotal = fileCount.Length;
                                // Output folder.
                                strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                // Numbering from 1.
                                int i = 1;
                                // Bytes for this folder.
                                long fileSize = 0;
                                // Free-mode cap.
                                long limit = 268435456000;
                                // One bar step per file.
                                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                foreach (var recon in fileCount)
                                {
                                    try
                                    {
                                        // Long-path form of the file.
                                        string fileName = funToVerifyLongPath(recon);
                                        // Abort check.
                                        if (m_bool)
                                            break;
                                        // Cap test outside paid mode.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            // Checked before counting the current file.
                                            if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                            {
                                                break;
                                            }
                                        }

                                        // Size counted before loading.
                                        FileInfo fi = new FileInfo(fileName);
                                        fileSize += (int)fi.Length;

                                        // UI update with an ignored failure.
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                            label1.Invoke(new Action(() =>
                                            {
                                                label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                            }));
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                        string[] strArrBnm1 = fileName.Split('\\');
                                        // EMLX options.
                                        EmlxLoadOptions eml_load = new EmlxLoadOptions();
                                        // Preserve-embedded option set before the load.
                                        eml_load.PreserveEmbeddedMessageFormat = true;
                                        // Parse failure goes to the per-file catch.
                                        MapiAttachmentCollection collection_inside =
                                            MapiMessage.Load(funToReturnLongPathValid(fileName), eml_load).Attachments;

                                        // Empty collection skipped.
                                        if (collection_inside.Count != 0)
                                        {
                                            foreach (MapiAttachment curAttach in collection_inside)
                                            {
                                                // Unnamed attachments skipped.
                                                if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                {
                                                    // Filter switch.
                                                    if (ExtractAttachments.m_BoolFilter)
                                                    {
                                                        // Include mode.
                                                        if (ExtractAttachments.m_BoolInclude)
                                                        {
                                                            bool bTemp = false;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // Dot-and-case comparison.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = true;
                                                                }
                                                            }

                                                            // Saved only on a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Null Content skipped.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Exclude mode.
                                                            bool bTemp = true;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // A match excludes.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = false;
                                                                }
                                                            }

                                                            // Saved only without a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Guarded save.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No filter.
                                                        try
                                                        {
                                                            // Name cleaning.
                                                            string validF = curAttach.LongFileName;
                                                            foreach (char invalidFileNameChar in Path
                                                                         .GetInvalidFileNameChars())
                                                                if (validF.Contains(invalidFileNameChar))
                                                                {
                                                                    validF = validF.Replace(invalidFileNameChar, '_');
                                                                }

                                                            // Save.
                                                            if (curAttach.Content != null)
                                                                FunToSaveAttachmentUnique(
                                                                    strFolderPath + @"\" + validF, "MSG", curAttach);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Logged.
                                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                     ex.StackTrace +
                                                                     "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                              "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-file failure logged.
                                        WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                 "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                          "\n______________________________________\n");
                                    }

                                    // Counter advances.
                                    i++;
                                }

                                // EMLX root accounting, with no view-type condition.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    // Only a positive byte total is stored.
                                    if (fileSize > 0)
                                    {
                                        try
                                        {
                                            // Paid total grows.
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                            string value = CForLaunchUp.m_UsedSize.ToString();
                                            // Encrypted.
                                            value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v12" in m_LMkey...
                                            m_LMkey.SetValue("v12", value);
                                            // ...and in m_CUkey.
                                            m_CUkey.SetValue("v12", value);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // Free path.
                                    if (fileSize > 0)
                                    {
                                        try
                                        {
                                            // Free total grows.
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                            string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                            // Encrypted.
                                            valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v7" in m_LMkey only.
                                            m_LMkey.SetValue("v7", valueFree);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (objGS.Type.Equals("EML Folder"))
                            {
                                // EML root folder in state 2, scanned inline like the child EML
                                // branch.
                                string sPathactual =
                                    Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                // Output path prepared.
                                sPathactual = funToMakeDirAcceptable(sPathactual);
                                // Label shows the disk folder.
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    labelMigratingFolder.Text = objGS.Path;
                                }));
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                }));
                                string strFolderPath = "";
                                // Pattern "*.eml", top level only.
                                string strEmlFiles = "*.eml";
                                // Long-path form.
                                string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                string[] fileCount = null;
                                try
                                {
                                    // First attempt.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }
                                catch (Exception ex)
                                {
                                    // UNC fallback.
                                    if (prefixedFolderPath.StartsWith(@"\\") &&
                                        !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                        prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                    }

                                    // Drive fallback.
                                    if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                    }

                                    // Second attempt; a throw ends the run.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }

                                // File count.
                                int iTotal = fileCount.Length;
                                // Output folder.
                                strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                // Numbering from 1.
                                int i = 1;
                                // Bytes for this folder.
                                long fileSize = 0;
                                // Free-mode cap.
                                long limit = 268435456000;
                                // Bar maximum.
                                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                foreach (var recon in fileCount)
                                {
                                    try
                                    {
                                        // Long-path form of the file.
                                        string fileName = funToVerifyLongPath(recon);
                                        // Abort check.
                                        if (m_bool)
                                            break;
                                        // Cap test outside paid mode.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            // Checked before counting the current file.
                                            if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                            {
                                                break;
                                            }
                                        }

                                        // Size counted before loading.
                                        FileInfo fi = new FileInfo(fileName);
                                        fileSize += (int)fi.Length;

                                        // UI update with an ignored failure.
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                            label1.Invoke(new Action(() =>
                                            {
                                                label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                            }));
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                        string[] strArrBnm1 = fileName.Split('\\');
                                        EmlLoadOptions eml_load = new EmlLoadOptions();  //Define Eml load options
                                        eml_load.PreserveTnefAttachments = true; //***** Use Preserve TNEF attachment Property  
                                        // Parse failure goes to the per-file catch.
                                        MapiAttachmentCollection collection_inside =
                                            MapiMessage.Load(funToReturnLongPathValid(fileName), eml_load).Attachments;

                                        // Empty collection skipped.
                                        if (collection_inside.Count != 0)
                                        {
                                            foreach (MapiAttachment curAttach in collection_inside)
                                            {
                                                // Unnamed attachments skipped.
                                                if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                {
                                                    // Filter switch.
                                                    if (ExtractAttachments.m_BoolFilter)
                                                    {
                                                        // Include mode.
                                                        if (ExtractAttachments.m_BoolInclude)
                                                        {
                                                            bool bTemp = false;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // Dot-and-case comparison.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = true;
                                                                }
                                                            }

                                                            // Saved only on a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Null Content skipped.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Exclude mode.
                                                            bool bTemp = true;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // A match excludes.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = false;
                                                                }
                                                            }

                                                            // Saved only without a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Guarded save.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No filter.
                                                        try
                                                        {
                                                            // Name cleaning.
                                                            string validF = curAttach.LongFileName;
                                                            foreach (char invalidFileNameChar in Path
                                                                         .GetInvalidFileNameChars())
                                                                if (validF.Contains(invalidFileNameChar))
                                                                {
                                                                    validF = validF.Replace(invalidFileNameChar, '_');
                                                                }

                                                            // Save.
                                                            if (curAttach.Content != null)
                                                                FunToSaveAttachmentUnique(
                                                                    strFolderPath + @"\" + validF, "MSG", curAttach);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Logged.
                                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                     ex.StackTrace +
                                                                     "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                              "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-file failure logged.
                                        WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                 "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                          "\n______________________________________\n");
                                    }

                                    // Counter advances.
                                    i++;
                                }

                                // EML root accounting, with no view-type condition.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    // Only positive totals stored.
                                    if (fileSize > 0)
                                    {
                                        try
                                        {
                                            // Paid total grows.
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                            string value = CForLaunchUp.m_UsedSize.ToString();
                                            // Encrypted.
                                            value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v12" in m_LMkey...
                                            m_LMkey.SetValue("v12", value);
                                            // ...and in m_CUkey.
                                            m_CUkey.SetValue("v12", value);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // Free path.
                                    if (fileSize > 0)
                                    {
                                        try
                                        {
                                            // Free total grows.
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                            string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                            // Encrypted.
                                            valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v7" in m_LMkey only.
                                            m_LMkey.SetValue("v7", valueFree);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (objGS.Type == "MBOX Root Folder" || objGS.Type == "MBOX Folder")
                            {
                                // MBOX root or MBOX folder root in state 2: .eml files in the
                                // folder are scanned as in the other MBOX branches.
                                string sPathactual =
                                    Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                // Output path prepared.
                                sPathactual = funToMakeDirAcceptable(sPathactual);
                                // Label shows the disk folder.
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    labelMigratingFolder.Text = objGS.Path;
                                }));
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                }));
                                string strFolderPath = "";
                                // Pattern "*.eml".
                                string strEmlFiles = "*.eml";
                                // Long-path form.
                                string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                string[] fileCount = null;
                                try
                                {
                                    // First attempt.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }
                                catch (Exception ex)
                                {
                                    // UNC fallback.
                                    if (prefixedFolderPath.StartsWith(@"\\") &&
                                        !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                        prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                    }

                                    // Drive fallback.
                                    if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                    }

                                    // Second attempt; a throw ends the run.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }

                                // File count.
                                int iTotal = fileCount.Length;
                                // Output folder.
                                strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                // Numbering from 1.
                                int i = 1;
                                // Bytes for this folder.
                                long fileSize = 0;
                                // Free-mode cap.
                                long limit = 268435456000;
                                // Bar maximum.
                                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                foreach (var recon in fileCount)
                                {
                                    try
                                    {
                                        // Long-path form of the file.
                                        string fileName = funToVerifyLongPath(recon);
                                        // Abort check.
                                        if (m_bool)
                                            break;
                                        // Cap test outside paid mode.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            // Checked before counting the current file.
                                            if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                            {
                                                break;
                                            }
                                        }

                                        // Size counted before loading.
                                        FileInfo fi = new FileInfo(fileName);
                                        fileSize += (int)fi.Length;
                                        // UI update with an ignored failure.
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                            label1.Invoke(new Action(() =>
                                            {
                                                label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                            }));
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                        string[] strArrBnm1 = fileName.Split('\\');
                                        EmlLoadOptions eml_load = new EmlLoadOptions();  //Define Eml load options
                                        eml_load.PreserveTnefAttachments = true; //***** Use Preserve TNEF attachment Property  
                                        // Parse failure goes to the per-file catch.
                                        MapiAttachmentCollection collection_inside =
                                            MapiMessage.Load(funToReturnLongPathValid(fileName), eml_load).Attachments;

                                        // Empty collection skipped.
                                        if (collection_inside.Count != 0)
                                        {
                                            foreach (MapiAttachment curAttach in collection_inside)
                                            {
                                                // Unnamed attachments skipped.
                                                if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                {
                                                    // Filter switch.
                                                    if (ExtractAttachments.m_BoolFilter)
                                                    {
                                                        // Include mode.
                                                        if (ExtractAttachments.m_BoolInclude)
                                                        {
                                                            bool bTemp = false;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // Dot-and-case comparison.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = true;
                                                                }
                                                            }

                                                            // Saved only on a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Null Content skipped.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Exclude mode.
                                                            bool bTemp = true;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // A match excludes.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = false;
                                                                }
                                                            }

                                                            // Saved only without a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Guarded save.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No filter.
                                                        try
                                                        {
                                                            // Name cleaning.
                                                            string validF = curAttach.LongFileName;
                                                            foreach (char invalidFileNameChar in Path
                                                                         .GetInvalidFileNameChars())
                                                                if (validF.Contains(invalidFileNameChar))
                                                                {
                                                                    validF = validF.Replace(invalidFileNameChar, '_');
                                                                }

                                                            // Save.
                                                            if (curAttach.Content != null)
                                                                FunToSaveAttachmentUnique(
                                                                    strFolderPath + @"\" + validF, "MSG", curAttach);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Logged.
                                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                     ex.StackTrace +
                                                                     "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                              "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-file failure logged.
                                        WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                 "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                          "\n______________________________________\n");
                                    }

                                    // Counter advances.
                                    i++;
                                }

                                // MBOX root accounting, paid path.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    // Stored only when m_ViewType is an MBOX folder view and bytes
                                    // were counted.
                                    if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" ||
                                         Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && fileSize > 0)
                                    {
                                        try
                                        {
                                            // Paid total grows.
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                            string value = CForLaunchUp.m_UsedSize.ToString();
                                            // Encrypted.
                                            value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v12" in m_LMkey...
                                            m_LMkey.SetValue("v12", value);
                                            // ...and in m_CUkey.
                                            m_CUkey.SetValue("v12", value);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // Free path with the same view-type test.
                                    if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" ||
                                         Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && fileSize > 0)
                                    {
                                        try
                                        {
                                            // Free total grows.
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                            string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                            // Encrypted.
                                            valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v7" in m_LMkey only.
                                            m_LMkey.SetValue("v7", valueFree);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (objGS.Type.Equals("MSG Folder"))
                            {
                                // MSG root folder in state 2, scanned inline like the child MSG
                                // branch.
                                string sPathactual =
                                    Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                                // Output path prepared.
                                sPathactual = funToMakeDirAcceptable(sPathactual);
                                // Label shows the disk folder.
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    labelMigratingFolder.Text = objGS.Path;
                                }));
                                labelMigratingFolder.Invoke(new Action(() =>
                                {
                                    toolTip1.SetToolTip(labelMigratingFolder, objGS.Path);
                                }));
                                string strFolderPath = "";
                                // Pattern "*.msg".
                                string strEmlFiles = "*.msg";
                                // Long-path form.
                                string prefixedFolderPath = funToVerifyLongPath(objGS.Path);
                                string[] fileCount = null;
                                try
                                {
                                    // First attempt.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }
                                catch (Exception ex)
                                {
                                    // UNC fallback.
                                    if (prefixedFolderPath.StartsWith(@"\\") &&
                                        !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = prefixedFolderPath.TrimStart('\\');
                                        prefixedFolderPath = @"\\?\UNC\" + prefixedFolderPath;
                                    }

                                    // Drive fallback.
                                    if (prefixedFolderPath.Contains(":") && !prefixedFolderPath.StartsWith(@"\\?\"))
                                    {
                                        prefixedFolderPath = @"\\?\" + prefixedFolderPath;
                                    }

                                    // Second attempt; a throw ends the run.
                                    fileCount = Directory.GetFiles(prefixedFolderPath, strEmlFiles);
                                }

                                // File count.
                                int iTotal = fileCount.Length;
                                // Output folder.
                                strFolderPath = strToCreateDirectory(sPathactual, iTotal);
                                // Numbering from 1.
                                int i = 1;
                                // Bytes for this folder.
                                long fileSize = 0;
                                // Free-mode cap.
                                long limit = 268435456000;
                                // Bar maximum.
                                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));
                                foreach (var recon in fileCount)
                                {
                                    try
                                    {
                                        // Long-path form of the file.
                                        string fileName = funToVerifyLongPath(recon);
                                        // Abort check.
                                        if (m_bool)
                                            break;
                                        // Cap test outside paid mode.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            // Checked before counting the current file.
                                            if (fileSize + CForLaunchUp.m_UsedSizeFree >= limit)
                                            {
                                                break;
                                            }
                                        }

                                        // Size counted before loading.
                                        FileInfo fi = new FileInfo(fileName);
                                        fileSize += (int)fi.Length;
                                        // UI update with an ignored failure.
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                            label1.Invoke(new Action(() =>
                                            {
                                                label1.Text = "Extracting item No.- " + i + " of " + iTotal;
                                            }));
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                        string[] strArrBnm1 = fileName.Split('\\');
                                        // Default MSG options.
                                        MsgLoadOptions msg_load = new MsgLoadOptions();
                                        // Parse failure goes to the per-file catch.
                                        MapiAttachmentCollection collection_inside =
                                            MapiMessage.Load(funToReturnLongPathValid(fileName), msg_load)
                                                .Attachments;

                                        // Empty collection skipped.
                                        if (collection_inside.Count != 0)
                                        {
                                            foreach (MapiAttachment curAttach in collection_inside)
                                            {
                                                // Unnamed attachments skipped.
                                                if (!String.IsNullOrEmpty(curAttach.LongFileName))
                                                {
                                                    // Filter switch.
                                                    if (ExtractAttachments.m_BoolFilter)
                                                    {
                                                        // Include mode.
                                                        if (ExtractAttachments.m_BoolInclude)
                                                        {
                                                            bool bTemp = false;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // Dot-and-case comparison.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = true;
                                                                }
                                                            }

                                                            // Saved only on a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Null Content skipped.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Exclude mode.
                                                            bool bTemp = true;
                                                            foreach (var item in ExtractAttachments.m_ExtFilter)
                                                            {
                                                                // A match excludes.
                                                                if (GetExtension(curAttach.LongFileName).Equals(item,
                                                                        StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bTemp = false;
                                                                }
                                                            }

                                                            // Saved only without a match.
                                                            if (bTemp)
                                                            {
                                                                try
                                                                {
                                                                    // Name cleaning.
                                                                    string validF = curAttach.LongFileName;
                                                                    foreach (char invalidFileNameChar in Path
                                                                                 .GetInvalidFileNameChars())
                                                                        if (validF.Contains(invalidFileNameChar))
                                                                        {
                                                                            validF =
                                                                                validF.Replace(invalidFileNameChar, '_');
                                                                        }

                                                                    // Guarded save.
                                                                    if (curAttach.Content != null)
                                                                        FunToSaveAttachmentUnique(
                                                                            strFolderPath + @"\" + validF, "MSG",
                                                                            curAttach);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Logged.
                                                                    WriteLog(DateTime.Now + "___" +
                                                                             ex.Message + "\n" +
                                                                             ex.StackTrace +
                                                                             "\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                                      "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // No filter.
                                                        try
                                                        {
                                                            // Name cleaning.
                                                            string validF = curAttach.LongFileName;
                                                            foreach (char invalidFileNameChar in Path
                                                                         .GetInvalidFileNameChars())
                                                                if (validF.Contains(invalidFileNameChar))
                                                                {
                                                                    validF = validF.Replace(invalidFileNameChar, '_');
                                                                }

                                                            // Save.
                                                            if (curAttach.Content != null)
                                                                FunToSaveAttachmentUnique(
                                                                    strFolderPath + @"\" + validF, "MSG", curAttach);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Logged.
                                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" +
                                                                     ex.StackTrace +
                                                                     "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                                              "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-file failure logged.
                                        WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                 "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                          "\n______________________________________\n");
                                    }

                                    // Counter advances.
                                    i++;
                                }

                                // MSG root accounting, with no view-type condition.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    // Only positive totals stored.
                                    if (fileSize > 0)
                                    {
                                        try
                                        {
                                            // Paid total grows.
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + fileSize;
                                            string value = CForLaunchUp.m_UsedSize.ToString();
                                            // Encrypted.
                                            value = AesOperation.Encrypt(value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v12" in m_LMkey...
                                            m_LMkey.SetValue("v12", value);
                                            // ...and in m_CUkey.
                                            m_CUkey.SetValue("v12", value);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // Free path.
                                    if (fileSize > 0)
                                    {
                                        try
                                        {
                                            // Free total grows.
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + fileSize;
                                            string valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                            // Encrypted.
                                            valueFree = AesOperation.Encrypt(valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            // "v7" in m_LMkey only.
                                            m_LMkey.SetValue("v7", valueFree);
                                        }
                                        catch (Exception ex)
                                        {
                                            // Logged.
                                            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                     "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                              "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (objGS.Type.Equals("OST/PST"))
                            {
                                // OST/PST root in state 2: same open, lookup, GetContents and
                                // retry steps as the child PST branch. No continue is needed,
                                // because nothing follows in this chain.
                                try
                                {
                                    // Output path from m_MainPath and the colon-free tree path.
                                    string sPathactual =
                                        Kernel_Email_Converter.m_MainPath + "\\" +
                                        tr.FullPath.Replace(":", "");
                                    // Prepared with funToMakeDirAcceptable.
                                    sPathactual = funToMakeDirAcceptable(sPathactual);
                                    // Any store still referred to by m_PS is disposed before
                                    // opening this one.
                                    if (m_PS != null)
                                    {
                                        m_PS.Dispose();
                                    }

                                    // Opens the store file; a failure goes to the outer catch of
                                    // this branch.
                                    m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(objGS.Path);
                                    FolderInfo f;
                                    // Folder lookup by Id; the result is not checked before use.
                                    m_PS.TryToGetFolderById(objGS.Id, out f);
                                    try
                                    {
                                        {
                                            // Messages of this folder only.
                                            MessageInfoCollection messages = f.GetContents();
                                            // Extraction through FunToExtractAttachmentPstMIC with
                                            // false as the last argument.
                                            FunToExtractAttachmentPstMIC(sPathactual, objGS, objGS, messages,
                                                false);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // First failure written to WriteLog only.
                                        WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                                 "\n__\n\n\n");
                                        // Only this exact message leads to the reopen and retry.
                                        if (ex.Message.Equals("Could not read messages in folder"))
                                        {
                                            // Dispose before reopening.
                                            if (m_PS != null)
                                            {
                                                m_PS.Dispose();
                                            }
                                            else
                                            {
                                                m_PS = null;
                                            }

                                            // Reopen through the two-argument FromFile overload
                                            // with false.
                                            m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(objGS.Path,
                                                false);
                                            FolderInfo retryFolder;
                                            // Fresh folder lookup in the reopened store.
                                            m_PS.TryToGetFolderById(objGS.Id, out retryFolder);
                                            // Messages found by the folder's EntryIdString go to
                                            // FunToExtractAttachmentPstMID.
                                            var tempMessages = m_PS.FindMessages(retryFolder.EntryIdString);
                                            FunToExtractAttachmentPstMID(sPathactual, objGS, objGS, tempMessages,
                                                false);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failure in opening or retrying logged in full.
                                    WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace +
                                             "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                                      "\n______________________________________\n");
                                    // Store disposed; the field keeps the reference until it is
                                    // replaced or cleared.
                                    if (m_PS != null)
                                    {
                                        m_PS.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }

                // After the last root the field is cleared. The store object it held is not used
                // again by this method.
                if (m_PS != null) m_PS = null;
                // The final message depends only on the abort flag: true shows the abort text,
                // false the completion text.
                if (m_bool)
                {
                    // Abort text shown in label1.
                    label1.Invoke(new Action(() => { label1.Text = "Data extraction aborted by the user."; }));
                    // button1 reads "Done" in both outcomes.
                    button1.Invoke(new Action(() => { button1.Text = "Done"; }));
                    try
                    {
                        // With Maximum 0, for example after a folder with no files, Maximum is
                        // first raised to 1 and Value is then set to 1, giving a full bar.
                        // Otherwise Value is set to the current Maximum.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(new Action(() => { progressBar1.Maximum = 1; }));
                            progressBar1.Invoke(new Action(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                        else
                        {
                            // Fills the bar to whatever Maximum the last node set.
                            progressBar1.Invoke(new Action(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Ignored
                    }
                }
                else
                {
                    // Completion text shown when no abort was requested, even if single files or
                    // attachments failed and were only logged.
                    label1.Invoke(new Action(() => { label1.Text = "Extraction Completed."; }));
                    // Same button text as in the abort case.
                    button1.Invoke(new Action(() => { button1.Text = "Done"; }));
                    try
                    {
                        // Same Maximum-0 handling as in the abort case: 0 becomes 1, and Value
                        // becomes 1.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(new Action(() => { progressBar1.Maximum = 1; }));
                            progressBar1.Invoke(new Action(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                        else
                        {
                            // Bar filled to its current Maximum.
                            progressBar1.Invoke(new Action(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Ignored
                    }
                }
            }
            catch (Exception ex)
            {

                // Handles an exception that ended the run. The message test only separates two
                // branches that log the same way: always to WriteLog, and to WriteLogOuter when
                // m_BoolLogReport is set. No status text or button text is set on this path.
                if (ex.Message.Contains("is not supported by now") || ex.Message == "Unable to read beyond the end of the stream." || ex.Message.Contains("Invalid"))
                {
                    // Full entry with stack trace for the messages matched above.
                    WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                    "\n______________________________________\n");
                }
                else
                {
                    // Identical logging for every other message.
                    WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now + "___" + ex.Message +
                                    "\n______________________________________\n");
                }
            }

            // Closing steps run after both normal completion and the outer catch.
            try
            {


                // button2 is enabled again only when Kernel_Email_Converter.m_Choosed equals
                // "Attachment".
                if (Kernel_Email_Converter.m_Choosed == "Attachment")
                {
                    button2.Invoke(new Action(() => { button2.Enabled = true; }));
                }

                // The key objects used for the usage counters are closed once, at the end of the
                // run, after every write above.
                if (m_LMkey != null)
                    m_LMkey.Close();
                // m_CUkey is closed second; a failure in any closing step is swallowed by the
                // empty catch.
                if (m_CUkey != null)
                    m_CUkey.Close();
            }
            catch (Exception ex)
            {

            }
        }

        #endregion
    }
}
