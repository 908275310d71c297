namespace RenbeRix
{
    partial class AddFileDialogMain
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFileDialogMain));
            this.panelHeader = new System.Windows.Forms.Panel();
            this.buttonCross = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.imageListControl = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonBrowseFile = new System.Windows.Forms.Button();
            this.buttonBrowseFolder = new System.Windows.Forms.Button();
            this.buttonAddFile = new System.Windows.Forms.Button();
            this.buttonFileLongPath = new System.Windows.Forms.Button();
            this.buttonFolderLongPath = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonEMLX = new System.Windows.Forms.RadioButton();
            this.radioButtonOLM = new System.Windows.Forms.RadioButton();
            this.radioButtonMBOX = new System.Windows.Forms.RadioButton();
            this.radioButtonMSG = new System.Windows.Forms.RadioButton();
            this.radioButtonOST = new System.Windows.Forms.RadioButton();
            this.radioButtonEML = new System.Windows.Forms.RadioButton();
            this.radioButtonPST = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBoxChoosedPath = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.labelUpperTag = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panelHeader.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHeader.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.panelHeader.Controls.Add(this.buttonCross);
            this.panelHeader.Controls.Add(this.label1);
            this.panelHeader.ForeColor = System.Drawing.Color.White;
            this.panelHeader.Location = new System.Drawing.Point(-3, -2);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(622, 34);
            this.panelHeader.TabIndex = 0;
            this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseDown);
            this.panelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panelHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseUp);
            // 
            // buttonCross
            // 
            this.buttonCross.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCross.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.buttonCross.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.buttonCross.FlatAppearance.BorderSize = 0;
            this.buttonCross.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
            this.buttonCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCross.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCross.Location = new System.Drawing.Point(576, -1);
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
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Choose and Add your Files";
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
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            this.folderBrowserDialog1.HelpRequest += new System.EventHandler(this.folderBrowserDialog1_HelpRequest);
            // 
            // buttonBrowseFile
            // 
            this.buttonBrowseFile.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.buttonBrowseFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowseFile.Location = new System.Drawing.Point(487, 19);
            this.buttonBrowseFile.Name = "buttonBrowseFile";
            this.buttonBrowseFile.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseFile.TabIndex = 1;
            this.buttonBrowseFile.Text = "Browse";
            this.toolTip1.SetToolTip(this.buttonBrowseFile, "Browse Files");
            this.buttonBrowseFile.UseVisualStyleBackColor = true;
            this.buttonBrowseFile.Click += new System.EventHandler(this.buttonBrowseFile_Click);
            // 
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this.buttonBrowseFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowseFolder.Location = new System.Drawing.Point(464, 19);
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseFolder.TabIndex = 3;
            this.buttonBrowseFolder.Text = "Browse";
            this.toolTip1.SetToolTip(this.buttonBrowseFolder, "Search/Add files across your PC");
            this.buttonBrowseFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
            // 
            // buttonAddFile
            // 
            this.buttonAddFile.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
            this.buttonAddFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAddFile.ForeColor = System.Drawing.SystemColors.Window;
            this.buttonAddFile.Location = new System.Drawing.Point(258, 378);
            this.buttonAddFile.Name = "buttonAddFile";
            this.buttonAddFile.Size = new System.Drawing.Size(105, 25);
            this.buttonAddFile.TabIndex = 4;
            this.buttonAddFile.Text = "Add Files";
            this.toolTip1.SetToolTip(this.buttonAddFile, "Add Files");
            this.buttonAddFile.UseVisualStyleBackColor = false;
            this.buttonAddFile.Click += new System.EventHandler(this.buttonAddFile_Click);
            // 
            // buttonFileLongPath
            // 
            this.buttonFileLongPath.BackColor = System.Drawing.Color.Transparent;
            this.buttonFileLongPath.Enabled = false;
            this.buttonFileLongPath.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonFileLongPath.FlatAppearance.BorderSize = 0;
            this.buttonFileLongPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFileLongPath.Image = ((System.Drawing.Image)(resources.GetObject("buttonFileLongPath.Image")));
            this.buttonFileLongPath.Location = new System.Drawing.Point(548, 37);
            this.buttonFileLongPath.Name = "buttonFileLongPath";
            this.buttonFileLongPath.Size = new System.Drawing.Size(23, 23);
            this.buttonFileLongPath.TabIndex = 42;
            this.toolTip1.SetToolTip(this.buttonFileLongPath, "Choose long files path cantaining CSV.");
            this.buttonFileLongPath.UseVisualStyleBackColor = false;
            this.buttonFileLongPath.Visible = false;
            this.buttonFileLongPath.Click += new System.EventHandler(this.buttonFileLongPath_Click);
            // 
            // buttonFolderLongPath
            // 
            this.buttonFolderLongPath.BackColor = System.Drawing.Color.Transparent;
            this.buttonFolderLongPath.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonFolderLongPath.FlatAppearance.BorderSize = 0;
            this.buttonFolderLongPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFolderLongPath.Image = ((System.Drawing.Image)(resources.GetObject("buttonFolderLongPath.Image")));
            this.buttonFolderLongPath.Location = new System.Drawing.Point(541, 19);
            this.buttonFolderLongPath.Name = "buttonFolderLongPath";
            this.buttonFolderLongPath.Size = new System.Drawing.Size(26, 23);
            this.buttonFolderLongPath.TabIndex = 42;
            this.toolTip1.SetToolTip(this.buttonFolderLongPath, "Add the long path to CSV manually and import for search.");
            this.buttonFolderLongPath.UseVisualStyleBackColor = false;
            this.buttonFolderLongPath.Click += new System.EventHandler(this.buttonFolderLongPath_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonEMLX);
            this.panel1.Controls.Add(this.radioButtonOLM);
            this.panel1.Controls.Add(this.radioButtonMBOX);
            this.panel1.Controls.Add(this.radioButtonMSG);
            this.panel1.Controls.Add(this.radioButtonOST);
            this.panel1.Controls.Add(this.radioButtonEML);
            this.panel1.Controls.Add(this.radioButtonPST);
            this.panel1.Location = new System.Drawing.Point(16, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(581, 100);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // radioButtonEMLX
            // 
            this.radioButtonEMLX.Enabled = false;
            this.radioButtonEMLX.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonEMLX.Image")));
            this.radioButtonEMLX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonEMLX.Location = new System.Drawing.Point(441, 53);
            this.radioButtonEMLX.Name = "radioButtonEMLX";
            this.radioButtonEMLX.Size = new System.Drawing.Size(104, 38);
            this.radioButtonEMLX.TabIndex = 12;
            this.radioButtonEMLX.Text = "EMLX";
            this.radioButtonEMLX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonEMLX.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonEMLX.UseVisualStyleBackColor = true;
            this.radioButtonEMLX.Visible = false;
            this.radioButtonEMLX.CheckedChanged += new System.EventHandler(this.radioButtonEMLX_CheckedChanged);
            // 
            // radioButtonOLM
            // 
            this.radioButtonOLM.Enabled = false;
            this.radioButtonOLM.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOLM.Image")));
            this.radioButtonOLM.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonOLM.Location = new System.Drawing.Point(331, 10);
            this.radioButtonOLM.Name = "radioButtonOLM";
            this.radioButtonOLM.Size = new System.Drawing.Size(104, 38);
            this.radioButtonOLM.TabIndex = 11;
            this.radioButtonOLM.Text = "OLM";
            this.radioButtonOLM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonOLM.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonOLM.UseVisualStyleBackColor = true;
            this.radioButtonOLM.Visible = false;
            this.radioButtonOLM.CheckedChanged += new System.EventHandler(this.radioButtonOLM_CheckedChanged);
            // 
            // radioButtonMBOX
            // 
            this.radioButtonMBOX.Enabled = false;
            this.radioButtonMBOX.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonMBOX.Image")));
            this.radioButtonMBOX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonMBOX.Location = new System.Drawing.Point(325, 53);
            this.radioButtonMBOX.Name = "radioButtonMBOX";
            this.radioButtonMBOX.Size = new System.Drawing.Size(104, 38);
            this.radioButtonMBOX.TabIndex = 10;
            this.radioButtonMBOX.Text = "MBOX";
            this.radioButtonMBOX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonMBOX.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonMBOX.UseVisualStyleBackColor = true;
            this.radioButtonMBOX.Visible = false;
            this.radioButtonMBOX.CheckedChanged += new System.EventHandler(this.radioButtonMBOX_CheckedChanged);
            // 
            // radioButtonMSG
            // 
            this.radioButtonMSG.Enabled = false;
            this.radioButtonMSG.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonMSG.Image")));
            this.radioButtonMSG.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonMSG.Location = new System.Drawing.Point(441, 53);
            this.radioButtonMSG.Name = "radioButtonMSG";
            this.radioButtonMSG.Size = new System.Drawing.Size(104, 38);
            this.radioButtonMSG.TabIndex = 9;
            this.radioButtonMSG.Text = "MSG";
            this.radioButtonMSG.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonMSG.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonMSG.UseVisualStyleBackColor = true;
            this.radioButtonMSG.Visible = false;
            this.radioButtonMSG.CheckedChanged += new System.EventHandler(this.radioButtonMSG_CheckedChanged);
            // 
            // radioButtonOST
            // 
            this.radioButtonOST.Enabled = false;
            this.radioButtonOST.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOST.Image")));
            this.radioButtonOST.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonOST.Location = new System.Drawing.Point(269, 29);
            this.radioButtonOST.Name = "radioButtonOST";
            this.radioButtonOST.Size = new System.Drawing.Size(104, 38);
            this.radioButtonOST.TabIndex = 8;
            this.radioButtonOST.Text = "OST";
            this.radioButtonOST.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonOST.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonOST.UseVisualStyleBackColor = true;
            this.radioButtonOST.Visible = false;
            this.radioButtonOST.CheckedChanged += new System.EventHandler(this.radioButtonOST_CheckedChanged);
            // 
            // radioButtonEML
            // 
            this.radioButtonEML.Enabled = false;
            this.radioButtonEML.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonEML.Image")));
            this.radioButtonEML.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonEML.Location = new System.Drawing.Point(467, 29);
            this.radioButtonEML.Name = "radioButtonEML";
            this.radioButtonEML.Size = new System.Drawing.Size(104, 38);
            this.radioButtonEML.TabIndex = 1;
            this.radioButtonEML.Text = "EML";
            this.radioButtonEML.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonEML.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonEML.UseVisualStyleBackColor = true;
            this.radioButtonEML.Visible = false;
            this.radioButtonEML.CheckedChanged += new System.EventHandler(this.radioButtonEML_CheckedChanged);
            // 
            // radioButtonPST
            // 
            this.radioButtonPST.Checked = true;
            this.radioButtonPST.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonPST.Image")));
            this.radioButtonPST.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.radioButtonPST.Location = new System.Drawing.Point(36, 29);
            this.radioButtonPST.Name = "radioButtonPST";
            this.radioButtonPST.Size = new System.Drawing.Size(104, 38);
            this.radioButtonPST.TabIndex = 0;
            this.radioButtonPST.TabStop = true;
            this.radioButtonPST.Text = "PST";
            this.radioButtonPST.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButtonPST.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.radioButtonPST.UseVisualStyleBackColor = true;
            this.radioButtonPST.CheckedChanged += new System.EventHandler(this.radioButtonPST_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonFileLongPath);
            this.panel2.Controls.Add(this.buttonBrowseFile);
            this.panel2.Controls.Add(this.textBoxChoosedPath);
            this.panel2.Location = new System.Drawing.Point(16, 198);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(581, 63);
            this.panel2.TabIndex = 2;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // textBoxChoosedPath
            // 
            this.textBoxChoosedPath.BackColor = System.Drawing.Color.White;
            this.textBoxChoosedPath.ForeColor = System.Drawing.Color.Gray;
            this.textBoxChoosedPath.Location = new System.Drawing.Point(19, 21);
            this.textBoxChoosedPath.Name = "textBoxChoosedPath";
            this.textBoxChoosedPath.ReadOnly = true;
            this.textBoxChoosedPath.Size = new System.Drawing.Size(462, 20);
            this.textBoxChoosedPath.TabIndex = 0;
            this.textBoxChoosedPath.Text = "Select files directly from your drive or specific folder for conversion";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonFolderLongPath);
            this.panel3.Controls.Add(this.buttonBrowseFolder);
            this.panel3.Controls.Add(this.textBox2);
            this.panel3.Location = new System.Drawing.Point(16, 299);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(581, 63);
            this.panel3.TabIndex = 3;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.ForeColor = System.Drawing.Color.Gray;
            this.textBox2.Location = new System.Drawing.Point(19, 21);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(439, 20);
            this.textBox2.TabIndex = 2;
            this.textBox2.Text = "Locate and select source files from any location on your PC";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(14, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "Select source file type : ";
            // 
            // labelUpperTag
            // 
            this.labelUpperTag.AutoSize = true;
            this.labelUpperTag.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUpperTag.Location = new System.Drawing.Point(13, 182);
            this.labelUpperTag.Name = "labelUpperTag";
            this.labelUpperTag.Size = new System.Drawing.Size(168, 15);
            this.labelUpperTag.TabIndex = 6;
            this.labelUpperTag.Text = "Please select PST file to export:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft JhengHei", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(14, 283);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(152, 15);
            this.label4.TabIndex = 7;
            this.label4.Text = "Search files across your PC :";
            // 
            // AddFileDialogMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(617, 415);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelUpperTag);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonAddFile);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddFileDialogMain";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Activated += new System.EventHandler(this.AddFileDialogMain_Activated);
            this.Load += new System.EventHandler(this.FormTest_Load);
            this.Shown += new System.EventHandler(this.AddFileDialogMain_Shown);
            this.panelHeader.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Button buttonCross;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList imageListControl;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button buttonAddFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelUpperTag;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton radioButtonEML;
        private System.Windows.Forms.RadioButton radioButtonPST;
        private System.Windows.Forms.Button buttonBrowseFile;
        private System.Windows.Forms.TextBox textBoxChoosedPath;
        private System.Windows.Forms.Button buttonBrowseFolder;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.RadioButton radioButtonOLM;
        private System.Windows.Forms.RadioButton radioButtonMBOX;
        private System.Windows.Forms.RadioButton radioButtonMSG;
        private System.Windows.Forms.RadioButton radioButtonOST;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.RadioButton radioButtonEMLX;
        private System.Windows.Forms.Button buttonFileLongPath;
        private System.Windows.Forms.Button buttonFolderLongPath;
    }
}
