/*
 * Writes one Outlook MSG item into a spreadsheet and saves it as its own JSON, XLSX or CSV file,
 * and also holds the status window's layout and disposal code. The item's MessageClass prefix
 * picks a branch: contact, distribution list, appointment or schedule, task, or plain email. Each
 * branch gets a prepared workbook from its own initialize helper, converts the item into row
 * values with a matching helper, and writes them after the sheet's last used row. It then adds an
 * attachment-name column and saves in the format chosen by Kernel_Email_Converter.m_Choosed.
 * Errors are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Aspose.Cells;
using Aspose.Email.Mapi;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {

        /// <summary>
        /// Exports a single item to its own output file. Only the "MSG" Type is handled; any other
        /// value returns without writing anything. myFile is a by-value string, so the extension
        /// and path changes made here never reach the caller.
        /// </summary>
        public void funToExportInCsvSep(dynamic item, string Type, string myFile, List<string> strListAttachment, string strAttachmentPath)
        {
            // Every failure, including a bad cast or a failed save, ends in the catch below, so a
            // caller looping over many items keeps going after one bad item.
            try
            {
                if (Type == "MSG")
                {
                    MapiMessage mapiMsg = (MapiMessage)item;

                    // StartsWith with OrdinalIgnoreCase matches any class that begins with the
                    // prefix, so "IPM.Contact" and longer classes starting with it both land here.
                    // The null check sends items without a class to the email branch.
                    if (mapiMsg.MessageClass != null && mapiMsg.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
                    {
                        var mailMsg = mapiMsg.ToMapiMessageItem();
                        // ToMapiMessageItem returns a general item type. If it is not a contact,
                        // this cast throws InvalidCastException, which the outer catch logs.
                        MapiContact mapiContact = (MapiContact)mailMsg;
                        // strAttachmentPath is handed to the initializer, which supplies the
                        // workbook that receives the row.
                        Workbook Contact_workbook = funToSaveContactAsCSVInitialize(strAttachmentPath);

                        // Turning off Aspose.Cells' Excel limit checks lets long cell text and
                        // large sheets be written without errors.
                        Contact_workbook.Settings.CheckExcelRestriction = false;             // removing all rows and columns limitation

                        if (Contact_workbook != null)
                        {
                            Worksheet Contact_worksheet = Contact_workbook.Worksheets[0];


                            // The helper returns one string per column. Their order sets the
                            // column order, starting at column 0.
                            List<string> mailDetailsToExport = funToSaveContactAsCSVReturnRow(mapiContact);

                            int InUseRow = 0;
                            // Appends below any existing data. If only a header sits in row 0,
                            // MaxDataRow is 0 and the item goes to row 1. Aspose.Cells reports -1
                            // for a sheet with no data, which gives row 0.
                            InUseRow = Contact_worksheet.Cells.MaxDataRow + 1;

                            // Column index equals list index, so 20 values fill columns 0 to 19.
                            for (int col = 0; col < mailDetailsToExport.Count; col++)
                            {
                                Contact_worksheet.Cells[InUseRow, col].PutValue(mailDetailsToExport[col]);
                            }

                            // The attachment text always goes in the column right after the last
                            // value. With 20 values that is column 20.
                            if (m_BoolSaveAttachment)
                            {
                                // When attachments are being saved, the caller's list
                                // strListAttachment is used, joined with "; ". For example,
                                // ["a.pdf", "b.png"] becomes "a.pdf; b.png".
                                Contact_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", strListAttachment));
                            }
                            else
                            {
                                // When attachments are not being saved, the names are read from
                                // the item itself through FunToReturnAttachmentNameCSV, with
                                // argument 1.
                                List<string> newList_Attachment = FunToReturnAttachmentNameCSV(item, 1);
                                Contact_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", newList_Attachment));
                            }


                            // m_Choosed is shared state that picks the output format for every
                            // branch. "JSON_SEP" and "XLSX_SEP" are matched exactly, and any other
                            // value falls through to CSV.
                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                // Only the extension changes, so "report.msg" becomes
                                // "report.json". The result of FunToReturnAcceptedPath on the next
                                // line is the path actually written.
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                Contact_workbook.Save(myFile, Aspose.Cells.SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                // XLSX output goes through funToTrimExcelCellStringAndSave instead
                                // of a direct Save, so cell text passes through that helper before
                                // the file is written.
                                funToTrimExcelCellStringAndSave(Contact_workbook, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                // The CSV is written as UTF-8 with a comma between cell values.
                                // The same three settings are repeated in every branch.
                                TxtSaveOptions csvSaveOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.CommaSeparated);  // Taking Result in CSV File
                                csvSaveOptions.Encoding = System.Text.Encoding.UTF8;                  // Cell Values Encoding
                                csvSaveOptions.Separator = Char.Parse(",");                           // Cell Value Seperator
                                Contact_workbook.Save(myFile, csvSaveOptions);
                            }

                        }

                    }
                    else if (mapiMsg.MessageClass != null && mapiMsg.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                    {
                        var mailMsg = mapiMsg.ToMapiMessageItem();
                        // Same pattern as the contact branch, but a distribution list can produce
                        // several rows.
                        MapiDistributionList mapiDistributionList = (MapiDistributionList)mailMsg;

                        Workbook DistList_workbook = funToSaveDistListAsCSVInitialize(strAttachmentPath);

                        DistList_workbook.Settings.CheckExcelRestriction = false;             // removing all rows and columns limitation

                        if (DistList_workbook != null)
                        {
                            Worksheet DistList_worksheet = DistList_workbook.Worksheets[0];


                            // Each inner list is one output row, so one distribution list may take
                            // up many consecutive rows.
                            List<List<string>> mailDetailsToExport = funToSaveDistListAsCSVReturnRow(mapiDistributionList);
                            int InUseRow = 0;
                            InUseRow = DistList_worksheet.Cells.MaxDataRow + 1;

                            // The attachment names are read once, before the loop, and reused for
                            // every row of the list.
                            List<string> newList_Attachment = FunToReturnAttachmentNameCSV(item, 1);
                            // Each row gets its own values plus the same attachment text, placed
                            // right after its own last column. Rows of different lengths can
                            // therefore put that text in different columns.
                            foreach (var itemMail in mailDetailsToExport)
                            {
                                for (int col = 0; col < itemMail.Count; col++)
                                {
                                    DistList_worksheet.Cells[InUseRow, col].PutValue(itemMail[col]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    DistList_worksheet.Cells[InUseRow, itemMail.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    DistList_worksheet.Cells[InUseRow, itemMail.Count].PutValue(string.Join("; ", newList_Attachment));
                                }
                                // Moves to the next row so the list's entries do not overwrite
                                // each other. Two entries starting at row 1 fill rows 1 and 2.
                                InUseRow++;
                            }


                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                DistList_workbook.Save(myFile, Aspose.Cells.SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(DistList_workbook, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions csvSaveOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.CommaSeparated);  // Taking Result in CSV File
                                csvSaveOptions.Encoding = System.Text.Encoding.UTF8;                  // Cell Values Encoding
                                csvSaveOptions.Separator = Char.Parse(",");                           // Cell Value Seperator
                                DistList_workbook.Save(myFile, csvSaveOptions);
                            }
                            // The workbook is disposed only after the save has returned.
                            DistList_workbook.Dispose();
                        }

                    }
                    else if (mapiMsg.MessageClass != null && (mapiMsg.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || mapiMsg.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Both "IPM.Appointment" and "IPM.Schedule" classes are exported as
                        // calendar rows.
                        var mailMsg = mapiMsg.ToMapiMessageItem();
                        MapiCalendar mapiCalendar = (MapiCalendar)mailMsg;

                        // The calendar initializer is separate from the contact and task ones, so
                        // each kind of item gets its own prepared workbook.
                        Workbook Calendar_workbook = funToSaveCalendarAsCSVInitialize(strAttachmentPath);

                        Calendar_workbook.Settings.CheckExcelRestriction = false;             // removing all rows and columns limitation

                        if (Calendar_workbook != null)
                        {
                            Worksheet Cal_worksheet = Calendar_workbook.Worksheets[0];


                            // The returned list follows the same column layout rules as the
                            // contact branch.
                            List<string> mailDetailsToExport = funToSaveCalendarAsCSVReturnRow(mapiCalendar);
                            int InUseRow = 0;
                            InUseRow = Cal_worksheet.Cells.MaxDataRow + 1;

                            for (int col = 0; col < mailDetailsToExport.Count; col++)
                            {
                                Cal_worksheet.Cells[InUseRow, col].PutValue(mailDetailsToExport[col]);
                            }

                            if (m_BoolSaveAttachment)
                            {
                                Cal_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", strListAttachment));
                            }
                            else
                            {
                                List<string> newList_Attachment = FunToReturnAttachmentNameCSV(item, 1);
                                Cal_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", newList_Attachment));
                            }


                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                Calendar_workbook.Save(myFile, Aspose.Cells.SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(Calendar_workbook, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions csvSaveOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.CommaSeparated);  // Taking Result in CSV File
                                csvSaveOptions.Encoding = System.Text.Encoding.UTF8;                  // Cell Values Encoding
                                csvSaveOptions.Separator = Char.Parse(",");                           // Cell Value Seperator
                                Calendar_workbook.Save(myFile, csvSaveOptions);
                            }
                            // This release only runs when the save does not throw; an exception
                            // skips it and goes to the catch.
                            Calendar_workbook.Dispose();
                        }


                    }
                    else if (mapiMsg.MessageClass != null && (mapiMsg.MessageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase) || mapiMsg.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Items starting with "IPM.Task" reach this branch, since classes matched
                        // by an earlier branch never get here.
                        var mailMsg = mapiMsg.ToMapiMessageItem();
                        // A cast failure here is logged like any other error.
                        MapiTask mapiTask = (MapiTask)mailMsg;

                        Workbook Task_workbook = funToSaveTaskAsCSVInitialize(strAttachmentPath);

                        Task_workbook.Settings.CheckExcelRestriction = false;             // removing all rows and columns limitation

                        if (Task_workbook != null)
                        {
                            Worksheet Task_worksheet = Task_workbook.Worksheets[0];


                            // The task row and its attachment column are filled exactly as in the
                            // single-row branches above.
                            List<string> mailDetailsToExport = funToSaveTaskAsCSVReturnRow(mapiTask);
                            int InUseRow = 0;
                            InUseRow = Task_worksheet.Cells.MaxDataRow + 1;

                            for (int col = 0; col < mailDetailsToExport.Count; col++)
                            {
                                Task_worksheet.Cells[InUseRow, col].PutValue(mailDetailsToExport[col]);
                            }

                            if (m_BoolSaveAttachment)
                            {
                                Task_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", strListAttachment));
                            }
                            else
                            {
                                List<string> newList_Attachment = FunToReturnAttachmentNameCSV(item, 1);
                                Task_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", newList_Attachment));
                            }


                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                Task_workbook.Save(myFile, Aspose.Cells.SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(Task_workbook, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions csvSaveOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.CommaSeparated);  // Taking Result in CSV File
                                csvSaveOptions.Encoding = System.Text.Encoding.UTF8;                  // Cell Values Encoding
                                csvSaveOptions.Separator = Char.Parse(",");                           // Cell Value Seperator
                                Task_workbook.Save(myFile, csvSaveOptions);
                            }
                            // The workbook is disposed after the file is written.
                            Task_workbook.Dispose();
                        }
                    }
                    else
                    {
                        // Every MSG whose class matched no branch above, or has no class, is
                        // exported as an email, including unknown IPM classes.
                        Workbook fdf_workbook = funToSaveEmailAsCSVInitialize(strAttachmentPath);

                        fdf_workbook.Settings.CheckExcelRestriction = false;             // removing all rows and columns limitation

                        if (fdf_workbook != null)
                        {
                            Worksheet fdf_worksheet = fdf_workbook.Worksheets[0];


                            // The row is built straight from the MapiMessage, without conversion
                            // to a typed item.
                            List<string> mailDetailsToExport = funToSaveEmailAsCSVReturnRow(mapiMsg);
                            int InUseRow = 0;
                            InUseRow = fdf_worksheet.Cells.MaxDataRow + 1;

                            for (int col = 0; col < mailDetailsToExport.Count; col++)
                            {
                                fdf_worksheet.Cells[InUseRow, col].PutValue(mailDetailsToExport[col]);
                            }
                            if (m_BoolSaveAttachment)
                            {
                                fdf_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", strListAttachment));
                            }
                            else
                            {
                                List<string> newList_Attachment = FunToReturnAttachmentNameCSV(item, 1);
                                fdf_worksheet.Cells[InUseRow, mailDetailsToExport.Count].PutValue(string.Join("; ", newList_Attachment));
                            }


                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                fdf_workbook.Save(myFile, Aspose.Cells.SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(fdf_workbook, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions csvSaveOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.CommaSeparated);  // Taking Result in CSV File
                                csvSaveOptions.Encoding = System.Text.Encoding.UTF8;                  // Cell Values Encoding
                                csvSaveOptions.Separator = Char.Parse(",");                           // Cell Value Seperator
                                fdf_workbook.Save(myFile, csvSaveOptions);
                            }
                            // This runs after whichever of the three saves was chosen.
                            fdf_workbook.Dispose();
                        }
                    }
                }

            }
            catch (Exception exe_1)
            {
                // The internal log gets a timestamp, the message and the stack trace, followed by
                // a separator line.
                WriteLog(DateTime.Now.ToString() + "___" + exe_1.Message + "\n" + exe_1.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    // The user-facing report is written only when m_BoolLogReport is set, and it
                    // leaves out the stack trace.
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe_1.Message  + "\n______________________________________\n");
                }

            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, only on an explicit
        /// dispose, then lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the status window: folder label, progress bar, wait message, and Cancel and Open
        /// buttons. It also wires their events plus the form's Load and FormClosing handlers.
        /// SuspendLayout and ResumeLayout bracket the setup so that layout runs once after every
        /// control is added. The Open button starts disabled, so other code must enable it. The
        /// icon is read from the form's resources under "$this.Icon".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Export_Operation));
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelMigratingFolder = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(223, 80);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(413, 19);
            this.label1.TabIndex = 7;
            this.label1.Text = "Please wait, process is ongoing";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 31);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(413, 23);
            this.progressBar1.TabIndex = 5;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // labelMigratingFolder
            // 
            this.labelMigratingFolder.Location = new System.Drawing.Point(12, 9);
            this.labelMigratingFolder.Name = "labelMigratingFolder";
            this.labelMigratingFolder.Size = new System.Drawing.Size(413, 13);
            this.labelMigratingFolder.TabIndex = 9;
            this.labelMigratingFolder.Text = "Exporting Folder";
            this.labelMigratingFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(142, 80);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 15;
            this.button2.Text = "Open";
            this.toolTip1.SetToolTip(this.button2, "Open destination folder");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // Export_Operation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(438, 119);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.labelMigratingFolder);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Export_Operation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Status";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MigrationLevel_FormClosing);
            this.Load += new System.EventHandler(this.MigrationLevel_Load);
            this.ResumeLayout(false);

        }
    }
}
