/*
 * Converts office documents, spreadsheets, presentations, EPUB books and drawings to PDF through
 * the Aspose libraries, and decides whether a MAPI item read from a mailbox goes on to export.
 * Each converter takes a source path, a destination PDF path, an extension that picks the load
 * format, and an original path whose folder receives a plain copy of the source when the file is
 * encrypted or, for EPUB, when loading runs past two minutes. Every converter catches its own
 * exceptions and logs them through WriteLog, and also through WriteLogOuter when m_BoolLogReport
 * is set, so callers never see a failure except as a missing destination file. On the filter side,
 * funToReturnFurtherProcess reads the static choices in ExportFileDialogMain and
 * ClassForValueCustomFilter, sorts items by message class, and hands contacts to
 * funToFilterMapiContact, which requires every enabled criterion to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;


using System.Resources;

using Microsoft.Win32;
using System.IO;


using System.Runtime.CompilerServices;
using Aspose.Email.Mapi;
using Aspose.Email;
using System.Windows.Forms.VisualStyles;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        #region DESKTOP Files
        /// <summary>
        /// Loads a word-processing file with a load format chosen from strExt, compared upper-cased
        /// so case does not matter, and saves it as PDF at strDest. Any extension that matches none
        /// of the listed ones, such as ".htm" or ".docm", is loaded as HTML. Encrypted files are
        /// not converted: the source is copied into the folder of strOriginal, keeping the source's
        /// own file name and overwriting a same-named file there, and the method returns without
        /// writing strDest.
        /// </summary>
        public void funToConvertWord(string strSource, string strDest, string strExt, string strOriginal)
        {
            try
            {
                Aspose.Words.Document doc = null;
                // Format detection reads the file content once before any branch, so encryption is
                // judged from the bytes whatever strExt claims; the extension only decides the
                // LoadFormat passed to the constructor.
                Aspose.Words.FileFormatInfo info = Aspose.Words.FileFormatUtil.DetectFileFormat(strSource);
                // Example: ".Docx" upper-cases to ".DOCX" and takes the next branch, while ".docm"
                // matches nothing and reaches the HTML branch at the end.
                if (strExt.ToUpper() == ".DOC")
                {
                    // Despite its name this object holds load options; only LoadFormat is set, and
                    // it is handed to the Document constructor below.
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Doc;

                    if (info.IsEncrypted == true)
                    {
                        // Example: strSource "C:\work\a.doc" with strOriginal
                        // "D:\input\report.doc" copies to "D:\input\a.doc"; the name comes from
                        // strSource, the folder from strOriginal.
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                else if (strExt.ToUpper() == ".DOCX")
                {
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Docx;

                    if (info.IsEncrypted == true)
                    {
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                else if (strExt.ToUpper() == ".RTF")
                {
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Rtf;

                    if (info.IsEncrypted == true)
                    {
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                else if (strExt.ToUpper() == ".MOBI")
                {
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Mobi;

                    if (info.IsEncrypted == true)
                    {
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                else if (strExt.ToUpper() == ".ODT")
                {
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Odt;

                    if (info.IsEncrypted == true)
                    {
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                else if (strExt.ToUpper() == ".TXT")
                {
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Text;

                    if (info.IsEncrypted == true)
                    {
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                else if (strExt.ToUpper() == ".MHTML")
                {
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Mhtml;

                    if (info.IsEncrypted == true)
                    {
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                else
                {
                    // Every unmatched extension lands here and is read as HTML; if the content
                    // cannot be read that way, the constructor throws and the catch below only
                    // logs it, leaving strDest unwritten.
                    Aspose.Words.Loading.LoadOptions saveOptions = new Aspose.Words.Loading.LoadOptions();
                    saveOptions.LoadFormat = Aspose.Words.LoadFormat.Html;
                    
                    if (info.IsEncrypted == true)
                    {
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);
                        return;
                    }

                    doc = new Aspose.Words.Document(strSource, saveOptions);
                }
                // Each branch either returns early or assigns doc from a constructor that throws
                // on failure, so reaching this check with a loaded document is the normal path.
                if (doc != null)
                {
                    // The output format is fixed to PDF whatever the input type, and the target is
                    // the path in strDest.
                    doc.Save(strDest, Aspose.Words.SaveFormat.Pdf);
                }
            }
            catch (Exception ex)
            {
                // The full message with stack trace goes to WriteLog; a shorter line without the
                // stack trace goes to WriteLogOuter only when m_BoolLogReport is true. The
                // exception is swallowed, so the caller sees no difference between success and
                // failure except in what exists at strDest.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Loads an EPUB with Aspose.Pdf on a worker task so the calling thread can limit how long
        /// it waits, then writes the PDF to strDest. strExt is not read here. On timeout the source
        /// is copied next to strOriginal and a TimeoutException is raised and logged, so strDest is
        /// not written.
        /// </summary>
        public void funToConvertEPUB(string strSource, string strDest, string strExt, string strOriginal)
        {
            try
            {
                // Path.Combine returns strSource unchanged when it is already rooted, so only a
                // relative strSource is resolved against the program's base directory.
                string strSourceWhole = Path.Combine(AppContext.BaseDirectory, strSource);
                Aspose.Pdf.Document xDoc = null;
                Aspose.Pdf.EpubLoadOptions opt = new Aspose.Pdf.EpubLoadOptions();
                using (var cts = new CancellationTokenSource())
                {
                    // The load runs inside the task and stores its result in the captured xDoc,
                    // which is read only after the wait below reports completion.
                    var task = System.Threading.Tasks.Task.Run(() =>
                    {
                        xDoc = new Aspose.Pdf.Document(strSourceWhole, opt);
                    }, cts.Token);

                    // Wait returns false once 120000 ms pass without the task finishing. If the
                    // load throws within that time, Wait rethrows it wrapped in an
                    // AggregateException, which the catch below logs like any other failure.
                    if (!task.Wait(120000)) // 2 min per file
                    {
                        cts.Cancel();

                        // Same copy rule as the encrypted case in the other converters: the
                        // source's file name placed in the folder of strOriginal, overwriting any
                        // existing file of that name.
                        string folder = Path.GetDirectoryName(strOriginal);
                        string ActualFileName = Path.GetFileName(strSource);
                        string destinationfilePath = Path.Combine(folder, ActualFileName);
                        System.IO.File.Copy(strSource, destinationfilePath, true);

                        // Throwing here sends control to the catch, so the timeout is written to
                        // the logs with the same format as a conversion error.
                        throw new TimeoutException("Epub file read timeout, Copied original.");
                    }
                }

                // xDoc is only set when the task finished inside the time limit, because the
                // timeout path has already thrown.
                if (xDoc != null)
                {
                    // FileMode.Create creates strDest or truncates an existing file before the PDF
                    // bytes are written.
                    using (FileStream fs = new FileStream(strDest, FileMode.Create, FileAccess.Write))
                    {
                        xDoc.Save(fs, Aspose.Pdf.SaveFormat.Pdf);
                        // Releases the loaded document once its PDF has been written to the
                        // stream.
                        xDoc.Dispose();
                    }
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
        }

        /// <summary>
        /// Converts a spreadsheet to PDF. Unlike funToConvertWord, the encryption test comes before
        /// the format choice, and an unmatched extension is loaded as HTML. Before saving, every
        /// worksheet is auto-fitted, made visible and given gridlines, so sheets that were hidden
        /// in the workbook also appear in the PDF.
        /// </summary>
        public void funToConvertCell(string strSource, string strDest, string strExt, string strOriginal)
        {   
            try
            {
                Aspose.Cells.Workbook doc = null;
               
                Aspose.Cells.FileFormatInfo info;
                // Detection reads the file content, so an encrypted workbook is copied and skipped
                // even if its extension would select a different loader.
                info = Aspose.Cells.FileFormatUtil.DetectFileFormat(strSource);
              
                if (info.IsEncrypted == true)
                {
                    // Example: strSource "C:\work\b.xlsx" with strOriginal "D:\input\b.xlsx"
                    // copies to "D:\input\b.xlsx", overwriting it, and no PDF is produced.
                    string folder = Path.GetDirectoryName(strOriginal);
                    string ActualFileName = Path.GetFileName(strSource);
                    string destinationfilePath = Path.Combine(folder, ActualFileName);
                    System.IO.File.Copy(strSource, destinationfilePath, true);

                    return;
                }

                if (strExt.ToUpper() == ".CSV")
                {
                    // CSV goes through TxtLoadOptions rather than plain LoadOptions so that
                    // IsMultiEncoded can be set, letting the reader handle text whose encoding
                    // varies within the file.
                    Aspose.Cells.TxtLoadOptions loadOptions = new Aspose.Cells.TxtLoadOptions(Aspose.Cells.LoadFormat.CSV); 
                    loadOptions.IsMultiEncoded = true;
                    Aspose.Cells.LoadOptions opts = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.CSV);
                    doc = new Aspose.Cells.Workbook(strSource, loadOptions);
                }
                else if (strExt.ToUpper() == ".ODS")
                {
                    // ODS, XLSX and XLS each map to their own LoadFormat; the comparison is on the
                    // upper-cased extension, so ".xlsx" and ".XLSX" behave alike.
                    Aspose.Cells.LoadOptions opts = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Ods);
                    doc = new Aspose.Cells.Workbook(strSource, opts);
                }
                else if (strExt.ToUpper() == ".XLSX")
                {
                    Aspose.Cells.LoadOptions opts = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Xlsx);
                    doc = new Aspose.Cells.Workbook(strSource, opts);
                }
                else if (strExt.ToUpper() == ".XLS")
                { 
                    Aspose.Cells.LoadOptions opts = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Excel97To2003);
                    doc = new Aspose.Cells.Workbook(strSource, opts);
                }
                else
                {
                    // Any other extension, for example ".htm", is read as HTML content into a
                    // workbook.
                    Aspose.Cells.LoadOptions opts = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Html);
                    doc = new Aspose.Cells.Workbook(strSource, opts);
                }
                if (doc != null)
                {
                    // For every sheet, columns and rows are sized to their content so cell text is
                    // not clipped, the sheet is unhidden, and gridlines are turned on so cell
                    // borders show in the PDF.
                    for (int i = 0; i < doc.Worksheets.Count; i++)
                    {
                        doc.Worksheets[i].AutoFitColumns();
                        doc.Worksheets[i].AutoFitRows();
                        doc.Worksheets[i].VisibilityType = Aspose.Cells.VisibilityType.Visible;
                        doc.Worksheets[i].IsGridlinesVisible = true;
                    }
                    using (FileStream fs = new FileStream(strDest, FileMode.Create, FileAccess.Write))
                    {
                        Aspose.Cells.PdfSaveOptions o = new Aspose.Cells.PdfSaveOptions();
                        // Each sheet's full width is placed on one page, so a wide sheet is scaled
                        // down rather than split across several pages.
                        o.AllColumnsInOnePagePerSheet = true;
                        doc.Save(fs, o);
                    }
                }
                // Releases the workbook after its PDF has been saved; each branch either assigns
                // doc or throws into the catch before this point.
                doc.Dispose();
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
        /// Converts a slide deck to PDF. The encryption check uses presentation info read before
        /// any full load, and an encrypted file is copied into the folder of strOriginal instead.
        /// ".PPT" in any letter case loads as the older binary format; every other extension is
        /// loaded as PPTX.
        /// </summary>
        public void funToConvertPptx(string strSource, string strDest, string strExt, string strOriginal)
        {            
            try
            {
                // GetPresentationInfo inspects the file without building a Presentation, so
                // encrypted decks are caught before the constructor is ever called.
                Aspose.Slides.IPresentationInfo info = Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(strSource);
                if (info.IsEncrypted == true)
                {
                    string folder = Path.GetDirectoryName(strOriginal);
                    string ActualFileName = Path.GetFileName(strSource);
                    string destinationfilePath = Path.Combine(folder, ActualFileName);
                    System.IO.File.Copy(strSource, destinationfilePath, true);

                    return;
                }

                Aspose.Slides.Presentation presentation = null;
                // Example: ".ppt" upper-cases to ".PPT" and uses the Ppt loader, while ".pptx" and
                // any other extension use the Pptx loader.
                if (strExt.ToUpper() == ".PPT")
                {
                    Aspose.Slides.LoadOptions loadOptions = new Aspose.Slides.LoadOptions(Aspose.Slides.LoadFormat.Ppt);
                    presentation = new Aspose.Slides.Presentation(strSource, loadOptions);
                }
                else
                {
                    Aspose.Slides.LoadOptions loadOptions = new Aspose.Slides.LoadOptions(Aspose.Slides.LoadFormat.Pptx);
                    presentation = new Aspose.Slides.Presentation(strSource, loadOptions);
                }
                if (presentation != null)
                {
                    // The whole deck is written to strDest as a single PDF.
                    presentation.Save(strDest, Aspose.Slides.Export.SaveFormat.Pdf);
                }
                // Releases the presentation after saving.
                presentation.Dispose();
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
        /// Converts a drawing or image to PDF through Aspose.Imaging. There is no encryption check
        /// or timeout here, and strOriginal is not read. Both branches load from strSourceWhole and
        /// save with default PdfOptions.
        /// </summary>
        public void funToConvertODG(string strSource, string strDest,string strExt,string strOriginal)
        {
            try
            {
                // As in funToConvertEPUB, a relative strSource is resolved against the program's
                // base directory, while a rooted one is used as given.
                string strSourceWhole = Path.Combine(AppContext.BaseDirectory, strSource);
                                                          
                // String.Equals compares ordinally and is case-sensitive, so ".odg" takes this
                // branch while ".ODG" goes to the general Image.Load branch, which saves the same
                // way.
                if (strExt.Equals(".odg"))
                {
                    Aspose.Imaging.FileFormats.OpenDocument.OdgImage img = null;
                    // Image.Load detects the format from the content; if the result is not an
                    // OdgImage, the cast throws InvalidCastException, which the catch below logs.
                    img = (Aspose.Imaging.FileFormats.OpenDocument.OdgImage)Aspose.Imaging.Image.Load(strSourceWhole);
                    if (img != null)
                    {
                        img.Save(strDest, new Aspose.Imaging.ImageOptions.PdfOptions());
                    }
                    img.Dispose();
                }
                else
                {
                    Aspose.Imaging.Image img = null;
                    // Any other image format the library can detect is loaded here and written as
                    // PDF.
                    img = Aspose.Imaging.Image.Load(strSourceWhole);
                    if (img != null)
                    {
                        img.Save(strDest, new Aspose.Imaging.ImageOptions.PdfOptions());
                    }
                    img.Dispose();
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
        }

        #endregion
        #region --------------- CUSTOM FILTER & SPECIAL FILTER -------------------
        /// <summary>
        /// Decides from MessageClass whether a message item continues to export. Mail-like,
        /// contact, appointment or schedule, and task classes each first check their process flag
        /// in ExportFileDialogMain: if it is off, the item is dropped. If no custom filter is
        /// applied, or the filter is not enabled for that item kind, the item passes. Otherwise the
        /// result of that kind's filter is returned. Classes outside all four groups always pass. A
        /// null MessageClass or a failed cast throws into the empty catch, leaving the result
        /// false.
        /// </summary>
        private bool funToReturnFurtherProcess(MapiMessage msg)
        {
            bool returnValue = false;
            try
            {
                string via = msg.MessageClass;
                // The first matching group wins. Example: "IPM.Note.SMIME" and
                // "REPORT.IPM.Note.NDR" both contain "IPM.NOTE" and count as mail.
                // "REPORT.IPM.Schedule.Meeting.Request.NDR" is also treated as mail through the
                // last clause. "IPM.Schedule.Meeting.Request" fails every clause here and reaches
                // the appointment group. "IPM.Post" only matches as an exact name, so
                // "IPM.Post.Rss" falls through to the final else.
                if (via.StartsWith("IPM.Note", StringComparison.OrdinalIgnoreCase) || via.ToUpper().Contains("IPM.NOTE") ||
                     (via.ToUpper().Contains("IPM.Note".ToUpper())) ||
                    (via.ToUpper().Equals("IPM.NOTE".ToUpper())) ||
                     (via.ToUpper().Equals("IPM.Post".ToUpper())) ||
                     (via.ToUpper().Contains("REPORT.IPM.Note".ToUpper())) ||
                    ((via.ToUpper().Contains("REPORT.IPM.Schedule.Meeting".ToUpper())) &&
                    (via.ToUpper().Contains(".NDR".ToUpper()))))
                {
                    // With mail processing switched off, every mail-like item is rejected,
                    // whatever the filter settings.
                    if (ExportFileDialogMain.m_boolProcessMail == true)
                    {
                        // M_FilterApplied is the global switch for the custom filter; when it is
                        // off, every item of an enabled kind passes unfiltered.
                        if (ClassForValueCustomFilter.M_FilterApplied == true)
                        {
                            if (ClassForValueCustomFilter.M_FilterStatusEmail == true)
                            {
                                // Mail items are checked by funToFilterMapiMessage on the raw
                                // message, with no conversion to a typed item.
                                returnValue = funToFilterMapiMessage(msg);
                            }
                            else //(if filtering action is not applied for specific item then do )
                            {
                                returnValue = true;
                            }
                        }
                        else
                        {
                            returnValue = true;
                        }
                    }
                    else
                    {
                        returnValue = false;
                    }
                }

                else if (via.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || via.ToUpper().Contains("IPM.CONTACT"))
                {
                    if (ExportFileDialogMain.m_boolProcessContact == true)
                    {
                        if (ClassForValueCustomFilter.M_FilterApplied == true)
                        {
                            if (ClassForValueCustomFilter.M_FilterStatusContact == true)
                            {
                                /* In case of contact apply filter according to Aspose.email alogrithm  */
                                var item = (MapiContact)msg.ToMapiMessageItem();
                                // The typed contact supplies name, address, phone, professional
                                // and attachment data, while msg supplies the delivery time that
                                // the date criterion uses.
                                returnValue = funToFilterMapiContact(item, msg);
                            }
                            else
                            {
                                returnValue = true;
                            }
                        }
                        else
                        {
                            returnValue = true;
                        }
                    }
                    else
                    {
                        returnValue = false;
                    }
                }
                else if (via.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || via.ToUpper().Contains("IPM.APPOINTMENT") || via.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase))
                {
                    // Appointments and every class starting with "IPM.Schedule" share the calendar
                    // flag and the calendar filter.
                    if (ExportFileDialogMain.m_boolProcessCalendar == true)
                    {
                        if (ClassForValueCustomFilter.M_FilterApplied == true)
                        {
                            if (ClassForValueCustomFilter.M_FilterStatusCalendar == true)
                            {
                                // If ToMapiMessageItem returns anything other than a MapiCalendar,
                                // this cast throws and the catch leaves the result false, so the
                                // item is rejected.
                                var item = (MapiCalendar)msg.ToMapiMessageItem();
                                returnValue = funToFilterMapiCalendar(item, msg);
                            }
                            else
                            {
                                returnValue = true;
                            }
                        }
                        else
                        {
                            returnValue = true;
                        }

                    }
                    else
                    {
                        returnValue = false;
                    }
                }
                else if (via.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase) || via.ToUpper().Contains("IPM.TASK"))
                {
                    if (ExportFileDialogMain.m_boolProcessTask == true)
                    {
                        if (ClassForValueCustomFilter.M_FilterApplied == true)
                        {
                            if (ClassForValueCustomFilter.M_FilterStatusTask == true)
                            {
                                // The same cast rule applies to tasks: a conversion result that is
                                // not a MapiTask throws and the item is rejected.
                                var item = (MapiTask)msg.ToMapiMessageItem();
                                returnValue = funToFilterMapiTask(item, msg);
                            }
                            else
                            {
                                returnValue = true;
                            }
                        }
                        else
                        {
                            returnValue = true;
                        }
                    }
                    else
                    {
                        returnValue = false;
                    }
                }
                else
                {
                    // Unrecognised classes, for example "IPM.Activity", pass regardless of the
                    // process flags or any filter setting.
                    returnValue = true;
                }
            }
            catch (Exception)
            {
            }

            // Still false when an exception was caught or when the matching kind's process flag is
            // off.
            return returnValue;
        }
        /* filtering MapiContact objects args: item->item in pst, item2->value from settings*/
        private bool funToFilterMapiContact(MapiContact item, MapiMessage item2)
        {
            // Applies each enabled contact criterion in turn. The first criterion that fails
            // returns false at once, and one that passes sets returnValue to true, so the result
            // is true only when every enabled criterion matches and at least one is enabled. With
            // no criterion flag set, the contact is rejected. Text criteria are case-insensitive
            // substring tests: an empty filter string matches any non-empty field, because IndexOf
            // of an empty string returns 0. A null filter string makes IndexOf throw, which ends
            // in the catch and a false result.
            bool returnValue = false;
            try
            {
                // A missing or empty display name fails the name criterion. Example: filter "ann"
                // against "Joanne Smith" finds index 2, so the contact passes this step.
                if (ClassForValueCustomFilter.ContactFilter.b_Name)
                {
                    string strName = "";
                    if ((item.NameInfo != null) && (item.NameInfo.DisplayName != null))
                        strName = item.NameInfo.DisplayName;
                    if (strName != "")
                    {
                        if (strName.IndexOf(ClassForValueCustomFilter.ContactFilter.strName, 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            returnValue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
                // The city text is searched within the whole Address string of the home, work and
                // other addresses, so it matches anywhere in a full address; a match in any one of
                // the three is enough. A null PhysicalAddresses fails the criterion.
                if (ClassForValueCustomFilter.ContactFilter.b_City)
                {
                    if (item.PhysicalAddresses != null)
                    {
                        string strCity = "";
                        if ((item.PhysicalAddresses.HomeAddress != null) && (item.PhysicalAddresses.HomeAddress.Address != null))
                            strCity = item.PhysicalAddresses.HomeAddress.Address;
                        string strCityWork = "";
                        if ((item.PhysicalAddresses.WorkAddress != null) && (item.PhysicalAddresses.WorkAddress.Address != null))
                            strCityWork = item.PhysicalAddresses.WorkAddress.Address;
                        string strCityOther = "";
                        if ((item.PhysicalAddresses.OtherAddress != null) && (item.PhysicalAddresses.OtherAddress.Address != null))
                            strCityOther = item.PhysicalAddresses.OtherAddress.Address;

                        if (strCityWork == null) strCityWork = "";
                        if (strCityOther == null) strCityOther = "";
                        if (strCity == null) strCity = "";
                        if ((strCity.IndexOf(ClassForValueCustomFilter.ContactFilter.strCity, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (strCityWork.IndexOf(ClassForValueCustomFilter.ContactFilter.strCity, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (strCityOther.IndexOf(ClassForValueCustomFilter.ContactFilter.strCity, 0, StringComparison.OrdinalIgnoreCase) != -1))
                        {
                            returnValue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
                // Email1 to Email3 are each searched for strEmail, and a hit in any one passes. A
                // contact with no ElectronicAddresses fails.
                if (ClassForValueCustomFilter.ContactFilter.b_Email)
                {
                    if (item.ElectronicAddresses != null)
                    {
                        string strEmail = "";
                        if (item.ElectronicAddresses != null)
                        {
                            // A null entry among Email1 to Email3 counts as an empty address.
                            if (item.ElectronicAddresses.Email1 != null && item.ElectronicAddresses.Email1.EmailAddress != null)
                                strEmail = item.ElectronicAddresses.Email1.EmailAddress;

                            string strEmail2 = "";
                            if (item.ElectronicAddresses.Email2 != null && item.ElectronicAddresses.Email2.EmailAddress != null)
                                strEmail2 = item.ElectronicAddresses.Email2.EmailAddress;
                            string strEmail3 = "";
                            if (item.ElectronicAddresses.Email3 != null && item.ElectronicAddresses.Email3.EmailAddress != null)
                                strEmail3 = item.ElectronicAddresses.Email3.EmailAddress;

                            if (strEmail2 == null) strEmail2 = "";
                            if (strEmail3 == null) strEmail3 = "";
                            if (strEmail == null) strEmail = "";
                            if ((strEmail.IndexOf(ClassForValueCustomFilter.ContactFilter.strEmail, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                                 (strEmail2.IndexOf(ClassForValueCustomFilter.ContactFilter.strEmail, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                                (strEmail3.IndexOf(ClassForValueCustomFilter.ContactFilter.strEmail, 0, StringComparison.OrdinalIgnoreCase) != -1))
                            {
                                returnValue = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                // Thirteen stored phone numbers are searched, and a hit in any one passes.
                // Matching uses the text exactly as stored, so "555" matches "+1 (555) 0100" but
                // "5550100" does not match "555-0100", because separators are not removed. A null
                // Telephones fails.
                if (ClassForValueCustomFilter.ContactFilter.b_Contact)
                {
                    if (item.Telephones != null)
                    {
                        string AssistantTelephoneNumber = "";
                        if (item.Telephones.AssistantTelephoneNumber != null)
                            AssistantTelephoneNumber = item.Telephones.AssistantTelephoneNumber;
                        string BusinessTelephoneNumber = "";
                        if (item.Telephones.BusinessTelephoneNumber != null)
                            BusinessTelephoneNumber = item.Telephones.BusinessTelephoneNumber;
                        string Business2TelephoneNumber = "";
                        if (item.Telephones.Business2TelephoneNumber != null)
                            Business2TelephoneNumber = item.Telephones.Business2TelephoneNumber;
                        string CallbackTelephoneNumber = "";
                        if (item.Telephones.CallbackTelephoneNumber != null)
                            CallbackTelephoneNumber = item.Telephones.CallbackTelephoneNumber;
                        string CarTelephoneNumber = "";
                        if (item.Telephones.CarTelephoneNumber != null)
                            CarTelephoneNumber = item.Telephones.CarTelephoneNumber;
                        string CompanyMainTelephoneNumber = "";
                        if (item.Telephones.CompanyMainTelephoneNumber != null)
                            CompanyMainTelephoneNumber = item.Telephones.CompanyMainTelephoneNumber;
                        string Home2TelephoneNumber = "";
                        if (item.Telephones.Home2TelephoneNumber != null)
                            Home2TelephoneNumber = item.Telephones.Home2TelephoneNumber;
                        string HomeTelephoneNumber = "";
                        if (item.Telephones.HomeTelephoneNumber != null)
                            HomeTelephoneNumber = item.Telephones.HomeTelephoneNumber;
                        string MobileTelephoneNumber = "";
                        if (item.Telephones.MobileTelephoneNumber != null)
                            MobileTelephoneNumber = item.Telephones.MobileTelephoneNumber;
                        string OtherTelephoneNumber = "";
                        if (item.Telephones.OtherTelephoneNumber != null)
                            OtherTelephoneNumber = item.Telephones.OtherTelephoneNumber;
                        string PrimaryTelephoneNumber = "";
                        if (item.Telephones.PrimaryTelephoneNumber != null)
                            PrimaryTelephoneNumber = item.Telephones.PrimaryTelephoneNumber;
                        string RadioTelephoneNumber = "";
                        if (item.Telephones.RadioTelephoneNumber != null)
                            RadioTelephoneNumber = item.Telephones.RadioTelephoneNumber;
                        string TtyTddPhoneNumber = "";
                        if (item.Telephones.TtyTddPhoneNumber != null)
                            TtyTddPhoneNumber = item.Telephones.TtyTddPhoneNumber;

                        if (BusinessTelephoneNumber == null) BusinessTelephoneNumber = "";
                        if (Business2TelephoneNumber == null) Business2TelephoneNumber = "";
                        if (AssistantTelephoneNumber == null) AssistantTelephoneNumber = "";
                        if (CallbackTelephoneNumber == null) CallbackTelephoneNumber = "";

                        if (CarTelephoneNumber == null) CarTelephoneNumber = "";
                        if (CompanyMainTelephoneNumber == null) CompanyMainTelephoneNumber = "";
                        if (HomeTelephoneNumber == null) HomeTelephoneNumber = "";
                        if (Home2TelephoneNumber == null) Home2TelephoneNumber = "";

                        if (MobileTelephoneNumber == null) MobileTelephoneNumber = "";
                        if (OtherTelephoneNumber == null) OtherTelephoneNumber = "";
                        if (PrimaryTelephoneNumber == null) PrimaryTelephoneNumber = "";
                        if (RadioTelephoneNumber == null) RadioTelephoneNumber = "";
                        if (TtyTddPhoneNumber == null) TtyTddPhoneNumber = "";

                        if ((AssistantTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (BusinessTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (Business2TelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (CarTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (CompanyMainTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (Home2TelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (HomeTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (MobileTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (OtherTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (PrimaryTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (RadioTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (TtyTddPhoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1) ||
                            (CallbackTelephoneNumber.IndexOf(ClassForValueCustomFilter.ContactFilter.strContact, 0, StringComparison.OrdinalIgnoreCase) != -1))
                        {
                            returnValue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                        return false;
                }
                // Job title and company both read ProfessionalInfo; a contact without it fails
                // whichever of the two criteria is enabled.
                if (ClassForValueCustomFilter.ContactFilter.b_JobTitle)
                {
                    MapiContactProfessionalPropertySet item3 = item.ProfessionalInfo;
                    if (item3 != null)
                    {
                        // A null job title fails this criterion, as a null company name does under
                        // the next one.
                        if (item3.Title != null)
                        {
                            // Example: strJobTitle "manager" matches the title "Sales Manager"
                            // because the comparison ignores case.
                            if (item3.Title.IndexOf(ClassForValueCustomFilter.ContactFilter.strJobTitle, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                returnValue = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                if (ClassForValueCustomFilter.ContactFilter.b_Company)
                {
                    MapiContactProfessionalPropertySet item3 = item.ProfessionalInfo;
                    if (item3 != null)
                    {
                        if (item3.CompanyName != null)
                        {
                            // Example: strCompany "corp" matches "Example Corp Ltd" but not
                            // "Corporate"? No: it matches both, since only the substring is
                            // tested, not whole words.
                            if (item3.CompanyName.IndexOf(ClassForValueCustomFilter.ContactFilter.strCompany, 0, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                returnValue = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                // b_HasAttachment picks the direction. When true, a contact needs at least one
                // attachment; when false, only contacts with no attachments pass. Example: a
                // contact with two attachments passes only when b_HasAttachment is true.
                if (ClassForValueCustomFilter.ContactFilter.b_Attachment)
                {
                    if (ClassForValueCustomFilter.ContactFilter.b_HasAttachment == true)
                    {
                        if (item.Attachments.Count > 0)
                            returnValue = true;
                        else
                            return false;
                    }
                    else //if not clicked then
                    {
                        if (item.Attachments.Count > 0)
                            return false;
                        else
                            returnValue = true;
                    }
                }

                // The date comes from the message's DeliveryTime, converted to local time and
                // compared by calendar date only, so time of day is ignored. When b_Date is set
                // with neither bound flag, the final branch still applies the From bound.
                if (ClassForValueCustomFilter.ContactFilter.b_Date)
                {
                    // Both bounds are inclusive. For example, with From 2 and To 5 of the same
                    // month, only the 2nd to the 5th pass; items on the 1st or 6th are rejected.
                    if (ClassForValueCustomFilter.ContactFilter.b_DateTo && ClassForValueCustomFilter.ContactFilter.b_DateFrom)
                    {
                        //fiter according to date to and from
                        if ((item2.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.ContactFilter.strDateFrom.Date) && (item2.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.ContactFilter.strDateTo.Date))
                        {
                            returnValue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (ClassForValueCustomFilter.ContactFilter.b_DateTo)
                    {
                        //fiter according to date to
                        if (item2.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.ContactFilter.strDateTo.Date)
                        {
                            // Only the upper bound applies here: an item delivered on the To date
                            // itself still passes.
                            returnValue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        //fiter according to date from                                        
                        if (item2.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.ContactFilter.strDateFrom.Date)
                        {
                            // Only the lower bound applies here: an item delivered on the From
                            // date itself still passes.
                            returnValue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
                // Any exception while reading contact fields or comparing them rejects the contact
                // rather than letting it through.
                returnValue = false;
            }

            // True only if at least one criterion was enabled and none of the enabled ones
            // returned false early.
            return returnValue;
        }
        #endregion
    }
}
