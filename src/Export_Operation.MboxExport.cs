/*
 * Exports the messages of one source folder to the format named in
 * Kernel_Email_Converter.m_Choosed. The folder is either a directory of .eml files or a single
 * mbox-style file that is split into messages. Both export methods build a target directory from
 * Kernel_Email_Converter.m_MainPath and the tree node's path, and reset the shared created-flags
 * and workbook fields. They then convert each message to a MapiMessage, filter it with
 * funToReturnFurtherProcess, hand it to the writer for the chosen format, and report progress to
 * the form's controls through Invoke. funToReadMBOX cuts the file text at a marker chosen from its
 * first 512 bytes, and funCheck decides from the three preceding lines whether a marker line
 * starts a new message. After the loop, tabular formats are written once by funToSaveCsvXlsxJson,
 * and the .eml export adds the bytes it processed to an encrypted usage total written through
 * m_LMkey and m_CUkey.
 */
using Aspose.Email.Mapi;
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using Aspose.Cells;
using RenbeRix;



namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        /// <summary>
        /// Exports the .eml files found directly inside the folder that the node's FolderIdGetSet
        /// tag points to. GetFiles is called without a search option, so subfolders are not
        /// visited. A failure on a single file is logged and the loop moves to the next file. A
        /// failure during setup, such as the cast of the tag or the retried directory listing, is
        /// logged by the outer catch and ends the export of this folder.
        /// </summary>
        public void ExportMBOXFolderFile(TreeNode tr, string path)
        {
            try
            {
                // The node's Tag must hold a FolderIdGetSet. Any other tag makes this cast throw,
                // the outer catch logs it, and no output directory is created.
                FolderIdGetSet folderIdGetSet = (FolderIdGetSet)tr.Tag;
                // Colons are removed from the tree path only, not from m_MainPath, so the drive of
                // the output root survives. For example, m_MainPath "D:\Out" and FullPath "C:\Mail
                // \ Inbox" give "D:\Out\C\Mail \ Inbox" before the split.
                string[] stringArray = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string s = "";
                // Each segment is trimmed and the segments are rejoined with backslashes. The
                // example above becomes "D:\Out\C\Mail\Inbox", so spaces around a folder name do
                // not reach the directory name.
                foreach (string part in stringArray)
                {
                    if (s.Equals(""))
                    {
                        s = part.Trim();
                    }
                    else
                    {
                        s = s + "\\" + part.Trim();
                    }
                }
                // The rebuilt path goes through funToMakeDirAcceptable before strToCreateDirectory
                // uses it below.
                s = funToMakeDirAcceptable(s);
                // Control.Invoke runs the update on the thread that owns the label, so these calls
                // work when the export runs on a worker thread. The full tree path is also set as
                // the tooltip because the label may be too short to show it.
                labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = tr.FullPath; }));
                labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath); }));
                string folderPath = funToVerifyLongPath(folderIdGetSet.Path);
                string[] strArr = null;
                try
                {
                    // The first listing uses the path as funToVerifyLongPath returned it. Only
                    // files whose names match *.eml are returned.
                    strArr = Directory.GetFiles(folderPath, "*.eml");
                }
                catch (Exception)
                {
                    // When the first listing throws, the path is retried in extended-length form.
                    // A UNC path "\\srv\share\x" becomes "\\?\UNC\srv\share\x", and a drive path
                    // "C:\x" becomes "\\?\C:\x". A path that already starts with "\\?\" is left as
                    // it is. After the UNC rewrite the second test is skipped, because the path
                    // now starts with the prefix.
                    if (folderPath.StartsWith(@"\\") && !folderPath.StartsWith(@"\\?\"))
                    {
                        folderPath = folderPath.TrimStart('\\');
                        folderPath = @"\\?\UNC\" + folderPath;
                    }
                    if (folderPath.Contains(":") && !folderPath.StartsWith(@"\\?\"))
                    {
                        folderPath = @"\\?\" + folderPath;
                    }
                    // This retry has no local catch. If it also fails, the exception reaches the
                    // outer catch and the folder is skipped after being logged.
                    strArr = Directory.GetFiles(folderPath, "*.eml");
                }
                if (strArr != null)
                {
                    // With no .eml files, no output directory is created, no progress is shown and
                    // the usage totals are not touched.
                    if (strArr.Length != 0)
                    {
                        string outputDir = "";
                        // The item count is passed with the path. outputDir is the directory that
                        // every per-message output, attachment folder and the final tabular save
                        // below use.
                        outputDir = strToCreateDirectory(s, strArr.Length);
                        if (strArr.Length != 0)
                        {                          
                            int num = 0;
                            long incSize = 0;
                            // Byte cap for free or expired versions. It is compared with incSize
                            // plus CForLaunchUp.m_UsedSizeFree, and both totals grow from
                            // FileInfo.Length values.
                            long maxSize = 268435456000;
                            // The progress maximum is the number of files listed, including files
                            // that the filter skips later, because num advances for every file.
                            progressBar1.Invoke(new Action(() => { progressBar1.Maximum = strArr.Length; }));

                            // The created flags and workbook fields are cleared before the loop.
                            // This folder therefore starts without flags or workbooks left by an
                            // earlier export, and the per-format writers and funToSaveCsvXlsxJson
                            // below see only this folder's items.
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

                            foreach (string emlFile in strArr)
                            {
                                try
                                {
                                    // Each file is loaded as a MailMessage with
                                    // PreserveTnefAttachments set and then converted to a
                                    // MapiMessage. All format branches below work on that
                                    // MapiMessage.
                                    string filePath = funToVerifyLongPath(emlFile);
                                    EmlLoadOptions eml = new EmlLoadOptions();
                                    eml.PreserveTnefAttachments = true;
                                    MapiMessage message = MapiMessage.FromMailMessage(MailMessage.Load(funToReturnLongPathValid(filePath), eml));
                                    // m_bool is checked after the current file is loaded, so the
                                    // loop stops before that file is exported. The tabular save
                                    // and usage update after the loop still run for the files
                                    // already handled.
                                    if (m_bool)
                                    {
                                        break;
                                    }
                                    // The cap is tested before the current file's size is added,
                                    // so the last file exported can take the total past the cap.
                                    // For example, with the total 10 bytes under maxSize, the next
                                    // 5 MB file is still exported and counted, and the file after
                                    // it stops the loop.
                                    if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                    {
                                        if (incSize + CForLaunchUp.m_UsedSizeFree >= maxSize)
                                        {
                                            break;
                                        }
                                    }
                                    // Messages that funToReturnFurtherProcess rejects are neither
                                    // counted in incSize nor exported, but num still advances for
                                    // them.
                                    if (funToReturnFurtherProcess(message))
                                    {
                                        System.IO.FileInfo fi = new FileInfo(filePath);
                                        // The file's size is added before any export runs. A file
                                        // whose export later throws inside this try has therefore
                                        // already been counted toward the usage total.
                                        incSize = incSize + (int)fi.Length;
                                        try
                                        {
                                            // num is the zero-based index of this file, so the
                                            // first item exported shows "Exporting item No.- 0 of
                                            // N". A failing UI update is swallowed so that it
                                            // cannot stop the export.
                                            progressBar1.Invoke(new Action(() => { progressBar1.Value = num; }));
                                            label1.Invoke(new Action(() => { label1.Text = "Exporting item No.- " + num + " of " + strArr.Length; }));
                                        }
                                        catch { }
                                        // The subject is only a starting value. Every branch that
                                        // writes a file replaces it with the name from
                                        // FunToReturnNameType.
                                        string fileName = message.Subject;
                                        // Exactly one branch matches, because m_Choosed holds a
                                        // single value. In the PDF branch, attachments can be
                                        // saved as they are, converted to PDF, or both, depending
                                        // on the two flags.
                                        if (Kernel_Email_Converter.m_Choosed == "PDF")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                FunToSaveAttachment(message, outputDir, 1);
                                            }
                                            if (m_BoolAttachmentAsPDF)
                                            {
                                                Export_Operation_Selected.FunToSaveAttachmentAsPDF(message, outputDir, 1);
                                            }
                                            // FunToReturnNameType builds the name from the naming
                                            // option in m_FileNamingIndex. Splitting on the
                                            // invalid file-name characters and concatenating the
                                            // pieces removes those characters. For example, "Re:
                                            // Q1/Q2?" becomes "Re Q1Q2".
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            // A name that is empty after cleaning, or exactly the
                                            // lowercase text "con", is replaced with "Empty" so
                                            // that the output file still has a usable name.
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            // The full path, extension included, goes through
                                            // FunToReturnAcceptedPath, and the export writes to
                                            // whatever path that returns.
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".pdf");
                                            funToExportInPDF(message, "MSG", outputFile);
                                        }
                                        // The DOC branch follows the same steps as PDF, without
                                        // the attachment-to-PDF option.
                                        if (Kernel_Email_Converter.m_Choosed == "DOC")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                FunToSaveAttachment(message, outputDir, 1);
                                            }
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".doc");
                                            funToExportInDOC(message, "MSG", outputFile);
                                        }
                                        // The HTML branch follows the same naming steps and writes
                                        // a .html file.
                                        if (Kernel_Email_Converter.m_Choosed == "HTML")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                FunToSaveAttachment(message, outputDir, 1);
                                            }
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".html");
                                            funToExportInHTML(message, "MSG", outputFile);
                                        }
                                        // The MHT branch follows the same naming steps and writes
                                        // a .mht file.
                                        if (Kernel_Email_Converter.m_Choosed == "MHT")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                FunToSaveAttachment(message, outputDir, 1);
                                            }
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".mht");
                                            funToExportInMHT(message, "MSG", outputFile);
                                        }
                                        // The EML branch writes the message back out as .eml after
                                        // the same name cleaning.
                                        if (Kernel_Email_Converter.m_Choosed == "EML")
                                        {
                                            if(m_BoolSaveAttachment)
                                            {
                                                FunToSaveAttachment(message, outputDir, 1);
                                            }
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".eml");
                                            funToExportInEML(message, "MSG", outputFile);
                                        }
                                        // The MSG branch writes a .msg file named by the same
                                        // rules.
                                        if (Kernel_Email_Converter.m_Choosed == "MSG")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                FunToSaveAttachment(message, outputDir, 1);
                                            }
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".msg");
                                            funToExportInMSG(message, "MSG", outputFile);
                                        }
                                        // The DOCX branch writes a .docx file named by the same
                                        // rules.
                                        if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                FunToSaveAttachment(message, outputDir, 1);
                                            }
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".docx");
                                            funToExportInDOCX(message, "MSG", outputFile);
                                        }
                                        // In the _SEP formats, attachments are saved through
                                        // FunToSaveAttachmentForCSV, which returns their paths for
                                        // the row. When attachment saving is off, attachmentPaths
                                        // stays null. The Attachments_Stored folder path is passed
                                        // either way.
                                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                        {
                                            List<string> attachmentPaths = null;
                                            if (m_BoolSaveAttachment)
                                            {
                                                attachmentPaths = FunToSaveAttachmentForCSV(message, outputDir, 1);
                                            }
                                            string att = outputDir + "\\Attachments_Stored";
                                            fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                            fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                            if (fileName == "con" || fileName == "")
                                            {
                                                fileName = "Empty";
                                            }
                                            // The path built here carries the .eml extension even
                                            // in the CSV, JSON and XLSX _SEP modes. It is passed
                                            // to funToExportInCsvSep together with the attachment
                                            // list.
                                            string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".eml");
                                            funToExportInCsvSep(message, "MSG", outputFile, attachmentPaths, att);
                                        }

                                        // The plain CSV, JSON and XLSX modes build no per-message
                                        // output path. funToExportInCsv receives only the message
                                        // and its attachment data, and funToSaveCsvXlsxJson writes
                                        // the output once after the loop.
                                        if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                        {
                                            List<string> attachmentPaths = null;
                                            if (m_BoolSaveAttachment)
                                            {
                                                attachmentPaths = FunToSaveAttachmentForCSV(message, outputDir, 1);
                                            }
                                            string att = outputDir + "\\Attachments_Stored";
                                            funToExportInCsv(message, "MSG", attachmentPaths, att);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // WriteLog receives the full stack trace. WriteLogOuter
                                    // receives only the message, and only when m_BoolLogReport is
                                    // set.
                                    WriteLog((System.DateTime.Now).ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter((System.DateTime.Now).ToString() + "___" + e.Message + "\n" + "______________________________________" + "\n");
                                    }
                                }
                                // num advances for every listed file, including skipped and failed
                                // ones, so the progress position stays aligned with strArr.
                                num++;
                            }
                            // This runs once per folder, after the loop ends normally, on m_bool,
                            // or at the cap.
                            funToSaveCsvXlsxJson(outputDir);
                            // Versions that are neither free nor expired add this folder's bytes
                            // to CForLaunchUp.m_UsedSize. The new total is encrypted with
                            // AesOperation using funToIV and funToAESKEY and stored as "v12" in
                            // both m_LMkey and m_CUkey.
                            if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                            {
                                try
                                {
                                    if (incSize > 0)
                                    {
                                        CForLaunchUp.m_UsedSize += incSize;
                                        String s1s = CForLaunchUp.m_UsedSize.ToString();
                                        s1s = AesOperation.Encrypt(s1s, funToIV(), funToAESKEY());
                                        m_LMkey.SetValue("v12", s1s);
                                        m_CUkey.SetValue("v12", s1s);
                                    }
                                }
                                catch (Exception es)
                                {
                                    WriteLog((System.DateTime.Now).ToString() + "___" + es.Message + "\n" + es.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter((System.DateTime.Now).ToString() + "___" + es.Message + "\n" + "______________________________________" + "\n");
                                    }
                                }
                            }
                            else
                            {
                                // Free or expired versions add this folder's bytes to
                                // CForLaunchUp.m_UsedSizeFree, the total that the cap check above
                                // reads, and store the encrypted value as "v7" in m_LMkey only.
                                // Nothing is written when no file was counted.
                                if (incSize > 0)
                                {
                                    try
                                    {
                                        CForLaunchUp.m_UsedSizeFree += incSize;
                                        String s1s = CForLaunchUp.m_UsedSizeFree.ToString();
                                        s1s = AesOperation.Encrypt(s1s, funToIV(), funToAESKEY());
                                        m_LMkey.SetValue("v7", s1s);
                                    }
                                    catch (Exception es)
                                    {
                                        WriteLog((System.DateTime.Now).ToString() + "___" + es.Message + "\n" + es.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter((System.DateTime.Now).ToString() + "___" + es.Message + "\n" + "______________________________________" + "\n");
                                        }
                                    }
                                }
                            }

                        }
                    }                      
                }                
            }
            catch (Exception ex)
            {
                // Reached when setup fails, for example when the tag cast or the retried listing
                // throws. Work already done on this folder stays in place, and the caller sees no
                // exception.
                WriteLog((System.DateTime.Now).ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter((System.DateTime.Now).ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }
        /// <summary>
        /// Decides whether a line containing a message-start marker really begins a new message.
        /// sLineL1, sLineL2 and sLineL3 are the previous one, two and three lines. The first
        /// earlier line, checked nearest first, that contains "--" decides alone: the result is
        /// true only when that line is longer than 2 characters and ends with "--". For example, a
        /// previous line "--boundary--" gives true. When none of the three earlier lines contains
        /// "--", the current line must start with "From -", "From " or "Return-Path:".
        /// </summary>
        public bool funCheck(string sLineL1, string sLineL2, string sLineL3, string line)
        {
            bool bl = false;
            try
            {
                // Length 2 is excluded, so a previous line that is exactly "--" gives false.
                if (sLineL1.Contains("--"))
                {
                    if (sLineL1.Length > 2)
                    {
                        string subStr = sLineL1.Substring(sLineL1.Length - 2, 2);
                        if (subStr == "--")
                        {
                            bl = true;
                        }
                        else
                        {
                            bl = false;
                        }
                    }
                    else
                    {
                        bl = false;
                    }
                }
                else if (sLineL2.Contains("--"))
                {
                    // The empty-line assignment here is always followed by the suffix test below.
                    // The result therefore depends only on whether sLineL2 is longer than 2
                    // characters and ends with "--".
                    if (sLineL1 == "")
                    {
                        bl = true;
                    }
                    if (sLineL2.Length > 2)
                    {
                        string subStr = sLineL2.Substring(sLineL2.Length - 2, 2);
                        if (subStr == "--")
                        {
                            bl = true;
                        }
                        else
                        {
                            bl = false;
                        }
                    }
                    else
                    {
                        bl = false;
                    }
                }
                else if (sLineL3.Contains("--"))
                {
                    // As in the branch above, the suffix test on sLineL3 runs in every case and
                    // sets the result, whatever the two empty-line checks assigned.
                    if (sLineL1 == "")
                    {
                        bl = true;
                    }
                    if (sLineL2 == "")
                    {
                        bl = true;
                    }
                    if (sLineL3.Length > 2)
                    {
                        string subStr = sLineL3.Substring(sLineL3.Length - 2, 2);
                        if (subStr == "--")
                        {
                            bl = true;
                        }
                        else
                        {
                            bl = false;
                        }
                    }
                    else
                    {
                        bl = false;
                    }
                }
                else if (line.Contains("From -"))
                {
                    // The marker must be at the start of the line, not just somewhere in it. A
                    // line "From - Mon" gives true, while "Re: From - x" gives false.
                    if (sLineL1 == "")
                    {
                        bl = true;
                    }
                    if (line.Length > 5)
                    {
                        string subStr = line.Substring(0, 6);
                        if (subStr == "From -")
                        {
                            bl = true;
                        }
                        else
                        {
                            bl = false;
                        }
                    }
                    else
                    {
                        bl = false;
                    }
                }
                else if (line.Contains("From "))
                {
                    // This catches quoted body text. A line ">From me" contains "From " but its
                    // first five characters are ">From", so it is kept as part of the current
                    // message.
                    if (sLineL1 == "")
                    {
                        bl = true;
                    }
                    if (line.Length > 4)
                    {
                        string subStr = line.Substring(0, 5);
                        if (subStr == "From ")
                        {
                            bl = true;
                        }
                        else
                        {
                            bl = false;
                        }
                    }
                    else
                    {
                        bl = false;
                    }
                }
                else if (line.Contains("Return-Path:"))
                {
                    // Header lines must start with "Return-Path:" exactly; the test uses
                    // Substring(0, 12).
                    if (sLineL1 == "")
                    {
                        bl = true;
                    }
                    if (line.Length > 11)
                    {
                        string subStr = line.Substring(0, 12);
                        if (subStr == "Return-Path:")
                        {
                            bl = true;
                        }
                        else
                        {
                            bl = false;
                        }
                    }
                    else
                    {
                        bl = false;
                    }
                }
            }
            catch (Exception e)
            {

            }
            // When an earlier line is null, which happens on the second and third lines of a file,
            // Contains throws. The empty catch then returns false, unless a branch had already set
            // the result before the throw.
            return bl;
        }
        /// <summary>
        /// Splits one mbox-style file into MailMessage objects. The first 512 bytes choose the
        /// marker text. The file is then read line by line into a buffer that is parsed and
        /// restarted whenever a marker line passes the funCheck test. Messages that fail to parse
        /// are dropped silently. A failure to open or read the file is logged only when
        /// m_BoolLogReport is set, and the messages collected so far are returned.
        /// </summary>
        public List<MailMessage> funToReadMBOX(string path)
        {
            path = funToVerifyLongPath(path);
            List<MailMessage> Mails = new List<MailMessage>();
            try
            {
                FileInfo f = new FileInfo(path);
                using (var reader = new BinaryReader(System.IO.File.OpenRead(path)))
                {
                    // Only the first 512 bytes are decoded to pick the marker. A file that shows
                    // none of the markers there keeps the default "From ".
                    const int bytes = 512;
                    byte[] fileBytes = reader.ReadBytes(bytes);
                    string fileString = Encoding.UTF8.GetString(fileBytes);
                    string mailStartStr = "From ";
                    if (fileString.Contains("From -") || fileString.Contains("From ") || fileString.Contains("Return-Path:"))
                    {
                        // "From -" is tested first because any text containing it also contains
                        // "From ". Testing "From " first would hide the more specific marker.
                        if (fileString.Contains("From -"))
                        {
                            mailStartStr = "From -";
                        }
                        else if (fileString.Contains("From "))
                        {
                            mailStartStr = "From ";
                        }
                        else if (fileString.Contains("Return-Path:"))
                        {
                            mailStartStr = "Return-Path:";
                        }
                    }
                    reader.Dispose();
                    // StreamReader strips line endings. AppendLine adds Environment.NewLine back
                    // when the buffer is built, so each rebuilt message has the platform's line
                    // endings.
                    using (StreamReader reader1 = new StreamReader(path))
                    {
                        StringBuilder emlEmail = new StringBuilder();
                        string line;
                        // The three variables hold the previous three lines and feed funCheck.
                        // They start null so that the first line of the file can be recognised as
                        // a start without a check.
                        string sLineL1 = null;
                        string sLineL2 = null;
                        string sLineL3 = null;
                        while ((line = reader1.ReadLine()) != null)
                        {
                            // Contains matches the marker anywhere in the line. Body lines that
                            // merely mention it are filtered out by funCheck.
                            if (line.Contains(mailStartStr))
                            {
                                if ((sLineL1 == null && sLineL2 == null && sLineL3 == null) || funCheck(sLineL1, sLineL2, sLineL3, line))
                                {
                                    // When the buffer is empty, as on the first line of the file,
                                    // the marker line is not added to any buffer. Each later
                                    // accepted marker line starts the next message's buffer.
                                    if (emlEmail.Length > 0)
                                    {
                                        string s = emlEmail.ToString();
                                        System.IO.MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(s));
                                        if (m != null)
                                        {
                                            try
                                            {
                                                Aspose.Email.EmlLoadOptions eml = new EmlLoadOptions();
                                                eml.PreserveTnefAttachments = true;
                                                // The buffer text is encoded as UTF-8 and loaded
                                                // through the same EML loader used for .eml files. A
                                                // message that throws during loading is skipped
                                                // without logging.
                                                MailMessage mailMess = MailMessage.Load(m, eml);
                                                if (mailMess != null)
                                                {
                                                    Mails.Add(mailMess);
                                                }
                                            }
                                            catch (Exception e) { }
                                        }
                                        m.Dispose();
                                        emlEmail = new StringBuilder();
                                        emlEmail.AppendLine(line);
                                    }
                                }
                                else
                                {
                                    // A marker line that funCheck rejects stays in the current
                                    // message as ordinary text.
                                    emlEmail.AppendLine(line);
                                }
                            }
                            else
                            {
                                emlEmail.AppendLine(line);
                            }
                            // The window shifts after every line, so that when the next line is
                            // read, sLineL1 is the line just processed.
                            sLineL3 = sLineL2;
                            sLineL2 = sLineL1;
                            sLineL1 = line;
                        }
                        // The text after the last accepted marker is the final message and is
                        // flushed here, because no later marker closes it.
                        if (emlEmail.Length > 0)
                        {
                            string s = emlEmail.ToString();
                            System.IO.MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(s));
                            if (m != null)
                            {
                                try
                                {
                                    Aspose.Email.EmlLoadOptions eml = new EmlLoadOptions();
                                    eml.PreserveTnefAttachments = true;
                                    MailMessage mailMess = MailMessage.Load(m, eml);
                                    if (mailMess != null)
                                    {
                                        Mails.Add(mailMess);
                                    }
                                }
                                catch (Exception e) { }
                            }
                            m.Dispose();
                        }
                        // Fallback for files with no extension when nothing parsed. If the
                        // remaining buffer holds both "To:" and "From:", it is loaded once more as
                        // a single message.
                        if (Mails.Count == 0)
                        {
                            string s = emlEmail.ToString();
                            if (Path.GetExtension(path) == null || Path.GetExtension(path) == "")
                            {
                                if (s.Contains("To:") && s.Contains("From:"))
                                {
                                    try
                                    {
                                        System.IO.MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(s));
                                        if (m != null)
                                        {
                                            try
                                            {
                                                Aspose.Email.EmlLoadOptions eml = new EmlLoadOptions();
                                                eml.PreserveTnefAttachments = true;
                                                MailMessage mailMess = MailMessage.Load(m, eml);
                                                if (mailMess != null)
                                                {
                                                    Mails.Add(mailMess);
                                                }
                                            }
                                            catch (Exception e) { }
                                        }
                                    }
                                    catch (Exception e) { }
                                }
                            }
                        }
                        reader1.Dispose();
                    }
                }
                // Blocks until pending finalizers have run, after the readers and memory streams
                // have been released.
                System.GC.WaitForPendingFinalizers();
            }
            catch (Exception exc)
            {
                if (m_BoolLogReport)
                {
                    WriteLogOuter((System.DateTime.Now).ToString() + "___" + exc.Message + "\n" + "______________________________________" + "\n");
                }
            }
            // Returns an empty list when the file cannot be read or no part of it parses.
            return Mails;
        }
        /// <summary>
        /// Exports the messages of a single mbox-style file, named by the node's FolderIdGetSet
        /// tag, to the chosen format. Unlike the .eml export, this method neither checks the
        /// free-version cap nor updates the usage totals. It also supports MBOX output, where all
        /// messages of the file go into one mbox file in the output directory.
        /// </summary>
        public void ExportMBOXFolder(TreeNode tr, string path)
        {
            try
            {
                // The target directory is built exactly as in ExportMBOXFolderFile: colons are
                // removed from the tree path, each segment is trimmed, and the result is passed
                // through funToMakeDirAcceptable.
                FolderIdGetSet folderIdGetSet = (FolderIdGetSet)tr.Tag;
                string[] stringArray = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string s = "";
                foreach (string part in stringArray)
                {
                    if (s.Equals(""))
                    {
                        s = part.Trim();
                    }
                    else
                    {
                        s = s + "\\" + part.Trim();
                    }
                }
                s = funToMakeDirAcceptable(s);
                labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = tr.FullPath; }));
                labelMigratingFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath); }));
                // The whole file is parsed before any output is written, so all messages of the
                // file are held in memory at once.
                List<MailMessage> mails = funToReadMBOX(folderIdGetSet.Path);
                int iCount = mails.Count;
                string outputDir = "";
                
                // strToCreateDirectory is called before the count test, so it is called even when
                // the file yielded no messages.
                outputDir = strToCreateDirectory(s, iCount);
               
                if (iCount > 0)
                {                  
                    int num = 0;
                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iCount; }));
                    // The MBOX writer is created lazily on the first message that needs it, so no
                    // empty mbox file is created when the chosen format is something else.
                    Aspose.Email.Storage.Mbox.MboxrdStorageWriter mboxrdStorageWriter = null;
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
                    foreach (MailMessage Email in mails)
                    {
                        try
                        {
                            // Each MailMessage is converted to a MapiMessage for the per-format
                            // writers. The MBOX branch below writes the original MailMessage
                            // instead.
                            MapiMessage message = MapiMessage.FromMailMessage(Email);
                            // The stop flag is read before each message is exported. After a
                            // break, the writer is still disposed and the tabular output still
                            // saved below.
                            if (m_bool)
                            {
                                break;
                            }
                            if (funToReturnFurtherProcess(message))
                            {
                                try
                                {                                   
                                    // num is zero-based here too, so progress for the first
                                    // message shows 0 of iCount.
                                    progressBar1.Invoke(new Action(() => { progressBar1.Value = num; }));
                                    label1.Invoke(new Action(() => { label1.Text = "Exporting item No.- " + num + " of " + iCount; }));
                                }
                                catch { }
                                string fileName = message.Subject;
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, outputDir, 1);
                                    }
                                    if (m_BoolAttachmentAsPDF)
                                    {
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(message, outputDir, 1);
                                    }
                                    // The name is cleaned and mapped to "Empty" in the same way as
                                    // in the .eml export, and the PDF output path goes through
                                    // FunToReturnAcceptedPath.
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".pdf");
                                    funToExportInPDF(message, "MSG", outputFile);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, outputDir, 1);
                                    }
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".doc");
                                    funToExportInDOC(message, "MSG", outputFile);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, outputDir, 1);
                                    }
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".html");
                                    funToExportInHTML(message, "MSG", outputFile);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, outputDir, 1);
                                    }
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".mht");
                                    funToExportInMHT(message, "MSG", outputFile);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, outputDir, 1);
                                    }
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".eml");
                                    funToExportInEML(message, "MSG", outputFile);
                                }

                                // The _SEP tabular modes get their attachment paths and the
                                // Attachments_Stored folder path, as in the .eml export.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {
                                    List<string> attachmentPaths = null;
                                    if (m_BoolSaveAttachment)
                                    {
                                        attachmentPaths = FunToSaveAttachmentForCSV(message, outputDir, 1);
                                    }
                                    string att = outputDir + "\\Attachments_Stored";
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".eml");
                                    funToExportInCsvSep(message, "MSG", outputFile, attachmentPaths, att);
                                }

                                // The plain tabular modes again build no per-message path. The
                                // output is written by funToSaveCsvXlsxJson after the loop.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    List<string> attachmentPaths = null;
                                    if (m_BoolSaveAttachment)
                                    {
                                        attachmentPaths = FunToSaveAttachmentForCSV(message, outputDir, 1);
                                    }
                                    string att = outputDir + "\\Attachments_Stored";
                                    funToExportInCsv(message, "MSG", attachmentPaths, att);
                                }

                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, outputDir, 1);
                                    }
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".msg");
                                    funToExportInMSG(message, "MSG", outputFile);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, outputDir, 1);
                                    }
                                    fileName = FunToReturnNameType(message, m_FileNamingIndex, 1);
                                    fileName = string.Concat(fileName.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (fileName == "con" || fileName == "")
                                    {
                                        fileName = "Empty";
                                    }
                                    string outputFile = FunToReturnAcceptedPath(outputDir + "\\" + fileName + ".docx");
                                    funToExportInDOCX(message, "MSG", outputFile);
                                }
                                // Every message that passes the filter is appended to one mbox
                                // file. Its name is the last segment of outputDir, with ".mbox"
                                // added unless m_BoolExclude is set. For outputDir "D:\Out\Inbox",
                                // the file is "D:\Out\Inbox\Inbox.mbox".
                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                {
                                    if (mboxrdStorageWriter == null)
                                    {
                                        string permanentSave = "";
                                        if (!m_BoolExclude)
                                        {
                                            permanentSave = ".mbox";
                                        }
                                        mboxrdStorageWriter = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(FunToReturnAcceptedPath(outputDir + "\\" + Path.GetFileNameWithoutExtension(outputDir) + permanentSave), false);
                                    }
                                    // The MailMessage from funToReadMBOX is written unchanged, not
                                    // the converted MapiMessage.
                                    mboxrdStorageWriter.WriteMessage(Email);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            WriteLog((System.DateTime.Now).ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter((System.DateTime.Now).ToString() + "___" + e.Message + "\n" + "______________________________________" + "\n");
                            }
                        }
                        num++;
                    }
                    // The writer is disposed once, after the loop, so the mbox file stays open
                    // while messages are appended. An exception on one message is caught inside
                    // the loop and does not skip this step.
                    if (mboxrdStorageWriter != null)
                    {
                        mboxrdStorageWriter.Dispose();
                    }
                    // As in the .eml export, this runs once for the file after the loop, however
                    // the loop ended.
                    funToSaveCsvXlsxJson(outputDir);
                }                
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-message loop, such as a wrong tag type. Such a
                // failure is logged and not rethrown.
                WriteLog((System.DateTime.Now).ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter((System.DateTime.Now).ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
                }
            }
        }
        /// <summary>
        /// Returns true for UNC paths and for paths whose root drive reports DriveType.Network.
        /// Null, blank and relative paths, and any path that makes the checks throw, give false.
        /// </summary>
        public bool IsNetworkPath(string strPath)
        {
            if (string.IsNullOrWhiteSpace(strPath))
                return false;

            try
            {
                Uri u;

                // "\\srv\share\x" parses as an absolute URI with IsUnc true and returns at once.
                // "C:\x" parses as a file URI with IsUnc false and falls through to the drive
                // check.
                if (Uri.TryCreate(strPath, UriKind.Absolute, out u))
                    if (u.IsUnc)
                        return true;

                // GetPathRoot returns an empty root for a relative path such as "data\x", so no
                // DriveInfo is created and false is returned.
                var root = System.IO.Path.GetPathRoot(strPath);
                if (!string.IsNullOrEmpty(root))
                {
                    // For a drive letter mapped to a share, such as "Z:\", DriveType is Network.
                    // Local fixed or removable drives give false.
                    var di = new System.IO.DriveInfo(root);
                    return di.DriveType == System.IO.DriveType.Network;
                }
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// Returns the path with every character contained in InvalidPathChars removed. The other
        /// characters keep their order.
        /// </summary>
        public string SanitizePath(string path)
        {
            // Null and empty input are returned unchanged. Without this check, Where would throw
            // on null.
            if(string.IsNullOrEmpty(path))
            {
                return path;
            }
            return new string(path.Where(c => !InvalidPathChars.Contains(c)).ToArray());
        }
    }
}
