/*
 * Takes a licence key, has LicenseServer.funToVerifyKey check its trimmed text, and on success has
 * CForLaunchUp re-read the launch state before closing; the dialog itself sets no edition fields.
 * Its labels show CForLaunchUp.m_Universal_Name, and the header drag works as in About.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// The Register dialog: takes a licence key and has the licence server verify it. Nothing here
    /// sets the edition; only CForLaunchUp decides it from the stored licence data.
    /// </summary>
    public partial class Activation : Form
    {
        bool m_mouseDown;
        Point m_lastLocation;

        public Activation()
        {
            InitializeComponent();
            // Set once here; unlike label1, this text is not refreshed on activation, so it keeps
            // the name from when the dialog was built.
            labelEdition.Text = "Current edition: " + CForLaunchUp.m_Universal_Name;
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            try
            {
                string strKey = textBoxKey.Text.Trim();
                // Trimming first means a key of only spaces counts as empty and never reaches the
                // server check.
                if (strKey.Equals(""))
                {
                    MessageBox.Show(this, "Please enter the licence key.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    textBoxKey.Focus();
                    return;
                }
                // On refusal the status text is set, the key is selected for retyping and the
                // dialog stays open.
                if (!LicenseServer.funToVerifyKey(strKey))
                {
                    labelStatus.Text = "The licence key was not accepted.";
                    MessageBox.Show(this, "The licence key could not be verified.\nThe program stays " + CForLaunchUp.m_Universal_Name + ".", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBoxKey.SelectAll();
                    textBoxKey.Focus();
                    return;
                }
                // CForLaunchUp alone decides the edition, from the stored licence data.
                CForLaunchUp.funToReadLaunchState();
                // Closing comes after the state re-read, so an exception there skips the close and
                // reaches the catch below.
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception from the server check or the state read is shown as an error box
                // and leaves the dialog open for another try.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonCross_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Activation_Activated(object sender, EventArgs e)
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
                this.Location = new Point(this.Location.X - m_lastLocation.X + e.X, this.Location.Y - m_lastLocation.Y + e.Y);
            }
        }

        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            m_mouseDown = false;
        }
    }
}
