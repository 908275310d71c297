/*
 * Turns MAPI calendar items and tasks into ordered lists of strings, one list per spreadsheet row,
 * and writes the accumulated per-type workbooks out as CSV, JSON or XLSX. The two row builders
 * read item properties, pass times through funToReturnDateLocal, flatten recipients, categories
 * and bodies into plain text, and map enum values to fixed labels or codes. If an exception
 * occurs, they log it and return whatever part of the row was built. funToSaveCsvXlsxJson reads
 * the shared format choice Kernel_Email_Converter.m_Choosed and saves the email, calendar, task,
 * contact and distribution-list workbook fields that are not null, each to a fixed file name in
 * the given folder. It then disposes each saved workbook, sets its field to null and clears its
 * created flag. XLSX output goes through funToTrimExcelCellStringAndSave, which shortens long
 * string cells in the first sheet before saving.
 */
using Aspose.Cells;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
        /// <summary>
        /// Builds one calendar row with values appended in this order: subject, start date and
        /// time, end date and time, all-day flag, reminder flag with reminder date and time,
        /// organizer, required, optional and resource attendees, billing, categories, body text,
        /// location, mileage, importance, private flag, sensitivity label and busy-status code.
        /// Because an exception part way through is only logged, the returned list can be shorter
        /// than a full row, which shifts or drops the later columns for that item.
        /// </summary>
        List<string> funToSaveCalendarAsCSVReturnRow(MapiCalendar calendar)
        {
            // The row under construction; it is returned from the end of the method even when the
            // try block fails.
            List<string> lstValue = new List<string>();
            try
            {
                lstValue.Add(calendar.Subject != null ? calendar.Subject : "");

                // The start time goes through funToReturnDateLocal only when the item carries a
                // start time zone; otherwise the stored StartDate is formatted unchanged. The date
                // is written as month-day-year with dashes and the time on a 12-hour clock with
                // AM/PM, so 14:05 becomes "02:05:00 PM".
                if (calendar.StartDateTimeZone != null)
                {
                    DateTime dt = calendar.StartDate;
                    DateTime convertedDate = funToReturnDateLocal(calendar.StartDate);
                    lstValue.Add(convertedDate.ToString("MM-dd-yyyy"));
                    lstValue.Add(convertedDate.ToString("hh:mm:ss tt"));
                }
                else
                {
                    lstValue.Add(calendar.StartDate.ToString("MM-dd-yyyy"));
                    lstValue.Add(calendar.StartDate.ToString("hh:mm:ss tt"));
                }

                // The end time follows the same rule, but it is keyed on EndDateTimeZone, so start
                // and end can be converted independently.
                if (calendar.EndDateTimeZone != null)
                {
                    DateTime dt = calendar.EndDate;
                    DateTime convertedDate = funToReturnDateLocal(calendar.EndDate);
                    lstValue.Add(convertedDate.ToString("MM-dd-yyyy"));
                    lstValue.Add(convertedDate.ToString("hh:mm:ss tt"));
                }
                else
                {
                    lstValue.Add(calendar.EndDate.ToString("MM-dd-yyyy"));
                    lstValue.Add(calendar.EndDate.ToString("hh:mm:ss tt"));
                }
                // The all-day flag is written as the text TRUE or FALSE rather than a boolean cell
                // value.
                if (calendar.IsAllDay)
                {
                    lstValue.Add("TRUE");
                }
                else
                {
                    lstValue.Add("FALSE");
                }

                // When a reminder is set, three cells are written: the flag, then the reminder
                // date and time.
                if (calendar.ReminderSet)
                {
                    lstValue.Add("TRUE");
                    // The reminder moment is derived by subtracting ReminderDelta minutes from the
                    // start, so a 10:00 start with a delta of 15 gives 09:45. Conversion is
                    // decided by the start time zone because the value is derived from the start
                    // time.
                    DateTime dt = calendar.StartDate.AddMinutes(-calendar.ReminderDelta);
                    if (calendar.StartDateTimeZone != null)
                    {
                        DateTime convertedDate = funToReturnDateLocal(dt);
                        lstValue.Add(convertedDate.ToString("MM-dd-yyyy"));
                        lstValue.Add(convertedDate.ToString("hh:mm:ss tt"));
                    }
                    else
                    {
                        lstValue.Add(dt.ToString("MM-dd-yyyy"));
                        lstValue.Add(dt.ToString("hh:mm:ss tt"));
                    }
                }
                else
                {
                    // Two empty cells follow FALSE so that the column count matches rows that have
                    // a reminder.
                    lstValue.Add("FALSE");
                    lstValue.Add("");
                    lstValue.Add("");
                }

                // The organizer falls back from DisplayName to OriginalDisplayName to
                // EmailAddress. Each fallback is taken only when the previous value is the empty
                // string, and a missing organizer yields an empty cell.
                string strValue = "";
                strValue = calendar.Organizer != null ? calendar.Organizer.DisplayName : "";
                if (strValue == "")
                {
                    strValue = (calendar.Organizer != null) ? calendar.Organizer.OriginalDisplayName : "";
                }
                if (strValue == "")
                {
                    strValue = (calendar.Organizer != null) ? calendar.Organizer.EmailAddress : "";
                }
                lstValue.Add(strValue);

                // Attendees are bucketed by recipient type: TO goes to required, CC to optional
                // and BCC to resources. Recipients of any other type are not written.
                List<string> lstRequired = new List<string>();
                List<string> lstOptional = new List<string>();
                List<string> lstResources = new List<string>();
                if (calendar.Attendees != null)
                {

                    // Each sendable recipient is written as "display name - address", or as the
                    // address alone when the display name is empty.
                    foreach (MapiRecipient mapiRecipient in calendar.Attendees.AppointmentRecipients)
                    {
                        if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_TO)
                        {
                            string strTemp = "";

                            strTemp = mapiRecipient.DisplayName;
                            if (strTemp == "")
                            {
                                strTemp = mapiRecipient.EmailAddress;

                            }
                            else
                            {
                                strTemp = strTemp + " - " + mapiRecipient.EmailAddress;
                            }
                            lstRequired.Add(strTemp);
                        }
                        else if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_CC)
                        {
                            string strTemp = "";
                            strTemp = mapiRecipient.DisplayName;
                            if (strTemp == "")
                            {
                                strTemp = mapiRecipient.EmailAddress;

                            }
                            else
                            {
                                strTemp = strTemp + " - " + mapiRecipient.EmailAddress;
                            }
                            lstOptional.Add(strTemp);
                        }
                        else if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_BCC)
                        {

                            string strTemp = "";
                            strTemp = mapiRecipient.DisplayName;
                            if (strTemp == "")
                            {
                                strTemp = mapiRecipient.EmailAddress;

                            }
                            else
                            {
                                strTemp = strTemp + " - " + mapiRecipient.EmailAddress;
                            }
                            lstResources.Add(strTemp);
                        }
                    }

                    // Unsendable recipients are appended to the same three lists after the
                    // sendable ones. Here TO entries use " - " as the joiner, while CC and BCC
                    // entries use "-" with no spaces.
                    foreach (MapiRecipient mapiRecipient in calendar.Attendees.AppointmentUnsendableRecipients)
                    {
                        if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_TO)
                        {
                            string strTemp = "";

                            strTemp = mapiRecipient.DisplayName;
                            if (strTemp == "")
                            {
                                strTemp = mapiRecipient.EmailAddress;

                            }
                            else
                            {
                                strTemp = strTemp + " - " + mapiRecipient.EmailAddress;
                            }
                            lstRequired.Add(strTemp);
                        }
                        else if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_CC)
                        {
                            string strTemp = "";

                            strTemp = mapiRecipient.DisplayName;
                            if (strTemp == "")
                            {
                                strTemp = mapiRecipient.EmailAddress;

                            }
                            else
                            {
                                strTemp = strTemp + "-" + mapiRecipient.EmailAddress;
                            }
                            lstOptional.Add(strTemp);
                        }
                        else if (mapiRecipient.RecipientType == MapiRecipientType.MAPI_BCC)
                        {
                            string strTemp = "";

                            strTemp = mapiRecipient.DisplayName;
                            if (strTemp == "")
                            {
                                strTemp = mapiRecipient.EmailAddress;

                            }
                            else
                            {
                                strTemp = strTemp + "-" + mapiRecipient.EmailAddress;
                            }
                            lstResources.Add(strTemp);
                        }
                    }

                    // Each bucket is joined with "; ". An empty bucket writes a single space,
                    // whereas a null Attendees object writes empty strings below, so the two cases
                    // produce different cell contents.
                    lstValue.Add(lstRequired.Count > 0 ? String.Join("; ", lstRequired) : " ");
                    lstValue.Add(lstOptional.Count > 0 ? String.Join("; ", lstOptional) : " ");
                    lstValue.Add(lstResources.Count > 0 ? String.Join("; ", lstResources) : " ");
                }
                else
                {
                    lstValue.Add("");
                    lstValue.Add("");
                    lstValue.Add("");
                }

                // Null text properties become empty strings so that every column still receives a
                // value.
                lstValue.Add(calendar.Billing != null ? calendar.Billing : "");

                // Categories are joined with "; ", for example two categories give "A; B".
                lstValue.Add(calendar.Categories != null ? String.Join("; ", calendar.Categories) : "");

                // The body is reduced to plain text according to its stored type. HTML is
                // converted by funToConvertHtmlToPlainText, and a fixed leading token sequence is
                // removed when the text starts with it; Replace removes every occurrence of that
                // sequence, not only the leading one.
                if (calendar.BodyType == BodyContentType.Html)
                {
                    string strBodyText = "";
                    strBodyText = funToConvertHtmlToPlainText(calendar.BodyHtml);
                    if (strBodyText.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                        strBodyText = strBodyText.Replace("Clean false false false EN-US X-NONE X-NONE ", "");
                    lstValue.Add(strBodyText);
                }
                else if (calendar.BodyType == BodyContentType.Rtf)
                {
                    string strBodyText = "";

                    // RTF is loaded into a temporary RichTextBox, and its Text property yields the
                    // plain content. The using block disposes the control after each item.
                    using (RichTextBox rtb = new RichTextBox())
                    {
                        rtb.Rtf = calendar.BodyRtf;
                        strBodyText = rtb.Text;
                    }
                    lstValue.Add(strBodyText);
                }
                else
                {
                    // Any other body type uses the plain Body property, with null written as an
                    // empty cell.
                    lstValue.Add(calendar.Body != null ? calendar.Body : "");
                }
                lstValue.Add(calendar.Location != null ? calendar.Location : "");
                lstValue.Add(calendar.Mileage != null ? calendar.Mileage : "");
                // Importance comes from PR_IMPORTANCE: 0 is Low, 1 is Normal, 2 is High, and any
                // other number is Normal. When the property is absent, the cell stays empty.
                string strValue2 = "";
                if (calendar.Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE))
                {
                    int intThis = calendar.Properties[MapiPropertyTag.PR_IMPORTANCE].GetInt32();
                    if (intThis == 0)
                        strValue2 = "Low";
                    else if (intThis == 1)
                        strValue2 = "Normal";
                    else if (intThis == 2)
                        strValue2 = "High";
                    else
                        strValue2 = "Normal";
                }
                lstValue.Add(strValue2);

                // This column is TRUE only for Private sensitivity; the next column writes the
                // sensitivity name itself.
                if (calendar.Sensitivity == MapiSensitivity.Private)
                {
                    lstValue.Add("TRUE");
                }
                else
                {
                    lstValue.Add("FALSE");
                }

                if (calendar.Sensitivity == MapiSensitivity.Confidential)
                {
                    lstValue.Add("Confidential");
                }
                else if (calendar.Sensitivity == MapiSensitivity.Private)
                {
                    lstValue.Add("Private");
                }
                else if (calendar.Sensitivity == MapiSensitivity.Personal)
                {
                    lstValue.Add("Personal");
                }
                else
                {
                    lstValue.Add("Normal");
                }
                // Busy status is written as a numeric code: Tentative is 1, Busy 2, Free 3,
                // OutOfOffice 4, and any other status 0.
                if (calendar.BusyStatus == MapiCalendarBusyStatus.Busy)
                {
                    lstValue.Add("2");
                }
                else if (calendar.BusyStatus == MapiCalendarBusyStatus.Free)
                {
                    lstValue.Add("3");
                }
                else if (calendar.BusyStatus == MapiCalendarBusyStatus.OutOfOffice)
                {
                    lstValue.Add("4");
                }
                else if (calendar.BusyStatus == MapiCalendarBusyStatus.Tentative)
                {
                    lstValue.Add("1");
                }
                else
                {
                    lstValue.Add("0");
                }


            }
            catch (Exception ex)
            {
                // The full message and stack trace go to WriteLog, and a shorter line without the
                // stack trace goes to WriteLogOuter only when m_BoolLogReport is set. Execution
                // then falls through and returns the partial row.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            return lstValue;
        }
        /// <summary>
        /// Builds one task row in this order: subject, start date, due date, reminder flag with
        /// date and time, completion date, percent complete, estimated and actual effort, billing,
        /// categories, companies, contact names, mileage, body, importance, private flag, task
        /// role, owner, sensitivity and status. Failures are logged the same way as for calendars
        /// and leave a partial row.
        /// </summary>
        List<string> funToSaveTaskAsCSVReturnRow(MapiTask task)
        {
            List<string> lstValue = new List<string>();
            try
            {
                lstValue.Add(task.Subject != null ? task.Subject : "");
                DateTime dtSt = task.StartDate;
                // Unlike calendar items, the start, due and completion dates always pass through
                // funToReturnDateLocal without a time zone check, and only their date part is
                // written.
                DateTime convertedDate = funToReturnDateLocal(task.StartDate);
                lstValue.Add(convertedDate.ToString("MM-dd-yyyy"));
                DateTime dtDue = task.DueDate;
                DateTime convertedDate2 = funToReturnDateLocal(task.DueDate);
                lstValue.Add(convertedDate2.ToString("MM-dd-yyyy"));
                if (task.ReminderSet)
                {
                    lstValue.Add("TRUE");
                    // The reminder uses the stored ReminderTime directly instead of deriving it
                    // from the start, and both its date and its time are written.
                    DateTime dt = task.ReminderTime;
                    DateTime convertedDate3 = funToReturnDateLocal(dt);
                    lstValue.Add(convertedDate3.ToString("MM-dd-yyyy"));
                    lstValue.Add(convertedDate3.ToString("hh:mm:ss tt"));
                }
                else
                {
                    lstValue.Add("FALSE");
                    lstValue.Add("");
                    lstValue.Add("");
                }

                DateTime dt2 = task.DateCompleted;
                DateTime convertedDate4 = funToReturnDateLocal(task.DateCompleted);
                lstValue.Add(convertedDate4.ToString("MM-dd-yyyy"));
                // Percent complete becomes a fraction with two decimals, and ".00" is then
                // removed. For example, 50 gives "0.50", 100 gives "1.00" and then "1", and 0
                // gives "0".
                double dblValue = Convert.ToDouble((float)task.PercentComplete / 100d); ;
                lstValue.Add(dblValue.ToString("0.00").Replace(".00", ""));
                // The effort values are written with their default ToString formatting and no unit
                // conversion.
                lstValue.Add(task.EstimatedEffort.ToString());
                lstValue.Add(task.ActualEffort.ToString());
                lstValue.Add(task.Billing != null ? task.Billing : "");
                lstValue.Add(task.Categories != null ? String.Join("; ", task.Categories) : "");
                lstValue.Add(task.Companies != null ? String.Join("; ", task.Companies) : "");
                // Contact names come from the named property whose NameId matches the string
                // tested below. Its value may be a string array or any other enumerable, whose
                // items are converted with ToString. If several named properties match, the last
                // one found wins.
                string[] names = null;
                foreach (MapiNamedProperty namedProperty in task.NamedProperties.Values)
                {
                    MapiProperty mp;
                    if (namedProperty.NameId == "0x853A" &&
                        task.Properties.TryGetValue(namedProperty.Tag, out mp))
                    {
                        if (mp.GetValue() is string[] strArr)
                        {
                            names = strArr;
                        }
                        else if (mp.GetValue() is IEnumerable list)
                        {
                            List<string> tempList = new List<string>();
                            foreach (object item in list)
                            {
                                // Null items stay null; string.Join later writes them as empty
                                // entries between the separators.
                                tempList.Add(item != null ? item.ToString() : null);
                            }
                            names = tempList.ToArray();
                        }
                    }
                }

                // Without a matching property, the contacts cell is empty.
                lstValue.Add(names != null ? string.Join("; ", names) : "");
                lstValue.Add(task.Mileage != null ? task.Mileage : "");

                // The body is flattened in the same three ways as for calendar items.
                if (task.BodyType == BodyContentType.Html)
                {
                    string strBodyText = "";
                    strBodyText = funToConvertHtmlToPlainText(task.BodyHtml);
                    if (strBodyText.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                        strBodyText = strBodyText.Replace("Clean false false false EN-US X-NONE X-NONE ", "");
                    lstValue.Add(strBodyText);
                }
                else if (task.BodyType == BodyContentType.Rtf)
                {
                    string strBodyText = "";

                    using (RichTextBox rtb = new RichTextBox())
                    {
                        rtb.Rtf = task.BodyRtf;
                        strBodyText = rtb.Text;
                    }
                    lstValue.Add(strBodyText);
                }
                else
                {
                    lstValue.Add(task.Body != null ? task.Body : "");
                }

                // The same PR_IMPORTANCE mapping as for calendars is used, with an empty cell when
                // the property is absent.
                string strValue = "";
                if (task.Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE))
                {
                    int intThis = task.Properties[MapiPropertyTag.PR_IMPORTANCE].GetInt32();
                    if (intThis == 0)
                        strValue = "Low";
                    else if (intThis == 1)
                        strValue = "Normal";
                    else if (intThis == 2)
                        strValue = "High";
                    else
                        strValue = "Normal";
                }
                lstValue.Add(strValue);

                if (task.Sensitivity == MapiSensitivity.Private)
                {
                    lstValue.Add("TRUE");
                }
                else
                {
                    lstValue.Add("FALSE");
                }

                string strTaskRole = "";
                // The task role is read as a string, and the cell stays empty when the lookup
                // yields null.
                MapiProperty prop = task.Properties[KnownPropertyList.TaskRole];
                if (prop != null)
                {
                    strTaskRole = prop.GetString(); ;
                }
                lstValue.Add(strTaskRole);

                // The owner column always receives this fixed text and is never read from the
                // task.
                string strOwner = "Not Available";
                lstValue.Add(strOwner);
                if (task.Sensitivity == MapiSensitivity.Confidential)
                {
                    lstValue.Add("Confidential");
                }
                else if (task.Sensitivity == MapiSensitivity.Private)
                {
                    lstValue.Add("Private");
                }
                else if (task.Sensitivity == MapiSensitivity.Personal)
                {
                    lstValue.Add("Personal");
                }
                else
                {
                    lstValue.Add("Normal");
                }
                // Status is written by name, and any value other than the four checked here is
                // written as "Waiting".
                if (task.Status == MapiTaskStatus.Complete)
                {
                    lstValue.Add("Complete");
                }
                else if (task.Status == MapiTaskStatus.Deferred)
                {
                    lstValue.Add("Deferred");
                }
                else if (task.Status == MapiTaskStatus.InProgress)
                {
                    lstValue.Add("InProgress");
                }
                else if (task.Status == MapiTaskStatus.NotStarted)
                {
                    lstValue.Add("NotStarted");
                }
                else
                {
                    lstValue.Add("Waiting");
                }

            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            return lstValue;
        }

        /// <summary>
        /// Cuts every string cell in the first worksheet down to its first 32760 characters and
        /// then saves the workbook as XLSX. This keeps values under Excel's 32767-character cell
        /// limit; a 40000-character cell keeps only its first 32760 characters. Other worksheets
        /// are saved without trimming. Any exception is logged and is not rethrown, so the caller
        /// continues as if the save succeeded.
        /// </summary>
        void funToTrimExcelCellStringAndSave(Workbook wrbk,string strPath)
        {
            try
            {
                foreach (Cell cell in wrbk.Worksheets[0].Cells)
                {
                    if (cell.Type == CellValueType.IsString)
                    {
                        if(cell.StringValue.Length > 32760)
                        {
                            string strt = cell.StringValue.Substring(0, 32760);
                            // PutValue replaces the cell content with the shortened string; cells
                            // that are not strings are never touched.
                            cell.PutValue(strt);
                        }
                    }
                }
                wrbk.Save(strPath, SaveFormat.Xlsx);
            }
            catch(Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Saves every workbook that has been built so far into the folder strAttachPath, using the
        /// format in m_Choosed. The match is exact and case-sensitive: any value other than "CSV",
        /// "JSON" or "XLSX" does nothing and leaves the workbooks alive. File paths are formed by
        /// appending a backslash and a fixed name, so strAttachPath is expected to be a folder path
        /// without a trailing separator.
        /// </summary>
        public void funToSaveCsvXlsxJson(string strAttachPath)
        {
            try
            {
                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                {
                    if (m_Workbook_Email != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            
                            // CSV output is UTF-8 with a comma separator. Only the CSV branch
                            // builds explicit text options; JSON and XLSX use the plain
                            // SaveFormat.
                            TxtSaveOptions csvOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.Csv);
                            csvOptions.Encoding = Encoding.UTF8;
                            csvOptions.Separator = ',';
                            m_Workbook_Email.Save(strAttachPath + "\\Email.csv", csvOptions);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Email.Save(strAttachPath + "\\Email.json", SaveFormat.Json);
                        }
                        else
                        {
                            // The XLSX path goes through the trimming helper, which catches its
                            // own errors, so the disposal below still runs if that save fails.
                            funToTrimExcelCellStringAndSave(m_Workbook_Email, strAttachPath + "\\Email.xlsx");
                        }
                        // After saving, the workbook is disposed, its field is set to null and its
                        // created flag is cleared, so a later export has to start a new email
                        // workbook. If a CSV or JSON save throws instead, control jumps to the
                        // outer catch, and this workbook and every one after it are left unsaved
                        // and undisposed.
                        m_Workbook_Email.Dispose();
                        m_Workbook_Email = null;
                        m_bEmailCreated = false;
                    }
                    // The calendar workbook is handled exactly like the email workbook and is
                    // written as Calendar with the chosen extension.
                    if (m_Workbook_Calendar != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            TxtSaveOptions csvOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.Csv);
                            csvOptions.Encoding = Encoding.UTF8;
                            csvOptions.Separator = ',';
                            m_Workbook_Calendar.Save(strAttachPath + "\\Calendar.csv", csvOptions);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Calendar.Save(strAttachPath + "\\Calendar.json", SaveFormat.Json);
                        }
                        else
                        {
                            funToTrimExcelCellStringAndSave(m_Workbook_Calendar, strAttachPath + "\\Calendar.xlsx");
                        }
                        m_Workbook_Calendar.Dispose();
                        m_Workbook_Calendar = null;
                        m_bCalendarCreated = false;
                    }
                    // The task workbook follows the same save, dispose and reset sequence, and is
                    // written as Task.
                    if (m_Workbook_Task != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            TxtSaveOptions csvOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.Csv);
                            csvOptions.Encoding = Encoding.UTF8;
                            csvOptions.Separator = ',';
                            m_Workbook_Task.Save(strAttachPath + "\\Task.csv", csvOptions);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Task.Save(strAttachPath + "\\Task.json", SaveFormat.Json);
                        }
                        else
                        {
                            funToTrimExcelCellStringAndSave(m_Workbook_Task, strAttachPath + "\\Task.xlsx");
                        }
                        m_Workbook_Task.Dispose();
                        m_Workbook_Task = null;
                        m_bTaskCreated = false;
                    }
                    // The contact workbook follows the same sequence, and is written as Contact.
                    if (m_Workbook_Contact != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            TxtSaveOptions csvOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.Csv);
                            csvOptions.Encoding = Encoding.UTF8;
                            csvOptions.Separator = ',';
                            m_Workbook_Contact.Save(strAttachPath + "\\Contact.csv", csvOptions);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Contact.Save(strAttachPath + "\\Contact.json", SaveFormat.Json);
                        }
                        else
                        {
                            funToTrimExcelCellStringAndSave(m_Workbook_Contact, strAttachPath + "\\Contact.xlsx");
                        }
                        m_Workbook_Contact.Dispose();
                        m_Workbook_Contact = null;
                        m_bContactCreated = false;
                    }
                    
                    // The distribution-list workbook is handled last and is written as DistList.
                    if (m_Workbook_DistList != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            TxtSaveOptions csvOptions = new TxtSaveOptions(Aspose.Cells.SaveFormat.Csv);
                            csvOptions.Encoding = Encoding.UTF8;
                            csvOptions.Separator = ',';
                            m_Workbook_DistList.Save(strAttachPath + "\\DistList.csv", csvOptions);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_DistList.Save(strAttachPath + "\\DistList.json", SaveFormat.Json);
                        }
                        else
                        {
                            funToTrimExcelCellStringAndSave(m_Workbook_DistList, strAttachPath + "\\DistList.xlsx");
                        }
                        m_Workbook_DistList.Dispose();
                        m_Workbook_DistList = null;
                        m_bDistListCreated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged in the same two-level way as in the row builders. The
                // exception is not rethrown, so the caller cannot tell from this method that the
                // save failed.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
    }
}
