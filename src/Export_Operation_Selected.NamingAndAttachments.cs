/*
 * Builds export file names from mail items, saves their attachments into a subfolder, and tests
 * item dates against the form's filter range. When the form loads it also sets up scrolling and
 * registry keys, then starts the export on a background task. Each item method accepts either an
 * Aspose MailMessage or a MapiMessage, chosen by an int or string flag from the caller. Errors in
 * the naming, saving and filtering methods are caught locally and written through WriteLog, and
 * also through WriteLogOuter when m_BoolLogReport is set, so they reach the caller only as an
 * empty or default result. The date filter reads the form fields m_BoolFilterFrom, m_BoolFilterTo,
 * m_DateFilterFrom and m_DateFilterTo.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using RenbeRix;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
        #region Return name
        /// <summary>
        /// Returns a file name for msg1 in one of nine patterns chosen by i (0 to 8), combining
        /// subject, sender and date. t == 0 treats msg1 as a MailMessage; any other t treats it as
        /// a MapiMessage. Missing parts are replaced by the word "Empty", and characters that are
        /// not allowed in paths are replaced or removed before returning.
        /// </summary>
        public string FunToReturnNameType(Object msg1, int i, int t)
        {
            // Stays empty if the cast fails. In the MAPI branch it also stays empty when i is
            // outside 0 to 8.
            string _strReturnToCaller = "";

            if (t == 0)
            {
                try
                {
                    // A message of the other type throws InvalidCastException here; the catch
                    // below logs it and the method returns the empty string.
                    Aspose.Email.MailMessage _item = (Aspose.Email.MailMessage)msg1;

                    if (i == 0)
                    {
                        // Pattern 0 is the subject alone, or "Empty" when the subject is an empty
                        // string.
                        string strsub = _item.Subject;
                        if (strsub == "")
                            _strReturnToCaller = "Empty";
                        else
                            _strReturnToCaller = strsub;
                    }

                    else if (i == 1)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.Date;
                        // Pattern 1 appends a day-first date, giving "Subject_dd-MM-yyyy".
                        string strstr = Dt.ToString("dd-MM-yyyy");
                        if (strsub == "")
                            _strReturnToCaller = "Empty_" + strstr;
                        else
                            _strReturnToCaller = strsub + "_" + strstr;
                    }

                    else if (i == 2)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.Date;
                        string strstr = Dt.ToString("yyyy-MM-dd");

                        // The sender defaults to "Empty" when From is null or its display name is
                        // empty.
                        string strFName = "Empty";

                        if (strsub == "")
                            strsub = "Empty";
                        if (_item.From != null && _item.From.DisplayName != "")
                            strFName = _item.From.DisplayName;


                        // Pattern 2 gives "Sender_Subject_yyyy-MM-dd"; pattern 3 below has the
                        // same order but a day-first date.
                        _strReturnToCaller = strFName + "_" + strsub + "_" + strstr;
                    }

                    else if (i == 3)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.Date;
                        string strstr = Dt.ToString("dd-MM-yyyy");

                        string strFName = "Empty";

                        if (strsub == "")
                            strsub = "Empty";
                        if (_item.From != null && _item.From.DisplayName != "")
                            strFName = _item.From.DisplayName;


                        _strReturnToCaller = strFName + "_" + strsub + "_" + strstr;
                    }

                    else if (i == 4)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.Date;
                        string strstr = Dt.ToString("dd-MM-yyyy");

                        string strFName = "Empty";

                        if (strsub == "")
                            strsub = "Empty";
                        if (_item.From != null && _item.From.DisplayName != "")
                            strFName = _item.From.DisplayName;


                        // Patterns 4 and 5 put the date first, "date_Sender_Subject", differing
                        // only in day-first versus year-first date format.
                        _strReturnToCaller = strstr + "_" + strFName + "_" + strsub;
                    }

                    else if (i == 5)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.Date;
                        string strstr = Dt.ToString("yyyy-MM-dd");

                        string strFName = "Empty";

                        if (strsub == "")
                            strsub = "Empty";
                        if (_item.From != null && _item.From.DisplayName != "")
                            strFName = _item.From.DisplayName;


                        _strReturnToCaller = strstr + "_" + strFName + "_" + strsub;
                    }

                    else if (i == 6)
                    {
                        DateTime Dt = _item.Date;
                        // Patterns 6 and 7 include hours, minutes and seconds, so items with the
                        // same subject or sender get different names unless they share the same
                        // second.
                        string strstr = Dt.ToString("yyyy-MM-dd-HH-mm-ss");

                        string strsub = _item.Subject;
                        if (strsub == "")
                            strsub = "Empty";

                        _strReturnToCaller = strstr + "_" + strsub;
                    }

                    else if (i == 7)
                    {
                        DateTime Dt = _item.Date;
                        string strstr = Dt.ToString("yyyy-MM-dd-HH-mm-ss");

                        string strFName = "Empty";

                        if (_item.From != null && _item.From.DisplayName != "")
                            strFName = _item.From.DisplayName;

                        _strReturnToCaller = strFName + "_" + strstr;
                    }

                    else if (i == 8)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.Date;
                        // Pattern 8 uses a month-first date and puts the sender last:
                        // "MM-dd-yyyy_Subject_Sender".
                        string strstr = Dt.ToString("MM-dd-yyyy");

                        string strFName = "Empty";

                        if (strsub == "")
                            strsub = "Empty";
                        if (_item.From != null && _item.From.DisplayName != "")
                            strFName = _item.From.DisplayName;


                        _strReturnToCaller = strstr + "_" + strsub + "_" + strFName;
                    }

                    // Path separators and other reserved characters become underscores, so a
                    // subject of "Re: a/b?" turns into "Re_ a_b_".
                    char[] charsToRemove = new char[] { '\\', '|', '/', ':', '*', '?', '<', '>', '"' };
                    foreach (var c in charsToRemove)
                    {
                        if (_strReturnToCaller.Contains(c))
                            _strReturnToCaller = _strReturnToCaller.Replace(c, '_');
                    }

                    // Newlines in multi-line subjects become underscores rather than being
                    // dropped.
                    if (_strReturnToCaller.Contains('\n'))
                        _strReturnToCaller = _strReturnToCaller.Replace('\n', '_');
                    // Any remaining invalid file-name character, such as a carriage return or tab,
                    // is removed rather than replaced, and surrounding spaces are trimmed.
                    _strReturnToCaller = string.Concat(_strReturnToCaller.Split(Path.GetInvalidFileNameChars())).Trim();

                    // A name reduced to nothing is also the result when i is outside 0 to 8 in
                    // this branch.
                    if (_strReturnToCaller == null || _strReturnToCaller == "")
                        _strReturnToCaller = "Empty_Name";
                }
                catch (Exception _exc)
                {
                    // The full log gets the stack trace; the outer report, written only when
                    // enabled, gets just the message.
                    WriteLog(DateTime.Now.ToString() + "___" + _exc.Message + "\n" + _exc.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport == true)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + _exc.Message + "\n______________________________________\n");
                }

            }


            else
            {
                try
                {
                    // The MAPI branch reads DeliveryTime instead of Date and SenderName instead of
                    // From.DisplayName, and most patterns also treat a null subject as "Empty".
                    MapiMessage _item = (MapiMessage)msg1;

                    if (i == 0)
                    {
                        string strsub = _item.Subject;
                        if (strsub == "" || strsub == null)
                            _strReturnToCaller = "Empty";
                        else
                            _strReturnToCaller = strsub;
                    }

                    else if (i == 1)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("dd-MM-yyyy");

                        if (strsub == "" || strsub == null)
                            _strReturnToCaller = "Empty_" + strstr;
                        else
                            _strReturnToCaller = strsub + "_" + strstr;
                    }

                    else if (i == 2)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("yyyy-MM-dd");

                        string strFName = "Empty";

                        if (strsub == "" || strsub == null)
                            strsub = "Empty";

                        if (_item.SenderName != "" && _item.SenderName != null)
                            strFName = _item.SenderName;

                        _strReturnToCaller = strFName + "_" + strsub + "_" + strstr;
                    }

                    else if (i == 3)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("dd-MM-yyyy");

                        string strFName = "Empty";

                        if (strsub == "" || strsub == null)
                            strsub = "Empty";

                        if (_item.SenderName != "" && _item.SenderName != null)
                            strFName = _item.SenderName;

                        _strReturnToCaller = strFName + "_" + strsub + "_" + strstr;
                    }

                    else if (i == 4)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("dd-MM-yyyy");

                        string strFName = "Empty";

                        if (strsub == "" || strsub == null)
                            strsub = "Empty";

                        if (_item.SenderName != "" && _item.SenderName != null)
                            strFName = _item.SenderName;

                        _strReturnToCaller = strstr + "_" + strFName + "_" + strsub;

                    }

                    else if (i == 5)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("yyyy-MM-dd");

                        string strFName = "Empty";

                        // Patterns 5 and 6 test only for an empty subject; a null subject
                        // concatenates as nothing, giving "date_Sender_" in pattern 5.
                        if (strsub == "")
                            strsub = "Empty";

                        if (_item.SenderName != null && _item.SenderName != "")
                            strFName = _item.SenderName;

                        _strReturnToCaller = strstr + "_" + strFName + "_" + strsub;
                    }

                    else if (i == 6)
                    {
                        string strsub = _item.Subject;
                        if (strsub == "")
                            strsub = "Empty";

                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("yyyy-MM-dd-HH-mm-ss");

                        _strReturnToCaller = strstr + "_" + strsub;
                    }


                    else if (i == 7)
                    {
                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("yyyy-MM-dd-HH-mm-ss");

                        string strFName = "Empty";

                        if (_item.SenderName != null && _item.SenderName != "")
                            strFName = _item.SenderName;

                        _strReturnToCaller = strFName + "_" + strstr;
                    }

                    else if (i == 8)
                    {
                        string strsub = _item.Subject;
                        DateTime Dt = _item.DeliveryTime;
                        string strstr = Dt.ToString("MM-dd-yyyy");

                        string strFName = "Empty";

                        if (strsub == "" || strsub == null)
                            strsub = "Empty";

                        if (_item.SenderName != "" && _item.SenderName != null)
                            strFName = _item.SenderName;

                        _strReturnToCaller = strstr + "_" + strsub + "_" + strFName;
                    }

                    // This branch only applies the nine-character replacement. Newlines and other
                    // invalid characters are left in, and no "Empty_Name" fallback is applied.
                    char[] charsToRemove = new char[] { '\\', '|', '/', ':', '*', '?', '<', '>', '"' };

                    foreach (var c in charsToRemove)
                    {
                        if (_strReturnToCaller.Contains(c))
                            _strReturnToCaller = _strReturnToCaller.Replace(c, '_');
                    }
                }
                catch (Exception _exc)
                {
                    WriteLog(DateTime.Now.ToString() + "___" + _exc.Message + "\n" + _exc.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport == true)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + _exc.Message + "\n______________________________________\n");
                }
            }
            return _strReturnToCaller;
        }
        #endregion

        #region Save attachment
        /// <summary>
        /// Saves every usable attachment of item into an "Attachments_Stored" subfolder of str,
        /// creating the folder if needed. type == 0 means a MailMessage; any other value means a
        /// MapiMessage. A failed save is logged and the loop moves on to the next attachment.
        /// </summary>
        public void FunToSaveAttachment(Object item, string str, int type)
        {
            try
            {
                // The subfolder is joined with a backslash, so str is expected without a trailing
                // separator.
                string DirStr = str + "\\Attachments_Stored";

                // All later paths are built from the string returned here rather than the raw one.
                DirStr = funToMakeDirAcceptable(DirStr);

                if (!Directory.Exists(DirStr))
                    Directory.CreateDirectory(DirStr);

                if (type == 0)
                {
                    MailMessage _item = (MailMessage)item;
                    System.Collections.ObjectModel.Collection<Aspose.Email.Attachment> attas = _item.Attachments;
                    foreach (Attachment att in attas)
                    {
                        // Attachments whose name is null or has no dot are skipped entirely in
                        // this branch.
                        if (att.Name != null && att.Name.Contains("."))
                        {
                            string fileName = DirStr + "\\" + FunToReturnAttachmentName(att.Name);
                            // The combined path is passed through FunToReturnAcceptedPath before
                            // saving, and its result is what gets written.
                            fileName = FunToReturnAcceptedPath(fileName);

                            // Each save has its own try, so one bad attachment does not stop the
                            // rest from being written.
                            try
                            {
                                att.Save(fileName);
                            }
                            catch (Exception _exc)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + _exc.Message + "\n" + _exc.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + _exc.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }

                else
                {
                    MapiMessage _item = (MapiMessage)item;
                    List<MapiAttachment> attas = _item.Attachments;
                    foreach (Aspose.Email.Mapi.MapiAttachment att in attas)
                    {
                        // The name is taken from LongFileName, then DisplayName, then FileName,
                        // using the first that is not null.
                        string str1 = "";
                        if (att.LongFileName != null)
                            str1 = att.LongFileName;
                        else if (att.DisplayName != null)
                            str1 = att.DisplayName;
                        else if (att.FileName != null)
                            str1 = att.FileName;

                        // Slashes in the chosen name become underscores, and a name made only of
                        // dots or spaces becomes "_".
                        if (str1 != "")
                            str1 = FunToReturnAttachmentName(str1);

                        // A name without a dot gets an extension from the MIME subtype. For
                        // example, "report" with MimeTag "application/pdf" is saved as
                        // "report.pdf".
                        if (str1 != "" && !str1.Contains(".") && att.MimeTag != null)
                        {
                            string[] str1_2 = att.MimeTag.Split('/');
                            string str2 = "";
                            // Only a tag that splits into exactly two parts with a non-empty
                            // second part gives an extension; otherwise str2 stays empty.
                            if (str1_2 != null && str1_2.Length == 2 && !str1_2[1].Equals(""))
                            {
                                str2 = str1 + "." + str1_2[1];
                            }
                            string fileName = DirStr + "\\" + str2;
                            fileName = FunToReturnAcceptedPath(fileName);
                            try
                            {
                                att.Save(fileName);
                            }
                            catch (Exception _exc)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + _exc.Message + "\n" + _exc.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + _exc.Message + "\n______________________________________\n");
                            }
                        }
                        else if (str1 != "" && str1.Contains("."))
                        {
                            string fileName = DirStr + "\\" + str1;
                            fileName = FunToReturnAcceptedPath(fileName);
                            try
                            {
                                att.Save(fileName);
                            }
                            catch (Exception _exc)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + _exc.Message + "\n" + _exc.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport == true)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + _exc.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }
            }
            catch (Exception _exc)
            {
                WriteLog(DateTime.Now.ToString() + "___" + _exc.Message + "\n" + _exc.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + _exc.Message + "\n______________________________________\n");
            }
        }

        /// <summary>
        /// Makes an attachment name usable as a single path segment. For example, "a/b.txt" becomes
        /// "a_b.txt", and ".." or " . " becomes "_". A null name throws, so the callers check for
        /// null first.
        /// </summary>
        private static string FunToReturnAttachmentName(string name)
        {
            string fileName = name.Replace('\\', '_').Replace('/', '_');
            if (fileName.Trim('.', ' ') == "")
                fileName = "_";
            return fileName;
        }

        /// <summary>
        /// Returns true when the item's date, converted to local time, lies within the active
        /// filter bounds, both ends inclusive. type "mail" reads MailMessage.Date and "mapi" reads
        /// MapiMessage.DeliveryTime. Any other type string returns true without checking dates.
        /// </summary>
        public bool funToFilterDate(Object item, string type)
        {
            bool isNotToExe = false;
            try
            {
                if (type == "mail")
                {
                    MailMessage _item = (MailMessage)item;

                    if (m_BoolFilterFrom && m_BoolFilterTo)
                    {
                        // The pair of comparisons on each bound means strictly before From or
                        // strictly after To. A date exactly equal to either bound therefore counts
                        // as inside.
                        if ((_item.Date.ToLocalTime().CompareTo(m_DateFilterFrom) <= 0) && (_item.Date.ToLocalTime().CompareTo(m_DateFilterFrom) != 0) ||
                                (_item.Date.ToLocalTime().CompareTo(m_DateFilterTo) >= 0) && (_item.Date.ToLocalTime().CompareTo(m_DateFilterTo) != 0))
                        {
                            isNotToExe = false;
                        }
                        else
                        {
                            isNotToExe = true;
                        }
                    }
                    else if (m_BoolFilterFrom)
                    {
                        // With only From active, any date at or after From passes.
                        if ((_item.Date.ToLocalTime().CompareTo(m_DateFilterFrom) <= 0) && (_item.Date.ToLocalTime().CompareTo(m_DateFilterFrom) != 0))
                        {
                            isNotToExe = false;
                        }
                        else
                        {
                            isNotToExe = true;
                        }
                    }
                    else if (m_BoolFilterTo)
                    {
                        // With only To active, any date at or before To passes.
                        if ((_item.Date.ToLocalTime().CompareTo(m_DateFilterTo) >= 0) && (_item.Date.ToLocalTime().CompareTo(m_DateFilterTo) != 0))
                        {
                            isNotToExe = false;
                        }
                        else
                        {
                            isNotToExe = true;
                        }
                    }
                }

                else if (type == "mapi")
                {
                    MapiMessage _item = (MapiMessage)item;

                    if (m_BoolFilterFrom && m_BoolFilterTo)
                    {
                        if ((_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterFrom) <= 0) && (_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterFrom) != 0) ||
                                (_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterTo) >= 0) && (_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterTo) != 0))
                        {
                            isNotToExe = false;
                        }
                        else
                        {
                            isNotToExe = true;
                        }
                    }
                    else if (m_BoolFilterFrom)
                    {
                        if ((_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterFrom) <= 0) && (_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterFrom) != 0))
                        {
                            isNotToExe = false;
                        }
                        else
                        {
                            isNotToExe = true;
                        }
                    }
                    else if (m_BoolFilterTo)
                    {

                        if ((_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterTo) >= 0) && (_item.DeliveryTime.ToLocalTime().CompareTo(m_DateFilterTo) != 0))
                        {
                            isNotToExe = false;
                        }
                        else
                        {
                            isNotToExe = true;
                        }
                    }
                }

                else
                {
                    // Types other than "mail" and "mapi" are not date-checked and pass.
                    isNotToExe = true;
                }

                if (isNotToExe)
                    return true;
            }
            catch (Exception _exc)
            {
                WriteLog(DateTime.Now.ToString() + "___" + _exc.Message + "\n" + _exc.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport == true)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + _exc.Message + "\n______________________________________\n");
            }
            // False covers an out-of-range date, no active filter at all, and any exception such
            // as a failed cast.
            return false;
        }
        #endregion


        /// <summary>
        /// Runs when the form loads. It adjusts scrolling for a small window, opens registry keys
        /// into m_LMkey and m_CUkey, and then starts ExportItem on a thread-pool task.
        /// </summary>
        private void Export_Operation_Selected_Load(object sender, EventArgs e)
        {
            try
            {
                // For a client area under 120 pixels tall, scrolling is turned on with a 454 by
                // 159 minimum so the content can still be reached. Both scroll positions are then
                // reset to the top-left.
                if (this.ClientSize.Height < 120)
                {
                    this.AutoScroll = true;
                    this.AutoScrollMinSize = new System.Drawing.Size(454, 159);
                    this.VerticalScroll.Value = 0;
                    this.HorizontalScroll.Value = 0;

                }
            }
            catch (Exception) { }
            try
            {
                // Which key is opened depends on the CForLaunchUp flags. Each key is opened
                // writable, and any exception here is swallowed, leaving the fields as they were.
                if (CForLaunchUp.m_bExpiredVersion == true || CForLaunchUp.m_bFreeVersion == true)
                {
                    m_LMkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", true);
                    // When the key is not under the main SOFTWARE path, the 32-bit view under
                    // WOW6432Node is tried instead.
                    if (m_LMkey == null)
                        m_LMkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", true);
                }
                else
                {
                    m_LMkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\REC0C5A-974A-4F4S-973H-PSTPRODBA90FDEVK0102", true);
                    if (m_LMkey == null)
                        m_LMkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\REC0C5A-974A-4F4S-973H-PSTPRODBA90FDEVK0102", true);

                    // Only this branch opens a CurrentUser key; in the other branch m_CUkey is
                    // left unchanged.
                    m_CUkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102", true);
                }
            }
            catch (Exception) { }

            // ExportItem runs off the UI thread, so Load returns at once and the form stays
            // responsive. The registry fields are assigned before the task starts.
            Task.Run(() =>
            {
                ExportItem();
            });
        }

    }
}
