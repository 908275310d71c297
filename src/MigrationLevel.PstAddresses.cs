/*
 * Walks one folder of a PST store and then, by calling itself, every folder below it. For each
 * folder it gathers email addresses from the items into the form's address collections and shows
 * progress on the form's label and progress bar through Invoke. Each call rebuilds the folder's
 * output path, optionally creates a matching directory, and sorts every item by its MAPI message
 * class. Notes and unmatched classes go to GetEmailFromMapimessage; contacts, lists, tasks,
 * calendar and journal items go to add_address_to_list with a source tag. When
 * ExtractEmailAddresses.m_BoolOmitStructure is set, the collections are cleared at the start of
 * each folder and saved into that folder's directory at the end. If an item fails with "Could not
 * read messages in folder", the shared m_PS store is reopened from the file and the folder's items
 * are read again by entry ID; the m_bool flag stops both the item loop and the descent.
 */
using Aspose.Email.Mapi;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RenbeRix

{
    public partial class MigrationLevel : System.Windows.Forms.Form
    {
        /// <summary>
        /// fI is the folder to read, strfull its output path as backslash-separated segments, and
        /// path the store file on disk, which is used only to reopen the store during recovery.
        /// Nothing is returned: the results are the filled address collections, the directories
        /// created and whatever the save calls write. Each child is handled by a recursive call
        /// that receives this folder's adjusted path with the child's name appended.
        /// </summary>
        public void RecursePSTAdd(Aspose.Email.Storage.Pst.FolderInfo fI, String strfull, String path)
        {

            // Splitting on backslash and trimming each segment removes spaces around folder names,
            // so "C:\Out\ Inbox \Work " becomes "C:\Out\Inbox\Work". Empty segments in the middle
            // are kept, so a doubled backslash inside the path stays doubled.
            var parts = strfull.Split('\\');
            String strPath = "";
            try
            {
                // Clearing happens only when each folder is saved on its own. Without
                // m_BoolOmitStructure the collections keep what earlier folders added, and this
                // method never writes them out in that mode.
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
                    // emailAddressesCounter is emptied along with the ten per-source collections,
                    // so a folder's save sees nothing left over from the previous folder.
                    emailAddressesCounter.Clear();
                }
                foreach (var st in parts)
                {
                    // While strPath is still empty, each segment replaces it instead of being
                    // appended, so leading empty segments vanish: "\\server\share\Out" is rebuilt
                    // as "server\share\Out".
                    if (strPath.Equals(""))
                    {

                        strPath = st.Trim();
                    }
                    else
                    {
                        strPath = strPath + @"\" + st.Trim();
                    }
                }

                // Control.Invoke runs the lambda on the control's thread and waits for it to
                // finish. The label therefore shows strPath before funToMakeDirAcceptable changes
                // it below. Removing m_MainPath plus a backslash shows the path relative to it:
                // with m_MainPath "D:\Out", "D:\Out\Mail\Inbox" is shown as "Mail\Inbox".
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    labelMigratingFolder.Text = strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", "");
                }));

                labelMigratingFolder.Invoke(new Action(() =>
                {
                    toolTip1.SetToolTip(labelMigratingFolder, strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", ""));
                }));

                // From here on strPath holds the adjusted form, and this is also the form that
                // child folders inherit in the recursive call at the end.
                strPath = funToMakeDirAcceptable(strPath);

                // Value is set to 0 before Maximum drops to 0, so Value never sits above the
                // range. The bar stays empty until Maximum is raised to the item count after the
                // directory step.
                progressBar1.Invoke(new Action(() =>
                 {
                     progressBar1.Value = 0;
                 }));

                // iProcessing is reset for every folder; nothing else in this method reads or
                // changes it.
                iProcessing = 0;
                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Maximum = 0;
                }));


                // This inner try separates the normal pass from the recovery pass in its catch.
                // Any exception that escapes the normal pass lands there, including the one
                // rethrown from a single item and any failure from the final directory attempt or
                // the save calls.
                try
                {
                    System.Collections.Generic.List<Aspose.Email.Storage.Pst.MessageInfo> mi = null;
                    // GetContents is called only when ContentCount reports items, so an empty
                    // folder leaves mi null and fetches no list.
                    if (fI.ContentCount > 0)
                    {
                        mi = fI.GetContents();
                    }
                    int iTotal = 0;
                    if (mi == null || mi.Count == 0)
                    {
                        // iTotal is 0 both when GetContents was skipped and when it returned an
                        // empty list, so every later check only needs iTotal.
                        iTotal = 0;
                    }
                    else
                    {
                        iTotal = mi.Count;
                    }


                    // temp receives the directory that was actually found or created, and it is
                    // what the save calls are given. It stays empty when no directory step runs,
                    // or when the first creation attempt fails with the "Illegal characters in
                    // path." message.
                    String mp = "";
                    String temp = "";
                    mp = strPath;
                    // mp is a second pass of funToMakeDirAcceptable over a strPath that has
                    // already been through it once.
                    mp = funToMakeDirAcceptable(mp);

                    // With m_BoolOmitStructure off, no directory is made here and temp stays
                    // empty. With m_BoolEmptyFolder set, the directory is made only when the
                    // folder holds items, so empty folders leave no directory behind.
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        if (ExtractEmailAddresses.m_BoolEmptyFolder)
                        {
                            if (iTotal > 0)
                            {
                                // An existing directory is reused as it stands, through temp = mp,
                                // without the dot and character cleanup that follows.
                                if (!System.IO.Directory.Exists(mp))
                                {
                                    try
                                    {
                                        // ".\" inside a path makes its format unsupported, so it is removed
                                        while (mp.Contains(@".\"))
                                            mp = mp.Replace(@".\", @"\");
                                        // TrimEnd drops trailing dots after the loop above has
                                        // folded every ".\" into "\". For example,
                                        // "C:\Out\Notes..\Sub." becomes "C:\Out\Notes.\Sub.", then
                                        // "C:\Out\Notes\Sub.", and finally "C:\Out\Notes\Sub".
                                        mp = mp.TrimEnd('.');

                                        // Each character listed by Path.GetInvalidPathChars is
                                        // replaced with an underscore, so CreateDirectory does not
                                        // reject the name because of it. Characters outside that
                                        // set are left as they are.
                                        foreach (char line in System.IO.Path.GetInvalidPathChars())
                                        {
                                            if (mp.Contains(line))
                                                mp = mp.Replace(line, '_');

                                        }
                                        // Directory.CreateDirectory also creates any missing
                                        // parent directories, and it does not fail when the
                                        // directory already exists.
                                        System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(@mp);
                                        temp = mp;
                                    }
                                    catch (Exception exx)
                                    {
                                        // Each failure is written to WriteLog with its stack
                                        // trace. When m_BoolLogReport is set, it is also written
                                        // to WriteLogOuter with the message only.
                                        WriteLog(DateTime.Now + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + exx.Message + "\n______________________________________\n");
                                        }
                                        // Only this exact message skips the retries; temp then
                                        // stays empty. Any other failure message leads to the two
                                        // long-path attempts that follow.
                                        if (!exx.Message.Equals("Illegal characters in path."))
                                        {
                                            try
                                            {
                                                String pathGlobal = "";
                                                // The first retry prefixes the path with the Windows
                                                // "\\?\" form, which lifts the usual path length
                                                // limit, so "D:\Out\Inbox" becomes
                                                // "\\?\D:\Out\Inbox". A path that already contains
                                                // the prefix is used unchanged.
                                                String prefix = @"\\?\";
                                                if (mp.Contains(prefix))
                                                {
                                                    pathGlobal = mp;
                                                }
                                                else
                                                {
                                                    pathGlobal = prefix + mp;
                                                }
                                                foreach (char line in System.IO.Path.GetInvalidPathChars())
                                                {
                                                    if (pathGlobal.Contains(line))
                                                        pathGlobal = pathGlobal.Replace(line, '_');
                                                }
                                                // On success temp takes the prefixed form, so the
                                                // later save call receives the "\\?\" path rather
                                                // than the plain one.
                                                System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(pathGlobal);
                                                temp = pathGlobal;
                                            }
                                            catch (Exception exx1)
                                            {
                                                // This handler is reached when the prefixed attempt
                                                // fails as well; its failure is logged in the same
                                                // two places before the last attempt.
                                                WriteLog(DateTime.Now + "___" + exx1.Message + "\n" + exx1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now + "___" + exx1.Message + "\n______________________________________\n");
                                                }
                                                String st = exx1.Message;
                                                String pathGlobal = "";
                                                // The last retry builds the long UNC form for
                                                // network shares. Any "\\?\" is removed from mp,
                                                // leading backslashes are trimmed, and "\\?\UNC\" is
                                                // prepended, so "\\server\share\Out" becomes
                                                // "\\?\UNC\server\share\Out". The first retry left
                                                // mp unchanged, so the first branch applies only
                                                // when the incoming path already held the prefix.
                                                if (mp.Contains(@"\\?\"))
                                                {
                                                    mp = mp.Replace(@"\\?\", "");
                                                    mp = mp.TrimStart(new char[] { '\\' });
                                                    pathGlobal = @"\\?\UNC\" + mp;
                                                }
                                                else
                                                {
                                                    mp = mp.TrimStart(new char[] { '\\' });
                                                    pathGlobal = @"\\?\UNC\" + mp;
                                                }
                                                foreach (char line in System.IO.Path.GetInvalidPathChars())
                                                {
                                                    if (pathGlobal.Contains(line))
                                                        pathGlobal = pathGlobal.Replace(line, '_');
                                                }
                                                // This attempt has no catch of its own. If it fails,
                                                // its exception leaves the whole normal pass and
                                                // reaches the catch around it, which only logs it
                                                // unless its message is the unreadable-folder one.
                                                // The folder's items are then neither read nor
                                                // saved.
                                                System.IO.DirectoryInfo di12 = System.IO.Directory.CreateDirectory(pathGlobal);
                                                temp = pathGlobal;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    temp = mp;
                                }
                            }
                        }
                        else
                        {
                            // Without m_BoolEmptyFolder the directory is made for every folder,
                            // whether or not it holds items, using the same three attempts as the
                            // branch above.
                            if (!System.IO.Directory.Exists(mp))
                            {
                                try
                                {

                                    // ".\" inside a path makes its format unsupported, so it is removed
                                    while (mp.Contains(@".\"))
                                        mp = mp.Replace(@".\", @"\");
                                    mp = mp.TrimEnd('.');
                                    foreach (char line in System.IO.Path.GetInvalidPathChars())
                                    {
                                        if (mp.Contains(line))
                                            mp = mp.Replace(line, '_');
                                    }

                                    // The plain, already cleaned path is tried first here as well,
                                    // so a short local path never takes the "\\?\" form.
                                    System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(@mp);
                                    temp = mp;
                                }
                                catch (Exception exx)
                                {
                                    WriteLog(DateTime.Now + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now + "___" + exx.Message + "\n______________________________________\n");
                                    }
                                    // As before, only the exact illegal-characters message stops
                                    // the retries.
                                    if (!exx.Message.Equals("Illegal characters in path."))
                                    {
                                        try
                                        {
                                            String pathGlobal = "";
                                            String prefix = @"\\?\";
                                            if (mp.Contains(prefix))
                                            {
                                                pathGlobal = mp;
                                            }
                                            else
                                            {
                                                pathGlobal = prefix + mp;
                                            }
                                            foreach (char line in System.IO.Path.GetInvalidPathChars())
                                            {
                                                if (pathGlobal.Contains(line))
                                                    pathGlobal = pathGlobal.Replace(line, '_');
                                            }
                                            System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(pathGlobal);

                                            temp = pathGlobal;

                                        }
                                        catch (Exception exx1)
                                        {
                                            WriteLog(DateTime.Now + "___" + exx1.Message + "\n" + exx1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + exx1.Message + "\n______________________________________\n");
                                            }
                                            String st = exx1.Message;
                                            // Because mp was not changed by the prefixed retry,
                                            // the UNC path is built from the cleaned local form of
                                            // the path.
                                            String pathGlobal = "";
                                            if (mp.Contains(@"\\?\"))
                                            {
                                                mp = mp.Replace(@"\\?\", "");
                                                mp = mp.TrimStart(new char[] { '\\' });
                                                pathGlobal = @"\\?\UNC\" + mp;
                                            }
                                            else
                                            {
                                                mp = mp.TrimStart(new char[] { '\\' });
                                                pathGlobal = @"\\?\UNC\" + mp;
                                            }
                                            foreach (char line in System.IO.Path.GetInvalidPathChars())
                                            {
                                                if (pathGlobal.Contains(line))
                                                    pathGlobal = pathGlobal.Replace(line, '_');
                                            }
                                            System.IO.DirectoryInfo di12 = System.IO.Directory.CreateDirectory(pathGlobal);
                                            temp = pathGlobal;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                temp = mp;
                            }
                        }
                    }

                    // Maximum is set only now, after the directory step. Every Value from 0 to
                    // iTotal-1 that the loop sets therefore lies inside the range.
                    progressBar1.Invoke(new Action(() =>
                     {
                         progressBar1.Maximum = iTotal;
                     }));

                    // The item loop and the save both sit under iTotal > 0, so a folder without
                    // items writes nothing, even when m_BoolEmptyFolder is off and its directory
                    // was created.
                    if (iTotal > 0)
                    {
                        for (int i = 0; i < iTotal; i++)
                        {
                            // m_bool is checked before each item. When it is set the loop breaks,
                            // and the save below still runs with the addresses gathered so far.
                            if (m_bool)
                            {
                                break;
                            }
                            // Any exception from these display updates is swallowed, so a failed
                            // label or bar update does not stop the item from being processed.
                            try
                            {
                                // Because Invoke waits, the lambda reads i before the loop
                                // advances it. The bar shows the 0-based index while the label
                                // shows i + 1: with iTotal 10 and i 2, the label reads "Extracting
                                // item No.- 3 of 10".
                                progressBar1.Invoke(new Action(() =>
                                 {
                                     progressBar1.Value = i;
                                 }));


                                label1.Invoke(new Action(() =>
                                 {
                                     label1.Text = "Extracting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString();
                                 }));
                            }
                            catch (Exception) { }

                            // Each item has its own try, so one unreadable item is logged and the
                            // loop moves on. Only the "Could not read messages in folder" message
                            // is passed on to the recovery pass.
                            try
                            {
                            var mi1 = mi[i];
                            // The class is read from the MessageInfo entry, so an item is
                            // extracted only in the branches that need it. Contacts, lists, tasks,
                            // calendar and journal items are not extracted at all when their flag
                            // is off.
                            var messageClass = mi1.MessageClass;
                            // Class matching is exact and case-sensitive, apart from the two
                            // spellings of IPM.Note. A class such as "IPM.Note.SMIME" or
                            // "IPM.Contact.Custom" matches none of these tests and falls to the
                            // final branch.
                            if (messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE")
                                || messageClass.Equals("IPM.Post"))
                            {

                                // Notes and posts are always read, whatever the type flags say,
                                // and GetEmailFromMapimessage takes the addresses from the
                                // extracted message.
                                MapiMessage mapi = m_PS.ExtractMessage(mi1);
                                GetEmailFromMapimessage(mapi);
                            }
                            else if (messageClass.Equals("IPM.Contact"))
                            {
                                // m_BoolContact governs both contact cards and distribution lists,
                                // and both tag their addresses "Contact".
                                if (m_BoolContact)
                                {
                                    // ToMapiMessageItem gives the typed item, and the cast expects
                                    // a MapiContact. A failed extraction or cast escapes to the
                                    // item's catch, which logs it and moves on to the next item.
                                    MapiContact mcontact = (MapiContact)(m_PS.ExtractMessage(mi1).ToMapiMessageItem());
                                    try
                                    {
                                        // Each of the three email slots is read in its own try. A
                                        // slot that throws is logged and the next slot is still
                                        // read, and a slot with a null address adds nothing.
                                        String Email1 = mcontact.ElectronicAddresses.Email1.EmailAddress;
                                        if (Email1 != null)
                                        {
                                            add_address_to_list(Email1, "Contact");
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                    try
                                    {
                                        String Email1 = mcontact.ElectronicAddresses.Email2.EmailAddress;
                                        if (Email1 != null)
                                        {
                                            add_address_to_list(Email1, "Contact");
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                    try
                                    {
                                        String Email1 = mcontact.ElectronicAddresses.Email3.EmailAddress;
                                        if (Email1 != null)
                                        {
                                            add_address_to_list(Email1, "Contact");
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.DistList"))
                            {
                                if (m_BoolContact)
                                {
                                    // The item is converted to its typed form and cast to a
                                    // distribution list. The cast sits outside the try, so a
                                    // failure there leaves this item's handling and is caught by
                                    // the catch around this item.
                                    MapiDistributionList mcontact = (MapiDistributionList)(m_PS.ExtractMessage(mi1).ToMapiMessageItem());
                                    try
                                    {
                                        // Members with a null EmailAddress are skipped; any
                                        // failure while walking the list is logged and ends only
                                        // this list.
                                        if (mcontact.Members.Count > 0)
                                        {
                                            foreach (MapiDistributionListMember MailAddr in mcontact.Members)
                                            {
                                                if (MailAddr.EmailAddress != null)
                                                {
                                                    add_address_to_list(MailAddr.EmailAddress, "Contact");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.Task"))
                            {
                                // Task addresses come from two sources that are read
                                // independently: the attendees under Users and the message
                                // recipients. An address that appears on both lists is passed to
                                // add_address_to_list twice.
                                if (m_BoolTask)
                                {
                                    MapiTask mtask = (MapiTask)(m_PS.ExtractMessage(mi1).ToMapiMessageItem());
                                    try
                                    {
                                        // If reading Users.Attendees throws, the exception is
                                        // logged and the recipient list below is still read.
                                        foreach (MapiRecipient to in mtask.Users.Attendees)
                                        {
                                            if (to.EmailAddress != null)
                                            {
                                                add_address_to_list(to.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                    try
                                    {
                                        foreach (Aspose.Email.Mapi.MapiRecipient to in mtask.Recipients)
                                        {
                                            if (to.EmailAddress != null)
                                            {
                                                add_address_to_list(to.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.Appointment") || messageClass.StartsWith("IPM.Schedule"))
                            {
                                // IPM.Appointment must match exactly, but any class beginning with
                                // "IPM.Schedule" is also cast to MapiCalendar. When the typed item
                                // is not a MapiCalendar, the cast fails and the item's catch logs
                                // it.
                                if (m_BoolCalendar)
                                {
                                    MapiCalendar mcalendar = (MapiCalendar)(m_PS.ExtractMessage(mi1).ToMapiMessageItem());
                                    try
                                    {
                                        // The organizer, the recipients and the appointment
                                        // attendees are read in three separate tries, each tagging
                                        // its addresses "Calendar". An exception while reading one
                                        // source skips only that source.
                                        String o1 = mcalendar.Organizer.EmailAddress;
                                        if (o1 != null)
                                        {
                                            add_address_to_list(o1, "Calendar");
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                    try
                                    {
                                        foreach (Aspose.Email.Mapi.MapiRecipient to in mcalendar.Recipients)
                                        {
                                            if (to.EmailAddress != null)
                                            {
                                                add_address_to_list(to.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                    try
                                    {
                                        foreach (Aspose.Email.Mapi.MapiRecipient to in mcalendar.Attendees.AppointmentRecipients)
                                        {
                                            if (to.EmailAddress != null)
                                            {
                                                add_address_to_list(to.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.Activity"))
                            {
                                if (m_BoolJournal)
                                {
                                    // Only recipients of type MAPI_BCC are taken from journal
                                    // items, and they are tagged "Journal". All other recipient
                                    // types on a journal are ignored.
                                    MapiJournal mjornal = (MapiJournal)(m_PS.ExtractMessage(mi1).ToMapiMessageItem());
                                    try
                                    {
                                        if (mjornal.Recipients.Count > 0)
                                        {
                                            foreach (Aspose.Email.Mapi.MapiRecipient to in mjornal.Recipients)
                                            {
                                                if (to.RecipientType.Equals(Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC))
                                                {
                                                    String o12 = to.EmailAddress;
                                                    if (o12 != null)
                                                    {
                                                        add_address_to_list(o12, "Journal");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex3)
                                    {
                                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                        }
                                        String st = ex3.Message;
                                    }
                                }
                            }
                            else
                            {
                                // Any other class, including derived note classes and unknown
                                // types, is extracted and passed to GetEmailFromMapimessage just
                                // like a plain note, regardless of the type flags.
                                MapiMessage mapi = m_PS.ExtractMessage(mi1);
                                GetEmailFromMapimessage(mapi);
                            }
                            }
                            catch (Exception exItem)
                            {
                                // This exact message is rethrown instead of logged, so the catch
                                // around the pass can reopen the store. Any other item error is
                                // logged and the next item follows.
                                if (exItem.Message.Equals("Could not read messages in folder"))
                                {
                                    throw;
                                }
                                WriteLog(DateTime.Now + "___" + exItem.Message + "\n" + exItem.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now + "___" + exItem.Message + "\n______________________________________\n");
                                }
                            }
                        }
                        // The save runs once per folder, after the loop, into temp. m_SaveFormat
                        // is compared case-sensitively, so only the lowercase "outlook" selects
                        // save_email_addressescsv.
                        if (ExtractEmailAddresses.m_BoolOmitStructure)
                        {
                            if (m_SaveFormat == "outlook")
                            {

                                save_email_addressescsv(temp);
                            }
                            else
                            {
                                save_email_addresses(temp);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every exception that reaches here is logged to WriteLog only, never to
                    // WriteLogOuter, and with a shorter separator. Unless it carries the
                    // unreadable-folder message, the method then goes on to the subfolders, and
                    // this folder's addresses are not saved.
                    WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n__\n\n\n");
                    if (ex.Message.Equals("Could not read messages in folder"))
                    {
                        // Replacing m_PS is visible to every caller up the recursion. Their
                        // subfolder loops notice the new instance and look up their remaining
                        // children again in it.
                        if (m_PS != null)
                        {
                            m_PS.Dispose();
                        }
                        else
                        {
                            // m_PS is already null in this branch; FromFile below assigns the new
                            // store in both cases.
                            m_PS = null;
                        }
                        // The store file named by path is opened again, and the new instance
                        // replaces m_PS for the rest of the run.
                        m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(path, false);
                        Aspose.Email.Storage.Pst.FolderInfo fII;
                        // The folder is located in the reopened store by the old folder's entry
                        // ID. FindMessages then lists its items as entry-ID strings rather than
                        // MessageInfo objects.
                        m_PS.TryToGetFolderById(fI.EntryIdString, out fII);
                        System.Collections.Generic.IList<String> mi = m_PS.FindMessages(fII.EntryIdString);
                        // fI is switched to the folder from the new store, so the subfolder walk
                        // at the end of the method lists its children through that store.
                        fI = fII;
                        int iTotal = 0;
                        // A null or empty list gives iTotal 0. That skips the item loop and the
                        // save, leaving only the directory step and the subfolder walk.
                        if (mi == null || mi.Count == 0)
                        {
                            iTotal = 0;
                        }
                        else
                        {
                            iTotal = mi.Count;
                        }
                        String mp = "";
                        String temp = "";
                        mp = strPath;
                        mp = funToMakeDirAcceptable(mp);

                        // The directory step repeats the normal pass. When the normal pass already
                        // created the same path, Directory.Exists finds it and temp is set without
                        // a new attempt.
                        if (ExtractEmailAddresses.m_BoolOmitStructure)
                        {
                            if (ExtractEmailAddresses.m_BoolEmptyFolder)
                            {
                                if (iTotal > 0)
                                {
                                    if (!System.IO.Directory.Exists(mp))
                                    {
                                        try
                                        {
                                            // ".\" inside a path makes its format unsupported, so it is removed
                                            while (mp.Contains(@".\"))
                                                mp = mp.Replace(@".\", @"\");
                                            mp = mp.TrimEnd('.');
                                            foreach (char line in System.IO.Path.GetInvalidPathChars())
                                            {
                                                if (mp.Contains(line))
                                                    mp = mp.Replace(line, '_');
                                            }

                                            // temp is a local of the recovery pass, so the
                                            // directory found or created here is the one the
                                            // recovery save uses.
                                            System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(@mp);
                                            temp = mp;
                                        }
                                        catch (Exception exx)
                                        {
                                            WriteLog(DateTime.Now + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + exx.Message + "\n______________________________________\n");
                                            }
                                            if (!exx.Message.Equals("Illegal characters in path."))
                                            {
                                                try
                                                {
                                                    String pathGlobal = "";
                                                    String prefix = @"\\?\";
                                                    if (mp.Contains(prefix))
                                                    {
                                                        pathGlobal = mp;
                                                    }
                                                    else
                                                    {
                                                        pathGlobal = prefix + mp;
                                                    }
                                                    foreach (char line in System.IO.Path.GetInvalidPathChars())
                                                    {
                                                        if (pathGlobal.Contains(line))
                                                            pathGlobal = pathGlobal.Replace(line, '_');
                                                    }
                                                    System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(pathGlobal);

                                                    temp = pathGlobal;
                                                }
                                                catch (Exception exx1)
                                                {
                                                    WriteLog(DateTime.Now + "___" + exx1.Message + "\n" + exx1.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now + "___" + exx1.Message + "\n______________________________________\n");
                                                    }
                                                    String st = exx1.Message;
                                                    String pathGlobal = "";
                                                    if (mp.Contains(@"\\?\"))
                                                    {
                                                        mp = mp.Replace(@"\\?\", "");
                                                        mp = mp.TrimStart(new char[] { '\\' });
                                                        pathGlobal = @"\\?\UNC\" + mp;
                                                    }
                                                    else
                                                    {
                                                        mp = mp.TrimStart(new char[] { '\\' });
                                                        pathGlobal = @"\\?\UNC\" + mp;
                                                    }
                                                    foreach (char line in System.IO.Path.GetInvalidPathChars())
                                                    {
                                                        if (pathGlobal.Contains(line))
                                                            pathGlobal = pathGlobal.Replace(line, '_');
                                                    }
                                                    System.IO.DirectoryInfo di12 = System.IO.Directory.CreateDirectory(pathGlobal);
                                                    temp = pathGlobal;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        temp = mp;
                                    }
                                }
                            }
                            else
                            {
                                if (!System.IO.Directory.Exists(mp))
                                {
                                    try
                                    {
                                        // ".\" inside a path makes its format unsupported, so it is removed
                                        while (mp.Contains(@".\"))
                                            mp = mp.Replace(@".\", @"\");
                                        mp = mp.TrimEnd('.');
                                        foreach (char line in System.IO.Path.GetInvalidPathChars())
                                        {
                                            if (mp.Contains(line))
                                                mp = mp.Replace(line, '_');
                                        }
                                        System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(@mp);
                                        temp = mp;
                                    }
                                    catch (Exception exx)
                                    {
                                        WriteLog(DateTime.Now + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now + "___" + exx.Message + "\n______________________________________\n");
                                        }
                                        if (!exx.Message.Equals("Illegal characters in path."))
                                        {
                                            try
                                            {
                                                String pathGlobal = "";
                                                String prefix = @"\\?\";
                                                if (mp.Contains(prefix))
                                                {
                                                    pathGlobal = mp;
                                                }
                                                else
                                                {
                                                    pathGlobal = prefix + mp;
                                                }
                                                foreach (char line in System.IO.Path.GetInvalidPathChars())
                                                {
                                                    if (pathGlobal.Contains(line))
                                                        pathGlobal = pathGlobal.Replace(line, '_');
                                                }
                                                System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(pathGlobal);

                                                temp = pathGlobal;
                                            }
                                            catch (Exception exx1)
                                            {
                                                WriteLog(DateTime.Now + "___" + exx1.Message + "\n" + exx1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now + "___" + exx1.Message + "\n______________________________________\n");
                                                }
                                                String st = exx1.Message;
                                                String pathGlobal = "";
                                                if (mp.Contains(@"\\?\"))
                                                {
                                                    mp = mp.Replace(@"\\?\", "");
                                                    mp = mp.TrimStart(new char[] { '\\' });
                                                    pathGlobal = @"\\?\UNC\" + mp;
                                                }
                                                else
                                                {
                                                    mp = mp.TrimStart(new char[] { '\\' });
                                                    pathGlobal = @"\\?\UNC\" + mp;
                                                }
                                                foreach (char line in System.IO.Path.GetInvalidPathChars())
                                                {
                                                    if (pathGlobal.Contains(line))
                                                        pathGlobal = pathGlobal.Replace(line, '_');
                                                }
                                                System.IO.DirectoryInfo di12 = System.IO.Directory.CreateDirectory(pathGlobal);
                                                temp = pathGlobal;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    temp = mp;
                                }
                            }
                        }

                        // Only Maximum is reset here; the loop sets Value again starting from 0
                        // with the first item.
                        progressBar1.Invoke(new Action(() =>
                         {
                             progressBar1.Maximum = iTotal;
                         }));



                        if (iTotal > 0)
                        {
                            // The loop starts again at the first item. Items the normal pass
                            // handled before the failure are processed a second time into the same
                            // collections.
                            for (int i = 0; i < iTotal; i++)
                            {
                                if (m_bool)
                                {
                                    break;
                                }
                                try
                                {
                                    // The progress updates repeat those of the normal pass, and
                                    // their failures are likewise ignored.
                                    progressBar1.Invoke(new Action(() =>
                                     {
                                         progressBar1.Value = i;
                                     }));


                                    label1.Invoke(new Action(() =>
                                     {
                                         label1.Text = "Extracting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString();
                                     }));
                                }
                                catch (Exception) { }

                                try
                                {
                                // Here every item is extracted up front by entry ID, because no
                                // MessageInfo is available, and the class is read from the
                                // extracted message. The branches below convert this same message
                                // instead of extracting it again, so every item is extracted even
                                // when its type flag is off.
                                MapiMessage mapi = m_PS.ExtractMessage(mi[i]);
                                var messageClass = mapi.MessageClass;

                                if (messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE")
                                      || messageClass.Equals("IPM.Post"))
                                {
                                    GetEmailFromMapimessage(mapi);
                                }
                                else if (messageClass.Equals("IPM.Contact"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // mapi.ToMapiMessageItem converts the message that was
                                        // already extracted; a failed cast is caught by the item's
                                        // catch, as in the normal pass.
                                        MapiContact mcontact = (MapiContact)(mapi.ToMapiMessageItem());
                                        try
                                        {
                                            String Email1 = mcontact.ElectronicAddresses.Email1.EmailAddress;
                                            if (Email1 != null)
                                            {
                                                add_address_to_list(Email1, "Contact");
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                        try
                                        {
                                            String Email1 = mcontact.ElectronicAddresses.Email2.EmailAddress;
                                            if (Email1 != null)
                                            {
                                                add_address_to_list(Email1, "Contact");
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                        try
                                        {
                                            String Email1 = mcontact.ElectronicAddresses.Email3.EmailAddress;
                                            if (Email1 != null)
                                            {
                                                add_address_to_list(Email1, "Contact");
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                    }
                                }
                                else if (messageClass.Equals("IPM.DistList"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Distribution lists are converted from the same extracted
                                        // message and walked member by member as in the normal
                                        // pass.
                                        MapiDistributionList mcontact = (MapiDistributionList)(mapi.ToMapiMessageItem());
                                        try
                                        {
                                            if (mcontact.Members.Count > 0)
                                            {
                                                foreach (MapiDistributionListMember MailAddr in mcontact.Members)
                                                {
                                                    if (MailAddr.EmailAddress != null)
                                                    {
                                                        add_address_to_list(MailAddr.EmailAddress, "Contact");
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                    }
                                }
                                else if (messageClass.Equals("IPM.Task"))
                                {
                                    if (m_BoolTask)
                                    {
                                        MapiTask mtask = (MapiTask)(mapi.ToMapiMessageItem());
                                        try
                                        {
                                            foreach (MapiRecipient to in mtask.Users.Attendees)
                                            {
                                                if (to.EmailAddress != null)
                                                {
                                                    add_address_to_list(to.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                        try
                                        {
                                            foreach (Aspose.Email.Mapi.MapiRecipient to in mtask.Recipients)
                                            {
                                                if (to.EmailAddress != null)
                                                {
                                                    add_address_to_list(to.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                    }
                                }
                                else if (messageClass.Equals("IPM.Appointment") || messageClass.StartsWith("IPM.Schedule"))
                                {
                                    if (m_BoolCalendar)
                                    {
                                        // Calendar items read the same three sources, organizer,
                                        // recipients and appointment attendees, each in its own
                                        // try.
                                        MapiCalendar mcalendar = (MapiCalendar)(mapi.ToMapiMessageItem());
                                        try
                                        {
                                            String o1 = mcalendar.Organizer.EmailAddress;
                                            if (o1 != null)
                                            {
                                                add_address_to_list(o1, "Calendar");
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                        try
                                        {
                                            foreach (Aspose.Email.Mapi.MapiRecipient to in mcalendar.Recipients)
                                            {
                                                if (to.EmailAddress != null)
                                                {
                                                    add_address_to_list(to.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                        try
                                        {
                                            foreach (Aspose.Email.Mapi.MapiRecipient to in mcalendar.Attendees.AppointmentRecipients)
                                            {
                                                if (to.EmailAddress != null)
                                                {
                                                    add_address_to_list(to.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                    }
                                }
                                else if (messageClass.Equals("IPM.Activity"))
                                {
                                    if (m_BoolJournal)
                                    {
                                        MapiJournal mjornal = (MapiJournal)(mapi.ToMapiMessageItem());
                                        try
                                        {
                                            if (mjornal.Recipients.Count > 0)
                                            {
                                                foreach (Aspose.Email.Mapi.MapiRecipient to in mjornal.Recipients)
                                                {
                                                    if (to.RecipientType.Equals(Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC))
                                                    {
                                                        String o12 = to.EmailAddress;
                                                        if (o12 != null)
                                                        {
                                                            add_address_to_list(o12, "Journal");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex3)
                                        {
                                            WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                                            }
                                            String st = ex3.Message;
                                        }
                                    }
                                }
                                else
                                {
                                    // Unmatched classes again go to GetEmailFromMapimessage, so
                                    // every item whose class matches none of the tests still
                                    // contributes its addresses.
                                    GetEmailFromMapimessage(mapi);
                                }
                                }
                                catch (Exception exItem)
                                {
                                    // Unlike the normal pass, no message is rethrown here: an item
                                    // that fails again with the unreadable-folder message is only
                                    // logged. Recovery therefore runs at most once per call.
                                    WriteLog(DateTime.Now + "___" + exItem.Message + "\n" + exItem.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now + "___" + exItem.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                            // This save mirrors the normal pass and, like it, runs only when the
                            // reopened folder lists items.
                            if (ExtractEmailAddresses.m_BoolOmitStructure)
                            {
                                if (m_SaveFormat == "outlook")
                                {
                                    // temp here is the recovery pass's own directory result, which
                                    // is empty when m_BoolEmptyFolder skipped the step or the
                                    // first attempt hit the illegal-characters message.
                                    save_email_addressescsv(temp);
                                }
                                else
                                {
                                    save_email_addresses(temp);
                                }

                            }
                        }
                    }



                }
            }
                catch (Exception ex3)
                {
                    // Exceptions with these messages and all others are handled the same way:
                    // logged to WriteLog and, with m_BoolLogReport, to WriteLogOuter, and then the
                    // method returns. The return skips the subfolder walk, so the whole subtree
                    // below this folder is left out. This catch is reached by failures outside the
                    // inner try, such as the label updates, or by exceptions thrown inside the
                    // recovery pass.
                    if (ex3.Message.Contains("is not supported by now") || ex3.Message == "Unable to read beyond the end of the stream." || ex3.Message.Contains("Invalid"))
                    {
                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                        if (m_BoolLogReport)
                        {
                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                        }
                        return;
                    }
                    else
                    {
                        WriteLog(DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                        if (m_BoolLogReport)
                        {
                            WriteLogOuter(DateTime.Now + "___" + ex3.Message + "\n______________________________________\n");
                        }
                        return;
                    }
                }
            // Children are visited only after this folder's items and save are finished, so
            // folders are handled depth-first with each parent before its children.
            if (fI.HasSubFolders)
            {
                // psWalk keeps the store this folder's children were listed from. When a recursive
                // call reopens the store and replaces m_PS, the remaining siblings are looked up
                // by entry ID in the new store; if that lookup fails, the original folder info
                // from the old store is used.
                var psWalk = m_PS;
                // GetSubFolders is called once, before any child is visited, so the list comes
                // from the store in use at that moment, even if m_PS is replaced during the walk.
                foreach (var fi1 in fI.GetSubFolders())
                {
                    if (m_bool)
                    {
                        // The return ends the walk at once and skips the remaining siblings. Each
                        // caller up the chain checks the same flag before its next child.
                        return;
                    }
                    var fiNext = fi1;
                    // The out argument is written even when TryToGetFolderById returns false, so
                    // fiNext is set back to fi1 on failure.
                    if (m_PS != psWalk && !m_PS.TryToGetFolderById(fi1.EntryIdString, out fiNext))
                    {
                        fiNext = fi1;
                    }
                    // The child's path is this folder's adjusted path plus its display name with
                    // every colon removed. A child named "Re: Plans" under "D:\Out\Inbox" gives
                    // "D:\Out\Inbox\Re Plans"; other characters are left for the next call's
                    // trimming and adjustment.
                    String ss = strPath + "\\" + fiNext.DisplayName.Replace(":", "");
                    RecursePSTAdd(fiNext, ss, path);
                }
            }
        }
    }
}
