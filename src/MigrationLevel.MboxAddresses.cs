/*
 * Splits an mbox file into separate messages, loads each one with Aspose.Email, and collects the
 * email addresses found in them. The same form also holds the progress dialog's layout and an
 * Open-folder button. ExportMBOXFolderAdd drives the work: it works out an output folder from the
 * tree node and calls funToReadMBOX, which reads the file line by line and asks funCheck where
 * each message ends. It then converts each MailMessage to a MapiMessage and routes it by message
 * class to add_address_to_list or GetEmailFromMapimessage. Collected addresses live in static
 * lists shared across calls; in omit-structure mode they are cleared before each file and saved
 * after it. Static flags choose which item kinds are scanned, m_bool ends the loop early, and free
 * or expired licences stop it after 25 messages.
 */
using Aspose.Cells;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Aspose.Imaging;
using RenbeRix.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// When true, every logged error is also written in a shorter form through WriteLogOuter,
        /// in addition to the full WriteLog entry.
        /// </summary>
        public static bool m_BoolLogReport= false;

        
       /// <summary>
       /// Static address lists, one per category, shared by every instance of the form.
       /// ExportMBOXFolderAdd clears all of them, together with emailAddressesCounter, at the start
       /// of a file only when ExtractEmailAddresses.m_BoolOmitStructure is set; otherwise addresses
       /// keep building up across calls.
       /// </summary>
       public static List<string> EAContact = new List<string>();
       public static List<string> EACalendar = new List<string>();
       public static List<string> EATask = new List<string>();
       public static List<string> EAFrom = new List<string>();
       public static List<string> EATo = new List<string>();
       public static List<string> EABCC = new List<string>();
       public static List<string> EACC = new List<string>();
       public static List<string> EAMH = new List<string>();
       public static List<string> EAMB = new List<string>();
       public static List<string> EAJornal = new List<string>();
        /// <summary>
        /// Chooses the save routine after a file is scanned: exactly "outlook" selects
        /// save_email_addressescsv, and any other value, including the empty default, selects
        /// save_email_addresses.
        /// </summary>
        public static string m_SaveFormat = "";

        /// <summary>
        /// Item-kind switches. In this file m_BoolContact gates both contacts and distribution
        /// lists, m_BoolTask gates tasks, m_BoolCalendar gates appointments and scheduling items,
        /// and m_BoolJournal gates journal entries. A message of a disabled kind is passed over
        /// without reading any address.
        /// </summary>
        public static bool m_BoolContact = false;
        public static bool m_BoolJournal = false;
        public static bool m_BoolCalendar = false;
        public static bool m_BoolFolderOpened = true;
        public static bool m_BoolTask = false;
        public static bool m_BoolTo = false;
        public static bool m_BoolCC = false;
        public static bool m_BoolBCC = false;
        public static bool m_BoolFrom = false;
        public static bool m_BoolMB = false;
        public static bool m_BoolMH = false;
        public static bool m_BoolMail = false;

        /// <summary>
        /// Checked before each message in ExportMBOXFolderAdd; once it is true the message loop
        /// stops, but addresses already collected are still saved because the save step comes after
        /// the loop.
        /// </summary>
        public static bool m_bool = false;
        public static bool m_boolWithoutExtension = false;
        /// <summary>
        /// Cleared together with the address lists when a file starts in omit-structure mode.
        /// </summary>
        public static List<int> emailAddressesCounter = new List<int>();

        #region required Input

        /// <summary>
        /// Paths to temporary files in an Outlook folder under the application's base directory,
        /// fixed once when the class is first used.
        /// </summary>
        public static readonly string m_StrExportRequiredParameters = System.AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportRequiredParameters.tmp";
        public static readonly string m_ExportRows = System.AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportRows.tmp";
        public static readonly string m_ExportOutlookToPst = System.AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportToPst.tmp";
        #endregion

        /// <summary>
        /// Decides whether the current line opens a new message, given the three lines before it,
        /// with sLineL1 the most recent. Branches are tried in order and the first match fixes the
        /// result, so a "--" in an earlier line outranks the line's own prefix. Example: sLineL1
        /// "--b1--" with line "From x" gives true, but sLineL1 "--b1" gives false even though the
        /// line starts with "From ". A null argument reached by Contains throws, which is caught,
        /// giving false.
        /// </summary>
        public bool funCheck(string sLineL1, string sLineL2, string sLineL3,string line)
        {
            // Stays false when none of the checks below applies.
            bool bool_12 = false;
            try{
                // An earlier line containing "--" counts as a separator only when it is longer
                // than two characters and ends with "--", like a MIME closing boundary; a bare
                // "--" fails the length test.
                if (sLineL1.Contains("--"))
                {
                    if (sLineL1.Length > 2)
                    {
                        var newSUbstring = sLineL1.Substring((sLineL1.Length - 2), 2);
                        if (newSUbstring == "--")
                        {
                            bool_12 = true;
                        }
                        else
                        {
                            bool_12 = false;
                        }
                    }
                    else
                    {
                        bool_12 = false;
                    }

                }
                else if (sLineL2.Contains("--"))
                {
                    if (sLineL1 == ""){
                        bool_12 = true;
                    }
                    // Whatever the empty-line check set, this test decides the result: sLineL2
                    // must be longer than two characters and end with "--".
                    if (sLineL2.Length > 2)
                    {
                        var newSUbstring = sLineL2.Substring((sLineL2.Length - 2), 2);
                        if (newSUbstring == "--")
                        {
                            bool_12 = true;
                        }
                        else
                        {
                            bool_12 = false;
                        }
                    }
                    else
                    {
                        bool_12 = false;
                    }
                }
                else if (sLineL3.Contains("--"))
                {
                    if (sLineL1 == ""){
                        bool_12 = true;
                    }
                    if (sLineL2 == ""){
                        bool_12 = true;
                    }
                    // Same rule for the third line back: the result depends only on whether
                    // sLineL3 is longer than two characters and ends with "--".
                    if (sLineL3.Length > 2)
                    {
                        var newSUbstring = sLineL3.Substring((sLineL3.Length - 2), 2);
                        if (newSUbstring == "--")
                        {
                            bool_12 = true;
                        }
                        else
                        {
                            bool_12 = false;
                        }
                    }
                    else
                    {
                        bool_12 = false;
                    }
                }                
                else if (line.Contains("From -"))
                {
                    if (sLineL1== "")
                    {
                        bool_12 = true;
                    }
                    // The result comes from this prefix test alone: the line must have at least
                    // six characters and begin with "From -"; having the text later in the line
                    // gives false.
                    if (line.Length > 5)
                    {
                        var newSUbstring = line.Substring(0, 6);
                        if (newSUbstring == "From -")
                        {
                            bool_12 = true;
                        }
                        else
                        {
                            bool_12 = false;
                        }

                    }
                    else
                    {
                        bool_12 = false;
                    }
                }

                else if (line.Contains("From "))
                {
                    if (sLineL1 == "")
                    {
                        bool_12 = true;
                    }
                    // A length above four keeps the five-character Substring in range, and "From "
                    // must start the line, so a body line such as "Sent From me" gives false.
                    if (line.Length > 4)
                    {
                        var newSUbstring = line.Substring(0, 5);
                        if (newSUbstring == "From ")
                        {
                            bool_12 = true;
                        }
                        else
                        {
                            bool_12 = false;
                        }
                    }
                    else
                    {
                        bool_12 = false;
                    }
                }
                else if (line.Contains("Return-Path:"))
                {
                    if (sLineL1 == "")
                    {
                        bool_12 = true;
                    }
                    // Same rule for "Return-Path:", which needs at least twelve characters before
                    // the Substring can be taken.
                    if (line.Length > 11)
                    {
                        var newSUbstring = line.Substring(0, 12);
                        if (newSUbstring == "Return-Path:")
                        {
                            bool_12 = true;
                        }
                        else
                        {
                            bool_12 = false;
                        }
                    }
                    else
                    {
                        bool_12 = false;
                    }
                }               
            }            
            catch (Exception){ }
            // False when no branch matched or when an exception was swallowed above.
            return bool_12;
        }
        /// <summary>
        /// Reads an mbox file as text and returns one MailMessage for each chunk that Aspose.Email
        /// can load. Chunks that fail to load are skipped silently. If anything else throws, the
        /// error is logged and the messages loaded so far are returned, so the caller gets a list,
        /// possibly empty, rather than an exception.
        /// </summary>
        public List<MailMessage> funToReadMBOX(string path)
        {
            System.Collections.Generic.List<MailMessage> list = new List<MailMessage>();

            try
            {

                path = funToVerifyLongPath(path);
                FileInfo fileInfo = new FileInfo(path);
                using (BinaryReader binaryReader = new BinaryReader(File.OpenRead(path)))
                {
                    // Only the first 512 bytes, decoded as UTF-8, are looked at to pick the
                    // separator string; a marker that first appears later in the file does not
                    // affect the choice.
                    var bytes = binaryReader.ReadBytes(512);
                    var firstLine = System.Text.Encoding.UTF8.GetString(bytes);
                    // Default separator when none of the three markers is found in the first
                    // block.
                    string mBoxIdentifyStr = "From ";

                    if (firstLine.Contains("From -") || 
                        firstLine.Contains("From ") ||
                        firstLine.Contains("Return-Path:"))
                    {
                        // Order matters: any text containing "From -" also contains "From ", so
                        // the more specific marker is tested first. Return-Path: is chosen only
                        // when neither From form is present.
                        if (firstLine.Contains("From -"))
                        {
                            mBoxIdentifyStr = "From -";
                        }
                        else if (firstLine.Contains("From "))
                        {
                            mBoxIdentifyStr = "From ";
                        }
                        else if (firstLine.Contains("Return-Path:"))
                        {
                            mBoxIdentifyStr = "Return-Path:";
                        }
                    }
                    
                    // Closes the probe reader before the file is opened again for line reading;
                    // the enclosing using disposes it a second time, which has no further effect.
                    binaryReader.Dispose();

                    // The file is read as text line by line, and the builder collects the lines of
                    // the current message until the next accepted separator.
                    using (StreamReader file = new StreamReader(path))
                    {
                        StringBuilder builder = new StringBuilder();

                        string line;
                        // The three previous lines, most recent in tempLine1, passed to funCheck;
                        // all are null until the first line has been read.
                        string tempLine1 = null;
                        string tempLine2 = null;
                        string tempLine3 = null;

                        while ((line = file.ReadLine()) != null)
                        {
                            // Contains, not StartsWith, so any line with the separator text
                            // anywhere in it is a candidate; funCheck then decides whether it
                            // really starts a message.
                            if (line.Contains(mBoxIdentifyStr))
                            {
                                // The all-null case holds only for the file's first line. When a
                                // boundary is accepted, the buffered text becomes a message and
                                // this line starts the next buffer. If the buffer is still empty,
                                // as on the first line, nothing is appended, so the file's opening
                                // separator is left out of the first message while later separator
                                // lines open theirs.
                                if((tempLine1 == null && tempLine2 == null && tempLine3 == null) || funCheck(tempLine1, tempLine2, tempLine3,line))
                                {
                                    if (builder.Length > 0)
                                    {
                                        string test1 = builder.ToString();
                                        // The chunk is encoded as UTF-8 bytes, whatever encoding
                                        // the StreamReader detected, before Aspose.Email parses it
                                        // as EML.
                                        MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(test1));
                                        if (stream != null)
                                        {
                                           try
                                           {
                                             Aspose.Email.EmlLoadOptions emllo = new EmlLoadOptions();

                                             // Asks the loader to keep TNEF attachments as they
                                             // are rather than expanding them into the message.
                                             emllo.PreserveTnefAttachments = true;

                                             MailMessage msg = MailMessage.Load(stream, emllo);

                                             if (msg != null)
                                             {
                                                  list.Add(msg);
                                             }

                                           }
                                           catch (Exception){ }


                                        }
                                        stream.Dispose();
                                        // The accepted separator line becomes the first line of
                                        // the next message's buffer.
                                        builder = new StringBuilder();
                                        builder.AppendLine(line);
                                    }
                                }
                                else
                                {
                                    builder.AppendLine(line);
                                }
                                    
                            }
                            else
                            {
                                builder.AppendLine(line);
                            }


                            // The window slides after every line, separator or not, so funCheck
                            // always sees the three lines just before the current one.
                            tempLine3 = tempLine2;
                            tempLine2 = tempLine1;
                            tempLine1 = line;
                        }

                        //last email
                        if (builder.Length > 0)
                        {
                            // Flushes whatever followed the last accepted separator; without this
                            // step the final message in the file would be lost.
                            string test1 = builder.ToString();
                            MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(test1));
                            if (stream != null)
                            {
                                try
                                {
                                    Aspose.Email.EmlLoadOptions emllo = new EmlLoadOptions();

                                    emllo.PreserveTnefAttachments = true;

                                    MailMessage msg = MailMessage.Load(stream, emllo);

                                    if (msg != null)
                                    {
                                        list.Add(msg);
                                    }

                                }
                                catch (Exception){ }


                            }
                            stream.Dispose();
                        }

                        //When file extension is not present
                        if (list.Count == 0)
                        {
                            
                            // Fallback when nothing loaded. The builder still holds the final
                            // chunk, and for a file with no extension that text is tried once more
                            // as a single message.
                            string test1 = builder.ToString();
                            var fileExt = Path.GetExtension(path);
                            if (fileExt == null || fileExt == "")
                            {
                                // Both header names are plain substring checks over the whole
                                // text, so a match in the body also satisfies them.
                                if(test1.Contains("To:") && test1.Contains("From:"))
                                {
                                    try
                                    {
                                        MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(test1));
                                        if (stream != null)
                                        {
                                            try
                                            {
                                                Aspose.Email.EmlLoadOptions emllo = new EmlLoadOptions();

                                                emllo.PreserveTnefAttachments = true;

                                                MailMessage msg = MailMessage.Load(stream, emllo);

                                                if (msg != null)
                                                {
                                                    list.Add(msg);
                                                }

                                            }
                                            catch (Exception) { }


                                        }
                                    }
                                    catch (Exception) { }
                                    
                                }
                            }
                        }

                        file.Dispose();
                    }
                }
                GC.WaitForPendingFinalizers();
              
            }
            catch(Exception ex)
            {

                {
                    // This entry carries only the exception message, without the stack trace that
                    // ExportMBOXFolderAdd logs.
                    WriteLog(DateTime.Now.ToString() + ex.Message + "\n" + "______________________________________\n" + "\n" + "\n");
                    if (m_BoolLogReport)
                    { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                }
            }
            return list;
        }

        /// <summary>
        /// Scans one mbox file for addresses and, in omit-structure mode, saves them to a folder
        /// derived from the tree node's FullPath. Controls are updated through Invoke, so the
        /// form's handle must already exist. Exceptions inside are logged, and WriteLogOuter is
        /// also used when m_BoolLogReport is set, instead of being thrown to the caller.
        /// </summary>
        public void ExportMBOXFolderAdd(TreeNode tr, string id, string path)
        {
                       
            try
            {
                path = funToVerifyLongPath(path);

                // Omit-structure mode gives each file its own address set; without it the static
                // lists keep addresses from every earlier call.
                if (ExtractEmailAddresses.m_BoolOmitStructure)
                {
                    EABCC.Clear();
                    EACalendar.Clear();
                    EACC.Clear();
                    EATask.Clear();
                    EAContact.Clear();                    
                    EATo.Clear();
                    EAFrom.Clear();
                    EAMH.Clear();
                    EAMB.Clear();                    
                    EAJornal.Clear();
                    emailAddressesCounter.Clear();
                }

                // Example: m_MainPath "D:\Out" and node path "C:\Mail\Inbox" give
                // "D:\Out\C\Mail\Inbox"; colons are removed, so a drive letter becomes an ordinary
                // folder name.
                var folderPath = Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "");
                string[] pathParts = folderPath.Split('\\');
                var dirNewPath = "";
                // Each segment is trimmed of spaces. An empty segment at the start sets the result
                // to a single backslash, which is how a UNC root survives: "\\srv\share\Inbox" is
                // rebuilt as "\\srv\share\Inbox". Later empty segments are skipped.
                foreach (var s in pathParts)
                {
                    if(s == "")
                    {
                        if (dirNewPath == "")
                        {
                            dirNewPath = "\\";
                        }
                    }
                    else if (dirNewPath == "")
                    {
                        dirNewPath = s.Trim();
                    }
                    else
                    {
                        dirNewPath = dirNewPath + "\\" + s.Trim();
                    }
                }
                dirNewPath = funToMakeDirAcceptable(dirNewPath);

                MboxLoadOptions opts = new MboxLoadOptions();
                opts.LeaveOpen = false;
                opts.PreferredTextEncoding = System.Text.Encoding.Unicode;

                // Both label updates run through Invoke on the thread that owns the controls; the
                // tooltip carries the full path, which may not fit in the 413-pixel label.
                this.labelMigratingFolder.Invoke(new MethodInvoker(delegate { labelMigratingFolder.Text = path; }));
                this.labelMigratingFolder.Invoke(new MethodInvoker(delegate { toolTip1.SetToolTip(labelMigratingFolder, path); }));


                // Every message is loaded into memory before any is scanned, so iCount is known
                // for the progress bar.
                List<MailMessage> msgs = funToReadMBOX(path);

                int iCount = msgs.Count;
                string pathForSave = "";

                if (ExtractEmailAddresses.m_BoolOmitStructure)
                {
                    // The output folder is prepared before scanning and only in omit-structure
                    // mode; otherwise pathForSave stays empty and nothing is saved in this method.
                    pathForSave = strToCreateDirectory(dirNewPath, iCount);
                }

                // A file with no loadable messages skips both scanning and saving, although in
                // omit-structure mode strToCreateDirectory has already been called.
                if (iCount > 0)
                {

                    int counter = 0;
                    
                    // Maximum is set to the message count before the loop, so every progress value
                    // assigned below stays in range.
                    this.progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Maximum = iCount; }));

                    foreach (MailMessage x in msgs)
                    {
                        try
                        {
                            if (m_bool)
                            {
                                break;
                            }
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                // Free or expired licences stop after 25 messages: counter runs
                                // from 0 to 24, and the 26th pass breaks. The save step still runs
                                // for those 25.
                                if (counter >= 25)
                                {
                                    break;
                                }
                            }
                            try
                            {
                                // counter is shown before the message is handled, so with 3
                                // messages the label reads 0, 1 and 2 of 3 and the bar never
                                // reaches Maximum. Failures while updating the UI are ignored so
                                // they cannot skip a message.
                                this.progressBar1.Invoke(new MethodInvoker(delegate { progressBar1.Value = counter; }));
                                this.label1.Invoke(new MethodInvoker(delegate { label1.Text = "Extracting item No.- " + counter.ToString() + " of " + iCount.ToString(); }));
                            }catch(Exception){ }

                                // Converting to MAPI gives access to MessageClass and to the typed
                                // item classes used below.
                                MapiMessage mapiMessage = MapiMessage.FromMailMessage(x);

                                string msgtype = mapiMessage.MessageClass;
                               
                                // Exact, case-sensitive comparison; a class such as "ipm.note"
                                // misses this branch but reaches the final else, which calls the
                                // same routine.
                                if (msgtype.Equals("IPM.Note") ||
                                    msgtype.Equals("IPM.NOTE") ||
                                    msgtype.Equals("IPM.Post"))
                                {
                                    MapiMessage x1 = mapiMessage;
                                    GetEmailFromMapimessage(x1);                                    
                                }
                                else if (msgtype.Equals("IPM.Contact"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // If ToMapiMessageItem returns a different type, the cast
                                        // throws and the outer catch logs it, moving on to the
                                        // next message.
                                        MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();

                                        // Each of the three contact addresses is read in its own
                                        // try, so a failure on one still lets the other two be
                                        // added.
                                        try
                                        { 
                                            string emailId1 = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                                            if (emailId1 != null)
                                            {
                                                add_address_to_list(emailId1, "Contact");
                                            }                                            
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }
                                        
                                        try
                                        {
                                            string emailId2 = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                                            if (emailId2 != null)
                                            {
                                                add_address_to_list(emailId2, "Contact");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }

                                        try
                                        { 
                                            string emailId3 = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                                            if (emailId3 != null)
                                            {
                                                add_address_to_list(emailId3, "Contact");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }
                                    }                                        
                                }
                                else if (msgtype.Equals("IPM.DistList"))
                                {
                                    if (m_BoolContact)
                                    {
                                        // Only members with a non-null EmailAddress are added,
                                        // labelled "Contact" like the addresses of ordinary
                                        // contacts.
                                        MapiDistributionList mapiDistributionList = (MapiDistributionList)mapiMessage.ToMapiMessageItem();
                                       
                                        try
                                        {
                                            if (mapiDistributionList.Members.Count > 0)
                                            {
                                                foreach (MapiDistributionListMember mapiDistributionListMember in mapiDistributionList.Members)
                                                {
                                                    if (mapiDistributionListMember.EmailAddress != null)
                                                    {
                                                        add_address_to_list(mapiDistributionListMember.EmailAddress, "Contact");
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }                                        
                                    }
                                }
                                else if (msgtype.Equals("IPM.Task"))
                                {
                                    if (m_BoolTask)
                                    {
                                        // Both the task's attendee list and its recipient list are
                                        // read, so an address found in both is passed to
                                        // add_address_to_list twice.
                                        MapiTask mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();

                                        try
                                        {
                                            foreach (MapiRecipient mapiRecipient in mapiTask.Users.Attendees)
                                            {
                                                if (mapiRecipient.EmailAddress != null)
                                                {
                                                    add_address_to_list(mapiRecipient.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }

                                        try
                                        {
                                            foreach (MapiRecipient mapiRecipient in mapiTask.Recipients)
                                            {
                                                if (mapiRecipient.EmailAddress != null)
                                                {
                                                    add_address_to_list(mapiRecipient.EmailAddress, "Task");
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }
                                    }
                                    
                                }
                                else if (msgtype.Equals("IPM.Appointment")||
                                    msgtype.StartsWith("IPM.Schedule"))
                                {
                                    // Reached for IPM.Appointment and for any class starting with
                                    // IPM.Schedule, such as meeting requests and responses, all
                                    // under the calendar switch.
                                    if (m_BoolCalendar)
                                    {
                                        MapiCalendar mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();

                                        try
                                        {
                                            // Organizer, recipients and appointment attendees are
                                            // read in separate tries, so a missing organizer does
                                            // not stop the attendee addresses from being
                                            // collected.
                                            string emailId = mapiCalendar.Organizer.EmailAddress;

                                            if (emailId != null)
                                            {
                                                add_address_to_list(emailId, "Calendar");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }

                                        try
                                        {
                                            foreach (MapiRecipient mapiRecipient in mapiCalendar.Recipients)
                                            {
                                                if (mapiRecipient.EmailAddress != null)
                                                {
                                                   add_address_to_list(mapiRecipient.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }

                                        try
                                        {
                                            foreach (MapiRecipient mapiRecipient in mapiCalendar.Attendees.AppointmentRecipients)
                                            {
                                                if (mapiRecipient.EmailAddress != null)
                                                {
                                                    add_address_to_list(mapiRecipient.EmailAddress, "Calendar");
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }
                                    }
                                    
                                }
                                else if (msgtype.Equals("IPM.Activity"))
                                {
                                    if (m_BoolJournal)
                                    {
                                        MapiJournal mapiJournal = (MapiJournal)mapiMessage.ToMapiMessageItem();

                                        try
                                        {
                                            if (mapiJournal.Recipients.Count > 0)
                                            {
                                                foreach (MapiRecipient mapiRecipient in mapiJournal.Recipients)
                                                {
                                                    // Only recipients of type MAPI_BCC are taken from a
                                                    // journal entry; other recipient types are passed
                                                    // over.
                                                    if (mapiRecipient.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                    {
                                                        string emailId = mapiRecipient.EmailAddress;

                                                        if (emailId != null)
                                                        {
                                                            add_address_to_list(emailId, "Journal");
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                            if (m_BoolLogReport)
                                            { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    // Any other class, including differently cased note classes,
                                    // is handled as a mail item.
                                    MapiMessage x1 = mapiMessage;
                                    GetEmailFromMapimessage(x1);                                   
                                }
                        }
                        catch (Exception ex)
                        {
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                                if (m_BoolLogReport)
                                { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                            }
                            
                        }
                        // Incremented even when the message threw, so failed messages count toward
                        // the progress display and toward the 25-message limit.
                        counter++;
                    }
                    // Saving happens once per file after the loop, only in omit-structure mode and
                    // only when the file had at least one message.
                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        if (m_SaveFormat == "outlook")
                        {
                            // Both routines receive the folder prepared before the loop; only the
                            // "outlook" format goes through the CSV routine.
                            save_email_addressescsv(pathForSave);
                        }
                        else
                        {
                            save_email_addresses(pathForSave);
                        }
                    }

                }
                
            }
            catch (Exception ex)
            {
                {
                    // This log entry includes the stack trace; the shorter WriteLogOuter entry
                    // leaves it out.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n" + "\n" + "\n");
                    if (m_BoolLogReport)
                    { WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________\n"); }
                }

            }
           

        }
       
        /// <summary>
        /// Opens the output root in the shell. If the first attempt throws, it retries with the
        /// Win32 long-path prefix: "\\srv\share\out" becomes "\\?\UNC\srv\share\out" and "C:\out"
        /// becomes "\\?\C:\out". A path that already begins with "\\?\" is left alone, and after
        /// the UNC rewrite the local-path test no longer matches. Any error from the retry is
        /// swallowed.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // The root output folder is opened here, not the per-file folder built in
                // ExportMBOXFolderAdd.
                string path = Kernel_Email_Converter.m_MainPath;

                path = funToReturnLongPathValid(path);                
                path = funToVerifyLongPath(path);

                if (System.IO.Directory.Exists(path))
                {
                    try
                    {
                        Program.funToOpenInShell(path);
                    }
                    catch (Exception)
                    {
                        if (path.StartsWith("\\\\") && !path.StartsWith("\\\\?\\"))
                        {
                            // UNC path
                            path = path.TrimStart('\\');
                            path = "\\\\?\\UNC\\" + path;
                        }
                        if (path.Contains(":") && !path.StartsWith("\\\\?\\"))
                        {
                            // Local path
                            path = "\\\\?\\" + path;
                            
                        }
                        Program.funToOpenInShell(path);
                    }
                    
                }
                else
                {
                    // The message box is shown through objTop.Invoke, with objTop as its owner.
                    objTop.Invoke(new MethodInvoker(delegate {
                        MessageBox.Show(objTop, "No data found, so there is nothing to display." , CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }));
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Wired to Activated in InitializeComponent; it has an empty body.
        /// </summary>
        private void MigrationLevel_Activated(object sender, EventArgs e)
        {
         
        }
        #region proper
        /// <summary>
        /// Disposes the components container, which owns toolTip1, only on an explicit dispose,
        /// then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: a status label, a progress bar, the folder label with its tooltip, a
        /// Cancel button wired to button1_Click and an Open button that starts disabled. The form
        /// has a fixed border and no minimize or maximize box, is centred on its parent and is
        /// hidden from the taskbar. The Load, FormClosing and Activated handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationLevel));
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelMigratingFolder = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(222, 80);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(413, 19);
            this.label1.TabIndex = 7;
            this.label1.Text = "Please wait, process is ongoing";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 31);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(413, 23);
            this.progressBar1.TabIndex = 5;
            this.progressBar1.Click += new System.EventHandler(this.progressBar1_Click);
            // 
            // labelMigratingFolder
            // 
            this.labelMigratingFolder.Location = new System.Drawing.Point(12, 9);
            this.labelMigratingFolder.Name = "labelMigratingFolder";
            this.labelMigratingFolder.Size = new System.Drawing.Size(413, 13);
            this.labelMigratingFolder.TabIndex = 9;
            this.labelMigratingFolder.Text = "Extracting Folder";
            this.labelMigratingFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(142, 80);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 15;
            this.button2.Text = "Open";
            this.toolTip1.SetToolTip(this.button2, "Open destination folder");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // MigrationLevel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(438, 119);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.labelMigratingFolder);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MigrationLevel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Extraction Status";
            this.Activated += new System.EventHandler(this.MigrationLevel_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MigrationLevel_FormClosing);
            this.Load += new System.EventHandler(this.MigrationLevel_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
