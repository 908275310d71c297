/*
 * Extracts attachments from the messages of an open PST store into a folder. It also gathers
 * e-mail addresses into per-category lists that can be written out as a CSV or XLSX sheet. The two
 * extraction methods differ only in how a message is named: one uses MessageInfo entries and the
 * other uses entry ID strings. Both read from the shared m_PS store, apply the extension filter
 * held in static fields of ExtractAttachments, clean each file name and pass it to
 * FunToSaveAttachmentUnique, then dispose m_PS and set it to null. add_address_to_list fills the
 * shared address lists, and save_email_addresses later writes the categories selected by the
 * m_Bool flags, one column each.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Cells;
using static System.IO.Path;
namespace RenbeRix
{
    public partial class MigrationLevel : System.Windows.Forms.Form
    {
        #region FunToExtractAttachmentPst
        /// <summary>
        /// Walks msgColl in order and asks m_PS for each message's attachments. Every attachment
        /// that has a name and passes the extension filter is saved under the folder returned by
        /// strToCreateDirectory. Failures are caught at three levels (one attachment, one message,
        /// the whole run) so a bad item is logged and the run goes on. Because m_PS is disposed and
        /// nulled at the end, a caller must assign a fresh store to m_PS before every call.
        /// </summary>
        public void FunToExtractAttachmentPstMIC(string strPath, FolderIdGetSet objSubNode, FolderIdGetSet objGS, MessageInfoCollection msgColl, bool recursive)
        {
            try
            {
                int iTotal = 0;
                // An empty collection gives a total of 0, which still reaches strToCreateDirectory
                // below; only the extraction loop is skipped.
                if (msgColl == null || msgColl.Count == 0)
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = msgColl.Count;
                }
                string strfilepath = "";
                // The returned string is the folder prefix for every saved attachment in this run.
                // It is requested before any message is read, so it is obtained even when there is
                // nothing to extract.
                strfilepath = strToCreateDirectory(strPath, iTotal);
                // With no messages the whole branch is skipped, including the Dispose call at its
                // end, so m_PS stays open after an empty run.
                if (msgColl.Count > 0)
                {
                    // Invoke runs the assignment on the thread that owns progressBar1 and waits
                    // for it, so this method can run on a worker thread without touching the
                    // control directly. Maximum is the message count, e.g. 5 for five messages.
                    progressBar1.Invoke((Action)delegate
                    {
                        progressBar1.Maximum = iTotal;
                    });
                    // Messages are processed strictly in collection order, one at a time, and the
                    // loop index drives both the progress display and the item fetched from
                    // msgColl.
                    for (int iMsgs = 0; iMsgs < iTotal; iMsgs++)
                    {
                        try
                        {
                            // m_bool is polled once at the start of each message, so a stop
                            // request takes effect only between messages. The break still leads to
                            // the Dispose below, so the store is released on an early stop as
                            // well.
                            if (m_bool == true)
                                break;
                            // UI updates sit in their own try whose catch is empty, so a failed
                            // Invoke (for example, on a control whose handle is gone) never stops
                            // the extraction of the current message.
                            try
                            {
                                progressBar1.Invoke((Action)delegate
                                {
                                    // The bar gets the 0-based index before the message is
                                    // processed. With five messages it shows 0 through 4 and is
                                    // not moved to Maximum inside this method.
                                    progressBar1.Value = iMsgs;
                                });
                                label1.Invoke((Action)delegate
                                {
                                    // The label counts from 1: with iTotal 5 and iMsgs 2 it reads
                                    // "Extracting item No.- 3 of 5".
                                    label1.Text = "Extracting item No.- " + (iMsgs + 1) + " of " + iTotal;
                                });
                            }
                            catch (Exception) 
                            {
                            }
                            MessageInfo msg = msgColl[iMsgs];
                            // The attachments come from the shared m_PS store, so this call needs
                            // m_PS to be open. An exception here is caught by the per-message
                            // handler and only this message is skipped.
                            MapiAttachmentCollection attachments = m_PS.ExtractAttachments(msg);
                            {
                                // A message without attachments adds nothing and goes straight to
                                // the next index.
                                if (attachments.Count > 0)
                                {
                                    foreach (var attachment in attachments)
                                    {
                                        // Attachments with a null or empty long file name are
                                        // skipped without any log entry, because the saved file
                                        // name is built from this value.
                                        if (!string.IsNullOrEmpty(attachment.LongFileName))
                                        {
                                            // When m_BoolFilter is false the else branch further
                                            // down saves every named attachment. Otherwise
                                            // m_BoolInclude picks between keeping only listed
                                            // extensions and dropping listed extensions.
                                            if (ExtractAttachments.m_BoolFilter == true)
                                            {
                                                // Include mode: an attachment is saved only if its
                                                // extension equals at least one entry of
                                                // m_ExtFilter, so an empty filter list saves nothing
                                                // in this mode.
                                                if (ExtractAttachments.m_BoolInclude == true)
                                                {
                                                    bool bMatch = false;
                                                    // GetExtension returns the extension with its
                                                    // leading dot, or an empty string when the name has
                                                    // none. The comparison ignores case under the
                                                    // current culture, so an entry ".pdf" matches
                                                    // "Report.PDF". A name without an extension matches
                                                    // only an empty entry.
                                                    foreach (string strCKExt in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(attachment.LongFileName).Equals(strCKExt, StringComparison.CurrentCultureIgnoreCase) == true)
                                                        {
                                                            bMatch = true;
                                                        }
                                                    }
                                                    // Only a match leads to saving; non-matching
                                                    // attachments are dropped silently.
                                                    if (bMatch == true)
                                                    {
                                                        try
                                                        {
                                                            // Each character that is invalid in a Windows file
                                                            // name is replaced with '_', so "Q3:plan?.xlsx"
                                                            // becomes "Q3_plan_.xlsx". The original LongFileName
                                                            // on the attachment is left unchanged.
                                                            string strfile = attachment.LongFileName;
                                                            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                                            foreach (char invalidChar in invalidFileNameChars)
                                                            {
                                                                if (strfile.Contains(invalidChar))
                                                                {
                                                                    strfile = strfile.Replace(invalidChar, '_');
                                                                }
                                                            }
                                                            // An attachment with no binary data cannot be
                                                            // written and is only logged, under its cleaned
                                                            // name.
                                                            if (attachment.BinaryData != null)
                                                            {
                                                                // The target is the run's folder, a backslash and
                                                                // the cleaned name, e.g. "D:\Out" and
                                                                // "Q3_plan_.xlsx" give "D:\Out\Q3_plan_.xlsx". This
                                                                // path, the "MSG" tag and the attachment itself go
                                                                // to FunToSaveAttachmentUnique.
                                                                FunToSaveAttachmentUnique(strfilepath + @"\" + strfile, "MSG", attachment);
                                                            }
                                                            else
                                                            {
                                                                // WriteLog always receives the entry; WriteLogOuter
                                                                // receives a shorter copy only when m_BoolLogReport
                                                                // is set. The same pairing is used by every handler
                                                                // in this file.
                                                                WriteLog(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport == true)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }

                                                        }
                                                        catch (Exception exe)
                                                        {
                                                            // This handler covers one attachment, so a failed
                                                            // rename or save is logged with its stack trace and
                                                            // the loop moves on to the next attachment of the
                                                            // same message.
                                                            WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport == true)
                                                            {
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Exclude mode starts by assuming the attachment is
                                                    // kept and clears the flag when any filter entry
                                                    // matches. An empty filter list therefore keeps
                                                    // every named attachment.
                                                    bool bMatch = true;
                                                    foreach (string strCKExt in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        // The same dot-and-case rule as in include mode
                                                        // applies: ".exe" excludes both "setup.EXE" and
                                                        // "tool.exe".
                                                        if (GetExtension(attachment.LongFileName).Equals(strCKExt, StringComparison.CurrentCultureIgnoreCase) == true)
                                                        {
                                                            bMatch = false;
                                                        }
                                                    }
                                                    if (bMatch == true)
                                                    {
                                                        try
                                                        {
                                                            // Name cleanup, null-data check and save follow the
                                                            // same steps as in include mode.
                                                            string strfile = attachment.LongFileName;
                                                            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                                            foreach (char invalidChar in invalidFileNameChars)
                                                            {
                                                                if (strfile.Contains(invalidChar))
                                                                {
                                                                    strfile = strfile.Replace(invalidChar, '_');
                                                                }
                                                            }
                                                            if (attachment.BinaryData != null)
                                                            {
                                                                FunToSaveAttachmentUnique(strfilepath + @"\" + strfile, "MSG", attachment);
                                                            }
                                                            else
                                                            {
                                                                WriteLog(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport == true)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception exe)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport == true)
                                                            {
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With filtering off, every attachment that has a
                                                // long file name reaches this save path.
                                                try
                                                {
                                                    string strfile = attachment.LongFileName;
                                                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                                    foreach (char invalidChar in invalidFileNameChars)
                                                    {
                                                        if (strfile.Contains(invalidChar))
                                                        {
                                                            strfile = strfile.Replace(invalidChar, '_');
                                                        }
                                                    }
                                                    if (attachment.BinaryData != null)
                                                    {
                                                        FunToSaveAttachmentUnique(strfilepath + @"\" + strfile, "MSG", attachment);
                                                    }
                                                    else
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport == true)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                                catch (Exception exe)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport == true)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                                    }
                                                }
                                            }
                                        }
                                        else { }
                                    }
                                }
                            }
                        }
                        catch (Exception exe)
                        {
                            // A failure anywhere in one message, such as ExtractAttachments
                            // throwing, is logged here and the loop continues with the next index.
                            WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    // The store is released after the loop, whether it ran to the end or stopped
                    // through m_bool. Setting the field to null marks that m_PS has to be assigned
                    // again before the next extraction.
                    m_PS.Dispose();
                    m_PS = null;
                }
                else { }
            }
            catch (Exception exe)
            {
                // The outer handler catches errors raised outside the per-message handler, such as
                // those from strToCreateDirectory or from setting up the progress bar, and logs
                // them the same way.
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }

        }
        /// <summary>
        /// Works the same way as FunToExtractAttachmentPstMIC, but each message is named by an
        /// entry ID string that is passed straight to m_PS.ExtractAttachments. The filter, name
        /// cleanup, logging, m_bool stop and final disposal of m_PS all behave identically. As with
        /// the other method, m_PS must hold an open store on entry and is null afterwards.
        /// </summary>
        public void FunToExtractAttachmentPstMID(string strPath, FolderIdGetSet objSubNode, FolderIdGetSet objGS, IList<string> msgIdes, bool recursive)
        {
            try
            {
                int iTotal = 0;
                // A null or empty ID list gives a total of 0 here, before the folder is requested.
                if (msgIdes == null || msgIdes.Count == 0)
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = msgIdes.Count;
                }
                string strfilepath = "";
                // The folder is requested with the ID count, including a count of 0.
                strfilepath = strToCreateDirectory(strPath, iTotal);
                // No IDs means no loop and no Dispose, so m_PS stays as it was.
                if (msgIdes.Count > 0)
                {
                    progressBar1.Invoke((Action)delegate
                    {
                        progressBar1.Maximum = iTotal;
                    });
                    for (int iMsgs = 0; iMsgs < iTotal; iMsgs++)
                    {
                        try
                        {
                            // A stop request is honoured only between messages; the current
                            // message always finishes first.
                            if (m_bool == true)
                                break;
                            try
                            {
                                // As in the collection version, the bar shows the 0-based index
                                // and the label the 1-based position, e.g. "Extracting item No.- 1
                                // of 3" for the first of three IDs.
                                progressBar1.Invoke((Action)delegate
                                {
                                    progressBar1.Value = iMsgs;
                                });
                                label1.Invoke((Action)delegate
                                {
                                    label1.Text = "Extracting item No.- " + (iMsgs + 1) + " of " + iTotal;
                                });
                            }
                            catch (Exception) { }
                            // The entry ID is looked up in the open store. An ID the store rejects
                            // throws here, and the per-message handler logs it and continues with
                            // the next ID.
                            MapiAttachmentCollection attachments = m_PS.ExtractAttachments(msgIdes[iMsgs]);
                            {
                                if (attachments.Count > 0)
                                {
                                    foreach (var attachment in attachments)
                                    {
                                        if (!string.IsNullOrEmpty(attachment.LongFileName))
                                        {
                                            // m_BoolFilter and m_BoolInclude are static fields of
                                            // ExtractAttachments, so their values are shared with
                                            // any other code that sets the filter and are read
                                            // fresh for every attachment.
                                            if (ExtractAttachments.m_BoolFilter == true)
                                            {
                                                if (ExtractAttachments.m_BoolInclude == true)
                                                {
                                                    // Keep-only-listed mode: the extension must equal
                                                    // some m_ExtFilter entry, case-insensitively and
                                                    // including the dot.
                                                    bool bMatch = false;
                                                    foreach (string strCKExt in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(attachment.LongFileName).Equals(strCKExt, StringComparison.CurrentCultureIgnoreCase) == true)
                                                        {
                                                            bMatch = true;
                                                        }
                                                    }
                                                    if (bMatch == true)
                                                    {
                                                        try
                                                        {
                                                            string strfile = attachment.LongFileName;
                                                            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                                            foreach (char invalidChar in invalidFileNameChars)
                                                            {
                                                                if (strfile.Contains(invalidChar))
                                                                {
                                                                    strfile = strfile.Replace(invalidChar, '_');
                                                                }
                                                            }
                                                            if (attachment.BinaryData != null)
                                                            {
                                                                // Same folder-plus-cleaned-name path and "MSG" tag
                                                                // as in the collection version.
                                                                FunToSaveAttachmentUnique(strfilepath + @"\" + strfile, "MSG", attachment);
                                                            }
                                                            else
                                                            {
                                                                WriteLog(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport == true)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }

                                                        }
                                                        catch (Exception exe)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport == true)
                                                            {
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Drop-listed mode: every attachment is kept unless
                                                    // its extension matches an entry.
                                                    bool bMatch = true;
                                                    foreach (string strCKExt in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(attachment.LongFileName).Equals(strCKExt, StringComparison.CurrentCultureIgnoreCase) == true)
                                                        {
                                                            bMatch = false;
                                                        }
                                                    }
                                                    if (bMatch == true)
                                                    {
                                                        try 
                                                        {
                                                            string strfile = attachment.LongFileName;
                                                            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                                            foreach (char invalidChar in invalidFileNameChars)
                                                            {
                                                                if (strfile.Contains(invalidChar))
                                                                {
                                                                    strfile = strfile.Replace(invalidChar, '_');
                                                                }
                                                            }
                                                            if (attachment.BinaryData != null)
                                                            {
                                                                FunToSaveAttachmentUnique(strfilepath + @"\" + strfile, "MSG", attachment);
                                                            }
                                                            else
                                                            {
                                                                WriteLog(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport == true)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception exe)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport == true)
                                                            {
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Unfiltered path: any attachment with a long file
                                                // name is cleaned and saved.
                                                try 
                                                {
                                                    string strfile = attachment.LongFileName;
                                                    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                                                    foreach (char invalidChar in invalidFileNameChars)
                                                    {
                                                        if (strfile.Contains(invalidChar))
                                                        {
                                                            strfile = strfile.Replace(invalidChar, '_');
                                                        }
                                                    }
                                                    if (attachment.BinaryData != null)
                                                    {
                                                        FunToSaveAttachmentUnique(strfilepath + @"\" + strfile, "MSG", attachment);
                                                    }
                                                    else
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport == true)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + "    " + "\n" + strfile + "   can't be saved due to null data.\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                                catch (Exception exe)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport == true)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                                                    }
                                                }
                                            }
                                        }
                                        else { }
                                    }
                                }
                            }
                        }
                        catch (Exception exe)
                        {
                            // Logs a failure for one ID and continues the loop with the next one.
                            WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    // Disposal happens after the loop even when it ended through m_bool, leaving
                    // m_PS null for the caller.
                    m_PS.Dispose();
                    m_PS = null;
                }
                else { }
            }
            catch (Exception exe)
            {
                // Catches failures outside the loop, such as from strToCreateDirectory, and logs
                // them in the same format.
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }

        }

        #endregion
        #region FunctionsToSaveEmailAddresses

        /// <summary>
        /// Adds one address to the shared list chosen by type, keeping each list free of exact
        /// duplicates. The accepted type keys are "Contact", "Calendar", "Task", "To", "From",
        /// "Cc", "Bcc", "MH", "MB" and "Journal"; any other key matches no case and changes
        /// nothing. The lists filled here are the ones save_email_addresses writes out later.
        /// </summary>
        public void add_address_to_list(string emailAddress, string type)
        {
            try
            {
                if (emailAddress.Contains("@") && emailAddress.Contains("."))
                {
                    bool bMatch = false;
                    // Each case runs the same scan-then-add steps on its own list, so a new
                    // category needs a new case here and a matching column case in
                    // save_email_addresses.
                    switch (type)
                    {
                        case "Contact":
                            {
                                bMatch = false;
                                for (int i = 0; i < EAContact.Count; i++)
                                {
                                    if (EAContact[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    // The address is appended only when no equal entry was found,
                                    // so list order is the order of first arrival.
                                    EAContact.Add(emailAddress);
                                }
                            }
                            break;
                        case "Calendar":
                            {
                                bMatch = false;
                                for (int i = 0; i < EACalendar.Count; i++)
                                {
                                    if (EACalendar[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EACalendar.Add(emailAddress);
                                }
                            }
                            break;
                        case "Task":
                            {
                                bMatch = false;
                                for (int i = 0; i < EATask.Count; i++)
                                {
                                    if (EATask[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EATask.Add(emailAddress);
                                }
                            }
                            break;
                        case "To":
                            {
                                bMatch = false;
                                for (int i = 0; i < EATo.Count; i++)
                                {
                                    if (EATo[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EATo.Add(emailAddress);
                                }
                            }
                            break;
                        case "From":
                            {
                                bMatch = false;
                                for (int i = 0; i < EAFrom.Count; i++)
                                {
                                    if (EAFrom[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EAFrom.Add(emailAddress);
                                }
                            }
                            break;
                        case "Cc":
                            {
                                bMatch = false;
                                for (int i = 0; i < EACC.Count; i++)
                                {
                                    if (EACC[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EACC.Add(emailAddress);
                                }
                            }
                            break;
                        case "Bcc":
                            {
                                bMatch = false;
                                for (int i = 0; i < EABCC.Count; i++)
                                {
                                    if (EABCC[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EABCC.Add(emailAddress);
                                }
                            }
                            break;
                        // Message-header addresses use the key "MH" here, while
                        // save_email_addresses selects the same list under the label "Message
                        // Header".
                        case "MH":
                            {
                                bMatch = false;
                                for (int i = 0; i < EAMH.Count; i++)
                                {
                                    if (EAMH[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EAMH.Add(emailAddress);
                                }
                            }
                            break;
                        // Message-body addresses use the key "MB"; the save method reads this list
                        // for its "Message Body" column.
                        case "MB":
                            {
                                bMatch = false;
                                for (int i = 0; i < EAMB.Count; i++)
                                {
                                    if (EAMB[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EAMB.Add(emailAddress);
                                }
                            }
                            break;
                        // The "Journal" key fills EAJornal, which save_email_addresses reads for
                        // its Journal column.
                        case "Journal":
                            {
                                bMatch = false;
                                for (int i = 0; i < EAJornal.Count; i++)
                                {
                                    if (EAJornal[i] == emailAddress)
                                    {
                                        bMatch = true;
                                    }
                                }
                                if (bMatch == true)
                                {
                                }
                                else
                                {
                                    EAJornal.Add(emailAddress);
                                }
                            }
                            break;
                    }
                }
            }
            catch(Exception exe)
            {
                // Any exception, including one from a list that has not been created, is logged
                // and the address is skipped.
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }
        }
        /// <summary>
        /// Writes the collected address lists to one sheet in the folder given by strfull, one
        /// column per category whose m_Bool flag is set. The file is named Email_Addresses with a
        /// .csv or .xlsx extension depending on m_SaveFormat. The lists are only read here, so they
        /// must already be filled through add_address_to_list and keep any addresses from earlier
        /// runs.
        /// </summary>
        public void save_email_addresses(string strfull)
        {
            try
            {
                // The path is rebuilt part by part with each part trimmed, so " C:\ a " becomes
                // "C:\a". A leading empty part, as from a leading "\\", sets the result to "\";
                // later empty parts are skipped. For example "\\srv\share" gives "\\srv\share" again.
                string[] F_StrArray = strfull.Split('\\');
                string strNewPath = "";
                foreach (string str in F_StrArray)
                {
                    if (str == "")
                    {
                        if (strNewPath == "")
                        {
                            strNewPath = @"\";
                        }
                    }
                    else
                    {
                        if(strNewPath =="")
                        {
                            strNewPath = str.Trim();
                        }
                        else
                        {
                            strNewPath = strNewPath + @"\" + str.Trim();
                        }
                        
                    }

                }
                string strfile = "";
                // "xlsx" gives an .xlsx name and every other value a .csv name. Only "csv" and
                // "xlsx" lead to a Save call at the end.
                if (m_SaveFormat == "csv")
                {
                    strfile = strNewPath + @"\" + @"Email_Addresses.csv";
                }
                else if (m_SaveFormat == "xlsx")
                {
                    strfile = strNewPath + @"\" + @"Email_Addresses.xlsx";
                }
                else
                {
                    strfile = strNewPath + @"\" + @"Email_Addresses.csv";
                }

                // Categories are added in this fixed order, which sets the column order: From, To,
                // Cc, Bcc, Contact, Calendar, Task, Journal, Message Header, Message Body. The
                // order of the switch cases below does not matter.
                List<string> A_Selected = new List<string>();
                if (m_BoolFrom == true)
                {
                    A_Selected.Add("From");
                }
                if (m_BoolTo == true)
                {
                    A_Selected.Add("To");
                }
                if (m_BoolCC == true)
                {
                    A_Selected.Add("Cc");
                }
                if (m_BoolBCC == true)
                {
                    A_Selected.Add("Bcc");
                }
                if (m_BoolContact == true)
                {
                    A_Selected.Add("Contact");
                }
                if (m_BoolCalendar == true)
                {
                    A_Selected.Add("Calendar");
                }
                if (m_BoolTask == true)
                {
                    A_Selected.Add("Task");
                }
                if (m_BoolJournal == true)
                {
                    A_Selected.Add("Journal");
                }
                // This label only picks the EAMH list in the switch below and is separate from the
                // "MH" key used when addresses are collected.
                if (m_BoolMH == true)
                {
                    A_Selected.Add("Message Header");
                }
                if (m_BoolMB == true)
                {
                    A_Selected.Add("Message Body");
                }
                // The column is one letter incremented per selected category. At most ten
                // categories exist, so columns run from A to J at the most and a single letter is
                // always enough.
                char columnName = 'A';
                // A new Workbook starts with one worksheet, and all columns are written to that
                // first sheet.
                Workbook wb = new Workbook();
                Worksheet ws = wb.Worksheets[0];
                int iRow = 1;
                // A cell name is the column letter joined with the row number; a char plus a
                // string concatenates, so 'C' + "1" gives "C1".
                foreach (string str in A_Selected)
                {
                    switch (str)
                    {
                        case "Contact":
                            {
                                // Each column restarts at row 2 under its header in row 1, so
                                // lists of different lengths leave shorter columns with empty
                                // cells below them.
                                iRow = 2;
                                // With only the To and Contact flags set, To fills column A and
                                // Contacts fills column B: "Contacts" goes in B1 and the first
                                // contact address in B2.
                                ws.Cells[columnName + "1"].PutValue("Contacts");
                                foreach (string StrEA in EAContact)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "Calendar":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("Calendar");
                                foreach (string StrEA in EACalendar)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "Task":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("Tasks");
                                foreach (string StrEA in EATask)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "Journal":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("Journal");
                                foreach (string StrEA in EAJornal)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "To":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("To");
                                foreach (string StrEA in EATo)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "From":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("From");
                                foreach (string StrEA in EAFrom)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "Cc":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("Cc");
                                foreach (string StrEA in EACC)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "Bcc":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("Bcc");
                                foreach (string StrEA in EABCC)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "Message Header":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("Messsage Header");
                                foreach (string StrEA in EAMH)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                        case "Message Body":
                            {
                                iRow = 2;
                                ws.Cells[columnName + "1"].PutValue("Message Body");
                                foreach (string StrEA in EAMB)
                                {
                                    ws.Cells[columnName + iRow.ToString()].PutValue(StrEA);
                                    iRow++;
                                }
                            }
                            break;
                    }
                    // The letter advances once per selected category, even for a list with no
                    // addresses, so an empty category still gets its own column with just its
                    // header.
                    columnName++;
                }
                // CSV output writes the sheet as comma-separated rows, the headers first and then
                // one row per address position. XLSX keeps the workbook as built.
                if(m_SaveFormat == "csv")
                {
                    wb.Save(strfile, Aspose.Cells.SaveFormat.CSV);
                }
                else if (m_SaveFormat == "xlsx")
                {
                    wb.Save(strfile, Aspose.Cells.SaveFormat.Xlsx);
                }
            }
            catch(Exception exe)
            {
                // A failure while building or saving the sheet is logged, and no retry is made.
                WriteLog(DateTime.Now.ToString() + "___" + exe.Message + "\n" + exe.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exe.Message + "\n______________________________________\n");
                }
            }
        }
        #endregion
    }
}
