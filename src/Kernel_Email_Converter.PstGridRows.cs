/*
 * Turns one Outlook item from a PST store into one row of dataGridView1. toAddPSTMSG takes a
 * MessageInfo, extracts the full MapiMessage from m_PS and tags the row with the item's
 * EntryIdString. toAddPSTMSGMapi takes a message that is already extracted, plus the entry id the
 * caller supplies. Both choose a branch by message class and fill five cells: a type icon, an
 * optional attachment icon, then three text columns. Grid writes go through Invoke, so either
 * method can run on a worker thread. Errors are written with WriteLog instead of being thrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;

using System.Windows.Forms;
using Aspose.Cells;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Builds and appends a grid row for a PST item that is still described only by its
        /// MessageInfo. type1 is not read in this method.
        /// </summary>
        public void toAddPSTMSG(MessageInfo msg, int type1)
        {
            // The Invoke lambdas capture this local. The first lambda stores the new row index
            // here, and the second reads it back.
            int iRow = 0;
            try
            {
                // The branches below upper-case both sides, so matching ignores case. They are
                // tested in order and the first match wins. For example,
                // "IPM.Schedule.Meeting.Request" fails the contact, list and task tests and falls
                // into the calendar branch through StartsWith.
                string PST_MSG_CLASS = msg.MessageClass;
                if (PST_MSG_CLASS.ToUpper() == "IPM.Contact".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.CONTACT".ToUpper()))
                {
                    // Every branch extracts the full message from the shared store m_PS, because
                    // MessageInfo lacks attachments, dates and the typed item.
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    // ToMapiMessageItem gives the typed view for the class. The cast assumes a
                    // class containing IPM.CONTACT always yields a MapiContact; otherwise the cast
                    // throws and the catch logs it.
                    MapiContact ct = (MapiContact)m.ToMapiMessageItem();
                    // Cell layout: [0] type icon, [1] attachment marker, [2..4] text. For contacts
                    // the text cells are display name, job title and company.
                    Object[] rows = new object[] { imageList1.Images[1], null, ct.NameInfo.DisplayName, ct.ProfessionalInfo.Title, ct.ProfessionalInfo.CompanyName };
                    // Cell 1 stays null unless the item has at least one attachment; then it gets
                    // image 5.
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    // Invoke runs the delegate on the grid's UI thread and blocks until it
                    // returns. Rows.Add's index is therefore in iRow before the next call reads
                    // it.
                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    // The Tag holds the entry id so later code can find the PST item again from
                    // the selected row. If this call fails, the row stays without a Tag and the
                    // error goes to the log.
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else if (PST_MSG_CLASS.ToUpper() == "IPM.DistList".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.DistList".ToUpper()))
                {
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    // For distribution lists, cell 3 comes from msg.Subject and cell 4 is
                    // DeliveryTime.ToString() with no ToLocalTime, unlike the other date branches.
                    Object[] rows = new object[] { imageList1.Images[1], null, null, msg.Subject, m.DeliveryTime.ToString() };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    // Cell 2 follows the grid's current header. Under "FROM" it shows the sender
                    // name; under any other header it shows the DisplayTo recipients.
                    if (dataGridView1.Columns[2].HeaderText == "FROM")
                    {
                        rows[2] = m.SenderName;
                    }
                    else
                    {
                        rows[2] = m.DisplayTo;
                    }
                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else if (PST_MSG_CLASS.ToUpper() == "IPM.Schedule".ToUpper() || PST_MSG_CLASS.ToUpper().StartsWith("IPM.Schedule".ToUpper()) || PST_MSG_CLASS.ToUpper() == "IPM.Appointment".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.APPOINTMENT".ToUpper()))
                {
                    // Matches appointments and every class starting with IPM.SCHEDULE, all read as
                    // MapiCalendar.
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    MapiCalendar ca = (MapiCalendar)m.ToMapiMessageItem();
                    // Start and end are shifted to local time and shown as long dates, so times of
                    // day are dropped. A meeting from 09:00 to 17:00 on one day shows the same
                    // date in both cells.
                    Object[] rows = new object[] { imageList1.Images[2], null, ca.Subject, ca.StartDate.ToLocalTime().ToLongDateString(), ca.EndDate.ToLocalTime().ToLongDateString() };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else if (PST_MSG_CLASS.ToUpper() == "IPM.Task".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.TASK".ToUpper()))
                {
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    MapiTask t = (MapiTask)m.ToMapiMessageItem();
                    // Tasks show subject, start date and due date, both converted to local time,
                    // with image 3 as the type icon.
                    Object[] rows = new object[] { imageList1.Images[3], null, t.Subject, t.StartDate.ToLocalTime().ToLongDateString(), t.DueDate.ToLocalTime().ToLongDateString() };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else if (PST_MSG_CLASS.ToUpper() == "IPM.Journal".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.Journal".ToUpper()))
                {
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    MapiJournal tt = (MapiJournal)m.ToMapiMessageItem();
                    // Journal entries show the start as a short date. Cell 4 starts null and is
                    // filled with the duration once the attachment check is done.
                    Object[] rows = new object[] { imageList1.Images[4], null, tt.Subject, tt.StartTime.ToLocalTime().ToShortDateString(), null };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    // Duration is written with its own ToString, with no unit or format applied.
                    rows[4] = tt.Duration.ToString();
                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else if (PST_MSG_CLASS.ToUpper() == "IPM.Activity".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.Activity".ToUpper()))
                {
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    // Activity classes are also read as MapiJournal and laid out exactly like
                    // journal rows, with the same icon 4.
                    MapiJournal tt = (MapiJournal)m.ToMapiMessageItem();
                    Object[] rows = new object[] { imageList1.Images[4], null, tt.Subject, tt.StartTime.ToLocalTime().ToShortDateString(), null };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    rows[4] = tt.Duration.ToString();
                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else if (PST_MSG_CLASS.ToUpper() == "IPM.StickyNote".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.StickyNote".ToUpper()))
                {
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    // Sticky notes take the subject from the extracted MapiMessage, not from msg,
                    // and show the local delivery date.
                    Object[] rows = new object[] { imageList1.Images[4], null, m.Subject, m.DeliveryTime.ToLocalTime().ToLongDateString(), null };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    // Only a null Categories list leads to "None". A non-null list puts its first
                    // category in cell 4, and any further categories are not shown.
                    if (m.Categories != null)
                    {
                        rows[4] = m.Categories[0];
                    }
                    else
                    {
                        rows[4] = "None";
                    }

                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else if (PST_MSG_CLASS.ToUpper() == "IPM.Note.OutlookHomepage".ToUpper())
                {
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    // Only the exact class IPM.Note.OutlookHomepage reaches this branch. Its row
                    // is built the same way as the default branch below, with mail icon 0 and the
                    // subject from msg.
                    Object[] rows = new object[] { imageList1.Images[0], null, null, msg.Subject, m.DeliveryTime.ToLocalTime().ToLongDateString() };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    if (dataGridView1.Columns[2].HeaderText == "FROM")
                    {
                        rows[2] = m.SenderName;
                    }
                    else
                    {
                        rows[2] = m.DisplayTo;
                    }

                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
                else
                {
                    // Default branch for every class not matched above, including ordinary mail.
                    // Cell 3 is the subject and cell 4 is the local delivery date.
                    MapiMessage m = m_PS.ExtractMessage(msg);
                    Object[] rows = new object[] { imageList1.Images[0], null, null, msg.Subject, m.DeliveryTime.ToLocalTime().ToLongDateString() };
                    if (m.Attachments.Count > 0)
                    {
                        rows[1] = imageList1.Images[5];
                    }
                    // The same header check as the other mail-style branches, so switching the
                    // grid between sent and received views changes only cell 2.
                    if (dataGridView1.Columns[2].HeaderText == "FROM")
                    {
                        rows[2] = m.SenderName;
                    }
                    else
                    {
                        rows[2] = m.DisplayTo;
                    }
                    dataGridView1.Invoke(new Action(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rows);
                    }));
                    dataGridView1.Invoke(new Action(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg.EntryIdString;
                    }));
                }
            }
            catch (Exception er)
            {
                // All failures in any branch end here: extraction, casts, index errors and Invoke
                // exceptions. The log gets a timestamp, the message, the stack trace and a
                // separator line. No row is added if the failure happens before the first Invoke.
                WriteLog(DateTime.Now.ToString() + "___" + er.Message + "\n" + er.StackTrace + "\n______________________________________\n\n\n");
            }
        }

        /// <summary>
        /// Same row building as toAddPSTMSG, but for a MapiMessage the caller has already loaded.
        /// No store access happens here, and the row Tag is the caller's entryId instead of an id
        /// read from the item. type1 is not read.
        /// </summary>
        public void toAddPSTMSGMapi(MapiMessage message, int type1, string entryId)
        {
            // Filled inside the first Invoke delegate and read inside the second. This relies on
            // Invoke being synchronous.
            int iRow = 0;
            try
            {
                    // Branch order and the case-insensitive tests are the same as in toAddPSTMSG.
                    // An item therefore gets the same icon and columns whichever method adds it.
                    string PST_MSG_CLASS = message.MessageClass;
                    if (PST_MSG_CLASS.ToUpper() == "IPM.Contact".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.CONTACT".ToUpper()))
                    {
                        // The typed view comes straight from the message that was passed in. A
                        // class that matches but cannot be cast to MapiContact throws and is
                        // logged.
                        MapiContact ct = (MapiContact)message.ToMapiMessageItem();
                        Object[] rows = new object[] { imageList1.Images[1], null, ct.NameInfo.DisplayName, ct.ProfessionalInfo.Title, ct.ProfessionalInfo.CompanyName };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else if (PST_MSG_CLASS.ToUpper() == "IPM.DistList".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.DistList".ToUpper()))
                    {
                        // Distribution lists take their subject from the message itself here,
                        // since there is no MessageInfo. The delivery time is again shown without
                        // local conversion.
                        Object[] rows = new object[] { imageList1.Images[1], null, null, message.Subject, message.DeliveryTime.ToString() };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        if (dataGridView1.Columns[2].HeaderText == "FROM")
                        {
                            rows[2] = message.SenderName;
                        }
                        else
                        {
                            rows[2] = message.DisplayTo;
                        }
                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else if (PST_MSG_CLASS.ToUpper() == "IPM.Schedule".ToUpper() || PST_MSG_CLASS.ToUpper().StartsWith("IPM.Schedule".ToUpper()) || PST_MSG_CLASS.ToUpper() == "IPM.Appointment".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.APPOINTMENT".ToUpper()))
                    {
                        // Calendar rows show local long dates for start and end, the same as the
                        // extracting method.
                        MapiCalendar ca = (MapiCalendar)message.ToMapiMessageItem();
                        Object[] rows = new object[] { imageList1.Images[2], null, ca.Subject, ca.StartDate.ToLocalTime().ToLongDateString(), ca.EndDate.ToLocalTime().ToLongDateString() };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else if (PST_MSG_CLASS.ToUpper() == "IPM.Task".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.TASK".ToUpper()))
                    {
                        MapiTask t = (MapiTask)message.ToMapiMessageItem();
                        Object[] rows = new object[] { imageList1.Images[3], null, t.Subject, t.StartDate.ToLocalTime().ToLongDateString(), t.DueDate.ToLocalTime().ToLongDateString() };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else if (PST_MSG_CLASS.ToUpper() == "IPM.Journal".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.Journal".ToUpper()))
                    {
                        MapiJournal tt = (MapiJournal)message.ToMapiMessageItem();
                        Object[] rows = new object[] { imageList1.Images[4], null, tt.Subject, tt.StartTime.ToLocalTime().ToShortDateString(), null };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        // Filled after the attachment check, the same as the journal branch in
                        // toAddPSTMSG. Cells 0 to 3 are already set by the array initializer.
                        rows[4] = tt.Duration.ToString();
                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else if (PST_MSG_CLASS.ToUpper() == "IPM.Activity".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.Activity".ToUpper()))
                    {
                        MapiJournal tt = (MapiJournal)message.ToMapiMessageItem();
                        Object[] rows = new object[] { imageList1.Images[4], null, tt.Subject, tt.StartTime.ToLocalTime().ToShortDateString(), null };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        rows[4] = tt.Duration.ToString();
                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else if (PST_MSG_CLASS.ToUpper() == "IPM.StickyNote".ToUpper() || PST_MSG_CLASS.ToUpper().Contains("IPM.StickyNote".ToUpper()))
                    {
                        // Sticky notes use icon 4, the same as journal and activity rows. Cells 2
                        // and 3 are the subject and local delivery date.
                        Object[] rows = new object[] { imageList1.Images[4], null, message.Subject, message.DeliveryTime.ToLocalTime().ToLongDateString(), null };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        // A null Categories list shows "None". Otherwise the first entry is shown.
                        if (message.Categories != null)
                        {
                            rows[4] = message.Categories[0];
                        }
                        else
                        {
                            rows[4] = "None";
                        }

                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else if (PST_MSG_CLASS.ToUpper() == "IPM.Note.OutlookHomepage".ToUpper())
                    {
                        Object[] rows = new object[] { imageList1.Images[0], null, null, message.Subject, message.DeliveryTime.ToLocalTime().ToLongDateString() };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        if (dataGridView1.Columns[2].HeaderText == "FROM")
                        {
                            rows[2] = message.SenderName;
                        }
                        else
                        {
                            rows[2] = message.DisplayTo;
                        }

                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
                    else
                    {
                        // Fallback for ordinary mail and unmatched classes. Cell 2 is filled next
                        // from the header-dependent sender or recipient choice.
                        Object[] rows = new object[] { imageList1.Images[0], null, null, message.Subject, message.DeliveryTime.ToLocalTime().ToLongDateString() };
                        if (message.Attachments.Count > 0)
                        {
                            rows[1] = imageList1.Images[5];
                        }
                        if (dataGridView1.Columns[2].HeaderText == "FROM")
                        {
                            rows[2] = message.SenderName;
                        }
                        else
                        {
                            rows[2] = message.DisplayTo;
                        }
                        dataGridView1.Invoke(new Action(() =>
                        {
                            iRow = dataGridView1.Rows.Add(rows);
                        }));
                        dataGridView1.Invoke(new Action(() =>
                        {
                            dataGridView1.Rows[iRow].Tag = entryId;
                        }));
                    }
            }
            catch (Exception er)
            {
                // Logs the same way as toAddPSTMSG, so a failed item leaves at most a row without
                // a Tag and never stops the caller's loop.
                WriteLog(DateTime.Now.ToString() + "___" + er.Message + "\n" + er.StackTrace + "\n______________________________________\n\n\n");
            }
        }
    }
}
