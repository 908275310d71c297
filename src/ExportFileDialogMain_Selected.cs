/*
 * Collects export settings for the selected items and starts the export. The user picks an output
 * format with radio buttons, sets options, an optional date range and a destination folder. Each
 * format's CheckedChanged handler shows, hides or enables the option controls that apply to it. On
 * Export, buttonExport_Click clears the static flags on Export_Operation_Selected, fills them and
 * Kernel_Email_Converter's static fields from the controls, and opens Export_Operation_Selected
 * modally, which depends on the values being set first. The header-drag handlers share m_mouseDown
 * and m_lastLocation to move the form while keeping it away from the taskbar edge.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class ExportFileDialogMain_Selected : Form
    {
        /// <summary>
        /// True between a MouseDown and a MouseUp on the header; panel1_MouseMove only moves the
        /// form while it is set.
        /// </summary>
        private bool m_mouseDown;

        /// <summary>
        /// Cursor position, relative to the header, at the moment the drag began; every move keeps
        /// this grab offset constant.
        /// </summary>
        private System.Drawing.Point m_lastLocation;

        /// <summary>
        /// One-slot semaphore, so at most one thread can be inside the WaitOne/Release pair in
        /// WorkerMethod at a time.
        /// </summary>
        private readonly Semaphore smp = new Semaphore(1, 1);

        /// <summary>
        /// This and the static fields below belong to the type rather than to an instance, so one
        /// value is shared by every instance of this dialog and outlives each one.
        /// </summary>
        public static bool m_BoolFolderOpen = false;

        public static bool m_BoolEmptyFolder = false;

        public static bool m_BoolInclude = false;

        public static bool m_BoolExclude = false;

        public static bool m_BoolFilter = false;

        /// <summary>
        /// Static list, so items added to it stay until removed, even after the dialog is disposed.
        /// </summary>
        public static List<string> m_ExtFilter = new List<string>();

        /// <summary>
        /// Which screen edge the primary screen's taskbar sits on, as inferred by
        /// GetTaskBarLocation.
        /// </summary>
        private enum TaskBarLocation
        {
            TOP,
            BOTTOM,
            LEFT,
            RIGHT
        }

        /// <summary>
        /// Sets the window style, with no control box, then selects the first naming convention.
        /// Setting SelectedIndex to 0 throws ArgumentOutOfRangeException if the combo box has no
        /// items.
        /// </summary>
        public ExportFileDialogMain_Selected()
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            _ = base.ClientSize.Height;
            m_mouseDown = false;
            comboBoxFileNamingConvention.SelectedIndex = 0;
        }
        /// <summary>
        /// Holds the semaphore across the try block; the release sits in finally so the slot is
        /// given back even if the block throws, or every later caller would block forever.
        /// </summary>
        public void WorkerMethod()
        {
            smp.WaitOne();
            try
            {
            }
            finally
            {
                smp.Release();
            }
        }

        private void buttonMinimize_Click(object sender, EventArgs e)
        {
            // Minimizes the window.
            base.WindowState = FormWindowState.Minimized;
        }

        private void buttonCross_Click(object sender, EventArgs e)
        {
            // Disposing closes the form and frees its controls, so this instance can't be shown
            // again afterwards.
            Dispose();
        }

        /// <summary>
        /// Infers the taskbar edge by comparing the primary screen's working area with its full
        /// bounds. If the widths match, the taskbar is horizontal: TOP when the working area starts
        /// below 0, else BOTTOM. If the widths differ, it is vertical: LEFT when the working area
        /// starts right of 0, else RIGHT. Example: bounds 1920x1080 with working area 1920x1040 at
        /// top 0 gives BOTTOM. With an auto-hidden taskbar or none, the two areas match and the
        /// result is BOTTOM.
        /// </summary>
        private TaskBarLocation GetTaskBarLocation()
        {
            TaskBarLocation taskBarLocation = TaskBarLocation.BOTTOM;
            if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width)
            {
                if (Screen.PrimaryScreen.WorkingArea.Top > 0)
                {
                    return TaskBarLocation.TOP;
                }
            }
            else if (Screen.PrimaryScreen.WorkingArea.Left > 0)
            {
                taskBarLocation = TaskBarLocation.LEFT;
            }
            else
            {
                taskBarLocation = TaskBarLocation.RIGHT;
            }
            return taskBarLocation;
        }

        /// <summary>
        /// Moves the form while the header is held down. The new location is the old location plus
        /// the cursor's movement since the grab point, so the point first clicked stays under the
        /// cursor. A move is made only while form position plus cursor offset stays more than 10
        /// pixels clear of the taskbar band. Otherwise the form stays where it is for that event.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (!m_mouseDown)
                {
                    return;
                }
                TaskBarLocation taskBarLocation = GetTaskBarLocation();
                if (taskBarLocation == TaskBarLocation.TOP)
                {
                    // Taskbar thickness is the height the working area loses to it. Example:
                    // bounds height 1080 and working height 1040 give 40, so moves are allowed
                    // while the sum exceeds 50.
                    int num = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                    if (base.Location.Y + e.Y > num + 10)
                    {
                        Location = new System.Drawing.Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
                    }
                }
                else if (taskBarLocation == TaskBarLocation.BOTTOM)
                {
                    // Example: bounds height 1080 and working height 1040 give 40, so moves are
                    // allowed only while the sum is below 1080 - 50 = 1030.
                    int num2 = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
                    if (base.Location.Y + e.Y < Screen.PrimaryScreen.Bounds.Height - (num2 + 10))
                    {
                        Location = new System.Drawing.Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
                    }
                }
                else if (taskBarLocation == TaskBarLocation.LEFT)
                {
                    // For a vertical taskbar the band is measured in width instead of height, with
                    // the same 10-pixel margin.
                    int num3 = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                    if (base.Location.X + e.X > num3 + 10)
                    {
                        Location = new System.Drawing.Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
                    }
                }
                else
                {
                    int num4 = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
                    if (base.Location.X + e.X < Screen.PrimaryScreen.Bounds.Width - (num4 + 10))
                    {
                        Location = new System.Drawing.Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while moving are discarded, so a failed move leaves the form where it is
                // with no message.
                _ = ex.Message;
            }
        }

        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Ends the drag; later MouseMove events leave the form alone until the next
                // MouseDown.
                m_mouseDown = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Starts a drag, storing where in the header the press happened so MouseMove can compute
        /// the offset from it.
        /// </summary>
        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = true;
                m_lastLocation = e.Location;
                // A SizeAll cursor left over from elsewhere is switched back to the default arrow
                // when dragging starts.
                if (Cursor == Cursors.SizeAll)
                {
                    Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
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
        /// Draws a one-pixel solid light grey border (RGB 204,204,204) around a panel's client
        /// rectangle. The other Paint handlers below use the same colour and style, each on the
        /// panel it names.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelUpperChoose.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelDestination.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// CheckedChanged fires both when a radio button is checked and when it is unchecked, so
        /// each format handler acts only for the one that became checked. PST shows only the
        /// split-PST checkbox, its size box and its label, hiding the naming, attachment, calendar,
        /// contact and per-item options.
        /// </summary>
        private void radioButtonPST_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonPST.Checked)
            {
                labelFileNamingConvention.Visible = false;
                comboBoxFileNamingConvention.Visible = false;
                checkBoxSeprateFolder.Visible = false;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                // The naming choice is reset to the first entry on every format change, so a
                // previous format's choice doesn't carry over.
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = true;
                numericUpDownPSTSize.Visible = true;
                label5.Visible = true;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        /// <summary>
        /// MBOX hides every format-specific option except checkBoxEMBOX, which buttonExport_Click
        /// turns into the m_BoolExclude flag.
        /// </summary>
        private void radioButtonMBOX_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMBOX.Checked)
            {
                labelFileNamingConvention.Visible = false;
                comboBoxFileNamingConvention.Visible = false;
                checkBoxSeprateFolder.Visible = false;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = true;
                checkBoxItemSeparately.Visible = false;
            }
        }

        /// <summary>
        /// OLM, HTML, DOC and DOCX show the same set: an enabled naming convention plus the
        /// separate-folder checkbox, with all other format options hidden.
        /// </summary>
        private void radioButtonOLM_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonOLM.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        /// <summary>
        /// PDF shows the OLM/HTML set plus the two attachment options, embed and convert to PDF,
        /// which only the PDF branch of buttonExport_Click reads.
        /// </summary>
        private void radioButtonPDF_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonPDF.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = true;
                checkBoxAttachmentAsPDF.Visible = true;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonHTML_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonHTML.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        /// <summary>
        /// MSG and EML also show the contact and calendar checkboxes, which buttonExport_Click maps
        /// to the VCF and ICS flags.
        /// </summary>
        private void radioButtonMSG_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonMSG.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = true;
                checkBoxSaveContact.Visible = true;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonDOC_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDOC.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonDOCX_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonDOCX.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void radioButtonEML_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonEML.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = true;
                comboBoxFileNamingConvention.Enabled = true;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = true;
                checkBoxSaveContact.Visible = true;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = false;
            }
        }

        private void panelPDF_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelPDF.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Builds the export settings from the form and opens the export window. Every static flag
        /// is cleared first, because the fields belong to the type and would otherwise keep the
        /// choices of a previous export. Each option is then set to true only when its control is
        /// checked.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                Export_Operation_Selected.m_BoolExclude = false;
                Export_Operation_Selected.m_BoolEmbeddAttachment = false;
                Export_Operation_Selected.m_BoolAttachmentAsPDF = false;
                Export_Operation_Selected.m_BoolEmptyFolder = false;
                Export_Operation_Selected.m_BoolFilterFrom = false;
                Export_Operation_Selected.m_BoolFilterTo = false;
                Export_Operation_Selected.m_BoolLogReport = false;
                Export_Operation_Selected.m_BoolSplitPST = false;
                Export_Operation_Selected.m_BoolSaveAttachment = false;
                Export_Operation_Selected.m_BoolContact = false;
                Export_Operation_Selected.m_BoolCalendar = false;
                Export_Operation_Selected.m_BoolSaveAsVCF = false;
                Export_Operation_Selected.m_BoolSaveAsICS = false;
                Export_Operation_Selected.m_BoolSaveItemSeparately = false;
                // m_Choosed is not cleared here, so if no format radio button is checked it keeps
                // whatever value it already had.
                Export_Operation_Selected.m_bool = false;

                // An empty destination and one that isn't an existing directory each get their own
                // message, and the handler returns before any setting is written.
                if (!textBoxDestination.Text.Equals(""))
                {
                    if (!Directory.Exists(textBoxDestination.Text))
                    {
                        _ = MessageBox.Show(this, "Please choose a valid destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    _ = MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Written only after the destination has passed validation, so a rejected click
                // leaves m_MigBool unchanged.
                Kernel_Email_Converter.m_MigBool = "started";
                if (radioButtonMBOX.Checked)
                {
                    Kernel_Email_Converter.m_Choosed = "MBOX";
                    if (checkBoxGetLog.Checked)
                    {
                        Export_Operation_Selected.m_BoolLogReport = true;
                    }
                    // For MBOX, the checkBoxEMBOX option is passed on as m_BoolExclude.
                    if (checkBoxEMBOX.Checked)
                    {
                        Export_Operation_Selected.m_BoolExclude = true;
                    }
                }
                if (radioButtonPST.Checked)
                {
                    if (radioButtonPST.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "PST";
                    }
                    if (checkBoxGetLog.Checked)
                    {
                        Export_Operation_Selected.m_BoolLogReport = true;
                    }
                    // The split checkbox is read only in the PST branch, so a value left checked
                    // from an earlier PST choice has no effect on other formats. The size is
                    // converted from the decimal value of numericUpDownPSTSize to an int.
                    if (checkBoxSPPST.Checked)
                    {
                        Export_Operation_Selected.m_BoolSplitPST = true;
                        Export_Operation_Selected.m_FileSplitAt = Convert.ToInt32(numericUpDownPSTSize.Value);
                    }
                }
                // Only one format radio button can be checked, so exactly one of the branches
                // below assigns m_Choosed. The attachment-folder and naming settings are copied
                // only for these formats.
                if (radioButtonMSG.Checked || radioButtonCSV.Checked || radioButtonTXT.Checked || radioButtonJSON.Checked || radioButtonEML.Checked || radioButtonHTML.Checked || radioButtonPDF.Checked || radioButtonDOC.Checked || radioButtonDOCX.Checked || radioButtonOLM.Checked)
                {
                    if (radioButtonMSG.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "MSG";
                        if (checkBoxSaveContact.Checked)
                        {
                            Export_Operation_Selected.m_BoolSaveAsVCF = true;
                        }
                        if (checkBoxSaveCalender.Checked)
                        {
                            Export_Operation_Selected.m_BoolSaveAsICS = true;
                        }
                    }
                    if (radioButtonEML.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "EML";
                        if (checkBoxSaveContact.Checked)
                        {
                            Export_Operation_Selected.m_BoolSaveAsVCF = true;
                        }
                        if (checkBoxSaveCalender.Checked)
                        {
                            Export_Operation_Selected.m_BoolSaveAsICS = true;
                        }
                    }
                    if (radioButtonHTML.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "HTML";
                    }
                    if (radioButtonPDF.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "PDF";
                        if (checkBoxAttachmentAsPDF.Checked)
                        {
                            Export_Operation_Selected.m_BoolAttachmentAsPDF = true;
                        }
                        if (checkBoxEmbedAttachment.Checked)
                        {
                            Export_Operation_Selected.m_BoolEmbeddAttachment = true;
                        }
                    }
                    if (radioButtonDOC.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "DOC";
                    }
                    // CSV, TXT and JSON pick a _SEP variant of the tag when items are to be
                    // written separately. The TXT button maps to the XLSX tags, and the OLM button
                    // below maps to MHT.
                    if (radioButtonCSV.Checked)
                    {
                        if (checkBoxItemSeparately.Checked)
                        {
                            Kernel_Email_Converter.m_Choosed = "CSV_SEP";
                        }
                        else
                        {
                            Kernel_Email_Converter.m_Choosed = "CSV";
                        }
                    }
                    if (radioButtonTXT.Checked)
                    {
                        if (checkBoxItemSeparately.Checked)
                        {
                            Kernel_Email_Converter.m_Choosed = "XLSX_SEP";
                        }
                        else
                        {
                            Kernel_Email_Converter.m_Choosed = "XLSX";
                        }
                    }
                    if (radioButtonJSON.Checked)
                    {
                        if (checkBoxItemSeparately.Checked)
                        {
                            Kernel_Email_Converter.m_Choosed = "JSON_SEP";
                        }
                        else
                        {
                            Kernel_Email_Converter.m_Choosed = "JSON";
                        }
                    }
                    if (radioButtonDOCX.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "DOCX";
                    }
                    if (radioButtonOLM.Checked)
                    {
                        Kernel_Email_Converter.m_Choosed = "MHT";
                    }
                    if (checkBoxGetLog.Checked)
                    {
                        Export_Operation_Selected.m_BoolLogReport = true;
                    }
                    Export_Operation_Selected.m_BoolSaveAttachment = checkBoxSeprateFolder.Checked;
                    // SelectedIndex is the position in the combo box list and is always 0 for CSV,
                    // TXT and JSON, since their handlers reset it and leave the box disabled until
                    // per-item output is chosen.
                    Export_Operation_Selected.m_FileNamingIndex = comboBoxFileNamingConvention.SelectedIndex;
                }

                // A date bound is passed on only when its checkbox is ticked. Otherwise its flag
                // stays false from the reset above and the stored date is left as it was.
                if (checkBoxTo.Checked)
                {
                    Export_Operation_Selected.m_BoolFilterTo = true;
                    Export_Operation_Selected.m_DateFilterTo = dateTimePickerTo.Value;
                }
                if (checkBoxFrom.Checked)
                {
                    Export_Operation_Selected.m_BoolFilterFrom = true;
                    Export_Operation_Selected.m_DateFilterFrom = dateTimePickerFrom.Value;
                }
                // Covers every format, so the separate log checks in the branches above don't
                // change the result.
                if (checkBoxGetLog.Checked)
                {
                    Export_Operation_Selected.m_BoolLogReport = true;
                }
                // Timestamp for a new folder name under the destination. hh is the 12-hour clock
                // with no AM/PM marker, so exports at 02:05:09 and 14:05:09 on the same day get
                // the same name; for example, 14:05:09 gives 02-05-09.
                string text = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
                string text2 = "Export_" + text;
                Kernel_Email_Converter.m_MainPath = textBoxDestination.Text + "\\" + text2;

                // Shown modally, so this dialog stays open, blocked, until the export window
                // closes; it must come after all the static settings above are written.
                Export_Operation_Selected export_Operation = new Export_Operation_Selected();
                _ = export_Operation.ShowDialog();
            }
            catch (Exception ex)
            {
                // Any exception while collecting settings or opening the export window is shown in
                // a message box instead of escaping the click handler.
                _ = MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Uses a file dialog as a folder picker. Name validation and the file-exists check are
        /// off, so the placeholder file name is accepted, and the folder is taken as the directory
        /// part of the returned path. The tooltip repeats the path because the text box may be too
        /// narrow to show it.
        /// </summary>
        private void buttonBrowseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.ValidateNames = false;
                    openFileDialog.CheckFileExists = false;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.FileName = "Please Select folder";
                    openFileDialog.Title = "Select a Folder";
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string directoryName = Path.GetDirectoryName(openFileDialog.FileName);
                        toolTip1.SetToolTip(textBoxDestination, directoryName);
                        textBoxDestination.Text = directoryName;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is discarded, leaving the destination as it was.
                _ = ex;
            }
        }

        /// <summary>
        /// The split-size box and its label are usable only while PST splitting is ticked; the
        /// value is read on export only in that case.
        /// </summary>
        private void checkBoxSPPST_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSPPST.Checked)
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

        /// <summary>
        /// Each date picker is enabled only while its checkbox is ticked, matching
        /// buttonExport_Click, which reads a date only when its box is checked.
        /// </summary>
        private void checkBoxFrom_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFrom.Checked)
            {
                dateTimePickerFrom.Enabled = true;
            }
            else
            {
                dateTimePickerFrom.Enabled = false;
            }
        }

        private void checkBoxTo_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTo.Checked)
            {
                dateTimePickerTo.Enabled = true;
            }
            else
            {
                dateTimePickerTo.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps From no later than To while the To bound is active. On a conflict it clamps From
        /// to To, unticks and disables From, and warns. Setting Value re-raises this event, but
        /// From then equals To, CompareTo returns 0 and nothing repeats. Example: with To at the
        /// 10th, picking From at the 12th resets it to the 10th and drops the From filter.
        /// </summary>
        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            if (checkBoxTo.Checked && dateTimePickerFrom.Value.CompareTo(dateTimePickerTo.Value) > 0)
            {
                dateTimePickerFrom.Value = dateTimePickerTo.Value;
                dateTimePickerFrom.Enabled = false;
                checkBoxFrom.Checked = false;
                _ = MessageBox.Show(this, "From date can not be greater than To Date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The same rule from the other side: a To earlier than an active From is clamped to From,
        /// and the To filter is unticked and disabled.
        /// </summary>
        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            if (checkBoxFrom.Checked && dateTimePickerTo.Value.CompareTo(dateTimePickerFrom.Value) < 0)
            {
                dateTimePickerTo.Value = dateTimePickerFrom.Value;
                dateTimePickerTo.Enabled = false;
                checkBoxTo.Checked = false;
                _ = MessageBox.Show(this, "To date can not be less than From date.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void panel1_Paint_1(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panel1.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        private void label1A_Click(object sender, EventArgs e)
        {
        }

        private void buttonCross_Click_1(object sender, EventArgs e)
        {
            Dispose();
        }

        private void panelUpperChoose_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelUpperChoose.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        private void panel1_Paint_2(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panel1.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        private void panelDestination_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelDestination.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        private void panelPDF_Paint_1(object sender, PaintEventArgs e)
        {
            System.Drawing.Color ımageColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ControlPaint.DrawBorder(e.Graphics, panelPDF.ClientRectangle, ımageColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Opens the date filter information window modally; this dialog is blocked until it
        /// closes.
        /// </summary>
        private void buttonInfo1_Click(object sender, EventArgs e)
        {
            DateFilterInformation dateFilterInformation = new DateFilterInformation();
            _ = dateFilterInformation.ShowDialog();
        }

        private void checkBoxGPDF_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On a client area shorter than 594 pixels the form scrolls, with a 670x610 virtual area
        /// so every control stays reachable. Both scroll positions then start at the top left. Any
        /// error here is ignored and the form shows without scrolling.
        /// </summary>
        private void ExportFileDialogMain_Selected_Load(object sender, EventArgs e)
        {
            try
            {
                if (base.ClientSize.Height < 594)
                {
                    base.AutoScroll = true;
                    base.AutoScrollMinSize = new System.Drawing.Size(670, 610);
                    base.VerticalScroll.Value = 0;
                    base.HorizontalScroll.Value = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// CSV, TXT and JSON show the naming convention but disabled, with the per-item checkbox
        /// shown and cleared. Naming is enabled only once per-item output is chosen. If the box was
        /// already clear, unchecking raises no event, but naming is already disabled by the lines
        /// above.
        /// </summary>
        private void radioButtonCSV_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCSV.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = false;
                comboBoxFileNamingConvention.Enabled = false;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = true;
                checkBoxItemSeparately.Checked = false;
            }
        }

        private void radioButtonTXT_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTXT.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = false;
                comboBoxFileNamingConvention.Enabled = false;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = true;
                checkBoxItemSeparately.Checked = false;
            }
        }

        private void radioButtonJSON_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonJSON.Checked)
            {
                labelFileNamingConvention.Visible = true;
                comboBoxFileNamingConvention.Visible = true;
                labelFileNamingConvention.Enabled = false;
                comboBoxFileNamingConvention.Enabled = false;
                checkBoxSeprateFolder.Visible = true;
                checkBoxEmbedAttachment.Visible = false;
                checkBoxAttachmentAsPDF.Visible = false;
                comboBoxFileNamingConvention.SelectedIndex = 0;
                checkBoxSaveCalender.Visible = false;
                checkBoxSaveContact.Visible = false;
                checkBoxSPPST.Visible = false;
                numericUpDownPSTSize.Visible = false;
                label5.Visible = false;
                checkBoxEMBOX.Visible = false;
                checkBoxItemSeparately.Visible = true;
                checkBoxItemSeparately.Checked = false;
            }
        }

        /// <summary>
        /// Naming applies only when items are written one per file, so the label and combo box
        /// follow this checkbox.
        /// </summary>
        private void checkBoxItemSeparately_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxItemSeparately.Checked)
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

        /// <summary>
        /// Runs on every activation, not only the first show, setting the header label text and a
        /// width that depends on CForLaunchUp.m_bFreeVersion (220 or 192 pixels). Errors are
        /// ignored.
        /// </summary>
        private void ExportFileDialogMain_Selected_Activated(object sender, EventArgs e)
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
            catch (Exception) { }
        }
    }
}
