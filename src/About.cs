/*
 * Shows the edition name and the assembly version in a dialog whose header panel can be dragged to
 * move the window. The name comes from CForLaunchUp on load and on each activation, and the mouse
 * handlers share m_mouseDown and m_lastLocation from press to release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// About: the edition's name and the program's version.
    /// </summary>
    public partial class About : Form
    {
        bool m_mouseDown;
        Point m_lastLocation;

        public About()
        {
            InitializeComponent();
        }

        private void About_Load(object sender, EventArgs e)
        {
            labelName.Text = CForLaunchUp.m_Universal_Name;
            labelVersion.Text = "Version " + typeof(About).Assembly.GetName().Version;
        }

        private void buttonCross_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void About_Activated(object sender, EventArgs e)
        {
            label1.Text = "About " + CForLaunchUp.m_Universal_Name;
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
                // The event position is relative to the header, which moves with the form, so the
                // form shifts by the drag distance: pressed at (10,5) and moved to (14,9), it
                // moves 4 right and 4 down.
                this.Location = new Point(this.Location.X - m_lastLocation.X + e.X, this.Location.Y - m_lastLocation.Y + e.Y);
            }
        }

        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            m_mouseDown = false;
        }
    }
}
