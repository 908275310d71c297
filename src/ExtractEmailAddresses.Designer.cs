using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using System.ComponentModel;

namespace RenbeRix
{
    partial class ExtractEmailAddresses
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExtractEmailAddresses));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.buttonCross = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.imageListControl = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.labelcount = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comboBoxList = new System.Windows.Forms.ComboBox();
            this.checkBoxOmitStructure = new System.Windows.Forms.CheckBox();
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
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.checkBoxSkipFolder = new System.Windows.Forms.CheckBox();
            this.labelSkipFolder = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.xLSXFormatxlsxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVFormtcsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outlookNativeCSVcsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBoxGetLog = new System.Windows.Forms.CheckBox();
            this.panelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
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
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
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
            this.labelcount.Location = new System.Drawing.Point(577, 340);
            this.labelcount.Name = "labelcount";
            this.labelcount.Size = new System.Drawing.Size(51, 13);
            this.labelcount.TabIndex = 34;
            this.labelcount.Text = "Total: 0";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dataGridView1.Enabled = false;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dataGridView1.Location = new System.Drawing.Point(229, 362);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowTemplate.ReadOnly = true;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.Size = new System.Drawing.Size(345, 192);
            this.dataGridView1.TabIndex = 18;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // Column1
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.Column1.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column1.HeaderText = "Email Addresses";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 342;
            // 
            // comboBoxList
            // 
            this.comboBoxList.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxList.Enabled = false;
            this.comboBoxList.FormattingEnabled = true;
            this.comboBoxList.Location = new System.Drawing.Point(229, 338);
            this.comboBoxList.Name = "comboBoxList";
            this.comboBoxList.Size = new System.Drawing.Size(345, 21);
            this.comboBoxList.TabIndex = 17;
            this.comboBoxList.SelectedIndexChanged += new System.EventHandler(this.comboBoxList_SelectedIndexChanged);
            // 
            // checkBoxOmitStructure
            // 
            this.checkBoxOmitStructure.AutoSize = true;
            this.checkBoxOmitStructure.Location = new System.Drawing.Point(229, 164);
            this.checkBoxOmitStructure.Name = "checkBoxOmitStructure";
            this.checkBoxOmitStructure.Size = new System.Drawing.Size(15, 14);
            this.checkBoxOmitStructure.TabIndex = 4;
            this.checkBoxOmitStructure.UseVisualStyleBackColor = true;
            this.checkBoxOmitStructure.CheckedChanged += new System.EventHandler(this.checkBoxOmitStructure_CheckedChanged);
            // 
            // buttonExtract
            // 
            this.buttonExtract.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonExtract.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExtract.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.buttonExtract.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonExtract.Image = ((System.Drawing.Image)(resources.GetObject("buttonExtract.Image")));
            this.buttonExtract.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExtract.Location = new System.Drawing.Point(580, 305);
            this.buttonExtract.Name = "buttonExtract";
            this.buttonExtract.Size = new System.Drawing.Size(84, 27);
            this.buttonExtract.TabIndex = 16;
            this.buttonExtract.Text = "       List";
            this.buttonExtract.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.buttonExtract, "List/Extract Email Addresses");
            this.buttonExtract.UseVisualStyleBackColor = false;
            this.buttonExtract.Click += new System.EventHandler(this.buttonExtract_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.buttonSave.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSave.Location = new System.Drawing.Point(580, 527);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(84, 27);
            this.buttonSave.TabIndex = 19;
            this.buttonSave.Text = "        Save as";
            this.buttonSave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.panel1.Location = new System.Drawing.Point(229, 229);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(345, 103);
            this.panel1.TabIndex = 28;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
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
            this.checkBoxJournal.TabIndex = 8;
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
            this.checkBoxEmail.TabIndex = 9;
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
            this.checkBoxMH.TabIndex = 14;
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
            this.checkBoxMB.TabIndex = 15;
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
            this.checkBoxBCC.TabIndex = 13;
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
            this.checkBoxCC.TabIndex = 12;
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
            this.checkBoxTo.TabIndex = 10;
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
            this.checkBoxFrom.TabIndex = 11;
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
            this.checkBoxTask.TabIndex = 8;
            this.checkBoxTask.Text = "Tasks";
            this.checkBoxTask.UseVisualStyleBackColor = true;
            this.checkBoxTask.CheckedChanged += new System.EventHandler(this.checkBoxTask_CheckedChanged);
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
            this.checkBoxCalendar.TabIndex = 7;
            this.checkBoxCalendar.Text = "Calendar";
            this.checkBoxCalendar.UseVisualStyleBackColor = true;
            // 
            // checkBoxContact
            // 
            this.checkBoxContact.AutoSize = true;
            this.checkBoxContact.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.checkBoxContact.Checked = true;
            this.checkBoxContact.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxContact.Location = new System.Drawing.Point(4, 6);
            this.checkBoxContact.Name = "checkBoxContact";
            this.checkBoxContact.Size = new System.Drawing.Size(76, 17);
            this.checkBoxContact.TabIndex = 6;
            this.checkBoxContact.Text = "Contacts";
            this.checkBoxContact.UseVisualStyleBackColor = true;
            // 
            // labelAdFound
            // 
            this.labelAdFound.AutoSize = true;
            this.labelAdFound.Enabled = false;
            this.labelAdFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAdFound.Location = new System.Drawing.Point(25, 338);
            this.labelAdFound.Name = "labelAdFound";
            this.labelAdFound.Size = new System.Drawing.Size(162, 15);
            this.labelAdFound.TabIndex = 27;
            this.labelAdFound.Text = "Email Addresses found :";
            this.labelAdFound.Click += new System.EventHandler(this.labelAdFound_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(25, 234);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(202, 15);
            this.label5.TabIndex = 26;
            this.label5.Text = "Extract email addresses from :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(25, 161);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(198, 15);
            this.label3.TabIndex = 24;
            this.label3.Text = "Extract with in folder structure";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(25, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(201, 15);
            this.label4.TabIndex = 20;
            this.label4.Text = "Please choose saving location";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonBrowse.FlatAppearance.BorderSize = 0;
            this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.buttonBrowse.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonBrowse.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowse.Image")));
            this.buttonBrowse.Location = new System.Drawing.Point(580, 99);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(84, 27);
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
            this.textBoxDestination.Location = new System.Drawing.Point(27, 100);
            this.textBoxDestination.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxDestination.MaximumSize = new System.Drawing.Size(546, 24);
            this.textBoxDestination.MinimumSize = new System.Drawing.Size(546, 24);
            this.textBoxDestination.Multiline = true;
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.ReadOnly = true;
            this.textBoxDestination.Size = new System.Drawing.Size(546, 24);
            this.textBoxDestination.TabIndex = 1;
            this.textBoxDestination.WordWrap = false;
            // 
            // checkBoxSkipFolder
            // 
            this.checkBoxSkipFolder.AutoSize = true;
            this.checkBoxSkipFolder.Enabled = false;
            this.checkBoxSkipFolder.Location = new System.Drawing.Point(229, 195);
            this.checkBoxSkipFolder.Name = "checkBoxSkipFolder";
            this.checkBoxSkipFolder.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSkipFolder.TabIndex = 5;
            this.checkBoxSkipFolder.UseVisualStyleBackColor = true;
            // 
            // labelSkipFolder
            // 
            this.labelSkipFolder.AutoSize = true;
            this.labelSkipFolder.Enabled = false;
            this.labelSkipFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSkipFolder.Location = new System.Drawing.Point(25, 193);
            this.labelSkipFolder.Name = "labelSkipFolder";
            this.labelSkipFolder.Size = new System.Drawing.Size(125, 15);
            this.labelSkipFolder.TabIndex = 35;
            this.labelSkipFolder.Text = "Skip empty folders";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(24, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(170, 15);
            this.label6.TabIndex = 37;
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
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(210, 70);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem1.Text = "XLSX Format ( .xlsx )";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem2.Text = "CSV Format ( .csv )";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem3.Image")));
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(209, 22);
            this.toolStripMenuItem3.Text = "Outlook Native CSV (.csv)";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(24, 130);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(130, 15);
            this.label7.TabIndex = 79;
            this.label7.Text = "Get error log report";
            // 
            // checkBoxGetLog
            // 
            this.checkBoxGetLog.AutoSize = true;
            this.checkBoxGetLog.Checked = true;
            this.checkBoxGetLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGetLog.Location = new System.Drawing.Point(229, 131);
            this.checkBoxGetLog.Name = "checkBoxGetLog";
            this.checkBoxGetLog.Size = new System.Drawing.Size(15, 14);
            this.checkBoxGetLog.TabIndex = 78;
            this.checkBoxGetLog.UseVisualStyleBackColor = true;
            // 
            // ExtractEmailAddresses
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(692, 574);
            this.ControlBox = false;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.checkBoxGetLog);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.checkBoxSkipFolder);
            this.Controls.Add(this.labelSkipFolder);
            this.Controls.Add(this.labelcount);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.comboBoxList);
            this.Controls.Add(this.checkBoxOmitStructure);
            this.Controls.Add(this.buttonExtract);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelAdFound);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.panelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExtractEmailAddresses";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Activated += new System.EventHandler(this.ExtractEmailAddresses_Activated);
            this.Load += new System.EventHandler(this.ExtractEmailAddresses_Load);
            this.panelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Panel panelHeader;
        private Label label1;
        private ImageList imageListControl;
        private Button buttonCross;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label labelcount;
        private DataGridView dataGridView1;
        private ComboBox comboBoxList;
        private CheckBox checkBoxOmitStructure;
        private Button buttonExtract;
        private Button buttonSave;
        private Panel panel1;
        private CheckBox checkBoxJournal;
        private CheckBox checkBoxEmail;
        private CheckBox checkBoxMH;
        private CheckBox checkBoxMB;
        private CheckBox checkBoxBCC;
        private CheckBox checkBoxCC;
        private CheckBox checkBoxTo;
        private CheckBox checkBoxFrom;
        private CheckBox checkBoxTask;
        private CheckBox checkBoxCalendar;
        private CheckBox checkBoxContact;
        private Label labelAdFound;
        private Label label5;
        private Label label3;
        private Label label4;
        private Button buttonBrowse;
        private TextBox textBoxDestination;
        private CheckBox checkBoxSkipFolder;
        private Label labelSkipFolder;
        private Label label6;
        private ToolTip toolTip1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem xLSXFormatxlsxToolStripMenuItem;
        private ToolStripMenuItem cSVFormtcsvToolStripMenuItem;
        private ToolStripMenuItem outlookNativeCSVcsvToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private DataGridViewTextBoxColumn Column1;
        private Label label7;
        private CheckBox checkBoxGetLog;
    }
}
