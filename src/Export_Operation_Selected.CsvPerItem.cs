/*
 * Writes one Outlook item to its own output file and saves the form's export settings as JSON.
 * funToExportInCsvSep reads the MAPI message class and picks a matching pair of helpers: one
 * builds a workbook from the attachment path, the other turns the item into row values. It appends
 * those values after any existing data, adds a column of attachment names, and saves the sheet as
 * JSON, XLSX or comma-separated UTF-8 text, depending on Kernel_Email_Converter.m_Choosed.
 * funToSetExportOptionsOutlook copies the form's m_Bool* flags, dates and naming index into a
 * SerializableExportValuesForOutlook object and writes it as indented JSON to
 * m_StrExportRequiredParameters. Both methods share the form's option fields, so those must be set
 * before either is called.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
        #region Function To Export

        /// <summary>
        /// Exports a single item to its own file. Type gates the whole body: only "MSG" does any
        /// work, and any other value returns without writing anything. The file name comes from
        /// myFile, with its extension replaced for the chosen format. strListAttachment supplies
        /// the attachment cell only when m_BoolSaveAttachment is set.
        /// </summary>
        public void funToExportInCsvSep(dynamic item, string Type, string myFile, List<string> strListAttachment, string strAttachmentPath)
        {
            // Every failure inside is logged and swallowed, so a caller exporting many items moves
            // on to the next one instead of stopping.
            try
            {
                if (Type == "MSG")
                {
                    // The cast assumes the MSG item is already a MapiMessage; the checks below
                    // only inspect its MessageClass.
                    Aspose.Email.Mapi.MapiMessage objMessage = (Aspose.Email.Mapi.MapiMessage)item;
                    // Branch order matters because the tests are prefix matches with case ignored.
                    // A null MessageClass fails every test and falls through to the generic
                    // message branch at the end.
                    if (objMessage.MessageClass != null && objMessage.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
                    {
                        // ToMapiMessageItem gives the typed item, and the cast must match the
                        // class prefix checked above.
                        Aspose.Email.Mapi.MapiContact objItemConvert = (Aspose.Email.Mapi.MapiContact)objMessage.ToMapiMessageItem();
                        // The initializer builds the workbook from strAttachmentPath, and the
                        // export reads and writes only its first worksheet.
                        Workbook excelFileSaveCSV = funToSaveContactAsCSVInitialize(strAttachmentPath);
                        excelFileSaveCSV.Settings.CheckExcelRestriction = false;
                        if (excelFileSaveCSV != null)
                        {
                            Worksheet ObjWs = excelFileSaveCSV.Worksheets[0];
                            List<string> strListRowData = funToSaveContactAsCSVReturnRow(objItemConvert);
                            // New data goes after whatever the initializer already wrote. For
                            // example, if it wrote one header row at row 0, MaxDataRow is 0 and
                            // this item lands in row 1.
                            int iRow = ObjWs.Cells.MaxDataRow + 1;
                            // Each value goes into its own column in list order, starting at
                            // column 0.
                            for (int i = 0; i < strListRowData.Count; i++)
                            {
                                // PutValue with a string stores text, so the values are written as
                                // returned and no number parsing is involved.
                                ObjWs.Cells[iRow, i].PutValue(strListRowData[i]);
                            }
                            // The attachment names go in the column just after the item's fields.
                            // With 12 fields in columns 0 to 11, they land in column 11 + 1 = 12.
                            if (m_BoolSaveAttachment)
                            {
                                // Save attachment names
                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttachment));
                            }
                            else
                            {
                                //Save attachment names
                                List<string> strListAttach = FunToReturnAttachmentNameCSV(item, 1);
                                // When attachments are not being saved, the names come from the
                                // item itself through FunToReturnAttachmentNameCSV, joined with ";
                                // ".
                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttach));
                            }

                            // Any m_Choosed value other than JSON_SEP or XLSX_SEP, including plain
                            // CSV choices, falls through to the CSV save.
                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                // ChangeExtension swaps only the last extension. For example,
                                // "out\Mail.msg" becomes "out\Mail.json", and a name with no
                                // extension just gains one.
                                myFile = Path.ChangeExtension(myFile, ".json");
                                // FunToReturnAcceptedPath runs after the extension is set, so it
                                // works on the final file name, and its result is the path the
                                // save actually uses.
                                myFile = FunToReturnAcceptedPath(myFile);
                                excelFileSaveCSV.Save(myFile, SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                // The XLSX output goes through funToTrimExcelCellStringAndSave
                                // instead of a direct Workbook.Save, so any cell handling it does
                                // applies only to this format.
                                funToTrimExcelCellStringAndSave(excelFileSaveCSV, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                // The CSV is written with UTF-8 encoding and a comma separator, so
                                // non-ASCII names and addresses are kept.
                                TxtSaveOptions objCSVSaveOption = new TxtSaveOptions(SaveFormat.Csv);
                                objCSVSaveOption.Encoding = Encoding.UTF8;
                                objCSVSaveOption.Separator = ',';
                                excelFileSaveCSV.Save(myFile, objCSVSaveOption);
                            }
                        }
                    }
                    else if (objMessage.MessageClass != null && objMessage.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                    {
                        // A distribution list can become several rows, one inner list per row,
                        // unlike the one-row branches.
                        Aspose.Email.Mapi.MapiDistributionList objItemConvert = (Aspose.Email.Mapi.MapiDistributionList)objMessage.ToMapiMessageItem();
                        Workbook excelFileSaveCSV = funToSaveDistListAsCSVInitialize(strAttachmentPath);
                        excelFileSaveCSV.Settings.CheckExcelRestriction = false;
                        if (excelFileSaveCSV != null)
                        {
                            Worksheet ObjWs = excelFileSaveCSV.Worksheets[0];
                            // Each inner list is one row of values. The lists may differ in
                            // length, and that changes where each row's attachment column falls.
                            List<List<string>> strListRowData = funToSaveDistListAsCSVReturnRow(objItemConvert);
                            // All rows start below the existing data. With three inner lists and
                            // MaxDataRow 0, the rows used are 1, 2 and 3.
                            int iRow = ObjWs.Cells.MaxDataRow + 1;
                            //Save attachment names
                            List<string> strListAttach = FunToReturnAttachmentNameCSV(item, 1);
                            foreach (List<string> strList in strListRowData)
                            {

                                for (int i = 0; i < strList.Count; i++)
                                {
                                    ObjWs.Cells[iRow, i].PutValue(strList[i]);
                                }

                                if (m_BoolSaveAttachment)
                                {
                                    // The column index follows this row's own length, so rows of
                                    // different lengths put attachment names in different columns.
                                    ObjWs.Cells[iRow, strList.Count].PutValue(String.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    ObjWs.Cells[iRow, strList.Count].PutValue(String.Join("; ", strListAttach));
                                }
                                // The row counter moves forward only after the row and its
                                // attachment cell are written, so the rows stay next to each
                                // other.
                                iRow++;
                            }

                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                excelFileSaveCSV.Save(myFile, SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(excelFileSaveCSV, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions objCSVSaveOption = new TxtSaveOptions(SaveFormat.Csv);
                                objCSVSaveOption.Encoding = Encoding.UTF8;
                                objCSVSaveOption.Separator = ',';
                                excelFileSaveCSV.Save(myFile, objCSVSaveOption);
                            }

                            // The workbook is disposed only after a successful save; an exception
                            // skips this line and goes straight to the catch.
                            excelFileSaveCSV.Dispose();
                        }
                    }
                    else if (objMessage.MessageClass != null && (objMessage.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || objMessage.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Class names starting with IPM.Appointment or IPM.Schedule come here as
                        // calendar items.
                        Aspose.Email.Mapi.MapiCalendar objItemConvert = (Aspose.Email.Mapi.MapiCalendar)objMessage.ToMapiMessageItem();
                        Workbook excelFileSaveCSV = funToSaveCalendarAsCSVInitialize(strAttachmentPath);
                        excelFileSaveCSV.Settings.CheckExcelRestriction = false;
                        if (excelFileSaveCSV != null)
                        {
                            Worksheet ObjWs = excelFileSaveCSV.Worksheets[0];
                            // A calendar item gives exactly one row, laid out like the contact
                            // branch.
                            List<string> strListRowData = funToSaveCalendarAsCSVReturnRow(objItemConvert);
                            int iRow = ObjWs.Cells.MaxDataRow + 1;
                            for (int i = 0; i < strListRowData.Count; i++)
                            {
                                ObjWs.Cells[iRow, i].PutValue(strListRowData[i]);
                            }
                            if (m_BoolSaveAttachment)
                            {
                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttachment));
                            }
                            else
                            {
                                //Save attachment names
                                List<string> strListAttach = FunToReturnAttachmentNameCSV(item, 1);
                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttach));
                            }

                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                excelFileSaveCSV.Save(myFile, SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(excelFileSaveCSV, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions objCSVSaveOption = new TxtSaveOptions(SaveFormat.Csv);
                                objCSVSaveOption.Encoding = Encoding.UTF8;
                                objCSVSaveOption.Separator = ',';
                                excelFileSaveCSV.Save(myFile, objCSVSaveOption);
                            }
                            excelFileSaveCSV.Dispose();
                        }
                    }
                    else if (objMessage.MessageClass != null && (objMessage.MessageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase) || objMessage.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Because the calendar test runs first, a class starting with IPM.Schedule
                        // is already handled there, so this branch receives IPM.Task classes.
                        Aspose.Email.Mapi.MapiTask objItemConvert = (Aspose.Email.Mapi.MapiTask)objMessage.ToMapiMessageItem();
                        Workbook excelFileSaveCSV = funToSaveTaskAsCSVInitialize(strAttachmentPath);
                        excelFileSaveCSV.Settings.CheckExcelRestriction = false;
                        if (excelFileSaveCSV != null)
                        {
                            Worksheet ObjWs = excelFileSaveCSV.Worksheets[0];
                            // A task gives one row of values, and the attachment names go in the
                            // column right after them.
                            List<string> strListRowData = funToSaveTaskAsCSVReturnRow(objItemConvert);
                            int iRow = ObjWs.Cells.MaxDataRow + 1;
                            for (int i = 0; i < strListRowData.Count; i++)
                            {
                                ObjWs.Cells[iRow, i].PutValue(strListRowData[i]);
                            }
                            if (m_BoolSaveAttachment)
                            {
                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttachment));
                            }
                            else
                            {
                                //Save attachment names
                                List<string> strListAttach = FunToReturnAttachmentNameCSV(item, 1);
                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttach));
                            }

                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                excelFileSaveCSV.Save(myFile, SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(excelFileSaveCSV, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions objCSVSaveOption = new TxtSaveOptions(SaveFormat.Csv);
                                objCSVSaveOption.Encoding = Encoding.UTF8;
                                objCSVSaveOption.Separator = ',';
                                excelFileSaveCSV.Save(myFile, objCSVSaveOption);
                            }
                            excelFileSaveCSV.Dispose();
                        }
                    }
                    else
                    {
                        // Every class not matched above, and a null class, is exported as an
                        // ordinary message. The MapiMessage is used directly, with no typed
                        // conversion.
                        Workbook excelFileSaveCSV = funToSaveEmailAsCSVInitialize(strAttachmentPath);
                        excelFileSaveCSV.Settings.CheckExcelRestriction = false;
                        if (excelFileSaveCSV != null)
                        {
                            Worksheet ObjWs = excelFileSaveCSV.Worksheets[0];
                            // The row builder takes the MapiMessage itself, not a converted item.
                            List<string> strListRowData = funToSaveEmailAsCSVReturnRow(objMessage);
                            int iRow = ObjWs.Cells.MaxDataRow + 1;
                            for (int i = 0; i < strListRowData.Count; i++)
                            {

                                ObjWs.Cells[iRow, i].PutValue(strListRowData[i]);
                            }
                            if (m_BoolSaveAttachment)
                            {
                                // Save attachment names

                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttachment));
                            }
                            else
                            {
                                //Save attachment names
                                List<string> strListAttach = FunToReturnAttachmentNameCSV(item, 1);
                                ObjWs.Cells[iRow, strListRowData.Count].PutValue(String.Join("; ", strListAttach));
                            }

                            // This is the same three-way save used in each branch, so a change to
                            // output naming or encoding must be made in all five places.
                            if (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".json");
                                myFile = FunToReturnAcceptedPath(myFile);
                                excelFileSaveCSV.Save(myFile, SaveFormat.Json);
                            }
                            else if (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                            {
                                myFile = Path.ChangeExtension(myFile, ".xlsx");
                                myFile = FunToReturnAcceptedPath(myFile);
                                funToTrimExcelCellStringAndSave(excelFileSaveCSV, myFile);
                            }
                            else
                            {
                                myFile = Path.ChangeExtension(myFile, ".csv");
                                myFile = FunToReturnAcceptedPath(myFile);
                                TxtSaveOptions objCSVSaveOption = new TxtSaveOptions(SaveFormat.Csv);
                                objCSVSaveOption.Encoding = Encoding.UTF8;
                                objCSVSaveOption.Separator = ',';
                                excelFileSaveCSV.Save(myFile, objCSVSaveOption);
                            }
                            // Disposing releases the workbook once this item's file has been
                            // written.
                            excelFileSaveCSV.Dispose();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The detailed log gets the time, message and stack trace for every failure,
                // whatever the report setting.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                // The outer report gets only the time and message, and only when log reporting is
                // on.
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }



        // Write data in Json
        private bool funToSetExportOptionsOutlook(string strDestination, string strTempFolder)
        {
            // Builds the settings object and saves it as a JSON file. It returns true when the
            // write completes, and false on any exception, with no log entry.
            try
            {
                SerializableExportValuesForOutlook objExport = new SerializableExportValuesForOutlook();

                // A free or an expired licence both count as the free version.
                if ((CForLaunchUp.m_bFreeVersion == true) || (CForLaunchUp.m_bExpiredVersion == true))
                {
                    objExport.b_FreeVersion = true;
                }
                else
                {
                    objExport.b_FreeVersion = false;
                }

                // The filter dates are filled in only when at least one side is on. If neither is,
                // the date fields keep the object's defaults and b_FilterAppliedSel is false.
                if (m_BoolFilterFrom || m_BoolFilterTo)
                {
                    objExport.b_FilterAppliedSel = true;

                    if (m_BoolFilterFrom)
                    {
                        objExport.b_FilterFrom = true;
                        objExport.dt_FilterFrom = m_DateFilterFrom;
                    }
                    else
                    {
                        objExport.b_FilterFrom = false;
                        // An unused From side still gets a date value, the current time, next to
                        // its false flag. Readers of the file should check b_FilterFrom before
                        // using the date.
                        objExport.dt_FilterFrom = DateTime.Now;
                    }

                    if (m_BoolFilterTo)
                    {
                        objExport.b_FilterTo = true;
                        objExport.dt_FilterTo = m_DateFilterTo;
                    }
                    else
                    {
                        objExport.b_FilterTo = false;
                        // The To side is handled the same way: DateTime.Now fills the date when
                        // b_FilterTo is false.
                        objExport.dt_FilterTo = DateTime.Now;
                    }

                }
                else
                {
                    objExport.b_FilterAppliedSel = false;
                }

                if (m_BoolExclude)
                {
                    objExport.b_ExcludeExtension = true;
                }
                else
                {
                    objExport.b_ExcludeExtension = false;
                }

                if (m_BoolEmbeddAttachment)
                {
                    objExport.b_EmbeddAttachment = true;
                }
                else
                {
                    objExport.b_EmbeddAttachment = false;
                }

                if (m_BoolAttachmentAsPDF)
                {
                    objExport.b_AttachmentAsPDF = true;
                }
                else
                {
                    objExport.b_AttachmentAsPDF = false;
                }

                if (m_BoolLogReport)
                {
                    objExport.b_LogReport = true;
                }
                else
                {
                    objExport.b_LogReport = false;
                }

                // A split size is written only when splitting is on and the chosen output is
                // exactly "PST". Every other case stores 0.
                if (m_BoolSplitPST)
                {
                    objExport.b_SplitPST = true;

                    // The comparison is case-sensitive, so "pst" would store 0.
                    if (Kernel_Email_Converter.m_Choosed == "PST")
                    {
                        objExport.i_SplitAt = m_FileSplitAt;
                    }
                    else
                    {
                        objExport.i_SplitAt = 0;
                    }
                }
                else
                {
                    objExport.i_SplitAt = 0;
                    objExport.b_SplitPST = false;
                }


                // This is the same m_BoolSaveAttachment flag that decides, in funToExportInCsvSep,
                // which list of attachment names is written.
                if (m_BoolSaveAttachment)
                {
                    objExport.b_SaveAttachment = true;
                }
                else
                {
                    objExport.b_SaveAttachment = false;
                }

                if (m_BoolSaveAsICS)
                {
                    objExport.b_SaveAsICS = true;
                }
                else
                {
                    objExport.b_SaveAsICS = false;
                }

                if (m_BoolSaveAsVCF)
                {
                    objExport.b_SaveAsVCF = true;
                }
                else
                {
                    objExport.b_SaveAsVCF = false;
                }

                if (m_BoolSaveItemSeparately)
                {
                    objExport.b_SaveItemSeparately = true;
                }
                else
                {
                    objExport.b_SaveItemSeparately = false;
                }

                // The output choice, destination and temporary folder are copied as given, with no
                // checks.
                objExport.str_ChoosedType = Kernel_Email_Converter.m_Choosed;
                objExport.str_DestinationPath = strDestination;
                objExport.str_TempFolderPath = strTempFolder;
                // The node path is always written as an empty string.
                objExport.str_NodeFullPath = "";
                // The naming scheme travels as the index m_FileNamingIndex.
                objExport.i_NamingConvensionIndex = m_FileNamingIndex;


                // Serialize
                var options = new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
                    WriteIndented = true
                };

                // FileMode.Create replaces an existing file. The file is opened before
                // serialization, so a failure while serializing can leave it empty, and the method
                // then returns false.
                using (FileStream stream = new FileStream(m_StrExportRequiredParameters, FileMode.Create, FileAccess.Write))
                {
                    // Put parameters
                    using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                    {
                        var SaveSerializedText = JsonSerializer.Serialize(objExport, options);
                        writer.Write(SaveSerializedText);
                    }
                }
                // True means the JSON text was handed to the writer and both streams were closed
                // without an exception.
                return true;
            }
            catch (Exception)
            {
                // Every exception becomes a plain false, so the caller learns nothing about the
                // cause.
                return false;
            }
        }
        #endregion
    }
}
