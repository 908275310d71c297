/*
 * Walks a PST/OST folder tree through Aspose.Email's PersonalStorage depth-first, making one
 * output directory per folder and saving each message's named attachments into it, with an
 * optional extension filter. RecursePST handles one folder: it builds the directory path, creates
 * the directory in up to three path forms, extracts attachments while updating the progress bar
 * and label through Invoke, and then recurses into each subfolder, using FolderNameToPathSegment
 * for the new path segment. The recursive calls share m_PS, the open store. When a folder's
 * messages cannot be read, m_PS is reopened from the file, and callers re-find their remaining
 * subfolders in the new store. The m_bool flag stops the walk between messages and between
 * subfolders.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static System.IO.Path;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Processes folder fI into the directory named by strfull, then each of its subfolders.
        /// The path argument is the storage file, used only to reopen m_PS in the recovery branch.
        /// The results are directories, saved attachments, log entries and UI updates. Any
        /// exception that escapes to the final catch is logged, and the method returns before the
        /// subfolder walk, so the whole subtree of that folder is skipped.
        /// </summary>
        public void RecursePST(FolderInfo fI, string strfull, string path)
        {
            // Splitting on backslashes and joining again trims the spaces around every segment.
            // For example, "D:\Out \ Inbox " becomes "D:\Out\Inbox".
            string[] strFolderName = strfull.Split('\\');
            MessageInfo msg = null;

            string strPath = "";

            try
            {
                // Segments are joined back in order with single backslashes, and empty inner
                // segments are kept as they are.
                foreach (string items1 in strFolderName)
                {
                    // An empty strPath marks the first segment, so no backslash goes before it.
                    // The test is also true after leading empty segments, so leading backslashes
                    // are lost: "\\server\share" splits into "", "", "server", "share" and comes
                    // back as "server\share".
                    if (strPath.Equals(""))
                    {
                        strPath = items1.Trim();
                    }
                    else
                    {
                        strPath = strPath + "\\" + items1.Trim();
                    }

                }
                // The label shows the path relative to the output root by removing m_MainPath plus
                // a backslash. For example, "D:\Out\Inbox\Sub" with m_MainPath "D:\Out" shows
                // "Inbox\Sub". Invoke runs the setter on the thread that owns the control, so this
                // works when RecursePST runs on another thread.
                labelMigratingFolder.Invoke(new Action(() => labelMigratingFolder.Text = strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", "")));
                // The tooltip repeats the same relative text. The call goes through
                // labelMigratingFolder.Invoke, so toolTip1 is also updated on that label's thread.
                labelMigratingFolder.Invoke(new Action(() => toolTip1.SetToolTip(labelMigratingFolder, strPath.Replace(Kernel_Email_Converter.m_MainPath + "\\", ""))));
                // After this line strPath is the form returned by funToMakeDirAcceptable. It is
                // also the prefix the subfolder walk appends to, so every child path starts from
                // it.
                strPath = funToMakeDirAcceptable(strPath);



                // Value is set to 0 before Maximum drops to 0, so Value stays inside
                // Minimum..Maximum at each step. A ProgressBar rejects a Value outside that range.
                // Maximum is raised to this folder's item count further down.
                progressBar1.Invoke(new Action(() => progressBar1.Value = 0));
                // iProcessing is cleared together with the bar at the start of every folder.
                iProcessing = 0;
                progressBar1.Invoke(new Action(() => progressBar1.Maximum = 0));

                // Inner try for the folder's own items. Its catch is where an unreadable folder
                // causes the store to be reopened. Other failures that end up there are only
                // logged, and the subfolder walk still runs afterwards.
                try
                {
                    MessageInfoCollection mic = null;

                    // GetContents is called only when the folder reports content, so mic stays
                    // null for an empty folder and iTotal ends at 0.
                    if (fI.ContentCount > 0)
                    {
                        mic = fI.GetContents();

                    }
                    int iTotal = 0;
                    // A null and an empty collection both count as zero items, so the directory
                    // rule and the message loop see the same count.
                    if (mic == null || mic.Count == 0)
                    {
                        iTotal = 0;
                    }
                    else
                    {
                        iTotal = mic.Count;
                    }
                    // strDirectory receives the directory actually used for saving. Once a
                    // long-path prefix is added, it can differ from strDirectoryName.
                    string strDirectory = "";
                    string strDirectoryName = "";
                    strDirectoryName = strPath;
                    strDirectoryName = funToMakeDirAcceptable(strDirectoryName);
                    // With m_BoolEmptyFolder set, a directory is made only for folders that hold
                    // at least one item, so empty folders leave nothing on disk. Without it, every
                    // visited folder gets a directory.
                    if (ExtractAttachments.m_BoolEmptyFolder)
                    {

                        // iTotal counts messages, not attachments, so a folder whose messages
                        // carry no attachments still gets a directory here.
                        if (iTotal > 0)
                        {
                            // An existing directory is used as found, without the dot and
                            // character clean-up that runs before a new one is created.
                            if (!Directory.Exists(strDirectoryName))
                            {
                                try
                                {
                                    // The loop repeats until no dot stands before a backslash,
                                    // because one pass can leave another: "a..\b" becomes "a.\b"
                                    // and then "a\b". With the TrimEnd below, this strips trailing
                                    // dots from every segment, so "D:\Out\Inbox.\Sub." becomes
                                    // "D:\Out\Inbox\Sub".
                                    while (strDirectoryName.Contains(".\\"))
                                    {
                                        strDirectoryName = strDirectoryName.Replace(".\\", "\\");
                                    }
                                    // TrimEnd removes dots at the very end, which the loop cannot
                                    // reach because no backslash follows them.
                                    strDirectoryName = strDirectoryName.TrimEnd('.');

                                    // Characters from GetInvalidPathChars become underscores
                                    // before CreateDirectory sees them. Backslashes and the drive
                                    // colon are not in that set, so they are kept.
                                    foreach (char c in System.IO.Path.GetInvalidPathChars())
                                    {
                                        if (strDirectoryName.Contains(c))
                                        {
                                            // Replace swaps every occurrence at once. The Contains
                                            // test only avoids building a new string when the
                                            // character is absent.
                                            strDirectoryName = strDirectoryName.Replace(c, '_');
                                        }
                                    }
                                    // CreateDirectory also creates any missing parent directories.
                                    // It does nothing when the directory already exists.
                                    Directory.CreateDirectory(strDirectoryName);
                                    // strDirectory takes the cleaned name that was actually
                                    // created. It is the prefix for every attachment saved from
                                    // this folder.
                                    strDirectory = strDirectoryName;

                                }
                                catch (Exception ex)
                                {
                                    // The failure goes to WriteLog with its stack trace. When
                                    // m_BoolLogReport is set, it also goes to WriteLogOuter
                                    // without the stack trace. Every catch in this method logs in
                                    // this pair.
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                    // When the message is exactly "Illegal characters in path.",
                                    // neither prefixed form is tried and strDirectory stays empty.
                                    // Any other failure, such as a path too long for the plain
                                    // form, moves on to the "\\?\" form.
                                    if (!ex.Message.Equals("Illegal characters in path."))
                                    {
                                        try
                                        {
                                            string strdir = "";
                                            // The "\\?\" prefix makes Windows take the path
                                            // literally and lifts the usual path length limit.
                                            string strConst = @"\\?\";
                                            if (strDirectoryName.Contains(strConst))
                                            {
                                                // A name that already contains the prefix is tried
                                                // unchanged, so a retry never doubles it.
                                                strdir = strDirectoryName;
                                            }
                                            else
                                            {
                                                strdir = strConst + strDirectoryName;
                                            }
                                            // The character clean-up runs again on the prefixed
                                            // string before the second attempt.
                                            foreach (char c in System.IO.Path.GetInvalidPathChars())
                                            {
                                                if (strdir.Contains(c))
                                                {
                                                    strdir = strdir.Replace(c, '_');
                                                }
                                            }

                                            Directory.CreateDirectory(strdir);
                                            // From here on, attachments for this folder are
                                            // written under the prefixed form.
                                            strDirectory = strdir;

                                        }
                                        catch (Exception ex2)
                                        {
                                            // The second failure is logged, and the last form
                                            // treats the path as a network share.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport) {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n"); }

                                            string strDir = "";
                                            // Any "\\?\" is removed and the leading backslashes
                                            // are trimmed, then "\\?\UNC\" is prepended, which is
                                            // the extended form of a share path. For example,
                                            // "\\server\share\Inbox" becomes
                                            // "\\?\UNC\server\share\Inbox".
                                            if (strDirectoryName.Contains(@"\\?\"))
                                            {
                                                strDirectoryName = strDirectoryName.Replace(@"\\?\", "");
                                                strDirectoryName = strDirectoryName.TrimStart('\\');
                                                strDir = @"\\?\UNC\" + strDirectoryName;
                                            }
                                            else
                                            {
                                                // The leading backslashes are trimmed so a share
                                                // path's own "\\" is not repeated after "UNC\".
                                                strDirectoryName = strDirectoryName.TrimStart('\\');
                                                strDir = @"\\?\UNC\" + strDirectoryName;
                                            }
                                            foreach (char c in System.IO.Path.GetInvalidPathChars())
                                            {
                                                if (strDir.Contains(c))
                                                {
                                                    strDir = strDir.Replace(c, '_');
                                                }
                                            }

                                            // No catch guards this last attempt. A failure here
                                            // leaves the nested handlers and reaches the catch of
                                            // the inner try, which logs it. The folder's messages
                                            // are then skipped, but its subfolders are still
                                            // walked.
                                            Directory.CreateDirectory(strDir);
                                            strDirectory = strDir;

                                        }

                                    }

                                }
                            }
                            else
                            {
                                // The directory already exists under its existing name, so it is
                                // used directly.
                                strDirectory = strDirectoryName;
                            }
                        }



                    }
                    else
                    {
                        // Without the empty-folder option, the directory is created here before
                        // any item is looked at, even when iTotal is 0.
                        if (!Directory.Exists(strDirectoryName))
                        {
                            try
                            {
                                // The same dot collapsing as above applies, so directories created
                                // in either branch get the same name for the same folder.
                                while (strDirectoryName.Contains(".\\"))
                                {
                                    strDirectoryName = strDirectoryName.Replace(".\\", "\\");
                                }
                                strDirectoryName = strDirectoryName.TrimEnd('.');

                                foreach (char c in System.IO.Path.GetInvalidPathChars())
                                {
                                    if (strDirectoryName.Contains(c))
                                    {
                                        strDirectoryName = strDirectoryName.Replace(c, '_');
                                    }
                                }
                                Directory.CreateDirectory(strDirectoryName);
                                strDirectory = strDirectoryName;

                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                }
                                // The message-text test gives the same outcome as in the other
                                // branch: an invalid-character failure stops the chain and leaves
                                // strDirectory empty.
                                if (!ex.Message.Equals("Illegal characters in path."))
                                {
                                    try
                                    {
                                        string strdir = "";
                                        string strConst = @"\\?\";
                                        if (strDirectoryName.Contains(strConst))
                                        {
                                            strdir = strDirectoryName;
                                        }
                                        else
                                        {
                                            strdir = strConst + strDirectoryName;
                                        }
                                        foreach (char c in System.IO.Path.GetInvalidPathChars())
                                        {
                                            if (strdir.Contains(c))
                                            {
                                                strdir = strdir.Replace(c, '_');
                                            }
                                        }

                                        // The second attempt with the long-path prefix has the
                                        // same rules as in the item-count branch.
                                        Directory.CreateDirectory(strdir);
                                        strDirectory = strdir;

                                    }
                                    catch (Exception ex2)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                        }

                                        string strDir = "";
                                        if (strDirectoryName.Contains(@"\\?\"))
                                        {
                                            strDirectoryName = strDirectoryName.Replace(@"\\?\", "");
                                            strDirectoryName = strDirectoryName.TrimStart('\\');
                                            strDir = @"\\?\UNC\" + strDirectoryName;
                                        }
                                        else
                                        {
                                            strDirectoryName = strDirectoryName.TrimStart('\\');
                                            strDir = @"\\?\UNC\" + strDirectoryName;
                                        }
                                        foreach (char c in System.IO.Path.GetInvalidPathChars())
                                        {
                                            if (strDir.Contains(c))
                                            {
                                                strDir = strDir.Replace(c, '_');
                                            }
                                        }

                                        // If this throws, the attachment loop for this folder
                                        // never starts, because the exception goes straight to the
                                        // catch of the inner try.
                                        Directory.CreateDirectory(strDir);
                                        strDirectory = strDir;

                                    }

                                }
                            }
                        }
                            else
                            {
                            strDirectory = strDirectoryName;
                            }

                    }

                    
                        

                    // Maximum is set to the item count before any Value, so every Value k1 (0 to
                    // iTotal-1) stays in range. With 5 items the bar runs 0 to 4 of 5 while the
                    // label reads "1 of 5" through "5 of 5".
                    progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));
                    if (iTotal > 0)
                    {
                        for (int k1 = 0; k1 < iTotal; k1++)
                        {
                            // m_bool is read before each message, so a stop request ends this
                            // folder after the current message. The subfolder loop checks it again
                            // and returns, which ends the whole walk.
                            if (m_bool)
                            {
                                break;
                            }
                            // UI errors are swallowed, so a progress update that cannot be shown
                            // does not stop extraction.
                            try
                            {
                            // The lambdas capture k1, and a for loop shares that variable across
                            // iterations. Invoke runs them synchronously, so they read the current
                            // k1 before it advances.
                            progressBar1.Invoke(new Action(() => progressBar1.Value = k1));
                            label1.Invoke(new Action(() => label1.Text = "Extracting item No.- " + (k1 + 1).ToString() + " of " + iTotal.ToString()));
                            }
                            catch (Exception) { }



                            // iTotal came from mic.Count, so k1 is always a valid index into mic.
                            MessageInfo mi = mic[k1];
                            msg = mi;

                            MapiAttachmentCollection MapiAttachments = null;
                            // If either call throws, the message is logged and skipped. The when
                            // filter leaves an exception whose message is exactly "Could not read
                            // messages in folder" uncaught here. That exception ends this loop and
                            // reaches the catch of the inner try, which reopens the store and
                            // starts the folder again from its first message.
                            try
                            {
                                m_PS.ExtractMessage(msg);
                                // Attachments are read through the store from the MessageInfo. The
                                // collection is used only when both calls have returned.
                                MapiAttachments = m_PS.ExtractAttachments(mi);
                            }
                            catch (Exception exMsg) when (!exMsg.Message.Equals("Could not read messages in folder"))
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exMsg.Message + "\n" + exMsg.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + exMsg.Message + "\n______________________________________\n");
                                }
                                // continue moves on to the next message, and none of this
                                // message's attachments are saved.
                                continue;
                            }
                            // Messages with no attachments are passed over without a log entry.
                            if (MapiAttachments.Count != 0)
                            {

                                foreach (MapiAttachment MapiAt in MapiAttachments)
                                {


                                    
                                        // Attachments without a long file name are skipped and not
                                        // logged. The name is needed both for the extension test
                                        // and for the saved file name.
                                        if (!string.IsNullOrEmpty(MapiAt.LongFileName)) 
                                        {
                                            // m_BoolFilter turns the extension filter on.
                                            // m_BoolInclude chooses whether m_ExtFilter lists the
                                            // extensions to keep or the ones to drop.
                                            if (ExtractAttachments.m_BoolFilter)
                                            {
                                                if (ExtractAttachments.m_BoolInclude)
                                                {
                                                    bool fal = false;
                                                    // The whole list is scanned even after a match, and
                                                    // any matching entry sets the flag.
                                                    foreach (string str21 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        // GetExtension returns the extension with its dot,
                                                        // and the comparison ignores case. So ".pdf" matches
                                                        // "report.PDF" but "pdf" does not, and a name
                                                        // without an extension gives "", which matches only
                                                        // an empty entry.
                                                        if (GetExtension(MapiAt.LongFileName).Equals(str21, StringComparison.CurrentCultureIgnoreCase))
                                                            fal = true;
                                                    }
                                                    // In include mode the attachment is saved only when
                                                    // some entry matched.
                                                    if (fal)
                                                    {
                                                        try
                                                        {
                                                            string strName = MapiAt.LongFileName;
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (strName.Contains(c))
                                                                    strName = strName.Replace(c, '_');
                                                            }
                                                        // Attachments whose BinaryData is null are logged by
                                                        // name and not saved.
                                                        if (MapiAt.BinaryData != null)
                                                        { 
                                                            // The full target path, the source label "OST/PST"
                                                            // and the attachment are passed to
                                                            // FunToSaveAttachmentUnique.
                                                            FunToSaveAttachmentUnique(strDirectory + "\\" + strName, "OST/PST", MapiAt);
                                                        }
                                                        else
                                                        {
                                                            // The log names the sanitized file name, not the
                                                            // original LongFileName.
                                                            WriteLog(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // A failure while saving one attachment is logged,
                                                        // and the loop goes on to the next attachment of the
                                                        // same message.
                                                        WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                                }
                                                else
                                                {
                                                    // Exclude mode starts from "save", and any matching
                                                    // extension clears it. With m_ExtFilter {".exe",
                                                    // ".bat"}, "setup.EXE" is dropped and "notes.txt" is
                                                    // saved.
                                                    bool fal = true;
                                                    foreach (string str21 in ExtractAttachments.m_ExtFilter)
                                                    {
                                                        if (GetExtension(MapiAt.LongFileName).Equals(str21, StringComparison.CurrentCultureIgnoreCase))
                                                            fal = false;
                                                    }
                                                    if (fal)
                                                    {
                                                        try
                                                        {
                                                            string strName = MapiAt.LongFileName;
                                                            // The name is sanitized the same way as in include
                                                            // mode, so a given attachment gets the same file
                                                            // name in either mode.
                                                            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                            {
                                                                if (strName.Contains(c))
                                                                    strName = strName.Replace(c, '_');
                                                            }
                                                        if (MapiAt.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(strDirectory + "\\" + strName, "OST/PST", MapiAt);
                                                        }
                                                        else
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                                }
                                            }
                                            else
                                            {
                                            // Without the filter, every attachment that has a long
                                            // file name is saved.
                                            try
                                            {
                                                string strName = MapiAt.LongFileName;
                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                {
                                                    if (strName.Contains(c))
                                                        strName = strName.Replace(c, '_');
                                                }
                                                if (MapiAt.BinaryData != null)
                                                {
                                                    // The target is strDirectory and the sanitized name
                                                    // joined by one backslash.
                                                    FunToSaveAttachmentUnique(strDirectory + "\\" + strName, "OST/PST", MapiAt);
                                                }
                                                else
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                    if (m_BoolLogReport)
                                                    {
                                                        WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n");
                                                    }
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                // This catch also covers the name clean-up, so one
                                                // bad attachment cannot end the message loop.
                                                WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                                                }
                                            }
                                    }
                                        }

                                }
                            }


                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catch logs every failure of the folder's own work, to WriteLog only.
                    // Any failure other than an unreadable folder ends work on this folder's
                    // messages, and execution then continues with the subfolder walk.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n__\n\n\n");
                    // Recovery for a folder whose messages could not be read: the store is
                    // disposed and opened again from path, the folder is looked up in it by
                    // EntryIdString, and its messages are read by entry ID strings instead of
                    // MessageInfo objects.
                    if (ex.Message.Equals("Could not read messages in folder"))
                    {
                        // The old store is disposed only when it is not null, before it is
                        // replaced.
                        if (m_PS != null)
                        {
                            m_PS.Dispose();

                        }
                        else
                        {
                            m_PS = null;
                        }
                        // The new PersonalStorage replaces the shared m_PS. The caller's psWalk
                        // still holds the old store, so the caller looks up its remaining
                        // subfolders again by entry ID.
                        m_PS = PersonalStorage.FromFile(path, false);

                        FolderInfo fik = null;
                        // fI is replaced by the folder from the new store, so the HasSubFolders
                        // check and GetSubFolders call after the catch work on the reopened store.
                        m_PS.TryToGetFolderById(fI.EntryIdString, out fik);
                        fI = fik;



                        // FindMessages returns the entry IDs of the folder's messages. Their count
                        // sets iTotal, and a null or empty result means no items.
                        IList<string> strList = m_PS.FindMessages(fik.EntryIdString);
                        int iTotal = 0;
                        if (strList == null || strList.Count == 0)
                        {
                            iTotal = 0;
                        }
                        else
                        {
                            iTotal = strList.Count;
                        }
                        // Directory handling repeats the first pass on the same strPath. A
                        // directory the first pass already made is found by Directory.Exists and
                        // reused.
                        string strDirectory = "";
                        string strDirectoryName = "";
                        strDirectoryName = strPath;
                        strDirectoryName = funToMakeDirAcceptable(strDirectoryName);
                        // The empty-folder rule now uses the count from FindMessages, so a folder
                        // whose ID list comes back empty gets no directory while the option is on.
                        if (ExtractAttachments.m_BoolEmptyFolder)
                        {

                            if (iTotal > 0)
                            {
                                if (!Directory.Exists(strDirectoryName))
                                {
                                    try
                                    {
                                        // Dot collapsing and trimming give the same name the first
                                        // pass would have produced for this folder.
                                        while (strDirectoryName.Contains(".\\"))
                                        {
                                            strDirectoryName = strDirectoryName.Replace(".\\", "\\");
                                        }
                                        strDirectoryName = strDirectoryName.TrimEnd('.');

                                        foreach (char c in System.IO.Path.GetInvalidPathChars())
                                        {
                                            if (strDirectoryName.Contains(c))
                                            {
                                                strDirectoryName = strDirectoryName.Replace(c, '_');
                                            }
                                        }
                                        Directory.CreateDirectory(strDirectoryName);
                                        strDirectory = strDirectoryName;

                                    }
                                    catch (Exception ex2)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                        }
                                        if (!ex2.Message.Equals("Illegal characters in path."))
                                        {
                                            try
                                            {
                                                string strdir = "";
                                                string strConst = @"\\?\";
                                                if (strDirectoryName.Contains(strConst))
                                                {
                                                    strdir = strDirectoryName;
                                                }
                                                else
                                                {
                                                    strdir = strConst + strDirectoryName;
                                                }
                                                foreach (char c in System.IO.Path.GetInvalidPathChars())
                                                {
                                                    if (strdir.Contains(c))
                                                    {
                                                        strdir = strdir.Replace(c, '_');
                                                    }
                                                }

                                                // The long-path retry here works as in the first
                                                // pass, but it runs inside the catch of the inner
                                                // try.
                                                Directory.CreateDirectory(strdir);
                                                strDirectory = strdir;

                                            }
                                            catch (Exception exd)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + exd.Message + "\n" + exd.StackTrace + "\n______________________________________\n\n\n");
                                                if (m_BoolLogReport)
                                                {
                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + exd.Message + "\n______________________________________\n");
                                                }

                                                string strDir = "";
                                                if (strDirectoryName.Contains(@"\\?\"))
                                                {
                                                    strDirectoryName = strDirectoryName.Replace(@"\\?\", "");
                                                    strDirectoryName = strDirectoryName.TrimStart('\\');
                                                    strDir = @"\\?\UNC\" + strDirectoryName;
                                                }
                                                else
                                                {
                                                    strDirectoryName = strDirectoryName.TrimStart('\\');
                                                    strDir = @"\\?\UNC\" + strDirectoryName;
                                                }
                                                foreach (char c in System.IO.Path.GetInvalidPathChars())
                                                {
                                                    if (strDir.Contains(c))
                                                    {
                                                        strDir = strDir.Replace(c, '_');
                                                    }
                                                }

                                                // Unlike the first pass, an exception here is thrown
                                                // from inside a catch block. It reaches the final
                                                // catch, which returns before the subfolder walk.
                                                Directory.CreateDirectory(strDir);
                                                strDirectory = strDir;

                                            }

                                        }

                                    }
                                }
                                else
                                {
                                    strDirectory = strDirectoryName;
                                }
                            }



                        }
                        else
                        {
                            if (!Directory.Exists(strDirectoryName))
                            {
                                try
                                {
                                    while (strDirectoryName.Contains(".\\"))
                                    {
                                        strDirectoryName = strDirectoryName.Replace(".\\", "\\");
                                    }
                                    strDirectoryName = strDirectoryName.TrimEnd('.');

                                    foreach (char c in System.IO.Path.GetInvalidPathChars())
                                    {
                                        if (strDirectoryName.Contains(c))
                                        {
                                            strDirectoryName = strDirectoryName.Replace(c, '_');
                                        }
                                    }
                                    // Without the empty-folder option, the reopened folder also
                                    // gets its directory before any item is read.
                                    Directory.CreateDirectory(strDirectoryName);
                                    strDirectory = strDirectoryName;

                                }
                                catch (Exception ex2)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n______________________________________\n");
                                    }
                                    if (!ex2.Message.Equals("Illegal characters in path."))
                                    {
                                        try
                                        {
                                            string strdir = "";
                                            string strConst = @"\\?\";
                                            if (strDirectoryName.Contains(strConst))
                                            {
                                                strdir = strDirectoryName;
                                            }
                                            else
                                            {
                                                strdir = strConst + strDirectoryName;
                                            }
                                            foreach (char c in System.IO.Path.GetInvalidPathChars())
                                            {
                                                if (strdir.Contains(c))
                                                {
                                                    strdir = strdir.Replace(c, '_');
                                                }
                                            }

                                            Directory.CreateDirectory(strdir);
                                            strDirectory = strdir;

                                        }
                                        catch (Exception exd)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + exd.Message + "\n" + exd.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + exd.Message + "\n______________________________________\n");
                                            }

                                            string strDir = "";
                                            if (strDirectoryName.Contains(@"\\?\"))
                                            {
                                                strDirectoryName = strDirectoryName.Replace(@"\\?\", "");
                                                strDirectoryName = strDirectoryName.TrimStart('\\');
                                                strDir = @"\\?\UNC\" + strDirectoryName;
                                            }
                                            else
                                            {
                                                strDirectoryName = strDirectoryName.TrimStart('\\');
                                                strDir = @"\\?\UNC\" + strDirectoryName;
                                            }
                                            foreach (char c in System.IO.Path.GetInvalidPathChars())
                                            {
                                                if (strDir.Contains(c))
                                                {
                                                    strDir = strDir.Replace(c, '_');
                                                }
                                            }

                                            // A failure of this last form also skips every
                                            // subfolder of this folder, because no handler between
                                            // here and the method's final catch takes it.
                                            Directory.CreateDirectory(strDir);
                                            strDirectory = strDir;

                                        }

                                    }

                                }
                            }
                            else
                            {
                                strDirectory = strDirectoryName;
                            }

                        }
                        // Maximum now follows the number of entry IDs found in the reopened store.
                        progressBar1.Invoke(new Action(() => progressBar1.Maximum = iTotal));
                        if (iTotal > 0)
                        {
                            for (int k1 = 0; k1 < iTotal; k1++)
                            {


                                // The stop flag ends the retry loop in the same way.
                                if (m_bool)
                                {
                                    break;
                                }
                                try
                                {
                                    // Progress restarts from zero for the retry, and the label
                                    // counts entry IDs.
                                    progressBar1.Invoke(new Action(() => progressBar1.Value = k1));
                                    label1.Invoke(new Action(() => label1.Text = "Extracting item No.- " + (k1 + 1).ToString() + " of " + iTotal.ToString()));
                                }
                                catch (Exception) { }

                                MapiAttachmentCollection MapiAttachments = null;
                                // This catch has no filter, so even "Could not read messages in
                                // folder" is logged and the message skipped. The store is
                                // therefore reopened at most once per call.
                                try
                                {
                                    // Both calls address the message by its entry ID string, using
                                    // the reopened m_PS.
                                    m_PS.ExtractMessage(strList[k1]);
                                    MapiAttachments = m_PS.ExtractAttachments(strList[k1]);
                                }
                                catch (Exception exMsg)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exMsg.Message + "\n" + exMsg.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + exMsg.Message + "\n______________________________________\n");
                                    }
                                    continue;
                                }
                                // Each attachment below is filtered, renamed and saved into
                                // strDirectory, as in the first pass.
                                if (MapiAttachments.Count != 0)
                                {

                                    foreach (MapiAttachment MapiAt in MapiAttachments)
                                    {


                                       
                                            // Attachment handling from here on matches the first
                                            // pass step for step. A change to the filter or naming
                                            // rules has to be made in both loops to keep them
                                            // consistent.
                                            if (!string.IsNullOrEmpty(MapiAt.LongFileName)) 
                                            {
                                                if (ExtractAttachments.m_BoolFilter)
                                                {
                                                    if (ExtractAttachments.m_BoolInclude)
                                                    {
                                                        bool fal = false;
                                                        foreach (string str21 in ExtractAttachments.m_ExtFilter)
                                                        {
                                                            // The extension comparison includes the dot and
                                                            // ignores case, as in the first pass.
                                                            if (GetExtension(MapiAt.LongFileName).Equals(str21, StringComparison.CurrentCultureIgnoreCase))
                                                                fal = true;
                                                        }
                                                        if (fal)
                                                        {
                                                            try
                                                            {
                                                                string strName = MapiAt.LongFileName;
                                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                                {
                                                                    if (strName.Contains(c))
                                                                        strName = strName.Replace(c, '_');
                                                                }
                                                            if (MapiAt.BinaryData != null)
                                                            {
                                                                // The path is formed the same way in both passes, so
                                                                // a given attachment targets the same file name in
                                                                // either one.
                                                                FunToSaveAttachmentUnique(strDirectory + "\\" + strName, "OST/PST", MapiAt);
                                                            }
                                                            else
                                                            {
                                                                WriteLog(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception e)
                                                            {
                                                                WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                                                                }
                                                            }
                                                    }
                                                    }
                                                    else
                                                    {
                                                        bool fal = true;
                                                        foreach (string str21 in ExtractAttachments.m_ExtFilter)
                                                        {
                                                            // Any match drops the attachment in exclude mode.
                                                            if (GetExtension(MapiAt.LongFileName).Equals(str21, StringComparison.CurrentCultureIgnoreCase))
                                                                fal = false;
                                                        }
                                                        if (fal)
                                                        {
                                                            try
                                                            {
                                                                string strName = MapiAt.LongFileName;
                                                                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                                {
                                                                    if (strName.Contains(c))
                                                                        strName = strName.Replace(c, '_');
                                                                }
                                                            if (MapiAt.BinaryData != null)
                                                            {
                                                                FunToSaveAttachmentUnique(strDirectory + "\\" + strName, "OST/PST", MapiAt);
                                                            }
                                                            else
                                                            {
                                                                WriteLog(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n");
                                                                }
                                                            }
                                                        }
                                                        catch (Exception e)
                                                            {
                                                                WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                                                                if (m_BoolLogReport)
                                                                {
                                                                    WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                                                                }
                                                            }
                                                    }
                                                    }
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        // The long file name is the only source of the saved
                                                        // name, after invalid characters are replaced.
                                                        string strName = MapiAt.LongFileName;
                                                        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                                                        {
                                                            if (strName.Contains(c))
                                                                strName = strName.Replace(c, '_');
                                                        }
                                                        if (MapiAt.BinaryData != null)
                                                        {
                                                            FunToSaveAttachmentUnique(strDirectory + "\\" + strName, "OST/PST", MapiAt);
                                                        }
                                                        else
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                            {
                                                                WriteLogOuter(DateTime.Now.ToString() + "___    \n" + strName + "   can't be saved due to null data.\n______________________________________\n");
                                                            }
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // Per-attachment failures in the retry are logged
                                                        // and end neither the message nor the folder.
                                                        WriteLog(DateTime.Now.ToString() + "___" + e.Message + "\n" + e.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                        {
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + e.Message + "\n______________________________________\n");
                                                        }
                                                    }
                                                }
                                            }
                                       

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                // Reached when setting up the folder fails or when the recovery branch throws. The
                // three message patterns and every other exception are logged the same way, and
                // both paths return here, so no subfolder of fI is visited.
                if (ex1.Message.Contains("is not supported by now") || ex1.Message == "Unable to read beyond the end of the stream." || ex1.Message.Contains("Invalid"))
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                    {
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                    }
                    return;
                }
                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n______________________________________\n");
                }
                return;
            }

            // Subfolders are walked only when the folder's work did not reach the final catch. fI
            // may be the folder from the reopened store.
            if (fI.HasSubFolders)
            {
                // psWalk holds the store that GetSubFolders enumerates from, so a change to m_PS
                // during a child's call can be detected.
                var psWalk = m_PS;
                foreach (FolderInfo fiSub in fI.GetSubFolders())
                {
                    // A stop request returns before the next subfolder, so no deeper call starts
                    // once m_bool is set.
                    if (m_bool) { return; }
                    // After a subfolder's recovery reopened m_PS, the rest are found again in it.
                    var fiNext = fiSub;
                    // When m_PS is unchanged the lookup is skipped and fiSub is used. An out
                    // argument is always written, so a failed lookup would leave fiNext
                    // overwritten, and the line below resets it to fiSub.
                    if (m_PS != psWalk && !m_PS.TryToGetFolderById(fiSub.EntryIdString, out fiNext))
                    {
                        fiNext = fiSub;
                    }
                    // Each child path is the parent's strPath plus the folder's display name
                    // turned into one segment. For example, "D:\Out\Inbox" and "Notes: A/B" give
                    // "D:\Out\Inbox\Notes A_B".
                    string strPath2 = strPath + "\\" + FolderNameToPathSegment(fiNext.DisplayName);
                    // The walk is depth-first, and each call resets the progress bar and label for
                    // its own folder.
                    RecursePST(fiNext, strPath2, path);
                }
            }
        }

        /// <summary>
        /// Turns a folder display name into a single path segment. Colons are removed before the
        /// invalid-character pass, so "Notes: A/B" becomes "Notes A_B" rather than "Notes_ A_B".
        /// </summary>
        private static string FolderNameToPathSegment(string displayName)
        {
            // A null display name is treated as empty and comes back as an empty string.
            string name = (displayName ?? "").Replace(":", "");
            // Every invalid file-name character becomes an underscore, including backslash and
            // slash, so a display name cannot add extra levels to the path.
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            // A name made only of dots and spaces, such as "." or " .. ", would name the current
            // or parent directory or be removed by the dot clean-up in RecursePST. Its dots
            // therefore become underscores: " .. " gives " __ ". An empty name is left as it is.
            if (name.Length > 0 && name.Trim().Trim('.').Length == 0)
            {
                name = name.Replace('.', '_');
            }
            return name;
        }
    }
}
