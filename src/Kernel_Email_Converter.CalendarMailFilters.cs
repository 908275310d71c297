/*
 * Decides whether items from a PST store pass the user's view filters, using on/off switches,
 * search strings and dates held in static fields of ClassForValueStore. Two methods test one item
 * in memory: the calendar check pulls an appointment out through m_PS, and the mail check takes a
 * MapiMessage that is already loaded. Both test the filters in a fixed order and return false at
 * the first enabled filter that fails. They return true only when at least one enabled filter
 * matched. The third method turns the same settings into a PersonalStorageQueryBuilder for a query
 * against the store. All three catch their own exceptions and log them through WriteLog.
 */
using System;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;


namespace RenbeRix
{

    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Tests one PST entry against the active calendar filters and returns true only for an
        /// appointment that passes every enabled check. It also needs at least one enabled check to
        /// have set bool_sent. Non-appointments, items that fail a check and any exception all give
        /// false.
        /// </summary>
        public bool FunToCheckFilterCalendarItemPST(Aspose.Email.Storage.Pst.MessageInfo m)
        {
            // Each passing filter sets this flag and each failing filter returns at once, so the
            // flag only reports whether some enabled filter matched. With every switch off it
            // stays false and the item is rejected.
            var bool_sent = false;
            MapiMessage item;
            MapiCalendar calendar_obj;
            try
            {
                // This is an exact, case-sensitive comparison, so any message class other than the
                // bare appointment class goes to the final else and is rejected.
                if (m.MessageClass.Equals("IPM.Appointment"))
                {
                    // The raw message is kept only for its DeliveryTime in the date filter below;
                    // every other check reads the calendar object.
                    item = m_PS.ExtractMessage(m);
                    // The explicit cast throws if the converted item is not a MapiCalendar. The
                    // catch block then logs the exception and the method returns false.
                    calendar_obj = (MapiCalendar)m_PS.ExtractMessage(m).ToMapiMessageItem();
                    if (ClassForValueStore.boolviewFilterFrom)
                    {


                        // When the appointment has no organizer, this block is skipped entirely.
                        // The From filter then neither passes nor rejects the item, and bool_sent
                        // keeps its earlier value.
                        if (calendar_obj.Organizer != null)
                        {

                            string display_name_str = "";
                            if (calendar_obj.Organizer.DisplayName != null)
                            {
                                display_name_str = calendar_obj.Organizer.DisplayName;
                            }

                            string email_id_str = "";

                            if (calendar_obj.Organizer.EmailAddress != null)
                            {
                                email_id_str = calendar_obj.Organizer.EmailAddress;
                            }

                            if (email_id_str == null)
                            {
                                email_id_str = "";
                            }

                            if (display_name_str == null)
                            {
                                display_name_str = "";
                            }

                            // A case-insensitive substring match on either the name or the address
                            // is enough. For example, the filter "lead" matches the organizer name
                            // "Team Lead" at index 5. An empty filter string matches at index 0,
                            // so every item with an organizer passes.
                            if (display_name_str.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || email_id_str.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    //---Subject
                    if (ClassForValueStore.boolviewFilterSubject)
                    {
                        if (calendar_obj.Subject != null)
                        {
                            // Unlike the mail subject check, this uses string.Contains, which is
                            // ordinal and case-sensitive. A filter of "review" therefore does not
                            // match the subject "Weekly Review". An appointment with no subject is
                            // rejected.
                            if (calendar_obj.Subject.Contains(ClassForValueStore.strviewFilterSubject))
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                            return false;
                    }

                    //---Body
                    if (ClassForValueStore.boolviewFilterBody)
                    {
                        if (calendar_obj.Body != null)
                        {
                            if (calendar_obj.Body != null)
                            {
                                // The body match ignores case, and an empty body counts as a
                                // failure even when the filter text is empty.
                                if (!string.IsNullOrEmpty(calendar_obj.Body) && calendar_obj.Body.IndexOf(ClassForValueStore.strviewFilterBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    bool_sent = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else if (calendar_obj.BodyRtf != null)
                            {
                                if (!string.IsNullOrEmpty(calendar_obj.BodyRtf) && calendar_obj.BodyRtf.IndexOf(ClassForValueStore.strviewFilterBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    bool_sent = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }

                    //---Location
                    if (ClassForValueStore.boolviewFilterReadUnread)
                    {
                        // This block runs when boolviewFilterReadUnread is set and compares the
                        // location against strviewFilterLocation. The match is a case-sensitive
                        // Contains, and an appointment without a location is rejected.
                        if (calendar_obj.Location != null)
                        {
                            if (calendar_obj.Location.Contains(ClassForValueStore.strviewFilterLocation))
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                            return false;
                    }

                    //---Recurssive
                    if (ClassForValueStore.boolviewFilterReccurence)
                    {
                        // Inside the recurrence filter, this switch picks the wanted kind. When
                        // set, only appointments that have both a Recurrence and a
                        // RecurrencePattern pass. When clear, only appointments missing either one
                        // pass.
                        if (ClassForValueStore.boolviewFilterRecursive)
                        {
                            if (calendar_obj.Recurrence != null)
                            {
                                if (calendar_obj.Recurrence.RecurrencePattern != null)
                                {
                                    bool_sent = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // An appointment counts as non-recurring when it has no Recurrence
                            // object at all, or when it has one with no pattern.
                            if (calendar_obj.Recurrence == null)
                            {
                                bool_sent = true;
                            }
                            else if (calendar_obj.Recurrence.RecurrencePattern == null)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    //---Attachment

                    if (ClassForValueStore.boolviewFilterAttachment)
                    {
                        if (ClassForValueStore.boolviewFilterHasAttachment)
                        {
                            // For appointments, the attachment test counts the attachments
                            // collection. The mail check reads the MSGFLAG_HASATTACH flag instead.
                            if (calendar_obj.Attachments.Count > 0)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (calendar_obj.Attachments.Count <= 0)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    //---Date
                    if (ClassForValueStore.boolviewFilterDate)
                    {
                        // Branch choice: both ends set gives a closed range; only To set gives an
                        // upper bound. The final else runs whenever To is not set, which includes
                        // the case where From is not set either.
                        if (ClassForValueStore.boolviewFilterDateTo && ClassForValueStore.boolviewFilterDateFrom)
                        {
                            // The comparison uses whole local days and includes both ends. With
                            // From on the 3rd and To on the 5th, items delivered on the 3rd to the
                            // 5th pass.
                            if (item.DeliveryTime.ToLocalTime().Date >= ClassForValueStore.dtViewFilterFrom.Date && item.DeliveryTime.ToLocalTime().Date <= ClassForValueStore.dtViewFilterTo.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (ClassForValueStore.boolviewFilterDateTo)
                        {
                            // Upper bound only: an item delivered at any time on the To day still
                            // passes, because both sides are truncated to whole local days.
                            if (item.DeliveryTime.ToLocalTime().Date <= ClassForValueStore.dtViewFilterTo.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Lower bound only, compared against dtViewFilterFrom. This is also
                            // the branch taken when neither end switch is on.
                            if (item.DeliveryTime.ToLocalTime().Date >= ClassForValueStore.dtViewFilterFrom.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    //---Start Date
                    if (ClassForValueStore.boolviewFilterSDate)
                    {
                        // The start-date filter uses its own switches and dates (SD fields) but
                        // the same three-way branch as the delivery date.
                        if (ClassForValueStore.boolviewFilterSDateTo && ClassForValueStore.boolviewFilterSDateFrom)
                        {
                            // Same whole-day, both-ends-inclusive rule as the delivery date,
                            // applied to the start date converted to local time.
                            if (calendar_obj.StartDate.ToLocalTime().Date >= ClassForValueStore.dtViewFilterSDFrom.Date && calendar_obj.StartDate.ToLocalTime().Date <= ClassForValueStore.dtViewFilterSDTo.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (ClassForValueStore.boolviewFilterSDateTo)
                        {
                            if (calendar_obj.StartDate.ToLocalTime().Date <= ClassForValueStore.dtViewFilterSDTo.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (calendar_obj.StartDate.ToLocalTime().Date >= ClassForValueStore.dtViewFilterSDFrom.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    //---End Date
                    if (ClassForValueStore.boolviewFilterEDate)
                    {
                        // The end-date filter follows the same pattern with the ED fields.
                        if (ClassForValueStore.boolviewFilterEDateTo && ClassForValueStore.boolviewFilterEDateFrom)
                        {
                            // Same inclusive whole-day window, applied to the end date.
                            if (calendar_obj.EndDate.ToLocalTime().Date >= ClassForValueStore.dtViewFilterEDFrom.Date && calendar_obj.EndDate.ToLocalTime().Date <= ClassForValueStore.dtViewFilterEDTo.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (ClassForValueStore.boolviewFilterEDateTo)
                        {
                            if (calendar_obj.EndDate.ToLocalTime().Date <= ClassForValueStore.dtViewFilterEDTo.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (calendar_obj.EndDate.ToLocalTime().Date >= ClassForValueStore.dtViewFilterEDFrom.Date)
                            {
                                bool_sent = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    // Reached only when no enabled filter rejected the item. The result is true
                    // when at least one of them matched.
                    return bool_sent;
                }
                else
                {
                    // Any entry that is not an appointment is excluded from calendar filtering.
                    return false;
                }
            }

            catch (Exception e)
            {
                // Logging is wrapped in its own try so that a failure while writing the log cannot
                // escape the filter. That failure is dropped.
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                }
                catch (Exception ex)
                {
                }
                // Any exception during extraction or checking excludes the item rather than
                // stopping the caller.
                return false;
            }
        }



        /// <summary>
        /// Tests an already loaded message against the mail filters in the order From, To, CC, BCC,
        /// Subject, Body, Read state, Attachment, Date. It returns false at the first failing
        /// enabled filter, and true only when one or more enabled filters matched. Exceptions are
        /// logged and give false.
        /// </summary>
        public bool FunToCheckFilterMailItemAll(MapiMessage item)
        {
            bool bool_sent = false;
            try
            {
                //---From
                if (ClassForValueStore.boolviewFilterFrom)
                {
                    // All four candidate strings start empty, so a property missing from the
                    // message simply cannot match instead of causing a null dereference.
                    string display_name_str = "", email_id_str = "", str_link_displayname = "", str_link_mailID = "";
                    if (item.SenderName != null)
                    {
                        display_name_str = item.SenderName;
                    }
                    // The sender address is read as a raw MAPI property rather than through a
                    // typed accessor, so it must be decoded from bytes below.
                    MapiProperty p_emailid = item.Properties[MapiPropertyTag.PR_SENDER_EMAIL_ADDRESS_W];
                    if (p_emailid != null)
                    {
                        // The _W sender properties hold UTF-16 text, so their bytes are decoded as
                        // UTF-16, and any NUL terminator is removed.
                        email_id_str = System.Text.Encoding.Unicode.GetString(p_emailid.Data, 0, p_emailid.Data.Length);
                        email_id_str = email_id_str.Replace("\0", "");
                    }
                    // The sent-representing address and SMTP address are also searched, so an item
                    // sent on someone's behalf matches on either party.
                    MapiProperty p_link_display_name = item.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_EMAIL_ADDRESS_W];
                    if (p_link_display_name != null)
                    {
                        str_link_displayname = System.Text.Encoding.Unicode.GetString(p_link_display_name.Data, 0, p_link_display_name.Data.Length);
                        str_link_displayname = str_link_displayname.Replace("\0", "");
                    }
                    MapiProperty p_link_email_id = item.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_SMTP_ADDRESS_W];
                    if (p_link_email_id != null)
                    {
                        str_link_mailID = System.Text.Encoding.Unicode.GetString(p_link_email_id.Data, 0, p_link_email_id.Data.Length);
                        str_link_mailID = str_link_mailID.Replace("\0", "");
                    }
                    // The From term passes if it occurs, ignoring case, in any of the four
                    // strings. For example, with the filter "smith", a sender name of "Ann Smith"
                    // gives index 4 and the item passes, even if the addresses do not contain the
                    // term.
                    if (display_name_str.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || email_id_str.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || str_link_displayname.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || str_link_mailID.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        bool_sent = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                //---To
                if (ClassForValueStore.boolviewFilterTo)
                {
                    // When a message has no recipients at all, this block is skipped. The To
                    // filter then neither passes nor rejects the item.
                    if (item.Recipients.Count > 0)
                    {
                        bool bool_recipient_to = false;
                        // The loop has no early exit. Every recipient is inspected, and one
                        // matching To recipient is enough to set the local flag.
                        foreach (MapiRecipient mr in item.Recipients)
                        {
                            // Only primary recipients are searched here; CC and BCC entries are
                            // handled by their own filters below.
                            if (mr.RecipientType.Equals(MapiRecipientType.MAPI_TO))
                            {
                                string mr_email_str = mr.EmailAddress;
                                string mr_display_str = mr.DisplayName;

                                // Missing address or name fields become empty strings so that
                                // IndexOf can run on both.
                                if (mr_email_str == null)
                                {
                                    mr_email_str = "";
                                }

                                if (mr_display_str == null)
                                {
                                    mr_display_str = "";
                                }

                                if (mr_email_str.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || mr_display_str.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    bool_recipient_to = true;
                                }

                            }
                        }
                        // The decision is made after the whole recipient list is scanned. A
                        // message whose recipients include no matching To entry is rejected.
                        if (bool_recipient_to)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                //---CC
                if (ClassForValueStore.boolviewFilterCC)
                {
                    // The CC filter repeats the To logic for MAPI_CC recipients, including
                    // skipping messages that have no recipients.
                    if (item.Recipients.Count > 0)
                    {
                        bool bool_recipient_cc = false;
                        foreach (MapiRecipient mr in item.Recipients)
                        {
                            if (mr.RecipientType.Equals(MapiRecipientType.MAPI_CC))
                            {
                                string mr_email_str = mr.EmailAddress;
                                string mr_display_str = mr.DisplayName;

                                if (mr_email_str == null)
                                {
                                    mr_email_str = "";
                                }

                                if (mr_display_str == null)
                                {
                                    mr_display_str = "";
                                }

                                if (mr_email_str.IndexOf(ClassForValueStore.strviewFilterCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || mr_display_str.IndexOf(ClassForValueStore.strviewFilterCC, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    bool_recipient_cc = true;
                                }
                            }
                        }
                        if (bool_recipient_cc)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                //---BCC
                if (ClassForValueStore.boolviewFilterBCC)
                {
                    // The BCC filter repeats the same logic for MAPI_BCC recipients.
                    if (item.Recipients.Count > 0)
                    {
                        bool bool_recipient_bcc = false;
                        foreach (MapiRecipient mr in item.Recipients)
                        {
                            if (mr.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                            {
                                string mr_email_str = mr.EmailAddress;
                                string mr_display_str = mr.DisplayName;

                                if (mr_email_str == null)
                                {
                                    mr_email_str = "";
                                }

                                if (mr_display_str == null)
                                {
                                    mr_display_str = "";
                                }

                                if (mr_email_str.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || mr_display_str.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    bool_recipient_bcc = true;
                                }
                            }
                        }
                        if (bool_recipient_bcc)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                //---Subject
                if (ClassForValueStore.boolviewFilterSubject)
                {
                    if (item.Subject != null)
                    {
                        // The mail subject match ignores case. A message with no subject is
                        // rejected when this filter is on.
                        if (item.Subject.IndexOf(ClassForValueStore.strviewFilterSubject, 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }

                //---Body
                if (ClassForValueStore.boolviewFilterBody)
                {
                    if (item.Body != null)
                    {
                        // Only the plain-text Body is searched here, ignoring case. A message
                        // whose Body is null is rejected.
                        if (item.Body.IndexOf(ClassForValueStore.strviewFilterBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
                //---Read/Unread
                if (ClassForValueStore.boolviewFilterReadUnread)
                {
                    // When the unread option is chosen, only messages without MSGFLAG_READ pass.
                    // Otherwise only messages that have it pass.
                    if (ClassForValueStore.boolviewFilterUnread)
                    {
                        if (!item.Flags.HasFlag(MapiMessageFlags.MSGFLAG_READ))
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (item.Flags.HasFlag(MapiMessageFlags.MSGFLAG_READ))
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                //---Attachment
                if (ClassForValueStore.boolviewFilterAttachment)
                {
                    if (ClassForValueStore.boolviewFilterHasAttachment)
                    {
                        // Attachment presence comes from the message flags, not from the
                        // attachment collection.
                        if (item.Flags.HasFlag(MapiMessageFlags.MSGFLAG_HASATTACH))
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!item.Flags.HasFlag(MapiMessageFlags.MSGFLAG_HASATTACH))
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                //---Date
                if (ClassForValueStore.boolviewFilterDate)
                {
                    // Same three-way branch as the calendar date filter. If To is not set, the
                    // From bound is used even when its own switch is off.
                    if (ClassForValueStore.boolviewFilterDateTo && ClassForValueStore.boolviewFilterDateFrom)
                    {
                        // Delivery time is compared as whole local days with both ends included,
                        // matching the calendar date filter.
                        if (item.DeliveryTime.ToLocalTime().Date >= ClassForValueStore.dtViewFilterFrom.Date && item.DeliveryTime.ToLocalTime().Date <= ClassForValueStore.dtViewFilterTo.Date)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (ClassForValueStore.boolviewFilterDateTo)
                    {
                        if (item.DeliveryTime.ToLocalTime().Date <= ClassForValueStore.dtViewFilterTo.Date)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (item.DeliveryTime.ToLocalTime().Date >= ClassForValueStore.dtViewFilterFrom.Date)
                        {
                            bool_sent = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                // True only if some enabled filter matched and none rejected the message.
                return bool_sent;
            }
            catch (Exception ex)
            {
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                }
                catch (Exception ex1)
                {
                }
                // Any exception makes the message fail the filter after it has been logged.
                return false;
            }
        }
        /// <summary>
        /// Builds a store query from the same filter settings so that matching can be done by the
        /// PST query rather than item by item. Each enabled filter adds one condition to the
        /// builder.
        /// </summary>
        public PersonalStorageQueryBuilder FunToCheckFilterMailItemPST_()
        {
            // The builder is created outside the try so that it can be returned from the catch
            // block. In that case it carries whatever conditions were added before the failure.
            PersonalStorageQueryBuilder builder = new PersonalStorageQueryBuilder();
            try
            {
                //---From
                if (ClassForValueStore.boolviewFilterFrom)
                {
                    // Text filters become Contains conditions on the matching field, each called
                    // with its flag argument set to true.
                    builder.From.Contains(ClassForValueStore.strviewFilterFrom, true);
                }

                //---To
                if (ClassForValueStore.boolviewFilterTo)
                {
                    builder.To.Contains(ClassForValueStore.strviewFilterTo, true);
                }
                //---CC
                if (ClassForValueStore.boolviewFilterCC)
                {
                    builder.Cc.Contains(ClassForValueStore.strviewFilterCC, true);
                }
                //---BCC
                if (ClassForValueStore.boolviewFilterBCC)
                {
                    builder.Bcc.Contains(ClassForValueStore.strviewFilterBCC, true);
                }
                //---Subject
                if (ClassForValueStore.boolviewFilterSubject)
                {
                    builder.Subject.Contains(ClassForValueStore.strviewFilterSubject, true);
                }

                //---Body
                if (ClassForValueStore.boolviewFilterBody)
                {
                    builder.Body.Contains(ClassForValueStore.strviewFilterBody, true);
                }
                //---Read/Unread
                if (ClassForValueStore.boolviewFilterReadUnread)
                {
                    if (ClassForValueStore.boolviewFilterUnread)
                    {
                        // Read state maps to the presence or absence of MSGFLAG_READ, mirroring
                        // the in-memory mail check.
                        builder.HasNoFlags(MapiMessageFlags.MSGFLAG_READ);
                    }
                    else
                    {
                        builder.HasFlags(MapiMessageFlags.MSGFLAG_READ);
                    }
                }
                //---Attachment
                if (ClassForValueStore.boolviewFilterAttachment)
                {
                    if (ClassForValueStore.boolviewFilterHasAttachment)
                    {
                        // Attachment filtering uses MSGFLAG_HASATTACH, as the in-memory mail check
                        // does.
                        builder.HasFlags(MapiMessageFlags.MSGFLAG_HASATTACH);
                    }
                    else
                    {
                        builder.HasNoFlags(MapiMessageFlags.MSGFLAG_HASATTACH);
                    }
                }
                //---Date
                if (ClassForValueStore.boolviewFilterDate)
                {
                    // These conditions use SentDate and pass the stored DateTime values directly.
                    // They are not truncated to whole local days like the DeliveryTime comparisons
                    // in the two methods above, so results can differ near the range ends.
                    if (ClassForValueStore.boolviewFilterDateTo && ClassForValueStore.boolviewFilterDateFrom)
                    {
                        builder.SentDate.Before(ClassForValueStore.dtViewFilterTo);
                        builder.SentDate.Greater(ClassForValueStore.dtViewFilterFrom);
                    }
                    else if (ClassForValueStore.boolviewFilterDateTo)
                    {
                        builder.SentDate.Before(ClassForValueStore.dtViewFilterTo);
                    }
                    else
                    {
                        // As in the other date branches, this runs whenever To is not set,
                        // including when From is not set either.
                        builder.SentDate.Greater(ClassForValueStore.dtViewFilterFrom);
                    }
                }
                // The caller receives the builder with all conditions for the enabled filters.
                return builder;
            }
            catch (Exception e)
            {
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                    // Every failure is logged. Only failures whose message text differs from the
                    // standard null-reference message are also shown in a top-most error box.
                    if (e.Message.Equals("Object reference not set to an instance of an object.") == false)
                    {
                        TopMostMessageBox.Show(e.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                }
                // On failure the partially built query is still returned, not null.
                return builder;
            }
        }


    }
}
