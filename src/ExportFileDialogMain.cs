/*
 * Export options dialog: the user picks one output format with a radio button, sets the options
 * for that format in the middle panel, chooses item types, an optional custom filter and a
 * destination folder, then presses Export. Each format's CheckedChanged handler shows or hides the
 * options that apply to it. The Export handler reads only the options of the chosen format, writes
 * them into static fields on Export_Operation and Kernel_Email_Converter, and opens
 * Export_Operation modally to do the work. The custom filter button opens CustomFilter modally and
 * shows the shared ClassForValueCustomFilter state in its icon and caption. The header has no
 * system border, and dragging it moves the form within limits taken from the taskbar position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace RenbeRix
{
    public partial class ExportFileDialogMain : Form
    {
        /// <summary>
        /// Side of the primary screen the taskbar occupies, as worked out by GetTaskBarLocation;
        /// each value selects a different edge limit in panel1_MouseMove.
        /// </summary>
        enum TaskBarLocation { TOP, BOTTOM, LEFT, RIGHT }

        /// <summary>
        /// True from a mouse press on the header until its release; panel1_MouseMove moves the form
        /// only while this is set.
        /// </summary>
        private bool m_mouseDown;
        /// <summary>
        /// Pointer position inside the header at the moment of the press, in header coordinates;
        /// each move shifts the form by the pointer's distance from this point, so the grabbed spot
        /// stays under the cursor.
        /// </summary>
        private Point m_lastLocation;

        #region BooleanDeclaration

        /// <summary>
        /// Public static flags are shared by every instance of the form and can be reached from
        /// other classes without a reference to it.
        /// </summary>
        public static bool m_BoolFolderOpen = false;
        public static bool m_BoolEmptyFolder = false;
        public static bool m_BoolInclude = false;
        public static bool m_BoolExclude = false;
        public static bool m_BoolFilter = false;
        public static List<string> m_ExtFilter = new List<string>();

        /// <summary>
        /// Item types the export includes. buttonExport_Click and buttonCustomFilter_Click each
        /// clear all four and then set each one from its checkbox.
        /// </summary>
        public static bool m_boolProcessMail = false;
        public static bool m_boolProcessContact = false;
        public static bool m_boolProcessCalendar = false;
        public static bool m_boolProcessTask = false;
        
        /// <summary>
        /// Semaphore with an initial and maximum count of one, so at most one holder at a time.
        /// </summary>
        private Semaphore smp = new Semaphore(1, 1);
                
        #endregion

        #region Constructor

        public ExportFileDialogMain()
        {
            // Creates and lays out every control, so it must run before any line below touches a
            // control.
            InitializeComponent();
            // A fixed single border means the form cannot be resized by dragging its edges.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;

            int intMaxFormHeight = ClientSize.Height;

            // Starting false means mouse moves over the header do nothing until a press is
            // recorded.
            m_mouseDown = false;
            // A DropDownList combo starts with no selection (index -1); selecting the first entry,
            // Subject, gives m_FileNamingIndex a valid index even if the format is never changed.
            // The designer checks radioButtonPDF before wiring its handler, so the first option
            // layout comes from the designer's Visible settings, which match what
            // radioButtonPDF_CheckedChanged would set.
            comboBoxFileNamingConvention.SelectedIndex = 0;
        }

        #endregion

        #region Panel 1 [ Header ] Minimize & Close button Click Event
       
        private void buttonMinimize_Click(object sender, EventArgs e)
        {
            // Minimizes the form to the taskbar.
            this.WindowState = FormWindowState.Minimized;
        }

        private void buttonCross_Click(object sender, EventArgs e)
        {
            // Close button on the custom header, which replaces the hidden control box; disposing
            // the form removes it and releases its controls and components.
            this.Dispose();
        }

        #endregion

        #region Mouse Event To Allow Panel 1 [ Header ] To Translate Form
        /// <summary>
        /// Works out the taskbar side by comparing the primary screen's working area with its full
        /// bounds. When the widths match, the taskbar spans the full width: it is on top if the
        /// working area starts below y = 0, otherwise on the bottom. When they differ, it is on the
        /// left if the working area starts right of x = 0, otherwise on the right. Example: bounds
        /// 1920x1080 and a working area at (0,40) of size 1920x1040 gives TOP.
        /// </summary>
        TaskBarLocation GetTaskBarLocation()
        {
            // BOTTOM is the result when neither test points to another side, including a working
            // area equal to the full bounds.
            TaskBarLocation eTaskBarLoc = TaskBarLocation.BOTTOM;

            if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width)
            {
                // The task bar is full size on the x axis.

                // Check if it exists on top.
                if (Screen.PrimaryScreen.WorkingArea.Top > 0)
                {
                    eTaskBarLoc = TaskBarLocation.TOP;
                }
            }
            else
            {
                // The task bar not full size on the x axis.
                if (Screen.PrimaryScreen.WorkingArea.Left > 0)
                {
                    eTaskBarLoc = TaskBarLocation.LEFT;
                }
                else
                {
                    eTaskBarLoc = TaskBarLocation.RIGHT;
                }
            }

            return eTaskBarLoc;
        }

        /// <summary>
        /// Wired to the header's MouseMove. While the button is held it moves the form by the
        /// pointer's offset from m_lastLocation. Example: form at (100,200), press at (30,10),
        /// pointer now at (45,12) gives (115,202). Before moving, it compares the form's position
        /// plus the pointer's position inside the header against the edge next to the taskbar, and
        /// skips the move once that sum crosses the limit; the other edges are not limited.
        /// Exceptions are swallowed.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_mouseDown)
                {
                    TaskBarLocation eTaskBarLoc = GetTaskBarLocation();

                    if (eTaskBarLoc == TaskBarLocation.TOP)
                    {
                        // Taskbar thickness is the height the working area lacks; e.g. 1080 - 1040
                        // = 40, so the limit is 50, and the form moves only while its top plus the
                        // pointer's header Y is above 50.
                        int taskBarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        int intLowerLimit = taskBarHeight + 10;

                        if ((this.Location.Y + e.Y) > intLowerLimit)
                        {
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (eTaskBarLoc == TaskBarLocation.BOTTOM)
                    {
                        // With a 1080-pixel screen and a 40-pixel taskbar the limit is 50, so
                        // moves are accepted only while the form's top plus the pointer's Y stays
                        // below 1030.
                        int taskBarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        int intUpperLimit = taskBarHeight + 10;

                        if ((this.Location.Y + e.Y) < (Screen.PrimaryScreen.Bounds.Height - intUpperLimit))
                        {
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (eTaskBarLoc == TaskBarLocation.LEFT)
                    {
                        // Taskbar width is the width the working area lacks; a 60-pixel taskbar
                        // gives a left limit of 70.
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        int intLeftLimit = taskBarWidth + 10;

                        if ((this.Location.X + e.X) > intLeftLimit)
                        {
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else
                    {
                        // On the right, a 60-pixel taskbar on a 1920-pixel screen allows moves
                        // only while the form's left plus the pointer's X stays below 1850.
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        int intRightLimit = taskBarWidth + 10;

                        if ((this.Location.X + e.X) < (Screen.PrimaryScreen.Bounds.Width - intRightLimit))
                        {
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                }
            }
            catch (Exception)
            {
                #region Catch
                #endregion
            }
        }

        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Ends the drag started in panelHeader_MouseDown, so later moves over the header
                // no longer shift the form.
                m_mouseDown = false;
            }
            catch (Exception Ex)
            {
                MessageBox.Show(this, Ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Starts a drag. The press point is kept in header coordinates, the same space as
                // the MouseMove arguments, so their difference is the drag distance.
                m_mouseDown = true;
                m_lastLocation = e.Location;

                // A size-all cursor left on the form is reset to the default arrow when a drag
                // starts.
                if (this.Cursor == Cursors.SizeAll)
                {
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception)
            {
                #region Catch
                #endregion
            }
        }

        #endregion
        
        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        #region Event Handler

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

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Wired to panelUpperChoose's Paint event. Draws a one-pixel light gray (204,204,204)
            // solid border around the format panel, which sets no border style of its own.
            Color borderColor = Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelUpperChoose.ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            // Same light gray border, drawn around the destination panel.
            Color borderColor = Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelDestination.ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }

        private void radioButtonPST_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when PST becomes checked and leaves the unchecked case to the newly
            // checked format's handler. It hides the file naming and attachment options and shows
            // the split option and the PST skip-empty-folders box.
            if (radioButtonPST.Checked == true)
            {
                labelFileNamingConvention.Visible = false;
                comboBoxFileNamingConvention.Visible = false;
                checkBoxSeprateFolder.Visible = false;
                checkBoxSPDF.Visible = false;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                // Every format handler resets the naming choice to Subject, so an index picked
                // under one format does not carry into another.
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                
                // Split PST after
                checkBoxSPPST.Visible = true;
                // The size box and its GB caption become visible here but stay disabled until
                // checkBoxSPPST is checked.
                numericUpDownPSTSize.Visible = true;
                label5.Visible = true;
                // checkBoxSPST and checkBoxEMBOX share position (29,69), and checkBoxSPPST and
                // checkBoxSMBOX share (29,33). The PST and MBOX handlers show one box of each pair
                // and hide the other.
                checkBoxSPST.Visible = true;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonMBOX_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when MBOX becomes checked. It hides all naming, attachment and split
            // options and shows the MBOX skip-empty-folders and exclude-extension boxes in the
            // spots the PST boxes use.
            if (radioButtonMBOX.Checked == true)
            {
                labelFileNamingConvention.Visible = false;
                comboBoxFileNamingConvention.Visible = false;
                checkBoxSeprateFolder.Visible = false;
                checkBoxSPDF.Visible = false;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = true;
                checkBoxEMBOX.Visible = true;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonOLM_CheckedChanged(object sender, EventArgs e)
        {
            // Button captioned MHT, which buttonExport_Click maps to the "MHT" code. Shows the
            // naming choice, enabled, plus the separate-attachment and skip-empty-folder boxes,
            // and hides the PDF, contact/calendar, split, MBOX and per-item options.
            if (radioButtonOLM.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                // Re-enables the naming controls, which the CSV, XLSX and JSON handlers leave
                // disabled.
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonPDF_CheckedChanged(object sender, EventArgs e)
        {
            // PDF is the only format that shows the two attachment-to-PDF boxes; otherwise its
            // layout matches HTML, DOC and DOCX.
            if (radioButtonPDF.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                // checkBoxEmbedAttachment sits at (242,46). checkBoxSaveCalender uses the same
                // spot and checkBoxItemSeparately sits one pixel lower, so each format handler
                // makes at most one of them visible.
                checkBoxEmbedAttachment.Visible = true;
                checkBoxAttachmentAsPDF.Visible = true;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonHTML_CheckedChanged(object sender, EventArgs e)
        {
            // Same layout as the DOC, DOCX and MHT handlers: enabled naming choice,
            // separate-attachment folder and skip-empty-folders.
            if (radioButtonHTML.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonMSG_CheckedChanged(object sender, EventArgs e)
        {
            // Like HTML, but also shows the iCalendar and vCard boxes in the spots the PDF
            // attachment boxes use.
            if (radioButtonMSG.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = true;
                checkBoxSaveContact.Visible = true;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
            else
            {
                // Runs when MSG loses its check and hides the two boxes that only MSG and EML
                // show; the EML handler has the same branch.
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
            }
        }

        private void radioButtonDOC_CheckedChanged(object sender, EventArgs e)
        {
            // Same layout as HTML.
            if (radioButtonDOC.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonDOCX_CheckedChanged(object sender, EventArgs e)
        {
            // Same layout as HTML and DOC.
            if (radioButtonDOCX.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonEML_CheckedChanged(object sender, EventArgs e)
        {
            // Same layout as MSG, with the same vCard and iCalendar boxes and the same else
            // branch.
            if (radioButtonEML.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = true;
                checkBoxSaveContact.Visible = true;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
            else
            {
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
            }
        }

        private void panelMBOX_Paint(object sender, PaintEventArgs e)
        {
            // Same light gray border, drawn around the format options panel.
            Color borderColor = Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelMBOX.ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Checks the destination, turns the dialog's controls into the static settings the export
        /// run reads, and opens Export_Operation modally. All flags are cleared first because the
        /// settings are static and would otherwise keep values from an earlier export. Options are
        /// read only inside the branch for the chosen format, so a box checked under another format
        /// and then hidden has no effect. Any exception raised here is shown in a message box
        /// instead of escaping the click.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared before the destination check, so a click rejected for its destination
                // leaves all four item-type flags false.
                m_boolProcessMail = false;
                m_boolProcessContact = false;
                m_boolProcessCalendar = false;
                m_boolProcessTask = false;

                Export_Operation.m_BoolExclude = false;
                Export_Operation.m_BoolEmbeddAttachment = false;
                Export_Operation.m_BoolAttachmentAsPDF = false;
                Export_Operation.m_BoolFolderOpen = false;
                Export_Operation.m_BoolEmptyFolder = false;
                Export_Operation.m_BoolFilterFrom = false;
                Export_Operation.m_BoolFilterTo = false;
                Export_Operation.m_BoolLogReport = false;
                Export_Operation.m_BoolSplitPST = false;
                Export_Operation.m_BoolSaveAttachment = false;
                Export_Operation.m_BoolSaveAsICS = false;
                Export_Operation.m_BoolSaveAsVCF = false;
                Export_Operation.m_BoolSaveItemSeparately = false;
                Export_Operation.m_bool = false;

                // An empty text and a folder that no longer exists are rejected with separate
                // messages. The text box is read-only, so the user fills it through the Browse
                // button.
                if (textBoxDestination.Text.Equals("") == false)
                {
                    if (Directory.Exists(textBoxDestination.Text) == false)
                    {
                        MessageBox.Show(this, "Please choose a valid destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Set only after the destination passes the checks, so a rejected click leaves
                // m_MigBool unchanged.
                Kernel_Email_Converter.m_MigBool = "started";

                if (radioButtonMBOX.Checked == true)
                {
                    // m_Choosed carries the format code. Only one radio button in the group can be
                    // checked, so one branch sets one code per click.
                    Kernel_Email_Converter.m_Choosed = "MBOX";

                    if (checkBoxErrorLog.Checked == true)
                    {
                        Export_Operation.m_BoolLogReport = true;
                    }

                    // Skip-empty-folders maps to m_BoolEmptyFolder for every format: through
                    // checkBoxSMBOX here, checkBoxSPST for PST and checkBoxSPDF for the remaining
                    // formats.
                    if (checkBoxSMBOX.Checked == true)
                    {
                        Export_Operation.m_BoolEmptyFolder = true;
                    }

                    // The exclude-extension option is read only for MBOX, the one format whose
                    // handler shows it.
                    if (checkBoxEMBOX.Checked == true)
                    {
                        Export_Operation.m_BoolExclude = true;
                    }
                }

                if (radioButtonPST.Checked == true)
                {
                    if (radioButtonPST.Checked == true)
                    {
                        Kernel_Email_Converter.m_Choosed = "PST";
                    }

                    if (checkBoxErrorLog.Checked == true)
                    {
                        Export_Operation.m_BoolLogReport = true;
                    }

                    if (checkBoxSPST.Checked == true)
                    {
                        Export_Operation.m_BoolEmptyFolder = true;
                    }
                    
                    if (checkBoxSPPST.Checked == true)
                    {
                        Export_Operation.m_BoolSplitPST = true;
                        // The split size comes from the size box, which is at least 1 because of
                        // its Minimum, and is converted to an int; e.g. 4 in the box gives
                        // m_FileSplitAt = 4, shown to the user with the GB caption beside it.
                        Export_Operation.m_FileSplitAt = Convert.ToInt32(numericUpDownPSTSize.Value);
                    }
                }

                // All remaining formats share this branch. Each sets its own m_Choosed code and
                // reads its own extra options, then the common options at the end of the branch
                // apply.
                if (radioButtonMSG.Checked == true || radioButtonCSV.Checked == true || radioButtonTXT.Checked == true || radioButtonJSON.Checked == true || radioButtonEML.Checked == true || radioButtonHTML.Checked == true || radioButtonPDF.Checked == true || radioButtonDOC.Checked == true || radioButtonDOCX.Checked == true || radioButtonOLM.Checked == true)
                {
                    if (radioButtonMSG.Checked == true)
                    {
                        Kernel_Email_Converter.m_Choosed = "MSG";
                        
                        // Contacts as vCard and calendars as iCalendar are read only for MSG and
                        // EML, the two formats whose handlers show these boxes.
                        if (checkBoxSaveContact.Checked == true)
                        {
                            Export_Operation.m_BoolSaveAsVCF = true;
                        }

                        if (checkBoxSaveCalender.Checked == true)
                        {
                            Export_Operation.m_BoolSaveAsICS = true;
                        }
                    }
                    
                    if (radioButtonEML.Checked == true)
                    {
                        Kernel_Email_Converter.m_Choosed = "EML";
                        
                        if (checkBoxSaveContact.Checked == true)
                        {
                            Export_Operation.m_BoolSaveAsVCF = true;
                        }

                        if (checkBoxSaveCalender.Checked == true)
                        {
                            Export_Operation.m_BoolSaveAsICS = true;
                        }
                    }
                    
                    if (radioButtonHTML.Checked == true)
                    {
                        Kernel_Email_Converter.m_Choosed = "HTML";
                    }
                    
                    if (radioButtonPDF.Checked == true)
                    {
                        Kernel_Email_Converter.m_Choosed = "PDF";
                        
                        // The PDF attachment options are read only here, where their boxes are
                        // visible.
                        if (checkBoxAttachmentAsPDF.Checked == true)
                        {
                            Export_Operation.m_BoolAttachmentAsPDF = true;
                        }

                        if (checkBoxEmbedAttachment.Checked == true)
                        {
                            Export_Operation.m_BoolEmbeddAttachment = true;
                        }
                    }
                    
                    if (radioButtonDOC.Checked == true)
                    {
                        Kernel_Email_Converter.m_Choosed = "DOC";
                    }

                    if (radioButtonCSV.Checked == true)
                    {
                        // CSV, the XLSX button and JSON each choose between a combined code and a
                        // _SEP code for saving each item separately; e.g. CSV with
                        // checkBoxItemSeparately checked yields "CSV_SEP".
                        if (checkBoxItemSeparately.Checked == true)
                        {
                            Kernel_Email_Converter.m_Choosed = "CSV_SEP";
                        }
                        else
                        {
                            Kernel_Email_Converter.m_Choosed = "CSV";
                        }
                    }

                    if (radioButtonTXT.Checked == true)
                    {
                        // radioButtonTXT is the button captioned XLSX and produces "XLSX" or
                        // "XLSX_SEP".
                        if (checkBoxItemSeparately.Checked == true)
                        {
                            Kernel_Email_Converter.m_Choosed = "XLSX_SEP";
                        }
                        else
                        {
                            Kernel_Email_Converter.m_Choosed = "XLSX";
                        }
                    }

                    if (radioButtonJSON.Checked == true)
                    {
                        if (checkBoxItemSeparately.Checked == true)
                        {
                            Kernel_Email_Converter.m_Choosed = "JSON_SEP";
                        }
                        else
                        {
                            Kernel_Email_Converter.m_Choosed = "JSON";
                        }
                    }
                    
                    if (radioButtonDOCX.Checked == true)
                    {
                        Kernel_Email_Converter.m_Choosed = "DOCX";
                    }
                   
                    if (radioButtonOLM.Checked == true)
                    {
                        // radioButtonOLM is the button captioned MHT and produces "MHT".
                        Kernel_Email_Converter.m_Choosed = "MHT";
                    }
                    
                    if (checkBoxErrorLog.Checked == true)
                    {
                        Export_Operation.m_BoolLogReport = true;
                    }
                    
                    if (checkBoxSPDF.Checked == true)
                    {
                        Export_Operation.m_BoolEmptyFolder = true;
                    }

                    // Assigned only for the formats in this branch; for PST and MBOX it stays
                    // false from the reset above.
                    Export_Operation.m_BoolSaveAttachment = checkBoxSeprateFolder.Checked;
                    // The index is passed even when the combo is disabled (CSV, XLSX or JSON
                    // without per-item saving). It is then 0 unless the user picked another entry
                    // while per-item saving was checked.
                    Export_Operation.m_FileNamingIndex = comboBoxFileNamingConvention.SelectedIndex;
                }

                // Applies to every format, so the log flag depends only on this checkbox, whatever
                // the branches above did.
                if (checkBoxErrorLog.Checked == true)
                {
                    Export_Operation.m_BoolLogReport = true;
                }
                
                // Item types are read last. The item checkbox handlers keep at least one of the
                // four checked.
                if (checkBoxMail.Checked == true)
                {
                    m_boolProcessMail = true;
                }

                if (checkBoxContact.Checked == true)
                {
                    m_boolProcessContact = true;
                }

                if (checkBoxCalendar.Checked == true)
                {
                    m_boolProcessCalendar = true;
                }

                if (checkBoxTask.Checked == true)
                {
                    m_boolProcessTask = true;
                }

                // hh is the 12-hour clock with no AM/PM marker, so 2:05:09 PM and 2:05:09 AM on
                // the same day both give the time part 02-05-09. The day comes first, then the
                // month and the four-digit year.
                string Current_Local_Time = System.DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                string Modified_Folder = "Export_" + Current_Local_Time;
                // The export goes into a new subfolder of the chosen folder, e.g. D:\Out\Export_
                // followed by the stamp. This method only builds the path and does not create the
                // folder.
                Kernel_Email_Converter.m_MainPath = textBoxDestination.Text + "\\" + Modified_Folder;

                Export_Operation obj = new Export_Operation();
                // Blocks until the export dialog closes, so all settings above must be in place
                // before this call.
                obj.ShowDialog();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(this, Ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void buttonBrowseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses an OpenFileDialog as a folder picker. Name validation and the file-exists
                // check are off, so the placeholder name "Folder" is accepted in any directory,
                // and the chosen folder is the directory part of the returned path. Cancelling
                // leaves the destination unchanged, and exceptions are swallowed.
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.ValidateNames = false;
                    openFileDialog.CheckFileExists = false;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.FileName = "Folder";
                    openFileDialog.Title = "Select a Folder";

                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Example: accepting the dialog in D:\Out returns D:\Out\Folder, and
                        // GetDirectoryName reduces it to D:\Out.
                        string strPath = Path.GetDirectoryName(openFileDialog.FileName);
                        // The full path is also set as the text box tooltip, so a path wider than
                        // the box can still be read.
                        toolTip1.SetToolTip(textBoxDestination, strPath);
                        textBoxDestination.Text = strPath;
                    }
                }
            }
            catch (Exception)
            {
                #region Catch
                #endregion
            }
        }

        private void checkBoxSPPST_CheckedChanged(object sender, EventArgs e)
        {
            // The size box and its GB caption are enabled only while splitting is checked;
            // buttonExport_Click also reads the size only in that case.
            if (checkBoxSPPST.Checked == true)
            {
                numericUpDownPSTSize.Enabled = true;
                label5.Enabled = true;
            }
            else
            {
                numericUpDownPSTSize.Enabled = false;
                label5.Enabled = false;
            }
        }

        private void panel1_Paint_1(object sender, PaintEventArgs e)
        {
            // Same light gray border, drawn around the item-type filter panel.
            Color borderColor = Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panel1.ClientRectangle, borderColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// To reset values for restore filter
        /// </summary>
        private void funToResetSavedFilter()
        {
            // Any exception stops the reset partway and is swallowed, leaving the fields before
            // the failing line already cleared.
            try
            {
                // Clears the mail filter's applied status and every field toggle and text. Its
                // date range is reset to the seven days ending now; e.g. a reset at noon gives a
                // range from noon seven days earlier to now.
                ClassForValueCustomFilter.M_FilterStatusEmail = false;
                
                ClassForValueCustomFilter.MailFilter.b_From = false;
                ClassForValueCustomFilter.MailFilter.b_To = false;
                ClassForValueCustomFilter.MailFilter.b_Cc = false;
                ClassForValueCustomFilter.MailFilter.b_Bcc = false;
                ClassForValueCustomFilter.MailFilter.b_Subject = false;
                ClassForValueCustomFilter.MailFilter.b_Body = false;
                ClassForValueCustomFilter.MailFilter.b_ReadUnread = false;
                ClassForValueCustomFilter.MailFilter.b_Read = false;
                ClassForValueCustomFilter.MailFilter.b_Unread = false;
                ClassForValueCustomFilter.MailFilter.b_Attachment = false;
                ClassForValueCustomFilter.MailFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.MailFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.MailFilter.b_Date = false;
                ClassForValueCustomFilter.MailFilter.b_DateFrom = false;
                ClassForValueCustomFilter.MailFilter.b_DateTo = false;
                ClassForValueCustomFilter.MailFilter.strFrom = "";
                ClassForValueCustomFilter.MailFilter.strTo = "";
                ClassForValueCustomFilter.MailFilter.strCc = "";
                ClassForValueCustomFilter.MailFilter.strBcc = "";
                ClassForValueCustomFilter.MailFilter.strSubject = "";
                ClassForValueCustomFilter.MailFilter.strBody = "";
                ClassForValueCustomFilter.MailFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.MailFilter.strDateTo = DateTime.Now;
                
                // The contact filter gets the same treatment: status, toggles and texts cleared,
                // and a seven-day date range ending now.
                ClassForValueCustomFilter.M_FilterStatusContact = false;

                ClassForValueCustomFilter.ContactFilter.b_Name = false;
                ClassForValueCustomFilter.ContactFilter.b_City = false;
                ClassForValueCustomFilter.ContactFilter.b_Email = false;
                ClassForValueCustomFilter.ContactFilter.b_Contact = false;
                ClassForValueCustomFilter.ContactFilter.b_JobTitle = false;
                ClassForValueCustomFilter.ContactFilter.b_Company = false;
                ClassForValueCustomFilter.ContactFilter.strName = "";
                ClassForValueCustomFilter.ContactFilter.strCity = "";
                ClassForValueCustomFilter.ContactFilter.strEmail = "";
                ClassForValueCustomFilter.ContactFilter.strContact = "";
                ClassForValueCustomFilter.ContactFilter.strJobTitle = "";
                ClassForValueCustomFilter.ContactFilter.strCompany = "";
                ClassForValueCustomFilter.ContactFilter.b_Attachment = false;
                ClassForValueCustomFilter.ContactFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.ContactFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.ContactFilter.b_Date = false;
                ClassForValueCustomFilter.ContactFilter.b_DateFrom = false;
                ClassForValueCustomFilter.ContactFilter.b_DateTo = false;
                ClassForValueCustomFilter.ContactFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.ContactFilter.strDateTo = DateTime.Now;
                
                // The calendar filter also clears its recurrence and location toggles and resets
                // three ranges (date, start and end) to the last seven days.
                ClassForValueCustomFilter.M_FilterStatusCalendar = false;

                ClassForValueCustomFilter.CalendarFilter.b_Organizer = false;
                ClassForValueCustomFilter.CalendarFilter.b_Subject = false;
                ClassForValueCustomFilter.CalendarFilter.b_Body = false;
                ClassForValueCustomFilter.CalendarFilter.strOrganizer = "";
                ClassForValueCustomFilter.CalendarFilter.strSubject = "";
                ClassForValueCustomFilter.CalendarFilter.strBody = "";
                ClassForValueCustomFilter.CalendarFilter.b_Attachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_Date = false;
                ClassForValueCustomFilter.CalendarFilter.b_DateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_DateTo = false;
                ClassForValueCustomFilter.CalendarFilter.b_StartDate = false;
                ClassForValueCustomFilter.CalendarFilter.b_StartDateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_StartDateTo = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDate = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDateTo = false;
                ClassForValueCustomFilter.CalendarFilter.b_Recurrence = false;
                ClassForValueCustomFilter.CalendarFilter.b_HasRecurrence = false;
                ClassForValueCustomFilter.CalendarFilter.b_NoRecurrence = false;
                ClassForValueCustomFilter.CalendarFilter.b_Location = false;
                ClassForValueCustomFilter.CalendarFilter.strStartDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strStartDateTo = DateTime.Now;
                ClassForValueCustomFilter.CalendarFilter.strEndDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strEndDateTo = DateTime.Now;
                ClassForValueCustomFilter.CalendarFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strDateTo = DateTime.Now;

                // The task filter also clears its recurrence and recipient toggles and resets
                // three ranges (date, start and due) to the last seven days.
                ClassForValueCustomFilter.M_FilterStatusTask = false;

                ClassForValueCustomFilter.TaskFilter.b_Owner = false;
                ClassForValueCustomFilter.TaskFilter.b_Subject = false;
                ClassForValueCustomFilter.TaskFilter.b_Body = false;
                ClassForValueCustomFilter.TaskFilter.strOwner = "";
                ClassForValueCustomFilter.TaskFilter.strSubject = "";
                ClassForValueCustomFilter.TaskFilter.strBody = "";
                ClassForValueCustomFilter.TaskFilter.b_Attachment = false;
                ClassForValueCustomFilter.TaskFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.TaskFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.TaskFilter.b_Date = false;
                ClassForValueCustomFilter.TaskFilter.b_DateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_DateTo = false;
                ClassForValueCustomFilter.TaskFilter.b_StartDate = false;
                ClassForValueCustomFilter.TaskFilter.b_StartDateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_StartDateTo = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDate = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDateTo = false;
                ClassForValueCustomFilter.TaskFilter.b_Recurrence = false;
                ClassForValueCustomFilter.TaskFilter.b_HasRecurrence = false;
                ClassForValueCustomFilter.TaskFilter.b_NoRecurrence = false;
                ClassForValueCustomFilter.TaskFilter.b_Recepient = false;
                ClassForValueCustomFilter.TaskFilter.b_HasRecepient = false;
                ClassForValueCustomFilter.TaskFilter.b_NoRecepient = false;
                ClassForValueCustomFilter.TaskFilter.strStartDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strStartDateTo = DateTime.Now;
                ClassForValueCustomFilter.TaskFilter.strDueDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strDueDateTo = DateTime.Now;
                ClassForValueCustomFilter.TaskFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strDateTo = DateTime.Now;
            }
            catch (Exception)
            {
                #region Catch
                #endregion
            }
        }

        private void buttonCustomFilter_Click(object sender, EventArgs e)
        {
            // Cleared first and then set from the checkboxes below before CustomFilter opens, so
            // the shared item-type flags match the current checkboxes while that dialog is shown.
            m_boolProcessMail = false;
            m_boolProcessContact = false;
            m_boolProcessCalendar = false;
            m_boolProcessTask = false;

            // The user is asked only when a filter was saved earlier. Yes sets
            // CustomFilter.m_RestoreFilter and leaves the saved values in place. No wipes them
            // with funToResetSavedFilter and clears M_FilterApplied. With no saved status,
            // m_RestoreFilter keeps whatever value it had.
            if (ClassForValueCustomFilter.M_FilterStatusEmail == true || ClassForValueCustomFilter.M_FilterStatusContact == true || ClassForValueCustomFilter.M_FilterStatusCalendar == true || ClassForValueCustomFilter.M_FilterStatusTask == true)
            {
                if (MessageBox.Show(this, "Do you want to reload filter?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    CustomFilter.m_RestoreFilter = true;
                }
                else
                {
                    funToResetSavedFilter();
                    CustomFilter.m_RestoreFilter = false;
                    ClassForValueCustomFilter.M_FilterApplied = false;
                }
            }

            if (checkBoxMail.Checked == true)
            {
                m_boolProcessMail = true;
            }

            if (checkBoxContact.Checked == true)
            {
                m_boolProcessContact = true;
            }

            if (checkBoxCalendar.Checked == true)
            {
                m_boolProcessCalendar = true;
            }

            if (checkBoxTask.Checked == true)
            {
                m_boolProcessTask = true;
            }

            // Shown modally with this form as owner; a MaximumSize equal to this form's size keeps
            // the filter dialog from growing larger than the export dialog.
            CustomFilter obj = new CustomFilter();
            obj.Owner = this;
            obj.MaximumSize = this.Size;
            obj.ShowDialog();

            // After the dialog closes, M_FilterApplied selects image 1 (filter-applied) or image 0
            // (filter) from imageListFilter and the matching caption.
            if (ClassForValueCustomFilter.M_FilterApplied)
            {
                buttonCustomFilter.ImageIndex = 1;

                bool B_filteremail = ClassForValueCustomFilter.M_FilterStatusEmail;
                bool B_filtercontact = ClassForValueCustomFilter.M_FilterStatusContact;
                bool B_filtercalendar = ClassForValueCustomFilter.M_FilterStatusCalendar;
                bool B_filtertask = ClassForValueCustomFilter.M_FilterStatusTask;

                if (B_filteremail && B_filtercontact && B_filtercalendar && B_filtertask)
                {
                    labelFilterInfo.Text = "Applied filter for Mail Items, Contact Items, Calendar Items, Task Items.";
                }
                else
                {
                    // Builds the caption from the set statuses. Mail and calendar give "Applied
                    // filter for Mail Items, Calendar Items,", and TrimEnd drops the trailing
                    // comma before the period is added. " Task Items" carries no comma, so a
                    // caption ending with it needs no trimming. If none of the four is set, the
                    // result is "Applied filter for.".
                    string strFilterApplied = "Applied filter for";

                    if (B_filteremail)
                    {
                        strFilterApplied += " Mail Items,";
                    }

                    if (B_filtercontact)
                    {
                        strFilterApplied += " Contact Items,";
                    }

                    if (B_filtercalendar)
                    {
                        strFilterApplied += " Calendar Items,";
                    }

                    if (B_filtertask)
                    {
                        strFilterApplied += " Task Items";
                    }

                    strFilterApplied = strFilterApplied.TrimEnd(',');
                    strFilterApplied += ".";

                    labelFilterInfo.Text = strFilterApplied;
                }
            }
            else
            {
                buttonCustomFilter.ImageIndex = 0;
                labelFilterInfo.Text = "Apply filter for Mail Items, Contact Items, Calendar Items, Task Items.";
            }
        }

        private void checkBoxGMBOX_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxOPDF_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxEMBOX_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxSPDF_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void ExportFileDialogMain_Load(object sender, EventArgs e)
        {
            try
            {
                // The designed client height is 598. If the form is shorter when loaded, scrolling
                // is turned on with a 670x614 minimum scroll area, a little larger than the
                // designed 654x598 client area, and the view starts at the top left. Exceptions
                // are swallowed.
                if (ClientSize.Height < 598)
                {
                    this.AutoScroll = true;
                    this.AutoScrollMinSize = new Size(670, 614);
                    this.VerticalScroll.Value = 0;
                    this.HorizontalScroll.Value = 0;
                }
            }
            catch (Exception)
            {
                #region Catch
                #endregion
            }
        }
    
        private void checkBoxTask_CheckedChanged(object sender, EventArgs e)
        {
            // All four boxes start checked, and the four item-type handlers keep at least one
            // checked. When this uncheck would leave all four clear, the handler warns and
            // re-checks the same box. Re-checking raises this event again, but the condition is
            // then false, so it does not loop.
            if (checkBoxTask.Checked == false && checkBoxCalendar.Checked == false && checkBoxContact.Checked == false && checkBoxMail.Checked == false)
            {
                MessageBox.Show(this, "All type of items can't be avoid.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                checkBoxTask.Checked = true;
            }
        }

        private void checkBoxCalendar_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as checkBoxTask_CheckedChanged, restoring the calendar box.
            if (checkBoxCalendar.Checked == false && checkBoxTask.Checked == false && checkBoxContact.Checked == false && checkBoxMail.Checked == false)
            {
                MessageBox.Show(this, "All type of items can't be avoid.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                checkBoxCalendar.Checked = true;
            }
        }

        private void checkBoxContact_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as checkBoxTask_CheckedChanged, restoring the contact box.
            if (checkBoxContact.Checked == false && checkBoxCalendar.Checked == false && checkBoxTask.Checked == false && checkBoxMail.Checked == false)
            {
                MessageBox.Show(this, "All type of items can't be avoid.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                checkBoxContact.Checked = true;
            }
        }

        private void checkBoxMail_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as checkBoxTask_CheckedChanged, restoring the mail box.
            if (checkBoxMail.Checked == false && checkBoxCalendar.Checked == false && checkBoxContact.Checked == false && checkBoxTask.Checked == false)
            {
                MessageBox.Show(this, "All type of items can't be avoid.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                checkBoxMail.Checked = true;
            }
        }

        private void radioButtonCSV_CheckedChanged(object sender, EventArgs e)
        {
            // Shows the naming choice but disabled until checkBoxItemSeparately is checked. Also
            // shows that box and hides the PDF, contact/calendar, split and MBOX options.
            if (radioButtonCSV.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = false;
                comboBoxFileNamingConvention.Enabled = false;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxItemSeparately.Visible = true;
                // Unchecking here means CSV, XLSX and JSON each start without per-item saving. If
                // the box was checked, its handler runs and disables the naming controls again.
                checkBoxItemSeparately.Checked = false;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
            }
        }

        private void radioButtonTXT_CheckedChanged(object sender, EventArgs e)
        {
            // radioButtonTXT is the button captioned XLSX; same layout as CSV.
            if (radioButtonTXT.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = false;
                comboBoxFileNamingConvention.Enabled = false;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxItemSeparately.Visible = true;
                checkBoxItemSeparately.Checked = false;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
            }
        }

        private void radioButtonJSON_CheckedChanged(object sender, EventArgs e)
        {
            // Same layout as CSV.
            if (radioButtonJSON.Checked == true)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = false;
                comboBoxFileNamingConvention.Enabled = false;
                checkBoxSeprateFolder.Visible = true;
                checkBoxSPDF.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxItemSeparately.Visible = true;
                checkBoxItemSeparately.Checked = false;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
               
                // Split PST after
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxSPST.Visible = false;
                checkBoxSMBOX.Visible = false;
                checkBoxEMBOX.Visible = false;
            }
        }

        private void checkBoxItemSeparately_CheckedChanged(object sender, EventArgs e)
        {
            // The naming label and combo are enabled exactly while this box is checked, which only
            // happens while CSV, XLSX or JSON shows it.
            if (checkBoxItemSeparately.Checked == true)
            {
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
            }
            else
            {
                labelFileNamingConvention.Enabled = false;
                comboBoxFileNamingConvention.Enabled = false;
            }
        }

        private void ExportFileDialogMain_Activated(object sender, EventArgs e)
        {
            try
            {
                // Runs each time the form becomes active and refreshes the header caption from
                // CForLaunchUp.m_Universal_Name. The free-version flag changes only the label's
                // width, 220 versus 192 pixels.
                if (CForLaunchUp.m_bFreeVersion == true)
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
            {
                #region Catch
                #endregion
            }
        }
        #endregion
    }
}
