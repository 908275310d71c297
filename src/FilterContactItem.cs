/*
 * Contact-folder filter form with six text criteria, an attachment choice and one date range, all
 * kept in the shared ClassForValueStore fields. The constructor preselects "Has attachment" and
 * sets the From date to seven days back. Unless M_FilterStatus is "New", it then restores the
 * stored values and enables Reset. Apply checks that something is ticked and that the range is
 * ordered, writes every control into the store, raises m_BoolFilter and sets the status to
 * "Applied". Enter triggers Apply and Esc triggers Cancel through the form's AcceptButton and
 * CancelButton.
 */
using System;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// Filter dialog for contact folders. It writes the ClassForValueStore fields
    /// FunToCheckFilterContactItemPST reads (From is the name, To the address, CC the e-mail, BCC the
    /// phone, Subject the job title, Body the company) and sets Kernel_Email_Converter.m_BoolFilter or
    /// m_ResetFilter, as FilterMailItem does for mails.
    /// </summary>
    public partial class FilterContactItem : Form
    {
        public FilterContactItem()
        {
            InitializeComponent();
            // In the designer's list, index 0 is "Has attachment" and index 1 is "No attachment".
            comboBoxAttachment.SelectedIndex = 0;
            // Only the From picker gets a default, seven days before the current time.
            dateTimePickerDateFrom.Value = DateTime.Now.AddDays(-7);
            // Reset starts disabled in the designer and is enabled only on this restore path.
            if (!(ClassForValueStore.M_FilterStatus.Equals("New")))
            {
                checkBoxName.Checked = ClassForValueStore.boolviewFilterFrom;
                textBoxName.Text = ClassForValueStore.strviewFilterFrom;
                checkBoxAddress.Checked = ClassForValueStore.boolviewFilterTo;
                textBoxAddress.Text = ClassForValueStore.strviewFilterTo;
                checkBoxEmail.Checked = ClassForValueStore.boolviewFilterCC;
                textBoxEmail.Text = ClassForValueStore.strviewFilterCC;
                checkBoxPhone.Checked = ClassForValueStore.boolviewFilterBCC;
                textBoxPhone.Text = ClassForValueStore.strviewFilterBCC;
                checkBoxJobTitle.Checked = ClassForValueStore.boolviewFilterSubject;
                textBoxJobTitle.Text = ClassForValueStore.strviewFilterSubject;
                checkBoxCompany.Checked = ClassForValueStore.boolviewFilterBody;
                textBoxCompany.Text = ClassForValueStore.strviewFilterBody;
                checkBoxAttachment.Checked = ClassForValueStore.boolviewFilterAttachment;
                // A stored true restores "Has attachment" and false restores "No attachment"; the
                // NoAttachment flag is not consulted.
                comboBoxAttachment.SelectedIndex = ClassForValueStore.boolviewFilterHasAttachment ? 0 : 1;
                checkBoxDateFrom.Checked = ClassForValueStore.boolviewFilterDateFrom;
                checkBoxDateTo.Checked = ClassForValueStore.boolviewFilterDateTo;
                dateTimePickerDateFrom.Value = ClassForValueStore.dtViewFilterFrom;
                dateTimePickerDateTo.Value = ClassForValueStore.dtViewFilterTo;
                buttonReset.Enabled = true;
            }
        }

        private void buttonFilter_Click(object sender, EventArgs e)
        {
            // There are nine checkboxes; with none ticked, a message is shown and the store is
            // left unchanged.
            if (!(checkBoxName.Checked || checkBoxAddress.Checked || checkBoxEmail.Checked || checkBoxPhone.Checked || checkBoxJobTitle.Checked || checkBoxCompany.Checked || checkBoxAttachment.Checked || checkBoxDateFrom.Checked || checkBoxDateTo.Checked))
            {
                MessageBox.Show(this, "Please select at least one filter to apply.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The ends are compared by date only, so a From later in the day than a To on the same
            // date passes. The check runs only when both ends are ticked.
            if (checkBoxDateFrom.Checked && checkBoxDateTo.Checked && dateTimePickerDateFrom.Value.Date > dateTimePickerDateTo.Value.Date)
            {
                MessageBox.Show(this, "Please select a valid date range. 'From' date should be less than 'To' date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Unticked criteria still save their text and dates, so these reappear on the next
            // restore.
            ClassForValueStore.boolviewFilterFrom = checkBoxName.Checked;
            ClassForValueStore.strviewFilterFrom = textBoxName.Text;
            ClassForValueStore.boolviewFilterTo = checkBoxAddress.Checked;
            ClassForValueStore.strviewFilterTo = textBoxAddress.Text;
            ClassForValueStore.boolviewFilterCC = checkBoxEmail.Checked;
            ClassForValueStore.strviewFilterCC = textBoxEmail.Text;
            ClassForValueStore.boolviewFilterBCC = checkBoxPhone.Checked;
            ClassForValueStore.strviewFilterBCC = textBoxPhone.Text;
            ClassForValueStore.boolviewFilterSubject = checkBoxJobTitle.Checked;
            ClassForValueStore.strviewFilterSubject = textBoxJobTitle.Text;
            ClassForValueStore.boolviewFilterBody = checkBoxCompany.Checked;
            ClassForValueStore.strviewFilterBody = textBoxCompany.Text;
            ClassForValueStore.boolviewFilterAttachment = checkBoxAttachment.Checked;
            // For index 0 or 1, exactly one of the two flags is true.
            ClassForValueStore.boolviewFilterHasAttachment = comboBoxAttachment.SelectedIndex == 0;
            ClassForValueStore.boolviewFilterNoAttachment = comboBoxAttachment.SelectedIndex == 1;
            // The summary flag is true if either end is ticked; for example, "to" alone yields
            // Date true, DateFrom false and DateTo true.
            ClassForValueStore.boolviewFilterDate = checkBoxDateFrom.Checked || checkBoxDateTo.Checked;
            ClassForValueStore.boolviewFilterDateFrom = checkBoxDateFrom.Checked;
            ClassForValueStore.boolviewFilterDateTo = checkBoxDateTo.Checked;
            ClassForValueStore.dtViewFilterFrom = dateTimePickerDateFrom.Value;
            ClassForValueStore.dtViewFilterTo = dateTimePickerDateTo.Value;
            // These are set after every field is written; "Applied" makes the next constructor
            // call take the restore path.
            Kernel_Email_Converter.m_BoolFilter = true;
            ClassForValueStore.M_FilterStatus = "Applied";
            Close();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // No control values are stored; the reset flag is raised and FilterMailItem.funToReset
            // handles the rest before closing.
            Kernel_Email_Converter.m_ResetFilter = true;
            FilterMailItem.funToReset();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing here changes no stored value or flag.
            Close();
        }
    }
}
