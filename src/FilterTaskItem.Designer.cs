namespace RenbeRix
{
    partial class FilterTaskItem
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
            this.checkBoxOwner = new System.Windows.Forms.CheckBox();
            this.textBoxOwner = new System.Windows.Forms.TextBox();
            this.checkBoxSubject = new System.Windows.Forms.CheckBox();
            this.textBoxSubject = new System.Windows.Forms.TextBox();
            this.checkBoxBody = new System.Windows.Forms.CheckBox();
            this.textBoxBody = new System.Windows.Forms.TextBox();
            this.checkBoxAssigned = new System.Windows.Forms.CheckBox();
            this.comboBoxAssigned = new System.Windows.Forms.ComboBox();
            this.checkBoxRecurrence = new System.Windows.Forms.CheckBox();
            this.comboBoxRecurrence = new System.Windows.Forms.ComboBox();
            this.checkBoxAttachment = new System.Windows.Forms.CheckBox();
            this.comboBoxAttachment = new System.Windows.Forms.ComboBox();
            this.checkBoxDateFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDateTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDateTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxStartFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerStartFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxStartTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerStartTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxEndFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerEndFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxEndTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerEndTo = new System.Windows.Forms.DateTimePicker();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxOwner
            // 
            this.checkBoxOwner.AutoSize = true;
            this.checkBoxOwner.Location = new System.Drawing.Point(12, 14);
            this.checkBoxOwner.Name = "checkBoxOwner";
            this.checkBoxOwner.TabIndex = 0;
            this.checkBoxOwner.Text = "Owner";
            this.checkBoxOwner.UseVisualStyleBackColor = true;
            // 
            // textBoxOwner
            // 
            this.textBoxOwner.Location = new System.Drawing.Point(150, 12);
            this.textBoxOwner.Name = "textBoxOwner";
            this.textBoxOwner.Size = new System.Drawing.Size(280, 20);
            this.textBoxOwner.TabIndex = 1;
            // 
            // checkBoxSubject
            // 
            this.checkBoxSubject.AutoSize = true;
            this.checkBoxSubject.Location = new System.Drawing.Point(12, 42);
            this.checkBoxSubject.Name = "checkBoxSubject";
            this.checkBoxSubject.TabIndex = 2;
            this.checkBoxSubject.Text = "Subject";
            this.checkBoxSubject.UseVisualStyleBackColor = true;
            // 
            // textBoxSubject
            // 
            this.textBoxSubject.Location = new System.Drawing.Point(150, 40);
            this.textBoxSubject.Name = "textBoxSubject";
            this.textBoxSubject.Size = new System.Drawing.Size(280, 20);
            this.textBoxSubject.TabIndex = 3;
            // 
            // checkBoxBody
            // 
            this.checkBoxBody.AutoSize = true;
            this.checkBoxBody.Location = new System.Drawing.Point(12, 70);
            this.checkBoxBody.Name = "checkBoxBody";
            this.checkBoxBody.TabIndex = 4;
            this.checkBoxBody.Text = "Body";
            this.checkBoxBody.UseVisualStyleBackColor = true;
            // 
            // textBoxBody
            // 
            this.textBoxBody.Location = new System.Drawing.Point(150, 68);
            this.textBoxBody.Name = "textBoxBody";
            this.textBoxBody.Size = new System.Drawing.Size(280, 20);
            this.textBoxBody.TabIndex = 5;
            // 
            // checkBoxAssigned
            // 
            this.checkBoxAssigned.AutoSize = true;
            this.checkBoxAssigned.Location = new System.Drawing.Point(12, 98);
            this.checkBoxAssigned.Name = "checkBoxAssigned";
            this.checkBoxAssigned.TabIndex = 6;
            this.checkBoxAssigned.Text = "Assigned";
            this.checkBoxAssigned.UseVisualStyleBackColor = true;
            // 
            // comboBoxAssigned
            // 
            this.comboBoxAssigned.Location = new System.Drawing.Point(150, 96);
            this.comboBoxAssigned.Name = "comboBoxAssigned";
            this.comboBoxAssigned.Size = new System.Drawing.Size(280, 21);
            this.comboBoxAssigned.TabIndex = 7;
            this.comboBoxAssigned.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAssigned.FormattingEnabled = true;
            this.comboBoxAssigned.Items.AddRange(new object[] { "Assigned", "Not assigned" });
            // 
            // checkBoxRecurrence
            // 
            this.checkBoxRecurrence.AutoSize = true;
            this.checkBoxRecurrence.Location = new System.Drawing.Point(12, 126);
            this.checkBoxRecurrence.Name = "checkBoxRecurrence";
            this.checkBoxRecurrence.TabIndex = 8;
            this.checkBoxRecurrence.Text = "Recurrence";
            this.checkBoxRecurrence.UseVisualStyleBackColor = true;
            // 
            // comboBoxRecurrence
            // 
            this.comboBoxRecurrence.Location = new System.Drawing.Point(150, 124);
            this.comboBoxRecurrence.Name = "comboBoxRecurrence";
            this.comboBoxRecurrence.Size = new System.Drawing.Size(280, 21);
            this.comboBoxRecurrence.TabIndex = 9;
            this.comboBoxRecurrence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRecurrence.FormattingEnabled = true;
            this.comboBoxRecurrence.Items.AddRange(new object[] { "Recurring", "Not recurring" });
            // 
            // checkBoxAttachment
            // 
            this.checkBoxAttachment.AutoSize = true;
            this.checkBoxAttachment.Location = new System.Drawing.Point(12, 154);
            this.checkBoxAttachment.Name = "checkBoxAttachment";
            this.checkBoxAttachment.TabIndex = 10;
            this.checkBoxAttachment.Text = "Attachment";
            this.checkBoxAttachment.UseVisualStyleBackColor = true;
            // 
            // comboBoxAttachment
            // 
            this.comboBoxAttachment.Location = new System.Drawing.Point(150, 152);
            this.comboBoxAttachment.Name = "comboBoxAttachment";
            this.comboBoxAttachment.Size = new System.Drawing.Size(280, 21);
            this.comboBoxAttachment.TabIndex = 11;
            this.comboBoxAttachment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAttachment.FormattingEnabled = true;
            this.comboBoxAttachment.Items.AddRange(new object[] { "Has attachment", "No attachment" });
            // 
            // checkBoxDateFrom
            // 
            this.checkBoxDateFrom.AutoSize = true;
            this.checkBoxDateFrom.Location = new System.Drawing.Point(12, 182);
            this.checkBoxDateFrom.Name = "checkBoxDateFrom";
            this.checkBoxDateFrom.TabIndex = 12;
            this.checkBoxDateFrom.Text = "Date from";
            this.checkBoxDateFrom.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerDateFrom
            // 
            this.dateTimePickerDateFrom.Location = new System.Drawing.Point(150, 180);
            this.dateTimePickerDateFrom.Name = "dateTimePickerDateFrom";
            this.dateTimePickerDateFrom.Size = new System.Drawing.Size(120, 20);
            this.dateTimePickerDateFrom.TabIndex = 13;
            this.dateTimePickerDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // checkBoxDateTo
            // 
            this.checkBoxDateTo.AutoSize = true;
            this.checkBoxDateTo.Location = new System.Drawing.Point(280, 182);
            this.checkBoxDateTo.Name = "checkBoxDateTo";
            this.checkBoxDateTo.TabIndex = 14;
            this.checkBoxDateTo.Text = "to";
            this.checkBoxDateTo.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerDateTo
            // 
            this.dateTimePickerDateTo.Location = new System.Drawing.Point(330, 180);
            this.dateTimePickerDateTo.Name = "dateTimePickerDateTo";
            this.dateTimePickerDateTo.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerDateTo.TabIndex = 15;
            this.dateTimePickerDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // checkBoxStartFrom
            // 
            this.checkBoxStartFrom.AutoSize = true;
            this.checkBoxStartFrom.Location = new System.Drawing.Point(12, 210);
            this.checkBoxStartFrom.Name = "checkBoxStartFrom";
            this.checkBoxStartFrom.TabIndex = 16;
            this.checkBoxStartFrom.Text = "Start from";
            this.checkBoxStartFrom.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerStartFrom
            // 
            this.dateTimePickerStartFrom.Location = new System.Drawing.Point(150, 208);
            this.dateTimePickerStartFrom.Name = "dateTimePickerStartFrom";
            this.dateTimePickerStartFrom.Size = new System.Drawing.Size(120, 20);
            this.dateTimePickerStartFrom.TabIndex = 17;
            this.dateTimePickerStartFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // checkBoxStartTo
            // 
            this.checkBoxStartTo.AutoSize = true;
            this.checkBoxStartTo.Location = new System.Drawing.Point(280, 210);
            this.checkBoxStartTo.Name = "checkBoxStartTo";
            this.checkBoxStartTo.TabIndex = 18;
            this.checkBoxStartTo.Text = "to";
            this.checkBoxStartTo.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerStartTo
            // 
            this.dateTimePickerStartTo.Location = new System.Drawing.Point(330, 208);
            this.dateTimePickerStartTo.Name = "dateTimePickerStartTo";
            this.dateTimePickerStartTo.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerStartTo.TabIndex = 19;
            this.dateTimePickerStartTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // checkBoxEndFrom
            // 
            this.checkBoxEndFrom.AutoSize = true;
            this.checkBoxEndFrom.Location = new System.Drawing.Point(12, 238);
            this.checkBoxEndFrom.Name = "checkBoxEndFrom";
            this.checkBoxEndFrom.TabIndex = 20;
            this.checkBoxEndFrom.Text = "Due from";
            this.checkBoxEndFrom.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerEndFrom
            // 
            this.dateTimePickerEndFrom.Location = new System.Drawing.Point(150, 236);
            this.dateTimePickerEndFrom.Name = "dateTimePickerEndFrom";
            this.dateTimePickerEndFrom.Size = new System.Drawing.Size(120, 20);
            this.dateTimePickerEndFrom.TabIndex = 21;
            this.dateTimePickerEndFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // checkBoxEndTo
            // 
            this.checkBoxEndTo.AutoSize = true;
            this.checkBoxEndTo.Location = new System.Drawing.Point(280, 238);
            this.checkBoxEndTo.Name = "checkBoxEndTo";
            this.checkBoxEndTo.TabIndex = 22;
            this.checkBoxEndTo.Text = "to";
            this.checkBoxEndTo.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerEndTo
            // 
            this.dateTimePickerEndTo.Location = new System.Drawing.Point(330, 236);
            this.dateTimePickerEndTo.Name = "dateTimePickerEndTo";
            this.dateTimePickerEndTo.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerEndTo.TabIndex = 23;
            this.dateTimePickerEndTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // buttonFilter
            // 
            this.buttonFilter.Location = new System.Drawing.Point(193, 272);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(75, 25);
            this.buttonFilter.TabIndex = 24;
            this.buttonFilter.Text = "Apply";
            this.buttonFilter.UseVisualStyleBackColor = true;
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(274, 272);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 25);
            this.buttonReset.TabIndex = 25;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Enabled = false;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(355, 272);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 26;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FilterTaskItem
            // 
            this.AcceptButton = this.buttonFilter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(442, 309);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonFilter);
            this.Controls.Add(this.dateTimePickerEndTo);
            this.Controls.Add(this.checkBoxEndTo);
            this.Controls.Add(this.dateTimePickerEndFrom);
            this.Controls.Add(this.checkBoxEndFrom);
            this.Controls.Add(this.dateTimePickerStartTo);
            this.Controls.Add(this.checkBoxStartTo);
            this.Controls.Add(this.dateTimePickerStartFrom);
            this.Controls.Add(this.checkBoxStartFrom);
            this.Controls.Add(this.dateTimePickerDateTo);
            this.Controls.Add(this.checkBoxDateTo);
            this.Controls.Add(this.dateTimePickerDateFrom);
            this.Controls.Add(this.checkBoxDateFrom);
            this.Controls.Add(this.comboBoxAttachment);
            this.Controls.Add(this.checkBoxAttachment);
            this.Controls.Add(this.comboBoxRecurrence);
            this.Controls.Add(this.checkBoxRecurrence);
            this.Controls.Add(this.comboBoxAssigned);
            this.Controls.Add(this.checkBoxAssigned);
            this.Controls.Add(this.textBoxBody);
            this.Controls.Add(this.checkBoxBody);
            this.Controls.Add(this.textBoxSubject);
            this.Controls.Add(this.checkBoxSubject);
            this.Controls.Add(this.textBoxOwner);
            this.Controls.Add(this.checkBoxOwner);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterTaskItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Tasks";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(Program.funToReleaseOwner);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxOwner;
        private System.Windows.Forms.TextBox textBoxOwner;
        private System.Windows.Forms.CheckBox checkBoxSubject;
        private System.Windows.Forms.TextBox textBoxSubject;
        private System.Windows.Forms.CheckBox checkBoxBody;
        private System.Windows.Forms.TextBox textBoxBody;
        private System.Windows.Forms.CheckBox checkBoxAssigned;
        private System.Windows.Forms.ComboBox comboBoxAssigned;
        private System.Windows.Forms.CheckBox checkBoxRecurrence;
        private System.Windows.Forms.ComboBox comboBoxRecurrence;
        private System.Windows.Forms.CheckBox checkBoxAttachment;
        private System.Windows.Forms.ComboBox comboBoxAttachment;
        private System.Windows.Forms.CheckBox checkBoxDateFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateFrom;
        private System.Windows.Forms.CheckBox checkBoxDateTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerDateTo;
        private System.Windows.Forms.CheckBox checkBoxStartFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartFrom;
        private System.Windows.Forms.CheckBox checkBoxStartTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartTo;
        private System.Windows.Forms.CheckBox checkBoxEndFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerEndFrom;
        private System.Windows.Forms.CheckBox checkBoxEndTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerEndTo;
        private System.Windows.Forms.Button buttonFilter;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonCancel;
    }
}
