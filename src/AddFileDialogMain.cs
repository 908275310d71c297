/*
 * Lets the user pick a mail-store source, chosen with radio buttons, and publishes the choice
 * through public static fields that stay readable after the form is disposed. There are three ways
 * to choose: select files in an OpenFileDialog, select a folder by navigating an OpenFileDialog to
 * it, or read a text file whose lines hold long paths. Every selection handler, every radio change
 * except OLM, and the Shown event first put both path boxes back to their gray prompt and clear
 * the static state, so each choice replaces the last one. For PST and OST folder searches, the
 * form sets static fields on Searched_File_DLG and shows that dialog modally. The blue header
 * panel stands in for a caption bar: it moves the form by mouse drag and keeps the cursor clear of
 * the taskbar edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Exception = System.Exception;

namespace RenbeRix
{
    public partial class AddFileDialogMain : Form
    {
        /// <summary>
        /// Folder chosen by the folder handlers, or parent folder of the first file for EML, EMLX,
        /// MSG and MBOX file picks. It stays "" after PST, OST and OLM file picks, and after any
        /// reset.
        /// </summary>
        public static string m_StrChoosedSourcePath = "";
        /// <summary>
        /// Tag for the kind of selection, such as "PST", "EML File" or "MSG Folder". "" means
        /// nothing is chosen, and buttonAddFile_Click tests for exactly that value.
        /// </summary>
        public static string m_StrChoosedSourceType = "";
        /// <summary>
        /// Chosen file paths. Resets empty this list in place, but a successful pick assigns a new
        /// list, so code holding the old reference will not see the new files.
        /// </summary>
        public static List<string> m_StrChoosedSourceFiles = new List<string>();
        /// <summary>
        /// Within this form it is only set to false. If it is true when a folder handler finishes,
        /// that handler disposes the form, and buttonAddFile_Click accepts it as a completed
        /// choice.
        /// </summary>
        public static bool m_choosedFile = false;
        public static bool m_BoolFolderOpen = false;
        public static bool m_BoolEmptyFolder = false;
        public static bool m_BoolInclude = false;
        public static bool m_BoolExclude = false;
        public static bool m_BoolFilter = false;
        public static List<string> m_ExtFilter = new List<string>();

        /// <summary>
        /// True between a mouse-down and mouse-up on the header; panel1_MouseMove moves the form
        /// only while this is set.
        /// </summary>
        bool m_mouseDown;
        /// <summary>
        /// Point inside the header where the drag started, in header coordinates. Each move shifts
        /// the form so that this point stays under the cursor.
        /// </summary>
        private Point m_lastLocation;

        /// <summary>
        /// Edge of the primary screen that GetTaskBarLocation infers for the taskbar. It picks the
        /// bound that dragging must keep away from.
        /// </summary>
        private enum TaskBarLocation
        {
            TOP,
            BOTTOM,
            LEFT,
            RIGHT,
        }

        /// <summary>
        /// Builds the controls, then gives the form a fixed, non-resizable border. With no control
        /// box and no Text set, the window has no system caption, so the header panel handles
        /// closing and dragging.
        /// </summary>
        public AddFileDialogMain()
        {
            InitializeComponent();
            // The designer leaves the default border style, so this line is what stops the user
            // from resizing the dialog.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            // Starts with no drag in progress, so a stray MouseMove before any MouseDown does not
            // move the form.
            m_mouseDown = false;
        }

        private void buttonMinimize_Click(object sender, EventArgs e)
        {

            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Closes the dialog as a cancel: the type tag is emptied so any later read sees no choice.
        /// </summary>
        private void buttonCross_Click(object sender, EventArgs e)
        {
            // Only the type is cleared. The file list and path keep whatever the last pick stored,
            // so readers should test the type before using them.
            m_StrChoosedSourceType = "";
            // Dispose rather than Close. The static fields still hold values afterwards because
            // they belong to the type, not to this instance.
            Dispose();
        }

        /// <summary>
        /// Infers where the taskbar sits by comparing the primary screen's working area with its
        /// full bounds. If the widths match, the bar is horizontal: Top &gt; 0 means top, otherwise
        /// bottom. If the widths differ, Left &gt; 0 means left, otherwise right. Example: a
        /// 1920x1080 screen with a working area of 1920x1040 at Top 0 gives BOTTOM.
        /// </summary>
        private TaskBarLocation GetTaskBarLocation()
        {
            // Bottom is the default. It is also the answer when the working area equals the full
            // bounds, for example when the taskbar auto-hides.
            TaskBarLocation taskbarlocation = TaskBarLocation.BOTTOM;
            //taskbar is style from 'Win 8.1/win 10/win 11'.
            if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width)
            {
                //taskbar is positioned either above the userform
                if (Screen.PrimaryScreen.WorkingArea.Top > 0)
                {
                    // A working area that starts below y = 0 means something occupies the top
                    // strip.
                    taskbarlocation = TaskBarLocation.TOP;
                }
            }
            else
            {
                // taskbar is positioned either left to the userform
                if (Screen.PrimaryScreen.WorkingArea.Left > 0)
                {
                    // A working area that starts right of x = 0 means the bar occupies the left
                    // strip.
                    taskbarlocation = TaskBarLocation.LEFT;
                }
                else //taskbar is positioned either Right to the userform
                {
                    // A narrower working area starting at x = 0 leaves only the right edge for the
                    // bar.
                    taskbarlocation = TaskBarLocation.RIGHT;
                }
            }
            return taskbarlocation;
        }

        /// <summary>
        /// Drags the form while the header is held down. It finds the taskbar edge again on every
        /// move and moves the form only if the cursor stays more than 10 pixels clear of that edge.
        /// Location plus e gives an approximate screen position of the cursor.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Mouse moves without a pressed button are ignored, so hovering the header does
                // nothing.
                if (m_mouseDown)
                {
                    // Looked up on each move rather than cached, so moving the taskbar during a
                    // drag is taken into account.
                    TaskBarLocation location = GetTaskBarLocation();
                    if (location == TaskBarLocation.TOP)
                    {
                        // The taskbar thickness is the gap between full and working height.
                        // Example: 1080 - 1040 = 40, so the cursor must stay below y = 50.
                        int taskBarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        // If the check fails the form simply stays where it is for this event, and
                        // later moves resume once the cursor returns past the limit.
                        if ((Location.Y + e.Y) > taskBarHeight + 10)
                        {
                            // The new position is the old one minus the grab point plus the
                            // current point. Example: grab (100,10), cursor at (130,15) moves the
                            // form 30 right and 5 down.
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else if (location == TaskBarLocation.BOTTOM)
                    {
                        // Same thickness calculation for a bottom taskbar.
                        int taskBarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        // Example: 1080 high with a 40 pixel bar, so movement is allowed only
                        // while the cursor is above y = 1030.
                        if ((Location.Y + e.Y) < (Screen.PrimaryScreen.Bounds.Height - (taskBarHeight + 10)))
                        {
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else if (location == TaskBarLocation.LEFT)
                    {
                        // For vertical bars the thickness is the width difference instead.
                        // Example: 1920 - 1860 = 60, so the limit is x = 70.
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        if ((Location.X + e.X) > (taskBarWidth + 10))
                        {
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else
                    {
                        // Right-hand bar: the cursor must stay left of the screen width minus
                        // thickness minus 10.
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        if ((Location.X + e.X) < (Screen.PrimaryScreen.Bounds.Width - (taskBarWidth + 10)))
                        {
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error during a drag is swallowed so that a failed move never interrupts the
                // user.
                string strErr = ex.Message;
            }
        }

        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Ends the drag. Later MouseMove events then leave the form where it is.
                m_mouseDown = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts a drag from the header and remembers where inside the header the button went
        /// down.
        /// </summary>
        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = true;
                // Stored in header coordinates to match e in MouseMove, which is why the move
                // formula subtracts it directly.
                m_lastLocation = e.Location;
                // A leftover move cursor is put back to the normal arrow while dragging.
                if (Cursor == Cursors.SizeAll)
                    Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }

        /// <summary>
        /// Runs once before the dialog first appears. If the client area came out shorter than the
        /// 415 pixels it was designed at, it turns on scrolling so every control stays reachable.
        /// </summary>
        private void FormTest_Load(object sender, EventArgs e)
        {
            try
            {
                // 415 is the designed ClientSize height; a shorter client area would otherwise
                // hide the Add Files button at y 378.
                if (ClientSize.Height < 415)
                {
                    AutoScroll = true;
                    // Slightly larger than the designed client size of 617x415, so both scroll
                    // bars can reach the far edges of the layout.
                    AutoScrollMinSize = new Size(633, 431);
                    // Starts scrolled to the top-left so the header and the type choice are
                    // visible first.
                    VerticalScroll.Value = 0;
                    HorizontalScroll.Value = 0;
                }
            }
            catch (Exception ex)
            {
                string strErr = ex.Message;
            }
        }

        private void checkBoxFilter_CheckedChanged(object sender, EventArgs e)
        {
        }


        private void radioButtonExclude_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButtonInclude_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxOpenFolder_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The panels have no border of their own. Each Paint handler draws a one-pixel solid light
        /// gray (204,204,204) frame around its panel's client rectangle.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Color gr = Color.FromArgb(204, 204, 204);
            ControlPaint
                .DrawBorder(e.Graphics, panel1.ClientRectangle, gr, ButtonBorderStyle.Solid);
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            Color gr = Color.FromArgb(204, 204, 204);
            ControlPaint
                .DrawBorder(e.Graphics, panel2.ClientRectangle, gr, ButtonBorderStyle.Solid);
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            Color gr = Color.FromArgb(204, 204, 204);
            ControlPaint
                .DrawBorder(e.Graphics, panel3.ClientRectangle, gr, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Opens a multi-select file picker filtered to the checked source type. On OK it stores
        /// the selected paths and a type tag; on cancel it returns with everything already cleared.
        /// The branches are tested in the order PST, OST, EML, EMLX, MSG, MBOX, OLM, and only the
        /// first checked one runs.
        /// </summary>
        private void buttonBrowseFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Both boxes go back to their gray prompt text first, so a cancelled or failed
                // pick never leaves an old path on screen.
                textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                textBox2.Text = "Locate and select source files from any location on your PC";
                textBoxChoosedPath.ForeColor = Color.Gray;
                textBox2.ForeColor = Color.Gray;
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                m_choosedFile = false;
                // Empties the existing list in place before any branch can assign a new one.
                m_StrChoosedSourceFiles.Clear();
                // PST and OST store only the files and a tag; m_StrChoosedSourcePath stays "" for
                // them.
                if (radioButtonPST.Checked)
                {
                    openFileDialog1.Filter = "PST files | *.pst;";
                    openFileDialog1.Title = "Choose PST files";
                    openFileDialog1.Multiselect = true;
                    // The dialog remembers its last folder and filter between clicks because the
                    // same openFileDialog1 instance is reused.
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // With several files selected, FileName is the first one, so the box shows
                        // only one path even when the list holds many.
                        textBoxChoosedPath.Text = openFileDialog1.FileName;
                        textBoxChoosedPath.ForeColor = Color.Black;
                        // The dialog's names are copied into a fresh list that replaces the shared
                        // one.
                        List<string> lstFilePath = openFileDialog1.FileNames.ToList();
                        m_StrChoosedSourceFiles = lstFilePath;
                        // The "PST" and "OST" tags carry no "File" suffix, unlike the EML, EMLX,
                        // MSG and MBOX tags below; code that reads the type must match the exact
                        // string.
                        m_StrChoosedSourceType = "PST";
                    }
                    else
                        return;
                }
                else if (radioButtonOST.Checked)
                {
                    openFileDialog1.Filter = "OST files | *.ost;";
                    openFileDialog1.Title = "Choose OST files";
                    openFileDialog1.Multiselect = true;
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        List<string> lstFilePath = openFileDialog1.FileNames.ToList();
                        m_StrChoosedSourceFiles = lstFilePath;
                        textBoxChoosedPath.Text = openFileDialog1.FileName;
                        textBoxChoosedPath.ForeColor = Color.Black;
                        m_StrChoosedSourceType = "OST";
                    }
                    else
                        return;
                }
                else if (radioButtonEML.Checked)
                {
                    try
                    {
                        openFileDialog1.Filter = "EML files | *.eml;";
                        openFileDialog1.Title = "Choose EML files";
                        openFileDialog1.Multiselect = true;
                        if (openFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            List<string> lstFilePath = openFileDialog1.FileNames.ToList();
                            m_StrChoosedSourceFiles = lstFilePath;
                            // For these types the parent folder of the first selected file is
                            // recorded as well. Example: "D:\Mail\a.eml" gives "D:\Mail".
                            m_StrChoosedSourcePath = Path.GetDirectoryName(openFileDialog1.FileName);
                            textBoxChoosedPath.Text = openFileDialog1.FileName;
                            textBoxChoosedPath.ForeColor = Color.Black;
                            // "EML File" tells readers that individual files were picked, as
                            // opposed to the "EML Folder" tag set by the folder handlers.
                            m_StrChoosedSourceType = "EML File";
                        }
                        else
                            return;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (radioButtonEMLX.Checked)
                {
                    try
                    {
                        openFileDialog1.Filter = "EMLX files | *.emlx;";
                        openFileDialog1.Title = "Choose EMLX files";
                        openFileDialog1.Multiselect = true;
                        if (openFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            List<string> lstFilePath = openFileDialog1.FileNames.ToList();
                            m_StrChoosedSourceFiles = lstFilePath;
                            m_StrChoosedSourcePath = Path.GetDirectoryName(openFileDialog1.FileName);
                            textBoxChoosedPath.Text = openFileDialog1.FileName;
                            textBoxChoosedPath.ForeColor = Color.Black;
                            m_StrChoosedSourceType = "EMLX File";
                        }
                        else
                            return;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (radioButtonMSG.Checked)
                {
                    try
                    {
                        openFileDialog1.Filter = "MSG files | *.msg;";
                        openFileDialog1.Title = "Choose MSG files";
                        openFileDialog1.Multiselect = true;
                        if (openFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            List<string> lstFilePath = openFileDialog1.FileNames.ToList();
                            m_StrChoosedSourceFiles = lstFilePath;
                            m_StrChoosedSourcePath = Path.GetDirectoryName(openFileDialog1.FileName);
                            textBoxChoosedPath.Text = openFileDialog1.FileName;
                            textBoxChoosedPath.ForeColor = Color.Black;
                            m_StrChoosedSourceType = "MSG File";
                        }
                        else
                            return;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (radioButtonMBOX.Checked)
                {
                    try
                    {
                        // This filter matches every name, so MBOX files without an extension can
                        // also be chosen.
                        openFileDialog1.Filter = "MBOX files | *.*;";
                        openFileDialog1.Title = "Choose MBOX files";
                        openFileDialog1.Multiselect = true;
                        if (openFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            List<string> lstFilePath = openFileDialog1.FileNames.ToList();
                            m_StrChoosedSourceFiles = lstFilePath;
                            m_StrChoosedSourcePath = Path.GetDirectoryName(openFileDialog1.FileName);
                            textBoxChoosedPath.Text = openFileDialog1.FileName;
                            textBoxChoosedPath.ForeColor = Color.Black;
                            m_StrChoosedSourceType = "MBOX File";
                        }
                        else
                            return;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // OLM is the last case. If no radio button is checked at all, nothing happens
                    // and the state stays cleared.
                    if (radioButtonOLM.Checked)
                    {
                        openFileDialog1.Filter = "OLM files | *.olm;";
                        openFileDialog1.Title = "Choose OLM file";
                        openFileDialog1.Multiselect = true;
                        if (openFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            List<string> lstFilePath = openFileDialog1.FileNames.ToList();
                            m_StrChoosedSourceFiles = lstFilePath;
                            textBoxChoosedPath.Text = openFileDialog1.FileName;
                            m_StrChoosedSourceType = "OLM";
                        }
                        else
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-type try blocks, such as a failure while resetting the
                // text boxes, are reported here with the caption from
                // CForLaunchUp.m_Universal_Name.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// CheckedChanged fires both on the button being checked and on the one being unchecked.
        /// The guard makes only the newly checked type reset the selection and change the headings.
        /// </summary>
        private void radioButtonPST_CheckedChanged(object sender, EventArgs e)
        {
            // Switching type discards any earlier choice, because the old files would not match
            // the new filter.
            if (radioButtonPST.Checked)
            {
                this.textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                this.textBox2.Text = "Locate and select source files from any location on your PC";
                // Clear rather than a new list, so the list object shared through the static field
                // is emptied where it stands.
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                // The heading above the file box names the current type; the search heading below
                // stays generic for PST and OST.
                this.labelUpperTag.Text = "Please select PST file to export:";
                this.label4.Text = "Search files across your PC :";
            }
        }

        private void radioButtonOST_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonOST.Checked)
            {
                this.textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                this.textBox2.Text = "Locate and select source files from any location on your PC";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                this.labelUpperTag.Text = "Please select OST file to export:";
                this.label4.Text = "Search files across your PC :";
            }
        }

        private void radioButtonMBOX_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMBOX.Checked)
            {
                this.textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                this.textBox2.Text = "Locate and select source files from any location on your PC";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                this.labelUpperTag.Text = "Please select MBOX files to export:";
                this.label4.Text = "Search/Add MBOX files across your PC";
            }
        }

        /// <summary>
        /// Unlike the other types, choosing OLM only changes the heading. The previous selection,
        /// text boxes and static state are left as they were.
        /// </summary>
        private void radioButtonOLM_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonOLM.Checked)
                labelUpperTag.Text = "Please select OLM file to Export:";
        }

        private void radioButtonMSG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMSG.Checked)
            {
                this.textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                this.textBox2.Text = "Locate and select source files from any location on your PC";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                this.labelUpperTag.Text = "Please select MSG files to export:";
                this.label4.Text = "Search/Add MSG files across your PC";
            }
        }

        private void radioButtonEML_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonEML.Checked)
            {
                this.textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                this.textBox2.Text = "Locate and select source files from any location on your PC";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                this.labelUpperTag.Text = "Please select EML files to export:";
                this.label4.Text = "Search/Add EML files across your PC";
            }
        }

        /// <summary>
        /// Accepts the dialog. If m_choosedFile is false and the type tag is "", it shows a topmost
        /// reminder and stays open; otherwise it disposes itself, leaving the result in the static
        /// fields.
        /// </summary>
        private void buttonAddFile_Click(object sender, EventArgs e)
        {
            try
            {
                // Either condition is enough to close. A tag set by any pick counts even when
                // m_choosedFile is false.
                if (!m_choosedFile && m_StrChoosedSourceType == "")
                    TopMostMessageBox.Show("Add the required file/folder first.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prefixes paths of 260 or more characters so Windows long-path APIs accept them. A UNC
        /// path "\\host\share\..." loses its leading backslashes and becomes
        /// "\\?\UNC\host\share\..."; a drive path "C:\..." becomes "\\?\C:\...". Shorter paths and
        /// paths already starting with "\\?\" come back unchanged.
        /// </summary>
        public string funToVerifyLongPath(string strPath)
        {
            // 259 is the cutoff, so a path of exactly 259 characters is returned as is. An empty
            // string passes straight through, which later lets IsNullOrWhiteSpace reject it.
            if (strPath.Length > 259)
            {
                // Only network paths not already prefixed take this branch; the guard stops a
                // second call from nesting prefixes.
                if (strPath.StartsWith(@"\\") && !strPath.StartsWith(@"\\?\"))
                {
                    // TrimStart removes every leading backslash, so "\\host\share" becomes
                    // "host\share" before the UNC prefix is added.
                    strPath = strPath.TrimStart(new char[] { '\\' });
                    strPath = @"\\?\UNC\" + strPath;
                }
                // After the UNC rewrite the path starts with "\\?\", so this second test is
                // skipped and the prefix is never applied twice.
                if (strPath.Contains(":") && !strPath.StartsWith(@"\\?\"))
                {
                    strPath = @"\\?\" + strPath;
                }
            }

            // The result is a string only; the path is not checked for existence here.
            return strPath;
        }

        /// <summary>
        /// Lets the user pick a folder through an OpenFileDialog. For PST and OST it hands the
        /// folder to Searched_File_DLG for searching; for MBOX, EML, EMLX and MSG it stores the
        /// folder with a "Folder" tag, after refusing a bare drive root. If m_choosedFile is true
        /// when it finishes, the form disposes itself.
        /// </summary>
        private void buttonBrowseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                textBox2.Text = "Locate and select source files from any location on your PC";
                textBoxChoosedPath.ForeColor = Color.Gray;
                textBox2.ForeColor = Color.Gray;
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                // A new dialog is created per click and disposed by the using block; the shared
                // openFileDialog1 and its filter are not touched.
                using (OpenFileDialog dialog = new OpenFileDialog())
                {

                    // Feed the dummy name to the open dialog
                    dialog.ValidateNames = false;
                    // Turning off name validation and the file-exists check lets OK succeed for a
                    // file name that does not exist, so the user only has to open the target
                    // folder.
                    dialog.CheckFileExists = false;
                    dialog.CheckPathExists = true;
                    // The dummy name "Folder" fills the name box. After OK, FileName is "<chosen
                    // folder>\Folder", and GetDirectoryName later strips that last segment.
                    dialog.FileName = "Folder";
                    dialog.Title = "Select a Folder";

                    // Cancel returns at once, leaving the state cleared by the lines above.
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {

                        // The type branches are tested in the order MBOX, OST, PST, then EML, EMLX
                        // and MSG.
                        if (radioButtonMBOX.Checked)
                        {
                            try
                            {
                                // The prefix is added before the dummy segment is removed, so long
                                // folder paths keep it.
                                string strFolderPath1 = funToVerifyLongPath(dialog.FileName);
                                // Example: FileName "D:\Mail\Folder" gives "D:\Mail". At a drive
                                // root, "D:\Folder" gives "D:\".
                                String strFolderPath = System.IO.Path.GetDirectoryName(strFolderPath1);

                                // This branch compares the root of the unprefixed dialog name with
                                // the derived folder. Example: "D:\Folder" has root "D:\", equal
                                // to the folder "D:\", so the drive list is checked.
                                if (System.IO.Path.GetPathRoot(dialog.FileName) == strFolderPath)// drive
                                {
                                    if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                    {
                                        MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                                // The folder is stored only after the drive test passes; on
                                // rejection the method returns with the state still cleared.
                                m_StrChoosedSourcePath = strFolderPath;
                                this.textBox2.Text = m_StrChoosedSourcePath;
                                textBox2.ForeColor = Color.Black;
                                // The "Folder" suffix tells readers that m_StrChoosedSourcePath,
                                // not the file list, holds the source.
                                m_StrChoosedSourceType = "MBOX Folder";
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else if (radioButtonOST.Checked)
                        {
                            // The static path and pattern are set before the dialog is created and
                            // shown, so they are in place when it opens.
                            Searched_File_DLG.m_strChoosedPath = System.IO.Path.GetDirectoryName(funToVerifyLongPath(dialog.FileName));
                            Searched_File_DLG.m_strSearchPattern = "*.ost";
                            // The search dialog is modal and owned by this form. Any choice it
                            // makes reaches this form only through shared static state.
                            Searched_File_DLG diag = new Searched_File_DLG();
                            diag.Owner = this;
                            // The search dialog is never allowed to grow larger than this form.
                            diag.MaximumSize = this.Size;
                            diag.ShowDialog();
                        }
                        else if (radioButtonPST.Checked)
                        {
                            Searched_File_DLG.m_strChoosedPath = System.IO.Path.GetDirectoryName(funToVerifyLongPath(dialog.FileName));
                            Searched_File_DLG.m_strSearchPattern = "*.pst";
                            Searched_File_DLG diag = new Searched_File_DLG();
                            diag.Owner = this;
                            diag.MaximumSize = this.Size;
                            diag.ShowDialog();
                        }
                        else
                        {
                            // These branches test whether the folder is its own root. Example:
                            // "E:\" has root "E:\", and it is rejected only if it is also the root
                            // directory of an existing drive.
                            if (radioButtonEML.Checked)
                            {
                                try
                                {
                                    string strFolderPath1 = funToVerifyLongPath(dialog.FileName);
                                    String strFolderPath = System.IO.Path.GetDirectoryName(strFolderPath1);
                                    // A normal folder such as "E:\Mail" has root "E:\", which
                                    // differs from the folder, so it passes without listing
                                    // drives.
                                    if (System.IO.Path.GetPathRoot(strFolderPath) == strFolderPath)// drive
                                    {
                                        if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                        {
                                            MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    m_StrChoosedSourcePath = strFolderPath;
                                    this.textBox2.Text = m_StrChoosedSourcePath;
                                    textBox2.ForeColor = Color.Black;
                                    m_StrChoosedSourceType = "EML Folder";
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else if (radioButtonEMLX.Checked)
                            {
                                try
                                {
                                    string strFolderPath1 = funToVerifyLongPath(dialog.FileName);
                                    String strFolderPath = System.IO.Path.GetDirectoryName(strFolderPath1);
                                    if (System.IO.Path.GetPathRoot(strFolderPath) == strFolderPath)// drive
                                    {
                                        if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                        {
                                            MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    m_StrChoosedSourcePath = strFolderPath;
                                    this.textBox2.Text = strFolderPath;
                                    textBox2.ForeColor = Color.Black;
                                    m_StrChoosedSourceType = "EMLX Folder";
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else if (radioButtonMSG.Checked)
                            {
                                try
                                {
                                    string strFolderPath1 = funToVerifyLongPath(dialog.FileName);
                                    String strFolderPath = System.IO.Path.GetDirectoryName(strFolderPath1);
                                    if (System.IO.Path.GetPathRoot(strFolderPath) == strFolderPath)// drive
                                    {
                                        if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                        {
                                            MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    m_StrChoosedSourcePath = strFolderPath;
                                    this.textBox2.Text = m_StrChoosedSourcePath;
                                    textBox2.ForeColor = Color.Black;
                                    m_StrChoosedSourceType = "MSG Folder";
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                    else
                        return;
                }
                // Runs after every branch that did not return early. If shared state says a file
                // was chosen, for example after the modal search dialog, this dialog closes too.
                if (m_choosedFile == true)
                    Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void folderBrowserDialog1_HelpRequest(object sender, EventArgs e)
        { }

        private void radioButtonEMLX_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonEMLX.Checked)
            {
                this.textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                this.textBox2.Text = "Locate and select source files from any location on your PC";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                this.labelUpperTag.Text = "Please select EMLX files to Export:";
                this.label4.Text = "Search/Add EMLX files across your PC";
            }
        }

        /// <summary>
        /// Resets the display and the static state each time the form is shown. The static fields
        /// outlive earlier instances of this dialog, so without this reset a new dialog would start
        /// with the previous run's choice.
        /// </summary>
        private void AddFileDialogMain_Shown(object sender, EventArgs e)
        {
            try
            {
                // Puts back the designer's prompt text and gray color in case an earlier handler
                // changed them.
                textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                textBox2.Text = "Locate and select source files from any location on your PC";
                textBoxChoosedPath.ForeColor = Color.Gray;
                textBox2.ForeColor = Color.Gray;
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Imports file paths from a text file chosen in the shared dialog, treating each whole
        /// line as one path. Lines are trimmed, long-path prefixed and kept only if the file exists
        /// and, except for MBOX, has the checked type's extension. The designer creates this button
        /// hidden and disabled.
        /// </summary>
        private void buttonFileLongPath_Click(object sender, EventArgs e)
        {
            try
            {
                textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                textBox2.Text = "Locate and select source files from any location on your PC";
                textBoxChoosedPath.ForeColor = Color.Gray;
                textBox2.ForeColor = Color.Gray;
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                m_choosedFile = false;
                m_StrChoosedSourceFiles.Clear();
                // The filter shows .csv files, but lines are not split on commas; a line
                // containing a comma is treated as one path.
                openFileDialog1.Filter = "CSV files | *.csv;";
                openFileDialog1.Title = "Choose long path containing CSV file";
                // Only one list file can be imported at a time.
                openFileDialog1.Multiselect = false;
                // Cancelling leaves the selection cleared.
                if (openFileDialog1.ShowDialog() != DialogResult.OK)
                    return;

                // Every line is read into memory at once, including blank ones.
                string[] file_paths = System.IO.File.ReadAllLines(openFileDialog1.FileName);

                // An empty list file ends the method with everything still cleared.
                if (file_paths == null || file_paths.Length == 0)
                    return;

                // Shared by every branch and filled with the accepted paths in file order, keeping
                // duplicates.
                var correct_file_paths = new List<string>();
                if (radioButtonPST.Checked)
                {
                    foreach (var file_path in file_paths)
                    {
                        // Example: the line "  C:\Data\box.PST " becomes "C:\Data\box.PST". A
                        // blank line becomes "", which the next test rejects.
                        var trimmed_file_path = funToVerifyLongPath(file_path.Trim());
                        // Upper-casing makes the extension test case-insensitive, so ".pst" and
                        // ".Pst" both pass. File.Exists filters out missing files without raising
                        // an error.
                        if (!string.IsNullOrWhiteSpace(trimmed_file_path) && Path.GetExtension(trimmed_file_path).ToUpper().Equals(".PST") && File.Exists(trimmed_file_path))
                            correct_file_paths.Add(trimmed_file_path);
                    }

                    // If no line qualifies, the method returns without a message, and the state
                    // stays cleared.
                    if (correct_file_paths.Count <= 0)
                        return;

                    // The box shows only the first accepted path, whatever the list size.
                    textBoxChoosedPath.Text = correct_file_paths[0];
                    textBoxChoosedPath.ForeColor = Color.Black;
                    // The local list itself becomes the shared list.
                    m_StrChoosedSourceFiles = correct_file_paths;
                    m_StrChoosedSourceType = "PST";
                }
                else if (radioButtonOST.Checked)
                {
                    foreach (var file_path in file_paths)
                    {
                        var trimmed_file_path = funToVerifyLongPath(file_path.Trim());
                        if (!string.IsNullOrWhiteSpace(trimmed_file_path) && Path.GetExtension(trimmed_file_path).ToUpper().Equals(".OST") && File.Exists(trimmed_file_path))
                            correct_file_paths.Add(trimmed_file_path);
                    }

                    if (correct_file_paths.Count <= 0)
                        return;

                    textBoxChoosedPath.Text = correct_file_paths[0];
                    textBoxChoosedPath.ForeColor = Color.Black;
                    m_StrChoosedSourceFiles = correct_file_paths;
                    m_StrChoosedSourceType = "OST";
                }
                else if (radioButtonEML.Checked)
                {
                    try
                    {
                        foreach (var file_path in file_paths)
                        {
                            var trimmed_file_path = funToVerifyLongPath(file_path.Trim());
                            if (!string.IsNullOrWhiteSpace(trimmed_file_path) && Path.GetExtension(trimmed_file_path).ToUpper().Equals(".EML") && File.Exists(trimmed_file_path))
                                correct_file_paths.Add(trimmed_file_path);
                        }

                        if (correct_file_paths.Count <= 0)
                            return;

                        textBoxChoosedPath.Text = correct_file_paths[0];
                        textBoxChoosedPath.ForeColor = Color.Black;
                        // Applying the long-path prefix again is harmless because prefixed paths
                        // start with "\\?\" and are returned unchanged. The parent folder of the
                        // first accepted file becomes the source path.
                        m_StrChoosedSourcePath = System.IO.Path.GetDirectoryName(funToVerifyLongPath(correct_file_paths[0]));
                        m_StrChoosedSourceFiles = correct_file_paths;
                        m_StrChoosedSourceType = "EML File";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (radioButtonEMLX.Checked)
                {
                    try
                    {
                        foreach (var file_path in file_paths)
                        {
                            var trimmed_file_path = funToVerifyLongPath(file_path.Trim());
                            if (!string.IsNullOrWhiteSpace(trimmed_file_path) && Path.GetExtension(trimmed_file_path).ToUpper().Equals(".EMLX") && File.Exists(trimmed_file_path))
                                correct_file_paths.Add(trimmed_file_path);
                        }

                        if (correct_file_paths.Count <= 0)
                            return;

                        textBoxChoosedPath.Text = correct_file_paths[0];
                        textBoxChoosedPath.ForeColor = Color.Black;
                        m_StrChoosedSourceFiles = correct_file_paths;
                        m_StrChoosedSourcePath = System.IO.Path.GetDirectoryName(funToVerifyLongPath(correct_file_paths[0]));
                        m_StrChoosedSourceType = "EMLX File";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (radioButtonMSG.Checked)
                {
                    try
                    {
                        foreach (var file_path in file_paths)
                        {
                            var trimmed_file_path = funToVerifyLongPath(file_path.Trim());
                            if (!string.IsNullOrWhiteSpace(trimmed_file_path) && Path.GetExtension(trimmed_file_path).ToUpper().Equals(".MSG") && File.Exists(trimmed_file_path))
                                correct_file_paths.Add(trimmed_file_path);
                        }

                        if (correct_file_paths.Count <= 0)
                            return;

                        textBoxChoosedPath.Text = correct_file_paths[0];
                        textBoxChoosedPath.ForeColor = Color.Black;
                        m_StrChoosedSourceFiles = correct_file_paths;
                        m_StrChoosedSourcePath = System.IO.Path.GetDirectoryName(funToVerifyLongPath(correct_file_paths[0]));
                        m_StrChoosedSourceType = "MSG File";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (radioButtonMBOX.Checked)
                {
                    try
                    {
                        foreach (var file_path in file_paths)
                        {
                            var trimmed_file_path = funToVerifyLongPath(file_path.Trim());
                            // MBOX has no extension test, so any existing file listed is accepted.
                            if (!string.IsNullOrWhiteSpace(trimmed_file_path) && File.Exists(trimmed_file_path))
                                correct_file_paths.Add(trimmed_file_path);
                        }

                        if (correct_file_paths.Count <= 0)
                            return;

                        textBoxChoosedPath.Text = correct_file_paths[0];
                        textBoxChoosedPath.ForeColor = Color.Black;
                        m_StrChoosedSourceFiles = correct_file_paths;
                        m_StrChoosedSourcePath = System.IO.Path.GetDirectoryName(funToVerifyLongPath(correct_file_paths[0]));
                        m_StrChoosedSourceType = "MBOX File";
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reads only the first line of a chosen text file as a folder path, long-path prefixes it,
        /// and continues only if that directory exists. After that it follows the same branches as
        /// the browse-folder handler, but uses the path directly, because there is no dummy file
        /// name to strip.
        /// </summary>
        private void buttonFolderLongPath_Click(object sender, EventArgs e)
        {
            try
            {
                textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
                textBox2.Text = "Locate and select source files from any location on your PC";
                textBoxChoosedPath.ForeColor = Color.Gray;
                textBox2.ForeColor = Color.Gray;
                m_StrChoosedSourceType = "";
                m_StrChoosedSourcePath = "";
                m_StrChoosedSourceFiles.Clear();
                m_choosedFile = false;
                m_StrChoosedSourceFiles.Clear();
                openFileDialog1.Filter = "CSV files | *.csv;";
                openFileDialog1.Title = "Choose long path containing CSV file";
                openFileDialog1.Multiselect = false;
                if (openFileDialog1.ShowDialog() != DialogResult.OK)
                    return;
                // Any lines after the first are ignored.
                string[] folder_path = System.IO.File.ReadAllLines(openFileDialog1.FileName);

                // An empty file skips everything down to the final m_choosedFile check.
                if (folder_path != null && folder_path.Length != 0)
                {
                    // The first line is prefixed but not trimmed before being checked.
                    var trimmed_folder_path = funToVerifyLongPath(folder_path[0]);
                    // A missing folder returns quietly with the state cleared.
                    if (System.IO.Directory.Exists(trimmed_folder_path))
                    {
                        if (radioButtonMBOX.Checked)
                        {
                            try
                            {
                                string strFolderPath1 = funToVerifyLongPath(folder_path[0]);
                                // The prefixed path is compared with its own root. Example: "F:\"
                                // equals its root, so it goes to the drive check and is refused.
                                String strFolderPath = strFolderPath1;

                                // A normal folder has a shorter root than itself, so the drive
                                // list is not consulted.
                                if (System.IO.Path.GetPathRoot(strFolderPath1) == strFolderPath)// drive
                                {
                                    if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                    {
                                        MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                                m_StrChoosedSourcePath = strFolderPath1;
                                this.textBox2.Text = m_StrChoosedSourcePath;
                                textBox2.ForeColor = Color.Black;
                                m_StrChoosedSourceType = "MBOX Folder";
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else if (radioButtonOST.Checked)
                        {
                            // Here the line is passed to the search dialog as the folder itself,
                            // without GetDirectoryName.
                            Searched_File_DLG.m_strChoosedPath = funToVerifyLongPath(folder_path[0]);
                            Searched_File_DLG.m_strSearchPattern = "*.ost";
                            Searched_File_DLG diag = new Searched_File_DLG();
                            diag.Owner = this;
                            diag.MaximumSize = this.Size;
                            diag.ShowDialog();
                        }
                        else if (radioButtonPST.Checked)
                        {
                            Searched_File_DLG.m_strChoosedPath = funToVerifyLongPath(folder_path[0]);
                            Searched_File_DLG.m_strSearchPattern = "*.pst";
                            Searched_File_DLG diag = new Searched_File_DLG();
                            diag.Owner = this;
                            diag.MaximumSize = this.Size;
                            diag.ShowDialog();
                        }
                        else
                        {
                            if (radioButtonEML.Checked)
                            {
                                try
                                {
                                    string strFolderPath1 = trimmed_folder_path;
                                    String strFolderPath = strFolderPath1;
                                    if (System.IO.Path.GetPathRoot(strFolderPath1) == strFolderPath)// drive
                                    {
                                        if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                        {
                                            MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    m_StrChoosedSourcePath = strFolderPath1;
                                    this.textBox2.Text = m_StrChoosedSourcePath;
                                    textBox2.ForeColor = Color.Black;
                                    m_StrChoosedSourceType = "EML Folder";
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else if (radioButtonEMLX.Checked)
                            {
                                try
                                {
                                    string strFolderPath1 = funToVerifyLongPath(folder_path[0]);
                                    String strFolderPath = strFolderPath1;
                                    if (System.IO.Path.GetPathRoot(strFolderPath1) == strFolderPath)// drive
                                    {
                                        if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                        {
                                            MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    m_StrChoosedSourcePath = strFolderPath1;
                                    this.textBox2.Text = m_StrChoosedSourcePath;
                                    textBox2.ForeColor = Color.Black;
                                    m_StrChoosedSourceType = "EMLX Folder";
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else if (radioButtonMSG.Checked)
                            {
                                try
                                {
                                    string strFolderPath1 = funToVerifyLongPath(folder_path[0]);
                                    String strFolderPath = strFolderPath1;
                                    if (System.IO.Path.GetPathRoot(strFolderPath1) == strFolderPath)// drive
                                    {
                                        if (DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == strFolderPath))
                                        {
                                            MessageBox.Show(this, "Please select a folder instead of Drive.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                    m_StrChoosedSourcePath = strFolderPath1;
                                    this.textBox2.Text = m_StrChoosedSourcePath;
                                    textBox2.ForeColor = Color.Black;
                                    m_StrChoosedSourceType = "MSG Folder";
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                    else
                        return;
                }
                // As in the browse-folder handler, the form closes only if shared state marks a
                // file as chosen.
                if (m_choosedFile == true)
                    Dispose();
            }
            catch (Exception ex)
            {
                // Errors from reading the list file, such as a locked or unreadable file, end up
                // in this message box.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddFileDialogMain_Activated(object sender, EventArgs e)
        {
        }
    }
}
