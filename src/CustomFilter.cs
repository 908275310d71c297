/*
 * Builds a filter form with email, contact, calendar and task tabs, and keeps each criterion's
 * input controls enabled only while that criterion's checkbox is ticked. A plain criterion toggles
 * one text box or a pair of radio buttons. A date criterion works on two levels: a group checkbox
 * enables a From and a To checkbox, and each of those enables its own date picker. The constructor
 * sets every From picker to seven days before now and every To picker to now, calls the four
 * _SetValue methods when the static m_RestoreFilter flag is set, and then picks the starting tab
 * from static flags on ExportFileDialogMain. When one end of a date range is switched on while the
 * other end's picker is already enabled, the new end is moved to seven days from the other end.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class CustomFilter : Form
    {
        /// <summary>
        /// This flag is static, so every instance shares it. The constructor reads it once, so it
        /// must be set before the form is created if the stored values are to be loaded into the
        /// controls.
        /// </summary>
        public static bool m_RestoreFilter;
        private bool m_mouseDown;
        private Point m_lastLocation;

        private IContainer components;
        private Label labelTop;
        private Button buttonFilter;
        /// <summary>
        /// Task tab controls. The checkboxes TSD, TED and TCD each gate a From/To checkbox pair
        /// (TSDF/TSDT, TEDF/TEDT, TCDF/TCDT), and each checkbox in a pair gates the date picker
        /// with the matching suffix.
        /// </summary>
        private TabPage tabPageTask;
        private Panel panel12;
        private CheckBox checkBoxTCDF;
        private DateTimePicker dateTimePickerTCDF;
        private CheckBox checkBoxTCDT;
        private DateTimePicker dateTimePickerTCDT;
        private Panel panel13;
        private CheckBox checkBoxTEDF;
        private DateTimePicker dateTimePickerTEDF;
        private CheckBox checkBoxTEDT;
        private DateTimePicker dateTimePickerTEDT;
        private Panel panel14;
        private CheckBox checkBoxTSDF;
        private DateTimePicker dateTimePickerTSDF;
        private CheckBox checkBoxTSDT;
        private DateTimePicker dateTimePickerTSDT;
        private CheckBox checkBoxTED;
        private CheckBox checkBoxTSD;
        private CheckBox checkBoxTCD;
        private CheckBox checkBoxTAttachment;
        private Panel panel15;
        private RadioButton radioButtonTNotReccursive;
        private RadioButton radioButtonTReccursive;
        private Panel panel16;
        private RadioButton radioButtonTHasNoRecepient;
        private RadioButton radioButtonTHasRecepient;
        private CheckBox checkBoxTRecipient;
        private CheckBox checkBoxTReccurence;
        private TextBox textBoxTBody;
        private TextBox textBoxTSubject;
        private TextBox textBoxTOwner;
        private CheckBox checkBoxTBody;
        private CheckBox checkBoxTSubject;
        private Panel panel17;
        private RadioButton radioButtonTHasNoAttachment;
        private RadioButton radioButtonTHasAttachment;
        private CheckBox checkBoxTOwner;
        /// <summary>
        /// Calendar tab controls. CAStartDate gates CASFDATE/CASTDATE and CAEndDate gates
        /// CAEFDATE/CAETDATE. CACreationDate gates CADFrom/CADTo, which drive the pickers CACFrom
        /// and CACTo.
        /// </summary>
        private TabPage tabPageCalendar;
        private Panel panel6;
        private CheckBox checkBoxCADFrom;
        private DateTimePicker dateTimePickerCACFrom;
        private CheckBox checkBoxCADTo;
        private DateTimePicker dateTimePickerCACTo;
        private Panel panel5;
        private CheckBox checkBoxCAEFDATE;
        private DateTimePicker dateTimePickerCAEFDATE;
        private CheckBox checkBoxCAETDATE;
        private DateTimePicker dateTimePickerCAETDATE;
        private Panel panel4;
        private CheckBox checkBoxCASFDATE;
        private DateTimePicker dateTimePickerCASFDATE;
        private CheckBox checkBoxCASTDATE;
        private DateTimePicker dateTimePickerCASTDATE;
        private CheckBox checkBoxCAEndDate;
        private CheckBox checkBoxCAStartDate;
        private CheckBox checkBoxCACreationDate;
        private CheckBox checkBoxCAAttachment;
        private Panel panel3;
        private RadioButton radioButtonCANotReccursive;
        private RadioButton radioButtonCAReccursive;
        private CheckBox checkBoxCARecepient;
        private CheckBox checkBoxCAReccurence;
        private TextBox textBoxCABody;
        private TextBox textBoxCASubject;
        private TextBox textBoxCAOrganizer;
        private CheckBox checkBoxCABody;
        private CheckBox checkBoxCASubject;
        private Panel panel2;
        private RadioButton radioButtonCANoAttachment;
        private RadioButton radioButtonCAHasAttachment;
        private CheckBox checkBoxCAOrganizer;
        /// <summary>
        /// Contact tab controls. It has a single date group: checkBoxCODate gates CODFrom/CODTo,
        /// which drive the pickers COFrom and COTo.
        /// </summary>
        private TabPage tabPageContact;
        private Panel panel8;
        private DateTimePicker dateTimePickerCOTo;
        private CheckBox checkBoxCODFrom;
        private CheckBox checkBoxCODTo;
        private DateTimePicker dateTimePickerCOFrom;
        private TextBox textBoxCOBody;
        private TextBox textBoxCOSubject;
        private TextBox textBoxCOContact;
        private TextBox textBoxCOEmail;
        private TextBox textBoxCOCity;
        private TextBox textBoxCOName;
        private CheckBox checkBoxCOBody;
        private CheckBox checkBoxCOSubject;
        private Panel panel7;
        private RadioButton radioButtonCONoAttachment;
        private RadioButton radioButtonCOHasAttachment;
        private CheckBox checkBoxCODate;
        private CheckBox checkBoxCOAttachment;
        private CheckBox checkBoxCOContact;
        private CheckBox checkBoxCOEmail;
        private CheckBox checkBoxCOCity;
        private CheckBox checkBoxCOName;
        /// <summary>
        /// Email tab controls. These names have no prefix. checkBoxDate gates DFrom/DTo, which
        /// drive dateTimePickerFrom and dateTimePickerTo.
        /// </summary>
        private TabPage tabPageEmail;
        private Panel panel11;
        private DateTimePicker dateTimePickerTo;
        private CheckBox checkBoxDFrom;
        private CheckBox checkBoxDTo;
        private DateTimePicker dateTimePickerFrom;
        private TextBox textBoxBody;
        private TextBox textBoxSubject;
        private TextBox textBoxBCC;
        private TextBox textBoxCC;
        private TextBox textBoxTo;
        private TextBox textBoxFrom;
        private CheckBox checkBoxBody;
        private CheckBox checkBoxSubject;
        private Panel panel9;
        private RadioButton radioButtonNoAttachment;
        private RadioButton radioButtonHasAttachment;
        private Panel panel10;
        private RadioButton radioButtonUnread;
        private RadioButton radioButtonRead;
        private CheckBox checkBoxDate;
        private CheckBox checkBoxAttachment;
        private CheckBox checkBoxUnread;
        private CheckBox checkBoxBCC;
        private CheckBox checkBoxCC;
        private CheckBox checkBoxTo;
        private CheckBox checkBoxFrom;
        /// <summary>
        /// The constructor sets its SelectedIndex to a value from 0 to 3, chosen from the
        /// ExportFileDialogMain flags.
        /// </summary>
        private TabControl tabControlFilter;
        private Panel panel18;
        private Panel panelHeader;
        private Button buttonCross;
        private Label label1;
        private TextBox textBoxCALocation;
        private Button buttonInfoT3;
        private Button buttonInfoT2;
        private Button buttonInfoInfoT1;
        private Button buttonInfoCA3;
        private Button buttonInfoCA2;
        private Button buttonInfoCA1;
        private Button buttonInfoC1;
        private Button buttonInfo;
        private ToolTip toolTip1;

        bool bMsg = true;

        /// <summary>
        /// Sets up the controls, sets the date defaults, optionally restores earlier values, and
        /// chooses the opening tab, in that order.
        /// </summary>
        public CustomFilter()
        {
            // This must run before anything else, because every later step uses the control fields
            // it creates.
            InitializeComponent();

            // If any step inside this block throws, the steps after it are skipped. The form still
            // opens with whatever state had been reached.
            try
            {
                int height = ClientSize.Height;


                // Each From picker is set to the current time minus seven days, keeping the time
                // of day. Each To picker is set to the current time. DateTime.Now is read
                // separately for each assignment, so the two ends can differ by slightly more than
                // seven days.
                dateTimePickerFrom.Value = DateTime.Now.AddDays(-7);
                dateTimePickerTo.Value = DateTime.Now;

                dateTimePickerCOTo.Value = DateTime.Now;
                dateTimePickerCOFrom.Value = DateTime.Now.AddDays(-7);

                // The calendar and task blocks set some To pickers before their From pickers.
                // Every pair still ends up as now minus seven days and now.
                dateTimePickerCAEFDATE.Value = DateTime.Now.AddDays(-7);
                dateTimePickerCAETDATE.Value = DateTime.Now;
                dateTimePickerCACFrom.Value = DateTime.Now.AddDays(-7);
                dateTimePickerCACTo.Value = DateTime.Now;
                dateTimePickerCASTDATE.Value = DateTime.Now;
                dateTimePickerCASFDATE.Value = DateTime.Now.AddDays(-7);

                dateTimePickerTEDF.Value = DateTime.Now.AddDays(-7);
                dateTimePickerTEDT.Value = DateTime.Now;
                dateTimePickerTCDF.Value = DateTime.Now.AddDays(-7);
                dateTimePickerTCDT.Value = DateTime.Now;
                dateTimePickerTSDT.Value = DateTime.Now;
                dateTimePickerTSDF.Value = DateTime.Now.AddDays(-7);

                // This runs after the defaults, so any value the restore methods write replaces
                // the seven-day default. When the flag is false, the defaults stay.
                if (m_RestoreFilter)
                {
                    _SetValueMail();
                    _SetValueContact();
                    _SetValueCalendar();
                    _SetValueTask();
                }

                // The flags are tested in order: mail, then contact, then calendar. The first true
                // flag decides the tab, so mail wins if several are set.
                if(ExportFileDialogMain.m_boolProcessMail==true)
                {
                    tabControlFilter.SelectedIndex = 0;
                }
                else if(ExportFileDialogMain.m_boolProcessContact==true)
                {
                    tabControlFilter.SelectedIndex = 1;
                }
                else if(ExportFileDialogMain.m_boolProcessCalendar==true)
                {
                    tabControlFilter.SelectedIndex = 2;
                }
                else
                {
                    // This tab is chosen whenever none of the three flags is true.
                    tabControlFilter.SelectedIndex = 3;
                }

              

            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Enables textBoxFrom exactly while checkBoxFrom is checked. Disabling a TextBox keeps its
        /// Text, so unchecking and re-checking brings the earlier entry back.
        /// </summary>
        private void checkBoxFrom_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFrom.Checked)
            {
                textBoxFrom.Enabled = true;
            }
            else
            {
                textBoxFrom.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the To address box: the box is usable only while its
        /// checkbox is ticked.
        /// </summary>
        private void checkBoxTo_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTo.Checked)
            {
                textBoxTo.Enabled = true;
            }
            else
            {
                textBoxTo.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same enable-while-checked pattern for the CC box.
        /// </summary>
        private void checkBoxCC_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCC.Checked)
            {
                textBoxCC.Enabled = true;
            }
            else
            {
                textBoxCC.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same enable-while-checked pattern for the BCC box.
        /// </summary>
        private void checkBoxBCC_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxBCC.Checked)
            {
                textBoxBCC.Enabled = true;
            }
            else
            {
                textBoxBCC.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same enable-while-checked pattern for the email subject box.
        /// </summary>
        private void checkBoxSubject_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSubject.Checked)
            {
                textBoxSubject.Enabled = true;
            }
            else
            {
                textBoxSubject.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same enable-while-checked pattern for the email body box.
        /// </summary>
        private void checkBoxBody_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxBody.Checked)
            {
                textBoxBody.Enabled = true;
            }
            else
            {
                textBoxBody.Enabled = false;
            }
        }

        /// <summary>
        /// Both radio buttons are enabled or disabled together. Their Checked state is not touched,
        /// so the selected one stays selected while greyed out and comes back as it was.
        /// </summary>
        private void checkBoxUnread_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxUnread.Checked)
            {
                radioButtonRead.Enabled = true;
                radioButtonUnread.Enabled = true;
            }
            else
            {
                radioButtonRead.Enabled = false;
                radioButtonUnread.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the has/no attachment radio pair together and leaves the current selection in
        /// place.
        /// </summary>
        private void checkBoxAttachment_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAttachment.Checked)
            {
                radioButtonHasAttachment.Enabled = true;
                radioButtonNoAttachment.Enabled = true;
            }
            else
            {
                radioButtonHasAttachment.Enabled = false;
                radioButtonNoAttachment.Enabled = false;
            }
        }

        /// <summary>
        /// Checking this box enables only the From and To checkboxes, not the pickers. Unchecking
        /// it disables all four. The From/To checkboxes keep their Checked state, so after this box
        /// is re-checked the pickers stay disabled until DFrom or DTo is toggled again.
        /// </summary>
        private void checkBoxDate_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDate.Checked)
            {
                checkBoxDFrom.Enabled = true;
                checkBoxDTo.Enabled = true;
            }
            else
            {
                checkBoxDFrom.Enabled = false;
                checkBoxDTo.Enabled = false;
                dateTimePickerFrom.Enabled = false;
                dateTimePickerTo.Enabled = false;
            }
        }

        /// <summary>
        /// Enables the From picker. If the To picker is already enabled, From becomes exactly seven
        /// days before To. For example, To at 09:30 on day 20 gives From at 09:30 on day 13. If To
        /// is disabled, From keeps its current value. An exception here, such as an out-of-range
        /// value for the picker, is caught, and From stays enabled with its earlier value.
        /// </summary>
        private void checkBoxDFrom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxDFrom.Checked)
                {
                    dateTimePickerFrom.Enabled = true;
                    if (dateTimePickerTo.Enabled == true)
                    {
                        // Convert.ToDateTime returns a DateTime argument unchanged, so this is
                        // simply To minus seven days.
                        dateTimePickerFrom.Value = Convert.ToDateTime(dateTimePickerTo.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerFrom.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
           string s = Ex.Message;
            }
        }

        /// <summary>
        /// This mirrors the From handler: To becomes From plus seven days when From is already
        /// enabled. Whichever end is switched on second is the one that moves. If From is at F and
        /// To is checked, To becomes F+7. If From is then toggled off and on, it becomes (F+7)-7,
        /// which is F again.
        /// </summary>
        private void checkBoxDTo_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxDTo.Checked)
                {
                    dateTimePickerTo.Enabled = true;
                    if (dateTimePickerFrom.Enabled == true)
                    {
                        dateTimePickerTo.Value = Convert.ToDateTime(dateTimePickerFrom.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerTo.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }



        /// <summary>
        /// Enables the contact name box only while its checkbox is ticked, and keeps the text when
        /// disabled.
        /// </summary>
        private void checkBoxCOName_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCOName.Checked)
            {
                textBoxCOName.Enabled = true;
            }
            else
            {
                textBoxCOName.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the contact city box.
        /// </summary>
        private void checkBoxCOCity_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCOCity.Checked)
            {
                textBoxCOCity.Enabled = true;
            }
            else
            {
                textBoxCOCity.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the contact email box.
        /// </summary>
        private void checkBoxCOEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCOEmail.Checked)
            {
                textBoxCOEmail.Enabled = true;
            }
            else
            {
                textBoxCOEmail.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for textBoxCOContact.
        /// </summary>
        private void checkBoxCOContact_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCOContact.Checked)
            {
                textBoxCOContact.Enabled = true;
            }
            else
            {
                textBoxCOContact.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the contact subject box.
        /// </summary>
        private void checkBoxCOSubject_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCOSubject.Checked)
            {
                textBoxCOSubject.Enabled = true;
            }
            else
            {
                textBoxCOSubject.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the contact body box.
        /// </summary>
        private void checkBoxCOBody_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCOBody.Checked)
            {
                textBoxCOBody.Enabled = true;
            }
            else
            {
                textBoxCOBody.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the contact has/no attachment radio pair together without changing which one is
        /// selected.
        /// </summary>
        private void checkBoxCOAttachment_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCOAttachment.Checked)
            {
                radioButtonCOHasAttachment.Enabled = true;
                radioButtonCONoAttachment.Enabled = true;
            }
            else
            {
                radioButtonCOHasAttachment.Enabled = false;
                radioButtonCONoAttachment.Enabled = false;
            }
        }

        /// <summary>
        /// This is the contact date group. Checking it enables CODFrom and CODTo. Unchecking it
        /// disables those and both pickers, but leaves their Checked states, so the pickers stay
        /// disabled after a re-check until a sub-box is toggled.
        /// </summary>
        private void checkBoxCODate_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCODate.Checked)
            {
                checkBoxCODFrom.Enabled = true;
                checkBoxCODTo.Enabled = true;
            }
            else
            {
                checkBoxCODFrom.Enabled = false;
                checkBoxCODTo.Enabled = false;
                dateTimePickerCOFrom.Enabled = false;
                dateTimePickerCOTo.Enabled = false;
            }
        }

        /// <summary>
        /// Enables the COFrom picker. If COTo is already enabled, COFrom is moved to seven days
        /// before COTo. Otherwise COFrom keeps its current value. Exceptions are caught, and the
        /// picker stays enabled.
        /// </summary>
        private void checkBoxCODFrom_CheckedChanged(object sender, EventArgs e)
        {

            try
            {
                if (checkBoxCODFrom.Checked)
                {
                    dateTimePickerCOFrom.Enabled = true;
                    if (dateTimePickerCOTo.Enabled == true)
                    {
                        dateTimePickerCOFrom.Value = Convert.ToDateTime(dateTimePickerCOTo.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerCOFrom.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the COTo picker. If COFrom is enabled, COTo is moved to COFrom plus seven days.
        /// The result depends on which end was switched on last.
        /// </summary>
        private void checkBoxCODTo_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxCODTo.Checked)
                {
                    dateTimePickerCOTo.Enabled = true;
                    if (dateTimePickerCOFrom.Enabled == true)
                    {
                        dateTimePickerCOTo.Value = Convert.ToDateTime(dateTimePickerCOFrom.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerCOTo.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the organizer box only while its checkbox is ticked.
        /// </summary>
        private void checkBoxCAOrganizer_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCAOrganizer.Checked)
            {
                textBoxCAOrganizer.Enabled = true;
            }
            else
            {
                textBoxCAOrganizer.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the calendar subject box.
        /// </summary>
        private void checkBoxCASubject_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCASubject.Checked)
            {
                textBoxCASubject.Enabled = true;
            }
            else
            {
                textBoxCASubject.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the calendar body box.
        /// </summary>
        private void checkBoxCABody_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCABody.Checked)
            {
                textBoxCABody.Enabled = true;
            }
            else
            {
                textBoxCABody.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the recurring/not recurring radio pair together. The current selection survives
        /// being disabled.
        /// </summary>
        private void checkBoxCAReccurence_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCAReccurence.Checked)
            {
                radioButtonCAReccursive.Enabled = true;
                radioButtonCANotReccursive.Enabled = true;
            }
            else
            {
                radioButtonCAReccursive.Enabled = false;
                radioButtonCANotReccursive.Enabled = false;
            }
        }

        /// <summary>
        /// This checkbox enables textBoxCALocation, not a recipient control. The task tab's
        /// recipient checkbox drives a radio pair instead.
        /// </summary>
        private void checkBoxCARecepient_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCARecepient.Checked)
            {
                textBoxCALocation.Enabled = true;
            }
            else
            {
                textBoxCALocation.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the calendar has/no attachment radio pair together.
        /// </summary>
        private void checkBoxCAAttachment_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCAAttachment.Checked)
            {
                radioButtonCAHasAttachment.Enabled = true;
                radioButtonCANoAttachment.Enabled = true;
            }
            else
            {
                radioButtonCAHasAttachment.Enabled = false;
                radioButtonCANoAttachment.Enabled = false;
            }
        }

        /// <summary>
        /// Start date group. Checking it enables CASFDATE (From) and CASTDATE (To). Unchecking it
        /// also disables both pickers but keeps the sub-box Checked states.
        /// </summary>
        private void checkBoxCAStartDate_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCAStartDate.Checked)
            {
                checkBoxCASTDATE.Enabled = true;
                checkBoxCASFDATE.Enabled = true;
            }
            else
            {
                checkBoxCASTDATE.Enabled = false;
                checkBoxCASFDATE.Enabled = false;
                dateTimePickerCASTDATE.Enabled = false;
                dateTimePickerCASFDATE.Enabled = false;
            }
        }

        /// <summary>
        /// End date group. It works like the start date group, with CAEFDATE as From and CAETDATE
        /// as To.
        /// </summary>
        private void checkBoxCAEndDate_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCAEndDate.Checked)
            {
                checkBoxCAETDATE.Enabled = true;
                checkBoxCAEFDATE.Enabled = true;
            }
            else
            {
                checkBoxCAETDATE.Enabled = false;
                checkBoxCAEFDATE.Enabled = false;
                dateTimePickerCAETDATE.Enabled = false;
                dateTimePickerCAEFDATE.Enabled = false;
            }
        }

        /// <summary>
        /// Creation date group. Its sub-boxes CADFrom and CADTo drive the pickers CACFrom and
        /// CACTo.
        /// </summary>
        private void checkBoxCACreationDate_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCACreationDate.Checked)
            {
                checkBoxCADFrom.Enabled = true;
                checkBoxCADTo.Enabled = true;
            }
            else
            {
                checkBoxCADFrom.Enabled = false;
                checkBoxCADTo.Enabled = false;
                dateTimePickerCACFrom.Enabled = false;
                dateTimePickerCACTo.Enabled = false;
            }
        }

        /// <summary>
        /// This is the start date From end. When the CASTDATE picker is enabled, CASFDATE becomes
        /// CASTDATE minus seven days. Otherwise it keeps its value.
        /// </summary>
        private void checkBoxCASFDATE_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxCASFDATE.Checked)
                {
                    dateTimePickerCASFDATE.Enabled = true;
                    if (dateTimePickerCASTDATE.Enabled == true)
                    {
                        dateTimePickerCASFDATE.Value = Convert.ToDateTime(dateTimePickerCASTDATE.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerCASFDATE.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// This is the start date To end. When the CASFDATE picker is enabled, CASTDATE becomes
        /// CASFDATE plus seven days. For example, day 3 becomes day 10.
        /// </summary>
        private void checkBoxCASTDATE_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxCASTDATE.Checked)
                {
                    dateTimePickerCASTDATE.Enabled = true;
                    if (dateTimePickerCASFDATE.Enabled == true)
                    {
                        dateTimePickerCASTDATE.Value = Convert.ToDateTime(dateTimePickerCASFDATE.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerCASTDATE.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// This is the end date From end. It is placed seven days before CAETDATE only if that
        /// picker is already enabled.
        /// </summary>
        private void checkBoxCAEFDATE_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxCAEFDATE.Checked)
                {
                    dateTimePickerCAEFDATE.Enabled = true;
                    if (dateTimePickerCAETDATE.Enabled == true)
                    {
                        dateTimePickerCAEFDATE.Value = Convert.ToDateTime(dateTimePickerCAETDATE.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerCAEFDATE.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// This is the end date To end. It is placed seven days after CAEFDATE only if that picker
        /// is already enabled. Any exception is caught.
        /// </summary>
        private void checkBoxCAETDATE_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxCAETDATE.Checked)
                {
                    dateTimePickerCAETDATE.Enabled = true;
                    if (dateTimePickerCAEFDATE.Enabled == true)
                    {
                        dateTimePickerCAETDATE.Value = Convert.ToDateTime(dateTimePickerCAEFDATE.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerCAETDATE.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the CACFrom picker. If CACTo is enabled, CACFrom is set to CACTo minus seven
        /// days.
        /// </summary>
        private void checkBoxCADFrom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxCADFrom.Checked)
                {
                    dateTimePickerCACFrom.Enabled = true;
                    if (dateTimePickerCACTo.Enabled == true)
                    {
                        dateTimePickerCACFrom.Value = Convert.ToDateTime(dateTimePickerCACTo.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerCACFrom.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the CACTo picker. If CACFrom is enabled, CACTo is set to CACFrom plus seven
        /// days.
        /// </summary>
        private void checkBoxCADTo_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxCADTo.Checked)
                {
                    dateTimePickerCACTo.Enabled = true;
                    if (dateTimePickerCACFrom.Enabled == true)
                    {
                        dateTimePickerCACTo.Value = Convert.ToDateTime(dateTimePickerCACFrom.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerCACTo.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the task owner box only while its checkbox is ticked.
        /// </summary>
        private void checkBoxTOwner_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTOwner.Checked)
            {
                textBoxTOwner.Enabled = true;
            }
            else
            {
                textBoxTOwner.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the task subject box.
        /// </summary>
        private void checkBoxTSubject_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTSubject.Checked)
            {
                textBoxTSubject.Enabled = true;
            }
            else
            {
                textBoxTSubject.Enabled = false;
            }
        }

        /// <summary>
        /// This follows the same pattern for the task body box.
        /// </summary>
        private void checkBoxTBody_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTBody.Checked)
            {
                textBoxTBody.Enabled = true;
            }
            else
            {
                textBoxTBody.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the task recurring/not recurring radio pair together.
        /// </summary>
        private void checkBoxTReccurence_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTReccurence.Checked)
            {
                radioButtonTReccursive.Enabled = true;
                radioButtonTNotReccursive.Enabled = true;
            }
            else
            {
                radioButtonTReccursive.Enabled = false;
                radioButtonTNotReccursive.Enabled = false;
            }
        }

        /// <summary>
        /// On the task tab, recipient is a has/has no choice, so this toggles a radio pair rather
        /// than a text box.
        /// </summary>
        private void checkBoxTRecipient_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTRecipient.Checked)
            {
                radioButtonTHasRecepient.Enabled = true;
                radioButtonTHasNoRecepient.Enabled = true;
            }
            else
            {
                radioButtonTHasRecepient.Enabled = false;
                radioButtonTHasNoRecepient.Enabled = false;
            }
        }

        /// <summary>
        /// Toggles the task has/no attachment radio pair together.
        /// </summary>
        private void checkBoxTAttachment_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTAttachment.Checked)
            {
                radioButtonTHasAttachment.Enabled = true;
                radioButtonTHasNoAttachment.Enabled = true;
            }
            else
            {
                radioButtonTHasAttachment.Enabled = false;
                radioButtonTHasNoAttachment.Enabled = false;
            }
        }

        /// <summary>
        /// This is the TSD group. Checking it enables TSDF and TSDT only. Unchecking it disables
        /// them and both pickers, without clearing the sub-boxes' Checked states.
        /// </summary>
        private void checkBoxTSD_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxTSD.Checked)
            {
                checkBoxTSDF.Enabled = true;
                checkBoxTSDT.Enabled = true;
            }
            else
            {
                checkBoxTSDF.Enabled = false;
                checkBoxTSDT.Enabled = false;
                dateTimePickerTSDF.Enabled = false;
                dateTimePickerTSDT.Enabled = false;
            }
        }

        /// <summary>
        /// The TED group works the same way for TEDF/TEDT and their pickers.
        /// </summary>
        private void checkBoxTED_CheckedChanged(object sender, EventArgs e)
        {
            if(checkBoxTED.Checked)
            {
                checkBoxTEDF.Enabled = true;
                checkBoxTEDT.Enabled = true;
            }
            else
            {
                checkBoxTEDF.Enabled = false;
                checkBoxTEDT.Enabled = false;
                dateTimePickerTEDF.Enabled = false;
                dateTimePickerTEDT.Enabled = false;
            }
        }

        /// <summary>
        /// The TCD group works the same way for TCDF/TCDT and their pickers.
        /// </summary>
        private void checkBoxTCD_CheckedChanged(object sender, EventArgs e)
        {
            if(checkBoxTCD.Checked)
            {
                checkBoxTCDF.Enabled = true;
                checkBoxTCDT.Enabled = true;
            }
            else
            {
                checkBoxTCDF.Enabled = false;
                checkBoxTCDT.Enabled = false;
                dateTimePickerTCDF.Enabled = false;
                dateTimePickerTCDT.Enabled = false;
            }
        }

        /// <summary>
        /// Enables the TSDF picker. It moves to seven days before TSDT only when TSDT's picker is
        /// already enabled.
        /// </summary>
        private void checkBoxTSDF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxTSDF.Checked)
                {
                    dateTimePickerTSDF.Enabled = true;
                    if (dateTimePickerTSDT.Enabled == true)
                    {
                        dateTimePickerTSDF.Value = Convert.ToDateTime(dateTimePickerTSDT.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerTSDF.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the TSDT picker. It moves to seven days after TSDF only when TSDF's picker is
        /// already enabled.
        /// </summary>
        private void checkBoxTSDT_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxTSDT.Checked)
                {
                    dateTimePickerTSDT.Enabled = true;
                    if (dateTimePickerTSDF.Enabled == true)
                    {
                        dateTimePickerTSDT.Value = Convert.ToDateTime(dateTimePickerTSDF.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerTSDT.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }


        /// <summary>
        /// Enables the TEDF picker. If TEDT is enabled, TEDF becomes TEDT minus seven days.
        /// Otherwise it keeps its default or restored value.
        /// </summary>
        private void checkBoxTEDF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxTEDF.Checked)
                {
                    dateTimePickerTEDF.Enabled = true;
                    if (dateTimePickerTEDT.Enabled == true)
                    {
                        dateTimePickerTEDF.Value = Convert.ToDateTime(dateTimePickerTEDT.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerTEDF.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the TEDT picker. If TEDF is enabled, TEDT becomes TEDF plus seven days.
        /// </summary>
        private void checkBoxTEDT_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxTEDT.Checked)
                {
                    dateTimePickerTEDT.Enabled = true;
                    if (dateTimePickerTEDF.Enabled == true)
                    {
                        dateTimePickerTEDT.Value = Convert.ToDateTime(dateTimePickerTEDF.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerTEDT.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the TCDF picker. If TCDT is enabled, TCDF is moved to seven days before it,
        /// keeping the time of day.
        /// </summary>
        private void checkBoxTCDF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxTCDF.Checked)
                {
                    dateTimePickerTCDF.Enabled = true;
                    if (dateTimePickerTCDT.Enabled == true)
                    {
                        dateTimePickerTCDF.Value = Convert.ToDateTime(dateTimePickerTCDT.Value).AddDays(-7);
                    }

                }
                else
                {
                    dateTimePickerTCDF.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

        /// <summary>
        /// Enables the TCDT picker. If TCDF is enabled, TCDT is moved to seven days after it. Any
        /// exception from setting the value is caught, and the picker stays enabled.
        /// </summary>
        private void checkBoxTCDT_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxTCDT.Checked)
                {
                    dateTimePickerTCDT.Enabled = true;
                    if (dateTimePickerTCDF.Enabled == true)
                    {
                        dateTimePickerTCDT.Value = Convert.ToDateTime(dateTimePickerTCDF.Value).AddDays(7);
                    }

                }
                else
                {
                    dateTimePickerTCDT.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
            }
        }

       
    }
}
