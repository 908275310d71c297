/*
 * Holds the export options as static fields shared across the export form, saves the selected grid
 * rows to a JSON temp file, and lays out the progress dialog. Closing the form is blocked until
 * the first button reads "Done". Before that, the user is asked whether to stop, and a yes only
 * raises the shared m_bool flag while the dialog stays open. After "Done", closing disposes the
 * two m_PS objects.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using Aspose.Cells;
using Aspose.Words;
using Aspose.Words.Loading;
using System.Runtime.InteropServices.ComTypes;
using Text = System.Text;
using System.Web;
using Aspose.Email.Mapi;
using Aspose.Slides;
using Aspose.Slides.Export;
using Aspose.Imaging;
using Image = System.Drawing.Image;
using Aspose.Imaging.ImageOptions;
using System.Text.Json;

namespace RenbeRix

{
    public partial class Export_Operation_Selected : Form
    {

       


        #region "constructor and flags and veriable

        /// <summary>
        /// Static option flags and lists are shared by every instance and keep their values between
        /// exports until they are set again.
        /// </summary>
        public static bool m_BoolExclude = false;
        public static bool m_BoolEmbeddAttachment = false, m_BoolAttachmentAsPDF = false;
        public static bool m_BoolSaveAsICS = false;
        public static bool m_BoolSaveItemSeparately = false;
        public static bool m_BoolSaveAsVCF = false;
        public static System.Collections.Generic.List<string> EAContact = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EACalendar = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EATask = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EAFrom = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EATo = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EABCC = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EACC = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EAMH = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EAMB = new System.Collections.Generic.List<string>();
        public static System.Collections.Generic.List<string> EAJornal = new System.Collections.Generic.List<string>();

        public static bool m_BoolFilterTo = false, m_BoolFilterFrom = false;
        /// <summary>
        /// DateTime.Now is read once, when the type is first initialized, so both dates start at
        /// that moment and not at each export.
        /// </summary>
        public static DateTime m_DateFilterFrom = DateTime.Now, m_DateFilterTo = DateTime.Now;
        public static bool m_BoolLogReport = false;
        public static int m_FileNamingIndex = 0, m_FileEmailClient = 0;
        public static int m_FileSplitAt = 0;
        public static bool m_BoolEmptyFolder = false, m_BoolSplitPST = false;
        /// <summary>
        /// m_BoolJournal has no initializer and so starts as the default false, like its
        /// neighbours.
        /// </summary>
        public static bool m_BoolSaveAttachment = false, m_BoolContact = false, m_BoolJournal, m_BoolCalendar = false, m_BoolTask = false, m_BoolTo = false, m_BoolCC = false, m_BoolBCC = false, m_BoolFrom = false, m_BoolMB = false, m_BoolMH = false, m_BoolMail = false;
        public static bool m_bool = false;
        public static bool m_boolWithoutExtension = false;
        /// <summary>
        /// These paths are built once from the application base directory and point into its
        /// Outlook subfolder; the files are overwritten, not appended.
        /// </summary>
        public static readonly string m_StrExportRequiredParameters = AppDomain.CurrentDomain.BaseDirectory + @"\Outlook\ExportRequiredParameters.tmp";
        public static readonly string m_ExportRows = AppDomain.CurrentDomain.BaseDirectory + @"\Outlook\ExportRows.tmp";
        public static readonly string m_ExportPstNode = AppDomain.CurrentDomain.BaseDirectory + @"\Outlook\ExportToPst.tmp";
        public static string m_LastCreatedPST = "";

        public static List<int> emailAddressesCounter = new List<int>();

        # region "Backup Imp Info"

        void funToSetExportDataGridRow()
        {
            try
            {
                // Each selected row's Tag is cast to string. A Tag of another type throws, the
                // empty catch swallows it, and no file is written; a null Tag is serialized as
                // JSON null.
                List<string> dels_Value = new List<string>();
                foreach (DataGridViewRow dr in Kernel_Email_Converter.m_DGV_Selected)
                {
                    dels_Value.Add((string)dr.Tag);
                }

                var options = new JsonSerializerOptions { WriteIndented = true };
                // The output is an indented JSON array of strings, in the order of m_DGV_Selected;
                // for example, two rows give a two-element array.
                string jsonString = JsonSerializer.Serialize(dels_Value, options);

                // If the Outlook folder does not exist, this write throws and the failure is
                // silently ignored.
                System.IO.File.WriteAllText(m_ExportRows, jsonString);

            }
            catch (Exception ex)
            {                
            }
        }


        # endregion

        #endregion

        #region "LoadCompnents"

        private void Export_Operation_Selected_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The button text is the state test: "Cancel" while the export runs, "Done" once
                // it has finished.
                if (this.button1.Text != "Done")
                {
                    // The close is cancelled before the question and stays cancelled whatever the
                    // answer, so the dialog closes only after "Done".
                    e.Cancel = true;
                    DialogResult dg = DialogResult.Abort;
                    // The message box runs through objTop.Invoke so that it shows on objTop's
                    // thread with objTop as owner; dg is captured and read after Invoke returns.
                    objTop.Invoke(new System.Action(() =>
                    {
                        dg = MessageBox.Show(this.objTop, "Do you want to stop the data export?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }));

                    if (dg == DialogResult.Yes)
                    {
                        // Answering yes only sets the shared stop flag; the form itself remains
                        // open.
                        Export_Operation_Selected.m_bool = true;
                       
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // The two m_PS objects are disposed only on the "Done" path, with null checks
                    // for objects that were never created.
                    if (m_PS != null)
                        m_PS.Dispose();
                    if (m_PSDes != null)
                        m_PSDes.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The full message and stack trace always go to the internal log, while the outer
                // report gets only the message, and only when m_BoolLogReport is set.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n");
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Open button starts disabled, and the Cancel button's text is the value that
        /// FormClosing checks against "Done".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Export_Operation_Selected));
            this.labelMigratingFolder = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMigratingFolder
            // 
            this.labelMigratingFolder.Location = new System.Drawing.Point(13, 13);
            this.labelMigratingFolder.Name = "labelMigratingFolder";
            this.labelMigratingFolder.Size = new System.Drawing.Size(413, 13);
            this.labelMigratingFolder.TabIndex = 13;
            this.labelMigratingFolder.Text = "Exporting Folder";
            this.labelMigratingFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(220, 84);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(413, 19);
            this.label1.TabIndex = 11;
            this.label1.Text = "Please wait, process is ongoing";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(13, 35);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(413, 23);
            this.progressBar1.TabIndex = 10;
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(138, 84);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 14;
            this.button2.Text = "Open";
            this.toolTip1.SetToolTip(this.button2, "Open destination folder");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // Export_Operation_Selected
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 120);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.labelMigratingFolder);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Export_Operation_Selected";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Status";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Export_Operation_Selected_FormClosing);
            this.Load += new System.EventHandler(this.Export_Operation_Selected_Load);
            this.ResumeLayout(false);

        }

        # endregion
    }
}
