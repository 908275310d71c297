/*
 * Exports the grid rows in Kernel_Email_Converter.m_DGV_Selected from the source being viewed into
 * the output format named by Kernel_Email_Converter.m_Choosed, writing under
 * Kernel_Email_Converter.m_MainPath. ExportItem first runs a validation call for some source
 * types. It then picks one region by m_ViewType (OST/PST, MBOX File, MBOX Folder, EML, EMLX or
 * MSG), loads each row's message from its Tag, applies the optional date filter, and either adds
 * the message to a new PST or mbox file or passes it to a per-format export helper. Progress
 * reaches the form through Invoke, a failing row is logged and skipped, and the shared m_bool
 * field can stop any loop between rows. For file-based sources it adds up the sizes of exported
 * files, stops at a cap in free or expired mode, and afterwards stores the new total, encrypted,
 * in registry values.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs one complete export pass. The outer try/catch turns any failure that escapes the
        /// regions into a log entry, so the method does not throw. The block after that catch
        /// re-enables button2 and closes m_LMkey and m_CUkey once the try/catch has finished,
        /// whether normally or through the catch.
        /// </summary>
        public void ExportItem()
        {
            // Declared at method scope and set to null so the OST/PST region's catch can test and
            // dispose it even when the failure came before FromFile assigned it; C# definite
            // assignment needs the initial null. No other region uses it.
            Aspose.Email.Storage.Pst.PersonalStorage _PersonalStorage = null;
            // _RootFolder, _parentFolder and _newFolder are used only on the OST/PST-to-PST path:
            // the root of the new store, the source folder looked up by id, and the folder created
            // to receive the copies.
            Aspose.Email.Storage.Pst.FolderInfo _RootFolder;
            Aspose.Email.Storage.Pst.FolderInfo _parentFolder;
            Aspose.Email.Storage.Pst.FolderInfo _newFolder;
            // Holds the message extracted for the current row in the OST/PST-to-PST loop; the
            // other loops declare their own message locals.
            Aspose.Email.Mapi.MapiMessage _Mapimessage;
            try
            {
                // Chooses the validation routine that gates the export. funToValidateLicense runs
                // when neither CForLaunchUp.m_bFreeVersion nor m_bExpiredVersion is set, and
                // funToValidateLicenseFree runs otherwise. Only the view types tested below go
                // through either routine; MBOX Folder, EML, EMLX, MSG Folder and MSG File views
                // reach the export with no call at all.
                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                {
                    // Validation covers the Outlook, OST/PST, MBOX File and MSG File Outlook
                    // views. For any other view type this block does nothing and execution moves
                    // on to the progress setup.
                    if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("OST/PST") || Kernel_Email_Converter.m_ViewType.Equals("MBOX File") || Kernel_Email_Converter.m_ViewType == "MSG File Outlook")
                    {
                        // Outlook-backed views pass m_ViewRootID as both arguments. OST/PST and
                        // MBOX File pass m_ViewFile as the second argument, so the routine
                        // receives the source file path for file-based stores.
                        if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                        {
                            // A false result returns from ExportItem before any progress setup or
                            // output. The return also bypasses the block after the outer catch,
                            // because that block is not a finally, so button2 and the registry
                            // keys are left as they are.
                            if (!funToValidateLicense(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewRootID))
                            { return; }
                        }
                        else
                            if (!funToValidateLicense(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewFile))
                        {
                            // Same early exit for OST/PST and MBOX File sources when validation
                            // against m_ViewFile fails.
                            return;
                        }
                    }
                }
                else
                {
                    // Free or expired mode uses the same view-type routing but calls
                    // funToValidateLicenseFree. Nothing is capped at this point; the file-based
                    // regions check the size cap row by row inside their loops.
                    if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("OST/PST") || Kernel_Email_Converter.m_ViewType.Equals("MBOX File") || Kernel_Email_Converter.m_ViewType == "MSG File Outlook")
                    {
                        if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                        {
                            // Outlook and MSG File Outlook again pass m_ViewRootID twice, now to
                            // the free-mode routine.
                            if (!funToValidateLicenseFree(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewRootID))
                            { return; }
                        }
                        else
                            if (!funToValidateLicenseFree(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewFile))
                        {
                            // A false result from funToValidateLicenseFree for OST/PST or MBOX
                            // File also leaves before any folder or file is created.
                            return;
                        }
                    }
                }
                // Every control update in this method goes through Invoke. Invoke runs the
                // delegate on the thread that owns the control and blocks until it finishes, so
                // ExportItem can run on a worker thread. Because the call blocks, each lambda sees
                // locals such as _iSelectedRow as they are at the moment of the call.
                labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = ("Exporting items from selected items.")));
                // Puts the same status text into toolTip1 for labelMigratingFolder, again
                // marshalled through the label's Invoke.
                labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, "Exporting items from selected items.")));
                // The bar runs from 0 up to the number of selected rows. Each loop sets Value to
                // the 1-based row number, so three rows show 1, 2 and 3, and the completion step
                // then sets it to Maximum.
                progressBar1.Invoke(new Action(() => progressBar1.Minimum = 0));
                // Setting Value to 0 means a bar left full by an earlier run starts empty again.
                progressBar1.Invoke(new Action(() => progressBar1.Value = 0));
                // iProcessing is set to 1 here; ExportItem itself never reads it.
                iProcessing = 1;
                // Maximum is the full count of selected rows. Rows that the date filter later
                // skips still advance the counter, so the bar still reaches the end.
                progressBar1.Invoke(new Action(() => progressBar1.Maximum = Kernel_Email_Converter.m_DGV_Selected.Count));
                // m_bool is cleared before any loop starts. Each loop tests it at the top of every
                // row and breaks when it is true, and after the loops its value chooses between
                // the abort message and the completion message.
                m_bool = false;
                #region OST/PST Folder

                // OST/PST source. Each row's Tag is a string entry id, and ExtractMessage resolves
                // it inside the store opened from m_ViewFile. Unlike the file-based regions, this
                // one has no size cap and records no usage.
                if (Kernel_Email_Converter.m_ViewType == "OST/PST")
                {
                    // Failures outside the per-row catches, such as opening the source, creating
                    // the output PST or the final save, end this region in the catch at its end.
                    // That catch disposes the source store and sets it to null.
                    try
                    {
                        // _MainPath keeps the output root for the funToSaveCsvXlsxJson call after
                        // the per-item loop.
                        string _MainPath = Kernel_Email_Converter.m_MainPath;
                        // The output folder is created on demand; Directory.CreateDirectory also
                        // creates any missing parent folders.
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                        // _Path_EMl is the folder handed to the attachment-saving helpers. In this
                        // method it is always the main output path itself.
                        string _Path_EMl = Kernel_Email_Converter.m_MainPath;
                        // When attachments are to be saved, the main output folder is checked and
                        // created once more.
                        if (m_BoolSaveAttachment)
                            if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                                System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                        // _Path_Doc is the Attachments_As_PDF subfolder used by
                        // FunToSaveAttachmentAsPDF. The subfolder is created only when
                        // m_BoolAttachmentAsPDF is set.
                        string _Path_Doc = Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF";
                        if (m_BoolAttachmentAsPDF)
                            if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF"))
                                System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF");
                        // 1-based row number shown in the progress bar and label. Starting at 1
                        // makes the first row read "1 of N".
                        int _iSelectedRow = 1;
                        // The source store is opened once for the whole region. The chosen branch
                        // disposes it after its loop, or the region catch disposes it on failure.
                        _PersonalStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Kernel_Email_Converter.m_ViewFile);
                        // PST target: the selected messages are copied into a new Unicode PST
                        // named after the tree node text.
                        if (Kernel_Email_Converter.m_Choosed == "PST")
                        {
                            // The path is m_MainPath, a backslash, the node text and ".pst",
                            // passed through funToMakeDirAcceptable. For node "Inbox" under
                            // "C:\Out" the input is "C:\Out\Inbox.pst". The result is kept in the
                            // m_LastCreatedPST field.
                            m_LastCreatedPST = funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + ".pst");
                            // The new store is created in Unicode format and held in the m_PSDes
                            // field, not in a local.
                            m_PSDes = Aspose.Email.Storage.Pst.PersonalStorage.Create(m_LastCreatedPST, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                            // Sets the store's display name to the node text, the same text used
                            // in its file name.
                            m_PSDes.Store.ChangeDisplayName(Kernel_Email_Converter.m_ViewNode.Text);
                            _RootFolder = m_PSDes.RootFolder;
                            _parentFolder = null;
                            // Looks up the source folder by m_ViewFolder. If the id is not found,
                            // _parentFolder stays null and the copy block below is skipped, so the
                            // output PST exists but holds no messages.
                            _PersonalStorage.TryToGetFolderById(Kernel_Email_Converter.m_ViewFolder, out _parentFolder);
                            if (_parentFolder != null)
                            {
                                // Creates a folder named after the node text directly under the
                                // new root; all copied messages go into it.
                                _newFolder = _RootFolder.AddSubFolder(Kernel_Email_Converter.m_ViewNode.Text, true);
                                // Copies the source folder's container class to the new folder
                                // before any item is added, so the copy is the same kind of folder
                                // as the source, for example mail or contacts.
                                _newFolder.ChangeContainerClass(_parentFolder.ContainerClass);
                                // Rows are handled in collection order. Each Tag must be a string
                                // entry id of a message in the opened source store.
                                foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                                {
                                    try
                                    {
                                        // Stop request: the loop ends at once, the remaining rows
                                        // are not touched, and both stores are still disposed
                                        // below.
                                        if (m_bool)
                                            break;
                                        // The progress updates have their own empty catch, so a
                                        // failure to update the UI does not affect the export of
                                        // the row.
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                            // For the second of five rows the label reads
                                            // "Exporting item No.- 2 of 5".
                                            label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                        }
                                        catch (Exception) { }
                                        // Extracts the full message by entry id. A bad id or a
                                        // read failure throws into the outer per-row catch, so the
                                        // row is logged and skipped.
                                        _Mapimessage = _PersonalStorage.ExtractMessage((string)dgvNextRow.Tag);
                                        try
                                        {
                                            #region filterCheckDate
                                            // Date filtering applies only when m_BoolFilterFrom or
                                            // m_BoolFilterTo is set. funToFilterDate then decides
                                            // for each message with the "mapi" mode, and a false
                                            // result drops the message without any log entry.
                                            if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                            {
                                                if (funToFilterDate(_Mapimessage, "mapi"))
                                                {
                                                    // Adds the extracted message to the new folder in
                                                    // the output PST.
                                                    _newFolder.AddMessage(_Mapimessage);
                                                }
                                            }
                                            else
                                                _newFolder.AddMessage(_Mapimessage);

                                            #endregion
                                        }
                                        catch (Exception exc)
                                        {
                                            // A failed add is written to WriteLog with the
                                            // message, the stack trace and a separator line.
                                            // WriteLogOuter receives only the message and runs
                                            // only when m_BoolLogReport is set, so that report
                                            // never contains stack traces.
                                            WriteLog(DateTime.Now.ToString() + "___" + exc.Message + "\n" + exc.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exc.Message + "\n______________________________________\n");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The outer per-row catch covers the stop check and
                                        // ExtractMessage, and logs at the same two levels.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                    // The counter advances after both catches, so a failed or
                                    // filtered row still moves the numbering and progress on. Only
                                    // a break skips this step.
                                    _iSelectedRow++;
                                }
                            }
                            // The output PST is disposed once the loop ends, which releases the
                            // file. Disposal happens even when the source folder was not found.
                            if (m_PSDes != null)
                                m_PSDes.Dispose();
                            // The source store is released after the output store.
                            _PersonalStorage.Dispose();
                        }
                        else
                        {
                            // MBOX target: all selected messages go into one mbox file written by
                            // MboxrdStorageWriter.
                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                            {
                                string tempFolder = "";
                                // m_BoolExclude sets the extension. When it is clear, node "Inbox"
                                // gives "Inbox.mbox"; when it is set, the file is named just
                                // "Inbox".
                                if (!m_BoolExclude)
                                    tempFolder = ".mbox";
                                // The writer is opened once for the whole loop, and messages are
                                // appended in row order.
                                MboxrdStorageWriter writer = new MboxrdStorageWriter(funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + tempFolder), false);
                                foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                                {
                                    try
                                    {
                                        // Stop request breaks out of the loop; the writer and the
                                        // source store are still disposed after it.
                                        if (m_bool)
                                            break;
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                            label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                        }
                                        catch (Exception) { }
                                        // Extracts the row's message from the source store as a
                                        // MapiMessage before conversion.
                                        Aspose.Email.Mapi.MapiMessage mesgitm = _PersonalStorage.ExtractMessage((string)dgvNextRow.Tag);
                                        try
                                        {
                                            #region filtercheckDate

                                            // With a date filter active, only messages accepted by
                                            // funToFilterDate are written. With no filter, every
                                            // extracted message is written.
                                            if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                            {
                                                if (funToFilterDate(mesgitm, "mapi"))
                                                {
                                                    // The mbox writer takes a MailMessage, so the MAPI
                                                    // message is converted with options that keep the
                                                    // original email addresses and preserve RTF content.
                                                    MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                    objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                    objMaiConversions_2.PreserveRtfContent = true;
                                                    objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                                    // ToMailMessage converts with those options, and
                                                    // WriteMessage appends the result to the open mbox
                                                    // file.
                                                    writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                                }
                                            }
                                            else
                                            {
                                                // Unfiltered path: the same conversion options and
                                                // the same append as the filtered path.
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                                writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                            }
                                            #endregion
                                        }
                                        catch (Exception ex2)
                                        {
                                            // A failed conversion or write is logged, and the loop
                                            // goes on with the next row.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");

                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Failures outside the inner try, such as ExtractMessage,
                                        // are logged the same way.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                    // Advances the row number even for rows that failed or were
                                    // filtered out.
                                    _iSelectedRow++;
                                }
                                // Disposing the writer closes the mbox file. The source store is
                                // released right after.
                                writer.Dispose();
                                _PersonalStorage.Dispose();
                            }
                            else
                            {
                                // Any other target is a per-message file format or a tabular one.
                                // tempFolderName holds the cleaned base name of the current
                                // message's output file.
                                string tempFolderName = "";
                                // The created flags and workbook fields are shared with the
                                // tabular export helpers. They are reset before the first row so
                                // nothing from an earlier run carries into this one, and
                                // funToSaveCsvXlsxJson is called only after every row has been
                                // handled.
                                m_bContactCreated = false;
                                m_bDistListCreated = false;
                                m_bCalendarCreated = false;
                                m_bTaskCreated = false;
                                m_bEmailCreated = false;
                                // All five workbook fields start at null for this run.
                                m_Workbook_Email = null;
                                m_Workbook_Contact = null;
                                m_Workbook_Calendar = null;
                                m_Workbook_Task = null;
                                m_Workbook_DistList = null;
                                // One pass over the selected rows. Each row goes through load,
                                // date filter and then the single branch that matches m_Choosed.
                                foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                                {
                                    try
                                    {
                                        // Stop request breaks out, but funToSaveCsvXlsxJson and
                                        // the disposal of the store still run after the loop.
                                        if (m_bool)
                                            break;
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                            label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                        }
                                        catch (Exception) { }
                                        // Extracts the row's message by entry id; any failure
                                        // jumps to the per-row catch and the row is skipped.
                                        Aspose.Email.Mapi.MapiMessage fileNm = _PersonalStorage.ExtractMessage((string)dgvNextRow.Tag);
                                        // Starts as true; only the date filter below can set it to
                                        // false.
                                        bool isSaveAllowed = true;
                                        #region filtercheckDate

                                        // With either date bound active, a message that
                                        // funToFilterDate rejects gets isSaveAllowed false.
                                        // Nothing below runs for it, so its attachments are not
                                        // saved either.
                                        if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                        {
                                            if (!funToFilterDate(fileNm, "mapi"))
                                            {
                                                isSaveAllowed = false;
                                            }
                                        }
                                        else
                                        {
                                            isSaveAllowed = true;

                                        }
                                        #endregion

                                        // The output kind is chosen by separate if statements on
                                        // m_Choosed. Each compares against a different value, so
                                        // at most one branch runs per row, and an unknown
                                        // m_Choosed exports nothing.
                                        if (isSaveAllowed)
                                        {

                                            // PDF: attachments can be saved as plain files and,
                                            // separately, as PDFs before the message itself is
                                            // rendered.
                                            if (Kernel_Email_Converter.m_Choosed == "PDF")
                                            {
                                                // FunToSaveAttachment gets the message, the output
                                                // folder and the value 1. Every call in this method
                                                // passes 1 as the third argument.
                                                if (m_BoolSaveAttachment)
                                                {
                                                    FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                                }
                                                // FunToSaveAttachmentAsPDF writes into the
                                                // Attachments_As_PDF folder, which was created only
                                                // if this same flag was set.
                                                if (m_BoolAttachmentAsPDF)
                                                    FunToSaveAttachmentAsPDF(fileNm, _Path_Doc, 1);
                                                // The base file name comes from FunToReturnNameType,
                                                // using the naming choice stored in
                                                // m_FileNamingIndex.
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                // Splitting on every character in
                                                // Path.GetInvalidFileNameChars and joining the
                                                // pieces again removes those characters. For "Re:
                                                // Q4/plan?" the parts are "Re", " Q4", "plan" and
                                                // "", which join to "Re Q4plan".
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                // Trim runs before the test below, so a name made
                                                // only of spaces becomes "" and is then caught as
                                                // empty.
                                                tempFolderName = tempFolderName.Trim();
                                                // An empty name, or the reserved Windows device name
                                                // "con", is replaced with "Empty" so the output file
                                                // can be created.
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                // The full path is m_MainPath, a backslash, the
                                                // cleaned name and ".pdf", passed through
                                                // FunToReturnAcceptedPath before the export uses it.
                                                string pdffilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".pdf");
                                                // Every export helper in this method gets "MSG" as
                                                // its second argument, since every source has been
                                                // turned into a MapiMessage by this point.
                                                funToExportInPDF(fileNm, "MSG", pdffilename);
                                            }
                                            // DOC branch: the same attachment step and naming
                                            // steps as PDF, but with no attachments-as-PDF step
                                            // and a ".doc" extension.
                                            if (Kernel_Email_Converter.m_Choosed == "DOC")
                                            {
                                                if (m_BoolSaveAttachment)
                                                {
                                                    MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                    objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                    objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                    objMaiConversions_2.PreserveRtfContent = true;
                                                    // Attachments are written into the main output
                                                    // folder before the document itself.
                                                    FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                                }
                                                // Same name steps as above. For example "Invoice
                                                // <123>" loses both angle brackets and becomes
                                                // "Invoice 123".
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                tempFolderName = tempFolderName.Trim();
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                // The ".doc" path is built from the cleaned name and
                                                // passed through FunToReturnAcceptedPath before
                                                // funToExportInDOC writes it.
                                                string docfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".doc");
                                                funToExportInDOC(fileNm, "MSG", docfilename);
                                            }

                                            // HTML branch: optional attachment save, then one
                                            // ".html" file per message.
                                            if (Kernel_Email_Converter.m_Choosed == "HTML")
                                            {

                                                if (m_BoolSaveAttachment)
                                                {
                                                    MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                    objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                    objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                    objMaiConversions_2.PreserveRtfContent = true;
                                                    // Attachments are saved next to the HTML files, in
                                                    // the main output folder.
                                                    FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                                }
                                                // A name like "a|b" loses the vertical bar and
                                                // becomes "ab" before the extension is added.
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                tempFolderName = tempFolderName.Trim();
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                // The ".html" path goes through
                                                // FunToReturnAcceptedPath just like the other
                                                // per-file formats.
                                                string htmlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".html");
                                                funToExportInHTML(fileNm, "MSG", htmlfilename);
                                            }

                                            // MHT branch: the same pattern, with one ".mht" file
                                            // per message.
                                            if (Kernel_Email_Converter.m_Choosed == "MHT")
                                            {
                                                if (m_BoolSaveAttachment)
                                                {
                                                    MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                    objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                    objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                    objMaiConversions_2.PreserveRtfContent = true;
                                                    // Attachments go to the main output folder before
                                                    // the MHT file is written.
                                                    FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                                }
                                                // Name cleaning is the same as in the PDF branch; a
                                                // subject of only invalid characters such as "???"
                                                // ends up empty and is then replaced with "Empty".
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                tempFolderName = tempFolderName.Trim();
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                string mhtfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".mht");
                                                // funToExportInMHT receives the message and the
                                                // final ".mht" path.
                                                funToExportInMHT(fileNm, "MSG", mhtfilename);
                                            }

                                            // EML branch: attachments are saved only when
                                            // m_BoolSaveAttachment is set, and no conversion
                                            // options are built here.
                                            if (Kernel_Email_Converter.m_Choosed == "EML")
                                            {
                                                if (m_BoolSaveAttachment)
                                                    FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                                // The ".eml" name is built with the same
                                                // FunToReturnNameType call and the same cleaning
                                                // steps.
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                tempFolderName = tempFolderName.Trim();
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                string emlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                                // funToExportInEML writes the message to the ".eml"
                                                // path built above.
                                                funToExportInEML(fileNm, "MSG", emlfilename);
                                            }
                                            // MSG branch: the same structure, with one ".msg" file
                                            // per message.
                                            if (Kernel_Email_Converter.m_Choosed == "MSG")
                                            {
                                                if (m_BoolSaveAttachment)
                                                    FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                                // For example "report*final" loses the asterisk and
                                                // becomes "reportfinal.msg".
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                tempFolderName = tempFolderName.Trim();
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                string msgfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".msg");
                                                // funToExportInMSG writes the message to the cleaned
                                                // ".msg" path.
                                                funToExportInMSG(fileNm, "MSG", msgfilename);
                                            }
                                            // DOCX branch: an optional attachment save, then one
                                            // ".docx" file per message.
                                            if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                            {
                                                if (m_BoolSaveAttachment)
                                                    FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                                // Name cleaning is the same as in the other per-file
                                                // branches.
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                tempFolderName = tempFolderName.Trim();
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                string docxfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".docx");
                                                // funToExportInDOCX writes the message to the
                                                // ".docx" path.
                                                funToExportInDOCX(fileNm, "MSG", docxfilename);
                                            }
                                            // Separate-file tabular modes: CSV_SEP, JSON_SEP and
                                            // XLSX_SEP all take one branch, in which each message
                                            // gets its own output name alongside its attachment
                                            // list.
                                            if ((Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP")))
                                            {
                                                // attachmentsToCsv stays null unless attachments are
                                                // saved. In that case FunToSaveAttachmentForCSV
                                                // returns the list that is passed on to the export
                                                // helper.
                                                List<string> attachmentsToCsv = null;
                                                if (m_BoolSaveAttachment)
                                                    attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);

                                                // _Path_Attach is the Attachments_Stored subfolder
                                                // under the output folder. This method only builds
                                                // the path and passes it on; it does not create the
                                                // folder.
                                                string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                                // The per-message name is built and cleaned exactly
                                                // as in the file formats above.
                                                tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                                tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                                tempFolderName = tempFolderName.Trim();
                                                if (tempFolderName == "con" || tempFolderName == "")
                                                    tempFolderName = "Empty";

                                                // The cleaned name gets a ".eml" extension, and
                                                // funToExportInCsvSep receives that path together
                                                // with the attachment list and folder.
                                                string fname = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                                funToExportInCsvSep(fileNm, "MSG", fname, attachmentsToCsv, _Path_Attach);
                                            }
                                            // Combined tabular modes: CSV, JSON and XLSX receive
                                            // only the message, the attachment list and the
                                            // attachment folder. No per-message output path is
                                            // built.
                                            if ((Kernel_Email_Converter.m_Choosed.Equals("CSV")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX")))
                                            {
                                                List<string> attachmentsToCsv = null;
                                                // Attachments are saved through the CSV variant so
                                                // that their list can go into the tabular record.
                                                if (m_BoolSaveAttachment)
                                                    attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);
                                                string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                                // One call per accepted message; the output is saved
                                                // after the loop by funToSaveCsvXlsxJson.
                                                funToExportInCsv(fileNm, "MSG", attachmentsToCsv, _Path_Attach);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure in the row, whether loading, filtering or
                                        // exporting, is logged, and the loop goes on with the next
                                        // row.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                    // Advances the row number for every row that did not break out
                                    // of the loop.
                                    _iSelectedRow++;
                                }
                                // funToSaveCsvXlsxJson runs after the loop for every target that
                                // reaches this branch, including PDF and the other per-file
                                // formats. It receives the main output folder.
                                funToSaveCsvXlsxJson(_MainPath);
                                // The source store is released once all rows are done.
                                if (_PersonalStorage != null)
                                    _PersonalStorage.Dispose();

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Region-level catch: logs the error, disposes the source store if it was
                        // opened and sets it to null. The report log gets the message only when
                        // m_BoolLogReport is set.
                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                        if (_PersonalStorage != null)
                            _PersonalStorage.Dispose();
                        _PersonalStorage = null;
                        if (m_BoolLogReport)
                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                    }
                }
                #endregion
                #region MBOX FILE
                // MBOX File source. Each row's Tag holds an Aspose.Email.MailMessage, which
                // MapiMessage.FromMailMessage converts so that the rest of the pipeline works on a
                // MapiMessage. This region applies no size cap and records no usage.
                if (Kernel_Email_Converter.m_ViewType == "MBOX File")
                {
                    // Failures outside the per-row catches end this region in its catch, which
                    // logs and clears m_PS.
                    try
                    {
                        // _MainPath is kept for the tabular save after the per-item loop.
                        string _MainPath = Kernel_Email_Converter.m_MainPath;
                        // Folder setup is the same as in the OST/PST region: the main output
                        // folder is created first.
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                        string _Path_EMl = Kernel_Email_Converter.m_MainPath;
                        if (m_BoolSaveAttachment)
                            if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                                System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                        // The Attachments_As_PDF subfolder is created only when
                        // m_BoolAttachmentAsPDF is set.
                        string _Path_Doc = Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF";
                        if (m_BoolAttachmentAsPDF)
                            if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF"))
                                System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF");
                        // Row numbering starts at 1 for the progress display.
                        int _iSelectedRow = 1;
                        // PST target: each message is converted and added to a new Unicode PST.
                        // Unlike the OST/PST path, no source folder is looked up and no container
                        // class is copied.
                        if (Kernel_Email_Converter.m_Choosed == "PST")
                        {
                            // The output path and the display name both come from the node text,
                            // as in the OST/PST region.
                            m_LastCreatedPST = funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + ".pst");
                            m_PSDes = Aspose.Email.Storage.Pst.PersonalStorage.Create(m_LastCreatedPST, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                            m_PSDes.Store.ChangeDisplayName(Kernel_Email_Converter.m_ViewNode.Text);
                            Aspose.Email.Storage.Pst.FolderInfo rootFolder = m_PSDes.RootFolder;
                            // If the new store has no root folder, nothing is added, but the store
                            // is still disposed below.
                            if (rootFolder != null)
                            {
                                // All converted messages go into one folder named after the node
                                // text under the new root.
                                Aspose.Email.Storage.Pst.FolderInfo folderInfo = rootFolder.AddSubFolder(Kernel_Email_Converter.m_ViewNode.Text, true);
                                foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                                {
                                    try
                                    {
                                        // Stop request ends the loop; the new PST is still
                                        // disposed afterwards.
                                        if (m_bool)
                                            break;

                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                            label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                        }
                                        catch (Exception) { }
                                        // The cast throws InvalidCastException if a Tag is not a
                                        // MailMessage. The per-row catch handles that and the row
                                        // is skipped.
                                        Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.FromMailMessage((Aspose.Email.MailMessage)dgvNextRow.Tag);
                                        try
                                        {
                                            #region filtercheckDate

                                            // With a date bound set, funToFilterDate decides for
                                            // each converted message; otherwise every message is
                                            // added.
                                            if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                            {
                                                if (funToFilterDate(mesgitm, "mapi"))
                                                {
                                                    // Adds the converted message to the new folder.
                                                    folderInfo.AddMessage(mesgitm);
                                                }
                                            }
                                            else
                                                folderInfo.AddMessage(mesgitm);
                                            #endregion
                                        }
                                        catch (Exception ex2)
                                        {
                                            // A failed add is logged, and the next row is
                                            // processed.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Conversion failures such as a bad cast are logged here.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                    // Advances the row number after both catches.
                                    _iSelectedRow++;
                                }
                            }
                            // Disposes the output PST after the loop; there is no usage step in
                            // this region.
                            if (m_PSDes != null)
                                m_PSDes.Dispose();
                        }
                        else if (Kernel_Email_Converter.m_Choosed == "MBOX")
                        {
                            // As in the other mbox branches, the ".mbox" extension is added unless
                            // m_BoolExclude is set.
                            string tempFolder = "";
                            if (!m_BoolExclude)
                                tempFolder = ".mbox";
                            // The target is m_MainPath, a backslash, the node text and the
                            // optional extension, passed through funToMakeDirAcceptable before the
                            // writer opens it.
                            MboxrdStorageWriter writer = new MboxrdStorageWriter(funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + tempFolder), false);
                            foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                try
                                {
                                    // Stop request ends the loop; the writer is still disposed
                                    // after it.
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                        label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception) { }
                                    // Converts the in-memory MailMessage to a MapiMessage so that
                                    // funToFilterDate can run in "mapi" mode. For writing, it is
                                    // converted back below.
                                    Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.FromMailMessage((Aspose.Email.MailMessage)dgvNextRow.Tag);
                                    try
                                    {
                                        #region filtercheckDate

                                        // Filtered path: only messages that pass funToFilterDate
                                        // are written.
                                        if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                        {
                                            if (funToFilterDate(mesgitm, "mapi"))
                                            {
                                                // The conversion back to MailMessage keeps the
                                                // original addresses and RTF content.
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                                // Appends the converted message to the mbox file.
                                                writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                            }
                                        }
                                        else
                                        {
                                            // Unfiltered path: every message is converted and
                                            // written.
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                            writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                        }
                                        #endregion
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Write or conversion failures are logged, and the loop
                                        // continues.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed cast or FromMailMessage call is logged here.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // Advances the row number.
                                _iSelectedRow++;
                            }
                            // Disposing the writer finishes the mbox file.
                            writer.Dispose();
                        }
                        else
                        {
                            // Per-message and tabular formats for MBOX File sources.
                            string tempFolderName = "";
                            // Resets the shared created flags and workbook fields before the first
                            // row, as in the OST/PST region.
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
                            // One pass over the selected rows.
                            foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                try
                                {
                                    // Stop request ends the loop, and funToSaveCsvXlsxJson still
                                    // runs after it.
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                        label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception) { }
                                    // Converts the row's MailMessage into the MapiMessage that
                                    // every export helper takes.
                                    Aspose.Email.Mapi.MapiMessage fileNm = Aspose.Email.Mapi.MapiMessage.FromMailMessage((Aspose.Email.MailMessage)dgvNextRow.Tag);
                                    // Only the date filter can set this to false.
                                    bool isSaveAllowed = true;
                                    #region filtercheckDate

                                    // A message that funToFilterDate rejects is skipped
                                    // completely, including its attachments.
                                    if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                    {
                                        if (!funToFilterDate(fileNm, "mapi"))
                                        {
                                            isSaveAllowed = false;
                                        }
                                    }
                                    else
                                    {
                                        isSaveAllowed = true;

                                    }
                                    #endregion
                                    // Dispatch on m_Choosed, with the same nine branches as in the
                                    // OST/PST region.
                                    if (isSaveAllowed)
                                    {

                                        // PDF: optional attachment files, optional
                                        // attachments-as-PDF, then the message rendered to ".pdf".
                                        if (Kernel_Email_Converter.m_Choosed == "PDF")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments go to the main output folder.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Attachments rendered as PDF go to the
                                            // Attachments_As_PDF subfolder.
                                            if (m_BoolAttachmentAsPDF)
                                                FunToSaveAttachmentAsPDF(fileNm, _Path_Doc, 1);
                                            // Base name from FunToReturnNameType and
                                            // m_FileNamingIndex.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            // Invalid file-name characters are removed; "Q:
                                            // status" becomes "Q status".
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            // A blank name or "con" becomes "Empty".
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";
                                            // The path is built with ".pdf" and passed through
                                            // FunToReturnAcceptedPath.
                                            string pdffilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".pdf");
                                            // Renders the message to the PDF path.
                                            funToExportInPDF(fileNm, "MSG", pdffilename);
                                        }
                                        // DOC: the same steps with a ".doc" extension.
                                        if (Kernel_Email_Converter.m_Choosed == "DOC")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments are saved before the document is
                                                // written.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Name cleaning is the same as in the PDF branch.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";
                                            string docfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".doc");
                                            // Writes the ".doc" file.
                                            funToExportInDOC(fileNm, "MSG", docfilename);
                                        }

                                        // HTML: the same steps with a ".html" extension.
                                        if (Kernel_Email_Converter.m_Choosed == "HTML")
                                        {

                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments are saved beside the HTML output.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Cleaned base name for the HTML file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";
                                            string htmlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".html");
                                            // Writes the ".html" file.
                                            funToExportInHTML(fileNm, "MSG", htmlfilename);
                                        }

                                        // MHT: the same steps with a ".mht" extension.
                                        if (Kernel_Email_Converter.m_Choosed == "MHT")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments are saved before the MHT file is
                                                // written.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Cleaned base name for the MHT file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";
                                            string mhtfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".mht");
                                            // Writes the ".mht" file.
                                            funToExportInMHT(fileNm, "MSG", mhtfilename);
                                        }

                                        // EML: optional attachment save, then the ".eml" file.
                                        if (Kernel_Email_Converter.m_Choosed == "EML")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            // Cleaned base name for the EML file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";
                                            string emlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                            // Writes the ".eml" file.
                                            funToExportInEML(fileNm, "MSG", emlfilename);
                                        }
                                        // MSG: optional attachment save, then the ".msg" file.
                                        if (Kernel_Email_Converter.m_Choosed == "MSG")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            // Cleaned base name for the MSG file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";
                                            string msgfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".msg");
                                            // Writes the ".msg" file.
                                            funToExportInMSG(fileNm, "MSG", msgfilename);
                                        }
                                        // DOCX: optional attachment save, then the ".docx" file.
                                        if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            // Cleaned base name for the DOCX file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";
                                            string docxfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".docx");
                                            // Writes the ".docx" file.
                                            funToExportInDOCX(fileNm, "MSG", docxfilename);
                                        }
                                        // Separate-file tabular modes share this branch.
                                        if ((Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP")))
                                        {
                                            // Stays null unless attachments are saved for the
                                            // tabular record.
                                            List<string> attachmentsToCsv = null;
                                            if (m_BoolSaveAttachment)
                                                attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);

                                            // Attachment folder path passed to the tabular helper;
                                            // it is not created here.
                                            string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                            // The per-message name is cleaned as for the file
                                            // formats.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            // The ".eml" path and the attachment data go to
                                            // funToExportInCsvSep.
                                            string fname = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                            funToExportInCsvSep(fileNm, "MSG", fname, attachmentsToCsv, _Path_Attach);
                                        }
                                        // Combined tabular modes pass no per-message path.
                                        if ((Kernel_Email_Converter.m_Choosed.Equals("CSV")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX")))
                                        {
                                            List<string> attachmentsToCsv = null;
                                            // Attachments are saved through the CSV variant, which
                                            // returns their list.
                                            if (m_BoolSaveAttachment)
                                                attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);
                                            string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                            // One call per accepted message.
                                            funToExportInCsv(fileNm, "MSG", attachmentsToCsv, _Path_Attach);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Row failures are logged and skipped.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // Advances the row number.
                                _iSelectedRow++;
                            }
                            // Saves the tabular output into the main folder after every row has
                            // been handled.
                            funToSaveCsvXlsxJson(_MainPath);
                        }
                        // m_PS is disposed here if it is set, after whichever branch ran.
                        if (m_PS != null)
                            m_PS.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // Region-level catch: logs the failure and clears m_PS.
                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                        m_PS = null;
                        if (m_BoolLogReport)
                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                    }
                }
                #endregion
                #region MBOX
                // MBOX Folder and MBOX Root Folder sources. Each row's Tag is a file path; the
                // file is loaded as a MailMessage with TNEF attachments kept and converted to a
                // MapiMessage. The sizes of written files are added up to enforce the free-mode
                // cap and to update stored usage.
                if (Kernel_Email_Converter.m_ViewType == "MBOX Folder" || Kernel_Email_Converter.m_ViewType == "MBOX Root Folder")
                {
                    // Failures outside the per-row catches end this region in its catch, which
                    // logs the error and clears m_PS.
                    try
                    {
                        // Main output path, kept for the tabular save.
                        string _MainPath = Kernel_Email_Converter.m_MainPath;
                        // Same folder setup as the other regions.
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                        string _Path_EMl = Kernel_Email_Converter.m_MainPath;
                        if (m_BoolSaveAttachment)
                            if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                                System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                        // Attachments_As_PDF path; the folder is created only when that option is
                        // on.
                        string _Path_Doc = Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF";
                        if (m_BoolAttachmentAsPDF)
                            if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF"))
                                System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF");
                        // Row numbering starts at 1.
                        int _iSelectedRow = 1;
                        // PST target for MBOX folder sources.
                        if (Kernel_Email_Converter.m_Choosed == "PST")
                        {
                            // The PST path and display name come from the node text.
                            m_LastCreatedPST = funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + ".pst");
                            m_PSDes = Aspose.Email.Storage.Pst.PersonalStorage.Create(m_LastCreatedPST, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                            m_PSDes.Store.ChangeDisplayName(Kernel_Email_Converter.m_ViewNode.Text);
                            Aspose.Email.Storage.Pst.FolderInfo rootFolder = m_PSDes.RootFolder;
                            if (rootFolder != null)
                            {
                                // lFileSize is the total on-disk size, in bytes, of every source
                                // file written in this run; it starts at 0.
                                long lFileSize = 0;
                                // lTotalSizeL is the fixed cap compared against the stored free
                                // usage plus this run's total.
                                long lTotalSizeL = 268435456000;
                                // All messages go into one folder named after the node text.
                                Aspose.Email.Storage.Pst.FolderInfo folderInfo = rootFolder.AddSubFolder(Kernel_Email_Converter.m_ViewNode.Text, true);
                                // One pass over the selected rows.
                                foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                                {
                                    try
                                    {
                                        // Stop request ends the loop; usage for the files already
                                        // written is still recorded below.
                                        if (m_bool)
                                            break;
                                        try
                                        {
                                            progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                            label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                        }
                                        catch (Exception) { }
                                        // The load options ask the loader to keep TNEF
                                        // attachments.
                                        Aspose.Email.EmlLoadOptions eml_options = new Aspose.Email.EmlLoadOptions();
                                        eml_options.PreserveTnefAttachments = true;
                                        // MailMessage.Load reads the file at the row's Tag path. A
                                        // missing or unreadable file throws, and the per-row catch
                                        // skips the row.
                                        Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.FromMailMessage(Aspose.Email.MailMessage.Load((string)dgvNextRow.Tag, eml_options));

                                        // In free or expired mode the loop stops once stored free
                                        // usage plus this run's bytes reaches lTotalSizeL. The
                                        // check comes after loading, so the row that trips it is
                                        // loaded but not written. Example: with m_UsedSizeFree
                                        // equal to lTotalSizeL minus 500 and two 300-byte files
                                        // written, 600 plus (lTotalSizeL minus 500) reaches the
                                        // cap and the third row breaks.
                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                        {
                                            if (lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                                            {
                                                // The break skips the counter increment, and the
                                                // label stays on this row's number.
                                                break;
                                            }
                                        }

                                        try
                                        {
                                            #region filtercheckDate

                                            // Date filter step; a rejected message adds nothing to
                                            // lFileSize.
                                            if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                            {
                                                if (funToFilterDate(mesgitm, "mapi"))
                                                {
                                                    // The file length is added only when the message
                                                    // passes the filter. It is read before AddMessage,
                                                    // so a file whose add then fails still counts toward
                                                    // usage.
                                                    FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                                    lFileSize = lFileSize + (int)fi_1.Length;
                                                    // Adds the converted message to the new folder.
                                                    folderInfo.AddMessage(mesgitm);
                                                }
                                            }
                                            else
                                            {
                                                // Unfiltered path: the size is counted and the
                                                // message added for every row.
                                                FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                                lFileSize = lFileSize + (int)fi_1.Length;
                                                folderInfo.AddMessage(mesgitm);
                                            }
                                            #endregion
                                        }
                                        catch (Exception ex2)
                                        {
                                            // Add failures are logged, and the next row is
                                            // processed.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Load and conversion failures are logged here; those rows
                                        // add nothing to lFileSize.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                    // Advances the row number.
                                    _iSelectedRow++;
                                }
                                // After the loop, full mode adds this run's total to
                                // CForLaunchUp.m_UsedSize and stores it; free or expired mode adds
                                // it to m_UsedSizeFree instead.
                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                {
                                    // Inside this region the view type is always MBOX Folder or
                                    // MBOX Root Folder, so lFileSize > 0 alone decides. A run that
                                    // wrote nothing leaves the stored value as it was.
                                    if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" || Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && lFileSize > 0)
                                    {

                                        try
                                        {
                                            // The in-memory total is raised before encryption and
                                            // the registry writes. If either throws, m_UsedSize
                                            // keeps the new value while the stored value does not.
                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                            // The total is stored as its decimal text, so 1048576
                                            // becomes "1048576" before encryption.
                                            string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                            // AesOperation.Encrypt takes the text, the IV from
                                            // funToIV and the key from funToAESKEY.
                                            tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                            // Full-mode usage is written as value "v12" under both
                                            // m_LMkey and m_CUkey, and both writes carry the same
                                            // encrypted text.
                                            m_LMkey.SetValue("v12", tempDataToSave1);
                                            m_CUkey.SetValue("v12", tempDataToSave1);
                                        }
                                        catch (Exception exVK)
                                        {
                                            // A failed usage update is logged but does not stop
                                            // the export or change the final status.
                                            WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                                else
                                {
                                    // Free or expired mode records usage only after a run that
                                    // wrote at least one byte.
                                    if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" || Kernel_Email_Converter.m_ViewType == "MBOX Root Folder"))
                                    {
                                        if (lFileSize > 0)
                                        {
                                            try
                                            {
                                                // m_UsedSizeFree is the figure the cap check reads,
                                                // so the next run starts from the raised total.
                                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                                // The raised free total becomes decimal text before
                                                // encryption.
                                                string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                                // Encrypted with the same IV and key functions as
                                                // the full-mode value.
                                                tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                                // Free-mode usage is stored as "v7" under m_LMkey
                                                // only.
                                                m_LMkey.SetValue("v7", tempDataToSave1);
                                            }
                                            catch (Exception exVK)
                                            {
                                                // Failures while storing free usage are logged and
                                                // ignored.
                                                WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                            }
                            // The new PST is disposed after usage has been recorded.
                            if (m_PSDes != null)
                                m_PSDes.Dispose();
                        }
                        else if (Kernel_Email_Converter.m_Choosed == "MBOX")
                        {
                            // The ".mbox" extension is left off when m_BoolExclude is set.
                            string tempFolder = "";
                            if (!m_BoolExclude)
                                tempFolder = ".mbox";
                            // tt holds the adjusted mbox path that the writer opens below.
                            string tt = funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + tempFolder);

                            // This branch keeps its own lFileSize and cap, starting at 0, separate
                            // from the PST branch.
                            long lFileSize = 0;
                            long lTotalSizeL = 268435456000;

                            // The writer stays open until after the usage update below.
                            MboxrdStorageWriter writer = new MboxrdStorageWriter(tt, false);
                            // One pass over the selected rows.
                            foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                try
                                {
                                    // Stop request ends the loop; the bytes written so far are
                                    // still recorded.
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                        label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception) { }
                                    // The load options keep TNEF attachments, as in the PST
                                    // branch.
                                    Aspose.Email.EmlLoadOptions eml_options = new Aspose.Email.EmlLoadOptions();
                                    eml_options.PreserveTnefAttachments = true;
                                    // Loads the file at the Tag path and converts it to a
                                    // MapiMessage for filtering.
                                    Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.FromMailMessage(Aspose.Email.MailMessage.Load((string)dgvNextRow.Tag, eml_options));
                                    // The free-mode cap is checked after loading, before anything
                                    // is written for this row.
                                    if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                    {
                                        if (lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                                        {
                                            // Leaves the loop; usage for the files written so far
                                            // is still recorded below.
                                            break;
                                        }
                                    }

                                    try
                                    {
                                        #region filtercheckDate

                                        // Date filter step.
                                        if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                        {
                                            if (funToFilterDate(mesgitm, "mapi"))
                                            {
                                                // The size is counted before the write, so a failed
                                                // write still counts.
                                                FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                                lFileSize = lFileSize + (int)fi_1.Length;
                                                // Converts back to MailMessage, keeping the original
                                                // addresses and RTF content.
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                                // Appends the message to the mbox file.
                                                writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                            }
                                        }
                                        else
                                        {
                                            // Unfiltered path: the size is counted and the message
                                            // written for every row.
                                            FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                            lFileSize = lFileSize + (int)fi_1.Length;
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                            // Appends the converted message.
                                            writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                        }
                                        #endregion
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Write failures are logged, and the loop continues.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Load failures are logged; those rows add nothing to
                                    // lFileSize.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // Advances the row number.
                                _iSelectedRow++;
                            }
                            // After the loop, only the "MBOX Folder" view type is credited in this
                            // branch; an "MBOX Root Folder" run stores no usage here.
                            if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                            {
                                if ((Kernel_Email_Converter.m_ViewType.Equals("MBOX Folder")) && (lFileSize > 0))
                                {

                                    try
                                    {
                                        // Raises the in-memory full-mode total first, then
                                        // encrypts it and writes it as "v12" to both keys.
                                        CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                        // The raised total becomes decimal text before encryption.
                                        string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                        tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                        // Full-mode usage is written as "v12" under m_LMkey and
                                        // then under m_CUkey.
                                        m_LMkey.SetValue("v12", tempDataToSave1);
                                        m_CUkey.SetValue("v12", tempDataToSave1);
                                    }
                                    catch (Exception exVK)
                                    {
                                        // Failures while storing usage are logged only.
                                        WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                            else
                            {
                                // Free or expired mode: the same "MBOX Folder" restriction
                                // applies, and usage goes to m_UsedSizeFree.
                                if ((Kernel_Email_Converter.m_ViewType.Equals("MBOX Folder")) && (lFileSize > 0))
                                {

                                    try
                                    {
                                        // The cap check in later runs reads this raised figure.
                                        CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                        string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                        tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                        // Free usage is written as "v7" under m_LMkey only.
                                        m_LMkey.SetValue("v7", tempDataToSave1);
                                    }
                                    catch (Exception exVK)
                                    {
                                        // Storage failures are logged only.
                                        WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                            // The writer is disposed after the usage update, which makes closing
                            // the mbox file the last step of this branch.
                            writer.Dispose();
                        }
                        else
                        {
                            // Per-message and tabular formats for MBOX folder sources.
                            string tempFolderName = "";
                            // This branch keeps its own byte total and cap.
                            long lFileSize = 0;
                            long lTotalSizeL = 268435456000;
                            // Resets the shared created flags and workbook fields before the first
                            // row.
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
                            // One pass over the selected rows.
                            foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                try
                                {
                                    // Stop request ends the loop; the tabular save and the usage
                                    // update still run.
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                        label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception) { }
                                    // The load options keep TNEF attachments.
                                    Aspose.Email.EmlLoadOptions eml_options = new Aspose.Email.EmlLoadOptions();
                                    eml_options.PreserveTnefAttachments = true;
                                    // Loads the file at the Tag path and converts it to the
                                    // MapiMessage that the helpers take.
                                    Aspose.Email.Mapi.MapiMessage fileNm = Aspose.Email.Mapi.MapiMessage.FromMailMessage(Aspose.Email.MailMessage.Load((string)dgvNextRow.Tag, eml_options));
                                    // The free-mode cap is checked after loading and before any
                                    // output for this row.
                                    if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                    {
                                        if (lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                                        {
                                            // Leaves the loop; everything exported so far stays
                                            // counted.
                                            break;
                                        }
                                    }

                                    // Only the date filter can set this to false.
                                    bool isSaveAllowed = true;
                                    #region filtercheckDate

                                    // A message that funToFilterDate rejects adds nothing to
                                    // lFileSize and produces no output.
                                    if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                    {
                                        if (!funToFilterDate(fileNm, "mapi"))
                                        {
                                            isSaveAllowed = false;
                                        }
                                    }
                                    else
                                    {
                                        isSaveAllowed = true;

                                    }
                                    #endregion
                                    // Accepted messages are counted before dispatch.
                                    if (isSaveAllowed)
                                    {
                                        // The size is added before the format export, so a message
                                        // whose export then fails still counts toward usage.
                                        FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                        lFileSize = lFileSize + (int)fi_1.Length;
                                        // PDF: optional attachment files, optional
                                        // attachments-as-PDF, then the ".pdf" file.
                                        if (Kernel_Email_Converter.m_Choosed == "PDF")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments go to the main output folder.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Attachments rendered as PDF go to
                                            // Attachments_As_PDF.
                                            if (m_BoolAttachmentAsPDF)
                                                FunToSaveAttachmentAsPDF(fileNm, _Path_Doc, 1);
                                            // Base name from FunToReturnNameType and
                                            // m_FileNamingIndex.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            // Invalid characters are removed; "A/B test" becomes
                                            // "AB test".
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            // A blank name or "con" becomes "Empty".
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            // ".pdf" path through FunToReturnAcceptedPath.
                                            string pdffilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".pdf");
                                            // Renders the message to PDF.
                                            funToExportInPDF(fileNm, "MSG", pdffilename);
                                        }
                                        // DOC: the same steps with ".doc".
                                        if (Kernel_Email_Converter.m_Choosed == "DOC")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments are saved first.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Cleaned base name for the DOC file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            string docfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".doc");
                                            // Writes the ".doc" file.
                                            funToExportInDOC(fileNm, "MSG", docfilename);
                                        }

                                        // HTML: the same steps with ".html".
                                        if (Kernel_Email_Converter.m_Choosed == "HTML")
                                        {

                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments are saved first.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Cleaned base name for the HTML file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            string htmlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".html");
                                            // Writes the ".html" file.
                                            funToExportInHTML(fileNm, "MSG", htmlfilename);
                                        }

                                        // MHT: the same steps with ".mht".
                                        if (Kernel_Email_Converter.m_Choosed == "MHT")
                                        {
                                            if (m_BoolSaveAttachment)
                                            {
                                                MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                                objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                                objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                                objMaiConversions_2.PreserveRtfContent = true;
                                                // Attachments are saved first.
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            }
                                            // Cleaned base name for the MHT file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            string mhtfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".mht");
                                            // Writes the ".mht" file.
                                            funToExportInMHT(fileNm, "MSG", mhtfilename);
                                        }

                                        // EML: optional attachment save, then the ".eml" file.
                                        if (Kernel_Email_Converter.m_Choosed == "EML")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            // Cleaned base name for the EML file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            string emlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                            // Writes the ".eml" file.
                                            funToExportInEML(fileNm, "MSG", emlfilename);
                                        }
                                        // MSG: optional attachment save, then the ".msg" file.
                                        if (Kernel_Email_Converter.m_Choosed == "MSG")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            // Cleaned base name for the MSG file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            string msgfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".msg");
                                            // Writes the ".msg" file.
                                            funToExportInMSG(fileNm, "MSG", msgfilename);
                                        }
                                        // DOCX: optional attachment save, then the ".docx" file.
                                        if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                        {
                                            if (m_BoolSaveAttachment)
                                                FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                            // Cleaned base name for the DOCX file.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            string docxfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".docx");
                                            // Writes the ".docx" file.
                                            funToExportInDOCX(fileNm, "MSG", docxfilename);
                                        }
                                        // Separate-file tabular modes.
                                        if ((Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP")))
                                        {
                                            // Stays null unless attachments are saved.
                                            List<string> attachmentsToCsv = null;
                                            if (m_BoolSaveAttachment)
                                                attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);

                                            // Attachment folder path passed on, not created here.
                                            string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                            // The per-message name is cleaned as for the file
                                            // formats.
                                            tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                            tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                            tempFolderName = tempFolderName.Trim();
                                            if (tempFolderName == "con" || tempFolderName == "")
                                                tempFolderName = "Empty";

                                            string fname = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                            // The ".eml" path and attachment data go to
                                            // funToExportInCsvSep.
                                            funToExportInCsvSep(fileNm, "MSG", fname, attachmentsToCsv, _Path_Attach);
                                        }
                                        // Combined tabular modes pass no per-message path.
                                        if ((Kernel_Email_Converter.m_Choosed.Equals("CSV")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX")))
                                        {
                                            List<string> attachmentsToCsv = null;
                                            // Attachments are saved through the CSV variant, which
                                            // returns their list.
                                            if (m_BoolSaveAttachment)
                                                attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);
                                            string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                            // One call per accepted message.
                                            funToExportInCsv(fileNm, "MSG", attachmentsToCsv, _Path_Attach);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Row failures are logged and skipped.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // Advances the row number.
                                _iSelectedRow++;
                            }
                            // The tabular save runs after the loop and before usage is recorded.
                            funToSaveCsvXlsxJson(_MainPath);
                            // Full mode adds this run's bytes to m_UsedSize; free or expired mode
                            // adds them to m_UsedSizeFree.
                            if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                            {
                                // Only the "MBOX Folder" view type is credited, and only when
                                // bytes were exported.
                                if ((Kernel_Email_Converter.m_ViewType.Equals("MBOX Folder")) && (lFileSize > 0))
                                {

                                    try
                                    {
                                        // The in-memory total is raised before the encrypted "v12"
                                        // writes.
                                        CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                        string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                        tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                        // The same encrypted text goes to both keys.
                                        m_LMkey.SetValue("v12", tempDataToSave1);
                                        m_CUkey.SetValue("v12", tempDataToSave1);
                                    }
                                    catch (Exception exVK)
                                    {
                                        // Storage failures are logged only.
                                        WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                            else
                            {
                                // Free-mode usage needs an "MBOX Folder" view and a positive
                                // total.
                                if ((Kernel_Email_Converter.m_ViewType.Equals("MBOX Folder")) && (lFileSize > 0))
                                {

                                    try
                                    {
                                        // The raised free total is what later cap checks compare
                                        // against.
                                        CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                        string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                        tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                        // Stored as "v7" under m_LMkey only.
                                        m_LMkey.SetValue("v7", tempDataToSave1);
                                    }
                                    catch (Exception exVK)
                                    {
                                        // Storage failures are logged only.
                                        WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        // m_PS is disposed, if set, after whichever branch ran.
                        if (m_PS != null)
                            m_PS.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // Region-level catch: logs the failure and clears m_PS.
                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                        m_PS = null;
                        if (m_BoolLogReport)
                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                    }
                }
                #endregion
                #region EML
                // EML Folder and EML File sources: each Tag is a path loaded straight into a
                // MapiMessage with EmlLoadOptions. This region and the EMLX and MSG regions after
                // it have no region-level try, so any exception that escapes the row catches goes
                // to the outer catch and the final status text is not set.
                if (Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "EML File")
                {
                    // The main output folder is created if missing.
                    if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                        System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                    // Attachment folder for the helpers, equal to the main output path.
                    string _Path_EMl = Kernel_Email_Converter.m_MainPath;
                    if (m_BoolSaveAttachment)
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                    // Attachments_As_PDF path; the folder is created only when that option is on.
                    string _Path_Doc = Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF";
                    if (m_BoolAttachmentAsPDF)
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF"))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF");
                    // One byte total and one cap serve every branch of this region, each starting
                    // from 0 for the run.
                    long lFileSize = 0;
                    long lTotalSizeL = 268435456000;
                    // Row numbering starts at 1.
                    int _iSelectedRow = 1;
                    // PST target for EML sources.
                    if (Kernel_Email_Converter.m_Choosed == "PST")
                    {
                        // The PST path and display name come from the node text.
                        m_LastCreatedPST = funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + ".pst");
                        m_PSDes = Aspose.Email.Storage.Pst.PersonalStorage.Create(m_LastCreatedPST, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                        m_PSDes.Store.ChangeDisplayName(Kernel_Email_Converter.m_ViewNode.Text);
                        Aspose.Email.Storage.Pst.FolderInfo rootFolder = m_PSDes.RootFolder;
                        if (rootFolder != null)
                        {
                            // All messages go into one folder named after the node text.
                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = rootFolder.AddSubFolder(Kernel_Email_Converter.m_ViewNode.Text, true);
                            // One pass over the selected rows.
                            foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                // Here the cap check runs first in each iteration, before the stop
                                // check and before the file is loaded. Example: when stored free
                                // usage plus this run's total already reaches lTotalSizeL, the
                                // next row is not even opened.
                                if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                                {
                                    // The break skips both the progress update and the counter for
                                    // this row.
                                    break;

                                }
                                try
                                {
                                    // Stop request ends the loop; usage for the files already
                                    // written is still recorded.
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                        label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception) { }

                                    // The load options keep TNEF attachments.
                                    Aspose.Email.EmlLoadOptions eml_options = new Aspose.Email.EmlLoadOptions();
                                    eml_options.PreserveTnefAttachments = true;
                                    // MapiMessage.Load reads the EML file at the Tag path
                                    // directly; no MailMessage step is needed.
                                    Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, eml_options);
                                    try
                                    {
                                        #region filtercheckDate

                                        // Date filter step; rejected messages are not counted.
                                        if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                        {
                                            if (funToFilterDate(mesgitm, "mapi"))
                                            {
                                                // The size is read before AddMessage, so a failed
                                                // add still counts.
                                                FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                                lFileSize = lFileSize + (int)fi_1.Length;
                                                // Adds the message to the new folder.
                                                folderInfo.AddMessage(mesgitm);
                                            }
                                        }
                                        else
                                        {
                                            // Unfiltered path: every loaded message is counted and
                                            // added.
                                            FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                            lFileSize = lFileSize + (int)fi_1.Length;
                                            folderInfo.AddMessage(mesgitm);
                                        }
                                        #endregion
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Add failures are logged, and the next row is processed.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Load failures are logged; those rows add nothing to
                                    // lFileSize.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // Advances the row number.
                                _iSelectedRow++;
                            }
                        }
                        // Usage is recorded even if the new store had no root folder; lFileSize is
                        // then 0 and nothing is written.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // The list names all six file-based view types. Inside this region
                            // only EML Folder and EML File occur, so lFileSize > 0 decides.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory full-mode total is raised before encryption.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under m_LMkey and then m_CUkey with the
                                    // same encrypted text.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }
                            }
                        }
                        else
                        {
                            // Free or expired mode: the same view-type test, and bytes must have
                            // been exported.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File"))
                            {
                                if (lFileSize > 0)
                                {
                                    try
                                    {
                                        // Raises the free total that later cap checks read.
                                        CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                        string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                        tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                        // Stored as "v7" under m_LMkey only.
                                        m_LMkey.SetValue("v7", tempDataToSave1);
                                    }
                                    catch (Exception exVK)
                                    {
                                        // Storage failures are logged only.
                                        WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        // The new PST is disposed after usage has been recorded.
                        if (m_PSDes != null)
                            m_PSDes.Dispose();
                    }
                    else if (Kernel_Email_Converter.m_Choosed == "MBOX")
                    {
                        string tempFolder = "";
                        // The ".mbox" extension is left off when m_BoolExclude is set.
                        if (!m_BoolExclude)
                            tempFolder = ".mbox";
                        // Opens the mbox writer on the adjusted path for the whole loop.
                        MboxrdStorageWriter writer = new MboxrdStorageWriter(funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + tempFolder), false);

                        // One pass over the selected rows.
                        foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            // The cap check runs before anything else in the iteration.
                            if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                            {
                                break;
                            }
                            try
                            {
                                // Stop request ends the loop; the writer is disposed and usage
                                // recorded after it.
                                if (m_bool)
                                    break;
                                try
                                {
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                    label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception) { }
                                // The load options keep TNEF attachments.
                                Aspose.Email.EmlLoadOptions eml_options = new Aspose.Email.EmlLoadOptions();
                                eml_options.PreserveTnefAttachments = true;
                                // Loads the EML file into a MapiMessage for filtering.
                                Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, eml_options);
                                try
                                {
                                    #region filtercheckDate

                                    // Date filter step.
                                    if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                    {
                                        if (funToFilterDate(mesgitm, "mapi"))
                                        {
                                            // The size is counted before the write.
                                            FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                            lFileSize = lFileSize + (int)fi_1.Length;
                                            // Converts to MailMessage, keeping the original
                                            // addresses and RTF content.
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                            // Appends the message to the mbox file.
                                            writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                        }
                                    }
                                    else
                                    {
                                        // Unfiltered path: counted and written for every loaded
                                        // message.
                                        FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                        lFileSize = lFileSize + (int)fi_1.Length;
                                        MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                        objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                        objMaiConversions_2.PreserveRtfContent = true;
                                        objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                        // Appends the converted message.
                                        writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                    }
                                    #endregion
                                }
                                catch (Exception ex2)
                                {
                                    // Write failures are logged, and the loop continues.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                }
                            }
                            catch (Exception ex)
                            {
                                // Load failures are logged; those rows add nothing to lFileSize.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                            // Advances the row number.
                            _iSelectedRow++;
                        }
                        // Here the writer is disposed before usage is recorded, so the mbox file
                        // is closed first.
                        writer.Dispose();
                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // Within this region only lFileSize > 0 decides whether anything is
                            // stored.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }
                            }
                        }
                        else
                        {
                            // Free-mode storage needs a positive byte total.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // Raises the free total read by later cap checks.
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Stored as "v7" under m_LMkey only.
                                    m_LMkey.SetValue("v7", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }
                            }
                        }

                    }
                    else
                    {
                        // Per-message and tabular formats for EML sources.
                        string tempFolderName = "";
                        // Resets the shared created flags and workbook fields before the first
                        // row.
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
                        // One pass over the selected rows.
                        foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            // The cap check comes first in the iteration; once reached, no further
                            // row is opened.
                            if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                            {
                                break;
                            }

                            try
                            {
                                // Stop request ends the loop; the tabular save and the usage
                                // update still run.
                                if (m_bool)
                                    break;
                                try
                                {
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                    label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception) { }
                                // The load options keep TNEF attachments.
                                Aspose.Email.EmlLoadOptions eml_options = new Aspose.Email.EmlLoadOptions();
                                eml_options.PreserveTnefAttachments = true;
                                // Loads the EML file into the MapiMessage used by every helper.
                                Aspose.Email.Mapi.MapiMessage fileNm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, eml_options);
                                // Only the date filter can set this to false.
                                bool isSaveAllowed = true;
                                #region filtercheckDate

                                // Rejected messages produce no output and add no bytes.
                                if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                {
                                    if (!funToFilterDate(fileNm, "mapi"))
                                    {
                                        isSaveAllowed = false;
                                    }
                                }
                                else
                                {
                                    isSaveAllowed = true;

                                }
                                #endregion
                                // Accepted messages are counted before dispatch.
                                if (isSaveAllowed)
                                {
                                    // Counting before export means a message whose export fails
                                    // still adds its file size.
                                    FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                    lFileSize = lFileSize + (int)fi_1.Length;
                                    // PDF: optional attachment files, optional attachments-as-PDF,
                                    // then the ".pdf" file.
                                    if (Kernel_Email_Converter.m_Choosed == "PDF")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments go to the main output folder.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Attachments rendered as PDF go to Attachments_As_PDF.
                                        if (m_BoolAttachmentAsPDF)
                                            FunToSaveAttachmentAsPDF(fileNm, _Path_Doc, 1);
                                        // Base name from FunToReturnNameType and
                                        // m_FileNamingIndex.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        // Invalid characters are removed; "\"quoted\" title"
                                        // becomes "quoted title".
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        // A blank name or "con" becomes "Empty".
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        // ".pdf" path through FunToReturnAcceptedPath.
                                        string pdffilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".pdf");
                                        // Renders the message to PDF.
                                        funToExportInPDF(fileNm, "MSG", pdffilename);
                                    }
                                    // DOC: the same steps with ".doc".
                                    if (Kernel_Email_Converter.m_Choosed == "DOC")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the DOC file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string docfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".doc");
                                        // Writes the ".doc" file.
                                        funToExportInDOC(fileNm, "MSG", docfilename);
                                    }

                                    // HTML: the same steps with ".html".
                                    if (Kernel_Email_Converter.m_Choosed == "HTML")
                                    {

                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the HTML file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string htmlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".html");
                                        // Writes the ".html" file.
                                        funToExportInHTML(fileNm, "MSG", htmlfilename);
                                    }

                                    // MHT: the same steps with ".mht".
                                    if (Kernel_Email_Converter.m_Choosed == "MHT")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }

                                        // Cleaned base name for the MHT file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string mhtfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".mht");
                                        // Writes the ".mht" file.
                                        funToExportInMHT(fileNm, "MSG", mhtfilename);
                                    }

                                    // EML: optional attachment save, then the ".eml" file.
                                    if (Kernel_Email_Converter.m_Choosed == "EML")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);

                                        // Cleaned base name for the EML file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string emlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                        // Writes the ".eml" file.
                                        funToExportInEML(fileNm, "MSG", emlfilename);
                                    }
                                    // MSG: optional attachment save, then the ".msg" file.
                                    if (Kernel_Email_Converter.m_Choosed == "MSG")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        // Cleaned base name for the MSG file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string msgfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".msg");
                                        // Writes the ".msg" file.
                                        funToExportInMSG(fileNm, "MSG", msgfilename);
                                    }
                                    // DOCX: optional attachment save, then the ".docx" file.
                                    if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        // Cleaned base name for the DOCX file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string docxfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".docx");
                                        // Writes the ".docx" file.
                                        funToExportInDOCX(fileNm, "MSG", docxfilename);
                                    }
                                    // Separate-file tabular modes.
                                    if ((Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP")))
                                    {
                                        // Stays null unless attachments are saved.
                                        List<string> attachmentsToCsv = null;
                                        if (m_BoolSaveAttachment)
                                            attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);

                                        // Attachment folder path passed on, not created here.
                                        string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                        // The per-message name is cleaned as for the file formats.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string fname = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                        // The ".eml" path and attachment data go to
                                        // funToExportInCsvSep.
                                        funToExportInCsvSep(fileNm, "MSG", fname, attachmentsToCsv, _Path_Attach);
                                    }
                                    // Combined tabular modes pass no per-message path.
                                    if ((Kernel_Email_Converter.m_Choosed.Equals("CSV")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX")))
                                    {
                                        List<string> attachmentsToCsv = null;
                                        // Attachments are saved through the CSV variant, which
                                        // returns their list.
                                        if (m_BoolSaveAttachment)
                                            attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);
                                        string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                        // One call per accepted message.
                                        funToExportInCsv(fileNm, "MSG", attachmentsToCsv, _Path_Attach);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // Row failures are logged and skipped.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                            // Advances the row number.
                            _iSelectedRow++;
                        }
                        // Tabular output is saved to _Path_EMl, which equals m_MainPath here,
                        // after the loop and before usage is recorded.
                        funToSaveCsvXlsxJson(_Path_EMl);

                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // Within this region only lFileSize > 0 decides.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }
                            }
                        }
                        else
                        {
                            // Free-mode storage needs a matching view type and a positive total.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File"))
                            {
                                if (lFileSize > 0)
                                {
                                    try
                                    {
                                        // Raises the free total read by later cap checks.
                                        CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                        string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                        tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                        // Stored as "v7" under m_LMkey only.
                                        m_LMkey.SetValue("v7", tempDataToSave1);
                                    }
                                    catch (Exception exVK)
                                    {
                                        // Storage failures are logged only.
                                        WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region EMLX
                else if (Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EMLX File")
                {
                    // EMLX sources follow the same plan as EML, but load each path with
                    // EmlxLoadOptions; the main output folder is created first.
                    if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                        System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                    // Attachment folder for the helpers, equal to the main output path.
                    string _Path_EMl = Kernel_Email_Converter.m_MainPath;
                    if (m_BoolSaveAttachment)
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                    // Attachments_As_PDF path; the folder is created only when that option is on.
                    string _Path_Doc = Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF";
                    if (m_BoolAttachmentAsPDF)
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF"))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF");
                    // Byte total and cap for every branch of this region, starting at 0.
                    long lFileSize = 0;
                    long lTotalSizeL = 268435456000;
                    // Row numbering starts at 1.
                    int _iSelectedRow = 1;
                    // PST target for EMLX sources.
                    if (Kernel_Email_Converter.m_Choosed == "PST")
                    {
                        // The PST path and display name come from the node text.
                        m_LastCreatedPST = funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + ".pst");
                        m_PSDes = Aspose.Email.Storage.Pst.PersonalStorage.Create(m_LastCreatedPST, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                        m_PSDes.Store.ChangeDisplayName(Kernel_Email_Converter.m_ViewNode.Text);
                        Aspose.Email.Storage.Pst.FolderInfo rootFolder = m_PSDes.RootFolder;
                        if (rootFolder != null)
                        {
                            // All messages go into one folder named after the node text.
                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = rootFolder.AddSubFolder(Kernel_Email_Converter.m_ViewNode.Text, true);
                            // One pass over the selected rows.
                            foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                // The cap check runs first in each iteration, before the file is
                                // opened.
                                if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                                {
                                    // The break skips the progress update and the counter for this
                                    // row.
                                    break;
                                }
                                try
                                {
                                    // Stop request ends the loop; usage for the files written is
                                    // still recorded.
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                        label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception) { }
                                    // EMLX load options with PreserveEmbeddedMessageFormat set.
                                    Aspose.Email.EmlxLoadOptions emlx_options = new Aspose.Email.EmlxLoadOptions();
                                    emlx_options.PreserveEmbeddedMessageFormat = true;
                                    // Loads the EMLX file at the Tag path directly into a
                                    // MapiMessage.
                                    Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, emlx_options);
                                    try
                                    {
                                        #region filtercheckDate

                                        // Date filter step; rejected messages are not counted.
                                        if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                        {
                                            if (funToFilterDate(mesgitm, "mapi"))
                                            {
                                                // The size is read before AddMessage, so a failed
                                                // add still counts.
                                                FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                                lFileSize = lFileSize + (int)fi_1.Length;
                                                // Adds the message to the new folder.
                                                folderInfo.AddMessage(mesgitm);
                                            }
                                        }
                                        else
                                        {
                                            // Unfiltered path: counted and added for every loaded
                                            // message.
                                            FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                            lFileSize = lFileSize + (int)fi_1.Length;
                                            folderInfo.AddMessage(mesgitm);
                                        }
                                        #endregion
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Add failures are logged, and the next row is processed.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Load failures are logged; those rows add nothing.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // Advances the row number.
                                _iSelectedRow++;
                            }
                        }
                        // In this region the PST is disposed before usage is recorded.
                        if (m_PSDes != null)
                            m_PSDes.Dispose();
                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // Only EMLX Folder or EMLX File occur here, so lFileSize > 0 decides.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                        else
                        {

                            // Free-mode storage needs a positive byte total.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // Raises the free total read by later cap checks.
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Stored as "v7" under m_LMkey only.
                                    m_LMkey.SetValue("v7", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }

                    }
                    else if (Kernel_Email_Converter.m_Choosed == "MBOX")
                    {
                        string tempFolder = "";
                        // The ".mbox" extension is left off when m_BoolExclude is set.
                        if (!m_BoolExclude)
                            tempFolder = ".mbox";
                        // Opens the mbox writer on the adjusted path for the whole loop.
                        MboxrdStorageWriter writer = new MboxrdStorageWriter(funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + tempFolder), false);
                        // One pass over the selected rows.
                        foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            // The cap check runs before anything else in the iteration.
                            if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                            {
                                break;
                            }
                            try
                            {
                                // Stop request ends the loop; the writer is still disposed after
                                // it.
                                if (m_bool)
                                    break;
                                try
                                {
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                    label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception) { }
                                // EMLX load options, as in the PST branch.
                                Aspose.Email.EmlxLoadOptions emlx_options = new Aspose.Email.EmlxLoadOptions();
                                emlx_options.PreserveEmbeddedMessageFormat = true;
                                // Loads the EMLX file into a MapiMessage for filtering.
                                Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, emlx_options);
                                try
                                {
                                    #region filtercheckDate

                                    // Date filter step.
                                    if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                    {
                                        if (funToFilterDate(mesgitm, "mapi"))
                                        {
                                            // The size is counted before the write.
                                            FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                            lFileSize = lFileSize + (int)fi_1.Length;
                                            // Converts to MailMessage, keeping the original
                                            // addresses and RTF content.
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                            // Appends the message to the mbox file.
                                            writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                        }
                                    }
                                    else
                                    {
                                        // Unfiltered path: counted and written for every loaded
                                        // message.
                                        FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                        lFileSize = lFileSize + (int)fi_1.Length;
                                        MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                        objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                        objMaiConversions_2.PreserveRtfContent = true;
                                        objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                        // Appends the converted message.
                                        writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                    }
                                    #endregion
                                }
                                catch (Exception ex2)
                                {
                                    // Write failures are logged, and the loop continues.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                }
                            }
                            catch (Exception ex)
                            {
                                // Load failures are logged; those rows add nothing.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                            // Advances the row number.
                            _iSelectedRow++;
                        }
                        // The writer is disposed before usage is recorded.
                        writer.Dispose();
                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // Within this region only lFileSize > 0 decides.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                        else
                        {

                            // Free-mode storage needs a positive byte total.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // Raises the free total read by later cap checks.
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Stored as "v7" under m_LMkey only.
                                    m_LMkey.SetValue("v7", tempDataToSave1);

                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }
                            }
                        }

                    }
                    else
                    {
                        // Per-message file and tabular formats for EMLX sources.
                        string tempFolderName = "";
                        // Resets the shared created flags and workbook fields before the first
                        // row.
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
                        // One pass over the selected rows.
                        foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            // The cap check comes first; once reached, no further row is opened.
                            if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                            {
                                break;
                            }
                            try
                            {
                                // Stop request ends the loop; the tabular save and the usage
                                // update still run.
                                if (m_bool)
                                    break;
                                try
                                {
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                    label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception) { }
                                // EMLX load options with PreserveEmbeddedMessageFormat set.
                                Aspose.Email.EmlxLoadOptions emlx_options = new Aspose.Email.EmlxLoadOptions();
                                emlx_options.PreserveEmbeddedMessageFormat = true;
                                // Loads the EMLX file into the MapiMessage used by every helper.
                                Aspose.Email.Mapi.MapiMessage fileNm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, emlx_options);
                                // Only the date filter can set this to false.
                                bool isSaveAllowed = true;
                                #region filtercheckDate

                                // Rejected messages produce no output and add no bytes.
                                if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                {
                                    if (!funToFilterDate(fileNm, "mapi"))
                                    {
                                        isSaveAllowed = false;
                                    }
                                }
                                else
                                {
                                    isSaveAllowed = true;

                                }
                                #endregion
                                // Accepted messages are counted before dispatch.
                                if (isSaveAllowed)
                                {
                                    // Counting before export means a message whose export fails
                                    // still adds its file size.
                                    FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                    lFileSize = lFileSize + (int)fi_1.Length;
                                    // PDF: optional attachment files, optional attachments-as-PDF,
                                    // then the ".pdf" file.
                                    if (Kernel_Email_Converter.m_Choosed == "PDF")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments go to the main output folder.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Attachments rendered as PDF go to Attachments_As_PDF.
                                        if (m_BoolAttachmentAsPDF)
                                            FunToSaveAttachmentAsPDF(fileNm, _Path_Doc, 1);
                                        // Base name from FunToReturnNameType and
                                        // m_FileNamingIndex.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        // Invalid characters are removed; "Plan: v2" becomes "Plan
                                        // v2".
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        // A blank name or "con" becomes "Empty".
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        // ".pdf" path through FunToReturnAcceptedPath.
                                        string pdffilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".pdf");
                                        // Renders the message to PDF.
                                        funToExportInPDF(fileNm, "MSG", pdffilename);
                                    }
                                    // DOC: the same steps with ".doc".
                                    if (Kernel_Email_Converter.m_Choosed == "DOC")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the DOC file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string docfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".doc");
                                        // Writes the ".doc" file.
                                        funToExportInDOC(fileNm, "MSG", docfilename);
                                    }

                                    // HTML: the same steps with ".html".
                                    if (Kernel_Email_Converter.m_Choosed == "HTML")
                                    {

                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the HTML file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string htmlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".html");
                                        // Writes the ".html" file.
                                        funToExportInHTML(fileNm, "MSG", htmlfilename);
                                    }

                                    // MHT: the same steps with ".mht".
                                    if (Kernel_Email_Converter.m_Choosed == "MHT")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the MHT file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string mhtfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".mht");
                                        // Writes the ".mht" file.
                                        funToExportInMHT(fileNm, "MSG", mhtfilename);
                                    }

                                    // EML: optional attachment save, then the ".eml" file.
                                    if (Kernel_Email_Converter.m_Choosed == "EML")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);

                                        // Cleaned base name for the EML file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string emlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                        // Writes the ".eml" file.
                                        funToExportInEML(fileNm, "MSG", emlfilename);
                                    }
                                    // MSG: optional attachment save, then the ".msg" file.
                                    if (Kernel_Email_Converter.m_Choosed == "MSG")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        // Cleaned base name for the MSG file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string msgfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".msg");
                                        // Writes the ".msg" file.
                                        funToExportInMSG(fileNm, "MSG", msgfilename);
                                    }
                                    // DOCX: optional attachment save, then the ".docx" file.
                                    if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        // Cleaned base name for the DOCX file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string docxfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".docx");
                                        // Writes the ".docx" file.
                                        funToExportInDOCX(fileNm, "MSG", docxfilename);
                                    }
                                    // Separate-file tabular modes.
                                    if ((Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP")))
                                    {
                                        // Stays null unless attachments are saved.
                                        List<string> attachmentsToCsv = null;
                                        if (m_BoolSaveAttachment)
                                            attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);

                                        // Attachment folder path passed on, not created here.
                                        string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                        // The per-message name is cleaned as for the file formats.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string fname = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                        // The ".eml" path and attachment data go to
                                        // funToExportInCsvSep.
                                        funToExportInCsvSep(fileNm, "MSG", fname, attachmentsToCsv, _Path_Attach);
                                    }
                                    // Combined tabular modes pass no per-message path.
                                    if ((Kernel_Email_Converter.m_Choosed.Equals("CSV")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX")))
                                    {
                                        List<string> attachmentsToCsv = null;
                                        // Attachments are saved through the CSV variant, which
                                        // returns their list.
                                        if (m_BoolSaveAttachment)
                                            attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);
                                        string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                        // One call per accepted message.
                                        funToExportInCsv(fileNm, "MSG", attachmentsToCsv, _Path_Attach);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Row failures are logged and skipped.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                            // Advances the row number.
                            _iSelectedRow++;
                        }
                        // Saves the tabular output after the loop and before usage is recorded.
                        funToSaveCsvXlsxJson(_Path_EMl);

                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // Within this region only lFileSize > 0 decides.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                        else
                        {
                            // Free-mode storage needs a positive byte total.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // Raises the free total read by later cap checks.
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Stored as "v7" under m_LMkey only.
                                    m_LMkey.SetValue("v7", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }

                    }
                }
                #endregion
                #region MSGFolder
                else if ((Kernel_Email_Converter.m_ViewType == "MSG Folder") || (Kernel_Email_Converter.m_ViewType == "MSG File") || (Kernel_Email_Converter.m_ViewType == "MSG File Outlook"))
                {
                    // MSG Folder, MSG File and MSG File Outlook sources: each Tag is a path to a
                    // .msg file. The main output folder is created first.
                    if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                        System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                    // Attachment folder for the helpers, equal to the main output path.
                    string _Path_EMl = Kernel_Email_Converter.m_MainPath;
                    if (m_BoolSaveAttachment)
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                    // Attachments_As_PDF path; the folder is created only when that option is on.
                    string _Path_Doc = Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF";
                    if (m_BoolAttachmentAsPDF)
                        if (!System.IO.Directory.Exists(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF"))
                            System.IO.Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath + @"\Attachments_As_PDF");
                    // Byte total and cap for every branch of this region, starting at 0.
                    long lFileSize = 0;
                    long lTotalSizeL = 268435456000;
                    // Row numbering starts at 1.
                    int _iSelectedRow = 1;
                    // PST target for MSG sources.
                    if (Kernel_Email_Converter.m_Choosed == "PST")
                    {
                        // The PST path and display name come from the node text.
                        m_LastCreatedPST = funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + ".pst");
                        m_PSDes = Aspose.Email.Storage.Pst.PersonalStorage.Create(m_LastCreatedPST, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
                        m_PSDes.Store.ChangeDisplayName(Kernel_Email_Converter.m_ViewNode.Text);
                        Aspose.Email.Storage.Pst.FolderInfo rootFolder = m_PSDes.RootFolder;
                        if (rootFolder != null)
                        {
                            // All messages go into one folder named after the node text.
                            Aspose.Email.Storage.Pst.FolderInfo folderInfo = rootFolder.AddSubFolder(Kernel_Email_Converter.m_ViewNode.Text, true);
                            // One pass over the selected rows.
                            foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                // The cap check runs first in each iteration, before the file is
                                // opened.
                                if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                                {
                                    // The break skips the progress update and the counter for this
                                    // row.
                                    break;
                                }
                                try
                                {
                                    // Stop request ends the loop; usage for the files written is
                                    // still recorded.
                                    if (m_bool)
                                        break;
                                    try
                                    {
                                        progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                        label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                    }
                                    catch (Exception) { }
                                    // MsgLoadOptions with its default settings.
                                    Aspose.Email.MsgLoadOptions msg_options = new Aspose.Email.MsgLoadOptions();
                                    // Loads the .msg file at the Tag path into a MapiMessage.
                                    Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, msg_options);
                                    try
                                    {
                                        #region filtercheckDate

                                        // Date filter step; rejected messages are not counted.
                                        if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                        {
                                            if (funToFilterDate(mesgitm, "mapi"))
                                            {
                                                // The size is read before AddMessage, so a failed
                                                // add still counts.
                                                FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                                lFileSize = lFileSize + (int)fi_1.Length;
                                                // Adds the message to the new folder.
                                                folderInfo.AddMessage(mesgitm);
                                            }
                                        }
                                        else
                                        {
                                            // Unfiltered path: counted and added for every loaded
                                            // message.
                                            FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                            lFileSize = lFileSize + (int)fi_1.Length;
                                            folderInfo.AddMessage(mesgitm);
                                        }
                                        #endregion
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Add failures are logged, and the next row is processed.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Load failures are logged; those rows add nothing.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // Advances the row number.
                                _iSelectedRow++;
                            }
                        }
                        // The PST is disposed before usage is recorded.
                        if (m_PSDes != null)
                            m_PSDes.Dispose();
                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // "MSG File Outlook" is not in this list, so a run from that view
                            // stores no usage; for MSG Folder and MSG File, lFileSize > 0 decides.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                        else
                        {

                            // Free-mode storage uses the same view-type list, so "MSG File
                            // Outlook" runs are not added to m_UsedSizeFree either.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // Raises the free total read by later cap checks.
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Stored as "v7" under m_LMkey only.
                                    m_LMkey.SetValue("v7", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                    }
                    else if (Kernel_Email_Converter.m_Choosed == "MBOX")
                    {
                        string tempFolder = "";
                        // The ".mbox" extension is left off when m_BoolExclude is set.
                        if (!m_BoolExclude)
                            tempFolder = ".mbox";
                        // Opens the mbox writer on the adjusted path for the whole loop.
                        MboxrdStorageWriter writer = new MboxrdStorageWriter(funToMakeDirAcceptable(Kernel_Email_Converter.m_MainPath + @"\" + Kernel_Email_Converter.m_ViewNode.Text + tempFolder), false);
                        // One pass over the selected rows.
                        foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            // The cap check runs before anything else in the iteration.
                            if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                            {
                                break;
                            }
                            try
                            {
                                // Stop request ends the loop; the writer is still disposed after
                                // it.
                                if (m_bool)
                                    break;
                                try
                                {
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                    label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception) { }
                                // Default MSG load options.
                                Aspose.Email.MsgLoadOptions msg_options = new Aspose.Email.MsgLoadOptions();
                                // Loads the .msg file into a MapiMessage for filtering.
                                Aspose.Email.Mapi.MapiMessage mesgitm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, msg_options);
                                try
                                {
                                    #region filtercheckDate

                                    // Date filter step.
                                    if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                    {
                                        if (funToFilterDate(mesgitm, "mapi"))
                                        {
                                            // The size is counted before the write.
                                            FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                            lFileSize = lFileSize + (int)fi_1.Length;
                                            // Converts to MailMessage, keeping the original
                                            // addresses and RTF content.
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                            // Appends the message to the mbox file.
                                            writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                        }
                                    }
                                    else
                                    {
                                        // Unfiltered path: counted and written for every loaded
                                        // message.
                                        FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                        lFileSize = lFileSize + (int)fi_1.Length;
                                        MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                        objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                        objMaiConversions_2.PreserveRtfContent = true;
                                        objMaiConversions_2.KeepOriginalEmailAddresses = true;

                                        // Appends the converted message.
                                        writer.WriteMessage(mesgitm.ToMailMessage(objMaiConversions_2));
                                    }
                                    #endregion
                                }
                                catch (Exception ex2)
                                {
                                    // Write failures are logged, and the loop continues.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                }
                            }
                            catch (Exception ex)
                            {
                                // Load failures are logged; those rows add nothing.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                            // Advances the row number.
                            _iSelectedRow++;
                        }
                        // The writer is disposed before usage is recorded.
                        writer.Dispose();
                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // "MSG File Outlook" is not listed, so only MSG Folder and MSG File
                            // runs with a positive total are stored.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                        else
                        {

                            // The same view-type list and positive total are required in free
                            // mode.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // Raises the free total read by later cap checks.
                                    CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Stored as "v7" under m_LMkey only.
                                    m_LMkey.SetValue("v7", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                    }
                    else
                    {
                        // Per-message and tabular formats for MSG sources.
                        string tempFolderName = "";
                        // Resets the shared created flags and workbook fields before the first
                        // row.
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
                        // One pass over the selected rows.
                        foreach (DataGridViewRow dgvNextRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            // The cap check comes first; once reached, no further row is opened.
                            if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && lFileSize + CForLaunchUp.m_UsedSizeFree >= lTotalSizeL)
                            {
                                break;
                            }
                            try
                            {
                                // Stop request ends the loop; the tabular save and the usage
                                // update still run.
                                if (m_bool)
                                    break;
                                try
                                {
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = _iSelectedRow));
                                    label1.Invoke(new Action(() => label1.Text = ("Exporting item No.- " + _iSelectedRow.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString())));
                                }
                                catch (Exception) { }
                                // Default MSG load options.
                                Aspose.Email.MsgLoadOptions msg_options = new Aspose.Email.MsgLoadOptions();
                                // Loads the .msg file into the MapiMessage used by every helper.
                                Aspose.Email.Mapi.MapiMessage fileNm = Aspose.Email.Mapi.MapiMessage.Load((string)dgvNextRow.Tag, msg_options);

                                // Only the date filter can set this to false.
                                bool isSaveAllowed = true;
                                #region filtercheckDate

                                // Rejected messages produce no output and add no bytes.
                                if ((m_BoolFilterFrom) || (m_BoolFilterTo))
                                {
                                    if (!funToFilterDate(fileNm, "mapi"))
                                    {
                                        isSaveAllowed = false;
                                    }
                                }
                                else
                                {
                                    isSaveAllowed = true;

                                }
                                #endregion
                                // Accepted messages are counted before dispatch.
                                if (isSaveAllowed)
                                {
                                    // Counting before export means a message whose export fails
                                    // still adds its file size.
                                    FileInfo fi_1 = new FileInfo((string)dgvNextRow.Tag);
                                    lFileSize = lFileSize + (int)fi_1.Length;
                                    // PDF: optional attachment files, optional attachments-as-PDF,
                                    // then the ".pdf" file.
                                    if (Kernel_Email_Converter.m_Choosed == "PDF")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments go to the main output folder.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Attachments rendered as PDF go to Attachments_As_PDF.
                                        if (m_BoolAttachmentAsPDF)
                                            FunToSaveAttachmentAsPDF(fileNm, _Path_Doc, 1);
                                        // Base name from FunToReturnNameType and
                                        // m_FileNamingIndex.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        // A blank name or "con" becomes "Empty".
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        // ".pdf" path through FunToReturnAcceptedPath.
                                        string pdffilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".pdf");
                                        // Renders the message to PDF.
                                        funToExportInPDF(fileNm, "MSG", pdffilename);
                                    }
                                    // DOC: the same steps with ".doc".
                                    if (Kernel_Email_Converter.m_Choosed == "DOC")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the DOC file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string docfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".doc");
                                        // Writes the ".doc" file.
                                        funToExportInDOC(fileNm, "MSG", docfilename);
                                    }

                                    // HTML: the same steps with ".html".
                                    if (Kernel_Email_Converter.m_Choosed == "HTML")
                                    {

                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the HTML file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string htmlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".html");
                                        // Writes the ".html" file.
                                        funToExportInHTML(fileNm, "MSG", htmlfilename);
                                    }

                                    // MHT: the same steps with ".mht".
                                    if (Kernel_Email_Converter.m_Choosed == "MHT")
                                    {
                                        if (m_BoolSaveAttachment)
                                        {
                                            MailConversionOptions objMaiConversions_2 = new MailConversionOptions();
                                            objMaiConversions_2.KeepOriginalEmailAddresses = true;
                                            objMaiConversions_2.PreserveEmbeddedMessageFormat = true;
                                            objMaiConversions_2.PreserveRtfContent = true;
                                            // Attachments are saved first.
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        }
                                        // Cleaned base name for the MHT file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string mhtfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".mht");
                                        // Writes the ".mht" file.
                                        funToExportInMHT(fileNm, "MSG", mhtfilename);
                                    }

                                    // EML: optional attachment save, then the ".eml" file.
                                    if (Kernel_Email_Converter.m_Choosed == "EML")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);

                                        // Cleaned base name for the EML file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string emlfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                        // Writes the ".eml" file.
                                        funToExportInEML(fileNm, "MSG", emlfilename);
                                    }
                                    // MSG: optional attachment save, then a new ".msg" file for
                                    // the loaded message.
                                    if (Kernel_Email_Converter.m_Choosed == "MSG")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        // Cleaned base name for the MSG file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string msgfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".msg");
                                        // Writes the ".msg" file.
                                        funToExportInMSG(fileNm, "MSG", msgfilename);
                                    }
                                    // DOCX: optional attachment save, then the ".docx" file.
                                    if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                    {
                                        if (m_BoolSaveAttachment)
                                            FunToSaveAttachment(fileNm, _Path_EMl, 1);
                                        // Cleaned base name for the DOCX file.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string docxfilename = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".docx");
                                        // Writes the ".docx" file.
                                        funToExportInDOCX(fileNm, "MSG", docxfilename);
                                    }
                                    // Separate-file tabular modes.
                                    if ((Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP")))
                                    {
                                        // Stays null unless attachments are saved.
                                        List<string> attachmentsToCsv = null;
                                        if (m_BoolSaveAttachment)
                                            attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);

                                        // Attachment folder path passed on, not created here.
                                        string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                        // The per-message name is cleaned as for the file formats.
                                        tempFolderName = FunToReturnNameType(fileNm, m_FileNamingIndex, 1);
                                        tempFolderName = string.Concat(tempFolderName.Split(Path.GetInvalidFileNameChars()));
                                        tempFolderName = tempFolderName.Trim();
                                        if (tempFolderName == "con" || tempFolderName == "")
                                            tempFolderName = "Empty";

                                        string fname = FunToReturnAcceptedPath(Kernel_Email_Converter.m_MainPath + @"\" + tempFolderName + ".eml");
                                        // The ".eml" path and attachment data go to
                                        // funToExportInCsvSep.
                                        funToExportInCsvSep(fileNm, "MSG", fname, attachmentsToCsv, _Path_Attach);
                                    }
                                    // Combined tabular modes pass no per-message path.
                                    if ((Kernel_Email_Converter.m_Choosed.Equals("CSV")) || (Kernel_Email_Converter.m_Choosed.Equals("JSON")) || (Kernel_Email_Converter.m_Choosed.Equals("XLSX")))
                                    {
                                        List<string> attachmentsToCsv = null;
                                        // Attachments are saved through the CSV variant, which
                                        // returns their list.
                                        if (m_BoolSaveAttachment)
                                            attachmentsToCsv = FunToSaveAttachmentForCSV(fileNm, _Path_EMl, 1);
                                        string _Path_Attach = _Path_EMl + @"\Attachments_Stored";

                                        // One call per accepted message.
                                        funToExportInCsv(fileNm, "MSG", attachmentsToCsv, _Path_Attach);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Row failures are logged and skipped.
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                            // Advances the row number.
                            _iSelectedRow++;
                        }
                        // Saves the tabular output after the loop and before usage is recorded.
                        funToSaveCsvXlsxJson(_Path_EMl);
                        // Full mode adds this run's bytes to m_UsedSize; free or expired mode adds
                        // them to m_UsedSizeFree.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // "MSG File Outlook" is not listed, so only MSG Folder and MSG File
                            // runs with a positive total are stored.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File") && lFileSize > 0)
                            {
                                try
                                {
                                    // The in-memory total is raised before the encrypted writes.
                                    CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + lFileSize;
                                    string tempDataToSave1 = CForLaunchUp.m_UsedSize.ToString();
                                    tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                    // Written as "v12" under both keys.
                                    m_LMkey.SetValue("v12", tempDataToSave1);
                                    m_CUkey.SetValue("v12", tempDataToSave1);
                                }
                                catch (Exception exVK)
                                {
                                    // Storage failures are logged only.
                                    WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                }

                            }
                        }
                        else
                        {
                            // Free mode uses the same view-type list, then also needs a positive
                            // total.
                            if ((Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EML File" || Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "EMLX File"))
                            {
                                if (lFileSize > 0)
                                {
                                    try
                                    {
                                        // Raises the free total read by later cap checks.
                                        CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + lFileSize;
                                        string tempDataToSave1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                        tempDataToSave1 = AesOperation.Encrypt(tempDataToSave1, funToIV(), funToAESKEY());
                                        // Stored as "v7" under m_LMkey only.
                                        m_LMkey.SetValue("v7", tempDataToSave1);
                                    }
                                    catch (Exception exVK)
                                    {
                                        // Storage failures are logged only.
                                        WriteLog(DateTime.Now.ToString() + "___" + exVK.Message + "\n" + exVK.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + exVK.Message + "\n______________________________________\n");
                                    }

                                }
                            }
                        }
                    }
                }
                #endregion

                // Final status: m_bool chooses between the abort and completion messages, and both
                // set button1 to "Done". This step is reached only when no exception escaped to
                // the outer catch.
                if (m_bool)
                {
                    // Shown when a loop stopped because m_bool was set.
                    label1.Invoke(new Action(() => label1.Text = ("Data export aborted by the user.")));
                    button1.Invoke(new Action(() => button1.Text = ("Done")));
                    try
                    {
                        // With no selected rows Maximum is 0, so it is raised to 1 first and Value
                        // set to 1. That leaves the bar full instead of empty.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(new Action(() => progressBar1.Maximum = 1));
                            progressBar1.Invoke(new Action(() => progressBar1.Value = (progressBar1.Maximum)));
                        }
                        else
                        {
                            // Otherwise the bar is filled to Maximum, even when a stop request
                            // ended the loop early.
                            progressBar1.Invoke(new Action(() => progressBar1.Value = (progressBar1.Maximum)));
                        }

                    }
                    catch (Exception) { }
                }
                else
                {
                    // Completion text is shown even if some rows failed or the size cap ended a
                    // loop; those cases show up only in the logs.
                    label1.Invoke(new Action(() => label1.Text = ("Export Completed.")));
                    button1.Invoke(new Action(() => button1.Text = ("Done")));
                    try
                    {
                        // Same empty-selection handling as the abort path: Maximum 0 is raised to
                        // 1 so the bar can show full.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(new Action(() => progressBar1.Maximum = 1));
                            progressBar1.Invoke(new Action(() => progressBar1.Value = (progressBar1.Maximum)));
                        }
                        else
                        {
                            // Fills the bar to Maximum whatever row the loop reached.
                            progressBar1.Invoke(new Action(() => progressBar1.Value = (progressBar1.Maximum)));
                        }

                    }
                    catch (Exception) { }
                }
            }
            catch (Exception ex)
            {
                // Outer catch: anything escaping the regions is logged, and the status label and
                // button1 keep their previous text.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
            // Runs after the outer try/catch, so after normal completion or a caught failure, but
            // not after the early returns in the validation step. Its own empty catch keeps any
            // failure here from leaving ExportItem.
            try
            {

                // button2 is re-enabled through Invoke, like every other control update in this
                // method.
                button2.Invoke(new Action(() => button2.Enabled = true));
                // Both registry keys are closed at the end of each run that reaches this point, so
                // every usage write above happens before they close.
                if (m_LMkey != null)
                    m_LMkey.Close();
                if (m_CUkey != null)
                    m_CUkey.Close();

            }
            catch (Exception) { }
        }
    }
}
