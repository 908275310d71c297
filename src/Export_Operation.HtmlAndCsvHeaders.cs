/*
 * Turns loaded email items into MHT and HTML files, saves or lists their attachments for CSV rows,
 * and builds the header row of the workbooks used for email, contact, distribution list, calendar
 * and task CSV export. An item arrives as an object and is cast by a type flag: "EML" or 0 means
 * an Aspose.Email MailMessage, and "MSG" or any other number means a MapiMessage. On the MSG paths
 * the MessageClass picks contact, appointment or task rendering; the typed item is written to an
 * in-memory MSG and loaded again before rendering. Each method catches its own exceptions and
 * writes them with WriteLog, and also with WriteLogOuter when m_BoolLogReport is true. The CSV
 * header builders share m_BoolSaveAttachment, which decides whether the last header names the
 * attachment folder.
 */
using Aspose.Cells;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Words;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32; 
using System.Security.Principal;
using RenbeRix;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        #region exportToMHTFun
        /// <summary>
        /// Writes item to myFile as MHTML. Type must match exactly and is case-sensitive, so "eml"
        /// or any other value does nothing and writes no file. A failure is logged and swallowed,
        /// so the caller gets no sign that myFile was not written.
        /// </summary>
        public void funToExportInMHT(Object item, string Type, string myFile)
        {
            try
            {
                if (Type == "EML")
                {
                    // The cast throws InvalidCastException if item is not a MailMessage, and the
                    // outer catch logs it.
                    Aspose.Email.MailMessage eml = (Aspose.Email.MailMessage)item;
                    MemoryStream msgStream = new MemoryStream();
                    MhtSaveOptions saveOptions = new MhtSaveOptions();
                    // The email is first rendered by Aspose.Email into an in-memory MHT stream
                    // with its header block, and that stream is then handed to Aspose.Words.
                    saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                    saveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                    eml.Save(msgStream, saveOptions);
                    // Saving leaves the stream positioned at its end, so it is rewound before
                    // being read, or the reader would see no content.
                    msgStream.Position = 0;
                    // The stream is passed to funToReturnWordDocument with 60000 and an empty
                    // string, and whatever its Result holds is saved by Aspose.Words as MHTML at
                    // myFile.
                    funToReturnWordDocument(msgStream, 60000, "").Result.Save(myFile, Aspose.Words.SaveFormat.Mhtml);
                    msgStream.Dispose();
                    // The caller's message is disposed here after a successful export, so the
                    // caller cannot use item after this call returns.
                    eml.Dispose();
                }
                else if (Type == "MSG")
                {
                    Aspose.Email.Mapi.MapiMessage MsgFile = (Aspose.Email.Mapi.MapiMessage)item;
                    // Holds either a copy rebuilt from the typed item (contact, appointment, task)
                    // or the original message itself, and is the object that is rendered and
                    // disposed below.
                    Aspose.Email.Mapi.MapiMessage msgFilenew = null;

                    MemoryStream msgStream = new MemoryStream();
                    MhtSaveOptions saveOptions = new MhtSaveOptions();
                    // MSG items use MHtmlFormat, while the EML path above uses HtmlFormat.
                    saveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;

                    #region Conversion routine
                    // MessageClass is compared upper-cased by substring, and the branches are
                    // tried in order. For example, "IPM.Contact.Custom" takes the contact branch,
                    // while "IPM.Note" or "IPM.Schedule.Meeting.Request" contain none of the three
                    // names and fall through to the plain branch.
                    if (MsgFile.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        saveOptions.MhtFormatOptions = MhtFormatOptions.RenderVCardInfo | MhtFormatOptions.WriteHeader;
                        // ToMapiMessageItem is cast to the type implied by the class; if it yields
                        // another type, the cast throws and the outer catch logs it, so no file is
                        // written.
                        Aspose.Email.Mapi.MapiContact mapiContact = (Aspose.Email.Mapi.MapiContact)(MsgFile.ToMapiMessageItem());
                        MemoryStream temp = new MemoryStream();
                        // The contact is saved as MSG into a memory stream, rewound, and loaded
                        // back as a MapiMessage, so the Save call below with the VCard rendering
                        // flag runs on a message built from the contact object.
                        mapiContact.Save(temp, ContactSaveFormat.Msg);
                        temp.Position = 0;
                        msgFilenew = MapiMessage.Load(temp);
                    }
                    else if (MsgFile.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        // Same round trip as the contact branch, with calendar-event rendering
                        // added to the header.
                        saveOptions.MhtFormatOptions = MhtFormatOptions.RenderCalendarEvent | MhtFormatOptions.WriteHeader;
                        Aspose.Email.Mapi.MapiCalendar mapiContact = (Aspose.Email.Mapi.MapiCalendar)(MsgFile.ToMapiMessageItem());
                        MemoryStream temp = new MemoryStream();
                        mapiContact.Save(temp, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        temp.Position = 0;
                        msgFilenew = MapiMessage.Load(temp);
                    }
                    else if (MsgFile.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        // Same round trip as the contact branch, with task fields rendered in
                        // addition to the header.
                        saveOptions.MhtFormatOptions = MhtFormatOptions.RenderTaskFields | MhtFormatOptions.WriteHeader;
                        Aspose.Email.Mapi.MapiTask mapiContact = (Aspose.Email.Mapi.MapiTask)(MsgFile.ToMapiMessageItem());
                        MemoryStream temp = new MemoryStream();
                        mapiContact.Save(temp, TaskSaveFormat.Msg);
                        temp.Position = 0;
                        msgFilenew = MapiMessage.Load(temp);
                    }
                    else
                    {
                        // Any other class is rendered with only the header flag, using the
                        // caller's message as it is.
                        saveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                        msgFilenew = MsgFile;
                    }
                    #endregion

                    // Each branch has set MhtFormatOptions by this point, and msgFilenew is
                    // non-null.
                    msgFilenew.Save(msgStream, saveOptions);
                    msgStream.Position = 0;
                    funToReturnWordDocument(msgStream, 60000, "").Result.Save(myFile, Aspose.Words.SaveFormat.Mhtml);
                    msgStream.Dispose();
                    // In the plain branch msgFilenew is the caller's MsgFile, so the caller's
                    // object is disposed too; in the typed branches only the reloaded copy is
                    // disposed here.
                    msgFilenew.Dispose();
                }
            }
            catch (Exception ex)
            {
                // The full log line holds the current time, "___", the message, the stack trace
                // and a separator line; the outer log below gets the same line without the stack
                // trace.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // Leaves without writing myFile; nothing is returned or rethrown to the caller.
                return;
            }

        }
        #endregion

        #region exportToHTMLFun
        /// <summary>
        /// Writes item to myFile as HTML. Resources such as images are written as separate files
        /// rather than embedded, except on the task path, which goes through MHT and Aspose.Words.
        /// Unlike funToExportInMHT, nothing passed in is disposed here. A Type other than "EML" or
        /// "MSG" does nothing, and failures are logged and swallowed.
        /// </summary>
        public void funToExportInHTML(Object item, string Type, string myFile)
        {
            try
            {
                if (Type == "EML")
                {
                    Aspose.Email.MailMessage eml = (Aspose.Email.MailMessage)item;
                    Aspose.Email.HtmlSaveOptions saveOptions = new Aspose.Email.HtmlSaveOptions();
                    saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                    saveOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                    // SaveToFile makes Aspose.Email write referenced resources as files beside the
                    // HTML instead of inlining them.
                    saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                    eml.Save(myFile, saveOptions);
                }
                else if (Type == "MSG")
                {
                    Aspose.Email.Mapi.MapiMessage MsgFile = (Aspose.Email.Mapi.MapiMessage)item;
                    Aspose.Email.Mapi.MapiMessage msgFilenew = null;
                    // Assigned in every branch below before it is used.
                    Aspose.Email.HtmlSaveOptions saveOptions;
                    // Uses the same upper-cased substring tests, in the same order, as
                    // funToExportInMHT; for example "ipm.contact" also matches because both sides
                    // are upper-cased.
                    if (MsgFile.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        Aspose.Email.Mapi.MapiContact mapiContact = (Aspose.Email.Mapi.MapiContact)(MsgFile.ToMapiMessageItem());
                        MemoryStream temp = new MemoryStream();
                        mapiContact.Save(temp, ContactSaveFormat.Msg);
                        temp.Position = 0;
                        // The contact is turned into an MSG in memory and loaded back as a
                        // MapiMessage so that it can be saved with HtmlSaveOptions that render the
                        // VCard fields.
                        msgFilenew = MapiMessage.Load(temp);

                        saveOptions = new Aspose.Email.HtmlSaveOptions();
                        saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                        saveOptions.HtmlFormatOptions = HtmlFormatOptions.RenderVCardInfo | HtmlFormatOptions.WriteHeader;
                        saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                        msgFilenew.Save(myFile, saveOptions);
                    }
                    else if (MsgFile.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        Aspose.Email.Mapi.MapiCalendar mapiContact = (Aspose.Email.Mapi.MapiCalendar)(MsgFile.ToMapiMessageItem());
                        MemoryStream temp = new MemoryStream();
                        mapiContact.Save(temp, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        temp.Position = 0;
                        // Same MSG round trip as the contact branch, rendered with calendar-event
                        // details and the header.
                        msgFilenew = MapiMessage.Load(temp);

                        saveOptions = new Aspose.Email.HtmlSaveOptions();
                        saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                        saveOptions.HtmlFormatOptions = HtmlFormatOptions.RenderCalendarEvent | HtmlFormatOptions.WriteHeader;
                        saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                        msgFilenew.Save(myFile, saveOptions);
                    }
                    else if (MsgFile.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        Aspose.Email.Mapi.MapiTask mapiContact = (Aspose.Email.Mapi.MapiTask)(MsgFile.ToMapiMessageItem());
                        MemoryStream temp = new MemoryStream();
                        mapiContact.Save(temp, TaskSaveFormat.Msg);
                        temp.Position = 0;
                        // Same MSG round trip for tasks; the rendering below differs from the
                        // other branches.
                        msgFilenew = MapiMessage.Load(temp);

                        saveOptions = new Aspose.Email.HtmlSaveOptions();
                        saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                        saveOptions.HtmlFormatOptions = HtmlFormatOptions.RenderTaskFields | HtmlFormatOptions.WriteHeader;
                        MemoryStream msgStream = new MemoryStream();
                        string myTempFile = Kernel_Email_Converter.m_TempDirectory + "" + "\\TempFile.mht";

                        MhtSaveOptions mhtSaveOption = new MhtSaveOptions();
                        mhtSaveOption.MhtFormatOptions = MhtFormatOptions.RenderTaskFields | MhtFormatOptions.WriteHeader;
                        // Tasks are rendered through MHT instead: the message is written to a
                        // memory stream with task fields and the header, rewound, loaded as an
                        // Aspose.Words Document, and saved as HTML to myFile.
                        msgFilenew.Save(msgStream, mhtSaveOption);
                        msgStream.Position = 0;
                        Document doc = new Document(msgStream);
                        doc.Save(myFile, Aspose.Words.SaveFormat.Html);
                    }
                    else
                    {
                        saveOptions = new Aspose.Email.HtmlSaveOptions();
                        saveOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                        // Every other class, including ordinary mail, is saved with the
                        // calendar-event flag together with the header.
                        saveOptions.HtmlFormatOptions = HtmlFormatOptions.RenderCalendarEvent | HtmlFormatOptions.WriteHeader;
                        saveOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                        msgFilenew = MsgFile;
                        msgFilenew.Save(myFile, saveOptions);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same log format as in funToExportInMHT: the full log line includes the stack
                // trace, the outer one does not.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return;
            }
        }
        #endregion

        #region convertHTMLToPlainText
        /// <summary>
        /// Returns the visible text of htmlBody on a single line, or "" if conversion throws; for
        /// example, a null htmlBody makes Regex.Replace throw ArgumentNullException, which is
        /// caught, so "" is returned.
        /// </summary>
        public string funToConvertHtmlToPlainText(string htmlBody)
        {
            string returnStr = "";
            try
            {
                // Script and style blocks are removed first, together with their contents. (?s)
                // lets the pattern span lines, and IgnoreCase catches <SCRIPT>. The remaining tags
                // become spaces so that neighbouring words do not merge. Entities are decoded only
                // after the tags are gone, and whitespace runs collapse to one space. For example,
                // "<p>a&amp;b</p><style>x{}</style>" becomes "a&b".
                returnStr = Regex.Replace(System.Net.WebUtility.HtmlDecode(Regex.Replace(
                     Regex.Replace(htmlBody, "(?s)<(script|style).*?>.*?</\\1>", string.Empty, RegexOptions.IgnoreCase),
                     @"<[^>]*>", " ")), @"\s+", " ").Trim();
            }
            catch (Exception ex)
            {

            }
            // Still "" when the try block threw, because returnStr is only assigned on success.
            return returnStr;
        }
        #endregion

        #region funToReturnDateLocal
        /// <summary>
        /// Treats dt as UTC whatever its Kind says and converts it to local time. For example,
        /// 12:00 read from a message becomes 14:00 on a machine in a UTC+2 zone, even if dt was
        /// already marked Local. If conversion throws, dt is returned unchanged.
        /// </summary>
        private DateTime funToReturnDateLocal(DateTime dt)
        {
            try
            {
                DateTime tempDate = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
                return tempDate.ToLocalTime();
            }
            catch (Exception ex)
            {
            }
            return dt;
        }
        #endregion

        #region save Attachment For CSV

        /// <summary>
        /// Saves the attachments of item into str\Attachments_Stored (as adjusted by
        /// funToMakeDirAcceptable) and returns the file names actually written, in attachment
        /// order, without their folder. type 0 means a MailMessage and any other value a
        /// MapiMessage. A failed save is logged and skipped, so later attachments are still tried.
        /// If the folder or the cast fails, the outer catch logs it and the list gathered so far is
        /// returned, which may be empty.
        /// </summary>
        public List<string> FunToSaveAttachmentForCSV(Object item, string str, int type)
        {
            List<string> retList = new List<string>(); 
            try
            {
                 
                String dirr2 = str + "\\Attachments_Stored";
                // Whatever funToMakeDirAcceptable returns becomes the target folder for every
                // attachment saved below.
                dirr2 = funToMakeDirAcceptable(dirr2);
                // The folder is created on first use and reused when it already exists, so
                // repeated calls for different items write into the same folder.
                if (!(System.IO.Directory.Exists(dirr2)))
                {
                    System.IO.Directory.CreateDirectory(dirr2);
                }
                if (type == 0)
                {
                    MailMessage mailMsg = (MailMessage)item;
                    foreach (Aspose.Email.Attachment attachment in mailMsg.Attachments)
                    {
                        // A MailMessage attachment whose Name is null or has no dot is neither
                        // saved nor listed.
                        if (attachment.Name != null && attachment.Name.Contains("."))
                        {
                            // funToReturnFileNamePart strips any folder part from the name, so an
                            // entry such as "..\\x.txt" becomes "x.txt" inside dirr2;
                            // FunToReturnAcceptedPath may then change the path.
                            String attachmentPath = System.IO.Path.Combine(dirr2, funToReturnFileNamePart(attachment.Name));
                            attachmentPath = FunToReturnAcceptedPath(attachmentPath);
                            try
                            {
                                attachment.Save(attachmentPath);
                                // The listed name is taken from the final path, not from
                                // attachment.Name, so it matches the file written to disk even if
                                // FunToReturnAcceptedPath renamed it.
                                retList.Add(System.IO.Path.GetFileName(attachmentPath)); 
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
                else
                {
                    MapiMessage dd = (MapiMessage)item;

                    foreach (MapiAttachment attachment in dd.Attachments)
                    {
                        // The name is taken from LongFileName, then DisplayName, then FileName,
                        // using the first one that is non-null; if all three are null the name
                        // stays "" and the attachment is skipped.
                        string tempAttName = "";
                        if (attachment.LongFileName != null)
                        {
                            tempAttName = attachment.LongFileName;
                        }
                        else if (attachment.DisplayName != null)
                        {
                            tempAttName = attachment.DisplayName;
                        }
                        else if (attachment.FileName != null)
                        {
                            tempAttName = attachment.FileName;
                        }
                        // A name without a dot gets its extension from the subtype of MimeTag, so
                        // "report" with MimeTag "application/pdf" is saved as "report.pdf". A name
                        // without a dot and without MimeTag is skipped.
                        if (tempAttName != "" && !tempAttName.Contains(".") && attachment.MimeTag != null)
                        {
                            string[] types = attachment.MimeTag.Split(new char[] { '/' });
                            string tempFile = "";
                            // Only a MimeTag with exactly one slash and a non-empty second part
                            // gives an extension. For "text" or "text/" tempFile stays "", so the
                            // path passed on below is just the folder followed by a backslash.
                            if (types != null && types.Length == 2 && (!(types[1].Equals(""))))
                            {
                                tempFile = tempAttName + "." + types[1];
                            }
                            // Builds the path by string concatenation with a backslash rather than
                            // Path.Combine; funToReturnFileNamePart turns an empty tempFile into
                            // "".
                            string temp_PAth = dirr2 + "\\" + funToReturnFileNamePart(tempFile);
                            temp_PAth = FunToReturnAcceptedPath(temp_PAth);
                            try
                            {
                                attachment.Save(temp_PAth);
                                // As in the MailMessage branch, the name recorded is the one left
                                // after FunToReturnAcceptedPath.
                                retList.Add(System.IO.Path.GetFileName(temp_PAth));
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }

                        }
                        else if (tempAttName != "" && tempAttName.Contains("."))
                        {
                            // A name that already has a dot is used as it is after stripping any
                            // folder part, whatever the MimeTag says.
                            String attachmentPath = System.IO.Path.Combine(dirr2, funToReturnFileNamePart(tempAttName));
                            attachmentPath = FunToReturnAcceptedPath(attachmentPath);
                            try
                            {
                                attachment.Save(attachmentPath);
                                retList.Add(System.IO.Path.GetFileName(attachmentPath));
                            }
                            catch (Exception t)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + t.Message + "\n" + t.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + t.Message + "\n______________________________________\n");
                                }
                            }

                        }
                    }
                }
               
                
                
 
                }
             
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // Reached both after the loop and after the outer catch, so the caller always gets a
            // list, never null.
            return retList; 
        }

        /// <summary>
        /// Returns the text after the last directory or volume separator ('\\', '/' or ':' on
        /// Windows), so "C:\\tmp\\a.txt" gives "a.txt" and "a.txt" is returned unchanged. A result
        /// of "." or ".." becomes "". A null name throws NullReferenceException, so callers check
        /// for null before calling.
        /// </summary>
        private static string funToReturnFileNamePart(string name)
        {
            int pos = name.LastIndexOfAny(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.VolumeSeparatorChar });
            string fileName = name.Substring(pos + 1);
            if (fileName == "." || fileName == "..")
            {
                return "";
            }
            return fileName;
        }
        #endregion

        #region save Attachment for CSVFile

        /// <summary>
        /// Returns the attachment names of item by the same selection rules as
        /// FunToSaveAttachmentForCSV, but without writing any file; type 0 means a MailMessage and
        /// any other value a MapiMessage. Names are raw, not passed through funToReturnFileNamePart
        /// or FunToReturnAcceptedPath, so they can differ from the names FunToSaveAttachmentForCSV
        /// reports. The item is disposed at the end, so the caller must not use it afterwards.
        /// </summary>
        public List<string> FunToReturnAttachmentNameCSV(Object item, int type)
        {
            List<string> retList = new List<string>(); 
            try
            {

                if (type == 0)
                {
                    MailMessage mailMsg = (MailMessage)item;

                    foreach (Aspose.Email.Attachment attachment in mailMsg.Attachments)
                    {
                        // Attachments with a null name or no dot are left out, the same rule the
                        // save method applies.
                        if(attachment.Name!=null && attachment.Name.Contains(".") )
                        {
                            string tp = attachment.Name; 
                            retList.Add(tp); 
                        }
                    }
                    // Disposes the caller's message once its names are read; if an exception is
                    // thrown first, the catch skips this.
                    mailMsg.Dispose(); 
                }
                else
                {
                    MapiMessage dd = (MapiMessage)item;

                    foreach (MapiAttachment attachment in dd.Attachments)
                    {
                        string tempAttName = "";
                        // Same name priority as the save method: LongFileName, then DisplayName,
                        // then FileName.
                        if (attachment.LongFileName != null)
                        {
                            tempAttName = attachment.LongFileName;
                        }
                        else if (attachment.DisplayName != null)
                        {
                            tempAttName = attachment.DisplayName;
                        }
                        else if (attachment.FileName != null)
                        {
                            tempAttName = attachment.FileName;
                        }
                        if (tempAttName != "" && !tempAttName.Contains(".") && attachment.MimeTag != null)
                        {
                            string[] types = attachment.MimeTag.Split(new char[] { '/' });
                            string tempFile = "";
                            // For a MimeTag like "text" or "text/", tempFile stays "" and an empty
                            // string is still added to the list, unlike the save method, which
                            // lists only names of files that were written.
                            if (types != null && types.Length == 2 && (!(types[1].Equals(""))))
                            {
                                tempFile = tempAttName + "." + types[1];
                            }
                            string temp_PAth = tempFile;
                            retList.Add(temp_PAth); 
                        }
                        else if (tempAttName != "" && tempAttName.Contains("."))
                        {
                            // Names that already contain a dot are listed exactly as stored,
                            // folder parts included.
                            retList.Add(tempAttName); 
                        }
                    }

                    dd.Dispose(); 
                }
                
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // Returned on success and after a logged failure, holding whatever names were
            // collected before the failure.
            return retList; 
        }
        #endregion

        #region SaveEmailAsCSV

        /// <summary>
        /// Creates a new workbook whose first sheet has 20 email column headers in row 0, from
        /// "Subject" in column 0 to the attachments header in column 19. Returns null if anything
        /// throws, so callers must check the result before adding rows.
        /// </summary>
        private Workbook funToSaveEmailAsCSVInitialize(string strAttachmentPath)
        {
            try
            {

                List<string> HeaderList = new List<string>();
                #region AddingHeadersInList
                HeaderList.Add("Subject");
                HeaderList.Add("Body");
                HeaderList.Add("From: (Name)");
                HeaderList.Add("From: (Address)");
                HeaderList.Add("From: (Type)");
                HeaderList.Add("To: (Name)");
                HeaderList.Add("To: (Address)");
                HeaderList.Add("To: (Type)");
                HeaderList.Add("CC: (Name)");
                HeaderList.Add("CC: (Address)");
                HeaderList.Add("CC: (Type)");
                HeaderList.Add("BCC: (Name)");
                HeaderList.Add("BCC: (Address)");
                HeaderList.Add("BCC: (Type)");
                HeaderList.Add("Billing Information");
                HeaderList.Add("Categories");
                HeaderList.Add("Importance");
                HeaderList.Add("Mileage");
                HeaderList.Add("Sensitivity");
                if (m_BoolSaveAttachment == true)
                {
                    // When attachments are being saved, the header carries strAttachmentPath, so
                    // the CSV records where the files went; otherwise the header is plain
                    // "Attachments".
                    HeaderList.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    HeaderList.Add("Attachments");
                }
                #endregion
                //Workbook
                Workbook workbook = new Workbook();
                // Turns off the Aspose.Cells checks against Excel limits such as the maximum text
                // length of a cell, so long values such as message bodies are stored as given
                // instead of raising an error.
                workbook.Settings.CheckExcelRestriction = false;
                //Sheet
                int k = 0;

                Worksheet worksheet = workbook.Worksheets[0];

                // Header i goes to row 0, column i; columns are positional, so inserting or
                // removing a header shifts every later column index by one.
                for (int i = 0; i < HeaderList.Count; i++)
                {
                    worksheet.Cells[k, i].PutValue(HeaderList[i]);
                }
                return workbook;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return null;
            }
        }
        #endregion

        #region funToSaveContactAsCSVInitialize

        /// <summary>
        /// Creates a new workbook whose first sheet has 93 contact column headers in row 0: names
        /// and company fields, three address blocks of seven fields each, 19 phone fields, assorted
        /// details, three e-mail triples, and the attachments header last at column 92. Returns
        /// null if anything throws.
        /// </summary>
        private Workbook funToSaveContactAsCSVInitialize(string strAttachmentPath)
        {
            try
            {

                List<string> HeaderList = new List<string>();
                #region AddingHeadersInList
                HeaderList.Add("Title");
                HeaderList.Add("First Name");
                HeaderList.Add("Middle Name");
                HeaderList.Add("Last Name");
                HeaderList.Add("Suffix");
                HeaderList.Add("Company");
                HeaderList.Add("Department");
                HeaderList.Add("Job Title");

                HeaderList.Add("Business Street");
                HeaderList.Add("Business Street 2");
                HeaderList.Add("Business Street 3");

                HeaderList.Add("Business City");
                HeaderList.Add("Business State");

                HeaderList.Add("Business Postal Code");
                HeaderList.Add("Business Country/Region");

                HeaderList.Add("Home Street");
                HeaderList.Add("Home Street 2");
                HeaderList.Add("Home Street 3");

                HeaderList.Add("Home City");
                HeaderList.Add("Home State");

                HeaderList.Add("Home Postal Code");
                HeaderList.Add("Home Country/Region");

                HeaderList.Add("Other Street");
                HeaderList.Add("Other Street 2");
                HeaderList.Add("Other Street 3");

                HeaderList.Add("Other City");
                HeaderList.Add("Other State");

                HeaderList.Add("Other Postal Code");
                HeaderList.Add("Other Country/Region");


                HeaderList.Add("Assistant's Phone");
                HeaderList.Add("Business Fax");
                HeaderList.Add("Business Phone");
                HeaderList.Add("Business Phone 2");
                HeaderList.Add("Callback");
                HeaderList.Add("Car Phone");
                HeaderList.Add("Company Main Phone");
                HeaderList.Add("Home Fax");
                HeaderList.Add("Home Phone");
                HeaderList.Add("Home Phone 2");
                HeaderList.Add("ISDN");
                HeaderList.Add("Mobile Phone");
                HeaderList.Add("Other Fax");
                HeaderList.Add("Other Phone");
                HeaderList.Add("Pager");
                HeaderList.Add("Primary Phone");
                HeaderList.Add("Radio Phone");
                HeaderList.Add("TTY/TDD Phone");
                HeaderList.Add("Telex");

                HeaderList.Add("Account");
                HeaderList.Add("Anniversary");
                HeaderList.Add("Assistant's Name");
                HeaderList.Add("Billing Information");
                HeaderList.Add("Birthday");
                HeaderList.Add("Business Address PO Box");
                HeaderList.Add("Categories");

                HeaderList.Add("Children");
                HeaderList.Add("Directory Server");

                // Each e-mail slot takes three adjacent columns in the order address, type,
                // display name, and the three slots follow one another.
                HeaderList.Add("E-mail Address");
                HeaderList.Add("E-mail Type");
                HeaderList.Add("E-mail Display Name");

                HeaderList.Add("E-mail 2 Address");
                HeaderList.Add("E-mail 2 Type");
                HeaderList.Add("E-mail 2 Display Name");

                HeaderList.Add("E-mail 3 Address");
                HeaderList.Add("E-mail 3 Type");
                HeaderList.Add("E-mail 3 Display Name");

                HeaderList.Add("Gender");
                HeaderList.Add("Government ID Number");
                HeaderList.Add("Hobby");
                HeaderList.Add("Home Address PO Box");
                HeaderList.Add("Initials");
                HeaderList.Add("Internet Free Busy");
                HeaderList.Add("Keywords");
                HeaderList.Add("Language");
                HeaderList.Add("Location");
                HeaderList.Add("Manager's Name");
                HeaderList.Add("Mileage");
                HeaderList.Add("Notes");
                HeaderList.Add("Office Location");
                HeaderList.Add("Organizational ID Number");
                HeaderList.Add("Other Address PO Box");
                HeaderList.Add("Priority");
                HeaderList.Add("Private");
                HeaderList.Add("Profession");
                HeaderList.Add("Referred By");
                HeaderList.Add("Sensitivity");
                HeaderList.Add("Spouse");
                HeaderList.Add("User 1");
                HeaderList.Add("User 2");
                HeaderList.Add("User 3");
                HeaderList.Add("User 4");
                HeaderList.Add("Web Page");

                // Same rule as for the email sheet: the folder path appears in the header only
                // when attachments are being saved.
                if (m_BoolSaveAttachment == true)
                {
                    HeaderList.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    HeaderList.Add("Attachments");
                }
                #endregion
                //Workbook
                Workbook workbook = new Workbook();
                // Excel limit checks are turned off here as well, so long notes do not raise an
                // error.
                workbook.Settings.CheckExcelRestriction = false;
                //Sheet
                int k = 0;

                Worksheet worksheet = workbook.Worksheets[0];

                // Column order is exactly the order of HeaderList, so the attachments header
                // always comes last.
                for (int i = 0; i < HeaderList.Count; i++)
                {
                    worksheet.Cells[k, i].PutValue(HeaderList[i]);
                }
                return workbook;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return null;
            }
        }
        #endregion

        #region funToSaveDistListAsCSV

        /// <summary>
        /// Creates a new workbook whose first sheet has 6 distribution list headers in row 0, from
        /// "Group Name" in column 0 to the attachments header in column 5. Returns null if anything
        /// throws.
        /// </summary>
        private Workbook funToSaveDistListAsCSVInitialize(string strAttachmentPath)
        {
            try
            {
                List<string> HeaderList = new List<string>();
                #region AddingHeadersInList
                HeaderList.Add("Group Name");
                HeaderList.Add("Member Name");
                HeaderList.Add("Member Email");
                HeaderList.Add("Member Email Type");
                HeaderList.Add("Notes");
                if (m_BoolSaveAttachment == true)
                {
                    // The folder path appears in the header only when m_BoolSaveAttachment is
                    // true.
                    HeaderList.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    HeaderList.Add("Attachments");
                }
                #endregion
                //Workbook
                Workbook workbook = new Workbook();
                // Excel limit checks are turned off, as in the other header builders.
                workbook.Settings.CheckExcelRestriction = false;
                //Sheet
                int k = 0;
                Worksheet worksheet = workbook.Worksheets[0];

                // Header i is written to row 0, column i.
                for (int i = 0; i < HeaderList.Count; i++)
                {
                    worksheet.Cells[k, i].PutValue(HeaderList[i]);
                }
                return workbook;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return null;
            }
        }

        #endregion

        #region funToSaveCalendarAsCSV

        /// <summary>
        /// Creates a new workbook whose first sheet has 23 calendar headers in row 0, from
        /// "Subject" in column 0 to the attachments header in column 22. Start, end and reminder
        /// each get separate date and time columns. Returns null if anything throws.
        /// </summary>
        private Workbook funToSaveCalendarAsCSVInitialize(string strAttachmentPath)
        {
            try
            {

                List<string> HeaderList = new List<string>();
                #region AddingHeadersInList
                HeaderList.Add("Subject");
                HeaderList.Add("Start Date");
                HeaderList.Add("Start Time");
                HeaderList.Add("End Date");
                HeaderList.Add("End Time");
                HeaderList.Add("All day event");
                HeaderList.Add("Reminder on/off");
                HeaderList.Add("Reminder Date");
                HeaderList.Add("Reminder Time");
                HeaderList.Add("Meeting Organizer");
                HeaderList.Add("Required Attendees");
                HeaderList.Add("Optional Attendees");
                HeaderList.Add("Meeting Resources");
                HeaderList.Add("Billing Information");
                HeaderList.Add("Categories");
                HeaderList.Add("Description");
                HeaderList.Add("Location");
                HeaderList.Add("Mileage");
                HeaderList.Add("Priority");
                HeaderList.Add("Private");
                HeaderList.Add("Sensitivity");
                HeaderList.Add("Show time as");
                if (m_BoolSaveAttachment == true)
                {
                    // The folder path appears in the header only when m_BoolSaveAttachment is
                    // true.
                    HeaderList.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    HeaderList.Add("Attachments");
                }
                #endregion
                //Workbook
                Workbook workbook = new Workbook();
                // Excel limit checks are turned off, so long descriptions are stored as given.
                workbook.Settings.CheckExcelRestriction = false;
                //Sheet
                int k = 0;

                Worksheet worksheet = workbook.Worksheets[0];

                // Header i is written to row 0, column i, so the position of each header in the
                // list fixes its column.
                for (int i = 0; i < HeaderList.Count; i++)
                {
                    worksheet.Cells[k, i].PutValue(HeaderList[i]);
                }
                return workbook;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return null;
            }
        }
        #endregion

        #region funToSaveTaskAsCSV

        /// <summary>
        /// Creates a new workbook whose first sheet has 23 task headers in row 0, from "Subject" in
        /// column 0 to the attachments header in column 22. Returns null if anything throws.
        /// </summary>
        private Workbook funToSaveTaskAsCSVInitialize(string strAttachmentPath)
        {
            try
            {


                List<string> HeaderList = new List<string>();
                #region AddingHeadersInList
                HeaderList.Add("Subject");
                HeaderList.Add("Start Date");
                HeaderList.Add("Due Date");
                HeaderList.Add("Reminder on/off");
                HeaderList.Add("Reminder Date");
                HeaderList.Add("Reminder Time");
                HeaderList.Add("Date Completed");
                HeaderList.Add("% Complete");
                HeaderList.Add("Total Work");
                HeaderList.Add("Actual Work");
                HeaderList.Add("Billing Information");
                HeaderList.Add("Categories");
                HeaderList.Add("Companies");
                HeaderList.Add("Contacts");
                HeaderList.Add("Mileage");
                HeaderList.Add("Notes");
                HeaderList.Add("Priority");
                HeaderList.Add("Private");
                HeaderList.Add("Role");
                HeaderList.Add("Schedule+ Priority");
                HeaderList.Add("Sensitivity");
                HeaderList.Add("Status");
                if (m_BoolSaveAttachment == true)
                {
                    // The folder path appears in the header only when m_BoolSaveAttachment is
                    // true.
                    HeaderList.Add("Attachments [ Save Location: " + strAttachmentPath + " ]");
                }
                else
                {
                    HeaderList.Add("Attachments");
                }
                #endregion
                //Workbook
                Workbook workbook = new Workbook();
                // Excel limit checks are turned off, as in the other header builders.
                workbook.Settings.CheckExcelRestriction = false;
                //Sheet
                int k = 0;

                Worksheet worksheet = workbook.Worksheets[0];

                // Header i is written to row 0, column i, the same layout used by every builder in
                // this file.
                for (int i = 0; i < HeaderList.Count; i++)
                {
                    worksheet.Cells[k, i].PutValue(HeaderList[i]);
                }
                return workbook;
            }
            catch (Exception ex)
            {
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return null;
            }
        }
        #endregion
    }
}
