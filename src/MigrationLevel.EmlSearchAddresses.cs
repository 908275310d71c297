/*
 * Collects email addresses from a tree node's folder of EML files (ExportSearchEMLFolderAdd) or
 * EMLX files (ExportSearchEMLXFolderAdd) for the MigrationLevel form. Both methods follow the same
 * path. They read the FolderIdGetSet in the node's Tag and build an output path from m_MainPath
 * and the node's path. They then load each listed file with Aspose.Email as a MapiMessage and use
 * its message class to decide which addresses go to add_address_to_list or
 * GetEmailFromMapimessage. At the end they save the collected addresses and add the bytes read to
 * a usage total that is stored encrypted in the registry. The form's EA* collections and
 * emailAddressesCounter are shared state: they are cleared at the start and saved at the end only
 * when ExtractEmailAddresses.m_BoolOmitStructure is set, and otherwise they keep growing across
 * calls. Progress goes to progressBar1, label1 and labelMigratingFolder through Invoke.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Extracts addresses from every EML file listed in tr.Tag. It stops early when m_bool
        /// turns true or, under the free or expired version flags of CForLaunchUp, when the size
        /// cap is reached. Whatever was read before a stop is still saved and counted. Errors never
        /// leave the method: each file, each address source and each outer stage has its own catch,
        /// which logs to WriteLog with the stack trace and, when m_BoolLogReport is set, to
        /// WriteLogOuter without it.
        /// </summary>
        public void ExportSearchEMLFolderAdd(TreeNode tr)
        {
            // Running byte count of the files read in this call. It is checked against the cap
            // inside the loop and added to the stored usage total after the loop.
            long m_siteSizeForThisDirectory = 0;

            // Upper limit in bytes for m_UsedSizeFree plus this call's running count. It is only
            // consulted when the free or expired version flag is set.
            long m_MaxSiteSize = 268435456000;
            // The outer catch covers the Tag cast and path building. If tr.Tag is not a
            // FolderIdGetSet, the cast throws, the error is logged and no file is read.
            try
            {

                FolderIdGetSet folderId = (FolderIdGetSet)tr.Tag;
                // Colons are removed only from FullPath, not from m_MainPath, so a drive-rooted
                // node nests under the main path. For example, m_MainPath "D:\\Out" with FullPath
                // "C:\\Mail" joins to "D:\\Out\\C\\Mail" and splits into "D:", "Out", "C", "Mail".
                string[] TreeNodePathSend = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string TreeNodePath = "";
                // Each kept segment is trimmed of surrounding spaces before it is joined, so a
                // node named " Inbox " becomes the folder "Inbox".
                foreach (var eachDirectory in TreeNodePathSend)
                {
                    // An empty segment at the start gives a single backslash. An empty segment
                    // later is skipped. For example, the segments "D:", "Out", "", "Inbox" give
                    // "D:\\Out\\Inbox".
                    if (eachDirectory == "")
                    {
                        if (TreeNodePath == "")
                            TreeNodePath = "\\";
                    }
                    else
                    {
                        if (TreeNodePath == "")
                        {
                            TreeNodePath = eachDirectory.Trim();
                        }
                        else
                        {
                            TreeNodePath = TreeNodePath + "\\" + eachDirectory.Trim();
                        }
                    }
                }

                // funToMakeDirAcceptable gets the whole joined path at once. Its result is the
                // folder later passed to strToCreateDirectory.
                TreeNodePath = funToMakeDirAcceptable(TreeNodePath);
                // This catch covers everything after path building that is not inside the per-file
                // block. A failure in the label updates, directory creation or saving ends the run
                // after logging and skips the usage update.
                try
                {
                    // With OmitStructure on, each folder gets its own saved output, so the shared
                    // collections and the counter are emptied first. With it off, this method
                    // neither clears nor saves them, and addresses from earlier folders remain.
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

                    // Invoke runs the updates on the thread that owns the controls and waits for
                    // them, so this method can be driven from a worker thread. Both the label and
                    // its tooltip show the node's FullPath.
                    labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = tr.FullPath));
                    labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(this.labelMigratingFolder, tr.FullPath)));


                    // Stays empty unless OmitStructure is on, which is also the only case where it
                    // is passed to a save method.
                    string CSVDir = "";
                    // The file count sets the progress bar maximum. A folder with no files skips
                    // the loop, but with OmitStructure on it still gets a directory and a save of
                    // the just-cleared collections.
                    int iTotal = folderId.files.Length;

                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        CSVDir = strToCreateDirectory(TreeNodePath, iTotal);
                    }
                    // One-based position of the file being handled. It is shown before each load,
                    // so on the last file the bar reaches iTotal.
                    int i = 1;
                    progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));


                    // Each file has its own try, so one unreadable or malformed file is logged and
                    // the loop moves on to the next.
                    foreach (string filesInIt in folderId.files)
                    {
                        try
                        {
                            // The checked path is used both for the size lookup and, after a
                            // second pass through funToReturnLongPathValid, for loading.
                            string mboxFileName = funToVerifyLongPath(filesInIt);

                            // m_bool is read before every file. Once it is true the loop ends, and
                            // the save and usage steps after the loop still run for the files
                            // already handled.
                            if (m_bool == true)
                            {
                                break;
                            }

                            // The check uses the running count from before the current file is
                            // added. For example, with a cap of 100, a stored free total of 90 and
                            // a running count of 8, the next file is still read even if it is 5
                            // bytes, and the total ends at 103.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (m_siteSizeForThisDirectory + CForLaunchUp.m_UsedSizeFree >= m_MaxSiteSize)
                                    break;
                            }



                            // The size is counted before the file is loaded, so a file that later
                            // fails to parse still adds to the usage total. A file whose size
                            // lookup throws is not counted.
                            FileInfo fileInfoAdd = new System.IO.FileInfo(mboxFileName);
                            m_siteSizeForThisDirectory += (int)fileInfoAdd.Length;





                            // The progress updates have their own try with an empty catch, so a
                            // failed UI call does not skip the file.
                            try
                            {
                                // Because Invoke waits, the lambda reads i before the increment at
                                // the end of this iteration, so the bar and label show this file's
                                // position.
                                progressBar1.Invoke(new Action(() => progressBar1.Value = i));

                                label1.Invoke(new Action(() => label1.Text = "Extracting item No.- " + i.ToString() + " of " + iTotal.ToString()));
                            }
                            catch (Exception ex)
                            {

                            }

                            Aspose.Email.Mapi.MapiMessage msg = null;

                            // EML files load with EmlLoadOptions and PreserveTnefAttachments set.
                            // The EMLX method differs from this one only in these load options.
                            Aspose.Email.EmlLoadOptions opt = new Aspose.Email.EmlLoadOptions();
                            opt.PreserveTnefAttachments = true;
                            msg = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(mboxFileName), opt);

                            // MessageClass selects one of the branches below. Every test is
                            // case-sensitive, and only the "IPM.Schedule" test is a prefix match.
                            string messageType = msg.MessageClass;

                            // Notes and posts go to GetEmailFromMapimessage. The final else also
                            // calls it, so classes like "IPM.Note.SMIME" that miss these exact
                            // tests are handled the same way.
                            if (messageType.Equals("IPM.Note") || messageType.Equals("IPM.NOTE") || messageType.Equals("IPM.Post"))
                            {
                                Aspose.Email.Mapi.MapiMessage mailMessage = msg;
                                GetEmailFromMapimessage(mailMessage);
                            }

                            else if (messageType.Equals("IPM.Contact"))
                            {
                                // Contacts are read only when m_BoolContact is set. When it is
                                // not, the item is skipped entirely rather than passed to the
                                // generic handler.
                                if (m_BoolContact)
                                {
                                    // The cast is outside the inner tries. If ToMapiMessageItem
                                    // does not return a MapiContact, the per-file catch logs it
                                    // and no slot is read.
                                    MapiContact contact = (MapiContact)msg.ToMapiMessageItem();

                                    // Each of the three email slots has its own try, so a slot
                                    // that throws, for example because it is null, is logged and
                                    // the next slot is still read.
                                    try
                                    {
                                        // Only a non-null address is passed on, tagged with the
                                        // category "Contact" that add_address_to_list receives as
                                        // its second argument.
                                        string x = contact.ElectronicAddresses.Email1.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The WriteLog entry carries the timestamp, message and
                                        // stack trace. The shorter WriteLogOuter line follows only
                                        // when m_BoolLogReport is set, and this pairing repeats in
                                        // every catch below.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }

                                    // The second slot is handled like the first, independently of
                                    // whether the first one threw.
                                    try
                                    {
                                        string x = contact.ElectronicAddresses.Email2.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    // The third and last slot. A contact can add up to three
                                    // addresses, and repeated addresses are passed to
                                    // add_address_to_list unchanged.
                                    try
                                    {
                                        string x = contact.ElectronicAddresses.Email3.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.DistList"))
                            {
                                // Distribution lists share the m_BoolContact switch and the
                                // "Contact" category with contacts.
                                if (m_BoolContact)
                                {
                                    // As with contacts, a failed cast falls through to the
                                    // per-file catch instead of the one below.
                                    MapiDistributionList dl = (MapiDistributionList)msg.ToMapiMessageItem();
                                    try
                                    {
                                        // The Count test only guards the loop. Members whose
                                        // EmailAddress is null are skipped one at a time.
                                        if (dl.Members.Count > 0)
                                        {
                                            foreach (MapiDistributionListMember member in dl.Members)
                                            {
                                                if (member.EmailAddress != null)
                                                {
                                                    add_address_to_list(member.EmailAddress, "Contact");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.Task"))
                            {
                                // Tasks are read only when m_BoolTask is set, using the "Task"
                                // category.
                                if (m_BoolTask)
                                {
                                    // The cast happens before either inner try, so a cast failure
                                    // skips both address lists for this file.
                                    MapiTask task = (MapiTask)msg.ToMapiMessageItem();

                                    // Addresses come from two lists, Users.Attendees and then
                                    // Recipients. An address found in both lists is passed twice.
                                    try
                                    {
                                        foreach (MapiRecipient attendee in task.Users.Attendees)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Task");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    // A failure in this recipients pass does not undo the attendee
                                    // addresses already added above.
                                    try
                                    {
                                        foreach (MapiRecipient attendee in task.Recipients)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Task");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.Appointment") || messageType.StartsWith("IPM.Schedule"))
                            {
                                // Calendar items are read only when m_BoolCalendar is set. Besides
                                // "IPM.Appointment", any class starting with "IPM.Schedule", such
                                // as "IPM.Schedule.Meeting.Request", lands here.
                                if (m_BoolCalendar)
                                {
                                    // If the item is not a MapiCalendar, the cast throws into the
                                    // per-file catch, and none of the three sources below is read.
                                    MapiCalendar appointment = (MapiCalendar)msg.ToMapiMessageItem();

                                    // The organizer, Recipients and
                                    // Attendees.AppointmentRecipients are read in that order in
                                    // separate tries, all under the "Calendar" category.
                                    try
                                    {
                                        // A null Organizer throws here and is logged, and the two
                                        // recipient lists are still read.
                                        string x = appointment.Organizer.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    // The general recipient list of the appointment. An address
                                    // that also appears as organizer or attendee is passed again.
                                    try
                                    {
                                        foreach (MapiRecipient attendee in appointment.Recipients)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    // The attendee collection is a third, separate source. Its
                                    // failure is isolated from the two passes above.
                                    try
                                    {
                                        foreach (MapiRecipient attendee in appointment.Attendees.AppointmentRecipients)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.Activity"))
                            {
                                // Journal items, with class "IPM.Activity", are read only when
                                // m_BoolJournal is set, under the "Journal" category.
                                if (m_BoolJournal)
                                {
                                    MapiJournal journal = (MapiJournal)msg.ToMapiMessageItem();
                                    try
                                    {
                                        // Only recipients whose type equals MAPI_BCC are passed
                                        // on. Recipients of any other type on a journal item are
                                        // not collected.
                                        if (journal.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient attendee in journal.Recipients)
                                            {
                                                if (attendee.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string x = attendee.EmailAddress;
                                                    if (x != null)
                                                    {
                                                        add_address_to_list(x, "Journal");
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
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else
                            {

                                // Every class not matched above reaches the generic handler
                                // whatever the category switches say, unlike the typed branches,
                                // which honour their switches.
                                MapiMessage mailMessage = msg;
                                GetEmailFromMapimessage(mailMessage);
                            }


                        }
                        catch (Exception exFor)
                        {
                            // Any failure in this file's handling lands here, including a failed
                            // size lookup, load or cast. The counter below still advances.
                            WriteLog(DateTime.Now.ToString() + "___" + exFor.Message + "\n" + exFor.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exFor.Message + "\n______________________________________\n");
                            }
                        }
                        // i advances after success and failure alike, so the shown position keeps
                        // matching the index in folderId.files. It does not advance when the loop
                        // breaks.
                        i++;

                    }

                    // With OmitStructure on, saving runs after the loop even if the loop ended
                    // early through m_bool or the cap.
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        // A save format of "outlook" selects save_email_addressescsv. Any other
                        // value, including null, selects save_email_addresses.
                        if (m_SaveFormat == "outlook")
                        {
                            save_email_addressescsv(CSVDir);
                        }
                        else
                        {
                            save_email_addresses(CSVDir);
                        }
                    }


                    // Paid versions add this call's bytes to m_UsedSize and write it to both
                    // registry keys. Free or expired versions add to m_UsedSizeFree, the figure
                    // the cap check reads, and write only to m_LMkey.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        // Nothing is written when no bytes were counted, as with an empty folder
                        // or a stop before the first file.
                        if (m_siteSizeForThisDirectory > 0)
                        {
                            try
                            {
                                // The in-memory total is raised before the write. If encryption or
                                // SetValue throws, the total stays raised for this session while
                                // the registry keeps its old value.
                                CForLaunchUp.m_UsedSize += m_siteSizeForThisDirectory;
                                string st33 = CForLaunchUp.m_UsedSize.ToString();
                                // The decimal string of the total is encrypted with the IV and key
                                // from Export_Operation.
                                st33 = AesOperation.Encrypt(st33, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // The same ciphertext is stored under "v12" in both keys.
                                m_LMkey.SetValue("v12", st33);
                                m_CUkey.SetValue("v12", st33);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (m_siteSizeForThisDirectory > 0)
                        {
                            try
                            {
                                // Raising m_UsedSizeFree here means the next call's cap check
                                // starts from the larger figure.
                                CForLaunchUp.m_UsedSizeFree += m_siteSizeForThisDirectory;
                                string st33 = CForLaunchUp.m_UsedSizeFree.ToString();
                                st33 = AesOperation.Encrypt(st33, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // The free or expired total is stored under "v7" in m_LMkey only.
                                m_LMkey.SetValue("v7", st33);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached when something outside the per-file block fails. Usage from files
                    // already read is then not recorded.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                    }
                }


            }
            catch (Exception exF)
            {
                // Reached only from the Tag cast or path building, before any file or UI work.
                WriteLog(DateTime.Now.ToString() + "___" + exF.Message + "\n" + exF.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exF.Message + "\n______________________________________\n");
                }
            }
        }
        #region EMLX Email Extract


        /// <summary>
        /// Follows the same flow as ExportSearchEMLFolderAdd, but loads EMLX files. The two methods
        /// keep separate copies of the address rules, size cap and usage recording, so a change
        /// made in one is not seen by the other unless it is repeated there.
        /// </summary>
        public void ExportSearchEMLXFolderAdd(TreeNode tr)
        {
            // This call's running byte count, checked inside the loop and added to the stored
            // usage totals afterwards.
            long m_siteSizeForThisDirectory = 0;

            // Cap for the free or expired version flags, compared against m_UsedSizeFree plus the
            // running count.
            long m_MaxSiteSize = 268435456000;
            // An invalid Tag or a path-building failure is caught by the outer catch, and no file
            // is touched.
            try
            {

                FolderIdGetSet folderId = (FolderIdGetSet)tr.Tag;
                // As in the EML method, colons go only from FullPath, so the node's path nests
                // under m_MainPath after splitting on backslashes.
                string[] TreeNodePathSend = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string TreeNodePath = "";
                foreach (var eachDirectory in TreeNodePathSend)
                {
                    // An empty segment at the start gives a single backslash; later ones are
                    // skipped. "D:", "Out", "", "Inbox" gives "D:\\Out\\Inbox".
                    if (eachDirectory == "")
                    {
                        if (TreeNodePath == "")
                            TreeNodePath = "\\";
                    }
                    else
                    {
                        if (TreeNodePath == "")
                        {
                            TreeNodePath = eachDirectory.Trim();
                        }
                        else
                        {
                            TreeNodePath = TreeNodePath + "\\" + eachDirectory.Trim();
                        }
                    }
                }

                // The cleaned path is what strToCreateDirectory later receives when OmitStructure
                // is on.
                TreeNodePath = funToMakeDirAcceptable(TreeNodePath);
                // Errors outside the per-file block land in the inner catch, which also skips the
                // save and the usage update.
                try
                {
                    // Clearing per folder happens only with OmitStructure on. Otherwise the shared
                    // collections carry addresses over from earlier calls.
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

                    // The label and tooltip updates are marshalled with Invoke and wait until they
                    // complete.
                    labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = tr.FullPath));
                    labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(this.labelMigratingFolder, tr.FullPath)));


                    string CSVDir = "";
                    // With zero files, the loop body never runs, but the directory and save steps
                    // still run when OmitStructure is on.
                    int iTotal = folderId.files.Length;

                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        CSVDir = strToCreateDirectory(TreeNodePath, iTotal);
                    }
                    // i is shown before each load, so it counts the file in progress and not the
                    // files already finished.
                    int i = 1;
                    progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));


                    // Each file is handled in its own try, so one failure does not stop the rest
                    // of the folder.
                    foreach (string filesInIt in folderId.files)
                    {
                        try
                        {
                            string mboxFileName = funToVerifyLongPath(filesInIt);

                            // Once m_bool is true the loop stops before this file, and the
                            // remaining steps after the loop still run.
                            if (m_bool == true)
                            {
                                break;
                            }

                            // The cap is checked against the count from before this file, so the
                            // last file read can carry the total past the cap.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (m_siteSizeForThisDirectory + CForLaunchUp.m_UsedSizeFree >= m_MaxSiteSize)
                                    break;
                            }



                            FileInfo fileInfoAdd = new System.IO.FileInfo(mboxFileName);
                            // Counted before loading, so a file that then fails to parse is still
                            // included in the usage total.
                            m_siteSizeForThisDirectory += (int)fileInfoAdd.Length;





                            // A failed progress update is swallowed so that the file is still
                            // processed.
                            try
                            {
                                progressBar1.Invoke(new Action(() => progressBar1.Value = i));

                                label1.Invoke(new Action(() => label1.Text = "Extracting item No.- " + i.ToString() + " of " + iTotal.ToString()));
                            }
                            catch (Exception ex)
                            {

                            }

                            Aspose.Email.Mapi.MapiMessage msg = null;
                            // EMLX files load with EmlxLoadOptions and
                            // PreserveEmbeddedMessageFormat set. Everything after loading matches
                            // the EML method.
                            Aspose.Email.EmlxLoadOptions emlxLoadOption = new EmlxLoadOptions();
                            emlxLoadOption.PreserveEmbeddedMessageFormat = true;
                            msg = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(mboxFileName), emlxLoadOption);

                            // Branches below compare this class case-sensitively, with a prefix
                            // test only for "IPM.Schedule".
                            string messageType = msg.MessageClass;

                            // Exact note and post classes use GetEmailFromMapimessage, as does any
                            // unmatched class through the final else.
                            if (messageType.Equals("IPM.Note") || messageType.Equals("IPM.NOTE") || messageType.Equals("IPM.Post"))
                            {
                                Aspose.Email.Mapi.MapiMessage mailMessage = msg;
                                GetEmailFromMapimessage(mailMessage);
                            }

                            else if (messageType.Equals("IPM.Contact"))
                            {
                                // Skipped entirely when m_BoolContact is off. The item does not
                                // fall through to the generic handler.
                                if (m_BoolContact)
                                {
                                    // A cast failure here bypasses the slot tries and is logged by
                                    // the per-file catch.
                                    MapiContact contact = (MapiContact)msg.ToMapiMessageItem();

                                    // The three slots are read independently, so one null slot
                                    // does not hide the others.
                                    try
                                    {
                                        string x = contact.ElectronicAddresses.Email1.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }

                                    try
                                    {
                                        string x = contact.ElectronicAddresses.Email2.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    // Up to three addresses per contact, each passed under
                                    // "Contact" without removing duplicates.
                                    try
                                    {
                                        string x = contact.ElectronicAddresses.Email3.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.DistList"))
                            {
                                // Distribution list members are collected under the same switch
                                // and category as contacts.
                                if (m_BoolContact)
                                {
                                    MapiDistributionList dl = (MapiDistributionList)msg.ToMapiMessageItem();
                                    try
                                    {
                                        // Members with a null EmailAddress are skipped
                                        // individually.
                                        if (dl.Members.Count > 0)
                                        {
                                            foreach (MapiDistributionListMember member in dl.Members)
                                            {
                                                if (member.EmailAddress != null)
                                                {
                                                    add_address_to_list(member.EmailAddress, "Contact");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.Task"))
                            {
                                if (m_BoolTask)
                                {
                                    // Task attendees and recipients are read in two separate
                                    // tries, both under "Task".
                                    MapiTask task = (MapiTask)msg.ToMapiMessageItem();

                                    try
                                    {
                                        foreach (MapiRecipient attendee in task.Users.Attendees)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Task");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient attendee in task.Recipients)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Task");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.Appointment") || messageType.StartsWith("IPM.Schedule"))
                            {
                                // Calendar classes, including every "IPM.Schedule" prefix, are
                                // read only with m_BoolCalendar set.
                                if (m_BoolCalendar)
                                {
                                    MapiCalendar appointment = (MapiCalendar)msg.ToMapiMessageItem();

                                    try
                                    {
                                        // A missing organizer throws and is logged, and the
                                        // recipient passes after it still run.
                                        string x = appointment.Organizer.EmailAddress;
                                        if (x != null)
                                        {
                                            add_address_to_list(x, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient attendee in appointment.Recipients)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    try
                                    {
                                        // A third, separate attendee source. Duplicates across the
                                        // three calendar sources are all passed on.
                                        foreach (MapiRecipient attendee in appointment.Attendees.AppointmentRecipients)
                                        {
                                            if (attendee.EmailAddress != null)
                                                add_address_to_list(attendee.EmailAddress, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (messageType.Equals("IPM.Activity"))
                            {
                                // Journal addresses require m_BoolJournal.
                                if (m_BoolJournal)
                                {
                                    MapiJournal journal = (MapiJournal)msg.ToMapiMessageItem();
                                    try
                                    {
                                        if (journal.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient attendee in journal.Recipients)
                                            {
                                                // Only recipients of type MAPI_BCC are collected
                                                // from journal items.
                                                if (attendee.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string x = attendee.EmailAddress;
                                                    if (x != null)
                                                    {
                                                        add_address_to_list(x, "Journal");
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
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else
                            {

                                // Unmatched classes reach the generic handler regardless of the
                                // category switches.
                                MapiMessage mailMessage = msg;
                                GetEmailFromMapimessage(mailMessage);
                            }


                        }
                        catch (Exception exFor)
                        {
                            // Load, cast or size-lookup failures for this file are logged here,
                            // and the loop continues.
                            WriteLog(DateTime.Now.ToString() + "___" + exFor.Message + "\n" + exFor.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exFor.Message + "\n______________________________________\n");
                            }
                        }
                        // Advancing after a failure keeps i in step with the file's position in
                        // the list.
                        i++;

                    }

                    // Runs even after an early stop, so partial results for the folder are still
                    // saved.
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        // Only the exact value "outlook" selects the CSV writer. Any other value
                        // uses save_email_addresses.
                        if (m_SaveFormat == "outlook")
                        {
                            save_email_addressescsv(CSVDir);
                        }
                        else
                        {
                            save_email_addresses(CSVDir);
                        }
                    }


                    // The paid branch updates m_UsedSize in both keys. The free or expired branch
                    // updates m_UsedSizeFree in m_LMkey alone.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (m_siteSizeForThisDirectory > 0)
                        {
                            try
                            {
                                // The running total is raised in memory first and stays raised
                                // even if the registry write below fails.
                                CForLaunchUp.m_UsedSize += m_siteSizeForThisDirectory;
                                string st33 = CForLaunchUp.m_UsedSize.ToString();
                                // The total is written as an encrypted decimal string, using the
                                // IV and key from Export_Operation.
                                st33 = AesOperation.Encrypt(st33, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", st33);
                                m_CUkey.SetValue("v12", st33);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (m_siteSizeForThisDirectory > 0)
                        {
                            try
                            {
                                // This is the value the cap check adds to on the next call, so
                                // each recorded folder brings later runs closer to the cap.
                                CForLaunchUp.m_UsedSizeFree += m_siteSizeForThisDirectory;
                                string st33 = CForLaunchUp.m_UsedSizeFree.ToString();
                                st33 = AesOperation.Encrypt(st33, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // Stored under "v7" in m_LMkey only, unlike the paid total.
                                m_LMkey.SetValue("v7", st33);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the UI, directory, save or usage steps lands here, after
                    // logging nothing further runs.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                    }
                }


            }
            catch (Exception exF)
            {
                // Only the Tag cast and path building can reach this catch, since everything after
                // them has its own.
                WriteLog(DateTime.Now.ToString() + "___" + exF.Message + "\n" + exF.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exF.Message + "\n______________________________________\n");
                }
            }
        }

        #endregion
    }
}
