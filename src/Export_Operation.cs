/*
 * Runs a mailbox export behind a progress form. Loading the form adjusts scrolling, opens registry
 * keys chosen by the CForLaunchUp version flags and starts ExportItem on a thread-pool task. The
 * button and close handlers either ask whether to stop, setting m_bool on Yes, or, once the button
 * reads Done, open the output folder and release the PST storages. funToExportInEML and
 * funToExportInMSG write one item each: Type "EML" means a MailMessage and "MSG" a MapiMessage,
 * and per m_BoolSaveAsVCF and m_BoolSaveAsICS contacts go to .vcf, appointments to .ics,
 * everything else to EML or Unicode MSG. Failures go to WriteLog, and to WriteLogOuter when
 * m_BoolLogReport is set.
 */
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Aspose.Cells;
using SaveOptions = Aspose.Email.SaveOptions;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        public int iMax;
        public int iProcessing;
        /// <summary>
        /// PST storages that are disposed in MigrationLevel_FormClosing, and only on the branch
        /// where the button text is Done.
        /// </summary>
        PersonalStorage m_PS, m_PSDes;
        OlmStorage m_OLM;
        /// <summary>
        /// Appends one line to the file named by Kernel_Email_Converter.m_logFilePath, creating its
        /// folder and then the file when either is missing. Any exception during these steps is
        /// caught and ignored, so a logging failure never reaches the caller.
        /// </summary>
        public static void WriteLog(string strLog)
        {
            try
            {
                FileStream objFilestream = null;
                DirectoryInfo objDirectory = null;
                FileInfo objFile = new FileInfo(Kernel_Email_Converter.m_logFilePath);

                objDirectory = new DirectoryInfo(objFile.DirectoryName);
                if (!objDirectory.Exists)
                    objDirectory.Create();

                // objFile.Create opens a new empty file for writing; an existing file is opened
                // with FileMode.Append so earlier entries are kept and the new line goes at the
                // end.
                if (!objFile.Exists)
                    objFilestream = objFile.Create();
                else
                    objFilestream = new FileStream(Kernel_Email_Converter.m_logFilePath, FileMode.Append);

                // Closing the writer flushes the line and also closes the FileStream it wraps.
                StreamWriter streamwriter = new StreamWriter(objFilestream);
                streamwriter.WriteLine(strLog);
                streamwriter.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same create-or-append steps as WriteLog, but the target is Log_Report.txt directly under
        /// Kernel_Email_Converter.m_MainPath. Callers in this form pass it only the message without
        /// the stack trace, and only when m_BoolLogReport is set.
        /// </summary>
        public static void WriteLogOuter(string strLog)
        {
            try
            {
                FileStream objFilestream = null;
                DirectoryInfo objDirectory = null;
                FileInfo objFile = new FileInfo(Kernel_Email_Converter.m_MainPath + "\\Log_Report.txt");

                objDirectory = new DirectoryInfo(objFile.DirectoryName);
                if (!objDirectory.Exists)
                    objDirectory.Create();

                if (!objFile.Exists)
                    objFilestream = objFile.Create();
                else
                    objFilestream = new FileStream(objFile.FullName, FileMode.Append);

                StreamWriter streamwriter = new StreamWriter(objFilestream);
                streamwriter.WriteLine(strLog);
                streamwriter.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opened in MigrationLevel_Load; m_CUkey is opened only when neither
        /// CForLaunchUp.m_bExpiredVersion nor CForLaunchUp.m_bFreeVersion is set, so it may stay
        /// null.
        /// </summary>
        private Microsoft.Win32.RegistryKey m_LMkey, m_CUkey;

        public const string strRKey = "REC0C5A-974A-4F4S-973H-PSTPRODBA90FDEVK0102";
        public const string strRKey1 = "RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102";
        public const string strRKeyFree = "RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F";

        public string m_MigBool = "";
        /// <summary>
        /// Set to this form in the constructor and used as the owner and Invoke target of every
        /// message box shown here.
        /// </summary>
        Form objTop;

        bool m_bContactCreated = false;
        bool m_bDistListCreated = false;
        bool m_bCalendarCreated = false;
        bool m_bTaskCreated = false;
        bool m_bEmailCreated = false;

        public string iFolder = "";

        Workbook m_Workbook_Email = null;
        Workbook m_Workbook_Contact = null;
        Workbook m_Workbook_Calendar = null;
        Workbook m_Workbook_Task = null;
        Workbook m_Workbook_DistList = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelMigratingFolder;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Every character invalid in a path or a file name, minus both directory separators and
        /// ':', so a full path such as C:\out\Inbox is not flagged for its drive colon or
        /// separators while characters like '?' or '*' still are.
        /// </summary>
        public readonly HashSet<char> InvalidPathChars = new HashSet<char>(Path.GetInvalidPathChars().Concat(Path.GetInvalidFileNameChars()).Except(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, ':' }));

        /// <summary>
        /// Fixes the border so the window cannot be resized by dragging, stores the form in objTop
        /// and sets m_BoolFolderOpened to true before the form is shown.
        /// </summary>
        public Export_Operation()
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.FixedSingle;
            int height = this.ClientSize.Height;
            this.objTop = this;
            m_BoolFolderOpened = true;
        }

        /// <summary>
        /// Joins two parts with exactly one separator and drops trailing dots from the second.
        /// Example: Combine("C:\out\", "\Inbox..") trims to "C:\out" and "Inbox", giving
        /// "C:\out\Inbox".
        /// </summary>
        private static string Combine(string path1, string path2)
        {
            return path1.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + path2.TrimStart(Path.DirectorySeparatorChar).TrimEnd('.');
        }


        /// <summary>
        /// Load handler: sizes scrolling, opens the registry keys, then starts the export. The
        /// first two steps each have their own try block, so a failure in one does not skip the
        /// other or the export.
        /// </summary>
        private void MigrationLevel_Load(object sender, EventArgs e)
        {
            try
            {
                int iHeight = this.ClientSize.Height;
                // A client area shorter than 119 pixels turns on scrolling with a 454 by 158
                // minimum size so the controls stay reachable, and resets both scroll positions to
                // the top-left.
                if (iHeight < 119)
                {
                    this.AutoScroll = true;
                    this.AutoScrollMinSize = new System.Drawing.Size(454, 158);
                    this.VerticalScroll.Value = 0;
                    this.HorizontalScroll.Value = 0;
                }
            }
            catch (Exception ee)
            {

            }

            try
            {

                // Expired or free builds open the key named by strRKeyFree; other builds open
                // strRKey under LocalMachine and strRKey1 under CurrentUser. Each LocalMachine key
                // is tried under SOFTWARE\Microsoft first and then under the WOW6432Node path, and
                // stays null if neither exists. Keys are opened writable, and any exception is
                // ignored.
                if (CForLaunchUp.m_bExpiredVersion || CForLaunchUp.m_bFreeVersion)
                {
                    m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\" + strRKeyFree, true);
                    if (m_LMkey == null)
                    {
                        m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\" + strRKeyFree, true);
                    }
                }
                else
                {
                    m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\" + strRKey, true);
                    if (m_LMkey == null)
                    {
                        m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\" + strRKey, true);
                    }

                    m_CUkey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\" + strRKey1, true);
                }
            }
            catch (Exception ee)
            {

            }

            // ExportItem runs on a thread-pool task, so Load returns at once and the form keeps
            // handling clicks and close requests while the export works.
            Task.Run(() =>
            {
                ExportItem();
            });
        }

        public static byte[] funToIV()
        {
            int[] ivs = new int[16];
            byte[] sss = new byte[16];
            for (int ivsCount = 0; ivsCount < ivs.Length; ivsCount++)
            {
                sss[ivsCount] = (byte)ivs[ivsCount];
            }
            return sss;
        }

        public static byte[] funToAESKEY()
        {
            int[] aessKey = new int[32];
            byte[] ssss = new byte[32];
            for (int aessKeyCount = 0; aessKeyCount < aessKey.Length; aessKeyCount++)
            {
                ssss[aessKeyCount] = (byte)aessKey[aessKeyCount];
            }
            return ssss;
        }

        /// <summary>
        /// One button serves two roles by its text: after the export it reads Done and finishes the
        /// form, before that it asks whether to stop.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (button1.Text == "Done")
                {
                    // With m_BoolFolderOpen set, Kernel_Email_Converter.m_MainPath is passed
                    // through funToReturnLongPathValid before the existence check; an existing
                    // folder is opened in the shell, a missing one gives an information message
                    // instead.
                    if (m_BoolFolderOpen)
                    {
                        string strData = Kernel_Email_Converter.m_MainPath;
                        strData = funToReturnLongPathValid(strData);
                        if (Directory.Exists(strData))
                        {
                            Program.funToOpenInShell(strData);
                        }
                        else
                        {
                            this.objTop.Invoke(
                            (Action)delegate { MessageBox.Show(this.objTop, "No data found, so there is nothing to display.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information); });
                        }

                    }
                    // The flag is cleared and the form disposed whether or not a folder was
                    // opened.
                    m_BoolFolderOpened = false;
                    Dispose();
                }
                else
                {
                    // dg starts as Abort so that, unless the dialog returns Yes, m_bool is left
                    // unchanged.
                    DialogResult dg = DialogResult.Abort;
                    this.objTop.Invoke(
                        (Action)delegate { dg = MessageBox.Show(this.objTop, "Do you want to stop the data export?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question); });
                    // Confirming only sets m_bool; this handler neither stops the background task
                    // nor changes the button text.
                    if (dg == DialogResult.Yes)
                    {
                        m_bool = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The main log gets the message with its stack trace; the report log gets only the
                // message.
                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Blocks closing while the export runs and releases the PST storages once it has finished.
        /// </summary>
        private void MigrationLevel_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult dg;
            try
            {
                if (button1.Text != "Done")
                {
                    // Closing is cancelled for both answers while the button is not Done; Yes only
                    // sets m_bool, so the window stays open until the button text becomes Done.
                    e.Cancel = true;
                    dg = DialogResult.Abort;
                    this.objTop.Invoke(
                        (Action)delegate { dg = MessageBox.Show(this.objTop, "Do you want to stop the data export?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question); });
                    if (dg == DialogResult.Yes)
                    {
                        m_bool = true;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Either storage may be null if it was never opened, so each is checked before
                    // Dispose.
                    if (m_PS != null)
                    {
                        m_PS.Dispose();
                    }
                    if (m_PSDes != null)
                    {
                        m_PSDes.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        private void progressBar1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes one item as EML unless the vCard or iCalendar option routes it elsewhere. Type
        /// "EML" requires item to be a MailMessage and "MSG" a MapiMessage; any other Type writes
        /// nothing. Exceptions are logged and swallowed, so the caller moves on to its next item.
        /// </summary>
        public void funToExportInEML(Object item, string Type, string myFile)
        {
            try
            {
                if (Type == "EML")
                {
                    // Either special option forces conversion to MapiMessage so MessageClass can
                    // be tested; with neither set, the MailMessage is saved directly with the
                    // preserve options below.
                    if (m_BoolSaveAsVCF == true || m_BoolSaveAsICS == true)
                    {
                        var message = MapiMessage.FromMailMessage((MailMessage)item);
                        if (m_BoolSaveAsVCF && message.MessageClass != null)
                        {
                            // The prefix test is case-insensitive, so classes such as
                            // IPM.Contact.Custom also match; vCard output is checked before
                            // iCalendar.
                            if (message.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || message.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                            {
                                if (message.MessageClass.StartsWith("IPM.DistList"))
                                {
                                    // A distribution list becomes one .vcf file holding a vCard
                                    // per member, built only from the member's display name and
                                    // e-mail address and written one after another into the same
                                    // stream; FileMode.Create replaces any existing file.
                                    var mapiDistribution = (MapiDistributionList)message.ToMapiMessageItem();
                                    // For myFile C:\out\Inbox\item1.eml this yields
                                    // C:\out\Inbox\item1.vcf, which FunToReturnAcceptedPath then
                                    // adjusts before the file is opened.
                                    string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                    outputFile = FunToReturnAcceptedPath(outputFile);
                                    using (var outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                                    {
                                        foreach (var member in mapiDistribution.Members)
                                        {
                                            var contact = new MapiContact(member.DisplayName, member.EmailAddress);
                                            contact.Save(outputStream, ContactSaveFormat.VCard);
                                        }
                                    }
                                }
                                else
                                {
                                    var mapiContact = (MapiContact)message.ToMapiMessageItem();
                                    string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                    outputFile = FunToReturnAcceptedPath(outputFile);
                                    mapiContact.Save(outputFile, ContactSaveFormat.VCard);
                                }
                                // Returning here means no EML copy is written for a contact or
                                // distribution list.
                                return;
                            }
                        }
                        if (m_BoolSaveAsICS && message.MessageClass != null)
                        {
                            // Meeting requests (IPM.Schedule) and appointments are saved as .ics
                            // beside where the EML would have gone, again with no EML copy.
                            if (message.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase) || message.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
                            {
                                var mapiCalendar = (MapiCalendar)message.ToMapiMessageItem();
                                string outputFile = Path.ChangeExtension(myFile, ".ics");
                                outputFile = FunToReturnAcceptedPath(outputFile);
                                mapiCalendar.Save(outputFile, AppointmentSaveFormat.Ics);
                                return;
                            }
                        }
                        // Items matching neither kind are saved from the converted MapiMessage
                        // with the default EML options, not with the preserve options of the other
                        // branch.
                        message.Save(myFile, SaveOptions.DefaultEml);
                    }
                    else
                    {
                        MailMessage mailmessage = (MailMessage)item;
                        // Keeps embedded messages in their own format, signed content unchanged
                        // and TNEF attachments preserved in the written EML.
                        EmlSaveOptions eSO = new EmlSaveOptions(MailMessageSaveType.EmlFormat);
                        eSO.PreserveEmbeddedMessageFormat = true;
                        eSO.PreserveSignedContent = true;
                        eSO.FileCompatibilityMode = FileCompatibilityMode.PreserveTnefAttachments;
                        mailmessage.Save(myFile, eSO);
                    }
                }
                else if (Type == "MSG")
                {
                    // A MapiMessage needs no conversion; the same order applies: vCard for
                    // contacts and lists, then iCalendar for appointments, then a plain EML save.
                    var mapimessage = (MapiMessage)item;
                    if (m_BoolSaveAsVCF && mapimessage.MessageClass != null)
                    {
                        if (mapimessage.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || mapimessage.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                        {
                            if (mapimessage.MessageClass.StartsWith("IPM.DistList"))
                            {
                                var mapiDistribution = (MapiDistributionList)mapimessage.ToMapiMessageItem();
                                string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                outputFile = FunToReturnAcceptedPath(outputFile);
                                using (var outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                                {
                                    foreach (var member in mapiDistribution.Members)
                                    {
                                        var contact = new MapiContact(member.DisplayName, member.EmailAddress);
                                        contact.Save(outputStream, ContactSaveFormat.VCard);
                                    }
                                }
                            }
                            else
                            {
                                var mapiContact = (MapiContact)mapimessage.ToMapiMessageItem();
                                string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                outputFile = FunToReturnAcceptedPath(outputFile);
                                mapiContact.Save(outputFile, ContactSaveFormat.VCard);
                            }
                            return;
                        }
                    }
                    if (m_BoolSaveAsICS && mapimessage.MessageClass != null)
                    {
                        if (mapimessage.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || mapimessage.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase))
                        {
                            var mapiCalendar = (MapiCalendar)mapimessage.ToMapiMessageItem();
                            string outputFile = Path.ChangeExtension(myFile, ".ics");
                            outputFile = FunToReturnAcceptedPath(outputFile);
                            mapiCalendar.Save(outputFile, AppointmentSaveFormat.Ics);
                            return;
                        }
                    }
                    // Any message class that reached this point, including a null MessageClass, is
                    // written as EML to myFile unchanged.
                    mapimessage.Save(myFile, SaveOptions.DefaultEml);
                }
            }
            catch (Exception ex)
            {
                // Logging and swallowing the exception lets the export continue with its next item
                // after a single failure.
                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Same routing as funToExportInEML, with the same contact, list and appointment handling,
        /// but ordinary messages are written as Unicode MSG instead of EML. Any Type other than
        /// "EML" or "MSG" writes nothing, and exceptions are logged and swallowed.
        /// </summary>
        public void funToExportInMSG(Object item, string Type, string myFile)
        {
            try
            {
                if (Type == "EML")
                {
                    if (m_BoolSaveAsVCF == true || m_BoolSaveAsICS == true)
                    {
                        var message = MapiMessage.FromMailMessage((MailMessage)item);
                        if (m_BoolSaveAsVCF && message.MessageClass != null)
                        {
                            if (message.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || message.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                            {
                                if (message.MessageClass.StartsWith("IPM.DistList"))
                                {
                                    var mapiDistribution = (MapiDistributionList)message.ToMapiMessageItem();
                                    string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                    outputFile = FunToReturnAcceptedPath(outputFile);
                                    using (var outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                                    {
                                        foreach (var member in mapiDistribution.Members)
                                        {
                                            var contact = new MapiContact(member.DisplayName, member.EmailAddress);
                                            contact.Save(outputStream, ContactSaveFormat.VCard);
                                        }
                                    }
                                }
                                else
                                {
                                    var mapiContact = (MapiContact)message.ToMapiMessageItem();
                                    string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                    outputFile = FunToReturnAcceptedPath(outputFile);
                                    mapiContact.Save(outputFile, ContactSaveFormat.VCard);
                                }
                                return;
                            }
                        }
                        if (m_BoolSaveAsICS && message.MessageClass != null)
                        {
                            if (message.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase) || message.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
                            {
                                var mapiCalendar = (MapiCalendar)message.ToMapiMessageItem();
                                string outputFile = Path.ChangeExtension(myFile, ".ics");
                                outputFile = FunToReturnAcceptedPath(outputFile);
                                mapiCalendar.Save(outputFile, AppointmentSaveFormat.Ics);
                                return;
                            }
                        }
                        // Messages that are neither contacts, lists nor appointments are written
                        // as Unicode MSG from the converted MapiMessage.
                        message.Save(myFile, SaveOptions.DefaultMsgUnicode);
                    }
                    else
                    {
                        MailMessage mailmessage = (MailMessage)item;
                        // Without the vCard or iCalendar options the MailMessage is saved to
                        // Unicode MSG directly, with no MapiMessage conversion.
                        mailmessage.Save(myFile, SaveOptions.DefaultMsgUnicode);
                    }
                }
                else if (Type == "MSG")
                {
                    var mapimessage = (MapiMessage)item;
                    if (m_BoolSaveAsVCF && mapimessage.MessageClass != null)
                    {
                        if (mapimessage.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || mapimessage.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                        {
                            if (mapimessage.MessageClass.StartsWith("IPM.DistList"))
                            {
                                var mapiDistribution = (MapiDistributionList)mapimessage.ToMapiMessageItem();
                                string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                outputFile = FunToReturnAcceptedPath(outputFile);
                                using (var outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                                {
                                    foreach (var member in mapiDistribution.Members)
                                    {
                                        var contact = new MapiContact(member.DisplayName, member.EmailAddress);
                                        contact.Save(outputStream, ContactSaveFormat.VCard);
                                    }
                                }
                            }
                            else
                            {
                                var mapiContact = (MapiContact)mapimessage.ToMapiMessageItem();
                                string outputFile = Path.ChangeExtension(myFile, ".vcf");
                                outputFile = FunToReturnAcceptedPath(outputFile);
                                mapiContact.Save(outputFile, ContactSaveFormat.VCard);
                            }
                            return;
                        }
                    }
                    if (m_BoolSaveAsICS && mapimessage.MessageClass != null)
                    {
                        if (mapimessage.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || mapimessage.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase))
                        {
                            var mapiCalendar = (MapiCalendar)mapimessage.ToMapiMessageItem();
                            string outputFile = Path.ChangeExtension(myFile, ".ics");
                            outputFile = FunToReturnAcceptedPath(outputFile);
                            mapiCalendar.Save(outputFile, AppointmentSaveFormat.Ics);
                            return;
                        }
                    }
                    // MSG input that reaches here is saved as Unicode MSG under myFile exactly as
                    // given.
                    mapimessage.Save(myFile, SaveOptions.DefaultMsgUnicode);
                }
            }
            catch (Exception ex)
            {
                // Same two-level logging as the other handlers: full details to the main log, the
                // message alone to the report log when m_BoolLogReport is set.
                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
    }
}
