using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading.Tasks;


namespace RenbeRix
{
        public partial class Export_Operation_Selected : Form
        {
            //THIS FUNCTION TAKE FILE PATH AND CHECK 
            //IF ATTACHMENT IS WORD PROCESSING, 
            //THEN IT CONVERTS TO PDF
            public static void FunToSaveAttachmentAsPDF(object item, string strPathAttchment, int type)
            {
                // The outer catch covers the setup steps: if adjusting or creating the folder, or
                // casting item, throws, the whole call ends after logging. Errors while saving or
                // converting a single attachment are caught inside the loops instead.
                try
                {
                    string strPathMainPath = strPathAttchment;
                    // The folder name is adjusted before the existence check, so the folder that
                    // gets created and every path built below use the adjusted value, not the raw
                    // argument.
                    strPathMainPath = funToMakeDirAcceptable(strPathMainPath);
                    
                    if (!Directory.Exists(strPathMainPath))
                    {
                        //create directory folder
                        Directory.CreateDirectory(strPathMainPath);
                    }

                    // type chooses how item is read: 0 casts it to a MailMessage, and any other
                    // value casts it to a MapiMessage. An object of the wrong kind throws
                    // InvalidCastException, which reaches the outer catch, so none of its
                    // attachments are saved.
                    if (type == 0)
                    {
                        //mail message
                        Aspose.Email.MailMessage msg = (Aspose.Email.MailMessage)item;

                        

                        //fetch all attachments
                        foreach (Aspose.Email.Attachment atmt in msg.Attachments)
                        {
                            // Only attachments whose Name is set and contains a dot are handled on
                            // this path. Nameless or dotless attachments are skipped with no file
                            // and no log entry.
                            if (atmt.Name != null && atmt.Name.Contains("."))
                            {
                                // Keeps only the text after the last slash or backslash, so the
                                // save path is strPathMainPath plus a single name with no folder
                                // parts from the attachment joined in.
                                string atmtFileName = funToAttachmentFileName(atmt.Name);
                                var strPathTemp = "";
                                //validate path
                                strPathTemp = strPathMainPath + "\\" + atmtFileName;
                                // The extension is read from the path returned by
                                // FunToReturnAcceptedPath, so what decides conversion is the
                                // extension of the adjusted path and not of the raw attachment
                                // name.
                                strPathTemp = FunToReturnAcceptedPath(strPathTemp);

                                // Lower-casing lets names such as "REPORT.DOCX" match. The 27
                                // extensions tested here are the same set funToSavePDFAttachment
                                // routes, so every match reaches one of its converters.
                                string strExt = Path.GetExtension(strPathTemp).ToLower();
                                

                                if (strExt.Equals(".docx") ||
                                    strExt.Equals(".doc") ||
                                    strExt.Equals(".xlsx") ||
                                    strExt.Equals(".xls") ||
                                    strExt.Equals(".ods") ||
                                    strExt.Equals(".odt") ||
                                    strExt.Equals(".ppt") ||
                                    strExt.Equals(".pptx") ||
                                    strExt.Equals(".csv") ||
                                    strExt.Equals(".txt") ||
                                    strExt.Equals(".html") ||
                                    strExt.Equals(".mhtml") ||
                                    strExt.Equals(".xhtml") ||
                                    strExt.Equals(".epub") ||
                                    strExt.Equals(".xps") ||
                                    strExt.Equals(".oxps") ||
                                    strExt.Equals(".rtf") ||
                                    strExt.Equals(".mobi") ||
                                    strExt.Equals(".odg") ||
                                    strExt.Equals(".jpeg") ||
                                    strExt.Equals(".png") ||
                                    strExt.Equals(".jpg") ||
                                    strExt.Equals(".bmp") ||
                                    strExt.Equals(".tiff") ||
                                    strExt.Equals(".emf") ||
                                    strExt.Equals(".svg") ||
                                    strExt.Equals(".gif"))
                                {

                                    // The temporary copy is named from the unadjusted atmtFileName
                                    // and placed in the shared temp directory, so two attachments
                                    // with the same name in one message use the same temp path in
                                    // turn.
                                    string tempLocation = Kernel_Email_Converter.m_TempDirectory + "\\" + atmtFileName;
                                    string NameOfFile = Path.GetFileNameWithoutExtension(strPathTemp);
                                    string NameExt = strExt.Trim(new char[]{'.'});
                                    // The source extension goes into the PDF name so that
                                    // different sources with the same stem do not overwrite each
                                    // other. Example: folder "C:\Out" with "report.docx" gives
                                    // "C:\Out\report_docx.pdf", while "report.xlsx" gives
                                    // "C:\Out\report_xlsx.pdf".
                                    string strPDF = strPathMainPath + "\\" + NameOfFile + "_" + NameExt + ".pdf";
                                    tempLocation = FunToReturnAcceptedPath(tempLocation);
                                    try
                                    {
                                        // The attachment is written to disk first because every
                                        // converter reads from a file path. strPathTemp goes in as
                                        // the "original" path, and the converters use only its
                                        // folder when they copy the source there instead of making
                                        // a PDF.
                                        atmt.Save(tempLocation);

                                        //second stage
                                        funToSavePDFAttachment(tempLocation, strPDF, strExt, strPathTemp);
                                    }
                                    catch (Exception exp)
                                    {
                                        // Each entry is a timestamp, "___", the exception message,
                                        // the stack trace and a separator line; the same shape is
                                        // used by every catch in this file.
                                        WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
// When m_BoolLogReport is set, a shorter entry without the stack trace also goes to WriteLogOuter.
if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // Attachments whose extension is not on the list are saved
                                    // under their own name in the target folder with no
                                    // conversion.
                                    strPathTemp = FunToReturnAcceptedPath(strPathTemp);
                                    //save attachments at their path
                                    try
                                    {
                                        atmt.Save(strPathTemp);
                                    }
                                    catch (Exception exp)
                                    {
                                        WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // MAPI attachments are read through MapiMessageItemBase cast to
                        // MapiMessage; any type other than 0 comes here.
                        Aspose.Email.Mapi.MapiMessage mapimessage = (Aspose.Email.Mapi.MapiMessage)((Aspose.Email.Mapi.MapiMessageItemBase)item);





                        //fetch all attachments
                        foreach (Aspose.Email.Mapi.MapiAttachment atmt in mapimessage.Attachments)
                        {

                            //fetch all files name
                            string atmtName = "";
                            // The name is taken from the first set field in the order
                            // LongFileName, DisplayName, FileName. If none is set, atmtName stays
                            // empty and both branches below skip the attachment.
                            if (atmt.LongFileName != null)
                            {
                                atmtName = atmt.LongFileName;
                            }
                            else if (atmt.DisplayName != null)
                            {
                                atmtName = atmt.DisplayName;
                            }
                            else if (atmt.FileName != null)
                            {
                                atmtName = atmt.FileName;
                            }
                            // Reduces the chosen name to its last path segment. An empty name
                            // stays empty, and so does a name that ends in a separator, such as
                            // "dir/".
                            atmtName = funToAttachmentFileName(atmtName);

                            

                            // A named attachment without a dot gets its extension from the MIME
                            // tag. If MimeTag is null, the attachment is skipped and not saved at
                            // all.
                            if (atmtName != "" && !atmtName.Contains("."))
                            {
                                if (atmt.MimeTag != null)
                                {
                                    //check mime tag value
                                    string[] mimeVal = atmt.MimeTag.Split(new char[] { '/' });

                                    string convertTo = "";
                                    // The tag must split into exactly two parts with a non-empty
                                    // second part. Example: "image/png" with name "photo" gives
                                    // "photo.png". "text" or "image/" leaves convertTo empty, so
                                    // strPathTemp ends in the separator with no file name.
                                    if (mimeVal != null && mimeVal.Length == 2 && !mimeVal[1].Equals(""))
                                    {
                                        // The MIME subtype becomes the extension as it stands, so
                                        // a long vendor subtype gives an extension that is not on
                                        // the list, and the file is saved without conversion.
                                        convertTo = funToAttachmentFileName(atmtName + "." + mimeVal[1]);
                                    }
                                    //getting saving path and accepted path
                                    var strPathTemp = strPathMainPath + "\\" + convertTo;
                                    strPathTemp = FunToReturnAcceptedPath(strPathTemp);

                                    string strExt = Path.GetExtension(strPathTemp).ToLower();

                                    // The folder of the final save path is created before either
                                    // save, because it is taken from the adjusted path and may
                                    // differ from strPathMainPath.
                                    string pathAttachTemprry = Path.GetDirectoryName(strPathTemp);
                                    if (!Directory.Exists(pathAttachTemprry))
                                    {
                                        Directory.CreateDirectory(pathAttachTemprry);
                                    }

                                    //fetch ext matched with condition
                                    if (strExt.Equals(".docx") ||
                                    strExt.Equals(".doc") ||
                                    strExt.Equals(".xlsx") ||
                                    strExt.Equals(".xls") ||
                                    strExt.Equals(".ods") ||
                                    strExt.Equals(".odt") ||
                                    strExt.Equals(".ppt") ||
                                    strExt.Equals(".pptx") ||
                                    strExt.Equals(".csv") ||
                                    strExt.Equals(".txt") ||
                                    strExt.Equals(".html") ||
                                    strExt.Equals(".mhtml") ||
                                    strExt.Equals(".xhtml") ||
                                    strExt.Equals(".epub") ||
                                    strExt.Equals(".xps") ||
                                    strExt.Equals(".oxps") ||
                                    strExt.Equals(".rtf") ||
                                    strExt.Equals(".mobi") ||
                                    strExt.Equals(".odg") ||
                                    strExt.Equals(".jpeg") ||
                                    strExt.Equals(".png") ||
                                    strExt.Equals(".jpg") ||
                                    strExt.Equals(".bmp") ||
                                    strExt.Equals(".tiff") ||
                                    strExt.Equals(".emf") ||
                                    strExt.Equals(".svg") ||
                                    strExt.Equals(".gif"))
                                    {

                                        // The temp file keeps the dotless atmtName. The converter
                                        // is chosen from strExt, which comes from the MIME tag,
                                        // not from the temp file's name.
                                        string tempLocation = Kernel_Email_Converter.m_TempDirectory + "\\" + atmtName;
                                        string NameOfFile = Path.GetFileNameWithoutExtension(strPathTemp);
                                        string NameExt = strExt.Trim(new char[] { '.' });
                                        string strPDF = strPathMainPath + "\\" + NameOfFile + "_" + NameExt + ".pdf";
                                        // Here the PDF path is also passed through
                                        // FunToReturnAcceptedPath before it is used.
                                        strPDF = FunToReturnAcceptedPath(strPDF);
                                        tempLocation = FunToReturnAcceptedPath(tempLocation);
                                        //save first         
                                        try
                                        {
                                            // If saving or converting throws, only this attachment
                                            // is logged and the loop continues with the next one.
                                            atmt.Save(tempLocation);

                                            //second stage
                                            funToSavePDFAttachment(tempLocation, strPDF, strExt, strPathTemp);
                                        }
                                        catch (Exception exp)
                                        {
                                            // Logs a failure to save or convert this MIME-named
                                            // attachment, then moves on to the next one.
                                            WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            atmt.Save(strPathTemp);
                                        }
                                        catch (Exception exp)
                                        {
                                            // Logs a failed direct save of an attachment whose
                                            // MIME-based extension is not on the list.
                                            WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }


                                }
                            }
                            else
                            {
                                // Names that already contain a dot are handled here. The
                                // empty-name case also reaches this else, and this check drops it.
                                if(atmtName != "" && atmtName.Contains("."))
                                {
                                    //getting saving path and accepted path
                                    var strPathTemp = strPathMainPath + "\\" + atmtName;
                                    strPathTemp = FunToReturnAcceptedPath(strPathTemp);
                                    // As in the other branches, the extension is lower-cased from
                                    // the adjusted path before it is tested against the same
                                    // 27-entry list.
                                    string strExt = Path.GetExtension(strPathTemp).ToLower();

                                    if (strExt.Equals(".docx") ||
                                    strExt.Equals(".doc") ||
                                    strExt.Equals(".xlsx") ||
                                    strExt.Equals(".xls") ||
                                    strExt.Equals(".ods") ||
                                    strExt.Equals(".odt") ||
                                    strExt.Equals(".ppt") ||
                                    strExt.Equals(".pptx") ||
                                    strExt.Equals(".csv") ||
                                    strExt.Equals(".txt") ||
                                    strExt.Equals(".html") ||
                                    strExt.Equals(".mhtml") ||
                                    strExt.Equals(".xhtml") ||
                                    strExt.Equals(".epub") ||
                                    strExt.Equals(".xps") ||
                                    strExt.Equals(".oxps") ||
                                    strExt.Equals(".rtf") ||
                                    strExt.Equals(".mobi") ||
                                    strExt.Equals(".odg") ||
                                    strExt.Equals(".jpeg") ||
                                    strExt.Equals(".png") ||
                                    strExt.Equals(".jpg") ||
                                    strExt.Equals(".bmp") ||
                                    strExt.Equals(".tiff") ||
                                    strExt.Equals(".emf") ||
                                    strExt.Equals(".svg") ||
                                    strExt.Equals(".gif"))
                                    {
                                        // The PDF is named from the adjusted path's stem plus the
                                        // extension, so "deck.pptx" becomes "deck_pptx.pdf" in
                                        // strPathMainPath.
                                        string tempLocation = Kernel_Email_Converter.m_TempDirectory + "\\" + atmtName;
                                        string NameOfFile = Path.GetFileNameWithoutExtension(strPathTemp);
                                        string NameExt = strExt.Trim(new char[] {'.'});
                                        string strPDF = strPathMainPath + "\\" + NameOfFile + "_" + NameExt + ".pdf";
                                        strPDF = FunToReturnAcceptedPath(strPDF);
                                        tempLocation = FunToReturnAcceptedPath(tempLocation);
                                        try
                                        {
                                            // The target folder is checked again just before
                                            // saving, inside this attachment's own try, so a
                                            // failure to create it is logged for this attachment
                                            // only.
                                            if (!Directory.Exists(strPathMainPath))
                                            {
                                                Directory.CreateDirectory(strPathMainPath);
                                            }
                                            //save first
                                            atmt.Save(tempLocation);
                                            //second stage
                                            funToSavePDFAttachment(tempLocation, strPDF, strExt, strPathTemp);
                                        }
                                        catch (Exception exp)
                                        {
                                            WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Unlisted extensions are saved directly under the
                                        // adjusted path in the target folder.
                                        strPathTemp = FunToReturnAcceptedPath(strPathTemp);
                                        try
                                        {
                                            atmt.Save(strPathTemp);
                                        }
                                        catch (Exception exp)
                                        {
                                            // Logs a failed direct save of a dotted-name MAPI
                                            // attachment and continues the loop.
                                            WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Reached only by failures outside the per-attachment tries, such as the cast,
                    // folder creation or building a name. Any attachments not yet handled are then
                    // not saved.
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }


            //this function takes help of other functions 
            //to save attachment v2 version
            public static void funToSavePDFAttachment(string strSource, string strDestination, string strExt, string strOriginal)
            {
                // Routes a file that is already on disk to a converter by its extension, which
                // must be lower-case with a leading dot as the caller supplies it. Extensions
                // outside these groups fall through and nothing is written. Every converter takes
                // the same four arguments: temp source, PDF destination, extension and the
                // original save path used for fallback copies.
                try
                {

                    // Word-processing, plain text, e-book (MOBI) and HTML-family files all go
                    // through Aspose.Words; funToConvertWord then picks the exact load format.
                    if (strExt.Equals(".docx") ||
                        strExt.Equals(".doc") ||
                        strExt.Equals(".txt") ||
                        strExt.Equals(".mobi") ||
                        strExt.Equals(".rtf") ||
                        strExt.Equals(".mhtml") ||
                        strExt.Equals(".html") ||
                        strExt.Equals(".xhtml") ||
                        strExt.Equals(".odt"))
                    {
                        //convert using word
                        funToConvertWord(strSource, strDestination, strExt, strOriginal);
                    }
                    else if (strExt.Equals(".odg") ||
                       strExt.Equals(".jpeg") ||
                        strExt.Equals(".jpg") ||
                        strExt.Equals(".png") ||
                        strExt.Equals(".bmp") ||
                        strExt.Equals(".tiff") ||
                        strExt.Equals(".emf") ||
                        strExt.Equals(".svg") ||
                        strExt.Equals(".gif")
                        )
                    {
                        //convert using odg
                        funToConvertODG(strSource, strDestination, strExt, strOriginal);
                    }
                    else if (strExt.Equals(".pptx") ||
                       strExt.Equals(".ppt"))
                    {
                        //convert using slides
                        funToConvertPptx(strSource, strDestination, strExt, strOriginal);
                    }
                    else if (strExt.Equals(".xlsx") ||
                        strExt.Equals(".xls") ||
                        strExt.Equals(".csv") ||
                        strExt.Equals(".ods"))
                    {
                        //convert using cells
                        funToConvertCell(strSource, strDestination, strExt, strOriginal);
                    }
                    else if(strExt.Equals(".xps") ||
                        strExt.Equals(".oxps"))
                    {
                        // XPS and OXPS are loaded by Aspose.Pdf with XPS load options.
                        funToConvertXPS(strSource, strDestination, strExt, strOriginal);
                    }
                    else if (strExt.Equals(".epub"))
                    {
                        // EPUB is loaded by Aspose.Pdf under a two-minute limit.
                        funToConvertEPUB(strSource, strDestination, strExt, strOriginal);
                    }
                }
                catch (Exception exp)
                {
                    // A converter that throws past its own catch is logged here, so the caller
                    // never sees the exception.
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }


            //function to convert xps
            public static void funToConvertXPS(string strSource, string strDest, string strExt, string strOriginal)
            {
                // Converts an XPS or OXPS file to PDF by opening it as an Aspose.Pdf document with
                // XpsLoadOptions and saving it to strDest. Unlike the Word, Cells and Slides
                // converters, it has no encrypted-file check; a file that fails to load leaves no
                // PDF and no copy, and the error is only logged.
                try
                {

                        // Path.Combine returns strSource unchanged when it is already an absolute
                        // path, so the application base directory is used only for a relative
                        // source.
                        string strPath = Path.Combine(AppContext.BaseDirectory, strSource);

                        Aspose.Pdf.Document pdfDocumentLoad = null;
                        Aspose.Pdf.XpsLoadOptions loadOptions = new Aspose.Pdf.XpsLoadOptions();
                    
                       
                            pdfDocumentLoad = new Aspose.Pdf.Document(strPath, loadOptions);

                            if (pdfDocumentLoad != null)
                            {
                                // Document.Save with just a path writes the PDF to strDest; an
                                // existing file there is replaced.
                                pdfDocumentLoad.Save(strDest);
                            }
                       

                        pdfDocumentLoad.Dispose(); 
                }
                catch (Exception exp)
                {
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }


            //function to convert word to pdf
            public static void funToConvertWord(string strSource, string strDest, string strExt, string strOriginal)
            {
                // Converts the Words-handled formats to PDF. The file format is detected once up
                // front, only to learn whether the file is encrypted. Each branch then sets an
                // explicit LoadFormat from strExt (DOC, DOCX, RTF, MOBI, ODT, TXT, MHTML, or HTML
                // for anything else), and an encrypted file is copied out and the method returns
                // before any load. strExt is upper-cased for comparison, so the test does not
                // depend on case.
                try
                {
                    //we save the result document in the PDF format => pass the PDF format in the parameter
                    Aspose.Words.Document doc = null;

                    //detect if encrypted
                    Aspose.Words.FileFormatInfo ff = Aspose.Words.FileFormatUtil.DetectFileFormat(strSource);
                    //check file format
                    if (strExt.ToUpper() == ".DOC")
                    {
                        // Setting LoadFormat makes the loader read the file as the format named by
                        // the extension.
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Doc;
                        // An encrypted document cannot be converted without its password, so the
                        // temp file is copied into the folder of strOriginal under the temp file's
                        // own name, and no PDF is made.
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            // Example: source "C:\Temp\plan.doc" and original "C:\Out\plan.doc"
                            // copy to "C:\Out\plan.doc". For a MAPI attachment whose extension
                            // came from its MIME tag, the temp name has no extension, so the copy
                            // has none either.
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            // Passing true overwrites any file already at that path rather than
                            // throwing.
                            File.Copy(strSource, strPath, true);
                            return;
                        }

                        // Loading is done only after the encryption check, so the normal route
                        // reaches doc.Save below.
                        doc = new Aspose.Words.Document(strSource, loadOptions);

                    }
                    else if(strExt.ToUpper() == ".DOCX")
                    {
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Docx;
                       
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            File.Copy(strSource, strPath, true);
                            return;
                        }

                        doc = new Aspose.Words.Document(strSource, loadOptions);

                    }
                    else if (strExt.ToUpper() == ".RTF")
                    {
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Rtf;
                        
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            File.Copy(strSource, strPath, true);
                            return;
                        }
                            
                        doc = new Aspose.Words.Document(strSource, loadOptions);

                    }
                    else if (strExt.ToUpper() == ".MOBI")
                    {
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Mobi;
                       
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            File.Copy(strSource, strPath, true);
                            return;
                        }
                            
                        doc = new Aspose.Words.Document(strSource, loadOptions);

                    }
                    else if (strExt.ToUpper() == ".ODT")
                    {
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Odt;
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            File.Copy(strSource, strPath, true);
                            return;
                        }

                        doc = new Aspose.Words.Document(strSource, loadOptions);
                    }
                    else if (strExt.ToUpper() == ".TXT")
                    {
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Text;
                        
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            File.Copy(strSource, strPath, true);
                            return;
                        }
                            
                        doc = new Aspose.Words.Document(strSource, loadOptions);

                    }
                    else if (strExt.ToUpper() == ".MHTML")
                    {
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Mhtml;
                       
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            File.Copy(strSource, strPath, true);
                            return;
                        }

                        doc = new Aspose.Words.Document(strSource, loadOptions);
                    }
                    else
                    {
                        //html and xhtml
                        Aspose.Words.Loading.LoadOptions loadOptions = new Aspose.Words.Loading.LoadOptions();
                        // Anything not matched above, which from funToSavePDFAttachment means
                        // .html and .xhtml, is loaded as HTML.
                        loadOptions.LoadFormat = Aspose.Words.LoadFormat.Html;
                        
                        if (ff.IsEncrypted)
                        {
                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            File.Copy(strSource, strPath, true);
                            return;
                        }
                        doc = new Aspose.Words.Document(strSource, loadOptions);
                    }
                    
                    if(doc != null)
                    {
                        // The Words document is written in PDF format to strDest, whose name was
                        // built by the caller with the source extension in it.
                        doc.Save(strDest, Aspose.Words.SaveFormat.Pdf);
                    }

                }
                catch (Exception exp)
                {
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }

            //function to convert epub to pdf
            public static void funToConvertEPUB(string strSource, string strDest, string strExt, string strOriginal)
            {
                // Converts an EPUB to PDF with Aspose.Pdf. The load runs on a worker task and gets
                // 120000 ms, that is two minutes. If it takes longer, the source is copied into
                // the folder of strOriginal and a TimeoutException is thrown, which this method's
                // own catch logs. If the load itself throws, Wait rethrows it wrapped in an
                // AggregateException, which is logged with no copy made.
                try
                {
                    //we save the result document in the PDF format => pass the PDF format in the parameter
                    string strSourceWhole = Path.Combine(AppContext.BaseDirectory, strSource);
                    Aspose.Pdf.Document xDoc = null;
                    Aspose.Pdf.EpubLoadOptions opt = new Aspose.Pdf.EpubLoadOptions();


                    using (var cts = new CancellationTokenSource())
                    {
                        // xDoc is assigned inside the lambda on the worker thread. It is read
                        // below only after Wait has returned true, which means the task has
                        // finished.
                        var loadTask = Task.Run(() =>
                        {
                            xDoc = new Aspose.Pdf.Document(strSourceWhole, opt); 
                        }, cts.Token);

                        // Wait(120000) returns false when the two-minute limit passes before the
                        // load task completes.
                        if (!loadTask.Wait(120000))
                        {
                            cts.Cancel();

                            string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                            string strAttachmentName = System.IO.Path.GetFileName(strSource);
                            string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                            // The copy uses strSource as given, not strSourceWhole, and overwrites
                            // any existing file with the same name in the target folder.
                            File.Copy(strSource, strPath, true);

                            // The exception only ends the method and reaches the logging catch;
                            // the caller is not told of the timeout.
                            throw new TimeoutException("Epub file read timeout, Copied original.");
                        }
                    }
                    

                    if (xDoc != null)
                    {
                        // FileMode.Create writes a new file or truncates an existing one at
                        // strDest before saving the PDF into the stream.
                        using (FileStream outputStream = new FileStream(strDest, FileMode.Create, FileAccess.Write))
                        {
                            xDoc.Save(outputStream, Aspose.Pdf.SaveFormat.Pdf);
                            xDoc.Dispose();
                        }
                    }
                }
                catch (Exception exp)
                {
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }


            //function to copnvert sheet to pdf
            public static void funToConvertCell(string strSource, string strDest, string strExt, string strOriginal)
            {
                // Converts a spreadsheet or CSV to PDF with Aspose.Cells. An encrypted file is
                // detected first and copied into the folder of strOriginal instead. Otherwise the
                // workbook is loaded with an explicit format, each sheet is made visible and
                // auto-fitted, and the result is saved with all columns of a sheet on one page.
                try
                {
                    //we save the result document in the PDF format => pass the PDF format in the parameter

                    Aspose.Cells.FileFormatInfo fileFormatInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(strSource);

                    Aspose.Cells.Workbook workbook = null;
                    
                    // This check runs before any load, for every extension, so an encrypted
                    // workbook never reaches the Workbook constructor.
                    if (fileFormatInfo.IsEncrypted)
                    {
                        string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                        string strAttachmentName = System.IO.Path.GetFileName(strSource);
                        string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                        File.Copy(strSource, strPath, true);
                        return;
                    }

                    if (strExt.ToUpper() == ".CSV")
                    {
                        Aspose.Cells.TxtLoadOptions loadOptions = new Aspose.Cells.TxtLoadOptions(Aspose.Cells.LoadFormat.Csv);
                        // IsMultiEncoded tells the CSV loader that the text may use more than one
                        // encoding.
                        loadOptions.IsMultiEncoded = true;
            
                        workbook = new Aspose.Cells.Workbook(strSource, loadOptions);

                    }
                    else if(strExt.ToUpper() == ".ODS") 
                    {
                        Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Ods);
                        
                        workbook = new Aspose.Cells.Workbook(strSource, loadOptions);
                    }
                    else if (strExt.ToUpper() == ".XLSX")
                    {
                        Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Xlsx);
                        
                        workbook = new Aspose.Cells.Workbook(strSource, loadOptions);
                    }
                    else if (strExt.ToUpper() == ".XLS")
                    {
                        Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Excel97To2003);
                        
                        workbook = new Aspose.Cells.Workbook(strSource, loadOptions);
                    }
                    else
                    {
                        // Extensions other than CSV, ODS, XLSX and XLS are loaded as HTML;
                        // funToSavePDFAttachment sends only those four here.
                        Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Html);
                        
                        workbook = new Aspose.Cells.Workbook(strSource, loadOptions);
                    }

                    if(workbook != null)
                    {
                        // Runs for every sheet, so hidden sheets are also made visible and appear
                        // in the PDF, with gridlines drawn and row and column sizes fitted to
                        // their content.
                        for (int i = 0; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].AutoFitColumns();
                            workbook.Worksheets[i].AutoFitRows();
                            workbook.Worksheets[i].VisibilityType = Aspose.Cells.VisibilityType.Visible;
                            workbook.Worksheets[i].IsGridlinesVisible = true;
                        }

                        //using to remove the locks for open file
                        using (FileStream outputStream = new FileStream(strDest, FileMode.Create, FileAccess.Write))
                        {
                            Aspose.Cells.PdfSaveOptions saveOptions = new Aspose.Cells.PdfSaveOptions();
                            // Each sheet's full width is placed on one PDF page, so wide sheets
                            // are scaled down rather than split across pages.
                            saveOptions.AllColumnsInOnePagePerSheet = true;


                            workbook.Save(outputStream, saveOptions);
                        }
                    }
                    

                    workbook.Dispose();
                }
                catch (Exception exp)
                {
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }

            //function to convert ppt to pdf
            public static void funToConvertPptx(string strSource, string strDest, string strExt, string strOriginal)
            {
                // Converts a PPT or PPTX presentation to PDF with Aspose.Slides. The presentation
                // info is read before any load, and an encrypted file is copied into the folder of
                // strOriginal instead. Any extension other than .ppt is loaded as PPTX.
                try
                {

                    // GetPresentationInfo reads only the header information, so encryption is
                    // known before a full Presentation is built.
                    Aspose.Slides.IPresentationInfo presentationInfo = Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(strSource);
                    if (presentationInfo.IsEncrypted)
                    {
                        string strPathOriginalNew = System.IO.Path.GetDirectoryName(strOriginal);
                        string strAttachmentName = System.IO.Path.GetFileName(strSource);
                        string strPath = System.IO.Path.Combine(strPathOriginalNew, strAttachmentName);
                        File.Copy(strSource, strPath, true);
                        return;
                    }

                    //we save the result document in the PDF format => pass the PDF format in the parameter
                    Aspose.Slides.Presentation presentation = null;

                    // The upper-cased comparison makes ".ppt" and ".PPT" both choose the PPT
                    // loader.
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


                    if(presentation != null)
                    {
                        // Writes every slide of the presentation to strDest as PDF.
                        presentation.Save(strDest, Aspose.Slides.Export.SaveFormat.Pdf);
                    }
                    
                    presentation.Dispose();
                }
                catch (Exception exp)
                {
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }

            public static void funToConvertODG(string strSource, string strDest, string strExt, string strOriginal)
            {
                // Converts an ODG drawing or an image file to a PDF with Aspose.Imaging, loading
                // from the base-directory combined path and saving with PdfOptions. There is no
                // encrypted-file fallback here; a load or save failure is only logged.
                try
                {
                    if (strExt.Equals(".odg"))
                    {
                        Aspose.Imaging.FileFormats.OpenDocument.OdgImage image = null;
                        // The loaded image is cast to OdgImage, so content that Aspose.Imaging
                        // does not load as ODG throws InvalidCastException, which is logged below.
                        image = (Aspose.Imaging.FileFormats.OpenDocument.OdgImage)Aspose.Imaging.Image.Load(System.IO.Path.Combine(System.AppContext.BaseDirectory,strSource));

                        if (image != null)
                        {
                            image.Save(strDest, new Aspose.Imaging.ImageOptions.PdfOptions());
                        }
                        image.Dispose();
                    }
                    else
                    {
                        Aspose.Imaging.Image image = null;
                        
                        // Every other extension routed here (JPEG, JPG, PNG, BMP, TIFF, EMF, SVG,
                        // GIF) is loaded as a general Aspose.Imaging image.
                        image = Aspose.Imaging.Image.Load(System.IO.Path.Combine(System.AppContext.BaseDirectory, strSource));

                        if(image != null)
                        {
                            // PdfOptions makes the image write a PDF to strDest.
                            image.Save(strDest, new Aspose.Imaging.ImageOptions.PdfOptions());
                        }
                        image.Dispose();
                    }
                }
                catch (Exception exp)
                {
                    WriteLog(System.DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
if (m_BoolLogReport)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                    }
                }
            }

            



            //verify long path while creation of directory
            public String funToVerifyLongPath(String strPath)
            {
                // Support for long paths on windows
                if (strPath.Length > 259)
                {
                    // Adds the Windows long-path prefix only when the path is 260 characters or
                    // longer; shorter paths come back unchanged. A UNC path loses its leading
                    // backslashes and gets "\\?\UNC\", and any other path containing a colon gets
                    // "\\?\". A path that already starts with "\\?\" is left as it is.
                    if (strPath.StartsWith(@"\\") && !strPath.StartsWith(@"\\?\"))
                    {
                        strPath = strPath.TrimStart('\\');
                        // Example: "\\server\share\deep\..." becomes
                        // "\\?\UNC\server\share\deep\...". The result now starts with "\\?\", so
                        // the drive-letter check below does not add a second prefix.
                        strPath = @"\\?\UNC\" + strPath;
                    }

                    if (strPath.Contains(":") && !strPath.StartsWith(@"\\?\"))
                    {
                        // Example: "C:\Out\very\long\..." becomes "\\?\C:\Out\very\long\...".
                        strPath = @"\\?\" + strPath;
                    }
                }
                // A path that is long but neither UNC nor contains a colon, such as a relative
                // one, is returned unchanged.
                return strPath;
            }

            //keep only the last segment of an attachment name
            private static string funToAttachmentFileName(string strName)
            {
                // Keeps only what follows the last slash or backslash. Example:
                // "mail/parts\\a.txt" gives "a.txt"; a name with no separator is returned
                // unchanged, and "" gives "". A null name would throw, and the callers check for
                // null before calling.
                int idx = strName.LastIndexOfAny(new char[] { '\\', '/' });
                return idx >= 0 ? strName.Substring(idx + 1) : strName;
            }

            private void button2_Click_1(object sender, EventArgs e)
            {
                // Opens the main output folder in the shell when it exists, and otherwise tells
                // the user there is nothing to show. Any exception in the handler, including from
                // the retry, is caught and ends it without a message.
                try
                {
                    String strPath = Kernel_Email_Converter.m_MainPath;

                    // Both long-path helpers are applied before the existence check, so
                    // Directory.Exists sees the prefixed form when the path is 260 characters or
                    // longer.
                    strPath = funToReturnLongPathValid(strPath);
                    strPath = funToVerifyLongPath(strPath);
                    if (Directory.Exists(strPath))
                    {
                        try
                        {
                            // If the first open attempt throws, the catch below adds the long-path
                            // prefix whatever the path length and tries once more.
                            Program.funToOpenInShell(strPath);
                        }
                        catch(Exception df)
                        {
                            // Same prefixing as funToVerifyLongPath but with no length limit: UNC
                            // paths get "\\?\UNC\" and other paths containing a colon get "\\?\",
                            // unless already prefixed.
                            if (strPath.StartsWith(@"\\") && !strPath.StartsWith(@"\\?\"))
                            {
                                strPath = strPath.TrimStart('\\');
                                strPath = @"\\?\UNC\" + strPath;
                            }

                            if (strPath.Contains(":") && !strPath.StartsWith(@"\\?\"))
                            {
                                strPath = @"\\?\" + strPath;
                            }
                            Program.funToOpenInShell(strPath);
                        }
                    }
                    else
                    {
                        // The message box runs through objTop.Invoke with objTop as its owner, so
                        // it is shown on objTop's thread and on top of it.
                        objTop.Invoke((MethodInvoker)delegate
                        {
                            MessageBox.Show(objTop, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        });
                    }
                }
                catch (Exception df)
                {

                }
                
            }

            public async Task<Aspose.Words.Document> funToReturnWordDocument(MemoryStream ms, int timeOutSecond, string strPath)
            {
                // Loads an MHTML document into an Aspose.Words Document, from ms when strPath is
                // empty and from the file at strPath otherwise, and lets the load run at most
                // timeOutSecond. The load runs with Task.Run, and Task.WhenAny races it against a
                // delay. A load that finishes in time returns its document, or rethrows its error
                // when awaited; otherwise the caller gets a TimeoutException. All exceptions reach
                // the caller, unlike the converters above.
                try
                {
                    // HtmlLoadOptions with LoadFormat Mhtml makes both the stream and the path
                    // branches read the input as MHTML. Temporary files go into the shared temp
                    // directory.
                    var loadopt = new Aspose.Words.Loading.HtmlLoadOptions();
                    loadopt.LoadFormat = Aspose.Words.LoadFormat.Mhtml;
                    loadopt.TempFolder = Kernel_Email_Converter.m_TempDirectory;
                    loadopt.WarningCallback = null;
                    loadopt.WebRequestTimeout = 5000;

                    // An empty strPath selects the memory stream; any other value, including null,
                    // takes the file-path branch.
                    if (strPath == "")
                    {
                        // Wrap in a task and wait for completion or timeout
                        var loadTask =  Task.Run(() => new Aspose.Words.Document(ms, loadopt));
                        // Task.Delay takes the value as milliseconds, so passing 30000 waits
                        // thirty seconds before the delay task wins the race.
                        if (await Task.WhenAny(loadTask, Task.Delay(timeOutSecond)) == loadTask)
                        {
                            return await loadTask; // Completed within timeout
                        }
                        else
                        {
                            // On timeout the method throws, but the load started by Task.Run is
                            // not stopped and can still finish in the background.
                            throw new TimeoutException("The document loading operation timed out.");
                        }
                    }
                    else
                    {
                        // Wrap in a task and wait for completion or timeout
                        var loadTask = Task.Run(() => new Aspose.Words.Document(strPath, loadopt));
                        if (await Task.WhenAny(loadTask, Task.Delay(timeOutSecond)) == loadTask)
                        {
                            return await loadTask; // Completed within timeout
                        }
                        else
                        {
                            throw new TimeoutException("The document loading operation timed out.");
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // Every exception, including the timeout, leaves the method to the awaiting
                    // caller.
                    throw ex;
                }
            }
        }

    
}
