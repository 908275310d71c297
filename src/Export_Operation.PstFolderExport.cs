/*
 * Walks a PST folder tree and writes every message of each folder into a directory on disk. The
 * output format comes from Kernel_Email_Converter.m_Choosed: one file per message, one mbox file
 * per folder, or rows for CSV, JSON or XLSX output. For each folder, ExportRecursePST trims the
 * target path, creates the folder's output directory, extracts each message from the shared
 * storage field m_PS, filters it, and hands it to that format's export helper; it then recurses
 * into the subfolders. If reading a folder fails with one specific error message, it reopens the
 * storage from the PST file path and exports the folder again using message entry IDs. UI updates
 * go through Control.Invoke, and setting m_bool to true stops the walk between messages and
 * between folders.
 */
using Aspose.Cells;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailConversionOptions = Aspose.Email.Mapi.MailConversionOptions;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        #region//For Single Folder
        /// <summary>
        /// Exports one folder of m_PS and then, recursively, each of its subfolders. strfull is the
        /// target directory path for this folder. path is the PST file path; it is read only to
        /// reopen the storage and is passed unchanged to every recursive call. Exceptions are
        /// logged here and not rethrown, so a caller gets no sign that a folder failed.
        /// </summary>
        public void ExportRecursePST(FolderInfo fI, string strfull, string path)
        {
            // Rebuilds the path one backslash segment at a time, trimming each segment so that
            // spaces around folder names do not reach directory names. Example: "D:\Out\ Inbox
            // \Sent " becomes "D:\Out\Inbox\Sent". Leading empty segments are dropped, because
            // strPath stays empty until a segment with text arrives, so "\\server\share" becomes
            // "server\share".
            string[] strSplit = strfull.Split('\\');
            string strPath = "";


            try
            {
                foreach (var item in strSplit)
                {
                    if (strPath.Equals(""))
                    {
                        strPath = item.Trim();
                    }
                    else
                    {
                        strPath += "\\" + item.Trim();
                    }
                }

                // The label and tooltip show the path with the m_MainPath prefix removed. They are
                // set before funToMakeDirAcceptable changes strPath, so they show the trimmed
                // path, not the adjusted one.
                labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", ""); }));
                labelMigratingFolder.Invoke(new Action(() => { this.toolTip1.SetToolTip(this.labelMigratingFolder, strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", "")); }));
                // From here on, the adjusted strPath is both the base for this folder's output
                // directory and the prefix of every subfolder path built in the walk at the end.
                strPath = funToMakeDirAcceptable(strPath);

                // Progress is reset for every folder. Value goes to 0 and Maximum to 0 here, and
                // Maximum is raised to the message count only after the folder's contents have
                // been read.
                progressBar1.Invoke(new Action(() => { this.progressBar1.Value = 0; }));
                iProcessing = 0;
                progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = 0; }));

                // Declared outside the inner try, so a failure in GetContents leaves the code
                // below skipped and control goes to the catch that may reopen the storage.
                MessageInfoCollection messageInfoCollection;


                try
                {
                    // Reading the folder's message list is the call whose failure can lead to the
                    // recovery path in the catch below.
                    messageInfoCollection = fI.GetContents();

                    int iTotal = 0;

                    // A null or empty collection gives a count of 0. The output directory is still
                    // requested, but the message loop and the final save are skipped.
                    if (messageInfoCollection == null || messageInfoCollection.Count == 0)
                    {
                        iTotal = 0;
                    }
                    else
                    {
                        iTotal = messageInfoCollection.Count;
                    }
                    string strAttachmentPath = "";


                    // strToCreateDirectory receives the message count along with the path. It
                    // returns the directory that holds all of this folder's output: message files,
                    // saved attachments, the Attachments_Stored path and the mbox file.
                    strAttachmentPath = strToCreateDirectory(strPath, iTotal);

                    // Invoke blocks until the UI thread has run the lambda, so the maximum is set
                    // before the first Value update in the loop.
                    progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));


                    if (iTotal > 0)
                    {
                        // These flags and workbooks are fields shared across folders. Clearing
                        // them before the loop keeps anything collected for a previously exported
                        // folder out of this folder's CSV, JSON or XLSX data. funToSaveCsvXlsxJson
                        // then receives this folder's directory after the loop.
                        m_bContactCreated = false;
                        m_bDistListCreated = false;
                        m_bCalendarCreated = false;
                        m_bTaskCreated = false;
                        m_bEmailCreated = false;

                        m_Workbook_Email = null;
                        m_Workbook_Contact = null;
                        m_Workbook_Calendar = null;
                        m_Workbook_Task = null;
                        m_Workbook_DistList = null;


                        // The mbox writer is created lazily by the first mail message, so a folder
                        // without mail messages gets no mbox file. The one writer is shared by all
                        // iterations and is disposed after the loop.
                        MboxrdStorageWriter mbrd = null;
                        for (int i = 0; i < iTotal; i++)
                        {
                            try
                            {
                                // Setting m_bool to true stops the export at a message boundary.
                                // After the break, the writer disposal and the save below still
                                // run.
                                if (m_bool == true)
                                {
                                    break;
                                }

                                try
                                {
                                    // The progress updates sit in their own empty catch, so a
                                    // failed UI call does not skip the message. Because Invoke is
                                    // synchronous, the lambdas read the current value of i.
                                    progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                    label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString(); }));
                                }
                                catch (Exception)
                                {
                                }

                                // Messages are taken by index from the collection read above, in
                                // the order GetContents returned them.
                                MessageInfo messageInfo = messageInfoCollection[i];
                                // Any failure while extracting or exporting is caught per message
                                // at the end of this iteration, so one bad message skips only
                                // itself.
                                MapiMessage mapiMessage = m_PS.ExtractMessage(messageInfo);


                                // funToReturnFurtherProcess decides whether this message is
                                // exported at all. A false result skips it and logs nothing.
                                if (funToReturnFurtherProcess(mapiMessage))
                                {
                                    // Each format branch below compares m_Choosed with a different
                                    // value, so at most one runs per message. Each file-based
                                    // branch follows the same steps: save attachments into the
                                    // output directory if asked, build a file name, clean it, and
                                    // pass the full path through FunToReturnAcceptedPath before
                                    // writing.
                                    String name = "";
                                    if (Kernel_Email_Converter.m_Choosed == "PDF")
                                    {
                                        // Only the PDF branch can also save attachments converted
                                        // to PDF, through the static helper on
                                        // Export_Operation_Selected. Both attachment options can
                                        // be on at once, and both write into the same directory.
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);
                                        if (m_BoolAttachmentAsPDF)
                                            Export_Operation_Selected.FunToSaveAttachmentAsPDF(mapiMessage, strAttachmentPath, 1);

                                        // The name comes from FunToReturnNameType using the naming
                                        // scheme chosen in m_FileNamingIndex. Splitting on invalid
                                        // file name characters and joining the pieces removes
                                        // those characters. Example: "Re: Plan?" becomes "Re
                                        // Plan".
                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        // A name that ends up empty, or that exactly equals the
                                        // lowercase reserved device name "con", is replaced by
                                        // "Empty".
                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        // The path handed to FunToReturnAcceptedPath already
                                        // includes the extension, and the message file sits in the
                                        // same directory as its saved attachments.
                                        string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".pdf");

                                        funToExportInPDF(mapiMessage, "MSG", strSavePath);
                                    }

                                    if (Kernel_Email_Converter.m_Choosed == "DOC")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".doc");

                                        funToExportInDOC(mapiMessage, "MSG", strSavePath);
                                    }
                                    if (Kernel_Email_Converter.m_Choosed == "HTML")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".html");

                                        funToExportInHTML(mapiMessage, "MSG", strSavePath);
                                    }
                                    if (Kernel_Email_Converter.m_Choosed == "MHT")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        string msgPath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".mht");

                                        funToExportInMHT(mapiMessage, "MSG", msgPath);
                                    }
                                    // The EML branch builds its path in two statements, but the
                                    // result is the same as in the other branches: directory,
                                    // cleaned name, extension, then FunToReturnAcceptedPath.
                                    if (Kernel_Email_Converter.m_Choosed == "EML")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        string strSavePath = strAttachmentPath + "\\" + name + ".eml";
                                        strSavePath = FunToReturnAcceptedPath(strSavePath);
                                        funToExportInEML(mapiMessage, "MSG", strSavePath);
                                    }
                                    // Each of these branches passes "MSG" as the second argument
                                    // to its export helper.
                                    if (Kernel_Email_Converter.m_Choosed == "MSG")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        string msgPath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".msg");

                                        funToExportInMSG(mapiMessage, "MSG", msgPath);
                                    }
                                    if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".docx");

                                        funToExportInDOCX(mapiMessage, "MSG", strSavePath);
                                    }
                                    // Only messages whose class contains IPM.NOTE or IPM.IMAP,
                                    // compared in upper case, go into the mbox. Contacts,
                                    // appointments and other item types are skipped in this mode,
                                    // and attachments are not saved separately. Example:
                                    // "IPM.Note.SMIME" matches.
                                    if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                    {
                                        if (mapiMessage.MessageClass.ToUpper().Contains("IPM.NOTE") || mapiMessage.MessageClass.ToUpper().Contains("IPM.IMAP"))
                                        {
                                            if (mbrd == null)
                                            {
                                                string strExcluse = "";
                                                if (m_BoolExclude == false)
                                                {
                                                    strExcluse = ".mbox";
                                                }

                                                // The file is named after the output directory's
                                                // last segment and placed inside that directory. For
                                                // "D:\Out\Inbox" this gives
                                                // "D:\Out\Inbox\Inbox.mbox", or "D:\Out\Inbox\Inbox"
                                                // with no extension when m_BoolExclude is true.
                                                // GetFileNameWithoutExtension also cuts off anything
                                                // after a dot in the folder name, so "D:\Out\v1.2"
                                                // gives "v1.mbox".
                                                mbrd = new MboxrdStorageWriter(FunToReturnAcceptedPath(strAttachmentPath + "\\" + Path.GetFileNameWithoutExtension(strAttachmentPath) + strExcluse), false);
                                            }
                                            // The conversion keeps RTF content while turning the
                                            // MAPI message into a MailMessage, which the writer
                                            // appends to the open mbox file.
                                            MailConversionOptions opt = new MailConversionOptions();
                                            opt.PreserveRtfContent = true;
                                            MailMessage eml = mapiMessage.ToMailMessage(opt);

                                            mbrd.WriteMessage(eml);
                                        }
                                    }

                                    // In the _SEP modes, each message gets its own save path. The
                                    // .eml path built here is handed to funToExportInCsvSep
                                    // together with the saved attachment list and the
                                    // Attachments_Stored directory.
                                    if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                    {
                                        List<string> strList = null;
                                        // strList stays null when attachments are not saved, and
                                        // the helpers below receive that null.
                                        if (m_BoolSaveAttachment)
                                            strList = FunToSaveAttachmentForCSV(mapiMessage, strAttachmentPath, 1);

                                        string strAttchPath = strAttachmentPath + "\\Attachments_Stored";

                                        name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                        name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                        if (name == "con" || name == "")
                                        {
                                            name = "Empty";
                                        }
                                        
                                        string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".eml");
                                        funToExportInCsvSep(mapiMessage, "MSG", strSavePath, strList, strAttchPath);
                                    }


                                    // The combined modes build no per-message path.
                                    // funToExportInCsv gets only the message and attachment data,
                                    // and the one per-folder save call for these modes is
                                    // funToSaveCsvXlsxJson after the loop.
                                    if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                    {
                                        List<string> strList = null;
                                        if (m_BoolSaveAttachment)
                                            strList = FunToSaveAttachmentForCSV(mapiMessage, strAttachmentPath, 1);

                                        string strAttchPath = strAttachmentPath + "\\Attachments_Stored";

                                        funToExportInCsv(mapiMessage, "MSG", strList, strAttchPath);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // WriteLog always gets the message and the stack trace.
                                // WriteLogOuter gets only the message, and only when
                                // m_BoolLogReport is set.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                        }

                        // The per-message catch keeps exceptions inside the loop, so this disposal
                        // is reached after a normal end or a break on m_bool. Disposing the writer
                        // finishes the mbox file.
                        if (mbrd != null)
                        {
                            mbrd.Dispose();
                        }

                        // Called after every non-empty folder whatever the format, with the
                        // directory this folder's output went to.
                        funToSaveCsvXlsxJson(strAttachmentPath);
                    }
                }
                catch (Exception ex)
                {
                    // Lands here on failures outside the per-message loop, such as GetContents.
                    // Only an exception whose message is exactly "Could not read messages in
                    // folder" starts the recovery below. Any other exception is written only to
                    // WriteLog, and the export moves on to the subfolders.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n__\n\n\n");

                    if (ex.Message.Equals("Could not read messages in folder"))
                    {
                        if (m_PS != null)
                        {
                            m_PS.Dispose();
                        }
                        else
                        {
                            m_PS = null;
                        }

                        // The storage is reopened from the PST file path. Because m_PS is a shared
                        // field, the caller's subfolder loop and every later folder also use the
                        // new object, which the subfolder walk below checks for.
                        m_PS = PersonalStorage.FromFile(path, false);

                        FolderInfo foundfolder;
                        // The folder is looked up again by entry ID in the reopened storage, and
                        // fI is switched to the found folder when there is one.
                        m_PS.TryToGetFolderById(fI.EntryIdString, out foundfolder);
                        if (foundfolder != null)
                        {
                            fI = foundfolder;
                        }

                        // FindMessages returns entry ID strings instead of a
                        // MessageInfoCollection, so the loop below extracts each message by its
                        // ID.
                        IList<string> list = m_PS.FindMessages(foundfolder.EntryIdString);
                        int iTotal = 0;

                        // A null or empty list gives a count of 0. The directory is still
                        // requested for the same path and count as in the first attempt.
                        if (list == null || list.Count == 0)
                        {
                            iTotal = 0;
                        }
                        else
                        {
                            iTotal = list.Count;
                        }
                        string strAttachmentPath = "";


                        strAttachmentPath = strToCreateDirectory(strPath, iTotal);

                        progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));


                        // From here, the block repeats the normal path: state reset, lazy mbox
                        // writer, the same format branches, per-message logging, disposal and
                        // save.
                        if (iTotal > 0)
                        {
                            m_bContactCreated = false;
                            m_bDistListCreated = false;
                            m_bCalendarCreated = false;
                            m_bTaskCreated = false;
                            m_bEmailCreated = false;

                            m_Workbook_Email = null;
                            m_Workbook_Contact = null;
                            m_Workbook_Calendar = null;
                            m_Workbook_Task = null;
                            m_Workbook_DistList = null;


                            MboxrdStorageWriter mbrd = null;
                            for (int i = 0; i < iTotal; i++)
                            {
                                try
                                {
                                    // The stop flag is checked on each message in the recovery
                                    // pass as well.
                                    if (m_bool == true)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        // Value continues from the progress reset at the start of
                                        // this call, because the recovery pass only raises
                                        // Maximum.
                                        progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                        label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString(); }));
                                    }
                                    catch (System.Exception)
                                    {
                                    }

                                    // Messages are extracted by entry ID from the reopened
                                    // storage, in the order FindMessages returned them.
                                    MapiMessage mapiMessage = m_PS.ExtractMessage(list[i]);


                                    if (funToReturnFurtherProcess(mapiMessage))
                                    {
                                        String name = "";
                                        if (Kernel_Email_Converter.m_Choosed == "PDF")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);
                                            if (m_BoolAttachmentAsPDF)
                                                Export_Operation_Selected.FunToSaveAttachmentAsPDF(mapiMessage, strAttachmentPath, 1);

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".pdf");

                                            funToExportInPDF(mapiMessage, "MSG", strSavePath);
                                        }

                                        if (Kernel_Email_Converter.m_Choosed == "DOC")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".doc");

                                            funToExportInDOC(mapiMessage, "MSG", strSavePath);
                                        }
                                        if (Kernel_Email_Converter.m_Choosed == "HTML")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".html");

                                            funToExportInHTML(mapiMessage, "MSG", strSavePath);
                                        }
                                        if (Kernel_Email_Converter.m_Choosed == "MHT")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string msgPath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".mht");

                                            funToExportInMHT(mapiMessage, "MSG", msgPath);
                                        }
                                        if (Kernel_Email_Converter.m_Choosed == "EML")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string strSavePath = strAttachmentPath + "\\" + name + ".eml";
                                            strSavePath = FunToReturnAcceptedPath(strSavePath);
                                            funToExportInEML(mapiMessage, "MSG", strSavePath);
                                        }
                                        if (Kernel_Email_Converter.m_Choosed == "MSG")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string msgPath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".msg");

                                            funToExportInMSG(mapiMessage, "MSG", msgPath);
                                        }
                                        if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(mapiMessage, strAttachmentPath, 1);

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".docx");

                                            funToExportInDOCX(mapiMessage, "MSG", strSavePath);
                                        }
                                        // The mbox writer here is a new local, so the recovery
                                        // pass opens its own mbox file through
                                        // FunToReturnAcceptedPath.
                                        if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                        {
                                            if (mapiMessage.MessageClass.ToUpper().Contains("IPM.NOTE") || mapiMessage.MessageClass.ToUpper().Contains("IPM.IMAP"))
                                            {
                                                if (mbrd == null)
                                                {
                                                    string strExcluse = "";
                                                    if (m_BoolExclude == false)
                                                    {
                                                        strExcluse = ".mbox";
                                                    }

                                                    mbrd = new MboxrdStorageWriter(FunToReturnAcceptedPath(strAttachmentPath + "\\" + Path.GetFileNameWithoutExtension(strAttachmentPath) + strExcluse), false);
                                                }
                                                MailConversionOptions opt = new MailConversionOptions();
                                                opt.PreserveRtfContent = true;
                                                MailMessage eml = mapiMessage.ToMailMessage(opt);

                                                mbrd.WriteMessage(eml);
                                            }
                                        }

                                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                        {
                                            List<string> strList = null;
                                            if (m_BoolSaveAttachment)
                                                strList = FunToSaveAttachmentForCSV(mapiMessage, strAttachmentPath, 1);

                                            // The Attachments_Stored path is built the same way in
                                            // both passes, under this folder's output directory.
                                            string strAttchPath = strAttachmentPath + "\\Attachments_Stored";

                                            name = FunToReturnNameType(mapiMessage, m_FileNamingIndex, 1);
                                            name = string.Concat(name.Split(Path.GetInvalidFileNameChars())).Trim();

                                            if (name == "con" || name == "")
                                            {
                                                name = "Empty";
                                            }
                                            
                                            string strSavePath = FunToReturnAcceptedPath(strAttachmentPath + "\\" + name + ".eml");
                                            funToExportInCsvSep(mapiMessage, "MSG", strSavePath, strList, strAttchPath);
                                        }


                                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                        {
                                            List<string> strList = null;
                                            if (m_BoolSaveAttachment)
                                                strList = FunToSaveAttachmentForCSV(mapiMessage, strAttachmentPath, 1);

                                            string strAttchPath = strAttachmentPath + "\\Attachments_Stored";
                                            funToExportInCsv(mapiMessage, "MSG", strList, strAttchPath);
                                        }
                                    }
                                }
                                catch (Exception ex1)
                                {
                                    // Named ex1 because ex from the enclosing catch is still in
                                    // scope, and C# forbids reusing that name.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                    }
                                }
                            }

                            if (mbrd != null)
                            {
                                // Finishes the recovery pass's mbox file. As in the first pass,
                                // the per-message catch keeps this line reachable.
                                mbrd.Dispose();
                            }

                            // Saves the recovery pass's collected data into the same directory the
                            // first attempt would have used.
                            funToSaveCsvXlsxJson(strAttachmentPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outermost catch logs errors from path building, the UI calls before the
                // message loop, and the recovery itself. Control still reaches the subfolder walk
                // below.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }


            // Subfolders are exported even when this folder failed. If m_PS was reopened, fI now
            // refers to the folder found in the reopened storage object.
            if (fI.HasSubFolders)
            {
                // GetSubFolders is read once, from the storage fI belongs to. psWalk records that
                // storage object so a reopen during a subfolder's export can be detected by
                // reference comparison.
                var psWalk = m_PS;
                foreach (FolderInfo FIsub in fI.GetSubFolders())
                {
                    // A stop returns at once and skips the remaining subfolders. The subfolder
                    // loop of each caller up the recursion checks m_bool and returns as well.
                    if (m_bool == true)
                    {
                        return;
                    }

                    // After a subfolder's recovery reopened m_PS, the rest are found again in it.
                    var FInext = FIsub;
                    // A failed TryToGetFolderById still assigns its out parameter, so FInext is
                    // set back to the original subfolder object.
                    if (m_PS != psWalk && !m_PS.TryToGetFolderById(FIsub.EntryIdString, out FInext))
                    {
                        FInext = FIsub;
                    }
                    // The child path is this folder's adjusted strPath plus the display name with
                    // colons removed, and the recursive call trims its segments again. Example:
                    // "D:\Out\Inbox" with "Projects: 2" gives "D:\Out\Inbox\Projects 2".
                    String strfullPath = strPath + "\\" + FInext.DisplayName.Replace(":", "");

                    // The same PST file path is passed down, so any level of the recursion can
                    // reopen the storage.
                    ExportRecursePST(FInext, strfullPath, path);
                }
            }
        }
        #endregion


        /// <summary>
        /// Builds the output directory path for an EML tree node and passes it, with the node, to
        /// ExportRecurseEMLFolder. Errors from path building or from that export are logged and not
        /// rethrown.
        /// </summary>
        public void ExportRecursiveEMLFolder(TreeNode tr, string path)
        {
            try
            {
                // TreeNode.FullPath joins the node texts from the root, and the result is split on
                // backslashes. Colons are removed, so a drive letter in a node text becomes a
                // plain folder name under m_MainPath. Example: "D:\Out" with "C:\Mail\ Inbox"
                // gives "D:\Out\C\Mail\Inbox" after trimming.
                string[] strSplit = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                String strPath = "";
                foreach (var item in strSplit)
                {
                    if (strPath.Equals(""))
                    {
                        strPath = item.Trim();
                    }
                    else
                    {
                        strPath += "\\" + item.Trim();
                    }
                }
                // The path is adjusted by funToMakeDirAcceptable before export, as in the PST
                // walk.
                strPath = funToMakeDirAcceptable(strPath);
                ExportRecurseEMLFolder(strPath, tr);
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
        /// Builds the path the same way as the EML method, but passes the node to
        /// ExportRecurseEMLXFolder.
        /// </summary>
        public void ExportRecursiveEMLXFolder(TreeNode tr, string path)
        {
            try
            {
                // Because the path is built exactly as in ExportRecursiveEMLFolder, both kinds of
                // source tree map to the same directory layout under m_MainPath.
                string[] strSplit = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                String strPath = "";
                foreach (var item in strSplit)
                {
                    if (strPath.Equals(""))
                    {
                        strPath = item.Trim();
                    }
                    else
                    {
                        strPath += "\\" + item.Trim();
                    }
                }
                strPath = funToMakeDirAcceptable(strPath);
                ExportRecurseEMLXFolder(strPath, tr);
            }
            catch (Exception ex)
            {
                // Logged the same way as every other failure in this class: full details to
                // WriteLog, and a short entry to WriteLogOuter only when m_BoolLogReport is set.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
    }
}
