/*
 * Decides whether each calendar item or task in an export passes the user's custom filter
 * settings. Both methods read their switches, search strings and date bounds from
 * ClassForValueCustomFilter.CalendarFilter or TaskFilter on every call and keep no state of their
 * own, so those settings must be filled before items are tested. Each method takes the typed MAPI
 * item for its content fields and the MapiMessage it came from for the delivery time, so a caller
 * passes both views of the same message. Text criteria are substring searches, paired flags choose
 * a has or has-not test, and date criteria compare whole local days.
 */
using Aspose.Email.Mapi;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        /// <summary>
        /// Returns true only when the calendar item passes every enabled criterion. The first
        /// failing criterion returns false at once, and later criteria are not checked. flag starts
        /// false and becomes true only when some enabled criterion passes, so with no criterion
        /// enabled the result is false. Any exception thrown while checking is swallowed, and
        /// false is returned. item2 supplies only the delivery time.
        /// </summary>
        private bool funToFilterMapiCalendar(MapiCalendar item, MapiMessage item2)
        {
            // flag is never set back to false. Each failing test returns directly, so flag only
            // has to remember that some test passed.
            bool flag = false;
            // The try covers every criterion. A null collection, a null filter string or any other
            // exception inside a test ends in the catch and rejects the item.
            try
            {

                #region filter

                #region Organizer Filter

                // The organizer search string is matched, case-insensitively, as a substring of
                // either the display name or the email address. With strOrganizer "sales", an
                // organizer named "Sales Team" passes even when the address holds no match. When
                // item.Organizer is null the whole block is skipped, so this criterion neither
                // passes nor rejects the item, and with only this criterion enabled such an item
                // ends with flag still false.
                if (ClassForValueCustomFilter.CalendarFilter.b_Organizer == true)
                {
                    //MAPI
                    if (item.Organizer != null)
                    {
                        // A missing name or address becomes an empty string so IndexOf can run on
                        // it. An empty part matches only when strOrganizer is itself empty,
                        // because IndexOf of an empty string returns 0.
                        string dName = "";
                        if (item.Organizer.DisplayName != null)
                        {
                            dName = item.Organizer.DisplayName;
                        }

                        string emailAd = "";
                        if (item.Organizer.EmailAddress != null)
                        {
                            emailAd = item.Organizer.EmailAddress;
                        }

                        if (emailAd == null)
                        {
                            emailAd = "";
                        }
                        if (dName == null)
                        {
                            dName = "";
                        }

                        if (dName.IndexOf(ClassForValueCustomFilter.CalendarFilter.strOrganizer, 0, StringComparison.OrdinalIgnoreCase) != -1 || emailAd.IndexOf(ClassForValueCustomFilter.CalendarFilter.strOrganizer, 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }

                    }

                }

                #endregion


                #region Subject Filter

                // The subject test uses Contains, which is ordinal and case-sensitive, unlike the
                // other text tests here. With strSubject "Budget", the subject "budget plan"
                // fails. A null subject rejects the item outright.
                if (ClassForValueCustomFilter.CalendarFilter.b_Subject == true)
                {
                    if (item.Subject != null)
                    {

                        if (item.Subject.Contains(ClassForValueCustomFilter.CalendarFilter.strSubject))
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

                #endregion


                #region Body Filter

                // The body test is a case-insensitive substring search, and a null body rejects
                // the item through the outer else.
                if (ClassForValueCustomFilter.CalendarFilter.b_Body == true)
                {
                    if (item.Body != null)
                    {
                        if (item.Body != null)
                        {
                            // IsNullOrEmpty makes an empty body fail even when strBody is empty. A
                            // non-empty body with an empty strBody passes, because IndexOf returns
                            // 0. A null strBody makes IndexOf throw ArgumentNullException, and the
                            // catch turns that into false.
                            if (!String.IsNullOrEmpty(item.Body) && item.Body.IndexOf(ClassForValueCustomFilter.CalendarFilter.strBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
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
                            if (item.BodyRtf != null)
                            {
                                if (!String.IsNullOrEmpty(item.BodyRtf) && item.BodyRtf.IndexOf(ClassForValueCustomFilter.CalendarFilter.strBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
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
                    }
                    else
                    {
                        return false;
                    }
                }


                #endregion

                #region Location Filter

                // The location test uses case-sensitive Contains, like the subject test. A null
                // location skips the block, as with a missing organizer, so it neither passes nor
                // fails the item.
                if (ClassForValueCustomFilter.CalendarFilter.b_Location == true)
                {
                    //MAPI
                    if (item.Location != null)
                    {

                        if (item.Location.Contains(ClassForValueCustomFilter.CalendarFilter.strLocation))
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }

                    }
                }

                #endregion


                #region HasRecurrence Filter
                // b_Recurrence switches this criterion on, and b_HasRecurrence picks the
                // direction: true keeps recurring items, false keeps single ones.
                if (ClassForValueCustomFilter.CalendarFilter.b_Recurrence == true)
                {
                    if (ClassForValueCustomFilter.CalendarFilter.b_HasRecurrence == true)
                    {

                        // A recurring item needs both a Recurrence object and a RecurrencePattern.
                        // A Recurrence with a null pattern counts as non-recurring, so it is
                        // rejected here and accepted by the has-not branch.
                        if (item.Recurrence != null)
                        {
                            if (item.Recurrence.RecurrencePattern != null)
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

                        // The has-not branch is the exact complement of the test above. It accepts
                        // when either the Recurrence or its pattern is missing.
                        if (item.Recurrence == null)
                        {
                            flag = true;
                        }
                        else if (item.Recurrence.RecurrencePattern == null)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }

                    }

                }
                #endregion

                #region Attachment Filter covered
                // Attachment criterion. b_HasAttachment true keeps items that have at least one
                // attachment, and false keeps items with none.
                if (ClassForValueCustomFilter.CalendarFilter.b_Attachment == true)
                {
                    if (ClassForValueCustomFilter.CalendarFilter.b_HasAttachment == true)
                    {
                        // Attachments.Count is read with no null check. An exception here reaches
                        // the catch, and the item is rejected.
                        if (item.Attachments.Count > 0)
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
                        // Has-not branch: zero attachments pass, and a single attachment is enough
                        // to reject the item.
                        if (item.Attachments.Count > 0)
                        {
                            return false;
                        }
                        else
                        {
                            flag = true;
                        }
                    }

                }

                #endregion


                #region Date Filter

                if (ClassForValueCustomFilter.CalendarFilter.b_Date == true)
                {

                    // When both bounds are set, the item must lie between them, inclusive. When only
                    // To is set, just the upper bound applies. Any other case falls through to the
                    // From-only branch, and that includes b_Date being set with neither sub-flag
                    // set.
                    if (ClassForValueCustomFilter.CalendarFilter.b_DateTo == true && ClassForValueCustomFilter.CalendarFilter.b_DateFrom == true)
                    {

                        // Both bounds are inclusive, and they are compared by local calendar day.
                        // With From = 1 March and To = 5 March, only items delivered on 1 to 5
                        // March pass. An item delivered before 1 March or after 5 March is rejected.
                        if (item2.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.CalendarFilter.strDateFrom.Date)
                        {
                            // ToLocalTime moves the delivery time into the machine's time zone
                            // before .Date drops the time of day, while the bound only loses its
                            // time of day. A delivery at 23:30 UTC, seen on a UTC+2 machine,
                            // counts for the following local day.
                            if (item2.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.CalendarFilter.strDateTo.Date)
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
                    else if (ClassForValueCustomFilter.CalendarFilter.b_DateTo == true)
                    {
                        // Upper bound only. Any delivery on or before the To day passes, however
                        // early it is.
                        if (item2.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.CalendarFilter.strDateTo.Date)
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
                        // Reached when only the From bound is set. The delivery day must come
                        // on or after the From day.
                        if (item2.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.CalendarFilter.strDateFrom.Date)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }

                #endregion


                #region StartDate Filter

                // The start date test repeats the three-way bound choice of the date filter, but
                // on the item's own StartDate rather than the message delivery time. With neither
                // sub-flag set, it falls to the From-only test.
                if (ClassForValueCustomFilter.CalendarFilter.b_StartDate == true)
                {

                    if (ClassForValueCustomFilter.CalendarFilter.b_StartDateTo == true && ClassForValueCustomFilter.CalendarFilter.b_StartDateFrom == true)
                    {

                        if (item.StartDate.ToLocalTime().Date >= ClassForValueCustomFilter.CalendarFilter.strStartDateFrom.Date)
                        {
                            if (item.StartDate.ToLocalTime().Date <= ClassForValueCustomFilter.CalendarFilter.strStartDateTo.Date)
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
                    else if (ClassForValueCustomFilter.CalendarFilter.b_StartDateTo == true)
                    {
                        if (item.StartDate.ToLocalTime().Date <= ClassForValueCustomFilter.CalendarFilter.strStartDateTo.Date)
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
                        // From-only, or neither sub-flag set: the local start day must not come
                        // before the day part of strStartDateFrom.
                        if (item.StartDate.ToLocalTime().Date >= ClassForValueCustomFilter.CalendarFilter.strStartDateFrom.Date)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }

                #endregion


                #region EndDate Filter

                // The end date test uses the same three-way bound choice, applied to item.EndDate
                // converted to local time.
                if (ClassForValueCustomFilter.CalendarFilter.b_EndDate == true)
                {

                    if (ClassForValueCustomFilter.CalendarFilter.b_EndDateTo == true && ClassForValueCustomFilter.CalendarFilter.b_EndDateFrom == true)
                    {

                        // Same inclusive range test, applied to the end date. An item ending on
                        // the From day or on the To day passes.
                        if (item.EndDate.ToLocalTime().Date >= ClassForValueCustomFilter.CalendarFilter.strEndDateFrom.Date)
                        {
                            if (item.EndDate.ToLocalTime().Date <= ClassForValueCustomFilter.CalendarFilter.strEndDateTo.Date)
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
                    else if (ClassForValueCustomFilter.CalendarFilter.b_EndDateTo == true)
                    {
                        // To-only: an item ending on the To day or earlier passes.
                        if (item.EndDate.ToLocalTime().Date <= ClassForValueCustomFilter.CalendarFilter.strEndDateTo.Date)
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
                        // From-only, or neither sub-flag set: the local end day must be on or
                        // after the From day.
                        if (item.EndDate.ToLocalTime().Date >= ClassForValueCustomFilter.CalendarFilter.strEndDateFrom.Date)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }

                #endregion


                #endregion filter

            }
            catch (Exception)
            {
                // An exception from a property read, a null filter string or a date conversion
                // rejects the item. A caller therefore cannot tell a failing item from one that
                // simply does not match.
                return false;
            }
            // Every failure and every exception gives false, so the criterion blocks can be
            // reordered without changing any result.
            return flag;
        }

        /// <summary>
        /// Task version of the same filter, with the same rules: criteria are joined by AND, the
        /// first failure returns false, the result is false when no criterion is enabled, and an
        /// exception returns false. item2 supplies only the delivery time.
        /// </summary>
        private bool funToFilterMapiTask(MapiTask item, MapiMessage item2)
        {
            // Same pass marker as in the calendar filter: it is set by each passing criterion and
            // never cleared.
            bool flag = false;
            try
            {

                #region filter

                #region Owner Filter

                // The owner search is a case-insensitive substring match against Users.Owner.
                // Unlike the calendar organizer test, a null Users object rejects the item here. A
                // null Owner string is treated as empty, so it fails unless strOwner is empty.
                if (ClassForValueCustomFilter.TaskFilter.b_Owner == true)
                {
                    //MAPI
                    if (item.Users != null)
                    {

                        string dName = "";
                        if (item.Users.Owner != null)
                        {
                            dName = item.Users.Owner;
                        }

                        if (dName == null)
                        {
                            dName = "";
                        }

                        if (dName.IndexOf(ClassForValueCustomFilter.TaskFilter.strOwner, 0, StringComparison.OrdinalIgnoreCase) != -1)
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

                #endregion


                #region Subject Filter

                // The task subject uses a case-insensitive IndexOf. With strSubject "budget", the
                // subject "Q3 Budget" passes, though the calendar Contains test would reject it.
                if (ClassForValueCustomFilter.TaskFilter.b_Subject == true)
                {
                    if (item.Subject != null)
                    {

                        if (item.Subject.IndexOf(ClassForValueCustomFilter.TaskFilter.strSubject, 0, StringComparison.OrdinalIgnoreCase) != -1)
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

                #endregion

                #region Body Filter

                if (ClassForValueCustomFilter.TaskFilter.b_Body == true)
                {
                    // A non-null Body decides this criterion by itself, and BodyRtf is read only
                    // when Body is null. An empty Body therefore rejects the item even if its RTF
                    // text would match.
                    if (item.Body != null)
                    {
                        if (!String.IsNullOrEmpty(item.Body) && item.Body.IndexOf(ClassForValueCustomFilter.TaskFilter.strBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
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
                        // Fallback to the RTF body when there is no plain body. The search runs
                        // over the BodyRtf string as it is stored, again without regard to case.
                        if (item.BodyRtf != null)
                        {
                            if (!String.IsNullOrEmpty(item.BodyRtf) && item.BodyRtf.IndexOf(ClassForValueCustomFilter.TaskFilter.strBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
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
                }
                #endregion

                #region Recepient Filter

                // Recipient criterion. b_HasRecepient true keeps tasks that have recipients or
                // attendees, and false keeps tasks with neither.
                if (ClassForValueCustomFilter.TaskFilter.b_Recepient == true)
                {

                    if (ClassForValueCustomFilter.TaskFilter.b_HasRecepient == true)
                    {
                        // Recipients are checked first, and the Users attendee list counts only
                        // when that list is empty. A task with recipients therefore passes without
                        // Users being read, while a task with no recipients needs a non-empty
                        // Attendees list.
                        if (item.Recipients.Count > 0)
                        {
                            flag = true;
                        }
                        else if (item.Users != null)
                        {
                            if (item.Users.Attendees != null)
                            {
                                if (item.Users.Attendees.Count > 0)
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
                    else
                    {
                        // In the no-recipients case, a non-empty recipient or attendee list returns false.
                        if (item.Recipients.Count <= 0)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }

                        // Reached only after the recipient list was found empty. Missing Users or
                        // Attendees leave flag true from that step, so a task with no recipients
                        // and no attendee data passes.
                        if (item.Users != null)
                        {
                            if (item.Users.Attendees != null)
                            {
                                if (item.Users.Attendees.Count <= 0)
                                {
                                    flag = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }

                }
                #endregion region

                #region HasRecurrence Filter
                // Task recurrence checks only whether Recurrence is null, with no pattern check as
                // in the calendar version. Any Recurrence object counts as recurring.
                if (ClassForValueCustomFilter.TaskFilter.b_Recurrence == true)
                {
                    if (ClassForValueCustomFilter.TaskFilter.b_HasRecurrence == true)
                    {

                        if (item.Recurrence != null)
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
                        if (item.Recurrence == null)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
                #endregion

                #region Attachment Filter
                // Attachment test with the same rules as for calendars. A count above zero meets
                // the has branch, and zero meets the has-not branch.
                if (ClassForValueCustomFilter.TaskFilter.b_Attachment == true)
                {
                    if (ClassForValueCustomFilter.TaskFilter.b_HasAttachment == true)
                    {
                        if (item.Attachments.Count > 0)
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
                        if (item.Attachments.Count > 0)
                        {
                            return false;
                        }
                        else
                        {
                            flag = true;
                        }
                    }

                }

                #endregion


                #region Date Filter

                if (ClassForValueCustomFilter.TaskFilter.b_Date == true)
                {

                    // Same three-way choice as for calendars: both bounds, else To only, else From
                    // only, which is also the branch taken when neither sub-flag is set.
                    if (ClassForValueCustomFilter.TaskFilter.b_DateTo == true && ClassForValueCustomFilter.TaskFilter.b_DateFrom == true)
                    {

                        // Same inclusive, day-level bounds as the calendar date filter, applied to
                        // the task's delivery time.
                        if (item2.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.TaskFilter.strDateFrom.Date)
                        {
                            if (item2.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.TaskFilter.strDateTo.Date)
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
                    else if (ClassForValueCustomFilter.TaskFilter.b_DateTo == true)
                    {
                        // To-only: the delivery's local day must not come after the To day.
                        if (item2.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.TaskFilter.strDateTo.Date)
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
                        // From-only, or neither sub-flag set: the delivery's local day must not
                        // come before the From day.
                        if (item2.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.TaskFilter.strDateFrom.Date)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }

                #endregion


                #region StartDate Filter

                // The task start date test uses the same three-way bound choice, applied to
                // item.StartDate in local time.
                if (ClassForValueCustomFilter.TaskFilter.b_StartDate == true)
                {

                    if (ClassForValueCustomFilter.TaskFilter.b_StartDateTo == true && ClassForValueCustomFilter.TaskFilter.b_StartDateFrom == true)
                    {

                        // Task start date uses inclusive day bounds in local time.
                        if (item.StartDate.ToLocalTime().Date >= ClassForValueCustomFilter.TaskFilter.strStartDateFrom.Date)
                        {
                            if (item.StartDate.ToLocalTime().Date <= ClassForValueCustomFilter.TaskFilter.strStartDateTo.Date)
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
                    else if (ClassForValueCustomFilter.TaskFilter.b_StartDateTo == true)
                    {
                        // To-only: a task starting on the To day or earlier passes.
                        if (item.StartDate.ToLocalTime().Date <= ClassForValueCustomFilter.TaskFilter.strStartDateTo.Date)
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
                        // From-only, or neither sub-flag set: a task starting on the From day or
                        // later passes.
                        if (item.StartDate.ToLocalTime().Date >= ClassForValueCustomFilter.TaskFilter.strStartDateFrom.Date)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }

                #endregion


                #region DueDate Filter

                // The due date test follows the same three-way bound choice, on item.DueDate
                // converted to local time.
                if (ClassForValueCustomFilter.TaskFilter.b_DueDate == true)
                {

                    if (ClassForValueCustomFilter.TaskFilter.b_DueDateTo == true && ClassForValueCustomFilter.TaskFilter.b_DueDateFrom == true)
                    {

                        // Due date uses inclusive day bounds in local time. A task due on either
                        // bound day passes.
                        if (item.DueDate.ToLocalTime().Date >= ClassForValueCustomFilter.TaskFilter.strDueDateFrom.Date)
                        {
                            if (item.DueDate.ToLocalTime().Date <= ClassForValueCustomFilter.TaskFilter.strDueDateTo.Date)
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
                    else if (ClassForValueCustomFilter.TaskFilter.b_DueDateTo == true)
                    {
                        // To-only: a task due on the To day or earlier passes.
                        if (item.DueDate.ToLocalTime().Date <= ClassForValueCustomFilter.TaskFilter.strDueDateTo.Date)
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
                        // From-only, or neither sub-flag set: the local due day must be on or
                        // after the From day.
                        if (item.DueDate.ToLocalTime().Date >= ClassForValueCustomFilter.TaskFilter.strDueDateFrom.Date)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }

                #endregion


                #endregion filter


            }
            catch (Exception)
            {
                // As in the calendar filter, any exception rejects the task rather than reaching
                // the caller.
                return false;
            }
            // Reached only when no enabled criterion rejected the task. As with calendars, the
            // order of the blocks does not affect this value.
            return flag;
        }
    }
}
