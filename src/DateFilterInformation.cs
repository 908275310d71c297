/*
 * Runs a borderless dialog where the user picks an optional start date and an optional end date,
 * each switched on by its own check box, and reads back a sentence describing the resulting
 * filter. The check box handlers and the picker handlers share one rule: both boxes checked gives
 * a range, only From gives "after", only To gives "before", and neither gives a prompt. Each
 * picker also bounds the other, so the start can't pass the end. Dragging the blue header moves
 * the window, but a move is refused when the pointer would come within 10 pixels of the taskbar
 * edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
	public class DateFilterInformation : Form
	{
		/// <summary>
		/// Screen edge that GetTaskBarLocation infers the taskbar is on.
		/// </summary>
		private enum TaskBarLocation
		{
			TOP,
			BOTTOM,
			LEFT,
			RIGHT
		}

		/// <summary>
		/// Set on header mouse-down and cleared on mouse-up; MouseMove drags only while it is true.
		/// </summary>
		private bool m_mouseDown;

		/// <summary>
		/// Pointer position inside the header at mouse-down, subtracted on each move so the grabbed
		/// point stays under the cursor.
		/// </summary>
		private Point m_lastLocation;

		private IContainer components;

		private CheckBox checkBoxSTDATE;

		private CheckBox checkBoxSFDATE;

		private DateTimePicker dateTimePickerSTDATE;

		private DateTimePicker dateTimePickerSFDATE;

		private Panel panel4;

		private Panel panel7;

		private Panel panelHeader;

		private Button buttonCross;

		private Label label1;

		private Label label2;

		private Label labelInfo;

		/// <summary>
		/// Each prefix ends with an open "[ ", and the handlers append the date and the closing "
		/// ]".
		/// </summary>
		private string strBefore = "Process data items before the selected date :\r\n[ ";

		private string strAfter = "Process data items after the selected date :\r\n[ ";

		private string strbetween = "Process data items within the selected date range :\r\n[ ";

		private ToolTip toolTip1;

		public DateFilterInformation()
		{
			InitializeComponent();
			try
			{
				int num = base.ClientSize.Height;
				// The default range is the last seven days: the end is today and the start is
				// seven days earlier.
				dateTimePickerSTDATE.Value = DateTime.Now;
				dateTimePickerSFDATE.Value = DateTime.Now.AddDays(-7.0);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Enables or disables the start picker, then rebuilds labelInfo from both boxes. For
		/// example, with From set to 3/1/2024 and To unchecked, the label reads the "after" prefix
		/// followed by "3/1/2024 ]", in the culture's short date format.
		/// </summary>
		private void checkBoxSFDATE_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxSFDATE.Checked)
			{
				dateTimePickerSFDATE.Enabled = true;
				if (checkBoxSTDATE.Checked)
				{
					string text = strbetween + dateTimePickerSFDATE.Value.ToShortDateString() + " ] and [ " + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text;
				}
				else
				{
					string text2 = strAfter + dateTimePickerSFDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text2;
				}
			}
			else
			{
				dateTimePickerSFDATE.Enabled = false;
				if (checkBoxSTDATE.Checked)
				{
					string text3 = strBefore + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text3;
				}
				else
				{
					string text4 = "Please use the date filter to process the data for a selective date range.";
					labelInfo.Text = text4;
				}
			}
		}

		/// <summary>
		/// Mirrors the From handler for the end picker; the four label texts are the same.
		/// </summary>
		private void checkBoxSTDATE_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxSTDATE.Checked)
			{
				dateTimePickerSTDATE.Enabled = true;
				if (checkBoxSFDATE.Checked)
				{
					string text = strbetween + dateTimePickerSFDATE.Value.ToShortDateString() + " ] and [ " + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text;
				}
				else
				{
					string text2 = strBefore + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text2;
				}
			}
			else
			{
				dateTimePickerSTDATE.Enabled = false;
				if (checkBoxSFDATE.Checked)
				{
					string text3 = strAfter + dateTimePickerSFDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text3;
				}
				else
				{
					string text4 = "Please use the date filter to process the data for a selective date range.";
					labelInfo.Text = text4;
				}
			}
		}

		/// <summary>
		/// Equal working-area and screen widths mean a horizontal taskbar: TOP if the working area
		/// starts below 0, otherwise BOTTOM. Unequal widths give LEFT or RIGHT. On 1920x1080 with a
		/// working area of 1920x1040 at top 0, the result is BOTTOM. With no visible taskbar the
		/// result is also BOTTOM.
		/// </summary>
		private TaskBarLocation GetTaskBarLocation()
		{
			TaskBarLocation taskBarLocation = TaskBarLocation.BOTTOM;
			if (Screen.PrimaryScreen.WorkingArea.Width == Screen.PrimaryScreen.Bounds.Width)
			{
				if (Screen.PrimaryScreen.WorkingArea.Top > 0)
				{
					taskBarLocation = TaskBarLocation.TOP;
				}
			}
			else if (Screen.PrimaryScreen.WorkingArea.Left > 0)
			{
				taskBarLocation = TaskBarLocation.LEFT;
			}
			else
			{
				taskBarLocation = TaskBarLocation.RIGHT;
			}
			return taskBarLocation;
		}

		private void panelHeader_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				if (m_mouseDown)
				{
					TaskBarLocation taskBarLocation = GetTaskBarLocation();
					if (taskBarLocation == TaskBarLocation.TOP)
					{
						// Taskbar height, for example 1080 - 1040 = 40, so the form moves only
						// while the pointer's screen Y is above 50.
						int num = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
						if (base.Location.Y + e.Y > num + 10)
						{
							// The new location is the old location plus the pointer's offset from
							// the grab point.
							base.Location = new Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
						}
					}
					else if (taskBarLocation == TaskBarLocation.BOTTOM)
					{
						int num2 = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;
						// With the same 40-pixel taskbar at the bottom, a move is allowed only
						// while the pointer's Y is below 1080 - 50 = 1030.
						if (base.Location.Y + e.Y < Screen.PrimaryScreen.Bounds.Height - (num2 + 10))
						{
							base.Location = new Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
						}
					}
					else if (taskBarLocation == TaskBarLocation.LEFT)
					{
						// The left and right cases apply the same 10-pixel margin horizontally,
						// using the taskbar's width.
						int num3 = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
						if (base.Location.X + e.X > num3 + 10)
						{
							base.Location = new Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
						}
					}
					else
					{
						int num4 = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;
						if (base.Location.X + e.X < Screen.PrimaryScreen.Bounds.Width - (num4 + 10))
						{
							base.Location = new Point(base.Location.X - m_lastLocation.X + e.X, base.Location.Y - m_lastLocation.Y + e.Y);
						}
					}
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		private void panelHeader_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				m_mouseDown = false;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, base.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void panelHeader_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				m_mouseDown = true;
				m_lastLocation = e.Location;
				// Restores the default cursor if the SizeAll cursor was showing when the drag
				// began.
				if (base.Cursor == Cursors.SizeAll)
				{
					base.Cursor = Cursors.Default;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		private void buttonCross_Click(object sender, EventArgs e)
		{
			// Disposing destroys the window and, through the override below, the components
			// container.
			Dispose();
		}

		private void dateTimePickerSFDATE_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// The start date becomes the end picker's minimum. If this throws, the catch skips
				// the label refresh.
				dateTimePickerSTDATE.MinDate = dateTimePickerSFDATE.Value;
				if (checkBoxSFDATE.Checked)
				{
					if (checkBoxSTDATE.Checked)
					{
						string text = strbetween + dateTimePickerSFDATE.Value.ToShortDateString() + " ] and [ " + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
						labelInfo.Text = text;
					}
					else
					{
						string text2 = strAfter + dateTimePickerSFDATE.Value.ToShortDateString() + " ]";
						labelInfo.Text = text2;
					}
				}
				else if (checkBoxSTDATE.Checked)
				{
					string text3 = strBefore + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text3;
				}
				else
				{
					string text4 = "Please use the date filter to process the data for a selective date range.";
					labelInfo.Text = text4;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		private void dateTimePickerSTDATE_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// The end date becomes the start picker's maximum, keeping the start on or before
				// the end.
				dateTimePickerSFDATE.MaxDate = dateTimePickerSTDATE.Value;
				if (checkBoxSFDATE.Checked)
				{
					if (checkBoxSTDATE.Checked)
					{
						string text = strbetween + dateTimePickerSFDATE.Value.ToShortDateString() + " ] and [ " + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
						labelInfo.Text = text;
					}
					else
					{
						string text2 = strAfter + dateTimePickerSFDATE.Value.ToShortDateString() + " ]";
						labelInfo.Text = text2;
					}
				}
				else if (checkBoxSTDATE.Checked)
				{
					string text3 = strBefore + dateTimePickerSTDATE.Value.ToShortDateString() + " ]";
					labelInfo.Text = text3;
				}
				else
				{
					string text4 = "Please use the date filter to process the data for a selective date range.";
					labelInfo.Text = text4;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		private void DateFilterInformation_Load(object sender, EventArgs e)
		{
			try
			{
				// When the client area is shorter than the designed 212 pixels, scrolling is
				// turned on with the full 491x212 layout as its minimum, and the view starts at
				// the top-left.
				if (base.ClientSize.Height < 212)
				{
					base.AutoScroll = true;
					base.AutoScrollMinSize = new Size(491, 212);
					base.VerticalScroll.Value = 0;
					base.HorizontalScroll.Value = 0;
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		private void DateFilterInformation_Activated(object sender, EventArgs e)
		{
			try
			{
				// Runs on every activation and resets the header title from CForLaunchUp. Only the
				// label width differs: 220 when m_bFreeVersion is set, otherwise 192.
				if (CForLaunchUp.m_bFreeVersion)
				{
					label1.Text = CForLaunchUp.m_Universal_Name;
					label1.Size = new Size(220, 17);
				}
				else
				{
					label1.Text = CForLaunchUp.m_Universal_Name;
					label1.Size = new Size(192, 17);
				}
			}
			catch (Exception ex)
			{
				string message = ex.Message;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Frees the components container, which owns toolTip1, only on an explicit dispose.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each picker's ValueChanged handler is attached after its initial Value is assigned, so
		/// those assignments don't run the handlers. Both pickers start disabled and both boxes
		/// unchecked, which matches the prompt text that labelInfo starts with.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(RenbeRix.DateFilterInformation));
			this.checkBoxSTDATE = new System.Windows.Forms.CheckBox();
			this.checkBoxSFDATE = new System.Windows.Forms.CheckBox();
			this.dateTimePickerSTDATE = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerSFDATE = new System.Windows.Forms.DateTimePicker();
			this.panel4 = new System.Windows.Forms.Panel();
			this.labelInfo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panelHeader = new System.Windows.Forms.Panel();
			this.buttonCross = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.panel7 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel4.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.panel7.SuspendLayout();
			base.SuspendLayout();
			this.checkBoxSTDATE.Location = new System.Drawing.Point(249, 6);
			this.checkBoxSTDATE.Name = "checkBoxSTDATE";
			this.checkBoxSTDATE.Size = new System.Drawing.Size(43, 17);
			this.checkBoxSTDATE.TabIndex = 30;
			this.checkBoxSTDATE.Text = "To:";
			this.checkBoxSTDATE.UseVisualStyleBackColor = true;
			this.checkBoxSTDATE.CheckedChanged += new System.EventHandler(checkBoxSTDATE_CheckedChanged);
			this.checkBoxSFDATE.Location = new System.Drawing.Point(16, 6);
			this.checkBoxSFDATE.Name = "checkBoxSFDATE";
			this.checkBoxSFDATE.Size = new System.Drawing.Size(58, 17);
			this.checkBoxSFDATE.TabIndex = 29;
			this.checkBoxSFDATE.Text = "From :";
			this.checkBoxSFDATE.UseVisualStyleBackColor = true;
			this.checkBoxSFDATE.CheckedChanged += new System.EventHandler(checkBoxSFDATE_CheckedChanged);
			this.dateTimePickerSTDATE.Enabled = false;
			this.dateTimePickerSTDATE.Location = new System.Drawing.Point(292, 4);
			this.dateTimePickerSTDATE.Name = "dateTimePickerSTDATE";
			this.dateTimePickerSTDATE.Size = new System.Drawing.Size(131, 20);
			this.dateTimePickerSTDATE.TabIndex = 28;
			this.dateTimePickerSTDATE.Value = new System.DateTime(2024, 12, 16, 0, 0, 0, 0);
			this.dateTimePickerSTDATE.ValueChanged += new System.EventHandler(dateTimePickerSTDATE_ValueChanged);
			this.dateTimePickerSFDATE.Enabled = false;
			this.dateTimePickerSFDATE.Location = new System.Drawing.Point(75, 4);
			this.dateTimePickerSFDATE.Name = "dateTimePickerSFDATE";
			this.dateTimePickerSFDATE.Size = new System.Drawing.Size(131, 20);
			this.dateTimePickerSFDATE.TabIndex = 27;
			this.dateTimePickerSFDATE.Value = new System.DateTime(2024, 12, 16, 13, 23, 42, 0);
			this.dateTimePickerSFDATE.ValueChanged += new System.EventHandler(dateTimePickerSFDATE_ValueChanged);
			this.panel4.BackColor = System.Drawing.Color.White;
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.labelInfo);
			this.panel4.Controls.Add(this.label2);
			this.panel4.Controls.Add(this.panelHeader);
			this.panel4.Controls.Add(this.panel7);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(491, 212);
			this.panel4.TabIndex = 37;
			this.labelInfo.Font = new System.Drawing.Font("Microsoft JhengHei", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.labelInfo.ForeColor = System.Drawing.Color.FromArgb(16, 110, 190);
			this.labelInfo.Location = new System.Drawing.Point(23, 94);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(443, 94);
			this.labelInfo.TabIndex = 43;
			this.labelInfo.Text = "Please use the date filter to process the data for a selective date range.";
			this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label2.Location = new System.Drawing.Point(18, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(84, 13);
			this.label2.TabIndex = 42;
			this.label2.Text = "Choose Date:";
			this.panelHeader.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
			this.panelHeader.Controls.Add(this.buttonCross);
			this.panelHeader.Controls.Add(this.label1);
			this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHeader.ForeColor = System.Drawing.Color.White;
			this.panelHeader.Location = new System.Drawing.Point(0, 0);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(489, 34);
			this.panelHeader.TabIndex = 41;
			this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(panelHeader_MouseDown);
			this.panelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(panelHeader_MouseMove);
			this.panelHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(panelHeader_MouseUp);
			this.buttonCross.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.buttonCross.BackColor = System.Drawing.Color.FromArgb(16, 110, 190);
			this.buttonCross.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(16, 110, 190);
			this.buttonCross.FlatAppearance.BorderSize = 0;
			this.buttonCross.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
			this.buttonCross.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCross.Font = new System.Drawing.Font("Segoe UI Symbol", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.buttonCross.Location = new System.Drawing.Point(443, -1);
			this.buttonCross.Name = "buttonCross";
			this.buttonCross.Size = new System.Drawing.Size(46, 34);
			this.buttonCross.TabIndex = 3;
			this.buttonCross.Text = "⨯";
			this.toolTip1.SetToolTip(this.buttonCross, "Close");
			this.buttonCross.UseVisualStyleBackColor = false;
			this.buttonCross.Click += new System.EventHandler(buttonCross_Click);
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Image = (System.Drawing.Image)componentResourceManager.GetObject("label1.Image");
			this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Location = new System.Drawing.Point(7, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Obveza Free PST Converter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel7.Controls.Add(this.checkBoxSFDATE);
			this.panel7.Controls.Add(this.dateTimePickerSFDATE);
			this.panel7.Controls.Add(this.checkBoxSTDATE);
			this.panel7.Controls.Add(this.dateTimePickerSTDATE);
			this.panel7.Location = new System.Drawing.Point(21, 61);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(445, 31);
			this.panel7.TabIndex = 10;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(491, 212);
			base.ControlBox = false;
			base.Controls.Add(this.panel4);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "DateFilterInformation";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Filter Options:";
			base.Activated += new System.EventHandler(DateFilterInformation_Activated);
			base.Load += new System.EventHandler(DateFilterInformation_Load);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
