/*
 * Exports selected mailbox items to disk from a progress form, and supplies the path and logging
 * helpers that the export relies on. Static helpers rebuild output paths below
 * Kernel_Email_Converter.m_MainPath and strip illegal characters. They also add a \\?\ or \\?\UNC\
 * prefix once a path passes 259 characters, and pick a numbered file name when one already exists.
 * funToExportInEML writes each item as EML, or as vCard or iCalendar when the matching flags are
 * set, and sends those alternate paths through FunToReturnAcceptedPath first. Errors caught in
 * FunToReturnAcceptedPath, the export and the button handler go to two append-only log files
 * through WriteLog and WriteLogOuter, neither of which throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using System.IO;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.Linq;
using Aspose.Cells;
using Aspose.Email.Calendar;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {

        /// <summary>
        /// Appends one line to the log file at Kernel_Email_Converter.m_logFilePath, creating its
        /// folder and the file first if they are missing. Any exception, such as a bad path or a
        /// locked file, is swallowed, so calling it from a catch block cannot raise a second error.
        /// </summary>
        public static void WriteLog(string strLog)
        {
            try
            {
                FileStream objFilestream = null;
                DirectoryInfo objDirectoryInfo = null;
                FileInfo cfileinfo = new FileInfo(Kernel_Email_Converter.m_logFilePath);
                objDirectoryInfo = new DirectoryInfo(cfileinfo.DirectoryName);
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();
                // A missing file is created fresh; an existing one is opened with FileMode.Append,
                // so earlier entries stay and the new line goes at the end.
                if (!cfileinfo.Exists)
                {
                    objFilestream = cfileinfo.Create();
                }
                else
                {
                    objFilestream = new FileStream(Kernel_Email_Converter.m_logFilePath, FileMode.Append);
                }
                var objStreamWriter = new StreamWriter(objFilestream);
                objStreamWriter.WriteLine(strLog);
                // Closing the writer also closes the underlying FileStream and releases the file
                // for the next call; a still-open handle could make the next open fail, and the
                // catch would drop that entry silently.
                objStreamWriter.Close();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same append logic as WriteLog, but the target is Log_Report.txt directly inside
        /// Kernel_Email_Converter.m_MainPath. Callers in this file send only the message here,
        /// while the stack trace goes only to WriteLog's file.
        /// </summary>
        public static void WriteLogOuter(string strLog)
        {
            try
            {
                FileStream objFilestream = null;
                DirectoryInfo objDirectoryInfo = null;


                FileInfo cfileinfo = new FileInfo(Kernel_Email_Converter.m_MainPath + "\\" + "Log_Report.txt");
                objDirectoryInfo = new DirectoryInfo(cfileinfo.DirectoryName);
                if (!objDirectoryInfo.Exists)
                    objDirectoryInfo.Create();
                if (!cfileinfo.Exists)
                {
                    objFilestream = cfileinfo.Create();
                }
                else
                {
                    objFilestream = new FileStream(cfileinfo.FullName, FileMode.Append);
                }
                var objStreamWriter = new StreamWriter(objFilestream);
                objStreamWriter.WriteLine(strLog);
                objStreamWriter.Close();
            }
            catch (Exception)
            { }
        }


        public int iMax;
        public int iProcessing;

        PersonalStorage m_PS;
        PersonalStorage m_PSDes;

        System.Windows.Forms.Form objTop;
        private RegistryKey m_LMkey;
        private RegistryKey m_CUkey;

        public const string strRKey = "REC0C5A-974A-4F4S-973H-" +
                                      "PSTPRODBA90FDEVK0102";
        public const string strRKey1 = "RECC6BA-753A-7W6S-543H-" +
                                       "PSTPROECA90FDEVK0102";
        public const string strRKeyFree = "RECC6BA-753A-7W6S-543H-" +
                                          "PSTPROECA90FDEVK0102F";


        public string m_MigBool = "";
        public string iFolder = "";
        private bool m_bContactCreated = false;
        private bool m_bDistListCreated = false;
        private bool m_bCalendarCreated = false;
        private bool m_bTaskCreated = false;
        private bool m_bEmailCreated = false;
        Aspose.Cells.Workbook m_Workbook_Email = null;
        Workbook m_Workbook_Contact = null;
        Workbook m_Workbook_Calendar = null;
        Workbook m_Workbook_Task = null;
        Workbook m_Workbook_DistList = null;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelMigratingFolder;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Characters that SanitizePath removes: the union of the platform's invalid path and file
        /// name characters, minus both directory separators and the colon. A drive letter such as
        /// C: and the folder structure survive, while characters like ?, *, &lt;, &gt; and | are
        /// dropped.
        /// </summary>
        public static readonly HashSet<char> InvalidPathChars = new HashSet<char>(
                                                            Path.GetInvalidPathChars()
                                                                .Concat(Path.GetInvalidFileNameChars())
                                                                .Except(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, ':' })
                                                        );

        /// <summary>
        /// Keeps a reference to the form in objTop, so that button1_Click can show its confirmation
        /// box through objTop.Invoke on the form's UI thread.
        /// </summary>
        public Export_Operation_Selected()
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedSingle;
            objTop = this;
        }
        /// <summary>
        /// Treats a path as a network path when it parses as an absolute UNC URI, such as
        /// \\server\share\x, or when its root is a drive whose DriveType is Network, such as a
        /// mapped drive letter. Null, blank, unparsable or rootless input returns false, and
        /// exceptions from DriveInfo are caught and also end in false.
        /// </summary>
        public static bool IsNetworkPath(string strPath)
        {
            if (string.IsNullOrWhiteSpace(strPath))
                return false;

            if (Uri.TryCreate(strPath, UriKind.Absolute, out var uri) && uri.IsUnc)
                return true;

            try
            {
                string root = Path.GetPathRoot(strPath);
                if (!string.IsNullOrEmpty(root))
                {
                    DriveInfo drive = new DriveInfo(root);
                    return drive.DriveType == DriveType.Network;
                }
            }
            catch
            {

            }

            return false;
        }
        /// <summary>
        /// Drops every character found in InvalidPathChars and keeps the rest in order; null and
        /// empty input come back unchanged. For example, a?b*c.eml becomes abc.eml, while C:\Out\x
        /// keeps its colon and backslashes.
        /// </summary>
        public static string SanitizePath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            return new string(path.Where(c => !InvalidPathChars.Contains(c)).ToArray());
        }

        /// <summary>
        /// Rebuilds a folder path so it sits under Kernel_Email_Converter.m_MainPath, with illegal
        /// characters removed from the part below that root, and adds a long-path prefix once the
        /// result passes 259 characters. Input that already carries \\?\UNC\ or is detected as a
        /// network path takes the first branch; other paths take the local branch with \\?\.
        /// Exceptions go back to the caller.
        /// </summary>
        public static string funToMakeDirAcceptable(string strPath)
        {
            try
            {
                if (strPath.StartsWith(@"\\?\UNC\") || IsNetworkPath(strPath))
                {
                    // The extended-length prefix is stripped first so the root comparison below
                    // matches the plain form; Replace removes every occurrence, not only a leading
                    // one.
                    strPath = strPath.Replace("\\\\?\\UNC\\", "");

                    string strFileNAme = "";

                    // The part below the root is found by removing every occurrence of m_MainPath
                    // plus a backslash. If that form is absent, the fallback removes the root
                    // without its leading double backslash. Example: root \\srv\share and input
                    // \\?\UNC\srv\share\a?b becomes srv\share\a?b, the fallback yields \a?b,
                    // cleaning gives \ab, and the result is \\srv\share\ab. If neither form
                    // occurs, the relative part stays empty and the result is the root plus a
                    // backslash.
                    if (strPath.Contains(Kernel_Email_Converter.m_MainPath + "\\"))
                        strFileNAme = strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", "");
                    else
                    {
                        string strLocaldrive = Kernel_Email_Converter.m_MainPath.Replace("\\\\", "");
                        if (strPath.Contains(strLocaldrive))
                            strFileNAme = strPath.Replace(strLocaldrive, "");
                    }



                    // Unlike SanitizePath, this cleaning also removes colons, so the relative part
                    // below the root cannot keep a drive letter; backslashes are kept as folder
                    // separators.
                    if (strFileNAme.Contains(":") ||

                        strFileNAme.Contains("/") ||

                        strFileNAme.Contains("?") ||

                        strFileNAme.Contains("*") ||

                        strFileNAme.Contains("<") ||

                        strFileNAme.Contains(">") ||

                        strFileNAme.Contains("|") ||
                        strFileNAme.Contains(@"""")
                        )
                    {
                        strFileNAme = strFileNAme.Replace("?", "");
                        strFileNAme = strFileNAme.Replace("/", "");
                        strFileNAme = strFileNAme.Replace("*", "");
                        strFileNAme = strFileNAme.Replace("<", "");
                        strFileNAme = strFileNAme.Replace(">", "");
                        strFileNAme = strFileNAme.Replace("|", "");
                        strFileNAme = strFileNAme.Replace(":", "");
                        strFileNAme = strFileNAme.Replace(@"""", "");
                    }

                    // Leading backslashes are trimmed so that joining with the root plus one
                    // backslash does not produce a doubled separator.
                    strFileNAme = strFileNAme.TrimStart('\\');

                    strPath = Kernel_Email_Converter.m_MainPath + "\\" + strFileNAme;


                    // The limit is 259, so a 260-character path already gets the prefix. The
                    // leading backslashes are trimmed because the \\?\UNC\ form replaces them:
                    // \\srv\share\x becomes \\?\UNC\srv\share\x.
                    if (strPath.Length > 259 && !strPath.Contains("\\\\?\\UNC\\"))
                    {
                        strPath = strPath.TrimStart('\\');
                        strPath = "\\\\?\\UNC\\" + strPath;
                    }
                }
                else
                {


                    // Local branch: strips \\?\ so the root can be matched, then does the same
                    // relative extraction and cleaning as the network branch.
                    strPath = strPath.Replace("\\\\?\\", "");

                    string strFileNAme = "";

                    if (strPath.Contains(Kernel_Email_Converter.m_MainPath + "\\"))
                        strFileNAme = strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", "");
                    else
                    {

                        string strLocaldrive = Kernel_Email_Converter.m_MainPath.Replace("\\\\", "");
                        if (strPath.Contains(strLocaldrive))
                            strFileNAme = strPath.Replace(strLocaldrive, "");
                    }




                    if (strFileNAme.Contains(":") ||

                        strFileNAme.Contains("/") ||

                        strFileNAme.Contains("?") ||

                        strFileNAme.Contains("*") ||

                        strFileNAme.Contains("<") ||

                        strFileNAme.Contains(">") ||

                        strFileNAme.Contains("|") ||
                        strFileNAme.Contains(@"""")
                        )
                    {
                        strFileNAme = strFileNAme.Replace("?", "");
                        strFileNAme = strFileNAme.Replace("/", "");
                        strFileNAme = strFileNAme.Replace("*", "");
                        strFileNAme = strFileNAme.Replace("<", "");
                        strFileNAme = strFileNAme.Replace(">", "");
                        strFileNAme = strFileNAme.Replace("|", "");
                        strFileNAme = strFileNAme.Replace(":", "");
                        strFileNAme = strFileNAme.Replace(@"""", "");
                    }

                    strFileNAme = strFileNAme.TrimStart('\\');

                    strPath = Kernel_Email_Converter.m_MainPath + "\\" + strFileNAme;


                    // Local paths take the plain \\?\ prefix instead of the UNC form when they
                    // pass 259 characters.
                    if (strPath.Length > 259 && !strPath.Contains("\\\\?\\"))
                        strPath = "\\\\?\\" + strPath;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strPath;
        }
        /// <summary>
        /// Adds an extended-length prefix only to a path longer than 259 characters that has none
        /// yet. Network paths get \\?\UNC\ with their leading backslashes trimmed, and other paths
        /// get \\?\. Shorter or already prefixed paths come back unchanged; unlike the static
        /// helpers, it neither sanitizes nor moves the path under the main root.
        /// </summary>
        public string funToReturnLongPathValid(string strPath)
        {
            if (!strPath.StartsWith(@"\\?\UNC\") && !strPath.StartsWith(@"\\?\") && strPath.Length > 259)
            {
                if (IsNetworkPath(strPath))
                {
                    strPath = strPath.TrimStart('\\');
                    strPath = "\\\\?\\UNC\\" + strPath;
                }

                else
                {
                    strPath = @"\\?\" + strPath;
                }
            }
            return strPath;
        }
        /// <summary>
        /// Turns a full file path into one that can be written. It strips any long-path prefix and
        /// later restores it, sanitizes characters, and shortens the base name when the whole path
        /// is too long. It then appends (1), (2) and so on until no file of that name exists, and
        /// creates nothing itself. On an exception, for example a path with no backslash, the error
        /// is logged and the path is returned as far as it had been processed.
        /// </summary>
        public static string FunToReturnAcceptedPath(string strPath)
        {
            try
            {

                if (strPath.StartsWith(@"\\?\UNC\"))
                {
                    string strStartPath = @"\\?\UNC\";
                    strPath = strPath.Replace(strStartPath, "");
                    // Sanitizing runs without the prefix because the ? in \\?\ would otherwise be
                    // removed as an invalid character.
                    strPath = SanitizePath(strPath);
                    strPath = strPath.TrimStart('\\');
                    strPath = strStartPath + strPath;


                }
                else if (strPath.StartsWith(@"\\?\"))
                {
                    string strStartPath = @"\\?\";
                    strPath = strPath.Replace(strStartPath, "");
                    strPath = SanitizePath(strPath);


                    strPath = strStartPath + strPath;
                }
                else
                    strPath = SanitizePath(strPath);
                if (strPath.StartsWith(@"\\?\UNC\") || IsNetworkPath(strPath))
                {
                    strPath = strPath.Replace("\\\\?\\UNC\\", "");
                    // The path is cut into folder, base name and extension: the folder runs up to
                    // the last backslash, the base name lies between it and the last dot, and the
                    // extension runs from the last dot on. Example: \\srv\s\mail.eml has length
                    // 16, last backslash at 7 and last dot at 12, so the base name length is (16 -
                    // 8) - (16 - 12) = 4, giving \\srv\s, mail and .eml.
                    int LastIndex = strPath.LastIndexOf(".");
                    int LastEnignixIndex = strPath.LastIndexOf("\\");
                    string strPath_ = strPath.Substring(0, LastEnignixIndex);
                    int ilengfghj = strPath.Length;
                    int lengthceck = ilengfghj - (LastEnignixIndex + 1);
                    int lengthceck2 = ilengfghj - LastIndex;
                    string strPath__ = strPath.Substring(LastEnignixIndex + 1, lengthceck - lengthceck2);
                    string strPath____ = strPath.Substring(LastIndex, strPath.Length - (LastIndex));
                    if (strPath_.Length > 259 && strPath_.Contains("\\\\?\\UNC\\"))
                    {

                    }
                    else if (strPath_.Length > 259 && !strPath_.Contains("\\\\?\\UNC\\"))
                    {

                        // A folder part longer than 259 characters gets the \\?\UNC\ prefix and
                        // the file name is left whole.
                        strPath_ = strPath_.TrimStart('\\');
                        strPath_ = "\\\\?\\UNC\\" + strPath_;

                    }

                    else if (strPath.Length > 259)
                    {

                        // When the folder fits but the full path does not, the base name is cut to
                        // 259 minus the folder, the extension and 2 characters. Example: a
                        // 200-character folder and .eml leave 259 - 206 = 53 characters of base
                        // name, so folder, backslash, base name and extension total 258.
                        strPath__ = strPath__.Substring(0, 259 - (strPath_.Length + strPath____.Length + 2));


                    }

                    strPath = strPath_ + "\\" + strPath__ + strPath____;
                    int j = 1;

                    // The rebuilt path is prefixed again only if it still exceeds 259 characters,
                    // so short paths come back in plain form.
                    if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\UNC\"))
                    {
                        strPath = strPath.TrimStart('\\');
                        strPath = "\\\\?\\UNC\\" + strPath;
                    }

                    // While a file of that name exists, a counter in parentheses is placed before
                    // the extension: mail.eml, then mail(1).eml, mail(2).eml. Each candidate gets
                    // the prefix if the counter pushes it past 259 characters; the counter was not
                    // counted in the truncation above.
                    while (System.IO.File.Exists(strPath))
                    {
                        strPath = strPath_ + "\\" + strPath__ + "(" + j.ToString() + ")" + strPath____;
                        if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\UNC\"))
                        {
                            strPath = strPath.TrimStart('\\');
                            strPath = "\\\\?\\UNC\\" + strPath;
                        }
                        j++;
                    }
                }
                else
                {
                    // Local branch: the same split, truncation and collision loop, using the \\?\
                    // prefix instead of \\?\UNC\ and with no backslash trimming.
                    strPath = strPath.Replace("\\\\?\\", "");
                    // Example: C:\Out\mail.eml has length 15, last backslash at 6 and last dot at
                    // 11, giving folder C:\Out, base name mail (length 8 - 4) and extension .eml.
                    int LastIndex = strPath.LastIndexOf(".");
                    int LastEnignixIndex = strPath.LastIndexOf("\\");
                    string strPath_ = strPath.Substring(0, LastEnignixIndex);
                    int ilengfghj = strPath.Length;
                    int lengthceck = ilengfghj - (LastEnignixIndex + 1);
                    int lengthceck2 = ilengfghj - LastIndex;
                    string strPath__ = strPath.Substring(LastEnignixIndex + 1, lengthceck - lengthceck2);
                    string strPath____ = strPath.Substring(LastIndex, strPath.Length - (LastIndex));
                    if (strPath_.Length > 259 && strPath_.Contains("\\\\?\\"))
                    {

                    }
                    else if (strPath_.Length > 259 && !strPath_.Contains("\\\\?\\"))
                    {
                        strPath_ = "\\\\?\\" + strPath_;

                    }

                    else if (strPath.Length > 259)
                    {

                        strPath__ = strPath__.Substring(0, 259 - (strPath_.Length + strPath____.Length + 2));


                    }

                    strPath = strPath_ + "\\" + strPath__ + strPath____;
                    int j = 1;

                    if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\"))
                    {
                        strPath = "\\\\?\\" + strPath;
                    }

                    while (File.Exists(strPath))
                    {
                        strPath = strPath_ + "\\" + strPath__ + "(" + j.ToString() + ")" + strPath____;
                        if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\"))
                        {
                            strPath = "\\\\?\\" + strPath;
                        }
                        j++;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full message with stack trace always goes to WriteLog's file; the shorter
                // message goes to Log_Report.txt only when m_BoolLogReport is set.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace +
                                "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message +
                                                    "\n______________________________________\n");
            }
            return strPath;
        }

        /// <summary>
        /// Joins two path parts with exactly one backslash and drops trailing dots from the second,
        /// since Windows strips trailing dots from names. Example: C:\Out\ and \Inbox.. give
        /// C:\Out\Inbox.
        /// </summary>
        static string Combine(string path1, string path2)
        {
            return path1.TrimEnd('\\') + "\\" + path2.TrimStart('\\').TrimEnd('.');
        }
        /// <summary>
        /// Returns a new 16-byte array filled element by element from an int array of the same
        /// length, each value cast to byte.
        /// </summary>
        public byte[] funToIV()
        {
            int[] barr = new int[16];
            byte[] ivrr = new byte[16];
            for (int i = 0; i < barr.Length; i++)
            {
                ivrr[i] = (byte)barr[i];
            }
            return ivrr;
        }
        /// <summary>
        /// Same construction as funToIV, with 32 elements.
        /// </summary>
        public byte[] funToAESKEY()
        {
            int[] barr = new int[32];
            byte[] ivrr = new byte[32];
            for (int i = 0; i < barr.Length; i++)
            {
                ivrr[i] = (byte)barr[i];
            }
            return ivrr;
        }
        /// <summary>
        /// Serves as both the close and the stop button: once its text is Done the form is
        /// disposed; otherwise the user is asked to confirm, and a Yes sets m_bool to true. The
        /// form stays open after a Yes. Because dg starts as Abort, answering No changes nothing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {


            try
            {
                if (button1.Text == "Done")
                {
                    this.Dispose();
                }
                else
                {
                    DialogResult dg = DialogResult.Abort;
                    // The box is shown through objTop.Invoke so it runs on the form's thread with
                    // the form as owner; Invoke waits for the answer, so dg is set before the
                    // check below.
                    objTop.Invoke(new Action(() =>
                    {
                        dg = MessageBox.Show(objTop, "Do you want to stop the data export?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo,
                                           MessageBoxIcon.Question);
                    }));
                    if (dg == DialogResult.Yes)
                    {
                        m_bool = true;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }
        /// <summary>
        /// Writes one item according to Type: EML expects a MailMessage, MSG expects a MapiMessage,
        /// and any other Type writes nothing. With m_BoolSaveAsVCF, contacts and distribution lists
        /// go to a .vcf file instead. With m_BoolSaveAsICS, items whose class starts with
        /// IPM.Appointment or IPM.Schedule go to a .ics file. Every other item is saved at myFile
        /// with the default EML options, and failures are logged, not rethrown.
        /// </summary>
        public void funToExportInEML(dynamic item, string Type, string myFile)
        {
            try
            {

                if (Type == "EML")
                {
                    if (m_BoolSaveAsVCF || m_BoolSaveAsICS)
                    {
                        // The MailMessage is converted to a MapiMessage to read its MessageClass
                        // and to reach the typed contact, list and calendar items.
                        var c = MapiMessage.FromMailMessage((MailMessage)item);
                        if (m_BoolSaveAsVCF && c.MessageClass != null)
                        {
                            if (c.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || c.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                            {
                                if (c.MessageClass.StartsWith("IPM.DistList"))
                                {
                                    // The .vcf and .ics paths are built from myFile by swapping
                                    // the extension and then passed through
                                    // FunToReturnAcceptedPath, so an existing file leads to a
                                    // numbered name rather than an overwrite; myFile itself is
                                    // used as given.
                                    string stro = Path.ChangeExtension(myFile, ".vcf");
                                    stro = FunToReturnAcceptedPath(stro);

                                    // A distribution list becomes one .vcf file holding one vCard
                                    // per member, each built only from the member's display name
                                    // and email address and written in turn into the same stream.
                                    var mapiList = (MapiDistributionList)c.ToMapiMessageItem();

                                    using (FileStream fileStream = new FileStream(stro, FileMode.Create, FileAccess.Write))
                                    {
                                        foreach (MapiDistributionListMember member in (List<MapiDistributionListMember>)mapiList.Members)
                                        {

                                            MapiContact contact = new MapiContact(member.DisplayName, member.EmailAddress);
                                            contact.Save(fileStream, ContactSaveFormat.VCard);

                                        }
                                    }
                                }
                                else
                                {
                                    MapiContact cs = (MapiContact)c.ToMapiMessageItem();
                                    string str = Path.ChangeExtension(myFile, ".vcf");
                                    str = FunToReturnAcceptedPath(str);
                                    cs.Save(str, ContactSaveFormat.VCard);

                                }
                                // Returning here keeps a contact or list from also being saved as
                                // EML below.
                                return;
                            }
                        }

                        if (m_BoolSaveAsICS && c.MessageClass != null)
                        {
                            if (c.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase) || c.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
                            {
                                MapiCalendar cs = (MapiCalendar)c.ToMapiMessageItem();
                                string str = Path.ChangeExtension(myFile, ".ics");
                                str = FunToReturnAcceptedPath(str);
                                cs.Save(str, AppointmentSaveFormat.Ics);
                                return;
                            }
                        }
                        // Items whose class matches neither enabled option, or that have no
                        // MessageClass, fall through to an EML save of the converted MapiMessage.
                        c.Save(myFile, Aspose.Email.SaveOptions.DefaultEml);

                    }

                    else
                    {
                        // With neither option set, the MailMessage is saved directly, without the
                        // MAPI conversion.
                        var c = (MailMessage)item;
                        EmlSaveOptions saveOptions = new EmlSaveOptions(MailMessageSaveType.EmlFormat)
                        {
                            PreserveEmbeddedMessageFormat = true,
                            PreserveSignedContent = true,
                            FileCompatibilityMode = FileCompatibilityMode.PreserveTnefAttachments
                        };
                        c.Save(myFile, Aspose.Email.SaveOptions.DefaultEml);
                    }

                }
                else if (Type == "MSG")
                {
                    // Same diversion rules as the EML branch, but the item is already a
                    // MapiMessage, so no conversion is needed; an item that is not diverted is
                    // still written in EML format at myFile.
                    var c = (MapiMessage)item;
                    if (m_BoolSaveAsVCF && c.MessageClass != null)
                    {
                        if (c.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || c.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                        {
                            if (c.MessageClass.StartsWith("IPM.DistList"))
                            {
                                string stro = Path.ChangeExtension(myFile, ".vcf");
                                stro = FunToReturnAcceptedPath(stro);

                                var mapiList = (MapiDistributionList)c.ToMapiMessageItem();

                                using (FileStream fileStream = new FileStream(stro, FileMode.Create, FileAccess.Write))
                                {
                                    foreach (MapiDistributionListMember member in (List<MapiDistributionListMember>)mapiList.Members)
                                    {

                                        MapiContact contact = new MapiContact(member.DisplayName, member.EmailAddress);
                                        contact.Save(fileStream, ContactSaveFormat.VCard);

                                    }
                                }
                            }
                            else
                            {
                                MapiContact cs = (MapiContact)c.ToMapiMessageItem();
                                string str = Path.ChangeExtension(myFile, ".vcf");
                                str = FunToReturnAcceptedPath(str);
                                cs.Save(str, ContactSaveFormat.VCard);

                            }
                            return;
                        }
                    }
                    if (m_BoolSaveAsICS && c.MessageClass != null)
                    {
                        if (c.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || c.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase))
                        {
                            MapiCalendar cs = (MapiCalendar)c.ToMapiMessageItem();
                            string str = Path.ChangeExtension(myFile, ".ics");
                            str = FunToReturnAcceptedPath(str);
                            cs.Save(str, AppointmentSaveFormat.Ics);
                            return;
                        }
                    }

                    c.Save(myFile, Aspose.Email.SaveOptions.DefaultEml);
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
        }
    }

}
