/*
 * Collects e-mail addresses from .emlx message files, walking a tree of folder nodes in which each
 * node's Tag carries its source path. For each node whose state image is 1 or 2, it lists the
 * folder's .emlx files, loads each one as a MapiMessage and routes it by message class to
 * add_address_to_list under a category such as Contact, Task, Calendar or Journal. Notes and
 * unrecognised classes go to GetEmailFromMapimessage. The shared address lists, the m_bool stop
 * flag and the used-size counters persisted to registry keys are read and written across calls.
 * The second method builds an output root from the node's tree path and passes it to the MSG
 * export routine.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Aspose.Email.Mapi;
using Aspose.Email;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Handles one node's folder and then recurses into its child nodes, appending each child's
        /// last path segment to dDir so the output folders follow the source tree. Every exception
        /// is logged and swallowed. A failure while handling this node's folder also skips its
        /// children, because the recursion sits inside the same try block.
        /// </summary>
        public void ExportRecurseEMLXFolderAdd(string dDir, TreeNode tr)
        {
            // Counts only the bytes of this folder's files; each recursive call keeps its own
            // total. The total drives the size-limit check in the loop and is added to the stored
            // counters after the loop.
            long lProcessedSize = 0;
            try
            {
                // Only nodes in state 1 or 2 have their own folder processed. Children of a node
                // in any other state are still visited by the recursion below.
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    // The Tag must be a FolderIdGetSet; any other object throws
                    // InvalidCastException, which the outer handler logs, ending this branch.
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;
                    // With m_BoolOmitStructure set, each folder gets its own output, so the
                    // address lists and counter are emptied first. Otherwise they keep growing
                    // across every folder visited.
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
                    // Invoke runs the update on the thread that owns the label, so this method can
                    // be called from a thread other than the UI thread.
                    labelMigratingFolder.Invoke(new Action(() =>
                    labelMigratingFolder.Text = objSubNode.Path));
                    labelMigratingFolder.Invoke(new Action(() =>
                    toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path)));
                    string sSavePath = "";
                    string[] fileArray;
                    string wildcard = "*.emlx";
                    string sMigratingSource = funToVerifyLongPath(objSubNode.Path);
                    // The first listing uses the path as returned. On any exception it is retried
                    // once with an extended-length prefix. If the retry also throws, the outer
                    // handler skips this folder and its children.
                    try
                    {
                        fileArray = Directory.GetFiles(sMigratingSource, wildcard);
                    }
                    catch (Exception)
                    {
                        // A UNC path has all its leading backslashes trimmed and is then
                        // re-prefixed. For example, \\server\share\box becomes
                        // \\?\UNC\server\share\box.
                        if (sMigratingSource.StartsWith("\\\\") && !sMigratingSource.StartsWith("\\\\?\\"))
                        {
                            sMigratingSource = sMigratingSource.TrimStart('\\');
                            sMigratingSource = @"\\?\UNC\" + sMigratingSource;
                        }
                        // A drive path such as C:\Mail\Inbox becomes \\?\C:\Mail\Inbox. A UNC path
                        // converted just above already starts with \\?\, so it is not prefixed
                        // twice.
                        if (sMigratingSource.Contains(":") && !sMigratingSource.StartsWith("\\\\?\\"))
                        {
                            sMigratingSource = @"\\?\" + sMigratingSource;
                        }
                        fileArray = Directory.GetFiles(sMigratingSource, wildcard);
                    }
                    int iTotal = fileArray.Length;
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        // sSavePath is only set in per-folder mode; otherwise it stays empty and
                        // no save happens in this call.
                        sSavePath = strToCreateDirectory(dDir, iTotal);
                    }
                    // The progress counter is 1-based, so with a Maximum of iTotal the bar reaches
                    // full on the last file. With zero files the loop body never runs.
                    int i = 1;
                    progressBar1.Invoke(new Action(() =>
                    progressBar1.Maximum = iTotal));
                    foreach (string file in fileArray)
                    {
                        try
                        {
                            string strPath = funToVerifyLongPath(file);
                            // The stop flag is checked before each file. Breaking here still runs
                            // the save and the size update below, so a partial folder is written
                            // and counted.
                            if (m_bool)
                            {
                                break;
                            }
                            if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion))
                            {
                                // The check runs before the current file's size is added, so the
                                // file that carries the total over the threshold is still
                                // processed. For example, if the free counter plus this folder's
                                // total is one byte below the limit, a 5 MB next file is still
                                // read and the stored total ends above the limit.
                                if ((lProcessedSize + CForLaunchUp.m_UsedSizeFree) >= (268435456000))
                                {
                                    break;
                                }
                            }
                            // The size is counted before the file is parsed, so a file that later
                            // fails to load still adds to the processed total.
                            lProcessedSize += (int) new FileInfo(strPath).Length;
                            // A failed progress update is ignored, so it never causes the file
                            // itself to be skipped.
                            try
                            {
                                progressBar1.Invoke(new Action(() =>
                                progressBar1.Value = i));
                                label1.Invoke(new Action(() =>
                                label1.Text = ("Extracting item No.- " + (i.ToString() + (" of " + iTotal.ToString())))));
                            }
                            catch (Exception) { }
                            EmlxLoadOptions emlxLoadOptions = new EmlxLoadOptions();
                            emlxLoadOptions.PreserveEmbeddedMessageFormat = true;
                            // The path is passed through funToReturnLongPathValid before loading.
                            // Load errors fall to the per-file handler, which logs them and moves
                            // to the next file.
                            MapiMessage mapiMessage = MapiMessage.Load(funToReturnLongPathValid(strPath), emlxLoadOptions);
                            string strMessageClass = mapiMessage.MessageClass;
                            // These are exact, case-sensitive matches. A class such as
                            // IPM.Note.SMIME does not match here but reaches the final else
                            // branch, which makes the same GetEmailFromMapimessage call.
                            if (strMessageClass.Equals("IPM.Note") || strMessageClass.Equals("IPM.NOTE") || strMessageClass.Equals("IPM.Post"))
                            {
                                MapiMessage mapiMsg = mapiMessage;
                                GetEmailFromMapimessage(mapiMsg);
                            }
                            else if (strMessageClass.Equals("IPM.Contact"))
                            {
                                // When m_BoolContact is false, contact items add no addresses at
                                // all; they are not passed on to GetEmailFromMapimessage either.
                                if (m_BoolContact)
                                {
                                    // If the converted item is not a MapiContact, the cast throws
                                    // and the per-file handler logs it.
                                    MapiContact mc = (MapiContact) mapiMessage.ToMapiMessageItem();
                                    // Each of the three e-mail slots is read in its own try block,
                                    // so an exception while reading one slot is logged and the
                                    // next slot is still tried.
                                    try
                                    {
                                        string EA2 = mc.ElectronicAddresses.Email1.EmailAddress;
                                        if (EA2 != null)
                                        {
                                            add_address_to_list(EA2, "Contact");
                                        }
                                    }
                                    catch (Exception EX_EMAIL1)
                                    {
                                        // The full log gets the timestamp, message and stack
                                        // trace. The outer report gets only the timestamp and
                                        // message, and only when m_BoolLogReport is set.
                                        WriteLog((DateTime.Now.ToString() + ("___" + (EX_EMAIL1.Message + ("\n" + (EX_EMAIL1.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + EX_EMAIL1.Message + "\n______________________________________\n");
                                        _ = EX_EMAIL1.Message;
                                    }
                                    try
                                    {
                                        string EA3 = mc.ElectronicAddresses.Email2.EmailAddress;
                                        if (EA3 != null)
                                        {
                                            add_address_to_list(EA3, "Contact");
                                        }
                                    }
                                    catch (Exception EX_EMAIL2)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + EX_EMAIL2.Message + "\n" + EX_EMAIL2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + EX_EMAIL2.Message + "\n______________________________________\n");
                                        _ = EX_EMAIL2.Message;
                                    }
                                    try
                                    {
                                        string EA4 = mc.ElectronicAddresses.Email3.EmailAddress;
                                        if (EA4 != null)
                                        {
                                            add_address_to_list(EA4, "Contact");
                                        }
                                    }
                                    catch (Exception EX_EMAIL3)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + EX_EMAIL3.Message + "\n" + EX_EMAIL3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + EX_EMAIL3.Message + "\n______________________________________\n");
                                        _ = EX_EMAIL3.Message;
                                    }
                                }
                            }
                            else if (strMessageClass.Equals("IPM.DistList"))
                            {
                                if (m_BoolContact)
                                {
                                    // Each member with a non-null address is added as Contact. An
                                    // exception partway through stops the remaining members of
                                    // that list only.
                                    MapiDistributionList mdl = (MapiDistributionList)mapiMessage.ToMapiMessageItem();
                                    try
                                    {
                                        if (mdl.Members.Count > 0)
                                        {
                                            foreach (MapiDistributionListMember dmem in mdl.Members)
                                            {
                                                if (dmem.EmailAddress != null)
                                                {
                                                    add_address_to_list(dmem.EmailAddress, "Contact");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        _ = ex.Message;
                                    }
                                }
                            }
                            else if (strMessageClass.Equals("IPM.Task"))
                            {
                                if (m_BoolTask)
                                {
                                    // Attendees and recipients are read in separate try blocks, so
                                    // a failure in one still lets the other be collected. An
                                    // address found in both is passed to add_address_to_list
                                    // twice.
                                    MapiTask mt = (MapiTask)mapiMessage.ToMapiMessageItem();
                                    try
                                    {
                                        foreach (MapiRecipient recipant in mt.Users.Attendees)
                                        {
                                            if (recipant.EmailAddress != null)
                                            {
                                                add_address_to_list(recipant.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        _ = ex.Message;
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient recipant in mt.Recipients)
                                        {
                                            if (recipant.EmailAddress != null)
                                            {
                                                add_address_to_list(recipant.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        _ = ex.Message;
                                    }
                                }
                            }
                            else if (strMessageClass.Equals("IPM.Appointment") || strMessageClass.StartsWith("IPM.Schedule"))
                            {
                                // This branch covers IPM.Appointment and every class that begins
                                // with IPM.Schedule. Addresses are taken from the organizer, the
                                // recipients and the attendees' appointment recipients, each
                                // source in its own try block.
                                if (m_BoolCalendar)
                                {
                                    MapiCalendar mcl = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                                    try
                                    {
                                        string EA2 = mcl.Organizer.EmailAddress;
                                        if (EA2 != null)
                                        {
                                            add_address_to_list(EA2, "Calendar");
                                        }
                                    }
                                    catch (Exception EX_EMAIL)
                                    {
                                        WriteLog((DateTime.Now.ToString() + ("___" + (EX_EMAIL.Message + ("\n" + (EX_EMAIL.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + EX_EMAIL.Message + "\n______________________________________\n");
                                        _ = EX_EMAIL.Message;
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient recipant in mcl.Recipients)
                                        {
                                            if (recipant.EmailAddress != null)
                                            {
                                                add_address_to_list(recipant.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        _ = ex.Message;
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient attendee in mcl.Attendees.AppointmentRecipients)
                                        {
                                            if (attendee.EmailAddress != null)
                                            {
                                                add_address_to_list(attendee.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        _ = ex.Message;
                                    }
                                }
                            }
                            else if (strMessageClass.Equals("IPM.Activity"))
                            {
                                if (m_BoolJournal)
                                {
                                    // For journal items, only recipients whose type is MAPI_BCC
                                    // are collected; recipients of every other type are ignored.
                                    MapiJournal mj = (MapiJournal)mapiMessage.ToMapiMessageItem();
                                    try
                                    {
                                        if (mj.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient recipant in mj.Recipients)
                                            {
                                                if (recipant.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string EA5 = recipant.EmailAddress;
                                                    if (EA5 != null)
                                                    {
                                                        add_address_to_list(EA5, "Journal");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        _ = ex.Message;
                                    }
                                }
                            }
                            else
                            {
                                // Any class not matched above is handled the same way as a note.
                                MapiMessage mapiMsg = mapiMessage;
                                GetEmailFromMapimessage(mapiMsg);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one file is logged and the loop continues with the
                            // next. The counter is still incremented, so the progress label stays
                            // in step with the file index.
                            WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                        i++;
                    }
                    // The save happens only in per-folder mode, and only when the folder had at
                    // least one .emlx file. A folder with no files therefore leaves no output even
                    // though its lists were cleared.
                    if (ExtractEmailAddresses.m_BoolOmitStructure && fileArray.Length != 0)
                    {
                        // Only an exact "outlook" value selects the CSV writer; every other value,
                        // including different casing, uses save_email_addresses.
                        if (m_SaveFormat == "outlook")
                        {
                            save_email_addressescsv(sSavePath);
                        }
                        else
                        {
                            save_email_addresses(sSavePath);
                        }
                    }
                    // When neither the free flag nor the expired flag is set, the folder's bytes
                    // go to m_UsedSize, which is written as "v12" under both registry keys.
                    // Otherwise they go to m_UsedSizeFree, written as "v7" under m_LMkey only.
                    // Both values are AES-encrypted strings.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        // A folder that contributed zero bytes leaves the stored counters
                        // untouched.
                        if (lProcessedSize > 0)
                        {
                            try
                            {
                                // The in-memory counter is increased before the encrypt and write
                                // calls. If either call throws, memory already holds the larger
                                // value while the registry keeps the older one.
                                CForLaunchUp.m_UsedSize += lProcessedSize;
                                string v12Value = CForLaunchUp.m_UsedSize.ToString();
                                v12Value = AesOperation.Encrypt(v12Value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", v12Value);
                                m_CUkey.SetValue("v12", v12Value);
                            }
                            catch (Exception CMGK)
                            {
                                WriteLog((DateTime.Now.ToString() + ("___" + (CMGK.Message + ("\n" + (CMGK.StackTrace + "\n______________________________________\n\n\n"))))));
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + CMGK.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    else if (lProcessedSize > 0)
                    {
                        try
                        {
                            CForLaunchUp.m_UsedSizeFree += lProcessedSize;
                            string v12Value = CForLaunchUp.m_UsedSizeFree.ToString();
                            v12Value = AesOperation.Encrypt(v12Value, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                            m_LMkey.SetValue("v7", v12Value);
                        }
                        catch (Exception CMGK)
                        {
                            WriteLog((DateTime.Now.ToString() + ("___" + (CMGK.Message + ("\n" + (CMGK.StackTrace + "\n______________________________________\n\n\n"))))));
                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + CMGK.Message + "\n______________________________________\n");
                        }
                    }
                }
                // Children are recursed whether or not this node was itself processed, so checked
                // subfolders under an unchecked parent are still reached.
                if (tr.Nodes != null && tr.Nodes.Count > 0)
                {
                    foreach (TreeNode subNode in tr.Nodes)
                    {
                        // The stop flag is also checked between children, so setting it ends the
                        // walk at every level of the recursion.
                        if (m_bool)
                            break;
                        FolderIdGetSet objSubNode = (FolderIdGetSet)subNode.Tag;
                        // The child's output folder is named after the last segment of its source
                        // path. For example, D:\Mail\Inbox gives Inbox, so the child writes under
                        // dDir\Inbox.
                        string[] nameArray = objSubNode.Path.Split('\\');
                        string subNodeName = nameArray[nameArray.Length - 1];
                        ExportRecurseEMLXFolderAdd(dDir + "\\" + subNodeName, subNode);
                    }
                }
            }
            catch (Exception m)
            {
                WriteLog((DateTime.Now.ToString() + ("___" + (m.Message + ("\n" + (m.StackTrace + "\n______________________________________\n\n\n"))))));
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + m.Message + "\n______________________________________\n");
            }
        }


        /// <summary>
        /// Builds the output root for a node from m_MainPath and the node's tree path, then passes
        /// it with the node to ExportRecurseMSGFolderAdd. Any exception is logged and swallowed.
        /// </summary>
        public void ExportRecursiveMSGFolderAdd(TreeNode tr, string path)
        {
            try
            {
                // Colons are removed only from the tree path, not from m_MainPath. For example,
                // E:\Out with FullPath C:\Mail\Inbox gives E:\Out\C\Mail\Inbox, which splits into
                // E:, Out, C, Mail and Inbox.
                string[] array = ((Kernel_Email_Converter.m_MainPath + "\\") + tr.FullPath.Replace(":", "")).Split('\\');
                string sOutPath = "";
                foreach (string item in array)
                {
                    // An empty segment at the start sets the result to "\"; later empty segments
                    // are skipped. A leading "\\" therefore yields
                    // a path starting with a single "\" followed by the next segment.
                    if (item == "")
                    {
                        if (sOutPath == "")
                            sOutPath = "\\";
                    }
                    else if (sOutPath == "")
                    {
                        // Each segment is trimmed of surrounding whitespace. For example, the
                        // segments E:, Out and " Inbox " rebuild as E:\Out\Inbox.
                        sOutPath = item.Trim();
                    }
                    else
                    {
                        sOutPath = sOutPath + "\\" + item.Trim();
                    }
                }
                // The rebuilt path goes through funToMakeDirAcceptable before the export uses it
                // as its root directory.
                sOutPath = funToMakeDirAcceptable(sOutPath);
                ExportRecurseMSGFolderAdd(sOutPath, tr);
            }
            catch (Exception ex2)
            {
                Exception ex = ex2;
                WriteLog((DateTime.Now.ToString() + ("___" + (ex.Message + ("\n" + (ex.StackTrace + "\n______________________________________\n\n\n"))))));
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }

    }
}
