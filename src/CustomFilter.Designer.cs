namespace RenbeRix
{
    partial class CustomFilter
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.buttonCross = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.tabControlFilter = new System.Windows.Forms.TabControl();
            this.tabPageEmail = new System.Windows.Forms.TabPage();
            this.tabPageContact = new System.Windows.Forms.TabPage();
            this.tabPageCalendar = new System.Windows.Forms.TabPage();
            this.tabPageTask = new System.Windows.Forms.TabPage();
            this.checkBoxFrom = new System.Windows.Forms.CheckBox();
            this.textBoxFrom = new System.Windows.Forms.TextBox();
            this.checkBoxTo = new System.Windows.Forms.CheckBox();
            this.textBoxTo = new System.Windows.Forms.TextBox();
            this.checkBoxCC = new System.Windows.Forms.CheckBox();
            this.textBoxCC = new System.Windows.Forms.TextBox();
            this.checkBoxBCC = new System.Windows.Forms.CheckBox();
            this.textBoxBCC = new System.Windows.Forms.TextBox();
            this.checkBoxSubject = new System.Windows.Forms.CheckBox();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.checkBoxBody = new System.Windows.Forms.CheckBox();
            this.textBoxBody = new System.Windows.Forms.TextBox();
            this.checkBoxUnread = new System.Windows.Forms.CheckBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.radioButtonRead = new System.Windows.Forms.RadioButton();
            this.radioButtonUnread = new System.Windows.Forms.RadioButton();
            this.checkBoxAttachment = new System.Windows.Forms.CheckBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.radioButtonHasAttachment = new System.Windows.Forms.RadioButton();
            this.radioButtonNoAttachment = new System.Windows.Forms.RadioButton();
            this.checkBoxDate = new System.Windows.Forms.CheckBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.checkBoxDFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.buttonInfo = new System.Windows.Forms.Button();
            this.checkBoxCOName = new System.Windows.Forms.CheckBox();
            this.textBoxCOName = new System.Windows.Forms.TextBox();
            this.checkBoxCOCity = new System.Windows.Forms.CheckBox();
            this.textBoxCOCity = new System.Windows.Forms.TextBox();
            this.checkBoxCOEmail = new System.Windows.Forms.CheckBox();
            this.textBoxCOEmail = new System.Windows.Forms.TextBox();
            this.checkBoxCOContact = new System.Windows.Forms.CheckBox();
            this.textBoxCOContact = new System.Windows.Forms.TextBox();
            this.checkBoxCOSubject = new System.Windows.Forms.CheckBox();
            this.textBoxCOSubject = new System.Windows.Forms.TextBox();
            this.checkBoxCOBody = new System.Windows.Forms.CheckBox();
            this.textBoxCOBody = new System.Windows.Forms.TextBox();
            this.checkBoxCOAttachment = new System.Windows.Forms.CheckBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.radioButtonCOHasAttachment = new System.Windows.Forms.RadioButton();
            this.radioButtonCONoAttachment = new System.Windows.Forms.RadioButton();
            this.checkBoxCODate = new System.Windows.Forms.CheckBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.checkBoxCODFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCOFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCODTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCOTo = new System.Windows.Forms.DateTimePicker();
            this.buttonInfoC1 = new System.Windows.Forms.Button();
            this.checkBoxCAOrganizer = new System.Windows.Forms.CheckBox();
            this.textBoxCAOrganizer = new System.Windows.Forms.TextBox();
            this.checkBoxCASubject = new System.Windows.Forms.CheckBox();
            this.textBoxCASubject = new System.Windows.Forms.TextBox();
            this.checkBoxCABody = new System.Windows.Forms.CheckBox();
            this.textBoxCABody = new System.Windows.Forms.TextBox();
            this.checkBoxCARecepient = new System.Windows.Forms.CheckBox();
            this.textBoxCALocation = new System.Windows.Forms.TextBox();
            this.checkBoxCAReccurence = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonCAReccursive = new System.Windows.Forms.RadioButton();
            this.radioButtonCANotReccursive = new System.Windows.Forms.RadioButton();
            this.checkBoxCAAttachment = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButtonCAHasAttachment = new System.Windows.Forms.RadioButton();
            this.radioButtonCANoAttachment = new System.Windows.Forms.RadioButton();
            this.checkBoxCAStartDate = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.checkBoxCASFDATE = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCASFDATE = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCASTDATE = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCASTDATE = new System.Windows.Forms.DateTimePicker();
            this.buttonInfoCA1 = new System.Windows.Forms.Button();
            this.checkBoxCAEndDate = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.checkBoxCAEFDATE = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCAEFDATE = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCAETDATE = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCAETDATE = new System.Windows.Forms.DateTimePicker();
            this.buttonInfoCA2 = new System.Windows.Forms.Button();
            this.checkBoxCACreationDate = new System.Windows.Forms.CheckBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.checkBoxCADFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCACFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCADTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCACTo = new System.Windows.Forms.DateTimePicker();
            this.buttonInfoCA3 = new System.Windows.Forms.Button();
            this.checkBoxTOwner = new System.Windows.Forms.CheckBox();
            this.textBoxTOwner = new System.Windows.Forms.TextBox();
            this.checkBoxTSubject = new System.Windows.Forms.CheckBox();
            this.textBoxTSubject = new System.Windows.Forms.TextBox();
            this.checkBoxTBody = new System.Windows.Forms.CheckBox();
            this.textBoxTBody = new System.Windows.Forms.TextBox();
            this.checkBoxTReccurence = new System.Windows.Forms.CheckBox();
            this.panel15 = new System.Windows.Forms.Panel();
            this.radioButtonTReccursive = new System.Windows.Forms.RadioButton();
            this.radioButtonTNotReccursive = new System.Windows.Forms.RadioButton();
            this.checkBoxTRecipient = new System.Windows.Forms.CheckBox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.radioButtonTHasRecepient = new System.Windows.Forms.RadioButton();
            this.radioButtonTHasNoRecepient = new System.Windows.Forms.RadioButton();
            this.checkBoxTAttachment = new System.Windows.Forms.CheckBox();
            this.panel17 = new System.Windows.Forms.Panel();
            this.radioButtonTHasAttachment = new System.Windows.Forms.RadioButton();
            this.radioButtonTHasNoAttachment = new System.Windows.Forms.RadioButton();
            this.checkBoxTSD = new System.Windows.Forms.CheckBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.checkBoxTSDF = new System.Windows.Forms.CheckBox();
            this.dateTimePickerTSDF = new System.Windows.Forms.DateTimePicker();
            this.checkBoxTSDT = new System.Windows.Forms.CheckBox();
            this.dateTimePickerTSDT = new System.Windows.Forms.DateTimePicker();
            this.buttonInfoInfoT1 = new System.Windows.Forms.Button();
            this.checkBoxTED = new System.Windows.Forms.CheckBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.checkBoxTEDF = new System.Windows.Forms.CheckBox();
            this.dateTimePickerTEDF = new System.Windows.Forms.DateTimePicker();
            this.checkBoxTEDT = new System.Windows.Forms.CheckBox();
            this.dateTimePickerTEDT = new System.Windows.Forms.DateTimePicker();
            this.buttonInfoT2 = new System.Windows.Forms.Button();
            this.checkBoxTCD = new System.Windows.Forms.CheckBox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.checkBoxTCDF = new System.Windows.Forms.CheckBox();
            this.dateTimePickerTCDF = new System.Windows.Forms.DateTimePicker();
            this.checkBoxTCDT = new System.Windows.Forms.CheckBox();
            this.dateTimePickerTCDT = new System.Windows.Forms.DateTimePicker();
            this.buttonInfoT3 = new System.Windows.Forms.Button();
            this.panel18 = new System.Windows.Forms.Panel();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelHeader.SuspendLayout();
            this.tabControlFilter.SuspendLayout();
            this.tabPageEmail.SuspendLayout();
            this.tabPageContact.SuspendLayout();
            this.tabPageCalendar.SuspendLayout();
            this.tabPageTask.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel12.SuspendLayout();
            this.panel18.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.buttonCross);
            this.panelHeader.Controls.Add(this.label1);
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(589, 34);
            this.panelHeader.TabIndex = 0;
            this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseDown);
            this.panelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseMove);
            this.panelHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUp);
            // 
            // buttonCross
            // 
            this.buttonCross.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCross.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonCross.FlatAppearance.BorderSize = 0;
            this.buttonCross.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
            this.buttonCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCross.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCross.ForeColor = System.Drawing.Color.White;
            this.buttonCross.Location = new System.Drawing.Point(543, 0);
            this.buttonCross.Name = "buttonCross";
            this.buttonCross.Size = new System.Drawing.Size(46, 34);
            this.buttonCross.TabIndex = 1;
            this.buttonCross.Text = "⨯";
            this.toolTip1.SetToolTip(this.buttonCross, "Close");
            this.buttonCross.UseVisualStyleBackColor = false;
            this.buttonCross.Click += new System.EventHandler(this.buttonCross_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Custom Filter";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTop.Location = new System.Drawing.Point(12, 42);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(260, 15);
            this.labelTop.TabIndex = 1;
            this.labelTop.Text = "Choose the criteria the exported items must match :";
            this.labelTop.Click += new System.EventHandler(this.labelTop_Click);
            // 
            // tabControlFilter
            // 
            this.tabControlFilter.Controls.Add(this.tabPageEmail);
            this.tabControlFilter.Controls.Add(this.tabPageContact);
            this.tabControlFilter.Controls.Add(this.tabPageCalendar);
            this.tabControlFilter.Controls.Add(this.tabPageTask);
            this.tabControlFilter.Location = new System.Drawing.Point(12, 62);
            this.tabControlFilter.Name = "tabControlFilter";
            this.tabControlFilter.SelectedIndex = 0;
            this.tabControlFilter.Size = new System.Drawing.Size(565, 370);
            this.tabControlFilter.TabIndex = 2;
            this.tabControlFilter.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlFilter_Selecting);
            // 
            // tabPageEmail
            // 
            this.tabPageEmail.Controls.Add(this.buttonInfo);
            this.tabPageEmail.Controls.Add(this.panel11);
            this.tabPageEmail.Controls.Add(this.checkBoxDate);
            this.tabPageEmail.Controls.Add(this.panel9);
            this.tabPageEmail.Controls.Add(this.checkBoxAttachment);
            this.tabPageEmail.Controls.Add(this.panel10);
            this.tabPageEmail.Controls.Add(this.checkBoxUnread);
            this.tabPageEmail.Controls.Add(this.textBoxBody);
            this.tabPageEmail.Controls.Add(this.checkBoxBody);
            this.tabPageEmail.Controls.Add(this.textBoxSubject);
            this.tabPageEmail.Controls.Add(this.checkBoxSubject);
            this.tabPageEmail.Controls.Add(this.textBoxBCC);
            this.tabPageEmail.Controls.Add(this.checkBoxBCC);
            this.tabPageEmail.Controls.Add(this.textBoxCC);
            this.tabPageEmail.Controls.Add(this.checkBoxCC);
            this.tabPageEmail.Controls.Add(this.textBoxTo);
            this.tabPageEmail.Controls.Add(this.checkBoxTo);
            this.tabPageEmail.Controls.Add(this.textBoxFrom);
            this.tabPageEmail.Controls.Add(this.checkBoxFrom);
            this.tabPageEmail.Location = new System.Drawing.Point(4, 22);
            this.tabPageEmail.Name = "tabPageEmail";
            this.tabPageEmail.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEmail.Size = new System.Drawing.Size(557, 344);
            this.tabPageEmail.TabIndex = 0;
            this.tabPageEmail.Text = "Email Item";
            this.tabPageEmail.UseVisualStyleBackColor = true;
            // 
            // tabPageContact
            // 
            this.tabPageContact.Controls.Add(this.buttonInfoC1);
            this.tabPageContact.Controls.Add(this.panel8);
            this.tabPageContact.Controls.Add(this.checkBoxCODate);
            this.tabPageContact.Controls.Add(this.panel7);
            this.tabPageContact.Controls.Add(this.checkBoxCOAttachment);
            this.tabPageContact.Controls.Add(this.textBoxCOBody);
            this.tabPageContact.Controls.Add(this.checkBoxCOBody);
            this.tabPageContact.Controls.Add(this.textBoxCOSubject);
            this.tabPageContact.Controls.Add(this.checkBoxCOSubject);
            this.tabPageContact.Controls.Add(this.textBoxCOContact);
            this.tabPageContact.Controls.Add(this.checkBoxCOContact);
            this.tabPageContact.Controls.Add(this.textBoxCOEmail);
            this.tabPageContact.Controls.Add(this.checkBoxCOEmail);
            this.tabPageContact.Controls.Add(this.textBoxCOCity);
            this.tabPageContact.Controls.Add(this.checkBoxCOCity);
            this.tabPageContact.Controls.Add(this.textBoxCOName);
            this.tabPageContact.Controls.Add(this.checkBoxCOName);
            this.tabPageContact.Location = new System.Drawing.Point(4, 22);
            this.tabPageContact.Name = "tabPageContact";
            this.tabPageContact.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageContact.Size = new System.Drawing.Size(557, 344);
            this.tabPageContact.TabIndex = 1;
            this.tabPageContact.Text = "Contact Item";
            this.tabPageContact.UseVisualStyleBackColor = true;
            // 
            // tabPageCalendar
            // 
            this.tabPageCalendar.Controls.Add(this.buttonInfoCA3);
            this.tabPageCalendar.Controls.Add(this.panel6);
            this.tabPageCalendar.Controls.Add(this.checkBoxCACreationDate);
            this.tabPageCalendar.Controls.Add(this.buttonInfoCA2);
            this.tabPageCalendar.Controls.Add(this.panel5);
            this.tabPageCalendar.Controls.Add(this.checkBoxCAEndDate);
            this.tabPageCalendar.Controls.Add(this.buttonInfoCA1);
            this.tabPageCalendar.Controls.Add(this.panel4);
            this.tabPageCalendar.Controls.Add(this.checkBoxCAStartDate);
            this.tabPageCalendar.Controls.Add(this.panel2);
            this.tabPageCalendar.Controls.Add(this.checkBoxCAAttachment);
            this.tabPageCalendar.Controls.Add(this.panel3);
            this.tabPageCalendar.Controls.Add(this.checkBoxCAReccurence);
            this.tabPageCalendar.Controls.Add(this.textBoxCALocation);
            this.tabPageCalendar.Controls.Add(this.checkBoxCARecepient);
            this.tabPageCalendar.Controls.Add(this.textBoxCABody);
            this.tabPageCalendar.Controls.Add(this.checkBoxCABody);
            this.tabPageCalendar.Controls.Add(this.textBoxCASubject);
            this.tabPageCalendar.Controls.Add(this.checkBoxCASubject);
            this.tabPageCalendar.Controls.Add(this.textBoxCAOrganizer);
            this.tabPageCalendar.Controls.Add(this.checkBoxCAOrganizer);
            this.tabPageCalendar.Location = new System.Drawing.Point(4, 22);
            this.tabPageCalendar.Name = "tabPageCalendar";
            this.tabPageCalendar.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCalendar.Size = new System.Drawing.Size(557, 344);
            this.tabPageCalendar.TabIndex = 2;
            this.tabPageCalendar.Text = "Calendar Item";
            this.tabPageCalendar.UseVisualStyleBackColor = true;
            // 
            // tabPageTask
            // 
            this.tabPageTask.Controls.Add(this.buttonInfoT3);
            this.tabPageTask.Controls.Add(this.panel12);
            this.tabPageTask.Controls.Add(this.checkBoxTCD);
            this.tabPageTask.Controls.Add(this.buttonInfoT2);
            this.tabPageTask.Controls.Add(this.panel13);
            this.tabPageTask.Controls.Add(this.checkBoxTED);
            this.tabPageTask.Controls.Add(this.buttonInfoInfoT1);
            this.tabPageTask.Controls.Add(this.panel14);
            this.tabPageTask.Controls.Add(this.checkBoxTSD);
            this.tabPageTask.Controls.Add(this.panel17);
            this.tabPageTask.Controls.Add(this.checkBoxTAttachment);
            this.tabPageTask.Controls.Add(this.panel16);
            this.tabPageTask.Controls.Add(this.checkBoxTRecipient);
            this.tabPageTask.Controls.Add(this.panel15);
            this.tabPageTask.Controls.Add(this.checkBoxTReccurence);
            this.tabPageTask.Controls.Add(this.textBoxTBody);
            this.tabPageTask.Controls.Add(this.checkBoxTBody);
            this.tabPageTask.Controls.Add(this.textBoxTSubject);
            this.tabPageTask.Controls.Add(this.checkBoxTSubject);
            this.tabPageTask.Controls.Add(this.textBoxTOwner);
            this.tabPageTask.Controls.Add(this.checkBoxTOwner);
            this.tabPageTask.Location = new System.Drawing.Point(4, 22);
            this.tabPageTask.Name = "tabPageTask";
            this.tabPageTask.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageTask.Size = new System.Drawing.Size(557, 344);
            this.tabPageTask.TabIndex = 3;
            this.tabPageTask.Text = "Task Item";
            this.tabPageTask.UseVisualStyleBackColor = true;
            // 
            // checkBoxFrom
            // 
            this.checkBoxFrom.AutoSize = true;
            this.checkBoxFrom.Location = new System.Drawing.Point(15, 16);
            this.checkBoxFrom.Name = "checkBoxFrom";
            this.checkBoxFrom.Size = new System.Drawing.Size(120, 17);
            this.checkBoxFrom.TabIndex = 1;
            this.checkBoxFrom.Text = "From";
            this.checkBoxFrom.UseVisualStyleBackColor = true;
            this.checkBoxFrom.CheckedChanged += new System.EventHandler(this.checkBoxFrom_CheckedChanged);
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Enabled = false;
            this.textBoxFrom.Location = new System.Drawing.Point(135, 14);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(390, 20);
            this.textBoxFrom.TabIndex = 2;
            // 
            // checkBoxTo
            // 
            this.checkBoxTo.AutoSize = true;
            this.checkBoxTo.Location = new System.Drawing.Point(15, 50);
            this.checkBoxTo.Name = "checkBoxTo";
            this.checkBoxTo.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTo.TabIndex = 3;
            this.checkBoxTo.Text = "To";
            this.checkBoxTo.UseVisualStyleBackColor = true;
            this.checkBoxTo.CheckedChanged += new System.EventHandler(this.checkBoxTo_CheckedChanged);
            // 
            // textBoxTo
            // 
            this.textBoxTo.Enabled = false;
            this.textBoxTo.Location = new System.Drawing.Point(135, 48);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(390, 20);
            this.textBoxTo.TabIndex = 4;
            // 
            // checkBoxCC
            // 
            this.checkBoxCC.AutoSize = true;
            this.checkBoxCC.Location = new System.Drawing.Point(15, 84);
            this.checkBoxCC.Name = "checkBoxCC";
            this.checkBoxCC.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCC.TabIndex = 5;
            this.checkBoxCC.Text = "CC";
            this.checkBoxCC.UseVisualStyleBackColor = true;
            this.checkBoxCC.CheckedChanged += new System.EventHandler(this.checkBoxCC_CheckedChanged);
            // 
            // textBoxCC
            // 
            this.textBoxCC.Enabled = false;
            this.textBoxCC.Location = new System.Drawing.Point(135, 82);
            this.textBoxCC.Name = "textBoxCC";
            this.textBoxCC.Size = new System.Drawing.Size(390, 20);
            this.textBoxCC.TabIndex = 6;
            // 
            // checkBoxBCC
            // 
            this.checkBoxBCC.AutoSize = true;
            this.checkBoxBCC.Location = new System.Drawing.Point(15, 118);
            this.checkBoxBCC.Name = "checkBoxBCC";
            this.checkBoxBCC.Size = new System.Drawing.Size(120, 17);
            this.checkBoxBCC.TabIndex = 7;
            this.checkBoxBCC.Text = "BCC";
            this.checkBoxBCC.UseVisualStyleBackColor = true;
            this.checkBoxBCC.CheckedChanged += new System.EventHandler(this.checkBoxBCC_CheckedChanged);
            // 
            // textBoxBCC
            // 
            this.textBoxBCC.Enabled = false;
            this.textBoxBCC.Location = new System.Drawing.Point(135, 116);
            this.textBoxBCC.Name = "textBoxBCC";
            this.textBoxBCC.Size = new System.Drawing.Size(390, 20);
            this.textBoxBCC.TabIndex = 8;
            // 
            // checkBoxSubject
            // 
            this.checkBoxSubject.AutoSize = true;
            this.checkBoxSubject.Location = new System.Drawing.Point(15, 152);
            this.checkBoxSubject.Name = "checkBoxSubject";
            this.checkBoxSubject.Size = new System.Drawing.Size(120, 17);
            this.checkBoxSubject.TabIndex = 9;
            this.checkBoxSubject.Text = "Subject";
            this.checkBoxSubject.UseVisualStyleBackColor = true;
            this.checkBoxSubject.CheckedChanged += new System.EventHandler(this.checkBoxSubject_CheckedChanged);
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Enabled = false;
            this.textBoxSubject.Location = new System.Drawing.Point(135, 150);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(390, 20);
            this.textBoxSubject.TabIndex = 10;
            // 
            // checkBoxBody
            // 
            this.checkBoxBody.AutoSize = true;
            this.checkBoxBody.Location = new System.Drawing.Point(15, 186);
            this.checkBoxBody.Name = "checkBoxBody";
            this.checkBoxBody.Size = new System.Drawing.Size(120, 17);
            this.checkBoxBody.TabIndex = 11;
            this.checkBoxBody.Text = "Body";
            this.checkBoxBody.UseVisualStyleBackColor = true;
            this.checkBoxBody.CheckedChanged += new System.EventHandler(this.checkBoxBody_CheckedChanged);
            // 
            // textBoxBody
            // 
            this.textBoxBody.Enabled = false;
            this.textBoxBody.Location = new System.Drawing.Point(135, 184);
            this.textBoxBody.Name = "textBoxBody";
            this.textBoxBody.Size = new System.Drawing.Size(390, 20);
            this.textBoxBody.TabIndex = 12;
            // 
            // checkBoxUnread
            // 
            this.checkBoxUnread.AutoSize = true;
            this.checkBoxUnread.Location = new System.Drawing.Point(15, 220);
            this.checkBoxUnread.Name = "checkBoxUnread";
            this.checkBoxUnread.Size = new System.Drawing.Size(120, 17);
            this.checkBoxUnread.TabIndex = 13;
            this.checkBoxUnread.Text = "Read status";
            this.checkBoxUnread.UseVisualStyleBackColor = true;
            this.checkBoxUnread.CheckedChanged += new System.EventHandler(this.checkBoxUnread_CheckedChanged);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.radioButtonRead);
            this.panel10.Controls.Add(this.radioButtonUnread);
            this.panel10.Location = new System.Drawing.Point(135, 216);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(390, 24);
            this.panel10.TabIndex = 14;
            // 
            // radioButtonRead
            // 
            this.radioButtonRead.AutoSize = true;
            this.radioButtonRead.Checked = true;
            this.radioButtonRead.Enabled = false;
            this.radioButtonRead.Location = new System.Drawing.Point(3, 3);
            this.radioButtonRead.Name = "radioButtonRead";
            this.radioButtonRead.Size = new System.Drawing.Size(140, 17);
            this.radioButtonRead.TabIndex = 15;
            this.radioButtonRead.TabStop = true;
            this.radioButtonRead.Text = "Read";
            this.radioButtonRead.UseVisualStyleBackColor = true;
            // 
            // radioButtonUnread
            // 
            this.radioButtonUnread.AutoSize = true;
            this.radioButtonUnread.Enabled = false;
            this.radioButtonUnread.Location = new System.Drawing.Point(160, 3);
            this.radioButtonUnread.Name = "radioButtonUnread";
            this.radioButtonUnread.Size = new System.Drawing.Size(140, 17);
            this.radioButtonUnread.TabIndex = 16;
            this.radioButtonUnread.Text = "Unread";
            this.radioButtonUnread.UseVisualStyleBackColor = true;
            // 
            // checkBoxAttachment
            // 
            this.checkBoxAttachment.AutoSize = true;
            this.checkBoxAttachment.Location = new System.Drawing.Point(15, 254);
            this.checkBoxAttachment.Name = "checkBoxAttachment";
            this.checkBoxAttachment.Size = new System.Drawing.Size(120, 17);
            this.checkBoxAttachment.TabIndex = 17;
            this.checkBoxAttachment.Text = "Attachment";
            this.checkBoxAttachment.UseVisualStyleBackColor = true;
            this.checkBoxAttachment.CheckedChanged += new System.EventHandler(this.checkBoxAttachment_CheckedChanged);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.radioButtonHasAttachment);
            this.panel9.Controls.Add(this.radioButtonNoAttachment);
            this.panel9.Location = new System.Drawing.Point(135, 250);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(390, 24);
            this.panel9.TabIndex = 18;
            // 
            // radioButtonHasAttachment
            // 
            this.radioButtonHasAttachment.AutoSize = true;
            this.radioButtonHasAttachment.Checked = true;
            this.radioButtonHasAttachment.Enabled = false;
            this.radioButtonHasAttachment.Location = new System.Drawing.Point(3, 3);
            this.radioButtonHasAttachment.Name = "radioButtonHasAttachment";
            this.radioButtonHasAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonHasAttachment.TabIndex = 19;
            this.radioButtonHasAttachment.TabStop = true;
            this.radioButtonHasAttachment.Text = "Has attachment";
            this.radioButtonHasAttachment.UseVisualStyleBackColor = true;
            // 
            // radioButtonNoAttachment
            // 
            this.radioButtonNoAttachment.AutoSize = true;
            this.radioButtonNoAttachment.Enabled = false;
            this.radioButtonNoAttachment.Location = new System.Drawing.Point(160, 3);
            this.radioButtonNoAttachment.Name = "radioButtonNoAttachment";
            this.radioButtonNoAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonNoAttachment.TabIndex = 20;
            this.radioButtonNoAttachment.Text = "No attachment";
            this.radioButtonNoAttachment.UseVisualStyleBackColor = true;
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new System.Drawing.Point(15, 288);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new System.Drawing.Size(120, 17);
            this.checkBoxDate.TabIndex = 21;
            this.checkBoxDate.Text = "Date";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            this.checkBoxDate.CheckedChanged += new System.EventHandler(this.checkBoxDate_CheckedChanged);
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.checkBoxDFrom);
            this.panel11.Controls.Add(this.dateTimePickerFrom);
            this.panel11.Controls.Add(this.checkBoxDTo);
            this.panel11.Controls.Add(this.dateTimePickerTo);
            this.panel11.Location = new System.Drawing.Point(135, 283);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(390, 26);
            this.panel11.TabIndex = 22;
            // 
            // checkBoxDFrom
            // 
            this.checkBoxDFrom.AutoSize = true;
            this.checkBoxDFrom.Enabled = false;
            this.checkBoxDFrom.Location = new System.Drawing.Point(3, 5);
            this.checkBoxDFrom.Name = "checkBoxDFrom";
            this.checkBoxDFrom.Size = new System.Drawing.Size(50, 17);
            this.checkBoxDFrom.TabIndex = 23;
            this.checkBoxDFrom.Text = "From";
            this.checkBoxDFrom.UseVisualStyleBackColor = true;
            this.checkBoxDFrom.CheckedChanged += new System.EventHandler(this.checkBoxDFrom_CheckedChanged);
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Enabled = false;
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerFrom.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerFrom.TabIndex = 24;
            this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // checkBoxDTo
            // 
            this.checkBoxDTo.AutoSize = true;
            this.checkBoxDTo.Enabled = false;
            this.checkBoxDTo.Location = new System.Drawing.Point(200, 5);
            this.checkBoxDTo.Name = "checkBoxDTo";
            this.checkBoxDTo.Size = new System.Drawing.Size(40, 17);
            this.checkBoxDTo.TabIndex = 25;
            this.checkBoxDTo.Text = "To";
            this.checkBoxDTo.UseVisualStyleBackColor = true;
            this.checkBoxDTo.CheckedChanged += new System.EventHandler(this.checkBoxDTo_CheckedChanged);
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Enabled = false;
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTo.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerTo.TabIndex = 26;
            this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePickerTo_ValueChanged);
            // 
            // buttonInfo
            // 
            this.buttonInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfo.Location = new System.Drawing.Point(530, 284);
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.Size = new System.Drawing.Size(22, 22);
            this.buttonInfo.TabIndex = 27;
            this.buttonInfo.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfo, "Date filter information");
            this.buttonInfo.UseVisualStyleBackColor = true;
            this.buttonInfo.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // checkBoxCOName
            // 
            this.checkBoxCOName.AutoSize = true;
            this.checkBoxCOName.Location = new System.Drawing.Point(15, 16);
            this.checkBoxCOName.Name = "checkBoxCOName";
            this.checkBoxCOName.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCOName.TabIndex = 28;
            this.checkBoxCOName.Text = "Name";
            this.checkBoxCOName.UseVisualStyleBackColor = true;
            this.checkBoxCOName.CheckedChanged += new System.EventHandler(this.checkBoxCOName_CheckedChanged);
            // 
            // textBoxCOName
            // 
            this.textBoxCOName.Enabled = false;
            this.textBoxCOName.Location = new System.Drawing.Point(135, 14);
            this.textBoxCOName.Name = "textBoxCOName";
            this.textBoxCOName.Size = new System.Drawing.Size(390, 20);
            this.textBoxCOName.TabIndex = 29;
            // 
            // checkBoxCOCity
            // 
            this.checkBoxCOCity.AutoSize = true;
            this.checkBoxCOCity.Location = new System.Drawing.Point(15, 50);
            this.checkBoxCOCity.Name = "checkBoxCOCity";
            this.checkBoxCOCity.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCOCity.TabIndex = 30;
            this.checkBoxCOCity.Text = "City";
            this.checkBoxCOCity.UseVisualStyleBackColor = true;
            this.checkBoxCOCity.CheckedChanged += new System.EventHandler(this.checkBoxCOCity_CheckedChanged);
            // 
            // textBoxCOCity
            // 
            this.textBoxCOCity.Enabled = false;
            this.textBoxCOCity.Location = new System.Drawing.Point(135, 48);
            this.textBoxCOCity.Name = "textBoxCOCity";
            this.textBoxCOCity.Size = new System.Drawing.Size(390, 20);
            this.textBoxCOCity.TabIndex = 31;
            // 
            // checkBoxCOEmail
            // 
            this.checkBoxCOEmail.AutoSize = true;
            this.checkBoxCOEmail.Location = new System.Drawing.Point(15, 84);
            this.checkBoxCOEmail.Name = "checkBoxCOEmail";
            this.checkBoxCOEmail.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCOEmail.TabIndex = 32;
            this.checkBoxCOEmail.Text = "Email";
            this.checkBoxCOEmail.UseVisualStyleBackColor = true;
            this.checkBoxCOEmail.CheckedChanged += new System.EventHandler(this.checkBoxCOEmail_CheckedChanged);
            // 
            // textBoxCOEmail
            // 
            this.textBoxCOEmail.Enabled = false;
            this.textBoxCOEmail.Location = new System.Drawing.Point(135, 82);
            this.textBoxCOEmail.Name = "textBoxCOEmail";
            this.textBoxCOEmail.Size = new System.Drawing.Size(390, 20);
            this.textBoxCOEmail.TabIndex = 33;
            // 
            // checkBoxCOContact
            // 
            this.checkBoxCOContact.AutoSize = true;
            this.checkBoxCOContact.Location = new System.Drawing.Point(15, 118);
            this.checkBoxCOContact.Name = "checkBoxCOContact";
            this.checkBoxCOContact.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCOContact.TabIndex = 34;
            this.checkBoxCOContact.Text = "Contact number";
            this.checkBoxCOContact.UseVisualStyleBackColor = true;
            this.checkBoxCOContact.CheckedChanged += new System.EventHandler(this.checkBoxCOContact_CheckedChanged);
            // 
            // textBoxCOContact
            // 
            this.textBoxCOContact.Enabled = false;
            this.textBoxCOContact.Location = new System.Drawing.Point(135, 116);
            this.textBoxCOContact.Name = "textBoxCOContact";
            this.textBoxCOContact.Size = new System.Drawing.Size(390, 20);
            this.textBoxCOContact.TabIndex = 35;
            // 
            // checkBoxCOSubject
            // 
            this.checkBoxCOSubject.AutoSize = true;
            this.checkBoxCOSubject.Location = new System.Drawing.Point(15, 152);
            this.checkBoxCOSubject.Name = "checkBoxCOSubject";
            this.checkBoxCOSubject.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCOSubject.TabIndex = 36;
            this.checkBoxCOSubject.Text = "Job title";
            this.checkBoxCOSubject.UseVisualStyleBackColor = true;
            this.checkBoxCOSubject.CheckedChanged += new System.EventHandler(this.checkBoxCOSubject_CheckedChanged);
            // 
            // textBoxCOSubject
            // 
            this.textBoxCOSubject.Enabled = false;
            this.textBoxCOSubject.Location = new System.Drawing.Point(135, 150);
            this.textBoxCOSubject.Name = "textBoxCOSubject";
            this.textBoxCOSubject.Size = new System.Drawing.Size(390, 20);
            this.textBoxCOSubject.TabIndex = 37;
            // 
            // checkBoxCOBody
            // 
            this.checkBoxCOBody.AutoSize = true;
            this.checkBoxCOBody.Location = new System.Drawing.Point(15, 186);
            this.checkBoxCOBody.Name = "checkBoxCOBody";
            this.checkBoxCOBody.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCOBody.TabIndex = 38;
            this.checkBoxCOBody.Text = "Company";
            this.checkBoxCOBody.UseVisualStyleBackColor = true;
            this.checkBoxCOBody.CheckedChanged += new System.EventHandler(this.checkBoxCOBody_CheckedChanged);
            // 
            // textBoxCOBody
            // 
            this.textBoxCOBody.Enabled = false;
            this.textBoxCOBody.Location = new System.Drawing.Point(135, 184);
            this.textBoxCOBody.Name = "textBoxCOBody";
            this.textBoxCOBody.Size = new System.Drawing.Size(390, 20);
            this.textBoxCOBody.TabIndex = 39;
            // 
            // checkBoxCOAttachment
            // 
            this.checkBoxCOAttachment.AutoSize = true;
            this.checkBoxCOAttachment.Location = new System.Drawing.Point(15, 220);
            this.checkBoxCOAttachment.Name = "checkBoxCOAttachment";
            this.checkBoxCOAttachment.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCOAttachment.TabIndex = 40;
            this.checkBoxCOAttachment.Text = "Attachment";
            this.checkBoxCOAttachment.UseVisualStyleBackColor = true;
            this.checkBoxCOAttachment.CheckedChanged += new System.EventHandler(this.checkBoxCOAttachment_CheckedChanged);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.radioButtonCOHasAttachment);
            this.panel7.Controls.Add(this.radioButtonCONoAttachment);
            this.panel7.Location = new System.Drawing.Point(135, 216);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(390, 24);
            this.panel7.TabIndex = 41;
            // 
            // radioButtonCOHasAttachment
            // 
            this.radioButtonCOHasAttachment.AutoSize = true;
            this.radioButtonCOHasAttachment.Checked = true;
            this.radioButtonCOHasAttachment.Enabled = false;
            this.radioButtonCOHasAttachment.Location = new System.Drawing.Point(3, 3);
            this.radioButtonCOHasAttachment.Name = "radioButtonCOHasAttachment";
            this.radioButtonCOHasAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonCOHasAttachment.TabIndex = 42;
            this.radioButtonCOHasAttachment.TabStop = true;
            this.radioButtonCOHasAttachment.Text = "Has attachment";
            this.radioButtonCOHasAttachment.UseVisualStyleBackColor = true;
            // 
            // radioButtonCONoAttachment
            // 
            this.radioButtonCONoAttachment.AutoSize = true;
            this.radioButtonCONoAttachment.Enabled = false;
            this.radioButtonCONoAttachment.Location = new System.Drawing.Point(160, 3);
            this.radioButtonCONoAttachment.Name = "radioButtonCONoAttachment";
            this.radioButtonCONoAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonCONoAttachment.TabIndex = 43;
            this.radioButtonCONoAttachment.Text = "No attachment";
            this.radioButtonCONoAttachment.UseVisualStyleBackColor = true;
            // 
            // checkBoxCODate
            // 
            this.checkBoxCODate.AutoSize = true;
            this.checkBoxCODate.Location = new System.Drawing.Point(15, 254);
            this.checkBoxCODate.Name = "checkBoxCODate";
            this.checkBoxCODate.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCODate.TabIndex = 44;
            this.checkBoxCODate.Text = "Creation date";
            this.checkBoxCODate.UseVisualStyleBackColor = true;
            this.checkBoxCODate.CheckedChanged += new System.EventHandler(this.checkBoxCODate_CheckedChanged);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.checkBoxCODFrom);
            this.panel8.Controls.Add(this.dateTimePickerCOFrom);
            this.panel8.Controls.Add(this.checkBoxCODTo);
            this.panel8.Controls.Add(this.dateTimePickerCOTo);
            this.panel8.Location = new System.Drawing.Point(135, 249);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(390, 26);
            this.panel8.TabIndex = 45;
            // 
            // checkBoxCODFrom
            // 
            this.checkBoxCODFrom.AutoSize = true;
            this.checkBoxCODFrom.Enabled = false;
            this.checkBoxCODFrom.Location = new System.Drawing.Point(3, 5);
            this.checkBoxCODFrom.Name = "checkBoxCODFrom";
            this.checkBoxCODFrom.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCODFrom.TabIndex = 46;
            this.checkBoxCODFrom.Text = "From";
            this.checkBoxCODFrom.UseVisualStyleBackColor = true;
            this.checkBoxCODFrom.CheckedChanged += new System.EventHandler(this.checkBoxCODFrom_CheckedChanged);
            // 
            // dateTimePickerCOFrom
            // 
            this.dateTimePickerCOFrom.Enabled = false;
            this.dateTimePickerCOFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCOFrom.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerCOFrom.Name = "dateTimePickerCOFrom";
            this.dateTimePickerCOFrom.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCOFrom.TabIndex = 47;
            this.dateTimePickerCOFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCOFrom_ValueChanged);
            // 
            // checkBoxCODTo
            // 
            this.checkBoxCODTo.AutoSize = true;
            this.checkBoxCODTo.Enabled = false;
            this.checkBoxCODTo.Location = new System.Drawing.Point(200, 5);
            this.checkBoxCODTo.Name = "checkBoxCODTo";
            this.checkBoxCODTo.Size = new System.Drawing.Size(40, 17);
            this.checkBoxCODTo.TabIndex = 48;
            this.checkBoxCODTo.Text = "To";
            this.checkBoxCODTo.UseVisualStyleBackColor = true;
            this.checkBoxCODTo.CheckedChanged += new System.EventHandler(this.checkBoxCODTo_CheckedChanged);
            // 
            // dateTimePickerCOTo
            // 
            this.dateTimePickerCOTo.Enabled = false;
            this.dateTimePickerCOTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCOTo.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerCOTo.Name = "dateTimePickerCOTo";
            this.dateTimePickerCOTo.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCOTo.TabIndex = 49;
            this.dateTimePickerCOTo.ValueChanged += new System.EventHandler(this.dateTimePickerCOTo_ValueChanged);
            // 
            // buttonInfoC1
            // 
            this.buttonInfoC1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfoC1.Location = new System.Drawing.Point(530, 250);
            this.buttonInfoC1.Name = "buttonInfoC1";
            this.buttonInfoC1.Size = new System.Drawing.Size(22, 22);
            this.buttonInfoC1.TabIndex = 50;
            this.buttonInfoC1.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfoC1, "Date filter information");
            this.buttonInfoC1.UseVisualStyleBackColor = true;
            this.buttonInfoC1.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // checkBoxCAOrganizer
            // 
            this.checkBoxCAOrganizer.AutoSize = true;
            this.checkBoxCAOrganizer.Location = new System.Drawing.Point(15, 16);
            this.checkBoxCAOrganizer.Name = "checkBoxCAOrganizer";
            this.checkBoxCAOrganizer.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCAOrganizer.TabIndex = 51;
            this.checkBoxCAOrganizer.Text = "Organizer";
            this.checkBoxCAOrganizer.UseVisualStyleBackColor = true;
            this.checkBoxCAOrganizer.CheckedChanged += new System.EventHandler(this.checkBoxCAOrganizer_CheckedChanged);
            // 
            // textBoxCAOrganizer
            // 
            this.textBoxCAOrganizer.Enabled = false;
            this.textBoxCAOrganizer.Location = new System.Drawing.Point(135, 14);
            this.textBoxCAOrganizer.Name = "textBoxCAOrganizer";
            this.textBoxCAOrganizer.Size = new System.Drawing.Size(390, 20);
            this.textBoxCAOrganizer.TabIndex = 52;
            // 
            // checkBoxCASubject
            // 
            this.checkBoxCASubject.AutoSize = true;
            this.checkBoxCASubject.Location = new System.Drawing.Point(15, 50);
            this.checkBoxCASubject.Name = "checkBoxCASubject";
            this.checkBoxCASubject.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCASubject.TabIndex = 53;
            this.checkBoxCASubject.Text = "Subject";
            this.checkBoxCASubject.UseVisualStyleBackColor = true;
            this.checkBoxCASubject.CheckedChanged += new System.EventHandler(this.checkBoxCASubject_CheckedChanged);
            // 
            // textBoxCASubject
            // 
            this.textBoxCASubject.Enabled = false;
            this.textBoxCASubject.Location = new System.Drawing.Point(135, 48);
            this.textBoxCASubject.Name = "textBoxCASubject";
            this.textBoxCASubject.Size = new System.Drawing.Size(390, 20);
            this.textBoxCASubject.TabIndex = 54;
            // 
            // checkBoxCABody
            // 
            this.checkBoxCABody.AutoSize = true;
            this.checkBoxCABody.Location = new System.Drawing.Point(15, 84);
            this.checkBoxCABody.Name = "checkBoxCABody";
            this.checkBoxCABody.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCABody.TabIndex = 55;
            this.checkBoxCABody.Text = "Body";
            this.checkBoxCABody.UseVisualStyleBackColor = true;
            this.checkBoxCABody.CheckedChanged += new System.EventHandler(this.checkBoxCABody_CheckedChanged);
            // 
            // textBoxCABody
            // 
            this.textBoxCABody.Enabled = false;
            this.textBoxCABody.Location = new System.Drawing.Point(135, 82);
            this.textBoxCABody.Name = "textBoxCABody";
            this.textBoxCABody.Size = new System.Drawing.Size(390, 20);
            this.textBoxCABody.TabIndex = 56;
            // 
            // checkBoxCARecepient
            // 
            this.checkBoxCARecepient.AutoSize = true;
            this.checkBoxCARecepient.Location = new System.Drawing.Point(15, 118);
            this.checkBoxCARecepient.Name = "checkBoxCARecepient";
            this.checkBoxCARecepient.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCARecepient.TabIndex = 57;
            this.checkBoxCARecepient.Text = "Location";
            this.checkBoxCARecepient.UseVisualStyleBackColor = true;
            this.checkBoxCARecepient.CheckedChanged += new System.EventHandler(this.checkBoxCARecepient_CheckedChanged);
            // 
            // textBoxCALocation
            // 
            this.textBoxCALocation.Enabled = false;
            this.textBoxCALocation.Location = new System.Drawing.Point(135, 116);
            this.textBoxCALocation.Name = "textBoxCALocation";
            this.textBoxCALocation.Size = new System.Drawing.Size(390, 20);
            this.textBoxCALocation.TabIndex = 58;
            // 
            // checkBoxCAReccurence
            // 
            this.checkBoxCAReccurence.AutoSize = true;
            this.checkBoxCAReccurence.Location = new System.Drawing.Point(15, 152);
            this.checkBoxCAReccurence.Name = "checkBoxCAReccurence";
            this.checkBoxCAReccurence.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCAReccurence.TabIndex = 59;
            this.checkBoxCAReccurence.Text = "Recurrence";
            this.checkBoxCAReccurence.UseVisualStyleBackColor = true;
            this.checkBoxCAReccurence.CheckedChanged += new System.EventHandler(this.checkBoxCAReccurence_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonCAReccursive);
            this.panel3.Controls.Add(this.radioButtonCANotReccursive);
            this.panel3.Location = new System.Drawing.Point(135, 148);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(390, 24);
            this.panel3.TabIndex = 60;
            // 
            // radioButtonCAReccursive
            // 
            this.radioButtonCAReccursive.AutoSize = true;
            this.radioButtonCAReccursive.Checked = true;
            this.radioButtonCAReccursive.Enabled = false;
            this.radioButtonCAReccursive.Location = new System.Drawing.Point(3, 3);
            this.radioButtonCAReccursive.Name = "radioButtonCAReccursive";
            this.radioButtonCAReccursive.Size = new System.Drawing.Size(140, 17);
            this.radioButtonCAReccursive.TabIndex = 61;
            this.radioButtonCAReccursive.TabStop = true;
            this.radioButtonCAReccursive.Text = "Recurring";
            this.radioButtonCAReccursive.UseVisualStyleBackColor = true;
            // 
            // radioButtonCANotReccursive
            // 
            this.radioButtonCANotReccursive.AutoSize = true;
            this.radioButtonCANotReccursive.Enabled = false;
            this.radioButtonCANotReccursive.Location = new System.Drawing.Point(160, 3);
            this.radioButtonCANotReccursive.Name = "radioButtonCANotReccursive";
            this.radioButtonCANotReccursive.Size = new System.Drawing.Size(140, 17);
            this.radioButtonCANotReccursive.TabIndex = 62;
            this.radioButtonCANotReccursive.Text = "Not recurring";
            this.radioButtonCANotReccursive.UseVisualStyleBackColor = true;
            // 
            // checkBoxCAAttachment
            // 
            this.checkBoxCAAttachment.AutoSize = true;
            this.checkBoxCAAttachment.Location = new System.Drawing.Point(15, 186);
            this.checkBoxCAAttachment.Name = "checkBoxCAAttachment";
            this.checkBoxCAAttachment.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCAAttachment.TabIndex = 63;
            this.checkBoxCAAttachment.Text = "Attachment";
            this.checkBoxCAAttachment.UseVisualStyleBackColor = true;
            this.checkBoxCAAttachment.CheckedChanged += new System.EventHandler(this.checkBoxCAAttachment_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButtonCAHasAttachment);
            this.panel2.Controls.Add(this.radioButtonCANoAttachment);
            this.panel2.Location = new System.Drawing.Point(135, 182);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(390, 24);
            this.panel2.TabIndex = 64;
            // 
            // radioButtonCAHasAttachment
            // 
            this.radioButtonCAHasAttachment.AutoSize = true;
            this.radioButtonCAHasAttachment.Checked = true;
            this.radioButtonCAHasAttachment.Enabled = false;
            this.radioButtonCAHasAttachment.Location = new System.Drawing.Point(3, 3);
            this.radioButtonCAHasAttachment.Name = "radioButtonCAHasAttachment";
            this.radioButtonCAHasAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonCAHasAttachment.TabIndex = 65;
            this.radioButtonCAHasAttachment.TabStop = true;
            this.radioButtonCAHasAttachment.Text = "Has attachment";
            this.radioButtonCAHasAttachment.UseVisualStyleBackColor = true;
            // 
            // radioButtonCANoAttachment
            // 
            this.radioButtonCANoAttachment.AutoSize = true;
            this.radioButtonCANoAttachment.Enabled = false;
            this.radioButtonCANoAttachment.Location = new System.Drawing.Point(160, 3);
            this.radioButtonCANoAttachment.Name = "radioButtonCANoAttachment";
            this.radioButtonCANoAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonCANoAttachment.TabIndex = 66;
            this.radioButtonCANoAttachment.Text = "No attachment";
            this.radioButtonCANoAttachment.UseVisualStyleBackColor = true;
            // 
            // checkBoxCAStartDate
            // 
            this.checkBoxCAStartDate.AutoSize = true;
            this.checkBoxCAStartDate.Location = new System.Drawing.Point(15, 220);
            this.checkBoxCAStartDate.Name = "checkBoxCAStartDate";
            this.checkBoxCAStartDate.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCAStartDate.TabIndex = 67;
            this.checkBoxCAStartDate.Text = "Start date";
            this.checkBoxCAStartDate.UseVisualStyleBackColor = true;
            this.checkBoxCAStartDate.CheckedChanged += new System.EventHandler(this.checkBoxCAStartDate_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.checkBoxCASFDATE);
            this.panel4.Controls.Add(this.dateTimePickerCASFDATE);
            this.panel4.Controls.Add(this.checkBoxCASTDATE);
            this.panel4.Controls.Add(this.dateTimePickerCASTDATE);
            this.panel4.Location = new System.Drawing.Point(135, 215);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(390, 26);
            this.panel4.TabIndex = 68;
            // 
            // checkBoxCASFDATE
            // 
            this.checkBoxCASFDATE.AutoSize = true;
            this.checkBoxCASFDATE.Enabled = false;
            this.checkBoxCASFDATE.Location = new System.Drawing.Point(3, 5);
            this.checkBoxCASFDATE.Name = "checkBoxCASFDATE";
            this.checkBoxCASFDATE.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCASFDATE.TabIndex = 69;
            this.checkBoxCASFDATE.Text = "From";
            this.checkBoxCASFDATE.UseVisualStyleBackColor = true;
            this.checkBoxCASFDATE.CheckedChanged += new System.EventHandler(this.checkBoxCASFDATE_CheckedChanged);
            // 
            // dateTimePickerCASFDATE
            // 
            this.dateTimePickerCASFDATE.Enabled = false;
            this.dateTimePickerCASFDATE.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCASFDATE.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerCASFDATE.Name = "dateTimePickerCASFDATE";
            this.dateTimePickerCASFDATE.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCASFDATE.TabIndex = 70;
            this.dateTimePickerCASFDATE.ValueChanged += new System.EventHandler(this.dateTimePickerCASFDATE_ValueChanged);
            // 
            // checkBoxCASTDATE
            // 
            this.checkBoxCASTDATE.AutoSize = true;
            this.checkBoxCASTDATE.Enabled = false;
            this.checkBoxCASTDATE.Location = new System.Drawing.Point(200, 5);
            this.checkBoxCASTDATE.Name = "checkBoxCASTDATE";
            this.checkBoxCASTDATE.Size = new System.Drawing.Size(40, 17);
            this.checkBoxCASTDATE.TabIndex = 71;
            this.checkBoxCASTDATE.Text = "To";
            this.checkBoxCASTDATE.UseVisualStyleBackColor = true;
            this.checkBoxCASTDATE.CheckedChanged += new System.EventHandler(this.checkBoxCASTDATE_CheckedChanged);
            // 
            // dateTimePickerCASTDATE
            // 
            this.dateTimePickerCASTDATE.Enabled = false;
            this.dateTimePickerCASTDATE.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCASTDATE.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerCASTDATE.Name = "dateTimePickerCASTDATE";
            this.dateTimePickerCASTDATE.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCASTDATE.TabIndex = 72;
            this.dateTimePickerCASTDATE.ValueChanged += new System.EventHandler(this.dateTimePickerCASTDATE_ValueChanged);
            // 
            // buttonInfoCA1
            // 
            this.buttonInfoCA1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfoCA1.Location = new System.Drawing.Point(530, 216);
            this.buttonInfoCA1.Name = "buttonInfoCA1";
            this.buttonInfoCA1.Size = new System.Drawing.Size(22, 22);
            this.buttonInfoCA1.TabIndex = 73;
            this.buttonInfoCA1.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfoCA1, "Date filter information");
            this.buttonInfoCA1.UseVisualStyleBackColor = true;
            this.buttonInfoCA1.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // checkBoxCAEndDate
            // 
            this.checkBoxCAEndDate.AutoSize = true;
            this.checkBoxCAEndDate.Location = new System.Drawing.Point(15, 254);
            this.checkBoxCAEndDate.Name = "checkBoxCAEndDate";
            this.checkBoxCAEndDate.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCAEndDate.TabIndex = 74;
            this.checkBoxCAEndDate.Text = "End date";
            this.checkBoxCAEndDate.UseVisualStyleBackColor = true;
            this.checkBoxCAEndDate.CheckedChanged += new System.EventHandler(this.checkBoxCAEndDate_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.checkBoxCAEFDATE);
            this.panel5.Controls.Add(this.dateTimePickerCAEFDATE);
            this.panel5.Controls.Add(this.checkBoxCAETDATE);
            this.panel5.Controls.Add(this.dateTimePickerCAETDATE);
            this.panel5.Location = new System.Drawing.Point(135, 249);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(390, 26);
            this.panel5.TabIndex = 75;
            // 
            // checkBoxCAEFDATE
            // 
            this.checkBoxCAEFDATE.AutoSize = true;
            this.checkBoxCAEFDATE.Enabled = false;
            this.checkBoxCAEFDATE.Location = new System.Drawing.Point(3, 5);
            this.checkBoxCAEFDATE.Name = "checkBoxCAEFDATE";
            this.checkBoxCAEFDATE.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCAEFDATE.TabIndex = 76;
            this.checkBoxCAEFDATE.Text = "From";
            this.checkBoxCAEFDATE.UseVisualStyleBackColor = true;
            this.checkBoxCAEFDATE.CheckedChanged += new System.EventHandler(this.checkBoxCAEFDATE_CheckedChanged);
            // 
            // dateTimePickerCAEFDATE
            // 
            this.dateTimePickerCAEFDATE.Enabled = false;
            this.dateTimePickerCAEFDATE.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCAEFDATE.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerCAEFDATE.Name = "dateTimePickerCAEFDATE";
            this.dateTimePickerCAEFDATE.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCAEFDATE.TabIndex = 77;
            this.dateTimePickerCAEFDATE.ValueChanged += new System.EventHandler(this.dateTimePickerCAEFDATE_ValueChanged);
            // 
            // checkBoxCAETDATE
            // 
            this.checkBoxCAETDATE.AutoSize = true;
            this.checkBoxCAETDATE.Enabled = false;
            this.checkBoxCAETDATE.Location = new System.Drawing.Point(200, 5);
            this.checkBoxCAETDATE.Name = "checkBoxCAETDATE";
            this.checkBoxCAETDATE.Size = new System.Drawing.Size(40, 17);
            this.checkBoxCAETDATE.TabIndex = 78;
            this.checkBoxCAETDATE.Text = "To";
            this.checkBoxCAETDATE.UseVisualStyleBackColor = true;
            this.checkBoxCAETDATE.CheckedChanged += new System.EventHandler(this.checkBoxCAETDATE_CheckedChanged);
            // 
            // dateTimePickerCAETDATE
            // 
            this.dateTimePickerCAETDATE.Enabled = false;
            this.dateTimePickerCAETDATE.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCAETDATE.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerCAETDATE.Name = "dateTimePickerCAETDATE";
            this.dateTimePickerCAETDATE.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCAETDATE.TabIndex = 79;
            this.dateTimePickerCAETDATE.ValueChanged += new System.EventHandler(this.dateTimePickerCAETDATE_ValueChanged);
            // 
            // buttonInfoCA2
            // 
            this.buttonInfoCA2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfoCA2.Location = new System.Drawing.Point(530, 250);
            this.buttonInfoCA2.Name = "buttonInfoCA2";
            this.buttonInfoCA2.Size = new System.Drawing.Size(22, 22);
            this.buttonInfoCA2.TabIndex = 80;
            this.buttonInfoCA2.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfoCA2, "Date filter information");
            this.buttonInfoCA2.UseVisualStyleBackColor = true;
            this.buttonInfoCA2.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // checkBoxCACreationDate
            // 
            this.checkBoxCACreationDate.AutoSize = true;
            this.checkBoxCACreationDate.Location = new System.Drawing.Point(15, 288);
            this.checkBoxCACreationDate.Name = "checkBoxCACreationDate";
            this.checkBoxCACreationDate.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCACreationDate.TabIndex = 81;
            this.checkBoxCACreationDate.Text = "Creation date";
            this.checkBoxCACreationDate.UseVisualStyleBackColor = true;
            this.checkBoxCACreationDate.CheckedChanged += new System.EventHandler(this.checkBoxCACreationDate_CheckedChanged);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.checkBoxCADFrom);
            this.panel6.Controls.Add(this.dateTimePickerCACFrom);
            this.panel6.Controls.Add(this.checkBoxCADTo);
            this.panel6.Controls.Add(this.dateTimePickerCACTo);
            this.panel6.Location = new System.Drawing.Point(135, 283);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(390, 26);
            this.panel6.TabIndex = 82;
            // 
            // checkBoxCADFrom
            // 
            this.checkBoxCADFrom.AutoSize = true;
            this.checkBoxCADFrom.Enabled = false;
            this.checkBoxCADFrom.Location = new System.Drawing.Point(3, 5);
            this.checkBoxCADFrom.Name = "checkBoxCADFrom";
            this.checkBoxCADFrom.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCADFrom.TabIndex = 83;
            this.checkBoxCADFrom.Text = "From";
            this.checkBoxCADFrom.UseVisualStyleBackColor = true;
            this.checkBoxCADFrom.CheckedChanged += new System.EventHandler(this.checkBoxCADFrom_CheckedChanged);
            // 
            // dateTimePickerCACFrom
            // 
            this.dateTimePickerCACFrom.Enabled = false;
            this.dateTimePickerCACFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCACFrom.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerCACFrom.Name = "dateTimePickerCACFrom";
            this.dateTimePickerCACFrom.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCACFrom.TabIndex = 84;
            this.dateTimePickerCACFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCACFrom_ValueChanged);
            // 
            // checkBoxCADTo
            // 
            this.checkBoxCADTo.AutoSize = true;
            this.checkBoxCADTo.Enabled = false;
            this.checkBoxCADTo.Location = new System.Drawing.Point(200, 5);
            this.checkBoxCADTo.Name = "checkBoxCADTo";
            this.checkBoxCADTo.Size = new System.Drawing.Size(40, 17);
            this.checkBoxCADTo.TabIndex = 85;
            this.checkBoxCADTo.Text = "To";
            this.checkBoxCADTo.UseVisualStyleBackColor = true;
            this.checkBoxCADTo.CheckedChanged += new System.EventHandler(this.checkBoxCADTo_CheckedChanged);
            // 
            // dateTimePickerCACTo
            // 
            this.dateTimePickerCACTo.Enabled = false;
            this.dateTimePickerCACTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCACTo.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerCACTo.Name = "dateTimePickerCACTo";
            this.dateTimePickerCACTo.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCACTo.TabIndex = 86;
            this.dateTimePickerCACTo.ValueChanged += new System.EventHandler(this.dateTimePickerCACTo_ValueChanged);
            // 
            // buttonInfoCA3
            // 
            this.buttonInfoCA3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfoCA3.Location = new System.Drawing.Point(530, 284);
            this.buttonInfoCA3.Name = "buttonInfoCA3";
            this.buttonInfoCA3.Size = new System.Drawing.Size(22, 22);
            this.buttonInfoCA3.TabIndex = 87;
            this.buttonInfoCA3.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfoCA3, "Date filter information");
            this.buttonInfoCA3.UseVisualStyleBackColor = true;
            this.buttonInfoCA3.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // checkBoxTOwner
            // 
            this.checkBoxTOwner.AutoSize = true;
            this.checkBoxTOwner.Location = new System.Drawing.Point(15, 16);
            this.checkBoxTOwner.Name = "checkBoxTOwner";
            this.checkBoxTOwner.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTOwner.TabIndex = 88;
            this.checkBoxTOwner.Text = "Owner";
            this.checkBoxTOwner.UseVisualStyleBackColor = true;
            this.checkBoxTOwner.CheckedChanged += new System.EventHandler(this.checkBoxTOwner_CheckedChanged);
            // 
            // textBoxTOwner
            // 
            this.textBoxTOwner.Enabled = false;
            this.textBoxTOwner.Location = new System.Drawing.Point(135, 14);
            this.textBoxTOwner.Name = "textBoxTOwner";
            this.textBoxTOwner.Size = new System.Drawing.Size(390, 20);
            this.textBoxTOwner.TabIndex = 89;
            // 
            // checkBoxTSubject
            // 
            this.checkBoxTSubject.AutoSize = true;
            this.checkBoxTSubject.Location = new System.Drawing.Point(15, 50);
            this.checkBoxTSubject.Name = "checkBoxTSubject";
            this.checkBoxTSubject.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTSubject.TabIndex = 90;
            this.checkBoxTSubject.Text = "Subject";
            this.checkBoxTSubject.UseVisualStyleBackColor = true;
            this.checkBoxTSubject.CheckedChanged += new System.EventHandler(this.checkBoxTSubject_CheckedChanged);
            // 
            // textBoxTSubject
            // 
            this.textBoxTSubject.Enabled = false;
            this.textBoxTSubject.Location = new System.Drawing.Point(135, 48);
            this.textBoxTSubject.Name = "textBoxTSubject";
            this.textBoxTSubject.Size = new System.Drawing.Size(390, 20);
            this.textBoxTSubject.TabIndex = 91;
            // 
            // checkBoxTBody
            // 
            this.checkBoxTBody.AutoSize = true;
            this.checkBoxTBody.Location = new System.Drawing.Point(15, 84);
            this.checkBoxTBody.Name = "checkBoxTBody";
            this.checkBoxTBody.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTBody.TabIndex = 92;
            this.checkBoxTBody.Text = "Body";
            this.checkBoxTBody.UseVisualStyleBackColor = true;
            this.checkBoxTBody.CheckedChanged += new System.EventHandler(this.checkBoxTBody_CheckedChanged);
            // 
            // textBoxTBody
            // 
            this.textBoxTBody.Enabled = false;
            this.textBoxTBody.Location = new System.Drawing.Point(135, 82);
            this.textBoxTBody.Name = "textBoxTBody";
            this.textBoxTBody.Size = new System.Drawing.Size(390, 20);
            this.textBoxTBody.TabIndex = 93;
            // 
            // checkBoxTReccurence
            // 
            this.checkBoxTReccurence.AutoSize = true;
            this.checkBoxTReccurence.Location = new System.Drawing.Point(15, 118);
            this.checkBoxTReccurence.Name = "checkBoxTReccurence";
            this.checkBoxTReccurence.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTReccurence.TabIndex = 94;
            this.checkBoxTReccurence.Text = "Recurrence";
            this.checkBoxTReccurence.UseVisualStyleBackColor = true;
            this.checkBoxTReccurence.CheckedChanged += new System.EventHandler(this.checkBoxTReccurence_CheckedChanged);
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.radioButtonTReccursive);
            this.panel15.Controls.Add(this.radioButtonTNotReccursive);
            this.panel15.Location = new System.Drawing.Point(135, 114);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(390, 24);
            this.panel15.TabIndex = 95;
            // 
            // radioButtonTReccursive
            // 
            this.radioButtonTReccursive.AutoSize = true;
            this.radioButtonTReccursive.Checked = true;
            this.radioButtonTReccursive.Enabled = false;
            this.radioButtonTReccursive.Location = new System.Drawing.Point(3, 3);
            this.radioButtonTReccursive.Name = "radioButtonTReccursive";
            this.radioButtonTReccursive.Size = new System.Drawing.Size(140, 17);
            this.radioButtonTReccursive.TabIndex = 96;
            this.radioButtonTReccursive.TabStop = true;
            this.radioButtonTReccursive.Text = "Recurring";
            this.radioButtonTReccursive.UseVisualStyleBackColor = true;
            // 
            // radioButtonTNotReccursive
            // 
            this.radioButtonTNotReccursive.AutoSize = true;
            this.radioButtonTNotReccursive.Enabled = false;
            this.radioButtonTNotReccursive.Location = new System.Drawing.Point(160, 3);
            this.radioButtonTNotReccursive.Name = "radioButtonTNotReccursive";
            this.radioButtonTNotReccursive.Size = new System.Drawing.Size(140, 17);
            this.radioButtonTNotReccursive.TabIndex = 97;
            this.radioButtonTNotReccursive.Text = "Not recurring";
            this.radioButtonTNotReccursive.UseVisualStyleBackColor = true;
            // 
            // checkBoxTRecipient
            // 
            this.checkBoxTRecipient.AutoSize = true;
            this.checkBoxTRecipient.Location = new System.Drawing.Point(15, 152);
            this.checkBoxTRecipient.Name = "checkBoxTRecipient";
            this.checkBoxTRecipient.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTRecipient.TabIndex = 98;
            this.checkBoxTRecipient.Text = "Recipient";
            this.checkBoxTRecipient.UseVisualStyleBackColor = true;
            this.checkBoxTRecipient.CheckedChanged += new System.EventHandler(this.checkBoxTRecipient_CheckedChanged);
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.radioButtonTHasRecepient);
            this.panel16.Controls.Add(this.radioButtonTHasNoRecepient);
            this.panel16.Location = new System.Drawing.Point(135, 148);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(390, 24);
            this.panel16.TabIndex = 99;
            // 
            // radioButtonTHasRecepient
            // 
            this.radioButtonTHasRecepient.AutoSize = true;
            this.radioButtonTHasRecepient.Checked = true;
            this.radioButtonTHasRecepient.Enabled = false;
            this.radioButtonTHasRecepient.Location = new System.Drawing.Point(3, 3);
            this.radioButtonTHasRecepient.Name = "radioButtonTHasRecepient";
            this.radioButtonTHasRecepient.Size = new System.Drawing.Size(140, 17);
            this.radioButtonTHasRecepient.TabIndex = 100;
            this.radioButtonTHasRecepient.TabStop = true;
            this.radioButtonTHasRecepient.Text = "Has recipient";
            this.radioButtonTHasRecepient.UseVisualStyleBackColor = true;
            // 
            // radioButtonTHasNoRecepient
            // 
            this.radioButtonTHasNoRecepient.AutoSize = true;
            this.radioButtonTHasNoRecepient.Enabled = false;
            this.radioButtonTHasNoRecepient.Location = new System.Drawing.Point(160, 3);
            this.radioButtonTHasNoRecepient.Name = "radioButtonTHasNoRecepient";
            this.radioButtonTHasNoRecepient.Size = new System.Drawing.Size(140, 17);
            this.radioButtonTHasNoRecepient.TabIndex = 101;
            this.radioButtonTHasNoRecepient.Text = "No recipient";
            this.radioButtonTHasNoRecepient.UseVisualStyleBackColor = true;
            // 
            // checkBoxTAttachment
            // 
            this.checkBoxTAttachment.AutoSize = true;
            this.checkBoxTAttachment.Location = new System.Drawing.Point(15, 186);
            this.checkBoxTAttachment.Name = "checkBoxTAttachment";
            this.checkBoxTAttachment.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTAttachment.TabIndex = 102;
            this.checkBoxTAttachment.Text = "Attachment";
            this.checkBoxTAttachment.UseVisualStyleBackColor = true;
            this.checkBoxTAttachment.CheckedChanged += new System.EventHandler(this.checkBoxTAttachment_CheckedChanged);
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.radioButtonTHasAttachment);
            this.panel17.Controls.Add(this.radioButtonTHasNoAttachment);
            this.panel17.Location = new System.Drawing.Point(135, 182);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(390, 24);
            this.panel17.TabIndex = 103;
            // 
            // radioButtonTHasAttachment
            // 
            this.radioButtonTHasAttachment.AutoSize = true;
            this.radioButtonTHasAttachment.Checked = true;
            this.radioButtonTHasAttachment.Enabled = false;
            this.radioButtonTHasAttachment.Location = new System.Drawing.Point(3, 3);
            this.radioButtonTHasAttachment.Name = "radioButtonTHasAttachment";
            this.radioButtonTHasAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonTHasAttachment.TabIndex = 104;
            this.radioButtonTHasAttachment.TabStop = true;
            this.radioButtonTHasAttachment.Text = "Has attachment";
            this.radioButtonTHasAttachment.UseVisualStyleBackColor = true;
            // 
            // radioButtonTHasNoAttachment
            // 
            this.radioButtonTHasNoAttachment.AutoSize = true;
            this.radioButtonTHasNoAttachment.Enabled = false;
            this.radioButtonTHasNoAttachment.Location = new System.Drawing.Point(160, 3);
            this.radioButtonTHasNoAttachment.Name = "radioButtonTHasNoAttachment";
            this.radioButtonTHasNoAttachment.Size = new System.Drawing.Size(140, 17);
            this.radioButtonTHasNoAttachment.TabIndex = 105;
            this.radioButtonTHasNoAttachment.Text = "No attachment";
            this.radioButtonTHasNoAttachment.UseVisualStyleBackColor = true;
            // 
            // checkBoxTSD
            // 
            this.checkBoxTSD.AutoSize = true;
            this.checkBoxTSD.Location = new System.Drawing.Point(15, 220);
            this.checkBoxTSD.Name = "checkBoxTSD";
            this.checkBoxTSD.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTSD.TabIndex = 106;
            this.checkBoxTSD.Text = "Start date";
            this.checkBoxTSD.UseVisualStyleBackColor = true;
            this.checkBoxTSD.CheckedChanged += new System.EventHandler(this.checkBoxTSD_CheckedChanged);
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.checkBoxTSDF);
            this.panel14.Controls.Add(this.dateTimePickerTSDF);
            this.panel14.Controls.Add(this.checkBoxTSDT);
            this.panel14.Controls.Add(this.dateTimePickerTSDT);
            this.panel14.Location = new System.Drawing.Point(135, 215);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(390, 26);
            this.panel14.TabIndex = 107;
            // 
            // checkBoxTSDF
            // 
            this.checkBoxTSDF.AutoSize = true;
            this.checkBoxTSDF.Enabled = false;
            this.checkBoxTSDF.Location = new System.Drawing.Point(3, 5);
            this.checkBoxTSDF.Name = "checkBoxTSDF";
            this.checkBoxTSDF.Size = new System.Drawing.Size(50, 17);
            this.checkBoxTSDF.TabIndex = 108;
            this.checkBoxTSDF.Text = "From";
            this.checkBoxTSDF.UseVisualStyleBackColor = true;
            this.checkBoxTSDF.CheckedChanged += new System.EventHandler(this.checkBoxTSDF_CheckedChanged);
            // 
            // dateTimePickerTSDF
            // 
            this.dateTimePickerTSDF.Enabled = false;
            this.dateTimePickerTSDF.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTSDF.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerTSDF.Name = "dateTimePickerTSDF";
            this.dateTimePickerTSDF.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerTSDF.TabIndex = 109;
            this.dateTimePickerTSDF.ValueChanged += new System.EventHandler(this.dateTimePickerTSDF_ValueChanged);
            // 
            // checkBoxTSDT
            // 
            this.checkBoxTSDT.AutoSize = true;
            this.checkBoxTSDT.Enabled = false;
            this.checkBoxTSDT.Location = new System.Drawing.Point(200, 5);
            this.checkBoxTSDT.Name = "checkBoxTSDT";
            this.checkBoxTSDT.Size = new System.Drawing.Size(40, 17);
            this.checkBoxTSDT.TabIndex = 110;
            this.checkBoxTSDT.Text = "To";
            this.checkBoxTSDT.UseVisualStyleBackColor = true;
            this.checkBoxTSDT.CheckedChanged += new System.EventHandler(this.checkBoxTSDT_CheckedChanged);
            // 
            // dateTimePickerTSDT
            // 
            this.dateTimePickerTSDT.Enabled = false;
            this.dateTimePickerTSDT.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTSDT.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerTSDT.Name = "dateTimePickerTSDT";
            this.dateTimePickerTSDT.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerTSDT.TabIndex = 111;
            this.dateTimePickerTSDT.ValueChanged += new System.EventHandler(this.dateTimePickerTSDT_ValueChanged);
            // 
            // buttonInfoInfoT1
            // 
            this.buttonInfoInfoT1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfoInfoT1.Location = new System.Drawing.Point(530, 216);
            this.buttonInfoInfoT1.Name = "buttonInfoInfoT1";
            this.buttonInfoInfoT1.Size = new System.Drawing.Size(22, 22);
            this.buttonInfoInfoT1.TabIndex = 112;
            this.buttonInfoInfoT1.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfoInfoT1, "Date filter information");
            this.buttonInfoInfoT1.UseVisualStyleBackColor = true;
            this.buttonInfoInfoT1.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // checkBoxTED
            // 
            this.checkBoxTED.AutoSize = true;
            this.checkBoxTED.Location = new System.Drawing.Point(15, 254);
            this.checkBoxTED.Name = "checkBoxTED";
            this.checkBoxTED.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTED.TabIndex = 113;
            this.checkBoxTED.Text = "Due date";
            this.checkBoxTED.UseVisualStyleBackColor = true;
            this.checkBoxTED.CheckedChanged += new System.EventHandler(this.checkBoxTED_CheckedChanged);
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.checkBoxTEDF);
            this.panel13.Controls.Add(this.dateTimePickerTEDF);
            this.panel13.Controls.Add(this.checkBoxTEDT);
            this.panel13.Controls.Add(this.dateTimePickerTEDT);
            this.panel13.Location = new System.Drawing.Point(135, 249);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(390, 26);
            this.panel13.TabIndex = 114;
            // 
            // checkBoxTEDF
            // 
            this.checkBoxTEDF.AutoSize = true;
            this.checkBoxTEDF.Enabled = false;
            this.checkBoxTEDF.Location = new System.Drawing.Point(3, 5);
            this.checkBoxTEDF.Name = "checkBoxTEDF";
            this.checkBoxTEDF.Size = new System.Drawing.Size(50, 17);
            this.checkBoxTEDF.TabIndex = 115;
            this.checkBoxTEDF.Text = "From";
            this.checkBoxTEDF.UseVisualStyleBackColor = true;
            this.checkBoxTEDF.CheckedChanged += new System.EventHandler(this.checkBoxTEDF_CheckedChanged);
            // 
            // dateTimePickerTEDF
            // 
            this.dateTimePickerTEDF.Enabled = false;
            this.dateTimePickerTEDF.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTEDF.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerTEDF.Name = "dateTimePickerTEDF";
            this.dateTimePickerTEDF.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerTEDF.TabIndex = 116;
            this.dateTimePickerTEDF.ValueChanged += new System.EventHandler(this.dateTimePickerTEDF_ValueChanged);
            // 
            // checkBoxTEDT
            // 
            this.checkBoxTEDT.AutoSize = true;
            this.checkBoxTEDT.Enabled = false;
            this.checkBoxTEDT.Location = new System.Drawing.Point(200, 5);
            this.checkBoxTEDT.Name = "checkBoxTEDT";
            this.checkBoxTEDT.Size = new System.Drawing.Size(40, 17);
            this.checkBoxTEDT.TabIndex = 117;
            this.checkBoxTEDT.Text = "To";
            this.checkBoxTEDT.UseVisualStyleBackColor = true;
            this.checkBoxTEDT.CheckedChanged += new System.EventHandler(this.checkBoxTEDT_CheckedChanged);
            // 
            // dateTimePickerTEDT
            // 
            this.dateTimePickerTEDT.Enabled = false;
            this.dateTimePickerTEDT.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTEDT.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerTEDT.Name = "dateTimePickerTEDT";
            this.dateTimePickerTEDT.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerTEDT.TabIndex = 118;
            this.dateTimePickerTEDT.ValueChanged += new System.EventHandler(this.dateTimePickerTEDT_ValueChanged);
            // 
            // buttonInfoT2
            // 
            this.buttonInfoT2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfoT2.Location = new System.Drawing.Point(530, 250);
            this.buttonInfoT2.Name = "buttonInfoT2";
            this.buttonInfoT2.Size = new System.Drawing.Size(22, 22);
            this.buttonInfoT2.TabIndex = 119;
            this.buttonInfoT2.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfoT2, "Date filter information");
            this.buttonInfoT2.UseVisualStyleBackColor = true;
            this.buttonInfoT2.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // checkBoxTCD
            // 
            this.checkBoxTCD.AutoSize = true;
            this.checkBoxTCD.Location = new System.Drawing.Point(15, 288);
            this.checkBoxTCD.Name = "checkBoxTCD";
            this.checkBoxTCD.Size = new System.Drawing.Size(120, 17);
            this.checkBoxTCD.TabIndex = 120;
            this.checkBoxTCD.Text = "Creation date";
            this.checkBoxTCD.UseVisualStyleBackColor = true;
            this.checkBoxTCD.CheckedChanged += new System.EventHandler(this.checkBoxTCD_CheckedChanged);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.checkBoxTCDF);
            this.panel12.Controls.Add(this.dateTimePickerTCDF);
            this.panel12.Controls.Add(this.checkBoxTCDT);
            this.panel12.Controls.Add(this.dateTimePickerTCDT);
            this.panel12.Location = new System.Drawing.Point(135, 283);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(390, 26);
            this.panel12.TabIndex = 121;
            // 
            // checkBoxTCDF
            // 
            this.checkBoxTCDF.AutoSize = true;
            this.checkBoxTCDF.Enabled = false;
            this.checkBoxTCDF.Location = new System.Drawing.Point(3, 5);
            this.checkBoxTCDF.Name = "checkBoxTCDF";
            this.checkBoxTCDF.Size = new System.Drawing.Size(50, 17);
            this.checkBoxTCDF.TabIndex = 122;
            this.checkBoxTCDF.Text = "From";
            this.checkBoxTCDF.UseVisualStyleBackColor = true;
            this.checkBoxTCDF.CheckedChanged += new System.EventHandler(this.checkBoxTCDF_CheckedChanged);
            // 
            // dateTimePickerTCDF
            // 
            this.dateTimePickerTCDF.Enabled = false;
            this.dateTimePickerTCDF.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTCDF.Location = new System.Drawing.Point(60, 3);
            this.dateTimePickerTCDF.Name = "dateTimePickerTCDF";
            this.dateTimePickerTCDF.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerTCDF.TabIndex = 123;
            this.dateTimePickerTCDF.ValueChanged += new System.EventHandler(this.dateTimePickerTCDF_ValueChanged);
            // 
            // checkBoxTCDT
            // 
            this.checkBoxTCDT.AutoSize = true;
            this.checkBoxTCDT.Enabled = false;
            this.checkBoxTCDT.Location = new System.Drawing.Point(200, 5);
            this.checkBoxTCDT.Name = "checkBoxTCDT";
            this.checkBoxTCDT.Size = new System.Drawing.Size(40, 17);
            this.checkBoxTCDT.TabIndex = 124;
            this.checkBoxTCDT.Text = "To";
            this.checkBoxTCDT.UseVisualStyleBackColor = true;
            this.checkBoxTCDT.CheckedChanged += new System.EventHandler(this.checkBoxTCDT_CheckedChanged);
            // 
            // dateTimePickerTCDT
            // 
            this.dateTimePickerTCDT.Enabled = false;
            this.dateTimePickerTCDT.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerTCDT.Location = new System.Drawing.Point(245, 3);
            this.dateTimePickerTCDT.Name = "dateTimePickerTCDT";
            this.dateTimePickerTCDT.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerTCDT.TabIndex = 125;
            this.dateTimePickerTCDT.ValueChanged += new System.EventHandler(this.dateTimePickerTCDT_ValueChanged);
            // 
            // buttonInfoT3
            // 
            this.buttonInfoT3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInfoT3.Location = new System.Drawing.Point(530, 284);
            this.buttonInfoT3.Name = "buttonInfoT3";
            this.buttonInfoT3.Size = new System.Drawing.Size(22, 22);
            this.buttonInfoT3.TabIndex = 126;
            this.buttonInfoT3.Text = "?";
            this.toolTip1.SetToolTip(this.buttonInfoT3, "Date filter information");
            this.buttonInfoT3.UseVisualStyleBackColor = true;
            this.buttonInfoT3.Click += new System.EventHandler(this.buttonInfo_Click);
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.buttonFilter);
            this.panel18.Location = new System.Drawing.Point(0, 440);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(589, 47);
            this.panel18.TabIndex = 3;
            // 
            // buttonFilter
            // 
            this.buttonFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFilter.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonFilter.Location = new System.Drawing.Point(242, 10);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(105, 25);
            this.buttonFilter.TabIndex = 0;
            this.buttonFilter.Text = "Apply Filter";
            this.toolTip1.SetToolTip(this.buttonFilter, "Apply filter");
            this.buttonFilter.UseVisualStyleBackColor = false;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // CustomFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(589, 487);
            this.ControlBox = false;
            this.Controls.Add(this.panel18);
            this.Controls.Add(this.tabControlFilter);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.panelHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CustomFilter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Filter";
            this.Activated += new System.EventHandler(this.CustomFilter_Activated);
            this.Load += new System.EventHandler(this.CustomFilter_Load);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.tabControlFilter.ResumeLayout(false);
            this.tabPageEmail.ResumeLayout(false);
            this.tabPageEmail.PerformLayout();
            this.tabPageContact.ResumeLayout(false);
            this.tabPageContact.PerformLayout();
            this.tabPageCalendar.ResumeLayout(false);
            this.tabPageCalendar.PerformLayout();
            this.tabPageTask.ResumeLayout(false);
            this.tabPageTask.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.panel17.ResumeLayout(false);
            this.panel17.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            this.panel18.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
