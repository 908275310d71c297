/*
 * Writes exported mail items to disk, creates output folders, collects checked tree nodes, and
 * keeps a list of processed source roots in encrypted registry values. funToExportInMSG saves an
 * EML MailMessage or an MSG MapiMessage as a Unicode MSG, or as vCard or ICS when the matching
 * flags are set and the message class fits. strToCreateDirectory sanitizes a requested path and
 * creates a folder whose name does not collide, retrying with the \\?\ and \\?\UNC\ prefixes when
 * creation throws. FindCheckedNodes and FindCheckedNodesOthers append selected TreeView nodes to a
 * list the caller owns. funToValidateLicense and funToValidateLicenseFree use static lists on
 * CForLaunchUp as a cache of the decrypted registry contents, and rewrite the registry each time
 * they accept a new root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Storage;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
        /// <summary>
        /// Fun To Export In MSG
        /// </summary>
        /// <param name="item"></param>
        /// <param name="Type"></param>
        /// <param name="myFile"></param>
        public void funToExportInMSG(Object item, string Type, string myFile)
        {
            // Every exception from casting, converting or saving is logged and swallowed, so the
            // caller gets no signal that an item was not written.
            try
            {
                // Type decides how item is cast: "EML" expects a MailMessage and "MSG" expects a
                // MapiMessage. Any other value writes nothing and logs nothing.
                if (Type == "EML")
                {
                    // The MailMessage is converted to a MapiMessage only when a vCard or ICS
                    // export is possible, because the output choice depends on MessageClass. With
                    // both flags off, the item is saved straight to MSG.
                    if (m_BoolSaveAsVCF || m_BoolSaveAsICS)
                    {
                        MapiMessage Msg = MapiMessage.FromMailMessage((MailMessage)item);
                        // bSavedAsItem keeps output to exactly one file per item. Once a vCard or
                        // ICS is written, the ICS test and the MSG fallback are skipped.
                        bool bSavedAsItem = false;
                        // The null check protects the StartsWith calls below. A message with no
                        // class goes straight to the MSG fallback.
                        if (m_BoolSaveAsVCF && Msg.MessageClass != null)
                        {
                            // The prefix match ignores case, so "IPM.Contact" and derived classes
                            // such as "IPM.Contact.Custom" both qualify.
                            if (Msg.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || Msg.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                            {
                                if (Msg.MessageClass.StartsWith("IPM.DistList"))
                                {
                                    // Only the extension changes. For example, "C:\out\Team.msg"
                                    // becomes "C:\out\Team.vcf". The path actually opened is the
                                    // one FunToReturnAcceptedPath returns.
                                    string vfiledName = Path.ChangeExtension(myFile, ".vcf");
                                    vfiledName = FunToReturnAcceptedPath(vfiledName);
                                    // The cast requires ToMapiMessageItem to yield a
                                    // MapiDistributionList. Any other type throws into the outer
                                    // catch before the file is opened.
                                    MapiDistributionList mapiDistribution = (MapiDistributionList)Msg.ToMapiMessageItem();
                                    // FileMode.Create truncates an existing file. All members are
                                    // written to this one stream, so the .vcf holds consecutive
                                    // vCards in member order. A list with no members leaves an
                                    // empty file.
                                    using (FileStream fStream = new FileStream(vfiledName, FileMode.Create, FileAccess.Write))
                                    {
                                        foreach (MapiDistributionListMember mapiDistributionListMem in mapiDistribution.Members)
                                        {
                                            // Each member is rebuilt as a new contact that carries
                                            // only its display name and email address. Any other
                                            // member data is not written.
                                            MapiContact mapiContDistribution = new MapiContact(mapiDistributionListMem.DisplayName, mapiDistributionListMem.EmailAddress);
                                            mapiContDistribution.Save(fStream, ContactSaveFormat.VCard);
                                        }
                                    }
                                }
                                else
                                {
                                    // If the converted item is not a MapiContact, the cast throws
                                    // into the catch and no file is produced for this message.
                                    MapiContact mapiCont = (MapiContact)Msg.ToMapiMessageItem();
                                    string vfiledName = Path.ChangeExtension(myFile, ".vcf");
                                    vfiledName = FunToReturnAcceptedPath(vfiledName);
                                    mapiCont.Save(vfiledName, ContactSaveFormat.VCard);
                                }
                                // This is reached by both the distribution-list path and the
                                // single-contact path, so neither one falls through to ICS or MSG.
                                bSavedAsItem = true;
                            }
                        }
                        // The calendar check runs only when no vCard was written, so a contact is
                        // never also written as ICS.
                        if (!bSavedAsItem && m_BoolSaveAsICS && Msg.MessageClass != null)
                        {
                            // Both appointment and meeting-schedule class prefixes are exported as
                            // a single calendar file.
                            if (Msg.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || Msg.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase))
                            {
                                MapiCalendar mapiCal = (MapiCalendar)Msg.ToMapiMessageItem();
                                // The .ics name comes from myFile in the same way as the .vcf
                                // name. For example, "C:\out\Meet.msg" becomes "C:\out\Meet.ics".
                                string vfiledName = Path.ChangeExtension(myFile, ".ics");
                                vfiledName = FunToReturnAcceptedPath(vfiledName);
                                mapiCal.Save(vfiledName, AppointmentSaveFormat.Ics);
                                bSavedAsItem = true;
                            }
                        }
                        // This is the fallback for every other message class, and for a matching
                        // class whose flag is off. The MSG is written at myFile unchanged.
                        if (!bSavedAsItem)
                        {
                            Msg.Save(myFile, SaveOptions.DefaultMsgUnicode);
                        }
                    }
                    else
                    {
                        ((MailMessage)item).Save(myFile, SaveOptions.DefaultMsgUnicode);
                    }
                }
                else if (Type == "MSG")
                {
                    // MSG input is already a MapiMessage, so no conversion is needed. The vCard,
                    // ICS and MSG choice below matches the EML branch.
                    MapiMessage Msg = (MapiMessage)item;
                    bool bSavedAsItem = false;
                    // This is the same contact and distribution-list test as the EML branch,
                    // including the null guard on MessageClass.
                    if (m_BoolSaveAsVCF && Msg.MessageClass != null)
                    {
                        if (Msg.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase) || Msg.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                        {
                            if (Msg.MessageClass.StartsWith("IPM.DistList"))
                            {
                                string vfiledName = Path.ChangeExtension(myFile, ".vcf");
                                vfiledName = FunToReturnAcceptedPath(vfiledName);
                                MapiDistributionList mapiDistribution = (MapiDistributionList)Msg.ToMapiMessageItem();
                                // One stream per distribution list. Each member is appended as its
                                // own vCard, and an existing file is overwritten.
                                using (FileStream fStream = new FileStream(vfiledName, FileMode.Create, FileAccess.Write))
                                {
                                    foreach (MapiDistributionListMember mapiDistributionListMem in mapiDistribution.Members)
                                    {
                                        MapiContact mapiContDistribution = new MapiContact(mapiDistributionListMem.DisplayName, mapiDistributionListMem.EmailAddress);
                                        mapiContDistribution.Save(fStream, ContactSaveFormat.VCard);
                                    }
                                }
                            }
                            else
                            {
                                // The cast assumes the converted item is a contact. A mismatch
                                // throws into the catch and nothing is saved.
                                MapiContact mapiCont = (MapiContact)Msg.ToMapiMessageItem();
                                string vfiledName = Path.ChangeExtension(myFile, ".vcf");
                                vfiledName = FunToReturnAcceptedPath(vfiledName);
                                mapiCont.Save(vfiledName, ContactSaveFormat.VCard);
                            }
                            bSavedAsItem = true;
                        }
                    }
                    // This is reached only when no vCard was produced, so each message gets at
                    // most one of .vcf or .ics.
                    if (!bSavedAsItem && m_BoolSaveAsICS && Msg.MessageClass != null)
                    {
                        if (Msg.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase) || Msg.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
                        {
                            MapiCalendar mapiCal = (MapiCalendar)Msg.ToMapiMessageItem();
                            string vfiledName = Path.ChangeExtension(myFile, ".ics");
                            vfiledName = FunToReturnAcceptedPath(vfiledName);
                            mapiCal.Save(vfiledName, AppointmentSaveFormat.Ics);
                            bSavedAsItem = true;
                        }
                    }
                    // Messages of any other class, or with the flags off, are kept in Unicode MSG
                    // format at the original path.
                    if (!bSavedAsItem)
                    {
                        Msg.Save(myFile, SaveOptions.DefaultMsgUnicode);
                    }
                }
            }
            catch (Exception ex)
            {
                // The detailed log gets the timestamp, message and stack trace. The outer log,
                // written only when m_BoolLogReport is set, gets just the timestamp and message.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace+"\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Fun To Create Directory
        /// </summary>
        /// <param name="strDownload"></param>
        /// <param name="iTotal"></param>
        /// <returns></returns>
        public string strToCreateDirectory(string strDownload, int iTotal)
        {
            // The result stays empty whenever no folder is created or reused, including every
            // swallowed failure. Callers receive "" rather than an exception.
            string strDirName = "";
            try
            {
                // With m_BoolEmptyFolder set, a folder is produced only when iTotal is positive.
                // Zero or a negative count returns "" and touches nothing on disk.
                if (m_BoolEmptyFolder)
                {
                    if (iTotal > 0)
                    {
                        // A path that already exists is returned as given (see the else branch
                        // below), with no sanitizing and no numeric suffix.
                        if (!Directory.Exists(strDownload))
                        {
                            try
                            {
                                // The replace repeats because one pass can expose a new ".\". For
                                // example, "a..\b" becomes "a.\b" and then "a\b", which strips
                                // trailing dots from every segment.
                                while (strDownload.Contains(".\\"))
                                {
                                    strDownload = strDownload.Replace(".\\", "\\");
                                }
                                // Trailing dots are also removed from the final segment. For
                                // example, "C:\out\Inbox..." becomes "C:\out\Inbox".
                                strDownload = strDownload.TrimEnd('.');
                                foreach (var item in Path.GetInvalidPathChars())
                                {
                                    if (strDownload.Contains(item))
                                    {
                                        strDownload = strDownload.Replace(item, '_');
                                    }
                                }
                                // iLeaf is the index just after the last backslash, or 0 when
                                // there is none, in which case the whole string is the leaf. Only
                                // the leaf is filtered for file-name characters, so the drive
                                // colon and separators earlier in the path survive.
                                int iLeaf = strDownload.LastIndexOf('\\') + 1;
                                string strLeaf = strDownload.Substring(iLeaf);
                                foreach (var item in Path.GetInvalidFileNameChars())
                                {
                                    // For example, the leaf "Re: Plan" becomes "Re_ Plan", because
                                    // ':' is an invalid file-name character.
                                    strLeaf = strLeaf.Replace(item, '_');
                                }
                                strDownload = strDownload.Substring(0, iLeaf) + strLeaf;
                                // The existence check is repeated because sanitizing can turn the
                                // name into one that already exists on disk.
                                if (!Directory.Exists(strDownload))
                                {
                                    Directory.CreateDirectory(strDownload);
                                }
                                else
                                {
                                    // The suffix is always appended to the untouched sanitized
                                    // name, so suffixes never stack. If "Inbox" and "Inbox(0)"
                                    // exist, the loop tries "Inbox(0)" and then "Inbox(1)", and
                                    // creates "Inbox(1)".
                                    string strNew = strDownload;
                                    int folderNameAppender = 0;
                                    while (Directory.Exists(strDownload))
                                    {
                                        strDownload = strNew + "(" + folderNameAppender.ToString() + ")";
                                        folderNameAppender++;
                                    }
                                    Directory.CreateDirectory(strDownload);
                                }
                                // The returned path can differ from strDownload as passed in, so
                                // callers must use this value rather than their own string.
                                strDirName = strDownload;
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace+"\n______________________________________\n\n\n");
                                // The check compares the exact exception message text. On that
                                // message no retry is attempted and the method returns "".
                                if (ex.Message.Equals("Illegal characters in path."))
                                {
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // The second attempt adds the extended-length prefix when
                                        // it is missing. For example, "C:\out\deep" becomes
                                        // "\\?\C:\out\deep". The prefix is not added twice.
                                        string strLocal = "";
                                        string removePrefix = @"\\?\";
                                        if (strDownload.Contains(removePrefix))
                                        {
                                            strLocal = strDownload;
                                        }
                                        else
                                        {
                                            strLocal = removePrefix + strDownload;
                                        }
                                        // Only invalid path characters are replaced here. The leaf
                                        // filtering above is not repeated for the prefixed form.
                                        foreach (var item in Path.GetInvalidPathChars())
                                        {
                                            if (strLocal.Contains(item))
                                            {
                                                strLocal = strLocal.Replace(item, '_');
                                            }
                                        }
                                        // The same numbering scheme applies to the prefixed path.
                                        // A name like "\\?\C:\out\X" that exists yields
                                        // "\\?\C:\out\X(0)".
                                        if (!Directory.Exists(strLocal))
                                        {
                                            Directory.CreateDirectory(strLocal);
                                        }
                                        else
                                        {
                                            string strNew = strLocal;
                                            int folderNameAppender = 0;
                                            while (Directory.Exists(strLocal))
                                            {
                                                strLocal = strNew + "(" + folderNameAppender.ToString() + ")";
                                                folderNameAppender++;
                                            }
                                            Directory.CreateDirectory(strLocal);
                                        }
                                        strDirName = strLocal;
                                    }
                                    catch (Exception ex1)
                                    {
                                        // The third attempt treats the path as UNC. Any \\?\ and
                                        // leading backslashes are removed and \\?\UNC\ is
                                        // prepended, so "\\server\share\x" becomes
                                        // "\\?\UNC\server\share\x". If this also throws, the outer
                                        // catch returns "".
                                        WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace+"\n______________________________________\n\n\n");
                                        string strMessage = ex1.Message;
                                        string strLocal = "";
                                        if (strDownload.Contains(@"\\?\"))
                                        {
                                            strDownload = strDownload.Replace(@"\\?\", "");
                                            strDownload = strDownload.TrimStart(new char[] { '\\' });
                                            strLocal = @"\\?\UNC\" + strDownload;
                                        }
                                        else
                                        {
                                            strDownload = strDownload.TrimStart(new char[] { '\\' });
                                            strLocal = @"\\?\UNC\" + strDownload;
                                        }
                                        foreach (var item in Path.GetInvalidPathChars())
                                        {
                                            if (strLocal.Contains(item))
                                            {
                                                strLocal = strLocal.Replace(item, '_');
                                            }
                                        }
                                        if (!Directory.Exists(strLocal))
                                        {
                                            Directory.CreateDirectory(strLocal);
                                        }
                                        else
                                        {
                                            string strNew = strLocal;
                                            int folderNameAppender = 0;
                                            while (Directory.Exists(strLocal))
                                            {
                                                strLocal = strNew + "(" + folderNameAppender.ToString() + ")";
                                                folderNameAppender++;
                                            }
                                            Directory.CreateDirectory(strLocal);
                                        }
                                        strDirName = strLocal;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The existing folder is reused exactly as passed in.
                            strDirName = strDownload;
                        }
                    }
                }
                else
                {
                    // Without m_BoolEmptyFolder a folder is created even for a zero count. Unlike
                    // the branch above, the last segment is not filtered for invalid file-name
                    // characters.
                    if (!Directory.Exists(strDownload))
                    {
                        try
                        {
                            // As above, this loop removes dots that end any segment, repeating
                            // until no ".\" remains.
                            while (strDownload.Contains(".\\"))
                            {
                                strDownload = strDownload.Replace(".\\", "\\");
                            }
                            strDownload = strDownload.TrimEnd('.');
                            foreach (var item in Path.GetInvalidPathChars())
                            {
                                if (strDownload.Contains(item))
                                {
                                    strDownload = strDownload.Replace(item, '_');
                                }
                            }
                            if (!Directory.Exists(strDownload))
                            {
                                Directory.CreateDirectory(strDownload);
                            }
                            else
                            {
                                // The numbering works as above: the first free "name(n)", counting
                                // from 0, is created.
                                string strNew = strDownload;
                                int folderNameAppender = 0;
                                while (Directory.Exists(strDownload))
                                {
                                    strDownload = strNew + "(" + folderNameAppender.ToString() + ")";
                                    folderNameAppender++;
                                }
                                Directory.CreateDirectory(strDownload);
                            }
                            strDirName = strDownload;
                        }
                        catch (Exception cex)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + cex.Message + "\n" + cex.StackTrace+"\n______________________________________\n\n\n");
                            if (cex.Message.Equals("Illegal characters in path."))
                            {
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + cex.Message + "\n______________________________________\n");
                                }
                            }
                            else
                            {
                                // This is the same extended-length retry as the other branch,
                                // skipped when the prefix is already present.
                                try
                                {
                                    string strLocal = "";
                                    string removePrefix = @"\\?\";
                                    if (strDownload.Contains(removePrefix))
                                    {
                                        strLocal = strDownload;
                                    }
                                    else
                                    {
                                        strLocal = removePrefix + strDownload;
                                    }
                                    foreach (var item in Path.GetInvalidPathChars())
                                    {
                                        if (strLocal.Contains(item))
                                        {
                                            strLocal = strLocal.Replace(item, '_');
                                        }
                                    }
                                    if (!Directory.Exists(strLocal))
                                    {
                                        Directory.CreateDirectory(strLocal);
                                    }
                                    else
                                    {
                                        string strNew = strLocal;
                                        int folderNameAppender = 0;
                                        while (Directory.Exists(strLocal))
                                        {
                                            strLocal = strNew + "(" + folderNameAppender.ToString() + ")";
                                            folderNameAppender++;
                                        }
                                        Directory.CreateDirectory(strLocal);
                                    }
                                    strDirName = strLocal;
                                }
                                catch (Exception cex1)
                                {
                                    // This is the same UNC retry as the other branch. A further
                                    // failure falls to the outer catch and yields "".
                                    WriteLog(DateTime.Now.ToString() + "___" + cex1.Message + "\n" + cex1.StackTrace+"\n______________________________________\n\n\n");
                                    string strMessage = cex1.Message;
                                    string strLocal = "";
                                    if (strDownload.Contains(@"\\?\"))
                                    {
                                        strDownload = strDownload.Replace(@"\\?\", "");
                                        strDownload = strDownload.TrimStart(new char[] { '\\' });
                                        strLocal = @"\\?\UNC\" + strDownload;
                                    }
                                    else
                                    {
                                        strDownload = strDownload.TrimStart(new char[] { '\\' });
                                        strLocal = @"\\?\UNC\" + strDownload;
                                    }
                                    foreach (var item in Path.GetInvalidPathChars())
                                    {
                                        if (strLocal.Contains(item))
                                        {
                                            strLocal = strLocal.Replace(item, '_');
                                        }
                                    }
                                    if (!Directory.Exists(strLocal))
                                    {
                                        Directory.CreateDirectory(strLocal);
                                    }
                                    else
                                    {
                                        string strNew = strLocal;
                                        int folderNameAppender = 0;
                                        while (Directory.Exists(strLocal))
                                        {
                                            strLocal = strNew + "(" + folderNameAppender.ToString() + ")";
                                            folderNameAppender++;
                                        }
                                        Directory.CreateDirectory(strLocal);
                                    }
                                    strDirName = strLocal;
                                }
                            }
                        }
                    }
                    else
                    {
                        strDirName = strDownload;
                    }
                }
            }
            catch (Exception)
            {
            }
            // The returned path is either an existing folder, a newly created folder (possibly
            // with a suffix or prefix), or "".
            return strDirName;
        }
        /// <summary>
        /// Fun To Find Checked Node
        /// </summary>
        /// <param name="checked_nodes"></param>
        /// <param name="nodes"></param>
        private void FindCheckedNodes(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            // The walk is depth-first, so a checked parent is added before its checked
            // descendants. Children of unchecked nodes are still searched. The list is appended
            // to, never cleared.
            foreach (TreeNode node in nodes)
            {
                if (node.Checked) checked_nodes.Add(node);
                if (node.Nodes.Count > 0)
                    FindCheckedNodes(checked_nodes, node.Nodes);
            }
        }
        /// <summary>
        /// Fun To Find Other Checked Node
        /// </summary>
        /// <param name="checked_nodes"></param>
        /// <param name="nodes"></param>
        private void FindCheckedNodesOthers(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // StateImageIndex 1 adds the node but descends only when the node's tag Type is
                // "MBOX Folder". Index 2 adds the node and always descends. Any other index adds
                // nothing but still searches the children.
                if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
                {
                    if (node.StateImageIndex == 1)
                    {
                        checked_nodes.Add(node);
                        // The cast requires every node with index 1 to carry a FolderIdGetSet tag.
                        // A different tag throws, and with no catch here the exception reaches the
                        // caller.
                        if (((FolderIdGetSet)node.Tag).Type == "MBOX Folder")
                        {
                            if (node.Nodes.Count > 0)
                                FindCheckedNodesOthers(checked_nodes, node.Nodes);
                        }
                    }
                    else
                    {
                        checked_nodes.Add(node);
                        if (node.Nodes.Count > 0)
                            FindCheckedNodesOthers(checked_nodes, node.Nodes);
                    }
                }
                else
                {
                    if (node.Nodes.Count > 0)
                        FindCheckedNodesOthers(checked_nodes, node.Nodes);
                }
            }
        }
        /// <summary>
        /// Fun To Validate License
        /// </summary>
        /// <param name="strRoot"></param>
        /// <returns></returns>
        bool funToValidateLicense(string strRoot, string strName)
        {
            // The result stays false on any exception. For example, a missing registry value makes
            // GetValue return null, and ToString on null throws before any check runs.
            bool bTrue = false;
            try
            {
                // This is a fast path: a root already in the in-memory list is accepted without
                // reading or writing the registry, and without counting it again.
                if (!CForLaunchUp.m_UsedFiles.Contains(strRoot))
                {
                    // Both lists are cleared and reloaded so the limit check counts what the
                    // registry currently holds, not only what earlier calls in this process
                    // cached.
                    CForLaunchUp.m_UsedFiles.Clear();
                    CForLaunchUp.m_UsedFilesNames.Clear();
                    // Each stored value is encrypted twice. The whole string is decrypted first,
                    // then split on '_', and each piece is decrypted again, matching the write
                    // path below.
                    string strv11 = m_LMkey.GetValue("v11").ToString();
                    strv11 = AesOperation.Decrypt(strv11, funToIV(), funToAESKEY());
                    string strv12 = m_LMkey.GetValue("v12").ToString();
                    strv12 = AesOperation.Decrypt(strv12, funToIV(), funToAESKEY());
                    string strv14 = m_LMkey.GetValue("v14").ToString();
                    strv14 = AesOperation.Decrypt(strv14, funToIV(), funToAESKEY());
                    // An empty decrypted value means no stored entries. Skipping the split avoids
                    // adding one empty string, which would count toward the limit.
                    if (!strv11.Equals(""))
                    {
                        List<string> li = strv11.Split('_').ToList();
                        if (li.Count > 0)
                        {
                            foreach (string item in li)
                            {
                                var str = AesOperation.Decrypt(item, funToIV(), funToAESKEY());
                                CForLaunchUp.m_UsedFiles.Add(str);
                            }
                        }
                    }
                    if (!strv14.Equals(""))
                    {
                        // v14 holds display names, appended alongside v11's roots so that
                        // positions in the two lists correspond.
                        List<string> li = strv14.Split('_').ToList();
                        if (li.Count > 0)
                        {
                            foreach (string item in li)
                            {
                                var str = AesOperation.Decrypt(item, funToIV(), funToAESKEY());
                                CForLaunchUp.m_UsedFilesNames.Add(str);
                            }
                        }
                    }
                    // m_nTotalFile caps the number of distinct roots. With a cap of 5 and 4
                    // stored, a new root is accepted and brings the count to 5. A sixth new root
                    // is rejected, while the five known roots still pass through the fast path.
                    if (CForLaunchUp.m_UsedFiles.Count < CForLaunchUp.m_nTotalFile)
                    {
                        // The root and its name are appended together, so both lists grow by one
                        // and their order stays aligned.
                        CForLaunchUp.m_UsedFiles.Add(strRoot);
                        CForLaunchUp.m_UsedFilesNames.Add(strName);
                        string strKeyValue = "";
                        // The value is rebuilt in the reverse order of the read: each entry is
                        // encrypted, the results are joined with '_', and the joined string is
                        // encrypted as a whole.
                        foreach (var item in CForLaunchUp.m_UsedFiles)
                        {
                            var strSubItem = item;
                            strSubItem = AesOperation.Encrypt(strSubItem, funToIV(), funToAESKEY());
                            if (strKeyValue == "")
                            {
                                strKeyValue = strSubItem;
                            }
                            else
                            {
                                strKeyValue = strKeyValue + "_" + strSubItem;
                            }
                        }
                        strKeyValue = AesOperation.Encrypt(strKeyValue, funToIV(), funToAESKEY());
                        // The same value is written to both m_LMkey and m_CUkey, though only
                        // m_LMkey is read back in this method.
                        m_LMkey.SetValue("v11", strKeyValue);
                        m_CUkey.SetValue("v11", strKeyValue);
                        string strKeyValueName = "";
                        foreach (var item in CForLaunchUp.m_UsedFilesNames)
                        {
                            // Each name is encrypted in its own try. A name that fails is logged
                            // and left out of v14, so v14 can end up shorter than v11.
                            try
                            {
                                var strSubItem = item;
                                strSubItem = AesOperation.Encrypt(strSubItem, funToIV(), funToAESKEY());
                                if (strKeyValueName == "")
                                {
                                    strKeyValueName = strSubItem;
                                }
                                else
                                {
                                    strKeyValueName = strKeyValueName + "_" + strSubItem;
                                }
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace+"\n______________________________________\n\n\n");
                            }
                        }
                        strKeyValueName = AesOperation.Encrypt(strKeyValueName, funToIV(), funToAESKEY());
                        m_LMkey.SetValue("v14", strKeyValueName);
                        m_CUkey.SetValue("v14", strKeyValueName);
                        bTrue = true;
                    }
                    else
                    {
                        // The limit case is logged before false is returned. The root is not added
                        // to the lists or the registry.
                        WriteLog(DateTime.Now.ToString() + "___License Limit Exceeded"+"\n\n______________________________________\n\n\n");
                        m_PS = null;
                        if (m_BoolLogReport)
                        {
                            WriteLogOuter(DateTime.Now.ToString() + "___License Limit Exceeded\n______________________________________\n");
                        }
                        bTrue = false;
                    }
                }
                else
                {
                    // A known root is accepted again with no limit check and no registry write.
                    bTrue = true;
                }
            }
            catch (Exception)
            {
            }
            return bTrue;
        }
        /// <summary>
        /// Fun To Validate License In Free Version
        /// </summary>
        /// <param name="strRoot"></param>
        /// <returns></returns>
        bool funToValidateLicenseFree(string strRoot, string strName)
        {
            // false is returned only when an exception is swallowed. Every path that completes
            // returns true.
            bool bTrue = false;
            try
            {
                // This uses the same cache pattern as funToValidateLicense, but with separate
                // lists for this variant.
                if (!CForLaunchUp.m_UsedFilesFree.Contains(strRoot))
                {
                    CForLaunchUp.m_UsedFilesFree.Clear();
                    CForLaunchUp.m_UsedFilesNameFree.Clear();
                    // The subkey is opened writable under HKLM. If it is not found there, the
                    // WOW6432Node path is tried. If both return null, key.GetValue throws and the
                    // method returns false.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", true);
                    if (key == null)
                    {
                        key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", true);
                    }
                    // v5 holds roots and v6 holds names, both encrypted twice as in v11 and v14.
                    string strv5 = key.GetValue("v5").ToString();
                    string strv6 = key.GetValue("v6").ToString();
                    strv5 = AesOperation.Decrypt(strv5, funToIV(), funToAESKEY());
                    strv6 = AesOperation.Decrypt(strv6, funToIV(), funToAESKEY());

                    // An empty value is skipped so that no empty entry is added to the list.
                    if (!strv5.Equals(""))
                    {
                        List<string> li = strv5.Split('_').ToList();
                        if (li.Count > 0)
                        {
                            foreach (string item in li)
                            {
                                var str = AesOperation.Decrypt(item, funToIV(), funToAESKEY());
                                CForLaunchUp.m_UsedFilesFree.Add(str);
                            }
                        }
                    }
                    if (!strv6.Equals(""))
                    {
                        List<string> li = strv6.Split('_').ToList();
                        if (li.Count > 0)
                        {
                            foreach (string item in li)
                            {
                                var str = AesOperation.Decrypt(item, funToIV(), funToAESKEY());
                                CForLaunchUp.m_UsedFilesNameFree.Add(str);
                            }
                        }
                    }
                    // There is no count limit here. Every new root is appended and the method
                    // returns true, so the stored list only grows.
                    CForLaunchUp.m_UsedFilesFree.Add(strRoot);
                    CForLaunchUp.m_UsedFilesNameFree.Add(strName);
                    string strKeyValue = "";
                    foreach (var item in CForLaunchUp.m_UsedFilesFree)
                    {
                        var strSubItem = item;
                        strSubItem = AesOperation.Encrypt(strSubItem, funToIV(), funToAESKEY());
                        if (strKeyValue == "")
                        {
                            strKeyValue = strSubItem;
                        }
                        else
                        {
                            strKeyValue = strKeyValue + "_" + strSubItem;
                        }
                    }
                    strKeyValue = AesOperation.Encrypt(strKeyValue, funToIV(), funToAESKEY());
                    // Only this one key is written, unlike the paired write to two keys in
                    // funToValidateLicense.
                    key.SetValue("v5", strKeyValue);
                    // The accumulator is reset before building v6. Without the reset, the
                    // encrypted name string would be appended to the roots value.
                    strKeyValue = "";
                    foreach (var item in CForLaunchUp.m_UsedFilesNameFree)
                    {
                        var strSubItem = item;
                        strSubItem = AesOperation.Encrypt(strSubItem, funToIV(), funToAESKEY());
                        if (strKeyValue == "")
                        {
                            strKeyValue = strSubItem;
                        }
                        else
                        {
                            strKeyValue = strKeyValue + "_" + strSubItem;
                        }
                    }
                    strKeyValue = AesOperation.Encrypt(strKeyValue, funToIV(), funToAESKEY());
                    // v6 is written in the same double-encrypted, '_'-joined form that the read
                    // above expects.
                    key.SetValue("v6", strKeyValue);
                    // true is set only after both registry values are written. A failure in either
                    // write leaves the method returning false.
                    bTrue = true;
                }
                else
                {
                    bTrue = true;
                }
            }
            catch (Exception)
            {
            }
            return bTrue;
        }
    }
}
