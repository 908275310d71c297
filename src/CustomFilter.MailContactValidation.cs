/*
 * Builds mail and contact search criteria from this form's checkboxes, text boxes, date pickers
 * and radio buttons, and stores them in the static state of ClassForValueCustomFilter.
 * buttonFilter_Click runs in a fixed order: it clears every saved criterion, arms the bMsg flag,
 * and then calls the mail, contact, calendar and task validators. Each validator copies a checked
 * criterion into the shared state and raises its M_FilterStatus flag. If a checked criterion has
 * no usable value, the validator shows a message, clears its own status flag, sets bMsg false and
 * returns early. After the validators run, the click handler applies the filter and disposes the
 * form if any status flag is true. Otherwise it shows a "select at least one filter" prompt, but
 * only when no validator has already shown an error.
 */
using System;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class CustomFilter : Form
    {

        /// <summary>
        /// Puts every mail, contact, calendar and task criterion in the shared static filter state
        /// back to "off". Text values are emptied and date bounds are set to a seven-day window
        /// ending now. M_FilterApplied is not touched here, so whatever value it already holds
        /// survives the reset.
        /// </summary>
        private void funToResetSavedFilter()
        {

            // Any exception stops the reset where it happened and is then discarded, so the fields
            // after that point keep their earlier values.
            try
            {
                // Each category has one status flag that says whether any of its criteria are
                // active. Clearing it first lets a validator raise it again from scratch on this
                // click.
                ClassForValueCustomFilter.M_FilterStatusEmail = false;

                ClassForValueCustomFilter.MailFilter.b_From = false;
                ClassForValueCustomFilter.MailFilter.b_To = false;
                ClassForValueCustomFilter.MailFilter.b_Cc = false;
                ClassForValueCustomFilter.MailFilter.b_Bcc = false;
                ClassForValueCustomFilter.MailFilter.b_Subject = false;
                ClassForValueCustomFilter.MailFilter.b_Body = false;
                ClassForValueCustomFilter.MailFilter.b_ReadUnread = false;
                ClassForValueCustomFilter.MailFilter.b_Read = false;
                ClassForValueCustomFilter.MailFilter.b_Unread = false;
                ClassForValueCustomFilter.MailFilter.b_Attachment = false;
                ClassForValueCustomFilter.MailFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.MailFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.MailFilter.b_Date = false;
                ClassForValueCustomFilter.MailFilter.b_DateFrom = false;
                ClassForValueCustomFilter.MailFilter.b_DateTo = false;

                // Text criteria are reset to empty strings rather than null, so later code reading
                // them never sees a leftover value from an earlier click.
                ClassForValueCustomFilter.MailFilter.strFrom = "";
                ClassForValueCustomFilter.MailFilter.strTo = "";
                ClassForValueCustomFilter.MailFilter.strCc = "";
                ClassForValueCustomFilter.MailFilter.strBcc = "";
                ClassForValueCustomFilter.MailFilter.strSubject = "";
                ClassForValueCustomFilter.MailFilter.strBody = "";
                // Default window: if the reset runs at 12:00, strDateFrom becomes 12:00 seven days
                // earlier and strDateTo becomes 12:00 today. DateTime.Now is read separately on
                // each line, so the two bounds can differ from an exact seven days by a few ticks.
                ClassForValueCustomFilter.MailFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.MailFilter.strDateTo = DateTime.Now;

                // The contact block follows the same pattern as mail: a status flag, then the
                // per-field switches and their text values.
                ClassForValueCustomFilter.M_FilterStatusContact = false;

                ClassForValueCustomFilter.ContactFilter.b_Name = false;
                ClassForValueCustomFilter.ContactFilter.b_City = false;
                ClassForValueCustomFilter.ContactFilter.b_Email = false;
                ClassForValueCustomFilter.ContactFilter.b_Contact = false;
                ClassForValueCustomFilter.ContactFilter.b_JobTitle = false;
                ClassForValueCustomFilter.ContactFilter.b_Company = false;
                ClassForValueCustomFilter.ContactFilter.strName = "";
                ClassForValueCustomFilter.ContactFilter.strCity = "";
                ClassForValueCustomFilter.ContactFilter.strEmail = "";
                ClassForValueCustomFilter.ContactFilter.strContact = "";
                ClassForValueCustomFilter.ContactFilter.strJobTitle = "";
                ClassForValueCustomFilter.ContactFilter.strCompany = "";

                // Contacts reuse the attachment and date switch layout of mail items, but they
                // have no read or unread switches.
                ClassForValueCustomFilter.ContactFilter.b_Attachment = false;
                ClassForValueCustomFilter.ContactFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.ContactFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.ContactFilter.b_Date = false;
                ClassForValueCustomFilter.ContactFilter.b_DateFrom = false;
                ClassForValueCustomFilter.ContactFilter.b_DateTo = false;
                
                // Same seven-day default as the mail dates, read again from the clock.
                ClassForValueCustomFilter.ContactFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.ContactFilter.strDateTo = DateTime.Now;

                // Calendar criteria are cleared here as well, so every category starts off before
                // the validators run.
                ClassForValueCustomFilter.M_FilterStatusCalendar = false;

                ClassForValueCustomFilter.CalendarFilter.b_Organizer = false;
                ClassForValueCustomFilter.CalendarFilter.b_Subject = false;
                ClassForValueCustomFilter.CalendarFilter.b_Body = false;
                
                ClassForValueCustomFilter.CalendarFilter.strOrganizer = "";
                ClassForValueCustomFilter.CalendarFilter.strSubject = "";
                ClassForValueCustomFilter.CalendarFilter.strBody = "";
                
                ClassForValueCustomFilter.CalendarFilter.b_Attachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_NoAttachment = false;
                
                ClassForValueCustomFilter.CalendarFilter.b_Date = false;
                ClassForValueCustomFilter.CalendarFilter.b_DateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_DateTo = false;

                // Calendar items carry three separate date ranges (generic, start and end), each
                // with its own master switch and From/To switches.
                ClassForValueCustomFilter.CalendarFilter.b_StartDate = false;
                ClassForValueCustomFilter.CalendarFilter.b_StartDateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_StartDateTo = false;

                ClassForValueCustomFilter.CalendarFilter.b_EndDate = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDateTo = false;

                ClassForValueCustomFilter.CalendarFilter.b_Recurrence = false;
                ClassForValueCustomFilter.CalendarFilter.b_HasRecurrence = false;
                ClassForValueCustomFilter.CalendarFilter.b_NoRecurrence = false;

                ClassForValueCustomFilter.CalendarFilter.b_Location = false;

                // All three calendar ranges get the same seven-day default. Each range still uses
                // its own DateTime.Now reading.
                ClassForValueCustomFilter.CalendarFilter.strStartDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strStartDateTo = DateTime.Now;
                ClassForValueCustomFilter.CalendarFilter.strEndDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strEndDateTo = DateTime.Now;
                ClassForValueCustomFilter.CalendarFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strDateTo = DateTime.Now;

                // Task criteria are cleared last. Tasks add due-date and recipient switches on top
                // of the calendar-style layout.
                ClassForValueCustomFilter.M_FilterStatusTask = false;

                ClassForValueCustomFilter.TaskFilter.b_Owner = false;
                ClassForValueCustomFilter.TaskFilter.b_Subject = false;
                ClassForValueCustomFilter.TaskFilter.b_Body = false;
                
                ClassForValueCustomFilter.TaskFilter.strOwner = "";
                ClassForValueCustomFilter.TaskFilter.strSubject = "";
                ClassForValueCustomFilter.TaskFilter.strBody = "";

                ClassForValueCustomFilter.TaskFilter.b_Attachment = false;
                ClassForValueCustomFilter.TaskFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.TaskFilter.b_NoAttachment = false;

                ClassForValueCustomFilter.TaskFilter.b_Date = false;
                ClassForValueCustomFilter.TaskFilter.b_DateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_DateTo = false;

                ClassForValueCustomFilter.TaskFilter.b_StartDate = false;
                ClassForValueCustomFilter.TaskFilter.b_StartDateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_StartDateTo = false;

                ClassForValueCustomFilter.TaskFilter.b_DueDate = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDateTo = false;

                ClassForValueCustomFilter.TaskFilter.b_Recurrence = false;
                ClassForValueCustomFilter.TaskFilter.b_HasRecurrence = false;
                ClassForValueCustomFilter.TaskFilter.b_NoRecurrence = false;

                // The recipient switches follow the same master/has/no triple used for attachments
                // and recurrence.
                ClassForValueCustomFilter.TaskFilter.b_Recepient = false;
                ClassForValueCustomFilter.TaskFilter.b_HasRecepient = false;
                ClassForValueCustomFilter.TaskFilter.b_NoRecepient = false;

                // Start, due and generic task ranges all default to the seven days ending at the
                // moment of the reset.
                ClassForValueCustomFilter.TaskFilter.strStartDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strStartDateTo = DateTime.Now;
                ClassForValueCustomFilter.TaskFilter.strDueDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strDueDateTo = DateTime.Now;
                ClassForValueCustomFilter.TaskFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strDateTo = DateTime.Now;

            }
            catch (Exception) { }

        }

        /// <summary>
        /// Runs when the Filter button is clicked and turns the current control values into the
        /// shared filter state.
        /// </summary>
        private void buttonFilter_Click(object sender, EventArgs e)
        {

            // The reset must come first, because validators only set fields to true or to new
            // values. Without it, criteria unchecked since the last click would stay active.
            funToResetSavedFilter();
            // bMsg starts true, and any validator that shows an error sets it false. The final
            // "select at least one" prompt checks this flag so it never appears right after a
            // specific error message.
            bMsg = true;
            // All four validators always run in this order. A failure in one does not stop the
            // later ones, because each validator returns only from itself.
            funToValidateMailFilter();
            funToValidateContactFilter();
            funToValidateCalendarFilter();
            funToValidateTaskFilter();

            // If any category raised its status flag, the filter counts as applied. For example,
            // if mail fails on an empty From box but contact succeeds on City,
            // M_FilterStatusContact is true and this branch is taken.
            if (ClassForValueCustomFilter.M_FilterStatusEmail || ClassForValueCustomFilter.M_FilterStatusContact || ClassForValueCustomFilter.M_FilterStatusCalendar || ClassForValueCustomFilter.M_FilterStatusTask)
            {
                // Marks the shared state as holding an applied filter before the form goes away.
                ClassForValueCustomFilter.M_FilterApplied = true;
                // Disposing the form closes its window. The criteria survive because they live in
                // static fields, not in this form.
                this.Dispose();
            }
            else
            {
                // The prompt appears only when nothing was selected at all. If a validator already
                // reported a problem, bMsg is false and nothing more is shown.
                if (bMsg)
                {
                    MessageBox.Show(this, "Please select at least one filter to apply.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
                    
          

        }


        /// <summary>
        /// Reads the mail-item controls in a fixed order: From, To, CC, BCC, Subject, Body, date
        /// range, read state and attachment state. It writes each checked criterion into
        /// ClassForValueCustomFilter.MailFilter. The first checked field without a value ends the
        /// method with an error message.
        /// </summary>
        private void funToValidateMailFilter()
        {

            // An exception anywhere in the mail checks is discarded. Criteria stored before the
            // exception stay set, along with whatever status flag value was reached.
            try
            {
                               

                // A text criterion only counts when its checkbox is ticked. Text typed into an
                // unticked box is ignored.
                if (checkBoxFrom.Checked)
                {

                    // Only an empty value is rejected. A value made only of spaces passes this
                    // test and is stored as given.
                    if ((textBoxFrom.Text == "" || textBoxFrom.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'From' filter value for mail items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Clearing the mail status on failure overrides any status raised by
                        // fields checked earlier in this method. However, their MailFilter
                        // switches and strings are left set.
                        ClassForValueCustomFilter.M_FilterStatusEmail = false;
                        bMsg = false;
                        // Returning here skips every mail field after this one, including the
                        // date, read and attachment settings.
                        return;

                    }
                    // The checkbox switch, the text value and the category status flag are set
                    // together. A filter consumer relies on all three agreeing.
                    ClassForValueCustomFilter.MailFilter.b_From = true;
                    ClassForValueCustomFilter.MailFilter.strFrom = textBoxFrom.Text;
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;

                }



                if (checkBoxTo.Checked)
                {

                    if ((textBoxTo.Text == "" || textBoxTo.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'To' filter value for mail items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusEmail = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.MailFilter.b_To = true;
                    ClassForValueCustomFilter.MailFilter.strTo = textBoxTo.Text;
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;

                }




                if (checkBoxCC.Checked)
                {

                    if ((textBoxCC.Text == "" || textBoxCC.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'CC' filter value for mail items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusEmail = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.MailFilter.b_Cc = true;
                    ClassForValueCustomFilter.MailFilter.strCc = textBoxCC.Text;
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;

                }




                if (checkBoxBCC.Checked)
                {

                    if ((textBoxBCC.Text == "" || textBoxBCC.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'BCC' filter value for mail items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusEmail = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.MailFilter.b_Bcc = true;
                    ClassForValueCustomFilter.MailFilter.strBcc = textBoxBCC.Text;
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;

                }




                if (checkBoxSubject.Checked)
                {

                    if ((textBoxSubject.Text == "" || textBoxSubject.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'Subject' filter value for mail items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusEmail = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.MailFilter.b_Subject = true;
                    ClassForValueCustomFilter.MailFilter.strSubject = textBoxSubject.Text;
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;

                }




                if (checkBoxBody.Checked)
                {

                    if ((textBoxBody.Text == "" || textBoxBody.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'Body' filter value for mail items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusEmail = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.MailFilter.b_Body = true;
                    ClassForValueCustomFilter.MailFilter.strBody = textBoxBody.Text;
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;



                }



                // The date criterion needs at least one bound ticked. It then splits into
                // both-bounds, From-only and To-only cases.
                if (checkBoxDate.Checked)
                {

                    // Ticking Date with neither bound gives no usable range, so this case is
                    // reported like an empty text field.
                    if (!checkBoxDTo.Checked && !checkBoxDFrom.Checked)
                    {
                        MessageBox.Show(this, "Please check at least 'From' or 'To' Date in mail item.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusEmail = false;
                        bMsg = false;
                        return;

                    }

                    else if (checkBoxDFrom.Checked && checkBoxDTo.Checked)
                    {

                        // Only the calendar dates are compared, so the same day is accepted even
                        // when the From time is later. For example, From at 15:00 and To at 09:00
                        // on the same day pass this check. The stored values keep their full time
                        // of day.
                        if (dateTimePickerFrom.Value.Date > dateTimePickerTo.Value.Date)
                        {
                            MessageBox.Show(this, "‘From’ date should be less than ‘To’ date in mail item.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            ClassForValueCustomFilter.M_FilterStatusEmail = false;
                            bMsg = false;
                            return;
                        }

                        // With both bounds valid, the master date switch and both bound switches
                        // are set, and each picker's full value is copied.
                        ClassForValueCustomFilter.MailFilter.b_Date = true;
                        ClassForValueCustomFilter.MailFilter.b_DateFrom = true;
                        ClassForValueCustomFilter.MailFilter.b_DateTo = true;
                        ClassForValueCustomFilter.MailFilter.strDateFrom = dateTimePickerFrom.Value;
                        ClassForValueCustomFilter.MailFilter.strDateTo = dateTimePickerTo.Value;
                        ClassForValueCustomFilter.M_FilterStatusEmail = true;


                    }

                    else if (checkBoxDFrom.Checked)
                    {
                        // From-only range: b_DateTo stays false from the reset, and strDateTo
                        // keeps its reset default of now.
                        ClassForValueCustomFilter.MailFilter.b_Date = true;
                        ClassForValueCustomFilter.MailFilter.b_DateFrom = true;
                        ClassForValueCustomFilter.MailFilter.strDateFrom = dateTimePickerFrom.Value;

                        ClassForValueCustomFilter.M_FilterStatusEmail = true;

                    }
                    else
                    {
                        // This branch means only To is ticked, because the neither and both cases
                        // were handled above. strDateFrom keeps its seven-day-back default.
                        ClassForValueCustomFilter.MailFilter.b_Date = true;
                        ClassForValueCustomFilter.MailFilter.b_DateTo = true;
                        ClassForValueCustomFilter.MailFilter.strDateTo = dateTimePickerTo.Value;
                        ClassForValueCustomFilter.M_FilterStatusEmail = true;

                    }



                }



                // Despite its name, checkBoxUnread enables a read-state criterion in general. The
                // radio buttons then choose which state is wanted.
                if (checkBoxUnread.Checked)
                {

                    // If the Read radio button is not selected, the code treats this as Unread.
                    // Exactly one of b_Read and b_Unread ends up true.
                    if (radioButtonRead.Checked)
                    {

                        ClassForValueCustomFilter.MailFilter.b_ReadUnread = true;
                        ClassForValueCustomFilter.MailFilter.b_Read = true;
                        ClassForValueCustomFilter.MailFilter.b_Unread = false;

                    }
                    else
                    {

                        ClassForValueCustomFilter.MailFilter.b_ReadUnread = true;
                        ClassForValueCustomFilter.MailFilter.b_Read = false;
                        ClassForValueCustomFilter.MailFilter.b_Unread = true;
                    }

                    // This criterion has no failure path, so ticking the checkbox alone is enough
                    // to make the mail filter active.
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;

                }



                // The attachment criterion works like the read state: a master switch plus a
                // choice between having and not having attachments.
                if (checkBoxAttachment.Checked)
                {

                    // Any state other than "has attachment" selected is stored as "no attachment",
                    // so the two switches are always opposite.
                    if (radioButtonHasAttachment.Checked)
                    {

                        ClassForValueCustomFilter.MailFilter.b_Attachment = true;
                        ClassForValueCustomFilter.MailFilter.b_HasAttachment = true;
                        ClassForValueCustomFilter.MailFilter.b_NoAttachment = false;

                    }
                    else
                    {

                        ClassForValueCustomFilter.MailFilter.b_Attachment = true;
                        ClassForValueCustomFilter.MailFilter.b_HasAttachment = false;
                        ClassForValueCustomFilter.MailFilter.b_NoAttachment = true;


                    }



                    // This also cannot fail. If this checkbox is the only one ticked, it is still
                    // enough to apply the mail filter.
                    ClassForValueCustomFilter.M_FilterStatusEmail = true;

                }


            }
            catch (Exception) { }

        }


        /// <summary>
        /// Checks the contact-item controls in order (Name, City, Email, Contact, the Subject box,
        /// the Body box, creation date and attachment state) and writes them into
        /// ClassForValueCustomFilter.ContactFilter. It uses the same early-return error handling as
        /// the mail validator.
        /// </summary>
        private void funToValidateContactFilter()
        {


            try
            {

                // As with mail, each contact text criterion is read only when its checkbox is
                // ticked, and it must not be empty.
                if (checkBoxCOName.Checked)
                {

                    if ((textBoxCOName.Text == "" || textBoxCOName.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'Name' filter value for contact items..", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // This failure clears only the contact status. Mail criteria already
                        // accepted on this click stay active.
                        ClassForValueCustomFilter.M_FilterStatusContact = false;
                        bMsg = false;
                        return;

                    }
                    ClassForValueCustomFilter.ContactFilter.b_Name = true;
                    ClassForValueCustomFilter.ContactFilter.strName = textBoxCOName.Text;
                    ClassForValueCustomFilter.M_FilterStatusContact = true;

                }



                if (checkBoxCOCity.Checked)
                {

                    if ((textBoxCOCity.Text == "" || textBoxCOCity.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'City' filter value for contact items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusContact = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.ContactFilter.b_City = true;
                    ClassForValueCustomFilter.ContactFilter.strCity = textBoxCOCity.Text;
                    ClassForValueCustomFilter.M_FilterStatusContact = true;

                }




                if (checkBoxCOEmail.Checked)
                {

                    if ((textBoxCOEmail.Text == "" || textBoxCOEmail.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'Email' filter value for contact items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusContact = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.ContactFilter.b_Email = true;
                    ClassForValueCustomFilter.ContactFilter.strEmail = textBoxCOEmail.Text;
                    ClassForValueCustomFilter.M_FilterStatusContact = true;

                }




                if (checkBoxCOContact.Checked)
                {

                    if ((textBoxCOContact.Text == "" || textBoxCOContact.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'Contact' filter value for contact items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusContact = false;
                        bMsg = false;
                        return;

                    }

                    ClassForValueCustomFilter.ContactFilter.b_Contact = true;
                    ClassForValueCustomFilter.ContactFilter.strContact = textBoxCOContact.Text;
                    ClassForValueCustomFilter.M_FilterStatusContact = true;

                }




                // The contact Subject checkbox and text box feed the job-title criterion, not a
                // subject field.
                if (checkBoxCOSubject.Checked)
                {

                    if ((textBoxCOSubject.Text == "" || textBoxCOSubject.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'Subject' filter value for contact items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusContact = false;
                        bMsg = false;
                        return;

                    }

                    // The value typed in textBoxCOSubject is stored as strJobTitle, and b_JobTitle
                    // is switched on.
                    ClassForValueCustomFilter.ContactFilter.b_JobTitle = true;
                    ClassForValueCustomFilter.ContactFilter.strJobTitle = textBoxCOSubject.Text;
                    ClassForValueCustomFilter.M_FilterStatusContact = true;

                }




                // The contact Body checkbox and text box feed the company criterion.
                if (checkBoxCOBody.Checked)
                {

                    if ((textBoxCOBody.Text == "" || textBoxCOBody.Text == null))
                    {

                        MessageBox.Show(this, "Please enter 'Body' filter value for contact items.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusContact = false;
                        bMsg = false;
                        return;

                    }

                    // The value typed in textBoxCOBody is stored as strCompany, and b_Company is
                    // switched on.
                    ClassForValueCustomFilter.ContactFilter.b_Company = true;
                    ClassForValueCustomFilter.ContactFilter.strCompany = textBoxCOBody.Text;
                    ClassForValueCustomFilter.M_FilterStatusContact = true;




                }



                // The creation-date range follows the same three cases as the mail dates: both
                // bounds, From only, or To only.
                if (checkBoxCODate.Checked)
                {

                    if (!checkBoxCODTo.Checked && !checkBoxCODFrom.Checked)
                    {
                        MessageBox.Show(this, "Please check at least 'From' or 'To' Creation Date in contact item.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        ClassForValueCustomFilter.M_FilterStatusContact = false;
                        bMsg = false;
                        return;

                    }

                    else if (checkBoxCODFrom.Checked && checkBoxCODTo.Checked)
                    {
                        // As with mail, only the date parts are compared, so a same-day range with
                        // its times reversed is still accepted.
                        if (dateTimePickerCOFrom.Value.Date > dateTimePickerCOTo.Value.Date)
                        {
                            MessageBox.Show(this, "‘From’ creation date should be less than ‘To’ creation date in contact item.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            ClassForValueCustomFilter.M_FilterStatusContact = false;
                            bMsg = false;
                            return;
                        }

                        // Both bound switches and the master switch are set. The full picker
                        // values, including time of day, are stored as the bounds.
                        ClassForValueCustomFilter.ContactFilter.b_Date = true;
                        ClassForValueCustomFilter.ContactFilter.b_DateTo = true;
                        ClassForValueCustomFilter.ContactFilter.b_DateFrom = true;
                        ClassForValueCustomFilter.ContactFilter.strDateFrom = dateTimePickerCOFrom.Value;
                        ClassForValueCustomFilter.ContactFilter.strDateTo = dateTimePickerCOTo.Value;
                        ClassForValueCustomFilter.M_FilterStatusContact = true;


                    }

                    else if (checkBoxCODFrom.Checked)
                    {
                        ClassForValueCustomFilter.ContactFilter.b_Date = true;
                        ClassForValueCustomFilter.ContactFilter.b_DateFrom = true;
                        ClassForValueCustomFilter.ContactFilter.strDateFrom = dateTimePickerCOFrom.Value;
                        ClassForValueCustomFilter.M_FilterStatusContact = true;

                    }
                    else
                    {
                        ClassForValueCustomFilter.ContactFilter.b_Date = true;
                        ClassForValueCustomFilter.ContactFilter.b_DateTo = true;
                        ClassForValueCustomFilter.ContactFilter.strDateTo = dateTimePickerCOTo.Value;
                        ClassForValueCustomFilter.M_FilterStatusContact = true;

                    }


                }



                // Ticking the contact attachment criterion always activates the contact filter.
                // The radio button only picks between has and no attachment.
                if (checkBoxCOAttachment.Checked)
                {

                    if (radioButtonCOHasAttachment.Checked)
                    {

                        ClassForValueCustomFilter.ContactFilter.b_Attachment = true;
                        ClassForValueCustomFilter.ContactFilter.b_HasAttachment = true;
                        ClassForValueCustomFilter.ContactFilter.b_NoAttachment = false;

                    }
                    else
                    {

                        ClassForValueCustomFilter.ContactFilter.b_Attachment = true;
                        ClassForValueCustomFilter.ContactFilter.b_HasAttachment = false;
                        ClassForValueCustomFilter.ContactFilter.b_NoAttachment = true;


                    }

                    // Reached only if no earlier contact check failed. The status raised here is
                    // enough on its own for the click handler to apply the filter.
                    ClassForValueCustomFilter.M_FilterStatusContact = true;

                }


            }
            catch (Exception) { }

        }
        
    }
}
