/*
 * Exports messages from an Outlook storage file, opened through Aspose.Email's PersonalStorage and
 * kept in m_PS, into the format code held in Kernel_Email_Converter.m_Choosed. The formats are one
 * file per message (PDF, DOC, DOCX, HTML, MHT, EML, MSG), per-message CSV/JSON/XLSX output, or
 * combined CSV/JSON/XLSX output. ExportRecursivePST opens the store from a path, picks a starting
 * folder from the selected tree node and passes it to ExportRecursePST. FunToExportPstMIC and
 * FunToExportPstMID each export one batch of messages, given either as MessageInfo entries or as
 * entry id strings, and need m_PS to be open before they are called. Both batch methods share the
 * progress controls, the m_bool stop flag, the workbook fields and the logging switches, and they
 * clear the workbook fields at the start of each batch.
 */
using Aspose.Cells;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
namespace RenbeRix
{
    //------------ Export PST Section -------------\\
    public partial class Export_Operation : Form
    {
        #region Methods

        #region FunToExportPstMIC

        /// <summary>
        /// Exports one batch of messages described by MessageInfo entries from the open store into
        /// a folder derived from strPath. It counts the items, creates the folder, resets the
        /// shared workbook state, then exports each message in order. After the loop it saves the
        /// workbooks and, when recursive is false, closes the store.
        /// </summary>
        public void FunToExportPstMIC(string strPath, FolderIdGetSet objSubNode, FolderIdGetSet objGS, MessageInfoCollection msgColl, bool recursive)
        {
            Int32 iTotal;
            try
            {
                iTotal = 0;

                // A null collection and an empty one both give iTotal 0. The folder is still
                // requested below with that count, but the loop, the workbook save and the store
                // disposal are all skipped, so m_PS stays open in that case even when recursive is
                // false.
                if ((null == msgColl) || (0 == msgColl.Count))
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = msgColl.Count;
                }

                string m_strNewFullPath = "";
                // The folder is created before the count is checked, and the returned path is the
                // base for every exported file and for the Attachments_Stored subfolder.
                m_strNewFullPath = strToCreateDirectory(strPath, iTotal);

                if (null != msgColl && 0 < iTotal)
                {
                    // Invoke runs the assignment on the thread that owns the control, so this
                    // method can be called from a worker thread.
                    progressBar1.Invoke(new Action(() =>
                    {
                        this.progressBar1.Maximum = iTotal;
                    }));
                    #region INIT Variables
                    // The created flags and per-type workbook fields are shared with the
                    // CSV/JSON/XLSX helpers. Clearing them here means the save after the loop does
                    // not reuse a workbook object left over from an earlier batch.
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
                    #endregion
                    string FN = "";
                    // The index runs from 0 to iTotal - 1 and addresses msgColl directly, so the
                    // export order follows the collection order.
                    for (int i = 0; iTotal > i; i++)
                    {
                        try
                        {
                            // m_bool is checked before each item. When it is true the loop stops,
                            // leaving later items unexported, but the workbook save and the store
                            // disposal after the loop still run.
                            if (m_bool == true)
                            {
                                break;
                            }


                            #region Updating User
                            // A failure while updating the progress controls is swallowed, so a
                            // display problem never causes the message itself to be skipped.
                            try
                            {
                                // Invoke waits until the UI thread has run the lambda, so the
                                // captured loop variable still holds the current index. With 3
                                // items, the first pass shows Value 0 and the label "1 of 3", and
                                // the last pass shows Value 2, so the bar never reaches Maximum
                                // inside the loop.
                                progressBar1.Invoke(new Action(() =>
                                {
                                    this.progressBar1.Value = i;
                                }));

                                label1.Invoke(new Action(() =>
                                {

                                    this.label1.Text = "Exporting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString();

                                }));
                            }
                            catch (Exception) { }
                            #endregion

                            MessageInfo msgInfo = msgColl[i];
                            // Loads the full MapiMessage for this entry from m_PS, which must
                            // already be open. A failure here is caught below and the batch moves
                            // on to the next item.
                            Aspose.Email.Mapi.MapiMessage m_mapMsg = m_PS.ExtractMessage(msgInfo);
                            // Messages for which funToReturnFurtherProcess returns false are
                            // skipped without any export or log entry.
                            if (funToReturnFurtherProcess(m_mapMsg))
                            {

                                #region- EXPORT in PDF -
                                // Each block compares m_Choosed with one exact, case-sensitive
                                // code. The codes are distinct, so at most one block runs per
                                // message; an unknown code exports nothing.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    // When attachment saving is on, attachments are written to the
                                    // output folder before the message file itself.
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    // Only the PDF branch has this extra step, which also renders
                                    // attachments as PDF through the static helper on
                                    // Export_Operation_Selected.
                                    if (m_BoolAttachmentAsPDF == true)
                                    {
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(m_mapMsg, m_strNewFullPath, 1);
                                    }

                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    // "con" is a reserved Windows device name, and a name left
                                    // empty after stripping cannot be used either, so both become
                                    // "Empty". Only the exact lowercase "con" is matched.
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    // The candidate path, built from the folder, the cleaned name
                                    // and the extension, goes through FunToReturnAcceptedPath, and
                                    // its result is the path the exporter writes to.
                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".pdf"));
                                    funToExportInPDF(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion

                                #region- EXPORT in DOC -

                                // The DOC, DOCX, HTML, MHT, EML and MSG branches repeat the PDF
                                // steps without the attachment-to-PDF step and differ only in
                                // extension and exporter. A change to naming therefore has to be
                                // made in every branch here and in FunToExportPstMID.
                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".doc"));
                                    funToExportInDOC(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion
                                
                                #region- EXPORT in DOCX -
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".docx"));
                                    funToExportInDOCX(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion

                                #region- EXPORT in HTML -
                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".html"));
                                    funToExportInHTML(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion

                                #region- EXPORT in MHT -
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".mht"));
                                    funToExportInMHT(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion

                                #region- EXPORT in EML -
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }

                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".eml"));
                                    funToExportInEML(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion
                                #region- EXPORT in CSV,JSON,XLSX -

                                // The _SEP codes produce output per message. When saving is on,
                                // attachments go through FunToSaveAttachmentForCSV, whose returned
                                // list is passed on; otherwise AttachedFL stays null.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {

                                    List<string> AttachedFL = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        AttachedFL = FunToSaveAttachmentForCSV(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    // This attachment folder path is built even when attachment
                                    // saving is off, so the exporter always receives a folder
                                    // argument.
                                    string m_DirToSaveAttachment_CSV = m_strNewFullPath + "\\" + "Attachments_Stored";



                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    // The per-message target is built with an .eml extension and
                                    // handed to funToExportInCsvSep together with the attachment
                                    // list and folder.
                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".eml"));
                                    funToExportInCsvSep(m_mapMsg, "MSG", m_FullPath, AttachedFL, m_DirToSaveAttachment_CSV);

                                }
                                //whole CSV File
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    // For the combined codes, no per-message file name is built.
                                    // funToExportInCsv gets only the message, the attachment list
                                    // and the folder, and the output folder reaches this output
                                    // through funToSaveCsvXlsxJson after the loop.
                                    List<string> AttachedFL = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        AttachedFL = FunToSaveAttachmentForCSV(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    string DirToSaveAttachment = m_strNewFullPath + "\\" + "Attachments_Stored";
                                    funToExportInCsv(m_mapMsg, "MSG", AttachedFL, DirToSaveAttachment);
                                }
                                #endregion

                                #region- EXPORT in MSG -
                                // The MSG branch uses the same naming steps with the .msg
                                // extension.
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }

                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".msg"));
                                    funToExportInMSG(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion
                                
                            }
                        }
                        catch (Exception EEException)
                        {
                            #region store log in file
                            // The per-item handler writes a detailed entry with the stack trace
                            // and then lets the loop continue, so one failing message does not
                            // stop the batch.
                            WriteLog(System.DateTime.Now + "___" + EEException.Message + "\n" + EEException.StackTrace + "\n______________________________________\n\n\n");
                            #endregion

                            #region Structuring the user layout
                            // The shorter entry without the stack trace is written only when
                            // m_BoolLogReport is on.
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(System.DateTime.Now + "___" + EEException.Message + "\n" + "______________________________________" + "\n");
                            }
                            #endregion
                        }
                    }

                    #region Save All Excel Files
                    // Runs after the loop ends normally or through m_bool, whatever format code is
                    // selected.
                    funToSaveCsvXlsxJson(m_strNewFullPath);
                    #endregion

                    #region-Dispose PST file
                    // With recursive false, the batch closes the shared store and clears m_PS, so
                    // any later export needs the store to be opened again. With recursive true,
                    // m_PS is left open for the caller.
                    if (!recursive)
                    {
                        m_PS.Dispose();
                        m_PS = null;
                    }
                    #endregion
                }
            }
            catch (Exception EEException)
            {
                #region store log in file
                // Catches failures outside the per-item handler, such as folder creation, setting
                // Maximum, the final save or the disposal. The batch then ends, and if the failure
                // happens before the disposal, m_PS is left open.
                WriteLog(System.DateTime.Now + "___" + EEException.Message + "\n" + EEException.StackTrace + "\n______________________________________\n\n\n");
                #endregion

                #region Structuring the user layout
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now + "___" + EEException.Message + "\n" + "______________________________________" + "\n");
                }
                #endregion
            }
        }

        #endregion

        #region FunToExportPstMID

        /// <summary>
        /// Same batch pipeline as FunToExportPstMIC, except that messages are identified by entry
        /// id strings and loaded with the string overload of ExtractMessage.
        /// </summary>
        public void FunToExportPstMID(string strPath, FolderIdGetSet objSubNode, FolderIdGetSet objGS, IList<string> msgIdes, bool recursive)
        {
            Int32 iTotal;
            try
            {
                iTotal = 0;

                // As in the MessageInfo variant, a null or empty list gives iTotal 0 and skips the
                // loop, the save and the disposal.
                if ((null == msgIdes) || (0 == msgIdes.Count))
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = msgIdes.Count;
                }

                string m_strNewFullPath = "";
                m_strNewFullPath = strToCreateDirectory(strPath, iTotal);

                if (null != msgIdes && 0 < iTotal)
                {
                    progressBar1.Invoke(new Action(() =>
                    {
                        this.progressBar1.Maximum = iTotal;
                    }));
                    #region INIT Variables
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
                    #endregion
                    var msgIdsList = (IList<string>)msgIdes;
                    string FN = "";
                    for (int i = 0; iTotal > i; i++)
                    {
                        try
                        {
                            // The stop flag is tested before each id, with the same effect as in
                            // the MessageInfo variant: the save and disposal below still run.
                            if (m_bool == true)
                            {
                                break;
                            }


                            #region Updating User
                            try
                            {

                                // Synchronous Invoke keeps the captured index current, and the bar
                                // value stays one behind the number shown in the label.
                                progressBar1.Invoke(new Action(() =>
                                {
                                    this.progressBar1.Value = i;
                                }));

                                label1.Invoke(new Action(() =>
                                {
                                    this.label1.Text = "Exporting item No.- " + (i + 1).ToString() + " of " + iTotal.ToString();
                                }));
                            }
                            catch (Exception) { }
                            #endregion

                            // Each id is looked up in the open store. An id that cannot be
                            // extracted throws, and the item is logged and skipped by the handler
                            // below.
                            Aspose.Email.Mapi.MapiMessage m_mapMsg = m_PS.ExtractMessage(msgIdsList[i]);
                            // False from funToReturnFurtherProcess skips this message silently.
                            if (funToReturnFurtherProcess(m_mapMsg))
                            {

                                #region- EXPORT in PDF -
                                // The format blocks below match the MessageInfo variant one for
                                // one and must be kept in step with it.
                                if (Kernel_Email_Converter.m_Choosed == "PDF")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    if (m_BoolAttachmentAsPDF == true)
                                    {
                                        // As in the other variant, attachment-to-PDF conversion
                                        // exists only for the PDF code.
                                        Export_Operation_Selected.FunToSaveAttachmentAsPDF(m_mapMsg, m_strNewFullPath, 1);
                                    }

                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    // Invalid file-name characters are removed, then the name is
                                    // trimmed, so a subject made only of such characters becomes
                                    // empty and is renamed "Empty" next.
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".pdf"));
                                    funToExportInPDF(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion

                                #region- EXPORT in DOC -

                                if (Kernel_Email_Converter.m_Choosed == "DOC")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".doc"));
                                    funToExportInDOC(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion
                                
                                #region- EXPORT in DOCX -
                                if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".docx"));
                                    funToExportInDOCX(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion
                                
                                #region- EXPORT in HTML -
                                if (Kernel_Email_Converter.m_Choosed == "HTML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".html"));
                                    funToExportInHTML(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion

                                #region- EXPORT in MHT -
                                if (Kernel_Email_Converter.m_Choosed == "MHT")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".mht"));
                                    funToExportInMHT(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion

                                #region- EXPORT in EML -
                                if (Kernel_Email_Converter.m_Choosed == "EML")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }

                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".eml"));
                                    funToExportInEML(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion
                                #region- EXPORT in CSV,JSON,XLSX -

                                // The per-message CSV/JSON/XLSX codes pass the list of saved
                                // attachment files, or null when saving is off, to the exporter.
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                {

                                    List<string> AttachedFL = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        AttachedFL = FunToSaveAttachmentForCSV(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    string m_DirToSaveAttachment_CSV = m_strNewFullPath + "\\" + "Attachments_Stored";



                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    // As in the MessageInfo variant, this per-message target
                                    // carries an .eml extension.
                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".eml"));
                                    funToExportInCsvSep(m_mapMsg, "MSG", m_FullPath, AttachedFL, m_DirToSaveAttachment_CSV);

                                }
                                //whole CSV File
                                if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                {
                                    // The combined-output codes build no per-message path.
                                    List<string> AttachedFL = null;
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        AttachedFL = FunToSaveAttachmentForCSV(m_mapMsg, m_strNewFullPath, 1);
                                    }
                                    string DirToSaveAttachment = m_strNewFullPath + "\\" + "Attachments_Stored";
                                    funToExportInCsv(m_mapMsg, "MSG", AttachedFL, DirToSaveAttachment);
                                }
                                #endregion

                                #region- EXPORT in MSG -
                                if (Kernel_Email_Converter.m_Choosed == "MSG")
                                {
                                    if (m_BoolSaveAttachment == true)
                                    {
                                        FunToSaveAttachment(m_mapMsg, m_strNewFullPath, 1);
                                    }

                                    FN = FunToReturnNameType(m_mapMsg, m_FileNamingIndex, 1);
                                    FN = string.Concat(FN.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();
                                    if (FN == "con" || FN == "")
                                    {
                                        FN = "Empty";
                                    }

                                    string m_FullPath = FunToReturnAcceptedPath((m_strNewFullPath + "\\" + FN + ".msg"));
                                    funToExportInMSG(m_mapMsg, "MSG", m_FullPath);
                                }
                                #endregion
                                
                            }
                        }
                        catch (Exception EEException)
                        {
                            #region store log in file
                            // A failing id is logged in detail, and the loop then goes on to the
                            // next id.
                            WriteLog(System.DateTime.Now + "___" + EEException.Message + "\n" + EEException.StackTrace + "\n______________________________________\n\n\n");
                            #endregion

                            #region Structuring the user layout
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(System.DateTime.Now + "___" + EEException.Message + "\n" + "______________________________________" + "\n");
                            }
                            #endregion
                        }
                    }

                    #region Save All Excel Files
                    // Workbooks are saved into the batch folder after the loop, including after an
                    // early stop.
                    funToSaveCsvXlsxJson(m_strNewFullPath);
                    #endregion

                    #region-Dispose PST file
                    // Disposal follows the same recursive rule as the MessageInfo variant.
                    if (!recursive)
                    {
                        m_PS.Dispose();
                        m_PS = null;
                    }
                    #endregion
                }
            }
            catch (Exception EEException)
            {
                #region store log in file
                // Failures outside the per-item handler end the batch and are logged the same way.
                WriteLog(System.DateTime.Now + "___" + EEException.Message + "\n" + EEException.StackTrace + "\n______________________________________\n\n\n");
                #endregion

                #region Structuring the user layout
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now + "___" + EEException.Message + "\n" + "______________________________________" + "\n");
                }
                #endregion
            }
        }
        #endregion

        #region ExportRecursivePST

        /// <summary>
        /// Opens the storage file at path and picks the starting folder from the selected tree node
        /// tr. It then passes that folder, its output folder and the path to ExportRecursePST, and
        /// closes the store afterwards.
        /// </summary>
        public void ExportRecursivePST(TreeNode tr, string id, string path)
        {
            try
            {
                // The path returned by funToVerifyLongPath is the one used both for opening the
                // store and for the extension check.
                path = funToVerifyLongPath(path);
                string m_strSavePathss = "";
                // For a child node the parent's tree path is used, because the folder's own name
                // is appended later from its DisplayName. A root node uses its own tree path, and
                // colons are removed in both cases.
                if (null != tr.Parent)
                {
                    m_strSavePathss = Kernel_Email_Converter.m_MainPath + "\\" + tr.Parent.FullPath.Replace(":", "");
                }
                else
                {
                    m_strSavePathss = Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                }

                // Splitting on backslashes, trimming each segment and rejoining them removes
                // spaces around separators. For example, "D:\Out\Archive.pst \ Inbox " becomes
                // "D:\Out\Archive.pst\Inbox".
                string[] listPath = m_strSavePathss.Split(new char[] { '\\' });
                string m_strSavePathsPST = "";
                foreach (string str in listPath)
                {
                    if (m_strSavePathsPST.Equals(""))
                    {
                        m_strSavePathsPST = str.Trim();
                    }
                    else
                    {
                        m_strSavePathsPST = m_strSavePathsPST + "\\" + str.Trim();
                    }
                }
                m_strSavePathsPST = funToMakeDirAcceptable(m_strSavePathsPST);

                // Any store left open by an earlier call is disposed before m_PS is replaced.
                if (null != m_PS)
                {
                    m_PS.Dispose();
                }

                m_PS = PersonalStorage.FromFile(path);


                if (null == tr.Parent)
                {
                    // ToUpper makes the test case-insensitive, so ".pst" and ".PST" both export
                    // from the store's root folder.
                    if (Path.GetExtension(path).ToUpper() == ".PST")
                    {
                        string sParentFolder = m_strSavePathsPST;
                        ExportRecursePST(m_PS.RootFolder, sParentFolder, path);
                    }
                    else
                    {
                        // For any other extension, export starts at IPM_SUBTREE, looked up first
                        // under a subfolder named "Root - Mailbox".
                        FolderInfo rootMailBox = m_PS.RootFolder.GetSubFolder("Root - Mailbox");
                        FolderInfo io_subtree = null;
                        if (rootMailBox == null)
                        {
                            // Without "Root - Mailbox", each top-level subfolder is checked for
                            // IPM_SUBTREE, and the loop stops at the first one that has
                            // subfolders. If none qualifies, io_subtree keeps the result from the
                            // last subfolder checked, which may be null or an IPM_SUBTREE without
                            // subfolders.
                            foreach (FolderInfo subFolder in m_PS.RootFolder.GetSubFolders())
                            {
                                io_subtree = subFolder?.GetSubFolder("IPM_SUBTREE");
                                if (io_subtree != null && io_subtree.HasSubFolders)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            io_subtree = rootMailBox?.GetSubFolder("IPM_SUBTREE");
                        }
                        // When no IPM_SUBTREE is found, a message box is shown and nothing is
                        // exported, but the store is still disposed below.
                        if (io_subtree == null)
                        {

                            TopMostMessageBox.Show(path + "" + "\n" + "IPM_SUBTREE not found under 'Root - Mailbox'.", CForLaunchUp.m_Universal_Name,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            string sParentFolder = m_strSavePathsPST;
                            ExportRecursePST(io_subtree, sParentFolder, path);
                        }
                    }
                }
                else
                {
                    // A child node's Tag must hold a FolderIdGetSet. Any other Tag throws, and the
                    // exception is logged by the handler below.
                    FolderIdGetSet objGS = (FolderIdGetSet)tr.Tag;
                    FolderInfo objSubNode = null;
                    // If the id is not found in the store, nothing is exported and no message is
                    // shown.
                    if (m_PS.TryToGetFolderById(objGS.Id, out objSubNode))
                    {
                        // The output folder gets the folder's display name with colons removed,
                        // added under the cleaned base path.
                        string sParentFolder = m_strSavePathsPST + "\\" + objSubNode.DisplayName.Replace(":", "");
                        ExportRecursePST(objSubNode, sParentFolder, path);
                    }
                }
                // On success the store is disposed and m_PS is cleared once the whole walk has
                // finished.
                m_PS.Dispose();
                m_PS = null;
            }
            catch (Exception EEException)
            {
                #region store log in file
                WriteLog(System.DateTime.Now + "___" + EEException.Message + "\n" + EEException.StackTrace + "\n______________________________________\n\n\n");
                #endregion
                // The store is also disposed when any step above throws, after the detailed log
                // entry has been written.
                if (null != m_PS)
                {
                    m_PS.Dispose();
                }

                #region Structuring the user layout
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now + "___" + EEException.Message + "\n" + "______________________________________" + "\n");
                }
                #endregion
            }
        }
        #endregion


        #endregion
    }
    //------------ Export PST Section -------------\\

}
