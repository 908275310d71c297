/*
 * Decides whether one PST item passes the view filters held in ClassForValueStore, with one method
 * for contacts and one for tasks. Each method first requires an exact message class, extracts the
 * item through m_PS, then walks the enabled filters in a fixed order. Every enabled filter must
 * match, and the first one that fails returns false at once. A method returns true only if at
 * least one enabled filter matched, so an item with no filter switched on is rejected. Any
 * exception is written to the log through WriteLog and becomes a false result.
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
        /// Returns true when a contact item satisfies every enabled filter. The generic filter
        /// switches are reused for contact fields: From checks the display name, To the postal
        /// addresses, CC the e-mail slots, BCC the phone numbers, Subject the job title and Body
        /// the company name. The attachment and delivery-date filters are also applied. Text
        /// matches are case-insensitive substring tests.
        /// </summary>
        public bool FunToCheckFilterContactItemPST(MessageInfo m)
        {
            // Stays false until some enabled filter matches. A failing filter returns directly
            // instead of resetting it, so at the end it is true exactly when one or more filters
            // were enabled and all of them passed.
            bool flag = false;
            // Extraction from the store runs inside the try as well, so a failure there also ends
            // in a logged false result rather than an exception reaching the caller.
            try
            {
                // string.Equals here is ordinal and case-sensitive, so only this exact class
                // string matches. A class with anything appended falls through to the final return
                // false. A null MessageClass throws and is handled by the catch block.
                if (m.MessageClass.Equals("IPM.Contact"))
                {
                    // The plain MapiMessage is kept for DeliveryTime, which the date filter reads
                    // near the end. The contact-specific fields come from the converted item
                    // below.
                    MapiMessage mapiMessage = m_PS.ExtractMessage(m);
                    // If the converted item is not a MapiContact, the cast throws, and the catch
                    // block logs the exception and rejects the item.
                    MapiContact mapiContact = (MapiContact)m_PS.ExtractMessage(m).ToMapiMessageItem();
                    // Display name filter. A contact with no NameInfo, no display name or an empty
                    // display name is rejected outright, even when the filter text itself is
                    // empty.
                    if (ClassForValueStore.boolviewFilterFrom)
                    {
                        string displayName = "";
                        if (mapiContact.NameInfo != null && mapiContact.NameInfo.DisplayName != null)
                        {
                            displayName = mapiContact.NameInfo.DisplayName;
                        }
                        if (displayName != "")
                        {
                            // IndexOf with OrdinalIgnoreCase is a case-insensitive substring test.
                            // For example, filter text "ann" matches a display name "Joanne". An
                            // empty filter string matches any non-empty name, because IndexOf
                            // returns 0 for it.
                            if (displayName.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                flag = true;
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
                    
                    // Postal address filter: the contact passes when the filter text occurs in the
                    // home, work or other address string. A missing address entry counts as empty,
                    // but a contact with no PhysicalAddresses at all is rejected.
                    if (ClassForValueStore.boolviewFilterTo)
                    {
                        if (mapiContact.PhysicalAddresses != null)
                        {
                            string homeAddress = "";
                            if (mapiContact.PhysicalAddresses.HomeAddress != null)
                            {
                                // The null-coalescing keeps each address a non-null string, so the
                                // IndexOf calls below cannot throw on an absent address text.
                                homeAddress = mapiContact.PhysicalAddresses.HomeAddress.Address ?? "";
                            }
                            string workAddress = "";
                            if (mapiContact.PhysicalAddresses.WorkAddress != null)
                            {
                                workAddress = mapiContact.PhysicalAddresses.WorkAddress.Address ?? "";
                            }
                            string otherAddress = "";
                            if (mapiContact.PhysicalAddresses.OtherAddress != null)
                            {
                                otherAddress = mapiContact.PhysicalAddresses.OtherAddress.Address ?? "";
                            }
                            // One of the three addresses is enough. With an empty filter string
                            // this test always passes, because IndexOf of "" returns 0 even on an
                            // empty address.
                            if (homeAddress.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || workAddress.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || otherAddress.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                flag = true;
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
                    
                    // The "CC" filter is applied to the three e-mail address slots. A null slot or
                    // address is treated as empty.
                    if (ClassForValueStore.boolviewFilterCC)
                    {
                        // A contact with no ElectronicAddresses set is rejected without looking at
                        // any slot.
                        if (mapiContact.ElectronicAddresses != null)
                        {
                            if (mapiContact.ElectronicAddresses != null)
                            {
                                // Each slot may be missing as a whole or may have a null
                                // EmailAddress. Both cases become "", so only actual address text
                                // can match a non-empty filter.
                                string email1 = mapiContact.ElectronicAddresses.Email1 != null ? mapiContact.ElectronicAddresses.Email1.EmailAddress ?? "" : "";
                                string email2 = mapiContact.ElectronicAddresses.Email2 != null ? mapiContact.ElectronicAddresses.Email2.EmailAddress ?? "" : "";
                                string email3 = mapiContact.ElectronicAddresses.Email3 != null ? mapiContact.ElectronicAddresses.Email3.EmailAddress ?? "" : "";
                                if (email1.IndexOf(ClassForValueStore.strviewFilterCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || email2.IndexOf(ClassForValueStore.strviewFilterCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || email3.IndexOf(ClassForValueStore.strviewFilterCC, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    flag = true;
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
                            return false;
                        }
                    }
                    
                    // Phone filter: the filter text is searched in thirteen telephone fields, and
                    // a hit in any one of them passes the contact. Null numbers are treated as
                    // empty, and a contact without a Telephones set is rejected.
                    if (ClassForValueStore.boolviewFilterBCC)
                    {
                        if (mapiContact.Telephones != null)
                        {
                            string assistantPhone = mapiContact.Telephones.AssistantTelephoneNumber ?? "";
                            string businessPhone = mapiContact.Telephones.BusinessTelephoneNumber ?? "";
                            string business2Phone = mapiContact.Telephones.Business2TelephoneNumber ?? "";
                            string callbackPhone = mapiContact.Telephones.CallbackTelephoneNumber ?? "";
                            string carPhone = mapiContact.Telephones.CarTelephoneNumber ?? "";
                            string companyMainPhone = mapiContact.Telephones.CompanyMainTelephoneNumber ?? "";
                            string home2Phone = mapiContact.Telephones.Home2TelephoneNumber ?? "";
                            string homePhone = mapiContact.Telephones.HomeTelephoneNumber ?? "";
                            string mobilePhone = mapiContact.Telephones.MobileTelephoneNumber ?? "";
                            string otherPhone = mapiContact.Telephones.OtherTelephoneNumber ?? "";
                            string primaryPhone = mapiContact.Telephones.PrimaryTelephoneNumber ?? "";
                            string radioPhone = mapiContact.Telephones.RadioTelephoneNumber ?? "";
                            string ttyTddPhone = mapiContact.Telephones.TtyTddPhoneNumber ?? "";
                            // This is a plain substring match on the stored text. A number stored
                            // with separators, such as "555-0100", is therefore not found by the
                            // filter "5550100".
                            if (assistantPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || businessPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || business2Phone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || carPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || companyMainPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || home2Phone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || homePhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || mobilePhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || otherPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || primaryPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || radioPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || ttyTddPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || callbackPhone.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                flag = true;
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
                    
                    // The "Subject" filter is applied to the job title. As with the company filter
                    // below, a null title or a missing ProfessionalInfo rejects the item.
                    if (ClassForValueStore.boolviewFilterSubject)
                    {
                        // For example, filter "manager" matches a stored title of "Sales Manager",
                        // because case is ignored.
                        MapiContactProfessionalPropertySet professionalInfo = mapiContact.ProfessionalInfo;
                        if (professionalInfo != null)
                        {
                            if (professionalInfo.Title != null)
                            {
                                if (professionalInfo.Title.IndexOf(ClassForValueStore.strviewFilterSubject, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    flag = true;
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
                            return false;
                        }
                    }
                    
                    // Company name filter. A contact with no ProfessionalInfo or a null
                    // CompanyName is rejected; otherwise the filter text must occur in the company
                    // name, ignoring case.
                    if (ClassForValueStore.boolviewFilterBody)
                    {
                        MapiContactProfessionalPropertySet professionalInfo = mapiContact.ProfessionalInfo;
                        if (professionalInfo != null)
                        {
                            if (professionalInfo.CompanyName != null)
                            {
                                if (professionalInfo.CompanyName.IndexOf(ClassForValueStore.strviewFilterBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    flag = true;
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
                            return false;
                        }
                    }
                    
                    // Attachment filter. boolviewFilterHasAttachment picks the direction: when
                    // set, only contacts with at least one attachment pass, and when clear, only
                    // contacts with none pass.
                    if (ClassForValueStore.boolviewFilterAttachment)
                    {
                        if (ClassForValueStore.boolviewFilterHasAttachment)
                        {
                            if (mapiContact.Attachments.Count > 0)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (mapiContact.Attachments.Count <= 0)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    
                    
                    // Both bounds are inclusive and are compared by calendar day after conversion
                    // to local time. For example, with From 1 May and To 3 May, only items
                    // delivered on 1 to 3 May pass. If the date filter is on but neither To nor
                    // From is set, the final else branch still applies the From bound.
                    if (ClassForValueStore.boolviewFilterDate)
                    {
                        // When both bounds are on, From is tested first and To second. Failing
                        // either one returns false.
                        if (ClassForValueStore.boolviewFilterDateTo && ClassForValueStore.boolviewFilterDateFrom)
                        {
                            // ToLocalTime treats a DateTime of Unspecified kind as UTC and leaves
                            // a Local one unchanged. Comparing .Date on both sides drops the time
                            // of day, so the To day counts in full. For example, delivery at 3 May
                            // 23:30 local passes a To bound of 3 May.
                            DateTime deliveryTime = mapiMessage.DeliveryTime;
                            deliveryTime = deliveryTime.ToLocalTime();
                            if (deliveryTime.Date >= ClassForValueStore.dtViewFilterFrom.Date)
                            {
                                DateTime deliveryTime2 = mapiMessage.DeliveryTime;
                                deliveryTime2 = deliveryTime2.ToLocalTime();
                                if (deliveryTime2.Date <= ClassForValueStore.dtViewFilterTo.Date)
                                {
                                    flag = true;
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
                        else if (ClassForValueStore.boolviewFilterDateTo)
                        {
                            DateTime deliveryTime = mapiMessage.DeliveryTime;
                            deliveryTime = deliveryTime.ToLocalTime();
                            if (deliveryTime.Date <= ClassForValueStore.dtViewFilterTo.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            DateTime deliveryTime = mapiMessage.DeliveryTime;
                            deliveryTime = deliveryTime.ToLocalTime();
                            if (deliveryTime.Date >= ClassForValueStore.dtViewFilterFrom.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    // Reached only when every enabled filter passed. The result is true if at
                    // least one filter was enabled and false when none were.
                    return flag;
                }
                // Items of any other message class are always rejected by this method.
                return false;
            }
            catch (Exception ex)
            {
                // The logging is wrapped in its own try, so a failure inside WriteLog cannot
                // escape the catch block. Such a failure is dropped silently, and the method still
                // returns false.
                try
                {
                    // The log entry is the current local time, a "___" separator, the exception
                    // message, a newline, the stack trace, and then a closing rule followed by
                    // blank lines that keep entries apart.
                    string[] logParts = new string[6];
                    logParts[0] = DateTime.Now.ToString();
                    logParts[1] = "___";
                    logParts[2] = ex.Message;
                    logParts[3] = "\n";
                    logParts[4] = ex.StackTrace;
                    logParts[5] = "\n______________________________________\n\n\n";
                    WriteLog(string.Concat(logParts));
                }
                catch (Exception)
                {
                }
                return false;
            }
        }
        /// <summary>
        /// Task counterpart of the contact filter. The parameter is dynamic, so member access on
        /// it, and the ExtractMessage overload chosen for it, are bound at run time. A missing
        /// member raises a binder exception, which the catch block logs and turns into false.
        /// Owner, subject, body, recipients, recurrence, attachments, and the delivery, start and
        /// due dates are the fields tested.
        /// </summary>
        public bool FunToCheckFilterTaskItemPST(dynamic m)
        {
            // Same role as in the contact method. It ends true only if at least one enabled filter
            // matched and none failed.
            bool flag = false;
            try
            {
                // The comparison is exact and case-sensitive, as in the contact method. With a
                // dynamic receiver, the Equals call itself is resolved at run time.
                if (m.MessageClass.Equals("IPM.Task"))
                {
                    // DeliveryTime for the date filter comes from this MapiMessage. The start and
                    // due dates come from the MapiTask below.
                    MapiMessage mapiMessage = m_PS.ExtractMessage(m);
                    MapiTask mapiTask = (MapiTask)m_PS.ExtractMessage(m).ToMapiMessageItem();
                    // Owner filter. Users must be present. A null Owner becomes "", which matches
                    // only an empty filter string.
                    if (ClassForValueStore.boolviewFilterFrom)
                    {
                        if (mapiTask.Users != null)
                        {
                            string text = "";
                            if (mapiTask.Users.Owner != null)
                            {
                                text = mapiTask.Users.Owner;
                            }
                            if (text == null)
                            {
                                text = "";
                            }
                            if (text.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                flag = true;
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
                    
                    // Subject filter. A task with a null subject is rejected; otherwise a
                    // case-insensitive substring hit is required.
                    if (ClassForValueStore.boolviewFilterSubject)
                    {
                        if (mapiTask.Subject != null)
                        {
                            if (mapiTask.Subject.IndexOf(ClassForValueStore.strviewFilterSubject, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                flag = true;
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
                    
                    // Body filter. The plain-text body takes precedence: whenever Body is non-null
                    // it alone decides, and an empty Body rejects the task without consulting
                    // BodyRtf. BodyRtf is searched only when Body is null, and a task with neither
                    // is rejected.
                    if (ClassForValueStore.boolviewFilterBody)
                    {
                        if (mapiTask.Body != null)
                        {
                            if (!string.IsNullOrEmpty(mapiTask.Body) && mapiTask.Body.IndexOf(ClassForValueStore.strviewFilterBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (mapiTask.BodyRtf != null)
                        {
                            // The text is searched exactly as BodyRtf returns it, with no
                            // conversion to plain text before the substring test.
                            if (!string.IsNullOrEmpty(mapiTask.BodyRtf) && mapiTask.BodyRtf.IndexOf(ClassForValueStore.strviewFilterBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                flag = true;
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
                    
                    // The Read/Unread switches are applied to tasks as a recipients test.
                    // boolviewFilterUnread chooses whether the task must have recipients or
                    // attendees, or must have neither.
                    if (ClassForValueStore.boolviewFilterReadUnread)
                    {
                        if (ClassForValueStore.boolviewFilterUnread)
                        {
                            // Recipients are checked first, and any recipient passes the task
                            // without looking at attendees. With no recipients, the task needs a
                            // Users set holding at least one attendee and is rejected otherwise.
                            if (mapiTask.Recipients.Count > 0)
                            {
                                flag = true;
                            }
                            else
                            {
                                if (mapiTask.Users != null)
                                {
                                    if (mapiTask.Users.Attendees != null)
                                    {
                                        if (mapiTask.Users.Attendees.Count > 0)
                                        {
                                            flag = true;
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
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // With Unread not set, the task is rejected if it has recipients, or
                            // if it has an attendee list that is not empty. A null attendee list
                            // skips that second test.
                            bool flag2 = false;
                            if (mapiTask.Recipients.Count > 0)
                            {
                                flag2 = true;
                            }
                            if (mapiTask.Users != null && mapiTask.Users.Attendees != null && mapiTask.Users.Attendees.Count > 0)
                            {
                                flag2 = true;
                            }
                            if (flag2)
                            {
                                return false;
                            }
                            flag = true;
                        }
                    }
                    // Recurrence filter. With boolviewFilterRecursive set, only tasks carrying a
                    // Recurrence pattern pass. With it clear, only tasks whose Recurrence is null
                    // pass.
                    if (ClassForValueStore.boolviewFilterReccurence)
                    {
                        if (ClassForValueStore.boolviewFilterRecursive)
                        {
                            if (mapiTask.Recurrence != null)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (mapiTask.Recurrence == null)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    
                    // Same attachment rule as for contacts: the HasAttachment switch selects
                    // between requiring at least one attachment and requiring none.
                    if (ClassForValueStore.boolviewFilterAttachment)
                    {
                        if (ClassForValueStore.boolviewFilterHasAttachment)
                        {
                            if (mapiTask.Attachments.Count > 0)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (mapiTask.Attachments.Count <= 0)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    
                    // The delivery-time filter uses the same inclusive, local-time, day-level
                    // bounds as the contact filter.
                    if (ClassForValueStore.boolviewFilterDate)
                    {
                        // Example with From 1 May and To 3 May: a delivery at 3 May 18:00 local
                        // passes, while one at 4 May 00:10 local fails the To test and returns
                        // false.
                        if (ClassForValueStore.boolviewFilterDateTo && ClassForValueStore.boolviewFilterDateFrom)
                        {
                            DateTime deliveryTime = mapiMessage.DeliveryTime;
                            deliveryTime = deliveryTime.ToLocalTime();
                            if (deliveryTime.Date >= ClassForValueStore.dtViewFilterFrom.Date)
                            {
                                DateTime deliveryTime2 = mapiMessage.DeliveryTime;
                                deliveryTime2 = deliveryTime2.ToLocalTime();
                                if (deliveryTime2.Date <= ClassForValueStore.dtViewFilterTo.Date)
                                {
                                    flag = true;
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
                        else if (ClassForValueStore.boolviewFilterDateTo)
                        {
                            DateTime deliveryTime = mapiMessage.DeliveryTime;
                            deliveryTime = deliveryTime.ToLocalTime();
                            if (deliveryTime.Date <= ClassForValueStore.dtViewFilterTo.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            DateTime deliveryTime = mapiMessage.DeliveryTime;
                            deliveryTime = deliveryTime.ToLocalTime();
                            if (deliveryTime.Date >= ClassForValueStore.dtViewFilterFrom.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    
                    // The start-date filter uses inclusive day bounds on StartDate after
                    // conversion to local time. For example, with From 10 June and To 12 June,
                    // a start on 10 to 12 June passes. If neither bound is set, the From bound is
                    // still applied.
                    if (ClassForValueStore.boolviewFilterSDate)
                    {
                        if (ClassForValueStore.boolviewFilterSDateTo && ClassForValueStore.boolviewFilterSDateFrom)
                        {
                            DateTime startDate = mapiTask.StartDate;
                            startDate = startDate.ToLocalTime();
                            if (startDate.Date >= ClassForValueStore.dtViewFilterSDFrom.Date)
                            {
                                DateTime startDate2 = mapiTask.StartDate;
                                startDate2 = startDate2.ToLocalTime();
                                if (startDate2.Date <= ClassForValueStore.dtViewFilterSDTo.Date)
                                {
                                    flag = true;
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
                        else if (ClassForValueStore.boolviewFilterSDateTo)
                        {
                            // Only the upper bound applies here. A start on or before the To day
                            // passes, however early it is.
                            DateTime startDate = mapiTask.StartDate;
                            startDate = startDate.ToLocalTime();
                            if (startDate.Date <= ClassForValueStore.dtViewFilterSDTo.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            DateTime startDate = mapiTask.StartDate;
                            startDate = startDate.ToLocalTime();
                            if (startDate.Date >= ClassForValueStore.dtViewFilterSDFrom.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    
                    // Due-date filter. It is built like the start-date filter but reads DueDate
                    // against the dtViewFilterED bounds. Both ends are inclusive by local calendar
                    // day.
                    if (ClassForValueStore.boolviewFilterEDate)
                    {
                        if (ClassForValueStore.boolviewFilterEDateTo && ClassForValueStore.boolviewFilterEDateFrom)
                        {
                            DateTime dueDate = mapiTask.DueDate;
                            dueDate = dueDate.ToLocalTime();
                            if (dueDate.Date >= ClassForValueStore.dtViewFilterEDFrom.Date)
                            {
                                DateTime dueDate2 = mapiTask.DueDate;
                                dueDate2 = dueDate2.ToLocalTime();
                                if (dueDate2.Date <= ClassForValueStore.dtViewFilterEDTo.Date)
                                {
                                    flag = true;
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
                        else if (ClassForValueStore.boolviewFilterEDateTo)
                        {
                            DateTime dueDate = mapiTask.DueDate;
                            dueDate = dueDate.ToLocalTime();
                            if (dueDate.Date <= ClassForValueStore.dtViewFilterEDTo.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Taken whenever the To switch is off, so the From bound applies here
                            // even when boolviewFilterEDateFrom is also off.
                            DateTime dueDate = mapiTask.DueDate;
                            dueDate = dueDate.ToLocalTime();
                            if (dueDate.Date >= ClassForValueStore.dtViewFilterEDFrom.Date)
                            {
                                flag = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    // Same outcome rule as the contact method: true only when at least one filter
                    // was enabled and every enabled filter passed.
                    return flag;
                }
                // Non-task items are always rejected here.
                return false;
            }
            catch (Exception ex)
            {
                // Logging mirrors the contact method's catch block. Any failure while writing the
                // log is swallowed, so this path returns false to the caller instead of an
                // exception.
                try
                    {
                        string[] logParts = new string[6];
                        logParts[0] = DateTime.Now.ToString();
                        logParts[1] = "___";
                        logParts[2] = ex.Message;
                        logParts[3] = "\n";
                        logParts[4] = ex.StackTrace;
                        logParts[5] = "\n______________________________________\n\n\n";
                        WriteLog(string.Concat(logParts));
                    }
                    catch (Exception)
                    {
                    }
                return false;
            }
        }
    }
}
