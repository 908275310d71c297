namespace RenbeRix
{
    partial class FilterContactItem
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
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.checkBoxAddress = new System.Windows.Forms.CheckBox();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.checkBoxEmail = new System.Windows.Forms.CheckBox();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.checkBoxPhone = new System.Windows.Forms.CheckBox();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.checkBoxJobTitle = new System.Windows.Forms.CheckBox();
            this.textBoxJobTitle = new System.Windows.Forms.TextBox();
            this.checkBoxCompany = new System.Windows.Forms.CheckBox();
            this.textBoxCompany = new System.Windows.Forms.TextBox();
            this.checkBoxAttachment = new System.Windows.Forms.CheckBox();
            this.comboBoxAttachment = new System.Windows.Forms.ComboBox();
            this.checkBoxDateFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDateTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDateTo = new System.Windows.Forms.DateTimePicker();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxName
            // 
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Location = new System.Drawing.Point(12, 14);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.TabIndex = 0;
            this.checkBoxName.Text = "Name";
            this.checkBoxName.UseVisualStyleBackColor = true;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(150, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(280, 20);
            this.textBoxName.TabIndex = 1;
            // 
            // checkBoxAddress
            // 
            this.checkBoxAddress.AutoSize = true;
            this.checkBoxAddress.Location = new System.Drawing.Point(12, 42);
            this.checkBoxAddress.Name = "checkBoxAddress";
            this.checkBoxAddress.TabIndex = 2;
            this.checkBoxAddress.Text = "Address";
            this.checkBoxAddress.UseVisualStyleBackColor = true;
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Location = new System.Drawing.Point(150, 40);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(280, 20);
            this.textBoxAddress.TabIndex = 3;
            // 
            // checkBoxEmail
            // 
            this.checkBoxEmail.AutoSize = true;
            this.checkBoxEmail.Location = new System.Drawing.Point(12, 70);
            this.checkBoxEmail.Name = "checkBoxEmail";
            this.checkBoxEmail.TabIndex = 4;
            this.checkBoxEmail.Text = "E-mail";
            this.checkBoxEmail.UseVisualStyleBackColor = true;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(150, 68);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(280, 20);
            this.textBoxEmail.TabIndex = 5;
            // 
            // checkBoxPhone
            // 
            this.checkBoxPhone.AutoSize = true;
            this.checkBoxPhone.Location = new System.Drawing.Point(12, 98);
            this.checkBoxPhone.Name = "checkBoxPhone";
            this.checkBoxPhone.TabIndex = 6;
            this.checkBoxPhone.Text = "Phone";
            this.checkBoxPhone.UseVisualStyleBackColor = true;
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Location = new System.Drawing.Point(150, 96);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(280, 20);
            this.textBoxPhone.TabIndex = 7;
            // 
            // checkBoxJobTitle
            // 
            this.checkBoxJobTitle.AutoSize = true;
            this.checkBoxJobTitle.Location = new System.Drawing.Point(12, 126);
            this.checkBoxJobTitle.Name = "checkBoxJobTitle";
            this.checkBoxJobTitle.TabIndex = 8;
            this.checkBoxJobTitle.Text = "Job title";
            this.checkBoxJobTitle.UseVisualStyleBackColor = true;
            // 
            // textBoxJobTitle
            // 
            this.textBoxJobTitle.Location = new System.Drawing.Point(150, 124);
            this.textBoxJobTitle.Name = "textBoxJobTitle";
            this.textBoxJobTitle.Size = new System.Drawing.Size(280, 20);
            this.textBoxJobTitle.TabIndex = 9;
            // 
            // checkBoxCompany
            // 
            this.checkBoxCompany.AutoSize = true;
            this.checkBoxCompany.Location = new System.Drawing.Point(12, 154);
            this.checkBoxCompany.Name = "checkBoxCompany";
            this.checkBoxCompany.TabIndex = 10;
            this.checkBoxCompany.Text = "Company";
            this.checkBoxCompany.UseVisualStyleBackColor = true;
            // 
            // textBoxCompany
            // 
            this.textBoxCompany.Location = new System.Drawing.Point(150, 152);
            this.textBoxCompany.Name = "textBoxCompany";
            this.textBoxCompany.Size = new System.Drawing.Size(280, 20);
            this.textBoxCompany.TabIndex = 11;
            // 
            // checkBoxAttachment
            // 
            this.checkBoxAttachment.AutoSize = true;
            this.checkBoxAttachment.Location = new System.Drawing.Point(12, 182);
            this.checkBoxAttachment.Name = "checkBoxAttachment";
            this.checkBoxAttachment.TabIndex = 12;
            this.checkBoxAttachment.Text = "Attachment";
            this.checkBoxAttachment.UseVisualStyleBackColor = true;
            // 
            // comboBoxAttachment
            // 
            this.comboBoxAttachment.Location = new System.Drawing.Point(150, 180);
            this.comboBoxAttachment.Name = "comboBoxAttachment";
            this.comboBoxAttachment.Size = new System.Drawing.Size(280, 21);
            this.comboBoxAttachment.TabIndex = 13;
            this.comboBoxAttachment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAttachment.FormattingEnabled = true;
            this.comboBoxAttachment.Items.AddRange(new object[] { "Has attachment", "No attachment" });
            // 
            // checkBoxDateFrom
            // 
            this.checkBoxDateFrom.AutoSize = true;
            this.checkBoxDateFrom.Location = new System.Drawing.Point(12, 210);
            this.checkBoxDateFrom.Name = "checkBoxDateFrom";
            this.checkBoxDateFrom.TabIndex = 14;
            this.checkBoxDateFrom.Text = "Date from";
            this.checkBoxDateFrom.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerDateFrom
            // 
            this.dateTimePickerDateFrom.Location = new System.Drawing.Point(150, 208);
            this.dateTimePickerDateFrom.Name = "dateTimePickerDateFrom";
            this.dateTimePickerDateFrom.Size = new System.Drawing.Size(120, 20);
            this.dateTimePickerDateFrom.TabIndex = 15;
            this.dateTimePickerDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // checkBoxDateTo
            // 
            this.checkBoxDateTo.AutoSize = true;
            this.checkBoxDateTo.Location = new System.Drawing.Point(280, 210);
            this.checkBoxDateTo.Name = "checkBoxDateTo";
            this.checkBoxDateTo.TabIndex = 16;
            this.checkBoxDateTo.Text = "to";
            this.checkBoxDateTo.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerDateTo
            // 
            this.dateTimePickerDateTo.Location = new System.Drawing.Point(330, 208);
            this.dateTimePickerDateTo.Name = "dateTimePickerDateTo";
            this.dateTimePickerDateTo.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerDateTo.TabIndex = 17;
            this.dateTimePickerDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // buttonFilter
            // 
            this.buttonFilter.Location = new System.Drawing.Point(193, 244);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(75, 25);
            this.buttonFilter.TabIndex = 18;
            this.buttonFilter.Text = "Apply";
            this.buttonFilter.UseVisualStyleBackColor = true;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(274, 244);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 25);
            this.buttonReset.TabIndex = 19;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Enabled = false;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(355, 244);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 20;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FilterContactItem
            // 
            this.AcceptButton = this.buttonFilter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(442, 281);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonFilter);
            this.Controls.Add(this.dateTimePickerDateTo);
            this.Controls.Add(this.checkBoxDateTo);
            this.Controls.Add(this.dateTimePickerDateFrom);
            this.Controls.Add(this.checkBoxDateFrom);
            this.Controls.Add(this.comboBoxAttachment);
            this.Controls.Add(this.checkBoxAttachment);
            this.Controls.Add(this.textBoxCompany);
            this.Controls.Add(this.checkBoxCompany);
            this.Controls.Add(this.textBoxJobTitle);
            this.Controls.Add(this.checkBoxJobTitle);
            this.Controls.Add(this.textBoxPhone);
            this.Controls.Add(this.checkBoxPhone);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.checkBoxEmail);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.checkBoxAddress);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.checkBoxName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterContactItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Contacts";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(Program.funToReleaseOwner);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.CheckBox checkBoxAddress;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.CheckBox checkBoxEmail;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.CheckBox checkBoxPhone;
        private System.Windows.Forms.TextBox textBoxPhone;
        private System.Windows.Forms.CheckBox checkBoxJobTitle;
        private System.Windows.Forms.TextBox textBoxJobTitle;
        private System.Windows.Forms.CheckBox checkBoxCompany;
        private System.Windows.Forms.TextBox textBoxCompany;
        private System.Windows.Forms.CheckBox checkBoxAttachment;
        private System.Windows.Forms.ComboBox comboBoxAttachment;
        private System.Windows.Forms.CheckBox checkBoxDateFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateFrom;
        private System.Windows.Forms.CheckBox checkBoxDateTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateTo;
        private System.Windows.Forms.Button buttonFilter;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonCancel;
    }
}
