using System;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// The modal "please wait" window a background step shows while it runs; the step closes it
    /// through Invoke. The handle is made in the constructor, so that Invoke works even when the
    /// worker finishes before ShowDialog, and a Close that comes before the window is shown is kept
    /// and carried out as soon as it is shown.
    /// </summary>
    public partial class WaitForm : Form
    {
        private bool m_closeAsked;

        public WaitForm(int mode)
        {
            InitializeComponent();
            labelWait.Text = funToReturnText(mode);
            CreateHandle();
        }

        /// <summary>The message for each caller's code: 3 expand, 5 preview, 8 filter, 10 reset, 12 register.</summary>
        private static string funToReturnText(int mode)
        {
            switch (mode)
            {
                case 3: return "Loading folders, please wait...";
                case 5: return "Loading the item preview, please wait...";
                case 8: return "Applying the filter, please wait...";
                case 10: return "Resetting the filter, please wait...";
                case 12: return "Registering components, please wait...";
                default: return "Please wait...";
            }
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
