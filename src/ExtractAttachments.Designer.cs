namespace RenbeRix
{
    partial class ExtractAttachments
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
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.checkBoxFilter = new System.Windows.Forms.CheckBox();
            this.radioButtonInclude = new System.Windows.Forms.RadioButton();
            this.radioButtonExclude = new System.Windows.Forms.RadioButton();
            this.textBoxExtension = new System.Windows.Forms.TextBox();
            this.checkBoxWithoutExtension = new System.Windows.Forms.CheckBox();
            this.checkBoxSkipFolder = new System.Windows.Forms.CheckBox();
            this.checkBoxGetLog = new System.Windows.Forms.CheckBox();
            this.checkBoxOpenFolder = new System.Windows.Forms.CheckBox();
            this.buttonExtract = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(201, 15);
            this.label4.TabIndex = 0;
            this.label4.Text = "Please choose saving location";
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.BackColor = System.Drawing.Color.White;
            this.textBoxDestination.Location = new System.Drawing.Point(15, 36);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.ReadOnly = true;
            this.textBoxDestination.Size = new System.Drawing.Size(440, 20);
            this.textBoxDestination.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(461, 34);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(85, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse";
            this.toolTip1.SetToolTip(this.buttonBrowse, "Select destination location");
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // checkBoxFilter
            // 
            this.checkBoxFilter.AutoSize = true;
            this.checkBoxFilter.Location = new System.Drawing.Point(15, 75);
            this.checkBoxFilter.Name = "checkBoxFilter";
            this.checkBoxFilter.Size = new System.Drawing.Size(176, 17);
            this.checkBoxFilter.TabIndex = 3;
            this.checkBoxFilter.Text = "Filter attachments by extension";
            this.checkBoxFilter.UseVisualStyleBackColor = true;
            this.checkBoxFilter.CheckedChanged += new System.EventHandler(this.checkBoxFilter_CheckedChanged);
            // 
            // radioButtonInclude
            // 
            this.radioButtonInclude.AutoSize = true;
            this.radioButtonInclude.Checked = true;
            this.radioButtonInclude.Enabled = false;
            this.radioButtonInclude.Location = new System.Drawing.Point(35, 100);
            this.radioButtonInclude.Name = "radioButtonInclude";
            this.radioButtonInclude.Size = new System.Drawing.Size(60, 17);
            this.radioButtonInclude.TabIndex = 4;
            this.radioButtonInclude.TabStop = true;
            this.radioButtonInclude.Text = "Include";
            this.radioButtonInclude.UseVisualStyleBackColor = true;
            // 
            // radioButtonExclude
            // 
            this.radioButtonExclude.AutoSize = true;
            this.radioButtonExclude.Enabled = false;
            this.radioButtonExclude.Location = new System.Drawing.Point(120, 100);
            this.radioButtonExclude.Name = "radioButtonExclude";
            this.radioButtonExclude.Size = new System.Drawing.Size(63, 17);
            this.radioButtonExclude.TabIndex = 5;
            this.radioButtonExclude.Text = "Exclude";
            this.radioButtonExclude.UseVisualStyleBackColor = true;
            // 
            // textBoxExtension
            // 
            this.textBoxExtension.Enabled = false;
            this.textBoxExtension.Location = new System.Drawing.Point(205, 99);
            this.textBoxExtension.Name = "textBoxExtension";
            this.textBoxExtension.Size = new System.Drawing.Size(250, 20);
            this.textBoxExtension.TabIndex = 6;
            this.toolTip1.SetToolTip(this.textBoxExtension, "Extensions separated by commas, for example .pdf, .docx");
            // 
            // checkBoxWithoutExtension
            // 
            this.checkBoxWithoutExtension.AutoSize = true;
            this.checkBoxWithoutExtension.Location = new System.Drawing.Point(15, 135);
            this.checkBoxWithoutExtension.Name = "checkBoxWithoutExtension";
            this.checkBoxWithoutExtension.Size = new System.Drawing.Size(210, 17);
            this.checkBoxWithoutExtension.TabIndex = 7;
            this.checkBoxWithoutExtension.Text = "Extract attachments without extension";
            this.checkBoxWithoutExtension.UseVisualStyleBackColor = true;
            // 
            // checkBoxSkipFolder
            // 
            this.checkBoxSkipFolder.AutoSize = true;
            this.checkBoxSkipFolder.Location = new System.Drawing.Point(15, 160);
            this.checkBoxSkipFolder.Name = "checkBoxSkipFolder";
            this.checkBoxSkipFolder.Size = new System.Drawing.Size(116, 17);
            this.checkBoxSkipFolder.TabIndex = 8;
            this.checkBoxSkipFolder.Text = "Skip empty folders";
            this.checkBoxSkipFolder.UseVisualStyleBackColor = true;
            // 
            // checkBoxGetLog
            // 
            this.checkBoxGetLog.AutoSize = true;
            this.checkBoxGetLog.Checked = true;
            this.checkBoxGetLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGetLog.Location = new System.Drawing.Point(15, 185);
            this.checkBoxGetLog.Name = "checkBoxGetLog";
            this.checkBoxGetLog.Size = new System.Drawing.Size(122, 17);
            this.checkBoxGetLog.TabIndex = 9;
            this.checkBoxGetLog.Text = "Get error log report";
            this.checkBoxGetLog.UseVisualStyleBackColor = true;
            // 
            // checkBoxOpenFolder
            // 
            this.checkBoxOpenFolder.AutoSize = true;
            this.checkBoxOpenFolder.Location = new System.Drawing.Point(15, 210);
            this.checkBoxOpenFolder.Name = "checkBoxOpenFolder";
            this.checkBoxOpenFolder.Size = new System.Drawing.Size(196, 17);
            this.checkBoxOpenFolder.TabIndex = 10;
            this.checkBoxOpenFolder.Text = "Open destination folder when done";
            this.checkBoxOpenFolder.UseVisualStyleBackColor = true;
            // 
            // buttonExtract
            // 
            this.buttonExtract.Location = new System.Drawing.Point(461, 245);
            this.buttonExtract.Name = "buttonExtract";
            this.buttonExtract.Size = new System.Drawing.Size(85, 27);
            this.buttonExtract.TabIndex = 11;
            this.buttonExtract.Text = "Extract";
            this.toolTip1.SetToolTip(this.buttonExtract, "Extract Attachments");
            this.buttonExtract.UseVisualStyleBackColor = true;
            this.buttonExtract.Click += new System.EventHandler(this.buttonExtract_Click);
            // 
            // ExtractAttachments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(560, 284);
            this.Controls.Add(this.buttonExtract);
            this.Controls.Add(this.checkBoxOpenFolder);
            this.Controls.Add(this.checkBoxGetLog);
            this.Controls.Add(this.checkBoxSkipFolder);
            this.Controls.Add(this.checkBoxWithoutExtension);
            this.Controls.Add(this.textBoxExtension);
            this.Controls.Add(this.radioButtonExclude);
            this.Controls.Add(this.radioButtonInclude);
            this.Controls.Add(this.checkBoxFilter);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExtractAttachments";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Extract Attachments";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxDestination;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.CheckBox checkBoxFilter;
        private System.Windows.Forms.RadioButton radioButtonInclude;
        private System.Windows.Forms.RadioButton radioButtonExclude;
        private System.Windows.Forms.TextBox textBoxExtension;
        private System.Windows.Forms.CheckBox checkBoxWithoutExtension;
        protected System.Windows.Forms.CheckBox checkBoxSkipFolder;
        private System.Windows.Forms.CheckBox checkBoxGetLog;
        private System.Windows.Forms.CheckBox checkBoxOpenFolder;
        private System.Windows.Forms.Button buttonExtract;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
