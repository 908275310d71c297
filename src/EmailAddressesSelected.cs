/*
 * Lets the user pick a destination folder and the item types and address fields to harvest, runs
 * the extraction through the MigrationLevel dialog, then shows and saves the addresses it
 * gathered. Settings travel through static state: buttonExtract_Click writes the MigrationLevel
 * flags from the check boxes and sets Kernel_Email_Converter.m_MainPath before showing
 * MigrationLevel modally. Afterwards, those same flags and MigrationLevel's address lists drive
 * the combo box, the grid and every save routine. The combo box and grid stay disabled and the
 * Save button hidden until an extraction run has finished. Saving goes through a context menu that
 * offers per-category columns in XLSX or CSV, or a contact-import CSV with duplicates removed. The
 * custom header panel carries the close button and drag handlers that stop the window from being
 * dragged onto the taskbar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Storage.Pst;
using System.Runtime.CompilerServices;
using System.Diagnostics;
namespace RenbeRix
{
    public partial class EmailAddressesSelected : Form
    {

        #region *********** MEMBER VARIABLES ***********
        /// <summary>
        /// Set by a mouse press on the header panel and cleared on release; panel1_MouseMove moves
        /// the form only while this is true.
        /// </summary>
        bool m_mouseDown;
        /// <summary>
        /// Pointer position at the press, in header-panel client coordinates. Each move offsets the
        /// form by the pointer's distance from this point, so the grabbed spot stays under the
        /// cursor.
        /// </summary>
        Point m_lastLocation;
        /// <summary>
        /// Static, so one value is shared by every instance and is visible to other classes;
        /// buttonExtract_Click resets it to false at the start of each extraction run.
        /// </summary>
        public static bool m_BoolFolderOpen = false;
        #endregion

        #region *********** CONSTRUCTORS ***********
        /// <summary>
        /// Initializes the form and its window style
        /// </summary>   
        public EmailAddressesSelected()
        {
            // InitializeComponent must run first: it creates every control and wires the handlers
            // that the rest of the class relies on.
            InitializeComponent();

            // A fixed single border replaces the default sizable one, so the form keeps the 692 by
            // 532 client size laid out in the designer. With ControlBox off there are no system
            // title-bar buttons, which leaves the header's own close button as the way out.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            int windowHeight = this.ClientSize.Height;

            // Dragging starts disarmed; only panelHeader_MouseDown turns it on.
            m_mouseDown = false;
        }
        #endregion

        #region *********** EVENT HANDLING ***********

        /// <summary>
        /// Function to minimize the window
        /// </summary>      
        private void buttonMinimize_Click(object sender, EventArgs e)
        {
            // Minimizing goes through WindowState because the system control box is hidden.
            this.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Function to close the window
        /// </summary>      
        private void buttonCross_Click(object sender, EventArgs e)
        {
            // Disposing ends the form and releases its controls and the components container (see
            // Dispose in the designer part). The instance cannot be shown again afterwards, so a
            // new EmailAddressesSelected is needed for each use.
            this.Dispose();

        }

        /// <summary>
        /// The screen edge the taskbar sits on, inferred by GetTaskBarLocation from the primary
        /// screen's working area. panel1_MouseMove uses it to decide which edge the pointer must
        /// keep away from.
        /// </summary>
        private enum TaskBarLocation
        {
            TOP,
            BOTTOM,
            LEFT,
            RIGHT
        }

        /// <summary>
        /// This fxn returns current taskbar location
        /// </summary>
        /// <returns></returns>
        private TaskBarLocation GetTaskBarLocation()
        {
            // BOTTOM is the fallback. It stays when the working area spans the full width and
            // starts at y = 0, which includes a working area equal to the whole screen.
            TaskBarLocation location = TaskBarLocation.BOTTOM;

            // A full-width working area means the taskbar takes height, not width, so it lies
            // along the top or bottom; otherwise it occupies a side strip.
            if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width)
            {
                // A working area that starts below y = 0 leaves room above it, so the taskbar is
                // on top; for example, a 40-pixel top bar gives WorkingArea.Top = 40.
                if (Screen.PrimaryScreen.WorkingArea.Top > 0)
                {
                    location = TaskBarLocation.TOP;
                }
            }
            else
            {
                // A positive left edge of the working area puts the strip on the left. Any
                // narrower working area that starts at x = 0 is taken as a right-hand taskbar.
                if (Screen.PrimaryScreen.WorkingArea.Left > 0)
                {
                    location = TaskBarLocation.LEFT;
                }
                else
                {
                    location = TaskBarLocation.RIGHT;
                }
            }
            return location;
        }
        /// <summary>
        /// Function to allow drag of the window
        /// </summary> 
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // Errors during a drag are swallowed, so a failed move never interrupts mouse
            // handling; the form simply stays where it was.
            try
            {
                // Mouse moves without a prior press on the header are ignored, so hovering over
                // the header does nothing.
                if (m_mouseDown == true)
                {
                    // The taskbar edge is read again on every move, so a taskbar that was moved
                    // during the session is still taken into account.
                    TaskBarLocation location = GetTaskBarLocation();

                    if (location == TaskBarLocation.TOP)
                    {
                        // The strip height is the screen height minus the working-area height; for
                        // example, 1080 − 1040 = 40 pixels.
                        int priHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        // Location.Y + e.Y approximates the pointer's screen Y. It must stay more
                        // than 10 pixels below a top taskbar: with a 40-pixel strip, a move is
                        // accepted only while that sum exceeds 50, and otherwise this event leaves
                        // the form in place.
                        if (this.Location.Y + e.Y > (priHeight + 10))
                        {
                            // New position = old position + (current pointer − pointer at press).
                            // Example: form at (100, 200), pressed at (50, 10), pointer now at
                            // (60, 15) gives (110, 205).
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (location == TaskBarLocation.BOTTOM)
                    {
                        int priHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        // With a bottom taskbar the limit is measured from the screen bottom. On a
                        // 1080-pixel screen with a 40-pixel strip, the pointer must stay above
                        // 1080 − 50 = 1030.
                        if ((this.Location.Y + e.Y) < (Screen.PrimaryScreen.Bounds.Height - (priHeight + 10)))
                        {
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (location == TaskBarLocation.LEFT)
                    {
                        // The same rule applies horizontally: the strip width is the screen width
                        // minus the working-area width.
                        int priWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        // The pointer's X must exceed the strip width plus 10; for example, a
                        // 60-pixel left strip requires X > 70.
                        if (this.Location.X + e.X > (priWidth + 10))
                        {
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else
                    {
                        int priWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        // For a right-hand strip the pointer's X must stay below the screen width
                        // minus (strip width + 10); for example, 1920 − (60 + 10) = 1850.
                        if ((this.Location.X + e.X) < (Screen.PrimaryScreen.Bounds.Width - (priWidth + 10)))
                        {
                            // Same offset formula as the other three branches; only the guard
                            // before it differs.
                            this.Location = new Point((this.Location.X - m_lastLocation.X) + e.X, (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                }

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Function to stop moving the window when the mouse is released
        /// </summary>      
        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Clearing the flag makes later MouseMove events on the header do nothing until
                // the next press.
                m_mouseDown = false;
            }
            catch (Exception ex)
            {
                // The caption here is the form's Text, while the other handlers in this class use
                // CForLaunchUp.m_Universal_Name.
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Function to move the window when the mouse is down
        /// </summary>      
        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = true;
                // The press point must be recorded before any move arrives, because
                // panel1_MouseMove computes every new location from it.
                m_lastLocation = e.Location;
                // A SizeAll cursor left on the form is put back to the default arrow when a drag
                // begins.
                if (this.Cursor == Cursors.SizeAll)
                {
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        ///  Extracts and lists the email addresses of the selected item types
        /// </summary>  
        private void buttonExtract_Click(object sender, EventArgs e)
        {
            // Every flag is cleared first so that choices from a previous run never carry into
            // this one; the checks below only ever set flags to true.
            m_BoolFolderOpen = false;
            MigrationLevel.m_BoolContact = false;
            MigrationLevel.m_BoolCalendar = false;
            MigrationLevel.m_BoolTask = false;
            MigrationLevel.m_BoolTo = false;
            MigrationLevel.m_BoolCC = false;
            MigrationLevel.m_BoolBCC = false;
            MigrationLevel.m_BoolFrom = false;
            MigrationLevel.m_BoolMB = false;
            MigrationLevel.m_BoolMH = false;
            MigrationLevel.m_BoolMail = false;
            MigrationLevel.m_BoolJournal = false;
            // m_bool is cleared along with the other flags; this form never sets it to true
            // afterwards.
            MigrationLevel.m_bool = false;
            MigrationLevel.m_BoolLogReport = false;
            // Emptied before validation, so an attempt that is rejected below also leaves the
            // combo box without categories.
            comboBoxList.Items.Clear();

            // At least one of the five bold item-type boxes must be ticked. The From/To/Cc/Bcc
            // boxes alone do not count, because they only refine email items.
            if (this.checkBoxEmail.Checked == false && this.checkBoxContact.Checked == false && this.checkBoxCalendar.Checked == false
                && this.checkBoxTask.Checked == false && this.checkBoxJournal.Checked == false)
            {
                MessageBox.Show(this, "Please check atleast one item type to Extract", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                // Returning here leaves every flag false and extracts nothing.
                return;
            }
            #region *********** vaiable declaration ***********
            // The address-field flags are set only inside this block. With Email Items unchecked,
            // From, To, Cc and Bcc stay false even if their boxes still show ticks.
            if (this.checkBoxEmail.Checked == true)
            {
                // Email Items on its own sets m_BoolMail; the four sub-boxes below then decide
                // which address fields are collected.
                MigrationLevel.m_BoolMail = true;

                if (this.checkBoxBCC.Checked == true)
                {
                    MigrationLevel.m_BoolBCC = true;
                }
                if (this.checkBoxCC.Checked == true)
                {
                    MigrationLevel.m_BoolCC = true;
                }
                if (this.checkBoxTo.Checked == true)
                {
                    MigrationLevel.m_BoolTo = true;
                }
                if (this.checkBoxFrom.Checked == true)
                {
                    MigrationLevel.m_BoolFrom = true;
                }
                // The designer creates the Message Header and Message Body boxes hidden, disabled
                // and unchecked, so m_BoolMH and m_BoolMB stay false unless those designer
                // settings change.
                if (this.checkBoxMH.Checked == true)
                {
                    MigrationLevel.m_BoolMH = true;
                }
                if (this.checkBoxMB.Checked == true)
                {
                    MigrationLevel.m_BoolMB = true;
                }
            }
            // Journal, Contacts, Calendar and Tasks do not depend on Email Items; each maps to
            // exactly one flag.
            if (this.checkBoxJournal.Checked == true)
            {
                MigrationLevel.m_BoolJournal = true;
            }

            if (this.checkBoxContact.Checked == true)
            {
                MigrationLevel.m_BoolContact = true;
            }
            if (this.checkBoxCalendar.Checked == true)
            {
                MigrationLevel.m_BoolCalendar = true;
            }
            if (this.checkBoxTask.Checked == true)
            {
                MigrationLevel.m_BoolTask = true;
            }
            // The error-log choice is independent of the item types and reaches MigrationLevel
            // through m_BoolLogReport.
            if(this.checkBoxGetLog.Checked == true)
            {
                MigrationLevel.m_BoolLogReport = true;
            }

            #endregion
            // An empty destination and a path that does not exist get the same message; only an
            // existing folder starts an extraction.
            if (this.textBoxDestination.Text.Equals("") == false)
            {
                
                // Directory.Exists is false for a folder that was removed or became unreachable
                // after browsing, so such a folder is rejected here.
                if (Directory.Exists(this.textBoxDestination.Text) == false)
                {
                    MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                }
                else
                {
                    string dt;
                    string foldername;
                    // The stamp pattern is day-month-year, an underscore, then hour-minute-second,
                    // with hh giving the 12-hour clock.
                    dt = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                    foldername = "Extract_" + dt;
                    // The run folder path goes into the shared Kernel_Email_Converter.m_MainPath
                    // before MigrationLevel opens. This form only builds the path string; it does
                    // not create the folder.
                    Kernel_Email_Converter.m_MainPath = this.textBoxDestination.Text + "\\" + foldername;
                    MigrationLevel obj = new MigrationLevel();
                    // ShowDialog blocks until MigrationLevel closes. Everything below reads the
                    // static flags and address lists as they stand at that point.
                    obj.ShowDialog();

                    // 'All Email Address' is always added first so that index 0 selects the
                    // combined view. The other categories follow in this fixed order, which
                    // differs from the column order used when saving.
                    comboBoxList.Items.Add("All Email Address");
                    // Each category appears only if its flag is still true after the dialog
                    // returns. For example, with only Contacts and From ticked, the list is 'All
                    // Email Address', 'Contacts', 'From'.
                    if (MigrationLevel.m_BoolContact == true)
                    {
                        comboBoxList.Items.Add("Contacts");
                    }
                    if (MigrationLevel.m_BoolMB == true)
                    {
                        comboBoxList.Items.Add("Message Body");
                    }
                    if (MigrationLevel.m_BoolMH == true)
                    {
                        comboBoxList.Items.Add("Message Header");
                    }
                    if (MigrationLevel.m_BoolFrom == true)
                    {
                        comboBoxList.Items.Add("From");
                    }
                    if (MigrationLevel.m_BoolTo == true)
                    {
                        comboBoxList.Items.Add("To");
                    }
                    if (MigrationLevel.m_BoolTask == true)
                    {
                        comboBoxList.Items.Add("Tasks");
                    }
                    if (MigrationLevel.m_BoolCalendar == true)
                    {
                        comboBoxList.Items.Add("Calendar");
                    }
                    if (MigrationLevel.m_BoolBCC == true)
                    {
                        comboBoxList.Items.Add("Bcc");
                    }
                    if (MigrationLevel.m_BoolCC == true)
                    {
                        comboBoxList.Items.Add("Cc");
                    }
                    if (MigrationLevel.m_BoolJournal == true)
                    {
                        comboBoxList.Items.Add("Journal");
                    }


                    // Moving from no selection (−1 after Items.Clear) to 0 raises
                    // comboBoxList_SelectedIndexChanged, which already fills the grid for the
                    // combined view. The block that follows repeats that fill and gives the same
                    // rows and total.
                    this.comboBoxList.SelectedIndex = 0;
                    // These controls are enabled only on this path, so they stay disabled until
                    // the first completed extraction and remain enabled afterwards.
                    labelAdFound.Enabled = true;
                    comboBoxList.Enabled = true;
                    dataGridView1.Enabled = true;

                    // Save becomes visible only here, so the save menu is reachable only after an
                    // extraction run has returned.
                    this.buttonSave.Visible = true;





                    // This mirrors the 'All Email Address' case of
                    // comboBoxList_SelectedIndexChanged. Because index 0 was just selected, the
                    // combined case is the one reached here.
                    string str = comboBoxList.SelectedItem.ToString();
                    // Clearing first keeps rows from the earlier fill, or from an earlier run,
                    // from stacking up.
                    dataGridView1.Rows.Clear();
                    switch (str)
                    {
                        case "All Email Address":
                            // Rows are appended list by list without merging, so an address found
                            // in both From and To appears twice.
                            foreach (string se in MigrationLevel.EAFrom)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            foreach (string se in MigrationLevel.EATo)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            foreach (string se in MigrationLevel.EACC)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            foreach (string se in MigrationLevel.EABCC)
                            {
                                dataGridView1.Rows.Add(se);
                            }

                            foreach (string se in MigrationLevel.EAContact)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            foreach (string se in MigrationLevel.EATask)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            foreach (string se in MigrationLevel.EACalendar)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            foreach (string se in MigrationLevel.EAJornal)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            // The total adds up the eight lists shown above and leaves out the
                            // message-header and message-body lists; for example, 3 From + 2 To +
                            // 1 Contact gives 'Total: 6'.
                            this.labelcount.Text = "Total: "+(MigrationLevel.EAContact.Count + MigrationLevel.EACalendar.Count + MigrationLevel.EATask.Count + MigrationLevel.EAJornal.Count + MigrationLevel.EABCC.Count + MigrationLevel.EACC.Count + MigrationLevel.EAFrom.Count + MigrationLevel.EATo.Count).ToString();
                            break;
                        // Single-category cases show one list, duplicates included, with its own
                        // count.
                        case "Contacts":
                            foreach (string se in MigrationLevel.EAContact)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: "+MigrationLevel.EAContact.Count.ToString();
                            break;
                        case "Calendar":
                            foreach (string se in MigrationLevel.EACalendar)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EACalendar.Count.ToString();
                            break;
                        case "Tasks":
                            foreach (string se in MigrationLevel.EATask)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EATask.Count.ToString();
                            break;
                        case "To":
                            foreach (string se in MigrationLevel.EATo)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EATo.Count.ToString();
                            break;
                        case "From":
                            foreach (string se in MigrationLevel.EAFrom)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EAFrom.Count.ToString();
                            break;
                        case "Cc":
                            foreach (string se in MigrationLevel.EACC)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EACC.Count.ToString();
                            break;
                        case "Bcc":
                            foreach (string se in MigrationLevel.EABCC)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EABCC.Count.ToString();
                            break;
                        case "Message Header":
                            foreach (string se in MigrationLevel.EAMH)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EAMH.Count.ToString();
                            break;
                        case "Message Body":
                            foreach (string se in MigrationLevel.EAMB)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EAMB.Count.ToString();
                            break;
                        case "Journal":
                            foreach (string se in MigrationLevel.EAJornal)
                            {
                                dataGridView1.Rows.Add(se);
                            }
                            this.labelcount.Text = "Total: " + MigrationLevel.EAJornal.Count.ToString();
                            break;

                    }
                }
            }
            else
                {
                    // Reached when the destination box is empty. The box is read-only, so it stays
                    // empty until Browse succeeds.
                    MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                }
            
            

        }
        /// <summary>
        ///  Lets the user choose the destination folder
        /// </summary>  
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Any failure, including one raised by the dialog, is swallowed and leaves the current
            // destination unchanged.
            try
            {
                using (OpenFileDialog o = new OpenFileDialog())
                {
                    // An OpenFileDialog serves as a folder picker. Name validation and the
                    // file-exists check are off, so the placeholder name 'Folder' can be accepted
                    // in any directory, while CheckPathExists still requires that directory to
                    // exist.
                    o.ValidateNames = false;
                    o.CheckFileExists = false;
                    o.CheckPathExists = true;
                    o.FileName = "Folder";
                    o.Title = "Select a Folder";
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        // GetDirectoryName drops the file-name part and keeps the folder the user
                        // was in, for example 'D:\Mail\Folder' becomes 'D:\Mail'. Any name typed
                        // into the dialog is discarded the same way.
                        string folder = Path.GetDirectoryName(o.FileName);
                        // The full path also goes into a tooltip because the fixed-size,
                        // non-wrapping text box can cut long paths off.
                        toolTip2.SetToolTip(textBoxDestination, folder);
                        this.textBoxDestination.Text = folder;
                    }

                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Writes each selected category as its own column into a timestamped .xlsx file in the
        /// given folder. It uses the same data and layout as the instance save_email_addresses, but
        /// shows no messages and lets any exception reach the caller.
        /// </summary>
        private static void save_email_addresses(string strfull)
        {
            // The path is split on backslashes, each piece is trimmed of spaces, and the pieces
            // are rejoined: "D:\ Mail \Out" becomes "D:\Mail\Out". Empty pieces are kept, so the
            // leading backslashes of a network path stay in place.
            string[] strarr = strfull.Split('\\');
            string strPath = null;
            foreach (string s in strarr)
            {
                if (strPath == null)
                {
                    strPath = s.Trim();
                }
                else
                {
                    strPath = strPath + "\\" + s.Trim();
                }
            }
            string dt;
            string strdest;
            // The file name carries the same day-month-year_hour-minute-second stamp as the
            // extraction folder, so saves made in different seconds do not overwrite each other.
            dt = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
            strdest = strPath + "\\" + "Email_Addresses_" + dt + ".xlsx";
            // Paths longer than 259 characters get the Windows \\?\ extended-length prefix so file
            // APIs accept them beyond the classic 260-character limit; for example, a
            // 270-character path becomes \\?\ followed by that path. The Contains check keeps the
            // prefix from being added twice.
            if (strdest.Length > 259)
            {
                if (strdest.Contains(@"\\?\") == false)
                {
                    strdest = @"\\?\" + strdest;
                }
            }
            // Categories are queued in a fixed order (From, To, Cc, Bcc, Contacts, Calendar,
            // Tasks, Journal, Message Header, Message Body), and that order decides the
            // spreadsheet columns.
            List<string> objlist = new List<string>();
            if (MigrationLevel.m_BoolFrom == true)
            {
                objlist.Add("From");
            }
            if (MigrationLevel.m_BoolTo == true)
            {
                objlist.Add("To");
            }
            if (MigrationLevel.m_BoolCC == true)
            {
                objlist.Add("Cc");
            }
            if (MigrationLevel.m_BoolBCC == true)
            {
                objlist.Add("Bcc");
            }
            if (MigrationLevel.m_BoolContact == true)
            {
                objlist.Add("Contacts");
            }
            if (MigrationLevel.m_BoolCalendar == true)
            {
                objlist.Add("Calendar");
            }
            if (MigrationLevel.m_BoolTask == true)
            {
                objlist.Add("Tasks");
            }
            if (MigrationLevel.m_BoolJournal == true)
            {
                objlist.Add("Journal");
            }
            if (MigrationLevel.m_BoolMH == true)
            {
                objlist.Add("Message Header");
            }
            if (MigrationLevel.m_BoolMB == true)
            {
                objlist.Add("Message Body");
            }
            char charnew;
            // charnew is the column letter. It starts at A and advances once per category; with at
            // most ten categories it never goes past J, so single letters are enough.
            charnew = 'A';
            Aspose.Cells.Workbook wk = new Aspose.Cells.Workbook();
            Aspose.Cells.Worksheet wsnew = wk.Worksheets[0];
            // count is the row cursor. Each category resets it to 2, so the header sits in row 1
            // and the addresses run down from row 2.
            int count = 1;
            foreach (string s in objlist)
            {
                // Example: From and Cc ticked plus Contacts puts From in column A, Cc in B and
                // Contacts in C, each with its own header in row 1. Addresses are written as
                // stored, so duplicates within a list stay.
                switch (s)
                {
                    case "Contacts":
                        count = 2;
                        // Row 1 holds the category name as the column header.
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Contacts");
                        foreach (string se in MigrationLevel.EAContact)
                        {
                            // Cell names are built as letter + row number. For example, when
                            // Contacts is column C, its third address goes to C4.
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "Calendar":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Calendar");
                        foreach (string se in MigrationLevel.EACalendar)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "Tasks":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Tasks");
                        foreach (string se in MigrationLevel.EATask)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "Journal":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Journal");
                        foreach (string se in MigrationLevel.EAJornal)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "To":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("To");
                        foreach (string se in MigrationLevel.EATo)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "From":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("From");
                        foreach (string se in MigrationLevel.EAFrom)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "Cc":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Cc");
                        foreach (string se in MigrationLevel.EACC)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "Bcc":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Bcc");
                        foreach (string se in MigrationLevel.EABCC)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "Message Header":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Messsage Header");
                        foreach (string se in MigrationLevel.EAMH)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                    case "Message Body":
                        count = 2;
                        wsnew.Cells[charnew.ToString() + "1"].PutValue("Message Body");
                        foreach (string se in MigrationLevel.EAMB)
                        {
                            wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                            count++;
                        }
                        break;
                }
                // The letter moves on after every category, whether or not its list had any
                // addresses, so an empty category still leaves a column holding only its header.
                charnew++;
            }
            // No SaveFormat is passed here, so the output format is decided by the library from
            // the .xlsx file name.
            wk.Save(strdest);

        }
        /// <summary>
        ///  Shows the save format menu
        /// </summary>  
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The menu opens at the pointer's screen position. Its three items call
            // save_email_addresses with 'xlsx' or 'csv', or call save_email_addressescsv.
            contextMenuStrip1.Show(Control.MousePosition.X, Control.MousePosition.Y);
        }

        /// <summary>
        /// Keeps the four address-field boxes usable only while Email Items is ticked. Disabling
        /// them does not clear their checks; buttonExtract_Click ignores them anyway when Email
        /// Items is off.
        /// </summary>
        private void checkBoxEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxEmail.Checked == true)
            {
                this.checkBoxFrom.Enabled = true;
                this.checkBoxTo.Enabled = true;
                this.checkBoxCC.Enabled = true;
                this.checkBoxBCC.Enabled = true;
            }
            else
            {
                this.checkBoxFrom.Enabled = false;
                this.checkBoxTo.Enabled = false;
                this.checkBoxCC.Enabled = false;
                this.checkBoxBCC.Enabled = false;
            }
        }

        /// <summary>
        /// Refills the grid from MigrationLevel's static lists for the chosen category and updates
        /// the total. It only reads those lists, so switching categories never re-extracts. The
        /// item texts must match the strings added in buttonExtract_Click exactly; an unmatched
        /// text leaves the grid empty and the total unchanged.
        /// </summary>
        private void comboBoxList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem holds the display string that buttonExtract_Click added to the combo
            // box.
            string str = comboBoxList.SelectedItem.ToString();
            // Rows from the previous category are removed first so that views never mix.
            dataGridView1.Rows.Clear();
            switch (str)
            {
                // The combined view concatenates eight lists without removing duplicates and
                // without the header and body lists.
                case "All Email Address":
                    foreach (string se in MigrationLevel.EAFrom)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    foreach (string se in MigrationLevel.EATo)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    foreach (string se in MigrationLevel.EACC)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    foreach (string se in MigrationLevel.EABCC)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                   
                    foreach (string se in MigrationLevel.EAContact)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    foreach (string se in MigrationLevel.EATask)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    foreach (string se in MigrationLevel.EACalendar)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    foreach (string se in MigrationLevel.EAJornal)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + (MigrationLevel.EAContact.Count + MigrationLevel.EACalendar.Count + MigrationLevel.EATask.Count + MigrationLevel.EAJornal.Count + MigrationLevel.EABCC.Count + MigrationLevel.EACC.Count + MigrationLevel.EAFrom.Count + MigrationLevel.EATo.Count).ToString();
                    break;
                // Single-category views list that category's addresses in stored order, duplicates
                // included.
                case "Contacts":
                    foreach (string se in MigrationLevel.EAContact)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EAContact.Count.ToString();
                    break;
                case "Calendar":
                    foreach (string se in MigrationLevel.EACalendar)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EACalendar.Count.ToString();
                    break;
                case "Tasks":
                    foreach (string se in MigrationLevel.EATask)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EATask.Count.ToString();
                    break;
                case "Journal":
                    foreach (string se in MigrationLevel.EAJornal)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EAJornal.Count.ToString();
                    break;
                case "To":
                    foreach (string se in MigrationLevel.EATo)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EATo.Count.ToString();
                    break;
                case "From":
                    foreach (string se in MigrationLevel.EAFrom)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EAFrom.Count.ToString();
                    break;
                case "Cc":
                    foreach (string se in MigrationLevel.EACC)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EACC.Count.ToString();
                    break;
                case "Bcc":
                    foreach (string se in MigrationLevel.EABCC)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EABCC.Count.ToString();
                    break;
                // Reachable only when m_BoolMH or m_BoolMB was set for the last run.
                case "Message Header":
                    foreach (string se in MigrationLevel.EAMH)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EAMH.Count.ToString();
                    break;
                case "Message Body":
                    foreach (string se in MigrationLevel.EAMB)
                    {
                        dataGridView1.Rows.Add(se);
                    }
                    this.labelcount.Text = "Total: " + MigrationLevel.EAMB.Count.ToString();
                    break;

            }
            
        }

        /// <summary>
        /// Makes the form scrollable when the client area came out shorter than the designed 532
        /// pixels, so no control is left out of reach.
        /// </summary>
        private void EmailAddressesSelected_Load(object sender, EventArgs e)
        {
            try
            {
                int windowHeight = this.ClientSize.Height;
                if (windowHeight < 532)
                {
                    this.AutoScroll = true;
                    // The scroll area of 708 by 548 is slightly larger than the designed 692 by
                    // 532 client size, so every control can be scrolled fully into view.
                    this.AutoScrollMinSize = new System.Drawing.Size(708, 548);
                    // Both scroll positions start at zero so the header and destination controls
                    // are visible first.
                    this.VerticalScroll.Value = 0;
                    this.HorizontalScroll.Value = 0;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes one de-duplicated address list in a contact-import CSV layout. Row 1 holds 92
        /// column names, and each distinct address gets one row with the address in both e-mail
        /// address columns and fixed defaults in a few others. Errors are caught and shown in a
        /// message box.
        /// </summary>
        public void save_email_addressescsv(string strfull)
        {
            try
            {
                // Each backslash-separated path piece is trimmed and rejoined, as in the other
                // save routines.
                string[] strarr = strfull.Split('\\');
                string strPath = null;
                foreach (string s in strarr)
                {
                    if (strPath == null)
                    {
                        strPath = s.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + s.Trim();
                    }
                }

                string dt;
                string strdest;
                dt = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                // Same timestamp pattern as the spreadsheet save, with a .csv extension.
                strdest = strPath + "\\" + "Email_Addresses_" + dt + ".csv";
                if (strdest.Length > 259)
                {
                    if (strdest.Contains(@"\\?\") == false)
                    {
                        strdest = @"\\?\" + strdest;
                    }
                }
                // Here the category names are 'Contact' and 'Task' in the singular, and the switch
                // below matches these exact strings.
                List<string> objlist = new List<string>();
                if (MigrationLevel.m_BoolFrom == true)
                {
                    objlist.Add("From");
                }
                if (MigrationLevel.m_BoolTo == true)
                {
                    objlist.Add("To");
                }
                if (MigrationLevel.m_BoolCC == true)
                {
                    objlist.Add("Cc");
                }
                if (MigrationLevel.m_BoolBCC == true)
                {
                    objlist.Add("Bcc");
                }
                if (MigrationLevel.m_BoolContact == true)
                {
                    objlist.Add("Contact");
                }
                if (MigrationLevel.m_BoolCalendar == true)
                {
                    objlist.Add("Calendar");
                }
                if (MigrationLevel.m_BoolTask == true)
                {
                    objlist.Add("Task");
                }
                if (MigrationLevel.m_BoolJournal == true)
                {
                    objlist.Add("Journal");
                }
                if (MigrationLevel.m_BoolMH == true)
                {
                    objlist.Add("Message Header");
                }
                if (MigrationLevel.m_BoolMB == true)
                {
                    objlist.Add("Message Body");
                }


                // Header names for columns A onward. A name's position in the list decides its
                // column, so inserting or removing a name shifts every later column and breaks the
                // fixed cell letters used below.
                List<string> lstoutlook = new List<string>();
                lstoutlook.Add("Title");
                lstoutlook.Add("First Name");
                lstoutlook.Add("Middle Name");
                lstoutlook.Add("Last Name");
                lstoutlook.Add("Suffix");
                lstoutlook.Add("E-mail Address");
                lstoutlook.Add("Company");
                lstoutlook.Add("Department");
                lstoutlook.Add("Job Title");
                lstoutlook.Add("Business Street");
                lstoutlook.Add("Business Street 2");
                lstoutlook.Add("Business Street 3");
                lstoutlook.Add("Business City");
                lstoutlook.Add("Business State");
                lstoutlook.Add("Business Postal Code");
                lstoutlook.Add("Business Country/Region");
                lstoutlook.Add("Home Street");
                lstoutlook.Add("Home Street 2");
                lstoutlook.Add("Home Street 3");
                lstoutlook.Add("Home City");
                lstoutlook.Add("Home State");
                lstoutlook.Add("Home Postal Code");
                lstoutlook.Add("Home Country/Region");
                lstoutlook.Add("Other Street");
                lstoutlook.Add("Other Street 2");
                lstoutlook.Add("Other Street 3");
                lstoutlook.Add("Other City");
                lstoutlook.Add("Other State");
                lstoutlook.Add("Other Postal Code");
                lstoutlook.Add("Other Country/Region");
                lstoutlook.Add("Assistant's Phone");
                lstoutlook.Add("Business Fax");
                lstoutlook.Add("Business Phone");
                lstoutlook.Add("Business Phone 2");
                lstoutlook.Add("Callback");
                lstoutlook.Add("Car Phone");
                lstoutlook.Add("Company Main Phone");
                lstoutlook.Add("Home Fax");
                lstoutlook.Add("Home Phone");
                lstoutlook.Add("Home Phone 2");
                lstoutlook.Add("ISDN");
                lstoutlook.Add("Mobile Phone");
                lstoutlook.Add("Other Fax");
                lstoutlook.Add("Other Phone");
                lstoutlook.Add("Pager");
                lstoutlook.Add("Primary Phone");
                lstoutlook.Add("Radio Phone");
                lstoutlook.Add("TTY/TDD Phone");
                lstoutlook.Add("Telex");
                lstoutlook.Add("Account");
                lstoutlook.Add("Anniversary");
                lstoutlook.Add("Assistant's Name");
                lstoutlook.Add("Billing Information");
                lstoutlook.Add("Birthday");
                lstoutlook.Add("Business Address PO Box");
                lstoutlook.Add("Categories");
                lstoutlook.Add("Children");
                lstoutlook.Add("Directory Server");
                lstoutlook.Add("E-mail Type");
                lstoutlook.Add("E-mail Display Name");
                lstoutlook.Add("E-mail 2 Address");
                lstoutlook.Add("E-mail 2 Type");
                lstoutlook.Add("E-mail 2 Display Name");
                lstoutlook.Add("E-mail 3 Address");
                lstoutlook.Add("E-mail 3 Type");
                lstoutlook.Add("E-mail 3 Display Name");
                lstoutlook.Add("Gender");
                lstoutlook.Add("Government ID Number");
                lstoutlook.Add("Hobby");
                lstoutlook.Add("Home Address PO Box");
                lstoutlook.Add("Initials");
                lstoutlook.Add("Internet Free Busy");
                lstoutlook.Add("Keywords");
                lstoutlook.Add("Language");
                lstoutlook.Add("Location");
                lstoutlook.Add("Manager's Name");
                lstoutlook.Add("Mileage");
                lstoutlook.Add("Notes");
                lstoutlook.Add("Office Location");
                lstoutlook.Add("Organizational ID Number");
                lstoutlook.Add("Other Address PO Box");
                lstoutlook.Add("Priority");
                lstoutlook.Add("Private");
                lstoutlook.Add("Profession");
                lstoutlook.Add("Referred By");
                lstoutlook.Add("Sensitivity");
                lstoutlook.Add("Spouse");
                lstoutlook.Add("User 1");
                lstoutlook.Add("User 2");
                lstoutlook.Add("User 3");
                lstoutlook.Add("User 4");
                lstoutlook.Add("Web Page");
                char charnew;
                charnew = 'A';
                // A new in-memory workbook; only its first worksheet is filled and saved.
                Aspose.Cells.Workbook wk = new Aspose.Cells.Workbook();
                Aspose.Cells.Worksheet wsnew = wk.Worksheets[0];
                // j is the zero-based column index, and charnew is the last letter of that
                // column's name.
                int j = 0;
                foreach (var st in lstoutlook)
                {
                    // Indexes 0–25 map to A–Z, 26–51 to AA–AZ, 52–77 to BA–BZ and 78 onward to CA
                    // and beyond. With 92 names, the last header lands in CN.
                    if (j < 26)
                    {
                        wsnew.Cells[charnew.ToString() + "1"].PutValue(st);
                    }
                    if (j > 25 && j < 52)
                    {
                        // Two-letter names are formed by putting A, B or C in front of the wrapped
                        // letter.
                        wsnew.Cells["A" + charnew.ToString() + "1"].PutValue(st);
                    }
                    if (j > 51 && j < 78)
                    {
                        wsnew.Cells["B" + charnew.ToString() + "1"].PutValue(st);
                    }
                    if (j > 77)
                    {
                        wsnew.Cells["C" + charnew.ToString() + "1"].PutValue(st);
                    }
                    // The letter advances after every header.
                    charnew++;
                    j++;
                    // The letter wraps back to A at each 26-column boundary, matching the prefix
                    // change in the checks above; for example, j = 26 writes AA.
                    if (j == 26)
                    {
                        charnew = 'A';
                    }
                    if (j == 52)
                    {
                        charnew = 'A';
                    }
                    if (j == 78)
                    {
                        charnew = 'A';
                    }
                }
                // Data rows start at 2, and count is shared across all categories, so rows run on
                // without gaps from one category to the next.
                int count = 2;
                // listslected holds every address already written across all categories. An
                // address found in both To and Contacts is written once, under whichever category
                // comes first in objlist.
                List<string> listslected = new List<string>();
                foreach (string s in objlist)
                {
                    // Each case reads one MigrationLevel list; the case labels match the objlist
                    // strings, including 'Contact' and 'Task'.
                    switch (s)
                    {
                        case "Contact":
                            foreach (string se in MigrationLevel.EAContact)
                            {
                                // List.Contains compares strings ordinally, so addresses that
                                // differ only in letter case are written as separate rows.
                                if (!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    // F is index 5, 'E-mail Address'. The fixed cells below line
                                    // up with the header list: AY (50) Anniversary, BB (53)
                                    // Birthday, BG (58) E-mail Type, BH (59) E-mail Display Name,
                                    // BO (66) Gender, CD (81) Priority, CE (82) Private and CH
                                    // (85) Sensitivity.
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    // count advances only when a row was written, so skipped
                                    // duplicates leave no blank rows.
                                    count++;
                                }
                            }
                            break;
                        case "Calendar":
                            foreach (string se in MigrationLevel.EACalendar)
                            {
                                if(!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    // Same row layout and duplicate check as the Contact case;
                                    // only the source list differs.
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;

                                }
                            }
                            break;
                        case "Task":
                            foreach (string se in MigrationLevel.EATask)
                            {
                                if(!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;

                                }
                            }
                            break;
                        case "Journal":
                            foreach (string se in MigrationLevel.EAJornal)
                            {
                                if(!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;

                                }
                            }
                            break;
                        case "To":
                            foreach (string se in MigrationLevel.EATo)
                            {
                                if(!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;

                                }
                            }
                            break;
                        case "From":
                            foreach (string se in MigrationLevel.EAFrom)
                            {
                                if(!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;

                                }
                            }
                            break;
                        case "Cc":
                            foreach (string se in MigrationLevel.EACC)
                            {
                                if(!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;

                                }
                            }
                            break;
                        case "Bcc":
                            foreach (string se in MigrationLevel.EABCC)
                            {
                                if (!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;
                                }
                            }
                            break;
                        case "Message Header":
                            foreach (string se in MigrationLevel.EAMH)
                            {
                                if (!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;
                                }
                            }
                            break;
                        case "Message Body":
                            foreach (string se in MigrationLevel.EAMB)
                            {
                                if (!listslected.Contains(se))
                                {
                                    listslected.Add(se);
                                    wsnew.Cells["F" + count.ToString()].PutValue(se);
                                    //AY
                                    wsnew.Cells["AY" + count.ToString()].PutValue("0-0-00");
                                    //BB
                                    wsnew.Cells["BB" + count.ToString()].PutValue("0-0-00");
                                    //BG
                                    wsnew.Cells["BG" + count.ToString()].PutValue("SMTP");
                                    //BH
                                    wsnew.Cells["BH" + count.ToString()].PutValue(se);
                                    //BO
                                    wsnew.Cells["BO" + count.ToString()].PutValue("Unspecified");
                                    //CD
                                    wsnew.Cells["CD" + count.ToString()].PutValue("Normal");
                                    //CE
                                    wsnew.Cells["CE" + count.ToString()].PutValue("FALSE");
                                    //CH
                                    wsnew.Cells["CH" + count.ToString()].PutValue("Normal");
                                    count++;
                                }
                            }
                            break;
                    }
                    charnew++;
                }
                // The worksheet is saved as CSV. If every selected list is empty, the file holds
                // only the header row.
                wk.Save(strdest, Aspose.Cells.SaveFormat.Csv);
                // The success message appears before the folder is opened.
                MessageBox.Show(this, "Extracted email addresses saved successfully.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
                // If the folder in the destination box still exists, it goes to
                // Program.funToOpenInShell; otherwise the 'No data found' message is shown
                // instead.
                if (Directory.Exists(this.textBoxDestination.Text) == true)
                {
                    Program.funToOpenInShell(this.textBoxDestination.Text);
                }
                else
                {
                    MessageBox.Show(this, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or saving the workbook, such as a missing folder at
                // save time, ends here, and no success message is shown.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Writes the selected categories side by side, one column per category with its name in
        /// row 1. It saves as CSV when type is exactly 'csv' and as XLSX for any other value.
        /// Unlike save_email_addressescsv, duplicates are kept and each category starts again at
        /// row 2.
        /// </summary>
        public void save_email_addresses(string strfull,string type)
        {
            try 
            {
                // Path pieces are trimmed and rejoined exactly as in the static overload.
                string[] strarr = strfull.Split('\\');
                string strPath = null;
                foreach (string s in strarr)
                {
                    if (strPath == null)
                    {
                        strPath = s.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + s.Trim();
                    }
                }
                // Same fixed category order as the static overload, so both produce identical
                // column order.
                List<string> objlist = new List<string>();
                if (MigrationLevel.m_BoolFrom == true)
                {
                    objlist.Add("From");
                }
                if (MigrationLevel.m_BoolTo == true)
                {
                    objlist.Add("To");
                }
                if (MigrationLevel.m_BoolCC == true)
                {
                    objlist.Add("Cc");
                }
                if (MigrationLevel.m_BoolBCC == true)
                {
                    objlist.Add("Bcc");
                }
                if (MigrationLevel.m_BoolContact == true)
                {
                    objlist.Add("Contacts");
                }
                if (MigrationLevel.m_BoolCalendar == true)
                {
                    objlist.Add("Calendar");
                }
                if (MigrationLevel.m_BoolTask == true)
                {
                    objlist.Add("Tasks");
                }
                if (MigrationLevel.m_BoolJournal == true)
                {
                    objlist.Add("Journal");
                }
                if (MigrationLevel.m_BoolMH == true)
                {
                    objlist.Add("Message Header");
                }
                if (MigrationLevel.m_BoolMB == true)
                {
                    objlist.Add("Message Body");
                }


                char charnew;
                // Columns run A, B, C and so on, one per selected category; at most ten categories
                // keeps them within A–J.
                charnew = 'A';
                // A fresh workbook is built for every save; nothing is kept between saves.
                Aspose.Cells.Workbook wk = new Aspose.Cells.Workbook();
                Aspose.Cells.Worksheet wsnew = wk.Worksheets[0];
                int count = 1;
                foreach (string s in objlist)
                {
                    switch (s)
                    {
                        case "Contacts":
                            // Each category restarts at row 2, so shorter columns end early and
                            // the cells below them stay empty.
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Contacts");
                            foreach (string se in MigrationLevel.EAContact)
                            {
                                // For example, with From in column A, the second From address goes
                                // to A3.
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "Calendar":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Calendar");
                            foreach (string se in MigrationLevel.EACalendar)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "Tasks":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Tasks");
                            foreach (string se in MigrationLevel.EATask)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "Journal":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Journal");
                            foreach (string se in MigrationLevel.EAJornal)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "To":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("To");
                            foreach (string se in MigrationLevel.EATo)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "From":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("From");
                            foreach (string se in MigrationLevel.EAFrom)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "Cc":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Cc");
                            foreach (string se in MigrationLevel.EACC)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "Bcc":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Bcc");
                            foreach (string se in MigrationLevel.EABCC)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "Message Header":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Messsage Header");
                            foreach (string se in MigrationLevel.EAMH)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                        case "Message Body":
                            count = 2;
                            wsnew.Cells[charnew.ToString() + "1"].PutValue("Message Body");
                            foreach (string se in MigrationLevel.EAMB)
                            {
                                wsnew.Cells[charnew.ToString() + count.ToString()].PutValue(se);
                                count++;
                            }
                            break;
                    }
                    // As in the static overload, an empty category still takes up a column.
                    charnew++;
                }
                // The comparison is case-sensitive, so 'CSV' would produce an .xlsx file.
                if (type == "csv")
                {
                    string dt;
                    string strdest;
                    dt = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                    strdest = strPath + "\\" + "Email_Addresses_" + dt + ".csv";
                    // Same extended-length rule as elsewhere: above 259 characters, \\?\ is added
                    // once.
                    if (strdest.Length > 259)
                    {
                        if (strdest.Contains(@"\\?\") == false)
                        {
                            strdest = @"\\?\" + strdest;
                        }
                    }
                    // In the CSV output each worksheet row becomes one line, with the category
                    // names on the first line.
                    wk.Save(strdest, Aspose.Cells.SaveFormat.Csv);
                }
                else
                {
                    string dt;
                    string strdest;
                    dt = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                    strdest = strPath + "\\" + "Email_Addresses_" + dt + ".xlsx";
                    if (strdest.Length > 259)
                    {
                        if (strdest.Contains(@"\\?\") == false)
                        {
                            strdest = @"\\?\" + strdest;
                        }
                    }
                    // SaveFormat.Xlsx is passed explicitly, so the format does not depend on the
                    // file extension.
                    wk.Save(strdest, Aspose.Cells.SaveFormat.Xlsx);
                }
                MessageBox.Show(this, "Extracted email addresses saved successfully.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
                // After the success message, the destination folder goes to
                // Program.funToOpenInShell if it still exists; otherwise the 'No data found'
                // message is shown.
                if (Directory.Exists(this.textBoxDestination.Text) == true)
                {
                    Program.funToOpenInShell(this.textBoxDestination.Text);
                }
                else
                {
                    MessageBox.Show(this, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // The caught message is shown under the product caption; this code does not remove
                // any partly written file.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
              MessageBoxIcon.Asterisk);

                
            }

        }

        /// <summary>
        /// The current destination text is passed on every click, so the file goes to whatever
        /// folder the box shows now, not to the run folder stored in
        /// Kernel_Email_Converter.m_MainPath.
        /// </summary>
        private void xLSXFormatxlsxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                save_email_addresses(this.textBoxDestination.Text, "xlsx");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Same as the XLSX item but with type 'csv', which gives per-category columns in a .csv
        /// file.
        /// </summary>
        private void cSVFormtcsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                save_email_addresses(this.textBoxDestination.Text, "csv");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Routes to the de-duplicated contact layout. save_email_addressescsv reports its own
        /// errors, so this catch only sees failures outside it.
        /// </summary>
        private void outlookNativeCSVcsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                save_email_addressescsv(this.textBoxDestination.Text);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK,
                  MessageBoxIcon.Asterisk);
            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Runs every time the form gains focus and sets the header label text to
        /// CForLaunchUp.m_Universal_Name. Only the label width depends on m_bFreeVersion: 220
        /// pixels when it is true, 192 otherwise.
        /// </summary>
        private void EmailAddressesSelected_Activated(object sender, EventArgs e)
        {
            try
            {
                if (CForLaunchUp.m_bFreeVersion == true)
                {
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    label1.Size = new System.Drawing.Size(220, 17);
                }
                else
                {
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    label1.Size = new System.Drawing.Size(192, 17);
                }
            }
            catch (Exception)
            {
                
            }
        }
        #endregion
    }
}
