/*
 * Fills a message grid with rows built from OLM items, and renders single items as an HTML preview
 * file in the temp directory. toAddOLMMSG picks a row layout from the item's message class and
 * extracts the full MAPI message through m_OLM. It then adds and tags the row on the grid's UI
 * thread. Most preview methods turn the item into a typed MAPI item, round-trip it through an
 * in-memory MSG, and save that as m_TempDirectory\Preview.html; the distribution-list preview
 * writes its HTML by hand. funCheck tests a small window of text lines for boundary-like patterns
 * and returns a bool. Errors whose message is the standard null-reference text are dropped
 * silently, and most others are shown in a top-most message box.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Aspose.Email.Storage.Olm;
using Microsoft.CSharp;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Adds one grid row for an OLM item, choosing the icon and the text columns by message
        /// class. Column 1 holds an image only when the extracted message has attachments. Every
        /// branch ends the same way: it adds the row, then stores the OlmMessageInfo in the row's
        /// Tag so the source item stays attached to the displayed row.
        /// </summary>
        public void toAddOLMMSG(OlmMessageInfo msg)
        {
            // Row index returned by Rows.Add; the lambdas below share it, one writing it and the
            // next reading it.
            int iRow;
            try
            {
                iRow = 0;
                string sMsgClass = msg.MessageClass;
                // Only these two exact casings match, so a class such as "ipm.contact" falls
                // through to the last branch and is shown as a plain message row.
                if (sMsgClass == "IPM.Contact" || sMsgClass == "IPM.CONTACT")
                {
                    // ToMapiMessageItem gives the typed contact; if the item is not a contact, the
                    // cast throws InvalidCastException, which lands in the catch below and is
                    // shown in a dialog.
                    MapiMessage mapiMess = m_OLM.ExtractMapiMessage(msg);
                    MapiContact cContact = (MapiContact)mapiMess.ToMapiMessageItem();
                    // Five cells: type icon, attachment marker, then three text columns whose
                    // meaning depends on the branch.
                    object[] rowData = new object[5];
                    if (mapiMess.Attachments.Count > 0)
                        rowData[1] = imageList1.Images[5];
                    else
                        rowData[1] = null;
                    rowData[0] = imageList1.Images[1];
                    rowData[2] = cContact.NameInfo.DisplayName;
                    // Column 3 stays null when there is no primary number, so that cell shows
                    // empty.
                    if (cContact.Telephones.PrimaryTelephoneNumber != null)
                    {
                        rowData[3] = cContact.Telephones.PrimaryTelephoneNumber;
                    }
                    rowData[4] = mapiMess.DeliveryTime.ToString();

                    // Control.Invoke runs the lambda on the grid's UI thread and waits for it to
                    // finish, so iRow holds the new index before the second Invoke reads it; the
                    // Tag can only be set after the add, since Rows[iRow] does not exist before.
                    dataGridView1.Invoke((Action)(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rowData);
                    }));

                    dataGridView1.Invoke((Action)(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg;
                    }));
                }
                else if (sMsgClass == "IPM.Appointment" || sMsgClass == "IPM.APPOINTMENT")
                {
                    MapiMessage msg1 = m_OLM.ExtractMapiMessage(msg);
                    MapiCalendar cCalendar = (MapiCalendar)msg1.ToMapiMessageItem();
                    object[] rowData = new object[5];
                    if (msg1.Attachments.Count > 0)
                        rowData[1] = imageList1.Images[5];
                    else
                        rowData[1] = null;
                    rowData[0] = imageList1.Images[2];

                    if (cCalendar.Organizer != null)
                        rowData[2] = cCalendar.Organizer.DisplayName;
                    else
                        rowData[2] = "";

                    rowData[3] = cCalendar.Subject;
                    rowData[4] = msg1.DeliveryTime.ToString();

                    dataGridView1.Invoke((Action)(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rowData);
                    }));

                    dataGridView1.Invoke((Action)(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg;
                    }));
                }
                else if (sMsgClass == "IPM.Task" || sMsgClass == "IPM.TASK"
                    || sMsgClass.Contains("IPM.TASK") || sMsgClass.Contains("IPM.Task"))
                {

                    MapiMessage msg1 = m_OLM.ExtractMapiMessage(msg);
                    MapiTask task = (MapiTask)msg1.ToMapiMessageItem();
                    object[] rowData = new object[5];                   
                    if (msg1.Attachments.Count > 0)
                        rowData[1] = imageList1.Images[5];
                    else
                        rowData[1] = null;
                    rowData[0] = imageList1.Images[3];
                    rowData[2] = task.Subject;

                    // Column 3 is the task's start date as a long date string, without the time
                    // part.
                    rowData[3] = task.StartDate.ToLongDateString();
                    rowData[4] = msg1.DeliveryTime.ToString();
                    dataGridView1.Invoke((Action)(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rowData);
                    }));

                    dataGridView1.Invoke((Action)(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg;
                    }));
                }
                else if (sMsgClass == "IPM.Journal")
                {
                    MapiMessage msg1 = m_OLM.ExtractMapiMessage(msg);
                    MapiJournal cJournal = (MapiJournal)msg1.ToMapiMessageItem();
                    object[] rowData = new object[5];
                    if (msg1.Attachments.Count > 0)
                        rowData[1] = imageList1.Images[5];
                    else
                        rowData[1] = null;
                    rowData[0] = imageList1.Images[4];
                    rowData[2] = cJournal.Subject;
                    rowData[3] = cJournal.Description;
                    rowData[4] = msg1.DeliveryTime.ToString();

                    dataGridView1.Invoke((Action)(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rowData);
                    }));

                    dataGridView1.Invoke((Action)(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg;
                    }));
                }
                else if (sMsgClass == "IPM.StickyNote" || sMsgClass.Contains("IPM.StickyNote")
                    || sMsgClass == "IPM.STICKYNOTE")
                {
                    MapiMessage cNote = m_OLM.ExtractMapiMessage(msg);
                    object[] rowData = new object[5];
                    if (cNote.Attachments.Count > 0)
                        rowData[1] = imageList1.Images[5];
                    else
                        rowData[1] = null;
                    rowData[0] = imageList1.Images[0];
                    rowData[2] = cNote.SenderName;
                    rowData[3] = cNote.DeliveryTime.ToString();
                    if (cNote.Categories != null)
                    {
                        rowData[4] = cNote.Categories[0];
                    }
                    else
                    {
                        rowData[4] = ' ';
                    }
                    dataGridView1.Invoke((Action)(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rowData);
                    }));

                    dataGridView1.Invoke((Action)(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg;
                    }));
                }
                else if (sMsgClass == "IPM.Note.OutlookHomepage")
                {
                    MapiMessage msg1 = m_OLM.ExtractMapiMessage(msg);
                    object[] rowData = new object[5];
                    if (msg1.Attachments.Count > 0)
                        rowData[1] = imageList1.Images[5];
                    else
                        rowData[1] = null;
                    rowData[0] = imageList1.Images[0];
                    rowData[2] = msg1.SenderName;
                    rowData[3] = msg.Subject;
                    rowData[4] = msg1.DeliveryTime.ToString();

                    dataGridView1.Invoke((Action)(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rowData);
                    }));

                    dataGridView1.Invoke((Action)(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg;
                    }));
                }
                else
                {
                    MapiMessage msgnw = m_OLM.ExtractMapiMessage(msg);
                    object[] rowData = new object[5];
                    if (msgnw.Attachments.Count > 0)
                        rowData[1] = imageList1.Images[5];
                    else
                        rowData[1] = null;
                    rowData[0] = imageList1.Images[0];
                    rowData[2] = msgnw.SenderName;
                    rowData[3] = msg.Subject;
                    rowData[4] = msgnw.DeliveryTime.ToString();

                    dataGridView1.Invoke((Action)(() =>
                    {
                        iRow = dataGridView1.Rows.Add(rowData);
                    }));

                    dataGridView1.Invoke((Action)(() =>
                    {
                        dataGridView1.Rows[iRow].Tag = msg;
                    }));
                }
            }
            catch (Exception ee)
            {
                // Null-reference failures are recognised by their standard message text and
                // skipped without a dialog; in either case the method returns without rethrowing.
                if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Renders a calendar item to Preview.html. msg is bound dynamically at run time, so any
        /// object whose ToMapiMessageItem returns a MapiCalendar works. The calendar is saved as
        /// MSG into memory and reloaded as a MapiMessage, which the HTML writer then renders with
        /// its header, event fields and vCard info.
        /// </summary>
        public void previewCalendar(Object msg)
        {
            try
            {
                MapiCalendar cCalendar = (MapiCalendar)((dynamic)msg).ToMapiMessageItem();
                MemoryStream memoryStream = new MemoryStream();
                cCalendar.Save(memoryStream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                // Rewinding is needed because saving leaves the stream at its end, and Load would
                // otherwise find no data to read.
                memoryStream.Position = 0;
                MapiMessage msgNow = MapiMessage.Load(memoryStream);
                // All previews write to this one fixed path in the temp directory.
                string seconds = m_TempDirectory + "\\Preview.html";
                HtmlSaveOptions saveOptions = new HtmlSaveOptions();
                saveOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderCalendarEvent
                    | HtmlFormatOptions.RenderVCardInfo;
                // Embedded resources are written as separate files beside the HTML instead of
                // being placed inline.
                saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                msgNow.Save(seconds, saveOptions);
            }
            catch (Exception ee)
            {
                // The inner try makes any failure here end silently, whether it comes from
                // logging, writing the placeholder or showing the box.
                try
                {
                    // Errors whose message contains "Invalid" are logged with a timestamp and
                    // stack trace. A short placeholder page is then written, but only if
                    // Preview.html does not already exist; an existing file is left untouched.
                    if (ee.Message.Contains("Invalid"))
                    {
                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n"
                        + ee.StackTrace + "\n______________________________________"
                        + "\n\n\n");
                        string seconds = m_TempDirectory + "\\Preview.html";
                        if (!File.Exists(seconds))
                        {
                            StreamWriter html = new StreamWriter(seconds);
                            string str1 = "<!DOCTYPE html><html><body>Currently this item can not be previewed.</body></html>";
                            html.WriteLine(str1);
                            html.Close();
                        }
                    }
                    else if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception e55)
                {
                }
            }
        }
        /// <summary>
        /// Renders a task through two conversions. The task is saved as MSG in memory and reloaded
        /// as a MapiMessage, which is written as MHT with its header and task fields. Aspose.Words
        /// then loads that MHT and saves it to Preview.html as HTML.
        /// </summary>
        public void previewTask(Object msg)
        {
            try
            {
                MapiTask cTask = (MapiTask)((dynamic)msg).ToMapiMessageItem();
                MemoryStream memoryStream = new MemoryStream();
                cTask.Save(memoryStream, TaskSaveFormat.Msg);
                memoryStream.Position = 0;
                MapiMessage mapiMess1 = MapiMessage.Load(memoryStream);
                // A fresh stream holds only the MHT output, so Aspose.Words can read it from its
                // start.
                memoryStream = new MemoryStream();
                string seconds = m_TempDirectory + "\\Preview.html";
                MhtSaveOptions mhtSaveOptions = new MhtSaveOptions();
                mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.NoEncodeCharacters |
                    MhtFormatOptions.RenderTaskFields;
                // Keeps the message's MIME boundaries in the MHT output.
                mhtSaveOptions.PreserveOriginalBoundaries = true;
                mapiMess1.Save(memoryStream, mhtSaveOptions);
                memoryStream.Position = 0;
                Aspose.Words.Document doc = new Aspose.Words.Document(memoryStream);
                doc.Save(seconds, Aspose.Words.SaveFormat.Html);
            }
            catch (Exception er)
            {
                if (!er.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(er.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Renders a contact through the same in-memory MSG round trip as previewCalendar, but uses
        /// the Outlook-style display option instead of calendar and vCard rendering. Unlike
        /// previewCalendar, it shows every error other than a null reference in a dialog and logs
        /// nothing.
        /// </summary>
        public void previewContact(Object msg)
        {
            try
            {
                MapiContact cContact = (MapiContact)((dynamic)msg).ToMapiMessageItem();
                MemoryStream memoryStream = new MemoryStream();
                cContact.Save(memoryStream, ContactSaveFormat.Msg);
                memoryStream.Position = 0;
                MapiMessage message = MapiMessage.Load(memoryStream);
                string seconds = m_TempDirectory + "\\Preview.html";
                HtmlSaveOptions saveOptions = new HtmlSaveOptions();
                saveOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader |
                    HtmlFormatOptions.DisplayAsOutlook;
                saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                message.Save(seconds, saveOptions);
            }
            catch (Exception er)
            {
                if (!er.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(er.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Unlike the other previews, msg is cast directly to MapiMessage, so the message itself
        /// must be passed; any other type throws InvalidCastException, which is logged and shown.
        /// </summary>
        public void previewJournal(Object msg)
        {
            try
            {
                MapiMessage mapiMess1 = (MapiMessage)msg;
                HtmlSaveOptions saveOptions = new HtmlSaveOptions();
                saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                saveOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderCalendarEvent;
                mapiMess1.Save(m_TempDirectory + "\\Preview.html", saveOptions);
            }
            catch (Exception exce1)
            {
                // Every failure is logged before the null-reference filter decides about the
                // dialog; errors raised while logging or showing the box are ignored.
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + exce1.Message + "\n"
                    + exce1.StackTrace + "\n______________________________________"
                    + "\n\n\n");
                    if (!exce1.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(exce1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception e55)
                {
                }
            }
        }
        /// <summary>
        /// Builds a distribution-list preview by hand. It writes a fixed HTML head, the list name,
        /// a two-column table of member names and addresses and the closing tags, then appends the
        /// list's own HTML body if it has one.
        /// </summary>
        public void previewDistList(Object msg)
        {
            try
            {
                MapiDistributionList list = (MapiDistributionList)((dynamic)msg).ToMapiMessageItem();
                string seconds = m_TempDirectory + "\\Preview.html";
                // Nothing is written when Preview.html already exists, so that file must be gone
                // beforehand for this list's preview to appear.
                if (!File.Exists(seconds))
                {
                    TextWriter html = new StreamWriter(seconds);
                    string str1 = "<HTML><HEAD>\n<META content=\"text/html; charset=UTF-8\" http - equiv = Content-Type>\n<META name=GENERATOR content=\"MSHTML 11.00.10570.1001\"></HEAD>";
                    html.WriteLine(str1);
                    // When DisplayName is null, the name line and the table opening are skipped,
                    // but member rows and the closing tags are still written.
                    if (list.DisplayName != null)
                    {
                        string str2 = ("<BODY><B>Distribution List Name:<SPAN style=\"mso - tab - count: 1\">&nbsp;&nbsp;</SPAN></B>") + WebUtility.HtmlEncode(list.DisplayName) + "<BR>";
                        html.WriteLine(str2);
                        html.WriteLine("<P><B> Members:</B>");
                        html.WriteLine(("<P>" + "\n<TABLE cellSpacing=0 cellPadding=4 border=0>" + "\n<TBODY>\n"));
                    }
                    if (list.Members  != null)
                    {
                        // Each member becomes one table row. Names and addresses are HTML-encoded
                        // so that characters such as < and & appear as text; for example, "A & B"
                        // is written as "A &amp; B".
                        foreach (MapiDistributionListMember member in list.Members)
                        {
                            string strRecepName = ("");
                            string strRecepEmail = ("");
                            if (member.DisplayName != null)
                                strRecepName = member.DisplayName;
                            if (member.DisplayName != null)
                                strRecepEmail = member.EmailAddress;
                            string str4 = "<TR>\n<TD> " + WebUtility.HtmlEncode(strRecepName) + "&nbsp;&nbsp;&nbsp;</TD>\n<TD> " + WebUtility.HtmlEncode(strRecepEmail) + "</TD></TR>";
                            html.WriteLine(str4);
                        }
                    }
                    // Closes the table and the document; BodyHtml, when present, is appended after
                    // these closing tags.
                    string str5 = ("</TBODY></TABLE>" + "<BR>" + "<!-- header end -->" + "<!-- Converted from text/plain format -->" + "</P></BODY></HTML>");
                    html.WriteLine(str5);
                    if (list.BodyHtml != null)
                        html.WriteLine(list.BodyHtml);
                    html.Close();
                }
            }
            catch (Exception exce1)
            {
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + exce1.Message + "\n"
                    + exce1.StackTrace + "\n______________________________________"
                    + "\n\n\n");
                    if (!exce1.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(exce1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception e55)
                {
                }
            }
        }
        /// <summary>
        /// Returns true when the window of lines matches one of six tests, tried in this order,
        /// with only the first one that applies deciding: sLineL1, sLineL2 or sLineL3 containing
        /// "--", then line containing "From -", "From " or "Return-Path:". For a "--" line, the
        /// result is true only when that line is longer than two characters and ends in "--". For
        /// the three line tests, the result is true only when line starts with the text. A null
        /// argument that reaches a Contains call throws, is caught, and the method returns false.
        /// </summary>
        public bool funCheck(string sLineL1, string sLineL2, string sLineL3, string line)
        {
            bool flag = false;
            try
            {
                // Example: "----" is longer than two characters and ends in "--", so the result is
                // true. "--" alone fails the length test and "a--b" does not end in "--", so both
                // give false. Once this branch is taken, the later lines are never examined.
                if (sLineL1.Contains("--"))
                {
                    if (sLineL1.Length > 2)
                    {
                        string str = sLineL1.Substring(sLineL1.Length - 2, 2);
                        if (str != null && str == "--")
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (sLineL2.Contains("--"))
                {
                    // The final ending test decides the result here. For example, sLineL1 "" with
                    // sLineL2 "x--" gives true, while sLineL2 "x--y" gives false whatever sLineL1
                    // holds.
                    if (sLineL1 == "")
                    {
                        flag = true;
                    }
                    if (sLineL2.Length > 2)
                    {
                        string str = sLineL2.Substring(sLineL2.Length - 2, 2);
                        if (str != null && str == "--")
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (sLineL3.Contains("--"))
                {
                    // Reached only when neither sLineL1 nor sLineL2 contains "--"; for example,
                    // sLineL3 "end--" gives true and "--x" gives false.
                    if (sLineL1 == "")
                    {
                        flag = true;
                    }
                    if (sLineL2 == "")
                    {
                        flag = true;
                    }
                    if (sLineL3.Length > 2)
                    {
                        string str = sLineL3.Substring(sLineL3.Length - 2, 2);
                        if (str != null && str == "--")
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (line.Contains("From -"))
                {
                    // This test comes before the plain "From " test. A line that contains "From -"
                    // but not at its start, such as "Re: From - x", gives false here and never
                    // reaches the later tests.
                    if (sLineL1 == "")
                    {
                        flag = true;
                    }
                    if (line.Length > 5)
                    {
                        string str = line.Substring(0, 6);
                        if (str != null && str == "From -")
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (line.Contains("From "))
                {
                    // Matching is case-sensitive and anchored at the start: "From abc" gives true,
                    // while " From abc" with a leading space contains the text but fails the
                    // prefix test.
                    if (sLineL1 == "")
                    {
                        flag = true;
                    }
                    if (line.Length > 4)
                    {
                        string str = line.Substring(0, 5);
                        if (str != null && str == "From ")
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (line.Contains("Return-Path:"))
                {
                    // A header line such as "Return-Path: <x>" gives true; the label written in
                    // lowercase does not match at all, so the method returns false.
                    if (sLineL1 == "")
                    {
                        flag = true;
                    }
                    if (line.Length > 11)
                    {
                        string str = line.Substring(0, 12);
                        if (str != null && str == "Return-Path:")
                        {
                            flag = true;
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
            }
            catch (Exception er)
            {

            }
            // flag starts false, so input that matches none of the tests, or that throws, returns
            // false.
            return flag;
        }
    }
}
