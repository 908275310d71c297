/*
 * Collects email addresses from items in an Outlook PST store opened in m_PS and, when
 * m_BoolOmitStructure is set, saves them to one output file. Two entry points walk a batch of
 * items in the same way: one takes MessageInfo entries, the other takes entry ID strings. Each
 * item is routed by its MAPI message class. Mail-like and unrecognised items go to
 * GetEmailFromMapimessage, while contacts, distribution lists, tasks, calendar items and journal
 * entries have their address fields read and passed to add_address_to_list, gated by the
 * m_BoolContact, m_BoolTask, m_BoolCalendar and m_BoolJournal flags. Progress is pushed to
 * progressBar1 and label1 through Invoke, and m_bool stops the loop early. Both methods dispose
 * m_PS and set it to null at the end, so the store must be reopened into m_PS before either method
 * runs again.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Cells;
using Aspose.Pdf;
using Aspose.Words;
using Aspose.Slides;
using Aspose.Imaging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.Json;

using System.Windows.Forms;


namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Walks msgColl in order and collects addresses from each item. The message class is read
        /// from the lightweight MessageInfo before the full message is pulled from m_PS. Because of
        /// this, items whose type flag is off are never extracted at all. Of the parameters, only
        /// strPath (passed to strToCreateDirectory) and msgColl are read here.
        /// </summary>
        public void FunToExtractEmailPstMIC(string strPath, FolderIdGetSet objSubNode, FolderIdGetSet objGS, MessageInfoCollection msgColl, bool recursive)
        {

            // Declared outside the try so the progress lambdas can capture it. It holds the number
            // of items to process and the progress bar maximum.
            int iTotal;
            try
            {
                string strFilePath = "";
                iTotal = 0;
                // A null or empty collection gives iTotal 0. The loop and the save are then
                // skipped, but m_PS is still disposed further down.
                if (msgColl == null || msgColl.Count == 0)
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = msgColl.Count;
                }

                // strFilePath keeps its empty value unless this flag is set. The save at the end
                // is guarded by the same flag, so the empty path is never used for output.
                if (ExtractEmailAddresses.m_BoolOmitStructure)
                {
                    strFilePath = strToCreateDirectory(strPath, iTotal);
                }

                // Invoke runs the assignment on the control's own thread and blocks until it
                // finishes. With iTotal 0 the bar gets a maximum of 0.
                progressBar1.Invoke(new System.Action(() => { progressBar1.Maximum = iTotal; }));
                if (iTotal > 0)
                {
                    //Begin For
                    for (int ifor = 0; ifor < iTotal; ++ifor)
                    {
                        try
                        {
                            // m_bool is checked once per item before any work is done. Breaking
                            // out still falls through to the save and to the disposal of m_PS, so
                            // addresses gathered so far are written out.
                            if (m_bool == true)
                            {

                                break;
                            }
                            // UI update failures are swallowed so they cannot stop extraction.
                            // Because Invoke waits, the captured ifor is read before the loop
                            // advances. For 5 items, at ifor 2 the bar shows 2 of 5 and the label
                            // reads item 3 of 5. The bar therefore never reaches its maximum
                            // inside the loop.
                            try
                            {
                                progressBar1.Invoke(new System.Action(() => { progressBar1.Value = ifor; }));
                                label1.Invoke(new System.Action(() => { label1.Text = "Extracting item No.- " + ((int)(ifor + 1)) + " of " + iTotal; }));

                            }
                            catch (Exception) { }
                            // msgColl[ifor] is read only after the progress update. An indexing
                            // failure here lands in the per-item catch, is logged, and the loop
                            // moves on.
                            MessageInfo clt_mi = msgColl[ifor];
                            string strMsgClass = clt_mi.MessageClass;
                            // These are exact, case-sensitive comparisons. A class such as
                            // "IPM.Note.SMIME" does not match here, but it reaches the final else
                            // branch, which does the same extraction.
                            if ((strMsgClass.Equals("IPM.Note")) | (strMsgClass.Equals("IPM.NOTE") | (strMsgClass.Equals("IPM.Post"))))
                            {
                                // The full MapiMessage is extracted from the store only on this
                                // path, and all address handling for it is left to
                                // GetEmailFromMapimessage.
                                MapiMessage mailold = m_PS.ExtractMessage(clt_mi);
                                GetEmailFromMapimessage(mailold);
                            }
                            else if (strMsgClass.Equals("IPM.Contact"))
                            {
                                // With m_BoolContact off, a contact is skipped without extraction.
                                // It is not routed to the mail fallback either.
                                if (m_BoolContact)
                                {
                                    // The cast sits outside the inner try blocks. If the converted
                                    // item is not a MapiContact, the InvalidCastException goes to
                                    // the per-item catch and the whole item is skipped.
                                    MapiContact mc = (MapiContact)m_PS.ExtractMessage(clt_mi).ToMapiMessageItem();
                                    // Each of the three email slots has its own try. An exception
                                    // while reading Email1, for example from an empty slot, still
                                    // lets Email2 and Email3 be read.
                                    try
                                    {
                                        string strEmail = mc.ElectronicAddresses.Email1.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // This is the logging pattern used throughout. WriteLog
                                        // always gets the timestamp, message and stack trace.
                                        // WriteLogOuter gets only the timestamp and message, and
                                        // only when m_BoolLogReport is on.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        // This is the second slot, handled the same way as Email1.
                                        // A null address is skipped rather than passed on.
                                        string strEmail = mc.ElectronicAddresses.Email2.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        // This is the third slot, handled the same way. The same
                                        // address may be passed to add_address_to_list more than
                                        // once if it appears in several slots.
                                        string strEmail = mc.ElectronicAddresses.Email3.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if (strMsgClass.Equals("IPM.DistList"))
                            {
                                // Distribution lists share the contact flag, so turning
                                // m_BoolContact off drops both contacts and lists.
                                if (m_BoolContact)
                                {
                                    // A failed cast or extraction here goes to the per-item catch,
                                    // not the try below.
                                    MapiDistributionList mdl = (MapiDistributionList)m_PS.ExtractMessage(clt_mi).ToMapiMessageItem();
                                    try
                                    {
                                        // One try covers the whole member loop. An exception on
                                        // one member stops the remaining members of this list from
                                        // being added.
                                        if (mdl.Members.Count > 0)
                                        {
                                            // Each member with a non-null address is passed on
                                            // with the "Contact" label, the same label used for
                                            // contact cards.
                                            foreach (MapiDistributionListMember mdi in mdl.Members)
                                            {
                                                if (mdi.EmailAddress != null)
                                                {
                                                    add_address_to_list(mdi.EmailAddress, "Contact");
                                                }
                                            }

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if (strMsgClass.Equals("IPM.Task"))
                            {
                                if (m_BoolTask)
                                {
                                    // The task is extracted only when m_BoolTask is on. A cast
                                    // failure skips the item through the per-item catch.
                                    MapiTask om = (MapiTask)m_PS.ExtractMessage(clt_mi).ToMapiMessageItem();
                                    try
                                    {
                                        // Users.Attendees and the task's Recipients are read in
                                        // separate tries. A failure in the first still lets the
                                        // recipients be collected.
                                        foreach (MapiRecipient mr1 in om.Users.Attendees)
                                        {
                                            if (mr1.EmailAddress != null)
                                            {
                                                add_address_to_list(mr1.EmailAddress, "Task");
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        // Recipients are read after attendees. An address present
                                        // in both is passed to add_address_to_list twice, and
                                        // whether it is stored twice depends on that method.
                                        foreach (MapiRecipient mr in om.Recipients)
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
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if ((strMsgClass.Equals("IPM.Appointment")) | (strMsgClass.StartsWith("IPM.Schedule")))
                            {
                                // The branch matches "IPM.Appointment" exactly, or any class
                                // starting with "IPM.Schedule", so meeting requests and responses
                                // are handled as calendar items here.
                                if (m_BoolCalendar)
                                {

                                    // Meeting-class items must convert to a MapiCalendar. If they
                                    // do not, the cast throws and the item is logged and skipped
                                    // by the per-item catch.
                                    MapiCalendar om = (MapiCalendar)m_PS.ExtractMessage(clt_mi).ToMapiMessageItem();
                                    try
                                    {
                                        // The organizer is read first in its own try. A missing
                                        // organizer only drops that one address.
                                        string strEmail = om.Organizer.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        // Calendar recipients and the attendee list below are
                                        // separate sources, each in its own try. Either can fail
                                        // without losing the other.
                                        foreach (MapiRecipient mr in om.Recipients)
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
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        // AppointmentRecipients can repeat people already seen in
                                        // Recipients. They are passed on again with the same
                                        // "Calendar" label.
                                        foreach (MapiRecipient mr in om.Attendees.AppointmentRecipients)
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
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if ((strMsgClass.Equals("IPM.Activity")))
                            {

                                // Journal entries are extracted only when m_BoolJournal is on. The
                                // Count check below only avoids an empty loop.
                                if (m_BoolJournal)
                                {
                                    MapiJournal om = (MapiJournal)m_PS.ExtractMessage(clt_mi).ToMapiMessageItem();
                                    try
                                    {
                                        if (om.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient mr in om.Recipients)
                                            {
                                                // Only recipients of type MAPI_BCC are collected
                                                // from a journal entry. All other recipient types
                                                // are ignored.
                                                if (mr.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string strEmail = mr.EmailAddress;
                                                    if (strEmail != null)
                                                    {
                                                        add_address_to_list(strEmail, "Journal");
                                                    }
                                                }
                                            }

                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else
                            {

                                // Every class not matched above, including note variants outside
                                // the exact strings, is treated as a mail message.
                                MapiMessage mailold = m_PS.ExtractMessage(clt_mi);
                                GetEmailFromMapimessage(mailold);
                            }

                        }
                        catch (Exception ex)
                        {
                            // The per-item catch keeps one bad item from ending the batch. It logs
                            // the error and continues with the next index.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                        }



                    }  //End For

                    // Saving happens once, after the whole loop, and only in omit-structure mode.
                    // It writes to the path built by strToCreateDirectory before the loop.
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        // The exact string "outlook" selects the CSV writer. Any other value of
                        // m_SaveFormat uses save_email_addresses.
                        if (m_SaveFormat == "outlook")
                        {
                            save_email_addressescsv(strFilePath);
                        }
                        else
                        {
                            save_email_addresses(strFilePath);
                        }
                    }
                }


                // The store is released here, whether or not any items were processed. Calling
                // either method again without assigning a new store to m_PS throws a
                // NullReferenceException inside the outer try, which is logged.
                m_PS.Dispose();
                m_PS = null;


            }
            catch (Exception ex)
            {
                // The outer catch covers setup, the save and disposal. If it is reached before the
                // lines above, m_PS is left open and not nulled.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }


            }
        }

        /// <summary>
        /// This version does the same address collection but takes entry ID strings. Each message
        /// is fully extracted from m_PS first, and its class is read from the extracted message.
        /// Unlike the MessageInfo version, items whose type flag is off are still extracted before
        /// being skipped. Only strPath and msgIdes are read here.
        /// </summary>
        public void FunToExtractEmailPstMID(string strPath, FolderIdGetSet objSubNode, FolderIdGetSet objGS, IList<string> msgIdes, bool recursive)
        {

            // This holds the item count and is captured by the progress lambdas, as in the
            // MessageInfo version.
            int iTotal;
            try
            {
                string strFilePath = "";
                iTotal = 0;
                // A null or empty ID list gives iTotal 0. No items are processed or saved, but
                // m_PS is still disposed.
                if (msgIdes == null || msgIdes.Count == 0)
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = msgIdes.Count;
                }
                //create only when omit directory structure is set
                if (ExtractEmailAddresses.m_BoolOmitStructure)
                {
                    // strToCreateDirectory receives the item count along with the path. Its result
                    // is used only by the save after the loop.
                    strFilePath = strToCreateDirectory(strPath, iTotal);
                }

                // The bar maximum is set on the UI thread before the loop. Per-item updates then
                // set Value from 0 to iTotal - 1.
                progressBar1.Invoke(new System.Action(() => { progressBar1.Maximum = iTotal; }));

                if (iTotal > 0)
                {
                    //Begin For
                    for (int ifor = 0; ifor < iTotal; ++ifor)
                    {
                        try
                        {
                            // A set m_bool ends the loop before the next extraction. The partial
                            // results are still saved and the store disposed.
                            if (m_bool == true)
                            {
                                break;
                            }
                            // Progress and label updates are best-effort, and any exception from
                            // them is discarded. With 3 IDs, the last label reads item 3 of 3
                            // while the bar value is 2.
                            try
                            {
                                progressBar1.Invoke(new System.Action(() => { progressBar1.Value = ifor; }));
                                label1.Invoke(new System.Action(() => { label1.Text = "Extracting item No.- " + ((int)(ifor + 1)) + " of " + iTotal; }));


                            }
                            catch (Exception) { }
                            // The extraction happens for every ID before any flag is checked. A
                            // bad or unknown ID throws here, and the per-item catch logs it and
                            // moves on.
                            MapiMessage mai = m_PS.ExtractMessage(msgIdes[ifor]);
                            string strMsgClass = mai.MessageClass;
                            // The same exact, case-sensitive class test is used as in the
                            // MessageInfo version. Non-matching note variants reach the final
                            // else.
                            if ((strMsgClass.Equals("IPM.Note")) | (strMsgClass.Equals("IPM.NOTE") | (strMsgClass.Equals("IPM.Post"))))
                            {
                                GetEmailFromMapimessage(mai);
                            }
                            else if (strMsgClass.Equals("IPM.Contact"))
                            {
                                if (m_BoolContact)
                                {
                                    // The already-extracted message is converted and cast. A type
                                    // mismatch skips the item through the per-item catch.
                                    MapiContact mc = (MapiContact)mai.ToMapiMessageItem();
                                    try
                                    {
                                        // Each email slot is guarded separately, so one unreadable
                                        // slot does not lose the others.
                                        string strEmail = mc.ElectronicAddresses.Email1.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        string strEmail = mc.ElectronicAddresses.Email2.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        string strEmail = mc.ElectronicAddresses.Email3.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Contact");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if (strMsgClass.Equals("IPM.DistList"))
                            {
                                // Distribution lists use the contact flag here as well.
                                if (m_BoolContact)
                                {
                                    MapiDistributionList mdl = (MapiDistributionList)mai.ToMapiMessageItem();
                                    try
                                    {
                                        // A single try covers all members, so a failure part-way
                                        // stops the remaining members of this list.
                                        if (mdl.Members.Count > 0)
                                        {
                                            foreach (MapiDistributionListMember mdi in mdl.Members)
                                            {
                                                if (mdi.EmailAddress != null)
                                                {
                                                    add_address_to_list(mdi.EmailAddress, "Contact");
                                                }
                                            }

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if (strMsgClass.Equals("IPM.Task"))
                            {
                                if (m_BoolTask)
                                {
                                    // Task attendees and recipients are then read in two
                                    // independent tries, both labelled "Task".
                                    MapiTask om = (MapiTask)mai.ToMapiMessageItem();
                                    try
                                    {
                                        foreach (MapiRecipient mr1 in om.Users.Attendees)
                                        {
                                            if (mr1.EmailAddress != null)
                                            {
                                                add_address_to_list(mr1.EmailAddress, "Task");
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient mr in om.Recipients)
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
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if ((strMsgClass.Equals("IPM.Appointment")) | (strMsgClass.StartsWith("IPM.Schedule")))
                            {
                                if (m_BoolCalendar)
                                {
                                    // Both appointments and any "IPM.Schedule" class are cast to
                                    // MapiCalendar. A failed cast is logged by the per-item catch.
                                    MapiCalendar om = (MapiCalendar)mai.ToMapiMessageItem();
                                    try
                                    {
                                        // The organizer, the recipients and the appointment
                                        // recipients are each read in their own try. The same
                                        // address can reach add_address_to_list from more than one
                                        // source.
                                        string strEmail = om.Organizer.EmailAddress;
                                        if (strEmail != null)
                                        {
                                            add_address_to_list(strEmail, "Calendar");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient mr in om.Recipients)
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
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                    try
                                    {
                                        foreach (MapiRecipient mr in om.Attendees.AppointmentRecipients)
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
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }
                                }
                            }
                            else if ((strMsgClass.Equals("IPM.Activity")))
                            {
                                if (m_BoolJournal)
                                {
                                    // The journal entry is cast only when m_BoolJournal is on.
                                    // Otherwise the extracted message is simply dropped.
                                    MapiJournal om = (MapiJournal)mai.ToMapiMessageItem();
                                    try
                                    {

                                        if (om.Recipients.Count > 0)
                                        {

                                            foreach (MapiRecipient mr in om.Recipients)
                                            {
                                                // As in the other version, only BCC-type recipients
                                                // of a journal entry are collected.
                                                if (mr.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string strEmail = mr.EmailAddress;
                                                    if (strEmail != null)
                                                    {
                                                        add_address_to_list(strEmail, "Journal");
                                                    }
                                                }
                                            }

                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                                        string strError = ex.Message;
                                    }

                                }
                            }
                            else
                            {

                                // The fallback reuses the message extracted at the top of the
                                // iteration for any class not matched above.
                                GetEmailFromMapimessage(mai);
                            }

                        }
                        catch (Exception ex)
                        {
                            // Errors from extraction, conversion or casting for one ID are logged
                            // here, and the loop continues with the next ID.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }

                        }



                    }  //End For

                    // The single save after the loop runs only in omit-structure mode. It uses the
                    // path returned by strToCreateDirectory.
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                       
                        // An m_SaveFormat of exactly "outlook" writes through
                        // save_email_addressescsv, and every other value uses
                        // save_email_addresses.
                        if (m_SaveFormat == "outlook")
                        {
                            save_email_addressescsv(strFilePath);
                        }
                        else
                        {
                            save_email_addresses(strFilePath);
                        }
                    }
                }
                // The store is disposed and cleared after the batch, even when the ID list was
                // empty. A new store must be assigned to m_PS before the next call.
                m_PS.Dispose();
                m_PS = null;


            }
            catch (Exception ex)
            {
                // Failures outside the per-item loop end up here and are logged. If this is
                // reached before disposal, m_PS stays assigned.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport) { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n"); }


            }
        }

    }
}
