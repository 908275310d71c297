/*
 * Walks folders of .eml files and loads each one with Aspose.Email as a MapiMessage. It passes the
 * sender, recipient, attendee and member addresses it finds to the form's shared address
 * collections, either through add_address_to_list or through GetEmailFromMapimessage.
 * ExportMBOXFolderAdd handles one directory; ExportRecurseEMLFolderAdd does the same for a
 * TreeNode whose Tag is a FolderIdGetSet and then calls itself on each child node, extending the
 * destination path by the child folder's name. When ExtractEmailAddresses.m_BoolOmitStructure is
 * set, each folder clears the collections first and writes them out afterward. Both methods stop
 * when m_bool is set, enforce a size cap for free or expired versions, add the bytes they read to
 * an encrypted usage counter in the registry, and update progress controls through Invoke.
 */
using Aspose.Cells;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Words;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RenbeRix;
using Microsoft.Win32;



namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Extracts addresses from the .eml files directly inside sDir; Directory.GetFiles without
        /// a SearchOption is not recursive, so subfolders are ignored. dDir is used only as the
        /// base for the output location when m_BoolOmitStructure is set. Every failure is logged
        /// through WriteLog, and also through WriteLogOuter when m_BoolLogReport is on, so no
        /// exception reaches the caller.
        /// </summary>
        public void ExportMBOXFolderAdd(string dDir, string sDir)
        {
            // Sum of the sizes of the files attempted in this call. It is added to the stored
            // usage counter only at the end, so the cap check inside the loop combines it with the
            // counter saved by earlier calls.
            long totalSizeConverted = 0;
            // Compared against the stored free usage plus this call's running total, in the same
            // units as FileInfo.Length; it applies only while CForLaunchUp reports a free or
            // expired version.
            long maxSizeForExport = 268435456000;

            try
            {
                // Clearing the shared collections and emailAddressesCounter gives this folder an
                // output of its own. With the flag off nothing is cleared or saved here, so
                // addresses gathered by earlier calls stay in the collections and this folder's
                // addresses are added to them.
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

                // Invoke runs the lambda on the thread that owns the label and waits for it to
                // finish, so the folder name and tooltip are shown before any file is read.
                labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = sDir; }));

                labelMigratingFolder.Invoke(new Action(() =>
                {
                    toolTip1.SetToolTip(labelMigratingFolder, sDir);
                }));

                // Stays empty unless m_BoolOmitStructure is set, which is also the only case in
                // which it is read.
                string emailAddressPathExporting = "";

                string searchPattern = "*.eml";
                string[] arrSub = null;

                // The first attempt uses the path as given; any exception, such as a
                // PathTooLongException, sends control to the extended-length retry in the catch.
                try { arrSub = Directory.GetFiles(sDir, searchPattern); }
                catch (Exception)
                {
                    // A UNC path is rewritten to the \\?\UNC\ form: \\server\share\mail loses its
                    // leading backslashes, becoming server\share\mail, and then becomes
                    // \\?\UNC\server\share\mail.
                    if (sDir.StartsWith(@"\\") && !sDir.StartsWith(@"\\?\"))
                    {
                        sDir = sDir.TrimStart('\\');
                        sDir = (@"\\?\UNC\" + sDir);
                    }
                    // A drive path such as C:\mail becomes \\?\C:\mail. A path already converted
                    // by the UNC branch starts with \\?\ and is left alone here.
                    if (sDir.Contains(@":") && !sDir.StartsWith(@"\\?\"))
                    {
                        sDir = (@"\\?\" + sDir);
                    }


                    // If this retry also throws, the outer catch logs it and the method returns
                    // without reading files, saving addresses or updating usage.
                    arrSub = Directory.GetFiles(sDir, searchPattern);
                }

                // With no .eml files, iTotal is 0: the loop body never runs, the save step is
                // skipped by its Length check, and usage is left unchanged because
                // totalSizeConverted stays 0.
                int iTotal = arrSub.Length;



                if (ExtractEmailAddresses.m_BoolOmitStructure)
                {
                    // Called before the loop with the file count; its return value is the path
                    // later passed to the save method.
                    emailAddressPathExporting = strToCreateDirectory(dDir, iTotal);
                }

                // One-based, so the progress text reads 1 of N for the first file. It is advanced
                // after the per-file try/catch, so failed files still move the bar forward.
                int countForProgressbar = 1;

                progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));


                foreach (string s in arrSub)
                {
                    try
                    {
                        // Checked once per file, so a stop request ends the loop between files.
                        // The save and usage steps after the loop still run for the files already
                        // read.
                        if (m_bool) break;

                        // The cap is checked before the current file's size is added, so the file
                        // that crosses the cap is still processed and the loop stops at the next
                        // one. Example: stored free usage is 10 under the cap and the first file's
                        // size is 50. The check sees 0 + usage, which is under the cap, so the
                        // file is read and the total becomes 50. The next check sees 40 over the
                        // cap and breaks.
                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            if ((totalSizeConverted + CForLaunchUp.m_UsedSizeFree) >= maxSizeForExport)
                                break;

                        FileInfo fiObj = new FileInfo(s);

                        // The size is counted before the message is loaded, so files that later
                        // fail to load or parse still count toward usage and the cap.
                        totalSizeConverted += (int)fiObj.Length;

                        
                        // The UI updates sit in their own try with an empty catch, so a failed
                        // progress update never causes the file to be skipped.
                        try
                        {
                            // Invoke blocks until the UI thread runs the lambda, so the captured
                            // countForProgressbar shows this file's number rather than a later
                            // value.
                            progressBar1.Invoke(new Action(() => { progressBar1.Value = countForProgressbar; }));
                            label1.Invoke(new Action(() => { label1.Text = "Extracting item No.- " + countForProgressbar.ToString() + " of " + iTotal.ToString(); }));
                        }
                        catch (Exception)
                        {

                        }

                        // The load options keep TNEF attachments in the loaded message. A fresh
                        // options object is built for each file.
                        EmlLoadOptions emlOpt0 = new EmlLoadOptions();
                        emlOpt0.PreserveTnefAttachments = true;
                        MapiMessage message = MapiMessage.Load(funToReturnLongPathValid(s), emlOpt0);

                        // The MAPI message class picks the extraction route. The comparisons are
                        // ordinal and case-sensitive, which is why both IPM.Note and IPM.NOTE are
                        // listed.
                        string jk = message.MessageClass;

                        // Mail and posts go to GetEmailFromMapimessage with none of the item-type
                        // flags used in the other branches checked here.
                        if (jk.Equals("IPM.Note") || jk.Equals("IPM.NOTE") || jk.Equals("IPM.Post"))
                        {
                            MapiMessage abc = message;
                            GetEmailFromMapimessage(abc);
                        }
                        else if (jk.Equals("IPM.Contact"))
                        {
                            // m_BoolContact gates both contacts and distribution lists. When it is
                            // off, the item is skipped and does not fall back to the mail route.
                            if (m_BoolContact)
                            {
                                // ToMapiMessageItem converts the generic message into the typed
                                // item that the class string indicates. If the result is not a
                                // MapiContact, the cast throws and the per-file catch logs it.
                                MapiContact cnt = (MapiContact)message.ToMapiMessageItem();
                                

                                // Each of the three e-mail slots is read in its own try, so an
                                // exception on Email1 does not stop Email2 and Email3 from being
                                // tried.
                                try
                                {
                                    string abf = cnt.ElectronicAddresses.Email1.EmailAddress;
                                    // Only null is filtered here; any other value, including an
                                    // empty string, is passed to add_address_to_list under the
                                    // Contact category.
                                    if (abf != null)
                                        add_address_to_list(abf, "Contact");
                                }
                                catch (Exception ert)
                                {
                                    // WriteLog receives the message and stack trace. WriteLogOuter
                                    // receives the message alone, and only when m_BoolLogReport is
                                    // on. Every catch in this file follows the same pattern.
                                    WriteLog(DateTime.Now.ToString() + "___" + ert.Message + "\n" + ert.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ert.Message + "\n______________________________________\n");
                                    }
                                }

                                try
                                {
                                    string abg = cnt.ElectronicAddresses.Email2.EmailAddress;
                                    if (abg != null)
                                        add_address_to_list(abg, "Contact");
                                }
                                catch (Exception ert)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ert.Message + "\n" + ert.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ert.Message + "\n______________________________________\n");
                                    }
                                }


                                try
                                {
                                    string abh = cnt.ElectronicAddresses.Email3.EmailAddress;
                                    if (abh != null)
                                        add_address_to_list(abh, "Contact");
                                }
                                catch (Exception ert)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ert.Message + "\n" + ert.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ert.Message + "\n______________________________________\n");
                                    }
                                }

                            }

                        }
                        else if (jk.Equals("IPM.DistList"))
                        {
                            if (m_BoolContact)
                            {
                                // Distribution list members are filed under Contact, the same
                                // category as contact cards.
                                MapiDistributionList grp = (MapiDistributionList)message.ToMapiMessageItem();

                                try
                                {
                                    if (grp.Members.Count > 0)
                                    {
                                        // Members with a null address are skipped. An exception
                                        // partway through the loop drops the remaining members but
                                        // keeps the addresses already added.
                                        foreach (MapiDistributionListMember eml in grp.Members)
                                        {
                                            if (eml.EmailAddress != null)
                                                add_address_to_list(eml.EmailAddress, "Contact");
                                        }
                                    }
                                }
                                catch (Exception kui)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + kui.Message + "\n" + kui.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + kui.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else if (jk.Equals("IPM.Task"))
                        {
                            // m_BoolTask gates task items. Addresses from both the attendee users
                            // and the recipient list are filed under Task.
                            if (m_BoolTask)
                            {
                                MapiTask tsk = (MapiTask)message.ToMapiMessageItem();

                                try
                                {
                                    // Attendees and Recipients are read in separate tries, so a
                                    // failure in one still lets the other run. An address present
                                    // in both is passed to add_address_to_list twice, and any
                                    // removal of duplicates is left to that method.
                                    foreach (MapiRecipient att in tsk.Users.Attendees)
                                    {
                                        if (att.EmailAddress != null)
                                            add_address_to_list(att.EmailAddress, "Task");
                                    }
                                }
                                catch (Exception qwe)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + qwe.Message + "\n" + qwe.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + qwe.Message + "\n______________________________________\n");
                                    }
                                }


                                try
                                {
                                    foreach (MapiRecipient att1 in tsk.Recipients)
                                    {
                                        if (att1.EmailAddress != null)
                                            add_address_to_list(att1.EmailAddress, "Task");
                                    }
                                }
                                catch (Exception qwe)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + qwe.Message + "\n" + qwe.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + qwe.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else if (jk.Equals("IPM.Appointment") || jk.StartsWith("IPM.Schedule"))
                        {
                            // Reached for IPM.Appointment exactly or for any class beginning with
                            // IPM.Schedule; m_BoolCalendar gates both.
                            if (m_BoolCalendar)
                            {
                                MapiCalendar clndr = (MapiCalendar)message.ToMapiMessageItem();

                                try
                                {
                                    // The organizer, Recipients and
                                    // Attendees.AppointmentRecipients are each read in their own
                                    // try and all filed under Calendar, so one source failing
                                    // leaves the others intact.
                                    string xcv = clndr.Organizer.EmailAddress;
                                    if (xcv != null)
                                        add_address_to_list(xcv, "Calendar");
                                }
                                catch (Exception fgh)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + fgh.Message + "\n" + fgh.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + fgh.Message + "\n______________________________________\n");
                                    }
                                }

                                try
                                {
                                    foreach (MapiRecipient att in clndr.Recipients)
                                    {
                                        if (att.EmailAddress != null)
                                            add_address_to_list(att.EmailAddress, "Calendar");
                                    }
                                }
                                catch (Exception fgh)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + fgh.Message + "\n" + fgh.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + fgh.Message + "\n______________________________________\n");
                                    }
                                }

                                try
                                {
                                    foreach (MapiRecipient att in clndr.Attendees.AppointmentRecipients)
                                    {
                                        if (att.EmailAddress != null)
                                            add_address_to_list(att.EmailAddress, "Calendar");
                                    }
                                }
                                catch (Exception zxc)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + zxc.Message + "\n" + zxc.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + zxc.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else if (jk.Equals("IPM.Activity"))
                        {
                            // Only the exact class IPM.Activity is treated as a journal entry, and
                            // m_BoolJournal gates it.
                            if (m_BoolJournal)
                            {
                                MapiJournal jrnl = (MapiJournal)message.ToMapiMessageItem();

                                try
                                {
                                    if (jrnl.Recipients.Count > 0)
                                    {
                                        foreach (MapiRecipient att1 in jrnl.Recipients)
                                        {
                                            // Only recipients typed MAPI_BCC are collected;
                                            // recipients of any other type on a journal item are
                                            // ignored.
                                            if (att1.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                            {
                                                string asd = att1.EmailAddress;
                                                if (asd != null)
                                                    add_address_to_list(asd, "Journal");
                                            }
                                        }
                                    }
                                }
                                catch (Exception zxc)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + zxc.Message + "\n" + zxc.StackTrace + "\n______________________________________\n\n\n");

                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + zxc.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any class not matched above goes to the mail route. This includes
                            // longer mail classes such as IPM.Note.SMIME, which fail the exact
                            // comparisons. Classes matched above whose flag is off do not reach
                            // this branch.
                            MapiMessage abc = message;
                            GetEmailFromMapimessage(abc);
                        }
                    }
                    catch (Exception zxc)
                    {
                        // The per-file catch logs the error and moves on, so one unreadable or
                        // mis-typed file never ends the folder.
                        WriteLog(DateTime.Now.ToString() + "___" + zxc.Message + "\n" + zxc.StackTrace + "\n______________________________________\n\n\n");

                        if (m_BoolLogReport)
                        {
                            WriteLogOuter(DateTime.Now.ToString() + "___" + zxc.Message + "\n______________________________________\n");
                        }
                    }

                    // Advanced outside the try, so it tracks the position in arrSub even for files
                    // that failed.
                    countForProgressbar++;
                }



                // Addresses are written only in per-folder mode and only when the folder had .eml
                // files. After a stop or a cap break, whatever was collected so far is still
                // saved.
                if (ExtractEmailAddresses.m_BoolOmitStructure && arrSub.Length != 0)
                {
                    // The value "outlook" selects save_email_addressescsv; any other value,
                    // including null, goes to save_email_addresses.
                    if (m_SaveFormat == "outlook")
                    {
                        save_email_addressescsv(emailAddressPathExporting);
                    }
                    else
                    {
                        save_email_addresses(emailAddressPathExporting);
                    }
                }



                // Licensed runs add to CForLaunchUp.m_UsedSize and write it under v12 in both
                // m_LMkey and m_CUkey. Free or expired runs add to m_UsedSizeFree and write v7 to
                // m_LMkey only.
                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                {
                    if (totalSizeConverted > 0)
                    {
                        try
                        {
                            // The in-memory counter is raised before the registry write. If
                            // encryption or SetValue throws, the counter stays raised for the rest
                            // of the session while the registry keeps its old value.
                            CForLaunchUp.m_UsedSize += totalSizeConverted;

                            string value0 = CForLaunchUp.m_UsedSize.ToString();
                            // The decimal string is encrypted by AesOperation with the IV and key
                            // supplied by Export_Operation, so the registry receives the encrypted
                            // text rather than the number.
                            value0 = AesOperation.Encrypt(value0, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                            m_LMkey.SetValue("v12", value0);
                            m_CUkey.SetValue("v12", value0);
                        }
                        catch (Exception qsuygdd)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n" + qsuygdd.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }
                else
                {
                    if (totalSizeConverted > 0)
                    {
                        try
                        {
                            // Updating m_UsedSizeFree here is what lets the cap check in later
                            // calls see this folder's bytes.
                            CForLaunchUp.m_UsedSizeFree += totalSizeConverted;

                            string value1 = CForLaunchUp.m_UsedSizeFree.ToString();
                            value1 = AesOperation.Encrypt(value1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                            m_LMkey.SetValue("v7", value1);
                        }
                        catch (Exception qsuygdd)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n" + qsuygdd.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }
            }
            catch (Exception yd0)
            {
                // Reached when listing fails even after the long-path retry, or when a step
                // outside the inner tries throws, such as an early Invoke, strToCreateDirectory or
                // a save method. If a save throws, the usage update for this folder is skipped.
                WriteLog(DateTime.Now.ToString() + "___" + yd0.Message + "\n" + yd0.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + yd0.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Tree-driven form of ExportMBOXFolderAdd. It reads tr's own folder when its state image
        /// is 1 or 2, then visits every child node whatever tr's state. Each call keeps its own
        /// size total, so usage is saved after each folder, and the free cap check in a later
        /// folder sees the bytes stored by folders processed before it.
        /// </summary>
        public void ExportRecurseEMLFolderAdd(string dDir, TreeNode tr)
        {
            long totalSizeConverted = 0;
            long maxSizeForExport = 268435456000;

            FolderIdGetSet objSubNode;
            int iTotal;
            int i;
            string searchPattern;
            string[] arrSub;
            string emailAddressPathExporting;
            try
            {
                // A node with any other state image contributes no files, but its children are
                // still visited below.
                if (tr.StateImageIndex == 1 || tr.StateImageIndex == 2)
                {
                    

                    // The Tag must hold a FolderIdGetSet. Anything else throws, and the outer
                    // catch then skips this node's children as well.
                    objSubNode = (FolderIdGetSet)tr.Tag;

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

                    labelMigratingFolder.Invoke(new Action(() => { labelMigratingFolder.Text = objSubNode.Path; }));

                    labelMigratingFolder.Invoke(new Action(() =>
                    {
                        toolTip1.SetToolTip(labelMigratingFolder, objSubNode.Path);
                    }));

                    emailAddressPathExporting = "";

                    searchPattern = "*.eml";
                    arrSub = null;

                    // funToVerifyLongPath is applied to the folder before listing and to each file
                    // path in the loop, in addition to the extended-length retry in the catch.
                    string sDir = funToVerifyLongPath(objSubNode.Path);

                    // Same retry as in ExportMBOXFolderAdd: \\server\share becomes
                    // \\?\UNC\server\share, and C:\x becomes \\?\C:\x.
                    try { arrSub = Directory.GetFiles(sDir, searchPattern); }
                    catch (Exception)
                    {
                        if (sDir.StartsWith(@"\\") && !sDir.StartsWith(@"\\?\"))
                        {
                            sDir = sDir.TrimStart('\\');
                            sDir = (@"\\?\UNC\" + sDir);
                        }
                        if (sDir.Contains(@":") && !sDir.StartsWith(@"\\?\"))
                        {
                            sDir = (@"\\?\" + sDir);
                        }

                         arrSub = Directory.GetFiles(sDir, searchPattern);
                    }

                    // When the folder has no .eml files, nothing is loaded or saved, but the
                    // method still goes on to the child nodes.
                    iTotal = arrSub.Length;

                    if (ExtractEmailAddresses.m_BoolOmitStructure)
                    {
                        // Each folder gets its own output location, derived from the dDir passed
                        // for this node.
                        emailAddressPathExporting = strToCreateDirectory(dDir, iTotal);
                    }

                    // One-based progress position, reset for every folder. The lambdas below
                    // capture it, and because Invoke waits for the UI thread, they show the
                    // current file.
                    i = 1;

                    progressBar1.Invoke(new Action(() => { progressBar1.Maximum = iTotal; }));

                    foreach (string v in arrSub)
                    {
                        try
                        {
                            // The normalized path s is used for the size and the load; the raw
                            // path v is not used after this point.
                            var s = funToVerifyLongPath(v);

                            // A stop request ends this folder's loop. The children loop checks
                            // m_bool too, so no further folders start.
                            if (m_bool) break;

                            // Same cap rule as ExportMBOXFolderAdd. Because m_UsedSizeFree is
                            // written back after each folder, the cap covers all folders processed
                            // so far in the walk.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                if ((totalSizeConverted + CForLaunchUp.m_UsedSizeFree) >= maxSizeForExport)
                                    break;

                            FileInfo fiObj = new FileInfo(s);

                            // Counted before loading, so files that then fail still count toward
                            // usage and the cap.
                            totalSizeConverted += (int)fiObj.Length;

                            
                            try
                            {
                                progressBar1.Invoke(new Action(() => { progressBar1.Value = i; }));
                                label1.Invoke(new Action(() => { label1.Text = "Extracting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                            }
                            catch (Exception)
                            {

                            }

                            EmlLoadOptions emlOpt0 = new EmlLoadOptions();
                            emlOpt0.PreserveTnefAttachments = true;
                            MapiMessage message = MapiMessage.Load(funToReturnLongPathValid(s), emlOpt0);

                            // Routing by message class is the same as in ExportMBOXFolderAdd:
                            // mail, posts and unmatched classes go to GetEmailFromMapimessage, and
                            // the other classes get typed extraction gated by the item flags.
                            string jk = message.MessageClass;

                            if (jk.Equals("IPM.Note") || jk.Equals("IPM.NOTE") || jk.Equals("IPM.Post"))
                            {
                                MapiMessage abc = message;
                                GetEmailFromMapimessage(abc);
                            }
                            else if (jk.Equals("IPM.Contact"))
                            {
                                if (m_BoolContact)
                                {
                                    // A class string that does not match the stored item makes
                                    // this cast throw, and the per-file catch below logs it.
                                    MapiContact cnt = (MapiContact)message.ToMapiMessageItem();

                                    try
                                    {
                                        string abf = cnt.ElectronicAddresses.Email1.EmailAddress;
                                        if (abf != null)
                                            add_address_to_list(abf, "Contact");
                                    }
                                    catch (Exception ert)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ert.Message + "\n" + ert.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ert.Message + "\n______________________________________\n");
                                        }
                                    }

                                    try
                                    {
                                        string abg = cnt.ElectronicAddresses.Email2.EmailAddress;
                                        if (abg != null)
                                            add_address_to_list(abg, "Contact");
                                    }
                                    catch (Exception ert)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ert.Message + "\n" + ert.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ert.Message + "\n______________________________________\n");
                                        }
                                    }


                                    // The third slot is read separately, like the first two, so
                                    // its failure affects only its own address.
                                    try
                                    {
                                        string abh = cnt.ElectronicAddresses.Email3.EmailAddress;
                                        if (abh != null)
                                            add_address_to_list(abh, "Contact");
                                    }
                                    catch (Exception ert)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ert.Message + "\n" + ert.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ert.Message + "\n______________________________________\n");
                                        }
                                    }



                                }
                            }
                            else if (jk.Equals("IPM.DistList"))
                            {
                                if (m_BoolContact)
                                {
                                    // Distribution list members go under Contact and are gated by
                                    // the same m_BoolContact flag as contact cards.
                                    MapiDistributionList grp = (MapiDistributionList)message.ToMapiMessageItem();

                                    try
                                    {
                                        if (grp.Members.Count > 0)
                                        {
                                            foreach (MapiDistributionListMember eml in grp.Members)
                                            {
                                                if (eml.EmailAddress != null)
                                                    add_address_to_list(eml.EmailAddress, "Contact");
                                            }
                                        }
                                    }
                                    catch (Exception kui)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + kui.Message + "\n" + kui.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + kui.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (jk.Equals("IPM.Task"))
                            {
                                if (m_BoolTask)
                                {
                                    // Attendee users and recipients of the task are both read,
                                    // each in its own try.
                                    MapiTask tsk = (MapiTask)message.ToMapiMessageItem();

                                    try
                                    {
                                        foreach (MapiRecipient att in tsk.Users.Attendees)
                                        {
                                            if (att.EmailAddress != null)
                                                add_address_to_list(att.EmailAddress, "Task");
                                        }
                                    }
                                    catch (Exception qwe)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + qwe.Message + "\n" + qwe.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + qwe.Message + "\n______________________________________\n");
                                        }
                                    }


                                    try
                                    {
                                        foreach (MapiRecipient att1 in tsk.Recipients)
                                        {
                                            if (att1.EmailAddress != null)
                                                add_address_to_list(att1.EmailAddress, "Task");
                                        }
                                    }
                                    catch (Exception qwe)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + qwe.Message + "\n" + qwe.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + qwe.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (jk.Equals("IPM.Appointment") || jk.StartsWith("IPM.Schedule"))
                            {
                                if (m_BoolCalendar)
                                {
                                    // Organizer, recipients and appointment attendees are read
                                    // separately, so one failing source does not stop the others.
                                    MapiCalendar clndr = (MapiCalendar)message.ToMapiMessageItem();

                                    try
                                    {
                                        string xcv = clndr.Organizer.EmailAddress;
                                        if (xcv != null)
                                            add_address_to_list(xcv, "Calendar");
                                    }
                                    catch (Exception fgh)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + fgh.Message + "\n" + fgh.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + fgh.Message + "\n______________________________________\n");
                                        }
                                    }

                                    try
                                    {
                                        foreach (MapiRecipient att in clndr.Recipients)
                                        {
                                            if (att.EmailAddress != null)
                                                add_address_to_list(att.EmailAddress, "Calendar");
                                        }
                                    }
                                    catch (Exception fgh)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + fgh.Message + "\n" + fgh.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + fgh.Message + "\n______________________________________\n");
                                        }
                                    }

                                    try
                                    {
                                        foreach (MapiRecipient att in clndr.Attendees.AppointmentRecipients)
                                        {
                                            if (att.EmailAddress != null)
                                                add_address_to_list(att.EmailAddress, "Calendar");
                                        }
                                    }
                                    catch (Exception zxc)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + zxc.Message + "\n" + zxc.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + zxc.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else if (jk.Equals("IPM.Activity"))
                            {
                                if (m_BoolJournal)
                                {
                                    MapiJournal jrnl = (MapiJournal)message.ToMapiMessageItem();

                                    try
                                    {
                                        if (jrnl.Recipients.Count > 0)
                                        {
                                            foreach (MapiRecipient att1 in jrnl.Recipients)
                                            {
                                                // Journal items contribute only their MAPI_BCC
                                                // recipients.
                                                if (att1.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                                                {
                                                    string asd = att1.EmailAddress;
                                                    if (asd != null)
                                                        add_address_to_list(asd, "Journal");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception zxc)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + zxc.Message + "\n" + zxc.StackTrace + "\n______________________________________\n\n\n");

                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + zxc.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Unmatched classes take the mail route; matched classes whose
                                // flag is off are skipped rather than sent here.
                                MapiMessage abc = message;
                                GetEmailFromMapimessage(abc);
                            }
                        }
                        catch (Exception zxc)
                        {
                            // A failure on one file is logged, and the loop continues with the
                            // next file.
                            WriteLog(DateTime.Now.ToString() + "___" + zxc.Message + "\n" + zxc.StackTrace + "\n______________________________________\n\n\n");

                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + zxc.Message + "\n______________________________________\n");
                            }
                        }

                        // Incremented outside the try, so the bar still advances past failed
                        // files.
                        i++;
                    }

                    // Saved once per folder and before the children are visited, so each folder's
                    // addresses go to its own output path.
                    if (ExtractEmailAddresses.m_BoolOmitStructure && arrSub.Length != 0)
                    {
                        if (m_SaveFormat == "outlook")
                        {
                            save_email_addressescsv(emailAddressPathExporting);
                        }
                        else
                        {
                            save_email_addresses(emailAddressPathExporting);
                        }
                    }

                    // Usage is written per folder. A folder with no files, or only zero-length
                    // files, leaves the registry untouched.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        if (totalSizeConverted > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize += totalSizeConverted;

                                string value0 = CForLaunchUp.m_UsedSize.ToString();
                                // Encrypted the same way as in ExportMBOXFolderAdd before being
                                // written to both registry keys.
                                value0 = AesOperation.Encrypt(value0, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                                m_LMkey.SetValue("v12", value0);
                                m_CUkey.SetValue("v12", value0);
                            }
                            catch (Exception qsuygdd)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n" + qsuygdd.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (totalSizeConverted > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree += totalSizeConverted;

                                string value1 = CForLaunchUp.m_UsedSizeFree.ToString();
                                value1 = AesOperation.Encrypt(value1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                                // Only m_LMkey receives the free-usage value, matching
                                // ExportMBOXFolderAdd.
                                m_LMkey.SetValue("v7", value1);
                            }
                            catch (Exception qsuygdd)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n" + qsuygdd.StackTrace + "\n______________________________________\n\n\n");

                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + qsuygdd.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                }

                // Children are visited in tree order, with the destination extended by each
                // child's last path segment. For example, a child at D:\mail\Inbox\Work under dDir
                // out\Inbox gets out\Inbox\Work.
                if (tr.Nodes != null && tr.Nodes.Count > 0)
                {
                    foreach (TreeNode node1 in tr.Nodes)
                    {
                        // Checked before each child, so a stop request ends the walk at this level
                        // and the call returns normally.
                        if (m_bool) break;
                        
                        // The child's Tag is cast again here. If it is not a FolderIdGetSet, the
                        // outer catch ends this loop and the remaining siblings are skipped.
                        string[] splitpathofFolder = ((FolderIdGetSet)node1.Tag).Path.Split('\\');

                        string fnamefromPath = splitpathofFolder[splitpathofFolder.Length - 1];

                        // Each recursive call has its own try/catch, so a failure inside one child
                        // folder is logged there and its siblings still run.
                        ExportRecurseEMLFolderAdd(dDir + "\\" + fnamefromPath, node1);
                    }
                }
            }
            catch (Exception tg)
            {
                // Logs the error and returns; a calling level then continues with its next child.
                WriteLog(DateTime.Now.ToString() + "___" + tg.Message + "\n" + tg.StackTrace + "\n______________________________________\n\n\n");

                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + tg.Message + "\n______________________________________\n");
                }
            }
        }
    }

}
