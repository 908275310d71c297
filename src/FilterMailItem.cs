/*
 * Shows a borderless filter dialog and carries its choices through static fields of
 * ClassForValueStore. The constructor restores those fields into the controls whenever
 * ClassForValueStore.M_FilterStatus is not "New", so a reopened dialog shows the last applied
 * filter. Apply checks the inputs, clears every stored field with funToReset, writes the ticked
 * filters, raises Kernel_Email_Converter.m_BoolFilter, sets the status to "Applied" and disposes
 * the form. Reset clears the same fields, raises Kernel_Email_Converter.m_ResetFilter and disposes
 * the form. CheckedChanged handlers enable each input while its checkbox is ticked, and the header
 * panel's mouse handlers drag the window while keeping the pointer away from the taskbar edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    public class FilterMailItem : Form
    {
        public FilterMailItem()
        {
            // InitializeComponent has to run first, because every later statement uses controls
            // that it creates.
            InitializeComponent();
            try
            {
                dynamic clientHeight = this.ClientSize.Height;
                // The default range is the last seven days ending now. The designer creates both
                // pickers disabled, so any ValueChanged handler fired by these two assignments
                // lifts the other picker's limit instead of linking the two. Values restored by
                // _SetValue replace these defaults.
                this.dateTimePickerFrom.Value = System.DateTime.Now.AddDays(-7);      
                this.dateTimePickerTo.Value = System.DateTime.Now;
                // funToReset and buttonReset_Click write "New" and buttonFilter_Click writes
                // "Applied", so any other value means a filter is stored. In that case its values
                // are restored and Reset is enabled; the designer leaves Reset disabled. A null
                // status makes Equals throw, and the catch then leaves the defaults in place.
                if (!(ClassForValueStore.M_FilterStatus.Equals("New")))
                {
                    _SetValue();
                    this.buttonReset.Enabled = true;
                }
            }
            catch (Exception ERead)
            {

            }
        }

        /// <summary>
        /// Copies the stored filter back into the controls. Only filters whose flag is true are
        /// touched, and the rest keep the designer state of unchecked, disabled and empty. Each
        /// Checked assignment also fires its CheckedChanged handler, which enables the dependent
        /// controls.
        /// </summary>
        public void _SetValue()
        {
            if (ClassForValueStore.boolviewFilterFrom)
            {
                this.checkBoxFrom.Checked = true;
                // Besides the explicit Enabled here, the Checked assignment above already enabled
                // the box through checkBoxFrom_CheckedChanged. The text is assigned only when the
                // flag is set, the same pairing that buttonFilter_Click writes.
                this.textBoxFrom.Enabled = true;
                this.textBoxFrom.Text = ClassForValueStore.strviewFilterFrom;
            }
            if (ClassForValueStore.boolviewFilterTo)
            {
                this.checkBoxTo.Checked = true;
                this.textBoxTo.Enabled = true;
                this.textBoxTo.Text = ClassForValueStore.strviewFilterTo;
            }
            if (ClassForValueStore.boolviewFilterCC)
            {
                this.checkBoxCC.Checked = true;
                this.textBoxCC.Enabled = true;
                this.textBoxCC.Text = ClassForValueStore.strviewFilterCC;
            }
            if (ClassForValueStore.boolviewFilterBCC)
            {
                this.checkBoxBCC.Checked = true;
                this.textBoxBCC.Enabled = true;
                this.textBoxBCC.Text = ClassForValueStore.strviewFilterBCC;
            }
            if (ClassForValueStore.boolviewFilterSubject)
            {
                this.checkBoxSubject.Checked = true;
                this.textBoxSubject.Enabled = true;
                this.textBoxSubject.Text = ClassForValueStore.strviewFilterSubject;
            }
            if (ClassForValueStore.boolviewFilterBody)
            {
                this.checkBoxBody.Checked = true;
                this.textBoxBody.Enabled = true;
                this.textBoxBody.Text = ClassForValueStore.strviewFilterBody;
            }
            if (ClassForValueStore.boolviewFilterDate)
            {
                // checkBoxDate must be ticked before DTo and DFrom, because its handler clears
                // both sub-checkboxes and would wipe the restored choices. Ticking DTo first
                // enables the To picker, so setting From's value afterwards makes its handler
                // raise To's MinDate to the restored From value.
                this.checkBoxDate.Checked = true;
                if (ClassForValueStore.boolviewFilterDateTo)
                {
                    this.checkBoxDTo.Checked = true;
                    this.dateTimePickerTo.Value = ClassForValueStore.dtViewFilterTo;
                }
                if (ClassForValueStore.boolviewFilterDateFrom)
                {
                    this.checkBoxDFrom.Checked = true;
                    this.dateTimePickerFrom.Value = ClassForValueStore.dtViewFilterFrom;
                }

            }
            if (ClassForValueStore.boolviewFilterReadUnread)
            {
                this.checkBoxUnread.Checked = true;
                // boolviewFilterRead selects Read. Any other stored state shows Unread, so
                // boolviewFilterUnread itself is never consulted here.
                if (ClassForValueStore.boolviewFilterRead)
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
            if (ClassForValueStore.boolviewFilterAttachment)
            {
                this.checkBoxAttachment.Checked = true;
                // The same rule holds here: boolviewFilterHasAttachment decides, and its absence
                // selects the No Attachment button.
                if (ClassForValueStore.boolviewFilterHasAttachment)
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
        }

        #region
        // To Check Filter Items To be applied or not

        private void checkBoxFrom_CheckedChanged(object sender, EventArgs e)
        {
            // Only the enabled state changes. Typed text stays in the box, and buttonFilter_Click
            // reads it only while the box is ticked. The To, Cc, Bcc, Subject and Body handlers
            // follow the same pattern.
            if (checkBoxFrom.Checked == true)
            {
                textBoxFrom.Enabled = true;
            }
            else
            {
                textBoxFrom.Enabled = false;
            }
        }

        private void checkBoxTo_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTo.Checked == true)
            {
                textBoxTo.Enabled = true;
            }
            else
            {
                textBoxTo.Enabled = false;
            }
        }

        private void checkBoxCC_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCC.Checked == true)
            {
                textBoxCC.Enabled = true;
            }
            else
            {
                textBoxCC.Enabled = false;
            }
        }

        private void checkBoxBCC_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxBCC.Checked == true)
            {
                textBoxBCC.Enabled = true;
            }
            else
            {
                textBoxBCC.Enabled = false;
            }
        }

        private void checkBoxUnread_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons follow the checkbox. Their Checked state is kept, so the last
            // Read or Unread choice survives when the box is toggled off and on.
            if (checkBoxUnread.Checked == true)
            {
                radioButtonRead.Enabled = true;
                radioButtonUnread.Enabled = true;
            }
            else
            {
                radioButtonRead.Enabled = false;
                radioButtonUnread.Enabled = false;
            }
        }

        private void checkBoxAttachment_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAttachment.Checked == true)
            {
                // This works like the Read/Unread pair: the attachment choice is kept while
                // disabled and is read only while checkBoxAttachment is ticked.
                radioButtonHasAttachment.Enabled = true;
                radioButtonNoAttachment.Enabled = true;
            }
            else
            {
                radioButtonHasAttachment.Enabled = false;
                radioButtonNoAttachment.Enabled = false;
            }
        }

        private void checkBoxDate_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDate.Checked == true)
            {
                // Ticking the date filter enables both bound checkboxes and clears them, so the
                // user starts with neither bound. Clearing fires their handlers, which disable the
                // pickers again.
                checkBoxDFrom.Enabled = true;
                checkBoxDTo.Enabled = true;                                
                checkBoxDFrom.Checked = false;
                checkBoxDTo.Checked = false;
            }
            else
            {
                // Unticking disables the bound checkboxes and pickers but leaves their Checked
                // state alone. buttonFilter_Click ignores them while checkBoxDate is clear.
                checkBoxDFrom.Enabled = false;
                checkBoxDTo.Enabled = false;
                dateTimePickerFrom.Enabled = false;
                dateTimePickerTo.Enabled = false;
            }
        }

        /// <summary>
        /// It is static so the shared filter can be cleared without a form instance. It sets every
        /// flag to false, every stored text to empty, the status to "New" and all six stored dates
        /// to the current time. This includes fields such as boolviewFilterReccurence,
        /// boolviewFilterSDate and strviewFilterLocation, which this form never sets.
        /// </summary>
        public static void funToReset()
        {
            try
            {
                ClassForValueStore.boolviewFilterFrom = false;
                ClassForValueStore.boolviewFilterTo = false;
                ClassForValueStore.boolviewFilterCC = false;
                ClassForValueStore.boolviewFilterBCC = false;
                ClassForValueStore.boolviewFilterSubject = false;
                ClassForValueStore.boolviewFilterBody = false;
                ClassForValueStore.boolviewFilterReadUnread = false;
                ClassForValueStore.boolviewFilterRead = false;
                ClassForValueStore.boolviewFilterUnread = false;
                ClassForValueStore.boolviewFilterAttachment = false;
                ClassForValueStore.boolviewFilterHasAttachment = false;
                ClassForValueStore.boolviewFilterNoAttachment = false;
                ClassForValueStore.boolviewFilterDate = false;
                ClassForValueStore.boolviewFilterDateFrom = false;
                ClassForValueStore.boolviewFilterDateTo = false;
                ClassForValueStore.boolviewFilterRecursive = false;
                ClassForValueStore.boolviewFilterNRecursive = false;
                ClassForValueStore.boolviewFilterReccurence = false;
                ClassForValueStore.boolviewFilterSDate = false;
                ClassForValueStore.boolviewFilterSDateTo = false;
                ClassForValueStore.boolviewFilterSDateFrom = false;
                ClassForValueStore.boolviewFilterEDate = false;
                ClassForValueStore.boolviewFilterEDateTo = false;
                ClassForValueStore.boolviewFilterEDateFrom = false;
                /* If filters are not applied */
                ClassForValueStore.strviewFilterFrom = "";
                ClassForValueStore.strviewFilterLocation = "";
                ClassForValueStore.strviewFilterTo = "";
                ClassForValueStore.strviewFilterCC = "";
                ClassForValueStore.strviewFilterBCC = "";
                ClassForValueStore.strviewFilterSubject = "";
                ClassForValueStore.strviewFilterBody = "";
                /* To Check the  condition */
                ClassForValueStore.M_FilterStatus = "New";
                // Because the status becomes "New" here, a caller that wants the filter to count
                // as applied must overwrite it afterwards, as buttonFilter_Click does.
                ClassForValueStore.dtViewFilterFrom = DateTime.Now;
                ClassForValueStore.dtViewFilterTo = DateTime.Now;
                ClassForValueStore.dtViewFilterSDFrom = DateTime.Now;
                ClassForValueStore.dtViewFilterSDTo = DateTime.Now;
                ClassForValueStore.dtViewFilterEDFrom = DateTime.Now;
                ClassForValueStore.dtViewFilterEDTo = DateTime.Now;
            }
            catch (Exception)
            {
            }
        }

        private void buttonFilter_Click(object sender, EventArgs e)
        {
            try
            {
                /* validate input values before apply filter */
                if (checkBoxFrom.Checked == false && checkBoxTo.Checked == false && checkBoxBCC.Checked == false && checkBoxCC.Checked == false && checkBoxDate.Checked == false && checkBoxSubject.Checked == false && checkBoxBody.Checked == false && checkBoxUnread.Checked == false && checkBoxAttachment.Checked == false)
                {
                    // All nine top-level checkboxes are tested. With none ticked the dialog stays
                    // open and the stored filter is left untouched.
                    MessageBox.Show(this, "Please select at least one filter to apply.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Each ticked text filter needs some text. A value of only spaces passes, because
                // IsNullOrEmpty does not trim.
                if ((checkBoxFrom.Checked && string.IsNullOrEmpty(textBoxFrom.Text)) || (checkBoxTo.Checked && string.IsNullOrEmpty(textBoxTo.Text)) || (checkBoxCC.Checked && string.IsNullOrEmpty(textBoxCC.Text)) || (checkBoxBCC.Checked && string.IsNullOrEmpty(textBoxBCC.Text)) || (checkBoxSubject.Checked && string.IsNullOrEmpty(textBoxSubject.Text)) || (checkBoxBody.Checked && string.IsNullOrEmpty(textBoxBody.Text)))
                {
                    MessageBox.Show(this, "Please enter a value to filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A ticked date filter needs at least one bound ticked. Otherwise the method
                // returns before any stored value changes.
                if (checkBoxDate.Checked && checkBoxDTo.Checked == false && checkBoxDFrom.Checked == false)
                {
                    MessageBox.Show(this, "Please check at least one date filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Only the day parts are compared. From at 15:00 and To at 09:00 on the same day
                // pass, while a From on a later day than To is rejected.
                if (checkBoxDate.Checked && checkBoxDFrom.Checked && checkBoxDTo.Checked && dateTimePickerFrom.Value.Date > dateTimePickerTo.Value.Date)
                {
                    MessageBox.Show(this, "Please select a valid date range. ‘From’ date should be less than ‘To’ date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The reset comes after every check, so rejected input never clears the previous
                // filter. It is also what leaves each unticked filter's flag false in the new
                // filter.
                funToReset(); /* reset all properties to false, default */

                #region
                // Checking values are not null or empty
                /* If Filter - From is checked */
                if (checkBoxFrom.Checked == true)
                {
                    if (textBoxFrom.Text == "" || textBoxFrom.Text == null)
                    {
                        MessageBox.Show(this, "Please enter a value to filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // The flag and the text are stored together, because _SetValue uses the flag
                    // to decide whether to restore the text.
                    ClassForValueStore.boolviewFilterFrom = true;
                    ClassForValueStore.strviewFilterFrom = textBoxFrom.Text;
                }
                /* If Filter - To is checked */
                if (checkBoxTo.Checked == true)
                {
                    if (textBoxTo.Text == "" || textBoxTo.Text == null)
                    {
                        MessageBox.Show(this, "Please enter a value to filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    ClassForValueStore.boolviewFilterTo = true;
                    ClassForValueStore.strviewFilterTo = textBoxTo.Text;
                }
                /* If Filter - Cc is checked */
                if (checkBoxCC.Checked == true)
                {
                    if (textBoxCC.Text == "" || textBoxCC.Text == null)
                    {
                        MessageBox.Show(this, "Please enter a value to filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    ClassForValueStore.boolviewFilterCC = true;
                    ClassForValueStore.strviewFilterCC = textBoxCC.Text;
                }
                /* If Filter - Bcc is checked */
                if (checkBoxBCC.Checked == true)
                {
                    if (textBoxBCC.Text == "" || textBoxBCC.Text == null)
                    {
                        MessageBox.Show(this, "Please enter a value to filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    ClassForValueStore.boolviewFilterBCC = true;
                    ClassForValueStore.strviewFilterBCC = textBoxBCC.Text;
                }
                /* If Filter - Subject is checked */
                if (checkBoxSubject.Checked == true)
                {
                    if (textBoxSubject.Text == "" || textBoxSubject.Text == null)
                    {
                        MessageBox.Show(this, "Please enter a value to filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    ClassForValueStore.boolviewFilterSubject = true;
                    ClassForValueStore.strviewFilterSubject = textBoxSubject.Text;
                }
                /* If Filter - Body is checked */
                if (checkBoxBody.Checked == true)
                {
                    if (textBoxBody.Text == "" || textBoxBody.Text == null)
                    {
                        MessageBox.Show(this, "Please enter a value to filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    ClassForValueStore.boolviewFilterBody = true;
                    ClassForValueStore.strviewFilterBody = textBoxBody.Text;
                }
                /* If Filter - Date is checked */
                if (checkBoxDate.Checked == true)
                {
                    if (checkBoxDTo.Checked == false && checkBoxDFrom.Checked == false)
                    {
                        MessageBox.Show(this, "Please check at least one date filter.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Each branch sets boolviewFilterDate and only the bound flags that were
                    // chosen. In a one-sided range, the other flag stays false from funToReset and
                    // its date stays at the reset time.
                    if (checkBoxDFrom.Checked == true && checkBoxDTo.Checked == true)
                    {
                        if (dateTimePickerFrom.Value.Date > dateTimePickerTo.Value.Date)
                        {
                            MessageBox.Show(this, "Please select a valid date range. ‘From’ date should be less than ‘To’ date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        ClassForValueStore.boolviewFilterDate = true;
                        ClassForValueStore.boolviewFilterDateTo = true;
                        ClassForValueStore.boolviewFilterDateFrom = true;
                        // The full picker values are stored, time of day included, even though the
                        // range check above compared only the day parts.
                        ClassForValueStore.dtViewFilterFrom = dateTimePickerFrom.Value;
                        ClassForValueStore.dtViewFilterTo = dateTimePickerTo.Value;
                    }
                    else if (checkBoxDFrom.Checked == true)
                    {
                        ClassForValueStore.boolviewFilterDate = true;
                        ClassForValueStore.boolviewFilterDateFrom = true;
                        ClassForValueStore.dtViewFilterFrom = dateTimePickerFrom.Value;
                    }
                    else
                    {
                        ClassForValueStore.boolviewFilterDate = true;
                        ClassForValueStore.boolviewFilterDateTo = true;
                        ClassForValueStore.dtViewFilterTo = dateTimePickerTo.Value;
                    }
                }
                /* If Filter - Read - Unread is checked */
                if (checkBoxUnread.Checked == true)
                {
                    // A ticked Read button stores Read. Every other state stores Unread, including
                    // the case where neither radio button is checked.
                    if (radioButtonRead.Checked)
                    {
                        ClassForValueStore.boolviewFilterReadUnread = true;
                        ClassForValueStore.boolviewFilterRead = true;
                        ClassForValueStore.boolviewFilterUnread = false;
                    }
                    else
                    {
                        ClassForValueStore.boolviewFilterReadUnread = true;
                        ClassForValueStore.boolviewFilterRead = false;
                        ClassForValueStore.boolviewFilterUnread = true;
                    }
                }
                /* If Filter - Attachment is checked */
                if (checkBoxAttachment.Checked == true)
                {
                    // A ticked Has Attachment button stores that choice. Every other state stores
                    // No Attachment.
                    if (radioButtonHasAttachment.Checked)
                    {
                        ClassForValueStore.boolviewFilterAttachment = true;
                        ClassForValueStore.boolviewFilterHasAttachment = true;
                        ClassForValueStore.boolviewFilterNoAttachment = false;
                    }
                    else
                    {
                        ClassForValueStore.boolviewFilterAttachment = true;
                        ClassForValueStore.boolviewFilterHasAttachment = false;
                        ClassForValueStore.boolviewFilterNoAttachment = true;
                    }
                }

                #endregion
                // No DialogResult is set here, so the outcome is carried by this flag and by the
                // "Applied" status. That status makes the next construction of this form restore
                // the values just stored.
                Kernel_Email_Converter.m_BoolFilter = true;                
                ClassForValueStore.M_FilterStatus = "Applied";
                this.Dispose();
            }
            catch (Exception)
            {
            }
        }

        private void checkBoxSubject_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSubject.Checked == true)
            {
                textBoxSubject.Enabled = true;
            }
            else
            {
                textBoxSubject.Enabled = false;
            }
        }

        private void checkBoxDTo_CheckedChanged(object sender, EventArgs e)
        {
            // The To picker follows its checkbox. Its value is kept while it is disabled, and
            // buttonFilter_Click reads it only while checkBoxDTo and checkBoxDate are both ticked.
            if (checkBoxDTo.Checked == true)
            {
                dateTimePickerTo.Enabled = true;
            }
            else
            {
                dateTimePickerTo.Enabled = false;
            }
        }

        private void checkBoxDFrom_CheckedChanged(object sender, EventArgs e)
        {
            // This mirrors checkBoxDTo_CheckedChanged for the From picker.
            if (checkBoxDFrom.Checked == true)
            {
                dateTimePickerFrom.Enabled = true;
            }
            else
            {
                dateTimePickerFrom.Enabled = false;
            }
        }

        private void checkBoxBody_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxBody.Checked == true)
            {
                textBoxBody.Enabled = true;
            }
            else
            {
                textBoxBody.Enabled = false;
            }
        }

        #endregion

        private void radioButtonRead_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps Read and Unread exclusive: checking one clears the other, including when
            // _SetValue sets Checked from code.
            if (radioButtonRead.Checked == true)
                this.radioButtonUnread.Checked = false;
        }

        private void radioButtonUnread_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonUnread.Checked == true)
                this.radioButtonRead.Checked = false;
        }

        private void radioButtonHasAttachment_CheckedChanged(object sender, EventArgs e)
        {
            // The attachment pair is kept exclusive the same way.
            if (radioButtonHasAttachment.Checked == true)
                this.radioButtonNoAttachment.Checked = false;
        }

        private void radioButtonNoAttachment_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNoAttachment.Checked == true)
                this.radioButtonHasAttachment.Checked = false;
        }

        private void FilterMailItem_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Only m_ResetFilter is raised; m_BoolFilter is not touched. funToReset writes "New"
            // again, so the next construction skips restoring and leaves Reset disabled.
            Kernel_Email_Converter.m_ResetFilter = true;            
            ClassForValueStore.M_FilterStatus = "New";
            funToReset();
            this.Dispose();
        }

        private void FilterMailItem_Load(object sender, EventArgs e)
        {
            try
            {
                var clientheight = this.ClientSize.Height;
                // 589 by 444 is the designer ClientSize and the size of panel3. With a client
                // height of 400, for example, AutoScroll with this minimum size adds a scrollbar
                // for the last 44 pixels, where Apply and Reset sit at y 399.
                if (clientheight < 444)
                {
                    this.AutoScroll = true;
                    this.AutoScrollMinSize = new Size(589, 444);
                    // Scrolling to the top-left puts the header and the first filter rows in view
                    // first.
                    this.VerticalScroll.Value = 0;
                    this.HorizontalScroll.Value = 0;
                }
            }
            catch (Exception EError)
            {
            }
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panel8_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void textBoxBody_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxSubject_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBoxBCC_TextChanged(object sender, EventArgs e)
        {
        }

        #region To Move Form

        /// <summary>
        /// True between MouseDown and MouseUp on panelHeader, and MouseMove moves the form only
        /// while it is set.
        /// </summary>
        bool m_mouseDown;
        /// <summary>
        /// The pointer position at the press, in panelHeader client coordinates. Subtracting it on
        /// each move keeps the same header point under the pointer.
        /// </summary>
        Point m_lastLocation;

        /// <summary>
        /// The primary-screen edge where GetTaskBarLocation infers the reserved area to be.
        /// </summary>
        private enum TaskBarLocation
        {
            TOP,
            BOTTOM,
            LEFT,
            RIGHT
        }

        /// <summary>
        /// Compares the primary screen's working area with its bounds. With 1920x1080 bounds and a
        /// 1920x1040 working area whose Top is 40, the result is TOP. A working area 1880 wide
        /// whose Left is 40 gives LEFT. Equal rectangles fall through to BOTTOM. The primary screen
        /// is used even if the form is on another monitor.
        /// </summary>
        private TaskBarLocation GetTaskBarLocation()
        {
            TaskBarLocation taskBarLocation = TaskBarLocation.BOTTOM;
            if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width)
            {
                if (Screen.PrimaryScreen.WorkingArea.Top > 0)
                {
                    taskBarLocation = TaskBarLocation.TOP;
                }
            }
            else
            {
                if (Screen.PrimaryScreen.WorkingArea.Left > 0)
                {
                    taskBarLocation = TaskBarLocation.LEFT;
                }
                else
                {
                    taskBarLocation = TaskBarLocation.RIGHT;
                }
            }
            return taskBarLocation;
        }

        private void panelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_mouseDown)
                {
                    TaskBarLocation taskBarLocation = GetTaskBarLocation();
                    if (taskBarLocation == TaskBarLocation.TOP)
                    {
                        // Location.Y + e.Y is roughly the pointer's screen Y. With a 40-pixel
                        // reserved area on top, a move is allowed only while that sum exceeds 50.
                        // Otherwise this event is skipped and the form stays where it is, without
                        // clamping.
                        int topAreaHeight = (Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height);
                        if (this.Location.Y + e.Y > topAreaHeight + 10)
                        {
                            // The new location is Location minus the grab point plus the pointer.
                            // A grab at (100,10) followed by a pointer at (130,12) in header
                            // coordinates shifts the form by (30,2).
                            this.Location = new Point(
                           (this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (taskBarLocation == TaskBarLocation.BOTTOM)
                    {
                        int bottomAreaHeight = (Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height);
                        // With 1080-pixel bounds and 40 pixels reserved, the pointer must stay
                        // above y 1030. With nothing reserved, the limit becomes Bounds.Height -
                        // 10.
                        if (this.Location.Y + e.Y < Screen.PrimaryScreen.Bounds.Height - (bottomAreaHeight + 10))
                        {
                            this.Location = new Point(
                           (this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (taskBarLocation == TaskBarLocation.LEFT)
                    {
                        int leftAreaWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        // This applies the TOP rule along X: with 40 pixels reserved on the left,
                        // the pointer's approximate screen X must exceed 50.
                        if (this.Location.X + e.X > leftAreaWidth + 10)
                        {
                            this.Location = new Point(
                          (this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else
                    {
                        int rightAreaWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        // With 1920-pixel-wide bounds and 40 pixels reserved on the right, the
                        // pointer's approximate screen X must stay below 1870.
                        if (this.Location.X + e.X < Screen.PrimaryScreen.Bounds.Width - (rightAreaWidth + 10))
                        {
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string sa = ex.Message;
            }
        }

        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Clearing the flag ends the drag, so later MouseMove events no longer move the
                // form.
                m_mouseDown = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = true;
                // Records the grab point that panelHeader_MouseMove subtracts on every move.
                m_lastLocation = e.Location;
                if (this.Cursor == Cursors.SizeAll)
                {
                    // Restores the default arrow if the form's cursor was SizeAll when the drag
                    // starts.
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                string sa = ex.Message;
            }
        }

        #endregion

        private void buttonCross_Click(object sender, EventArgs e)
        {
            // Closing this way leaves the stored filter, the status and both
            // Kernel_Email_Converter flags unchanged.
            this.Dispose();
        }

        private void buttonInfo1_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the information dialog closes, after which this form's
            // Activated handler runs again.
            DateFilterInformation filterInfo = new DateFilterInformation();
            filterInfo.ShowDialog();
        }

        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            // While the From bound is in use, its latest selectable value follows To, time of day
            // included, so From cannot be set after To. When From is disabled, its limit is
            // lifted.
            if (dateTimePickerFrom.Enabled == true)
            {
                dateTimePickerFrom.MaxDate = dateTimePickerTo.Value;
            }
            else
            {
                dateTimePickerFrom.MaxDate = DateTimePicker.MaximumDateTime;
            }
        }

        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            // This mirrors dateTimePickerTo_ValueChanged: To's earliest selectable value follows
            // From while To is enabled, and is lifted otherwise.
            if (dateTimePickerTo.Enabled == true)
            {
                dateTimePickerTo.MinDate = dateTimePickerFrom.Value;
            }
            else
            {
                dateTimePickerTo.MinDate = DateTimePicker.MinimumDateTime;
            }
        }

        private void FilterMailItem_Activated(object sender, EventArgs e)
        {
            try
            {
                // Runs on every activation. The text always comes from
                // CForLaunchUp.m_Universal_Name; only the width differs, 220 pixels when
                // m_bFreeVersion is set and 192 otherwise.
                if (CForLaunchUp.m_bFreeVersion)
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
            catch (Exception)
            { }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The container that owns toolTip1, released in Dispose(bool).
        /// </summary>
        private IContainer components = null;
        private CheckBox checkBoxFrom;
        private CheckBox checkBoxTo;
        private CheckBox checkBoxCC;
        private CheckBox checkBoxBCC;
        private CheckBox checkBoxUnread;
        private CheckBox checkBoxAttachment;
        private CheckBox checkBoxDate;
        private Panel panel1;
        private RadioButton radioButtonUnread;
        private RadioButton radioButtonRead;
        private Panel panel2;
        private RadioButton radioButtonNoAttachment;
        private RadioButton radioButtonHasAttachment;
        private DateTimePicker dateTimePickerFrom;
        private DateTimePicker dateTimePickerTo;
        private TextBox textBoxFrom;
        private TextBox textBoxTo;
        private TextBox textBoxCC;
        private TextBox textBoxBCC;
        private Button buttonFilter;
        private TextBox textBoxBody;
        private TextBox textBoxSubject;
        private CheckBox checkBoxBody;
        private CheckBox checkBoxSubject;
        /// <summary>
        /// checkBoxDFrom and checkBoxDTo sit in panel8 with the pickers, and are enabled only while
        /// checkBoxDate is ticked.
        /// </summary>
        private CheckBox checkBoxDFrom;
        private CheckBox checkBoxDTo;
        private Button buttonReset;
        private Panel panel3;
        private Panel panel8;
        private Panel panelHeader;
        private Button buttonCross;
        private Label label1;
        private Button buttonInfo1;
        private ToolTip toolTip1;

        /// <summary>
        /// The Apply, Reset and close buttons all call Dispose(), which reaches this method with
        /// disposing true and releases the components container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, positions them inside panel3, and wires every event handler above.
        /// All filter inputs and both date bound checkboxes start disabled, with Read and Has
        /// Attachment pre-checked. The form has no border or control box, so panelHeader's drag
        /// handlers and buttonCross stand in for a title bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FilterMailItem));
            this.checkBoxFrom = new CheckBox();
            this.checkBoxTo = new CheckBox();
            this.checkBoxCC = new CheckBox();
            this.checkBoxBCC = new CheckBox();
            this.checkBoxUnread = new CheckBox();
            this.checkBoxAttachment = new CheckBox();
            this.checkBoxDate = new CheckBox();
            this.panel1 = new Panel();
            this.radioButtonUnread = new RadioButton();
            this.radioButtonRead = new RadioButton();
            this.panel2 = new Panel();
            this.radioButtonNoAttachment = new RadioButton();
            this.radioButtonHasAttachment = new RadioButton();
            this.dateTimePickerFrom = new DateTimePicker();
            this.dateTimePickerTo = new DateTimePicker();
            this.textBoxFrom = new TextBox();
            this.textBoxTo = new TextBox();
            this.textBoxCC = new TextBox();
            this.textBoxBCC = new TextBox();
            this.buttonFilter = new Button();
            this.textBoxBody = new TextBox();
            this.textBoxSubject = new TextBox();
            this.checkBoxBody = new CheckBox();
            this.checkBoxSubject = new CheckBox();
            this.checkBoxDFrom = new CheckBox();
            this.checkBoxDTo = new CheckBox();
            this.buttonReset = new Button();
            this.panel3 = new Panel();
            this.buttonInfo1 = new Button();
            this.panelHeader = new Panel();
            this.buttonCross = new Button();
            this.label1 = new Label();
            this.panel8 = new Panel();
            this.toolTip1 = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxFrom
            // 
            this.checkBoxFrom.AutoSize = true;
            this.checkBoxFrom.Location = new Point(26, 56);
            this.checkBoxFrom.Name = "checkBoxFrom";
            this.checkBoxFrom.Size = new Size(58, 17);
            this.checkBoxFrom.TabIndex = 0;
            this.checkBoxFrom.Text = "From : ";
            this.checkBoxFrom.UseVisualStyleBackColor = true;
            this.checkBoxFrom.CheckedChanged += new EventHandler(this.checkBoxFrom_CheckedChanged);
            // 
            // checkBoxTo
            // 
            this.checkBoxTo.AutoSize = true;
            this.checkBoxTo.Location = new Point(26, 92);
            this.checkBoxTo.Name = "checkBoxTo";
            this.checkBoxTo.Size = new Size(48, 17);
            this.checkBoxTo.TabIndex = 1;
            this.checkBoxTo.Text = "To : ";
            this.checkBoxTo.UseVisualStyleBackColor = true;
            this.checkBoxTo.CheckedChanged += new EventHandler(this.checkBoxTo_CheckedChanged);
            // 
            // checkBoxCC
            // 
            this.checkBoxCC.AutoSize = true;
            this.checkBoxCC.Location = new Point(26, 128);
            this.checkBoxCC.Name = "checkBoxCC";
            this.checkBoxCC.Size = new Size(48, 17);
            this.checkBoxCC.TabIndex = 2;
            this.checkBoxCC.Text = "Cc : ";
            this.checkBoxCC.UseVisualStyleBackColor = true;
            this.checkBoxCC.CheckedChanged += new EventHandler(this.checkBoxCC_CheckedChanged);
            // 
            // checkBoxBCC
            // 
            this.checkBoxBCC.AutoSize = true;
            this.checkBoxBCC.Location = new Point(26, 165);
            this.checkBoxBCC.Name = "checkBoxBCC";
            this.checkBoxBCC.Size = new Size(54, 17);
            this.checkBoxBCC.TabIndex = 3;
            this.checkBoxBCC.Text = "Bcc : ";
            this.checkBoxBCC.UseVisualStyleBackColor = true;
            this.checkBoxBCC.CheckedChanged += new EventHandler(this.checkBoxBCC_CheckedChanged);
            // 
            // checkBoxUnread
            // 
            this.checkBoxUnread.AutoSize = true;
            this.checkBoxUnread.Location = new Point(27, 276);
            this.checkBoxUnread.Name = "checkBoxUnread";
            this.checkBoxUnread.Size = new Size(98, 17);
            this.checkBoxUnread.TabIndex = 4;
            this.checkBoxUnread.Text = "Read/Unread :";
            this.checkBoxUnread.UseVisualStyleBackColor = true;
            this.checkBoxUnread.CheckedChanged += new EventHandler(this.checkBoxUnread_CheckedChanged);
            // 
            // checkBoxAttachment
            // 
            this.checkBoxAttachment.AutoSize = true;
            this.checkBoxAttachment.Location = new Point(27, 318);
            this.checkBoxAttachment.Name = "checkBoxAttachment";
            this.checkBoxAttachment.Size = new Size(86, 17);
            this.checkBoxAttachment.TabIndex = 5;
            this.checkBoxAttachment.Text = "Attachment :";
            this.checkBoxAttachment.UseVisualStyleBackColor = true;
            this.checkBoxAttachment.CheckedChanged += new EventHandler(this.checkBoxAttachment_CheckedChanged);
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new Point(27, 362);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new Size(100, 17);
            this.checkBoxDate.TabIndex = 6;
            this.checkBoxDate.Text = "Creation Date : ";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            this.checkBoxDate.CheckedChanged += new EventHandler(this.checkBoxDate_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.radioButtonUnread);
            this.panel1.Controls.Add(this.radioButtonRead);
            this.panel1.Location = new Point(125, 269);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(435, 31);
            this.panel1.TabIndex = 7;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // radioButtonUnread
            // 
            this.radioButtonUnread.AutoSize = true;
            this.radioButtonUnread.Enabled = false;
            this.radioButtonUnread.Location = new Point(235, 7);
            this.radioButtonUnread.Name = "radioButtonUnread";
            this.radioButtonUnread.Size = new Size(60, 17);
            this.radioButtonUnread.TabIndex = 1;
            this.radioButtonUnread.Text = "Unread";
            this.radioButtonUnread.UseVisualStyleBackColor = true;
            this.radioButtonUnread.CheckedChanged += new EventHandler(this.radioButtonUnread_CheckedChanged);
            // 
            // radioButtonRead
            // 
            this.radioButtonRead.AutoSize = true;
            this.radioButtonRead.Checked = true;
            this.radioButtonRead.Enabled = false;
            this.radioButtonRead.Location = new Point(37, 7);
            this.radioButtonRead.Name = "radioButtonRead";
            this.radioButtonRead.Size = new Size(51, 17);
            this.radioButtonRead.TabIndex = 0;
            this.radioButtonRead.TabStop = true;
            this.radioButtonRead.Text = "Read";
            this.radioButtonRead.UseVisualStyleBackColor = true;
            this.radioButtonRead.CheckedChanged += new EventHandler(this.radioButtonRead_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.radioButtonNoAttachment);
            this.panel2.Controls.Add(this.radioButtonHasAttachment);
            this.panel2.Location = new Point(125, 311);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(435, 31);
            this.panel2.TabIndex = 8;
            this.panel2.Paint += new PaintEventHandler(this.panel2_Paint);
            // 
            // radioButtonNoAttachment
            // 
            this.radioButtonNoAttachment.AutoSize = true;
            this.radioButtonNoAttachment.Enabled = false;
            this.radioButtonNoAttachment.Location = new Point(235, 7);
            this.radioButtonNoAttachment.Name = "radioButtonNoAttachment";
            this.radioButtonNoAttachment.Size = new Size(116, 17);
            this.radioButtonNoAttachment.TabIndex = 1;
            this.radioButtonNoAttachment.Text = "Has no Attachment";
            this.radioButtonNoAttachment.UseVisualStyleBackColor = true;
            this.radioButtonNoAttachment.CheckedChanged += new EventHandler(this.radioButtonNoAttachment_CheckedChanged);
            // 
            // radioButtonHasAttachment
            // 
            this.radioButtonHasAttachment.AutoSize = true;
            this.radioButtonHasAttachment.Checked = true;
            this.radioButtonHasAttachment.Enabled = false;
            this.radioButtonHasAttachment.Location = new Point(37, 7);
            this.radioButtonHasAttachment.Name = "radioButtonHasAttachment";
            this.radioButtonHasAttachment.Size = new Size(101, 17);
            this.radioButtonHasAttachment.TabIndex = 0;
            this.radioButtonHasAttachment.TabStop = true;
            this.radioButtonHasAttachment.Text = "Has Attachment";
            this.radioButtonHasAttachment.UseVisualStyleBackColor = true;
            this.radioButtonHasAttachment.CheckedChanged += new EventHandler(this.radioButtonHasAttachment_CheckedChanged);
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Enabled = false;
            this.dateTimePickerFrom.Location = new Point(59, 5);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new Size(139, 20);
            this.dateTimePickerFrom.TabIndex = 9;
            this.dateTimePickerFrom.ValueChanged += new EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Enabled = false;
            this.dateTimePickerTo.Location = new Point(262, 5);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new Size(138, 20);
            this.dateTimePickerTo.TabIndex = 11;
            this.dateTimePickerTo.Value = new DateTime(2025, 9, 9, 14, 5, 28, 0);
            this.dateTimePickerTo.ValueChanged += new EventHandler(this.dateTimePickerTo_ValueChanged);
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Enabled = false;
            this.textBoxFrom.Location = new Point(125, 54);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(435, 20);
            this.textBoxFrom.TabIndex = 13;
            // 
            // textBoxTo
            // 
            this.textBoxTo.Enabled = false;
            this.textBoxTo.Location = new Point(125, 90);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new Size(435, 20);
            this.textBoxTo.TabIndex = 14;
            // 
            // textBoxCC
            // 
            this.textBoxCC.Enabled = false;
            this.textBoxCC.Location = new Point(125, 126);
            this.textBoxCC.Name = "textBoxCC";
            this.textBoxCC.Size = new Size(435, 20);
            this.textBoxCC.TabIndex = 15;
            // 
            // textBoxBCC
            // 
            this.textBoxBCC.Enabled = false;
            this.textBoxBCC.Location = new Point(125, 163);
            this.textBoxBCC.Name = "textBoxBCC";
            this.textBoxBCC.Size = new Size(435, 20);
            this.textBoxBCC.TabIndex = 16;
            this.textBoxBCC.TextChanged += new EventHandler(this.textBoxBCC_TextChanged);
            // 
            // buttonFilter
            // 
            this.buttonFilter.Location = new Point(217, 399);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new Size(75, 23);
            this.buttonFilter.TabIndex = 17;
            this.buttonFilter.Text = "Apply Filter";
            this.buttonFilter.UseVisualStyleBackColor = true;
            this.buttonFilter.Click += new EventHandler(this.buttonFilter_Click);
            // 
            // textBoxBody
            // 
            this.textBoxBody.Enabled = false;
            this.textBoxBody.Location = new Point(125, 234);
            this.textBoxBody.Name = "textBoxBody";
            this.textBoxBody.Size = new Size(435, 20);
            this.textBoxBody.TabIndex = 21;
            this.textBoxBody.TextChanged += new EventHandler(this.textBoxBody_TextChanged);
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Enabled = false;
            this.textBoxSubject.Location = new Point(125, 200);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new Size(435, 20);
            this.textBoxSubject.TabIndex = 20;
            this.textBoxSubject.TextChanged += new EventHandler(this.textBoxSubject_TextChanged);
            // 
            // checkBoxBody
            // 
            this.checkBoxBody.AutoSize = true;
            this.checkBoxBody.Location = new Point(26, 237);
            this.checkBoxBody.Name = "checkBoxBody";
            this.checkBoxBody.Size = new Size(59, 17);
            this.checkBoxBody.TabIndex = 19;
            this.checkBoxBody.Text = "Body : ";
            this.checkBoxBody.UseVisualStyleBackColor = true;
            this.checkBoxBody.CheckedChanged += new EventHandler(this.checkBoxBody_CheckedChanged);
            // 
            // checkBoxSubject
            // 
            this.checkBoxSubject.AutoSize = true;
            this.checkBoxSubject.Location = new Point(26, 203);
            this.checkBoxSubject.Name = "checkBoxSubject";
            this.checkBoxSubject.Size = new Size(71, 17);
            this.checkBoxSubject.TabIndex = 18;
            this.checkBoxSubject.Text = "Subject : ";
            this.checkBoxSubject.UseVisualStyleBackColor = true;
            this.checkBoxSubject.CheckedChanged += new EventHandler(this.checkBoxSubject_CheckedChanged);
            // 
            // checkBoxDFrom
            // 
            this.checkBoxDFrom.Enabled = false;
            this.checkBoxDFrom.Location = new Point(8, 7);
            this.checkBoxDFrom.Name = "checkBoxDFrom";
            this.checkBoxDFrom.Size = new Size(58, 17);
            this.checkBoxDFrom.TabIndex = 22;
            this.checkBoxDFrom.Text = "From : ";
            this.checkBoxDFrom.UseVisualStyleBackColor = true;
            this.checkBoxDFrom.CheckedChanged += new EventHandler(this.checkBoxDFrom_CheckedChanged);
            // 
            // checkBoxDTo
            // 
            this.checkBoxDTo.Enabled = false;
            this.checkBoxDTo.Location = new Point(225, 7);
            this.checkBoxDTo.Name = "checkBoxDTo";
            this.checkBoxDTo.Size = new Size(43, 17);
            this.checkBoxDTo.TabIndex = 23;
            this.checkBoxDTo.Text = "To:";
            this.checkBoxDTo.UseVisualStyleBackColor = true;
            this.checkBoxDTo.CheckedChanged += new EventHandler(this.checkBoxDTo_CheckedChanged);
            // 
            // buttonReset
            // 
            this.buttonReset.Enabled = false;
            this.buttonReset.Location = new Point(315, 399);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new Size(75, 23);
            this.buttonReset.TabIndex = 24;
            this.buttonReset.Text = "Reset Filter";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new EventHandler(this.buttonReset_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.White;
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.buttonInfo1);
            this.panel3.Controls.Add(this.panelHeader);
            this.panel3.Controls.Add(this.panel8);
            this.panel3.Controls.Add(this.checkBoxFrom);
            this.panel3.Controls.Add(this.buttonReset);
            this.panel3.Controls.Add(this.checkBoxTo);
            this.panel3.Controls.Add(this.checkBoxCC);
            this.panel3.Controls.Add(this.checkBoxBCC);
            this.panel3.Controls.Add(this.textBoxBody);
            this.panel3.Controls.Add(this.checkBoxUnread);
            this.panel3.Controls.Add(this.textBoxSubject);
            this.panel3.Controls.Add(this.checkBoxAttachment);
            this.panel3.Controls.Add(this.checkBoxBody);
            this.panel3.Controls.Add(this.checkBoxDate);
            this.panel3.Controls.Add(this.checkBoxSubject);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.buttonFilter);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.textBoxBCC);
            this.panel3.Controls.Add(this.textBoxCC);
            this.panel3.Controls.Add(this.textBoxTo);
            this.panel3.Controls.Add(this.textBoxFrom);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(589, 444);
            this.panel3.TabIndex = 25;
            this.panel3.Paint += new PaintEventHandler(this.panel3_Paint);
            // 
            // buttonInfo1
            // 
            this.buttonInfo1.FlatAppearance.BorderColor = Color.White;
            this.buttonInfo1.FlatAppearance.BorderSize = 0;
            this.buttonInfo1.FlatStyle = FlatStyle.Flat;
            this.buttonInfo1.Image = ((Image)(resources.GetObject("buttonInfo1.Image")));
            this.buttonInfo1.ImageAlign = ContentAlignment.MiddleRight;
            this.buttonInfo1.Location = new Point(537, 358);
            this.buttonInfo1.Name = "buttonInfo1";
            this.buttonInfo1.Size = new Size(26, 23);
            this.buttonInfo1.TabIndex = 42;
            this.buttonInfo1.UseVisualStyleBackColor = true;
            this.buttonInfo1.Click += new EventHandler(this.buttonInfo1_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = Color.FromArgb(16, 110, 190);
            this.panelHeader.Controls.Add(this.buttonCross);
            this.panelHeader.Controls.Add(this.label1);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.ForeColor = Color.White;
            this.panelHeader.Location = new Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new Size(587, 34);
            this.panelHeader.TabIndex = 41;
            this.panelHeader.MouseDown += new MouseEventHandler(this.panelHeader_MouseDown);
            this.panelHeader.MouseMove += new MouseEventHandler(this.panelHeader_MouseMove);
            this.panelHeader.MouseUp += new MouseEventHandler(this.panelHeader_MouseUp);
            // 
            // buttonCross
            // 
            this.buttonCross.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.buttonCross.BackColor = Color.FromArgb(16, 110, 190);
            this.buttonCross.FlatAppearance.BorderColor = Color.FromArgb(16, 110, 190);
            this.buttonCross.FlatAppearance.BorderSize = 0;
            this.buttonCross.FlatAppearance.MouseOverBackColor = Color.Red;
            this.buttonCross.FlatStyle = FlatStyle.Flat;
            this.buttonCross.Font = new Font("Segoe UI Symbol", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonCross.Location = new Point(541, -1);
            this.buttonCross.Name = "buttonCross";
            this.buttonCross.Size = new Size(46, 34);
            this.buttonCross.TabIndex = 3;
            this.buttonCross.Text = "⨯";
            this.toolTip1.SetToolTip(this.buttonCross, "Close");
            this.buttonCross.UseVisualStyleBackColor = false;
            this.buttonCross.Click += new EventHandler(this.buttonCross_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Image = ((Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = ContentAlignment.MiddleLeft;
            this.label1.Location = new Point(7, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(220, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Obveza Free PST Converter";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel8
            // 
            this.panel8.BorderStyle = BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.dateTimePickerTo);
            this.panel8.Controls.Add(this.checkBoxDTo);
            this.panel8.Controls.Add(this.dateTimePickerFrom);
            this.panel8.Controls.Add(this.checkBoxDFrom);
            this.panel8.Location = new Point(125, 355);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(410, 31);
            this.panel8.TabIndex = 25;
            this.panel8.Paint += new PaintEventHandler(this.panel8_Paint);
            // 
            // FilterMailItem
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(589, 444);
            this.ControlBox = false;
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterMailItem";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Filter Options:";
            this.Activated += new EventHandler(this.FilterMailItem_Activated);
            this.FormClosing += new FormClosingEventHandler(this.FilterMailItem_FormClosing);
            this.Load += new EventHandler(this.FilterMailItem_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelHeader.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
