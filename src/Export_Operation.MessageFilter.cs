/*
 * Loads MHTML content, given either as a stream or a file path, into an Aspose.Words document on a
 * background task bounded by a timeout, and tests Outlook messages against the user's custom
 * filter. The filter predicate reads all its criteria from the shared static
 * ClassForValueCustomFilter.MailFilter, so those settings must be filled in before messages are
 * tested. Every enabled criterion must pass, and the first one that fails rejects the message. A
 * button handler opens the output folder in the shell and retries with an extended-length path
 * prefix if the first attempt throws.
 */
using Aspose.Email.Mapi;
using Aspose.Words;
using Aspose.Words.Loading;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads MHTML into an Aspose.Words Document, from ms when strPath is empty and otherwise
        /// from the file at strPath. It resolves with the document if loading finishes before the
        /// delay, and otherwise throws TimeoutException.
        /// </summary>
        public async Task<Document> funToReturnWordDocument(MemoryStream ms, int timeOutSecond, string strPath)
        {
            try
            {
                // TempFolder points Aspose at the converter's shared temp directory.
                // WebRequestTimeout is in milliseconds and limits each fetch of an external
                // resource that the MHTML refers to.
                var loadopt = new HtmlLoadOptions
                {
                    LoadFormat = LoadFormat.Mhtml,
                    TempFolder = Kernel_Email_Converter.m_TempDirectory,
                    WarningCallback = null,
                    WebRequestTimeout = 5000,
                };
                System.Threading.Tasks.Task<Aspose.Words.Document> loadTask;
                // Only the exact empty string selects the stream source; a null strPath goes to
                // the file-path branch.
                if (strPath == "")
                {
                    // Task.Run moves the synchronous Aspose constructor onto the thread pool so it
                    // can be raced against the delay. The loadopt instance is captured by the
                    // lambda and used on that pool thread.
                    loadTask
                    = System.Threading.Tasks.Task.Run<Aspose.Words.Document>
                       (() => { return new Aspose.Words.Document(ms, loadopt); });
                    // Task.Delay(int) counts milliseconds, so timeOutSecond is taken as
                    // milliseconds here; a value of 30000 waits 30 seconds. On timeout the load
                    // task is not cancelled and keeps running on the pool.
                    if (await System.Threading.Tasks.Task.WhenAny(loadTask, System.Threading.Tasks.Task.Delay(timeOutSecond)) == loadTask)
                    {
                        // Task completed within timeout; return the result
                        return await loadTask;
                    }
                    else
                    {
                        // Handle timeout scenario
                        throw new System.TimeoutException("The document loading operation timed out.");
                    }
                }
                else
                {
                    loadTask
                    = System.Threading.Tasks.Task.Run<Aspose.Words.Document>
                       (() => { return new Aspose.Words.Document(strPath, loadopt); });

                    // This is the same race as the stream branch, with the same millisecond
                    // reading of timeOutSecond.
                    if (await System.Threading.Tasks.Task.WhenAny(loadTask, System.Threading.Tasks.Task.Delay(timeOutSecond)) == loadTask)
                    {
                        // Task completed within timeout; return the result
                        return await loadTask;
                    }
                    else
                    {
                        // Handle timeout scenario
                        throw new System.TimeoutException("The document loading operation timed out.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the TimeoutException thrown above and load errors
                // from the awaited task, reaches the caller.
                throw ex;
            }
        }
        /// <summary>
        /// Applies each enabled filter in turn; the first filter that fails returns false. A
        /// message passes only when it satisfies every enabled filter. With no filter enabled the
        /// result stays false, and any exception yields false.
        /// </summary>
        private bool funToFilterMapiMessage(MapiMessage item)
        {
            // isEligible only ever changes from false to true. The result is therefore true only
            // when at least one enabled filter actually ran its check and none rejected the
            // message. An enabled To, Cc or Bcc filter that is skipped for lack of recipients does
            // not count as a pass.
            bool isEligible = false;
            try
            {
                // The sender check passes if strFrom occurs, case-insensitively, in any of five
                // candidate texts: sender name, sender address, representing address, representing
                // SMTP address, or a display-from text.
                if (ClassForValueCustomFilter.MailFilter.b_From)
                {
                    // Every candidate starts empty, so a source missing from the message cannot
                    // match unless strFrom itself is empty.
                    string fromText = "";
                    string senderText = "";
                    string represent = "";
                    string representSMTP = "";
                    string dummyfrom = "";

                    if (item.SenderName != null)
                    {
                        fromText = item.SenderName;
                    }
                    {
                        // GetValues returns null when there is no From header. Only the first
                        // value is used.
                        string[] maiHeaderr = item.Headers.GetValues("From");
                        if (maiHeaderr != null)
                        {
                            dummyfrom = maiHeaderr[0];
                            dummyfrom = dummyfrom.Replace("\"", "");
                        }

                    }
                    {
                        MapiProperty senderEmailAddressWProp = item.Properties[MapiPropertyTag.PR_SENDER_EMAIL_ADDRESS_W];
                        if (senderEmailAddressWProp != null)
                        {
                            // The property bytes are decoded as UTF-16 and embedded NUL characters
                            // are removed. A 12-byte value holding "abc" plus a terminator yields
                            // "abc".
                            senderText = System.Text.Encoding.Unicode.GetString(senderEmailAddressWProp.Data, 0, senderEmailAddressWProp.Data.Length).Replace("\0", "");
                            // Values containing this Exchange directory-style marker are blanked
                            // so they take no part in the match.
                            if (senderText.Contains("/O=EXCHANGELABS/OU"))
                            {
                                senderText = "";
                            }
                        }
                    }
                    {
                        MapiProperty represetntingEmailaddress = item.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_EMAIL_ADDRESS_W];
                        if (represetntingEmailaddress != null)
                        {
                            represent = System.Text.Encoding.Unicode.GetString(represetntingEmailaddress.Data, 0, represetntingEmailaddress.Data.Length).Replace("\0", "");
                            if (represent.Contains("/O=EXCHANGELABS/OU"))
                            {
                                represent = "";
                            }
                        }
                    }
                    {
                        MapiProperty representSMTPAddress = item.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_SMTP_ADDRESS_W];
                        if (representSMTPAddress != null)
                        {
                            representSMTP = System.Text.Encoding.Unicode.GetString(representSMTPAddress.Data, 0, representSMTPAddress.Data.Length).Replace("\0", "");
                            if (representSMTP.Contains("/O=EXCHANGELABS/OU"))
                            {
                                representSMTP = "";
                            }
                        }
                    }


                    // When this property exists it replaces the From header text held in
                    // dummyfrom, so the header value is used only as a fallback.
                    MapiProperty displayFrom = item.Properties[0x3FFA001F];
                    if (displayFrom != null)
                    {
                        dummyfrom = System.Text.Encoding.Unicode.GetString(displayFrom.Data, 0, displayFrom.Data.Length).Replace("\0", "");

                    }
                    // string.IndexOf with an empty search value returns the start index 0. An
                    // empty strFrom therefore passes every message. A null strFrom throws, which
                    // is caught below and returns false.
                    if (fromText.IndexOf(ClassForValueCustomFilter.MailFilter.strFrom, 0, StringComparison.OrdinalIgnoreCase) != -1
                        || senderText.IndexOf(ClassForValueCustomFilter.MailFilter.strFrom, 0, StringComparison.OrdinalIgnoreCase) != -1
                        || represent.IndexOf(ClassForValueCustomFilter.MailFilter.strFrom, 0, StringComparison.OrdinalIgnoreCase) != -1
                        || representSMTP.IndexOf(ClassForValueCustomFilter.MailFilter.strFrom, 0, StringComparison.OrdinalIgnoreCase) != -1
                        || dummyfrom.IndexOf(ClassForValueCustomFilter.MailFilter.strFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        isEligible = true;
                    }
                    else
                    {
                        return false;
                    }
                }

                if (ClassForValueCustomFilter.MailFilter.b_To)
                {
                    // Contains is ordinal and case-sensitive. Message classes containing this text
                    // are matched against a fixed set of string properties instead of the
                    // recipient table.
                    if (item.MessageClass.Contains("REPORT.IPM.Note"))
                    {
                        string to = ""; string cc = ""; string repmail = ""; string repname = ""; string repmailSMTP = ""; string repnameSMTP = ""; string sendOnBehalfOfEMAIL_ADDRESS = ""; string sendOnBehalfOfEMAIL_ADDRESSSMTP = "";
                        // Each of these properties is read only if present and decoded the same
                        // way as in the sender check. Absent ones stay empty.
                        MapiProperty disTo = item.Properties[0x0040001F];
                        if (disTo != null)
                        {
                            to = System.Text.Encoding.Unicode.GetString(disTo.Data, 0, disTo.Data.Length).Replace("\0", "");
                        }

                        // This is the same property tag that the sender check reads into
                        // dummyfrom.
                        MapiProperty disCc = item.Properties[0x3FFA001F];
                        if (disCc != null)
                        {
                            cc = System.Text.Encoding.Unicode.GetString(disCc.Data, 0, disCc.Data.Length).Replace("\0", "");
                        }
                        MapiProperty replyTo = item.Properties[0x4034001F];
                        if (replyTo != null)
                        {
                            repmail = System.Text.Encoding.Unicode.GetString(replyTo.Data, 0, replyTo.Data.Length).Replace("\0", "");
                        }
                        MapiProperty replyToName = item.Properties[0x4039001F];
                        if (replyToName != null)
                        {
                            repname = System.Text.Encoding.Unicode.GetString(replyToName.Data, 0, replyToName.Data.Length).Replace("\0", "");
                        }
                        MapiProperty replyToMailSMTP = item.Properties[0x5D07001F];
                        if (replyToMailSMTP != null)
                        {
                            repmailSMTP = System.Text.Encoding.Unicode.GetString(replyToMailSMTP.Data, 0, replyToMailSMTP.Data.Length).Replace("\0", "");
                        }
                        MapiProperty replyToNameSMTP = item.Properties[0x5D08001F];
                        if (replyToNameSMTP != null)
                        {
                            repnameSMTP = System.Text.Encoding.Unicode.GetString(replyToNameSMTP.Data, 0, replyToNameSMTP.Data.Length).Replace("\0", "");
                        }
                        MapiProperty SOBO1 = item.Properties[0x5D0B001F];
                        if (SOBO1 != null)
                        {
                            sendOnBehalfOfEMAIL_ADDRESS = System.Text.Encoding.Unicode.GetString(SOBO1.Data, 0, SOBO1.Data.Length).Replace("\0", "");
                        }
                        MapiProperty SOBO1SMTP = item.Properties[0x8000001F];
                        if (SOBO1SMTP != null)
                        {
                            sendOnBehalfOfEMAIL_ADDRESSSMTP = System.Text.Encoding.Unicode.GetString(SOBO1SMTP.Data, 0, SOBO1SMTP.Data.Length).Replace("\0", "");
                        }
                        // A single case-insensitive substring hit in any of the eight texts is
                        // enough to pass.
                        if (to.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                            || cc.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                            || repmail.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                            || repname.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                            || repmailSMTP.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                           || repnameSMTP.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                           || sendOnBehalfOfEMAIL_ADDRESS.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                           || sendOnBehalfOfEMAIL_ADDRESSSMTP.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                            )
                        {
                            isEligible = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With no recipients at all, this block is skipped. The message is neither
                        // rejected nor marked eligible here, and isEligible keeps whatever value
                        // earlier filters left.
                        if (item.Recipients.Count > 0)
                        {
                            bool b_receipient = false;
                            foreach (MapiRecipient receipients in item.Recipients)
                            {
                                // Only primary (To) recipients are compared; Cc and Bcc entries
                                // are ignored by this filter.
                                if (receipients.RecipientType.Equals(MapiRecipientType.MAPI_TO))
                                {

                                    // EmailAddress and DisplayName are used without a null check.
                                    // An exception here ends filtering and returns false.
                                    string toReceipientEmail = receipients.EmailAddress;
                                    string toReceipientName = receipients.DisplayName;
                                    if (toReceipientEmail.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1
                                        || toReceipientName.IndexOf(ClassForValueCustomFilter.MailFilter.strTo, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        b_receipient = true;

                                    }
                                }
                            }
                            // One matching To recipient is enough. If the message has recipients
                            // but none is a matching To entry, including the case of no To entries
                            // at all, it is rejected.
                            if (b_receipient)
                            {
                                isEligible = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }



                }
                // This mirrors the non-report To check, using MAPI_CC entries and strCc. A message
                // with recipients but no Cc entries is rejected.
                if (ClassForValueCustomFilter.MailFilter.b_Cc)
                {
                    // An empty recipient table skips the Cc check without rejecting the message.
                    if (item.Recipients.Count > 0)
                    {
                        bool b_receipient = false;
                        foreach (MapiRecipient receipients in item.Recipients)
                        {
                            if (receipients.RecipientType.Equals(MapiRecipientType.MAPI_CC))
                            {
                                // EmailAddress and DisplayName are used without a null check here
                                // as well. An exception ends filtering and returns false.
                                string toReceipientEmail = receipients.EmailAddress;
                                string toReceipientName = receipients.DisplayName;
                                if (toReceipientEmail.IndexOf(ClassForValueCustomFilter.MailFilter.strCc, 0, StringComparison.OrdinalIgnoreCase) != -1
                                    || toReceipientName.IndexOf(ClassForValueCustomFilter.MailFilter.strCc, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    b_receipient = true;

                                }
                            }
                        }
                        if (b_receipient)
                        {
                            isEligible = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                // This mirrors the Cc check with MAPI_BCC entries and strBcc, including the
                // pass-through on an empty recipient table.
                if (ClassForValueCustomFilter.MailFilter.b_Bcc)
                {
                    if (item.Recipients.Count > 0)
                    {
                        bool b_receipient = false;
                        foreach (MapiRecipient receipients in item.Recipients)
                        {
                            if (receipients.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                            {
                                string toReceipientEmail = receipients.EmailAddress;
                                string toReceipientName = receipients.DisplayName;
                                if (toReceipientEmail.IndexOf(ClassForValueCustomFilter.MailFilter.strBcc, 0, StringComparison.OrdinalIgnoreCase) != -1
                                    || toReceipientName.IndexOf(ClassForValueCustomFilter.MailFilter.strBcc, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    b_receipient = true;

                                }
                            }
                        }
                        if (b_receipient)
                        {
                            isEligible = true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
                // The subject must contain strSubject case-insensitively.
                if (ClassForValueCustomFilter.MailFilter.b_Subject)
                {
                    // A message with a null subject is rejected even if strSubject is empty.
                    if (item.Subject != null)
                    {
                        if (item.Subject.IndexOf(ClassForValueCustomFilter.MailFilter.strSubject, 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            isEligible = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // Matching runs on the Body property; a null body rejects the message whatever
                // strBody holds.
                if (ClassForValueCustomFilter.MailFilter.b_Body)
                {
                    if (item.Body != null)
                    {
                        if (item.Body.IndexOf(ClassForValueCustomFilter.MailFilter.strBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            isEligible = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // b_Unread selects which state is wanted. True keeps only messages without
                // MSGFLAG_READ, and false keeps only messages that have it.
                if (ClassForValueCustomFilter.MailFilter.b_ReadUnread)
                {
                    if (ClassForValueCustomFilter.MailFilter.b_Unread)
                    {
                        if (!item.Flags.HasFlag(MapiMessageFlags.MSGFLAG_READ))
                        {
                            isEligible = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (item.Flags.HasFlag(MapiMessageFlags.MSGFLAG_READ))
                        {
                            isEligible = true;
                        }
                        else
                        {
                            return false;
                        }
                    }


                }

                // b_HasAttachment true requires at least one attachment. False requires none, and
                // a null collection counts as none.
                if (ClassForValueCustomFilter.MailFilter.b_Attachment)
                {
                    if (ClassForValueCustomFilter.MailFilter.b_HasAttachment)
                    {

                        if (item.Attachments != null && item.Attachments.Count > 0)
                        {
                            isEligible = true;
                        }
                        else { return false; }
                    }
                    else
                    {
                        if (item.Attachments == null || item.Attachments.Count <= 0)
                        {
                            isEligible = true;
                        }
                        else { return false; }
                    }
                }

                // The delivery time is converted to local time and reduced to its date before
                // comparing, so the time of day never affects the result.
                if (ClassForValueCustomFilter.MailFilter.b_Date)
                {
                    if (ClassForValueCustomFilter.MailFilter.b_DateTo && ClassForValueCustomFilter.MailFilter.b_DateFrom)
                    {
                        // Both bounds are inclusive and compare local calendar days only; with
                        // From = 1st and To = 5th, mail delivered on the 1st to the 5th passes.
                        if (item.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.MailFilter.strDateTo.Date && item.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.MailFilter.strDateFrom.Date)
                        {
                            isEligible = true;
                        }
                        else { return false; }
                    }
                    else if (ClassForValueCustomFilter.MailFilter.b_DateTo)
                    {
                        // Only an upper bound applies: with To = the 5th, mail delivered on the
                        // 5th passes and mail on the 6th is rejected.
                        if (item.DeliveryTime.ToLocalTime().Date <= ClassForValueCustomFilter.MailFilter.strDateTo.Date)
                        {
                            isEligible = true;
                        }
                        else { return false; }
                    }
                    else
                    {
                        // This branch runs when only the From bound is set, and also when neither
                        // bound flag is set. In both cases strDateFrom acts as an inclusive lower
                        // bound.
                        if (item.DeliveryTime.ToLocalTime().Date >= ClassForValueCustomFilter.MailFilter.strDateFrom.Date)
                        {
                            isEligible = true;
                        }
                        else { return false; }
                    }
                }

            }
            catch (Exception)
            {
                // Any exception rejects the message. This includes null recipient fields, a null
                // filter string or a null MessageClass.
                return false;
            }

            // Reached only when no enabled filter rejected the message.
            return isEligible;
        }
        /// <summary>
        /// Opens the conversion output folder in the shell, or tells the user there is nothing to
        /// show when the folder does not exist.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            try
            {
                string m_Converted_File_Path = Kernel_Email_Converter.m_MainPath;
                // The path is passed through funToVerifyLongPath before both the existence test
                // and the shell call.
                m_Converted_File_Path = funToVerifyLongPath(m_Converted_File_Path);
                try
                {
                    if (Directory.Exists(m_Converted_File_Path))
                    {
                        try
                        {
                            // The first attempt uses the path as returned above. The fallback
                            // below runs only if this call throws.
                            Program.funToOpenInShell(m_Converted_File_Path);
                        }
                        catch (Exception e1)
                        {
                            // A UNC path such as \\server\share\out becomes
                            // \\?\UNC\server\share\out. Paths that already carry the \\?\ prefix
                            // are left alone.
                            if (m_Converted_File_Path.StartsWith(@"\\") && !m_Converted_File_Path.StartsWith(@"\\?\"))
                            {
                                // Remove leading backslashes and add UNC prefix
                                m_Converted_File_Path = m_Converted_File_Path.TrimStart('\\');
                                m_Converted_File_Path = @"\\?\UNC\" + m_Converted_File_Path;
                            }
                            // A drive path such as C:\out becomes \\?\C:\out. A path rewritten to
                            // \\?\UNC\ form above already starts with \\?\, so this test skips it.
                            if (m_Converted_File_Path.Contains(":") && !m_Converted_File_Path.StartsWith(@"\\?\"))
                            {
                                m_Converted_File_Path = @"\\?\" + m_Converted_File_Path;

                            }
                            // If this second attempt also throws, the outer catch swallows it and
                            // nothing is shown to the user.
                            Program.funToOpenInShell(m_Converted_File_Path);
                        }
                    }
                    else
                    {
                        // Invoke runs the message box on objTop's UI thread, with objTop as its
                        // owner window.
                        objTop.Invoke(new Action(() =>
                        {
                            MessageBox.Show(objTop, "No data found, so there is nothing to display.", RenbeRix.CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }));
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception) { }
        }
    }
}
