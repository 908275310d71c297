namespace RenbeRix
{
    partial class PreviewCustomRange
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
            this.labelCount = new System.Windows.Forms.Label();
            this.radioButtonRange = new System.Windows.Forms.RadioButton();
            this.numericUpDownFrom = new System.Windows.Forms.NumericUpDown();
            this.labelTo = new System.Windows.Forms.Label();
            this.numericUpDownTo = new System.Windows.Forms.NumericUpDown();
            this.radioButtonBucketSize = new System.Windows.Forms.RadioButton();
            this.numericUpDownBucketSize = new System.Windows.Forms.NumericUpDown();
            this.radioButtonBucket = new System.Windows.Forms.RadioButton();
            this.numericUpDownBucket = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBucketSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBucket)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCount
            // 
            this.labelCount.Location = new System.Drawing.Point(12, 12);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(300, 20);
            this.labelCount.TabIndex = 0;
            this.labelCount.Text = "Items in folder: 0";
            // 
            // radioButtonRange
            // 
            this.radioButtonRange.AutoSize = true;
            this.radioButtonRange.Location = new System.Drawing.Point(12, 40);
            this.radioButtonRange.Name = "radioButtonRange";
            this.radioButtonRange.TabIndex = 1;
            this.radioButtonRange.Text = "Items from";
            this.radioButtonRange.UseVisualStyleBackColor = true;
            this.radioButtonRange.Checked = true;
            // 
            // numericUpDownFrom
            // 
            this.numericUpDownFrom.Location = new System.Drawing.Point(110, 38);
            this.numericUpDownFrom.Name = "numericUpDownFrom";
            this.numericUpDownFrom.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownFrom.TabIndex = 2;
            this.numericUpDownFrom.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownFrom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // labelTo
            // 
            this.labelTo.Location = new System.Drawing.Point(196, 40);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(30, 20);
            this.labelTo.TabIndex = 3;
            this.labelTo.Text = "to";
            // 
            // numericUpDownTo
            // 
            this.numericUpDownTo.Location = new System.Drawing.Point(232, 38);
            this.numericUpDownTo.Name = "numericUpDownTo";
            this.numericUpDownTo.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownTo.TabIndex = 4;
            this.numericUpDownTo.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownTo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // radioButtonBucketSize
            // 
            this.radioButtonBucketSize.AutoSize = true;
            this.radioButtonBucketSize.Location = new System.Drawing.Point(12, 70);
            this.radioButtonBucketSize.Name = "radioButtonBucketSize";
            this.radioButtonBucketSize.TabIndex = 5;
            this.radioButtonBucketSize.Text = "Items a page";
            this.radioButtonBucketSize.UseVisualStyleBackColor = true;
            // 
            // numericUpDownBucketSize
            // 
            this.numericUpDownBucketSize.Location = new System.Drawing.Point(110, 68);
            this.numericUpDownBucketSize.Name = "numericUpDownBucketSize";
            this.numericUpDownBucketSize.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownBucketSize.TabIndex = 6;
            this.numericUpDownBucketSize.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDownBucketSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBucketSize.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // radioButtonBucket
            // 
            this.radioButtonBucket.AutoSize = true;
            this.radioButtonBucket.Location = new System.Drawing.Point(12, 100);
            this.radioButtonBucket.Name = "radioButtonBucket";
            this.radioButtonBucket.TabIndex = 7;
            this.radioButtonBucket.Text = "Page";
            this.radioButtonBucket.UseVisualStyleBackColor = true;
            // 
            // numericUpDownBucket
            // 
            this.numericUpDownBucket.Location = new System.Drawing.Point(110, 98);
            this.numericUpDownBucket.Name = "numericUpDownBucket";
            this.numericUpDownBucket.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownBucket.TabIndex = 8;
            this.numericUpDownBucket.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBucket.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(156, 134);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(237, 134);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // PreviewCustomRange
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 171);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.numericUpDownBucket);
            this.Controls.Add(this.radioButtonBucket);
            this.Controls.Add(this.numericUpDownBucketSize);
            this.Controls.Add(this.radioButtonBucketSize);
            this.Controls.Add(this.numericUpDownTo);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.numericUpDownFrom);
            this.Controls.Add(this.radioButtonRange);
            this.Controls.Add(this.labelCount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewCustomRange";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Custom Range";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(Program.funToReleaseOwner);
            this.Load += new System.EventHandler(this.PreviewCustomRange_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBucketSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBucket)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelCount;
        private System.Windows.Forms.RadioButton radioButtonRange;
        private System.Windows.Forms.NumericUpDown numericUpDownFrom;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.NumericUpDown numericUpDownTo;
        private System.Windows.Forms.RadioButton radioButtonBucketSize;
        private System.Windows.Forms.NumericUpDown numericUpDownBucketSize;
        private System.Windows.Forms.RadioButton radioButtonBucket;
        private System.Windows.Forms.NumericUpDown numericUpDownBucket;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
