/*
 * Converts one already-loaded mail item into a PDF, DOC or DOCX file on disk, using an MHTML
 * rendering of the item as the intermediate form. Each export method takes the item as dynamic and
 * casts it by the Type string: "EML" for a MailMessage, "MSG" for a MapiMessage. It writes the
 * item as MHTML to a memory stream and hands that stream to funToReturnWordDocument, whose task
 * result is an Aspose.Words document that is then saved in the target format. MSG contacts,
 * appointments and tasks are first turned into their typed items and back into a MapiMessage, so
 * the MHTML output can render their fields. Errors are never rethrown; they go to WriteLog, and
 * also to WriteLogOuter when m_BoolLogReport is set.
 */
using Aspose.Email.Mapi;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Pdf.Text;
using Aspose.Pdf.Annotations;
using Aspose.Pdf;
using Aspose.Words;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using HorizontalAlignment = Aspose.Pdf.HorizontalAlignment;
using SaveOptions = Aspose.Email.SaveOptions;
using SaveFormat = Aspose.Words.SaveFormat;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
        /// <summary>
        /// Writes the item to myFile as PDF. With m_BoolEmbeddAttachment off, the Words document is
        /// saved straight to PDF. With it on, the document is rendered to PDF in memory and
        /// reopened with Aspose.Pdf so the attachments can be embedded and annotated, then saved.
        /// Type is compared case-sensitively, so any value other than "EML" or "MSG" leaves myFile
        /// unwritten and logs nothing.
        /// </summary>
        public void funToExportInPDF(dynamic item, string Type, string myFile)
        {
          
            try
            {
                if (Type == "EML")
                {
                    // The cast throws if item is not a MailMessage; the outer catch logs that, and
                    // no file is written.
                    Aspose.Email.MailMessage mailMsg = (Aspose.Email.MailMessage)item;
                    MemoryStream MyStream2 = new MemoryStream();
                    MhtSaveOptions myMhtSaveOptions = new MhtSaveOptions();
                    myMhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // The message is rendered with the library's default MHTML options, then
                    // rewound so the converter reads from the start.
                    mailMsg.Save(MyStream2, SaveOptions.DefaultMhtml);
                    MyStream2.Position = 0;
                    // .Result blocks until the converter's task finishes. If the task faults, the
                    // exception arrives wrapped in an AggregateException, whose default message
                    // contains "One or more errors occurred.", and that is the text the catch
                    // blocks test for. 60000 and the empty string are passed as they stand.
                    Aspose.Words.Document doc = funToReturnWordDocument(MyStream2, 60000, "").Result;

                    if (m_BoolEmbeddAttachment == true)
                    {

                        MemoryStream memoryStream1 = new MemoryStream();
                        // The document is rendered to PDF in memory and reopened as an Aspose.Pdf
                        // document, because embedded files and annotations are added through the
                        // Aspose.Pdf object model.
                        doc.Save(memoryStream1, SaveFormat.Pdf);
                        memoryStream1.Position = 0;
                        Aspose.Pdf.Document pdf = new Aspose.Pdf.Document(memoryStream1);
                        // Every attachment becomes an embedded file under its own name, in
                        // attachment order; that order is what later pairs each table row and
                        // label with its file.
                        foreach (Aspose.Email.Attachment item1 in mailMsg.Attachments)
                        {
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                // Each attachment is copied into its own stream, which is rewound
                                // so FileSpecification reads the content from the start.
                                item1.Save(memoryStream);
                                memoryStream.Position = 0;
                                Aspose.Pdf.FileSpecification fileSpecification = new Aspose.Pdf.FileSpecification(memoryStream, item1.Name);
                                pdf.EmbeddedFiles.Add(fileSpecification);
                            }
                        }
                        // The attachments page is added only when at least one file was embedded,
                        // so a message without attachments gets a PDF with just the body.
                        if (pdf.EmbeddedFiles.Count > 0)
                        {
                            // Pages.Add appends the list page after the rendered body pages.
                            Aspose.Pdf.Page emblist = pdf.Pages.Add();
                            TextFragment em1 = new TextFragment("Attachments");
                            em1.TextState.FontSize = 12;
                            em1.TextState.FontStyle = FontStyles.Bold;
                            em1.TextState.HorizontalAlignment = HorizontalAlignment.Center;
                            em1.TextState.ForegroundColor = Aspose.Pdf.Color.Blue;
                            emblist.Paragraphs.Add(em1);

                            // The table has two columns: a 62-point cell holding the icon and the
                            // clickable label, and a 330-point cell with the file name. Every cell
                            // gets a gray border on all sides.
                            Aspose.Pdf.Table table = new Aspose.Pdf.Table
                            {
                                ColumnWidths = "62 330",
                                DefaultCellBorder = new BorderInfo(BorderSide.All, Aspose.Pdf.Color.Gray)
                            };
                            table.Margin = new MarginInfo(10, 10, 10, 10);
                            List<Aspose.Pdf.Cell> cellList = new List<Aspose.Pdf.Cell>();
                            // Aspose.Pdf collections are 1-based, so the loop runs from 1 to Count
                            // inclusive. It adds one row per embedded file, in the order the files
                            // were added.
                            for (int i = 1; i <= pdf.EmbeddedFiles.Count; i++)
                            {
                                var fileAttach = pdf.EmbeddedFiles[i];
                                Aspose.Pdf.Row row1 = table.Rows.Add();
                                Aspose.Pdf.Cell cell = row1.Cells.Add();
                                // attachment.png is a relative file name, so it is looked up
                                // relative to the process's current directory. The icon is fixed
                                // at 16 by 16.
                                Aspose.Pdf.Image image1 = new Aspose.Pdf.Image
                                {
                                    File = "attachment.png",
                                    FixHeight = 16,
                                    FixWidth = 16,
                                    HorizontalAlignment = HorizontalAlignment.Center
                                };
                                cell.Paragraphs.Add(image1);
                                // The label text is also the search key for the absorbers below,
                                // so it must match that string exactly, leading space included.
                                TextFragment msg = new TextFragment(" Double Click To Open");
                                msg.TextState.FontSize = 6;
                                msg.TextState.ForegroundColor = Aspose.Pdf.Color.Blue;
                                cell.Paragraphs.Add(msg);
                                // The second cell holds the embedded file's name as plain text.
                                row1.Cells.Add(fileAttach.Name);
                            }
                            emblist.Paragraphs.Add(table);
                            // ProcessParagraphs lays out the newly added paragraphs, so the label
                            // fragments have page positions before the absorber searches for them.
                            pdf.ProcessParagraphs();

                            // Pairs the j-th label found in the whole document with the j-th
                            // embedded file, which assumes the label matches come only from the
                            // table, in row order. The absorber is rebuilt and run over every page
                            // on each pass.
                            for (int j = 1; j <= pdf.EmbeddedFiles.Count; j++)
                            {
                                TextFragmentAbsorber absorber = new TextFragmentAbsorber(" Double Click To Open");
                                pdf.Pages.Accept(absorber);
                                if (absorber.TextFragments.Count > 0)
                                {
                                    Aspose.Pdf.Page labelPage = absorber.TextFragments[j].Page;
                                    Aspose.Pdf.Rectangle rectangle = absorber.TextFragments[j].Rectangle;
                                    // Each side of the label's box grows by 10 points, making the
                                    // click target larger than the 6-point text. For example, a
                                    // label box from (20, 700) to (90, 706) becomes (10, 690) to
                                    // (100, 716).
                                    rectangle.LLX -= 10;
                                    rectangle.LLY -= 10;
                                    rectangle.URX += 10;
                                    rectangle.URY += 10;
                                    FileAttachmentAnnotation fileAttachmentAnnotation =
                                   new FileAttachmentAnnotation(labelPage, rectangle, pdf.EmbeddedFiles[j]);
                                    // Opacity 0 and a zero-width border keep the annotation itself
                                    // invisible. The icon and label stay the visible cue, while
                                    // the padded area opens the embedded file.
                                    fileAttachmentAnnotation.Opacity = 0;
                                    fileAttachmentAnnotation.Border = new Aspose.Pdf.Annotations.Border(fileAttachmentAnnotation)
                                    {
                                        Width = 0
                                    };

                                    labelPage.Annotations.Add(fileAttachmentAnnotation);
                                }
                            }
                        }
                        // myFile receives the reopened PDF with its embedded files and
                        // annotations; the streams and the PDF object are disposed after this
                        // save.
                        pdf.Save(myFile);
                        MyStream2.Dispose();
                        memoryStream1.Dispose();
                        pdf.Dispose();
                    }
                    else
                    {
                        // Without embedding, Aspose.Words writes the PDF directly and the
                        // attachments are not included.
                        doc.Save(myFile, SaveFormat.Pdf);
                        MyStream2.Dispose();
                    }
                }
                else if (Type == "MSG")
                {
                    Aspose.Email.Mapi.MapiMessage mapimsg = (Aspose.Email.Mapi.MapiMessage)item;
                    Aspose.Email.Mapi.MapiMessage mapiItem = null;
                    MemoryStream MyStream2 = new MemoryStream();
                    MhtSaveOptions myMhtSaveOptions = new MhtSaveOptions();
                    myMhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    Aspose.Words.Document doc;
                    // The message class is matched case-insensitively by substring, in the order
                    // contact, appointment, task, so a class such as IPM.Contact.Custom takes the
                    // contact branch. Anything unmatched is rendered as a plain message with
                    // headers only.
                    if (mapimsg.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        // RenderVCardInfo adds the contact fields to the MHTML alongside the
                        // header.
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderVCardInfo;
                        // The message is converted to its typed contact item, saved back out in
                        // MSG form and reloaded as a MapiMessage, so the same MHTML save below
                        // works for every branch.
                        var contact = (Aspose.Email.Mapi.MapiContact)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, ContactSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else if (mapimsg.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        // Same round trip as the contact branch, with the calendar event fields
                        // rendered.
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderCalendarEvent;
                        var contact = (Aspose.Email.Mapi.MapiCalendar)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else if (mapimsg.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        // Same round trip, with the task fields rendered.
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;
                        var contact = (Aspose.Email.Mapi.MapiTask)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                        // Plain messages are used as they are, with no round trip.
                        mapiItem = mapimsg;
                    }
                    // myMhtSaveOptions now carries the flags chosen above; the MHTML is rewound
                    // and converted just as in the EML path.
                    mapiItem.Save(MyStream2, myMhtSaveOptions);
                    MyStream2.Position = 0;
                    doc = funToReturnWordDocument(MyStream2, 60000, "").Result;
                    if (m_BoolEmbeddAttachment == true)
                    {
                        MemoryStream memoryStream1 = new MemoryStream();
                        doc.Save(memoryStream1, SaveFormat.Pdf);
                        memoryStream1.Position = 0;
                        Aspose.Pdf.Document pdf = new Aspose.Pdf.Document(memoryStream1);
                        // Attachments are read from a MailMessage conversion of mapiItem. For
                        // contacts, appointments and tasks they therefore come from the reloaded
                        // item rather than from the original message.
                        foreach (Aspose.Email.Attachment item1 in mapiItem.ToMailMessage(new Aspose.Email.Mapi.MailConversionOptions()).Attachments)
                        {
                            using (MemoryStream memoryStream = new MemoryStream())
                            {
                                item1.Save(memoryStream);
                                memoryStream.Position = 0;
                                Aspose.Pdf.FileSpecification fileSpecification = new Aspose.Pdf.FileSpecification(memoryStream, item1.Name);
                                pdf.EmbeddedFiles.Add(fileSpecification);
                            }
                        }
                        // Builds the same attachments page and table as the EML path; only the
                        // annotation pass below differs.
                        if (pdf.EmbeddedFiles.Count > 0)
                        {
                            Aspose.Pdf.Page emblist = pdf.Pages.Add();
                            TextFragment em1 = new TextFragment("Attachments");
                            em1.TextState.FontSize = 12;
                            em1.TextState.FontStyle = FontStyles.Bold;
                            em1.TextState.HorizontalAlignment = HorizontalAlignment.Center;
                            em1.TextState.ForegroundColor = Aspose.Pdf.Color.Blue;
                            emblist.Paragraphs.Add(em1);

                            Aspose.Pdf.Table table = new Aspose.Pdf.Table
                            {
                                ColumnWidths = "62 330",
                                DefaultCellBorder = new BorderInfo(BorderSide.All, Aspose.Pdf.Color.Gray)
                            };
                            table.Margin = new MarginInfo(10, 10, 10, 10);
                            for (int i = 1; i <= pdf.EmbeddedFiles.Count; i++)
                            {
                                var fileAttach = pdf.EmbeddedFiles[i];
                                Aspose.Pdf.Row row1 = table.Rows.Add();
                                Aspose.Pdf.Cell cell = row1.Cells.Add();
                                Aspose.Pdf.Image image1 = new Aspose.Pdf.Image
                                {
                                    File = "attachment.png",
                                    FixHeight = 16,
                                    FixWidth = 16,
                                    HorizontalAlignment = HorizontalAlignment.Center
                                };
                                cell.Paragraphs.Add(image1);
                                TextFragment msg = new TextFragment(" Double Click To Open");
                                msg.TextState.FontSize = 6;
                                msg.TextState.ForegroundColor = Aspose.Pdf.Color.Blue;
                                cell.Paragraphs.Add(msg);
                                row1.Cells.Add(fileAttach.Name);
                            }
                            emblist.Paragraphs.Add(table);
                            pdf.ProcessParagraphs();
                            // IndexOf gives the 1-based number of the attachments page. The search
                            // starts there and runs to the last page because a long table can
                            // spill onto following pages. Skipping the body pages keeps text in
                            // the message from being taken for a label.
                            int startingPoint = pdf.Pages.IndexOf(emblist);
                            // attachmentCount tracks which embedded file the next found label
                            // belongs to. With three attachments and a two-page body, the list
                            // starts on page 3 and the labels found there get embedded files 1, 2
                            // and 3 in order. If the table spills over, labels on page 4 continue
                            // the count.
                            int attachmentCount = 1;
                            for (int j = startingPoint; j <= pdf.Pages.Count; j++)
                            {
                                // A failure on one page is caught here, so the remaining pages are
                                // still processed.
                                try
                                {
                                    // The annotation is attached to this page, so each one sits on
                                    // the page where its label was found.
                                    var page = pdf.Pages[j];
                                    TextFragmentAbsorber absorber = new TextFragmentAbsorber(" Double Click To Open");
                                    page.Accept(absorber);
                                    if (absorber.TextFragments.Count > 0)
                                    {
                                        foreach (var op in absorber.TextFragments)
                                        {
                                            // A failure for one label is caught so the rest of
                                            // that page's labels are still annotated.
                                            // attachmentCount is not advanced for the failed
                                            // label, because the increment comes after the Add.
                                            try
                                            {
                                                Aspose.Pdf.Rectangle rectangle = op.Rectangle;
                                                rectangle.LLX -= 10;
                                                rectangle.LLY -= 10;
                                                rectangle.URX += 10;
                                                rectangle.URY += 10;
                                                FileAttachmentAnnotation fileAttachmentAnnotation =
                                               new FileAttachmentAnnotation(page, rectangle, pdf.EmbeddedFiles[attachmentCount]);
                                                fileAttachmentAnnotation.Opacity = 0;
                                                fileAttachmentAnnotation.Border = new Aspose.Pdf.Annotations.Border(fileAttachmentAnnotation)
                                                {
                                                    Width = 0
                                                };
                                                page.Annotations.Add(fileAttachmentAnnotation);
                                                attachmentCount = attachmentCount + 1;
                                            }
                                            catch (Exception ex)
                                            {
                                                // These inner handlers log only exceptions whose
                                                // message contains the AggregateException text. Any
                                                // other failure here is dropped without a log entry,
                                                // and the export goes on.
                                                if (ex.Message.Contains("One or more errors occurred."))
                                                {
                                                    
                                                    // WriteLog gets the message plus the stack trace.
                                                    // WriteLogOuter, called only when m_BoolLogReport is
                                                    // set, gets the message without the stack trace.
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Same filter as the per-label handler: only messages
                                    // containing that text are logged.
                                    if (ex.Message.Contains("One or more errors occurred."))
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                                        }
                                    }

                                }

                            }
                        }

                        pdf.Save(myFile);
                        MyStream2.Dispose();
                        memoryStream1.Dispose();
                        pdf.Dispose();
                    }
                    else
                    {
                        doc.Save(myFile, SaveFormat.Pdf);
                        MyStream2.Dispose();
                    }
                }
                }
            catch(Exception ex)
            {
                // Messages with the AggregateException text are reported to the outer log as a
                // data loading timeout, while the detailed log keeps the real message and stack
                // trace. All other exceptions go to both logs with their own message.
                if (ex.Message.Contains("One or more errors occurred."))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___Data loading timeout." + "\n" + "______________________________________" + "\n");
                    }
                }
                else
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                    }
                }
            }
           
        }

        /// <summary>
        /// Writes the item to myFile in the Word .doc format through the same MHTML conversion,
        /// with no attachment handling. After saving, it disposes the item it converted. For EML
        /// that is the caller's MailMessage; for MSG it is the reloaded copy or, for plain
        /// messages, the caller's own MapiMessage.
        /// </summary>
        public void funToExportInDOC(dynamic item, string Type, string myFile)
        {
            try
            {
                if (Type == "EML")
                {
                    Aspose.Email.MailMessage mailMsg = (Aspose.Email.MailMessage)item;
                    MemoryStream MyStream2 = new MemoryStream();
                    MhtSaveOptions myMhtSaveOptions = new MhtSaveOptions();
                    myMhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // Here the options with WriteHeader are the ones the save uses, so the MHTML
                    // includes the header block.
                    myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                    mailMsg.Save(MyStream2, myMhtSaveOptions);
                    MyStream2.Position = 0;
                    Aspose.Words.Document doc = funToReturnWordDocument(MyStream2, 60000, "").Result;
                    // If the converter or the save throws, the disposals below are skipped and the
                    // catch only logs.
                    doc.Save(myFile, SaveFormat.Doc);
                    MyStream2.Dispose();
                    mailMsg.Dispose();
                }
                else if (Type == "MSG")
                {
                    Aspose.Email.Mapi.MapiMessage mapimsg = (Aspose.Email.Mapi.MapiMessage)item;
                    Aspose.Email.Mapi.MapiMessage mapiItem = null;
                    MemoryStream MyStream2 = new MemoryStream();
                    MhtSaveOptions myMhtSaveOptions = new MhtSaveOptions();
                    myMhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // Same case-insensitive message class selection and MSG round trip as the PDF
                    // export.
                    if (mapimsg.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderVCardInfo;
                        var contact = (Aspose.Email.Mapi.MapiContact)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, ContactSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else if (mapimsg.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderCalendarEvent;
                        var contact = (Aspose.Email.Mapi.MapiCalendar)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else if (mapimsg.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;
                        var contact = (Aspose.Email.Mapi.MapiTask)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                        mapiItem = mapimsg;
                    }
                    mapiItem.Save(MyStream2, myMhtSaveOptions);
                    MyStream2.Position = 0;
                    Aspose.Words.Document doc = funToReturnWordDocument(MyStream2, 60000, "").Result;
                    doc.Save(myFile, SaveFormat.Doc);
                    MyStream2.Dispose();
                    // In the plain-message branch mapiItem is the object passed in as item, so the
                    // caller's message is disposed too.
                    mapiItem.Dispose();
                }
                }
            catch(Exception ex)
            {
                // Same two-level logging as the PDF export's outer handler.
                if (ex.Message.Contains("One or more errors occurred."))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___Data loading timeout." + "\n" + "______________________________________" + "\n");
                    }
                }
                else
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                    }
                }
            }
        }

        /// <summary>
        /// Same as the DOC export but saved as .docx; the pipeline, branch selection, disposal of
        /// the converted item and logging all match it.
        /// </summary>
        public void funToExportInDOCX(dynamic item, string Type, string myFile)
        {
            try
            {
                if (Type == "EML")
                {
                    Aspose.Email.MailMessage mailMsg = (Aspose.Email.MailMessage)item;
                    MemoryStream MyStream2 = new MemoryStream();
                    MhtSaveOptions myMhtSaveOptions = new MhtSaveOptions();
                    myMhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                    mailMsg.Save(MyStream2, myMhtSaveOptions);
                    MyStream2.Position = 0;
                    Aspose.Words.Document doc = funToReturnWordDocument(MyStream2, 60000, "").Result;
                    // SaveFormat.Docx is the only difference from the DOC export's EML path.
                    doc.Save(myFile, SaveFormat.Docx);
                    MyStream2.Dispose();
                    mailMsg.Dispose();
                }
                else if (Type == "MSG")
                {
                    Aspose.Email.Mapi.MapiMessage mapimsg = (Aspose.Email.Mapi.MapiMessage)item;
                    Aspose.Email.Mapi.MapiMessage mapiItem = null;
                    MemoryStream MyStream2 = new MemoryStream();
                    MhtSaveOptions myMhtSaveOptions = new MhtSaveOptions();
                    myMhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    if (mapimsg.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderVCardInfo;
                        var contact = (Aspose.Email.Mapi.MapiContact)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, ContactSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else if (mapimsg.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderCalendarEvent;
                        var contact = (Aspose.Email.Mapi.MapiCalendar)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else if (mapimsg.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;
                        var contact = (Aspose.Email.Mapi.MapiTask)mapimsg.ToMapiMessageItem();
                        MemoryStream MyStream3 = new MemoryStream();
                        contact.Save(MyStream3, Aspose.Email.Mapi.TaskSaveFormat.Msg);
                        MyStream3.Position = 0;
                        mapiItem = Aspose.Email.Mapi.MapiMessage.Load(MyStream3);
                    }
                    else
                    {
                        myMhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                        mapiItem = mapimsg;
                    }
                    mapiItem.Save(MyStream2, myMhtSaveOptions);
                    MyStream2.Position = 0;
                    Aspose.Words.Document doc = funToReturnWordDocument(MyStream2, 60000, "").Result;
                    doc.Save(myFile, SaveFormat.Docx);
                    MyStream2.Dispose();
                    // As in the DOC export, this disposes the caller's own message when no round
                    // trip took place.
                    mapiItem.Dispose();
                }
                }
            catch(Exception ex)
            {
                // Failures are logged and not rethrown, so the caller gets no signal and myFile
                // may be missing.
                if (ex.Message.Contains("One or more errors occurred."))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___Data loading timeout." + "\n" + "______________________________________" + "\n");
                    }
                }
                else
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                    }
                }
            }
        }
    }
}
