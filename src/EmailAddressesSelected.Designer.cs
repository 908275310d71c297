namespace RenbeRix
{
    partial class EmailAddressesSelected
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailAddressesSelected));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.buttonCross = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.imageListControl = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.labelcount = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comboBoxList = new System.Windows.Forms.ComboBox();
            this.buttonExtract = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxJournal = new System.Windows.Forms.CheckBox();
            this.checkBoxEmail = new System.Windows.Forms.CheckBox();
            this.checkBoxMH = new System.Windows.Forms.CheckBox();
            this.checkBoxMB = new System.Windows.Forms.CheckBox();
            this.checkBoxBCC = new System.Windows.Forms.CheckBox();
            this.checkBoxCC = new System.Windows.Forms.CheckBox();
            this.checkBoxTo = new System.Windows.Forms.CheckBox();
            this.checkBoxFrom = new System.Windows.Forms.CheckBox();
            this.checkBoxTask = new System.Windows.Forms.CheckBox();
            this.checkBoxCalendar = new System.Windows.Forms.CheckBox();
            this.checkBoxContact = new System.Windows.Forms.CheckBox();
            this.labelAdFound = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.xLSXFormatxlsxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFormtcsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outlookNativeCSVcsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxGetLog = new System.Windows.Forms.CheckBox();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.panelHeader.Controls.Add(this.buttonCross);
            this.panelHeader.Controls.Add(this.label1);
            this.panelHeader.Location = new System.Drawing.Point(-3, -2);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(697, 34);
            this.panelHeader.TabIndex = 0;
            this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseDown);
            this.panelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panelHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUp);
            // 
            // buttonCross
            // 
            this.buttonCross.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCross.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonCross.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonCross.FlatAppearance.BorderSize = 0;
            this.buttonCross.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
            this.buttonCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCross.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCross.ForeColor = System.Drawing.Color.White;
            this.buttonCross.Location = new System.Drawing.Point(651, -1);
            this.buttonCross.Name = "buttonCross";
            this.buttonCross.Size = new System.Drawing.Size(46, 34);
            this.buttonCross.TabIndex = 3;
            this.buttonCross.Text = "⨯";
            this.toolTip1.SetToolTip(this.buttonCross, "Close");
            this.buttonCross.UseVisualStyleBackColor = false;
            this.buttonCross.Click += new System.EventHandler(this.buttonCross_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Obveza Free PST Converter";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageListControl
            // 
            this.imageListControl.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListControl.ImageStream")));
            this.imageListControl.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListControl.Images.SetKeyName(0, "minimize.png");
            this.imageListControl.Images.SetKeyName(1, "restore.ico");
            this.imageListControl.Images.SetKeyName(2, "Blackcross.png");
            this.imageListControl.Images.SetKeyName(3, "WhiteCross.png");
            // 
            // labelcount
            // 
            this.labelcount.AutoSize = true;
            this.labelcount.Enabled = false;
            this.labelcount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelcount.Location = new System.Drawing.Point(578, 291);
            this.labelcount.Name = "labelcount";
            this.labelcount.Size = new System.Drawing.Size(51, 13);
            this.labelcount.TabIndex = 34;
            this.labelcount.Text = "Total: 0";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dataGridView1.Enabled = false;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dataGridView1.Location = new System.Drawing.Point(241, 320);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.RowTemplate.ReadOnly = true;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.Size = new System.Drawing.Size(330, 192);
            this.dataGridView1.TabIndex = 17;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Email Addresses";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 327;
            // 
            // comboBoxList
            // 
            this.comboBoxList.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxList.Enabled = false;
            this.comboBoxList.FormattingEnabled = true;
            this.comboBoxList.Location = new System.Drawing.Point(241, 288);
            this.comboBoxList.Name = "comboBoxList";
            this.comboBoxList.Size = new System.Drawing.Size(330, 21);
            this.comboBoxList.TabIndex = 16;
            this.comboBoxList.SelectedIndexChanged += new System.EventHandler(this.comboBoxList_SelectedIndexChanged);
            // 
            // buttonExtract
            // 
            this.buttonExtract.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonExtract.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExtract.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExtract.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonExtract.Image = ((System.Drawing.Image)(resources.GetObject("buttonExtract.Image")));
            this.buttonExtract.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExtract.Location = new System.Drawing.Point(578, 242);
            this.buttonExtract.Name = "buttonExtract";
            this.buttonExtract.Size = new System.Drawing.Size(85, 27);
            this.buttonExtract.TabIndex = 15;
            this.buttonExtract.Text = "       List";
            this.buttonExtract.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.buttonExtract, "List/Extract Email Addresses");
            this.buttonExtract.UseVisualStyleBackColor = false;
            this.buttonExtract.Click += new System.EventHandler(this.buttonExtract_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSave.Location = new System.Drawing.Point(578, 485);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(85, 27);
            this.buttonSave.TabIndex = 18;
            this.buttonSave.Text = "       Save as";
            this.buttonSave.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.buttonSave, "Save Email Addresses");
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Visible = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.checkBoxJournal);
            this.panel1.Controls.Add(this.checkBoxEmail);
            this.panel1.Controls.Add(this.checkBoxMH);
            this.panel1.Controls.Add(this.checkBoxMB);
            this.panel1.Controls.Add(this.checkBoxBCC);
            this.panel1.Controls.Add(this.checkBoxCC);
            this.panel1.Controls.Add(this.checkBoxTo);
            this.panel1.Controls.Add(this.checkBoxFrom);
            this.panel1.Controls.Add(this.checkBoxTask);
            this.panel1.Controls.Add(this.checkBoxCalendar);
            this.panel1.Controls.Add(this.checkBoxContact);
            this.panel1.Location = new System.Drawing.Point(241, 169);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(330, 103);
            this.panel1.TabIndex = 28;
            // 
            // checkBoxJournal
            // 
            this.checkBoxJournal.AutoSize = true;
            this.checkBoxJournal.Checked = true;
            this.checkBoxJournal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxJournal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxJournal.Location = new System.Drawing.Point(4, 75);
            this.checkBoxJournal.Name = "checkBoxJournal";
            this.checkBoxJournal.Size = new System.Drawing.Size(67, 17);
            this.checkBoxJournal.TabIndex = 7;
            this.checkBoxJournal.Text = "Journal";
            this.checkBoxJournal.UseVisualStyleBackColor = true;
            // 
            // checkBoxEmail
            // 
            this.checkBoxEmail.AutoSize = true;
            this.checkBoxEmail.Checked = true;
            this.checkBoxEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxEmail.Location = new System.Drawing.Point(100, 5);
            this.checkBoxEmail.Name = "checkBoxEmail";
            this.checkBoxEmail.Size = new System.Drawing.Size(90, 17);
            this.checkBoxEmail.TabIndex = 8;
            this.checkBoxEmail.Text = "Email Items";
            this.checkBoxEmail.UseVisualStyleBackColor = true;
            this.checkBoxEmail.CheckedChanged += new System.EventHandler(this.checkBoxEmail_CheckedChanged);
            // 
            // checkBoxMH
            // 
            this.checkBoxMH.AutoSize = true;
            this.checkBoxMH.Enabled = false;
            this.checkBoxMH.Location = new System.Drawing.Point(118, 75);
            this.checkBoxMH.Name = "checkBoxMH";
            this.checkBoxMH.Size = new System.Drawing.Size(107, 17);
            this.checkBoxMH.TabIndex = 13;
            this.checkBoxMH.Text = "Message Header";
            this.checkBoxMH.UseVisualStyleBackColor = true;
            this.checkBoxMH.Visible = false;
            // 
            // checkBoxMB
            // 
            this.checkBoxMB.AutoSize = true;
            this.checkBoxMB.Enabled = false;
            this.checkBoxMB.Location = new System.Drawing.Point(229, 75);
            this.checkBoxMB.Name = "checkBoxMB";
            this.checkBoxMB.Size = new System.Drawing.Size(96, 17);
            this.checkBoxMB.TabIndex = 14;
            this.checkBoxMB.Text = "Message Body";
            this.checkBoxMB.UseVisualStyleBackColor = true;
            this.checkBoxMB.Visible = false;
            // 
            // checkBoxBCC
            // 
            this.checkBoxBCC.AutoSize = true;
            this.checkBoxBCC.Checked = true;
            this.checkBoxBCC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBCC.Location = new System.Drawing.Point(229, 52);
            this.checkBoxBCC.Name = "checkBoxBCC";
            this.checkBoxBCC.Size = new System.Drawing.Size(45, 17);
            this.checkBoxBCC.TabIndex = 12;
            this.checkBoxBCC.Text = "Bcc";
            this.checkBoxBCC.UseVisualStyleBackColor = true;
            // 
            // checkBoxCC
            // 
            this.checkBoxCC.AutoSize = true;
            this.checkBoxCC.Checked = true;
            this.checkBoxCC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCC.Location = new System.Drawing.Point(118, 52);
            this.checkBoxCC.Name = "checkBoxCC";
            this.checkBoxCC.Size = new System.Drawing.Size(39, 17);
            this.checkBoxCC.TabIndex = 11;
            this.checkBoxCC.Text = "Cc";
            this.checkBoxCC.UseVisualStyleBackColor = true;
            // 
            // checkBoxTo
            // 
            this.checkBoxTo.AutoSize = true;
            this.checkBoxTo.Checked = true;
            this.checkBoxTo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTo.Location = new System.Drawing.Point(118, 28);
            this.checkBoxTo.Name = "checkBoxTo";
            this.checkBoxTo.Size = new System.Drawing.Size(39, 17);
            this.checkBoxTo.TabIndex = 9;
            this.checkBoxTo.Text = "To";
            this.checkBoxTo.UseVisualStyleBackColor = true;
            // 
            // checkBoxFrom
            // 
            this.checkBoxFrom.AutoSize = true;
            this.checkBoxFrom.Checked = true;
            this.checkBoxFrom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFrom.Location = new System.Drawing.Point(229, 29);
            this.checkBoxFrom.Name = "checkBoxFrom";
            this.checkBoxFrom.Size = new System.Drawing.Size(49, 17);
            this.checkBoxFrom.TabIndex = 10;
            this.checkBoxFrom.Text = "From";
            this.checkBoxFrom.UseVisualStyleBackColor = true;
            // 
            // checkBoxTask
            // 
            this.checkBoxTask.AutoSize = true;
            this.checkBoxTask.Checked = true;
            this.checkBoxTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxTask.Location = new System.Drawing.Point(4, 52);
            this.checkBoxTask.Name = "checkBoxTask";
            this.checkBoxTask.Size = new System.Drawing.Size(60, 17);
            this.checkBoxTask.TabIndex = 6;
            this.checkBoxTask.Text = "Tasks";
            this.checkBoxTask.UseVisualStyleBackColor = true;
            // 
            // checkBoxCalendar
            // 
            this.checkBoxCalendar.AutoSize = true;
            this.checkBoxCalendar.Checked = true;
            this.checkBoxCalendar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCalendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxCalendar.Location = new System.Drawing.Point(4, 29);
            this.checkBoxCalendar.Name = "checkBoxCalendar";
            this.checkBoxCalendar.Size = new System.Drawing.Size(76, 17);
            this.checkBoxCalendar.TabIndex = 5;
            this.checkBoxCalendar.Text = "Calendar";
            this.checkBoxCalendar.UseVisualStyleBackColor = true;
            // 
            // checkBoxContact
            // 
            this.checkBoxContact.AutoSize = true;
            this.checkBoxContact.Checked = true;
            this.checkBoxContact.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxContact.Location = new System.Drawing.Point(4, 6);
            this.checkBoxContact.Name = "checkBoxContact";
            this.checkBoxContact.Size = new System.Drawing.Size(76, 17);
            this.checkBoxContact.TabIndex = 4;
            this.checkBoxContact.Text = "Contacts";
            this.checkBoxContact.UseVisualStyleBackColor = true;
            // 
            // labelAdFound
            // 
            this.labelAdFound.AutoSize = true;
            this.labelAdFound.Enabled = false;
            this.labelAdFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAdFound.Location = new System.Drawing.Point(37, 288);
            this.labelAdFound.Name = "labelAdFound";
            this.labelAdFound.Size = new System.Drawing.Size(162, 15);
            this.labelAdFound.TabIndex = 27;
            this.labelAdFound.Text = "Email Addresses found :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(37, 166);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(202, 15);
            this.label5.TabIndex = 26;
            this.label5.Text = "Extract email addresses from :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(37, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(201, 15);
            this.label4.TabIndex = 20;
            this.label4.Text = "Please choose saving location";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonBrowse.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonBrowse.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowse.Image")));
            this.buttonBrowse.Location = new System.Drawing.Point(577, 88);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(85, 27);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = " Browse";
            this.buttonBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.buttonBrowse, "Select destination location");
            this.buttonBrowse.UseVisualStyleBackColor = false;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.BackColor = System.Drawing.Color.White;
            this.textBoxDestination.Location = new System.Drawing.Point(39, 89);
            this.textBoxDestination.MaximumSize = new System.Drawing.Size(532, 24);
            this.textBoxDestination.MinimumSize = new System.Drawing.Size(532, 24);
            this.textBoxDestination.Multiline = true;
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.ReadOnly = true;
            this.textBoxDestination.Size = new System.Drawing.Size(532, 24);
            this.textBoxDestination.TabIndex = 1;
            this.textBoxDestination.WordWrap = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(36, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(170, 15);
            this.label6.TabIndex = 39;
            this.label6.Text = "Extract Email Addresses :";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xLSXFormatxlsxToolStripMenuItem,
            this.cSVFormtcsvToolStripMenuItem,
            this.outlookNativeCSVcsvToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(210, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // xLSXFormatxlsxToolStripMenuItem
            // 
            this.xLSXFormatxlsxToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("xLSXFormatxlsxToolStripMenuItem.Image")));
            this.xLSXFormatxlsxToolStripMenuItem.Name = "xLSXFormatxlsxToolStripMenuItem";
            this.xLSXFormatxlsxToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.xLSXFormatxlsxToolStripMenuItem.Text = "XLSX Format ( .xlsx )";
            this.xLSXFormatxlsxToolStripMenuItem.Click += new System.EventHandler(this.xLSXFormatxlsxToolStripMenuItem_Click);
            // 
            // cSVFormtcsvToolStripMenuItem
            // 
            this.cSVFormtcsvToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cSVFormtcsvToolStripMenuItem.Image")));
            this.cSVFormtcsvToolStripMenuItem.Name = "cSVFormtcsvToolStripMenuItem";
            this.cSVFormtcsvToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.cSVFormtcsvToolStripMenuItem.Text = "CSV Format ( .csv )";
            this.cSVFormtcsvToolStripMenuItem.Click += new System.EventHandler(this.cSVFormtcsvToolStripMenuItem_Click);
            // 
            // outlookNativeCSVcsvToolStripMenuItem
            // 
            this.outlookNativeCSVcsvToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("outlookNativeCSVcsvToolStripMenuItem.Image")));
            this.outlookNativeCSVcsvToolStripMenuItem.Name = "outlookNativeCSVcsvToolStripMenuItem";
            this.outlookNativeCSVcsvToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.outlookNativeCSVcsvToolStripMenuItem.Text = "Outlook Native CSV (.csv)";
            this.outlookNativeCSVcsvToolStripMenuItem.Click += new System.EventHandler(this.outlookNativeCSVcsvToolStripMenuItem_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(37, 129);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 15);
            this.label3.TabIndex = 79;
            this.label3.Text = "Get error log report";
            // 
            // checkBoxGetLog
            // 
            this.checkBoxGetLog.AutoSize = true;
            this.checkBoxGetLog.Checked = true;
            this.checkBoxGetLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGetLog.Location = new System.Drawing.Point(241, 129);
            this.checkBoxGetLog.Name = "checkBoxGetLog";
            this.checkBoxGetLog.Size = new System.Drawing.Size(15, 14);
            this.checkBoxGetLog.TabIndex = 78;
            this.checkBoxGetLog.UseVisualStyleBackColor = true;
            // 
            // EmailAddressesSelected
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(692, 532);
            this.ControlBox = false;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBoxGetLog);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelcount);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.comboBoxList);
            this.Controls.Add(this.buttonExtract);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelAdFound);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.panelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EmailAddressesSelected";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Activated += new System.EventHandler(this.EmailAddressesSelected_Activated);
            this.Load += new System.EventHandler(this.EmailAddressesSelected_Load);
            this.panelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Button buttonCross;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageListControl;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label labelcount;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.ComboBox comboBoxList;
        private System.Windows.Forms.Button buttonExtract;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBoxJournal;
        private System.Windows.Forms.CheckBox checkBoxEmail;
        private System.Windows.Forms.CheckBox checkBoxMH;
        private System.Windows.Forms.CheckBox checkBoxMB;
        private System.Windows.Forms.CheckBox checkBoxBCC;
        private System.Windows.Forms.CheckBox checkBoxCC;
        private System.Windows.Forms.CheckBox checkBoxTo;
        private System.Windows.Forms.CheckBox checkBoxFrom;
        private System.Windows.Forms.CheckBox checkBoxTask;
        private System.Windows.Forms.CheckBox checkBoxCalendar;
        private System.Windows.Forms.CheckBox checkBoxContact;
        private System.Windows.Forms.Label labelAdFound;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxDestination;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem xLSXFormatxlsxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVFormtcsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outlookNativeCSVcsvToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxGetLog;
    }
}
