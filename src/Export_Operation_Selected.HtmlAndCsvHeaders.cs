/*
 * Exports Aspose email items to MHT and HTML files, turns HTML bodies into plain text, saves or
 * lists attachment names for CSV output, and builds the header row of the Aspose.Cells workbooks
 * used for email, contact, distribution list, calendar and task exports. An item arrives as a
 * dynamic value that is a MailMessage when the type is "EML" or 0, and a MapiMessage otherwise.
 * MSG items whose message class names a contact, appointment or task are first turned into that
 * typed item, saved to a memory stream as MSG and reloaded as a MapiMessage, so the renderer can
 * draw their fields. Every public step catches its own exceptions and logs them through WriteLog,
 * and also through WriteLogOuter when m_BoolLogReport is true. None of them rethrows, so a caller
 * sees failure only as a missing file, a short list, an empty string or a null workbook. The
 * header builders read m_BoolSaveAttachment to decide the text of the last column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Workbook = Aspose.Cells.Workbook;
using Worksheet = Aspose.Cells.Worksheet;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
        // Converting EML, MSG To MHT Using Aspose API
        public void funToExportInMHT(dynamic item, string Type, string myFile)
        {
            // One try covers the whole export, so a failed cast of the dynamic item, a failed
            // render or a failed save all end in the logging catch and no exception reaches the
            // caller.
            try
            {
                // Type is compared exactly and case-sensitively; any value other than "EML" or
                // "MSG", such as "eml", falls through both branches and the method returns without
                // writing anything.
                if (Type == "EML")
                {
                    // Convert The EML To Aspose MailMessage Object
                    Aspose.Email.MailMessage Message = (Aspose.Email.MailMessage)item;

                    // Save The Mail Message As Stream
                    MemoryStream SaveStreamPath = new MemoryStream();

                    // Convert MailMessage To MHT Now by setting the suitable save options to MailMessageSaveType.HtmlFormat and Mht Format Options to WriteHeader
                    MhtSaveOptions mhtsave = new MhtSaveOptions();
                    // EML messages are rendered as HTML with the header block written, and the MHT
                    // content goes into the memory stream rather than straight to myFile.
                    mhtsave.MailMessageSaveType = Aspose.Email.MailMessageSaveType.HtmlFormat;
                    mhtsave.MhtFormatOptions = MhtFormatOptions.WriteHeader;

                    // Saving leaves the stream position at its end, which is why it is rewound
                    // before anything reads it.
                    Message.Save(SaveStreamPath, mhtsave);

                    // Seek The Stream To The Beginning
                    SaveStreamPath.Position = 0;

                    // Save The MHT Stream As Word Document
                    funToReturnWordDocument(SaveStreamPath, 60000, "").Result.Save(myFile, Aspose.Words.SaveFormat.Mhtml);

                    // These disposals run only when every step above succeeded; an exception jumps
                    // to the catch with the stream and message still open.
                    SaveStreamPath.Dispose();
                    // The message disposed here is the caller's own item, so an EML item must not
                    // be used again after this call returns.
                    Message.Dispose();
                }
                else if (Type == "MSG")
                {
                    // Because item is dynamic, this cast is checked at run time; anything that is
                    // not a MapiMessage throws InvalidCastException and ends in the logging catch.
                    Aspose.Email.Mapi.MapiMessage Mapi = (Aspose.Email.Mapi.MapiMessage)item;
                    // This ends up as either a reloaded copy of the item, for contacts,
                    // appointments and tasks, or the caller's own Mapi instance for every other
                    // class.
                    Aspose.Email.Mapi.MapiMessage MapiMessageItem = null;

                    // Save The Mail Message As Stream
                    MemoryStream SaveStreamPath = new MemoryStream();

                    // Convert MailMessage To MHT Now by setting the suitable save options to MailMessageSaveType.MHtmlFormat
                    MhtSaveOptions MhtSave = new MhtSaveOptions();
                    // MSG items use the MHtmlFormat save type, unlike the HtmlFormat used on the
                    // EML path above.
                    MhtSave.MailMessageSaveType = Aspose.Email.MailMessageSaveType.MHtmlFormat;

                    // If Message Belongs To Contact Category
                    if (Mapi.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        // Set Mht Format
                        MhtSave.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderVCardInfo;

                        // ToMapiMessageItem gives the typed item for the message class, and the
                        // cast assumes it is a contact; any other type throws and is logged. The
                        // class test is an upper-cased Contains, so a class such as
                        // "IPM.Contact.Custom" also matches, and contact is tested before
                        // appointment and task.
                        Aspose.Email.Mapi.MapiContact newContact = (MapiContact)Mapi.ToMapiMessageItem();
                        // The typed item is written back out as Unicode MSG into memory so it can
                        // be loaded as a MapiMessage below.
                        MemoryStream SaveContact = new MemoryStream();
                        newContact.Save(SaveContact, ContactSaveFormat.MsgUnicode);
                        SaveContact.Position = 0;
                        // The stream is rewound so Load reads from its start. SaveContact is not
                        // disposed on this path.
                        MapiMessageItem = Aspose.Email.Mapi.MapiMessage.Load(SaveContact);
                    }
                    // If Message Belongs To Calendar Category
                    else if (Mapi.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        // Set Mht Format
                        MhtSave.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderCalendarEvent;

                        // Same round trip as the contact branch, for items whose class contains
                        // "IPM.APPOINTMENT" once upper-cased; the calendar event is drawn by the
                        // RenderCalendarEvent flag set above.
                        MapiCalendar newAppointment = (MapiCalendar)Mapi.ToMapiMessageItem();
                        MemoryStream SaveAppointment = new MemoryStream();
                        newAppointment.Save(SaveAppointment, AppointmentSaveFormat.Msg);
                        SaveAppointment.Position = 0;
                        // The stream is rewound just above so Load reads from the first byte;
                        // SaveAppointment is not disposed on this path.
                        MapiMessageItem = Aspose.Email.Mapi.MapiMessage.Load(SaveAppointment);
                    }
                    // If Message Belongs To Task Category
                    else if (Mapi.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        // Set Mht Format
                        MhtSave.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;

                        // Same round trip for task items; RenderTaskFields is what puts the task
                        // fields into the MHT output.
                        Aspose.Email.Mapi.MapiTask newTask = (MapiTask)Mapi.ToMapiMessageItem();
                        MemoryStream SaveTask = new MemoryStream();
                        newTask.Save(SaveTask, TaskSaveFormat.Msg);
                        SaveTask.Position = 0;
                        // The reload reads SaveTask from its start because of the rewind above;
                        // SaveTask is not disposed on this path.
                        MapiMessageItem = Aspose.Email.Mapi.MapiMessage.Load(SaveTask);
                    }
                    else
                    {
                        // Set Mht Format
                        MhtSave.MhtFormatOptions = MhtFormatOptions.WriteHeader;

                        // Plain messages are saved as they are, so the Dispose below disposes the
                        // caller's item in this case, but only the reloaded copy in the three
                        // converted cases.
                        MapiMessageItem = Mapi;
                    }

                    // Convert The Message To MHT With The Selected Save Options
                    MapiMessageItem.Save(SaveStreamPath, MhtSave);

                    // Seek The Stream To The Beginning
                    SaveStreamPath.Position = 0;

                    // Save The MHT Stream As Word Document
                    funToReturnWordDocument(SaveStreamPath, 60000, "").Result.Save(myFile, Aspose.Words.SaveFormat.Mhtml);

                    // Disposal here, as on the EML path, happens only on success.
                    SaveStreamPath.Dispose();
                    // For contacts, appointments and tasks this disposes the reloaded copy and
                    // leaves the original Mapi open; for other classes it is the caller's item.
                    MapiMessageItem.Dispose();
                }
            }
            catch (Exception e)
            {
                // The inner log entry holds the time, the message and the stack trace; the outer
                // report below gets only the time and message, and only when m_BoolLogReport is
                // true.
                WriteLog(System.DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                }
            }
        }

        // Converting EML, MSG To HTML Using Aspose API
        public void funToExportInHTML(dynamic item, string Type, string myFile)
        {
            // As in the MHT export, every failure is caught and logged, and nothing is returned to
            // show that the file was not written.
            try
            {
                // The same exact, case-sensitive match on "EML" and "MSG" applies; other Type
                // values write nothing.
                if (Type == "EML")
                {
                    // Convert The EML To Aspose MailMessage Object
                    Aspose.Email.MailMessage Message = (Aspose.Email.MailMessage)item;

                    // Convert MailMessage To HTML Now by setting the suitable save options to MailMessageSaveType.HtmlFormat and Html Format Options to WriteHeader
                    HtmlSaveOptions htmlsave = new HtmlSaveOptions();
                    htmlsave.MailMessageSaveType = Aspose.Email.MailMessageSaveType.HtmlFormat;
                    htmlsave.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                    // SaveToFile writes embedded resources such as images as separate files next
                    // to the HTML rather than inlining them.
                    htmlsave.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;

                    // Unlike the MHT export, this path does not dispose the EML message, so the
                    // caller keeps ownership of it here.
                    Message.Save(myFile, htmlsave);
                }
                else if (Type == "MSG")
                {
                    // A failed cast of the dynamic item throws InvalidCastException, which ends in
                    // the catch below.
                    Aspose.Email.Mapi.MapiMessage Mapi = (Aspose.Email.Mapi.MapiMessage)item;
                    // The conversion below picks only the item to save; the HTML options are
                    // chosen afterwards from that item's own message class.
                    Aspose.Email.Mapi.MapiMessage MapiMessageItem = null;

                    // If Message Belongs To Contact Category
                    if (Mapi.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        // Contacts go through the same MSG round trip as in the MHT export, so the
                        // renderer can draw the vCard details.
                        Aspose.Email.Mapi.MapiContact newContact = (MapiContact)Mapi.ToMapiMessageItem();
                        MemoryStream SaveContact = new MemoryStream();
                        newContact.Save(SaveContact, ContactSaveFormat.MsgUnicode);
                        SaveContact.Position = 0;
                        // SaveContact was rewound just above so Load starts at its first byte; it
                        // is not disposed on this path.
                        MapiMessageItem = Aspose.Email.Mapi.MapiMessage.Load(SaveContact);
                    }
                    // If Message Belongs To Calendar Category
                    else if (Mapi.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        // Appointments are turned into a MapiCalendar and reloaded, as in the MHT
                        // export.
                        MapiCalendar newAppointment = (MapiCalendar)Mapi.ToMapiMessageItem();
                        MemoryStream SaveAppointment = new MemoryStream();
                        newAppointment.Save(SaveAppointment, AppointmentSaveFormat.Msg);
                        SaveAppointment.Position = 0;
                        MapiMessageItem = Aspose.Email.Mapi.MapiMessage.Load(SaveAppointment);
                    }
                    // If Message Belongs To Task Category
                    else if (Mapi.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        // Tasks are turned into a MapiTask and reloaded the same way.
                        Aspose.Email.Mapi.MapiTask newTask = (MapiTask)Mapi.ToMapiMessageItem();
                        MemoryStream SaveTask = new MemoryStream();
                        newTask.Save(SaveTask, TaskSaveFormat.Msg);
                        SaveTask.Position = 0;
                        MapiMessageItem = Aspose.Email.Mapi.MapiMessage.Load(SaveTask);
                    }
                    else
                    {
                        // Every other class is rendered from the caller's instance as it is.
                        MapiMessageItem = Mapi;
                    }

                    // Convert MailMessage To HTML Now by setting the suitable save options to MailMessageSaveType.HtmlFormat
                    HtmlSaveOptions htmlsave = new HtmlSaveOptions();
                    // Header and resource options are set per class below, because contacts,
                    // appointments and other classes each need a different rendering flag.
                    htmlsave.MailMessageSaveType = Aspose.Email.MailMessageSaveType.HtmlFormat;

                    // If Message Belongs To Contact Category
                    if (MapiMessageItem.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        // Contacts render their vCard fields under the header, and any resources
                        // are written as separate files.
                        htmlsave.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderVCardInfo;
                        htmlsave.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                        MapiMessageItem.Save(myFile, htmlsave);
                    }
                    // If Message Belongs To Calendar Category
                    else if (MapiMessageItem.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        // Appointments here use DisplayAsOutlook, while the MHT export draws them
                        // with RenderCalendarEvent.
                        htmlsave.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.DisplayAsOutlook;
                        htmlsave.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                        MapiMessageItem.Save(myFile, htmlsave);
                    }
                    // If Message Belongs To Task Category
                    else if (MapiMessageItem.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        htmlsave.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.DisplayAsOutlook;

                        // Save The Mail Message As Stream
                        MemoryStream SaveStreamPath = new MemoryStream();

                        // Convert The Task To MHT With Its Task Fields
                        MhtSaveOptions MhtSave = new MhtSaveOptions();
                        // Tasks do not go straight to HTML; they are rendered to MHT with their
                        // task fields, and Aspose.Words then turns that MHT into the HTML file.
                        MhtSave.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;
                        // The stream is rewound after this Save and before the Word Document
                        // reads it, as in the MHT export. Any edit here must
                        // keep the position in mind.
                        MapiMessageItem.Save(SaveStreamPath, MhtSave);
                        SaveStreamPath.Position = 0;

                        // Save The MHT Stream As HTML Through A Word Document
                        new Aspose.Words.Document(SaveStreamPath).Save(myFile, Aspose.Words.SaveFormat.Html);
                    }
                    else
                    {
                        // All classes that are not contacts, appointments or tasks take this
                        // branch, which writes the header, sets RenderCalendarEvent and saves
                        // resources as separate files.
                        htmlsave.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderCalendarEvent;
                        htmlsave.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                        MapiMessageItem.Save(myFile, htmlsave);
                    }
                }
            }
            catch (Exception e)
            {
                // The logging here matches the MHT export: full details go to WriteLog, and a
                // short line goes to WriteLogOuter only when m_BoolLogReport is true.
                WriteLog(System.DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                }
            }
        }

        // Convert HTML Body Of Mail To Plain Text
        public string funToConvertHtmlToPlainText(string htmlBody)
        {
            // This empty string is the result whenever conversion fails; for example a null
            // htmlBody makes Regex.Replace throw ArgumentNullException, and the method returns "".
            string PlainText = "";
            // (?s) lets the dot cross line breaks, so a script or style block spread over many
            // lines is removed whole, and \1 means the closing tag must match the opening name.
            // Each tag becomes a space rather than nothing, so "<p>a</p><p>b</p>" gives "a b" and
            // not "ab".
            try
            {
                // The order of steps matters: script and style blocks are removed whole first,
                // then remaining tags become spaces, then entities are decoded, and finally
                // whitespace runs collapse. Decoding before stripping tags would turn "&lt;b&gt;"
                // into markup that then gets removed. For example,
                // "<p>A&amp;B</p><style>x</style>" becomes "A&B".
                PlainText = System.Text.RegularExpressions.Regex.Replace(
                                            WebUtility.HtmlDecode(
                                                    Regex.Replace(
                                                        Regex.Replace(htmlBody, "(?s)<(script|style).*?>.*?</\\1>", String.Empty, RegexOptions.IgnoreCase),
                                                    "<[^>]*>", " ")),
                                                "\\s+", " ").Trim();
            }
            catch (Exception)
            {
                // Dont Need To Do Anything With Exception..
            }
            // Callers cannot tell a failed conversion from an HTML body that had no text; both
            // give "".
            return PlainText;
        }

        // Function To Return Date Time To Local
        private DateTime funToReturnDateLocal(DateTime dt)
        {
            // Any failure falls through to returning the input unchanged.
            try
            {
                // SpecifyKind only relabels the value as UTC without moving its ticks, and
                // ToLocalTime then shifts it by the machine's offset. For example 12:00 on a UTC+2
                // machine becomes 14:00. The input's own Kind is ignored, so a value already
                // marked Local is still treated as UTC and shifted.
                var utcDateTime = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
                return utcDateTime.ToLocalTime();
            }
            catch (Exception) { }
            // Reached only when the conversion throws, in which case the caller gets the original
            // value.
            return dt;
        }

        // Function To Save Attachment And Return Complete Attachment Name
        public List<string> FunToSaveAttachmentForCSV(dynamic item, string str, int type)
        {
            // The list collects bare file names, not full paths, in the order the attachments were
            // saved.
            List<string> ItemAttachmentPath = new List<string>();
            try
            {
                // The folder name is joined with a backslash and then passed through
                // funToMakeDirAcceptable; the result of that call is the folder created and used
                // for every attachment below.
                string AttachmentFileName = str + "\\Attachments_Stored";
                AttachmentFileName = funToMakeDirAcceptable(AttachmentFileName);

                // The folder is created once per call if missing, before any attachment is
                // written.
                if (!Directory.Exists(AttachmentFileName))
                {
                    Directory.CreateDirectory(AttachmentFileName);
                }

                // Type 0 means the item is a MailMessage; any other value treats it as a
                // MapiMessage.
                if (type == 0)
                {
                    Aspose.Email.MailMessage Message = (Aspose.Email.MailMessage)item;

                    foreach (var attachment in Message.Attachments)
                    {
                        // EML attachments with no name, or a name with no dot, are skipped;
                        // nothing is saved for them and they add no list entry.
                        if (attachment.Name != null && attachment.Name.Contains("."))
                        {
                            // funToReturnAttachmentFileName drops any folder or drive part of the
                            // name, for example "C:\\tmp\\a.pdf" becomes "a.pdf", before the path
                            // is passed to FunToReturnAcceptedPath.
                            string AttachmentPath = Path.Combine(AttachmentFileName, funToReturnAttachmentFileName(attachment.Name));
                            AttachmentPath = FunToReturnAcceptedPath(AttachmentPath);
                            // Each attachment has its own try, so a failed save is logged and the
                            // loop goes on with the rest.
                            try
                            {
                                attachment.Save(AttachmentPath);
                                // The name recorded is the one from the final path, which can
                                // differ from the attachment's own name after
                                // FunToReturnAcceptedPath.
                                ItemAttachmentPath.Add(Path.GetFileName(AttachmentPath));
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A non-MapiMessage item makes this cast throw, which lands in the outer catch
                    // and returns an empty list.
                    Aspose.Email.Mapi.MapiMessage Mapi = (Aspose.Email.Mapi.MapiMessage)item;

                    foreach (Aspose.Email.Mapi.MapiAttachment attachment in Mapi.Attachments)
                    {
                        // The name is taken from LongFileName, then DisplayName, then FileName,
                        // using the first that is not null even if it is empty; if all three are
                        // null it stays "" and the attachment is skipped.
                        string attachName = "";

                        if (attachment.LongFileName != null)
                        {
                            attachName = attachment.LongFileName;
                        }
                        else if (attachment.DisplayName != null)
                        {
                            attachName = attachment.DisplayName;
                        }
                        else if (attachment.FileName != null)
                        {
                            attachName = attachment.FileName;
                        }

                        // A name without a dot gets an extension from the MIME subtype, for
                        // example "report" with "application/pdf" becomes "report.pdf".
                        if (attachName != "" && attachName.Contains(".") == false && attachment.MimeTag != null)
                        {
                            string[] TypesList = attachment.MimeTag.Split('/');
                            string Type = "";
                            // Split never returns null, and a length of 2 means the MIME tag has
                            // exactly one slash; with none, with more than one, or with an empty
                            // subtype, Type stays "".
                            if (TypesList != null && TypesList.Length == 2)
                            {
                                if (TypesList[1].Equals("") == false)
                                {
                                    Type = attachName + "." + TypesList[1];
                                }
                            }

                            // This branch joins the folder and name with a literal backslash,
                            // while the EML branch uses Path.Combine.
                            string AttachmentPath = AttachmentFileName + "\\" + funToReturnAttachmentFileName(Type);
                            AttachmentPath = FunToReturnAcceptedPath(AttachmentPath);

                            // As in the EML branch, a failed save is logged and the loop moves on
                            // to the next attachment.
                            try
                            {
                                attachment.Save(AttachmentPath);
                                ItemAttachmentPath.Add(Path.GetFileName(AttachmentPath));
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                        else if (attachName != "" && attachName.Contains(".") == true)
                        {
                            // Names that already contain a dot are used as they are, apart from
                            // dropping any folder part.
                            string AttachmentPath = AttachmentFileName + "\\" + funToReturnAttachmentFileName(attachName);
                            AttachmentPath = FunToReturnAcceptedPath(AttachmentPath);

                            // Each save failure is logged and does not stop the remaining
                            // attachments.
                            try
                            {
                                attachment.Save(AttachmentPath);
                                ItemAttachmentPath.Add(Path.GetFileName(AttachmentPath));
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers failures before or between the attachment saves, such as
                // creating the folder or casting the item.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if ( m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // After a failure the list holds only the names saved before it, or nothing.
            return ItemAttachmentPath;
        }

        // Function To Return Only The File Name Part Of An Attachment Name
        private static string funToReturnAttachmentFileName(string name)
        {
            // The cut is made after the last backslash, slash or colon; "dir/sub\\a.txt" becomes
            // "a.txt", a name with none of them is kept whole, and "C:" becomes "". A null name
            // throws NullReferenceException.
            int index = name.LastIndexOfAny(new[] { '\\', '/', ':' });
            return index >= 0 ? name.Substring(index + 1) : name;
        }

        // Function To Return Attachment Name In List
        public List<string> FunToReturnAttachmentNameCSV(dynamic item, int type)
        {
            // Attachment names are chosen by the same rules as FunToSaveAttachmentForCSV, but
            // nothing is written to disk.
            List<string> ItemAttachmentPath = new List<string>();
            try
            {
                // Type 0 means MailMessage, and any other value means MapiMessage, as in
                // FunToSaveAttachmentForCSV.
                if (type == 0)
                {
                    // Convert The EML To Aspose MailMessage Object
                    Aspose.Email.MailMessage Message = (Aspose.Email.MailMessage)item;

                    foreach (var attachment in Message.Attachments)
                    {
                        // EML attachments with a null name or no dot in it are left out, as they
                        // are when saving.
                        if (attachment.Name != null && attachment.Name.Contains("."))
                        {
                            string strAttachmentName = attachment.Name;
                            ItemAttachmentPath.Add(strAttachmentName);
                        }
                    }
                    // The caller's item is disposed here, so this call must come after every other
                    // use of the item; if an exception is thrown earlier, the item is not
                    // disposed.
                    Message.Dispose();
                }
                else
                {
                    // Convert The Object To Mapi Items
                    Aspose.Email.Mapi.MapiMessage Mapi = (Aspose.Email.Mapi.MapiMessage)item;

                    foreach (Aspose.Email.Mapi.MapiAttachment attachment in Mapi.Attachments)
                    {
                        string attachName = "";

                        // The name is taken from LongFileName, then DisplayName, then FileName,
                        // and the first value that is not null is used.
                        if (attachment.LongFileName != null)
                        {
                            attachName = attachment.LongFileName;
                        }
                        else if (attachment.DisplayName != null)
                        {
                            attachName = attachment.DisplayName;
                        }
                        else if (attachment.FileName != null)
                        {
                            attachName = attachment.FileName;
                        }

                        if (attachName != "" && attachName.Contains(".") == false && attachment.MimeTag != null)
                        {
                            string[] TypesList = attachment.MimeTag.Split('/');
                            string Type = "";
                            if (TypesList != null && TypesList.Length == 2)
                            {
                                if (TypesList[1].Equals("") == false)
                                {
                                    Type = attachName + "." + TypesList[1];
                                }
                            }

                            // When the MIME tag gives no usable subtype, Type is still "" and that
                            // empty string is added to the list.
                            string strAttachmentName = Type;
                            ItemAttachmentPath.Add(strAttachmentName);
                        }
                        else if (attachName != "" && attachName.Contains(".") == true)
                        {
                            // Names that contain a dot are listed as they are, without dropping
                            // any folder part, unlike the saving method.
                            string strAttachmentName = attachName;
                            ItemAttachmentPath.Add(strAttachmentName);
                        }
                    }
                    // Dispose The Item
                    Mapi.Dispose();
                }
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // The list is returned whole, or with only the names gathered before any failure.
            return ItemAttachmentPath;
        }

        // Creating Excel File For Email
        private Workbook funToSaveEmailAsCSVInitialize(string strAttachmentPath)
        {
            // Builds only the header row of the email sheet; callers fill the data rows using the
            // same column order.
            try
            {
                List<string> Headers = new List<string>();
                Headers.Add("Subject");
                Headers.Add("Body");
                Headers.Add("From: (Name)");
                Headers.Add("From: (Address)");
                Headers.Add("From: (Type)");
                Headers.Add("To: (Name)");
                Headers.Add("To: (Address)");
                Headers.Add("To: (Type)");
                Headers.Add("CC: (Name)");
                Headers.Add("CC: (Address)");
                Headers.Add("CC: (Type)");
                Headers.Add("BCC: (Name)");
                Headers.Add("BCC: (Address)");
                Headers.Add("BCC: (Type)");
                Headers.Add("Billing Information");
                Headers.Add("Categories");
                Headers.Add("Importance");
                Headers.Add("Mileage");
                Headers.Add("Sensitivity");
                // When attachments are saved, the folder path is placed in the last header's text;
                // otherwise that header just reads "Attachments".
                if (m_BoolSaveAttachment == true)
                {
                    Headers.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    Headers.Add("Attachments");
                }

                // Create The Workbook
                Workbook CSV = new Workbook();
                // Turning this off stops Aspose.Cells from checking Excel limits on cell content,
                // such as the maximum string length, so long values such as mail bodies can be
                // stored.
                CSV.Settings.CheckExcelRestriction = false;
                // A new workbook starts with one worksheet, and all headers go on that first
                // sheet.
                Worksheet worksheet = CSV.Worksheets[0];

                for (int i = 0; i < Headers.Count; i++)
                {
                    // Headers fill row 0, with column index equal to list position; the email
                    // layout has 20 columns, so Subject is column 0 and Attachments is column 19.
                    worksheet.Cells[0, i].PutValue(Headers[i]);
                }

                // Nothing is saved to disk here; the caller owns the workbook and writes data rows
                // from row 1 onward.
                return CSV;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // A null workbook is the only sign of failure, so callers must check it before
                // writing rows.
                return null;
            }
        }
        /// <summary>
        /// Builds the contact sheet's header row; the 92 fields listed below plus the attachments
        /// column give 93 columns, with Attachments at index 92.
        /// </summary>
        private Workbook funToSaveContactAsCSVInitialize(string strAttachmentPath)
        {
            try
            {
                // Load The Columns
                List<string> Headers = new List<string>();
                Headers.Add("Title");
                Headers.Add("First Name");
                Headers.Add("Middle Name");
                Headers.Add("Last Name");
                Headers.Add("Suffix");
                Headers.Add("Company");
                Headers.Add("Department");
                Headers.Add("Job Title");
                Headers.Add("Business Street");
                Headers.Add("Business Street 2");
                Headers.Add("Business Street 3");
                Headers.Add("Business City");
                Headers.Add("Business State");
                Headers.Add("Business Postal Code");
                Headers.Add("Business Country/Region");
                Headers.Add("Home Street");
                Headers.Add("Home Street 2");
                Headers.Add("Home Street 3");
                Headers.Add("Home City");
                Headers.Add("Home State");
                Headers.Add("Home Postal Code");
                Headers.Add("Home Country/Region");
                Headers.Add("Other Street");
                Headers.Add("Other Street 2");
                Headers.Add("Other Street 3");
                Headers.Add("Other City");
                Headers.Add("Other State");
                Headers.Add("Other Postal Code");
                Headers.Add("Other Country/Region");
                Headers.Add("Assistant's Phone");
                Headers.Add("Business Fax");
                Headers.Add("Business Phone");
                Headers.Add("Business Phone 2");
                Headers.Add("Callback");
                Headers.Add("Car Phone");
                Headers.Add("Company Main Phone");
                Headers.Add("Home Fax");
                Headers.Add("Home Phone");
                Headers.Add("Home Phone 2");
                Headers.Add("ISDN");
                Headers.Add("Mobile Phone");
                Headers.Add("Other Fax");
                Headers.Add("Other Phone");
                Headers.Add("Pager");
                Headers.Add("Primary Phone");
                Headers.Add("Radio Phone");
                Headers.Add("TTY/TDD Phone");
                Headers.Add("Telex");
                Headers.Add("Account");
                Headers.Add("Anniversary");
                Headers.Add("Assistant's Name");
                Headers.Add("Billing Information");
                Headers.Add("Birthday");
                Headers.Add("Business Address PO Box");
                Headers.Add("Categories");
                Headers.Add("Children");
                Headers.Add("Directory Server");
                Headers.Add("E-mail Address");
                Headers.Add("E-mail Type");
                Headers.Add("E-mail Display Name");
                Headers.Add("E-mail 2 Address");
                Headers.Add("E-mail 2 Type");
                Headers.Add("E-mail 2 Display Name");
                Headers.Add("E-mail 3 Address");
                Headers.Add("E-mail 3 Type");
                Headers.Add("E-mail 3 Display Name");
                Headers.Add("Gender");
                Headers.Add("Government ID Number");
                Headers.Add("Hobby");
                Headers.Add("Home Address PO Box");
                Headers.Add("Initials");
                Headers.Add("Internet Free Busy");
                Headers.Add("Keywords");
                Headers.Add("Language");
                Headers.Add("Location");
                Headers.Add("Manager's Name");
                Headers.Add("Mileage");
                Headers.Add("Notes");
                Headers.Add("Office Location");
                Headers.Add("Organizational ID Number");
                Headers.Add("Other Address PO Box");
                Headers.Add("Priority");
                Headers.Add("Private");
                Headers.Add("Profession");
                Headers.Add("Referred By");
                Headers.Add("Sensitivity");
                Headers.Add("Spouse");
                Headers.Add("User 1");
                Headers.Add("User 2");
                Headers.Add("User 3");
                Headers.Add("User 4");
                Headers.Add("Web Page");
                // The last column's header carries the save location only when
                // m_BoolSaveAttachment is true.
                if (m_BoolSaveAttachment == true)
                {
                    Headers.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    Headers.Add("Attachments");
                }

                // Create The Workbook
                Workbook CSV = new Workbook();
                // The Excel limit checks are switched off here as in the email workbook, so long
                // contact notes can be stored.
                CSV.Settings.CheckExcelRestriction = false;
                Worksheet worksheet = CSV.Worksheets[0];

                for (int i = 0; i < Headers.Count; i++)
                {
                    // Headers go into row 0 in list order, and data rows must use the same column
                    // indices.
                    worksheet.Cells[0, i].PutValue(Headers[i]);
                }

                return CSV;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // Returns null after logging; callers must check for it.
                return null;
            }
        }
        /// <summary>
        /// Builds the distribution list header row of six columns: group name, three member fields,
        /// notes, and Attachments at index 5.
        /// </summary>
        private Workbook funToSaveDistListAsCSVInitialize(string strAttachmentPath)
        {
            try
            {
                List<string> Headers = new List<string>();
                Headers.Add("Group Name");
                Headers.Add("Member Name");
                Headers.Add("Member Email");
                Headers.Add("Member Email Type");
                Headers.Add("Notes");
                if (m_BoolSaveAttachment == true)
                {
                    Headers.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    Headers.Add("Attachments");
                }

                // Create The Workbook
                Workbook CSV = new Workbook();
                // The Excel limit checks are off here too, matching the other workbooks.
                CSV.Settings.CheckExcelRestriction = false;
                Worksheet worksheet = CSV.Worksheets[0];

                for (int i = 0; i < Headers.Count; i++)
                {
                    worksheet.Cells[0, i].PutValue(Headers[i]);
                }

                return CSV;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // Null signals failure to the caller, as in the other header builders.
                return null;
            }
        }
        /// <summary>
        /// Builds the calendar header row of 23 columns; dates and times are split into separate
        /// Date and Time columns, and Attachments is at index 22.
        /// </summary>
        private Workbook funToSaveCalendarAsCSVInitialize(string strAttachmentPath)
        {
            try
            {
                List<string> Headers = new List<string>();
                Headers.Add("Subject");
                Headers.Add("Start Date");
                Headers.Add("Start Time");
                Headers.Add("End Date");
                Headers.Add("End Time");
                Headers.Add("All day event");
                Headers.Add("Reminder on/off");
                Headers.Add("Reminder Date");
                Headers.Add("Reminder Time");
                Headers.Add("Meeting Organizer");
                Headers.Add("Required Attendees");
                Headers.Add("Optional Attendees");
                Headers.Add("Meeting Resources");
                Headers.Add("Billing Information");
                Headers.Add("Categories");
                Headers.Add("Description");
                Headers.Add("Location");
                Headers.Add("Mileage");
                Headers.Add("Priority");
                Headers.Add("Private");
                Headers.Add("Sensitivity");
                Headers.Add("Show time as");
                if (m_BoolSaveAttachment == true)
                {
                    // The save location appears in the header only when attachments are being
                    // saved.
                    Headers.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    Headers.Add("Attachments");
                }

                // Create The Workbook
                Workbook CSV = new Workbook();
                CSV.Settings.CheckExcelRestriction = false;
                Worksheet worksheet = CSV.Worksheets[0];

                // Column i gets Headers[i] in row 0, so Subject is column 0 and Show time as is
                // column 21.
                for (int i = 0; i < Headers.Count; i++)
                {
                    worksheet.Cells[0, i].PutValue(Headers[i]);
                }

                return CSV;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // Null after logging is the failure result, as in the other builders.
                return null;
            }
        }
        /// <summary>
        /// Builds the task header row of 23 columns, with Subject at index 0 and Attachments at
        /// index 22.
        /// </summary>
        private Workbook funToSaveTaskAsCSVInitialize(string strAttachmentPath)
        {
            try
            {
                List<string> Headers = new List<string>();
                Headers.Add("Subject");
                Headers.Add("Start Date");
                Headers.Add("Due Date");
                Headers.Add("Reminder on/off");
                Headers.Add("Reminder Date");
                Headers.Add("Reminder Time");
                Headers.Add("Date Completed");
                Headers.Add("% Complete");
                Headers.Add("Total Work");
                Headers.Add("Actual Work");
                Headers.Add("Billing Information");
                Headers.Add("Categories");
                Headers.Add("Companies");
                Headers.Add("Contacts");
                Headers.Add("Mileage");
                Headers.Add("Notes");
                Headers.Add("Priority");
                Headers.Add("Private");
                Headers.Add("Role");
                Headers.Add("Schedule+ Priority");
                Headers.Add("Sensitivity");
                Headers.Add("Status");
                if (m_BoolSaveAttachment == true)
                {
                    // When attachments are saved, the last header embeds the folder path given by
                    // the caller.
                    Headers.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    Headers.Add("Attachments");
                }

                // Create The Workbook
                Workbook CSV = new Workbook();
                CSV.Settings.CheckExcelRestriction = false;
                Worksheet worksheet = CSV.Worksheets[0];

                for (int i = 0; i < Headers.Count; i++)
                {
                    // Headers fill row 0 in list order, matching the indices that task data rows
                    // must use.
                    worksheet.Cells[0, i].PutValue(Headers[i]);
                }

                return CSV;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // Returns null after logging, so callers must check the result before writing
                // rows.
                return null;
            }
        }
    }
}
