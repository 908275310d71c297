/*
 * Turns Outlook calendar items and tasks read through Aspose.Email into flat lists of strings, one
 * string per column, and writes the per-item-type Aspose.Cells workbooks held by the form to disk
 * as CSV, JSON or XLSX. The two row builders only read the MAPI item and return a fresh list; the
 * caller decides where the row goes. funToSaveCsvXlsxJson works on shared form state: the
 * m_Workbook_* fields, their matching m_b*Created flags, and the format chosen in
 * Kernel_Email_Converter.m_Choosed. It is the step that ends a batch by saving, disposing and
 * clearing that state. Each method catches its own exceptions and logs them through WriteLog,
 * adding a shorter WriteLogOuter entry only when m_BoolLogReport is set.
 */
using Aspose.Cells;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        #region
        #region  Appointment To Csv ,XLSX ,JSON

        /// <summary>
        /// Builds one calendar row with values appended in a fixed column order: subject, start
        /// date and time, end date and time, all-day flag, reminder flag, reminder date and time,
        /// organizer, the three attendee groups, billing, categories, description, location,
        /// mileage, importance, private flag, sensitivity, and show-time-as code. If any step
        /// throws, the exception is logged and the list comes back holding only the columns added
        /// before the failure, so callers can get a short row.
        /// </summary>
        private List<string> funToSaveCalendarAsCSVReturnRow(MapiCalendar calendar)
        {
            // The list is created outside the try so a partly filled list can still be returned
            // from the catch path.
            List<string> lstElementsOfRow = new List<string>();

            try
            {
                // Null text fields become empty strings throughout, so the row never holds null
                // for these columns.
                lstElementsOfRow.Add(calendar.Subject != null ? calendar.Subject : "");
                // Dates go through funToReturnDateLocal only when the item carries a start time
                // zone. Otherwise the stored StartDate is formatted as it stands.
                if (calendar.StartDateTimeZone != null)
                {
                    DateTime dt_12 = calendar.StartDate;
                    DateTime dt_11 = funToReturnDateLocal(calendar.StartDate);


                    // "MM-dd-yyyy" with "hh:mm:ss tt" splits one DateTime into two columns, using
                    // a 12-hour clock with an AM/PM designator. For example, 14:30 on 5 March 2024
                    // gives "03-05-2024" and "02:30:00 PM".
                    lstElementsOfRow.Add(dt_11.ToString("MM-dd-yyyy")); //Start Date
                    lstElementsOfRow.Add(dt_11.ToString("hh:mm:ss tt")); //Start Time

                }
                else
                {
                    lstElementsOfRow.Add(calendar.StartDate.ToString("MM-dd-yyyy")); //Start Date
                    lstElementsOfRow.Add(calendar.StartDate.ToString("hh:mm:ss tt")); //Start Time
                }


                // The end date is handled independently of the start. It is converted only when
                // EndDateTimeZone is present, so start and end can differ in whether they were
                // converted.
                if (calendar.EndDateTimeZone != null)
                {
                    DateTime dt_12 = calendar.EndDate;
                    DateTime dt_11 = funToReturnDateLocal(calendar.EndDate);
                    lstElementsOfRow.Add(dt_11.ToString("MM-dd-yyyy")); //End Date
                    lstElementsOfRow.Add(dt_11.ToString("hh:mm:ss tt")); //End Time
                }
                else
                {
                    lstElementsOfRow.Add(calendar.EndDate.ToString("MM-dd-yyyy")); //End Date
                    lstElementsOfRow.Add(calendar.EndDate.ToString("hh:mm:ss tt")); //End Time
                }

                // Booleans are written as the literal text "TRUE" or "FALSE", not as .NET's "True"
                // or "False".
                if (calendar.IsAllDay == true)
                {
                    lstElementsOfRow.Add("TRUE"); //All Day Event
                }
                else
                {
                    lstElementsOfRow.Add("FALSE"); //All Day Event
                }

                // When no reminder is set, the reminder date and time columns are still added as
                // empty strings, which keeps the column count the same for every row.
                if (calendar.ReminderSet == true)
                {
                    lstElementsOfRow.Add("TRUE"); //Reminder On/Off
                    // The reminder moment is derived as the start minus ReminderDelta minutes. A
                    // start of 10:00 AM with a delta of 15 gives 09:45 AM.
                    DateTime dt_RT22 = calendar.StartDate.AddMinutes(-calendar.ReminderDelta);
                    // The reminder follows the start date's time-zone test, because it is computed
                    // from StartDate.
                    if (calendar.StartDateTimeZone != null)
                    {
                        DateTime dt_RT23 = funToReturnDateLocal(dt_RT22);

                        lstElementsOfRow.Add(dt_RT23.ToString("MM-dd-yyyy")); //Reminder Date
                        lstElementsOfRow.Add(dt_RT23.ToString("hh:mm:ss tt")); //Reminder Time
                    }
                    else
                    {
                        lstElementsOfRow.Add(dt_RT22.ToString("MM-dd-yyyy")); //Reminder Date
                        lstElementsOfRow.Add(dt_RT22.ToString("hh:mm:ss tt")); //Reminder Time
                    }
                }
                else
                {
                    lstElementsOfRow.Add("FALSE"); //Reminder On/Off
                    lstElementsOfRow.Add(""); //Reminder Date
                    lstElementsOfRow.Add(""); //Reminder Time
                }
                // The organizer falls back from DisplayName to OriginalDisplayName to
                // EmailAddress. Only an empty string, not null, moves on to the next fallback,
                // because the checks compare with "".
                String strOrganiser = "";
                strOrganiser = calendar.Organizer != null ? calendar.Organizer.DisplayName : "";
                if (strOrganiser == "")
                    strOrganiser = calendar.Organizer != null ? calendar.Organizer.OriginalDisplayName : "";
                if (strOrganiser == "")
                    strOrganiser = calendar.Organizer != null ? calendar.Organizer.EmailAddress : "";

                lstElementsOfRow.Add(strOrganiser); //Organizer
                // Attendees are sorted by recipient type: MAPI_TO goes to Required, MAPI_CC to
                // Optional and MAPI_BCC to Resource. Any other type is dropped.
                List<string> lstRequiredAttendees = new List<string>();
                List<string> lstOptionAttendees = new List<string>();
                List<string> lstResourceAttendees = new List<string>();
                // When Attendees exists but a group ends up empty, that column gets a single
                // space. When Attendees is null, all three columns get an empty string.
                if (calendar.Attendees != null)
                {
                    // Both the sendable and the unsendable recipient lists are merged into the
                    // same three groups, so each group holds recipients from either list.
                    foreach (MapiRecipient mai in calendar.Attendees.AppointmentRecipients)
                    {
                        if (mai.RecipientType == MapiRecipientType.MAPI_TO)
                        {
                            String strTempRecieptList = "";
                            strTempRecieptList = mai.DisplayName;
                            if (strTempRecieptList == "")
                                strTempRecieptList = mai.EmailAddress;
                            else
                                strTempRecieptList = strTempRecieptList + " - " + mai.EmailAddress;

                            lstRequiredAttendees.Add(strTempRecieptList); //Required Attendees
                        }
                        else if (mai.RecipientType == MapiRecipientType.MAPI_CC)
                        {
                            String strTempRecieptList = "";
                            strTempRecieptList = mai.DisplayName;
                            if (strTempRecieptList == "")
                                strTempRecieptList = mai.EmailAddress;
                            else
                                strTempRecieptList = strTempRecieptList + " - " + mai.EmailAddress;

                            lstOptionAttendees.Add(strTempRecieptList); //Optional Attendees
                        }
                        else if (mai.RecipientType == MapiRecipientType.MAPI_BCC)
                        {
                            String strTempRecieptList = "";
                            strTempRecieptList = mai.DisplayName;
                            if (strTempRecieptList == "")
                                strTempRecieptList = mai.EmailAddress;
                            else
                                strTempRecieptList = strTempRecieptList + " - " + mai.EmailAddress;

                            lstResourceAttendees.Add(strTempRecieptList); //Resource Attendees
                        }
                    }

                    // For unsendable CC and BCC recipients the name and address are joined with
                    // "-" without spaces, unlike the sendable list.
                    foreach (MapiRecipient mai in calendar.Attendees.AppointmentUnsendableRecipients)
                    {
                        if (mai.RecipientType == MapiRecipientType.MAPI_TO)
                        {
                            String strTempRecieptList = "";
                            strTempRecieptList = mai.DisplayName;
                            if (strTempRecieptList == "")
                                strTempRecieptList = mai.EmailAddress;
                            else
                                strTempRecieptList = strTempRecieptList + " - " + mai.EmailAddress;

                            lstRequiredAttendees.Add(strTempRecieptList); //Required Attendees
                        }
                        else if (mai.RecipientType == MapiRecipientType.MAPI_CC)
                        {
                            String strTempRecieptList = "";
                            strTempRecieptList = mai.DisplayName;
                            if (strTempRecieptList == "")
                                strTempRecieptList = mai.EmailAddress;
                            else
                                strTempRecieptList = strTempRecieptList + "-" + mai.EmailAddress;

                            lstOptionAttendees.Add(strTempRecieptList); //Optional Attendees
                        }
                        else if (mai.RecipientType == MapiRecipientType.MAPI_BCC)
                        {
                            String strTempRecieptList = "";
                            strTempRecieptList = mai.DisplayName;
                            if (strTempRecieptList == "")
                                strTempRecieptList = mai.EmailAddress;
                            else
                                strTempRecieptList = strTempRecieptList + "-" + mai.EmailAddress;

                            lstResourceAttendees.Add(strTempRecieptList); //Resource Attendees
                        }
                    }
                    // Entries within a group are joined with "; ", giving one cell per group.
                    lstElementsOfRow.Add(lstRequiredAttendees.Count > 0 ? string.Join("; ", lstRequiredAttendees) : " ");
                    lstElementsOfRow.Add(lstOptionAttendees.Count > 0 ? string.Join("; ", lstOptionAttendees) : " ");
                    lstElementsOfRow.Add(lstResourceAttendees.Count > 0 ? string.Join("; ", lstResourceAttendees) : " ");
                }
                else
                {
                    lstElementsOfRow.Add(""); //Required Attendees
                    lstElementsOfRow.Add(""); //Optional Attendees
                    lstElementsOfRow.Add(""); //Resource Attendees
                }

                // Billing, categories and, further down, location and mileage are copied as text,
                // with null mapped to "". Several categories are joined with "; ".
                lstElementsOfRow.Add(calendar.Billing != null ? calendar.Billing : ""); //Billing Info
                lstElementsOfRow.Add(calendar.Categories != null ? String.Join("; ", calendar.Categories) : ""); //Categories

                // The description is reduced to plain text according to the body format: HTML goes
                // through funToConvertHtmlToPlainText, RTF through a RichTextBox, and anything
                // else uses Body directly.
                if (calendar.BodyType == BodyContentType.Html)
                {
                    String HTMLCode = "";

                    HTMLCode = funToConvertHtmlToPlainText(calendar.BodyHtml);
                    // A fixed leading text that can survive the HTML-to-text conversion is
                    // stripped. Replace removes every occurrence of that text in the description,
                    // not only the leading one.
                    if (HTMLCode.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                    {
                        HTMLCode = HTMLCode.Replace("Clean false false false EN-US X-NONE X-NONE ", "");
                    }
                    lstElementsOfRow.Add(HTMLCode); //Description
                }
                else if (calendar.BodyType == BodyContentType.Rtf)
                {
                    String HTMLCode = "";

                    // A temporary RichTextBox parses the RTF and exposes its plain Text. The using
                    // block disposes the control after each item.
                    using (RichTextBox RichEditCtrl = new RichTextBox())
                    {
                        RichEditCtrl.Rtf = calendar.BodyRtf;
                        HTMLCode = RichEditCtrl.Text;
                    }
                    lstElementsOfRow.Add(HTMLCode); //Description
                }
                else
                {
                    lstElementsOfRow.Add(calendar.Body != null ? calendar.Body : ""); //Description in Body
                }

                lstElementsOfRow.Add(calendar.Location != null ? calendar.Location : ""); //Location
                lstElementsOfRow.Add(calendar.Mileage != null ? calendar.Mileage : ""); //Mileage

                String strImportance = "";
                // Importance is read from PR_IMPORTANCE: 0 gives "Low", 2 gives "High", and 1 or
                // any other value gives "Normal". When the property is absent the column is an
                // empty string, not "Normal".
                if (calendar.Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE))
                {
                    int iImportance = calendar.Properties[MapiPropertyTag.PR_IMPORTANCE].GetInt32();
                    if (iImportance == 0)
                    {
                        strImportance = "Low";
                    }
                    else if (iImportance == 1)
                    {
                        strImportance = "Normal";
                    }
                    else if (iImportance == 2)
                    {
                        strImportance = "High";
                    }
                    else
                    {
                        strImportance = "Normal";
                    }
                }

                lstElementsOfRow.Add(strImportance); //Importance

                // Private sensitivity shows up twice: as "TRUE" in the Private column and as
                // "Private" in the Sensitivity column below.
                if (calendar.Sensitivity == MapiSensitivity.Private)
                {
                    lstElementsOfRow.Add("TRUE"); //Private
                }
                else
                {
                    lstElementsOfRow.Add("FALSE"); //Private
                }

                // Sensitivity values other than Confidential, Private or Personal are written as
                // "Normal".
                if (calendar.Sensitivity == MapiSensitivity.Confidential)
                {
                    lstElementsOfRow.Add("Confidential"); //Sensitivity
                }
                else if (calendar.Sensitivity == MapiSensitivity.Private)
                {
                    lstElementsOfRow.Add("Private"); //Sensitivity
                }
                else if (calendar.Sensitivity == MapiSensitivity.Personal)
                {
                    lstElementsOfRow.Add("Personal"); //Sensitivity
                }
                else
                {
                    lstElementsOfRow.Add("Normal"); //Sensitivity
                }

                // Busy status is written as a numeric code: Tentative 1, Busy 2, Free 3,
                // OutOfOffice 4, and any other status 0.
                if (calendar.BusyStatus == MapiCalendarBusyStatus.Busy)
                {
                    lstElementsOfRow.Add("2"); //Show Time As
                }
                else if (calendar.BusyStatus == MapiCalendarBusyStatus.Free)
                {
                    lstElementsOfRow.Add("3"); //Show Time As
                }
                else if (calendar.BusyStatus == MapiCalendarBusyStatus.OutOfOffice)
                {
                    lstElementsOfRow.Add("4"); //Show Time As
                }
                else if (calendar.BusyStatus == MapiCalendarBusyStatus.Tentative)
                {
                    lstElementsOfRow.Add("1"); //Show Time As
                }
                else
                {
                    lstElementsOfRow.Add("0"); //Show Time As
                }

            }
            catch (Exception ex)
            {
                // The full log gets the timestamp, message and stack trace. The outer report below
                // omits the stack trace.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // The list is returned on both the success and the failure path.
            return lstElementsOfRow;
        }
        #endregion

        #region Task TO Csv ,XLSX ,JSON

        /// <summary>
        /// Builds one task row in a fixed column order: subject, start date, due date, reminder
        /// flag, reminder date and time, date completed, percent complete, total and actual work,
        /// billing, categories, companies, contacts, mileage, description, importance, private
        /// flag, role, owner, sensitivity and status. As with calendar rows, an exception leaves a
        /// shorter list that is still returned after logging.
        /// </summary>
        private List<string> funToSaveTaskAsCSVReturnRow(MapiTask task)
        {
            List<string> lstElementsOfRow = new List<string>();
            try
            {
                lstElementsOfRow.Add(task.Subject != null ? task.Subject : ""); //Subject

                DateTime dt_V;
                DateTime dt_VV = task.StartDate;
                DateTime dt_12 = task.StartDate;
                // Unlike calendar items, every task date is passed through funToReturnDateLocal
                // unconditionally, with no time-zone check. Start, due and completed dates carry
                // only the date part, with no time column.
                DateTime dt_11 = funToReturnDateLocal(dt_12);

                lstElementsOfRow.Add(dt_11.ToString("MM-dd-yyyy"));//Start Date

                dt_V = task.DueDate;
                dt_12 = task.DueDate;
                dt_11 = funToReturnDateLocal(dt_12);

                lstElementsOfRow.Add(dt_11.ToString("MM-dd-yyyy"));//Due Date
                DateTime dt_R;
                // An unset reminder still adds two empty columns, so the column count stays fixed.
                if (task.ReminderSet == true)
                {
                    lstElementsOfRow.Add("TRUE"); //Reminder On/Off
                    dt_R = task.ReminderTime;
                    dt_12 = task.ReminderTime;
                    dt_11 = funToReturnDateLocal(dt_12);
                    lstElementsOfRow.Add(dt_11.ToString("MM-dd-yyyy")); //Reminder Date
                    lstElementsOfRow.Add(dt_11.ToString("hh:mm:ss tt")); //Reminder Time
                }
                else
                {
                    lstElementsOfRow.Add("FALSE"); //Reminder On/Off
                    lstElementsOfRow.Add(""); //Reminder Date
                    lstElementsOfRow.Add(""); //Reminder Time
                }

                // The completed date is formatted whether or not the task is complete, so an
                // unfinished task gets whatever DateCompleted holds.
                DateTime dt_C = task.DateCompleted;
                DateTime dt_CC = task.DateCompleted;
                DateTime dt_CCC = funToReturnDateLocal(dt_CC);
                lstElementsOfRow.Add(dt_CCC.ToString("MM-dd-yyyy")); //Date Completed
                // PercentComplete is scaled to a fraction. For example, 50 gives 0.5 and is
                // written as "0.50", while 100 gives 1.00.
                double dPercentComplete = (float)task.PercentComplete / 100d;
                // A trailing ".00" is stripped, so 100 percent becomes "1" and 0 percent becomes
                // "0", but 50 percent stays "0.50". The text depends on the current culture's
                // decimal separator.
                lstElementsOfRow.Add(dPercentComplete.ToString("0.00").Replace(".00", "")); //Complete
                // The work values are written as their plain numeric ToString text, with no unit
                // conversion.
                lstElementsOfRow.Add(task.EstimatedEffort.ToString()); //Total Work
                lstElementsOfRow.Add(task.ActualEffort.ToString()); //Actual Work

                lstElementsOfRow.Add(task.Billing != null ? task.Billing : ""); //Billing Info
                lstElementsOfRow.Add(task.Categories != null ? String.Join("; ", task.Categories) : ""); //Categories
                lstElementsOfRow.Add(task.Companies != null ? String.Join("; ", task.Companies) : ""); //Companies

                // Contacts are found by scanning named properties for the one whose NameId equals
                // the given id, then reading its value from Properties by tag. If several match,
                // the last match wins.
                string[] Contacts = null;
                foreach (MapiNamedProperty map in task.NamedProperties.Values)
                {
                    MapiProperty mp = null;
                    if (map.NameId == "0x853A")
                    {
                        if (task.Properties.TryGetValue(map.Tag, out mp) == true)
                        {
                            // A string array is used as is. Any other enumerable value is
                            // converted item by item with ToString, and null items stay null in
                            // the array.
                            var v_first = mp.GetValue() as string[];
                            if (v_first != null)
                                Contacts = v_first;
                            else
                            {
                                var v_two = mp.GetValue() as System.Collections.IEnumerable;
                                if (v_two != null)
                                {
                                    var list = new List<string>();
                                    foreach (var v_child in v_two)
                                        list.Add(v_child != null ? v_child.ToString() : null);
                                    Contacts = list.ToArray();
                                }
                            }
                        }
                    }
                }
                // String.Join writes null entries as empty text, so a null item leaves an empty
                // slot between separators.
                lstElementsOfRow.Add(Contacts != null ? String.Join("; ", Contacts) : ""); //Contacts
                lstElementsOfRow.Add(task.Mileage != null ? task.Mileage : ""); //Mileage

                // The description follows the same three-way plain-text reduction as calendar
                // rows.
                if (task.BodyType == BodyContentType.Html)
                {
                    String HTMLCode = "";
                    HTMLCode = funToConvertHtmlToPlainText(task.BodyHtml);
                    if (HTMLCode.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                    {
                        HTMLCode = HTMLCode.Replace("Clean false false false EN-US X-NONE X-NONE ", "");
                    }
                    lstElementsOfRow.Add(HTMLCode); //Description
                }
                else if (task.BodyType == BodyContentType.Rtf)
                {
                    String HTMLCode = "";

                    using (RichTextBox RichEditCtrl = new RichTextBox())
                    {
                        RichEditCtrl.Rtf = task.BodyRtf;
                        HTMLCode = RichEditCtrl.Text;
                    }
                    lstElementsOfRow.Add(HTMLCode); //Description
                }
                else
                {
                    lstElementsOfRow.Add(task.Body != null ? task.Body : ""); //Description in Body
                }

                // The importance mapping matches the calendar row: absent gives "", 0 gives Low, 2
                // gives High, and anything else gives Normal.
                String strImportance = "";
                if (task.Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE))
                {
                    int iImportance = task.Properties[MapiPropertyTag.PR_IMPORTANCE].GetInt32();
                    if (iImportance == 0)
                    {
                        strImportance = "Low";
                    }
                    else if (iImportance == 1)
                    {
                        strImportance = "Normal";
                    }
                    else if (iImportance == 2)
                    {
                        strImportance = "High";
                    }
                    else
                    {
                        strImportance = "Normal";
                    }
                }
                lstElementsOfRow.Add(strImportance); //Importance

                if (task.Sensitivity == MapiSensitivity.Private)
                {

                    lstElementsOfRow.Add("TRUE"); //Private

                }
                else
                {

                    lstElementsOfRow.Add("FALSE"); //Private
                }

                // Role is taken as text from the TaskRole property, and the column is left empty
                // when that lookup yields null.
                string strRole = "";
                MapiProperty mpProperty = task.Properties[KnownPropertyList.TaskRole];
                if (mpProperty != null)
                {
                    strRole = mpProperty.GetString();
                }

                lstElementsOfRow.Add(strRole); //Role

                // Owner is always written as the fixed text "Not Available", whatever the task
                // holds.
                String strOwner = "Not Available";
                lstElementsOfRow.Add(strOwner); //Owner

                // Sensitivity values other than Confidential, Private or Personal become "Normal".
                if (task.Sensitivity == MapiSensitivity.Confidential)
                {
                    lstElementsOfRow.Add("Confidential"); //Sensitivity
                }
                else if (task.Sensitivity == MapiSensitivity.Private)
                {
                    lstElementsOfRow.Add("Private"); //Sensitivity
                }
                else if (task.Sensitivity == MapiSensitivity.Personal)
                {
                    lstElementsOfRow.Add("Personal"); //Sensitivity
                }
                else
                {
                    lstElementsOfRow.Add("Normal"); //Sensitivity
                }

                // Status names are written without spaces, such as "InProgress". Any status not
                // listed here is written as "Waiting".
                if (task.Status == MapiTaskStatus.Complete)
                {
                    lstElementsOfRow.Add("Complete"); //Status
                }
                else if (task.Status == MapiTaskStatus.Deferred)
                {
                    lstElementsOfRow.Add("Deferred"); //Status
                }
                else if (task.Status == MapiTaskStatus.InProgress)
                {
                    lstElementsOfRow.Add("InProgress"); //Status
                }
                else if (task.Status == MapiTaskStatus.NotStarted)
                {
                    lstElementsOfRow.Add("NotStarted"); //Status
                }
                else
                {
                    lstElementsOfRow.Add("Waiting"); //Status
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
            // The row is returned whether it is complete or cut short by an exception.
            return lstElementsOfRow;
        }
        #endregion

        #region Save All Contact As Csv ,XLSX ,JSON

        /// <summary>
        /// Only the first worksheet is scanned. Any string cell longer than 32760 characters is cut
        /// to its first 32760 characters, which keeps it under Excel's limit of 32,767 characters
        /// per cell. The workbook is then saved as XLSX at strPath.
        /// </summary>
        void funToTrimExcelCellStringAndSave(Workbook wrbk, String strPath)
        {
            try
            {
                // The trimmed value is written back into the same cell with PutValue, so the
                // workbook in memory is changed as well as the file.
                foreach (Cell cell in wrbk.Worksheets[0].Cells)
                {
                    if (cell.Type == CellValueType.IsString && cell.StringValue.Length > 32760)
                    {
                        String Sub = cell.StringValue.Substring(0, 32760);
                        cell.PutValue(Sub);
                    }
                }
                // Any failure while trimming or saving is logged here and not rethrown. The caller
                // still disposes the workbook and clears its created flag, so that workbook's rows
                // are lost.
                wrbk.Save(strPath, SaveFormat.Xlsx);
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Writes whichever of the five workbooks (Email, Calendar, Task, Contact, DistList) exist
        /// into strAttachPath, naming each file after its item type with an extension matching the
        /// chosen format. It then disposes each saved workbook, sets its field to null and clears
        /// its created flag, so the next batch starts fresh. Calling it again with no workbooks
        /// open does nothing.
        /// </summary>
        public void funToSaveCsvXlsxJson(String strAttachPath)
        {
            try
            {
                // m_Choosed is compared case-sensitively. For any other value nothing is saved,
                // and open workbooks stay open.
                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                {
                    // Workbooks are handled in a fixed order: Email, Calendar, Task, Contact, then
                    // DistList. An exception escaping a CSV or JSON save jumps to the outer catch,
                    // so later workbooks are neither saved nor disposed and keep their created
                    // flags.
                    if (m_Workbook_Email != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            // CSV output uses UTF-8 with a comma separator. Each save writes a
                            // file named after its item type directly under strAttachPath, joined
                            // with a backslash.
                            Aspose.Cells.TxtSaveOptions Option = new Aspose.Cells.TxtSaveOptions(Aspose.Cells.SaveFormat.CSV);
                            Option.Encoding = System.Text.Encoding.UTF8;
                            Option.Separator = ',';
                            m_Workbook_Email.Save(strAttachPath + @"\Email.csv", Option);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Email.Save(strAttachPath + @"\Email.json", Aspose.Cells.SaveFormat.Json);
                        }
                        else
                        {

                            // The XLSX path goes through the trimming helper, which swallows its
                            // own errors. Because of that, disposal below still runs even if the
                            // save failed.
                            funToTrimExcelCellStringAndSave(m_Workbook_Email, strAttachPath + @"\Email.xlsx");
                        }
                        // Dispose, then null, then clearing the created flag, together mark the
                        // item type as having no open workbook.
                        m_Workbook_Email.Dispose();
                        m_Workbook_Email = null;
                        m_bEmailCreated = false;
                    }
                    // The Calendar workbook follows the same save, dispose and reset sequence as
                    // Email and writes to a file named Calendar.
                    if (m_Workbook_Calendar != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            Aspose.Cells.TxtSaveOptions Option = new Aspose.Cells.TxtSaveOptions(Aspose.Cells.SaveFormat.CSV);
                            Option.Encoding = System.Text.Encoding.UTF8;
                            Option.Separator = ',';
                            m_Workbook_Calendar.Save(strAttachPath + @"\Calendar.csv", Option);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Calendar.Save(strAttachPath + @"\Calendar.json", Aspose.Cells.SaveFormat.Json);
                        }
                        else
                        {

                            funToTrimExcelCellStringAndSave(m_Workbook_Calendar, strAttachPath + @"\Calendar.xlsx");
                        }
                        m_Workbook_Calendar.Dispose();
                        m_Workbook_Calendar = null;
                        m_bCalendarCreated = false;
                    }
                    // The Task workbook follows the same sequence and writes to a file named Task.
                    if (m_Workbook_Task != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            Aspose.Cells.TxtSaveOptions Option = new Aspose.Cells.TxtSaveOptions(Aspose.Cells.SaveFormat.CSV);
                            Option.Encoding = System.Text.Encoding.UTF8;
                            Option.Separator = ',';
                            m_Workbook_Task.Save(strAttachPath + @"\Task.csv", Option);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Task.Save(strAttachPath + @"\Task.json", Aspose.Cells.SaveFormat.Json);
                        }
                        else
                        {

                            funToTrimExcelCellStringAndSave(m_Workbook_Task, strAttachPath + @"\Task.xlsx");
                        }
                        m_Workbook_Task.Dispose();
                        m_Workbook_Task = null;
                        m_bTaskCreated = false;
                    }
                    // The Contact workbook follows the same sequence and writes to a file named
                    // Contact.
                    if (m_Workbook_Contact != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            Aspose.Cells.TxtSaveOptions Option = new Aspose.Cells.TxtSaveOptions(Aspose.Cells.SaveFormat.CSV);
                            Option.Encoding = System.Text.Encoding.UTF8;
                            Option.Separator = ',';
                            m_Workbook_Contact.Save(strAttachPath + @"\Contact.csv", Option);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_Contact.Save(strAttachPath + @"\Contact.json", Aspose.Cells.SaveFormat.Json);
                        }
                        else
                        {
                            funToTrimExcelCellStringAndSave(m_Workbook_Contact, strAttachPath + @"\Contact.xlsx");
                        }
                        m_Workbook_Contact.Dispose();
                        m_Workbook_Contact = null;
                        m_bContactCreated = false;
                    }
                    // The DistList workbook follows the same sequence and writes to a file named
                    // DistList.
                    if (m_Workbook_DistList != null)
                    {
                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV"))
                        {
                            Aspose.Cells.TxtSaveOptions Option = new Aspose.Cells.TxtSaveOptions(Aspose.Cells.SaveFormat.CSV);
                            Option.Encoding = System.Text.Encoding.UTF8;
                            Option.Separator = ',';
                            m_Workbook_DistList.Save(strAttachPath + @"\DistList.csv", Option);
                        }
                        else if (Kernel_Email_Converter.m_Choosed.Equals("JSON"))
                        {
                            m_Workbook_DistList.Save(strAttachPath + @"\DistList.json", Aspose.Cells.SaveFormat.Json);
                        }
                        else
                        {
                            funToTrimExcelCellStringAndSave(m_Workbook_DistList, strAttachPath + @"\DistList.xlsx");
                        }
                        m_Workbook_DistList.Dispose();
                        m_Workbook_DistList = null;
                        m_bDistListCreated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from any save are only logged here and not rethrown, so the caller does
                // not see the failure.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
        #endregion
        #endregion
    }
}
