/*
 * Exports MSG files for one folder tree to the format named in Kernel_Email_Converter.m_Choosed.
 * ExportMSGFolderSearch takes the file list already stored on a single TreeNode.
 * ExportRecurseMSGFolder walks nodes recursively and lists *.msg files on disk for each checked
 * node. For every file, both methods load a MapiMessage with Aspose.Email and skip it unless
 * funToReturnFurtherProcess accepts it; an accepted message may have its attachments saved, then
 * goes to one per-format export routine, is appended to one MBOX writer per folder, or is passed
 * to the CSV/JSON/XLSX routines. For each folder, the shared workbook fields and "created" flags
 * are cleared first, and funToSaveCsvXlsxJson runs after the file loop. UI updates go through
 * Control.Invoke, the form field m_bool ends the work early, and in paid mode the byte total is
 * added to CForLaunchUp.m_UsedSize and stored encrypted in the registry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using Aspose.Email;
using Aspose.Cells;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Mapi;
using System.Linq;
using System.Security.Policy;
using UrlEncoding = System.Text.Encodings.Web.UrlEncoder;
using Font = System.Drawing.Font;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Text.Json;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Export_Operation : System.Windows.Forms.Form
    {

        /// <summary>
        /// Exports the files listed in the FolderIdGetSet on tr.Tag into a folder derived from
        /// tr.FullPath under Kernel_Email_Converter.m_MainPath. This method does not recurse. It
        /// does not read the disk to find files; it uses objNode.files exactly as stored.
        /// </summary>
        public void ExportMSGFolderSearch(TreeNode tr)
        {

            // The outer try covers the Tag cast and the path building, which run before the inner
            // try starts. A failure there is logged and nothing is exported for this node.
            try
            {
                FolderIdGetSet objNode;

                // tr.Tag must hold a FolderIdGetSet. Any other object raises InvalidCastException,
                // which lands in the outermost catch.
                objNode = (FolderIdGetSet)tr.Tag;

                // Colons are removed from the tree path before m_MainPath is prepended, so the
                // colon inside m_MainPath itself survives. Example: FullPath "D:\Mail\ Sub "
                // becomes "D\Mail\ Sub ", and with m_MainPath "C:\Out" the result is
                // "C:\Out\D\Mail\ Sub ".
                string strDestinationPath = tr.FullPath.Replace(":", "");
                strDestinationPath = Kernel_Email_Converter.m_MainPath + "\\" + strDestinationPath;
                string[] allfoldersDestination = strDestinationPath.Split('\\');
                string newDestination = "";

                // Rejoins the segments with backslashes after trimming each one. The example above
                // becomes "C:\Out\D\Mail\Sub". Empty segments are kept, so a doubled backslash
                // stays doubled.
                foreach (string fileName in allfoldersDestination)
                {
                    if (newDestination.Equals(""))
                        newDestination = fileName.Trim();
                    else
                        newDestination = newDestination + "\\" + fileName.Trim();
                }
                // The trimmed path is then passed through funToMakeDirAcceptable. Its result is
                // the dDir-style base that strToCreateDirectory receives below.
                newDestination = funToMakeDirAcceptable(newDestination);
                try
                {
                    // Control.Invoke runs the delegate on the thread that owns the label and waits
                    // for it to finish. That is what lets this method update the form while it
                    // runs on another thread.
                    labelMigratingFolder.Invoke(new Action(() =>
                    {
                        labelMigratingFolder.Text = tr.FullPath;
                    }));

                    labelMigratingFolder.Invoke(new Action(() =>
                    {
                        toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath);
                    }));
                    string directoryPath = "";
                    // The count comes from the stored list, not from the disk. A null files array
                    // throws here and is caught by the inner catch, so nothing is exported.
                    int iTotalFilesCount = objNode.files.Length;
                    // strToCreateDirectory receives the file count together with the cleaned path.
                    // Its return value is the folder every output of this node is written to.
                    directoryPath = strToCreateDirectory(newDestination, iTotalFilesCount);
                    // iCounter is the 1-based number of the file being handled. It is shown in the
                    // label, used as the progress bar value, and checked against the free-version
                    // limit.
                    int iCounter = 1;
                    // Running total of on-disk bytes of accepted files. It is added to
                    // CForLaunchUp.m_UsedSize once, after the loop.
                    long ulSize = 0;
                    progressBar1.Invoke(new Action(() =>
                    {
                        // With Maximum equal to the file count and Value going from 1 up to that
                        // count, the bar stays in range. An empty list never enters the loop, so
                        // Value is never set.
                        progressBar1.Maximum = iTotalFilesCount;
                    }));
                    // The MBOX writer is opened lazily on the first message that reaches the MBOX
                    // branch. A folder with no such message creates no MBOX file.
                    MboxrdStorageWriter targetOstFileMbox = null;

                    // These flags and workbook fields are shared with the CSV/JSON/XLSX routines.
                    // They are cleared before any file is handled, so this folder's tabular output
                    // starts empty and is saved by funToSaveCsvXlsxJson after the loop.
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
                    foreach (string strFileName in objNode.files)
                    {

                        try
                        {
                            // funToVerifyLongPath runs before the stop check. Its result is the
                            // path used both for FileInfo and, through funToReturnLongPathValid,
                            // for loading.
                            string strFileNameLongPathValid = funToVerifyLongPath(strFileName);
                            // m_bool is the stop request checked before each file. Breaking here
                            // still runs the code after the loop: tabular save, size update and
                            // MBOX dispose.
                            if (m_bool)
                            {
                                break;
                            }
                            // In free or expired mode the loop ends when iCounter passes 25, so at
                            // most 25 files are attempted. Skipped and failed files count toward
                            // those 25, because iCounter advances for every file.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (iCounter > 25)
                                {
                                    break;
                                }

                            }

                            // UI update failures are swallowed on purpose here, so a progress
                            // error never stops the export of the current file.
                            try
                            {
                                progressBar1.Invoke(new Action(() =>
                                {
                                    progressBar1.Value = iCounter;
                                }));
                                label1.Invoke(new Action(() =>
                                {
                                    label1.Text = "Exporting item No.- " + iCounter.ToString() + " of " + iTotalFilesCount.ToString();
                                }));
                            }
                            catch (Exception)
                            {
                            }


                            string[] pathArrays = strFileNameLongPathValid.Split('\\');
                            string strDestinationSubPath = "";
                            // PreserveTnefAttachments is set on the load options here. The
                            // recursive method loads with default MsgLoadOptions.
                            MsgLoadOptions opts = new MsgLoadOptions();
                            opts.PreserveTnefAttachments = true;

                            // Load MSG file into MapiMessage object
                            Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(strFileNameLongPathValid), opts);
                            // Files rejected by funToReturnFurtherProcess are skipped without
                            // output or size. They still advance iCounter and the progress bar.
                            if (funToReturnFurtherProcess(message))
                            {
                                FileInfo fi = new FileInfo(strFileNameLongPathValid);
                                // Size is taken from the source file on disk, not from the output
                                // written. It is only counted for accepted messages.
                                ulSize = ulSize + (int)fi.Length;



                                // Each format branch is a separate if on m_Choosed. Because the
                                // values compared are distinct strings, at most one branch runs
                                // per message; if m_Choosed matches none, the message is loaded
                                // but nothing is written.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {


                                    //***********Attachment***********

                                    if (m_BoolSaveAttachment)
                                    {
                                        // Attachments are written to the same directoryPath before
                                        // the message file itself. The counter type argument is 1
                                        // at every call in this file.
                                        FunToSaveAttachment(message, directoryPath, 1/* counter type*/);
                                    }

                                    //* Save Attachments as PDF*
                                    if (m_BoolAttachmentAsPDF)
                                    {
                                        // Besides the raw attachments, PDF export can also write
                                        // PDF renderings of them through the static helper on
                                        // Export_Operation_Selected.
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(message, directoryPath, 1);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    // Splitting on every invalid file-name character and
                                    // concatenating the parts deletes those characters. Example:
                                    // "Re: Q3/plan?" becomes "Re Q3plan".
                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    // CON is a reserved device name on Windows, and an empty name
                                    // would leave only the extension. Both become "Empty"; only
                                    // the exact lowercase text "con" is matched.
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    // FunToReturnAcceptedPath gets the full target path including
                                    // the extension. The value it returns is what funToExportInPDF
                                    // writes to.
                                    string strNewPathForPDF = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".pdf");

                                    funToExportInPDF(message, "MSG", strNewPathForPDF);

                                }
                                

                                // * New MSG Each Email In .DOC *
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        Aspose.Email.Mapi.MailConversionOptions opts2;
                                        opts2 = new Aspose.Email.Mapi.MailConversionOptions();
                                        opts2.KeepOriginalEmailAddresses = true;
                                        opts2.PreserveEmbeddedMessageFormat = true;
                                        opts2.PreserveRtfContent = true;
                                        //**************
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }

                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".doc");

                                    // The second argument "MSG" tells the shared export routine
                                    // that the source is an MSG file. All calls in this file pass
                                    // it.
                                    funToExportInDOC(message, "MSG", strNewPathForPST);

                                }


                                // * New MSG Each Email In .HTML *
                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        Aspose.Email.Mapi.MailConversionOptions opts2;
                                        opts2 = new Aspose.Email.Mapi.MailConversionOptions();
                                        opts2.KeepOriginalEmailAddresses = true;
                                        opts2.PreserveEmbeddedMessageFormat = true;
                                        opts2.PreserveRtfContent = true;
                                        //**************
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".html");

                                    funToExportInHTML(message, "MSG", strNewPathForPST);

                                }


                                // MHT output writes one ".mht" file per accepted message.
                                // Attachments are saved beforehand when m_BoolSaveAttachment is
                                // set.
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        Aspose.Email.Mapi.MailConversionOptions opts2;
                                        opts2 = new Aspose.Email.Mapi.MailConversionOptions();
                                        opts2.KeepOriginalEmailAddresses = true;
                                        opts2.PreserveEmbeddedMessageFormat = true;
                                        opts2.PreserveRtfContent = true;
                                        //**************
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".mht");

                                    funToExportInMHT(message, "MSG", strNewPathForPST);
                                }


                                // * New MSG Each Email In .EML *
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }

                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".eml");

                                    funToExportInEML(message, "MSG", strNewPathForPST);


                                }

                                // * New MSG Each Email In .MSG *
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".msg");

                                    funToExportInMSG(message, "MSG", strNewPathForPST);

                                }


                                // * Only Coustmized MSG Each Email In .DOCX *
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".docx");

                                    funToExportInDOCX(message, "MSG", strNewPathForPST);
                                }

                                // * New MSG Each Email In .MBOX *
                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                {
                                    // The writer is created once per call and reused for every
                                    // later message of this folder. It is disposed after the loop.
                                    if (targetOstFileMbox == null)
                                    {
                                        string strMbox = "";
                                        if (!m_BoolExclude)
                                            strMbox = ".mbox";
                                        // The MBOX file is named after the folder, not the
                                        // message. Example: objNode.Path "C:\PST\Inbox.old" gives
                                        // "Inbox", so the target is directoryPath + "\Inbox.mbox",
                                        // or "\Inbox" with no extension when m_BoolExclude is set.
                                        targetOstFileMbox = new MboxrdStorageWriter(FunToReturnAcceptedPath(directoryPath + "\\" + System.IO.Path.GetFileNameWithoutExtension(objNode.Path) + strMbox), false);
                                    }

                                    // MboxrdStorageWriter takes a MailMessage, so the MapiMessage
                                    // is converted first. These options keep the original
                                    // addresses, the embedded message format and the RTF content.
                                    // No separate attachment save happens in this branch.
                                    Aspose.Email.Mapi.MailConversionOptions opts2;
                                    opts2 = new Aspose.Email.Mapi.MailConversionOptions();
                                    opts2.KeepOriginalEmailAddresses = true;
                                    opts2.PreserveEmbeddedMessageFormat = true;
                                    opts2.PreserveRtfContent = true;
                                    targetOstFileMbox.WriteMessage(message.ToMailMessage(opts2));

                                }

                                // * New MSG Each Email In .CSV *
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {
                                    List<string> attachmentNames = null;
                                    if (m_BoolSaveAttachment)
                                    {
                                        // attachmentNames stays null when attachments are not
                                        // saved. The routine receives null in that case.
                                        attachmentNames = FunToSaveAttachmentForCSV(message, directoryPath, 1/*counter type*/);
                                    }
                                    // The attachment folder path is always passed, whether or not
                                    // attachments were actually saved into it.
                                    string attachmentFolder = directoryPath + "\\Attachments_Stored";

                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".eml");

                                    funToExportInCsvSep(message, "MSG", strNewPathForPST, attachmentNames, attachmentFolder);

                                }


                                // The plain CSV, JSON and XLSX choices pass no per-message path.
                                // After the loop, funToSaveCsvXlsxJson is called with
                                // directoryPath.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    List<string> attachmentNames = null;
                                    if (m_BoolSaveAttachment)
                                    {
                                        attachmentNames = FunToSaveAttachmentForCSV(message, directoryPath, 1/*counter type*/);
                                    }
                                    string attachmentFolder = directoryPath + "\\Attachments_Stored";
                                    funToExportInCsv(message, "MSG", attachmentNames, attachmentFolder);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing file is logged with its stack trace, and the loop moves to
                            // the next file. WriteLogOuter gets only the message, and only when
                            // m_BoolLogReport is set.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }


                        // iCounter advances after success, skip or exception alike. This keeps the
                        // progress bar and the free-version limit counting every file reached.
                        iCounter++;
                    }
                    // Runs after every loop end, including a stop request or the 25-file limit,
                    // and whatever format was chosen.
                    funToSaveCsvXlsxJson(directoryPath);

                    // Usage is only recorded in paid, unexpired mode and only when some bytes were
                    // counted.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion && ulSize > 0)
                    {
                        try
                        {
                            // m_UsedSize is a static running total across folders and calls.
                            // Example: 1000000 plus this folder's 250000 gives 1250000, which
                            // becomes the string "1250000" before encryption.
                            CForLaunchUp.m_UsedSize += ulSize;
                            string strSizeEncrypted = CForLaunchUp.m_UsedSize.ToString();

                            if (strSizeEncrypted != "")
                            {
                                // The total is encrypted with AesOperation.Encrypt using funToIV()
                                // and funToAESKEY(). The same ciphertext is then written under the
                                // value name "v12" on both m_LMkey and m_CUkey.
                                strSizeEncrypted = AesOperation.Encrypt(strSizeEncrypted, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v12", strSizeEncrypted);
                                m_CUkey.SetValue("v12", strSizeEncrypted);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A registry or encryption failure is logged only. The files already
                            // exported stay as they are.
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }

                    }

                    // Dispose closes the MBOX file after all messages have been appended. It is
                    // skipped when no message reached the MBOX branch.
                    if (targetOstFileMbox != null)
                    {
                        targetOstFileMbox.Dispose();
                    }

                }
                catch (Exception ex)
                {
                    // This catch handles failures outside the per-file try, such as a null files
                    // list or a failing strToCreateDirectory.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging in the outermost catch uses the same two-level scheme as the inner
                // catches.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

   



        /// <summary>
        /// Exports the MSG files in tr's folder into dDir when tr is checked, then calls itself for
        /// every child node with dDir extended by the child's last path segment. The output tree
        /// therefore mirrors the selected source tree.
        /// </summary>
        public void ExportRecurseMSGFolder(string dDir, TreeNode tr)
        {
            try
            {
                // Only StateImageIndex 1 or 2 exports this node's own files. Children are visited
                // below in every case, so a node with this check failing can still have exported
                // descendants.
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    FolderIdGetSet objSubNode;

                    // The Tag must be a FolderIdGetSet; its Path is the source folder on disk. A
                    // cast failure is caught by the catch at the end and also skips the children.
                    objSubNode = (FolderIdGetSet)tr.Tag;

                    // Unlike ExportMSGFolderSearch, the label shows the disk path rather than the
                    // tree path.
                    labelMigratingFolder.Invoke(new Action(() =>
                    {
                        labelMigratingFolder.Text = objSubNode.Path;
                    }));

                    labelMigratingFolder.Invoke(new Action(() =>
                    {
                        toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path);
                    }));
                    string directoryPath = "";
                    string filter = "*.msg";
                    // funToVerifyLongPath prepares the folder path before the first listing
                    // attempt.
                    string sDir = funToVerifyLongPath(objSubNode.Path);
                    string[] fileNames = null;
                    try
                    {
                        // The first attempt lists with the path as given. If it throws, a
                        // long-path prefix is added and the listing is tried once more.
                        fileNames = Directory.GetFiles(sDir, filter);
                    }
                    catch (Exception)
                    {
                        // A UNC path gets the extended UNC prefix. Example: "\\server\share\mail"
                        // becomes "\\?\UNC\server\share\mail", since TrimStart removes every
                        // leading backslash.
                        if (sDir.StartsWith(@"\\") && !sDir.StartsWith(@"\\?\"))
                        {
                            sDir = sDir.TrimStart(new char[] { '\\' });
                            sDir = @"\\?\UNC\" + sDir;
                        }
                        // A drive path gets the plain extended prefix. Example: "C:\Mail" becomes
                        // "\\?\C:\Mail". A path just given the UNC prefix already starts with
                        // "\\?\" and is left alone.
                        if (sDir.Contains(":") && !sDir.StartsWith(@"\\?\"))
                        {
                            sDir = @"\\?\" + sDir;
                        }
                        // If the retry also throws, the exception reaches the catch at the end,
                        // and both this node's files and all its children are skipped.
                        fileNames = Directory.GetFiles(sDir, filter);
                    }
                    int iTotalFilesCount = fileNames.Length;
                    // The folder created from dDir holds every output of this node. Child nodes
                    // get their own folders below it through the recursive call.
                    directoryPath = strToCreateDirectory(dDir, iTotalFilesCount);
                    int iCounter = 1;
                    long ulSize = 0;
                    progressBar1.Invoke(new Action(() =>
                    {
                        progressBar1.Maximum = iTotalFilesCount;
                    }));
                    MboxrdStorageWriter targetOstFileMbox = null;

                    // The shared tabular state is reset per node. This is safe for the parent
                    // because its data was already saved by funToSaveCsvXlsxJson before the
                    // recursion starts.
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
                    foreach (string strFileName in fileNames)
                    {

                        try
                        {
                            string strFileNameLongPathValid = funToVerifyLongPath(strFileName);
                            if (m_bool)
                            {
                                break;
                            }
                            // The free-version limit applies per node, so each checked folder can
                            // export up to 25 files.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (iCounter > 25)
                                {
                                    break;
                                }

                            }
                            else
                            {
                                // In paid mode, size is counted for each file reached, before
                                // loading. Files later rejected by funToReturnFurtherProcess or
                                // failing to load are included, which differs from
                                // ExportMSGFolderSearch.
                                FileInfo fi = new FileInfo(strFileNameLongPathValid);
                                ulSize = ulSize + (int)fi.Length;
                            }



                            try
                            {
                                progressBar1.Invoke(new Action(() =>
                                {
                                    progressBar1.Value = iCounter;
                                }));
                                label1.Invoke(new Action(() =>
                                {
                                    label1.Text = "Exporting item No.- " + iCounter.ToString() + " of " + iTotalFilesCount.ToString();
                                }));
                            }
                            catch (Exception)
                            {
                            }


                            string[] pathArrays = strFileNameLongPathValid.Split('\\');
                            string strDestinationSubPath = "";

                            // Default load options here; no TNEF setting is made, unlike in
                            // ExportMSGFolderSearch.
                            MsgLoadOptions opts = new MsgLoadOptions();
                            // Load MSG file into MapiMessage object
                            Aspose.Email.Mapi.MapiMessage message = Aspose.Email.Mapi.MapiMessage.Load(funToReturnLongPathValid(strFileNameLongPathValid), opts);
                            // The same acceptance check gates all format branches below. Rejected
                            // files still advance iCounter.
                            if (funToReturnFurtherProcess(message))
                            {


                                // The format dispatch repeats ExportMSGFolderSearch branch for
                                // branch, writing into this node's directoryPath.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    //***********Attachment***********

                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/* counter type*/);
                                    }

                                    //* Save Attachments as PDF*
                                    if (m_BoolAttachmentAsPDF)
                                    {
                                        // PDF renderings of attachments go through the same static
                                        // helper used in ExportMSGFolderSearch.
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(message, directoryPath, 1);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    // Same reserved-name and empty-name rule as in
                                    // ExportMSGFolderSearch: "con" or an empty name becomes
                                    // "Empty".
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPDF = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".pdf");

                                    funToExportInPDF(message, "MSG", strNewPathForPDF);


                                }

                                // * New MSG Each Email In .DOC *
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }

                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".doc");

                                    // Writes the DOC file after the optional attachment save.
                                    funToExportInDOC(message, "MSG", strNewPathForPST);

                                }


                                // * New MSG Each Email In .HTML *
                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        Aspose.Email.Mapi.MailConversionOptions opts2;
                                        opts2 = new Aspose.Email.Mapi.MailConversionOptions();
                                        opts2.KeepOriginalEmailAddresses = true;
                                        opts2.PreserveEmbeddedMessageFormat = true;
                                        opts2.PreserveRtfContent = true;
                                        //**************
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }

                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".html");

                                    // Writes the HTML file to the path checked through
                                    // FunToReturnAcceptedPath.
                                    funToExportInHTML(message, "MSG", strNewPathForPST);

                                }


                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        Aspose.Email.Mapi.MailConversionOptions opts2;
                                        opts2 = new Aspose.Email.Mapi.MailConversionOptions();
                                        opts2.KeepOriginalEmailAddresses = true;
                                        opts2.PreserveEmbeddedMessageFormat = true;
                                        opts2.PreserveRtfContent = true;
                                        //**************
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".mht");

                                    // Writes the MHT file for this message.
                                    funToExportInMHT(message, "MSG", strNewPathForPST);
                                }


                                // * New MSG Each Email In .EML *
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".eml");

                                    // Writes the EML file for this message.
                                    funToExportInEML(message, "MSG", strNewPathForPST);

                                }





                                // * New MSG Each Email In .MSG *
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".msg");

                                    // Writes a new MSG file named by FunToReturnNameType.
                                    funToExportInMSG(message, "MSG", strNewPathForPST);

                                }


                                // * Only Coustmized MSG Each Email In .DOCX *
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment)
                                    {
                                        FunToSaveAttachment(message, directoryPath, 1/*counter type*/);
                                    }
                                    //**************
                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".docx");

                                    // Writes the DOCX file for this message.
                                    funToExportInDOCX(message, "MSG", strNewPathForPST);
                                }

                                // * New MSG Each Email In .MBOX *
                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                {
                                    // Each node opens its own MBOX writer, named after the last
                                    // part of objSubNode.Path, so every exported folder gets its
                                    // own MBOX file.
                                    if (targetOstFileMbox == null)
                                    {
                                        string strMbox = "";
                                        if (!m_BoolExclude)
                                            strMbox = ".mbox";
                                        targetOstFileMbox = new MboxrdStorageWriter(FunToReturnAcceptedPath(directoryPath + "\\" + System.IO.Path.GetFileNameWithoutExtension(objSubNode.Path) + strMbox), false);

                                    }
                                    // Here the conversion to MailMessage uses default
                                    // MailConversionOptions, without the three flags set in
                                    // ExportMSGFolderSearch.
                                    Aspose.Email.Mapi.MailConversionOptions opts2;
                                    opts2 = new Aspose.Email.Mapi.MailConversionOptions();
                                    targetOstFileMbox.WriteMessage(message.ToMailMessage(opts2));

                                }


                                // * New MSG Each Email In .CSV *
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {
                                    List<string> attachmentNames = null;
                                    if (m_BoolSaveAttachment)
                                    {
                                        attachmentNames = FunToSaveAttachmentForCSV(message, directoryPath, 1/*counter type*/);
                                    }
                                    string attachmentFolder = directoryPath + "\\Attachments_Stored";

                                    strDestinationSubPath = FunToReturnNameType(message, m_FileNamingIndex, 1);


                                    strDestinationSubPath = String.Concat(strDestinationSubPath.Split(Path.GetInvalidFileNameChars()));
                                    strDestinationSubPath = strDestinationSubPath.Trim();
                                    if (strDestinationSubPath == "con" || strDestinationSubPath == "")
                                    {
                                        strDestinationSubPath = "Empty";
                                    }
                                    string strNewPathForPST = FunToReturnAcceptedPath(directoryPath + "\\" + strDestinationSubPath + ".eml");

                                    // The cleaned ".eml" path and the attachment details are
                                    // passed to funToExportInCsvSep, as in ExportMSGFolderSearch.
                                    funToExportInCsvSep(message, "MSG", strNewPathForPST, attachmentNames, attachmentFolder);

                                }




                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    List<string> attachmentNames = null;
                                    if (m_BoolSaveAttachment)
                                    {
                                        attachmentNames = FunToSaveAttachmentForCSV(message, directoryPath, 1/*counter type*/);
                                    }
                                    string attachmentFolder = directoryPath + "\\Attachments_Stored";

                                    // No per-message path is passed. The folder-level save follows
                                    // after the loop.
                                    funToExportInCsv(message, "MSG", attachmentNames, attachmentFolder);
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


                        // Counting every reached file keeps the 1-based label and progress value
                        // aligned with the position in fileNames.
                        iCounter++;
                    }
                    // The save happens before any child is visited, so the per-node reset in a
                    // child cannot clear this node's rows.
                    funToSaveCsvXlsxJson(directoryPath);
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion && ulSize > 0)
                    {
                        try
                        {
                            // Usage for each node is added and written to the registry separately,
                            // so a tree of several folders updates "v12" once per exported node.
                            CForLaunchUp.m_UsedSize += ulSize;
                            string strSizeEncrypted = CForLaunchUp.m_UsedSize.ToString();

                            if (strSizeEncrypted != "")
                            {
                                strSizeEncrypted = AesOperation.Encrypt(strSizeEncrypted, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v12", strSizeEncrypted);
                                m_CUkey.SetValue("v12", strSizeEncrypted);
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
                    // This node's MBOX is closed before the recursion below, so at most one writer
                    // from this method is open while a child is exported.
                    if (targetOstFileMbox != null)
                    {
                        targetOstFileMbox.Dispose();
                    }

                }
                // Children are visited even when this node was not exported, and in the order of
                // tr.Nodes.
                if (tr.Nodes != null && tr.Nodes.Count > 0)
                {
                    foreach (TreeNode tn in tr.Nodes)
                    {
                        // A stop request also ends the walk over siblings. Each child checks
                        // m_bool again in its own file loop.
                        if (m_bool)
                        {
                            break;
                        }

                        // Only the last segment of the child's disk path is appended. Example:
                        // child Path "C:\Mail\Inbox\Work" with dDir "Out\Inbox" gives
                        // "Out\Inbox\Work".
                        string[] cute = ((FolderIdGetSet)tn.Tag).Path.Split('\\');
                        string cute3 = cute[cute.Length - 1];
                        // Recursion depth follows the tree depth. A failure inside a child is
                        // caught by that child's own catch, so the remaining siblings are still
                        // exported.
                        ExportRecurseMSGFolder(dDir + "\\" + cute3, tn);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches a failing folder listing, a bad Tag cast or other errors outside the
                // per-file try. The rest of this node's subtree is abandoned, but the caller's
                // loop continues.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }



        
    }
}
