/*
 * Shows a licence summary window. On load it reloads the usage values, then fills the labels with
 * the allowed and used amounts of either the free or the activated licence and lists the used file
 * names. The header panel's three mouse handlers share a pressed flag and a grab point so that
 * dragging the header moves the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// Licence details: the edition, what its licence allows and what has been used of it, read
    /// anew from the usage record the engines write.
    /// </summary>
    public partial class License_Information1 : Form
    {
        /// <summary>
        /// Set by MouseDown and cleared by MouseUp; MouseMove moves the window only while it is
        /// set.
        /// </summary>
        bool m_mouseDown;
        /// <summary>
        /// Cursor position inside the header at grab time, in header client coordinates.
        /// </summary>
        Point m_lastLocation;

        public License_Information1()
        {
            InitializeComponent();
        }

        private void License_Information1_Load(object sender, EventArgs e)
        {
            try
            {
                // Free and expired runs count against the free record, as the licence checks do.
                bool bFree = CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion;
                // Called before any label is filled, with the same free-or-expired choice that the
                // branch below uses.
                Kernel_Email_Converter.funToReloadUsedValues(bFree);
                labelEdition.Text = CForLaunchUp.m_Universal_Name;
                // Expired is tested first, so a run with both flags set shows "Expired".
                labelLicence.Text = CForLaunchUp.m_bExpiredVersion ? "Expired" : (CForLaunchUp.m_bFreeVersion ? "Free (not activated)" : "Activated");
                if (bFree)
                {
                    labelFilesAllowed.Text = "1";
                    labelSizeAllowed.Text = "500 MB (one file)";
                    labelFilesUsed.Text = CForLaunchUp.m_UsedFilesFree.Count.ToString();
                    labelSizeUsed.Text = funToSizeText(CForLaunchUp.m_UsedSizeFree);
                    listBoxFiles.Items.AddRange(CForLaunchUp.m_UsedFilesNameFree.ToArray());
                }
                else
                {
                    labelFilesAllowed.Text = CForLaunchUp.m_nTotalFile.ToString();
                    labelSizeAllowed.Text = CForLaunchUp.m_nTotalSize + " GB";
                    labelFilesUsed.Text = CForLaunchUp.m_UsedFiles.Count.ToString();
                    labelSizeUsed.Text = funToSizeText(CForLaunchUp.m_UsedSize);
                    listBoxFiles.Items.AddRange(CForLaunchUp.m_UsedFilesNames.ToArray());
                }
            }
            catch (Exception ex)
            {
                // A failure shows its message and keeps whatever labels were already filled; the
                // window stays open.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Bytes in the largest whole unit, e.g. 1572864 -> "1.50 MB (1572864 bytes)".
        /// </summary>
        private static string funToSizeText(long lBytes)
        {
            string[] units = { "KB", "MB", "GB" };
            double dSize = lBytes;
            string strUnit = "bytes";
            // Divides while a larger unit remains, e.g. 1536 becomes 1.5 with "KB". The loop stops
            // at GB, so 2 TB shows as "2048.00 GB".
            for (int i = 0; i < units.Length && dSize >= 1024; i++)
            {
                dSize /= 1024;
                strUnit = units[i];
            }
            // Below 1024 the loop never runs, so 500 gives "500 bytes" with no decimals.
            return lBytes < 1024 ? lBytes + " bytes" : dSize.ToString("0.00") + " " + strUnit + " (" + lBytes + " bytes)";
        }

        private void buttonCross_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void License_Information1_Activated(object sender, EventArgs e)
        {
            label1.Text = CForLaunchUp.m_Universal_Name;
        }

        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            m_mouseDown = true;
            m_lastLocation = e.Location;
        }

        private void panelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_mouseDown)
            {
                // e.X is relative to the header, which moves with the window, so adding its offset
                // from the grab point keeps that point under the cursor.
                this.Location = new Point(this.Location.X - m_lastLocation.X + e.X, this.Location.Y - m_lastLocation.Y + e.Y);
            }
        }

        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            m_mouseDown = false;
        }
    }
}
