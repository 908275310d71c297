/*
 * Walks an OLM mailbox folder tree and collects email addresses from each folder's items into
 * shared lists, showing progress on the form as it goes. ExportRecurseOLMAdd builds the folder's
 * output path and loads its messages. It reads them in batches of 1000 and picks an extraction
 * routine by message class, then calls itself for each subfolder. When
 * ExtractEmailAddresses.m_BoolOmitStructure is set, the shared address collections are cleared at
 * the start of every folder and saved after that folder's items, so each folder gets its own
 * result. The m_bool flag, checked before each batch, each item and each subfolder, stops the
 * walk. The EML and EMLX methods turn a tree node into an adjusted path and pass it to their
 * recursive counterparts.
 */
using System;
using System.Windows.Forms;
using RenbeRix;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using System.Globalization;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Linq;
namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        #region Recursive Function

        //OLM Conversion-- 03-Apr-2022
        public void ExportRecurseOLMAdd(OlmFolder fI, string strfull)
        {
            // Splits the incoming path on backslashes so each segment can be trimmed and joined
            // again. Unlike the EML variants below, empty segments are not skipped: an empty
            // segment still adds a separator.
            string[] dblist = strfull.Split(new char[] { '\\' });
            string strPath = "";
            // With the omit-structure option set, every collection is emptied on entry to each
            // folder, including recursive calls. As a result, each folder's saved output holds
            // only addresses found in that folder, not in its parents or earlier siblings.
            if (ExtractEmailAddresses.m_BoolOmitStructure)
            {
                //phase2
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
            try
            {
                // Joins the trimmed segments with backslashes. For example, "D:\Out\ Inbox "
                // becomes "D:\Out\Inbox". The first segment seeds strPath and each later one is
                // added after a separator.
                foreach (var val in dblist)
                {
                    if (strPath.Equals(""))
                    {
                        strPath = val.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + val.Trim();
                    }
                }
                // Control.Invoke runs the update on the thread that owns the label, which lets
                // this method run on a worker thread. The label shows the path relative to
                // Kernel_Email_Converter.m_MainPath, with that prefix and its trailing backslash
                // removed.
                labelMigratingFolder.Invoke((Action)(() =>
                {
                    labelMigratingFolder.Text = strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", "");
                }));
                // The tooltip carries the same relative path as the label text, so a long folder
                // path can still be read in full.
                labelMigratingFolder.Invoke((Action)(() =>
                {
                    toolTip1.SetToolTip(labelMigratingFolder, strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", ""));
                }));


                //Check directory;
                strPath = funToMakeDirAcceptable(strPath);
                // Resets the progress bar and the shared iProcessing counter for each folder
                // before the new total is known.
                progressBar1.Invoke((Action)(() =>
                {
                    progressBar1.Value = 0;
                }));
                iProcessing = 0;
                progressBar1.Invoke((Action)(() =>
                {
                    progressBar1.Maximum = 0;
                }));
                List<OlmMessageInfo> lst = new List<OlmMessageInfo>();
                // Messages are loaded only when the folder reports any. A folder with more than
                // ten messages is cut down to its first ten when either CForLaunchUp flag is set;
                // otherwise every message is listed. A folder with ten or fewer is always read in
                // full.
                if (fI.MessageCount > 0)
                {
                    if (fI.MessageCount > 10)
                    {
                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                        {
                            lst = fI.EnumerateMessages(0, 10).ToList();
                        }
                        else
                        {
                            lst = fI.EnumerateMessages().ToList();
                        }
                    }
                    else
                    {
                        lst = fI.EnumerateMessages().ToList();
                    }
                }
                int iTotal = 0;
                // iTotal is the number of items actually listed, after any cap, and it drives the
                // progress bar, the batch count and the item loop. A null or empty list leaves it
                // at zero.
                if (lst == null || lst.Count == 0)
                {
                    iTotal = 0;

                }
                else
                {
                    iTotal = lst.Count;
                }
                //create directory by proper file name
                string fulll = "";
                // Called even when the folder has no items. Its return value is the target that
                // save_email_addresses receives further down.
                fulll = strToCreateDirectory(strPath,iTotal);

                progressBar1.Invoke((Action)(() =>
                {
                    progressBar1.Maximum = iTotal;
                }));
                // Splits the work into batches of 1000. x is the number of full batches, y the
                // remainder, and z the batch count. For example, iTotal 2500 gives x=2, y=500,
                // z=3; iTotal 2000 gives x=2, y=0, z=2; iTotal 500 gives x=0 and z=1. When iTotal
                // is 0, z is also 1, but the batch loop is skipped by the iTotal check below.
                int x = iTotal / 1000;
                int y = iTotal % 1000;
                int k = 0, z = 0;
                if (x == 0)
                {
                    z = 1;
                }
                else
                {
                    if (y != 0)
                    {
                        z = x + 1;
                    }
                    else
                    {
                        z = x;
                    }
                }


                // Everything below, including the omit-structure save, runs only for folders with
                // at least one item. An empty folder therefore writes no address output, although
                // its subfolders are still visited.
                if (iTotal > 0)
                {
                    for (; z > k; k++)
                    {

                        // m_bool is shared with the rest of the form. Once it is true, the
                        // remaining batches are skipped and the walk also stops before the next
                        // subfolder.
                        if (m_bool == true)
                        {
                            break;
                        }

                        int start = 0;
                        int final = 0;

                        // Only the last batch (k equal to z-1) can be partial. With iTotal 2500,
                        // k=2 gives start 2000 and final 2500. With iTotal 2000, the last batch
                        // k=1 runs from 1000 to 2000 because y is 0. Every earlier batch covers
                        // exactly 1000 items.
                        if (z - 1 == k)
                        {
                            if (y != 0)
                            {
                                start = k * 1000;
                                final = start + y;
                            }
                            else
                            {
                                start = k * 1000;
                                final = start + 1000;
                            }
                        }
                        else
                        {
                            start = k * 1000;
                            final = start + 1000;
                        }

                        // i indexes lst directly, so the batches together cover indexes 0 to
                        // iTotal-1 exactly once.
                        for (int i = start; i < final; i++)
                        {

                            // Checked before every item, so a stop request takes effect within one
                            // item rather than at the end of a 1000-item batch.
                            if (m_bool == true)
                            {
                                break;
                            }
                            // Progress updates are wrapped so that a UI failure, such as the
                            // control being disposed, does not stop extraction. The counter shows
                            // the zero-based index i, so the last item reads as iTotal-1 of
                            // iTotal.
                            try
                            {
                                progressBar1.Invoke((Action)(() =>
                                {
                                    progressBar1.Value = i;
                                }));
                                label1.Invoke((Action)(() =>
                                {
                                    label1.Text = "Extracting item No.- " + i.ToString() + " of " + iTotal.ToString();
                                }));
                            }
                            catch (Exception)
                            {
                                //ignored
                            }

                            OlmMessageInfo emailToSave = lst[i];
                            m_OLM.ExtractMapiMessage(emailToSave);
                            MailConversionOptions mc = new MailConversionOptions();
                            mc.KeepOriginalEmailAddresses = true;
                            mc.PreserveEmbeddedMessageFormat = true;
                            mc.PreserveRtfContent = true;
                            // The message class is compared with exact, case-sensitive Equals.
                            // Only the listed spellings match, and a class with a suffix such as
                            // "IPM.Note.SMIME" matches no branch, so that item is passed over.
                            // Mail and posts are always processed; the other classes also need
                            // their matching m_Bool option.
                            string typeName = emailToSave.MessageClass;
                            if (typeName.Equals("IPM.Note") || typeName.Equals("IPM.NOTE") || typeName.Equals("IPM.Post"))
                            {
                                // Mail and post items are turned into a MapiMessage and handed to
                                // GetEmailFromMapimessage, which collects their addresses. The
                                // conversion and cast sit outside any per-item try, so a failure
                                // here goes to the outer handler for the whole folder.
                                Aspose.Email.Mapi.MapiMessage mm = (Aspose.Email.Mapi.MapiMessage)m_OLM.ExtractMapiMessage(emailToSave).ToMapiMessageItem();
                                GetEmailFromMapimessage(mm);
                            }
                            else if (typeName.Equals("IPM.Contact"))
                            {
                                // Contact items are read only when m_BoolContact is set. Each of
                                // the three address slots has its own try block, so a missing or
                                // unreadable Email1 does not stop Email2 and Email3 from being
                                // read.
                                if (m_BoolContact)
                                {
                                    Aspose.Email.Mapi.MapiContact md = (Aspose.Email.Mapi.MapiContact)m_OLM.ExtractMapiMessage(emailToSave).ToMapiMessageItem();
                                    try
                                    {
                                        // A null address is skipped. Any non-null value is passed
                                        // to add_address_to_list with the "Contact" tag.
                                        string email = md.ElectronicAddresses.Email1.EmailAddress;
                                        if (email != null)
                                        {
                                            add_address_to_list(email, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // WriteLog gets the timestamp, message and stack trace.
                                        // WriteLogOuter gets a shorter entry without the stack
                                        // trace, and only when m_BoolLogReport is set. The item's
                                        // remaining slots are still read.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                    // Second address slot, handled like the first: logged on
                                    // failure and skipped when null.
                                    try
                                    {
                                        string email1 = md.ElectronicAddresses.Email2.EmailAddress;
                                        if (email1 != null)
                                        {
                                            add_address_to_list(email1, "Contact");
                                        }
                                    }
                                    catch (Exception ex11)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex11.Message + "\n" + ex11.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex11.Message + "\n______________________________________\n");
                                        }
                                    }
                                    // Third address slot, handled like the first two.
                                    try
                                    {
                                        string email2 = md.ElectronicAddresses.Email3.EmailAddress;
                                        if (email2 != null)
                                        {
                                            add_address_to_list(email2, "Contact");
                                        }
                                    }
                                    catch (Exception ex111)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex111.Message + "\n" + ex111.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex111.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (typeName.Equals("IPM.DistList"))
                            {
                                // Distribution lists are gated by the same m_BoolContact option as
                                // contacts, and their member addresses are tagged "Contact" too.
                                if (m_BoolContact)
                                {
                                    Aspose.Email.Mapi.MapiDistributionList mb = (Aspose.Email.Mapi.MapiDistributionList)m_OLM.ExtractMapiMessage(emailToSave).ToMapiMessageItem();
                                    try
                                    {
                                        // One try block covers the whole member loop, so an
                                        // exception on one member skips all the members after it
                                        // in the same list.
                                        if (mb.Members.Count > 0)
                                        {
                                            foreach (Aspose.Email.Mapi.MapiDistributionListMember on in mb.Members)
                                            {
                                                if (on.EmailAddress != null)
                                                {
                                                    add_address_to_list(on.EmailAddress, "Contact");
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
                            else if (typeName.Equals("IPM.Task"))
                            {
                                // Task items need m_BoolTask. Addresses are read from the task's
                                // attendee users first and then from its recipients, in separate
                                // try blocks, so a failure in one source does not skip the other.
                                // Both are tagged "Task".
                                if (m_BoolTask)
                                {
                                    Aspose.Email.Mapi.MapiTask ml = (Aspose.Email.Mapi.MapiTask)m_OLM.ExtractMapiMessage(emailToSave).ToMapiMessageItem();
                                    try
                                    {
                                        foreach (MapiRecipient obj1 in ml.Users.Attendees)
                                        {
                                            if (obj1.EmailAddress != null)
                                            {
                                                add_address_to_list(obj1.EmailAddress, "Task");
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
                                    try
                                    {
                                        // Recipients are collected in addition to the attendees
                                        // above. The same address can reach add_address_to_list
                                        // twice if it appears in both sources.
                                        foreach (MapiRecipient obj in ml.Recipients)
                                        {
                                            if (obj.EmailAddress != null)
                                            {
                                                add_address_to_list(obj.EmailAddress, "Task");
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
                            else if (typeName.Equals("IPM.Appointment"))
                            {
                                // Appointments need m_BoolCalendar. The organizer, the recipients
                                // and the appointment attendees are read in three independent try
                                // blocks, and all of them are tagged "Calendar".
                                if (m_BoolCalendar)
                                {
                                    Aspose.Email.Mapi.MapiCalendar mn = (Aspose.Email.Mapi.MapiCalendar)m_OLM.ExtractMapiMessage(emailToSave).ToMapiMessageItem();
                                    try
                                    {
                                        // A missing organizer makes this line throw. The error is
                                        // logged, and the recipients and attendees are still read.
                                        string oo = mn.Organizer.EmailAddress;
                                        if (oo != null)
                                        {
                                            add_address_to_list(oo, "Calendar");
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
                                        foreach (MapiRecipient obj in mn.Recipients)
                                        {
                                            if (obj.EmailAddress != null)
                                            {
                                                add_address_to_list(obj.EmailAddress, "Calendar");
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
                                    try
                                    {
                                        // Attendees come from a separate collection from
                                        // Recipients above, so an address in both is passed on
                                        // once for each.
                                        foreach (MapiRecipient obj in mn.Attendees.AppointmentRecipients)
                                        {
                                            if (obj.EmailAddress != null)
                                            {
                                                add_address_to_list(obj.EmailAddress, "Calendar");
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
                            else if (typeName.Equals("IPM.Activity"))
                            {
                                // Journal items need m_BoolJournal. Only recipients whose type is
                                // MAPI_BCC are collected. Recipients of any other type in the item
                                // are ignored, and the BCC addresses are tagged "Journal".
                                if (m_BoolJournal)
                                {
                                    Aspose.Email.Mapi.MapiJournal mo = (Aspose.Email.Mapi.MapiJournal)m_OLM.ExtractMapiMessage(emailToSave).ToMapiMessageItem();
                                    try
                                    {
                                        if (mo.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient or in mo.Recipients)
                                            {
                                                if (or.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string sent = or.EmailAddress;
                                                    if (sent != null)
                                                    {
                                                        add_address_to_list(sent, "Journal");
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
                        }
                    }

                    //phase2
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        save_email_addresses(fulll);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure not caught per item ends up here, such as a failed conversion cast,
                // a listing error or a save error. It is logged in the same two-level way as the
                // per-item handlers.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // Only an exception with exactly this message lets execution go on to the
                // subfolders. Any other exception returns at once, leaving this folder's
                // subfolders unvisited, along with the rest of the folder's items.
                if (ex.Message != "Unable to read beyond the end of the stream.")
                {
                    return;
                }
            }

            // Subfolders are visited depth-first, each one fully before the next sibling.
            if (fI.SubFolders.Count > 0)
            {
                foreach (var a in fI.SubFolders)
                {
                    // Returning here, rather than breaking, means no later sibling is started once
                    // a stop has been requested.
                    if (m_bool == true)
                    {
                        return;
                    }
                    // The child path builds on strPath after funToMakeDirAcceptable has adjusted
                    // it, so the recursive call starts from the adjusted parent path. Colons are
                    // removed from the subfolder name, and the segments are trimmed again when the
                    // call splits the path.
                    string strTemp = strPath + "\\" + a.Name.Replace(":", "");
                    ExportRecurseOLMAdd(a, strTemp);
                }
            }
        }


        /// <summary>
        /// Builds the output path for an EML tree node and hands it, with the node, to
        /// ExportRecurseEMLFolderAdd. Any exception from building the path or from the recursive
        /// export is logged and swallowed, so the caller goes on normally.
        /// </summary>
        public void ExportRecursiveEMLFolderAdd(TreeNode tr, string path)
        {
            try
            {
                // Builds the output path for an EML tree node from the main path plus the node's
                // full path, with colons removed. A leading empty segment sets the path to a single
                // backslash, so a leading separator keeps the path rooted; later empty segments are skipped.
                string[] dblist = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split(new char[] { '\\' });
                string strPath = "";
                // Example: with m_MainPath "D:\Out" and a node path "Mail\ Inbox", the segments
                // give "D:\Out\Mail\Inbox". Only the node path has colons removed, so the drive
                // colon in the main path survives.
                foreach (var val in dblist)
                {
                    if (val == "")
                    {
                        if (strPath.Equals(""))
                        {
                            strPath = "\\";
                        }
                        continue;
                    }
                    if (strPath.Equals(""))
                    {
                        strPath = val.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + val.Trim();
                    }

                }

                // The adjusted path is what the recursive EML export receives, so any changes
                // funToMakeDirAcceptable makes apply to every folder under this node.
                strPath = funToMakeDirAcceptable(strPath);
                // Runs only if building the path succeeded. Errors raised inside the recursion
                // also end up in the handler below, which stops the rest of that export.
                ExportRecurseEMLFolderAdd(strPath, tr);
            }
            catch (Exception ex)
            {
                // Same two-level logging as the OLM walk: WriteLog gets the full entry and
                // WriteLogOuter a short one when m_BoolLogReport is set.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// EMLX counterpart of the method above. It builds the path from the tree node and hands it
        /// to ExportRecurseEMLXFolderAdd, logging and swallowing any exception from either step.
        /// </summary>
        public void ExportRecursiveEMLXFolderAdd(TreeNode tr, string path)
        {
            try
            {
                // Builds the EMLX node's output path the same way as the EML one: main path plus
                // node path, colons removed, segments trimmed, a leading empty segment setting a
                // single backslash and later empty segments skipped.
                string[] dblist = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split(new char[] { '\\' });
                string strPath = "";
                // With m_MainPath "D:\Out" and a node path "Mail\ Sent", the result is
                // "D:\Out\Mail\Sent". A node path with a doubled separator collapses to a single
                // one, because empty segments after the first are skipped.
                foreach (var val in dblist)
                {
                    if (val == "")
                    {
                        if (strPath.Equals(""))
                        {
                            strPath = "\\";
                        }
                        continue;
                    }
                    if (strPath.Equals(""))
                    {
                        strPath = val.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + val.Trim();
                    }


                }

                // The adjusted path is the base the recursive EMLX export works from for this node
                // and everything below it.
                strPath = funToMakeDirAcceptable(strPath);

                // As with EML, only called after the path was built without an exception. Failures
                // inside the recursion are caught and logged below.
                ExportRecurseEMLXFolderAdd(strPath, tr);
            }
            catch (Exception ex)
            {
                // Logged in the same two-level way as the other handlers. The method then returns
                // normally, so the caller gets no sign that the export stopped.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
       
        #endregion
    }
}
