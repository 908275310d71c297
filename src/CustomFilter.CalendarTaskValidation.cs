/*
 * Moves custom-filter settings between the form's controls and the shared
 * ClassForValueCustomFilter state, in both directions. The two validation methods read the
 * calendar and task tabs one criterion at a time. Each checked criterion has its value and flags
 * copied into CalendarFilter or TaskFilter, and the matching status flag is set true. The first
 * missing value or reversed date range shows a message box, sets that status flag and bMsg to
 * false, and stops. The two _SetValue methods run the other way: they check boxes, enable text
 * boxes and fill date pickers from MailFilter and ContactFilter. All four methods catch and
 * discard exceptions, so a failure partway through leaves every earlier write in place.
 */
using Aspose.Words;
using ComboBox = System.Windows.Forms.ComboBox;
using DateTimePicker = System.Windows.Forms.DateTimePicker;
using MessageBox = System.Windows.Forms.MessageBox;

#nullable disable
namespace RenbeRix;

public partial class CustomFilter : System.Windows.Forms.Form
{
  #pragma warning disable CS8618
  /// <summary>
  /// Validates the calendar tab and copies each checked criterion into
  /// ClassForValueCustomFilter.CalendarFilter. The order is organizer, recurrence, start date, end
  /// date, subject, body, creation date, location, attachment. On the first invalid criterion it
  /// shows a message and returns. Criteria earlier in that order stay written to CalendarFilter,
  /// and later ones are never read. A criterion whose box is unchecked is not written at all, so
  /// its flags keep whatever an earlier call left in them.
  /// </summary>
  private void funToValidateCalendarFilter()
  {
    // Any exception in the body is caught and discarded below. The method then returns silently
    // with whatever it has written so far, and bMsg and the status flag are left as they were at
    // that moment.
    try
    {
      // Organizer is the first criterion, so a failure here returns before anything has been
      // written to CalendarFilter on this call.
      if (this.checkBoxCAOrganizer.Checked)
      {
        // Only an empty or null string is refused. Text made only of spaces passes and is stored
        // as the organizer value.
        if (this.textBoxCAOrganizer.Text == "" || this.textBoxCAOrganizer.Text == null)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please enter 'Organizer' filter value for calendar items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          // Every failure path sets the status flag false, even if earlier criteria were accepted
          // and set it true. One bad field therefore leaves M_FilterStatusCalendar false for the
          // whole calendar tab.
          ClassForValueCustomFilter.M_FilterStatusCalendar = false;
          // bMsg is only ever set false in this file; none of these methods sets it true.
          this.bMsg = false;
          return;
        }
        ClassForValueCustomFilter.CalendarFilter.b_Organizer = true;
        ClassForValueCustomFilter.CalendarFilter.strOrganizer = this.textBoxCAOrganizer.Text;
        ClassForValueCustomFilter.M_FilterStatusCalendar = true;
      }
      // Recurrence needs no typed value, so once its box is checked this criterion can never fail
      // validation.
      if (this.checkBoxCAReccurence.Checked)
      {
        // The two radio buttons are treated as a pair: if the recurring one is not checked, the
        // else branch takes the non-recurring case. Exactly one of b_HasRecurrence and
        // b_NoRecurrence ends up true whenever b_Recurrence is set.
        if (this.radioButtonCAReccursive.Checked)
        {
          ClassForValueCustomFilter.CalendarFilter.b_Recurrence = true;
          ClassForValueCustomFilter.CalendarFilter.b_HasRecurrence = true;
          ClassForValueCustomFilter.CalendarFilter.b_NoRecurrence = false;
        }
        else
        {
          ClassForValueCustomFilter.CalendarFilter.b_Recurrence = true;
          ClassForValueCustomFilter.CalendarFilter.b_HasRecurrence = false;
          ClassForValueCustomFilter.CalendarFilter.b_NoRecurrence = true;
        }
        ClassForValueCustomFilter.M_FilterStatusCalendar = true;
      }
      if (this.checkBoxCAStartDate.Checked)
      {
        // Checking the start-date box alone is not enough; at least one of its From and To bounds
        // must also be ticked.
        if (!this.checkBoxCASFDATE.Checked && !this.checkBoxCASTDATE.Checked)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please check at least 'From' or 'To' start date in calendar item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusCalendar = false;
          this.bMsg = false;
          return;
        }
        if (this.checkBoxCASFDATE.Checked && this.checkBoxCASTDATE.Checked)
        {
          // Only the date parts are compared, so two bounds on the same day pass whatever their
          // times. For example, From at 14:00 and To at 09:00 on one day give equal .Date values,
          // the test is false, and the range is accepted. Equal days are accepted too.
          if (this.dateTimePickerCASFDATE.Value.Date > this.dateTimePickerCASTDATE.Value.Date)
          {
            global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "‘From’ start date should be less than ‘To’ start date in calendar item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
            ClassForValueCustomFilter.M_FilterStatusCalendar = false;
            this.bMsg = false;
            return;
          }
          // The stored bounds are the pickers' full Value rather than .Date, so the time of day
          // each picker holds is carried into CalendarFilter along with the date.
          ClassForValueCustomFilter.CalendarFilter.b_StartDate = true;
          ClassForValueCustomFilter.CalendarFilter.b_StartDateFrom = true;
          ClassForValueCustomFilter.CalendarFilter.b_StartDateTo = true;
          ClassForValueCustomFilter.CalendarFilter.strStartDateFrom = this.dateTimePickerCASFDATE.Value;
          ClassForValueCustomFilter.CalendarFilter.strStartDateTo = this.dateTimePickerCASTDATE.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
        else if (this.checkBoxCASFDATE.Checked)
        {
          // Only the From bound is ticked here. b_StartDateTo and strStartDateTo are not written,
          // so they keep whatever a previous call left in them.
          ClassForValueCustomFilter.CalendarFilter.b_StartDate = true;
          ClassForValueCustomFilter.CalendarFilter.b_StartDateFrom = true;
          ClassForValueCustomFilter.CalendarFilter.strStartDateFrom = this.dateTimePickerCASFDATE.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
        else
        {
          // Reached only when To alone is ticked, because the neither-ticked and both-ticked cases
          // were handled above.
          ClassForValueCustomFilter.CalendarFilter.b_StartDate = true;
          ClassForValueCustomFilter.CalendarFilter.b_StartDateTo = true;
          ClassForValueCustomFilter.CalendarFilter.strStartDateTo = this.dateTimePickerCASTDATE.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
      }
      // End dates follow the same three-way rule as start dates, using the CAEFDATE and CAETDATE
      // pickers and the b_EndDate, b_EndDateFrom and b_EndDateTo fields.
      if (this.checkBoxCAEndDate.Checked)
      {
        if (!this.checkBoxCAEFDATE.Checked && !this.checkBoxCAETDATE.Checked)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please check at least 'From' or 'To' end date in calendar item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusCalendar = false;
          this.bMsg = false;
          return;
        }
        if (this.checkBoxCAEFDATE.Checked && this.checkBoxCAETDATE.Checked)
        {
          // As with start dates, only the day parts are compared, and equal days pass.
          if (this.dateTimePickerCAEFDATE.Value.Date > this.dateTimePickerCAETDATE.Value.Date)
          {
            global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "‘From’ end date should be less than ‘To’ end date in calender item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
            ClassForValueCustomFilter.M_FilterStatusCalendar = false;
            this.bMsg = false;
            return;
          }
          // Both bounds are stored with their full time of day, as in the start-date range.
          ClassForValueCustomFilter.CalendarFilter.b_EndDate = true;
          ClassForValueCustomFilter.CalendarFilter.b_EndDateTo = true;
          ClassForValueCustomFilter.CalendarFilter.b_EndDateFrom = true;
          ClassForValueCustomFilter.CalendarFilter.strEndDateFrom = this.dateTimePickerCAEFDATE.Value;
          ClassForValueCustomFilter.CalendarFilter.strEndDateTo = this.dateTimePickerCAETDATE.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
        else if (this.checkBoxCAEFDATE.Checked)
        {
          // From alone: the To fields of the end-date range are left untouched.
          ClassForValueCustomFilter.CalendarFilter.b_EndDate = true;
          ClassForValueCustomFilter.CalendarFilter.b_EndDateFrom = true;
          ClassForValueCustomFilter.CalendarFilter.strEndDateFrom = this.dateTimePickerCAEFDATE.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
        else
        {
          ClassForValueCustomFilter.CalendarFilter.b_EndDate = true;
          ClassForValueCustomFilter.CalendarFilter.b_EndDateTo = true;
          ClassForValueCustomFilter.CalendarFilter.strEndDateTo = this.dateTimePickerCAETDATE.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
      }
      // Subject is checked only after both date ranges, so a date error stops validation before
      // the subject box is read.
      if (this.checkBoxCASubject.Checked)
      {
        // Same empty-or-null rule as the organizer: whitespace-only text is accepted and stored.
        if (this.textBoxCASubject.Text == "" || this.textBoxCASubject.Text == null)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please enter 'Subject' filter value for calendar items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusCalendar = false;
          this.bMsg = false;
          return;
        }
        ClassForValueCustomFilter.CalendarFilter.b_Subject = true;
        ClassForValueCustomFilter.CalendarFilter.strSubject = this.textBoxCASubject.Text;
        ClassForValueCustomFilter.M_FilterStatusCalendar = true;
      }
      if (this.checkBoxCABody.Checked)
      {
        // Same empty-or-null rule as above; whitespace-only body text passes.
        if (this.textBoxCABody.Text == "" || this.textBoxCABody.Text == null)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please enter 'Body' filter value for calendar items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusCalendar = false;
          this.bMsg = false;
          return;
        }
        ClassForValueCustomFilter.CalendarFilter.b_Body = true;
        ClassForValueCustomFilter.CalendarFilter.strBody = this.textBoxCABody.Text;
        ClassForValueCustomFilter.M_FilterStatusCalendar = true;
      }
      if (this.checkBoxCACreationDate.Checked)
      {
        // The creation-date range lists To before From in this test. That order has no effect,
        // since the branch only fires when neither bound is ticked. Accepted bounds go into
        // b_Date, b_DateFrom, b_DateTo, strDateFrom and strDateTo.
        if (!this.checkBoxCADTo.Checked && !this.checkBoxCADFrom.Checked)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please check at least 'From' or 'To' Creation Date in calendar item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusCalendar = false;
          this.bMsg = false;
          return;
        }
        if (this.checkBoxCADFrom.Checked && this.checkBoxCADTo.Checked)
        {
          // Day parts only, so the same equal-day and time-of-day behaviour as the other ranges
          // applies.
          if (this.dateTimePickerCACFrom.Value.Date > this.dateTimePickerCACTo.Value.Date)
          {
            global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "‘From’ creation date should be less than ‘To’ creation date in calendar item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
            ClassForValueCustomFilter.M_FilterStatusCalendar = false;
            this.bMsg = false;
            return;
          }
          ClassForValueCustomFilter.CalendarFilter.b_Date = true;
          ClassForValueCustomFilter.CalendarFilter.b_DateTo = true;
          ClassForValueCustomFilter.CalendarFilter.b_DateFrom = true;
          ClassForValueCustomFilter.CalendarFilter.strDateFrom = this.dateTimePickerCACFrom.Value;
          ClassForValueCustomFilter.CalendarFilter.strDateTo = this.dateTimePickerCACTo.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
        else if (this.checkBoxCADFrom.Checked)
        {
          ClassForValueCustomFilter.CalendarFilter.b_Date = true;
          ClassForValueCustomFilter.CalendarFilter.b_DateFrom = true;
          ClassForValueCustomFilter.CalendarFilter.strDateFrom = this.dateTimePickerCACFrom.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
        else
        {
          ClassForValueCustomFilter.CalendarFilter.b_Date = true;
          ClassForValueCustomFilter.CalendarFilter.b_DateTo = true;
          ClassForValueCustomFilter.CalendarFilter.strDateTo = this.dateTimePickerCACTo.Value;
          ClassForValueCustomFilter.M_FilterStatusCalendar = true;
        }
      }
      // The box named checkBoxCARecepient gates the Location text box; its value fills b_Location
      // and strLocation.
      if (this.checkBoxCARecepient.Checked)
      {
        // Same empty-or-null test as the other text criteria.
        if (this.textBoxCALocation.Text == "" || this.textBoxCALocation.Text == null)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please enter 'Location' filter value for calendar items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusCalendar = false;
          this.bMsg = false;
          return;
        }
        ClassForValueCustomFilter.CalendarFilter.b_Location = true;
        ClassForValueCustomFilter.CalendarFilter.strLocation = this.textBoxCALocation.Text;
        ClassForValueCustomFilter.M_FilterStatusCalendar = true;
      }
      // Attachment is the last criterion. Returning here when its box is unchecked skips only the
      // attachment block and its status assignment; everything before it has already been written.
      if (!this.checkBoxCAAttachment.Checked)
        return;
      // If the has-attachment radio is not checked, the else branch records the no-attachment
      // case. One of b_HasAttachment and b_NoAttachment is always true when b_Attachment is set.
      if (this.radioButtonCAHasAttachment.Checked)
      {
        ClassForValueCustomFilter.CalendarFilter.b_Attachment = true;
        ClassForValueCustomFilter.CalendarFilter.b_HasAttachment = true;
        ClassForValueCustomFilter.CalendarFilter.b_NoAttachment = false;
      }
      else
      {
        ClassForValueCustomFilter.CalendarFilter.b_Attachment = true;
        ClassForValueCustomFilter.CalendarFilter.b_HasAttachment = false;
        ClassForValueCustomFilter.CalendarFilter.b_NoAttachment = true;
      }
      ClassForValueCustomFilter.M_FilterStatusCalendar = true;
    }
    catch (System.Exception ex)
    {
    }
  }

  /// <summary>
  /// Validates the task tab in the same way, writing TaskFilter and M_FilterStatusTask. The order
  /// is owner, recurrence, start date, end date, subject, body, creation date, recipient,
  /// attachment. It stops at the first invalid criterion, after showing a message and setting the
  /// status and bMsg false. Earlier criteria stay written and later ones are not read. End dates go
  /// into the DueDate fields, and recipient is a yes/no choice with no text.
  /// </summary>
  private void funToValidateTaskFilter()
  {
    // Exceptions are discarded as in the calendar method, leaving the partial state in place.
    try
    {
      if (this.checkBoxTOwner.Checked)
      {
        // Only empty or null owner text is refused; spaces alone pass.
        if (this.textBoxTOwner.Text == "" || this.textBoxTOwner.Text == null)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please enter 'Owner' filter value for task items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusTask = false;
          this.bMsg = false;
          return;
        }
        ClassForValueCustomFilter.TaskFilter.b_Owner = true;
        ClassForValueCustomFilter.TaskFilter.strOwner = this.textBoxTOwner.Text;
        ClassForValueCustomFilter.M_FilterStatusTask = true;
      }
      if (this.checkBoxTReccurence.Checked)
      {
        // The recurrence radio pair gives exactly one of b_HasRecurrence and b_NoRecurrence true.
        if (this.radioButtonTReccursive.Checked)
        {
          ClassForValueCustomFilter.TaskFilter.b_Recurrence = true;
          ClassForValueCustomFilter.TaskFilter.b_HasRecurrence = true;
          ClassForValueCustomFilter.TaskFilter.b_NoRecurrence = false;
        }
        else
        {
          ClassForValueCustomFilter.TaskFilter.b_Recurrence = true;
          ClassForValueCustomFilter.TaskFilter.b_HasRecurrence = false;
          ClassForValueCustomFilter.TaskFilter.b_NoRecurrence = true;
        }
        ClassForValueCustomFilter.M_FilterStatusTask = true;
      }
      if (this.checkBoxTSD.Checked)
      {
        // At least one of the From and To start bounds must be ticked once the start-date box is
        // checked.
        if (!this.checkBoxTSDF.Checked && !this.checkBoxTSDT.Checked)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please check at least 'From' or 'To' start date in task item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusTask = false;
          this.bMsg = false;
          return;
        }
        if (this.checkBoxTSDF.Checked && this.checkBoxTSDT.Checked)
        {
          // Day-only comparison: same-day bounds are accepted regardless of their times, and the
          // full Values are stored below.
          if (this.dateTimePickerTSDF.Value.Date > this.dateTimePickerTSDT.Value.Date)
          {
            global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "‘From’ start date should be less than ‘To’ start date in task item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
            ClassForValueCustomFilter.M_FilterStatusTask = false;
            this.bMsg = false;
            return;
          }
          ClassForValueCustomFilter.TaskFilter.b_StartDate = true;
          ClassForValueCustomFilter.TaskFilter.b_StartDateTo = true;
          ClassForValueCustomFilter.TaskFilter.b_StartDateFrom = true;
          ClassForValueCustomFilter.TaskFilter.strStartDateFrom = this.dateTimePickerTSDF.Value;
          ClassForValueCustomFilter.TaskFilter.strStartDateTo = this.dateTimePickerTSDT.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
        else if (this.checkBoxTSDF.Checked)
        {
          ClassForValueCustomFilter.TaskFilter.b_StartDate = true;
          ClassForValueCustomFilter.TaskFilter.b_StartDateFrom = true;
          ClassForValueCustomFilter.TaskFilter.strStartDateFrom = this.dateTimePickerTSDF.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
        else
        {
          ClassForValueCustomFilter.TaskFilter.b_StartDate = true;
          ClassForValueCustomFilter.TaskFilter.b_StartDateTo = true;
          ClassForValueCustomFilter.TaskFilter.strStartDateTo = this.dateTimePickerTSDT.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
      }
      // The task end-date range is written to TaskFilter's DueDate fields (b_DueDate,
      // strDueDateFrom, strDueDateTo), not to EndDate fields.
      if (this.checkBoxTED.Checked)
      {
        if (!this.checkBoxTEDF.Checked && !this.checkBoxTEDT.Checked)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please check at least 'From' or 'To' end date in task item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusTask = false;
          this.bMsg = false;
          return;
        }
        if (this.checkBoxTEDF.Checked && this.checkBoxTEDT.Checked)
        {
          // Same day-only test as the other ranges; a From day later than the To day is the only
          // case refused.
          if (this.dateTimePickerTEDF.Value.Date > this.dateTimePickerTEDT.Value.Date)
          {
            global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "‘From’ end date should be less than ‘To’ end date in task item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
            ClassForValueCustomFilter.M_FilterStatusTask = false;
            this.bMsg = false;
            return;
          }
          ClassForValueCustomFilter.TaskFilter.b_DueDate = true;
          ClassForValueCustomFilter.TaskFilter.b_DueDateTo = true;
          ClassForValueCustomFilter.TaskFilter.b_DueDateFrom = true;
          ClassForValueCustomFilter.TaskFilter.strDueDateFrom = this.dateTimePickerTEDF.Value;
          ClassForValueCustomFilter.TaskFilter.strDueDateTo = this.dateTimePickerTEDT.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
        else if (this.checkBoxTEDF.Checked)
        {
          // From alone: the DueDate To fields keep their previous values.
          ClassForValueCustomFilter.TaskFilter.b_DueDate = true;
          ClassForValueCustomFilter.TaskFilter.b_DueDateFrom = true;
          ClassForValueCustomFilter.TaskFilter.strDueDateFrom = this.dateTimePickerTEDF.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
        else
        {
          ClassForValueCustomFilter.TaskFilter.b_DueDate = true;
          ClassForValueCustomFilter.TaskFilter.b_DueDateTo = true;
          ClassForValueCustomFilter.TaskFilter.strDueDateTo = this.dateTimePickerTEDT.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
      }
      if (this.checkBoxTSubject.Checked)
      {
        // Subject must not be empty or null; whitespace-only text is accepted.
        if (this.textBoxTSubject.Text == "" || this.textBoxTSubject.Text == null)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please enter 'Subject' filter value for task items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusTask = false;
          this.bMsg = false;
          return;
        }
        ClassForValueCustomFilter.TaskFilter.b_Subject = true;
        ClassForValueCustomFilter.TaskFilter.strSubject = this.textBoxTSubject.Text;
        ClassForValueCustomFilter.M_FilterStatusTask = true;
      }
      if (this.checkBoxTBody.Checked)
      {
        // Body must not be empty or null; whitespace-only text is accepted.
        if (this.textBoxTBody.Text == "" || this.textBoxTBody.Text == null)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please enter 'Body' filter value for task items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusTask = false;
          this.bMsg = false;
          return;
        }
        ClassForValueCustomFilter.TaskFilter.b_Body = true;
        ClassForValueCustomFilter.TaskFilter.strBody = this.textBoxTBody.Text;
        ClassForValueCustomFilter.M_FilterStatusTask = true;
      }
      if (this.checkBoxTCD.Checked)
      {
        // Creation date needs at least one ticked bound. Accepted values go into TaskFilter's
        // b_Date, strDateFrom and strDateTo fields.
        if (!this.checkBoxTCDT.Checked && !this.checkBoxTCDF.Checked)
        {
          global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "Please check at least 'From' or 'To' Creation Date in task items.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
          ClassForValueCustomFilter.M_FilterStatusTask = false;
          this.bMsg = false;
          return;
        }
        if (this.checkBoxTCDF.Checked && this.checkBoxTCDT.Checked)
        {
          // Equal days pass; only a From day after the To day stops validation here.
          if (this.dateTimePickerTCDF.Value.Date > this.dateTimePickerTCDT.Value.Date)
          {
            global::System.Windows.Forms.MessageBox.Show((global::System.Windows.Forms.IWin32Window) this, "‘From’ creation date should be less than ‘To’ creation date in task item.", CForLaunchUp.m_Universal_Name, global::System.Windows.Forms.MessageBoxButtons.OK, global::System.Windows.Forms.MessageBoxIcon.Asterisk);
            ClassForValueCustomFilter.M_FilterStatusTask = false;
            this.bMsg = false;
            return;
          }
          ClassForValueCustomFilter.TaskFilter.b_Date = true;
          ClassForValueCustomFilter.TaskFilter.b_DateTo = true;
          ClassForValueCustomFilter.TaskFilter.b_DateFrom = true;
          ClassForValueCustomFilter.TaskFilter.strDateFrom = this.dateTimePickerTCDF.Value;
          ClassForValueCustomFilter.TaskFilter.strDateTo = this.dateTimePickerTCDT.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
        else if (this.checkBoxTCDF.Checked)
        {
          ClassForValueCustomFilter.TaskFilter.b_Date = true;
          ClassForValueCustomFilter.TaskFilter.b_DateFrom = true;
          ClassForValueCustomFilter.TaskFilter.strDateFrom = this.dateTimePickerTCDF.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
        else
        {
          ClassForValueCustomFilter.TaskFilter.b_Date = true;
          ClassForValueCustomFilter.TaskFilter.b_DateTo = true;
          ClassForValueCustomFilter.TaskFilter.strDateTo = this.dateTimePickerTCDT.Value;
          ClassForValueCustomFilter.M_FilterStatusTask = true;
        }
      }
      // Recipient is a presence choice only. No text is read, and the has-recipient radio decides
      // whether b_HasRecepient or b_NoRecepient is set, so this criterion cannot fail.
      if (this.checkBoxTRecipient.Checked)
      {
        if (this.radioButtonTHasRecepient.Checked)
        {
          ClassForValueCustomFilter.TaskFilter.b_Recepient = true;
          ClassForValueCustomFilter.TaskFilter.b_HasRecepient = true;
          ClassForValueCustomFilter.TaskFilter.b_NoRecepient = false;
        }
        else
        {
          ClassForValueCustomFilter.TaskFilter.b_Recepient = true;
          ClassForValueCustomFilter.TaskFilter.b_HasRecepient = false;
          ClassForValueCustomFilter.TaskFilter.b_NoRecepient = true;
        }
        ClassForValueCustomFilter.M_FilterStatusTask = true;
      }
      // Attachment is last, so this return skips only the attachment block when its box is
      // unchecked.
      if (!this.checkBoxTAttachment.Checked)
        return;
      // Has-attachment radio unchecked means the no-attachment case; one of the pair is always
      // set.
      if (this.radioButtonTHasAttachment.Checked)
      {
        ClassForValueCustomFilter.TaskFilter.b_Attachment = true;
        ClassForValueCustomFilter.TaskFilter.b_HasAttachment = true;
        ClassForValueCustomFilter.TaskFilter.b_NoAttachment = false;
      }
      else
      {
        ClassForValueCustomFilter.TaskFilter.b_Attachment = true;
        ClassForValueCustomFilter.TaskFilter.b_HasAttachment = false;
        ClassForValueCustomFilter.TaskFilter.b_NoAttachment = true;
      }
      ClassForValueCustomFilter.M_FilterStatusTask = true;
    }
    catch (System.Exception ex)
    {
    }
  }

  /// <summary>
  /// Restores the mail tab from MailFilter. For each flag that is true, it checks the matching box,
  /// enables the text box and copies in the stored string. Controls for false flags are never
  /// unchecked or cleared, so they keep whatever state the form already gave them.
  /// </summary>
  private void _SetValueMail()
  {
    // An exception is discarded here, and every restore after the failing line is skipped. This
    // includes the ArgumentOutOfRangeException that DateTimePicker raises when a value outside its
    // MinDate to MaxDate range is assigned.
    try
    {
      if (ClassForValueCustomFilter.MailFilter.b_From)
      {
        this.checkBoxFrom.Checked = true;
        this.textBoxFrom.Enabled = true;
        // The stored string is copied as is, so whitespace-only text accepted at validation comes
        // back unchanged.
        this.textBoxFrom.Text = ClassForValueCustomFilter.MailFilter.strFrom;
      }
      if (ClassForValueCustomFilter.MailFilter.b_To)
      {
        this.checkBoxTo.Checked = true;
        this.textBoxTo.Enabled = true;
        this.textBoxTo.Text = ClassForValueCustomFilter.MailFilter.strTo;
      }
      if (ClassForValueCustomFilter.MailFilter.b_Cc)
      {
        this.checkBoxCC.Checked = true;
        this.textBoxCC.Enabled = true;
        this.textBoxCC.Text = ClassForValueCustomFilter.MailFilter.strCc;
      }
      if (ClassForValueCustomFilter.MailFilter.b_Bcc)
      {
        this.checkBoxBCC.Checked = true;
        this.textBoxBCC.Enabled = true;
        this.textBoxBCC.Text = ClassForValueCustomFilter.MailFilter.strBcc;
      }
      if (ClassForValueCustomFilter.MailFilter.b_Subject)
      {
        this.checkBoxSubject.Checked = true;
        this.textBoxSubject.Enabled = true;
        this.textBoxSubject.Text = ClassForValueCustomFilter.MailFilter.strSubject;
      }
      if (ClassForValueCustomFilter.MailFilter.b_Body)
      {
        this.checkBoxBody.Checked = true;
        this.textBoxBody.Enabled = true;
        this.textBoxBody.Text = ClassForValueCustomFilter.MailFilter.strBody;
      }
      if (ClassForValueCustomFilter.MailFilter.b_Date)
      {
        this.checkBoxDate.Checked = true;
        // If the date criterion is on but a bound is off, that bound's picker is set to the
        // current time rather than a stored value, and its tick box is left as it was.
        if (ClassForValueCustomFilter.MailFilter.b_DateTo)
        {
          this.checkBoxDTo.Checked = true;
          this.dateTimePickerTo.Value = ClassForValueCustomFilter.MailFilter.strDateTo;
        }
        else
          this.dateTimePickerTo.Value = System.DateTime.Now;
        if (ClassForValueCustomFilter.MailFilter.b_DateFrom)
        {
          this.checkBoxDFrom.Checked = true;
          this.dateTimePickerFrom.Value = ClassForValueCustomFilter.MailFilter.strDateFrom;
        }
        else
          this.dateTimePickerFrom.Value = System.DateTime.Now;
      }
      // b_ReadUnread turns the criterion on, and b_Read chooses the radio: true selects Read,
      // false selects Unread. Both radios are set explicitly so only one ends up checked.
      if (ClassForValueCustomFilter.MailFilter.b_ReadUnread)
      {
        this.checkBoxUnread.Checked = true;
        if (ClassForValueCustomFilter.MailFilter.b_Read)
        {
          this.radioButtonRead.Checked = true;
          this.radioButtonUnread.Checked = false;
        }
        else
        {
          this.radioButtonRead.Checked = false;
          this.radioButtonUnread.Checked = true;
        }
      }
      // Attachment is restored last, so returning here when it is off skips nothing else.
      if (!ClassForValueCustomFilter.MailFilter.b_Attachment)
        return;
      this.checkBoxAttachment.Checked = true;
      // b_HasAttachment false selects the no-attachment radio; both radios are set explicitly.
      if (ClassForValueCustomFilter.MailFilter.b_HasAttachment)
      {
        this.radioButtonHasAttachment.Checked = true;
        this.radioButtonNoAttachment.Checked = false;
      }
      else
      {
        this.radioButtonHasAttachment.Checked = false;
        this.radioButtonNoAttachment.Checked = true;
      }
    }
    catch (System.Exception ex)
    {
    }
  }

  /// <summary>
  /// Restores the contact tab from ContactFilter in the same way as the mail tab: only true flags
  /// are applied, and nothing is unchecked. Job title and company are shown in the controls named
  /// COSubject and COBody.
  /// </summary>
  public void _SetValueContact()
  {
    // As in the mail restore, an exception skips every later control and is discarded.
    try
    {
      if (ClassForValueCustomFilter.ContactFilter.b_Name)
      {
        this.checkBoxCOName.Checked = true;
        this.textBoxCOName.Enabled = true;
        this.textBoxCOName.Text = ClassForValueCustomFilter.ContactFilter.strName;
      }
      if (ClassForValueCustomFilter.ContactFilter.b_City)
      {
        this.checkBoxCOCity.Checked = true;
        this.textBoxCOCity.Enabled = true;
        this.textBoxCOCity.Text = ClassForValueCustomFilter.ContactFilter.strCity;
      }
      if (ClassForValueCustomFilter.ContactFilter.b_Email)
      {
        this.checkBoxCOEmail.Checked = true;
        this.textBoxCOEmail.Enabled = true;
        this.textBoxCOEmail.Text = ClassForValueCustomFilter.ContactFilter.strEmail;
      }
      if (ClassForValueCustomFilter.ContactFilter.b_Contact)
      {
        this.checkBoxCOContact.Checked = true;
        this.textBoxCOContact.Enabled = true;
        this.textBoxCOContact.Text = ClassForValueCustomFilter.ContactFilter.strContact;
      }
      // The stored job title goes into checkBoxCOSubject and textBoxCOSubject.
      if (ClassForValueCustomFilter.ContactFilter.b_JobTitle)
      {
        this.checkBoxCOSubject.Checked = true;
        this.textBoxCOSubject.Enabled = true;
        this.textBoxCOSubject.Text = ClassForValueCustomFilter.ContactFilter.strJobTitle;
      }
      // The stored company goes into checkBoxCOBody and textBoxCOBody.
      if (ClassForValueCustomFilter.ContactFilter.b_Company)
      {
        this.checkBoxCOBody.Checked = true;
        this.textBoxCOBody.Enabled = true;
        this.textBoxCOBody.Text = ClassForValueCustomFilter.ContactFilter.strCompany;
      }
      // A date bound whose flag is off gets the current time in its picker, as in the mail
      // restore.
      if (ClassForValueCustomFilter.ContactFilter.b_Date)
      {
        this.checkBoxCODate.Checked = true;
        if (ClassForValueCustomFilter.ContactFilter.b_DateTo)
        {
          this.checkBoxCODTo.Checked = true;
          this.dateTimePickerCOTo.Value = ClassForValueCustomFilter.ContactFilter.strDateTo;
        }
        else
          this.dateTimePickerCOTo.Value = System.DateTime.Now;
        if (ClassForValueCustomFilter.ContactFilter.b_DateFrom)
        {
          this.checkBoxCODFrom.Checked = true;
          this.dateTimePickerCOFrom.Value = ClassForValueCustomFilter.ContactFilter.strDateFrom;
        }
        else
          this.dateTimePickerCOFrom.Value = System.DateTime.Now;
      }
      // Attachment is the final criterion, so this return ends the restore early only when there
      // is nothing left to apply.
      if (!ClassForValueCustomFilter.ContactFilter.b_Attachment)
        return;
      this.checkBoxCOAttachment.Checked = true;
      // b_HasAttachment false selects the no-attachment radio; each radio is set explicitly.
      if (ClassForValueCustomFilter.ContactFilter.b_HasAttachment)
      {
        this.radioButtonCOHasAttachment.Checked = true;
        this.radioButtonCONoAttachment.Checked = false;
      }
      else
      {
        this.radioButtonCOHasAttachment.Checked = false;
        this.radioButtonCONoAttachment.Checked = true;
      }
    }
    catch (System.Exception ex)
    {
    }
  }
}
