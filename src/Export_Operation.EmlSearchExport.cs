/*
 * Exports the message files listed under a search-result tree node to the format named in
 * Kernel_Email_Converter.m_Choosed. There are two methods, one for EML files and one for EMLX
 * files, and they differ only in how each file is loaded. Each method mirrors the node's path
 * under the output root and clears the shared workbook state. It then walks the folder's file
 * list: each file is loaded as a MapiMessage, filtered through funToReturnFurtherProcess, and
 * passed to the matching per-format exporter, with one MBOX writer reused for the whole folder.
 * After the loop it saves the combined CSV, XLSX or JSON output, adds the bytes of exported files
 * to the stored used size in licensed mode, and closes the MBOX writer; a failure on one file is
 * logged and the loop moves on.
 */
using System;
using System.IO;

using System.Windows.Forms;
using Aspose.Email;
using RenbeRix;
using Aspose.Email.Mapi;
using System.Collections.Generic;
using Aspose.Cells;
using System.Drawing.Printing;

using System.Text.Json;
using System.Text.Json.Serialization;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        /// <summary>
        /// Exports the EML files in the node's FolderIdGetSet.files, in array order, into a
        /// directory built from m_MainPath and the node's path. Every label and progress-bar update
        /// goes through Invoke, which runs it on the thread that owns the controls.
        /// </summary>
        public void ExportSearchEMLFolder(TreeNode tr)
        {
            try
            {
                // The node's Tag must hold a FolderIdGetSet. Any other type throws here, the outer
                // handler catches it, and nothing is exported for this node.
                FolderIdGetSet folderId = (FolderIdGetSet)tr.Tag;
                // Colons are removed from the tree path only, not from m_MainPath, so a drive
                // letter in the tree becomes a plain folder name. Example: m_MainPath D:\Out and
                // FullPath C:\Mail \ Inbox give D:\Out\C\Mail \ Inbox before splitting.
                string[] strduplicateMBOXPath = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":","")).Split('\\');
                string strduplicateMBOOXPath = "";
                // Rebuilds the path from its segments with each one trimmed, so the example
                // becomes D:\Out\C\Mail\Inbox. While the result is still empty, a segment replaces
                // it instead of being appended, which drops empty leading segments.
                foreach (string dir in strduplicateMBOXPath)
                {
                    if (strduplicateMBOOXPath.Equals(""))
                        strduplicateMBOOXPath = dir.Trim();
                    else
                        strduplicateMBOOXPath = strduplicateMBOOXPath + "\\" + dir.Trim();
                }
                // The trimmed path goes through funToMakeDirAcceptable before any directory is
                // created from it.
                strduplicateMBOOXPath = funToMakeDirAcceptable(strduplicateMBOOXPath);
                try
                {
                    // Shows the folder now being exported, and also sets the full path as the
                    // label's tooltip.
                    labelMigratingFolder.Invoke(new System.Action(() => { labelMigratingFolder.Text = tr.FullPath; }));
                    labelMigratingFolder.Invoke(new System.Action(() => { toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath); }));
                    string strDuplicatePath = "";
                    // iTotal counts every listed file, including those the free limit or
                    // funToReturnFurtherProcess will later skip. It sizes both the progress bar
                    // and the directory call below.
                    int iTotal = folderId.files.Length;
                    // The directory returned here, strDuplicatePath, is the base for every message
                    // file, attachment folder and MBOX file written below.
                    strDuplicatePath = strToCreateDirectory(strduplicateMBOOXPath, iTotal);
                    int i = 1;
                    // Sum in bytes of the source files that passed the filter; it is charged to
                    // the used size only after the loop.
                    long folderSizeAddToUsed = 0;
                    progressBar1.Invoke(new System.Action(() => { progressBar1.Maximum = iTotal; }));
                    // The MBOX writer is created on the first message that passes the filter, so a
                    // folder with nothing to export gets no MBOX file. One writer is shared by all
                    // messages of the folder.
                    MboxrdStorageWriter dlist = null;



                    // These flags and workbooks are shared instance state used by the CSV, XLSX
                    // and JSON exporters. Clearing them here keeps anything from an earlier folder
                    // out of the output that funToSaveCsvXlsxJson saves at the end.
                    m_bContactCreated = false; m_bDistListCreated = false; m_bCalendarCreated = false; m_bTaskCreated = false; m_bEmailCreated = false;
                    m_Workbook_Email = null; m_Workbook_Contact = null; m_Workbook_Calendar = null; m_Workbook_Task = null; m_Workbook_DistList = null;

                        // i is the 1-based position of the current file. It advances even when a
                        // file fails, so the progress bar and the counter text stay in step with
                        // the list.
                        foreach (string file in folderId.files)
                    {
                        try
                        {
                            // The path returned by funToVerifyLongPath is the one loaded and
                            // measured below.
                            string filename = funToVerifyLongPath(file);
                            // When m_bool is set, the loop ends before this file is loaded. The
                            // save, charge and dispose steps after the loop still run, so partial
                            // output is kept and counted.
                            if (m_bool) { break; }
                            // In free or expired mode at most 25 files are handled: i starts at 1,
                            // so the 26th file sees i = 26 and ends the loop. Files rejected by
                            // the filter still count toward these 25.
                            if ( CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (i > 25)
                                    break;
                            }
                            // Failures while updating the UI, such as Invoke throwing when the
                            // form has no handle, are swallowed so they cannot stop the export.
                            try
                            {
                                // Invoke waits for the delegate to run, so the captured i is read
                                // before the i++ at the end of this iteration.
                                progressBar1.Invoke(new System.Action(() => { progressBar1.Value = i; }));
                                label1.Invoke(new System.Action(() => { label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                            }
                            catch (Exception) { }
                            string afterRemovingIllegal = "";
                            // TNEF attachments are preserved while the EML file is read into the
                            // MapiMessage that every exporter below receives.
                            EmlLoadOptions eml = new EmlLoadOptions();
                            eml.PreserveTnefAttachments = true;
                            MapiMessage message = MapiMessage.Load(filename, eml);

                            // Messages rejected by funToReturnFurtherProcess are neither exported
                            // nor counted in the used size. They still use up a progress step and
                            // a place in the free limit.
                            if (funToReturnFurtherProcess(message))
                            {
                                System.IO.FileInfo fInfo11 = new System.IO.FileInfo(filename);
                                // Only files that pass the filter add their on-disk size to the
                                // charged total.
                                folderSizeAddToUsed += (int)fInfo11.Length;
                                // The format tests are separate ifs against fixed, distinct
                                // strings, so exactly one branch runs for a known value and none
                                // for an unknown one. Every export call below passes "MSG" as its
                                // type argument.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    // For PDF, attachments can be written in two ways into
                                    // strDuplicatePath. The original files are saved when
                                    // m_BoolSaveAttachment is set, and converted copies are made
                                    // through Export_Operation_Selected when m_BoolAttachmentAsPDF
                                    // is set.
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    if (m_BoolAttachmentAsPDF)
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(message, strDuplicatePath, 1);
                                    // File names come from FunToReturnNameType using the naming
                                    // option in m_FileNamingIndex. Every character listed by
                                    // Path.GetInvalidFileNameChars is removed and the result is
                                    // trimmed. Example: Re: Q1/Q2? splits into Re, " Q1", Q2 and
                                    // an empty tail, which join to Re Q1Q2.
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    // An empty result, or the exact name con (a reserved device
                                    // name on Windows), is replaced by Empty so the file still
                                    // gets a usable name.
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    // The full target path goes through FunToReturnAcceptedPath
                                    // before the exporter writes to it.
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".pdf");
                                    funToExportInPDF(message, "MSG", strpath);
                                }
                                // DOC follows the same steps as PDF without the attachment-to-PDF
                                // option. The other single-file formats below differ only in
                                // extension and export call.
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".doc");
                                    funToExportInDOC(message, "MSG", strpath);
                                }


                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".html");
                                    funToExportInHTML(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".mht");
                                    funToExportInMHT(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".eml");
                                    funToExportInEML(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".msg");
                                    funToExportInMSG(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".docx");
                                    funToExportInDOCX(message, "MSG", strpath);
                                }
                                // MBOX collects all exported messages of the folder into one file
                                // named after folderId.Path without its extension. The .mbox
                                // extension is appended only when m_BoolExclude is false.
                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                {
                                    if (dlist == null)
                                    {
                                        string strext = "";
                                        if (!m_BoolExclude)
                                            strext = ".mbox";
                                        dlist = new MboxrdStorageWriter(FunToReturnAcceptedPath(strDuplicatePath + "\\" + Path.GetFileNameWithoutExtension(folderId.Path) + strext), false);
                                    }

                                    // Each message is converted to a MailMessage before writing.
                                    // The conversion keeps the original addresses, the format of
                                    // embedded messages and the RTF body content.
                                    MailConversionOptions options = new MailConversionOptions();
                                    options.KeepOriginalEmailAddresses = true;
                                    options.PreserveEmbeddedMessageFormat = true;
                                    options.PreserveRtfContent = true;

                                    dlist.WriteMessage(message.ToMailMessage(options));
                                }
                                // For the _SEP formats, each message gets its own sanitised path
                                // with the .eml extension. That path goes to funToExportInCsvSep
                                // together with the list returned by FunToSaveAttachmentForCSV and
                                // the Attachments_Stored folder path.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {
                                    // csvAttachment stays null when attachments are not saved, and
                                    // that null is what the exporter receives.
                                    List<string> csvAttachment = null;
                                    if (m_BoolSaveAttachment)
                                        csvAttachment = FunToSaveAttachmentForCSV(message, strDuplicatePath, 1);
                                    string attachmentPath = strDuplicatePath + "\\Attachments_Stored";
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".eml");
                                    funToExportInCsvSep(message, "MSG", strpath, csvAttachment, attachmentPath);

                                }
                                // The combined CSV, JSON and XLSX formats build no file name per
                                // message. funToExportInCsv gets only the message and attachment
                                // details, and the result is written by funToSaveCsvXlsxJson after
                                // the loop.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    List<string> csvAttachment = null;
                                    if (m_BoolSaveAttachment)
                                        csvAttachment = FunToSaveAttachmentForCSV(message, strDuplicatePath, 1);
                                    string attachmentPath = strDuplicatePath + "\\Attachments_Stored";

                                    funToExportInCsv(message, "MSG", csvAttachment, attachmentPath);

                                }
                            }

                        }
                        catch (Exception e1)
                        {
                            // A failure on one file is logged with its stack trace, and also to
                            // the outer log when m_BoolLogReport is set. The loop then goes on
                            // with the next file.
                            WriteLog(DateTime.Now.ToString() + "___" + e1.Message + "\n" + e1.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + e1.Message + "\n______________________________________\n");
                        }
                        i++;
                    }
                    // Runs once per folder after the loop, including after a stop or the free
                    // limit, and writes whatever the combined exporters gathered into
                    // strDuplicatePath.
                    funToSaveCsvXlsxJson(strDuplicatePath);
                    // Used size is charged only in licensed mode and only when at least one byte
                    // was exported. Example: two exported files of 1,000 and 2,500 bytes add 3,500
                    // to CForLaunchUp.m_UsedSize.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion && folderSizeAddToUsed > 0)
                    {
                        try
                        {
                            CForLaunchUp.m_UsedSize += folderSizeAddToUsed;
                            // What is stored is the new running total, not this folder's share. It
                            // is turned to text, passed through AesOperation.Encrypt with
                            // funToIV() and funToAESKEY(), and written as value v12 under both
                            // m_LMkey and m_CUkey.
                            string encryptString = CForLaunchUp.m_UsedSize.ToString();
                            if (encryptString != "")
                            {
                                encryptString = AesOperation.Encrypt(encryptString, funToIV(), funToAESKEY());

                                m_LMkey.SetValue("v12", encryptString);
                                m_CUkey.SetValue("v12", encryptString);
                            }
                        }
                        catch (Exception e1)
                        {
                            // If encryption or SetValue fails, the error is logged. The in-memory
                            // total has already been raised, and the method goes on to close the
                            // MBOX writer.
                            WriteLog(DateTime.Now.ToString() + "___" + e1.Message + "\n" + e1.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + e1.Message + "\n______________________________________\n");
                        }
                    }
                    // Closes the MBOX file opened for this folder. This step is reached only when
                    // the steps above complete without an uncaught exception.
                    if (dlist != null)
                    {
                        dlist.Dispose();
                    }
                }
                catch (Exception e)
                {
                    // Errors outside the per-file loop end this folder's export. This handler
                    // writes only to the outer log, and only when m_BoolLogReport is set.
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                }
            }
            catch (Exception e)
            {
                // The outer handler covers the tag cast and the path building, logging the error
                // and returning so the caller can continue with other nodes.
                WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
            }
        }






        /// <summary>
        /// Follows the same flow as ExportSearchEMLFolder for EMLX files. The differences are that
        /// the load options keep embedded messages in their own format, and that each file is
        /// loaded through funToReturnLongPathValid while its size is read from the
        /// funToVerifyLongPath form.
        /// </summary>
        public void ExportSearchEMLXFolder(TreeNode tr)
        {
            try
            {
                // Requires a FolderIdGetSet in the node's Tag; a wrong type is caught by the outer
                // handler and nothing is written.
                FolderIdGetSet folderId = (FolderIdGetSet)tr.Tag;
                // Builds the same mirrored output path: colons are stripped from the tree path,
                // segments are trimmed and rejoined, and the result goes through
                // funToMakeDirAcceptable.
                string[] strduplicateMBOXPath = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":","")).Split('\\');
                string strduplicateMBOOXPath = "";
                foreach (string dir in strduplicateMBOXPath)
                {
                    if (strduplicateMBOOXPath.Equals(""))
                        strduplicateMBOOXPath = dir.Trim();
                    else
                        strduplicateMBOOXPath = strduplicateMBOOXPath + "\\" + dir.Trim();
                }
                strduplicateMBOOXPath = funToMakeDirAcceptable(strduplicateMBOOXPath);
                try
                {
                    // The folder label and its tooltip are updated through Invoke on the control's
                    // thread.
                    labelMigratingFolder.Invoke(new System.Action(() => { labelMigratingFolder.Text = tr.FullPath; }));
                    labelMigratingFolder.Invoke(new System.Action(() => { toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath); }));
                    string strDuplicatePath = "";
                    int iTotal = folderId.files.Length;
                    // All outputs for this folder go under the directory returned here, and iTotal
                    // is passed along with it.
                    strDuplicatePath = strToCreateDirectory(strduplicateMBOOXPath, iTotal);
                    int i = 1;
                    long folderSizeAddToUsed = 0;
                    progressBar1.Invoke(new System.Action(() => { progressBar1.Maximum = iTotal; }));
                    // MBOX writer created on demand and shared by every exported message of this
                    // folder; it is disposed after the loop.
                    MboxrdStorageWriter dlist = null;



                    // Shared exporter state is cleared per folder, so nothing from an earlier
                    // folder is carried into the combined output saved at the end.
                    m_bContactCreated = false; m_bDistListCreated = false; m_bCalendarCreated = false; m_bTaskCreated = false; m_bEmailCreated = false;
                    m_Workbook_Email = null; m_Workbook_Contact = null; m_Workbook_Calendar = null; m_Workbook_Task = null; m_Workbook_DistList = null;

                    foreach (string file in folderId.files)
                    {
                        try
                        {
                            string filename = funToVerifyLongPath(file);
                            // m_bool ends the loop before loading the file; the save, charge and
                            // dispose steps after the loop still run.
                            if (m_bool) { break; }
                            // Free or expired copies stop after 25 files, counted by position in
                            // the list rather than by exported messages.
                            if ( CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (i > 25)
                                    break;
                            }
                            try
                            {
                                // The progress text shows i of iTotal, for example 3 of 40. Invoke
                                // runs synchronously, so i is read before it increments.
                                progressBar1.Invoke(new System.Action(() => { progressBar1.Value = i; }));
                                label1.Invoke(new System.Action(() => { label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                            }
                            catch (Exception) { }
                            string afterRemovingIllegal = "";
                            // EMLX files are read with embedded messages kept in their original
                            // format.
                            EmlxLoadOptions eml = new EmlxLoadOptions();
                            eml.PreserveEmbeddedMessageFormat = true;
                            // The load goes through funToReturnLongPathValid, applied on top of
                            // the funToVerifyLongPath result.
                            MapiMessage message = MapiMessage.Load(funToReturnLongPathValid(filename), eml);

                            // Filtered-out messages are skipped entirely but still advance i.
                            if (funToReturnFurtherProcess(message))
                            {
                                System.IO.FileInfo fInfo11 = new System.IO.FileInfo(filename);
                                // The source size in bytes, read from the path returned by
                                // funToVerifyLongPath, is added for each exported file.
                                folderSizeAddToUsed += (int)fInfo11.Length;
                                // Branch selection and naming match the EML method. There is one
                                // branch per value of m_Choosed, names are sanitised, and reserved
                                // or empty names are replaced by Empty before
                                // FunToReturnAcceptedPath.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    if (m_BoolAttachmentAsPDF)
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(message, strDuplicatePath, 1);
                                    // If the name holds only invalid characters, for example ???,
                                    // splitting leaves nothing and the file is named Empty.pdf
                                    // before FunToReturnAcceptedPath adjusts the path.
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".pdf");
                                    funToExportInPDF(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".doc");
                                    funToExportInDOC(message, "MSG", strpath);
                                }


                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".html");
                                    funToExportInHTML(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".mht");
                                    funToExportInMHT(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".eml");
                                    funToExportInEML(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".msg");
                                    funToExportInMSG(message, "MSG", strpath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment)
                                        FunToSaveAttachment(message, strDuplicatePath, 1);
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".docx");
                                    funToExportInDOCX(message, "MSG", strpath);
                                }
                                // One MBOX file per folder, created on the first exported message
                                // and named from folderId.Path, receives every converted message
                                // in loop order.
                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                {
                                    if (dlist == null)
                                    {
                                        string strext = "";
                                        if (!m_BoolExclude)
                                            strext = ".mbox";
                                        dlist = new MboxrdStorageWriter(FunToReturnAcceptedPath(strDuplicatePath + "\\" + Path.GetFileNameWithoutExtension(folderId.Path) + strext), false);
                                    }

                                    MailConversionOptions options = new MailConversionOptions();
                                    options.KeepOriginalEmailAddresses = true;
                                    options.PreserveEmbeddedMessageFormat = true;
                                    options.PreserveRtfContent = true;

                                    dlist.WriteMessage(message.ToMailMessage(options));

                                }
                                // Per-message _SEP export: a sanitised .eml-named path plus the
                                // list of saved attachments, which is null when attachments are
                                // off.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {
                                    List<string> csvAttachment = null;
                                    if (m_BoolSaveAttachment)
                                        csvAttachment = FunToSaveAttachmentForCSV(message, strDuplicatePath, 1);
                                    string attachmentPath = strDuplicatePath + "\\Attachments_Stored";
                                    afterRemovingIllegal = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    afterRemovingIllegal = string.Concat(afterRemovingIllegal.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (afterRemovingIllegal == "con" || afterRemovingIllegal == "")
                                        afterRemovingIllegal = "Empty";
                                    string strpath = FunToReturnAcceptedPath(strDuplicatePath + "\\" + afterRemovingIllegal + ".eml");
                                    funToExportInCsvSep(message, "MSG", strpath, csvAttachment, attachmentPath);

                                }
                                // The combined formats hand each message to funToExportInCsv, and
                                // funToSaveCsvXlsxJson writes the collected output after the loop.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    List<string> csvAttachment = null;
                                    if (m_BoolSaveAttachment)
                                        csvAttachment = FunToSaveAttachmentForCSV(message, strDuplicatePath, 1);
                                    string attachmentPath = strDuplicatePath + "\\Attachments_Stored";

                                    funToExportInCsv(message, "MSG", csvAttachment, attachmentPath);

                                }
                            }

                        }
                        catch (Exception e1)
                        {
                            // Per-file failures are logged and skipped; the counter still advances
                            // below.
                            WriteLog(DateTime.Now.ToString() + "___" + e1.Message + "\n" + e1.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + e1.Message + "\n______________________________________\n");
                        }
                        i++;
                    }
                    // Saves the combined CSV, XLSX or JSON output into strDuplicatePath once the
                    // loop ends.
                    funToSaveCsvXlsxJson(strDuplicatePath);
                    // Licensed copies add this folder's exported bytes to CForLaunchUp.m_UsedSize
                    // and store the encrypted total as v12 under both m_LMkey and m_CUkey.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion && folderSizeAddToUsed > 0)
                    {
                        try
                        {
                            CForLaunchUp.m_UsedSize += folderSizeAddToUsed;
                            string encryptString = CForLaunchUp.m_UsedSize.ToString();
                            if (encryptString != "")
                            {
                                encryptString = AesOperation.Encrypt(encryptString, funToIV(), funToAESKEY());

                                m_LMkey.SetValue("v12", encryptString);
                                m_CUkey.SetValue("v12", encryptString);
                            }
                        }
                        catch (Exception e1)
                        {
                            // A failure while storing the total is logged without stopping the
                            // method.
                            WriteLog(DateTime.Now.ToString() + "___" + e1.Message + "\n" + e1.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + e1.Message + "\n______________________________________\n");
                        }
                    }
                    // Closes the folder's MBOX file if one was created.
                    if (dlist != null)
                    {
                        dlist.Dispose();
                    }
                }
                catch (Exception e)
                {
                    // Failures outside the per-file loop are logged with their stack trace, and
                    // also to the outer log when m_BoolLogReport is set.
                    WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                }
            }
            catch (Exception e)
            {
                // Failures in the tag cast or path building are logged and swallowed, so the
                // caller moves on to other nodes.
                WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
            }
        }
    }
}
