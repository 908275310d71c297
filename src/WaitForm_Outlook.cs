using System;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// The modal wait window shown while a folder's items load (4) or a chosen range loads (7).
    /// Stop sets m_stop, which the loading loops read; they then end and close this window through
    /// Invoke. As with WaitForm, the handle is made in the constructor and a Close that comes
    /// before the window is shown is carried out as soon as it is shown.
    /// </summary>
    public partial class WaitForm_Outlook : Form
    {
        public static bool m_stop = false;

        private bool m_closeAsked;

        public WaitForm_Outlook(int mode)
        {
            InitializeComponent();
            labelWait.Text = mode == 7 ? "Loading the chosen range of items, please wait..." : "Loading the folder's items, please wait...";
            CreateHandle();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            m_stop = true;
            buttonStop.Enabled = false;
            labelWait.Text = "Stopping...";
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!Visible && e.CloseReason == CloseReason.UserClosing)
            {
                m_closeAsked = true;
                e.Cancel = true;
                return;
            }
            base.OnFormClosing(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_closeAsked)
            {
                Close();
            }
        }
    }
}
