/*
 * Collects e-mail addresses from the mail sources selected in the tree. It walks each root in
 * Kernel_Email_Converter.m_ListRoot, checks the licence for Outlook and OST/PST roots, and gathers
 * the nodes to process. Nodes in state 1 go whole to recursive per-format helpers. Other nodes
 * have their own PST folder, loose EML, EMLX or MSG files, or MBOX file read here, and each item's
 * message class decides which addresses reach add_address_to_list or GetEmailFromMapimessage. The
 * omit-structure option clears and saves the collections per node. Loose-file byte totals feed a
 * usage counter written encrypted to the registry, whose keys are closed at the end.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// ExtractEmails takes no input and returns nothing. Its results are the filled address
        /// collections, whatever the save and helper methods write, the updated usage counters and
        /// the final status text. Errors inside one file, one folder or one address list are logged
        /// and skipped. An exception that escapes them lands in the outermost catch, which logs it
        /// and leaves both status messages unset, but the closing block after it still runs and
        /// closes the registry keys.
        /// </summary>
        public void ExtractEmails()
        {
            try
            {
                // Every address collection and emailAddressesCounter starts empty, so addresses
                // from an earlier call cannot leak into this run. The same set is cleared again
                // before each node when the omit-structure option is on.
                EAJornal.Clear();
                EABCC.Clear();
                EACalendar.Clear();
                EACC.Clear();
                EATask.Clear();
                EAContact.Clear();
                EATo.Clear();
                EAFrom.Clear();
                EAMH.Clear();
                EAMB.Clear();
                emailAddressesCounter.Clear();
                // Control updates are marshalled with Invoke so they run on the thread that owns
                // the control, which keeps the call valid from a worker thread. Every label,
                // tooltip, button and progress change in this method follows the same pattern.
                progressBar1.Invoke((Action)(() => { progressBar1.Minimum = 0; }));
                // m_bool is the stop flag. It is cleared here and then read before each root,
                // before each collected node and before each MBOX message. If it is set when the
                // loops end, the status shows the abort text instead of the completion text.
                m_bool = false;
                // m_ListRoot holds one tree node per loaded source, and each root's Tag must be a
                // FolderIdGetSet. A Tag of another type makes the cast below throw into the
                // outermost catch, which ends the whole run.
                foreach (TreeNode tn in Kernel_Email_Converter.m_ListRoot)
                {
                    if (m_bool)
                    {
                        break;
                    }
                    // tnFGS supplies the source Type, RootID and Path used by the licence check
                    // that follows. Nodes collected further down are read through their own Tag,
                    // not this one.
                    FolderIdGetSet tnFGS = (FolderIdGetSet)tn.Tag;
                    // The licence check branches on two global flags. Paid mode, meaning neither
                    // free nor expired, uses funToValidateLicense; free or expired mode uses
                    // funToValidateLicenseFree. Only Outlook and OST/PST roots are checked here,
                    // other root types pass straight on, and MBOX files are checked later per
                    // node. A failed check skips the whole root with continue.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (tnFGS.Type.Equals("Outlook") || tnFGS.Type.Equals("OST/PST"))
                        {
                            if (tnFGS.Type.Equals("Outlook"))
                            {
                                // An Outlook root passes its RootID as both arguments, while an
                                // OST/PST root passes RootID and then the file path.
                                if (!funToValidateLicense(tnFGS.RootID, tnFGS.RootID))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (!funToValidateLicense(tnFGS.RootID, tnFGS.Path))
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The same two-way split as in paid mode, using the free-mode validator
                        // with the same argument pairs.
                        if (tnFGS.Type.Equals("Outlook") || tnFGS.Type.Equals("OST/PST"))
                        {
                            if (tnFGS.Type.Equals("Outlook"))
                            {
                                if (!funToValidateLicenseFree(tnFGS.RootID, tnFGS.RootID))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (!funToValidateLicenseFree(tnFGS.RootID, tnFGS.Path))
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    // listOfTreeNodes collects the nodes to process for this root, in the order
                    // they are added. A root in state 1 adds only itself, except for the two MBOX
                    // root types, which also let FindCheckedNodesOthers add nodes from their
                    // children. A root in state 2 adds itself and searches its children. Any other
                    // state leaves the root out and only searches the children.
                    List<TreeNode> listOfTreeNodes = new List<TreeNode>();
                    if (tn.StateImageIndex == 1 || tn.StateImageIndex == 2)
                    {
                        if (tn.StateImageIndex == 1)
                        {
                            listOfTreeNodes.Add(tn);

                            // checkTn is the same Tag as tnFGS, cast again for the MBOX root type
                            // test. The test also requires at least one child, so a childless MBOX
                            // root contributes only itself.
                            FolderIdGetSet checkTn = ((FolderIdGetSet)tn.Tag);
                            if ((checkTn.Type == "MBOX Root Folder" || checkTn.Type == "MBOX Root Folder File") && tn.Nodes.Count > 0)
                            {
                                FindCheckedNodesOthers(listOfTreeNodes, tn.Nodes);
                            }
                        }
                        else
                        {
                            // In state 2 the root is listed first and its children after it, so
                            // the root is processed before any descendant.
                            listOfTreeNodes.Add(tn);
                            FindCheckedNodesOthers(listOfTreeNodes, tn.Nodes);
                        }
                    }
                    else
                    {
                        // For any other root state, only what FindCheckedNodesOthers adds from the
                        // children is processed; the root itself is not read.
                        FindCheckedNodesOthers(listOfTreeNodes, tn.Nodes);
                    }
                    // Each collected node is processed in list order. The node's own
                    // StateImageIndex then chooses between two paths. State 1 hands the node to a
                    // format-specific helper that handles it as a whole. Any other state reads
                    // only the node's own content here, such as one PST folder or the files
                    // directly inside one directory.
                    foreach (var item in listOfTreeNodes)
                    {
                        // With the omit-structure option, each node's addresses are kept apart:
                        // the collections are emptied before the node is read and saved under the
                        // node's id afterwards. Without the option, nothing in this method saves,
                        // and addresses accumulate across all nodes and roots of the run.
                        if (ExtractEmailAddresses.m_BoolOmitStructure)
                        {
                            EABCC.Clear();
                            EACalendar.Clear();
                            EACC.Clear();
                            EATask.Clear();
                            EAContact.Clear();
                            EATo.Clear();
                            EAFrom.Clear();
                            EAMH.Clear();
                            EAMB.Clear();
                            EAJornal.Clear();
                            emailAddressesCounter.Clear();
                        }
                        // The flag is checked after the clearing and before any label or progress
                        // update. A stop request therefore ends the node loop at once, and the
                        // root loop then breaks on the same flag.
                        if (m_bool)
                        {
                            break;
                        }
                        // The folder label and its tooltip show the node's full tree path. The
                        // loose-file and MBOX-file branches below replace it with the path on
                        // disk.
                        labelMigratingFolder.Invoke((Action)(() => { labelMigratingFolder.Text = item.FullPath; }));
                        labelMigratingFolder.Invoke((Action)(() => { toolTip1.SetToolTip(this.labelMigratingFolder, item.FullPath); }));
                        // Each node starts from an empty bar: Value 0, iProcessing 0 and Maximum
                        // 0. A branch that never sets a new Maximum leaves the bar at zero for
                        // that node.
                        progressBar1.Invoke((Action)(() => { progressBar1.Value = 0; }));
                        iProcessing = 0;
                        progressBar1.Invoke((Action)(() => { progressBar1.Maximum = 0; }));
                        // objGS is the node's own Tag, and its Type decides the handling.
                        // Comparisons are exact and case-sensitive, so a Type that matches no
                        // branch is passed over without any message.
                        FolderIdGetSet objGS = (FolderIdGetSet)item.Tag;
                        if (item.StateImageIndex == 1)
                        {
                            if (objGS.Type.Equals("OST/PST"))
                            {//PST
                                // ExtractRecursivePSTAdd receives the tree node together with the
                                // folder Id and the PST or OST file path.
                                ExtractRecursivePSTAdd(item, objGS.Id, objGS.Path);
                            }


                            else if (objGS.Type.Equals("EML Folder"))
                            {
                                // Loose-file folder types go to recursive helpers that take the
                                // tree node and the directory path on disk.
                                ExportRecursiveEMLFolderAdd(item, objGS.Path);
                            }
                            else if (objGS.Type == "MBOX Root Folder" || objGS.Type == "MBOX Folder")
                            {
                                // Builds the output directory from m_MainPath plus the node's
                                // FullPath with colons removed, trimming each segment. An empty
                                // segment at the start sets strDir to a single backslash, so a UNC
                                // m_MainPath keeps its leading "\\"; any later empty segment is
                                // skipped. For example, "C:\Out" with FullPath "Root\Inbox"
                                // gives "C:\Out\Root\Inbox".
                                string[] strArrayDir = (Kernel_Email_Converter.m_MainPath + "\\" + item.FullPath.Replace(":", "")).Split(new char[] { '\\' });
                                string strDir = "";
                                foreach (string _str in strArrayDir)
                                {
                                    if (_str == "")
                                    {
                                        if (strDir == "")
                                        {
                                            strDir = "\\";
                                        }
                                    }
                                    else
                                    {
                                        if (strDir == "")
                                        {
                                            strDir = _str.Trim();
                                        }
                                        else
                                        {
                                            strDir = strDir + "\\" + _str.Trim();
                                        }
                                    }
                                }
                                // funToMakeDirAcceptable gets the assembled path before
                                // ExportMBOXFolderAdd, which is called with this directory string
                                // rather than the tree node.
                                strDir = funToMakeDirAcceptable(strDir);
                                ExportMBOXFolderAdd(strDir, objGS.Path);
                            }
                            else if (objGS.Type.Equals("EMLX Folder"))
                            {
                                // EMLX folders are handled like EML folders, each by its own
                                // recursive helper.
                                ExportRecursiveEMLXFolderAdd(item, objGS.Path);
                            }
                            else if (objGS.Type.Equals("MSG Folder"))
                            {
                                ExportRecursiveMSGFolderAdd(item, objGS.Path);
                            }
                            else if (objGS.Type.Equals("OLM"))
                            {
                                // OLM nodes, like OST/PST nodes, pass the Id along with the path.
                                ExportRecursiveOLMAdd(item, objGS.Id, objGS.Path);
                            }

                            else if (objGS.Type.Equals("MBOX File"))
                            {
                                // In free or expired mode the MBOX file is exported with no check
                                // at this point. In paid mode funToValidateLicense on the root id
                                // must return true; otherwise the node is passed over without a
                                // message.
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion || !objGS.Type.Equals("MBOX File") || funToValidateLicense(objGS.RootID, objGS.RootID))
                                {
                                    // This overload takes the node, Id and path, unlike the
                                    // directory-string overload used for MBOX folders above.
                                    ExportMBOXFolderAdd(item, objGS.Id, objGS.Path);
                                }
                            }
                            else if (objGS.Type.Equals("EML File"))
                            {
                                // Single-file nodes in state 1 go to the ExportSearch helpers,
                                // which take only the node.
                                ExportSearchEMLFolderAdd(item);
                            }
                            else if (objGS.Type.Equals("EMLX File"))
                            {
                                ExportSearchEMLXFolderAdd(item);
                            }
                            else if (objGS.Type.Equals("MSG File"))
                            {
                                ExportSearchMSGFolderAdd(item);
                            }
                        }
                        else
                        {
                            // subPar is null only for a node without a parent, that is, a root.
                            // The MBOX, EML, EMLX and MSG file branches below require a parent, so
                            // a root of one of those types does nothing on this path.
                            TreeNode subPar = item.Parent;
                            // Builds the output directory by joining m_MainPath and the colon-free
                            // FullPath and trimming each segment. Empty segments get no special
                            // case here: while strDir is still empty they leave it empty, so the
                            // leading backslashes of a UNC m_MainPath are dropped, and later empty
                            // segments add an empty part between separators. For example, C:\Out
                            // and Root\Inbox give C:\Out\Root\Inbox.
                            string[] strArrayDir = (Kernel_Email_Converter.m_MainPath + "\\" + item.FullPath.Replace(":", "")).Split(new char[] { '\\' });
                            string strDir = "";
                            foreach (string _str in strArrayDir)
                            {
                                if (strDir.Equals(""))
                                {
                                    strDir = _str.Trim();
                                }
                                else
                                {
                                    strDir = strDir + "\\" + _str.Trim();
                                }
                            }
                            // The result passes through funToMakeDirAcceptable before any branch
                            // uses it, whether as the PST output directory, as the
                            // strToCreateDirectory argument or as the MBOX folder target.
                            strDir = funToMakeDirAcceptable(strDir);

                            // id names the output set returned by strToCreateDirectory. It stays
                            // empty unless the omit-structure option is on, and it is passed to
                            // whichever save method runs.
                            string id = "";
                            // An OST/PST node outside state 1 reads only the messages directly in
                            // that folder, not its subfolders. The store is opened fresh for this
                            // node.
                            if (objGS.Type.Equals("OST/PST"))
                            {
                                try
                                {
                                    // The open store is kept in the m_PS field. The fallback below
                                    // disposes and reopens it, and m_PS is set to null after any
                                    // failure and once more after all roots are done.
                                    m_PS = PersonalStorage.FromFile(objGS.Path);
                                    FolderInfo folderInfo = null;
                                    // If the id is not found, folderInfo stays null and
                                    // GetContents throws a NullReferenceException. That message
                                    // does not match the test below, so the folder is logged and
                                    // skipped.
                                    m_PS.TryToGetFolderById(objGS.Id, out folderInfo);
                                    try
                                    {
                                        MessageInfoCollection listOfMessageInfo = folderInfo.GetContents();
                                        // FunToExtractEmailPstMIC receives the output directory,
                                        // the folder's FolderIdGetSet in both of its second and
                                        // third parameters, the message list and false.
                                        FunToExtractEmailPstMIC(strDir, objGS, objGS, listOfMessageInfo, false);
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n__\n\n\n");
                                        // Only this exact message triggers the fallback. The open
                                        // store is disposed, the file is opened again with a
                                        // second FromFile argument of false, the folder is looked
                                        // up again, and its message entry ids are listed with
                                        // FindMessages and handed to FunToExtractEmailPstMID. Any
                                        // other message is only logged.
                                        if (ex.Message.Equals("Could not read messages in folder"))
                                        {
                                            if (m_PS != null)
                                            {
                                                m_PS.Dispose();
                                            }
                                            else
                                            {
                                                m_PS = null;
                                            }
                                            m_PS = PersonalStorage.FromFile(objGS.Path, false);
                                            m_PS.TryToGetFolderById(objGS.Id, out FolderInfo pFolderInfo);
                                            // If the second lookup also fails, pFolderInfo is null
                                            // and this line throws into the catch of this branch,
                                            // which logs it and clears m_PS.
                                            IList<String> pListOfMessageID = m_PS.FindMessages(pFolderInfo.EntryIdString);
                                            FunToExtractEmailPstMID(strDir, objGS, objGS, pListOfMessageID, false);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any failure to open or read the store drops the m_PS
                                    // reference. Both branches of the message test log the same
                                    // way: the message and stack trace go to WriteLog, and when
                                    // m_BoolLogReport is set a short entry without the stack trace
                                    // goes to WriteLogOuter.
                                    m_PS = null;
                                    if (ex.Message.Contains("is not supported by now") || ex.Message == "Unable to read beyond the end of the stream." || ex.Message.Contains("Invalid"))
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                        }

                                    }
                                    else
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                        }

                                    }
                                }
                            }



                            else if (objGS.Type.Equals("EML Folder"))
                            {
                                // For loose-file folders the label switches from the tree path to
                                // the folder's path on disk.
                                labelMigratingFolder.Invoke((Action)(() => { labelMigratingFolder.Text = objGS.Path; }));
                                labelMigratingFolder.Invoke((Action)(() => { toolTip1.SetToolTip(this.labelMigratingFolder, objGS.Path); }));
                                // id is set again to empty so that, without the omit-structure
                                // option, no output id is carried into the save logic.
                                id = "";
                                // Only files with this extension directly in the folder are
                                // listed; Directory.GetFiles with a pattern does not go into
                                // subfolders.
                                string emlFilter = "*.eml";
                                // funToVerifyLongPath adjusts the path first. If listing still
                                // fails, the catch retries with the extended-length prefixes.
                                string dirPath = funToVerifyLongPath(objGS.Path);
                                string[] DirInfo = null;
                                try
                                {
                                    DirInfo = Directory.GetFiles(dirPath, emlFilter);
                                }
                                catch (Exception)
                                {
                                    // Retries with Windows extended-length path syntax. A UNC path
                                    // loses its leading backslashes and gains \\?\UNC\, so
                                    // \\srv\mail becomes \\?\UNC\srv\mail. A drive path gains
                                    // \\?\, so C:\mail becomes \\?\C:\mail. A path that already
                                    // starts with \\?\ is left as it is.
                                    if ((dirPath.StartsWith(@"\\") && !dirPath.StartsWith(@"\\?\")))
                                    {
                                        dirPath = dirPath.TrimStart(new char[] { '\\' });
                                        dirPath = @"\\?\UNC\" + dirPath;
                                    }
                                    if (dirPath.Contains(@":"))
                                    {
                                        if (!dirPath.StartsWith(@"\\?\"))
                                        {
                                            dirPath = @"\\?\" + dirPath;
                                        }
                                    }

                                    // A second failure is not caught here. It reaches the
                                    // outermost catch of ExtractEmails, which logs it and ends the
                                    // whole run without any status message.
                                    DirInfo = Directory.GetFiles(dirPath, emlFilter);
                                }
                                // iTotal is the number of files listed. It is the bar's maximum
                                // and the denominator in the item label, and it is passed to
                                // strToCreateDirectory.
                                int iTotal = DirInfo.Length;
                                if (ExtractEmailAddresses.m_BoolOmitStructure)
                                {
                                    // The output set is created before any file is read, so it
                                    // exists even when the folder holds no matching files.
                                    id = strToCreateDirectory(strDir, iTotal);
                                }
                                // i counts files from 1, so the label reads 1 of N for the first
                                // file and the bar reaches N on the last. It advances for every
                                // file, including files that fail to load.
                                int i = 1;
                                progressBar1.Invoke((Action)(() => { progressBar1.Maximum = iTotal; }));
                                // size totals the bytes of the files counted in this folder, and
                                // it is added to the usage counter only after the loop. maxSize is
                                // the fixed cap tested in free and expired modes.
                                long size = 0;
                                long maxSize = 268435456000;
                                foreach (string filePath in DirInfo)
                                {
                                    try
                                    {
                                        string fileName = funToVerifyLongPath(filePath);
                                        // In free or expired mode the loop stops once this
                                        // folder's bytes plus the stored free usage reach maxSize.
                                        // The test runs before the current file is added, so the
                                        // file that crosses the cap is still read. For example,
                                        // with m_UsedSizeFree at maxSize - 10 and a first file of
                                        // 50 bytes, 0 + maxSize - 10 is below the cap, so the file
                                        // is read and size becomes 50. At the next file 50 +
                                        // maxSize - 10 reaches the cap and the loop breaks.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            if ((size + CForLaunchUp.m_UsedSizeFree) >= maxSize)
                                            {
                                                break;
                                            }
                                        }
                                        // The file's length is counted before the message is
                                        // loaded, so a file that later fails to parse still adds
                                        // to size and to the usage counter.
                                        FileInfo fi = new FileInfo(fileName);
                                        size = size + (int)fi.Length;
                                        // The progress updates sit in their own empty catch, so a
                                        // failed UI call never stops the file from being read.
                                        try
                                        {
                                            progressBar1.Invoke((Action)(() => { progressBar1.Value = i; }));
                                            label1.Invoke((Action)(() => { this.label1.Text = "Extracting item No.- " + i + " of " + iTotal; }));
                                        }
                                        catch (Exception)
                                        {

                                        }

                                        // The EML load options set PreserveTnefAttachments before
                                        // MapiMessage.Load, and the path passes through
                                        // funToReturnLongPathValid first.
                                        EmlLoadOptions emlLoadOptions = new EmlLoadOptions();
                                        emlLoadOptions.PreserveTnefAttachments = true;
                                        MapiMessage msg = MapiMessage.Load(funToReturnLongPathValid(fileName), emlLoadOptions);

                                        // The MAPI message class decides how addresses are read.
                                        // Equals is case-sensitive, so both IPM.Note and IPM.NOTE
                                        // are listed. Classes that match no branch, including
                                        // other spellings of IPM.Note, reach the final else, which
                                        // also handles the item as mail.
                                        string messageClass = (msg).MessageClass;


                                         if (messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE") || messageClass.Equals("IPM.Post"))
                                        {
                                            // GetEmailFromMapimessage takes the whole message and
                                            // fills the mail address collections itself.
                                            MapiMessage mapiMessage = (MapiMessage)msg;

                                            GetEmailFromMapimessage(mapiMessage);
                                        }
                                        else if (messageClass.Equals("IPM.Contact"))
                                        {
                                            // Contacts are read only when m_BoolContact is set.
                                            // When it is not set, a contact is skipped entirely
                                            // rather than falling through to the mail handling in
                                            // the final else.
                                            if (m_BoolContact)
                                            {
                                                // ToMapiMessageItem converts the message to its
                                                // typed item. If the result is not a MapiContact the
                                                // cast throws, and the per-file catch logs the file.
                                                MapiContact mapiMessage = (MapiContact)msg.ToMapiMessageItem();

                                                // Each of the three contact address slots has its
                                                // own try, so a failure reading one slot still lets
                                                // the other two be read. Null addresses are skipped,
                                                // and each address found is added under the Contact
                                                // category.
                                                try
                                                {
                                                    string email1AdTemp = mapiMessage.ElectronicAddresses.Email1.EmailAddress;
                                                    if (email1AdTemp != null)
                                                    {
                                                        add_address_to_list(email1AdTemp, "Contact");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    // The second slot is read independently of the
                                                    // first; an exception in the first slot's try does
                                                    // not stop this one.
                                                    string email2AdTemp = mapiMessage.ElectronicAddresses.Email2.EmailAddress;
                                                    if (email2AdTemp != null)
                                                    {
                                                        add_address_to_list(email2AdTemp, "Contact");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    // The third slot follows the same pattern, so a
                                                    // contact yields between zero and three addresses.
                                                    string email3AdTemp = mapiMessage.ElectronicAddresses.Email3.EmailAddress;
                                                    if (email3AdTemp != null)
                                                    {
                                                        add_address_to_list(email3AdTemp, "Contact");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                            }
                                        }
                                        else if (messageClass.Equals("IPM.DistList"))
                                        {
                                            // Distribution lists use the same m_BoolContact flag,
                                            // and their members are filed under Contact as well.
                                            // One try covers the whole member loop, so an
                                            // exception stops the remaining members of that list.
                                            if (m_BoolContact)
                                            {
                                                MapiDistributionList mapiMessage = (MapiDistributionList)msg.ToMapiMessageItem();
                                                try
                                                {
                                                    if (mapiMessage.Members.Count > 0)
                                                    {
                                                        // Members with a null address are skipped; the Count
                                                        // test only avoids entering the loop on an empty
                                                        // list.
                                                        foreach (MapiDistributionListMember email in mapiMessage.Members)
                                                        {
                                                            if (email.EmailAddress != null)
                                                            {
                                                                add_address_to_list(email.EmailAddress, "Contact");

                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Task"))
                                        {
                                            // Tasks add the task users' attendees first and then
                                            // the regular recipients, each list in a separate try,
                                            // all under the Task category. The same address can be
                                            // passed more than once, and add_address_to_list
                                            // decides what happens with repeats.
                                            if (m_BoolTask)
                                            {
                                                MapiTask mapiMessage = (MapiTask)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Users.Attendees)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Task");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                                try
                                                {
                                                    // The recipient list is read even if the attendee
                                                    // list failed, because each has its own try.
                                                    foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Task");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Appointment") || messageClass.StartsWith("IPM.Schedule"))
                                        {
                                            // Appointments, and every class starting with
                                            // IPM.Schedule such as meeting requests and responses,
                                            // are read here when m_BoolCalendar is set. Three
                                            // sources are read in separate tries: the organizer,
                                            // the recipients and the appointment attendees, each
                                            // filed under Calendar.
                                            if (m_BoolCalendar)
                                            {
                                                MapiCalendar mapiMessage = (MapiCalendar)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    // An organizer with a null address is skipped. An
                                                    // exception while reading it, for example when
                                                    // Organizer itself is null, is logged without
                                                    // stopping the two lists that follow.
                                                    string organizerEmail = mapiMessage.Organizer.EmailAddress;
                                                    if (organizerEmail != null)
                                                    {
                                                        add_address_to_list(organizerEmail, "Calendar");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Calendar");

                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    // The attendee list is read last and on its own, so
                                                    // addresses already taken from Recipients can be
                                                    // passed again here.
                                                    foreach (MapiRecipient mr in mapiMessage.Attendees.AppointmentRecipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Calendar");

                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Activity"))
                                        {
                                            // Journal entries, class IPM.Activity, add only
                                            // recipients whose type is MAPI_BCC. All other
                                            // recipient types are ignored, and the whole list
                                            // shares one try.
                                            if (m_BoolJournal)
                                            {
                                                MapiJournal mapiMessage = (MapiJournal)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    if (mapiMessage.Recipients.Count > 0)
                                                    {
                                                        foreach (MapiRecipient email in mapiMessage.Recipients)
                                                        {
                                                            if (email.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                            {
                                                                string emailReci = email.EmailAddress;
                                                                if (emailReci != null)
                                                                {
                                                                    add_address_to_list(emailReci, "Journal");

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other class is handled like mail. msg is already
                                            // declared as MapiMessage, so this cast cannot fail.
                                            MapiMessage mapiMessage = (MapiMessage)msg;
                                            GetEmailFromMapimessage(mapiMessage);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure anywhere in one file is logged, and the loop
                                        // moves on to the next file, so one bad file never ends
                                        // the folder.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                        }
                                    }
                                    // The counter advances whether the file succeeded or failed,
                                    // which keeps the bar and label in step with the files listed.
                                    i = (i + 1);
                                }
                                // After the loop the folder's byte total is added to the counter
                                // for the current mode. Paid mode adds to m_UsedSize and writes it
                                // as value v12 under both m_LMkey and m_CUkey. Free or expired
                                // mode adds to m_UsedSizeFree and writes value v7 under m_LMkey
                                // only. In both cases the number is turned into text and encrypted
                                // with AesOperation before writing.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            // The in-memory counter is raised before encryption
                                            // and the registry writes. If a write fails, the
                                            // counter stays raised in memory while the stored
                                            // value is unchanged, and the error is only logged.
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + size;
                                            string tempBuffKey = CForLaunchUp.m_UsedSize.ToString();
                                            tempBuffKey = AesOperation.Encrypt(tempBuffKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            m_LMkey.SetValue("v12", tempBuffKey);
                                            m_CUkey.SetValue("v12", tempBuffKey);
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A zero total, as from an empty folder, leaves the counter
                                    // and the registry untouched.
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            // The free counter read at every cap test above is
                                            // raised only here, after the loop, so the cap for the
                                            // next folder includes this folder's bytes.
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + size;
                                            string tempBuffKey = CForLaunchUp.m_UsedSizeFree.ToString();
                                            tempBuffKey = AesOperation.Encrypt(tempBuffKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            m_LMkey.SetValue("v7", tempBuffKey);
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                            }
                                        }
                                    }
                                }
                                // Saving happens once per folder, after all files, using the id
                                // from strToCreateDirectory. Only the exact string outlook selects
                                // save_email_addressescsv; any other m_SaveFormat value uses
                                // save_email_addresses.
                                if (ExtractEmailAddresses.m_BoolOmitStructure)
                                {
                                    if (m_SaveFormat == "outlook")
                                    {
                                        save_email_addressescsv(id);
                                    }
                                    else
                                    {
                                        save_email_addresses(id);
                                    }
                                }
                            }


                            else if (objGS.Type.Equals("EMLX Folder"))
                            {
                                // EMLX folders follow the same steps as EML folders: label,
                                // listing with the extended-length retry, per-file size cap, class
                                // dispatch, usage accounting and per-folder save.
                                labelMigratingFolder.Invoke((Action)(() => { labelMigratingFolder.Text = objGS.Path; }));
                                labelMigratingFolder.Invoke((Action)(() => { toolTip1.SetToolTip(this.labelMigratingFolder, objGS.Path); }));
                                id = "";
                                // Only the extension filter differs in the listing, and a failure
                                // on the retry still reaches the outermost catch.
                                string emlFilter = "*.emlx";
                                string dirPath = funToVerifyLongPath(objGS.Path);
                                string[] DirInfo = null;
                                try
                                {
                                    DirInfo = Directory.GetFiles(dirPath, emlFilter);
                                }
                                catch (Exception)
                                {
                                    if ((dirPath.StartsWith(@"\\") && !dirPath.StartsWith(@"\\?\")))
                                    {
                                        dirPath = dirPath.TrimStart(new char[] { '\\' });
                                        dirPath = @"\\?\UNC\" + dirPath;
                                    }
                                    if (dirPath.Contains(@":"))
                                    {
                                        if (!dirPath.StartsWith(@"\\?\"))
                                        {
                                            dirPath = @"\\?\" + dirPath;
                                        }
                                    }

                                    DirInfo = Directory.GetFiles(dirPath, emlFilter);
                                }
                                // As in the EML branch, the file count sizes the bar and the
                                // output set before any file is read.
                                int iTotal = DirInfo.Length;
                                if (ExtractEmailAddresses.m_BoolOmitStructure)
                                {
                                    id = strToCreateDirectory(strDir, iTotal);
                                }
                                int i = 1;
                                progressBar1.Invoke((Action)(() => { progressBar1.Maximum = iTotal; }));
                                long size = 0;
                                long maxSize = 268435456000;
                                foreach (string filePath in DirInfo)
                                {
                                    try
                                    {
                                        string fileName = funToVerifyLongPath(filePath);
                                        // The free-mode cap is tested against the stored free
                                        // usage plus this folder's running total, before the
                                        // current file's bytes are added.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            if ((size + CForLaunchUp.m_UsedSizeFree) >= maxSize)
                                            {
                                                break;
                                            }
                                        }
                                        FileInfo fi = new FileInfo(fileName);
                                        // Bytes are counted before parsing, so files that fail to
                                        // load still count toward usage.
                                        size = size + (int)fi.Length;
                                        try
                                        {
                                            progressBar1.Invoke((Action)(() => { progressBar1.Value = i; }));
                                            label1.Invoke((Action)(() => { this.label1.Text = "Extracting item No.- " + i + " of " + iTotal; }));
                                        }
                                        catch (Exception)
                                        {

                                        }

                                        // EMLX files load with EmlxLoadOptions and
                                        // PreserveEmbeddedMessageFormat set, instead of the EML
                                        // options.
                                        EmlxLoadOptions emlLoadOptions = new EmlxLoadOptions();
                                        emlLoadOptions.PreserveEmbeddedMessageFormat = true;
                                        MapiMessage msg = MapiMessage.Load(funToReturnLongPathValid(fileName), emlLoadOptions);

                                        // From here the class dispatch matches the EML branch.
                                        // Mail and unmatched classes go to
                                        // GetEmailFromMapimessage, and typed items are read only
                                        // when their option flag is set.
                                        string messageClass = msg.MessageClass;

                                         if (messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE") || messageClass.Equals("IPM.Post"))
                                        {
                                            MapiMessage mapiMessage = (MapiMessage)msg;

                                            GetEmailFromMapimessage(mapiMessage);

                                        }
                                        else if (messageClass.Equals("IPM.Contact"))
                                        {
                                            // The m_BoolContact gate and the three separate slot
                                            // tries behave as in the EML branch.
                                            if (m_BoolContact)
                                            {
                                                MapiContact mapiMessage = (MapiContact)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    string email1AdTemp = mapiMessage.ElectronicAddresses.Email1.EmailAddress;
                                                    if (email1AdTemp != null)
                                                    {
                                                        add_address_to_list(email1AdTemp, "Contact");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    string email2AdTemp = mapiMessage.ElectronicAddresses.Email2.EmailAddress;
                                                    if (email2AdTemp != null)
                                                    {
                                                        add_address_to_list(email2AdTemp, "Contact");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    string email3AdTemp = mapiMessage.ElectronicAddresses.Email3.EmailAddress;
                                                    if (email3AdTemp != null)
                                                    {
                                                        add_address_to_list(email3AdTemp, "Contact");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                            }
                                        }
                                        else if (messageClass.Equals("IPM.DistList"))
                                        {
                                            // Distribution list members are filed under Contact,
                                            // with one try for the whole member list.
                                            if (m_BoolContact)
                                            {
                                                MapiDistributionList mapiMessage = (MapiDistributionList)msg.ToMapiMessageItem();
                                                try
                                                {
                                                    if (mapiMessage.Members.Count > 0)
                                                    {
                                                        foreach (MapiDistributionListMember email in mapiMessage.Members)
                                                        {
                                                            if (email.EmailAddress != null)
                                                            {
                                                                add_address_to_list(email.EmailAddress, "Contact");

                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Task"))
                                        {
                                            // Task attendees and recipients are filed under Task,
                                            // each list in its own try.
                                            if (m_BoolTask)
                                            {
                                                MapiTask mapiMessage = (MapiTask)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Users.Attendees)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Task");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Task");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Appointment") || messageClass.StartsWith("IPM.Schedule"))
                                        {
                                            // Organizer, recipients and appointment attendees are
                                            // filed under Calendar when m_BoolCalendar is set.
                                            if (m_BoolCalendar)
                                            {
                                                MapiCalendar mapiMessage = (MapiCalendar)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    string organizerEmail = mapiMessage.Organizer.EmailAddress;
                                                    if (organizerEmail != null)
                                                    {
                                                        add_address_to_list(organizerEmail, "Calendar");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Calendar");

                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Attendees.AppointmentRecipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Calendar");

                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Activity"))
                                        {
                                            // Only BCC recipients are filed, under Journal.
                                            if (m_BoolJournal)
                                            {
                                                MapiJournal mapiMessage = (MapiJournal)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    if (mapiMessage.Recipients.Count > 0)
                                                    {
                                                        foreach (MapiRecipient email in mapiMessage.Recipients)
                                                        {
                                                            if (email.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                            {
                                                                string emailReci = email.EmailAddress;
                                                                if (emailReci != null)
                                                                {
                                                                    add_address_to_list(emailReci, "Journal");

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The fallback cast cannot fail, because msg is
                                            // declared as MapiMessage.
                                            MapiMessage mapiMessage = (MapiMessage)msg;
                                            GetEmailFromMapimessage(mapiMessage);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // Per-file errors are logged and the next file is tried.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                        }
                                    }
                                    i = (i + 1);
                                }
                                // The usage accounting matches the EML branch: v12 under both keys
                                // in paid mode, v7 under m_LMkey in free or expired mode, and
                                // nothing when size is zero.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + size;
                                            string tempBuffKey = CForLaunchUp.m_UsedSize.ToString();
                                            tempBuffKey = AesOperation.Encrypt(tempBuffKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            m_LMkey.SetValue("v12", tempBuffKey);
                                            m_CUkey.SetValue("v12", tempBuffKey);
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + size;
                                            string tempBuffKey = CForLaunchUp.m_UsedSizeFree.ToString();
                                            tempBuffKey = AesOperation.Encrypt(tempBuffKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            m_LMkey.SetValue("v7", tempBuffKey);
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                            }
                                        }
                                    }
                                }
                                // The per-folder save runs only with the omit-structure option,
                                // and the format string chooses the writer.
                                if (ExtractEmailAddresses.m_BoolOmitStructure)
                                {
                                    if (m_SaveFormat == "outlook")
                                    {
                                        save_email_addressescsv(id);
                                    }
                                    else
                                    {
                                        save_email_addresses(id);
                                    }
                                }
                            }
                            else if (objGS.Type.Equals("MSG Folder"))
                            {
                                // MSG folders repeat the EML folder steps with the *.msg filter
                                // and default MsgLoadOptions. id is not reset here, but it was
                                // already set to empty for this node before the type tests.
                                labelMigratingFolder.Invoke((Action)(() => { labelMigratingFolder.Text = objGS.Path; }));
                                labelMigratingFolder.Invoke((Action)(() => { toolTip1.SetToolTip(this.labelMigratingFolder, objGS.Path); }));
                                string emlFilter = "*.msg";
                                string dirPath = funToVerifyLongPath(objGS.Path);
                                string[] DirInfo = null;
                                try
                                {
                                    DirInfo = Directory.GetFiles(dirPath, emlFilter);
                                }
                                catch (Exception)
                                {
                                    if ((dirPath.StartsWith(@"\\") && !dirPath.StartsWith(@"\\?\")))
                                    {
                                        dirPath = dirPath.TrimStart(new char[] { '\\' });
                                        dirPath = @"\\?\UNC\" + dirPath;
                                    }
                                    if (dirPath.Contains(@":"))
                                    {
                                        if (!dirPath.StartsWith(@"\\?\"))
                                        {
                                            dirPath = @"\\?\" + dirPath;
                                        }
                                    }

                                    // As in the other folder branches, a second listing failure
                                    // ends the entire run through the outermost catch.
                                    DirInfo = Directory.GetFiles(dirPath, emlFilter);
                                }
                                int iTotal = DirInfo.Length;
                                if (ExtractEmailAddresses.m_BoolOmitStructure)
                                {
                                    // With the omit-structure option, the output set for this
                                    // folder is created from strDir and the file count.
                                    id = strToCreateDirectory(strDir, iTotal);
                                }
                                int i = 1;
                                progressBar1.Invoke((Action)(() => { progressBar1.Maximum = iTotal; }));
                                long size = 0;
                                long maxSize = 268435456000;
                                foreach (string filePath in DirInfo)
                                {
                                    try
                                    {
                                        string fileName = funToVerifyLongPath(filePath);
                                        // Once the free-mode cap is reached, no further files are
                                        // read, but the files already read still count toward the
                                        // total written after the loop.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            if ((size + CForLaunchUp.m_UsedSizeFree) >= maxSize)
                                            {
                                                break;
                                            }
                                        }
                                        FileInfo fi = new FileInfo(fileName);
                                        // The length is added before the load, so unreadable MSG
                                        // files still count.
                                        size = size + (int)fi.Length;
                                        try
                                        {
                                            progressBar1.Invoke((Action)(() => { progressBar1.Value = i; }));
                                            label1.Invoke((Action)(() => { this.label1.Text = "Extracting item No.- " + i + " of " + iTotal; }));
                                        }
                                        catch (Exception)
                                        {

                                        }

                                        // MSG files load with MsgLoadOptions left at their
                                        // defaults.
                                        MsgLoadOptions emlLoadOptions = new MsgLoadOptions();
                                        MapiMessage msg = MapiMessage.Load(funToReturnLongPathValid(fileName), emlLoadOptions);

                                        // The class dispatch below mirrors the EML branch.
                                        string messageClass = msg.MessageClass;

                                         if (messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE") || messageClass.Equals("IPM.Post"))
                                        {
                                            MapiMessage mapiMessage = (MapiMessage)msg;

                                            GetEmailFromMapimessage(mapiMessage);
                                        }
                                        else if (messageClass.Equals("IPM.Contact"))
                                        {
                                            // Contact slots are read only with m_BoolContact, each
                                            // slot in its own try.
                                            if (m_BoolContact)
                                            {
                                                MapiContact mapiMessage = (MapiContact)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    string email1AdTemp = mapiMessage.ElectronicAddresses.Email1.EmailAddress;
                                                    if (email1AdTemp != null)
                                                    {
                                                        add_address_to_list(email1AdTemp, "Contact");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    string email2AdTemp = mapiMessage.ElectronicAddresses.Email2.EmailAddress;
                                                    if (email2AdTemp != null)
                                                    {
                                                        add_address_to_list(email2AdTemp, "Contact");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    string email3AdTemp = mapiMessage.ElectronicAddresses.Email3.EmailAddress;
                                                    if (email3AdTemp != null)
                                                    {
                                                        add_address_to_list(email3AdTemp, "Contact");
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                            }
                                        }
                                        else if (messageClass.Equals("IPM.DistList"))
                                        {
                                            // Distribution list members are filed under Contact,
                                            // gated by the same flag.
                                            if (m_BoolContact)
                                            {
                                                MapiDistributionList mapiMessage = (MapiDistributionList)msg.ToMapiMessageItem();
                                                try
                                                {
                                                    if (mapiMessage.Members.Count > 0)
                                                    {
                                                        foreach (MapiDistributionListMember email in mapiMessage.Members)
                                                        {
                                                            if (email.EmailAddress != null)
                                                            {
                                                                add_address_to_list(email.EmailAddress, "Contact");


                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Task"))
                                        {
                                            // Task users' attendees, then recipients, are filed
                                            // under Task.
                                            if (m_BoolTask)
                                            {
                                                MapiTask mapiMessage = (MapiTask)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Users.Attendees)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Task");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Task");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Appointment") || messageClass.StartsWith("IPM.Schedule"))
                                        {
                                            // Calendar items add the organizer, recipients and
                                            // attendees in three separate tries.
                                            if (m_BoolCalendar)
                                            {
                                                MapiCalendar mapiMessage = (MapiCalendar)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    string organizerEmail = mapiMessage.Organizer.EmailAddress;
                                                    if (organizerEmail != null)
                                                    {
                                                        add_address_to_list(organizerEmail, "Calendar");

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Calendar");

                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }

                                                try
                                                {
                                                    foreach (MapiRecipient mr in mapiMessage.Attendees.AppointmentRecipients)
                                                    {
                                                        if (mr.EmailAddress != null)
                                                        {
                                                            add_address_to_list(mr.EmailAddress, "Calendar");

                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (messageClass.Equals("IPM.Activity"))
                                        {
                                            // Journal items contribute only their BCC recipients.
                                            if (m_BoolJournal)
                                            {
                                                MapiJournal mapiMessage = (MapiJournal)msg.ToMapiMessageItem();

                                                try
                                                {
                                                    if (mapiMessage.Recipients.Count > 0)
                                                    {
                                                        foreach (MapiRecipient email in mapiMessage.Recipients)
                                                        {
                                                            if (email.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                            {
                                                                string emailReci = email.EmailAddress;
                                                                if (emailReci != null)
                                                                {
                                                                    add_address_to_list(emailReci, "Journal");

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Unmatched classes are handled as mail through the
                                            // same fallback as the other branches.
                                            MapiMessage mapiMessage = (MapiMessage)msg;
                                            GetEmailFromMapimessage(mapiMessage);
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // A bad MSG file is logged, and the loop continues with
                                        // the next file.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                        }
                                    }
                                    i = (i + 1);
                                }

                                // The usage accounting is the same as in the other folder
                                // branches.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + size;
                                            string tempBuffKey = CForLaunchUp.m_UsedSize.ToString();
                                            tempBuffKey = AesOperation.Encrypt(tempBuffKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            m_LMkey.SetValue("v12", tempBuffKey);
                                            m_CUkey.SetValue("v12", tempBuffKey);
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (size > 0)
                                    {
                                        try
                                        {
                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + size;
                                            string tempBuffKey = CForLaunchUp.m_UsedSizeFree.ToString();
                                            tempBuffKey = AesOperation.Encrypt(tempBuffKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                            m_LMkey.SetValue("v7", tempBuffKey);
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                            }
                                        }
                                    }
                                }
                                // With the omit-structure option, this folder's addresses are
                                // saved in the selected format.
                                if (ExtractEmailAddresses.m_BoolOmitStructure)
                                {
                                    if (m_SaveFormat == "outlook")
                                    {
                                        save_email_addressescsv(id);
                                    }
                                    else
                                    {
                                        save_email_addresses(id);
                                    }
                                }
                            }
                            else if (objGS.Type == "MBOX Root Folder" || objGS.Type == "MBOX Folder")
                            {
                                // On this path MBOX folders receive the directory built at the top
                                // of the non-state-1 branch, whose handling of empty segments
                                // differs from the state-1 MBOX branch.
                                ExportMBOXFolderAdd(strDir, objGS.Path);
                            }
                            else if (subPar != null && objGS.Type.Equals("MBOX File"))
                            {
                                // MBOX files are licence-checked per node: paid mode uses
                                // funToValidateLicense and free or expired mode uses
                                // funToValidateLicenseFree, both with RootID twice. continue here
                                // skips only this node and moves to the next entry in
                                // listOfTreeNodes.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (objGS.Type.Equals("MBOX File") && !funToValidateLicense(objGS.RootID, objGS.RootID))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (objGS.Type.Equals("MBOX File"))
                                    {
                                        if (!funToValidateLicenseFree(objGS.RootID, objGS.RootID))
                                        {
                                            continue;
                                        }
                                    }
                                }
                                // The label shows the MBOX file's path on disk while its messages
                                // are read.
                                labelMigratingFolder.Invoke((Action)(() => { labelMigratingFolder.Text = objGS.Path; }));
                                labelMigratingFolder.Invoke((Action)(() => { toolTip1.SetToolTip(this.labelMigratingFolder, objGS.Path); }));
                                // funToReadMBOX loads the whole file into a list of MailMessage
                                // objects before any of them is examined, and the list's count
                                // sizes the bar and the output set.
                                List<MailMessage> msgCol = funToReadMBOX(objGS.Path);
                                int iCount = msgCol.Count;
                                // The last path segment is taken, then the text after its last
                                // dot, and that text is appended to strDir. For example,
                                // C:\mail\Inbox.mbox gives Inbox.mbox, then mbox, so strDir gains
                                // \mbox; a file name with no dot is used whole.
                                string fileName = @objGS.Path.Split(new char[] { '\\' })[@objGS.Path.Split(new char[] { '\\' }).Length - 1];
                                fileName = @fileName.Split(new char[] { '.' })[@fileName.Split(new char[] { '.' }).Length - 1];
                                strDir = strDir + "\\" + fileName;
                                // The output set is created even for an empty file, but the save
                                // below runs only when at least one message was read.
                                if (ExtractEmailAddresses.m_BoolOmitStructure)
                                {
                                    id = strToCreateDirectory(strDir, iCount);
                                }
                                if (iCount > 0)
                                {
                                    // Unlike the folder branches, i starts at 0 here, so the first
                                    // message shows as 0 of N and the bar tops out at N - 1.
                                    int i = 0;
                                    progressBar1.Invoke((Action)(() => { progressBar1.Maximum = iCount; }));
                                    foreach (MailMessage item2 in msgCol)
                                    {
                                        try
                                        {
                                            // The stop flag is checked for each MBOX message,
                                            // whereas the loose-file folder loops do not check it.
                                            if (m_bool)
                                            {
                                                break;
                                            }
                                            try
                                            {
                                                progressBar1.Invoke((Action)(() => { progressBar1.Value = i; }));
                                                label1.Invoke((Action)(() => { this.label1.Text = "Extracting item No.- " + i + " of " + iCount; }));
                                            }
                                            catch (Exception)
                                            {

                                            }
                                            
                                            // Each MailMessage is converted with
                                            // MapiMessage.FromMailMessage, so the same class
                                            // dispatch as the file branches can run on it.
                                            MapiMessage msg = MapiMessage.FromMailMessage(item2);
                                            string messageClass = (msg).MessageClass;

                                            // Mail classes, like every unmatched class in the
                                            // final else, go to GetEmailFromMapimessage.
                                            if ((messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE") || messageClass.Equals("IPM.Post")))
                                            {
                                                MapiMessage mapiMessage = (MapiMessage)msg;

                                                GetEmailFromMapimessage(mapiMessage);
                                            }
                                            else if (messageClass.Equals("IPM.Contact"))
                                            {
                                                // Contact slots are read one try per slot, only when
                                                // m_BoolContact is set.
                                                if (m_BoolContact)
                                                {
                                                    MapiContact mapiMessage = (MapiContact)msg.ToMapiMessageItem();

                                                    try
                                                    {
                                                        string email1AdTemp = mapiMessage.ElectronicAddresses.Email1.EmailAddress;
                                                        if (email1AdTemp != null)
                                                        {
                                                            add_address_to_list(email1AdTemp, "Contact");

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }

                                                    try
                                                    {
                                                        string email2AdTemp = mapiMessage.ElectronicAddresses.Email2.EmailAddress;
                                                        if (email2AdTemp != null)
                                                        {
                                                            add_address_to_list(email2AdTemp, "Contact");

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }

                                                    try
                                                    {
                                                        string email3AdTemp = mapiMessage.ElectronicAddresses.Email3.EmailAddress;
                                                        if (email3AdTemp != null)
                                                        {
                                                            add_address_to_list(email3AdTemp, "Contact");
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }

                                                }
                                            }
                                            else if (messageClass.Equals("IPM.DistList"))
                                            {
                                                // Distribution list members are filed under Contact,
                                                // gated by m_BoolContact.
                                                if (m_BoolContact)
                                                {
                                                    MapiDistributionList mapiMessage = (MapiDistributionList)msg.ToMapiMessageItem();
                                                    try
                                                    {
                                                        if (mapiMessage.Members.Count > 0)
                                                        {
                                                            foreach (MapiDistributionListMember email in mapiMessage.Members)
                                                            {
                                                                if (email.EmailAddress != null)
                                                                {
                                                                    add_address_to_list(email.EmailAddress, "Contact");

                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                            else if (messageClass.Equals("IPM.Task"))
                                            {
                                                // Task attendees and recipients are filed under Task
                                                // when m_BoolTask is set.
                                                if (m_BoolTask)
                                                {
                                                    MapiTask mapiMessage = (MapiTask)msg.ToMapiMessageItem();

                                                    try
                                                    {
                                                        foreach (MapiRecipient mr in mapiMessage.Users.Attendees)
                                                        {
                                                            if (mr.EmailAddress != null)
                                                            {
                                                                add_address_to_list(mr.EmailAddress, "Task");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                    try
                                                    {
                                                        foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                        {
                                                            if (mr.EmailAddress != null)
                                                            {
                                                                add_address_to_list(mr.EmailAddress, "Task");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                            else if (messageClass.Equals("IPM.Appointment") || messageClass.StartsWith("IPM.Schedule"))
                                            {
                                                // The organizer, recipients and attendees of
                                                // calendar items are filed under Calendar.
                                                if (m_BoolCalendar)
                                                {
                                                    MapiCalendar mapiMessage = (MapiCalendar)msg.ToMapiMessageItem();

                                                    try
                                                    {
                                                        string organizerEmail = mapiMessage.Organizer.EmailAddress;
                                                        if (organizerEmail != null)
                                                        {
                                                            add_address_to_list(organizerEmail, "Calendar");

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }

                                                    try
                                                    {
                                                        foreach (MapiRecipient mr in mapiMessage.Recipients)
                                                        {
                                                            if (mr.EmailAddress != null)
                                                            {
                                                                add_address_to_list(mr.EmailAddress, "Calendar");

                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }

                                                    try
                                                    {
                                                        foreach (MapiRecipient mr in mapiMessage.Attendees.AppointmentRecipients)
                                                        {
                                                            if (mr.EmailAddress != null)
                                                            {
                                                                add_address_to_list(mr.EmailAddress, "Calendar");

                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                            else if (messageClass.Equals("IPM.Activity"))
                                            {
                                                // Only BCC recipients of journal items are filed,
                                                // under Journal.
                                                if (m_BoolJournal)
                                                {
                                                    MapiJournal mapiMessage = (MapiJournal)msg.ToMapiMessageItem();

                                                    try
                                                    {
                                                        if (mapiMessage.Recipients.Count > 0)
                                                        {
                                                            foreach (MapiRecipient email in mapiMessage.Recipients)
                                                            {
                                                                if (email.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                                {
                                                                    string emailReci = email.EmailAddress;
                                                                    if (emailReci != null)
                                                                    {
                                                                        add_address_to_list(emailReci, "Journal");

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                MapiMessage mapiMessage = (MapiMessage)msg;
                                                GetEmailFromMapimessage(mapiMessage);
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed message is logged, and the loop continues
                                            // with the next message in the list.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                            }
                                        }
                                        i = (i + 1);
                                    }
                                    // MBOX messages add nothing to size or the usage counters;
                                    // only the per-file save follows the loop.
                                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                                    {
                                        if (m_SaveFormat == "outlook")
                                        {
                                            save_email_addressescsv(id);
                                        }
                                        else
                                        {
                                            save_email_addresses(id);
                                        }
                                    }
                                }
                            }
                            else if (subPar != null && objGS.Type.Equals("EML File"))
                            {
                                // Single-file nodes that have a parent go to the same ExportSearch
                                // helpers as in state 1.
                                ExportSearchEMLFolderAdd(item);
                            }
                            else if (subPar != null && objGS.Type.Equals("EMLX File"))
                            {
                                ExportSearchEMLXFolderAdd(item);
                            }
                            else if (subPar != null && objGS.Type.Equals("MSG File"))
                            {
                                ExportSearchMSGFolderAdd(item);
                            }
                        }
                    }
                }
                // The store reference is dropped once all roots are done, whichever branches ran.
                m_PS = null;
                // The final status depends only on the stop flag. When it is set the abort text is
                // shown, otherwise the completion text, and both paths change button1 to Done and
                // fill the bar.
                if (m_bool)
                {

                    label1.Invoke((Action)(() => { this.label1.Text = "Data extraction aborted by the user."; }));
                    button1.Invoke((Action)(() => { this.button1.Text = "Done"; }));
                    try
                    {
                        // When Maximum is still 0, it is raised to 1 before Value is set to it, so
                        // a run that read no files ends at 1 of 1 rather than 0 of 0. The fill
                        // sits in an empty catch so a UI failure cannot undo the status text
                        // already set.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke((Action)(() => { progressBar1.Maximum = 1; }));
                            progressBar1.Invoke((Action)(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                        else
                        {
                            progressBar1.Invoke((Action)(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {

                    // The completion text appears even if some files or folders failed, because
                    // those errors were logged and skipped along the way.
                    label1.Invoke((Action)(() => { this.label1.Text = "Extraction Completed."; }));
                    button1.Invoke((Action)(() => { this.button1.Text = "Done"; }));
                    try
                    {
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke((Action)(() => { progressBar1.Maximum = 1; }));
                            progressBar1.Invoke((Action)(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                        else
                        {
                            progressBar1.Invoke((Action)(() => { progressBar1.Value = progressBar1.Maximum; }));
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                // An escaped exception lands here, and then neither status message is set. The
                // message test picks between two branches that log the same way: the stack trace
                // goes to WriteLog, and a short entry goes to WriteLogOuter when m_BoolLogReport
                // is on.
                if (ex.Message.Contains("is not supported by now") || ex.Message == "Unable to read beyond the end of the stream." || ex.Message.Contains("Invalid"))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                    }

                }
                else
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                    }

                }
            }
            // This block runs after both a normal finish and the outer catch.
            try
            {
                // button2 is enabled only when m_Choosed is exactly Email and the omit-structure
                // option is on.
                if (Kernel_Email_Converter.m_Choosed == "Email" && ExtractEmailAddresses.m_BoolOmitStructure)
                {
                    button2.Invoke((Action)(() => { button2.Enabled = true; }));
                }
                // The registry keys used by the usage counters are closed last, after every usage
                // write in this method. Errors while closing are ignored by the empty catch.
                if (m_LMkey != null)
                {
                    m_LMkey.Close();
                }
                if (m_CUkey != null)
                {
                    m_CUkey.Close();
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
