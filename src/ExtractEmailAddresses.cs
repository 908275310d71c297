/*
 * Runs a dialog that gathers which address sources to extract, starts the extraction through a
 * modal MigrationLevel window, and then either lists the results or leaves them in the extraction
 * folder. Checkbox choices are copied into static flags on MigrationLevel before
 * MigrationLevel.ShowDialog runs. After that dialog closes, the form reads MigrationLevel's static
 * address lists (EAFrom, EATo, EACC and the rest) to fill comboBoxList and dataGridView1. With
 * checkBoxOmitStructure clear, the Extract button lists the results, and Save as writes them
 * through save_email_addresses or save_email_addressescsv. With it checked, the button offers
 * xlsx, csv or outlook output, passed in MigrationLevel.m_SaveFormat. All shared state is static,
 * so it outlives the form and is reset at the start of each extraction run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Aspose.Cells;
using System.Diagnostics;

namespace RenbeRix
{
    public partial class ExtractEmailAddresses : Form
    {
        /// <summary>
        /// True between MouseDown and MouseUp on panelHeader. panel1_MouseMove moves the window
        /// only while it is set, so hovering over the header without pressing does nothing.
        /// </summary>
        bool m_mouseDown;
        /// <summary>
        /// Pointer position inside panelHeader at MouseDown, in panel coordinates. The panel moves
        /// with the form, so later MouseMove positions minus this point give the distance dragged
        /// since the press.
        /// </summary>
        private Point m_lastLocation;
        /// <summary>
        /// Public and static, so it is shared with other classes and survives this form. Every
        /// extraction handler here resets it to false, and nothing in this form sets it to true.
        /// </summary>
        public static bool m_BoolFolderOpen;
        /// <summary>
        /// Set from checkBoxOmitStructure at the start of each run. After the MigrationLevel dialog
        /// returns, true skips filling the combo box and grid. Because it is static, it keeps its
        /// last value after the form is disposed.
        /// </summary>
        public static bool m_BoolOmitStructure;
        /// <summary>
        /// Set from checkBoxSkipFolder at each run and otherwise reset to false. Nothing in this
        /// form reads it after setting it.
        /// </summary>
        public static bool m_BoolEmptyFolder;

        /// <summary>
        /// Builds the controls, then forces a fixed single border with the control box hidden. The
        /// designer sets no window text, so panelHeader and buttonCross are what move and close the
        /// window.
        /// </summary>
        public ExtractEmailAddresses()
        {
            // Must run first, because it creates every control and subscribes the handlers below,
            // including the drag handlers on panelHeader.
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            int titleBarHight = ClientSize.Height;

            // The drag starts idle, and only panelHeader_MouseDown turns it on.
            m_mouseDown = false;
        }

        /// <summary>
        /// Minimizes by setting WindowState directly. The control box is hidden in the constructor,
        /// so the window has no system minimize button of its own.
        /// </summary>
        private void buttonMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Dispose closes the window and, through the designer's Dispose override, releases the
        /// components container. The static flags on this class and on MigrationLevel are not
        /// touched, so a later ExtractEmailAddresses starts with the previous run's values until
        /// its own run resets them.
        /// </summary>
        private void buttonCross_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Screen edge that holds the taskbar, as worked out by GetTaskBarLocation.
        /// panel1_MouseMove uses it to choose which edge limits the drag.
        /// </summary>
        enum TaskBarLocation
        { TOP, BOTTOM, LEFT, RIGHT }

        /// <summary>
        /// Infers the taskbar edge on the primary screen by comparing its working area with its
        /// full bounds. If the working area has full width, the bar is at the top or bottom: top
        /// when the working area starts below y=0, otherwise bottom. If the working area is
        /// narrower, the bar is left when the area starts right of x=0, otherwise right. Example:
        /// bounds 1920x1080 with a working area of 1920x1040 at y=0 gives BOTTOM.
        /// </summary>
        TaskBarLocation GetTaskBarLocation()
        {
            // BOTTOM is the fallback. A screen whose working area equals its bounds, with no space
            // reserved, is treated as a bottom taskbar of zero thickness.
            TaskBarLocation taskBarLoacation = TaskBarLocation.BOTTOM;

            // Equal widths rule out a taskbar on the left or right edge.
            if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width)
            {
                // A positive top means space is reserved above the working area.
                if (Screen.PrimaryScreen.WorkingArea.Top > 0)
                {
                    //Top TaskBar
                    taskBarLoacation = TaskBarLocation.TOP;
                }
            }
            else
            {
                // A positive left means space is reserved on the left. Otherwise the narrower
                // working area implies the reserved strip is on the right.
                if (Screen.PrimaryScreen.WorkingArea.Left > 0)
                {
                    //Left TaskBar
                    taskBarLoacation = TaskBarLocation.LEFT;
                }
                else
                {
                    //Right TaskBar
                    taskBarLoacation = TaskBarLocation.RIGHT;
                }
            }

            return taskBarLoacation;
        }

        /// <summary>
        /// Subscribed to panelHeader.MouseMove in InitializeComponent, despite its name, and moves
        /// the form by the pointer's travel since MouseDown. Each branch measures the taskbar
        /// thickness as bounds minus working area. It refuses the move when the pointer would come
        /// within 10 pixels of that taskbar. It does not clamp: it only skips that event, so the
        /// window stops short of the edge instead of snapping to it. Only the primary screen is
        /// considered.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // Any exception during a drag is swallowed, so a mouse move never raises an error
            // dialog.
            try
            {
                // MouseMove fires constantly over the header, and only events between MouseDown
                // and MouseUp move the window.
                if (m_mouseDown == true)
                {
                    // The taskbar edge is looked up on every move, so a taskbar moved during a
                    // drag is taken into account.
                    TaskBarLocation taskBarLoacation = GetTaskBarLocation();
                    // For top and bottom taskbars only the vertical position is checked, and
                    // horizontal travel is unrestricted.
                    if (taskBarLoacation == TaskBarLocation.TOP)
                    {
                        //Minimum height
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        // Location.Y + e.Y approximates the pointer's screen y. Example: with a
                        // 40-pixel top taskbar, a form at y=45 and the pointer 3 pixels into the
                        // header give 48. That is at most 40 + 10 = 50, so this event is ignored.
                        if (Location.Y + e.Y <= taskBarWidth + 10)
                        {
                        }
                        else
                        {
                            // New position is the old position plus the pointer's offset from the
                            // press point. Example: pressed at (100,10) within the panel and now
                            // at (130,15), so the form moves 30 pixels right and 5 down.
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else if (taskBarLoacation == TaskBarLocation.BOTTOM)
                    {
                        //Maximum height
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                        // Lower limit for a bottom taskbar. Example: a 1080-pixel screen with a
                        // 40-pixel bar gives 1080 - 50 = 1030. Once the pointer's approximate
                        // screen y reaches 1030, moves are refused.
                        if (Location.Y + e.Y >= (Screen.PrimaryScreen.Bounds.Height - (taskBarWidth + 10)))
                        {
                        }
                        else
                        {
                            // Same relative move as in the top case; only the refused region
                            // differs.
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else if (taskBarLoacation == TaskBarLocation.LEFT)
                    {
                        //Minimum width
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        // Left taskbar: the thickness is a width here, and the pointer's
                        // approximate screen x must stay more than 10 pixels beyond it.
                        if (Location.X + e.X <= taskBarWidth + 10)
                        {
                        }
                        else
                        {
                            // The move still follows the pointer in both axes; only x is limited
                            // for side taskbars.
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                    else
                    {
                        //Maximum width
                        int taskBarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                        // Right taskbar. Example: a 1920-pixel screen with a 60-pixel bar refuses
                        // moves once the pointer's approximate screen x reaches 1920 - 70 = 1850.
                        if (Location.X + e.X >= (Screen.PrimaryScreen.Bounds.Width - (taskBarWidth + 10)))
                        {
                        }
                        else
                        {
                            // Vertical travel is unrestricted here because only x is compared.
                            Location = new Point(Location.X - m_lastLocation.X + e.X, Location.Y - m_lastLocation.Y + e.Y);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ends the drag, so later MouseMove events leave the window where it is.
        /// </summary>
        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = false;
            }
            catch (Exception ex)
            {
                // Uses the form's own Text as the caption, while the other handlers in this form
                // use CForLaunchUp.m_Universal_Name.
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts a drag from panelHeader by setting the flag and recording the press point that
        /// panel1_MouseMove measures travel from.
        /// </summary>
        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = true;
                // e.Location is in panelHeader coordinates, the same coordinates the later
                // MouseMove events on that panel report.
                m_lastLocation = e.Location;
                // If the form's cursor was left as SizeAll, it is put back to the default arrow
                // when a drag starts.
                if (this.Cursor == Cursors.SizeAll)
                {
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                // The message is captured but never shown, so a failure here is silent.
                string strError = ex.Message;
            }
        }

        /// <summary>
        /// Writes the addresses from the last extraction to a spreadsheet in the folder strfull,
        /// one column per selected source. type "csv" saves CSV, and any other value saves XLSX.
        /// Which columns appear depends on the static MigrationLevel flags from the last run, not
        /// on the current checkboxes. So checking or clearing boxes after a List run does not
        /// change what Save as writes.
        /// </summary>
        public void save_email_addresses(string strfull,string type)
        {
            try
            {
                // The path is rebuilt with spaces trimmed around each segment, so "C:\ Data \Out"
                // becomes "C:\Data\Out". Empty segments are kept, so the leading backslashes of a
                // network path stay in place.
                string[] strSplit = strfull.Split('\\');
                // null marks the first segment, so no separator is put in front of it.
                string strPath = null;
                foreach (string split in strSplit)
                {
                    if (strPath == null)
                    {
                        strPath = split.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + split.Trim();
                    }
                }

                // Column order follows the order of these checks: From, To, Cc, Bcc, Contacts,
                // Calendar, Tasks, Journal, Message Header, Message Body. An unselected source is
                // left out entirely, so later sources move one column left.
                List<string> myFields = new List<string>();
                // Each flag was set from its checkbox by the last extraction run. The four
                // recipient flags were set only if Email Items was checked then.
                if (MigrationLevel.m_BoolFrom)
                {
                    myFields.Add("From");
                }
                if (MigrationLevel.m_BoolTo)
                {
                    myFields.Add("To");
                }
                if (MigrationLevel.m_BoolCC)
                {
                    myFields.Add("Cc");
                }
                if (MigrationLevel.m_BoolBCC)
                {
                    myFields.Add("Bcc");
                }
                if (MigrationLevel.m_BoolContact)
                {
                    myFields.Add("Contacts");
                }
                if (MigrationLevel.m_BoolCalendar)
                {
                    myFields.Add("Calendar");
                }
                if (MigrationLevel.m_BoolTask)
                {
                    myFields.Add("Tasks");
                }
                if (MigrationLevel.m_BoolJournal)
                {
                    myFields.Add("Journal");
                }
                if (MigrationLevel.m_BoolMH)
                {
                    myFields.Add("Message Header");
                }
                if (MigrationLevel.m_BoolMB)
                {
                    myFields.Add("Message Body");
                }

                // Column letter for the current source, advanced once per entry in myFields.
                // myFields has at most ten entries, so the letter never passes J and single-letter
                // references such as "A1" are enough.
                char cCoulmn = 'A';
                // A new workbook comes with one worksheet, and only that first sheet is filled and
                // saved.
                Workbook workbook = new Workbook();
                Worksheet Objectworksheet = workbook.Worksheets[0];

                // Row counter. Each case resets it to 2, so every column starts directly under its
                // header in row 1.
                int iCount = 1;
                // Example: From holding 3 addresses and Contacts holding 2 give header From in A1
                // with A2 to A4, and header Contacts in B1 with B2 and B3. Columns are filled
                // independently, so their lengths can differ.
                foreach (string sValue in myFields)
                {
                    // Each case writes its header into row 1 of the current column, then that
                    // list's entries in stored order, duplicates included.
                    switch (sValue)
                    {
                        case "Contacts":
                            // write contact
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Contacts");
                            // Entries come straight from MigrationLevel.EAContact with no
                            // de-duplication or format check.
                            foreach (string sContact in MigrationLevel.EAContact)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sContact);
                                iCount++;
                            }
                            break;
                        case "Calendar":
                            //write calendar
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Calendar");
                            // An empty list leaves just the header in this column.
                            foreach (string sCalendar in MigrationLevel.EACalendar)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sCalendar);
                                iCount++;
                            }
                            break;
                        case "Tasks":
                            //write tasks
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Tasks");
                            // Rows continue from 2 for each column, whatever earlier columns used.
                            foreach (string sTasks in MigrationLevel.EATask)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sTasks);
                                iCount++;
                            }
                            break;
                        case "Journal":
                            // write journal
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Journal");
                            // Reads EAJornal, the list that holds the Journal results.
                            foreach (string journal in MigrationLevel.EAJornal)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(journal);
                                iCount++;
                            }
                            break;
                        case "To":
                            //write To
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("To");
                            // The To column is written from EATo in the order the extraction
                            // stored it.
                            foreach (string sTo in MigrationLevel.EATo)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sTo);
                                iCount++;
                            }
                            break;
                        case "From":
                            //write From
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("From");
                            // From is the first column whenever m_BoolFrom is set.
                            foreach (string sFrom in MigrationLevel.EAFrom)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sFrom);
                                iCount++;
                            }
                            break;
                        case "Cc":
                            //write Cc
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Cc");
                            // Cc is written before Bcc, matching the order of myFields.
                            foreach (string sCc in MigrationLevel.EACC)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sCc);
                                iCount++;
                            }
                            break;
                        case "Bcc":
                            //write Bcc
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Bcc");
                            // Bcc values from EABCC fill this column from row 2 down.
                            foreach (string sBcc in MigrationLevel.EABCC)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sBcc);
                                iCount++;
                            }
                            break;
                        case "Message Header":
                            //write message Header
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Messsage Header");
                            // These two sources are written only if m_BoolMH or m_BoolMB was set
                            // by the last run.
                            foreach (string sMessageHeader in MigrationLevel.EAMH)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sMessageHeader);
                                iCount++;
                            }
                            break;
                        case "Message Body":
                            //write Message body
                            iCount = 2;
                            Objectworksheet.Cells[cCoulmn.ToString() + "1"].PutValue("Message Body");
                            // Message Body, when selected, is always the last column.
                            foreach (string sMessageBody in MigrationLevel.EAMB)
                            {
                                Objectworksheet.Cells[cCoulmn.ToString() + iCount.ToString()].PutValue(sMessageBody);
                                iCount++;
                            }
                            break;
                        // myFields only holds the ten names matched above, so this branch is not
                        // reached.
                        default:
                            break;
                    }
                    // The letter advances for every field, so each selected source gets the next
                    // column even when its list is empty.
                    cCoulmn++;
                   
                }
                // Only the exact lower-case string "csv" selects CSV. The Save as menu passes
                // either "csv" or "xlsx".
                if (type == "csv")
                {
                    // Timestamp in day-month-year order, then hour-minute-second. The hour is on a
                    // 12-hour clock with no AM/PM marker.
                    string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                    strPath = strPath + "\\Email_Addresses_" + strDate + ".csv";
                    // Ordinary Windows paths are limited to 260 characters, so a full path of 260
                    // characters or more gets the \\?\ extended-length prefix. The Contains check
                    // stops a path that already has the prefix from getting a second one.
                    if (strPath.Length > 259 && !strPath.Contains("\\\\?\\"))
                    {
                        strPath = "\\\\?\\" + strPath;
                    }
                    // Aspose.Cells writes the sheet as comma-separated text to the plain or
                    // prefixed path.
                    workbook.Save(strPath, SaveFormat.Csv);
                }
                else
                {
                    // Same naming scheme as the CSV branch; only the extension and the save format
                    // differ.
                    string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                    strPath = strPath + "\\Email_Addresses_" + strDate + ".xlsx";
                    if (strPath.Length > 259 && !strPath.Contains("\\\\?\\"))
                    {
                        strPath = "\\\\?\\" + strPath;
                    }
                    // Saved as an Office Open XML workbook.
                    workbook.Save(strPath, SaveFormat.Xlsx);
                }
                // Shown only after Save returns. A failed save jumps to the catch, which shows the
                // exception text instead.
                MessageBox.Show(this, "Extracted email addresses saved successfully.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Checks the folder text in the destination box, not the trimmed or prefixed
                // strPath, before opening it in the shell through Program.funToOpenInShell.
                if (System.IO.Directory.Exists(textBoxDestination.Text))
                {
                    Program.funToOpenInShell(textBoxDestination.Text);
                }
                else
                {
                    // Reached only when Directory.Exists on the destination text returns false
                    // after the file has been written.
                    MessageBox.Show(this, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or saving the workbook ends here. Nothing in the grid
                // or the flags is changed.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Lets the user pick a folder through a file-open dialog. Name validation and the
        /// file-exists check are off, so the placeholder name can be accepted as typed. The folder
        /// is then recovered by dropping the file part. Example: browsing into C:\Exports and
        /// pressing Open returns C:\Exports\Folder, which becomes C:\Exports. Errors are ignored
        /// and the destination stays as it was.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                
                    // using disposes the dialog whether or not the user confirms.
                    using (OpenFileDialog dirDialog = new OpenFileDialog())
                    {
                    dirDialog.ValidateNames = false;
                    dirDialog.CheckFileExists = false;

                    // The folder part must still exist, which the later Directory.Exists checks on
                    // the destination depend on.
                    dirDialog.CheckPathExists = true;

                    // Prefilled name the user accepts in place of a real file; it never has to
                    // exist.
                    dirDialog.FileName = "Folder";
                    dirDialog.Title = "Select a Folder";
                        if (dirDialog.ShowDialog() == DialogResult.OK)
                        {
                            // GetDirectoryName drops the last segment, which is the placeholder
                            // name.
                            string strFolderPath = Path.GetDirectoryName(dirDialog.FileName);
                        // The text box is a fixed-width single line, so the tooltip shows paths
                        // too long to read in it.
                        toolTip1.SetToolTip(textBoxDestination, strFolderPath);
                        // This text is the only source of the destination for extraction and
                        // saving. The box is read-only, so this handler is the only place in this
                        // form that changes it.
                        textBoxDestination.Text = strFolderPath;
                        }
                    }
                
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Either opens the format menu or runs a listing extraction, depending on the button's
        /// text. In list mode it first resets every shared flag and rebuilds them from the
        /// checkboxes. It then checks the destination, builds an Extract_ timestamp path under it,
        /// and shows the MigrationLevel dialog modally. Afterwards it fills the combo box and grid
        /// from MigrationLevel's static lists. This handler has no try/catch of its own.
        /// </summary>
        private void buttonExtract_Click(object sender, EventArgs e)
        {
            // The comparison must match, space for space, the text
            // checkBoxOmitStructure_CheckedChanged assigns. The designer's initial text is
            // different, so the form starts in list mode.
            if (buttonExtract.Text == "      Extract as")
            {
                // Pops up contextMenuStrip2 at the pointer. Its three items run
                // toolStripMenuItem1_Click to toolStripMenuItem3_Click, which do the extraction
                // with a chosen output format.
                contextMenuStrip2.Show(MousePosition.X, MousePosition.Y);
            }
            else
            {
                // Everything is cleared first, so options left on by an earlier run cannot carry
                // into this one. The block below turns on only what is checked now.
                m_BoolFolderOpen = false;
                m_BoolOmitStructure = false;
                m_BoolEmptyFolder = false;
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
                // m_bool is reset with the other flags, and this form never sets it back to true.
                MigrationLevel.m_bool = false;
                // Only this list-mode path clears the log-report flag and sets it again from
                // checkBoxGetLog.
                MigrationLevel.m_BoolLogReport = false;
                // Cleared before validation, so a run that stops at a message leaves the combo box
                // empty.
                comboBoxList.Items.Clear();
                // Only the five item-type boxes count as a selection. From, To, Cc and Bcc alone
                // do not, because they only apply under Email Items.
                if (!checkBoxEmail.Checked && !checkBoxContact.Checked && !checkBoxCalendar.Checked && !checkBoxTask.Checked && !checkBoxJournal.Checked)
                {
                    MessageBox.Show(this, "Please check atleast one item type to Extract", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Recipient flags are set only inside this branch. With Email Items cleared
                    // they stay false even if their disabled boxes still show a check mark.
                    if (checkBoxEmail.Checked)
                    {
                        MigrationLevel.m_BoolMail = true;
                        if (checkBoxBCC.Checked)
                        {
                            MigrationLevel.m_BoolBCC = true;
                        }
                        if (checkBoxCC.Checked)
                        {
                            MigrationLevel.m_BoolCC = true;
                        }
                        if (checkBoxTo.Checked)
                        {
                            MigrationLevel.m_BoolTo = true;
                        }
                        if (checkBoxFrom.Checked)
                        {
                            MigrationLevel.m_BoolFrom = true;
                        }
                        // checkBoxMH and checkBoxMB start hidden and unchecked in the designer,
                        // and nothing in this form checks them, so these two flags stay false from
                        // here.
                        if (checkBoxMH.Checked)
                        {
                            MigrationLevel.m_BoolMH = true;
                        }
                        if (checkBoxMB.Checked)
                        {
                            MigrationLevel.m_BoolMB = true;
                        }
                    }
                    // Journal, Contacts, Calendar and Tasks are independent of Email Items and are
                    // set whenever their own box is checked.
                    if (checkBoxJournal.Checked)
                    {
                        MigrationLevel.m_BoolJournal = true;
                    }
                    if (checkBoxContact.Checked)
                    {
                        MigrationLevel.m_BoolContact = true;
                    }
                    if (checkBoxCalendar.Checked)
                    {
                        MigrationLevel.m_BoolCalendar = true;
                    }
                    if (checkBoxTask.Checked)
                    {
                        MigrationLevel.m_BoolTask = true;
                    }
                    // Normally false on this path, because the button only reads List while
                    // checkBoxOmitStructure is clear.
                    if (checkBoxOmitStructure.Checked)
                    {
                        m_BoolOmitStructure = true;
                    }
                    if (checkBoxSkipFolder.Checked)
                    {
                        m_BoolEmptyFolder = true;
                    }
                    // Copies the error-log choice into MigrationLevel.m_BoolLogReport before the
                    // dialog opens.
                    if (checkBoxGetLog.Checked)
                    {
                        MigrationLevel.m_BoolLogReport = true;
                    }

                    // An empty path and a path that is not an existing folder end in the same
                    // message.
                    if (!textBoxDestination.Text.Equals(""))
                    {
                        if (System.IO.Directory.Exists(textBoxDestination.Text))
                        {


                            //Fetching email extracting

                            string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                            // Name of this run's output folder under the chosen destination:
                            // Extract_ followed by the timestamp.
                            string sFolderName = "Extract_" + strDate;
                            // Stored in the static Kernel_Email_Converter.m_MainPath. This form
                            // does not create the folder.
                            Kernel_Email_Converter.m_MainPath = textBoxDestination.Text + "\\" + sFolderName;
                            MigrationLevel objMigrationLevel = new MigrationLevel();
                            // ShowDialog blocks until the MigrationLevel window closes. The code
                            // after it reads the static lists as they stand when that window
                            // closes.
                            objMigrationLevel.ShowDialog();

                            // In the List case the results are shown in this form. When structure
                            // is omitted, the extraction folder is the only output.
                            if (!m_BoolOmitStructure)
                            {
                                //Comnbo box
                                comboBoxList.Items.Add("All Email Address");

                                // Combo order is From, To, Bcc, Cc, Contacts, Tasks, Calendar,
                                // Journal, which differs from the column order in
                                // save_email_addresses. Message Header and Message Body are never
                                // added.
                                if (MigrationLevel.m_BoolFrom)
                                {
                                    comboBoxList.Items.Add("From");
                                }
                                if (MigrationLevel.m_BoolTo)
                                {
                                    comboBoxList.Items.Add("To");
                                }
                                if (MigrationLevel.m_BoolBCC)
                                {
                                    comboBoxList.Items.Add("Bcc");
                                }
                                if (MigrationLevel.m_BoolCC)
                                {
                                    comboBoxList.Items.Add("Cc");
                                }
                                if (MigrationLevel.m_BoolContact)
                                {
                                    comboBoxList.Items.Add("Contacts");
                                }
                                if (MigrationLevel.m_BoolTask)
                                {
                                    comboBoxList.Items.Add("Tasks");
                                }
                                if (MigrationLevel.m_BoolCalendar)
                                {
                                    comboBoxList.Items.Add("Calendar");
                                }
                                if (MigrationLevel.m_BoolJournal)
                                {
                                    comboBoxList.Items.Add("Journal");
                                }
                                // Index 0 is always All Email Address. Setting it raises
                                // SelectedIndexChanged, so comboBoxList_SelectedIndexChanged fills
                                // the grid once before the code below clears it and fills it
                                // again.
                                comboBoxList.SelectedIndex = 0;
                                // labelcount is not enabled here, so its total stays greyed out.
                                // Only the caption label, combo box, grid and Save as are turned
                                // on.
                                labelAdFound.Enabled = true;
                                comboBoxList.Enabled = true;

                                //Reading in Datagridview
                                dataGridView1.Enabled = true;
                                // Save as appears only once a listing run reaches this point.
                                // checkBoxOmitStructure_CheckedChanged hides it again.
                                buttonSave.Visible = true;
                                // Always All Email Address here, since index 0 was just selected.
                                string strCombo = comboBoxList.SelectedItem.ToString();
                                // Discards the rows the SelectedIndexChanged handler has just
                                // added.
                                dataGridView1.Rows.Clear();
                                // Only the All Email Address case can match at this point. The
                                // other cases repeat comboBoxList_SelectedIndexChanged.
                                switch (strCombo)
                                {
                                    case "Contacts":
                                        //Contacts
                                        foreach (string strValue in MigrationLevel.EAContact)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        // Single-source cases show that one list's Count as the
                                        // total.
                                        labelcount.Text = "Total: " + MigrationLevel.EAContact.Count.ToString();
                                        break;
                                    case "Calendar":
                                        // Calendar
                                        foreach (string strValue in MigrationLevel.EACalendar)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EACalendar.Count.ToString();
                                        break;
                                    case "Tasks":
                                        // Tasks
                                        foreach (string strValue in MigrationLevel.EATask)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EATask.Count.ToString();
                                        break;
                                    case "To":
                                        // To
                                        foreach (string strValue in MigrationLevel.EATo)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EATo.Count.ToString();
                                        break;
                                    case "From":
                                        //From
                                        foreach (string strValue in MigrationLevel.EAFrom)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAFrom.Count.ToString();
                                        break;
                                    case "Cc":
                                        //Cc
                                        foreach (string strValue in MigrationLevel.EACC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EACC.Count.ToString();
                                        break;
                                    case "Bcc":
                                        //Bcc
                                        foreach (string strValue in MigrationLevel.EABCC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EABCC.Count.ToString();
                                        break;
                                    case "Message Header":
                                        //Message Header
                                        foreach (string strValue in MigrationLevel.EAMH)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAMH.Count.ToString();
                                        break;
                                    case "Message Body":
                                        //Message Body
                                        foreach (string strValue in MigrationLevel.EAMB)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAMB.Count.ToString();
                                        break;
                                    case "Journal":
                                        //Journal
                                        foreach (string strValue in MigrationLevel.EAJornal)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAJornal.Count.ToString();
                                        break;
                                    // Appends the lists in a fixed order with no de-duplication,
                                    // so an address found under both From and To appears twice.
                                    case "All Email Address":
                                        //All Email Address

                                        foreach (string strValue in MigrationLevel.EAFrom)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EATo)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EACC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EABCC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EAContact)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EATask)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EACalendar)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EAJornal)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        // Sums the same eight sources added above and leaves out
                                        // EAMH and EAMB. Example: 3 From, 5 To and 2 Contacts give
                                        // Total: 10.
                                        labelcount.Text = "Total: " + (MigrationLevel.EAContact.Count + MigrationLevel.EACalendar.Count + MigrationLevel.EATask.Count + MigrationLevel.EAJornal.Count + MigrationLevel.EABCC.Count + MigrationLevel.EACC.Count + MigrationLevel.EAFrom.Count + MigrationLevel.EATo.Count).ToString();
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Shown when the typed path is not an existing folder. The flags set
                            // above stay set even though no dialog ran.
                            MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }
                    else
                    {
                        // Shown when no destination has been chosen yet.
                        MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Offers XLSX, CSV and native CSV at the pointer. The chosen item passes the destination
        /// box's text to save_email_addresses or save_email_addressescsv.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            contextMenuStrip1.Show(MousePosition.X, MousePosition.Y);
        }

        /// <summary>
        /// Switches the form between list mode and direct-extract mode. Checking hides or disables
        /// every result control and retitles the button, which buttonExtract_Click reads to decide
        /// whether to show the format menu. Clearing only retitles the button and disables the skip
        /// option. The result controls stay off until the next listing run turns them back on.
        /// </summary>
        private void checkBoxOmitStructure_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxOmitStructure.Checked)
            {
                labelSkipFolder.Enabled = true;
                // Skip empty folders is offered only together with omitting the structure.
                checkBoxSkipFolder.Enabled = true;
                labelAdFound.Enabled = false;
                comboBoxList.Enabled = false;
                dataGridView1.Enabled = false;
                // Hiding Save as means the Save as menu cannot be reached while extract mode is
                // on.
                buttonSave.Visible = false;
                labelcount.Enabled = false;
                // buttonExtract_Click compares against this exact string. The leading spaces push
                // the text past the button's left-aligned image.
                buttonExtract.Text = "      Extract as";
            }
            else
            {
                labelSkipFolder.Enabled = false;
                // Disabling the box keeps its check mark.
                checkBoxSkipFolder.Enabled = false;
                // Any text other than the Extract as string puts the button back into list mode.
                buttonExtract.Text = "      List";
            }
        }

        /// <summary>
        /// Greys out the four recipient boxes when Email Items is cleared. Their check marks are
        /// kept, and the extraction handlers ignore them unless Email Items is checked.
        /// </summary>
        private void checkBoxEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxEmail.Checked)
            {
                checkBoxFrom.Enabled = true;
                checkBoxTo.Enabled = true;
                checkBoxCC.Enabled = true;
                checkBoxBCC.Enabled = true;
            }
            else
            {
                checkBoxFrom.Enabled = false;
                checkBoxTo.Enabled = false;
                checkBoxCC.Enabled = false;
                checkBoxBCC.Enabled = false;
            }
        }

        /// <summary>
        /// Refills the grid from the static list that matches the selected entry and shows its
        /// count in labelcount. It reads SelectedItem without a null check, so an item must be
        /// selected whenever the index changes.
        /// </summary>
        private void comboBoxList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strCombo = comboBoxList.SelectedItem.ToString();
            // The grid is cleared each time, so switching entries never mixes two lists.
            dataGridView1.Rows.Clear();
            switch (strCombo)
            {
                // Each single-source case adds that list in stored order and shows its Count.
                case "Contacts":
                    //Contacts
                    foreach (string strValue in MigrationLevel.EAContact)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EAContact.Count.ToString();
                    break;
                case "Calendar":
                    // Calendar
                    foreach (string strValue in MigrationLevel.EACalendar)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EACalendar.Count.ToString();
                    break;
                case "Tasks":
                    // Tasks
                    foreach (string strValue in MigrationLevel.EATask)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EATask.Count.ToString();
                    break;
                case "To":
                    // To
                    foreach (string strValue in MigrationLevel.EATo)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EATo.Count.ToString();
                    break;
                case "From":
                    //From
                    foreach (string strValue in MigrationLevel.EAFrom)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EAFrom.Count.ToString();
                    break;
                case "Cc":
                    //Cc
                    foreach (string strValue in MigrationLevel.EACC)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EACC.Count.ToString();
                    break;
                case "Bcc":
                    //Bcc
                    foreach (string strValue in MigrationLevel.EABCC)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EABCC.Count.ToString();
                    break;
                // This form never adds Message Header or Message Body to the combo box, so these
                // two cases are reached only if such items are added.
                case "Message Header":
                    //Message Header
                    foreach (string strValue in MigrationLevel.EAMH)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EAMH.Count.ToString();
                    break;
                case "Message Body":
                    //Message Body
                    foreach (string strValue in MigrationLevel.EAMB)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EAMB.Count.ToString();
                    break;
                case "Journal":
                    //Journal
                    foreach (string strValue in MigrationLevel.EAJornal)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    labelcount.Text = "Total: " + MigrationLevel.EAJornal.Count.ToString();
                    break;
                // Concatenates eight sources in the order From, To, Cc, Bcc, Contacts, Tasks,
                // Calendar, Journal, keeping duplicates, so the row count equals the total shown.
                case "All Email Address":
                    //All Email Address

                    foreach (string strValue in MigrationLevel.EAFrom)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    foreach (string strValue in MigrationLevel.EATo)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    foreach (string strValue in MigrationLevel.EACC)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    foreach (string strValue in MigrationLevel.EABCC)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    foreach (string strValue in MigrationLevel.EAContact)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    foreach (string strValue in MigrationLevel.EATask)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    foreach (string strValue in MigrationLevel.EACalendar)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    foreach (string strValue in MigrationLevel.EAJornal)
                    {
                        dataGridView1.Rows.Add(strValue);
                    }
                    // Same sum of eight Counts as in buttonExtract_Click.
                    labelcount.Text = "Total: " + (MigrationLevel.EAContact.Count + MigrationLevel.EACalendar.Count + MigrationLevel.EATask.Count + MigrationLevel.EAJornal.Count + MigrationLevel.EABCC.Count + MigrationLevel.EACC.Count + MigrationLevel.EAFrom.Count + MigrationLevel.EATo.Count).ToString();
                    break;
                default:
                    // An unknown entry leaves the grid empty and keeps the previous total in
                    // labelcount.
                    break;
            }
        }

        /// <summary>
        /// Subscribed to checkBoxTask.CheckedChanged in InitializeComponent, so removing this
        /// method means removing that subscription too.
        /// </summary>
        private void checkBoxTask_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// XLSX item of the Extract as menu. It runs a direct extraction with
        /// MigrationLevel.m_SaveFormat set to "xlsx" and otherwise follows buttonExtract_Click's
        /// list-mode steps. One difference: m_BoolLogReport is neither cleared nor set from
        /// checkBoxGetLog, so it keeps whatever the last listing run left. Every exception is
        /// caught and dropped without a message.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                m_BoolFolderOpen = false;
                m_BoolOmitStructure = false;
                m_BoolEmptyFolder = false;
                MigrationLevel.m_BoolContact = false;
                MigrationLevel.m_BoolCalendar = false;
                // The format is set before the MigrationLevel dialog is shown, so it is already in
                // place while that dialog runs.
                MigrationLevel.m_SaveFormat = "xlsx";
                MigrationLevel.m_BoolTask = false;
                MigrationLevel.m_BoolTo = false;
                MigrationLevel.m_BoolCC = false;
                MigrationLevel.m_BoolBCC = false;
                MigrationLevel.m_BoolFrom = false;
                MigrationLevel.m_BoolMB = false;
                MigrationLevel.m_BoolMH = false;
                MigrationLevel.m_BoolMail = false;
                MigrationLevel.m_BoolJournal = false;
                // The reset list matches buttonExtract_Click except for the log-report flag.
                MigrationLevel.m_bool = false;
                comboBoxList.Items.Clear();
                // Same item-type check as list mode: at least one of the five item boxes must be
                // checked.
                if (!checkBoxEmail.Checked && !checkBoxContact.Checked && !checkBoxCalendar.Checked && !checkBoxTask.Checked && !checkBoxJournal.Checked)
                {
                    MessageBox.Show(this, "Please check atleast one item type to Extract", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Recipient flags are taken only when Email Items is checked.
                    if (checkBoxEmail.Checked)
                    {
                        MigrationLevel.m_BoolMail = true;
                        if (checkBoxBCC.Checked)
                        {
                            MigrationLevel.m_BoolBCC = true;
                        }
                        if (checkBoxCC.Checked)
                        {
                            MigrationLevel.m_BoolCC = true;
                        }
                        if (checkBoxTo.Checked)
                        {
                            MigrationLevel.m_BoolTo = true;
                        }
                        if (checkBoxFrom.Checked)
                        {
                            MigrationLevel.m_BoolFrom = true;
                        }
                        if (checkBoxMH.Checked)
                        {
                            MigrationLevel.m_BoolMH = true;
                        }
                        if (checkBoxMB.Checked)
                        {
                            MigrationLevel.m_BoolMB = true;
                        }
                    }
                    if (checkBoxJournal.Checked)
                    {
                        MigrationLevel.m_BoolJournal = true;
                    }
                    if (checkBoxContact.Checked)
                    {
                        MigrationLevel.m_BoolContact = true;
                    }
                    if (checkBoxCalendar.Checked)
                    {
                        MigrationLevel.m_BoolCalendar = true;
                    }
                    if (checkBoxTask.Checked)
                    {
                        MigrationLevel.m_BoolTask = true;
                    }
                    // This menu is shown only while the button reads Extract as, which requires
                    // checkBoxOmitStructure to be checked, so this normally sets
                    // m_BoolOmitStructure to true.
                    if (checkBoxOmitStructure.Checked)
                    {
                        m_BoolOmitStructure = true;
                    }
                    if (checkBoxSkipFolder.Checked)
                    {
                        m_BoolEmptyFolder = true;
                    }
                    // Empty and missing destinations get the same message below.
                    if (!textBoxDestination.Text.Equals(""))
                    {
                        if (System.IO.Directory.Exists(textBoxDestination.Text))
                        {


                            //Fetching email extracting

                            string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                            string sFolderName = "Extract_" + strDate;
                            // Each run gets a new Extract_ timestamp path under the destination,
                            // stored statically.
                            Kernel_Email_Converter.m_MainPath = textBoxDestination.Text + "\\" + sFolderName;
                            MigrationLevel objMigrationLevel = new MigrationLevel();
                            // Modal, so the handler continues only after the dialog closes.
                            objMigrationLevel.ShowDialog();

                            // With m_BoolOmitStructure true, this whole listing block is skipped
                            // and the results stay in the extraction folder.
                            if (!m_BoolOmitStructure)
                            {
                            //Comnbo box
                            comboBoxList.Items.Add("All Email Address");

                            if (MigrationLevel.m_BoolFrom)
                            {
                                comboBoxList.Items.Add("From");
                            }
                            if (MigrationLevel.m_BoolTo)
                            {
                                comboBoxList.Items.Add("To");
                            }
                            if (MigrationLevel.m_BoolBCC)
                            {
                                comboBoxList.Items.Add("Bcc");
                            }
                            if (MigrationLevel.m_BoolCC)
                            {
                                comboBoxList.Items.Add("Cc");
                            }
                            if (MigrationLevel.m_BoolContact)
                            {
                                comboBoxList.Items.Add("Contacts");
                            }
                            if (MigrationLevel.m_BoolTask)
                            {
                                comboBoxList.Items.Add("Tasks");
                            }
                            if (MigrationLevel.m_BoolCalendar)
                            {
                                comboBoxList.Items.Add("Calendar");
                            }
                            if (MigrationLevel.m_BoolJournal)
                            {
                                comboBoxList.Items.Add("Journal");
                            }
                            // Reached only when checkBoxOmitStructure is clear at this point. The
                            // listing then matches buttonExtract_Click.
                            comboBoxList.SelectedIndex = 0;
                            labelAdFound.Enabled = true;
                            comboBoxList.Enabled = true;

                            //Reading in Datagridview
                            dataGridView1.Enabled = true;
                            buttonSave.Visible = true;
                            string strCombo = comboBoxList.SelectedItem.ToString();
                            dataGridView1.Rows.Clear();
                            switch (strCombo)
                            {
                                // All Email Address is listed first in this copy of the switch.
                                // Case order does not change the result.
                                case "All Email Address":
                                    //All Email Address

                                    foreach (string strValue in MigrationLevel.EAFrom)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EATo)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EACC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EABCC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EAContact)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EATask)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EACalendar)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EAJornal)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    // Same eight-source total as in the other handlers.
                                    labelcount.Text = "Total: " + (MigrationLevel.EAContact.Count + MigrationLevel.EACalendar.Count + MigrationLevel.EATask.Count + MigrationLevel.EAJornal.Count + MigrationLevel.EABCC.Count + MigrationLevel.EACC.Count + MigrationLevel.EAFrom.Count + MigrationLevel.EATo.Count).ToString();
                                    break;
                                case "Contacts":
                                    //Contacts
                                    foreach (string strValue in MigrationLevel.EAContact)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAContact.Count.ToString();
                                    break;
                                case "Calendar":
                                    // Calendar
                                    foreach (string strValue in MigrationLevel.EACalendar)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EACalendar.Count.ToString();
                                    break;
                                case "Tasks":
                                    // Tasks
                                    foreach (string strValue in MigrationLevel.EATask)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EATask.Count.ToString();
                                    break;
                                case "To":
                                    // To
                                    foreach (string strValue in MigrationLevel.EATo)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EATo.Count.ToString();
                                    break;
                                case "From":
                                    //From
                                    foreach (string strValue in MigrationLevel.EAFrom)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAFrom.Count.ToString();
                                    break;
                                case "Cc":
                                    //Cc
                                    foreach (string strValue in MigrationLevel.EACC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EACC.Count.ToString();
                                    break;
                                case "Bcc":
                                    //Bcc
                                    foreach (string strValue in MigrationLevel.EABCC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EABCC.Count.ToString();
                                    break;
                                case "Message Header":
                                    //Message Header
                                    foreach (string strValue in MigrationLevel.EAMH)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAMH.Count.ToString();
                                    break;
                                case "Message Body":
                                    //Message Body
                                    foreach (string strValue in MigrationLevel.EAMB)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAMB.Count.ToString();
                                    break;
                                case "Journal":
                                    //Journal
                                    foreach (string strValue in MigrationLevel.EAJornal)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAJornal.Count.ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                        }
                        else
                        {
                            // The typed path is not an existing folder.
                            MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // No destination has been chosen.
                        MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// CSV item of the Extract as menu. It has the same steps as toolStripMenuItem1_Click, with
        /// m_SaveFormat set to "csv". Errors are dropped silently here too.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                m_BoolFolderOpen = false;
                m_BoolOmitStructure = false;
                m_BoolEmptyFolder = false;
                MigrationLevel.m_BoolContact = false;
                MigrationLevel.m_BoolCalendar = false;
                // This string is the only difference from the XLSX and native-CSV handlers.
                MigrationLevel.m_SaveFormat = "csv";
                MigrationLevel.m_BoolTask = false;
                MigrationLevel.m_BoolTo = false;
                MigrationLevel.m_BoolCC = false;
                MigrationLevel.m_BoolBCC = false;
                MigrationLevel.m_BoolFrom = false;
                MigrationLevel.m_BoolMB = false;
                MigrationLevel.m_BoolMH = false;
                MigrationLevel.m_BoolMail = false;
                MigrationLevel.m_BoolJournal = false;
                // m_BoolLogReport is not among the flags reset here.
                MigrationLevel.m_bool = false;
                comboBoxList.Items.Clear();
                // Needs at least one of the five item-type boxes.
                if (!checkBoxEmail.Checked && !checkBoxContact.Checked && !checkBoxCalendar.Checked && !checkBoxTask.Checked && !checkBoxJournal.Checked)
                {
                    MessageBox.Show(this, "Please check atleast one item type to Extract", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The four recipient boxes matter only under Email Items.
                    if (checkBoxEmail.Checked)
                    {
                        MigrationLevel.m_BoolMail = true;
                        if (checkBoxBCC.Checked)
                        {
                            MigrationLevel.m_BoolBCC = true;
                        }
                        if (checkBoxCC.Checked)
                        {
                            MigrationLevel.m_BoolCC = true;
                        }
                        if (checkBoxTo.Checked)
                        {
                            MigrationLevel.m_BoolTo = true;
                        }
                        if (checkBoxFrom.Checked)
                        {
                            MigrationLevel.m_BoolFrom = true;
                        }
                        if (checkBoxMH.Checked)
                        {
                            MigrationLevel.m_BoolMH = true;
                        }
                        if (checkBoxMB.Checked)
                        {
                            MigrationLevel.m_BoolMB = true;
                        }
                    }
                    if (checkBoxJournal.Checked)
                    {
                        MigrationLevel.m_BoolJournal = true;
                    }
                    if (checkBoxContact.Checked)
                    {
                        MigrationLevel.m_BoolContact = true;
                    }
                    if (checkBoxCalendar.Checked)
                    {
                        MigrationLevel.m_BoolCalendar = true;
                    }
                    if (checkBoxTask.Checked)
                    {
                        MigrationLevel.m_BoolTask = true;
                    }
                    // checkBoxOmitStructure is expected to be checked on this path, so this
                    // normally makes m_BoolOmitStructure true.
                    if (checkBoxOmitStructure.Checked)
                    {
                        m_BoolOmitStructure = true;
                    }
                    if (checkBoxSkipFolder.Checked)
                    {
                        m_BoolEmptyFolder = true;
                    }
                    // Destination must be non-empty and an existing folder before any dialog
                    // opens.
                    if (!textBoxDestination.Text.Equals(""))
                    {
                        if (System.IO.Directory.Exists(textBoxDestination.Text))
                        {


                            //Fetching email extracting

                            string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                            string sFolderName = "Extract_" + strDate;
                            // Destination plus Extract_ and the timestamp, stored statically for
                            // the extraction.
                            Kernel_Email_Converter.m_MainPath = textBoxDestination.Text + "\\" + sFolderName;
                            MigrationLevel objMigrationLevel = new MigrationLevel();
                            // Blocks until the MigrationLevel window closes.
                            objMigrationLevel.ShowDialog();
                            // Normally skipped on this path, leaving the form's result controls as
                            // they were.
                            if (!m_BoolOmitStructure)
                            {
                            //Comnbo box
                            comboBoxList.Items.Add("All Email Address");

                            if (MigrationLevel.m_BoolFrom)
                            {
                                comboBoxList.Items.Add("From");
                            }
                            if (MigrationLevel.m_BoolTo)
                            {
                                comboBoxList.Items.Add("To");
                            }
                            if (MigrationLevel.m_BoolBCC)
                            {
                                comboBoxList.Items.Add("Bcc");
                            }
                            if (MigrationLevel.m_BoolCC)
                            {
                                comboBoxList.Items.Add("Cc");
                            }
                            if (MigrationLevel.m_BoolContact)
                            {
                                comboBoxList.Items.Add("Contacts");
                            }
                            if (MigrationLevel.m_BoolTask)
                            {
                                comboBoxList.Items.Add("Tasks");
                            }
                            if (MigrationLevel.m_BoolCalendar)
                            {
                                comboBoxList.Items.Add("Calendar");
                            }
                            if (MigrationLevel.m_BoolJournal)
                            {
                                comboBoxList.Items.Add("Journal");
                            }
                            // Selecting index 0 raises SelectedIndexChanged, which fills the grid
                            // before the code below fills it again.
                            comboBoxList.SelectedIndex = 0;
                            labelAdFound.Enabled = true;
                            comboBoxList.Enabled = true;

                            //Reading in Datagridview
                            dataGridView1.Enabled = true;
                            buttonSave.Visible = true;
                            string strCombo = comboBoxList.SelectedItem.ToString();
                            dataGridView1.Rows.Clear();
                            switch (strCombo)
                            {
                                // Only this case matches, because index 0 is All Email Address.
                                case "All Email Address":
                                    //All Email Address

                                    foreach (string strValue in MigrationLevel.EAFrom)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EATo)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EACC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EABCC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EAContact)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EATask)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EACalendar)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    foreach (string strValue in MigrationLevel.EAJornal)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    // Sum of the eight source Counts, leaving out EAMH and EAMB.
                                    labelcount.Text = "Total: " + (MigrationLevel.EAContact.Count + MigrationLevel.EACalendar.Count + MigrationLevel.EATask.Count + MigrationLevel.EAJornal.Count + MigrationLevel.EABCC.Count + MigrationLevel.EACC.Count + MigrationLevel.EAFrom.Count + MigrationLevel.EATo.Count).ToString();
                                    break;
                                case "Contacts":
                                    //Contacts
                                    foreach (string strValue in MigrationLevel.EAContact)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAContact.Count.ToString();
                                    break;
                                case "Calendar":
                                    // Calendar
                                    foreach (string strValue in MigrationLevel.EACalendar)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EACalendar.Count.ToString();
                                    break;
                                case "Tasks":
                                    // Tasks
                                    foreach (string strValue in MigrationLevel.EATask)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EATask.Count.ToString();
                                    break;
                                case "To":
                                    // To
                                    foreach (string strValue in MigrationLevel.EATo)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EATo.Count.ToString();
                                    break;
                                case "From":
                                    //From
                                    foreach (string strValue in MigrationLevel.EAFrom)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAFrom.Count.ToString();
                                    break;
                                case "Cc":
                                    //Cc
                                    foreach (string strValue in MigrationLevel.EACC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EACC.Count.ToString();
                                    break;
                                case "Bcc":
                                    //Bcc
                                    foreach (string strValue in MigrationLevel.EABCC)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EABCC.Count.ToString();
                                    break;
                                case "Message Header":
                                    //Message Header
                                    foreach (string strValue in MigrationLevel.EAMH)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAMH.Count.ToString();
                                    break;
                                case "Message Body":
                                    //Message Body
                                    foreach (string strValue in MigrationLevel.EAMB)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAMB.Count.ToString();
                                    break;
                                case "Journal":
                                    //Journal
                                    foreach (string strValue in MigrationLevel.EAJornal)
                                    {
                                        dataGridView1.Rows.Add(strValue);
                                    }
                                    labelcount.Text = "Total: " + MigrationLevel.EAJornal.Count.ToString();
                                    break;
                                default:
                                    break;
                            }
                        }
                        }
                        else
                        {
                            // Folder path does not exist.
                            MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // No destination chosen.
                        MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                    
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Native-CSV item of the Extract as menu. It sets m_SaveFormat to "outlook" and otherwise
        /// repeats toolStripMenuItem1_Click, including leaving m_BoolLogReport untouched.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            try
            {
                m_BoolFolderOpen = false;
                m_BoolOmitStructure = false;
                m_BoolEmptyFolder = false;
                MigrationLevel.m_BoolContact = false;
                MigrationLevel.m_BoolCalendar = false;
                // Of the three menu handlers, this value is the only one that differs.
                MigrationLevel.m_SaveFormat = "outlook";
                MigrationLevel.m_BoolTask = false;
                MigrationLevel.m_BoolTo = false;
                MigrationLevel.m_BoolCC = false;
                MigrationLevel.m_BoolBCC = false;
                MigrationLevel.m_BoolFrom = false;
                MigrationLevel.m_BoolMB = false;
                MigrationLevel.m_BoolMH = false;
                MigrationLevel.m_BoolMail = false;
                MigrationLevel.m_BoolJournal = false;
                // Same reset list as the other two menu handlers.
                MigrationLevel.m_bool = false;
                comboBoxList.Items.Clear();
                // Five item-type boxes are checked here; recipient boxes alone do not count.
                if (!checkBoxEmail.Checked && !checkBoxContact.Checked && !checkBoxCalendar.Checked && !checkBoxTask.Checked && !checkBoxJournal.Checked)
                {
                    MessageBox.Show(this, "Please check atleast one item type to Extract", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (checkBoxEmail.Checked)
                    {
                        MigrationLevel.m_BoolMail = true;
                        if (checkBoxBCC.Checked)
                        {
                            MigrationLevel.m_BoolBCC = true;
                        }
                        if (checkBoxCC.Checked)
                        {
                            MigrationLevel.m_BoolCC = true;
                        }
                        if (checkBoxTo.Checked)
                        {
                            MigrationLevel.m_BoolTo = true;
                        }
                        if (checkBoxFrom.Checked)
                        {
                            MigrationLevel.m_BoolFrom = true;
                        }
                        if (checkBoxMH.Checked)
                        {
                            MigrationLevel.m_BoolMH = true;
                        }
                        if (checkBoxMB.Checked)
                        {
                            MigrationLevel.m_BoolMB = true;
                        }
                    }
                    if (checkBoxJournal.Checked)
                    {
                        MigrationLevel.m_BoolJournal = true;
                    }
                    if (checkBoxContact.Checked)
                    {
                        MigrationLevel.m_BoolContact = true;
                    }
                    if (checkBoxCalendar.Checked)
                    {
                        MigrationLevel.m_BoolCalendar = true;
                    }
                    if (checkBoxTask.Checked)
                    {
                        MigrationLevel.m_BoolTask = true;
                    }
                    // Normally true on this path, so the listing block after the dialog is
                    // skipped.
                    if (checkBoxOmitStructure.Checked)
                    {
                        m_BoolOmitStructure = true;
                    }
                    if (checkBoxSkipFolder.Checked)
                    {
                        m_BoolEmptyFolder = true;
                    }
                    if (!textBoxDestination.Text.Equals(""))
                    {
                        if (System.IO.Directory.Exists(textBoxDestination.Text))
                        {


                            //Fetching email extracting

                            string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                            string sFolderName = "Extract_" + strDate;
                            // Output path for this run, held statically in
                            // Kernel_Email_Converter.m_MainPath.
                            Kernel_Email_Converter.m_MainPath = textBoxDestination.Text + "\\" + sFolderName;
                            MigrationLevel objMigrationLevel = new MigrationLevel();
                            // Modal extraction; the lines below run after it closes.
                            objMigrationLevel.ShowDialog();

                            // Listing happens only if checkBoxOmitStructure was cleared after the
                            // menu opened.
                            if (!m_BoolOmitStructure)
                            {
                                //Comnbo box
                                comboBoxList.Items.Add("All Email Address");

                                if (MigrationLevel.m_BoolFrom)
                                {
                                    comboBoxList.Items.Add("From");
                                }
                                if (MigrationLevel.m_BoolTo)
                                {
                                    comboBoxList.Items.Add("To");
                                }
                                if (MigrationLevel.m_BoolBCC)
                                {
                                    comboBoxList.Items.Add("Bcc");
                                }
                                if (MigrationLevel.m_BoolCC)
                                {
                                    comboBoxList.Items.Add("Cc");
                                }
                                if (MigrationLevel.m_BoolContact)
                                {
                                    comboBoxList.Items.Add("Contacts");
                                }
                                if (MigrationLevel.m_BoolTask)
                                {
                                    comboBoxList.Items.Add("Tasks");
                                }
                                if (MigrationLevel.m_BoolCalendar)
                                {
                                    comboBoxList.Items.Add("Calendar");
                                }
                                if (MigrationLevel.m_BoolJournal)
                                {
                                    comboBoxList.Items.Add("Journal");
                                }
                                // Index 0 is All Email Address, so the grid ends up holding all
                                // eight sources.
                                comboBoxList.SelectedIndex = 0;
                                labelAdFound.Enabled = true;
                                comboBoxList.Enabled = true;

                                //Reading in Datagridview
                                dataGridView1.Enabled = true;
                                buttonSave.Visible = true;
                                string strCombo = comboBoxList.SelectedItem.ToString();
                                dataGridView1.Rows.Clear();
                                switch (strCombo)
                                {
                                    case "All Email Address":
                                        //All Email Address

                                        foreach (string strValue in MigrationLevel.EAFrom)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EATo)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EACC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EABCC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EAContact)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EATask)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EACalendar)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        foreach (string strValue in MigrationLevel.EAJornal)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        // Total over the same eight sources as the rows added
                                        // above.
                                        labelcount.Text = "Total: " + (MigrationLevel.EAContact.Count + MigrationLevel.EACalendar.Count + MigrationLevel.EATask.Count + MigrationLevel.EAJornal.Count + MigrationLevel.EABCC.Count + MigrationLevel.EACC.Count + MigrationLevel.EAFrom.Count + MigrationLevel.EATo.Count).ToString();
                                        break;
                                    case "Contacts":
                                        //Contacts
                                        foreach (string strValue in MigrationLevel.EAContact)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAContact.Count.ToString();
                                        break;
                                    case "Calendar":
                                        // Calendar
                                        foreach (string strValue in MigrationLevel.EACalendar)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EACalendar.Count.ToString();
                                        break;
                                    case "Tasks":
                                        // Tasks
                                        foreach (string strValue in MigrationLevel.EATask)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EATask.Count.ToString();
                                        break;
                                    case "To":
                                        // To
                                        foreach (string strValue in MigrationLevel.EATo)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EATo.Count.ToString();
                                        break;
                                    case "From":
                                        //From
                                        foreach (string strValue in MigrationLevel.EAFrom)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAFrom.Count.ToString();
                                        break;
                                    case "Cc":
                                        //Cc
                                        foreach (string strValue in MigrationLevel.EACC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EACC.Count.ToString();
                                        break;
                                    case "Bcc":
                                        //Bcc
                                        foreach (string strValue in MigrationLevel.EABCC)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EABCC.Count.ToString();
                                        break;
                                    case "Message Header":
                                        //Message Header
                                        foreach (string strValue in MigrationLevel.EAMH)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAMH.Count.ToString();
                                        break;
                                    case "Message Body":
                                        //Message Body
                                        foreach (string strValue in MigrationLevel.EAMB)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAMB.Count.ToString();
                                        break;
                                    case "Journal":
                                        //Journal
                                        foreach (string strValue in MigrationLevel.EAJornal)
                                        {
                                            dataGridView1.Rows.Add(strValue);
                                        }
                                        labelcount.Text = "Total: " + MigrationLevel.EAJornal.Count.ToString();
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            // Path typed but not an existing folder.
                            MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // No destination chosen.
                        MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes one de-duplicated address per row into a sheet whose row 1 holds the 92 contact
        /// headers below, and saves it as CSV in the folder strfull. Each address goes into both
        /// the E-mail Address column (F) and the E-mail Display Name column (BH), with fixed
        /// defaults in six more columns. All other cells stay empty. As in save_email_addresses,
        /// which sources are written depends on the MigrationLevel flags from the last run.
        /// </summary>
        public void save_email_addressescsv(string strfull)
        {
            try
            {
                // Same trimming of spaces around each path segment as in save_email_addresses.
                string[] strSplit = strfull.Split('\\');
                string strPath = null;
                foreach (string split in strSplit)
                {
                    if (strPath == null)
                    {
                        strPath = split.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + split.Trim();
                    }
                }
                // Header names in column order. Their positions fix the column letters used for
                // each data row below. There are 92 of them, ending at column CN.
                List<string> ContactHeaders = new List<string>();
                ContactHeaders.Add("Title");
                ContactHeaders.Add("First Name");
                ContactHeaders.Add("Middle Name");
                ContactHeaders.Add("Last Name");
                ContactHeaders.Add("Suffix");
                ContactHeaders.Add("E-mail Address");
                ContactHeaders.Add("Company");
                ContactHeaders.Add("Department");
                ContactHeaders.Add("Job Title");
                ContactHeaders.Add("Business Street");
                ContactHeaders.Add("Business Street 2");
                ContactHeaders.Add("Business Street 3");
                ContactHeaders.Add("Business City");
                ContactHeaders.Add("Business State");
                ContactHeaders.Add("Business Postal Code");
                ContactHeaders.Add("Business Country/Region");
                ContactHeaders.Add("Home Street");
                ContactHeaders.Add("Home Street 2");
                ContactHeaders.Add("Home Street 3");
                ContactHeaders.Add("Home City");
                ContactHeaders.Add("Home State");
                ContactHeaders.Add("Home Postal Code");
                ContactHeaders.Add("Home Country/Region");
                ContactHeaders.Add("Other Street");
                ContactHeaders.Add("Other Street 2");
                ContactHeaders.Add("Other Street 3");
                ContactHeaders.Add("Other City");
                ContactHeaders.Add("Other State");
                ContactHeaders.Add("Other Postal Code");
                ContactHeaders.Add("Other Country/Region");
                ContactHeaders.Add("Assistant's Phone");
                ContactHeaders.Add("Business Fax");
                ContactHeaders.Add("Business Phone");
                ContactHeaders.Add("Business Phone 2");
                ContactHeaders.Add("Callback");
                ContactHeaders.Add("Car Phone");
                ContactHeaders.Add("Company Main Phone");
                ContactHeaders.Add("Home Fax");
                ContactHeaders.Add("Home Phone");
                ContactHeaders.Add("Home Phone 2");
                ContactHeaders.Add("ISDN");
                ContactHeaders.Add("Mobile Phone");
                ContactHeaders.Add("Other Fax");
                ContactHeaders.Add("Other Phone");
                ContactHeaders.Add("Pager");
                ContactHeaders.Add("Primary Phone");
                ContactHeaders.Add("Radio Phone");
                ContactHeaders.Add("TTY/TDD Phone");
                ContactHeaders.Add("Telex");
                ContactHeaders.Add("Account");
                ContactHeaders.Add("Anniversary");
                ContactHeaders.Add("Assistant's Name");
                ContactHeaders.Add("Billing Information");
                ContactHeaders.Add("Birthday");
                ContactHeaders.Add("Business Address PO Box");
                ContactHeaders.Add("Categories");
                ContactHeaders.Add("Children");
                ContactHeaders.Add("Directory Server");
                ContactHeaders.Add("E-mail Type");
                ContactHeaders.Add("E-mail Display Name");
                ContactHeaders.Add("E-mail 2 Address");
                ContactHeaders.Add("E-mail 2 Type");
                ContactHeaders.Add("E-mail 2 Display Name");
                ContactHeaders.Add("E-mail 3 Address");
                ContactHeaders.Add("E-mail 3 Type");
                ContactHeaders.Add("E-mail 3 Display Name");
                ContactHeaders.Add("Gender");
                ContactHeaders.Add("Government ID Number");
                ContactHeaders.Add("Hobby");
                ContactHeaders.Add("Home Address PO Box");
                ContactHeaders.Add("Initials");
                ContactHeaders.Add("Internet Free Busy");
                ContactHeaders.Add("Keywords");
                ContactHeaders.Add("Language");
                ContactHeaders.Add("Location");
                ContactHeaders.Add("Manager's Name");
                ContactHeaders.Add("Mileage");
                ContactHeaders.Add("Notes");
                ContactHeaders.Add("Office Location");
                ContactHeaders.Add("Organizational ID Number");
                ContactHeaders.Add("Other Address PO Box");
                ContactHeaders.Add("Priority");
                ContactHeaders.Add("Private");
                ContactHeaders.Add("Profession");
                ContactHeaders.Add("Referred By");
                ContactHeaders.Add("Sensitivity");
                ContactHeaders.Add("Spouse");
                ContactHeaders.Add("User 1");
                ContactHeaders.Add("User 2");
                ContactHeaders.Add("User 3");
                ContactHeaders.Add("User 4");
                ContactHeaders.Add("Web Page");

                // Letter within the current 26-column block, reset to A at each block boundary.
                char cCoulmn = 'A';
                Workbook workbook = new Workbook();
                Worksheet Worksheet = workbook.Worksheets[0];
                // Zero-based header index, which picks the column prefix: none for 0 to 25 (A to
                // Z), A for 26 to 51 (AA to AZ), B for 52 to 77 (BA to BZ), and C from 78 (CA
                // onward). Example: k=53, Birthday, gets prefix B and letter B, so cell BB1.
                int k = 0;
                foreach (string sHeader in ContactHeaders)
                {
                    // First block: single-letter columns A to Z.
                    if (k < 26)
                    {
                        Worksheet.Cells[cCoulmn.ToString() + "1"].PutValue(sHeader);
                    }
                    // Second block: AA to AZ.
                    if (k > 25 && k < 52)
                    {
                        Worksheet.Cells["A" + cCoulmn.ToString() + "1"].PutValue(sHeader);
                    }
                    // Third block: BA to BZ.
                    if (k > 51 && k < 78)
                    {
                        Worksheet.Cells["B" + cCoulmn.ToString() + "1"].PutValue(sHeader);
                    }
                    // Remaining 14 headers, k 78 to 91, fill CA to CN.
                    if (k > 77)
                    {
                        Worksheet.Cells["C" + cCoulmn.ToString() + "1"].PutValue(sHeader);
                    }
                    // The letter advances after each header and wraps below when k crosses into a
                    // new block.
                    cCoulmn++;
                    k++;
                    // k was just incremented, so 26, 52 and 78 are the first indexes of the AA, BA
                    // and CA blocks. Resetting here makes the next header start at letter A.
                    if (k == 26)
                    {
                        cCoulmn = 'A';
                    }
                    if (k == 52)
                    {
                        cCoulmn = 'A';
                    }
                    if (k == 78)
                    {
                        cCoulmn = 'A';
                    }
                }
                // Add the data for each predetermine cell

                int iCount = 2;
                
                // Sources are visited in this order, and duplicates are dropped, so an address
                // found in several sources keeps the row of the first. These names only have to
                // match the case labels in this method.
                List<string> myFields = new List<string>();
                if (MigrationLevel.m_BoolFrom)
                {
                    myFields.Add("From");
                }
                if (MigrationLevel.m_BoolTo)
                {
                    myFields.Add("To");
                }
                if (MigrationLevel.m_BoolCC)
                {
                    myFields.Add("Cc");
                }
                if (MigrationLevel.m_BoolBCC)
                {
                    myFields.Add("Bcc");
                }
                if (MigrationLevel.m_BoolContact)
                {
                    myFields.Add("Contact");
                }
                if (MigrationLevel.m_BoolCalendar)
                {
                    myFields.Add("Calendar");
                }
                if (MigrationLevel.m_BoolTask)
                {
                    myFields.Add("Task");
                }
                if (MigrationLevel.m_BoolJournal)
                {
                    myFields.Add("Journal");
                }
                if (MigrationLevel.m_BoolMH)
                {
                    myFields.Add("Message Header");
                }
                if (MigrationLevel.m_BoolMB)
                {
                    myFields.Add("Message Body");
                }
                // Every address already written. List.Contains compares exact strings, so
                // addresses that differ only in letter case both get rows.
                List<string> Data = new List<string>();
                foreach (string sValue in myFields)
                {
                    switch (sValue)
                    {
                        case "Contact":
                            // write contact
                            foreach (string sContact in MigrationLevel.EAContact)
                            {
                                // Skips an address already written from any earlier source. iCount
                                // advances only for new rows, so rows stay contiguous. Example:
                                // From holds a and b and To holds b and c, so rows 2, 3 and 4 get
                                // a, b and c.
                                if (!Data.Contains(sContact))
                                {
                                    Data.Add(sContact);
                                    // Column F is E-mail Address, header index 5.
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sContact);
                                    // AY is Anniversary and BB is Birthday (header indexes 50 and
                                    // 53). Both get the fixed text 0-0-00.
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    // BG is E-mail Type, set to SMTP. BH is E-mail Display Name,
                                    // filled with the address itself.
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sContact);
                                    // BO is Gender, CD Priority, CE Private and CH Sensitivity
                                    // (header indexes 66, 81, 82 and 85).
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "Calendar":
                            //write calendar
                            foreach (string sCalendar in MigrationLevel.EACalendar)
                            {
                                // Same row layout as the Contact case. Addresses already written
                                // from Contact or earlier sources are skipped.
                                if (!Data.Contains(sCalendar))
                                {
                                    Data.Add(sCalendar);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sCalendar);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sCalendar);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "Task":
                            //write task
                            foreach (string sTask in MigrationLevel.EATask)
                            {
                                // Task addresses share the single de-duplication list with every
                                // other source.
                                if (!Data.Contains(sTask))
                                {
                                    Data.Add(sTask);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sTask);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sTask);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "Journal":
                            //write journal
                            foreach (string sJournal in MigrationLevel.EAJornal)
                            {
                                // Journal rows come from EAJornal.
                                if (!Data.Contains(sJournal))
                                {
                                    Data.Add(sJournal);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sJournal);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sJournal);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "To":
                            //write To
                            foreach (string sTo in MigrationLevel.EATo)
                            {
                                // To is the second source visited, so To addresses seen in From
                                // are skipped.
                                if (!Data.Contains(sTo))
                                {
                                    Data.Add(sTo);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sTo);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sTo);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "From":
                            //write From
                            foreach (string sFrom in MigrationLevel.EAFrom)
                            {
                                // From is visited first when selected, so its addresses are never
                                // skipped except for repeats within From.
                                if (!Data.Contains(sFrom))
                                {
                                    Data.Add(sFrom);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sFrom);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sFrom);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "Cc":
                            //write Cc
                            foreach (string sCc in MigrationLevel.EACC)
                            {
                                // Cc addresses already written from From or To get no new row.
                                if (!Data.Contains(sCc))
                                {
                                    Data.Add(sCc);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sCc);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sCc);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "Bcc":
                            //write Bcc
                            foreach (string sBcc in MigrationLevel.EABCC)
                            {
                                // Bcc follows Cc in the visiting order.
                                if (!Data.Contains(sBcc))
                                {
                                    Data.Add(sBcc);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sBcc);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sBcc);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "Message Header":
                            //write message header
                            foreach (string sMessageHeader in MigrationLevel.EAMH)
                            {
                                // Reached only when m_BoolMH was set by the last run.
                                if (!Data.Contains(sMessageHeader))
                                {
                                    Data.Add(sMessageHeader);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sMessageHeader);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sMessageHeader);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        case "Message Body":
                            //write message body
                            foreach (string sMessageBody in MigrationLevel.EAMB)
                            {
                                // Message Body is visited last, so only addresses unseen in every
                                // other source add rows.
                                if (!Data.Contains(sMessageBody))
                                {
                                    Data.Add(sMessageBody);
                                    Worksheet.Cells["F" + iCount.ToString()].PutValue(sMessageBody);
                                    Worksheet.Cells["AY" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BB" + iCount.ToString()].PutValue("0-0-00");
                                    Worksheet.Cells["BG" + iCount.ToString()].PutValue("SMTP");
                                    Worksheet.Cells["BH" + iCount.ToString()].PutValue(sMessageBody);
                                    Worksheet.Cells["BO" + iCount.ToString()].PutValue("Unspecified");
                                    Worksheet.Cells["CD" + iCount.ToString()].PutValue("Normal");
                                    Worksheet.Cells["CE" + iCount.ToString()].PutValue("FALSE");
                                    Worksheet.Cells["CH" + iCount.ToString()].PutValue("Normal");
                                    iCount++;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    cCoulmn++;
                }

                // Same timestamp naming as save_email_addresses, always with a .csv extension.
                string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                strPath = strPath + "\\Email_Addresses_" + strDate + ".csv";
                // Same extended-length prefix rule for paths of 260 characters or more.
                if (strPath.Length > 259 && !strPath.Contains("\\\\?\\"))
                {
                    strPath = "\\\\?\\" + strPath;
                }
                // The filled first worksheet is written as comma-separated text.
                workbook.Save(strPath, SaveFormat.Csv);

                MessageBox.Show(this, "Extracted email addresses saved successfully.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // As in save_email_addresses, opens the destination folder typed in the text box
                // if it still exists.
                if (System.IO.Directory.Exists(textBoxDestination.Text))
                {
                    Program.funToOpenInShell(textBoxDestination.Text);
                }
                else
                {
                    MessageBox.Show(this, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with the information icon and the product name as caption.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// XLSX item of the Save as menu. It passes the destination text and "xlsx"; any type other
        /// than "csv" also gives XLSX.
        /// </summary>
        private void xLSXFormatxlsxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                save_email_addresses(textBoxDestination.Text, "xlsx");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// CSV item: one column per source, unlike the contact-layout CSV written by the native
        /// item.
        /// </summary>
        private void cSVFormtcsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                save_email_addresses(textBoxDestination.Text, "csv");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the contact-layout CSV through save_email_addressescsv, which needs no type
        /// because it always saves CSV.
        /// </summary>
        private void outlookNativeCSVcsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                save_email_addressescsv(textBoxDestination.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Subscribed to contextMenuStrip2.Opening in InitializeComponent. The menu opens without
        /// changes here.
        /// </summary>
        private void contextMenuStrip2_Opening(Object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Subscribed to dataGridView1.CellContentClick in InitializeComponent. The grid is
        /// read-only, and clicks do nothing here.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Subscribed to labelAdFound.Click in InitializeComponent. Removing it means removing that
        /// subscription as well.
        /// </summary>
        private void labelAdFound_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Subscribed to panel1.Paint in InitializeComponent. The panel draws with default
        /// painting.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Adds scrolling when the client area comes out shorter than the 574 pixels set in
        /// InitializeComponent, so lower controls such as buttonSave at y=527 stay reachable.
        /// AutoScrollMinSize of 708 by 590 is 16 pixels wider and taller than the 692 by 574 design
        /// size. Errors are swallowed.
        /// </summary>
        private void ExtractEmailAddresses_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.ClientSize.Height < 574)
                {
                    this.AutoScroll = true;
                    this.AutoScrollMinSize = new Size(708, 590);
                    // Starts scrolled to the top-left, so the header panel is in view.
                    this.VerticalScroll.Value = 0;
                    this.HorizontalScroll.Value = 0;
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on every activation, not just once, so a change to CForLaunchUp.m_Universal_Name or
        /// m_bFreeVersion shows the next time the form gets focus. Both branches set the same text;
        /// only the label width differs, 220 for the free version and 192 otherwise.
        /// </summary>
        private void ExtractEmailAddresses_Activated(object sender, EventArgs e)
        {
            try
            {
                if (CForLaunchUp.m_bFreeVersion)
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
    }
}
