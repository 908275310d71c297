/*
 * Sets up the paging choice the viewer applies after this dialog closes. The constructor clears
 * the four choice flags. On load, the spinners are bounded by the folder's item count and the
 * current page size. OK checks a range choice and then records only the chosen radio button's
 * values, plus its flag. It sets m_ViewCustomRange last and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// Lets the user pick an item range, a page size or a page of the viewed folder. The choice is
    /// left in the main form's m_View* statics, which buttonCustomRange_Click reads after the
    /// dialog closes; m_ViewCustomRange stays false when it is cancelled.
    /// </summary>
    public partial class PreviewCustomRange : Form
    {
        public string ViewFolderCount { get; set; }

        public PreviewCustomRange()
        {
            InitializeComponent();
            // The flags are cleared on every construction, so a dialog closed by Cancel or the
            // title bar leaves no choice left over from an earlier opening.
            Kernel_Email_Converter.m_ViewCustomRange = false;
            Kernel_Email_Converter.m_ViewCustomRangeStart = false;
            Kernel_Email_Converter.m_ViewCustomBucketChange = false;
            Kernel_Email_Converter.m_ViewCustomPageChange = false;
        }

        private void PreviewCustomRange_Load(object sender, EventArgs e)
        {
            // Math.Max keeps each spinner's maximum at 1 or more for an empty folder. A null count
            // converts to 0 and so becomes 1, while text that is not a number throws here.
            int iCount = Math.Max(1, Convert.ToInt32(ViewFolderCount));
            labelCount.Text = "Items in folder: " + ViewFolderCount;
            numericUpDownFrom.Maximum = iCount;
            numericUpDownTo.Maximum = iCount;
            numericUpDownTo.Value = iCount;
            numericUpDownBucketSize.Value = Kernel_Email_Converter.m_ViewBucketSize;
            // This is ceiling division, so a last partial page still counts: 250 items with a page
            // size of 100 gives (250 + 99) / 100 = 3 pages.
            numericUpDownBucket.Maximum = (iCount + Kernel_Email_Converter.m_ViewBucketSize - 1) / Kernel_Email_Converter.m_ViewBucketSize;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (radioButtonRange.Checked)
            {
                // On a bad range the early return keeps the dialog open and leaves every flag
                // false.
                if (numericUpDownFrom.Value > numericUpDownTo.Value)
                {
                    MessageBox.Show(this, "Please select a valid range. 'From' should not be more than 'To'.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Kernel_Email_Converter.m_ViewCustomRangeStart = true;
                // From is 1-based on screen and becomes a 0-based start, while To is stored
                // unchanged: From 1, To 50 gives m_ViewStart 0 and m_ViewEnd 50.
                Kernel_Email_Converter.m_ViewStart = (int)numericUpDownFrom.Value - 1;
                Kernel_Email_Converter.m_ViewEnd = (int)numericUpDownTo.Value;
            }
            else if (radioButtonBucketSize.Checked)
            {
                Kernel_Email_Converter.m_ViewCustomBucketChange = true;
                Kernel_Email_Converter.m_ViewBucketSize = (int)numericUpDownBucketSize.Value;
            }
            else
            {
                // Whenever neither of the first two radio buttons is checked, the choice is taken
                // as a page number.
                Kernel_Email_Converter.m_ViewCustomPageChange = true;
                Kernel_Email_Converter.m_ViewBucket = (int)numericUpDownBucket.Value;
            }
            Kernel_Email_Converter.m_ViewCustomRange = true;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
