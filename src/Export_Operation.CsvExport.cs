/*
 * Appends one Outlook MSG item to an export workbook chosen by its message class prefix: contact,
 * distribution list, calendar, task or email. Each kind keeps its own workbook field and created
 * flag on the form. The first item of a kind builds that workbook from strAttachmentPath, and
 * later items of the same kind reuse it. A row helper turns the item into a list of cell strings,
 * which go into the first worksheet below the last used row, followed by one column of attachment
 * names. Failures are logged and swallowed, so a per-item batch loop can keep calling this method.
 */
using Aspose.Cells;
using Aspose.Email;
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{

    public partial class Export_Operation : Form
    {
        /// <summary>
        /// Writes cells only and never saves a workbook. strAttachmentPath matters only on the
        /// first call for each kind, when that kind's workbook is initialized, and is ignored once
        /// the created flag is set. strListAttachment is read only when m_BoolSaveAttachment is
        /// true.
        /// </summary>
        public void funToExportInCsv(MapiMessage item, string Type, List<string> strListAttachment, string strAttachmentPath)
        {
            try
            {
                // Any Type other than the exact, case-sensitive string MSG skips every branch, and
                // the call writes nothing.
                if (Type == "MSG")
                {
                    MapiMessage mapiMessage1 = item;
                    // Prefix tests ignore case, so classes such as ipm.contact or
                    // IPM.Contact.Custom also land here. A null MessageClass fails every test and
                    // is exported by the final else branch as an email.
                    if (mapiMessage1.MessageClass != null && mapiMessage1.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
                    {
                        // If the converted item is not a MapiContact, the cast throws
                        // InvalidCastException. The catch below logs it, and no row is written for
                        // this item.
                        MapiContact contact = (MapiContact)mapiMessage1.ToMapiMessageItem();
                        // A set flag with a null workbook means the contact is skipped without a
                        // message, because this branch never retries initialization.
                        if (m_bContactCreated)
                        {
                            if (m_Workbook_Contact != null)
                            {
                                // Rows always go to the first worksheet of the kind's workbook.
                                var cl = m_Workbook_Contact.Worksheets[0];
                                List<string> htRow = funToSaveContactAsCSVReturnRow(contact);

                                // MaxDataRow is the index of the last row holding data, or -1 on
                                // an empty sheet, so the new row goes right below it. If
                                // initialization wrote a header in row 0, the first contact lands
                                // in row 1 and the next in row 2.
                                int row1 = cl.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htRow.Count; column++)
                                {
                                    cl.Cells[row1, column].PutValue(htRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    // The attachment text goes in the column just past the item
                                    // fields, so with three fields it lands in column 3. Names are
                                    // joined with a semicolon and a space: a.pdf and b.txt become
                                    // "a.pdf; b.txt", and an empty list gives an empty cell.
                                    cl.Cells[row1, htRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    // Without saved attachments, the names are read from the
                                    // message itself through the helper, and the result is joined
                                    // the same way.
                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    cl.Cells[row1, htRow.Count].PutValue(string.Join("; ", astrName));
                                }
                            }
                        }
                        else
                        {
                            // On the first contact of the run the workbook is created. If this
                            // returns null the flag stays false, so the next contact tries
                            // initialization again instead of being skipped.
                            m_Workbook_Contact = funToSaveContactAsCSVInitialize(strAttachmentPath);
                            if (m_Workbook_Contact != null)
                            {
                                // The flag is set only after a non-null workbook, so the usual
                                // state behind a set flag is a usable workbook.
                                m_bContactCreated = true;
                                var cl = m_Workbook_Contact.Worksheets[0];
                                List<string> htRow = funToSaveContactAsCSVReturnRow(contact);

                                int row1 = cl.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htRow.Count; column++)
                                {
                                    cl.Cells[row1, column].PutValue(htRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    cl.Cells[row1, htRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    cl.Cells[row1, htRow.Count].PutValue(string.Join("; ", astrName));
                                }

                            }
                        }
                    }
                    else if (mapiMessage1.MessageClass != null && mapiMessage1.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                    {
                        MapiDistributionList distList = (MapiDistributionList)mapiMessage1.ToMapiMessageItem();
                        if (m_bDistListCreated)
                        {
                            if (m_Workbook_DistList != null)
                            {
                                Aspose.Cells.Worksheet workbook_dislist = m_Workbook_DistList.Worksheets[0];
                                // Unlike the other kinds, a distribution list yields several rows.
                                // Each is written on its own line, starting below the last used
                                // row, and an empty result writes nothing.
                                List<List<string>> htDistListRow = funToSaveDistListAsCSVReturnRow(distList);
                                int row1 = workbook_dislist.Cells.MaxDataRow + 1;
                                // Names are gathered once before the loop, even when
                                // m_BoolSaveAttachment leaves them unused. The same attachment
                                // string is then repeated on every row of the list.
                                List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                foreach (List<string> htDistRow in htDistListRow)
                                {
                                    for (int column = 0; column < htDistRow.Count; column++)
                                    {
                                        workbook_dislist.Cells[row1, column].PutValue(htDistRow[column]);
                                    }
                                    if (m_BoolSaveAttachment)
                                    {
                                        workbook_dislist.Cells[row1, htDistRow.Count].PutValue(string.Join("; ", strListAttachment));
                                    }
                                    else
                                    {
                                        workbook_dislist.Cells[row1, htDistRow.Count].PutValue(string.Join("; ", astrName));
                                    }
                                    // The row is advanced by hand because MaxDataRow was read only
                                    // once. Without this step, every row of the list would
                                    // overwrite the same line.
                                    row1++;
                                }
                            }
                        }
                        else
                        {
                            // This uses the same lazy creation as for contacts: a null result
                            // leaves m_bDistListCreated false, so a later list retries.
                            m_Workbook_DistList = funToSaveDistListAsCSVInitialize(strAttachmentPath);
                            if (m_Workbook_DistList != null)
                            {
                                m_bDistListCreated = true;
                                var workbook_dislist = m_Workbook_DistList.Worksheets[0];
                                List<List<string>> htDistListRow = funToSaveDistListAsCSVReturnRow(distList);
                                int row1 = workbook_dislist.Cells.MaxDataRow + 1;
                                List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                foreach (List<string> htDistRow in htDistListRow)
                                {
                                    for (int column = 0; column < htDistRow.Count; column++)
                                    {
                                        workbook_dislist.Cells[row1, column].PutValue(htDistRow[column]);
                                    }
                                    if (m_BoolSaveAttachment)
                                    {
                                        workbook_dislist.Cells[row1, htDistRow.Count].PutValue(string.Join("; ", strListAttachment));
                                    }
                                    else
                                    {
                                        workbook_dislist.Cells[row1, htDistRow.Count].PutValue(string.Join("; ", astrName));
                                    }
                                    row1++;
                                }
                            }
                        }
                    }
                    else if (mapiMessage1.MessageClass != null && (mapiMessage1.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || mapiMessage1.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
                    {
                        // Classes starting with IPM.Appointment or IPM.Schedule arrive here.
                        // Because this test comes before the task test, IPM.Schedule items always
                        // take the calendar path, and swapping the two branches would change where
                        // they are exported.
                        MapiCalendar calendar = (MapiCalendar)mapiMessage1.ToMapiMessageItem();
                        if (m_bCalendarCreated)
                        {
                            if (m_Workbook_Calendar != null)
                            {
                                var cl = m_Workbook_Calendar.Worksheets[0];
                                List<string> htAppointmentRow = funToSaveCalendarAsCSVReturnRow(calendar);

                                // The calendar row follows the same pattern: one row after
                                // MaxDataRow, then the attachment text at column index
                                // htAppointmentRow.Count.
                                int row1 = cl.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htAppointmentRow.Count; column++)
                                {
                                    cl.Cells[row1, column].PutValue(htAppointmentRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    cl.Cells[row1, htAppointmentRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    cl.Cells[row1, htAppointmentRow.Count].PutValue(string.Join("; ", astrName));
                                }
                            }
                        }
                        else
                        {
                            // On the first calendar item the workbook is created. A null result
                            // keeps m_bCalendarCreated false, so the next calendar item tries
                            // again.
                            m_Workbook_Calendar = funToSaveCalendarAsCSVInitialize(strAttachmentPath);
                            if (m_Workbook_Calendar != null)
                            {
                                m_bCalendarCreated = true;
                                var cl = m_Workbook_Calendar.Worksheets[0];
                                List<string> htAppointmentRow = funToSaveCalendarAsCSVReturnRow(calendar);

                                int row1 = cl.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htAppointmentRow.Count; column++)
                                {
                                    cl.Cells[row1, column].PutValue(htAppointmentRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    cl.Cells[row1, htAppointmentRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    cl.Cells[row1, htAppointmentRow.Count].PutValue(string.Join("; ", astrName));
                                }
                            }
                        }
                    }
                    else if (mapiMessage1.MessageClass != null && (mapiMessage1.MessageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase) || mapiMessage1.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
                    {
                        // This branch is reached only for classes starting with IPM.Task, since
                        // IPM.Schedule is claimed by the calendar test above.
                        MapiTask task = (MapiTask)mapiMessage1.ToMapiMessageItem();
                        if (m_bTaskCreated)
                        {
                            if (m_Workbook_Task != null)
                            {
                                var cl = m_Workbook_Task.Worksheets[0];
                                List<string> htTaskRow = funToSaveTaskAsCSVReturnRow(task);

                                int row1 = cl.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htTaskRow.Count; column++)
                                {
                                    cl.Cells[row1, column].PutValue(htTaskRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    cl.Cells[row1, htTaskRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    cl.Cells[row1, htTaskRow.Count].PutValue(string.Join("; ", astrName));
                                }
                            }
                        }
                        else
                        {
                            // On the first task the workbook is created. On a null result the flag
                            // stays false, and the next task retries.
                            m_Workbook_Task = funToSaveTaskAsCSVInitialize(strAttachmentPath);
                            if (m_Workbook_Task != null)
                            {
                                m_bTaskCreated = true;
                                var cl = m_Workbook_Task.Worksheets[0];
                                List<string> htTaskRow = funToSaveTaskAsCSVReturnRow(task);

                                int row1 = cl.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htTaskRow.Count; column++)
                                {
                                    cl.Cells[row1, column].PutValue(htTaskRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    cl.Cells[row1, htTaskRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {

                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    cl.Cells[row1, htTaskRow.Count].PutValue(string.Join("; ", astrName));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every other class, including plain mail and a null class, is exported
                        // with the email row layout.
                        if (m_bEmailCreated)
                        {
                            if (m_Workbook_Email != null)
                            {
                                var worksheet = m_Workbook_Email.Worksheets[0];
                                // The email row is built from the whole message, because no typed
                                // conversion is done for this branch.
                                List<string> htRow = funToSaveEmailAsCSVReturnRow(mapiMessage1);
                                int row1 = worksheet.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htRow.Count; column++)
                                {
                                    worksheet.Cells[row1, column].PutValue(htRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    worksheet.Cells[row1, htRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    worksheet.Cells[row1, htRow.Count].PutValue(string.Join("; ", astrName));
                                }
                            }
                        }
                        else
                        {
                            // On the first email the workbook is created, with the same
                            // retry-on-null rule as the other kinds.
                            m_Workbook_Email = funToSaveEmailAsCSVInitialize(strAttachmentPath);
                            if (m_Workbook_Email != null)
                            {
                                m_bEmailCreated = true;
                                var worksheet = m_Workbook_Email.Worksheets[0];
                                List<string> htRow = funToSaveEmailAsCSVReturnRow(mapiMessage1);
                                // The first email row lands just below whatever initialization
                                // left on the sheet.
                                int row1 = worksheet.Cells.MaxDataRow + 1;
                                for (int column = 0; column < htRow.Count; column++)
                                {
                                    worksheet.Cells[row1, column].PutValue(htRow[column]);
                                }
                                if (m_BoolSaveAttachment)
                                {
                                    worksheet.Cells[row1, htRow.Count].PutValue(string.Join("; ", strListAttachment));
                                }
                                else
                                {
                                    List<string> astrName = FunToReturnAttachmentNameCSV(item, 1);
                                    worksheet.Cells[row1, htRow.Count].PutValue(string.Join("; ", astrName));
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                // Failures in conversion, row building or cell writing all end up here. The
                // exception is not rethrown, so cells already written for this item stay in the
                // workbook and the caller moves on to its next item. WriteLog receives the
                // timestamp, message and stack trace, followed by a separator line.
                WriteLog(System.DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                // The outer report receives only the timestamp and message, without the stack
                // trace, and only when m_BoolLogReport is on.
                if (m_BoolLogReport)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + Ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }


    }

}
