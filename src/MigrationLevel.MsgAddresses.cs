/*
 * Collects e-mail addresses from Outlook .msg files behind a folder tree node and, when
 * ExtractEmailAddresses.m_BoolOmitStructure is set, writes one address report per folder.
 * ExportSearchMSGFolderAdd works on a single node whose file list is already held in the node's
 * FolderIdGetSet tag. ExportRecurseMSGFolderAdd lists *.msg files from disk and then calls itself
 * for each child node. Both load each file with Aspose.Email, branch on its MAPI message class and
 * pass each non-null address to add_address_to_list with a category, or hand the message to
 * GetEmailFromMapimessage. The shared address dictionaries are cleared before a folder and saved
 * after it, and the bytes read are added to a usage total in CForLaunchUp that is stored encrypted
 * through SetValue.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.IO.Compression;
using Aspose.Pdf;
using Aspose.Words;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Slides.Export;
using Aspose.Slides;



namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        #region Methods

        /// <summary>
        /// Extracts addresses from the paths listed in the node's tag; it does not scan a
        /// directory. The report directory comes from Kernel_Email_Converter.m_MainPath joined with
        /// the node's full tree path. Exceptions from the tag cast or the path building reach the
        /// outermost catch, so the method returns before any UI update.
        /// </summary>
        public void ExportSearchMSGFolderAdd(TreeNode tr)
        {
            // Bytes of the files counted so far in this call. In the free or expired case it is
            // checked against uLimit before each file, and after the loop it is added to the
            // stored usage total.
            long iSize = 0;
            // The cap is 256 × 1024 × 1024 × 1000 = 268,435,456,000. Convert.ToInt64 makes the
            // first factor a long, so the whole product is computed in 64 bits and does not
            // overflow Int32.
            long uLimit = Convert.ToInt64(256) * 1024 * 1024 * 1000;
            try
            {
                // The tag must be a FolderIdGetSet. Its files array supplies the paths to read,
                // and its length sets the progress maximum.
                FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;
                // Only FullPath loses its colons, because the Replace call binds before the
                // concatenation. Example: m_MainPath "D:\Out" and FullPath "C:\Mail\Inbox" give
                // "D:\Out\C\Mail\Inbox", which splits into D:, Out, C, Mail and Inbox.
                string[] st1 = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string path = "";
                foreach (string st2 in st1)
                {
                    // An empty segment comes from a leading or doubled backslash. A leading one
                    // starts the built path with "\", and a later one is skipped.
                    if (st2 == "")
                    {
                        if (path == "")
                        {
                            path = "\\";
                        }
                    }
                    else if (path == "")
                    {
                        // The first non-empty segment starts the path, trimmed of surrounding
                        // spaces.
                        path = st2.Trim();
                    }
                    else
                    {
                        // Each later segment is trimmed and appended after one backslash, so
                        // "D:\Out\ C \Mail" becomes "D:\Out\C\Mail".
                        path = path + "\\" + st2.Trim();
                    }
                }
                // The cleaned path from funToMakeDirAcceptable is the directory later handed to
                // strToCreateDirectory.
                path = funToMakeDirAcceptable(path);

              

                try
                {
                    #region Reset Email Address Dictionaries
                    // In per-folder report mode each folder needs a fresh set of addresses, so
                    // every address dictionary and emailAddressesCounter are emptied before the
                    // files are read. When the flag is off, this method leaves them as they are.
                    if (ExtractEmailAddresses.m_BoolOmitStructure == true)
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

                    #endregion Reset Email Address Dictionaries

                    // Invoke runs each update on the thread that owns the control and waits for it
                    // to finish. This lets the method be called from a background thread. A
                    // failure here falls to the catch that follows the usage update and skips
                    // every later step.
                    labelMigratingFolder.Invoke((Action)(() =>
                    {
                        labelMigratingFolder.Text = tr.FullPath;
                    }));

                    labelMigratingFolder.Invoke((Action)(() =>
                    {
                        toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath);
                    }));




                    // reportFileName stays empty unless m_BoolOmitStructure is set, and it is read
                    // after the loop only under the same flag.
                    string reportFileName = "";

                    // iTotal is fixed from the tag's list before the loop. Files skipped by an
                    // exception still count toward it, so the label's "of" figure never changes
                    // during the run.
                    int iTotal = objSubNode.files.Length;

                    if (ExtractEmailAddresses.m_BoolOmitStructure == true)
                    {
                        // strToCreateDirectory gets the cleaned path and the file count. Its
                        // return value is the report file passed to the save method after the
                        // loop.
                        reportFileName = strToCreateDirectory(path, iTotal);

                    }

                    // numofitems starts at 1, so the bar reaches Maximum on the last file. It goes
                    // up after each file, including a file that failed.
                    int numofitems = 1;
                    progressBar1.Invoke((Action)(() =>
                    {
                        // Maximum is set before any Value is assigned. With zero files it becomes
                        // 0 and the loop body never runs.
                        progressBar1.Maximum = iTotal;
                    }));


                    // Each listed path is handled on its own. An exception inside the body is
                    // logged by the per-file catch, and the loop moves on to the next path.
                    foreach (string files in objSubNode.files)
                    {
                        try
                        {
                            // The adjusted path from funToVerifyLongPath is used for the size
                            // read. The same path, passed through funToReturnLongPathValid, is
                            // used for loading.
                            string ffiles = funToVerifyLongPath(files);

                            // m_bool is checked before each file, so setting it stops the loop at
                            // the next file boundary. The report save and the usage update after
                            // the loop still run.
                            if (m_bool == true)
                            {
                                break;
                            }
                            // In the free or expired case the loop stops once this call's bytes
                            // plus m_UsedSizeFree reach uLimit. Example: m_UsedSizeFree
                            // 268,000,000,000 plus iSize 435,456,000 equals the cap, so the loop
                            // breaks. The check runs before the current file is added, so the file
                            // that crosses the cap is still read.
                            if (CForLaunchUp.m_bFreeVersion == true || CForLaunchUp.m_bExpiredVersion == true)
                            {
                                if (iSize + (CForLaunchUp.m_UsedSizeFree) >= uLimit)
                                {
                                    break;
                                }
                            }

                            // The file length is added before the message is loaded. A file that
                            // then fails to load or convert still counts toward iSize and toward
                            // the stored usage.
                            FileInfo f = new FileInfo(ffiles);
                            iSize = iSize + (int)(f.Length);

                            #region show email count

                            // The progress updates have their own try with an empty catch. A
                            // failure to update the bar or label therefore never skips the file.
                            try
                            {
                                progressBar1.Invoke((Action)(() =>
                                {
                                    // Value equals numofitems, which stays within 1 to iTotal
                                    // because the loop runs at most iTotal times.
                                    progressBar1.Value = numofitems;
                                }));

                                label1.Invoke((Action)(() =>
                                {
                                    label1.Text = "Extracting item No.- " + numofitems.ToString() + " of " + iTotal.ToString();
                                }));
                            }
                            catch (Exception)
                            {

                            }
                            #endregion show email count
                            string[] fln = ffiles.Split('\\');

                            // The message is loaded with default MsgLoadOptions. The MessageClass
                            // string of the result picks the branch below.
                            MsgLoadOptions msgLoadOptions = new MsgLoadOptions();

                            MapiMessage MapiMessageJunkEmail = MapiMessage.Load(funToReturnLongPathValid(ffiles), msgLoadOptions);
                            string messageClass = MapiMessageJunkEmail.MessageClass;

                            // String.Equals is ordinal and case-sensitive, which is why both
                            // "IPM.Note" and "IPM.NOTE" are listed. Notes and posts go to
                            // GetEmailFromMapimessage whatever the category flags say.
                            if (messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE") || messageClass.Equals("IPM.Post"))//"IPM.Note"
                            {

                                MapiMessage MapiMessage1 = MapiMessageJunkEmail;

                                // GetEmailFromMapimessage receives the loaded message itself;
                                // MapiMessage1 is only a second reference to it.
                                GetEmailFromMapimessage(MapiMessage1);

                            }
                            else if (messageClass.Equals("IPM.Contact"))//"IPM.Contact"
                            {
                                // Contacts are read only when m_BoolContact is set. When it is
                                // cleared, the file still counts in iSize and in the progress
                                // display but adds no address.
                                if (m_BoolContact == true)
                                {
                                    // ToMapiMessageItem returns the typed item. If it is not a
                                    // MapiContact, the cast throws InvalidCastException, which the
                                    // per-file catch logs.
                                    MapiContact mapiContact = (MapiContact)MapiMessageJunkEmail.ToMapiMessageItem();

                                    // Each of the three e-mail slots has its own try. A failure
                                    // reading Email1 does not stop Email2 and Email3 from being
                                    // tried.
                                    try
                                    {
                                        // A null address string is skipped without a log entry. If
                                        // Email1 itself is null, reading EmailAddress throws and
                                        // the catch below records it.
                                        string emailAddress = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Contact");

                                    }
                                    catch (Exception ex)
                                    {


                                        // WriteLog always gets the timestamp, message and stack
                                        // trace. WriteLogOuter gets only the timestamp and
                                        // message, and only when m_BoolLogReport is set. Every
                                        // catch in this file writes the same pair.
                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        // Email2 is read whether or not the Email1 step succeeded.
                                        string emailAddress = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Contact");
                                    }
                                    catch (Exception ex)
                                    {

                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        // Email3 is read last, and the contact is finished even if
                                        // this read fails.
                                        string emailAddress = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Contact");
                                    }
                                    catch (Exception ex)
                                    {

                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.DistList"))//"IPM.DistList"
                            {
                                // Distribution lists use the same m_BoolContact flag and the same
                                // "Contact" category as single contacts.
                                if (m_BoolContact == true)
                                {
                                    MapiDistributionList mapiDistList = (MapiDistributionList)MapiMessageJunkEmail.ToMapiMessageItem();
                                    try
                                    {
                                        // An empty list, or members without an address, add
                                        // nothing. Because the try wraps the whole loop, one
                                        // exception skips every member after it in this list.
                                        if (mapiDistList.Members.Count > 0)
                                        {
                                            foreach (var member in mapiDistList.Members)
                                            {
                                                if (member.EmailAddress != null)
                                                {
                                                    add_address_to_list(member.EmailAddress, "Contact");
                                                }

                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.Task"))  //"IPM.Task"
                            {
                                // Tasks are read only when m_BoolTask is set. Addresses come from
                                // Users.Attendees and from Recipients, each in its own try, so a
                                // failure in the first does not stop the second.
                                if (m_BoolTask == true)
                                {
                                    MapiTask mapiTask = (MapiTask)MapiMessageJunkEmail.ToMapiMessageItem();

                                    try
                                    {
                                        // An address present in both Users.Attendees and
                                        // Recipients is passed to add_address_to_list twice. Any
                                        // de-duplication happens inside that method.
                                        foreach (MapiRecipient recipientExtended in mapiTask.Users.Attendees)
                                        {
                                            if (recipientExtended.EmailAddress != null)
                                            {
                                                add_address_to_list(recipientExtended.EmailAddress, "Task");
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        // The message's own recipient table is read separately
                                        // from the task's attendee list.
                                        foreach (MapiRecipient recipient in mapiTask.Recipients)
                                        {
                                            if (recipient.EmailAddress != null)
                                            {
                                                add_address_to_list(recipient.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if ((messageClass.Equals("IPM.Appointment")) || (messageClass.StartsWith("IPM.Schedule")))//"IPM.Appointment / IPM.Schedule" //"IPM.Appointment" 
                            {
                                // Appointments, and any class beginning with "IPM.Schedule", are
                                // handled as calendar items when m_BoolCalendar is set. StartsWith
                                // is case-sensitive here, like the Equals checks.
                                if (m_BoolCalendar == true)
                                {
                                    // If an "IPM.Schedule…" item converts to something other than
                                    // MapiCalendar, the cast throws. The per-file catch then logs
                                    // the file, and no calendar address is collected from it.
                                    MapiCalendar mapiCalendar = (MapiCalendar)MapiMessageJunkEmail.ToMapiMessageItem();



                                    // Organizer, Recipients and Attendees.AppointmentRecipients
                                    // are read in three separate try blocks, so one of them
                                    // failing does not skip the other two.
                                    try
                                    {
                                        string emailAddress = mapiCalendar.Organizer.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Calendar");

                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        // The same address can appear here and in
                                        // AppointmentRecipients. Each occurrence is passed on with
                                        // the "Calendar" category.
                                        foreach (MapiRecipient recipient in mapiCalendar.Recipients)
                                        {
                                            if (recipient.EmailAddress != null)
                                            {
                                                add_address_to_list(recipient.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        // AppointmentRecipients is read last. A null Attendees
                                        // makes this block throw and log, but the addresses
                                        // already taken from the organizer and recipients are
                                        // kept.
                                        foreach (MapiRecipient attandess in mapiCalendar.Attendees.AppointmentRecipients)
                                        {
                                            if (attandess.EmailAddress != null)
                                            {
                                                add_address_to_list(attandess.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.Activity")) //"IPM.Activity"
                            {
                                // Items of class "IPM.Activity" are handled as journal entries
                                // only when m_BoolJournal is set.
                                if (m_BoolJournal == true)
                                {
                                    MapiJournal mapiJournal = (MapiJournal)MapiMessageJunkEmail.ToMapiMessageItem();
                                    try
                                    {
                                        // With no recipients the Count check skips the loop. A
                                        // single exception inside it ends the rest of this item's
                                        // recipients.
                                        if (mapiJournal.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient recipient in mapiJournal.Recipients)
                                            {
                                                // Only recipients of type MAPI_BCC are taken.
                                                // Recipients of any other type on a journal item are
                                                // passed over.
                                                if (recipient.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string emailAddress = recipient.EmailAddress;
                                                    if (emailAddress != null)
                                                        add_address_to_list(emailAddress, "Journal");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else
                            {


                                // Every class not matched above is treated like a note and given
                                // to GetEmailFromMapimessage. This includes variants such as
                                // "IPM.Note.SMIME" that the exact Equals checks miss.
                                MapiMessage MapiMessage2 = MapiMessageJunkEmail;

                                GetEmailFromMapimessage(MapiMessage2);

                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures anywhere in one file's handling end up here, including the
                            // size read, the load and an item cast. The failure is logged, and the
                            // counter is still advanced after this catch.
                            WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport == true)
                            {
                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                            }
                        }

                        // The counter advances for failed files too, so the label keeps pace with
                        // the position in the list.
                        numofitems++;
                    }


                    // The report is saved only in per-folder mode. In this method it is written
                    // even when the folder listed no files; ExportRecurseMSGFolderAdd skips empty
                    // folders.
                    if (ExtractEmailAddresses.m_BoolOmitStructure == true)
                    {

                        // m_SaveFormat "outlook" selects save_email_addressescsv. Any other value,
                        // including null, selects save_email_addresses.
                        if (m_SaveFormat == "outlook")
                        {
                            save_email_addressescsv(reportFileName);
                        }
                        else
                        {
                            save_email_addresses(reportFileName);
                        }

                    }



                    #region  Update Reg
                    // The bytes read go to one of two totals. When neither m_bFreeVersion nor
                    // m_bExpiredVersion is set, m_UsedSize grows and is written as "v12".
                    // Otherwise m_UsedSizeFree grows and is written as "v7".
                    if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                    {
                        // An iSize of 0 leaves the stored total unchanged. This happens when there
                        // were no files, or when the cap check stopped the loop before the first
                        // file.
                        if (iSize > 0)
                        {
                            try
                            {
                                // The in-memory total is raised before the write. If encryption or
                                // SetValue throws, the catch logs it and CForLaunchUp keeps the
                                // raised value even though it was not stored.
                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + iSize;
                                string used = CForLaunchUp.m_UsedSize.ToString();
                                // The total is turned into its decimal string and encrypted with
                                // AesOperation.Encrypt, using the IV and key returned by
                                // Export_Operation.
                                used = AesOperation.Encrypt(used, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // Both keys receive the same encrypted string. If the first
                                // SetValue throws, the second is not attempted.
                                m_LMkey.SetValue("v12", used);
                                m_CUkey.SetValue("v12", used);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                                }
                            }
                        }
                    }
                    else
                    {
                        if (iSize > 0)
                        {
                            try
                            {
                                // Only m_UsedSizeFree grows here. This is the figure that the
                                // per-file cap check adds to iSize on later calls.
                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + iSize;
                                string used = CForLaunchUp.m_UsedSizeFree.ToString();
                                used = AesOperation.Encrypt(used, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // In this case only m_LMkey is written.
                                m_LMkey.SetValue("v7", used);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures outside the per-file loop land here: a failing Invoke,
                    // strToCreateDirectory or save method. Any remaining steps are skipped,
                    // including the usage update when the save throws.
                    WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                    if (m_BoolLogReport == true)
                    {
                        WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                    }

                }
                #endregion Update Reg
            }
            catch (Exception ex)
            {
                // Only failures in the tag cast and the path building reach this outermost catch.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                }
            }
        }
        

        /// <summary>
        /// Recursively extracts addresses from the folder behind a tree node and then from its
        /// child nodes. Files are enumerated from disk here, not taken from the tag. A node is
        /// processed only when its state icon is fileSelected or filePartialSelected. Children are
        /// visited in either case, and each child's report directory is dDir plus the last segment
        /// of its path.
        /// </summary>
        public void ExportRecurseMSGFolderAdd(string dDir, TreeNode tr)
        {
            try
            {

                if (tr.StateImageIndex == (int)ObjGlobal.FolderIcon.fileSelected || tr.StateImageIndex == (int)ObjGlobal.FolderIcon.filePartialSelected)
                {
                    // iSize and uLimit are local to each recursive call. The cap check in one
                    // folder sees only that folder's bytes plus m_UsedSizeFree, which earlier
                    // folders have already raised.
                    long iSize = 0;
                    long uLimit = Convert.ToInt64(256) * 1024 * 1024 * 1000;
                    // Only the tag's Path is used here; its files list is not read.
                    FolderIdGetSet objSubNode = (FolderIdGetSet)tr.Tag;

                    #region Reset Email Address Dictionaries
                    // Every recursive call reaches this step before reading its own files. In
                    // per-folder mode this keeps each folder's report limited to that folder's
                    // addresses.
                    if (ExtractEmailAddresses.m_BoolOmitStructure == true)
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

                    #endregion Reset Email Address Dictionaries


                    labelMigratingFolder.Invoke((Action)(() =>
                    {
                        // The labels show the tag's Path, the directory on disk, rather than the
                        // tree's display path.
                        labelMigratingFolder.Text = objSubNode.Path;
                    }));

                    labelMigratingFolder.Invoke((Action)(() =>
                    {
                        toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path);
                    }));

                    string reportFileName = "";

                    // GetFiles is called without a SearchOption, so only the top directory is
                    // searched. Subdirectories are reached only through child nodes.
                    string Virus_Mails_Pattern = "*.msg";
                    string fol = funToVerifyLongPath(objSubNode.Path);
                    string[] H = null;
                    try
                    {
                        // The first attempt lists the path as it comes back from
                        // funToVerifyLongPath.
                        H = Directory.GetFiles(fol, Virus_Mails_Pattern);
                    }
                    catch (Exception)
                    {
                        // On failure the path is turned into the extended-length form and listed
                        // again. Example: "\\server\share\Mail" loses its leading backslashes and
                        // becomes "\\?\UNC\server\share\Mail".
                        if (fol.StartsWith(@"\\") && !fol.StartsWith(@"\\?\"))
                        {

                            fol = fol.TrimStart('\\');
                            fol = @"\\?\UNC\" + fol;
                        }
                        // A drive path such as "C:\Mail" becomes "\\?\C:\Mail". A UNC path
                        // rewritten just above already starts with "\\?\", so it is not prefixed
                        // twice.
                        if (fol.Contains(":") && !fol.StartsWith(@"\\?\"))
                        {
                            fol = @"\\?\" + fol;
                        }

                        // This retry has no local catch. If it also fails, the exception goes to
                        // the method's catch, and this node's children are not visited.
                        H = Directory.GetFiles(fol, Virus_Mails_Pattern);
                    }


                    // GetFiles returns full paths built on fol, so the files carry the extended
                    // prefix when the retry was needed.
                    int iTotal = H.Length;

                    if (ExtractEmailAddresses.m_BoolOmitStructure == true)
                    {
                        // dDir is the report directory chosen by the caller; for a child it is the
                        // parent's dDir plus the child's last path segment. It is not derived from
                        // the tree's full path.
                        reportFileName = strToCreateDirectory(dDir, iTotal);
                    }

                    int numofitems = 1;
                    // The bar is reset for each folder, so its progress counts within the current
                    // folder only.
                    progressBar1.Invoke((Action)(() =>
                    {
                        progressBar1.Maximum = iTotal;
                    }));

                    // The loop body applies the same stop flag, cap check, size accounting and
                    // message-class dispatch as ExportSearchMSGFolderAdd.
                    foreach (string files in H)
                    {

                        try
                        {
                            // The listed paths go through funToVerifyLongPath again before
                            // FileInfo and loading use them.
                            string ffiles = funToVerifyLongPath(files);

                            if (m_bool == true)
                            {
                                break;
                            }
                            // A break here ends only this folder's files. The child loop below
                            // still runs, and each child repeats the check against the raised
                            // m_UsedSizeFree.
                            if (CForLaunchUp.m_bFreeVersion == true || CForLaunchUp.m_bExpiredVersion == true)
                            {
                                if (iSize + (CForLaunchUp.m_UsedSizeFree) >= uLimit)
                                {
                                    break;
                                }
                            }

                            FileInfo f = new FileInfo(ffiles);
                            // The size is added before loading, so messages that fail to load
                            // still count.
                            iSize = iSize + (int)(f.Length);

                            #region show email count

                            // As above, a failed progress update is ignored so that the file is
                            // still processed.
                            try
                            {
                                progressBar1.Invoke((Action)(() =>
                                {
                                    progressBar1.Value = numofitems;
                                }));

                                label1.Invoke((Action)(() =>
                                {
                                    label1.Text = "Extracting item No.- " + numofitems.ToString() + " of " + iTotal.ToString();
                                }));
                            }
                            catch (Exception)
                            {

                            }
                            #endregion show email count
                            string[] fln = ffiles.Split('\\');

                            MsgLoadOptions msgLoadOptions = new MsgLoadOptions();

                            // funToReturnLongPathValid prepares the path handed to
                            // MapiMessage.Load. A load failure goes to the per-file catch.
                            MapiMessage MapiMessageJunkEmail = MapiMessage.Load(funToReturnLongPathValid(ffiles), msgLoadOptions);
                            string messageClass = MapiMessageJunkEmail.MessageClass;

                            // Notes and posts are matched with the same case-sensitive comparisons
                            // and bypass the category flags.
                            if (messageClass.Equals("IPM.Note") || messageClass.Equals("IPM.NOTE") || messageClass.Equals("IPM.Post"))//"IPM.Note"
                            {

                                MapiMessage MapiMessage1 = MapiMessageJunkEmail;

                                GetEmailFromMapimessage(MapiMessage1);

                            }
                            else if (messageClass.Equals("IPM.Contact"))//"IPM.Contact"
                            {
                                // Contact slots are read one by one under the m_BoolContact flag,
                                // each with its own try.
                                if (m_BoolContact == true)
                                {
                                    MapiContact mapiContact = (MapiContact)MapiMessageJunkEmail.ToMapiMessageItem();

                                    try
                                    {
                                        string emailAddress = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Contact");

                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        string emailAddress = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Contact");
                                    }
                                    catch (Exception ex)
                                    {

                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        string emailAddress = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Contact");
                                    }
                                    catch (Exception ex)
                                    {

                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.DistList"))//"IPM.DistList"
                            {
                                // Distribution list members are added under the contact flag with
                                // the "Contact" category.
                                if (m_BoolContact == true)
                                {
                                    MapiDistributionList mapiDistList = (MapiDistributionList)MapiMessageJunkEmail.ToMapiMessageItem();
                                    try
                                    {
                                        if (mapiDistList.Members.Count > 0)
                                        {
                                            foreach (var member in mapiDistList.Members)
                                            {
                                                if (member.EmailAddress != null)
                                                {
                                                    add_address_to_list(member.EmailAddress, "Contact");
                                                }

                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.Task"))  //"IPM.Task"
                            {
                                // Task attendees and recipients are gathered in two independent
                                // try blocks when m_BoolTask is set.
                                if (m_BoolTask == true)
                                {
                                    MapiTask mapiTask = (MapiTask)MapiMessageJunkEmail.ToMapiMessageItem();

                                    try
                                    {
                                        foreach (MapiRecipient recipientExtended in mapiTask.Users.Attendees)
                                        {
                                            if (recipientExtended.EmailAddress != null)
                                            {
                                                add_address_to_list(recipientExtended.EmailAddress, "Task");
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        foreach (MapiRecipient recipient in mapiTask.Recipients)
                                        {
                                            if (recipient.EmailAddress != null)
                                            {
                                                add_address_to_list(recipient.EmailAddress, "Task");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if ((messageClass.Equals("IPM.Appointment")) || (messageClass.StartsWith("IPM.Schedule")))//"IPM.Appointment / IPM.Schedule" //"IPM.Appointment" 
                            {
                                // Calendar items need m_BoolCalendar. The organizer, recipients
                                // and appointment recipients are each read in their own try.
                                if (m_BoolCalendar == true)
                                {
                                    MapiCalendar mapiCalendar = (MapiCalendar)MapiMessageJunkEmail.ToMapiMessageItem();



                                    try
                                    {
                                        string emailAddress = mapiCalendar.Organizer.EmailAddress;
                                        if (emailAddress != null)
                                            add_address_to_list(emailAddress, "Calendar");

                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        foreach (MapiRecipient recipient in mapiCalendar.Recipients)
                                        {
                                            if (recipient.EmailAddress != null)
                                            {
                                                add_address_to_list(recipient.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }

                                    try
                                    {
                                        foreach (MapiRecipient attandess in mapiCalendar.Attendees.AppointmentRecipients)
                                        {
                                            if (attandess.EmailAddress != null)
                                            {
                                                add_address_to_list(attandess.EmailAddress, "Calendar");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else if (messageClass.Equals("IPM.Activity")) //"IPM.Activity"
                            {
                                // Journal items contribute only their BCC recipients, and only
                                // when m_BoolJournal is set.
                                if (m_BoolJournal == true)
                                {
                                    MapiJournal mapiJournal = (MapiJournal)MapiMessageJunkEmail.ToMapiMessageItem();
                                    try
                                    {
                                        if (mapiJournal.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient recipient in mapiJournal.Recipients)
                                            {
                                                if (recipient.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string emailAddress = recipient.EmailAddress;
                                                    if (emailAddress != null)
                                                        add_address_to_list(emailAddress, "Journal");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {


                                        WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport == true)
                                        {
                                            WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }

                                        string exceptionis = ex.Message;
                                    }
                                }
                            }
                            else
                            {


                                // Unmatched classes go to GetEmailFromMapimessage, as in the
                                // single-node method.
                                MapiMessage MapiMessage2 = MapiMessageJunkEmail;

                                GetEmailFromMapimessage(MapiMessage2);

                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure in one file is logged, and the loop continues with the
                            // next enumerated path.
                            WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport == true)
                            {

                                WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                            }
                        }

                        // The counter advances even after a failure, keeping the progress label in
                        // step.
                        numofitems++;


                    }
                    if (ExtractEmailAddresses.m_BoolOmitStructure == true)
                    {
                        // Here an empty folder writes no report, although strToCreateDirectory has
                        // already been called for it above.
                        if (H.Length != 0)
                        {
                            if (m_SaveFormat == "outlook")
                            {
                                save_email_addressescsv(reportFileName);
                            }
                            else
                            {
                                save_email_addresses(reportFileName);
                            }

                        }
                    }


                    #region  Update Reg
                    // The usage total is updated once per folder, before the children are visited.
                    // Child calls therefore see the raised m_UsedSizeFree in their cap checks.
                    if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                    {

                        if (iSize > 0)
                        {
                            try
                            {
                                // The in-memory total changes first, so a failed write leaves it
                                // raised but not stored.
                                CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + iSize;
                                string used = CForLaunchUp.m_UsedSize.ToString();
                                used = AesOperation.Encrypt(used, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                // The same encrypted string goes to m_LMkey and then to m_CUkey. A
                                // throw from the first skips the second.
                                m_LMkey.SetValue("v12", used);
                                m_CUkey.SetValue("v12", used);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                                }

                            }
                        }
                    }
                    else
                    {
                        if (iSize > 0)
                        {
                            try
                            {
                                // Only m_UsedSizeFree grows in this case, and it is written to
                                // m_LMkey alone.
                                CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + iSize;
                                string used = CForLaunchUp.m_UsedSizeFree.ToString();
                                used = AesOperation.Encrypt(used, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                m_LMkey.SetValue("v7", used);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport == true)
                                {
                                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                                }

                            }
                        }
                    }
                }
                #endregion Update Reg
                // Children are visited after this folder's report and usage update, in the order
                // of the Nodes collection.
                if (tr.Nodes != null && tr.Nodes.Count > 0)
                {


                    foreach (TreeNode subNode in tr.Nodes)
                    {

                        // m_bool is also checked between children, so a stop request ends the walk
                        // without entering further subtrees.
                        if (m_bool == true)
                        {
                            break;
                        }

                        // Each child's tag must be a FolderIdGetSet. A failed cast throws to this
                        // call's catch and ends the visit of the remaining siblings.
                        string[] strSplit = ((FolderIdGetSet)subNode.Tag).Path.Split('\\');
                        // Example: a child Path "D:\Mail\Inbox\Projects" gives varName "Projects".
                        // With dDir "E:\Report\Inbox", the child then writes under
                        // "E:\Report\Inbox\Projects". A Path ending in a backslash gives an empty
                        // varName.
                        string varName = strSplit[(strSplit.Length) - 1];

                        // Recursion goes as deep as the tree does, and each level keeps its own
                        // iSize and file list.
                        ExportRecurseMSGFolderAdd(dDir + "\\" + varName, subNode);
                    }
                }

            }



            catch (Exception ex)
            {
                // A failure at this level is logged and ends only this call. The parent's child
                // loop continues with the next sibling.
                WriteLog(System.DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport == true)
                {
                    WriteLogOuter(System.DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                }
            }

        }

        #endregion Methods
    }
}
