/*
 * Converts an email item, either an Aspose.Email MailMessage or a MapiMessage, into a PDF, DOC or
 * DOCX file at a given path. Each export first renders the item to MHTML in memory. It passes that
 * stream to funToReturnWordDocument, waits on the task's Result for an Aspose.Words Document, and
 * saves that document in the target format. For PDF with m_BoolEmbeddAttachment set, the Words
 * output is reopened with Aspose.Pdf, each attachment is embedded, and an added page lists them
 * with invisible file attachment annotations over each row's hint text. Exceptions inside the try
 * blocks are caught and written through WriteLog, and also through WriteLogOuter when
 * m_BoolLogReport is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Words;
using Document = Aspose.Words.Document;
using SaveFormat = Aspose.Words.SaveFormat;
using Table = Aspose.Pdf.Table;
using Text = Aspose.Pdf.Text;
using Color = Aspose.Pdf.Color;
using Page = Aspose.Pdf.Page;
using FileSpecification = Aspose.Pdf.FileSpecification;
using BorderInfo = Aspose.Pdf.BorderInfo;
using BorderSide = Aspose.Pdf.BorderSide;
using Border = Aspose.Pdf.Annotations.Border;


namespace RenbeRix
{
    public partial class Export_Operation : System.Windows.Forms.Form
    {
        #region Export in PDF
        /// <summary>
        /// Writes item as a PDF to myFile. Type must be exactly "EML" (item is a MailMessage) or
        /// "MSG" (item is a MapiMessage), compared case-sensitively; any other value writes
        /// nothing. Unlike the DOC and DOCX exports, this method never disposes the item, so the
        /// caller keeps ownership of it.
        /// </summary>
        public void funToExportInPDF(dynamic item, string Type, string myFile)
        {
            try
            {

                if (Type == "EML")
                {
                    #region
                    // item is dynamic, so a wrong runtime type fails at this cast and the outer
                    // catch logs it.
                    MailMessage mailMessage = (MailMessage)item;

                    MemoryStream getEmlStream = new MemoryStream();
                    MhtSaveOptions mhtSaveOptions = new MhtSaveOptions();
                    mhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    mailMessage.Save(getEmlStream, SaveOptions.DefaultMhtml);
                    // Saving leaves the stream positioned at its end, so it is rewound; otherwise
                    // the converter would read from the end and get no content.
                    getEmlStream.Position = 0;
                    // Result blocks until the conversion task completes. A failure inside the task
                    // surfaces as an AggregateException whose default message is "One or more
                    // errors occurred.", which the catch blocks report as a data loading timeout.
                    Document doc = funToReturnWordDocument(getEmlStream, 60000, "").Result;
                    // With embedding on, the PDF is built in memory so Aspose.Pdf can add embedded
                    // files and an extra page; with it off, Aspose.Words writes the PDF directly.
                    if (m_BoolEmbeddAttachment)
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        // The Words document is rendered to PDF in memory and reopened as an
                        // Aspose.Pdf document, because embedded files and annotations are added
                        // through Aspose.Pdf.
                        doc.Save(memoryStream, SaveFormat.Pdf);
                        memoryStream.Position = 0;
                        Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document(memoryStream);
                        // Each attachment is registered under its own name in attachment order,
                        // and that order is what the later 1-based indexes into EmbeddedFiles rely
                        // on.
                        foreach (Attachment item1 in mailMessage.Attachments)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                item1.Save(ms);
                                ms.Position = 0;
                                FileSpecification fileSpecification = new Aspose.Pdf.FileSpecification(ms, item1.Name);
                                pdfDoc.EmbeddedFiles.Add(fileSpecification);
                            }
                        }
                        // The listing page is added only when at least one file was embedded, so a
                        // mail without attachments gets no extra page.
                        if (pdfDoc.EmbeddedFiles.Count > 0)
                        {
                            // Pages.Add appends a blank page after the converted body, so the list
                            // always starts on a fresh page.
                            Aspose.Pdf.Page lastPage = pdfDoc.Pages.Add();
                            Text.TextFragment textFragment = new Text.TextFragment("Attachments");
                            textFragment.TextState.FontSize = 12;
                            textFragment.TextState.FontStyle = Aspose.Pdf.Text.FontStyles.Bold;
                            textFragment.TextState.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                            textFragment.TextState.ForegroundColor = Color.Blue;
                            lastPage.Paragraphs.Add(textFragment);
                            // Column widths of 62 and 330 points: the first column holds the icon
                            // and the click hint, the second the attachment name. Every cell gets
                            // a gray border on all sides.
                            Table table = new Table
                            {
                                ColumnWidths = "62 330",
                                DefaultCellBorder = new BorderInfo(BorderSide.All, Color.Gray)
                            };
                            table.Margin = new Aspose.Pdf.MarginInfo(10, 10, 10, 10);



                            List<Aspose.Pdf.Cell> Cells = new List<Aspose.Pdf.Cell>();
                            // Aspose.Pdf collections are 1-based, so the loop runs from 1 to Count
                            // inclusive. One row is added per embedded file in EmbeddedFiles
                            // order, so the n-th hint text belongs to the n-th file.
                            for (int index = 1; index <= pdfDoc.EmbeddedFiles.Count; index++)
                            {
                                Aspose.Pdf.FileSpecification fileSpecification1 = pdfDoc.EmbeddedFiles[index];
                                var row = table.Rows.Add();
                                var cell = row.Cells.Add();
                                // The 16 by 16 icon is read from the relative path attachment.png,
                                // not from the attachment itself.
                                cell.Paragraphs.Add(new Aspose.Pdf.Image
                                {
                                    File = "attachment.png",
                                    FixHeight = 16,
                                    FixWidth = 16,
                                    HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center
                                });


                                // This hint text, leading space included, is the exact string the
                                // TextFragmentAbsorber searches for below. Changing one without
                                // the other leaves the annotations unplaced.
                                Text.TextFragment t3 = new Text.TextFragment(" Double Click To Open");
                                t3.TextState.FontSize = 6;
                                t3.TextState.ForegroundColor = Aspose.Pdf.Color.Blue;
                                cell.Paragraphs.Add(t3);
                                // Adding a string creates the second cell with the embedded file's
                                // name as its text.
                                row.Cells.Add(fileSpecification1.Name);
                            }
                            lastPage.Paragraphs.Add(table);
                            // ProcessParagraphs lays the new heading and table out onto pages,
                            // which gives the hint fragments positions that the absorber can find.
                            pdfDoc.ProcessParagraphs();
                            // For each embedded file, lastPage is searched again and the fragment
                            // at the same 1-based position receives that file's annotation. For
                            // example, with three attachments, the third hint found is paired with
                            // EmbeddedFiles[3].
                            for (int attachmentFileIndex = 1; attachmentFileIndex <= pdfDoc.EmbeddedFiles.Count; attachmentFileIndex++)
                            {
                                // A failure for one attachment is logged and the loop moves on, so
                                // one bad entry does not stop the PDF from being saved.
                                try
                                {
                                    Text.TextFragmentAbsorber textFragmentAbsorber = new Text.TextFragmentAbsorber(" Double Click To Open");
                                    lastPage.Accept(textFragmentAbsorber);
                                    // If the page holds no hint, this file gets no annotation.
                                    if (textFragmentAbsorber.TextFragments.Count > 0)
                                    {
                                        Aspose.Pdf.Rectangle pOrigin = textFragmentAbsorber.TextFragments[attachmentFileIndex].Rectangle;
                                        // The fragment box is widened by 10 points on every side
                                        // to give a larger click target. For example, a box from
                                        // (100, 500) to (160, 506) becomes (90, 490) to (170,
                                        // 516).
                                        pOrigin.LLX = pOrigin.LLX - 10;
                                        pOrigin.LLY = pOrigin.LLY - 10;
                                        pOrigin.URX = pOrigin.URX + 10;
                                        pOrigin.URY = pOrigin.URY + 10;
                                        Aspose.Pdf.Annotations.FileAttachmentAnnotation fileAttachment = new Aspose.Pdf.Annotations.FileAttachmentAnnotation(lastPage, pOrigin, pdfDoc.EmbeddedFiles[attachmentFileIndex]);
                                        // Zero opacity and a zero-width border make the annotation
                                        // invisible. The reader sees the table's icon and hint,
                                        // while the annotation over them opens the embedded file.
                                        fileAttachment.Opacity = 0;
                                        fileAttachment.Border = new Border(fileAttachment) { Width = 0 };
                                        lastPage.Annotations.Add(fileAttachment);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Both branches write the full message and stack trace to
                                    // WriteLog. They differ only in the short text sent to
                                    // WriteLogOuter, where the AggregateException default message
                                    // is shown as a data loading timeout.
                                    if (ex.Message.Contains("One or more errors occurred."))
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___Data loading timeout.\n" + "______________________________________\n");
                                        }
                                    }
                                    else
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n");
                                        }
                                    }

                                }
                            }
                        }


                        // pdfDoc was opened from memoryStream, so that stream is disposed only
                        // after the save.
                        pdfDoc.Save(myFile);
                        getEmlStream.Dispose();
                        memoryStream.Dispose();
                        pdfDoc.Dispose();
                    }

                    else
                    {
                        // Without embedding, only the MHTML stream needs disposing.
                        doc.Save(myFile, SaveFormat.Pdf);
                        getEmlStream.Dispose();
                    }
                    #endregion
                }
                else if (Type == "MSG")
                {
                    #region
                    MapiMessage mapiMessage = (MapiMessage)item;
                    // This ends up either as a reloaded copy built from a typed contact, calendar
                    // or task item, or as the caller's own message for any other class.
                    MapiMessage mapiMessageItem = null;
                    MemoryStream getEmlStream = new MemoryStream();
                    MhtSaveOptions mhtSaveOptions = new MhtSaveOptions();
                    mhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // The class match is case-insensitive and by substring, checked in the order
                    // contact, appointment, task, and the first match wins. For example,
                    // "ipm.contact.custom" is treated as a contact.
                    if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        // RenderVCardInfo adds the contact's fields to the MHTML output alongside
                        // the header.
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderVCardInfo;
                        // The typed contact is saved as MSG into memory and loaded back as a
                        // MapiMessage. This gives a message that the MHTML save below renders with
                        // the contact flag set above.
                        MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiContact.Save(memoryStream, ContactSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);

                    }
                    else if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        // Same round trip as for contacts, but with the calendar event rendering
                        // flag.
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderCalendarEvent;
                        MapiCalendar mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiCalendar.Save(memoryStream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);
                    }
                    else if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        // Same round trip again, with task fields rendered.
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;
                        MapiTask mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiTask.Save(memoryStream, TaskSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);
                    }
                    else
                    {
                        // Any other class, plain mail included, gets only the header block and
                        // uses the caller's message unchanged.
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                        mapiMessageItem = mapiMessage;
                    }

                    // This save uses the assembled options, including the class-specific render
                    // flag.
                    mapiMessageItem.Save(getEmlStream, mhtSaveOptions);
                    getEmlStream.Position = 0;
                    Document doc = funToReturnWordDocument(getEmlStream, 60000, "").Result; ;
                    if (m_BoolEmbeddAttachment)
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        doc.Save(memoryStream, SaveFormat.Pdf);
                        memoryStream.Position = 0;
                        Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document(memoryStream);
                        // Attachments come from a MailMessage converted from mapiMessageItem, so
                        // for a contact, appointment or task they are taken from the reloaded
                        // copy.
                        foreach (Attachment item1 in mapiMessageItem.ToMailMessage(new MailConversionOptions()).Attachments)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                item1.Save(ms);
                                ms.Position = 0;
                                FileSpecification fileSpecification = new Aspose.Pdf.FileSpecification(ms, item1.Name);
                                pdfDoc.EmbeddedFiles.Add(fileSpecification);
                            }
                        }
                        if (pdfDoc.EmbeddedFiles.Count > 0)
                        {
                            // The heading, table, icon and hint text are built the same way as in
                            // the EML path, and the same hint string is searched for below.
                            Aspose.Pdf.Page lastPage = pdfDoc.Pages.Add();
                            Text.TextFragment textFragment = new Text.TextFragment("Attachments");
                            textFragment.TextState.FontSize = 12;
                            textFragment.TextState.FontStyle = Aspose.Pdf.Text.FontStyles.Bold;
                            textFragment.TextState.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                            textFragment.TextState.ForegroundColor = Color.Blue;
                            lastPage.Paragraphs.Add(textFragment);
                            Table table = new Table
                            {
                                ColumnWidths = "62 330",
                                DefaultCellBorder = new BorderInfo(BorderSide.All, Color.Gray)
                            };
                            table.Margin = new Aspose.Pdf.MarginInfo(10, 10, 10, 10);



                            List<Aspose.Pdf.Cell> Cells = new List<Aspose.Pdf.Cell>();
                            for (int index = 1; index <= pdfDoc.EmbeddedFiles.Count; index++)
                            {
                                Aspose.Pdf.FileSpecification fileSpecification1 = pdfDoc.EmbeddedFiles[index];
                                var row = table.Rows.Add();
                                var cell = row.Cells.Add();
                                cell.Paragraphs.Add(new Aspose.Pdf.Image
                                {
                                    File = "attachment.png",
                                    FixHeight = 16,
                                    FixWidth = 16,
                                    HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center
                                });


                                Text.TextFragment t3 = new Text.TextFragment(" Double Click To Open");
                                t3.TextState.FontSize = 6;
                                t3.TextState.ForegroundColor = Aspose.Pdf.Color.Blue;
                                cell.Paragraphs.Add(t3);
                                row.Cells.Add(fileSpecification1.Name);
                            }
                            lastPage.Paragraphs.Add(table);
                            // Layout must happen before the search so that the hint fragments have
                            // positions.
                            pdfDoc.ProcessParagraphs();
                            // IndexOf gives the 1-based number of the listing page. The search
                            // runs from there to the last page, so a table that flows onto further
                            // pages is still covered.
                            int pageStartNumber = pdfDoc.Pages.IndexOf(lastPage);
                            // The file index is shared across all pages and advances only after an
                            // annotation is added. For example, two hints on the first page and
                            // one on the next map to files 1, 2 and 3.
                            int attachmentFileIndex = 1;
                            for (int pageNumber = pageStartNumber; pageNumber <= pdfDoc.Pages.Count; pageNumber++)
                            {
                                try
                                {
                                    Page page = pdfDoc.Pages[pageNumber];
                                    // Each page gets a fresh absorber, so fragments are counted
                                    // per page while the file index keeps running.
                                    Text.TextFragmentAbsorber textFragmentAbsorber = new Text.TextFragmentAbsorber(" Double Click To Open");
                                    page.Accept(textFragmentAbsorber);
                                    if (textFragmentAbsorber.TextFragments.Count > 0)
                                    {
                                        foreach (var fragment in textFragmentAbsorber.TextFragments)
                                        {
                                            try
                                            {
                                                // The rectangle is widened by 10 points per side,
                                                // and the annotation is hidden the same way as in
                                                // the EML path.
                                                Aspose.Pdf.Rectangle pOrigin = fragment.Rectangle;
                                                pOrigin.LLX = pOrigin.LLX - 10;
                                                pOrigin.LLY = pOrigin.LLY - 10;
                                                pOrigin.URX = pOrigin.URX + 10;
                                                pOrigin.URY = pOrigin.URY + 10;
                                                Aspose.Pdf.Annotations.FileAttachmentAnnotation fileAttachment = new Aspose.Pdf.Annotations.FileAttachmentAnnotation(page, pOrigin, pdfDoc.EmbeddedFiles[attachmentFileIndex]);
                                                fileAttachment.Opacity = 0;
                                                fileAttachment.Border = new Border(fileAttachment) { Width = 0 };
                                                page.Annotations.Add(fileAttachment);
                                                attachmentFileIndex++;
                                            }
                                            catch (Exception ex)
                                            {
                                                // Only exceptions carrying the AggregateException
                                                // default message are logged here. Any other failure
                                                // for a fragment is dropped, and the loop goes on to
                                                // the next fragment without advancing the file
                                                // index.
                                                if (ex.Message.Contains("One or more errors occurred."))
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n");
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A page-level failure is handled by the same filter, and the
                                    // loop continues with the next page.
                                    if (ex.Message.Contains("One or more errors occurred."))
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n");
                                        }
                                    }
                                }
                            }
                        }
                        // The in-memory PDF stream backs pdfDoc, so it is disposed only after this
                        // save.
                        pdfDoc.Save(myFile);
                        getEmlStream.Dispose();
                        memoryStream.Dispose();
                        pdfDoc.Dispose();
                    }

                    else
                    {
                        doc.Save(myFile, SaveFormat.Pdf);
                        getEmlStream.Dispose();
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // No exception is rethrown from here, so the caller learns of a failure only
                // through the logs.
                if (ex.Message.Contains("One or more errors occurred."))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___Data loading timeout.\n" + "______________________________________\n");
                    }
                }
                else
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n");
                    }
                }
            }
        }
        #endregion


        #region Export in DOC
        /// <summary>
        /// Writes item to myFile in the binary DOC format, with the same Type rules as the PDF
        /// export. Unlike that export, it disposes the message it renders, so the caller must not
        /// reuse an EML item afterwards.
        /// </summary>
        public void funToExportInDOC(dynamic item, string Type, string myFile)
        {
            try
            {


                if (Type == "EML")
                {
                    #region
                    MailMessage mailMessage = (MailMessage)item;
                    MemoryStream ms = new MemoryStream();
                    MhtSaveOptions mhtSaveOptions = new MhtSaveOptions();
                    mhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // WriteHeader includes the mail header block in the MHTML, so it appears at
                    // the top of the document.
                    mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;

                    mailMessage.Save(ms, mhtSaveOptions);

                    // The stream is rewound so the converter reads the MHTML from its start.
                    ms.Position = 0;
                    // Result blocks on the conversion task; a failure there reaches the catch
                    // below as an AggregateException.
                    Document doc = funToReturnWordDocument(ms, 60000, "").Result; ;
                    doc.Save(myFile, SaveFormat.Doc);
                    ms.Dispose();
                    // The caller's MailMessage is disposed here. If an exception occurs earlier,
                    // this line is skipped and the message stays undisposed.
                    mailMessage.Dispose();
                    #endregion
                }
                else if (Type == "MSG")
                {
                    #region
                    MapiMessage mapiMessage = (MapiMessage)item;
                    MapiMessage mapiMessageItem = null;
                    MemoryStream getEmlStream = new MemoryStream();
                    MhtSaveOptions mhtSaveOptions = new MhtSaveOptions();
                    mhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // Same class dispatch as in the PDF export: case-insensitive substring match,
                    // checked in the order contact, appointment, task.
                    if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderVCardInfo;
                        MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiContact.Save(memoryStream, ContactSaveFormat.Msg);
                        memoryStream.Position = 0;
                        // The typed item is saved as MSG and reloaded, giving a fresh MapiMessage
                        // to render with the contact flag.
                        mapiMessageItem = MapiMessage.Load(memoryStream);

                    }
                    else if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderCalendarEvent;
                        MapiCalendar mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiCalendar.Save(memoryStream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);
                    }
                    else if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;
                        MapiTask mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiTask.Save(memoryStream, TaskSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);
                    }
                    else
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                        // For plain mail and any other class, the caller's message is rendered
                        // directly.
                        mapiMessageItem = mapiMessage;
                    }

                    // The class-specific render flag chosen above applies to this save.
                    mapiMessageItem.Save(getEmlStream, mhtSaveOptions);
                    getEmlStream.Position = 0;
                    Document doc = funToReturnWordDocument(getEmlStream, 60000, "").Result;

                    doc.Save(myFile, SaveFormat.Doc);
                    getEmlStream.Dispose();
                    // For contact, appointment and task items this disposes the reloaded copy and
                    // leaves the caller's message open. For every other class, mapiMessageItem is
                    // the caller's message itself, and that message is disposed.
                    mapiMessageItem.Dispose();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("One or more errors occurred."))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    // As in the other catch blocks, WriteLog always gets the stack trace, and
                    // WriteLogOuter gets only a short line when reporting is on.
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___Data loading timeout.\n" + "______________________________________\n");
                    }
                }
                else
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n");
                    }
                }
            }
        }
        #endregion


        #region Export in DOCX
        /// <summary>
        /// Identical to funToExportInDOC except that the document is saved as DOCX. The same
        /// disposal rules apply to the caller's item.
        /// </summary>
        public void funToExportInDOCX(dynamic item, string Type, string myFile)
        {
            try
            {


                if (Type == "EML")
                {
                    #region
                    MailMessage mailMessage = (MailMessage)item;
                    MemoryStream ms = new MemoryStream();
                    MhtSaveOptions mhtSaveOptions = new MhtSaveOptions();
                    mhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // Only the header block is added, as in the DOC export.
                    mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;

                    mailMessage.Save(ms, mhtSaveOptions);

                    ms.Position = 0;
                    Document doc = funToReturnWordDocument(ms, 60000, "").Result; ;

                    // Aspose.Words picks the DOCX writer from SaveFormat, whatever extension
                    // myFile has.
                    doc.Save(myFile, SaveFormat.Docx);
                    ms.Dispose();
                    // The caller's MailMessage is disposed after a successful save and must not be
                    // reused.
                    mailMessage.Dispose();
                    #endregion
                }
                else if (Type == "MSG")
                {
                    #region
                    MapiMessage mapiMessage = (MapiMessage)item;
                    MapiMessage mapiMessageItem = null;
                    MemoryStream getEmlStream = new MemoryStream();
                    MhtSaveOptions mhtSaveOptions = new MhtSaveOptions();
                    mhtSaveOptions.MailMessageSaveType = MailMessageSaveType.MHtmlFormat;
                    // Contact, appointment and task classes are matched case-insensitively by
                    // substring, in that order, and each is round-tripped through MSG.
                    if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Contact".ToUpper()))
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderVCardInfo;
                        MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiContact.Save(memoryStream, ContactSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);

                    }
                    else if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Appointment".ToUpper()))
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderCalendarEvent;
                        MapiCalendar mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiCalendar.Save(memoryStream, Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);
                    }
                    else if (mapiMessage.MessageClass.ToUpper().Contains("IPM.Task".ToUpper()))
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader | MhtFormatOptions.RenderTaskFields;
                        MapiTask mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
                        MemoryStream memoryStream = new MemoryStream();
                        mapiTask.Save(memoryStream, TaskSaveFormat.Msg);
                        memoryStream.Position = 0;
                        mapiMessageItem = MapiMessage.Load(memoryStream);
                    }
                    else
                    {
                        mhtSaveOptions.MhtFormatOptions = MhtFormatOptions.WriteHeader;
                        // Any other class is rendered from the caller's message, which is then
                        // disposed below.
                        mapiMessageItem = mapiMessage;
                    }

                    mapiMessageItem.Save(getEmlStream, mhtSaveOptions);
                    getEmlStream.Position = 0;
                    Document doc = funToReturnWordDocument(getEmlStream, 60000, "").Result;

                    // Saved as DOCX instead of the binary DOC format.
                    doc.Save(myFile, SaveFormat.Docx);
                    getEmlStream.Dispose();
                    // This disposes either the reloaded copy or, for plain mail, the caller's own
                    // message.
                    mapiMessageItem.Dispose();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the DOCX export ends here and is not rethrown; the
                // AggregateException default message is reported as a data loading timeout.
                if (ex.Message.Contains("One or more errors occurred."))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___Data loading timeout.\n" + "______________________________________\n");
                    }
                }
                else
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n");
                    }
                }
            }
        }
        #endregion

    }




}
