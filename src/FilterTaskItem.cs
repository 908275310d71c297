/*
 * Fills the task-folder filter dialog from the values held in ClassForValueStore, lets the user
 * edit them and, on Filter, checks the input and writes every control back to that store before
 * closing. The constructor and buttonFilter_Click mirror each other: each stored flag pairs with
 * one checkbox, and each two-way combo is stored as one bool for index 0 and a counterpart bool
 * for index 1. M_FilterStatus links the two. Filter sets it to "Applied", and any value other than
 * "New" makes the next instance restore the stored values. Reset and Cancel copy no control values
 * into the store.
 */
using System;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// Filter dialog for task folders. It writes the ClassForValueStore fields
    /// FunToCheckFilterTaskItemPST reads (From is the owner, ReadUnread with Unread the assigned tasks,
    /// SDate/EDate the start and due dates) and sets Kernel_Email_Converter.m_BoolFilter or
    /// m_ResetFilter, as FilterMailItem does for mails.
    /// </summary>
    public partial class FilterTaskItem : Form
    {
        public FilterTaskItem()
        {
            InitializeComponent();
            // Defaults for a fresh dialog: each combo starts on its first entry, and the three
            // From pickers start a week back, so a dialog opened on the 15th shows the 8th; the To
            // pickers are not set here.
            comboBoxAssigned.SelectedIndex = 0;
            comboBoxRecurrence.SelectedIndex = 0;
            comboBoxAttachment.SelectedIndex = 0;
            dateTimePickerDateFrom.Value = DateTime.Now.AddDays(-7);
            dateTimePickerStartFrom.Value = DateTime.Now.AddDays(-7);
            dateTimePickerEndFrom.Value = DateTime.Now.AddDays(-7);
            // Any status other than "New" restores the last stored filter over the defaults above;
            // string.Equals compares exactly and case-sensitively.
            if (!(ClassForValueStore.M_FilterStatus.Equals("New")))
            {
                checkBoxOwner.Checked = ClassForValueStore.boolviewFilterFrom;
                textBoxOwner.Text = ClassForValueStore.strviewFilterFrom;
                checkBoxSubject.Checked = ClassForValueStore.boolviewFilterSubject;
                textBoxSubject.Text = ClassForValueStore.strviewFilterSubject;
                checkBoxBody.Checked = ClassForValueStore.boolviewFilterBody;
                textBoxBody.Text = ClassForValueStore.strviewFilterBody;
                checkBoxAssigned.Checked = ClassForValueStore.boolviewFilterReadUnread;
                // Only the index-0 flag is read back: true selects index 0 and false selects index
                // 1, so the counterpart flags such as boolviewFilterRead play no part in
                // restoring.
                comboBoxAssigned.SelectedIndex = ClassForValueStore.boolviewFilterUnread ? 0 : 1;
                checkBoxRecurrence.Checked = ClassForValueStore.boolviewFilterReccurence;
                comboBoxRecurrence.SelectedIndex = ClassForValueStore.boolviewFilterRecursive ? 0 : 1;
                checkBoxAttachment.Checked = ClassForValueStore.boolviewFilterAttachment;
                comboBoxAttachment.SelectedIndex = ClassForValueStore.boolviewFilterHasAttachment ? 0 : 1;
                checkBoxDateFrom.Checked = ClassForValueStore.boolviewFilterDateFrom;
                checkBoxDateTo.Checked = ClassForValueStore.boolviewFilterDateTo;
                dateTimePickerDateFrom.Value = ClassForValueStore.dtViewFilterFrom;
                dateTimePickerDateTo.Value = ClassForValueStore.dtViewFilterTo;
                checkBoxStartFrom.Checked = ClassForValueStore.boolviewFilterSDateFrom;
                checkBoxStartTo.Checked = ClassForValueStore.boolviewFilterSDateTo;
                dateTimePickerStartFrom.Value = ClassForValueStore.dtViewFilterSDFrom;
                dateTimePickerStartTo.Value = ClassForValueStore.dtViewFilterSDTo;
                checkBoxEndFrom.Checked = ClassForValueStore.boolviewFilterEDateFrom;
                checkBoxEndTo.Checked = ClassForValueStore.boolviewFilterEDateTo;
                dateTimePickerEndFrom.Value = ClassForValueStore.dtViewFilterEDFrom;
                dateTimePickerEndTo.Value = ClassForValueStore.dtViewFilterEDTo;
                // Reset is enabled only when a status other than "New" caused the restore above.
                buttonReset.Enabled = true;
            }
        }

        private void buttonFilter_Click(object sender, EventArgs e)
        {
            // At least one of the twelve checkboxes must be ticked; otherwise nothing is stored
            // and the dialog stays open.
            if (!(checkBoxOwner.Checked || checkBoxSubject.Checked || checkBoxBody.Checked || checkBoxAssigned.Checked || checkBoxRecurrence.Checked || checkBoxAttachment.Checked || checkBoxDateFrom.Checked || checkBoxDateTo.Checked || checkBoxStartFrom.Checked || checkBoxStartTo.Checked || checkBoxEndFrom.Checked || checkBoxEndTo.Checked))
            {
                MessageBox.Show(this, "Please select at least one filter to apply.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // A range is checked only when both of its ends are ticked, and only by calendar date:
            // From 10 March 18:00 with To 10 March 09:00 passes because the dates are equal. The
            // start and due ranges below follow the same rule.
            if (checkBoxDateFrom.Checked && checkBoxDateTo.Checked && dateTimePickerDateFrom.Value.Date > dateTimePickerDateTo.Value.Date)
            {
                MessageBox.Show(this, "Please select a valid date range. 'From' date should be less than 'To' date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (checkBoxStartFrom.Checked && checkBoxStartTo.Checked && dateTimePickerStartFrom.Value.Date > dateTimePickerStartTo.Value.Date)
            {
                MessageBox.Show(this, "Please select a valid date range. 'From' date should be less than 'To' date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (checkBoxEndFrom.Checked && checkBoxEndTo.Checked && dateTimePickerEndFrom.Value.Date > dateTimePickerEndTo.Value.Date)
            {
                MessageBox.Show(this, "Please select a valid date range. 'From' date should be less than 'To' date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Validation has passed, so every control is copied to the store, including texts and
            // dates whose checkbox is unticked; a reopened dialog can then show them again.
            ClassForValueStore.boolviewFilterFrom = checkBoxOwner.Checked;
            ClassForValueStore.strviewFilterFrom = textBoxOwner.Text;
            ClassForValueStore.boolviewFilterSubject = checkBoxSubject.Checked;
            ClassForValueStore.strviewFilterSubject = textBoxSubject.Text;
            ClassForValueStore.boolviewFilterBody = checkBoxBody.Checked;
            ClassForValueStore.strviewFilterBody = textBoxBody.Text;
            ClassForValueStore.boolviewFilterReadUnread = checkBoxAssigned.Checked;
            // Each combo is stored twice: index 0 sets boolviewFilterUnread and index 1 sets
            // boolviewFilterRead, so exactly one is true, while a SelectedIndex of -1 would leave
            // both false.
            ClassForValueStore.boolviewFilterUnread = comboBoxAssigned.SelectedIndex == 0;
            ClassForValueStore.boolviewFilterRead = comboBoxAssigned.SelectedIndex == 1;
            ClassForValueStore.boolviewFilterReccurence = checkBoxRecurrence.Checked;
            ClassForValueStore.boolviewFilterRecursive = comboBoxRecurrence.SelectedIndex == 0;
            ClassForValueStore.boolviewFilterNRecursive = comboBoxRecurrence.SelectedIndex == 1;
            ClassForValueStore.boolviewFilterAttachment = checkBoxAttachment.Checked;
            ClassForValueStore.boolviewFilterHasAttachment = comboBoxAttachment.SelectedIndex == 0;
            ClassForValueStore.boolviewFilterNoAttachment = comboBoxAttachment.SelectedIndex == 1;
            // The range flag is true when either end is ticked, which allows open ranges: with
            // only From ticked, boolviewFilterDate and boolviewFilterDateFrom are true and
            // boolviewFilterDateTo is false.
            ClassForValueStore.boolviewFilterDate = checkBoxDateFrom.Checked || checkBoxDateTo.Checked;
            ClassForValueStore.boolviewFilterDateFrom = checkBoxDateFrom.Checked;
            ClassForValueStore.boolviewFilterDateTo = checkBoxDateTo.Checked;
            ClassForValueStore.dtViewFilterFrom = dateTimePickerDateFrom.Value;
            ClassForValueStore.dtViewFilterTo = dateTimePickerDateTo.Value;
            ClassForValueStore.boolviewFilterSDate = checkBoxStartFrom.Checked || checkBoxStartTo.Checked;
            ClassForValueStore.boolviewFilterSDateFrom = checkBoxStartFrom.Checked;
            ClassForValueStore.boolviewFilterSDateTo = checkBoxStartTo.Checked;
            ClassForValueStore.dtViewFilterSDFrom = dateTimePickerStartFrom.Value;
            ClassForValueStore.dtViewFilterSDTo = dateTimePickerStartTo.Value;
            ClassForValueStore.boolviewFilterEDate = checkBoxEndFrom.Checked || checkBoxEndTo.Checked;
            ClassForValueStore.boolviewFilterEDateFrom = checkBoxEndFrom.Checked;
            ClassForValueStore.boolviewFilterEDateTo = checkBoxEndTo.Checked;
            ClassForValueStore.dtViewFilterEDFrom = dateTimePickerEndFrom.Value;
            ClassForValueStore.dtViewFilterEDTo = dateTimePickerEndTo.Value;
            // Set after every value is stored; "Applied" makes the next dialog restore these
            // values instead of the defaults.
            Kernel_Email_Converter.m_BoolFilter = true;
            ClassForValueStore.M_FilterStatus = "Applied";
            Close();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // The flag is raised before FilterMailItem.funToReset runs, and no control value is
            // copied into the store.
            Kernel_Email_Converter.m_ResetFilter = true;
            FilterMailItem.funToReset();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching the store or either Kernel_Email_Converter flag, so any
            // earlier filter stays as it was.
            Close();
        }
    }
}
