/*
 * Collects e-mail addresses from the messages selected in a grid, for whichever source type
 * Kernel_Email_Converter.m_ViewType names, and shows progress on the form. ExtractEmailSelected
 * checks the license for some source types, clears the category lists, then loads each selected
 * row's item from its Tag: an OLM message info, a MailMessage, a file path or a PST entry ID. It
 * routes each message by class, passing addresses with a category label to add_address_to_list or
 * handing the message to GetEmailFromMapimessage. Free or expired use is capped by item count or
 * by accumulated file size, and file-based branches store the bytes read in an encrypted usage
 * counter.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Pst;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class MigrationLevel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns nothing; its results are the calls to add_address_to_list and
        /// GetEmailFromMapimessage, the texts and progress shown on the form, and the usage
        /// counters written after the file-based loops. Every control update goes through
        /// Control.Invoke, which runs the delegate on the control's UI thread and blocks until it
        /// has run, so the method can be driven from a worker thread. Exceptions do not leave the
        /// method: item errors are logged inside each loop and anything else reaches the outer
        /// catch near the end.
        /// </summary>
        void ExtractEmailSelected()
        {
            // Everything from license validation to the final status text sits in this try. Its
            // catch only logs, so a failure outside the per-item handlers ends the run without
            // setting the final status label or the Done button text. The key-closing block
            // follows this try, so it still runs after a logged failure, but not after an early
            // return.
            try
            {
                // The licensed path is taken only when neither the free flag nor the expired flag
                // is set. It differs from the else path in one way: the licensed check calls
                // funToValidateLicense and the other calls funToValidateLicenseFree, each with the
                // same arguments for the same view type.
                if (!RenbeRix.CForLaunchUp.m_bFreeVersion && !(RenbeRix.CForLaunchUp.m_bExpiredVersion))
                {
                    // Only these four view types are validated. OLM, MBOX Folder, MBOX Root
                    // Folder, EML, EMLX and MSG Folder or File go straight on to extraction with
                    // no validation call at all. Equals and == give the same ordinal,
                    // case-sensitive result for strings, so the mix of both forms here does not
                    // change which types match.
                    if (RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("Outlook")
                        || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("OST/PST")
                        || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MBOX File")
                        || RenbeRix.Kernel_Email_Converter.m_ViewType == "MSG File Outlook")
                    {
                        // The two Outlook-style types pass m_ViewRootID as both arguments. OST/PST
                        // and MBOX File, handled by the else-if below, pass m_ViewRootID together
                        // with the path in m_ViewFile.
                        if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                        {
                            // A false result ends the method at once. This happens before the
                            // category lists are cleared, so whatever an earlier run collected
                            // stays in them, and before the closing of m_LMkey and m_CUkey at the
                            // end of the method.
                            if (!(funToValidateLicense(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewRootID)))
                            {
                                return;
                            }
                        }
                        else if (!(funToValidateLicense(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewFile)))
                        {
                            // Same early exit for OST/PST and MBOX File when validation against
                            // the root ID and file path fails. As above, nothing has been cleared
                            // or shown on the form at this point.
                            return;
                        }

                    }
                }
                else
                {
                    // Free or expired path. The view types tested and the argument choice per type
                    // repeat the licensed block exactly; only the validator differs.
                    if (Kernel_Email_Converter.m_ViewType.Equals("Outlook")
                        || Kernel_Email_Converter.m_ViewType.Equals("OST/PST")
                        || Kernel_Email_Converter.m_ViewType.Equals("MBOX File")
                        || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                    {
                        if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                        {
                            // Outlook and MSG File Outlook again pass m_ViewRootID twice, this
                            // time to funToValidateLicenseFree. A false result returns before any
                            // list is cleared.
                            if (!(funToValidateLicenseFree(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewRootID)))
                            {
                                return;
                            }
                        }
                        else if (!(funToValidateLicenseFree(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewFile)))
                        {
                            // OST/PST or MBOX File failed the free-edition check; the method
                            // leaves with the form and the lists untouched.
                            return;
                        }

                    }
                }

                // The ten category lists are emptied before any item is read, so a second run
                // starts from nothing rather than adding to the first run's results. This clearing
                // and the one of emailAddressesCounter below happen only after validation has
                // passed.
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

                // The counter collection is cleared together with the lists so the two start this
                // run from the same empty state.
                emailAddressesCounter.Clear();
                // The label text is set inside a delegate passed to the label's own Invoke, which
                // runs it on the UI thread.
                labelMigratingFolder.Invoke(((Action)(() => labelMigratingFolder.Text = "Extracting items from selected items.")));

                // ToolTip is a component, not a control, so it has no Invoke of its own; the
                // label's Invoke is used to run SetToolTip on the UI thread instead.
                labelMigratingFolder.Invoke(((Action)(() => toolTip1.SetToolTip(labelMigratingFolder, "Extracting items from selected items."))));

                // Minimum and Value are set to 0 before Maximum. With an empty selection Maximum
                // becomes 0, and a Value of 0 still lies in range.
                progressBar1.Invoke(((System.Action)(() => progressBar1.Minimum = 0)));
                progressBar1.Invoke(((System.Action)(() => progressBar1.Value = 0)));
                // iProcessing is reset to 0 at the start of each run; nothing else in this method
                // reads or changes it.
                iProcessing = 0;
                // Maximum is the number of selected rows, and each loop below sets Value to its
                // 1-based counter. With 3 rows the bar moves through 1, 2 and 3, so Value never
                // passes Maximum while every row is visited.
                progressBar1.Invoke(((System.Action)(() => progressBar1.Maximum = Kernel_Email_Converter.m_DGV_Selected.Count)));

                // m_bool is the stop flag tested at the top of every loop below. It is cleared
                // here so a true value left over from an earlier run would not break out before
                // the first item.
                m_bool = false;
                // OLM branch: a single archive holds all the selected messages, so it is opened
                // once and each row only refers to a message inside it. Unlike the other branches,
                // this one applies the free limit as an item count and does the address collection
                // for mail itself instead of calling GetEmailFromMapimessage.
                if (Kernel_Email_Converter.m_ViewType == "OLM")
                {
                    // ifor is 1-based and serves three uses: the progress value, the item number
                    // in the label, and the free-edition item cap.
                    int ifor = 1;
                    // The archive is opened outside any per-item try. If it cannot be opened, the
                    // exception goes to the outer catch, the loop never runs and the Dispose after
                    // the loop is not reached.
                    m_OLM = OlmStorage.FromFile(Kernel_Email_Converter.m_ViewFile);
                    // Each row's Tag is cast to OlmMessageInfo when its message is extracted
                    // below; a Tag of another type throws InvalidCastException, which the per-item
                    // catch logs before moving on.
                    foreach (DataGridViewRow item in Kernel_Email_Converter.m_DGV_Selected)
                    {
                        // In the free or expired case the cap is an item count, not a byte size as
                        // in the file-based branches. The test happens before the per-item try, so
                        // it is reached for every row.
                        if (RenbeRix.CForLaunchUp.m_bFreeVersion
                        || RenbeRix.CForLaunchUp.m_bExpiredVersion)
                        {
                            // ifor starts at 1 and is incremented after every row, including rows
                            // that failed. With 15 rows, rows 1 to 10 are attempted; when ifor
                            // becomes 11 the test is true and the loop ends, so failed rows also
                            // use up the ten.
                            if (ifor > 10)
                            {
                                // break leaves the foreach only; execution continues with the
                                // archive disposal after the loop and then the final status text.
                                break;
                            }
                        }
                        // Per-item try: an exception anywhere in handling this row is logged by
                        // the catch below and the loop goes on with the next row.
                        try
                        {


                            // The stop flag is tested once per row, before any work on it. A row
                            // already being processed runs to its end; the break then skips the
                            // remaining rows but still reaches the disposal after the loop.
                            if (m_bool)
                            {
                                break;
                            }
                            // Progress updates are wrapped in their own try with an empty catch,
                            // so a failure to update the bar or the label never prevents the row
                            // itself from being processed.
                            try
                            {
                                // Invoke waits until the UI thread has run the delegate, so the
                                // lambda reads ifor while it still holds the current row number,
                                // before the increment at the end of the iteration.
                                progressBar1.Invoke(((System.Action)(() => progressBar1.Value = ifor)));
                                // With 12 rows selected, the fourth row shows "Extracting item
                                // No.- 4 of 12"; the total is read from the selection count each
                                // time.
                                label1.Invoke(((Action)(() => label1.Text = "Extracting item No.- " + ifor.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                            }
                            catch (Exception exc1)
                            { }
                            // The message is read from the archive opened above by using the row's
                            // OlmMessageInfo, so rows from a different archive than m_ViewFile
                            // would not be found here.
                            MapiMessage MMsg = m_OLM.ExtractMapiMessage((OlmMessageInfo)item.Tag);
                            // A null class would make MClass.Equals throw a
                            // NullReferenceException, which the per-item catch logs.
                            string MClass = MMsg.MessageClass;
                            // Comparisons are ordinal and case-sensitive, which is why two
                            // spellings of IPM.Note are listed. In this OLM branch there is no
                            // final else: classes outside the tested ones, such as names beginning
                            // IPM.Schedule or other casings, pass through without any address
                            // being collected.
                            if (MClass.Equals("IPM.Note")
                            || MClass.Equals("IPM.NOTE")
                            || MClass.Equals("IPM.Post"))
                            {
                                // MsgMH refers to the same object as MMsg; no copy is made.
                                MapiMessage MsgMH = MMsg;
                                // Each category for mail is gated by its own flag, so a cleared
                                // m_BoolBCC skips both the recipient table and the display
                                // property for BCC.
                                if (m_BoolBCC)
                                {
                                    // The count test only avoids starting an empty loop; an empty
                                    // recipient table adds nothing either way.
                                    if (MsgMH.Recipients.Count > 0)
                                    {
                                        foreach (var item2 in MsgMH.Recipients)
                                        {
                                            // Each recipient's type is tested separately, so a
                                            // message with mixed To, Cc and Bcc recipients is
                                            // scanned once per enabled category, three times if
                                            // all three are on.
                                            MapiRecipientType type = item2.RecipientType;
                                            if (type.Equals(MapiRecipientType.MAPI_BCC))
                                            {
                                                string emailAddress = item2.EmailAddress;
                                                // A null address is skipped, but an empty string is
                                                // still passed on with the Bcc label.
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Bcc");
                                                }
                                            }
                                        }
                                    }

                                    // The display property is read even when the recipient loop
                                    // already found BCC addresses, so the same address can reach
                                    // add_address_to_list twice, once alone and once inside the
                                    // display string. Nothing in this method removes such repeats.
                                    MapiProperty mp10 = MsgMH.Properties[MapiPropertyTag.PR_DISPLAY_BCC_W];
                                    if (mp10 != null)
                                    {
                                        // The _W property holds UTF-16 text. Its bytes are decoded
                                        // with Encoding.Unicode, and Replace drops any NUL
                                        // terminator. For example, bytes 61 00 62 00 decode to "ab"
                                        // and are passed on as "ab".
                                        string esource5 = Encoding.Unicode.GetString(mp10.Data, 0, mp10.Data.Length).Replace("\0", "");
                                        // The whole decoded string is passed as one value with the
                                        // Bcc label; it is not split into separate addresses here.
                                        add_address_to_list(esource5, "Bcc");
                                    }
                                }

                                // Cc collection follows the same two-step pattern as Bcc:
                                // recipients of type MAPI_CC first, then the PR_DISPLAY_CC_W
                                // property.
                                if (m_BoolCC)
                                {
                                    if (MsgMH.Recipients.Count > 0)
                                    {
                                        foreach (var item2 in MsgMH.Recipients)
                                        {
                                            MapiRecipientType type = item2.RecipientType;
                                            // Only MAPI_CC recipients match; Bcc and To recipients
                                            // in the same table are passed over in this loop.
                                            if (type.Equals(MapiRecipientType.MAPI_CC))
                                            {
                                                string emailAddress = item2.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    // Null addresses are dropped before this call, as in
                                                    // the Bcc loop.
                                                    add_address_to_list(emailAddress, "Cc");
                                                }
                                            }
                                        }
                                    }

                                    // The Cc display property is read independently of whether any
                                    // Cc recipient was found above.
                                    MapiProperty mp9 = MsgMH.Properties[MapiPropertyTag.PR_DISPLAY_CC_W];
                                    if (mp9 != null)
                                    {
                                        // Decoded with the same UTF-16 rule and NUL removal as the
                                        // Bcc display property.
                                        string esource4 = Encoding.Unicode.GetString(mp9.Data, 0, mp9.Data.Length).Replace("\0", "");
                                        add_address_to_list(esource4, "Cc");
                                    }
                                }

                                // The To category gathers from four places: To recipients, the To
                                // display property, and the two received-by properties read below.
                                // All four are labelled To.
                                if (m_BoolTo)
                                {
                                    if (MsgMH.Recipients.Count > 0)
                                    {
                                        foreach (var item2 in MsgMH.Recipients)
                                        {
                                            MapiRecipientType type = item2.RecipientType;
                                            // Only MAPI_TO recipients are taken in this loop.
                                            if (type.Equals(MapiRecipientType.MAPI_TO))
                                            {
                                                string emailAddress = item2.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "To");
                                                }
                                            }
                                        }
                                    }

                                    // The To display property is read and passed even when
                                    // recipients were already found.
                                    MapiProperty mp8 = MsgMH.Properties[MapiPropertyTag.PR_DISPLAY_TO_W];
                                    if (mp8 != null)
                                    {
                                        string esource3 = Encoding.Unicode.GetString(mp8.Data, 0, mp8.Data.Length).Replace("\0", "");
                                        add_address_to_list(esource3, "To");
                                    }
                                    // This property is read by tag like the others and, when
                                    // present, decoded with Encoding.Unicode and labelled To.
                                    MapiProperty mp11 = MsgMH.Properties[MapiPropertyTag.PR_RCVD_REPRESENTING_EMAIL_ADDRESS];

                                    if (mp11 != null)
                                    {
                                        string esource6 = Encoding.Unicode.GetString(mp11.Data, 0, mp11.Data.Length).Replace("\0", "");
                                        add_address_to_list(esource6, "To");
                                    }

                                    // When present, the received-by address is decoded the same
                                    // way and also labelled To.
                                    MapiProperty mp12 = MsgMH.Properties[MapiPropertyTag.PR_RECEIVED_BY_EMAIL_ADDRESS_W];
                                    if (mp12 != null)
                                    {
                                        string esource7 = Encoding.Unicode.GetString(mp12.Data, 0, mp12.Data.Length).Replace("\0", "");
                                        add_address_to_list(esource7, "To");
                                    }
                                }

                                // From is gathered only from three sender properties; the
                                // recipient table plays no part. Each property that is present is
                                // passed separately, so a sender whose address appears in more
                                // than one of them is passed more than once.
                                if (m_BoolFrom)
                                {
                                    // The sender's address property, decoded and NUL-stripped like
                                    // the display properties.
                                    MapiProperty mp13 = MsgMH.Properties[MapiPropertyTag.PR_SENDER_EMAIL_ADDRESS_W];
                                    if (mp13 != null)
                                    {
                                        string esource8 = Encoding.Unicode.GetString(mp13.Data, 0, mp13.Data.Length).Replace("\0", "");
                                        add_address_to_list(esource8, "From");
                                    }


                                    // The sent-representing address is checked independently of
                                    // the sender address above.
                                    MapiProperty mp14 = MsgMH.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_EMAIL_ADDRESS_W];
                                    if (mp14 != null)
                                    {
                                        string esource9 = Encoding.Unicode.GetString(mp14.Data, 0, mp14.Data.Length).Replace("\0", "");
                                        add_address_to_list(esource9, "From");
                                    }

                                    // The sent-representing SMTP property is the third From
                                    // source; when absent, mp16 is null and the step is skipped.
                                    MapiProperty mp16 = MsgMH.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_SMTP_ADDRESS_W];
                                    if (mp16 != null)
                                    {
                                        string esource11 = Encoding.Unicode.GetString(mp16.Data, 0, mp16.Data.Length).Replace("\0", "");
                                        add_address_to_list(esource11, "From");
                                    }
                                }
                            }
                            else if (MClass.Equals("IPM.Contact"))
                            {
                                // One flag, m_BoolContact, gates both contacts and distribution
                                // lists.
                                if (m_BoolContact)
                                {
                                    // The cast sits outside the three inner trys. If
                                    // ToMapiMessageItem returns something other than a
                                    // MapiContact, InvalidCastException goes to the per-item catch
                                    // and no slot of this contact is read.
                                    MapiContact contact = (MapiContact)MMsg.ToMapiMessageItem();
                                    // Each of the three e-mail slots has its own try, so an
                                    // exception while reading one slot is logged and the next slot
                                    // is still read.
                                    try
                                    {
                                        string esource12 = contact.ElectronicAddresses.Email1.EmailAddress;
                                        if (esource12 != null)
                                        {
                                            add_address_to_list(esource12, "Contact");
                                        }
                                    }
                                    catch (Exception ik1)
                                    {
                                        // Every catch in this method writes two forms: WriteLog
                                        // always gets the time, message, stack trace and a
                                        // separator line; WriteLogOuter gets the time and message
                                        // without the stack trace, and only when m_BoolLogReport
                                        // is set.
                                        WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ik1.Message;
                                    }
                                    // Second slot, read whatever happened with the first.
                                    try
                                    {
                                        string esource13 = contact.ElectronicAddresses.Email2.EmailAddress;
                                        if (esource13 != null)
                                        {
                                            add_address_to_list(esource13, "Contact");
                                        }
                                    }
                                    catch (Exception ik1)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ik1.Message;
                                    }
                                    // Third slot; a contact with all three slots set yields three
                                    // calls labelled Contact.
                                    try
                                    {
                                        string esource14 = contact.ElectronicAddresses.Email3.EmailAddress;
                                        if (esource14 != null)
                                        {
                                            add_address_to_list(esource14, "Contact");
                                        }
                                    }
                                    catch (Exception ik1)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ik1.Message;
                                    }
                                }
                            }
                            else if (MClass.Equals("IPM.DistList"))
                            {
                                if (m_BoolContact)
                                {
                                    // Distribution-list members are all labelled Contact, the same
                                    // category as single contacts.
                                    MapiDistributionList ist = (MapiDistributionList)MMsg.ToMapiMessageItem();
                                    try
                                    {
                                        // The count test only avoids starting an empty loop; if
                                        // reading Members throws, the catch below logs it.
                                        if (ist.Members.Count > 0)
                                        {
                                            foreach (var item3 in ist.Members)
                                            {
                                                // Members with a null address are skipped; the
                                                // others are passed one by one.
                                                if (item3.EmailAddress != null)
                                                {
                                                    add_address_to_list(item3.EmailAddress, "Contact");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ip2)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ip2.Message + "\n" + ip2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ip2.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ip2.Message;
                                    }
                                }
                            }
                            else if (MClass.Equals("IPM.Task"))
                            {
                                // Tasks are gathered from two sources, the attendees in
                                // Users.Attendees and the recipient table, both labelled Task.
                                if (m_BoolTask)
                                {
                                    MapiTask mtask = (MapiTask)MMsg.ToMapiMessageItem();
                                    // The attendee loop and the recipient loop have separate trys,
                                    // so a failure in the first still lets the second run.
                                    try
                                    {
                                        foreach (var item4 in mtask.Users.Attendees)
                                        {
                                            if (item4.EmailAddress != null)
                                            {
                                                add_address_to_list(item4.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ise4)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ise4.Message;
                                    }
                                    try
                                    {
                                        // An address that is both attendee and recipient is passed
                                        // twice, once from each loop.
                                        foreach (var item4 in mtask.Recipients)
                                        {
                                            if (item4.EmailAddress != null)
                                            {
                                                add_address_to_list(item4.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ise4)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ise4.Message;
                                    }
                                }
                            }
                            else if (MClass.Equals("IPM.Appointment"))
                            {
                                // In this OLM branch only the exact class IPM.Appointment is
                                // treated as a calendar item.
                                if (m_BoolCalendar)
                                {
                                    MapiCalendar maecl = (MapiCalendar)MMsg.ToMapiMessageItem();
                                    // Organizer, recipients and attendees each have their own try,
                                    // so a missing organizer that throws while being read does not
                                    // stop the two lists below from being read.
                                    try
                                    {
                                        string emailAddress = maecl.Organizer.EmailAddress;
                                        if (emailAddress != null)
                                        {
                                            add_address_to_list(emailAddress, "Calendar");
                                        }
                                    }
                                    catch (Exception ise5)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ise5.Message + "\n" + ise5.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ise5.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ise5.Message;
                                    }
                                    try
                                    {
                                        // Every recipient with a non-null address is labelled
                                        // Calendar, whatever its recipient type.
                                        foreach (var item8 in maecl.Recipients)
                                        {
                                            if (item8.EmailAddress != null)
                                            {
                                                add_address_to_list(item8.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ise6)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ise6.Message + "\n" + ise6.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ise6.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ise6.Message;
                                    }
                                    try
                                    {
                                        // Attendees are read through
                                        // Attendees.AppointmentRecipients; the same person can
                                        // appear here and in the recipient table and is then
                                        // passed twice.
                                        foreach (var item5 in maecl.Attendees.AppointmentRecipients)
                                        {
                                            if (item5.EmailAddress != null)
                                            {
                                                add_address_to_list(item5.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ise7)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ise7.Message + "\n" + ise7.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ise7.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ise7.Message;
                                    }
                                }
                            }
                            else if (MClass.Equals("IPM.Activity"))
                            {
                                // Journal items have class IPM.Activity and are gated by
                                // m_BoolJournal.
                                if (m_BoolJournal)
                                {
                                    MapiJournal mj3 = (MapiJournal)MMsg.ToMapiMessageItem();
                                    try
                                    {
                                        if (mj3.Recipients.Count > 0)
                                        {
                                            foreach (var item6 in mj3.Recipients)
                                            {
                                                MapiRecipientType type = item6.RecipientType;
                                                // Only MAPI_BCC recipients of a journal item are
                                                // collected; To and Cc recipients of the item are
                                                // not passed on.
                                                if (type.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string emailAddress = item6.EmailAddress;
                                                    if (emailAddress != null)
                                                    {
                                                        add_address_to_list(emailAddress, "Journal");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ise8)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ise8.Message + "\n" + ise8.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ise8.Message + "\n______________________________________\n");
                                        }
                                        string Sts = ise8.Message;
                                    }
                                }
                            }


                        }
                        catch (Exception exx1)
                        {
                            // Per-item failure: logged in both forms, then the loop moves to the
                            // next row.
                            WriteLog(DateTime.Now.ToString() + "___" + exx1.Message + "\n" + exx1.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exx1.Message + "\n______________________________________\n");
                            }
                        }
                        // The counter advances after the catch, so failed rows still move the
                        // progress value and count toward the free cap of ten.
                        ifor++;
                    }
                    // Reached after normal completion, a stop or the free cap, since each of these
                    // ends the foreach with break or by running out of rows.
                    m_OLM.Dispose();
                    // Clearing the field after Dispose leaves no disposed archive in m_OLM for
                    // later code to use.
                    m_OLM = null;
                }
                else
                {

                    // MBOX File branch: each row's Tag already holds a MailMessage, so no file is
                    // opened per item. This branch applies no free cap and keeps no byte count, so
                    // it writes no usage counter after the loop.
                    if (Kernel_Email_Converter.m_ViewType == "MBOX File")
                    {
                        // A branch-level try surrounds the loop. Because each row has its own try
                        // inside, this catch only sees failures outside item handling, for example
                        // while enumerating the selection.
                        try
                        {
                            // 1-based counter used for the progress value and the label text; no
                            // cap depends on it in this branch.
                            int ifor = 1;
                            foreach (DataGridViewRow item in Kernel_Email_Converter.m_DGV_Selected)
                            {



                                try
                                {


                                    // Same stop test as in the OLM loop: checked before each row,
                                    // leaving any remaining rows unprocessed.
                                    if (m_bool)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        // As before, Invoke blocks until applied, so ifor is read
                                        // while it is still the current row number.
                                        progressBar1.Invoke(((System.Action)(() => progressBar1.Value = ifor)));
                                        label1.Invoke(((Action)(() => label1.Text = "Extracting item No.- " + ifor.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception exc1)
                                    { }

                                    // The stored MailMessage is converted to a MapiMessage so all
                                    // branches below can work from MessageClass and the MAPI item
                                    // types.
                                    MapiMessage MMsg = MapiMessage.FromMailMessage((MailMessage)item.Tag);

                                    string MClass = MMsg.MessageClass;
                                    // Mail and posts are handed whole to GetEmailFromMapimessage.
                                    // None of m_BoolBCC, m_BoolCC, m_BoolTo or m_BoolFrom is
                                    // tested in this method for these branches.
                                    if (MClass.Equals("IPM.Note")
                                         || MClass.Equals("IPM.NOTE")
                                         || MClass.Equals("IPM.Post"))
                                    {
                                        MapiMessage MsgMH = MMsg;
                                        GetEmailFromMapimessage(MsgMH);

                                    }
                                    else if (MClass.Equals("IPM.Contact"))
                                    {
                                        // Contact handling is the same as in the OLM branch: cast
                                        // outside, three slots each in its own try.
                                        if (m_BoolContact)
                                        {
                                            // A failed cast here goes to the per-item catch and
                                            // ends handling of this row only.
                                            MapiContact contact = (MapiContact)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.DistList"))
                                    {
                                        if (m_BoolContact)
                                        {
                                            // Members of a distribution list converted from the
                                            // stored MailMessage are read the same way as in the
                                            // OLM branch.
                                            MapiDistributionList ist = (MapiDistributionList)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                if (ist.Members.Count > 0)
                                                {
                                                    foreach (var item3 in ist.Members)
                                                    {
                                                        if (item3.EmailAddress != null)
                                                        {
                                                            add_address_to_list(item3.EmailAddress, "Contact");
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ip2)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ip2.Message + "\n" + ip2.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ip2.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ip2.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Task"))
                                    {
                                        if (m_BoolTask)
                                        {
                                            // Task attendees and recipients are read in two
                                            // separate trys, as in the OLM branch.
                                            MapiTask msktk = (MapiTask)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                foreach (var item4 in msktk.Users.Attendees)
                                                {
                                                    if (item4.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item4.EmailAddress, "Task");
                                                    }
                                                }
                                            }
                                            catch (Exception ise4)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise4.Message;
                                            }
                                            try
                                            {
                                                foreach (var item4 in msktk.Recipients)
                                                {
                                                    if (item4.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item4.EmailAddress, "Task");
                                                    }
                                                }
                                            }
                                            catch (Exception ise4)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise4.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Appointment")
                                        || MClass.StartsWith("IPM.Schedule"))
                                    {
                                        // Unlike the OLM branch, calendar handling here also
                                        // covers any class that begins with IPM.Schedule, tested
                                        // with StartsWith.
                                        if (m_BoolCalendar)
                                        {
                                            // A class starting with IPM.Schedule is still cast to
                                            // MapiCalendar; if the converted item is of another
                                            // type, the cast throws and the per-item catch logs
                                            // it.
                                            MapiCalendar mpcl2 = (MapiCalendar)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                string emailAddress = mpcl2.Organizer.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Calendar");
                                                }
                                            }
                                            catch (Exception ise5)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise5.Message + "\n" + ise5.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise5.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise5.Message;
                                            }
                                            try
                                            {
                                                foreach (var item8 in mpcl2.Recipients)
                                                {
                                                    if (item8.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item8.EmailAddress, "Calendar");
                                                    }
                                                }
                                            }
                                            catch (Exception ise6)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise6.Message + "\n" + ise6.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise6.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise6.Message;
                                            }
                                            try
                                            {
                                                foreach (var item5 in mpcl2.Attendees.AppointmentRecipients)
                                                {
                                                    if (item5.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item5.EmailAddress, "Calendar");
                                                    }
                                                }
                                            }
                                            catch (Exception ise7)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise7.Message + "\n" + ise7.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise7.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise7.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Activity"))
                                    {
                                        if (m_BoolJournal)
                                        {
                                            // As in the OLM branch, only BCC recipients of a
                                            // journal item are passed on, labelled Journal.
                                            MapiJournal mj3 = (MapiJournal)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                if (mj3.Recipients.Count > 0)
                                                {
                                                    foreach (var item6 in mj3.Recipients)
                                                    {
                                                        MapiRecipientType type = item6.RecipientType;
                                                        if (type.Equals(MapiRecipientType.MAPI_BCC))
                                                        {
                                                            string emailAddress = item6.EmailAddress;
                                                            if (emailAddress != null)
                                                            {
                                                                add_address_to_list(emailAddress, "Journal");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ise8)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise8.Message + "\n" + ise8.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise8.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise8.Message;
                                            }
                                        }
                                    }

                                    else
                                    {
                                        // Any class not matched above, including other casings of
                                        // IPM.Note, goes to GetEmailFromMapimessage, so no
                                        // selected item is silently passed over here as it is in
                                        // the OLM branch.
                                        MapiMessage MsgMH = MMsg;
                                        GetEmailFromMapimessage(MsgMH);

                                    }

                                }
                                catch (Exception exxm1)
                                {
                                    // Per-item failure is logged and the loop continues with the
                                    // next row.
                                    WriteLog(DateTime.Now.ToString() + "___" + exxm1.Message + "\n" + exxm1.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exxm1.Message + "\n______________________________________\n");
                                    }
                                }
                                // Incremented after the catch so the next row shows the next
                                // number even after a failure.
                                ifor++;
                            }
                        }
                        catch (Exception exm1)
                        {
                            // Reached only for exceptions outside per-item handling; the rest of
                            // the selection is then skipped and control goes on to the final
                            // status text.
                            WriteLog(DateTime.Now.ToString() + "___" + exm1.Message + "\n" + exm1.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exm1.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    else if (Kernel_Email_Converter.m_ViewType == "MBOX Folder"
                          || Kernel_Email_Converter.m_ViewType == "MBOX Root Folder")
                    {
                        // MBOX Folder branch: here each row's Tag is a file path to one message.
                        // The bytes of files read are summed, a free cap is applied and the total
                        // is added to a usage counter after the loop.
                        try
                        {
                            int ifor = 1;
                            // folderSize1 counts only the bytes of files read in this run; the
                            // stored totals are added to it when the cap is tested.
                            long folderSize1 = 0;
                            // Fixed ceiling in bytes against which the running total plus the free
                            // usage already stored is compared.
                            long folderSize2 = 268435456000;
                            foreach (DataGridViewRow item in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                try
                                {
                                    // The stop flag is tested before the file is loaded, so a stop
                                    // request costs no extra read.
                                    if (m_bool)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        progressBar1.Invoke(((System.Action)(() => progressBar1.Value = ifor)));
                                        label1.Invoke(((Action)(() => label1.Text = "Extracting item No.- " + ifor.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception exc1)
                                    { }
                                    // A new options object is made for each file; preserving TNEF
                                    // attachments affects how the file is parsed, not which
                                    // addresses this method takes.
                                    EmlLoadOptions eml = new EmlLoadOptions();
                                    eml.PreserveTnefAttachments = true;
                                    // The file is loaded and converted before the cap test below,
                                    // so in this branch the file that triggers the cap has already
                                    // been read when the loop breaks.
                                    MapiMessage MMsg = MapiMessage.FromMailMessage(MailMessage.Load((string)item.Tag, eml));

                                    // The cap applies only in the free or expired case; a licensed
                                    // run counts bytes but never stops on size.
                                    if (RenbeRix.CForLaunchUp.m_bFreeVersion || RenbeRix.CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // The view-type test is always true inside this branch, so
                                        // in practice the cap depends on the sum alone. If
                                        // m_UsedSizeFree is 0 and folderSize1 is 10 bytes below
                                        // folderSize2, the test fails, the file is counted, the
                                        // total goes past the ceiling and the next row breaks.
                                        if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MBOX Folder")
                                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MBOX Root Folder"))
                                           && (folderSize1 + RenbeRix.CForLaunchUp.m_UsedSizeFree >= folderSize2))
                                        {
                                            // break skips the remaining rows but still reaches the
                                            // usage update after the loop, so the bytes counted up
                                            // to here are stored.
                                            break;
                                        }
                                    }
                                    // The length is taken after the load succeeded; a file that
                                    // failed to load threw earlier and is not counted.
                                    FileInfo file = new FileInfo((string)item.Tag);
                                    // The running total grows by each file's length before its
                                    // addresses are collected, so a file that fails during
                                    // collection is still counted.
                                    folderSize1 += (long)((int)file.Length);

                                    // Unlike the MBOX File branch, this chain has no final else,
                                    // so classes not listed here contribute no addresses.
                                    string MClass = MMsg.MessageClass;
                                    if (MClass.Equals("IPM.Note")
                                        || MClass.Equals("IPM.NOTE")
                                        || MClass.Equals("IPM.Post"))
                                    {
                                        MapiMessage MsgMH = MMsg;
                                        // Mail and posts go to GetEmailFromMapimessage, as in the
                                        // MBOX File branch.
                                        GetEmailFromMapimessage(MsgMH);

                                    }

                                    else if (MClass.Equals("IPM.Contact"))
                                    {
                                        if (m_BoolContact)
                                        {
                                            // Contact from a loaded file: same cast and three-slot
                                            // reading as in the other branches.
                                            MapiContact contact = (MapiContact)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.DistList"))
                                    {
                                        if (m_BoolContact)
                                        {
                                            // Distribution-list members from a file loaded from a
                                            // path, each labelled Contact when its address is not
                                            // null.
                                            MapiDistributionList ist = (MapiDistributionList)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                if (ist.Members.Count > 0)
                                                {
                                                    foreach (var item3 in ist.Members)
                                                    {
                                                        if (item3.EmailAddress != null)
                                                        {
                                                            add_address_to_list(item3.EmailAddress, "Contact");
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ip2)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ip2.Message + "\n" + ip2.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ip2.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ip2.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Task"))
                                    {
                                        if (m_BoolTask)
                                        {
                                            // Task addresses come from attendees and then
                                            // recipients, each in its own try.
                                            MapiTask msktk = (MapiTask)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                foreach (var item4 in msktk.Users.Attendees)
                                                {
                                                    if (item4.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item4.EmailAddress, "Task");
                                                    }
                                                }
                                            }
                                            catch (Exception ise4)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise4.Message;
                                            }
                                            try
                                            {
                                                foreach (var item4 in msktk.Recipients)
                                                {
                                                    if (item4.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item4.EmailAddress, "Task");
                                                    }
                                                }
                                            }
                                            catch (Exception ise4)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise4.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Appointment")
                                        || MClass.StartsWith("IPM.Schedule"))
                                    {
                                        if (m_BoolCalendar)
                                        {
                                            // Calendar items include classes beginning with
                                            // IPM.Schedule in this branch too.
                                            MapiCalendar mpcl2 = (MapiCalendar)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                string emailAddress = mpcl2.Organizer.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Calendar");
                                                }
                                            }
                                            catch (Exception ise5)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise5.Message + "\n" + ise5.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise5.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise5.Message;
                                            }
                                            try
                                            {
                                                foreach (var item8 in mpcl2.Recipients)
                                                {
                                                    if (item8.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item8.EmailAddress, "Calendar");
                                                    }
                                                }
                                            }
                                            catch (Exception ise6)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise6.Message + "\n" + ise6.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise6.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise6.Message;
                                            }
                                            try
                                            {
                                                foreach (var item5 in mpcl2.Attendees.AppointmentRecipients)
                                                {
                                                    if (item5.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item5.EmailAddress, "Calendar");
                                                    }
                                                }
                                            }
                                            catch (Exception ise7)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise7.Message + "\n" + ise7.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise7.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise7.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Activity"))
                                    {
                                        if (m_BoolJournal)
                                        {
                                            // Journal handling passes only BCC recipients,
                                            // labelled Journal.
                                            MapiJournal mj3 = (MapiJournal)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                if (mj3.Recipients.Count > 0)
                                                {
                                                    foreach (var item6 in mj3.Recipients)
                                                    {
                                                        MapiRecipientType type = item6.RecipientType;
                                                        if (type.Equals(MapiRecipientType.MAPI_BCC))
                                                        {
                                                            string emailAddress = item6.EmailAddress;
                                                            if (emailAddress != null)
                                                            {
                                                                add_address_to_list(emailAddress, "Journal");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ise8)
                                            {

                                                WriteLog(DateTime.Now.ToString() + "___" + ise8.Message + "\n" + ise8.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise8.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise8.Message;
                                            }
                                        }
                                    }

                                }
                                catch (Exception exxm1)
                                {
                                    // Per-item failure; the bytes of this file were already
                                    // counted if the failure came after the length was added.
                                    WriteLog(DateTime.Now.ToString() + "___" + exxm1.Message + "\n" + exxm1.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exxm1.Message + "\n______________________________________\n");
                                    }
                                }
                                // The counter also advances after a failure or after the cap test
                                // passed, keeping the label numbers in step with the rows.
                                ifor++;
                            }

                            // After the loop the bytes counted are added to a stored counter: the
                            // licensed counter when neither flag is set, the free counter
                            // otherwise.
                            if (!RenbeRix.CForLaunchUp.m_bFreeVersion && !RenbeRix.CForLaunchUp.m_bExpiredVersion)
                            {
                                // The view-type part is always true in this branch, so the write
                                // depends on folderSize1 alone. An empty selection or a stop
                                // before the first file leaves it at 0 and nothing is written.
                                if ((RenbeRix.Kernel_Email_Converter.m_ViewType == "MBOX Folder"
                                    || RenbeRix.Kernel_Email_Converter.m_ViewType == "MBOX Root Folder")
                                    && folderSize1 > 0)
                                {
                                    try
                                    {
                                        // Example: with m_UsedSize at 1000 and 250 bytes counted
                                        // in this run, the new value is 1250.
                                        RenbeRix.CForLaunchUp.m_UsedSize = RenbeRix.CForLaunchUp.m_UsedSize + folderSize1;
                                        // The sum is turned into its decimal text before
                                        // encryption, so 1250 becomes "1250". The variable name
                                        // does not match its content; it holds this size text.
                                        string nDateTime = RenbeRix.CForLaunchUp.m_UsedSize.ToString();
                                        // The text is encrypted with the IV and key from
                                        // Export_Operation, and the encrypted string is what gets
                                        // stored.
                                        nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                        // The same encrypted value is written under the name v12
                                        // through both m_LMkey and m_CUkey.
                                        m_LMkey.SetValue("v12", nDateTime);
                                        m_CUkey.SetValue("v12", nDateTime);
                                    }
                                    catch (Exception exrdel)
                                    {
                                        // A failed write is logged only; m_UsedSize in memory has
                                        // already been raised, so the in-memory and stored values
                                        // can differ until the next successful write.
                                        WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Free or expired path: the counted bytes go to m_UsedSizeFree,
                                // which is also the figure the cap tests add to folderSize1.
                                if ((RenbeRix.Kernel_Email_Converter.m_ViewType == "MBOX Folder"
                                   || RenbeRix.Kernel_Email_Converter.m_ViewType == "MBOX Root Folder")
                                    && folderSize1 > 0)
                                {
                                    try
                                    {
                                        // Updating the in-memory value means a later run in the
                                        // same session tests its cap against the usage that
                                        // includes this run.
                                        RenbeRix.CForLaunchUp.m_UsedSizeFree = RenbeRix.CForLaunchUp.m_UsedSizeFree + folderSize1;
                                        string nDateTime = RenbeRix.CForLaunchUp.m_UsedSizeFree.ToString();
                                        nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                        // The free counter is written under the name v7 through
                                        // m_LMkey only, unlike the licensed counter, which is
                                        // written through both keys.
                                        m_LMkey.SetValue("v7", nDateTime);
                                    }
                                    catch (Exception exrdel)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception exm2)
                        {
                            // A failure outside per-item handling skips the usage update for this
                            // run, so bytes already counted in folderSize1 are not stored.
                            WriteLog(DateTime.Now.ToString() + "___" + exm2.Message + "\n" + exm2.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exm2.Message + "\n______________________________________\n");
                            }
                            // m_PS is cleared here as well; it is set to null again after all
                            // branches in any case.
                            m_PS = null;
                        }
                    }
                    else if (Kernel_Email_Converter.m_ViewType == "EMLX Folder"
                         || Kernel_Email_Converter.m_ViewType == "EMLX File")
                    {
                        // EMLX branch: no branch-level try surrounds this loop, so a failure
                        // outside per-item handling goes to the outer catch and skips both the
                        // usage update and the final status text.
                        long folderSize1 = 0;
                        int ifor = 1;
                        // Same ceiling in bytes as in the MBOX Folder branch.
                        long folderSize2 = 268435456000;
                        // Each row's Tag is the path of one EMLX file.
                        foreach (DataGridViewRow item in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            try
                            {


                                // Stop test before any work on the row, including the cap test and
                                // the byte count.
                                if (m_bool)
                                {
                                    break;
                                }

                                // Here the cap is tested before the file is read, so the row that
                                // triggers it is never loaded.
                                if (RenbeRix.CForLaunchUp.m_bFreeVersion || RenbeRix.CForLaunchUp.m_bExpiredVersion)
                                {
                                    // The view-type part is always true inside this branch. With
                                    // folderSize1 plus m_UsedSizeFree already equal to
                                    // folderSize2, the loop stops at once, even on the first row
                                    // of a run when the stored free usage alone has reached the
                                    // ceiling.
                                    if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder")
                                          || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX File"))
                                          && (folderSize1 + RenbeRix.CForLaunchUp.m_UsedSizeFree >= folderSize2))
                                    {
                                        break;
                                    }
                                }
                                // The length is taken before loading, so a file that later fails
                                // to parse still counts toward usage, unlike the MBOX Folder
                                // branch, where only loaded files count.
                                FileInfo file = new FileInfo((string)item.Tag);
                                folderSize1 += (long)((int)file.Length);
                                // In this branch the progress update comes after the byte count
                                // and before the load.
                                try
                                {
                                    progressBar1.Invoke(((System.Action)(() => progressBar1.Value = ifor)));
                                    label1.Invoke(((Action)(() => label1.Text = "Extracting item No.- " + ifor.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception exc1)
                                { }
                                // PreserveEmbeddedMessageFormat keeps embedded messages in their
                                // own format while the file is loaded.
                                EmlxLoadOptions eml = new EmlxLoadOptions();
                                eml.PreserveEmbeddedMessageFormat = true;
                                // The EMLX file is loaded directly into a MapiMessage; there is no
                                // MailMessage step here.
                                MapiMessage MMsg = MapiMessage.Load((string)item.Tag, eml);

                                string MClass = MMsg.MessageClass;
                                // Mail and posts are handed to GetEmailFromMapimessage; the final
                                // else below sends every unmatched class there too.
                                if (MClass.Equals("IPM.Note")
                                   || MClass.Equals("IPM.NOTE")
                                   || MClass.Equals("IPM.Post"))
                                {
                                    MapiMessage MsgMH = MMsg;
                                    GetEmailFromMapimessage(MsgMH);

                                }

                                else if (MClass.Equals("IPM.Contact"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Contacts loaded from EMLX are read slot by slot as in
                                        // the other branches.
                                        MapiContact contact = (MapiContact)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.DistList"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Members of a distribution list loaded from EMLX, each
                                        // labelled Contact.
                                        MapiDistributionList ist = (MapiDistributionList)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            if (ist.Members.Count > 0)
                                            {
                                                foreach (var item3 in ist.Members)
                                                {
                                                    if (item3.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item3.EmailAddress, "Contact");
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ip2)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ip2.Message + "\n" + ip2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ip2.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ip2.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Task"))
                                {
                                    if (m_BoolTask)
                                    {
                                        // Task attendees and recipients are read in two
                                        // independent trys.
                                        MapiTask msktk = (MapiTask)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            foreach (var item4 in msktk.Users.Attendees)
                                            {
                                                if (item4.EmailAddress != null)
                                                {
                                                    add_address_to_list(item4.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ise4)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise4.Message;
                                        }
                                        try
                                        {
                                            foreach (var item4 in msktk.Recipients)
                                            {
                                                if (item4.EmailAddress != null)
                                                {
                                                    add_address_to_list(item4.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ise4)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise4.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Appointment")
                                     || MClass.StartsWith("IPM.Schedule"))
                                {
                                    if (m_BoolCalendar)
                                    {
                                        // Calendar items include IPM.Schedule classes; organizer,
                                        // recipients and attendees each have their own try.
                                        MapiCalendar mpcl2 = (MapiCalendar)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            string emailAddress = mpcl2.Organizer.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Calendar");
                                            }
                                        }
                                        catch (Exception ise5)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise5.Message + "\n" + ise5.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise5.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise5.Message;
                                        }
                                        try
                                        {
                                            foreach (var item8 in mpcl2.Recipients)
                                            {
                                                if (item8.EmailAddress != null)
                                                {
                                                    add_address_to_list(item8.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ise6)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise6.Message + "\n" + ise6.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise6.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise6.Message;
                                        }
                                        try
                                        {
                                            foreach (var item5 in mpcl2.Attendees.AppointmentRecipients)
                                            {
                                                if (item5.EmailAddress != null)
                                                {
                                                    add_address_to_list(item5.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ise7)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise7.Message + "\n" + ise7.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise7.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise7.Message;
                                        }
                                    }
                                }
                                else if (MClass.Equals("IPM.Activity"))
                                {
                                    if (m_BoolJournal)
                                    {
                                        // Only BCC recipients of a journal item are collected,
                                        // labelled Journal.
                                        MapiJournal mj3 = (MapiJournal)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            if (mj3.Recipients.Count > 0)
                                            {
                                                foreach (var item6 in mj3.Recipients)
                                                {
                                                    MapiRecipientType type = item6.RecipientType;
                                                    if (type.Equals(MapiRecipientType.MAPI_BCC))
                                                    {
                                                        string emailAddress = item6.EmailAddress;
                                                        if (emailAddress != null)
                                                        {
                                                            add_address_to_list(emailAddress, "Journal");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ise8)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise8.Message + "\n" + ise8.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise8.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise8.Message;
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other class goes to GetEmailFromMapimessage, so no
                                    // selected EMLX item goes unprocessed.
                                    MapiMessage MsgMH = MMsg;
                                    GetEmailFromMapimessage(MsgMH);

                                }
                            }
                            catch (Exception exxm1)
                            {
                                // Per-item failure logged; the file's bytes are already in
                                // folderSize1.
                                WriteLog(DateTime.Now.ToString() + "___" + exxm1.Message + "\n" + exxm1.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + exxm1.Message + "\n______________________________________\n");
                                }
                            }
                            // Advanced after every row, including ones that failed or were only
                            // counted.
                            ifor++;
                        }

                        // After the EMLX loop, licensed runs add the counted bytes to m_UsedSize
                        // and free or expired runs add them to m_UsedSizeFree.
                        if (!RenbeRix.CForLaunchUp.m_bFreeVersion && !RenbeRix.CForLaunchUp.m_bExpiredVersion)
                        {
                            // Of the six types listed, only the two EMLX types can reach this
                            // point, so for this branch the test reduces to folderSize1 being
                            // above 0.
                            if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML File")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG File")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX File"))
                            && folderSize1 > 0)
                            {
                                try
                                {
                                    // The licensed counter is raised in memory before the
                                    // encrypted write; a failed write below leaves it raised.
                                    RenbeRix.CForLaunchUp.m_UsedSize = RenbeRix.CForLaunchUp.m_UsedSize + folderSize1;
                                    string nDateTime = RenbeRix.CForLaunchUp.m_UsedSize.ToString();
                                    nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    // Written under v12 through m_LMkey, then the same value
                                    // through m_CUkey; if the first write throws, the second is
                                    // not attempted.
                                    m_LMkey.SetValue("v12", nDateTime);
                                    m_CUkey.SetValue("v12", nDateTime);
                                }
                                catch (Exception exrdel)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Free or expired path with the same six-type list; again only the
                            // EMLX types can match here.
                            if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML File")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG File")
                           || Kernel_Email_Converter.m_ViewType.Equals("EMLX File"))
                           && folderSize1 > 0)
                            {
                                try
                                {
                                    // m_UsedSizeFree grows by this run's bytes; later cap tests
                                    // add folderSize1 to this figure.
                                    RenbeRix.CForLaunchUp.m_UsedSizeFree = RenbeRix.CForLaunchUp.m_UsedSizeFree + folderSize1;
                                    string nDateTime = RenbeRix.CForLaunchUp.m_UsedSizeFree.ToString();
                                    nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    // Free usage is stored under v7 through m_LMkey only.
                                    m_LMkey.SetValue("v7", nDateTime);
                                }
                                catch (Exception exrdel)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                    }
                    else if (Kernel_Email_Converter.m_ViewType == "EML Folder"
                         || Kernel_Email_Converter.m_ViewType == "EML File")
                    {
                        // EML branch: same order of steps as the EMLX branch, that is stop test,
                        // cap test, byte count, progress, then load. It differs in the loader and
                        // its options.
                        long folderSize1 = 0;
                        int ifor = 1;
                        // Same byte ceiling as the other file-based branches.
                        long folderSize2 = 268435456000;
                        // Each row's Tag is the path of one EML file.
                        foreach (DataGridViewRow item in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            try
                            {
                                // Checked before the cap and the byte count, so a stopped row adds
                                // no bytes.
                                if (m_bool)
                                {
                                    break;
                                }

                                // Cap applied only in the free or expired case, before the file is
                                // read.
                                if (RenbeRix.CForLaunchUp.m_bFreeVersion || RenbeRix.CForLaunchUp.m_bExpiredVersion)
                                {

                                    // Only the two EML types can reach here, so the stop depends
                                    // on folderSize1 plus m_UsedSizeFree reaching folderSize2.
                                    if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML Folder")
                                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML File"))
                                           && (folderSize1 + RenbeRix.CForLaunchUp.m_UsedSizeFree >= folderSize2))
                                    {
                                        break;
                                    }
                                }
                                // As in the EMLX branch, bytes are counted before the file is
                                // parsed.
                                FileInfo file = new FileInfo((string)item.Tag);
                                folderSize1 += (long)((int)file.Length);

                                try
                                {
                                    progressBar1.Invoke(((System.Action)(() => progressBar1.Value = ifor)));
                                    label1.Invoke(((Action)(() => label1.Text = "Extracting item No.- " + ifor.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception exc1)
                                { }
                                // TNEF attachments are preserved, as in the MBOX Folder branch,
                                // though here the file is loaded straight into a MapiMessage.
                                EmlLoadOptions eml = new EmlLoadOptions();
                                eml.PreserveTnefAttachments = true;
                                // Loading from the path goes directly to a MapiMessage, without
                                // the MailMessage conversion used for MBOX.
                                MapiMessage MMsg = MapiMessage.Load((string)item.Tag, eml);

                                string MClass = MMsg.MessageClass;
                                // Mail and posts go to GetEmailFromMapimessage; unmatched classes
                                // reach it through the final else.
                                if (MClass.Equals("IPM.Note")
                                     || MClass.Equals("IPM.NOTE")
                                     || MClass.Equals("IPM.Post"))
                                {
                                    MapiMessage MsgMH = MMsg;
                                    GetEmailFromMapimessage(MsgMH);

                                }

                                else if (MClass.Equals("IPM.Contact"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Contacts read from EML files use the same three-slot
                                        // pattern.
                                        MapiContact contact = (MapiContact)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.DistList"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Members of a distribution list loaded from EML, each
                                        // labelled Contact.
                                        MapiDistributionList ist = (MapiDistributionList)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            if (ist.Members.Count > 0)
                                            {
                                                foreach (var item3 in ist.Members)
                                                {
                                                    if (item3.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item3.EmailAddress, "Contact");
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ip2)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ip2.Message + "\n" + ip2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ip2.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ip2.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Task"))
                                {
                                    if (m_BoolTask)
                                    {
                                        // Attendees, then recipients, each with its own error
                                        // handling.
                                        MapiTask msktk = (MapiTask)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            foreach (var item4 in msktk.Users.Attendees)
                                            {
                                                if (item4.EmailAddress != null)
                                                {
                                                    add_address_to_list(item4.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ise4)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise4.Message;
                                        }
                                        try
                                        {
                                            foreach (var item4 in msktk.Recipients)
                                            {
                                                if (item4.EmailAddress != null)
                                                {
                                                    add_address_to_list(item4.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ise4)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise4.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Appointment")
                                        || MClass.StartsWith("IPM.Schedule"))
                                {
                                    if (m_BoolCalendar)
                                    {
                                        // Calendar items include any class starting with
                                        // IPM.Schedule.
                                        MapiCalendar mpcl2 = (MapiCalendar)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            string emailAddress = mpcl2.Organizer.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Calendar");
                                            }
                                        }
                                        catch (Exception ise5)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise5.Message + "\n" + ise5.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise5.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise5.Message;
                                        }
                                        try
                                        {
                                            foreach (var item8 in mpcl2.Recipients)
                                            {
                                                if (item8.EmailAddress != null)
                                                {
                                                    add_address_to_list(item8.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ise6)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise6.Message + "\n" + ise6.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise6.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise6.Message;
                                        }
                                        try
                                        {
                                            foreach (var item5 in mpcl2.Attendees.AppointmentRecipients)
                                            {
                                                if (item5.EmailAddress != null)
                                                {
                                                    add_address_to_list(item5.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ise7)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise7.Message + "\n" + ise7.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise7.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise7.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Activity"))
                                {
                                    if (m_BoolJournal)
                                    {
                                        // Journal items give only their BCC recipients.
                                        MapiJournal mj3 = (MapiJournal)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            if (mj3.Recipients.Count > 0)
                                            {
                                                foreach (var item6 in mj3.Recipients)
                                                {
                                                    MapiRecipientType type = item6.RecipientType;
                                                    if (type.Equals(MapiRecipientType.MAPI_BCC))
                                                    {
                                                        string emailAddress = item6.EmailAddress;
                                                        if (emailAddress != null)
                                                        {
                                                            add_address_to_list(emailAddress, "Journal");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ise8)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise8.Message + "\n" + ise8.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise8.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise8.Message;
                                        }
                                    }
                                }
                                else
                                {
                                    // Fallback for every other class, as in the EMLX branch.
                                    MapiMessage MsgMH = MMsg;
                                    GetEmailFromMapimessage(MsgMH);

                                }
                            }
                            catch (Exception exxm1)
                            {
                                // Per-item failure; bytes for this file were already counted.
                                WriteLog(DateTime.Now.ToString() + "___" + exxm1.Message + "\n" + exxm1.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + exxm1.Message + "\n______________________________________\n");
                                }
                            }
                            // The counter moves on even after a failure so labels stay numbered by
                            // row.
                            ifor++;
                        }

                        // After the EML loop the counted bytes go to the licensed or free counter,
                        // depending on the flags.
                        if (!RenbeRix.CForLaunchUp.m_bFreeVersion && !RenbeRix.CForLaunchUp.m_bExpiredVersion)
                        {
                            // Only the EML types can match within this branch, so the write
                            // depends on folderSize1 being above 0.
                            if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML File")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG File")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX File"))
                            && folderSize1 > 0)
                            {
                                try
                                {
                                    // Example: a run that counted 4096 bytes raises m_UsedSize by
                                    // 4096 before it is encrypted and stored under v12.
                                    RenbeRix.CForLaunchUp.m_UsedSize = RenbeRix.CForLaunchUp.m_UsedSize + folderSize1;
                                    string nDateTime = RenbeRix.CForLaunchUp.m_UsedSize.ToString();
                                    nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    m_LMkey.SetValue("v12", nDateTime);
                                    m_CUkey.SetValue("v12", nDateTime);
                                }
                                catch (Exception exrdel)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Free path after the EML loop, with the same type list.
                            if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML File")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG File")
                           || Kernel_Email_Converter.m_ViewType.Equals("EMLX File"))
                           && folderSize1 > 0)
                            {
                                try
                                {
                                    // The free counter is raised in memory, then encrypted and
                                    // stored under v7 through m_LMkey.
                                    RenbeRix.CForLaunchUp.m_UsedSizeFree = RenbeRix.CForLaunchUp.m_UsedSizeFree + folderSize1;
                                    string nDateTime = RenbeRix.CForLaunchUp.m_UsedSizeFree.ToString();
                                    nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    m_LMkey.SetValue("v7", nDateTime);
                                }
                                catch (Exception exrdel)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                    }
                    else if (Kernel_Email_Converter.m_ViewType == "MSG Folder"
                        || Kernel_Email_Converter.m_ViewType == "MSG File"
                        || Kernel_Email_Converter.m_ViewType == "MSG File Outlook")
                    {
                        // MSG branch, covering MSG Folder, MSG File and MSG File Outlook; each
                        // row's Tag is the path of one MSG file. The steps match the EML branch.
                        long folderSize1 = 0;
                        int ifor = 1;
                        // Same byte ceiling as the other file-based branches.
                        long folderSize2 = 268435456000;
                        foreach (DataGridViewRow item in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            try
                            {
                                // Stop test before the cap, the byte count and the load.
                                if (m_bool)
                                {
                                    break;
                                }

                                // Free or expired cap, tested before reading the file.
                                if (RenbeRix.CForLaunchUp.m_bFreeVersion || RenbeRix.CForLaunchUp.m_bExpiredVersion)
                                {

                                    // All three MSG types are tested here, so MSG File Outlook
                                    // rows are also capped on size in the free or expired case.
                                    if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG Folder")
                                           || Kernel_Email_Converter.m_ViewType.Equals("MSG File")
                                           || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                                           && (folderSize1 + RenbeRix.CForLaunchUp.m_UsedSizeFree >= folderSize2))
                                    {
                                        break;
                                    }
                                }
                                // Counted before parsing; an MSG file that fails to load still
                                // adds its length.
                                FileInfo file = new FileInfo((string)item.Tag);
                                folderSize1 += (long)((int)file.Length);

                                try
                                {
                                    progressBar1.Invoke(((System.Action)(() => progressBar1.Value = ifor)));
                                    label1.Invoke(((Action)(() => label1.Text = "Extracting item No.- " + ifor.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception exc1)
                                { }
                                // Default MSG load options are used; no option is changed before
                                // loading.
                                MsgLoadOptions msg = new MsgLoadOptions();
                                MapiMessage MMsg = MapiMessage.Load((string)item.Tag, msg);

                                string MClass = MMsg.MessageClass;
                                // Mail and posts go to GetEmailFromMapimessage; the final else
                                // sends every other unmatched class there too.
                                if (MClass.Equals("IPM.Note")
                                     || MClass.Equals("IPM.NOTE")
                                     || MClass.Equals("IPM.Post"))
                                {
                                    MapiMessage MsgMH = MMsg;
                                    GetEmailFromMapimessage(MsgMH);

                                }

                                else if (MClass.Equals("IPM.Contact"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Contacts from MSG files use the same three-slot pattern.
                                        MapiContact contact = (MapiContact)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                        try
                                        {
                                            string emailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Contact");
                                            }
                                        }
                                        catch (Exception ik1)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ik1.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.DistList"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Members of a distribution list from MSG, each labelled
                                        // Contact.
                                        MapiDistributionList ist = (MapiDistributionList)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            if (ist.Members.Count > 0)
                                            {
                                                foreach (var item3 in ist.Members)
                                                {
                                                    if (item3.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item3.EmailAddress, "Contact");
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ip2)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ip2.Message + "\n" + ip2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ip2.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ip2.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Task"))
                                {
                                    if (m_BoolTask)
                                    {
                                        // Task attendees and recipients, each loop in its own try.
                                        MapiTask msktk = (MapiTask)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            foreach (var item4 in msktk.Users.Attendees)
                                            {
                                                if (item4.EmailAddress != null)
                                                {
                                                    add_address_to_list(item4.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ise4)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise4.Message;
                                        }
                                        try
                                        {
                                            foreach (var item4 in msktk.Recipients)
                                            {
                                                if (item4.EmailAddress != null)
                                                {
                                                    add_address_to_list(item4.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ise4)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise4.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Appointment")
                                         || MClass.StartsWith("IPM.Schedule"))
                                {
                                    if (m_BoolCalendar)
                                    {
                                        // Calendar handling covers IPM.Appointment and
                                        // IPM.Schedule classes.
                                        MapiCalendar mpcl2 = (MapiCalendar)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            string emailAddress = mpcl2.Organizer.EmailAddress;
                                            if (emailAddress != null)
                                            {
                                                add_address_to_list(emailAddress, "Calendar");
                                            }
                                        }
                                        catch (Exception ise5)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise5.Message + "\n" + ise5.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise5.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise5.Message;
                                        }
                                        try
                                        {
                                            foreach (var item8 in mpcl2.Recipients)
                                            {
                                                if (item8.EmailAddress != null)

                                                {
                                                    add_address_to_list(item8.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ise6)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise6.Message + "\n" + ise6.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise6.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise6.Message;
                                        }
                                        try
                                        {
                                            foreach (var item5 in mpcl2.Attendees.AppointmentRecipients)
                                            {
                                                if (item5.EmailAddress != null)
                                                {
                                                    add_address_to_list(item5.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ise7)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise7.Message + "\n" + ise7.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise7.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise7.Message;
                                        }
                                    }
                                }

                                else if (MClass.Equals("IPM.Activity"))
                                {
                                    if (m_BoolJournal)
                                    {
                                        // Journal items give only their BCC recipients.
                                        MapiJournal mj3 = (MapiJournal)MMsg.ToMapiMessageItem();
                                        try
                                        {
                                            if (mj3.Recipients.Count > 0)
                                            {
                                                foreach (var item6 in mj3.Recipients)
                                                {
                                                    MapiRecipientType type = item6.RecipientType;
                                                    if (type.Equals(MapiRecipientType.MAPI_BCC))
                                                    {
                                                        string emailAddress = item6.EmailAddress;
                                                        if (emailAddress != null)
                                                        {
                                                            add_address_to_list(emailAddress, "Journal");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ise8)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ise8.Message + "\n" + ise8.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ise8.Message + "\n______________________________________\n");
                                            }
                                            string Sts = ise8.Message;
                                        }
                                    }
                                }
                                else
                                {
                                    // Every other class goes to GetEmailFromMapimessage.
                                    MapiMessage MsgMH = MMsg;
                                    GetEmailFromMapimessage(MsgMH);

                                }
                            }
                            catch (Exception exxm1)
                            {
                                // Per-item failure logged; the loop carries on.
                                WriteLog(DateTime.Now.ToString() + "___" + exxm1.Message + "\n" + exxm1.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + exxm1.Message + "\n______________________________________\n");
                                }
                            }
                            // Advanced after every row, failed or not.
                            ifor++;
                        }

                        // After the MSG loop, the counted bytes are stored as licensed or free
                        // usage.
                        if (!RenbeRix.CForLaunchUp.m_bFreeVersion && !RenbeRix.CForLaunchUp.m_bExpiredVersion)
                        {
                            // The list names MSG Folder and MSG File but not MSG File Outlook, so
                            // when the view type is MSG File Outlook this test is false and the
                            // bytes counted in folderSize1 are not added to any stored counter.
                            if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML File")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG File")
                            || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX File"))
                            && folderSize1 > 0)
                            {
                                try
                                {
                                    // The licensed counter rises by this run's bytes, then is
                                    // encrypted and written under v12 through both keys.
                                    RenbeRix.CForLaunchUp.m_UsedSize = RenbeRix.CForLaunchUp.m_UsedSize + folderSize1;
                                    string nDateTime = RenbeRix.CForLaunchUp.m_UsedSize.ToString();
                                    nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    m_LMkey.SetValue("v12", nDateTime);
                                    m_CUkey.SetValue("v12", nDateTime);
                                }
                                catch (Exception exrdel)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {

                            // The free path uses the same list, so MSG File Outlook is again left
                            // out of the write, although it was included in the cap test.
                            if ((RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("EML File")
                           || RenbeRix.Kernel_Email_Converter.m_ViewType.Equals("MSG File")
                           || Kernel_Email_Converter.m_ViewType.Equals("EMLX File"))
                           && folderSize1 > 0)
                            {
                                try
                                {
                                    // Free usage rises by this run's bytes and is stored under v7
                                    // through m_LMkey only.
                                    RenbeRix.CForLaunchUp.m_UsedSizeFree = RenbeRix.CForLaunchUp.m_UsedSizeFree + folderSize1;
                                    string nDateTime = RenbeRix.CForLaunchUp.m_UsedSizeFree.ToString();
                                    nDateTime = RenbeRix.AesOperation.Encrypt(nDateTime, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    m_LMkey.SetValue("v7", nDateTime);
                                }
                                catch (Exception exrdel)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exrdel.Message + "\n" + exrdel.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exrdel.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                    }
                    else if (RenbeRix.Kernel_Email_Converter.m_ViewType == "OST/PST")
                    {
                        // OST/PST branch: the storage file is opened inside this branch's try, so
                        // a failure to open it is logged here and the loop is skipped.
                        try
                        {
                            // 1-based counter for progress and label; no item or size cap applies
                            // in this branch.
                            int ifor = 1;
                            // One storage object serves every selected row; it is kept in the
                            // field m_PS and disposed after the loop or in the catch.
                            m_PS = PersonalStorage.FromFile(Kernel_Email_Converter.m_ViewFile);
                            // Each row's Tag is an entry ID string that identifies a message
                            // inside the opened storage.
                            foreach (DataGridViewRow item in Kernel_Email_Converter.m_DGV_Selected)
                            {


                                try
                                {
                                    // Stop test before any work on the row.
                                    if (m_bool)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        // Progress is shown before the message is extracted, so a
                                        // row that fails still moves the bar.
                                        progressBar1.Invoke(((System.Action)(() => progressBar1.Value = ifor)));
                                        label1.Invoke(((Action)(() => label1.Text = "Extracting item No.- " + ifor.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception exc1)
                                    { }
                                    // The message is looked up by its entry ID in the storage
                                    // opened from m_ViewFile.
                                    MapiMessage MMsg = m_PS.ExtractMessage((string)item.Tag);

                                    string MClass = MMsg.MessageClass;
                                    // Mail and posts go to GetEmailFromMapimessage; every
                                    // unmatched class reaches it through the final else.
                                    if (MClass.Equals("IPM.Note")
                                          || MClass.Equals("IPM.NOTE")
                                          || MClass.Equals("IPM.Post"))
                                    {
                                        MapiMessage MsgMH = MMsg;
                                        GetEmailFromMapimessage(MsgMH);

                                    }

                                    else if (MClass.Equals("IPM.Contact"))
                                    {
                                        if (m_BoolContact)
                                        {
                                            // Contacts from the storage use the same three-slot
                                            // pattern.
                                            MapiContact contact = (MapiContact)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email1.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email2.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                            try
                                            {
                                                string emailAddress = contact.ElectronicAddresses.Email3.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Contact");
                                                }
                                            }
                                            catch (Exception ik1)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ik1.Message + "\n" + ik1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ik1.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ik1.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.DistList"))
                                    {
                                        if (m_BoolContact)
                                        {
                                            // Members of a distribution list from the storage,
                                            // each labelled Contact.
                                            MapiDistributionList ist = (MapiDistributionList)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                if (ist.Members.Count > 0)
                                                {
                                                    foreach (var item3 in ist.Members)
                                                    {
                                                        if (item3.EmailAddress != null)
                                                        {
                                                            add_address_to_list(item3.EmailAddress, "Contact");
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ip2)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ip2.Message + "\n" + ip2.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ip2.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ip2.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Task"))
                                    {
                                        if (m_BoolTask)
                                        {
                                            // Attendees, then recipients, each loop with its own
                                            // try.
                                            MapiTask msktk = (MapiTask)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                foreach (var item4 in msktk.Users.Attendees)
                                                {
                                                    if (item4.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item4.EmailAddress, "Task");
                                                    }
                                                }
                                            }
                                            catch (Exception ise4)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise4.Message;
                                            }
                                            try
                                            {
                                                foreach (var item4 in msktk.Recipients)
                                                {
                                                    if (item4.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item4.EmailAddress, "Task");
                                                    }
                                                }
                                            }
                                            catch (Exception ise4)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise4.Message + "\n" + ise4.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise4.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise4.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Appointment")
                                         || MClass.StartsWith("IPM.Schedule"))
                                    {
                                        if (m_BoolCalendar)
                                        {
                                            // Calendar items include any class starting with
                                            // IPM.Schedule.
                                            MapiCalendar mpcl2 = (MapiCalendar)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                string emailAddress = mpcl2.Organizer.EmailAddress;
                                                if (emailAddress != null)
                                                {
                                                    add_address_to_list(emailAddress, "Calendar");
                                                }
                                            }
                                            catch (Exception ise5)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise5.Message + "\n" + ise5.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise5.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise5.Message;
                                            }
                                            try
                                            {
                                                foreach (var item8 in mpcl2.Recipients)
                                                {
                                                    if (item8.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item8.EmailAddress, "Calendar");
                                                    }
                                                }
                                            }
                                            catch (Exception ise6)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise6.Message + "\n" + ise6.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise6.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise6.Message;
                                            }
                                            try
                                            {
                                                foreach (var item5 in mpcl2.Attendees.AppointmentRecipients)
                                                {
                                                    if (item5.EmailAddress != null)
                                                    {
                                                        add_address_to_list(item5.EmailAddress, "Calendar");
                                                    }
                                                }
                                            }
                                            catch (Exception ise7)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise7.Message + "\n" + ise7.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise7.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise7.Message;
                                            }
                                        }
                                    }

                                    else if (MClass.Equals("IPM.Activity"))
                                    {
                                        if (m_BoolJournal)
                                        {
                                            // Journal items give only their BCC recipients.
                                            MapiJournal mj3 = (MapiJournal)MMsg.ToMapiMessageItem();
                                            try
                                            {
                                                if (mj3.Recipients.Count > 0)
                                                {
                                                    foreach (var item6 in mj3.Recipients)
                                                    {
                                                        MapiRecipientType type = item6.RecipientType;
                                                        if (type.Equals(MapiRecipientType.MAPI_BCC))
                                                        {
                                                            string emailAddress = item6.EmailAddress;
                                                            if (emailAddress != null)
                                                            {
                                                                add_address_to_list(emailAddress, "Journal");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ise8)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ise8.Message + "\n" + ise8.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ise8.Message + "\n______________________________________\n");
                                                }
                                                string Sts = ise8.Message;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Fallback for every other class.
                                        MapiMessage MsgMH = MMsg;
                                        GetEmailFromMapimessage(MsgMH);

                                    }
                                }
                                catch (Exception exxm1)
                                {
                                    // Per-item failure logged; the storage stays open for the next
                                    // row.
                                    WriteLog(DateTime.Now.ToString() + "___" + exxm1.Message + "\n" + exxm1.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exxm1.Message + "\n______________________________________\n");
                                    }
                                }
                                // Advanced after every row so numbering follows the selection.
                                ifor++;
                            }
                            // Normal end of the loop, including a stop: the storage is released
                            // and the field cleared.
                            if (m_PS != null)
                            {
                                m_PS.Dispose();
                                m_PS = null;
                            }
                        }
                        catch (Exception exo1)
                        {
                            // A failure outside per-item handling, including failing to open the
                            // storage, is logged and the rest of the selection is skipped.
                            WriteLog(DateTime.Now.ToString() + "___" + exo1.Message + "\n" + exo1.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exo1.Message + "\n______________________________________\n");
                            }
                            // On an exception the storage is disposed and the reference cleared.
                            if (m_PS != null)
                            {
                                m_PS.Dispose();
                            }
                            m_PS = null;
                        }
                    }

                }
                // m_PS is cleared whichever branch ran, so no storage reference outlives this run.
                m_PS = null;
                // m_bool is still true only if a stop was seen; the label then reports an abort
                // instead of completion.
                if (m_bool == true)
                {
                    // Both status updates go through Invoke, as everywhere else in this method.
                    label1.Invoke(((Action)(() => label1.Text = "Data extraction aborted by the user.")));
                    button1.Invoke(((Action)(() => button1.Text = "Done")));
                    // Filling the bar is wrapped in its own try with an empty catch, so a failure
                    // here does not reach the outer catch.
                    try
                    {
                        // An empty selection left Maximum at 0. It is raised to 1 and Value set to
                        // 1, so the bar still shows as full.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(((System.Action)(() => progressBar1.Maximum = 1)));
                            progressBar1.Invoke(((System.Action)(() => progressBar1.Value = progressBar1.Maximum)));
                        }
                        else
                        {
                            // With rows selected, the bar is filled to Maximum even when the run
                            // stopped early, so a stop after 3 of 10 rows still shows a full bar.
                            progressBar1.Invoke(((System.Action)(() => progressBar1.Value = progressBar1.Maximum)));
                        }
                    }
                    catch (Exception exc1)
                    { }
                }
                else
                {
                    // Reached when no stop was seen, including when the loop ended on a free cap;
                    // the label then reports completion.
                    label1.Invoke(((Action)(() => label1.Text = "Extraction Completed.")));
                    button1.Invoke(((Action)(() => button1.Text = "Done")));
                    try
                    {
                        // Same empty-selection case as in the abort path: Maximum goes from 0 to 1
                        // before Value is set to it.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(((System.Action)(() => progressBar1.Maximum = 1)));
                            progressBar1.Invoke(((System.Action)(() => progressBar1.Value = progressBar1.Maximum)));
                        }
                        else
                        {
                            progressBar1.Invoke(((System.Action)(() => progressBar1.Value = progressBar1.Maximum)));
                        }
                    }
                    catch (Exception exc1)
                    { }
                }
            }
            catch (Exception ex)
            {
                // Logs failures from anywhere in the main try, such as opening the OLM archive or
                // an EMLX, EML or MSG branch failing outside per-item handling.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // Runs after the main try whether it succeeded or logged a failure, but not after the
            // early returns of license validation. Errors while closing are swallowed.
            try
            {
                // Each key is closed only if it is not null, and the two closes share one try, so
                // if closing m_LMkey throws, m_CUkey is left open.
                if (m_LMkey != null)
                {
                    m_LMkey.Close();
                }
                if (m_CUkey != null)
                {
                    m_CUkey.Close();
                }
            }
            catch (Exception exc1)
            { }
        }

    }
}
