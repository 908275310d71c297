namespace RenbeRix
{
    partial class ExportFileDialogMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportFileDialogMain));
            this.panelHeader = new System.Windows.Forms.Panel();
            this.buttonCross = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.imageListControl = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonBrowseFolder = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.panelUpperChoose = new System.Windows.Forms.Panel();
            this.radioButtonCSV = new System.Windows.Forms.RadioButton();
            this.radioButtonJSON = new System.Windows.Forms.RadioButton();
            this.radioButtonTXT = new System.Windows.Forms.RadioButton();
            this.radioButtonHTML = new System.Windows.Forms.RadioButton();
            this.radioButtonMSG = new System.Windows.Forms.RadioButton();
            this.radioButtonEML = new System.Windows.Forms.RadioButton();
            this.radioButtonPDF = new System.Windows.Forms.RadioButton();
            this.radioButtonOLM = new System.Windows.Forms.RadioButton();
            this.radioButtonDOC = new System.Windows.Forms.RadioButton();
            this.radioButtonMBOX = new System.Windows.Forms.RadioButton();
            this.radioButtonDOCX = new System.Windows.Forms.RadioButton();
            this.radioButtonPST = new System.Windows.Forms.RadioButton();
            this.panelDestination = new System.Windows.Forms.Panel();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxTask = new System.Windows.Forms.CheckBox();
            this.checkBoxCalendar = new System.Windows.Forms.CheckBox();
            this.checkBoxContact = new System.Windows.Forms.CheckBox();
            this.checkBoxMail = new System.Windows.Forms.CheckBox();
            this.labelFilterInfo = new System.Windows.Forms.Label();
            this.buttonCustomFilter = new System.Windows.Forms.Button();
            this.imageListFilter = new System.Windows.Forms.ImageList(this.components);
            this.label2A = new System.Windows.Forms.Label();
            this.checkBoxEMBOX = new System.Windows.Forms.CheckBox();
            this.checkBoxSMBOX = new System.Windows.Forms.CheckBox();
            this.labelFileNamingConvention = new System.Windows.Forms.Label();
            this.comboBoxFileNamingConvention = new System.Windows.Forms.ComboBox();
            this.checkBoxSeprateFolder = new System.Windows.Forms.CheckBox();
            this.checkBoxSPDF = new System.Windows.Forms.CheckBox();
            this.checkBoxAttachmentAsPDF = new System.Windows.Forms.CheckBox();
            this.checkBoxEmbedAttachment = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveCalender = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveContact = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxSPST = new System.Windows.Forms.CheckBox();
            this.checkBoxSPPST = new System.Windows.Forms.CheckBox();
            this.numericUpDownPSTSize = new System.Windows.Forms.NumericUpDown();
            this.panelMBOX = new System.Windows.Forms.Panel();
            this.checkBoxItemSeparately = new System.Windows.Forms.CheckBox();
            this.checkBoxErrorLog = new System.Windows.Forms.CheckBox();
            this.panelHeader.SuspendLayout();
            this.panelUpperChoose.SuspendLayout();
            this.panelDestination.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPSTSize)).BeginInit();
            this.panelMBOX.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.panelHeader.Controls.Add(this.buttonCross);
            this.panelHeader.Controls.Add(this.label1);
            this.panelHeader.Location = new System.Drawing.Point(-3, -2);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(659, 34);
            this.panelHeader.TabIndex = 0;
            this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseDown);
            this.panelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panelHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUp);
            // 
            // buttonCross
            // 
            this.buttonCross.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCross.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonCross.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonCross.FlatAppearance.BorderSize = 0;
            this.buttonCross.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
            this.buttonCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCross.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCross.ForeColor = System.Drawing.Color.White;
            this.buttonCross.Location = new System.Drawing.Point(613, -1);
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
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.buttonBrowseFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowseFolder.Location = new System.Drawing.Point(522, 19);
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseFolder.TabIndex = 3;
            this.buttonBrowseFolder.Text = "Browse";
            this.toolTip1.SetToolTip(this.buttonBrowseFolder, "Select destination location");
            this.buttonBrowseFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(110)))), ((int)(((byte)(190)))));
            this.buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExport.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonExport.Location = new System.Drawing.Point(271, 565);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(105, 25);
            this.buttonExport.TabIndex = 4;
            this.buttonExport.Text = "Export";
            this.toolTip1.SetToolTip(this.buttonExport, "Export");
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // panelUpperChoose
            // 
            this.panelUpperChoose.Controls.Add(this.radioButtonCSV);
            this.panelUpperChoose.Controls.Add(this.radioButtonJSON);
            this.panelUpperChoose.Controls.Add(this.radioButtonTXT);
            this.panelUpperChoose.Controls.Add(this.radioButtonHTML);
            this.panelUpperChoose.Controls.Add(this.radioButtonMSG);
            this.panelUpperChoose.Controls.Add(this.radioButtonEML);
            this.panelUpperChoose.Controls.Add(this.radioButtonPDF);
            this.panelUpperChoose.Controls.Add(this.radioButtonOLM);
            this.panelUpperChoose.Controls.Add(this.radioButtonDOC);
            this.panelUpperChoose.Controls.Add(this.radioButtonMBOX);
            this.panelUpperChoose.Controls.Add(this.radioButtonDOCX);
            this.panelUpperChoose.Controls.Add(this.radioButtonPST);
            this.panelUpperChoose.Location = new System.Drawing.Point(17, 63);
            this.panelUpperChoose.Name = "panelUpperChoose";
            this.panelUpperChoose.Size = new System.Drawing.Size(617, 146);
            this.panelUpperChoose.TabIndex = 1;
            this.panelUpperChoose.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // radioButtonCSV
            // 
            this.radioButtonCSV.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonCSV.Image")));
            this.radioButtonCSV.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonCSV.Location = new System.Drawing.Point(477, 9);
            this.radioButtonCSV.Name = "radioButtonCSV";
            this.radioButtonCSV.Size = new System.Drawing.Size(104, 38);
            this.radioButtonCSV.TabIndex = 17;
            this.radioButtonCSV.Text = "CSV";
            this.radioButtonCSV.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonCSV.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonCSV.UseVisualStyleBackColor = true;
            this.radioButtonCSV.CheckedChanged += new System.EventHandler(this.radioButtonCSV_CheckedChanged);
            // 
            // radioButtonJSON
            // 
            this.radioButtonJSON.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonJSON.Image")));
            this.radioButtonJSON.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonJSON.Location = new System.Drawing.Point(477, 99);
            this.radioButtonJSON.Name = "radioButtonJSON";
            this.radioButtonJSON.Size = new System.Drawing.Size(104, 38);
            this.radioButtonJSON.TabIndex = 16;
            this.radioButtonJSON.Text = "JSON";
            this.radioButtonJSON.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonJSON.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonJSON.UseVisualStyleBackColor = true;
            this.radioButtonJSON.CheckedChanged += new System.EventHandler(this.radioButtonJSON_CheckedChanged);
            // 
            // radioButtonTXT
            // 
            this.radioButtonTXT.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonTXT.Image")));
            this.radioButtonTXT.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonTXT.Location = new System.Drawing.Point(477, 52);
            this.radioButtonTXT.Name = "radioButtonTXT";
            this.radioButtonTXT.Size = new System.Drawing.Size(104, 38);
            this.radioButtonTXT.TabIndex = 15;
            this.radioButtonTXT.Text = "XLSX";
            this.radioButtonTXT.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonTXT.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonTXT.UseVisualStyleBackColor = true;
            this.radioButtonTXT.CheckedChanged += new System.EventHandler(this.radioButtonTXT_CheckedChanged);
            // 
            // radioButtonHTML
            // 
            this.radioButtonHTML.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonHTML.Image")));
            this.radioButtonHTML.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonHTML.Location = new System.Drawing.Point(180, 100);
            this.radioButtonHTML.Name = "radioButtonHTML";
            this.radioButtonHTML.Size = new System.Drawing.Size(104, 38);
            this.radioButtonHTML.TabIndex = 14;
            this.radioButtonHTML.Text = "HTML";
            this.radioButtonHTML.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonHTML.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonHTML.UseVisualStyleBackColor = true;
            this.radioButtonHTML.CheckedChanged += new System.EventHandler(this.radioButtonHTML_CheckedChanged);
            // 
            // radioButtonMSG
            // 
            this.radioButtonMSG.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonMSG.Image")));
            this.radioButtonMSG.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonMSG.Location = new System.Drawing.Point(328, 10);
            this.radioButtonMSG.Name = "radioButtonMSG";
            this.radioButtonMSG.Size = new System.Drawing.Size(104, 38);
            this.radioButtonMSG.TabIndex = 13;
            this.radioButtonMSG.Text = "MSG";
            this.radioButtonMSG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonMSG.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonMSG.UseVisualStyleBackColor = true;
            this.radioButtonMSG.CheckedChanged += new System.EventHandler(this.radioButtonMSG_CheckedChanged);
            // 
            // radioButtonEML
            // 
            this.radioButtonEML.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonEML.Image")));
            this.radioButtonEML.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonEML.Location = new System.Drawing.Point(180, 10);
            this.radioButtonEML.Name = "radioButtonEML";
            this.radioButtonEML.Size = new System.Drawing.Size(104, 38);
            this.radioButtonEML.TabIndex = 12;
            this.radioButtonEML.Text = "EML";
            this.radioButtonEML.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonEML.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonEML.UseVisualStyleBackColor = true;
            this.radioButtonEML.CheckedChanged += new System.EventHandler(this.radioButtonEML_CheckedChanged);
            // 
            // radioButtonPDF
            // 
            this.radioButtonPDF.Checked = true;
            this.radioButtonPDF.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonPDF.Image")));
            this.radioButtonPDF.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonPDF.Location = new System.Drawing.Point(44, 9);
            this.radioButtonPDF.Name = "radioButtonPDF";
            this.radioButtonPDF.Size = new System.Drawing.Size(104, 38);
            this.radioButtonPDF.TabIndex = 11;
            this.radioButtonPDF.TabStop = true;
            this.radioButtonPDF.Text = "PDF";
            this.radioButtonPDF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonPDF.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonPDF.UseVisualStyleBackColor = true;
            this.radioButtonPDF.CheckedChanged += new System.EventHandler(this.radioButtonPDF_CheckedChanged);
            // 
            // radioButtonOLM
            // 
            this.radioButtonOLM.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOLM.Image")));
            this.radioButtonOLM.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonOLM.Location = new System.Drawing.Point(328, 100);
            this.radioButtonOLM.Name = "radioButtonOLM";
            this.radioButtonOLM.Size = new System.Drawing.Size(104, 38);
            this.radioButtonOLM.TabIndex = 10;
            this.radioButtonOLM.Text = "MHT";
            this.radioButtonOLM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonOLM.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonOLM.UseVisualStyleBackColor = true;
            this.radioButtonOLM.CheckedChanged += new System.EventHandler(this.radioButtonOLM_CheckedChanged);
            // 
            // radioButtonDOC
            // 
            this.radioButtonDOC.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonDOC.Image")));
            this.radioButtonDOC.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonDOC.Location = new System.Drawing.Point(328, 53);
            this.radioButtonDOC.Name = "radioButtonDOC";
            this.radioButtonDOC.Size = new System.Drawing.Size(104, 38);
            this.radioButtonDOC.TabIndex = 9;
            this.radioButtonDOC.Text = "DOC";
            this.radioButtonDOC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonDOC.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonDOC.UseVisualStyleBackColor = true;
            this.radioButtonDOC.CheckedChanged += new System.EventHandler(this.radioButtonDOC_CheckedChanged);
            // 
            // radioButtonMBOX
            // 
            this.radioButtonMBOX.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonMBOX.Image")));
            this.radioButtonMBOX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonMBOX.Location = new System.Drawing.Point(44, 53);
            this.radioButtonMBOX.Name = "radioButtonMBOX";
            this.radioButtonMBOX.Size = new System.Drawing.Size(104, 38);
            this.radioButtonMBOX.TabIndex = 8;
            this.radioButtonMBOX.Text = "MBOX";
            this.radioButtonMBOX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonMBOX.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonMBOX.UseVisualStyleBackColor = true;
            this.radioButtonMBOX.CheckedChanged += new System.EventHandler(this.radioButtonMBOX_CheckedChanged);
            // 
            // radioButtonDOCX
            // 
            this.radioButtonDOCX.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonDOCX.Image")));
            this.radioButtonDOCX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonDOCX.Location = new System.Drawing.Point(180, 53);
            this.radioButtonDOCX.Name = "radioButtonDOCX";
            this.radioButtonDOCX.Size = new System.Drawing.Size(104, 38);
            this.radioButtonDOCX.TabIndex = 1;
            this.radioButtonDOCX.Text = "DOCX";
            this.radioButtonDOCX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonDOCX.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonDOCX.UseVisualStyleBackColor = true;
            this.radioButtonDOCX.CheckedChanged += new System.EventHandler(this.radioButtonDOCX_CheckedChanged);
            // 
            // radioButtonPST
            // 
            this.radioButtonPST.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonPST.Image")));
            this.radioButtonPST.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonPST.Location = new System.Drawing.Point(44, 99);
            this.radioButtonPST.Name = "radioButtonPST";
            this.radioButtonPST.Size = new System.Drawing.Size(104, 38);
            this.radioButtonPST.TabIndex = 0;
            this.radioButtonPST.Text = "PST";
            this.radioButtonPST.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonPST.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonPST.UseVisualStyleBackColor = true;
            this.radioButtonPST.CheckedChanged += new System.EventHandler(this.radioButtonPST_CheckedChanged);
            // 
            // panelDestination
            // 
            this.panelDestination.Controls.Add(this.buttonBrowseFolder);
            this.panelDestination.Controls.Add(this.textBoxDestination);
            this.panelDestination.Location = new System.Drawing.Point(17, 488);
            this.panelDestination.Name = "panelDestination";
            this.panelDestination.Size = new System.Drawing.Size(617, 63);
            this.panelDestination.TabIndex = 3;
            this.panelDestination.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDestination.Location = new System.Drawing.Point(19, 21);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.ReadOnly = true;
            this.textBoxDestination.Size = new System.Drawing.Size(497, 20);
            this.textBoxDestination.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(14, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(147, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "Please select output type : ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(14, 470);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(196, 15);
            this.label4.TabIndex = 7;
            this.label4.Text = "Choose destination path for export :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(16, 363);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 15);
            this.label6.TabIndex = 16;
            this.label6.Text = "Choose Item level filters :";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBoxTask);
            this.panel1.Controls.Add(this.checkBoxCalendar);
            this.panel1.Controls.Add(this.checkBoxContact);
            this.panel1.Controls.Add(this.checkBoxMail);
            this.panel1.Controls.Add(this.labelFilterInfo);
            this.panel1.Controls.Add(this.buttonCustomFilter);
            this.panel1.Location = new System.Drawing.Point(18, 381);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(617, 77);
            this.panel1.TabIndex = 15;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint_1);
            // 
            // checkBoxTask
            // 
            this.checkBoxTask.AutoSize = true;
            this.checkBoxTask.Checked = true;
            this.checkBoxTask.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTask.Location = new System.Drawing.Point(484, 13);
            this.checkBoxTask.Name = "checkBoxTask";
            this.checkBoxTask.Size = new System.Drawing.Size(78, 17);
            this.checkBoxTask.TabIndex = 9;
            this.checkBoxTask.Text = "Task Items";
            this.checkBoxTask.UseVisualStyleBackColor = true;
            this.checkBoxTask.CheckedChanged += new System.EventHandler(this.checkBoxTask_CheckedChanged);
            // 
            // checkBoxCalendar
            // 
            this.checkBoxCalendar.AutoSize = true;
            this.checkBoxCalendar.Checked = true;
            this.checkBoxCalendar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCalendar.Location = new System.Drawing.Point(332, 13);
            this.checkBoxCalendar.Name = "checkBoxCalendar";
            this.checkBoxCalendar.Size = new System.Drawing.Size(96, 17);
            this.checkBoxCalendar.TabIndex = 8;
            this.checkBoxCalendar.Text = "Calendar Items";
            this.checkBoxCalendar.UseVisualStyleBackColor = true;
            this.checkBoxCalendar.CheckedChanged += new System.EventHandler(this.checkBoxCalendar_CheckedChanged);
            // 
            // checkBoxContact
            // 
            this.checkBoxContact.AutoSize = true;
            this.checkBoxContact.Checked = true;
            this.checkBoxContact.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxContact.Location = new System.Drawing.Point(172, 13);
            this.checkBoxContact.Name = "checkBoxContact";
            this.checkBoxContact.Size = new System.Drawing.Size(91, 17);
            this.checkBoxContact.TabIndex = 7;
            this.checkBoxContact.Text = "Contact Items";
            this.checkBoxContact.UseVisualStyleBackColor = true;
            this.checkBoxContact.CheckedChanged += new System.EventHandler(this.checkBoxContact_CheckedChanged);
            // 
            // checkBoxMail
            // 
            this.checkBoxMail.AutoSize = true;
            this.checkBoxMail.Checked = true;
            this.checkBoxMail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMail.Location = new System.Drawing.Point(20, 13);
            this.checkBoxMail.Name = "checkBoxMail";
            this.checkBoxMail.Size = new System.Drawing.Size(73, 17);
            this.checkBoxMail.TabIndex = 6;
            this.checkBoxMail.Text = "Mail Items";
            this.checkBoxMail.UseVisualStyleBackColor = true;
            this.checkBoxMail.CheckedChanged += new System.EventHandler(this.checkBoxMail_CheckedChanged);
            // 
            // labelFilterInfo
            // 
            this.labelFilterInfo.Location = new System.Drawing.Point(67, 46);
            this.labelFilterInfo.Name = "labelFilterInfo";
            this.labelFilterInfo.Size = new System.Drawing.Size(529, 14);
            this.labelFilterInfo.TabIndex = 5;
            this.labelFilterInfo.Text = "Apply filter for Mail Items, Contact Items, Calendar Items and Task Items.";
            // 
            // buttonCustomFilter
            // 
            this.buttonCustomFilter.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonCustomFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCustomFilter.ImageIndex = 0;
            this.buttonCustomFilter.ImageList = this.imageListFilter;
            this.buttonCustomFilter.Location = new System.Drawing.Point(19, 38);
            this.buttonCustomFilter.Name = "buttonCustomFilter";
            this.buttonCustomFilter.Size = new System.Drawing.Size(30, 30);
            this.buttonCustomFilter.TabIndex = 4;
            this.buttonCustomFilter.UseVisualStyleBackColor = true;
            this.buttonCustomFilter.Click += new System.EventHandler(this.buttonCustomFilter_Click);
            // 
            // imageListFilter
            // 
            this.imageListFilter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFilter.ImageStream")));
            this.imageListFilter.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListFilter.Images.SetKeyName(0, "filter.png");
            this.imageListFilter.Images.SetKeyName(1, "filter-applied.png");
            // 
            // label2A
            // 
            this.label2A.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2A.Location = new System.Drawing.Point(14, 219);
            this.label2A.Name = "label2A";
            this.label2A.Size = new System.Drawing.Size(138, 15);
            this.label2A.TabIndex = 23;
            this.label2A.Text = "Choose export option :";
            // 
            // checkBoxEMBOX
            // 
            this.checkBoxEMBOX.AutoSize = true;
            this.checkBoxEMBOX.Location = new System.Drawing.Point(29, 69);
            this.checkBoxEMBOX.Name = "checkBoxEMBOX";
            this.checkBoxEMBOX.Size = new System.Drawing.Size(112, 17);
            this.checkBoxEMBOX.TabIndex = 80;
            this.checkBoxEMBOX.Text = "Exclude extension";
            this.checkBoxEMBOX.UseVisualStyleBackColor = true;
            this.checkBoxEMBOX.Visible = false;
            this.checkBoxEMBOX.CheckedChanged += new System.EventHandler(this.checkBoxEMBOX_CheckedChanged);
            // 
            // checkBoxSMBOX
            // 
            this.checkBoxSMBOX.AutoSize = true;
            this.checkBoxSMBOX.Location = new System.Drawing.Point(29, 33);
            this.checkBoxSMBOX.Name = "checkBoxSMBOX";
            this.checkBoxSMBOX.Size = new System.Drawing.Size(115, 17);
            this.checkBoxSMBOX.TabIndex = 74;
            this.checkBoxSMBOX.Text = "Skip empty folders ";
            this.checkBoxSMBOX.UseVisualStyleBackColor = true;
            this.checkBoxSMBOX.Visible = false;
            // 
            // labelFileNamingConvention
            // 
            this.labelFileNamingConvention.AutoSize = true;
            this.labelFileNamingConvention.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileNamingConvention.Location = new System.Drawing.Point(26, 15);
            this.labelFileNamingConvention.Name = "labelFileNamingConvention";
            this.labelFileNamingConvention.Size = new System.Drawing.Size(144, 15);
            this.labelFileNamingConvention.TabIndex = 65;
            this.labelFileNamingConvention.Text = "File Naming Convention :";
            // 
            // comboBoxFileNamingConvention
            // 
            this.comboBoxFileNamingConvention.BackColor = System.Drawing.Color.White;
            this.comboBoxFileNamingConvention.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileNamingConvention.FormattingEnabled = true;
            this.comboBoxFileNamingConvention.Items.AddRange(new object[] {
            "Subject",
            "Subject - Date ( DD - MM - YYYY )",
            "From - Subject - Date ( YYYY - MM - DD )",
            "From - Subject - Date ( DD - MM - YYYY )",
            "Date ( DD - MM - YYYY ) - From - Subject",
            "Date ( YYYY - MM - DD ) - From - Subject",
            "Date ( YYYY - MM - DD - HH - MM - SS ) - Subject",
            "From - Date ( YYYY - MM - DD - HH - MM - SS )",
            "Date ( MM - DD - YY ) - Subject - From"});
            this.comboBoxFileNamingConvention.Location = new System.Drawing.Point(186, 14);
            this.comboBoxFileNamingConvention.Name = "comboBoxFileNamingConvention";
            this.comboBoxFileNamingConvention.Size = new System.Drawing.Size(267, 21);
            this.comboBoxFileNamingConvention.TabIndex = 66;
            // 
            // checkBoxSeprateFolder
            // 
            this.checkBoxSeprateFolder.AutoSize = true;
            this.checkBoxSeprateFolder.Location = new System.Drawing.Point(29, 46);
            this.checkBoxSeprateFolder.Name = "checkBoxSeprateFolder";
            this.checkBoxSeprateFolder.Size = new System.Drawing.Size(204, 17);
            this.checkBoxSeprateFolder.TabIndex = 68;
            this.checkBoxSeprateFolder.Text = "Extract attachments in separate folder";
            this.checkBoxSeprateFolder.UseVisualStyleBackColor = true;
            // 
            // checkBoxSPDF
            // 
            this.checkBoxSPDF.AutoSize = true;
            this.checkBoxSPDF.Location = new System.Drawing.Point(29, 79);
            this.checkBoxSPDF.Name = "checkBoxSPDF";
            this.checkBoxSPDF.Size = new System.Drawing.Size(115, 17);
            this.checkBoxSPDF.TabIndex = 70;
            this.checkBoxSPDF.Text = "Skip empty folders ";
            this.checkBoxSPDF.UseVisualStyleBackColor = true;
            this.checkBoxSPDF.CheckedChanged += new System.EventHandler(this.checkBoxSPDF_CheckedChanged);
            // 
            // checkBoxAttachmentAsPDF
            // 
            this.checkBoxAttachmentAsPDF.AutoSize = true;
            this.checkBoxAttachmentAsPDF.Location = new System.Drawing.Point(242, 79);
            this.checkBoxAttachmentAsPDF.Name = "checkBoxAttachmentAsPDF";
            this.checkBoxAttachmentAsPDF.Size = new System.Drawing.Size(150, 17);
            this.checkBoxAttachmentAsPDF.TabIndex = 74;
            this.checkBoxAttachmentAsPDF.Text = "Save attachments as PDF";
            this.checkBoxAttachmentAsPDF.UseVisualStyleBackColor = true;
            // 
            // checkBoxEmbedAttachment
            // 
            this.checkBoxEmbedAttachment.AutoSize = true;
            this.checkBoxEmbedAttachment.Location = new System.Drawing.Point(242, 46);
            this.checkBoxEmbedAttachment.Name = "checkBoxEmbedAttachment";
            this.checkBoxEmbedAttachment.Size = new System.Drawing.Size(142, 17);
            this.checkBoxEmbedAttachment.TabIndex = 74;
            this.checkBoxEmbedAttachment.Text = "Add attachments to PDF";
            this.checkBoxEmbedAttachment.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveCalender
            // 
            this.checkBoxSaveCalender.AutoSize = true;
            this.checkBoxSaveCalender.Location = new System.Drawing.Point(242, 46);
            this.checkBoxSaveCalender.Name = "checkBoxSaveCalender";
            this.checkBoxSaveCalender.Size = new System.Drawing.Size(192, 17);
            this.checkBoxSaveCalender.TabIndex = 75;
            this.checkBoxSaveCalender.Text = "Export Calendars as iCalendar (.ics)";
            this.checkBoxSaveCalender.UseVisualStyleBackColor = true;
            this.checkBoxSaveCalender.Visible = false;
            // 
            // checkBoxSaveContact
            // 
            this.checkBoxSaveContact.AutoSize = true;
            this.checkBoxSaveContact.Location = new System.Drawing.Point(242, 79);
            this.checkBoxSaveContact.Name = "checkBoxSaveContact";
            this.checkBoxSaveContact.Size = new System.Drawing.Size(173, 17);
            this.checkBoxSaveContact.TabIndex = 76;
            this.checkBoxSaveContact.Text = "Export Contacts as vCard (.vcf)";
            this.checkBoxSaveContact.UseVisualStyleBackColor = true;
            this.checkBoxSaveContact.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Enabled = false;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(183, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 15);
            this.label5.TabIndex = 76;
            this.label5.Text = "GB";
            this.label5.Visible = false;
            // 
            // checkBoxSPST
            // 
            this.checkBoxSPST.AutoSize = true;
            this.checkBoxSPST.Location = new System.Drawing.Point(29, 69);
            this.checkBoxSPST.Name = "checkBoxSPST";
            this.checkBoxSPST.Size = new System.Drawing.Size(115, 17);
            this.checkBoxSPST.TabIndex = 79;
            this.checkBoxSPST.Text = "Skip empty folders ";
            this.checkBoxSPST.UseVisualStyleBackColor = true;
            this.checkBoxSPST.Visible = false;
            // 
            // checkBoxSPPST
            // 
            this.checkBoxSPPST.AutoSize = true;
            this.checkBoxSPPST.Location = new System.Drawing.Point(29, 33);
            this.checkBoxSPPST.Name = "checkBoxSPPST";
            this.checkBoxSPPST.Size = new System.Drawing.Size(97, 17);
            this.checkBoxSPPST.TabIndex = 81;
            this.checkBoxSPPST.Text = "Split PST after ";
            this.checkBoxSPPST.UseVisualStyleBackColor = true;
            this.checkBoxSPPST.Visible = false;
            this.checkBoxSPPST.CheckedChanged += new System.EventHandler(this.checkBoxSPPST_CheckedChanged);
            // 
            // numericUpDownPSTSize
            // 
            this.numericUpDownPSTSize.Enabled = false;
            this.numericUpDownPSTSize.Location = new System.Drawing.Point(128, 30);
            this.numericUpDownPSTSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPSTSize.Name = "numericUpDownPSTSize";
            this.numericUpDownPSTSize.ReadOnly = true;
            this.numericUpDownPSTSize.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownPSTSize.TabIndex = 82;
            this.numericUpDownPSTSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDownPSTSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPSTSize.Visible = false;
            // 
            // panelMBOX
            // 
            this.panelMBOX.Controls.Add(this.checkBoxItemSeparately);
            this.panelMBOX.Controls.Add(this.label5);
            this.panelMBOX.Controls.Add(this.numericUpDownPSTSize);
            this.panelMBOX.Controls.Add(this.checkBoxEMBOX);
            this.panelMBOX.Controls.Add(this.checkBoxSPPST);
            this.panelMBOX.Controls.Add(this.checkBoxSPST);
            this.panelMBOX.Controls.Add(this.checkBoxSaveContact);
            this.panelMBOX.Controls.Add(this.checkBoxAttachmentAsPDF);
            this.panelMBOX.Controls.Add(this.checkBoxSMBOX);
            this.panelMBOX.Controls.Add(this.comboBoxFileNamingConvention);
            this.panelMBOX.Controls.Add(this.labelFileNamingConvention);
            this.panelMBOX.Controls.Add(this.checkBoxSaveCalender);
            this.panelMBOX.Controls.Add(this.checkBoxEmbedAttachment);
            this.panelMBOX.Controls.Add(this.checkBoxSPDF);
            this.panelMBOX.Controls.Add(this.checkBoxSeprateFolder);
            this.panelMBOX.Location = new System.Drawing.Point(17, 238);
            this.panelMBOX.Name = "panelMBOX";
            this.panelMBOX.Size = new System.Drawing.Size(617, 116);
            this.panelMBOX.TabIndex = 14;
            this.panelMBOX.Paint += new System.Windows.Forms.PaintEventHandler(this.panelMBOX_Paint);
            // 
            // checkBoxItemSeparately
            // 
            this.checkBoxItemSeparately.AutoSize = true;
            this.checkBoxItemSeparately.Location = new System.Drawing.Point(242, 47);
            this.checkBoxItemSeparately.Name = "checkBoxItemSeparately";
            this.checkBoxItemSeparately.Size = new System.Drawing.Size(151, 17);
            this.checkBoxItemSeparately.TabIndex = 83;
            this.checkBoxItemSeparately.Text = "Save each item separately";
            this.checkBoxItemSeparately.UseVisualStyleBackColor = true;
            this.checkBoxItemSeparately.Visible = false;
            this.checkBoxItemSeparately.CheckedChanged += new System.EventHandler(this.checkBoxItemSeparately_CheckedChanged);
            // 
            // checkBoxErrorLog
            // 
            this.checkBoxErrorLog.AutoSize = true;
            this.checkBoxErrorLog.Checked = true;
            this.checkBoxErrorLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxErrorLog.Location = new System.Drawing.Point(17, 570);
            this.checkBoxErrorLog.Name = "checkBoxErrorLog";
            this.checkBoxErrorLog.Size = new System.Drawing.Size(114, 17);
            this.checkBoxErrorLog.TabIndex = 83;
            this.checkBoxErrorLog.Text = "Get error log report";
            this.checkBoxErrorLog.UseVisualStyleBackColor = true;
            // 
            // ExportFileDialogMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(654, 598);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxErrorLog);
            this.Controls.Add(this.label2A);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelMBOX);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.panelDestination);
            this.Controls.Add(this.panelUpperChoose);
            this.Controls.Add(this.panelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportFileDialogMain";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Activated += new System.EventHandler(this.ExportFileDialogMain_Activated);
            this.Load += new System.EventHandler(this.ExportFileDialogMain_Load);
            this.panelHeader.ResumeLayout(false);
            this.panelUpperChoose.ResumeLayout(false);
            this.panelDestination.ResumeLayout(false);
            this.panelDestination.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPSTSize)).EndInit();
            this.panelMBOX.ResumeLayout(false);
            this.panelMBOX.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Button buttonCross;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageListControl;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panelUpperChoose;
        private System.Windows.Forms.Panel panelDestination;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonDOCX;
        private System.Windows.Forms.RadioButton radioButtonPST;
        private System.Windows.Forms.Button buttonBrowseFolder;
        private System.Windows.Forms.TextBox textBoxDestination;
        private System.Windows.Forms.RadioButton radioButtonPDF;
        private System.Windows.Forms.RadioButton radioButtonOLM;
        private System.Windows.Forms.RadioButton radioButtonDOC;
        private System.Windows.Forms.RadioButton radioButtonMBOX;
        private System.Windows.Forms.RadioButton radioButtonHTML;
        private System.Windows.Forms.RadioButton radioButtonMSG;
        private System.Windows.Forms.RadioButton radioButtonEML;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2A;
        private System.Windows.Forms.Button buttonCustomFilter;
        private System.Windows.Forms.ImageList imageListFilter;
        private System.Windows.Forms.Label labelFilterInfo;
        private System.Windows.Forms.CheckBox checkBoxSMBOX;
        private System.Windows.Forms.CheckBox checkBoxEMBOX;
        private System.Windows.Forms.CheckBox checkBoxSaveContact;
        private System.Windows.Forms.CheckBox checkBoxSaveCalender;
        private System.Windows.Forms.CheckBox checkBoxEmbedAttachment;
        private System.Windows.Forms.CheckBox checkBoxAttachmentAsPDF;
        private System.Windows.Forms.CheckBox checkBoxSPDF;
        private System.Windows.Forms.CheckBox checkBoxSeprateFolder;
        private System.Windows.Forms.ComboBox comboBoxFileNamingConvention;
        private System.Windows.Forms.Label labelFileNamingConvention;
        private System.Windows.Forms.NumericUpDown numericUpDownPSTSize;
        private System.Windows.Forms.CheckBox checkBoxSPPST;
        private System.Windows.Forms.CheckBox checkBoxSPST;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelMBOX;
        private System.Windows.Forms.CheckBox checkBoxErrorLog;
        private System.Windows.Forms.CheckBox checkBoxMail;
        private System.Windows.Forms.CheckBox checkBoxTask;
        private System.Windows.Forms.CheckBox checkBoxCalendar;
        private System.Windows.Forms.CheckBox checkBoxContact;
        private System.Windows.Forms.RadioButton radioButtonCSV;
        private System.Windows.Forms.RadioButton radioButtonJSON;
        private System.Windows.Forms.RadioButton radioButtonTXT;
        private System.Windows.Forms.CheckBox checkBoxItemSeparately;
    }
}
