/*
 * Backs a borderless filter dialog with tabs for email, contact, calendar and task items. It
 * copies saved calendar and task criteria from the static ClassForValueCustomFilter into check
 * boxes, text boxes, date pickers and radio buttons. It lets the user drag the window by its
 * header panel while keeping the form away from the taskbar edge. It keeps each from/to date
 * picker pair ordered, and it refuses tabs whose item type the static flags on
 * ExportFileDialogMain mark as not processed. The drag works through m_mouseDown and
 * m_lastLocation: mouse down sets them, mouse move reads them and mouse up clears the flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class CustomFilter : Form
    {
        #region Filter

        /// <summary>
        /// Works out which screen edge holds the taskbar by comparing the primary screen's working
        /// area with its full bounds. If the widths are equal, the taskbar is horizontal; otherwise
        /// it is vertical.
        /// </summary>
        TaskBarLocation GetTaskBarLocation()
        {
            // BOTTOM is the fallback. It is also returned when the working area fills the whole
            // screen, because then the widths match and Top is 0.
            TaskBarLocation result = TaskBarLocation.BOTTOM;

            // For example, with bounds of 1920x1080 and a working area of 1920x1040 starting at
            // Y=40, the widths match and Top is 40, so the result is TOP. If the working area
            // started at Y=0, the result would stay BOTTOM.
            if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width) // Position top or bottom
            {
                if (Screen.PrimaryScreen.WorkingArea.Top > 0) // TaskBar at top
                {
                    result = TaskBarLocation.TOP;
                }
            }
            else // Position left or right
            {
                // A vertical taskbar on the left pushes the working area's Left above 0. Any other
                // width mismatch is treated as RIGHT.
                if (Screen.PrimaryScreen.WorkingArea.Left > 0) // TaskBar at left
                {
                    result = TaskBarLocation.LEFT;
                }
                else // TaskBar at right
                {
                    result = TaskBarLocation.RIGHT;
                }
            }

            return result;
        }

        #region Set Value

        /// <summary>
        /// Pushes the saved calendar criteria into the calendar tab's controls. Each b_ flag
        /// decides whether its group of controls is switched on and filled.
        /// </summary>
        private void _SetValueCalendar()
        {
            try
            {
                // Controls are only ever switched on here. A false flag leaves the check box, text
                // box and picker in whatever state they already had.
                if (ClassForValueCustomFilter.CalendarFilter.b_Organizer == true)
                {
                    checkBoxCAOrganizer.Checked = true;
                    textBoxCAOrganizer.Enabled = true;
                    textBoxCAOrganizer.Text = ClassForValueCustomFilter.CalendarFilter.strOrganizer;
                }

                if (ClassForValueCustomFilter.CalendarFilter.b_Subject == true)
                {
                    checkBoxCASubject.Checked = true;
                    textBoxCASubject.Enabled = true;
                    textBoxCASubject.Text = ClassForValueCustomFilter.CalendarFilter.strSubject;
                }

                if (ClassForValueCustomFilter.CalendarFilter.b_Body == true)
                {
                    checkBoxCABody.Checked = true;
                    textBoxCABody.Enabled = true;
                    textBoxCABody.Text = ClassForValueCustomFilter.CalendarFilter.strBody;
                }

                if (ClassForValueCustomFilter.CalendarFilter.b_Date == true)
                {
                    checkBoxCACreationDate.Checked = true;
                    // Inside an enabled date group, each end of the range has its own flag. An end
                    // without a saved value is set to DateTime.Now, and its check box is left
                    // untouched.
                    if (ClassForValueCustomFilter.CalendarFilter.b_DateTo == true)
                    {
                        checkBoxCADTo.Checked = true;
                        // The To picker is set before the From picker in every group. When the
                        // pairing handlers below are attached, setting To first can narrow From's
                        // MaxDate before From receives its saved value.
                        dateTimePickerCACTo.Value = ClassForValueCustomFilter.CalendarFilter.strDateTo;
                    }
                    else
                    {
                        dateTimePickerCACTo.Value = DateTime.Now;
                    }

                    if (ClassForValueCustomFilter.CalendarFilter.b_DateFrom == true)
                    {
                        checkBoxCADFrom.Checked = true;
                        dateTimePickerCACFrom.Value = ClassForValueCustomFilter.CalendarFilter.strDateFrom;
                    }
                    else
                    {
                        dateTimePickerCACFrom.Value = DateTime.Now;
                    }
                }

                if (ClassForValueCustomFilter.CalendarFilter.b_EndDate == true)
                {
                    checkBoxCAEndDate.Checked = true;
                    if (ClassForValueCustomFilter.CalendarFilter.b_EndDateTo == true)
                    {
                        checkBoxCAETDATE.Checked = true;
                        dateTimePickerCAETDATE.Value = ClassForValueCustomFilter.CalendarFilter.strEndDateTo;
                    }
                    else
                    {
                        dateTimePickerCAETDATE.Value = DateTime.Now;
                    }

                    if (ClassForValueCustomFilter.CalendarFilter.b_EndDateFrom == true)
                    {
                        checkBoxCAEFDATE.Checked = true;
                        dateTimePickerCAEFDATE.Value = ClassForValueCustomFilter.CalendarFilter.strEndDateFrom;
                    }
                    else
                    {
                        dateTimePickerCAEFDATE.Value = DateTime.Now;
                    }
                }

                if (ClassForValueCustomFilter.CalendarFilter.b_StartDate == true)
                {
                    checkBoxCAStartDate.Checked = true;
                    if (ClassForValueCustomFilter.CalendarFilter.b_StartDateTo == true)
                    {
                        checkBoxCASTDATE.Checked = true;
                        dateTimePickerCASTDATE.Value = ClassForValueCustomFilter.CalendarFilter.strStartDateTo;
                    }
                    else
                    {
                        dateTimePickerCASTDATE.Value = DateTime.Now;
                    }

                    if (ClassForValueCustomFilter.CalendarFilter.b_StartDateFrom == true)
                    {
                        checkBoxCASFDATE.Checked = true;
                        dateTimePickerCASFDATE.Value = ClassForValueCustomFilter.CalendarFilter.strStartDateFrom;
                    }
                    else
                    {
                        dateTimePickerCASFDATE.Value = DateTime.Now;
                    }
                }

                // The saved location text is shown by ticking checkBoxCARecepient, which is the
                // check box this form uses for the location filter.
                if (ClassForValueCustomFilter.CalendarFilter.b_Location == true)
                {
                    checkBoxCARecepient.Checked = true;
                    textBoxCALocation.Enabled = true;
                    textBoxCALocation.Text = ClassForValueCustomFilter.CalendarFilter.strLocation;
                }

                if (ClassForValueCustomFilter.CalendarFilter.b_Attachment == true)
                {
                    checkBoxCAAttachment.Checked = true;

                    // Both radio buttons are set explicitly, so exactly one of the pair ends up
                    // checked whatever their grouping is.
                    if (ClassForValueCustomFilter.CalendarFilter.b_HasAttachment == true)
                    {
                        radioButtonCAHasAttachment.Checked = true;
                        radioButtonCANoAttachment.Checked = false;
                    }
                    else
                    {
                        radioButtonCAHasAttachment.Checked = false;
                        radioButtonCANoAttachment.Checked = true;
                    }
                }

                if (ClassForValueCustomFilter.CalendarFilter.b_Recurrence == true)
                {
                    checkBoxCAReccurence.Checked = true;

                    if (ClassForValueCustomFilter.CalendarFilter.b_HasRecurrence == true)
                    {
                        radioButtonCAReccursive.Checked = true;
                        radioButtonCANotReccursive.Checked = false;
                    }
                    else
                    {
                        radioButtonCAReccursive.Checked = false;
                        radioButtonCANotReccursive.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the copy at that point. Every field after the failing one
                // keeps its previous state, and no error is shown.
                return;
            }
        }

        /// <summary>
        /// Does the same job as _SetValueCalendar for the task tab: it copies owner, subject, body,
        /// three date ranges and three yes/no choices from ClassForValueCustomFilter.TaskFilter.
        /// </summary>
        private void _SetValueTask()
        {
            try
            {
                if (ClassForValueCustomFilter.TaskFilter.b_Owner == true)
                {
                    checkBoxTOwner.Checked = true;
                    textBoxTOwner.Enabled = true;
                    textBoxTOwner.Text = ClassForValueCustomFilter.TaskFilter.strOwner;
                }

                if (ClassForValueCustomFilter.TaskFilter.b_Subject == true)
                {
                    checkBoxTSubject.Checked = true;
                    textBoxTSubject.Enabled = true;
                    textBoxTSubject.Text = ClassForValueCustomFilter.TaskFilter.strSubject;
                }

                if (ClassForValueCustomFilter.TaskFilter.b_Body == true)
                {
                    checkBoxTBody.Checked = true;
                    textBoxTBody.Enabled = true;
                    textBoxTBody.Text = ClassForValueCustomFilter.TaskFilter.strBody;
                }

                // The creation, due and start date groups follow the same rule as in the calendar
                // method: the outer flag ticks the group, and each end either gets its saved value
                // or DateTime.Now.
                if (ClassForValueCustomFilter.TaskFilter.b_Date == true)
                {
                    checkBoxTCD.Checked = true;
                    if (ClassForValueCustomFilter.TaskFilter.b_DateTo == true)
                    {
                        checkBoxTCDT.Checked = true;
                        dateTimePickerTCDT.Value = ClassForValueCustomFilter.TaskFilter.strDateTo;
                    }
                    else
                    {
                        dateTimePickerTCDT.Value = DateTime.Now;
                    }

                    if (ClassForValueCustomFilter.TaskFilter.b_DateFrom == true)
                    {
                        checkBoxTCDF.Checked = true;
                        dateTimePickerTCDF.Value = ClassForValueCustomFilter.TaskFilter.strDateFrom;
                    }
                    else
                    {
                        dateTimePickerTCDF.Value = DateTime.Now;
                    }
                }

                if (ClassForValueCustomFilter.TaskFilter.b_DueDate == true)
                {
                    checkBoxTED.Checked = true;
                    if (ClassForValueCustomFilter.TaskFilter.b_DueDateTo == true)
                    {
                        checkBoxTEDT.Checked = true;
                        dateTimePickerTEDT.Value = ClassForValueCustomFilter.TaskFilter.strDueDateTo;
                    }
                    else
                    {
                        dateTimePickerTEDT.Value = DateTime.Now;
                    }

                    if (ClassForValueCustomFilter.TaskFilter.b_DueDateFrom == true)
                    {
                        checkBoxTEDF.Checked = true;
                        dateTimePickerTEDF.Value = ClassForValueCustomFilter.TaskFilter.strDueDateFrom;
                    }
                    else
                    {
                        dateTimePickerTEDF.Value = DateTime.Now;
                    }
                }

                if (ClassForValueCustomFilter.TaskFilter.b_StartDate == true)
                {
                    checkBoxTSD.Checked = true;
                    if (ClassForValueCustomFilter.TaskFilter.b_StartDateTo == true)
                    {
                        checkBoxTSDT.Checked = true;
                        dateTimePickerTSDT.Value = ClassForValueCustomFilter.TaskFilter.strStartDateTo;
                    }
                    else
                    {
                        dateTimePickerTSDT.Value = DateTime.Now;
                    }

                    if (ClassForValueCustomFilter.TaskFilter.b_StartDateFrom == true)
                    {
                        checkBoxTSDF.Checked = true;
                        dateTimePickerTSDF.Value = ClassForValueCustomFilter.TaskFilter.strStartDateFrom;
                    }
                    else
                    {
                        dateTimePickerTSDF.Value = DateTime.Now;
                    }
                }

                // The recipient filter is a yes/no choice, like attachment and recurrence.
                // b_HasRecepient picks which of the two radio buttons is checked.
                if (ClassForValueCustomFilter.TaskFilter.b_Recepient == true)
                {
                    checkBoxTRecipient.Checked = true;
                    if (ClassForValueCustomFilter.TaskFilter.b_HasRecepient == true)
                    {
                        radioButtonTHasRecepient.Checked = true;
                        radioButtonTHasNoRecepient.Checked = false;
                    }
                    else
                    {
                        radioButtonTHasRecepient.Checked = false;
                        radioButtonTHasNoRecepient.Checked = true;
                    }
                }

                if (ClassForValueCustomFilter.TaskFilter.b_Attachment == true)
                {
                    checkBoxTAttachment.Checked = true;

                    if (ClassForValueCustomFilter.TaskFilter.b_HasAttachment == true)
                    {
                        radioButtonTHasAttachment.Checked = true;
                        radioButtonTHasNoAttachment.Checked = false;
                    }
                    else
                    {
                        radioButtonTHasAttachment.Checked = false;
                        radioButtonTHasNoAttachment.Checked = true;
                    }
                }

                if (ClassForValueCustomFilter.TaskFilter.b_Recurrence == true)
                {
                    checkBoxTReccurence.Checked = true;

                    if (ClassForValueCustomFilter.TaskFilter.b_HasRecurrence == true)
                    {
                        radioButtonTReccursive.Checked = true;
                        radioButtonTNotReccursive.Checked = false;
                    }
                    else
                    {
                        radioButtonTReccursive.Checked = false;
                        radioButtonTNotReccursive.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves every task field after the failing one unset, and it is not
                // reported.
                return;
            }
        }

        #endregion

        private void labelTop_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Moves the borderless form while the header is held down. The form is shifted by how far
        /// the cursor has moved from the point grabbed on mouse down, but the move is refused once
        /// the cursor gets within 10 pixels of the taskbar edge.
        /// </summary>
        private void panelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // m_mouseDown is true only between panelHeader_MouseDown and panelHeader_MouseUp,
                // so plain hovering over the header never moves the form.
                if (m_mouseDown == true)
                {
                    // The taskbar edge is queried again on every mouse move, so a taskbar moved
                    // during the drag is picked up immediately.
                    TaskBarLocation tbl = GetTaskBarLocation();

                    if (tbl == TaskBarLocation.TOP)
                    {
                        // With the taskbar at the top, the height difference is the taskbar's
                        // thickness. For example, 1080 - 1040 = 40, so a move is allowed only
                        // while Location.Y + e.Y is above 50.
                        int top = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;

                        if ((Location.Y + e.Y) > top + 10)
                        {
                            // The new position is the old one plus the cursor's movement since the
                            // grab. For example, Location (100,200), m_lastLocation (30,10) and e
                            // (40,15) give (110,205). m_lastLocation is never updated, so the grip
                            // point stays fixed during the drag.
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else if (tbl == TaskBarLocation.BOTTOM)
                    {
                        // WorkingArea.Height is used as the taskbar's top edge here, and the
                        // remaining screen height is the taskbar's thickness.
                        int bottom = Screen.PrimaryScreen.WorkingArea.Height;

                        int bottomHeight = Screen.PrimaryScreen.Bounds.Height - bottom;

                        // With bounds 1080 high and a working area 1040 high, bottomHeight is 40.
                        // The form moves only while Location.Y + e.Y is below 1080 - 50 = 1030.
                        if ((Location.Y + e.Y) < (Screen.PrimaryScreen.Bounds.Height - (bottomHeight + 10)))
                        {
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else if (tbl == TaskBarLocation.LEFT)
                    {
                        // A left taskbar's width is the screen width minus the working-area width.
                        // The test mirrors the TOP case on the X axis.
                        int left = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;

                        if ((Location.X + e.X) > left + 10)
                        {
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else
                    {
                        // This branch covers RIGHT. With a width of 1920 and a working area 1860
                        // wide, rightWidth is 60, and moves are allowed while Location.X + e.X is
                        // below 1850.
                        int right = Screen.PrimaryScreen.WorkingArea.Width;

                        int rightWidth = Screen.PrimaryScreen.Bounds.Width - right;

                        if ((Location.X + e.X) < (Screen.PrimaryScreen.Bounds.Width - (rightWidth + 10)))
                        {
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors during a drag are swallowed. The message is kept in a local variable, and
                // nothing is shown to the user.
                string err = ex.Message;
            }
        }

        /// <summary>
        /// Ends the drag. Later MouseMove events are ignored until the next MouseDown.
        /// </summary>
        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts a drag by setting the flag that panelHeader_MouseMove reads.
        /// </summary>
        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = true;
                // e.Location is relative to the header panel. It becomes the fixed grip offset
                // that every later move is measured from.
                m_lastLocation = e.Location;

                // A SizeAll cursor left over from earlier is put back to the default arrow when
                // the drag begins.
                if (Cursor == Cursors.SizeAll)
                {
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                string str_ErrorMessageID = ex.Message;
            }
        }

        /// <summary>
        /// The close button disposes the form directly. That runs the Dispose override at the end
        /// of this class with disposing set to true.
        /// </summary>
        private void buttonCross_Click(object sender, EventArgs e)
        {
            Dispose();
        }
        #endregion

        /// <summary>
        /// This handler and its partner keep the general From/To pair ordered: From's value becomes
        /// the lowest date To can take, while To is enabled.
        /// </summary>
        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTo.Enabled == true)
            {
                dateTimePickerTo.MinDate = dateTimePickerFrom.Value;
            }
            else
            {
                // A disabled To picker gets the widest possible lower bound, so it imposes no
                // limit. The bound is recomputed only when From's value changes, not when To's
                // Enabled state changes.
                dateTimePickerTo.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        /// <summary>
        /// This is the mirror of the From handler: To's value becomes the highest date From can
        /// take, while From is enabled; otherwise From's upper bound is reset to the maximum.
        /// </summary>
        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerFrom.Enabled == true)
            {
                dateTimePickerFrom.MaxDate = dateTimePickerTo.Value;
            }
            else
            {
                dateTimePickerFrom.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// This CO pair follows the same rule. For example, choosing 10 March in the CO From picker
        /// stops the CO To picker from going earlier than 10 March.
        /// </summary>
        private void dateTimePickerCOFrom_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCOTo.Enabled == true)
            {
                dateTimePickerCOTo.MinDate = dateTimePickerCOFrom.Value;
            }
            else
            {
                dateTimePickerCOTo.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void dateTimePickerCOTo_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCOFrom.Enabled == true)
            {
                dateTimePickerCOFrom.MaxDate = dateTimePickerCOTo.Value;
            }
            else
            {
                dateTimePickerCOFrom.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// This pairs the calendar start-date pickers. CASFDATE is the lower end of the range and
        /// CASTDATE the upper end, matching the values _SetValueCalendar loads into them.
        /// </summary>
        private void dateTimePickerCASFDATE_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCASTDATE.Enabled == true)
            {
                dateTimePickerCASTDATE.MinDate = dateTimePickerCASFDATE.Value;
            }
            else
            {
                dateTimePickerCASTDATE.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void dateTimePickerCASTDATE_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCASFDATE.Enabled == true)
            {
                dateTimePickerCASFDATE.MaxDate = dateTimePickerCASTDATE.Value;
            }
            else
            {
                dateTimePickerCASFDATE.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// This pairs the calendar end-date pickers. CAEFDATE bounds CAETDATE from below, and
        /// CAETDATE bounds CAEFDATE from above.
        /// </summary>
        private void dateTimePickerCAEFDATE_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCAETDATE.Enabled == true)
            {
                dateTimePickerCAETDATE.MinDate = dateTimePickerCAEFDATE.Value;
            }
            else
            {
                dateTimePickerCAETDATE.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void dateTimePickerCAETDATE_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCAEFDATE.Enabled == true)
            {
                dateTimePickerCAEFDATE.MaxDate = dateTimePickerCAETDATE.Value;
            }
            else
            {
                dateTimePickerCAEFDATE.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// This pairs the calendar creation-date pickers that _SetValueCalendar fills under b_Date.
        /// </summary>
        private void dateTimePickerCACFrom_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCACTo.Enabled == true)
            {
                dateTimePickerCACTo.MinDate = dateTimePickerCACFrom.Value;
            }
            else
            {
                dateTimePickerCACTo.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void dateTimePickerCACTo_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerCACFrom.Enabled == true)
            {
                dateTimePickerCACFrom.MaxDate = dateTimePickerCACTo.Value;
            }
            else
            {
                dateTimePickerCACFrom.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// This pairs the task start-date pickers that _SetValueTask fills under b_StartDate.
        /// </summary>
        private void dateTimePickerTSDF_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTSDT.Enabled == true)
            {
                dateTimePickerTSDT.MinDate = dateTimePickerTSDF.Value;
            }
            else
            {
                dateTimePickerTSDT.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void dateTimePickerTSDT_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTSDF.Enabled == true)
            {
                dateTimePickerTSDF.MaxDate = dateTimePickerTSDT.Value;
            }
            else
            {
                dateTimePickerTSDF.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// This pairs the task due-date pickers that _SetValueTask fills under b_DueDate.
        /// </summary>
        private void dateTimePickerTEDF_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTEDT.Enabled == true)
            {
                dateTimePickerTEDT.MinDate = dateTimePickerTEDF.Value;
            }
            else
            {
                dateTimePickerTEDT.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void dateTimePickerTEDT_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTEDF.Enabled == true)
            {
                dateTimePickerTEDF.MaxDate = dateTimePickerTEDT.Value;
            }
            else
            {
                dateTimePickerTEDF.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// This pairs the task creation-date pickers that _SetValueTask fills under b_Date.
        /// </summary>
        private void dateTimePickerTCDF_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTCDT.Enabled == true)
            {
                dateTimePickerTCDT.MinDate = dateTimePickerTCDF.Value;
            }
            else
            {
                dateTimePickerTCDT.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void dateTimePickerTCDT_ValueChanged(object sender, EventArgs e)
        {
            if (dateTimePickerTCDF.Enabled == true)
            {
                dateTimePickerTCDF.MaxDate = dateTimePickerTCDT.Value;
            }
            else
            {
                dateTimePickerTCDF.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        /// <summary>
        /// ShowDialog blocks here until the information window is closed, so the filter form can't
        /// be used in the meantime.
        /// </summary>
        private void buttonInfo_Click(object sender, EventArgs e)
        {
            DateFilterInformation obj = new DateFilterInformation();
            obj.ShowDialog();
        }

        /// <summary>
        /// When the form is shorter than its designed client height, scrolling is switched on so
        /// that all the controls can still be reached.
        /// </summary>
        private void CustomFilter_Load(object sender, EventArgs e)
        {
            try
            {
                // 487 is the client height this check treats as enough. A taller window skips the
                // whole block and gets no scroll bars.
                if (ClientSize.Height < 487)
                {
                    AutoScroll = (true);
                    // The scrollable area is fixed at 589x487. On a 589x400 client area, for
                    // example, a vertical scroll bar covers the missing 87 pixels.
                    AutoScrollMinSize = new System.Drawing.Size(589, 487);
                    // Both scroll positions are reset so that the form opens showing its top-left
                    // corner.
                    VerticalScroll.Value = (0);
                    HorizontalScroll.Value = (0);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }        

        /// <summary>
        /// Stops the user from switching to a tab whose item type is not being processed. The check
        /// uses the static m_boolProcess flags on ExportFileDialogMain and jumps to another tab
        /// that is processed.
        /// </summary>
        private void tabControlFilter_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                TabPage current = e.TabPage;
                // A null TabPage passes through with no check, and the selection is left alone.
                if (current != null)
                {
                    // Tabs are matched by their exact caption text, so renaming a tab changes
                    // which branch handles it.
                    if (current.Text == "Email Item")
                    {
                        if (ExportFileDialogMain.m_boolProcessMail == true)
                        {

                        }
                        else
                        {
                            // Selection is cancelled through e, and the index moves to the
                            // first processed type in this branch's order: contact, calendar,
                            // task. If no type is processed, nothing redirects.
                            e.Cancel = true;
                            MessageBox.Show(this, "This item is not editable.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            if(ExportFileDialogMain.m_boolProcessContact == true)
                            {
                                tabControlFilter.SelectedIndex = 1;
                            }
                            else if (ExportFileDialogMain.m_boolProcessCalendar == true)
                            {
                                tabControlFilter.SelectedIndex = 2;
                            }
                            else if (ExportFileDialogMain.m_boolProcessTask == true)
                            {
                                tabControlFilter.SelectedIndex = 3;
                            }
                        }
                    }
                    else if (current.Text == "Contact Item")
                    {
                        // For a contact tab that isn't processed, the fallback order is mail
                        // (index 0), then calendar (2), then task (3). If no type is processed,
                        // the selection is cancelled with no redirect.
                        if (ExportFileDialogMain.m_boolProcessContact == true)
                        {

                        }
                        else
                        {
                            MessageBox.Show(this, "This item is not editable.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Cancel = true;
                            if (ExportFileDialogMain.m_boolProcessMail == true)
                            {
                                tabControlFilter.SelectedIndex = 0;
                            }
                            else if (ExportFileDialogMain.m_boolProcessCalendar == true)
                            {
                                tabControlFilter.SelectedIndex = 2;
                            }
                            else if (ExportFileDialogMain.m_boolProcessTask == true)
                            {
                                tabControlFilter.SelectedIndex = 3;
                            }
                        }
                    }
                    else if (current.Text == "Calendar Item")
                    {
                        // For a calendar tab that isn't processed, the fallback order is contact
                        // (1), mail (0), task (3).
                        if (ExportFileDialogMain.m_boolProcessCalendar == true)
                        {

                        }
                        else
                        {
                            MessageBox.Show(this, "This item is not editable.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Cancel = true;
                            if(ExportFileDialogMain.m_boolProcessContact == true)
                            {
                                tabControlFilter.SelectedIndex = 1;
                            }
                            else if(ExportFileDialogMain.m_boolProcessMail == true)
                            {
                                tabControlFilter.SelectedIndex = 0;
                            }
                            else if(ExportFileDialogMain.m_boolProcessTask == true)
                            {
                                tabControlFilter.SelectedIndex = 3;
                            }
                        }
                    }
                    else
                    {
                        // This final branch handles every caption not matched above, not only the
                        // task tab. All of them are gated by m_boolProcessTask, with the fallback
                        // order contact (1), calendar (2), mail (0).
                        if (ExportFileDialogMain.m_boolProcessTask == true)
                        {

                        }
                        else
                        {
                            MessageBox.Show(this, "This item is not editable.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Cancel = true;
                            if (ExportFileDialogMain.m_boolProcessContact == true)
                            {
                                tabControlFilter.SelectedIndex = 1;
                            }
                            else if (ExportFileDialogMain.m_boolProcessCalendar == true)
                            {
                                tabControlFilter.SelectedIndex = 2;
                            }
                            else if (ExportFileDialogMain.m_boolProcessMail == true)
                            {
                                tabControlFilter.SelectedIndex = 0;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Runs every time the form becomes active, not only the first time, so the header label is
        /// reset on each activation.
        /// </summary>
        private void CustomFilter_Activated(object sender, EventArgs e)
        {
            try
            {
                // The label always shows m_Universal_Name. Only its width depends on
                // m_bFreeVersion: 220 pixels when it is set and 192 when it is not, both 17 pixels
                // high.
                if (CForLaunchUp.m_bFreeVersion == true)
                {
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    label1.Size = new Size(220, 17);
                }
                else
                {
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    label1.Size = new Size(192, 17);
                }
            }
            catch (Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Disposes the designer's components container only on the managed path, when disposing is
        /// true, and then lets the base Form release the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
