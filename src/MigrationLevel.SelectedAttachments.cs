/*
 * Copies the attachments of the messages listed in Kernel_Email_Converter.m_DGV_Selected into one
 * output folder, and reports progress on the form while it runs. ExtractAttachmentSelected first
 * runs a license check for some source types. It then chooses a loading path from the string in
 * Kernel_Email_Converter.m_ViewType and walks the selected rows, turning each row's Tag into an
 * Aspose MAPI attachment collection. Each attachment is filtered by extension through the
 * ExtractAttachments settings, its name is cleaned, and it is passed to FunToSaveAttachmentUnique.
 * Failures are logged per attachment, per row and per branch, so one bad item does not stop the
 * run. The form flag m_bool is cleared at the start and polled before each row to stop early. For
 * file-based sources the bytes read are added to an encrypted usage total stored through m_LMkey
 * and m_CUkey, which are closed at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using static System.IO.Path;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        #region MigrationLevel
        /// <summary>
        /// Takes no arguments and returns nothing. All input comes from static fields on
        /// Kernel_Email_Converter, CForLaunchUp and ExtractAttachments, and all output appears as
        /// saved files, log entries, registry values and control text. Controls are changed only
        /// through Invoke, which runs each change on the thread that owns the control, so the
        /// method can be called from a thread other than the form's own.
        /// </summary>
        private void ExtractAttachmentSelected()
        {
            // An exception that no inner handler catches ends up in the outer catch, which only
            // logs it. The final status text and the progress bar's full state are then never set,
            // but the block after the catch still runs, so button2 and the registry keys are still
            // handled.
            try
            {
                // Licensed copies (neither the free nor the expired flag set) go through
                // funToValidateLicense. Free or expired copies go through funToValidateLicenseFree
                // with exactly the same arguments. In both cases a false result stops the method
                // before any file or control is touched.
                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                {
                    // Only these four view types are checked. EML, EMLX, plain MSG, MBOX folder
                    // and OLM sources skip the check and go straight to extraction.
                    if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("OST/PST") || Kernel_Email_Converter.m_ViewType.Equals("MBOX File") || Kernel_Email_Converter.m_ViewType == "MSG File Outlook")
                    {
                        // Live Outlook and MSG File Outlook sources pass m_ViewRootID as both
                        // arguments. OST/PST and MBOX File pass m_ViewRootID and then the source
                        // file path m_ViewFile.
                        if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                        {
                            if (!funToValidateLicense(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewRootID))
                            {
                                // This return sits inside the outer try, so it leaves the method
                                // before the block at the end. On this path button2 is not
                                // re-enabled and m_LMkey and m_CUkey are not closed by this
                                // method.
                                return;
                            }
                        }
                        else
                        {
                            // OST/PST and MBOX File are checked against the file path in
                            // m_ViewFile, not against the root ID alone.
                            if (!funToValidateLicense(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewFile))
                            {
                                // Same early exit as above: nothing is extracted and the closing
                                // block at the end is not reached.
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Free or expired copies take this mirror of the licensed check. Only the
                    // validation call differs; the view types and argument choices are identical.
                    if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("OST/PST") || Kernel_Email_Converter.m_ViewType.Equals("MBOX File") || Kernel_Email_Converter.m_ViewType == "MSG File Outlook")
                    {
                        if (Kernel_Email_Converter.m_ViewType.Equals("Outlook") || Kernel_Email_Converter.m_ViewType.Equals("MSG File Outlook"))
                        {
                            // Outlook and MSG File Outlook again pass the root ID twice, now to
                            // funToValidateLicenseFree.
                            if (!funToValidateLicenseFree(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewRootID))
                            {
                                return;
                            }
                        }
                        else
                        {
                            // A false result from the free-copy check for OST/PST or MBOX File
                            // also returns before any UI change.
                            if (!funToValidateLicenseFree(Kernel_Email_Converter.m_ViewRootID, Kernel_Email_Converter.m_ViewFile))
                            {
                                return;
                            }
                        }
                    }
                }
                // The status label and its tooltip are set before any source is opened. If opening
                // the source fails, the label therefore still shows the extraction phase rather
                // than an older message.
                labelMigratingFolder.Invoke(new MethodInvoker(delegate
                {
                    labelMigratingFolder.Text = "Extracting items from selected items.";
                }));
                // The tooltip carries the same text, so the full wording stays readable if the
                // label is too narrow to show it.
                labelMigratingFolder.Invoke(new MethodInvoker(delegate
                {
                    this.toolTip1.SetToolTip(labelMigratingFolder, "Extracting items from selected items.");
                }));
                // The bar runs from 0 to N, where N is the number of selected rows. Each row sets
                // Value to its 1-based index, so the last of N rows fills the bar exactly.
                progressBar1.Invoke(new MethodInvoker(delegate
                {
                    progressBar1.Minimum = 0;
                }));
                // Value is cleared before Maximum is changed, so a high value left over from an
                // earlier run is gone before the new range is applied.
                progressBar1.Invoke(new MethodInvoker(delegate
                {
                    progressBar1.Value = 0;
                }));
                // iProcessing is reset to zero here and is not read or changed anywhere else in
                // this method.
                iProcessing = 0;
                // With no rows selected, Maximum becomes 0 and no loop runs. The finishing code at
                // the end raises it to 1 so the bar can still show as full.
                progressBar1.Invoke(new MethodInvoker(delegate
                {
                    progressBar1.Maximum = Kernel_Email_Converter.m_DGV_Selected.Count;
                }));
                // m_bool is the stop flag that every branch tests before each row. Clearing it
                // here keeps a stop from an earlier run from ending this one at once. If it
                // becomes true during the run, the current loop breaks and the final label reads
                // as aborted.
                m_bool = false;
                // m_StartDateTime serves as the timestamp of each log entry below. It is
                // reassigned to DateTime.Now right before every WriteLog and WriteLogOuter call,
                // so each entry carries its own time.
                DateTime m_StartDateTime = DateTime.Now;
                string m_FileName = m_StartDateTime.ToString("dd-MM-yyyy_hh-mm-ss");
                // Every attachment from every source type is written flat into this one folder,
                // with no subfolder per message. Two attachments whose cleaned names are equal
                // therefore get the same target path, and FunToSaveAttachmentUnique receives both.
                string folderPathNew = Kernel_Email_Converter.m_MainPath;
                // CreateDirectory also creates any missing parent folders. If it throws, for
                // example on a bad path or missing rights, control goes to the outer catch and no
                // row is processed.
                if (!Directory.Exists(Kernel_Email_Converter.m_MainPath))
                {
                    Directory.CreateDirectory(Kernel_Email_Converter.m_MainPath);
                }
                // OLM sources: the single OLM file in m_ViewFile is opened once, and each selected
                // row's Tag holds an OlmMessageInfo for one message inside it.
                if (Kernel_Email_Converter.m_ViewType == "OLM")
                {
                    // iterate is the 1-based row number. It drives the progress bar, the status
                    // text and the free-copy item limit.
                    int iterate = 1;
                    // m_OLM is a form field, so the open storage stays reachable until it is
                    // disposed after the loop. If FromFile throws, the outer catch logs it, the
                    // loop never runs and the final status text is not set.
                    m_OLM = Aspose.Email.Storage.Olm.OlmStorage.FromFile(Kernel_Email_Converter.m_ViewFile);
                    foreach (DataGridViewRow dRow in Kernel_Email_Converter.m_DGV_Selected)
                    {
                        // Free or expired copies stop after ten rows. With 25 rows selected, rows
                        // 1 to 10 run and the loop breaks when iterate reaches 11. This test sits
                        // outside the row's try, and iterate grows for failed rows too, so failed
                        // rows count toward the ten.
                        if ((CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion) && iterate > 10) break;
                        // This try covers one row. A Tag of another type or a damaged message is
                        // logged by the catch below, and the loop moves on to the next row.
                        try
                        {
                            // The stop flag is checked before any work on the row, so a row that
                            // has already started always runs to the end of its attachments.
                            if (m_bool) break;
                            // The progress updates have their own empty catch, so a failed Invoke,
                            // for example while the form is closing, does not keep the row's
                            // attachments from being extracted.
                            try
                            {
                                progressBar1.Invoke(new MethodInvoker(delegate
                                {
                                    // Value is set to the row number. With N rows it runs from 1
                                    // to N and stays within the 0..N range set earlier.
                                    progressBar1.Value = iterate;
                                }));
                                label1.Invoke(new MethodInvoker(delegate
                                {
                                    // Shows text like "Extracting item No.- 3 of 12", reading the
                                    // total from m_DGV_Selected each time.
                                    label1.Text = "Extracting item No.- " + iterate.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString();
                                }));
                            }
                            catch (Exception) { }
                            // ExtractMapiMessage loads the message the OlmMessageInfo describes,
                            // and only its Attachments collection is kept. A Tag of any other type
                            // throws InvalidCastException here, which the row catch logs.
                            Aspose.Email.Mapi.MapiAttachmentCollection listMapiAttachment = m_OLM.ExtractMapiMessage((Aspose.Email.Storage.Olm.OlmMessageInfo)dRow.Tag).Attachments;
                            // A message with no attachments does nothing. The row still reaches
                            // the counter step below.
                            if (listMapiAttachment.Count != 0)
                            {
                                // Each attachment is handled on its own. A failure while saving
                                // one is caught inside, so the remaining attachments of the
                                // message are still tried.
                                foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in listMapiAttachment)
                                {
                                    // Attachments with a null or empty LongFileName are skipped
                                    // without a log entry. Only the PST branch further down falls
                                    // back to DisplayName.
                                    if (!string.IsNullOrEmpty(mapiAttachment.LongFileName))
                                    {
                                        // Three cases follow. With the filter off, every named
                                        // attachment is saved. In include mode only listed
                                        // extensions are saved. In exclude mode every extension
                                        // except the listed ones is saved.
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Include mode starts from false and turns true on
                                                // any match. The loop does not stop at the first
                                                // hit, but no later entry can turn the flag back, so
                                                // one match is enough.
                                                bool BoolExt = false;
                                                // m_ExtFilter is only enumerated. An empty list
                                                // leaves the flag false, so include mode with an
                                                // empty list saves nothing.
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    // GetExtension keeps the leading dot, so
                                                    // "Report.PDF" gives ".PDF". That matches an entry
                                                    // ".pdf" under the ignore-case comparison, but not
                                                    // an entry "pdf". A name with no dot gives an empty
                                                    // string, which matches only an empty entry.
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = true;
                                                    }
                                                }
                                                if (BoolExt)
                                                {
                                                    // In include mode, an exception thrown while
                                                    // cleaning or saving goes to the empty catch at the
                                                    // end of this block. It leaves no log entry, whereas
                                                    // the exclude and no-filter paths log such errors.
                                                    try
                                                    {
                                                        // The attachment's own long name becomes the output
                                                        // file name; the message subject or sender plays no
                                                        // part in it.
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        // Each character listed by
                                                        // Path.GetInvalidFileNameChars is replaced with '_'.
                                                        // For example, "Q1:Q2?.xlsx" becomes "Q1_Q2_.xlsx".
                                                        // Both slash characters are in that set, so the
                                                        // cleaned name is a single segment and adds no
                                                        // folders under folderPathNew.
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            // The Contains test only avoids a needless Replace
                                                            // call; Replace on its own would give the same
                                                            // string.
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        // An attachment whose BinaryData is null is not
                                                        // handed to the save call. A line naming the file
                                                        // goes to WriteLog instead.
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            // The target path is the output folder, a literal
                                                            // backslash and the cleaned name. The second
                                                            // argument is the string "OST/PST" in every branch
                                                            // of this method, here for an OLM source.
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            // The timestamp is taken just before the write, so
                                                            // the entry shows when the empty attachment was met,
                                                            // not when the run began.
                                                            m_StartDateTime = System.DateTime.Now;
                                                            // WriteLog receives the timestamp, the cleaned name
                                                            // and a separator line followed by blank lines.
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            // The second log is written only when
                                                            // m_BoolLogReport is true. It gets the same text
                                                            // with a shorter tail.
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception) { }
                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode inverts the start value: the flag
                                                // stays true unless some entry matches. With the
                                                // filter [".exe"], "setup.EXE" is skipped and
                                                // "notes.txt" is saved. An empty list saves every
                                                // named attachment.
                                                bool BoolExt = true;
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    // The comparison is the same ignore-case test on the
                                                    // dotted extension that include mode uses, so the
                                                    // same form of entry works for both modes.
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = false;
                                                    }
                                                }
                                                // Only attachments whose extension is not listed get
                                                // past this test.
                                                if (BoolExt)
                                                {
                                                    try
                                                    {
                                                        // The cleaning is the same as in include mode, so
                                                        // the same cleaned name is produced whichever mode
                                                        // saves the file.
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        // A null BinaryData is logged as not saved, as in
                                                        // include mode.
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            // Same save call and arguments as the include path.
                                                            // Only the filter outcome that leads here differs.
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        // The shorter report copy is written only when
                                                        // m_BoolLogReport is set; WriteLog is always
                                                        // written.
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With the filter off, every attachment that has a
                                            // LongFileName is cleaned and passed on, whatever its
                                            // extension.
                                            try
                                            {
                                                string fileNameAtc = mapiAttachment.LongFileName;
                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                {
                                                    if (fileNameAtc.Contains(c))
                                                    {
                                                        fileNameAtc = fileNameAtc.Replace(c, '_');
                                                    }
                                                }
                                                // Even with no filter, an attachment without data is
                                                // logged by name rather than passed to the save
                                                // call.
                                                if (mapiAttachment.BinaryData != null)
                                                {
                                                    // The save call is the same as in both filter modes.
                                                    FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                }
                                                else
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                    }
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                // Save failures without a filter are logged in the
                                                // same two-level format as in exclude mode.
                                                m_StartDateTime = System.DateTime.Now;
                                                WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The row catch gets errors from the Tag cast, from ExtractMapiMessage
                            // and from enumerating the attachments. The row's attachments that
                            // were saved before the error stay saved.
                            m_StartDateTime = System.DateTime.Now;
                            WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                        // iterate grows for every row that reaches this line, whether it saved,
                        // skipped or failed. This keeps the bar and the free-copy limit in step
                        // with the rows visited.
                        iterate++;
                    }
                    // The storage is released after the loop, whether it ended normally, hit the
                    // ten-row limit or was stopped by m_bool.
                    m_OLM.Dispose();
                    // Clearing the field lets later code tell that no OLM store is open.
                    m_OLM = null;
                }
                else if (Kernel_Email_Converter.m_ViewType == "MBOX File")
                {
                    // This branch has its own try. A failure to read the MBOX is logged here, and
                    // the method still goes on to set the final status.
                    try
                    {
                        // funToReadMBOX reads the file in m_ViewFile. The list it returns serves
                        // only as a gate: if it is empty, no row is processed, even though each
                        // row carries its own message in Tag.
                        List<Aspose.Email.MailMessage> l_MailMessage = funToReadMBOX(Kernel_Email_Converter.m_ViewFile);
                        // A list with at least one message lets every selected row through. Its
                        // size is not compared with the number of rows.
                        if (l_MailMessage.Count > 0)
                        {
                            // This loop has no ten-item limit and no size tally, so free and
                            // expired copies are not capped in this branch.
                            int iterate = 1;
                            foreach (DataGridViewRow dRow in Kernel_Email_Converter.m_DGV_Selected)
                            {
                                try
                                {
                                    // The stop flag is tested before the row's UI update, so a
                                    // stopped run does not move the bar one step further.
                                    if (m_bool) break;
                                    // A failed progress update is dropped so the row still gets
                                    // extracted.
                                    try
                                    {
                                        progressBar1.Invoke(new MethodInvoker(delegate
                                        {
                                            progressBar1.Value = iterate;
                                        }));
                                        label1.Invoke(new MethodInvoker(delegate
                                        {
                                            label1.Text = "Extracting item No.- " + iterate.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString();
                                        }));
                                    }
                                    catch (Exception) { }
                                    // Here the Tag holds an Aspose MailMessage. It is converted to
                                    // a MapiMessage to get the same MapiAttachment type the other
                                    // branches use, so the filter and save steps below keep the
                                    // same shape.
                                    Aspose.Email.Mapi.MapiAttachmentCollection listMapiAttachment = Aspose.Email.Mapi.MapiMessage.FromMailMessage((Aspose.Email.MailMessage)dRow.Tag).Attachments;
                                    // A message without attachments adds nothing. The row counter
                                    // still moves on.
                                    if (listMapiAttachment.Count != 0)
                                    {
                                        foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in listMapiAttachment)
                                        {
                                            // MBOX attachments without a LongFileName are skipped,
                                            // with no DisplayName fallback.
                                            if (!string.IsNullOrEmpty(mapiAttachment.LongFileName))
                                            {
                                                // The filter settings are read again for every
                                                // attachment.
                                                if (ExtractAttachments.m_BoolFilter)
                                                {
                                                    if (ExtractAttachments.m_BoolInclude)
                                                    {
                                                        // Include test: true after any match in m_ExtFilter.
                                                        // For example, ".zip" in the list lets "data.ZIP"
                                                        // through.
                                                        bool BoolExt = false;
                                                        foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                        {
                                                            if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                            {
                                                                BoolExt = true;
                                                            }
                                                        }
                                                        // An unmatched extension in include mode is skipped
                                                        // without a log entry.
                                                        if (BoolExt)
                                                        {
                                                            // Errors while saving in include mode end in the
                                                            // empty catch below and are not logged.
                                                            try
                                                            {
                                                                string fileNameAtc = mapiAttachment.LongFileName;
                                                                // The same invalid-character replacement as in the
                                                                // OLM branch. For example, a name with a ':' gets a
                                                                // '_' in its place.
                                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                                {
                                                                    if (fileNameAtc.Contains(c))
                                                                    {
                                                                        fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                    }
                                                                }
                                                                // An attachment with null data is recorded in the
                                                                // log instead of being saved.
                                                                if (mapiAttachment.BinaryData != null)
                                                                {
                                                                    // The tag passed is still "OST/PST", although the
                                                                    // source here is an MBOX file.
                                                                    FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                                }
                                                                else
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                    {
                                                                        m_StartDateTime = System.DateTime.Now;
                                                                        WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception) { }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Exclude test: true unless some entry in
                                                        // m_ExtFilter matches the attachment's dotted
                                                        // extension.
                                                        bool BoolExt = true;
                                                        foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                        {
                                                            if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                            {
                                                                BoolExt = false;
                                                            }
                                                        }
                                                        // Only unlisted extensions reach the save step in
                                                        // exclude mode.
                                                        if (BoolExt)
                                                        {
                                                            try
                                                            {
                                                                string fileNameAtc = mapiAttachment.LongFileName;
                                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                                {
                                                                    if (fileNameAtc.Contains(c))
                                                                    {
                                                                        fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                    }
                                                                }
                                                                // A null data block is logged with the cleaned name,
                                                                // not saved.
                                                                if (mapiAttachment.BinaryData != null)
                                                                {
                                                                    FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                                }
                                                                else
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                    if (m_BoolLogReport)
                                                                    {
                                                                        m_StartDateTime = System.DateTime.Now;
                                                                        WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // With no filter, every named attachment in the MBOX
                                                    // message goes on to the save step.
                                                    try
                                                    {
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            // Same save call as the filter paths above.
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A conversion or enumeration error for this row is logged and
                                    // the loop continues with the next row.
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        m_StartDateTime = System.DateTime.Now;
                                        WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                }
                                // The counter grows even for a failed row, so the label's "No.- x
                                // of y" matches the position in the selection.
                                iterate++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from funToReadMBOX, or anything else outside a row's own try, end
                        // the whole MBOX branch here.
                        m_StartDateTime = System.DateTime.Now;
                        WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                        if (m_BoolLogReport)
                        {
                            m_StartDateTime = System.DateTime.Now;
                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                    }
                }
                else if (Kernel_Email_Converter.m_ViewType == "MBOX Folder" || Kernel_Email_Converter.m_ViewType == "MBOX Root Folder")
                {
                    // MBOX folder sources: each row's Tag is the path of one message file, and its
                    // bytes are counted toward usage.
                    try
                    {
                        // Row numbering starts at 1, the same as in every other branch.
                        int iterate = 1;
                        // intSizeMB adds up FileInfo.Length values, so it holds bytes for this
                        // run. It is added to the stored total after the loop.
                        long intSizeMB = 0;
                        // intSizeFree is the byte cap compared with the usage total for free and
                        // expired copies.
                        long intSizeFree = 268435456000;
                        foreach (DataGridViewRow dRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            try
                            {
                                // The stop flag is tested before the message is loaded, so a
                                // stopped run does not parse another file.
                                if (m_bool) break;
                                try
                                {
                                    progressBar1.Invoke(new MethodInvoker(delegate
                                    {
                                        progressBar1.Value = iterate;
                                    }));
                                    label1.Invoke(new MethodInvoker(delegate
                                    {
                                        label1.Text = "Extracting item No.- " + iterate.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString();
                                    }));
                                }
                                catch (Exception) { }
                                // The load options keep TNEF attachments, so their parts appear in
                                // the converted message's attachment list.
                                Aspose.Email.EmlLoadOptions l_load_option = new Aspose.Email.EmlLoadOptions();
                                l_load_option.PreserveTnefAttachments = true;
                                // The file at the Tag path is parsed as a MailMessage and then
                                // converted to a MapiMessage. This happens before the cap check
                                // below, so a row that the cap then stops has still been parsed.
                                Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(Aspose.Email.MailMessage.Load(dRow.Tag.ToString(), l_load_option));
                                // Only free or expired copies are capped. Licensed copies go
                                // straight on to the size count.
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                {
                                    // The cap uses the total as it stands before this row. If
                                    // m_UsedSizeFree is 268435455000 and 1000 bytes are already
                                    // counted, the sum equals 268435456000 and the loop breaks
                                    // before this row. A row is let through while the sum is below
                                    // the cap, even if its own size takes the total past it.
                                    if ((intSizeMB + CForLaunchUp.m_UsedSizeFree) >= intSizeFree) break;
                                }
                                // FileInfo reads the same path as the Tag. Its Length is added
                                // before the attachments are saved, so a row whose extraction
                                // fails later still counts toward usage.
                                System.IO.FileInfo fi = new System.IO.FileInfo(dRow.Tag.ToString());
                                intSizeMB += (int)fi.Length;
                                // The attachments come from the converted MapiMessage, so they
                                // have the same type as in the other branches.
                                Aspose.Email.Mapi.MapiAttachmentCollection listMapiAttachment = mapiMessage.Attachments;
                                if (listMapiAttachment.Count != 0)
                                {
                                    foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in listMapiAttachment)
                                    {
                                        // Attachments without a LongFileName are skipped; there is
                                        // no DisplayName fallback in this branch.
                                        if (!string.IsNullOrEmpty(mapiAttachment.LongFileName))
                                        {
                                            if (ExtractAttachments.m_BoolFilter)
                                            {
                                                if (ExtractAttachments.m_BoolInclude)
                                                {
                                                    // Include mode: the flag becomes true as soon as any
                                                    // listed extension matches.
                                                    bool BoolExt = false;
                                                    foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            BoolExt = true;
                                                        }
                                                    }
                                                    if (BoolExt)
                                                    {
                                                        // Include-mode save errors are dropped by the empty
                                                        // catch at the end of this block.
                                                        try
                                                        {
                                                            string fileNameAtc = mapiAttachment.LongFileName;
                                                            // Invalid name characters are replaced with '_'
                                                            // before the path is joined.
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (fileNameAtc.Contains(c))
                                                                {
                                                                    fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                }
                                                            }
                                                            // Null data is logged rather than saved.
                                                            if (mapiAttachment.BinaryData != null)
                                                            {
                                                                // The file goes into the single output folder, again
                                                                // tagged "OST/PST".
                                                                FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                            }
                                                            else
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception) { }
                                                    }
                                                }
                                                else
                                                {
                                                    // Exclude mode: a listed extension turns the flag
                                                    // false and the attachment is not saved.
                                                    bool BoolExt = true;
                                                    foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            BoolExt = false;
                                                        }
                                                    }
                                                    if (BoolExt)
                                                    {
                                                        try
                                                        {
                                                            string fileNameAtc = mapiAttachment.LongFileName;
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (fileNameAtc.Contains(c))
                                                                {
                                                                    fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                }
                                                            }
                                                            if (mapiAttachment.BinaryData != null)
                                                            {
                                                                // Same save step as the include path.
                                                                FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                            }
                                                            else
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no filter, every named attachment of the file
                                                // is saved.
                                                try
                                                {
                                                    string fileNameAtc = mapiAttachment.LongFileName;
                                                    foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                    {
                                                        if (fileNameAtc.Contains(c))
                                                        {
                                                            fileNameAtc = fileNameAtc.Replace(c, '_');
                                                        }
                                                    }
                                                    if (mapiAttachment.BinaryData != null)
                                                    {
                                                        FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                    }
                                                    else
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure while loading, sizing or enumerating one file is
                                // logged, and the loop moves on.
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                            // Counted for every row that reaches this line, including rows whose
                            // extraction failed.
                            iterate++;
                        }
                        // Licensed copies add this run's bytes to m_UsedSize and write it as value
                        // v12 under both m_LMkey and m_CUkey. Free or expired copies add to
                        // m_UsedSizeFree and write it as value v7 under m_LMkey only.
                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                        {
                            // Within this branch the type test always holds, so only intSizeMB > 0
                            // decides. A run that counted no bytes writes nothing.
                            if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" || Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && intSizeMB > 0)
                            {
                                try
                                {
                                    // The in-memory total is updated before encryption and
                                    // writing. If Encrypt or SetValue throws, the catch logs it
                                    // and m_UsedSize keeps the new value even though the stored
                                    // value does not.
                                    CForLaunchUp.m_UsedSize += intSizeMB;
                                    // The total is stored as its decimal string; for example,
                                    // 5242880 becomes "5242880" before encryption.
                                    string _value12 = CForLaunchUp.m_UsedSize.ToString();
                                    // The string is encrypted with AesOperation.Encrypt using the
                                    // IV and key returned by Export_Operation.funToIV and
                                    // funToAESKEY. The same cipher text is written to both keys.
                                    _value12 = AesOperation.Encrypt(_value12, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    // Both writes must finish before the closing block at the end
                                    // of the method closes these keys.
                                    m_LMkey.SetValue("v12", _value12);
                                    m_CUkey.SetValue("v12", _value12);
                                }
                                catch (Exception ex4)
                                {
                                    // A failed usage write is logged; the run's extracted files
                                    // stay in place.
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        m_StartDateTime = System.DateTime.Now;
                                        WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The same type test and zero check guard the free-copy usage write.
                            if ((Kernel_Email_Converter.m_ViewType == "MBOX Folder" || Kernel_Email_Converter.m_ViewType == "MBOX Root Folder") && intSizeMB > 0)
                            {
                                try
                                {
                                    // The free total grows by this run's bytes. This is the same
                                    // total that the per-row cap check reads, so the next run
                                    // starts from the higher value.
                                    CForLaunchUp.m_UsedSizeFree += intSizeMB;
                                    string _valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                    // Encrypted with the same IV and key as the licensed total.
                                    _valueFree = AesOperation.Encrypt(_valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                    // The free total is written as v7 and only under m_LMkey.
                                    m_LMkey.SetValue("v7", _valueFree);
                                }
                                catch (Exception ex4)
                                {
                                    // A failure while storing the free total is logged and the
                                    // method goes on.
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        m_StartDateTime = System.DateTime.Now;
                                        WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors outside the per-row handlers of the MBOX folder branch are logged
                        // here.
                        m_StartDateTime = System.DateTime.Now;
                        WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                        if (m_BoolLogReport)
                        {
                            m_StartDateTime = System.DateTime.Now;
                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                        // m_PS is cleared here, although this branch never opens it; it is cleared
                        // again after the whole chain of branches.
                        m_PS = null;
                    }
                }
                else if (Kernel_Email_Converter.m_ViewType == "EML Folder" || Kernel_Email_Converter.m_ViewType == "EML File")
                {
                    // EML sources, one message file per row. The byte count, the cap and the usage
                    // write work as in the MBOX folder branch, but the steps come in a different
                    // order.
                    long intSizeMB = 0;
                    int iterate = 1;
                    long intSizeFree = 268435456000;
                    foreach (DataGridViewRow dRow in Kernel_Email_Converter.m_DGV_Selected)
                    {
                        try {
                            // Here the cap check and the size count come before the stop check.
                            // When m_bool is set, the next row's size is still added before the
                            // loop breaks, so it is counted toward usage without being extracted.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                // Same rule as before: the loop breaks once the stored free total
                                // plus this run's bytes reaches intSizeFree.
                                if ((intSizeMB + CForLaunchUp.m_UsedSizeFree) >= intSizeFree) break;
                            }
                            // If the Tag path does not exist, reading Length throws
                            // FileNotFoundException. The row catch logs it, and the row adds
                            // nothing to the count.
                            System.IO.FileInfo fi = new System.IO.FileInfo(dRow.Tag.ToString());
                            intSizeMB += (int)fi.Length;
                            // The stop flag is checked only after the size has been added.
                            if (m_bool) break;
                            try
                            {
                                progressBar1.Invoke(new MethodInvoker(delegate
                                {
                                    progressBar1.Value = iterate;
                                }));
                                label1.Invoke(new MethodInvoker(delegate
                                {
                                    label1.Text = "Extracting item No.- " + iterate.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString();
                                }));
                            }
                            catch (Exception) { }
                            // TNEF attachments are preserved so their parts show up in the
                            // attachment list.
                            Aspose.Email.EmlLoadOptions l_load_option = new Aspose.Email.EmlLoadOptions();
                            l_load_option.PreserveTnefAttachments = true;
                            // Each file is loaded straight into a MapiMessage with the EML
                            // options; unlike the MBOX folder branch, it does not go through
                            // MailMessage.
                            Aspose.Email.Mapi.MapiAttachmentCollection listMapiAttachment = Aspose.Email.Mapi.MapiMessage.Load(dRow.Tag.ToString(), l_load_option).Attachments;
                            if (listMapiAttachment.Count != 0)
                            {
                                foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in listMapiAttachment)
                                {
                                    // Unnamed attachments are skipped; there is no DisplayName
                                    // fallback in this branch.
                                    if (!string.IsNullOrEmpty(mapiAttachment.LongFileName))
                                    {
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Include mode: any match among the listed
                                                // extensions allows the save.
                                                bool BoolExt = false;
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = true;
                                                    }
                                                }
                                                if (BoolExt)
                                                {
                                                    // Errors while saving in include mode are not
                                                    // logged.
                                                    try
                                                    {
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        // The name cleaning is the same as in every other
                                                        // branch.
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            // Saved flat into the output folder with the
                                                            // "OST/PST" tag.
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception) { }
                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode: any match blocks the save.
                                                bool BoolExt = true;
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = false;
                                                    }
                                                }
                                                if (BoolExt)
                                                {
                                                    try
                                                    {
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no filter, all named attachments are saved.
                                            try
                                            {
                                                string fileNameAtc = mapiAttachment.LongFileName;
                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                {
                                                    if (fileNameAtc.Contains(c))
                                                    {
                                                        fileNameAtc = fileNameAtc.Replace(c, '_');
                                                    }
                                                }
                                                if (mapiAttachment.BinaryData != null)
                                                {
                                                    FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                }
                                                else
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                    }
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                m_StartDateTime = System.DateTime.Now;
                                                WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The row's failure is logged. Its bytes may already have been added
                            // above.
                            m_StartDateTime = System.DateTime.Now;
                            WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                        // Counted for every row visited, as in the other branches.
                        iterate++;
                    }
                    // The usage update follows the same licensed/free split as the MBOX folder
                    // branch.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        // Both EML view types are in this list, so inside this branch the test is
                        // true whenever any bytes were counted.
                        if ((Kernel_Email_Converter.m_ViewType.Equals("EML Folder") || Kernel_Email_Converter.m_ViewType.Equals("MSG Folder") || Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder") || Kernel_Email_Converter.m_ViewType.Equals("EML File") || Kernel_Email_Converter.m_ViewType.Equals("MSG File") || Kernel_Email_Converter.m_ViewType.Equals("EMLX File")) && intSizeMB > 0)
                        {
                            try
                            {
                                // The licensed total grows by this run's bytes before it is
                                // encrypted and stored as v12.
                                CForLaunchUp.m_UsedSize += intSizeMB;
                                string _value12 = CForLaunchUp.m_UsedSize.ToString();
                                _value12 = AesOperation.Encrypt(_value12, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", _value12);
                                m_CUkey.SetValue("v12", _value12);
                            }
                            catch (Exception ex4)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if ((Kernel_Email_Converter.m_ViewType.Equals("EML Folder") || Kernel_Email_Converter.m_ViewType.Equals("MSG Folder") || Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder") || Kernel_Email_Converter.m_ViewType.Equals("EML File") || Kernel_Email_Converter.m_ViewType.Equals("MSG File") || Kernel_Email_Converter.m_ViewType.Equals("EMLX File")) && intSizeMB > 0)
                        {
                            try
                            {
                                // The free total grows by this run's bytes before it is encrypted
                                // and stored as v7.
                                CForLaunchUp.m_UsedSizeFree += intSizeMB;
                                string _valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                _valueFree = AesOperation.Encrypt(_valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v7", _valueFree);
                            }
                            catch (Exception ex4)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
                else if (Kernel_Email_Converter.m_ViewType == "EMLX Folder" || Kernel_Email_Converter.m_ViewType == "EMLX File")
                {
                    // EMLX sources. Counting and the usage write match the EML branch, but the
                    // order of the per-row checks differs.
                    long intSizeMB = 0;
                    int iterate = 1;
                    long intSizeFree = 268435456000;
                    foreach (DataGridViewRow dRow in Kernel_Email_Converter.m_DGV_Selected)
                    {
                        try
                        {
                            // Here the stop check comes first, then the cap, then the size count,
                            // so a stopped run adds nothing more to usage.
                            if (m_bool) break;
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                // The same cap rule on the stored free total plus this run's bytes
                                // applies.
                                if ((intSizeMB + CForLaunchUp.m_UsedSizeFree) >= intSizeFree) break;
                            }
                            System.IO.FileInfo fi = new System.IO.FileInfo(dRow.Tag.ToString());
                            // The file size is counted before extraction, so a row whose load
                            // fails still counts.
                            intSizeMB += (int)fi.Length;
                            try
                            {
                                progressBar1.Invoke(new MethodInvoker(delegate
                                {
                                    progressBar1.Value = iterate;
                                }));
                                label1.Invoke(new MethodInvoker(delegate
                                {
                                    label1.Text = "Extracting item No.- " + iterate.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString();
                                }));
                            }
                            catch (Exception) { }
                            Aspose.Email.EmlxLoadOptions l_load_option = new Aspose.Email.EmlxLoadOptions();
                            // The EMLX options keep embedded messages in their original format
                            // when the file is loaded into a MapiMessage.
                            l_load_option.PreserveEmbeddedMessageFormat = true;
                            // As in the EML branch, the path is loaded straight into a
                            // MapiMessage.
                            Aspose.Email.Mapi.MapiAttachmentCollection listMapiAttachment = Aspose.Email.Mapi.MapiMessage.Load(dRow.Tag.ToString(), l_load_option).Attachments;
                            if (listMapiAttachment.Count != 0)
                            {
                                foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in listMapiAttachment)
                                {
                                    // Unnamed attachments are skipped.
                                    if (!string.IsNullOrEmpty(mapiAttachment.LongFileName))
                                    {
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Include mode allows the save only when an
                                                // extension matches.
                                                bool BoolExt = false;
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = true;
                                                    }
                                                }
                                                if (BoolExt)
                                                {
                                                    // Include-mode errors are dropped without a log
                                                    // entry.
                                                    try
                                                    {
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            // Same flat save with the "OST/PST" tag.
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception) { }
                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode skips listed extensions.
                                                bool BoolExt = true;
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = false;
                                                    }
                                                }
                                                if (BoolExt)
                                                {
                                                    try
                                                    {
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no filter, every named attachment is saved.
                                            try
                                            {
                                                string fileNameAtc = mapiAttachment.LongFileName;
                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                {
                                                    if (fileNameAtc.Contains(c))
                                                    {
                                                        fileNameAtc = fileNameAtc.Replace(c, '_');
                                                    }
                                                }
                                                if (mapiAttachment.BinaryData != null)
                                                {
                                                    FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                }
                                                else
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                    }
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                m_StartDateTime = System.DateTime.Now;
                                                WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A row failure is logged and the loop goes on.
                            m_StartDateTime = System.DateTime.Now;
                            WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                        // Counted for each row visited.
                        iterate++;
                    }
                    // Usage is stored as in the EML branch: v12 under both keys for licensed
                    // copies, v7 under m_LMkey for free or expired ones.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        // Both EMLX view types are in the list, so the write happens whenever
                        // bytes were counted.
                        if ((Kernel_Email_Converter.m_ViewType.Equals("EML Folder") || Kernel_Email_Converter.m_ViewType.Equals("MSG Folder") || Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder") || Kernel_Email_Converter.m_ViewType.Equals("EML File") || Kernel_Email_Converter.m_ViewType.Equals("MSG File") || Kernel_Email_Converter.m_ViewType.Equals("EMLX File")) && intSizeMB > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize += intSizeMB;
                                string _value12 = CForLaunchUp.m_UsedSize.ToString();
                                _value12 = AesOperation.Encrypt(_value12, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", _value12);
                                m_CUkey.SetValue("v12", _value12);
                            }
                            catch (Exception ex4)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if ((Kernel_Email_Converter.m_ViewType.Equals("EML Folder") || Kernel_Email_Converter.m_ViewType.Equals("MSG Folder") || Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder") || Kernel_Email_Converter.m_ViewType.Equals("EML File") || Kernel_Email_Converter.m_ViewType.Equals("MSG File") || Kernel_Email_Converter.m_ViewType.Equals("EMLX File")) && intSizeMB > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree += intSizeMB;
                                string _valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                _valueFree = AesOperation.Encrypt(_valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v7", _valueFree);
                            }
                            catch (Exception ex4)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
                else if (Kernel_Email_Converter.m_ViewType == "MSG File" || Kernel_Email_Converter.m_ViewType == "MSG Folder" || Kernel_Email_Converter.m_ViewType == "MSG File Outlook")
                {
                    // MSG sources: one .msg file per row, with the same byte count and cap as the
                    // other file branches.
                    long intSizeMB = 0;
                    int iterate = 1;
                    long intSizeFree = 268435456000;
                    foreach (DataGridViewRow dRow in Kernel_Email_Converter.m_DGV_Selected)
                    {
                        try
                        {
                            // The stop flag is checked first, so a stopped run adds no further
                            // bytes.
                            if (m_bool) break;
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                // The same free-copy cap on the stored total plus this run's bytes
                                // applies.
                                if ((intSizeMB + CForLaunchUp.m_UsedSizeFree) >= intSizeFree) break;
                            }
                            // The row's Tag must be a file path. For "MSG File Outlook" rows this
                            // is also read as a path.
                            System.IO.FileInfo fi = new System.IO.FileInfo(dRow.Tag.ToString());
                            intSizeMB += (int)fi.Length;
                            try
                            {
                                progressBar1.Invoke(new MethodInvoker(delegate
                                {
                                    progressBar1.Value = iterate;
                                }));
                                label1.Invoke(new MethodInvoker(delegate
                                {
                                    label1.Text = "Extracting item No.- " + iterate.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString();
                                }));
                            }
                            catch (Exception) { }
                            // Default MsgLoadOptions are used; no special option is set for MSG
                            // files.
                            Aspose.Email.MsgLoadOptions l_load_option = new Aspose.Email.MsgLoadOptions();
                            // The .msg file is loaded straight into a MapiMessage, and only its
                            // attachments are used.
                            Aspose.Email.Mapi.MapiAttachmentCollection listMapiAttachment = Aspose.Email.Mapi.MapiMessage.Load(dRow.Tag.ToString(), l_load_option).Attachments;
                            if (listMapiAttachment.Count != 0)
                            {
                                foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in listMapiAttachment)
                                {
                                    // Unnamed attachments are skipped here as well.
                                    if (!string.IsNullOrEmpty(mapiAttachment.LongFileName))
                                    {
                                        if (ExtractAttachments.m_BoolFilter)
                                        {
                                            if (ExtractAttachments.m_BoolInclude)
                                            {
                                                // Include mode: the save is allowed on any matching
                                                // extension.
                                                bool BoolExt = false;
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = true;
                                                    }
                                                }
                                                if (BoolExt)
                                                {
                                                    // Errors in the include path are not logged.
                                                    try
                                                    {
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            // Saved with the same "OST/PST" tag as every other
                                                            // source.
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception) { }
                                                }
                                            }
                                            else
                                            {
                                                // Exclude mode: a listed extension blocks the save.
                                                bool BoolExt = true;
                                                foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                {
                                                    if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                    {
                                                        BoolExt = false;
                                                    }
                                                }
                                                if (BoolExt)
                                                {
                                                    try
                                                    {
                                                        string fileNameAtc = mapiAttachment.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (fileNameAtc.Contains(c))
                                                            {
                                                                fileNameAtc = fileNameAtc.Replace(c, '_');
                                                            }
                                                        }
                                                        if (mapiAttachment.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                        }
                                                        else
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no filter, every named attachment is saved.
                                            try
                                            {
                                                string fileNameAtc = mapiAttachment.LongFileName;
                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                {
                                                    if (fileNameAtc.Contains(c))
                                                    {
                                                        fileNameAtc = fileNameAtc.Replace(c, '_');
                                                    }
                                                }
                                                if (mapiAttachment.BinaryData != null)
                                                {
                                                    FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                }
                                                else
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                    }
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                m_StartDateTime = System.DateTime.Now;
                                                WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one .msg file is logged and does not stop the loop.
                            m_StartDateTime = System.DateTime.Now;
                            WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                        // Counted for every row visited.
                        iterate++;
                    }
                    // Usage is split between licensed and free copies as in the other file
                    // branches.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        // "MSG File Outlook" enters this branch but is not in this list. For that
                        // type, the bytes counted are neither added to either usage total nor
                        // written to the registry.
                        if ((Kernel_Email_Converter.m_ViewType.Equals("EML Folder") || Kernel_Email_Converter.m_ViewType.Equals("MSG Folder") || Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder") || Kernel_Email_Converter.m_ViewType.Equals("EML File") || Kernel_Email_Converter.m_ViewType.Equals("MSG File") || Kernel_Email_Converter.m_ViewType.Equals("EMLX File")) && intSizeMB > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize += intSizeMB;
                                string _value12 = CForLaunchUp.m_UsedSize.ToString();
                                _value12 = AesOperation.Encrypt(_value12, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v12", _value12);
                                m_CUkey.SetValue("v12", _value12);
                            }
                            catch (Exception ex4)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        // The free-copy write has the same type list, so "MSG File Outlook" is
                        // left out here too.
                        if ((Kernel_Email_Converter.m_ViewType.Equals("EML Folder") || Kernel_Email_Converter.m_ViewType.Equals("MSG Folder") || Kernel_Email_Converter.m_ViewType.Equals("EMLX Folder") || Kernel_Email_Converter.m_ViewType.Equals("EML File") || Kernel_Email_Converter.m_ViewType.Equals("MSG File") || Kernel_Email_Converter.m_ViewType.Equals("EMLX File")) && intSizeMB > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree += intSizeMB;
                                string _valueFree = CForLaunchUp.m_UsedSizeFree.ToString();
                                _valueFree = AesOperation.Encrypt(_valueFree, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v7", _valueFree);
                            }
                            catch (Exception ex4)
                            {
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex4.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Every view type not matched above lands here, including "Outlook" and
                    // "OST/PST". The store at m_ViewFile is opened as a PersonalStorage, and each
                    // row's Tag, as a string, names the message to read attachments from.
                    try
                    {
                        // This branch has no item limit and no size cap.
                        int iterate = 1;
                        // m_PS is a form field. It is disposed after the loop, or in the catch if
                        // an error escapes the loop.
                        m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Kernel_Email_Converter.m_ViewFile);
                        foreach (DataGridViewRow dRow in Kernel_Email_Converter.m_DGV_Selected)
                        {
                            try
                            {
                                // The stop flag is checked before the row is touched, so a stopped
                                // run reads nothing more from the store.
                                if (m_bool) break;
                                try
                                {
                                    progressBar1.Invoke(new MethodInvoker(delegate
                                    {
                                        progressBar1.Value = iterate;
                                    }));
                                    label1.Invoke(new MethodInvoker(delegate
                                    {
                                        label1.Text = "Extracting item No.- " + iterate.ToString() + " of " + Kernel_Email_Converter.m_DGV_Selected.Count.ToString();
                                    }));
                                }
                                catch (Exception) { }
                                // PersonalStorage.ExtractAttachments is given the Tag's string
                                // form and returns that message's attachments directly, without
                                // loading the whole message.
                                Aspose.Email.Mapi.MapiAttachmentCollection listMapiAttachment = m_PS.ExtractAttachments(dRow.Tag.ToString());
                                // An empty collection adds nothing for this row.
                                if (listMapiAttachment.Count != 0)
                                {
                                    foreach (Aspose.Email.Mapi.MapiAttachment mapiAttachment in listMapiAttachment)
                                    {
                                        // This branch alone falls back: when LongFileName is
                                        // empty, DisplayName is used further down for both the
                                        // filter test and the file name.
                                        if (!string.IsNullOrEmpty(mapiAttachment.LongFileName))
                                        {
                                            if (ExtractAttachments.m_BoolFilter)
                                            {
                                                if (ExtractAttachments.m_BoolInclude)
                                                {
                                                    // Include mode on LongFileName: the save is allowed
                                                    // on any match.
                                                    bool BoolExt = false;
                                                    foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            BoolExt = true;
                                                        }
                                                    }
                                                    if (BoolExt)
                                                    {
                                                        // Include-mode errors are dropped by the empty
                                                        // catch.
                                                        try
                                                        {
                                                            string fileNameAtc = mapiAttachment.LongFileName;
                                                            // Invalid characters in LongFileName become '_'.
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (fileNameAtc.Contains(c))
                                                                {
                                                                    fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                }
                                                            }
                                                            if (mapiAttachment.BinaryData != null)
                                                            {
                                                                // Saved into the output folder with the "OST/PST"
                                                                // tag, which here matches the source for PST stores.
                                                                FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                            }
                                                            else
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception) { }
                                                    }
                                                }
                                                else
                                                {
                                                    // Exclude mode on LongFileName: listed extensions
                                                    // are skipped.
                                                    bool BoolExt = true;
                                                    foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(mapiAttachment.LongFileName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            BoolExt = false;
                                                        }
                                                    }
                                                    if (BoolExt)
                                                    {
                                                        try
                                                        {
                                                            string fileNameAtc = mapiAttachment.LongFileName;
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (fileNameAtc.Contains(c))
                                                                {
                                                                    fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                }
                                                            }
                                                            if (mapiAttachment.BinaryData != null)
                                                            {
                                                                FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                            }
                                                            else
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no filter, every attachment with a
                                                // LongFileName is saved.
                                                try
                                                {
                                                    string fileNameAtc = mapiAttachment.LongFileName;
                                                    foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                    {
                                                        if (fileNameAtc.Contains(c))
                                                        {
                                                            fileNameAtc = fileNameAtc.Replace(c, '_');
                                                        }
                                                    }
                                                    if (mapiAttachment.BinaryData != null)
                                                    {
                                                        FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                    }
                                                    else
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                    }
                                                }
                                            }
                                        }
                                        else if (!string.IsNullOrEmpty(mapiAttachment.DisplayName))
                                        {
                                            // Reached only when LongFileName is empty and
                                            // DisplayName is not. The same three filter cases run,
                                            // this time on DisplayName.
                                            if (ExtractAttachments.m_BoolFilter)
                                            {
                                                if (ExtractAttachments.m_BoolInclude)
                                                {
                                                    // Include mode tested against the display name's
                                                    // extension.
                                                    bool BoolExt = false;
                                                    foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        // If DisplayName has no dot, GetExtension gives an
                                                        // empty string. Include mode then skips the
                                                        // attachment unless the list holds an empty entry,
                                                        // while exclude mode keeps it.
                                                        if (GetExtension(mapiAttachment.DisplayName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            BoolExt = true;
                                                        }
                                                    }
                                                    if (BoolExt)
                                                    {
                                                        // Errors in this include path are dropped as well.
                                                        try
                                                        {
                                                            // The display name, after cleaning, becomes the
                                                            // output file name.
                                                            string fileNameAtc = mapiAttachment.DisplayName;
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (fileNameAtc.Contains(c))
                                                                {
                                                                    fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                }
                                                            }
                                                            // An attachment without data is logged under its
                                                            // cleaned display name.
                                                            if (mapiAttachment.BinaryData != null)
                                                            {
                                                                // Saved with the same call and tag as the long-name
                                                                // path.
                                                                FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                            }
                                                            else
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception) { }
                                                    }
                                                }
                                                else
                                                {
                                                    // Exclude mode tested against the display name's
                                                    // extension.
                                                    bool BoolExt = true;
                                                    foreach (string str11 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(mapiAttachment.DisplayName).Equals(str11, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            BoolExt = false;
                                                        }
                                                    }
                                                    if (BoolExt)
                                                    {
                                                        try
                                                        {
                                                            // The display name is cleaned the same way before
                                                            // saving.
                                                            string fileNameAtc = mapiAttachment.DisplayName;
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (fileNameAtc.Contains(c))
                                                                {
                                                                    fileNameAtc = fileNameAtc.Replace(c, '_');
                                                                }
                                                            }
                                                            if (mapiAttachment.BinaryData != null)
                                                            {
                                                                FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                            }
                                                            else
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    m_StartDateTime = System.DateTime.Now;
                                                                    WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                m_StartDateTime = System.DateTime.Now;
                                                                WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With no filter, the attachment is saved under its
                                                // cleaned display name.
                                                try
                                                {
                                                    // Only the source of the name differs from the
                                                    // long-name path above.
                                                    string fileNameAtc = mapiAttachment.DisplayName;
                                                    foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                    {
                                                        if (fileNameAtc.Contains(c))
                                                        {
                                                            fileNameAtc = fileNameAtc.Replace(c, '_');
                                                        }
                                                    }
                                                    if (mapiAttachment.BinaryData != null)
                                                    {
                                                        FunToSaveAttachmentUnique(folderPathNew + "\\" + fileNameAtc, "OST/PST", mapiAttachment);
                                                    }
                                                    else
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLog(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            m_StartDateTime = System.DateTime.Now;
                                                            WriteLogOuter(m_StartDateTime.ToString() + "___    \n" + fileNameAtc + "   can't be saved due to null data.\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    m_StartDateTime = System.DateTime.Now;
                                                    WriteLog(m_StartDateTime.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        m_StartDateTime = System.DateTime.Now;
                                                        WriteLogOuter(m_StartDateTime.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure for one entry is logged, and the store stays open for
                                // the next row.
                                m_StartDateTime = System.DateTime.Now;
                                WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    m_StartDateTime = System.DateTime.Now;
                                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                            }
                            // Counted for every row visited.
                            iterate++;
                        }
                        // The store is released once the loop ends, whether it finished normally
                        // or was stopped by m_bool.
                        m_PS.Dispose();
                        m_PS = null;
                    }
                    catch (Exception ex)
                    {
                        // Reached when opening the store fails or an error escapes the loop.
                        m_StartDateTime = System.DateTime.Now;
                        WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                        if (m_BoolLogReport)
                        {
                            m_StartDateTime = System.DateTime.Now;
                            WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                        }
                        // The store is disposed here only if it was opened before the failure, so
                        // an opened file is not left held.
                        if (m_PS != null)
                        {
                            m_PS.Dispose();
                        }
                        // The field is cleared in both the success and failure paths.
                        m_PS = null;
                    }
                }
                // Cleared after whichever branch ran, so no branch leaves a store reference on the
                // form.
                m_PS = null;
                // The stop flag decides between the aborted and completed messages. Both paths
                // then set button1 to "Done" and fill the bar.
                if (m_bool)
                {
                    label1.Invoke(new MethodInvoker(delegate
                    {
                        // Shown when a loop broke because m_bool was set, even if the stop came on
                        // the last row.
                        label1.Text = "Data extraction aborted by the user.";
                    }));
                    button1.Invoke(new MethodInvoker(delegate
                    {
                        // The button text changes to "Done" whether the run was stopped or
                        // finished.
                        button1.Text = "Done";
                    }));
                    try
                    {
                        // Maximum is 0 when no rows were selected. It is raised to 1 first, then
                        // Value is set to it, so the bar shows full instead of empty. In the other
                        // order Value would be set to 0 and the bar would stay empty.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(new MethodInvoker(delegate
                            {
                                progressBar1.Maximum = 1;
                            }));
                            progressBar1.Invoke(new MethodInvoker(delegate
                            {
                                progressBar1.Value = progressBar1.Maximum;
                            }));
                        }
                        else
                        {
                            // With rows present, the bar is filled to Maximum. This also covers
                            // loops that stopped early at a cap or a limit.
                            progressBar1.Invoke(new MethodInvoker(delegate
                            {
                                progressBar1.Value = progressBar1.Maximum;
                            }));
                        }
                    }
                    catch (Exception) { }
                }
                else
                {
                    // The completed text is also shown when a free-copy limit or the byte cap
                    // ended the loop early, because only m_bool selects the aborted text.
                    label1.Invoke(new MethodInvoker(delegate
                    {
                        label1.Text = "Extraction Completed.";
                    }));
                    button1.Invoke(new MethodInvoker(delegate
                    {
                        // The same "Done" label is used as on the aborted path.
                        button1.Text = "Done";
                    }));
                    try
                    {
                        // The same zero-row handling as on the aborted path, so an empty selection
                        // still ends with a full bar.
                        if (progressBar1.Maximum == 0)
                        {
                            progressBar1.Invoke(new MethodInvoker(delegate
                            {
                                progressBar1.Maximum = 1;
                            }));
                            progressBar1.Invoke(new MethodInvoker(delegate
                            {
                                progressBar1.Value = progressBar1.Maximum;
                            }));
                        }
                        else
                        {
                            // Fills the bar for a normal finish.
                            progressBar1.Invoke(new MethodInvoker(delegate
                            {
                                progressBar1.Value = progressBar1.Maximum;
                            }));
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception ex)
            {
                // The try block's m_StartDateTime is out of scope in this catch, so a new local is
                // declared for the timestamp.
                DateTime m_StartDateTime = System.DateTime.Now;
                WriteLog(m_StartDateTime.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    m_StartDateTime = System.DateTime.Now;
                    WriteLogOuter(m_StartDateTime.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // This block runs after the try completes and after the outer catch. It does not run
            // after the early returns from the license check.
            try
            {
                // button2 is re-enabled only when m_Choosed is "Attachment_Selected"; in other
                // modes its state is left as it was.
                if (Kernel_Email_Converter.m_Choosed == "Attachment_Selected")
                {
                    button2.Invoke(new MethodInvoker(delegate
                    {
                        button2.Enabled = true;
                    }));
                }
                // The keys are closed here, after the usage writes above, so those writes must
                // stay before this block. The null checks cover a key that was never opened.
                if (m_LMkey != null)
                {
                    m_LMkey.Close();
                }
                // The second key is closed on the same terms, and any error while closing is
                // dropped by the empty catch.
                if (m_CUkey != null)
                {
                    m_CUkey.Close();
                }
            }
            catch (Exception) { }
        }
        #endregion
    }
}
