/*
 * Exports the messages in a tree of mail folders on disk, where each folder is a TreeNode whose
 * Tag is a FolderIdGetSet holding its path. The two recursive methods differ only in the file
 * pattern (*.eml or *.emlx) and load options. For each marked node they list the matching files,
 * create an output directory, and load every file as a MapiMessage. Each message goes to the
 * exporter picked by Kernel_Email_Converter.m_Choosed, and then the method recurses into the child
 * nodes. Progress goes to the form's controls through Invoke, and the shared m_bool field stops
 * the work between files and between subfolders. Shared workbook fields, a lazily opened MBOX
 * writer and a running size total live for the length of one folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using Aspose.Email.Storage;
using Aspose.Email.Mapi;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using Aspose.Cells;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Encodings.Web;

namespace RenbeRix
{
	public partial class Export_Operation : System.Windows.Forms.Form
	{
        /// <summary>
        /// Exports one folder's .eml files into dDir and then walks the node's children, each with
        /// dDir plus the last segment of the child's path. The outer try wraps both steps, so an
        /// exception outside the per-file loop skips this folder's remaining work and all its
        /// subfolders, while the caller goes on with sibling nodes.
        /// </summary>
        public void ExportRecurseEMLFolder(string dDir, System.Windows.Forms.TreeNode tr)
		{
			try
			{
                // Only nodes whose state image index is 1 or 2 have their own files exported. Any
                // other node is passed over, but its children are still visited below.
                if ((tr.StateImageIndex == 1) || (tr.StateImageIndex == 2))
                {
                    // The cast assumes every node built for this tree carries a FolderIdGetSet in
                    // Tag. Any other Tag type throws here and lands in the outer catch.
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;

                    // Invoke runs the update on the thread that owns the label, so this method can
                    // be called from a worker thread. The closure reads objSubNode.Path, which
                    // holds the full folder path.
                    labelMigratingFolder.Invoke(
                        new Action(() =>
                        {
                            labelMigratingFolder.Text = objSubNode.Path;
                        }
                        ));
                    labelMigratingFolder.Invoke(
                         new Action(() =>
                         {
                             toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path);
                         }
                         ));

                    string strDirectory = "";
                    string strPattern = "*.eml";
                    // The first listing uses the path as funToVerifyLongPath returns it. Only if
                    // that listing throws is the extended-length prefix tried below.
                    string dirInfo = funToVerifyLongPath(objSubNode.Path);
                    var arrfStrings = Array.Empty<string>();
                    // An empty array stands in until the listing succeeds, so iTotal is 0 for a
                    // folder whose listing returned nothing.
                    try
                    {
                        arrfStrings = Directory.GetFiles(dirInfo, strPattern);
                    }
                    catch (Exception)
                    {
                        // A share path such as \\server\share\box becomes
                        // \\?\UNC\server\share\box. TrimStart removes every leading backslash
                        // before the UNC prefix is added.
                        if (dirInfo.StartsWith(@"\\") && (dirInfo.StartsWith(@"\\?\") == false))
                        {
                            dirInfo = dirInfo.TrimStart('\\');
                            dirInfo = @"\\?\UNC\" + dirInfo;
                        }

                        // A drive path such as C:\Mail\Box becomes \\?\C:\Mail\Box. A path already
                        // converted by the UNC step starts with \\?\ and is left alone, so the
                        // prefix is never doubled.
                        if (dirInfo.Contains(":") && (dirInfo.StartsWith(@"\\?\") == false))
                        {
                            dirInfo = @"\\?\" + dirInfo;
                        }
                        // This retry is not guarded, so if it also fails the exception skips the
                        // whole folder, including its children.
                        arrfStrings = Directory.GetFiles(dirInfo, strPattern);
                    }

                    int iTotal;
                    // iTotal counts every matching file, including ones later skipped by the
                    // filter or the 25-item cap, so the progress maximum can exceed the number
                    // exported.
                    iTotal = arrfStrings.Length;
                    strDirectory = strToCreateDirectory(dDir, iTotal);     // Created output directory

                    // x is the one-based position of the file being handled. It sets the progress
                    // bar, the label text and the 25-item cap for free or expired licences.
                    int x = 1;
                    progressBar1.Invoke(
                        new Action(() =>
                        {
                            progressBar1.Maximum = iTotal;
                        }
                        ));

                    // The MBOX writer is opened only when the first message of this folder reaches
                    // the MBOX branch, and it is disposed after the loop. As a result, each folder
                    // gets at most one mailbox file.
                    Aspose.Email.Storage.Mbox.MboxrdStorageWriter storage = null;
                    // lSize sums the byte lengths of the files visited in this folder, and only
                    // when the licence is neither free nor expired.
                    long lSize = 0;

                    // These shared flags and workbook fields are cleared before any message of
                    // this folder is exported, and funToSaveCsvXlsxJson runs once after the loop.
                    // That order has to hold for each folder.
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
                    // Each file has its own try block, so a file that fails to load or export is
                    // logged and the loop moves on to the next file.
                    foreach (string strFile in arrfStrings)
                    {
                        try
                        {
                            string strOutputFile = funToVerifyLongPath(strFile);
                            // m_bool is checked before the file is handled, so a stop takes effect
                            // between files and leaves x at the position of the file that was not
                            // started.
                            if (m_bool)
                                break;

                            // With a free or expired licence the loop ends once x passes 25, so at
                            // most 25 files per folder are handled. Each folder restarts the count
                            // at 1, so the cap does not carry across folders.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (x > 25)
                                    break;
                            }
                            else
                            {
                                // The size is read from the file on disk before the message is
                                // loaded, so a file that later fails to load still counts toward
                                // lSize.
                                FileInfo inf = new FileInfo(strOutputFile);
                                lSize = lSize + (int)inf.Length;
                            }
                            // Errors while updating the progress bar or label are swallowed, so a
                            // display failure never stops the export. For example, with x 3 and
                            // iTotal 10 the label reads "Exporting item No.- 3 of 10".
                            try
                            {
                                progressBar1.Invoke(
                                    new Action(() =>
                                    {
                                        progressBar1.Value = x;
                                    }
                                    ));
                                label1.Invoke(
                                    new Action(() =>
                                    {
                                        label1.Text = "Exporting item No.- " + x.ToString() + " of " + iTotal.ToString();
                                    }
                                    ));
                            }
                            catch (Exception) { }

                            string[] strSplitPath = strOutputFile.Split('\\');

                            string strSep = "";

                            // PreserveTnefAttachments is set on the load options before the
                            // message is loaded from the path that funToReturnLongPathValid
                            // returns.
                            EmlLoadOptions emlLO = new EmlLoadOptions();
                            emlLO.PreserveTnefAttachments = true;
                            MapiMessage msg = MapiMessage.Load(funToReturnLongPathValid(strOutputFile), emlLO);

                            // Messages for which funToReturnFurtherProcess returns false are
                            // skipped but still advance x, so they count against the 25-item cap.
                            if (funToReturnFurtherProcess(msg) == true)
                            {

                                // m_Choosed holds one format name, so at most one of the following
                                // branches runs for a message. Each string comparison is exact and
                                // case-sensitive.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    // Attachments are written before the message file, into the
                                    // same output directory.
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    // This option applies only to PDF output and runs in addition
                                    // to the plain attachment save when both are set.
                                    if (m_BoolAttachmentAsPDF == true)
                                    {
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(msg, strDirectory, 1);
                                    }

                                    // The file name comes from the message according to
                                    // m_FileNamingIndex. Splitting on the invalid file-name
                                    // characters and joining the pieces removes those characters,
                                    // so "Re: Q1/Q2?" becomes "Re Q1Q2".
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();

                                    // A name that ends up empty, or is exactly the lowercase
                                    // reserved Windows device name con, becomes "Empty". Any other
                                    // casing of con is left as it is.
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                            
                                    // The candidate path is built from directory, cleaned name and
                                    // extension, and the path FunToReturnAcceptedPath returns is
                                    // the one written.
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".pdf");
                                    funToExportInPDF(msg, "MSG", sPath);
                                }
                                // This branch, and the HTML, MHT, EML, MSG and DOCX branches after
                                // it, follow the PDF steps without the attachment-as-PDF option.
                                // Only the extension and the exporter called differ.
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".doc");
                                    funToExportInDOC(msg, "MSG", sPath);
                                }
                                // The second argument "MSG" is passed to every exporter here
                                // whatever the source file type, since the message has already
                                // been loaded as a MapiMessage.
                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".html");
                                    funToExportInHTML(msg, "MSG", sPath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".mht");
                                    funToExportInMHT(msg, "MSG", sPath);
                                }
                                // The EML branch writes a new .eml file through funToExportInEML
                                // rather than copying the source file.
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".eml");
                                    funToExportInEML(msg, "MSG", sPath);
                                }
                                // This branch names and writes each message as a .msg file.
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".msg");
                                    funToExportInMSG(msg, "MSG", sPath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".docx");
                                    funToExportInDOCX(msg, "MSG", sPath);
                                }
                                // All messages of the folder are appended to one mailbox instead
                                // of being written as separate files.
                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                {
                                    // The mailbox is named after the last segment of the folder
                                    // path. For example, C:\Mail\Inbox gives Inbox.mbox in the
                                    // output directory, or just Inbox when m_BoolExclude is set.
                                    if (storage == null)
                                    {
                                        string sNew = "";
                                        // m_BoolExclude only decides whether the .mbox extension
                                        // is added to the mailbox name.
                                        if (m_BoolExclude == false)
                                            sNew = ".mbox";
                                        storage = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(FunToReturnAcceptedPath(strDirectory + "\\" + Path.GetFileNameWithoutExtension(objSubNode.Path) + sNew), false);
                                    }

                                    // A new set of conversion options is built for each message.
                                    // They keep the original addresses, the format of embedded
                                    // messages and the RTF body when the MapiMessage is turned
                                    // into a MailMessage for the mailbox.
                                    Aspose.Email.Mapi.MailConversionOptions options = new Aspose.Email.Mapi.MailConversionOptions();
                                    options.KeepOriginalEmailAddresses = true;
                                    options.PreserveEmbeddedMessageFormat = true;
                                    options.PreserveRtfContent = true;
                                    // If this write throws, the error is logged for this message
                                    // and the writer stays open for the next ones.
                                    storage.WriteMessage(msg.ToMailMessage(options));
                                }
                                // The _SEP formats pass a per-message path to funToExportInCsvSep.
                                // Here the path is built with an .eml extension, together with the
                                // saved attachment list and the Attachments_Stored folder.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {
                                    List<string> m_AttachmentsList = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        m_AttachmentsList = FunToSaveAttachmentForCSV(msg, strDirectory, 1);
                                    }

                                    // This folder path is passed on whether or not attachments
                                    // were saved. In the latter case the attachment list stays
                                    // null.
                                    string strMessageFolder = strDirectory + "\\Attachments_Stored";
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    // The .eml extension here is used only to build the path
                                    // handed to funToExportInCsvSep.
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".eml");
                                    funToExportInCsvSep(msg, "MSG", sPath, m_AttachmentsList, strMessageFolder);
                                }
                                // The plain CSV, JSON and XLSX formats pass no per-message path.
                                // funToExportInCsv gets only the message, the attachment list and
                                // the attachment folder.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("JSON") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    List<string> m_AttachmentsList = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        m_AttachmentsList = FunToSaveAttachmentForCSV(msg, strDirectory, 1);
                                    }

                                    string strMessageFolder = strDirectory + "\\Attachments_Stored";
                                    // m_AttachmentsList is null unless m_BoolSaveAttachment is
                                    // set.
                                    funToExportInCsv(msg, "MSG", m_AttachmentsList, strMessageFolder);
                                }
                            }                           
                        }
                        catch (Exception ex)
                        {
                            // The full entry with the stack trace always goes to WriteLog. A
                            // shorter entry without the stack trace also goes to WriteLogOuter
                            // when m_BoolLogReport is set.
                            WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                        // x advances after the try and catch, so a failed file still uses up a
                        // position and a slot under the 25-item cap.
                        x++;
                    }
                    // This call runs once per folder after the loop, even when the loop ended
                    // early through m_bool or the cap.
                    funToSaveCsvXlsxJson(strDirectory);

                    // Only licensed runs that read at least one byte add to the stored total. Free
                    // and expired runs leave lSize at 0 and skip this block.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion && lSize > 0)
                    {
                        try
                        {
                            // The folder's bytes are added to the shared running total in
                            // CForLaunchUp, so nested folders add up across the recursion.
                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lSize;
                            string fn = CForLaunchUp.m_UsedSize.ToString();
                            if (fn != "")
                            {
                                // The total is encrypted with the IV and key that funToIV and
                                // funToAESKEY return, and the same text is written to the value
                                // v12 under both registry keys m_LMkey and m_CUkey.
                                fn = AesOperation.Encrypt(fn, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v12", fn);
                                m_CUkey.SetValue("v12", fn);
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
                    }
                    // The writer is disposed only when the MBOX branch opened it. An exception
                    // before this point leaves it undisposed, because it is released only here.
                    if (storage != null)
                    {
                        storage.Dispose();
                    }
                }

                // Children are visited whether or not this node's own files were exported, so a
                // marked subfolder under an unmarked parent is still reached.
                if ((tr.Nodes != null) && (tr.Nodes.Count > 0))
				{
					foreach (System.Windows.Forms.TreeNode trNode in tr.Nodes)
					{
                        if (m_bool)
                            break;

                        // The child's output folder is named after the last segment of its own
                        // path. For example, with dDir D:\Out\Inbox and child path
                        // C:\Mail\Inbox\Work, the child exports into D:\Out\Inbox\Work.
                        string[] strSplitLevels = (((FolderIdGetSet)trNode.Tag).Path).Split('\\');
                        string strName = strSplitLevels[strSplitLevels.Length - 1];
                        // Each recursive call clears and refills the shared workbook fields and
                        // the MBOX writer for its own folder. The parent's loop has already
                        // finished by then, so its state is no longer needed.
                        ExportRecurseEMLFolder(dDir + "\\" + strName, trNode);
				    }
				}
			}
			catch (Exception ex)
			{
                // This catch covers the folder setup, the per-folder finish and the recursion into
                // children, and errors are logged the same way as per-file errors.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            
		}

        /// <summary>
        /// Same flow as ExportRecurseEMLFolder, but it lists *.emlx files and loads them with
        /// EmlxLoadOptions. The output layout, licence cap, size total and recursion rules are the
        /// same.
        /// </summary>
        public void ExportRecurseEMLXFolder(string dDir, System.Windows.Forms.TreeNode tr)
        {
            try
            {
                // Only nodes with state image index 1 or 2 export their own files, and children
                // are still visited otherwise.
                if ((tr.StateImageIndex == 1) || (tr.StateImageIndex == 2))
                {
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;

                    labelMigratingFolder.Invoke(
                        new Action(() =>
                        {
                            labelMigratingFolder.Text = objSubNode.Path;
                        }
                        ));
                    labelMigratingFolder.Invoke(
                         new Action(() =>
                         {
                             toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path);
                         }
                         ));

                    string strDirectory = "";
                    // The pattern is passed to Directory.GetFiles both for the plain listing and
                    // for the prefixed retry below.
                    string strPattern = "*.emlx";

                    string dirInfo = funToVerifyLongPath(objSubNode.Path);
                    var arrfStrings = Array.Empty<string>();
                    // A failed listing is retried once with the path rewritten in the \\?\ form.
                    try
                    {
                        arrfStrings = Directory.GetFiles(dirInfo, strPattern);
                    }
                    catch (Exception)
                    {
                        // For long path support
                        if (dirInfo.StartsWith(@"\\") && (dirInfo.StartsWith(@"\\?\") == false))
                        {
                            // For example, \\server\share\box becomes \\?\UNC\server\share\box.
                            dirInfo = dirInfo.TrimStart('\\');
                            dirInfo = @"\\?\UNC\" + dirInfo;
                        }

                        // The \\?\ check stops a path from getting the drive prefix on top of the
                        // UNC one, so C:\Mail becomes \\?\C:\Mail only once.
                        if (dirInfo.Contains(":") && (dirInfo.StartsWith(@"\\?\") == false))
                        {
                            dirInfo = @"\\?\" + dirInfo;
                        }
                        // A second failure is not caught here, so the folder and its subfolders
                        // are skipped through the outer catch.
                        arrfStrings = Directory.GetFiles(dirInfo, strPattern);
                    }

                    int iTotal;
                    iTotal = arrfStrings.Length;
                    strDirectory = strToCreateDirectory(dDir, iTotal);     // Created output directory

                    // x starts at 1 and sets the progress value, the label text and the
                    // free-licence cap of 25 files per folder.
                    int x = 1;
                    progressBar1.Invoke(
                        new Action(() =>
                        {
                            progressBar1.Maximum = iTotal;
                        }
                        ));

                    Aspose.Email.Storage.Mbox.MboxrdStorageWriter storage = null;
                    long lSize = 0;

                    // The shared flags and workbooks are cleared before the loop, and
                    // funToSaveCsvXlsxJson runs after it, for each folder in turn.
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
                    foreach (string strFile in arrfStrings)
                    {
                        try
                        {
                            // A stop requested through m_bool is honoured before the file is
                            // loaded.
                            string strOutputFile = funToVerifyLongPath(strFile);
                            if (m_bool)
                                break;

                            // Free or expired licences stop after the 25th file of each folder.
                            // Other licences instead add the file's size to lSize.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (x > 25)
                                    break;
                            }
                            else
                            {
                                // The size is taken before loading, so unreadable messages still
                                // count toward the stored total.
                                FileInfo inf = new FileInfo(strOutputFile);
                                lSize = lSize + (int)inf.Length;
                            }
                            try
                            {
                                // Display errors are ignored, and the export of the file goes on.
                                progressBar1.Invoke(
                                    new Action(() =>
                                    {
                                        progressBar1.Value = x;
                                    }
                                    ));
                                label1.Invoke(
                                    new Action(() =>
                                    {
                                        label1.Text = "Exporting item No.- " + x.ToString() + " of " + iTotal.ToString();
                                    }
                                    ));
                            }
                            catch (Exception) { }
                            string[] strSplitPath = strOutputFile.Split('\\');

                            string strSep = "";


                            // PreserveEmbeddedMessageFormat is the only load option set for .emlx
                            // files. It is set before loading, like PreserveTnefAttachments for
                            // .eml.
                            EmlxLoadOptions emlxLO = new EmlxLoadOptions();
                            emlxLO.PreserveEmbeddedMessageFormat = true;
                            // A file that cannot be loaded throws here, and the error is logged by
                            // the per-file catch.
                            MapiMessage msg = MapiMessage.Load(funToReturnLongPathValid(strOutputFile), emlxLO);


                            // A message rejected by funToReturnFurtherProcess is not exported, but
                            // it still advances x.
                            if (funToReturnFurtherProcess(msg) == true)
                            {

                                // Only the branch equal to m_Choosed runs, and PDF is the only
                                // format that can also write attachments as PDF.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    if (m_BoolAttachmentAsPDF == true)
                                    {
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(msg, strDirectory, 1);
                                    }

                                    // Characters invalid in file names are removed and the result
                                    // is trimmed. For example, "A<b>" becomes "Ab".
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();

                                    // An empty result or the exact name con falls back to "Empty".
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".pdf");
                                    funToExportInPDF(msg, "MSG", sPath);

                                }
                                // The DOC branch and the others up to DOCX repeat the same steps
                                // with their own extension and exporter.
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".doc");
                                    funToExportInDOC(msg, "MSG", sPath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".html");
                                    funToExportInHTML(msg, "MSG", sPath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".mht");
                                    funToExportInMHT(msg, "MSG", sPath);
                                }
                                // The source .emlx is written out as a new .eml file.
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".eml");
                                    funToExportInEML(msg, "MSG", sPath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".msg");
                                    funToExportInMSG(msg, "MSG", sPath);
                                }
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(msg, strDirectory, 1);
                                    }
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }
                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".docx");
                                    funToExportInDOCX(msg, "MSG", sPath);
                                }
                                // One mailbox per folder is opened on first use and shared by the
                                // rest of the folder's messages.
                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                {
                                    if (storage == null)
                                    {
                                        string sNew = "";
                                        if (m_BoolExclude == false)
                                            sNew = ".mbox";
                                        // The mailbox name comes from the last segment of the
                                        // folder path, with .mbox added unless m_BoolExclude is
                                        // set.
                                        storage = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(FunToReturnAcceptedPath(strDirectory + "\\" + Path.GetFileNameWithoutExtension(objSubNode.Path) + sNew), false);
                                    }

                                    Aspose.Email.Mapi.MailConversionOptions options = new Aspose.Email.Mapi.MailConversionOptions();
                                    options.KeepOriginalEmailAddresses = true;
                                    options.PreserveEmbeddedMessageFormat = true;
                                    options.PreserveRtfContent = true;
                                    // The converted MailMessage is appended through the writer
                                    // opened for this folder.
                                    storage.WriteMessage(msg.ToMailMessage(options));
                                }
                                // The _SEP formats get a per-message path, while the plain formats
                                // below do not.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {
                                    List<string> m_AttachmentsList = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        m_AttachmentsList = FunToSaveAttachmentForCSV(msg, strDirectory, 1);
                                    }

                                    string strMessageFolder = strDirectory + "\\Attachments_Stored";
                                    strSep = FunToReturnNameType(msg, m_FileNamingIndex, 1);
                                    strSep = string.Concat(strSep.Split(Path.GetInvalidFileNameChars())).Trim();
                                    if (strSep == "con" || strSep == "")
                                    {
                                        strSep = "Empty";
                                    }

                                    string sPath = FunToReturnAcceptedPath(strDirectory + "\\" + strSep + ".eml");
                                    funToExportInCsvSep(msg, "MSG", sPath, m_AttachmentsList, strMessageFolder);
                                }
                                // Attachments are saved only when m_BoolSaveAttachment is set, and
                                // otherwise null is passed.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("JSON") ||
                                    Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    List<string> m_AttachmentsList = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        m_AttachmentsList = FunToSaveAttachmentForCSV(msg, strDirectory, 1);
                                    }

                                    string strMessageFolder = strDirectory + "\\Attachments_Stored";
                                    funToExportInCsv(msg, "MSG", m_AttachmentsList, strMessageFolder);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Per-file errors go to WriteLog, and also to WriteLogOuter when
                            // m_BoolLogReport is set.
                            WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                        // Failed and skipped files still advance x, so the progress and the
                        // 25-item cap count them.
                        x++;
                    }
                    // This runs for every processed folder, including one with no .emlx files.
                    funToSaveCsvXlsxJson(strDirectory);

                    // Only licensed runs with lSize above 0 update the stored usage total.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion && lSize > 0)
                    {
                        try
                        {
                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lSize;
                            string fn = CForLaunchUp.m_UsedSize.ToString();
                            if (fn != "")
                            {
                                // The running total is encrypted and stored as v12 under both
                                // registry keys. Any failure is logged and does not affect the
                                // export.
                                fn = AesOperation.Encrypt(fn, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v12", fn);
                                m_CUkey.SetValue("v12", fn);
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
                    }
                    // The mailbox writer exists only if an MBOX export happened in this folder.
                    if (storage != null)
                    {
                        storage.Dispose();
                    }
                }
                // Subfolders are visited after the folder's own files, each into a directory named
                // after the last segment of its path.
                if ((tr.Nodes != null) && (tr.Nodes.Count > 0))
                {
                    foreach (System.Windows.Forms.TreeNode trNode in tr.Nodes)
                    {
                        if (m_bool)
                            break;

                        // Each child's Tag is also cast to FolderIdGetSet, and a bad Tag ends the
                        // walk for the remaining siblings through the outer catch.
                        string[] strSplitLevels = (((FolderIdGetSet)trNode.Tag).Path).Split('\\');
                        string strName = strSplitLevels[strSplitLevels.Length - 1];
                        ExportRecurseEMLXFolder(dDir + "\\" + strName, trNode);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in the folder setup or the recursion are logged here and not rethrown.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Builds the output directory for a node from m_MainPath and the node's FullPath, then
        /// passes it to ExportRecurseMSGFolder with the same node. The path parameter is not read.
        /// </summary>
        public void ExportRecursiveMSGFolder(System.Windows.Forms.TreeNode tr, string path)
		{
			try
			{
                // Colons are removed so that a drive letter becomes an ordinary folder name. For
                // example, with m_MainPath D:\Out and FullPath C:\Mail\Inbox the result is
                // D:\Out\C\Mail\Inbox.
                string strNewServerIDNew = Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                // The combined path is split on backslashes so that each segment can be trimmed of
                // surrounding spaces before it is joined again.
                string[] strPrefixNew = strNewServerIDNew.Split('\\');
                string dirN1 = null;
                foreach (string val in strPrefixNew)
                {
                    // The first segment is taken without a leading separator. Empty leading
                    // segments of a share path are kept, so its leading separators survive.
                    if (dirN1 == null)
                        dirN1 = val.Trim();
                    else
                        dirN1 = dirN1 + "\\" + val.Trim();
                }

                // The rebuilt path is passed through funToMakeDirAcceptable, and the result is the
                // directory the export writes into.
                dirN1 = funToMakeDirAcceptable(dirN1);
                // Any exception from the export is caught below, so the caller sees it only
                // through the logs.
                ExportRecurseMSGFolder(dirN1, tr);

            }
            catch (Exception ex)
            {
                // The same two-level logging as above: WriteLog always, and WriteLogOuter only
                // when m_BoolLogReport is set.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
		}
    }
}
