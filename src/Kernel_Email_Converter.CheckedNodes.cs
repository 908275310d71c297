/*
 * Builds and queries the converter form's mail-source tree. It splits MBOX text files into
 * Aspose.Email messages, walks TreeView nodes to collect roots or checked nodes by the
 * FolderIdGetSet type in each node's Tag, and totals the on-disk size of the selected items.
 * Several walkers share the form field m_CheckUncheck, which FindCheckedRootNodesFile resets
 * before each findSubCheckedNodeFile search. Outlook folder lists are fetched by writing a request
 * file, running OutlookUsingRedemption.exe and reading back its JSON replies. OLM and PST folders
 * become TreeNodes whose check state follows the select-all button, and every method catches all
 * exceptions from its work.
 */
using Aspose.Slides;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Windows.Forms;
using static RenbeRix.CForLaunchUp;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Picks a separator from the first 512 bytes, then reads the file line by line, buffering
        /// lines and parsing the buffer as one EML message each time a separator line passes the
        /// boundary test. Returns the messages parsed so far; an unreadable file yields an empty
        /// list after a message box.
        /// </summary>
        public List<Aspose.Email.MailMessage> funToReadMBOX(string path)
        {
            List<Aspose.Email.MailMessage> results = new List<Aspose.Email.MailMessage>();
            try
            {

                FileInfo mboxfile = new FileInfo(path);
                using (var r = new BinaryReader(File.OpenRead(path)))
                {

                    // Only the first 512 bytes, or fewer for a short file, are decoded, and the
                    // tests below search anywhere in that text, not just at its start.
                    var startingBytes = r.ReadBytes(512);
                    string startsWith = System.Text.Encoding.UTF8.GetString(startingBytes);
                    string fromstring = "From ";

                    if (startsWith.Contains("From -") || startsWith.Contains("From ") || startsWith.Contains("Return-Path:"))
                    {

                        // From - is tested before From because any text containing From - also
                        // contains From; for a header starting with From - Mon, the narrower From
                        // - is chosen. If none of the three is found, the default From stays.
                        if (startsWith.Contains("From -"))
                        {
                            fromstring = "From -";
                        }
                        else if (startsWith.Contains("From "))
                        {
                            fromstring = "From ";
                        }
                        else if (startsWith.Contains("Return-Path:"))
                        {

                            fromstring = "Return-Path:";
                        }
                    }

                    // Releases the binary reader's handle before the same file is opened again as
                    // text below.
                    r.Dispose();
                    using (var sr = new StreamReader(path))
                    {
                        StringBuilder mailstream = new StringBuilder();
                        string line;
                        // Line history for the boundary test: prevLineFirst is the line just
                        // before the current one, prevLine the one before that and curLine the one
                        // before that; all three are null only while the first line is read.
                        string prevLineFirst = null;
                        string prevLine = null;
                        string curLine = null;
                        while ((line = sr.ReadLine()) != null)
                        {
                            // A line is a separator candidate when it contains fromstring
                            // anywhere; it then must pass funCheck with the three earlier lines,
                            // except on the very first line.
                            if (line.Contains(fromstring))
                            {
                                if ((prevLineFirst == null && prevLine == null && curLine == null) || funCheck(prevLineFirst, prevLine, curLine, line))
                                {
                                    // The buffered lines form one message: they are UTF-8 encoded
                                    // and parsed with TNEF attachments preserved, and a message
                                    // that fails to parse is dropped so the rest of the file still
                                    // loads.
                                    if (mailstream.Length > 0)
                                    {
                                        string strMail = mailstream.ToString();
                                        using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(strMail)))
                                        {
                                            if (stream != null)
                                            {
                                                try
                                                {
                                                    Aspose.Email.EmlLoadOptions opts = new Aspose.Email.EmlLoadOptions();
                                                    opts.PreserveTnefAttachments = true;
                                                    var mailmessage = Aspose.Email.MailMessage.Load(stream, opts);
                                                    if (mailmessage != null)
                                                    {
                                                        results.Add(mailmessage);
                                                    }

                                                }
                                                catch (Exception exx)
                                                {
                                                }
                                            }
                                        };


                                        // The new buffer starts with the separator line, so each
                                        // message text begins with the line that opened it.
                                        mailstream = new StringBuilder();
                                        mailstream.AppendLine(line);
                                    }

                                }
                                else
                                {

                                    // A line that contains the separator text but fails funCheck
                                    // stays inside the current message body.
                                    mailstream.AppendLine(line);
                                }
                            }
                            else
                            {
                                mailstream.AppendLine(line);
                            }

                            // Shifts the history back one slot, oldest first, before the current
                            // line becomes prevLineFirst.
                            curLine = prevLine;
                            prevLine = prevLineFirst;
                            prevLineFirst = line;
                        }

                        // After the last line, the remaining buffer is parsed as the final
                        // message; the buffer is not cleared, so the fallback below still sees
                        // that text.
                        if (mailstream.Length > 0)
                        {
                            string strMail = mailstream.ToString();
                            using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(strMail)))
                            {
                                if (stream != null)
                                {
                                    try
                                    {
                                        Aspose.Email.EmlLoadOptions opts = new Aspose.Email.EmlLoadOptions();
                                        opts.PreserveTnefAttachments = true;
                                        var mailmessage = Aspose.Email.MailMessage.Load(stream, opts);
                                        if (mailmessage != null)
                                        {
                                            results.Add(mailmessage);
                                        }
                                    }

                                    catch (Exception exx)
                                    {

                                    }
                                }
                            };

                        }
                        // Fallback when nothing parsed: for a path with no extension whose last
                        // buffered text contains both To: and From:, that text is parsed as one
                        // message.
                        if (results.Count == 0)
                        {

                            string strMail = mailstream.ToString();
                            if (Path.GetExtension(path) == null || Path.GetExtension(path) == "")
                            {
                                if (strMail.Contains("To:") && strMail.Contains("From:"))
                                {
                                    try
                                    {
                                        using (MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(strMail)))
                                        {
                                            if (ms != null)
                                            {
                                                try
                                                {
                                                    Aspose.Email.EmlLoadOptions opts = new Aspose.Email.EmlLoadOptions();
                                                    opts.PreserveTnefAttachments = true;
                                                    var mailmessage = Aspose.Email.MailMessage.Load(ms, opts);
                                                    if (mailmessage != null)
                                                    {
                                                        results.Add(mailmessage);
                                                    }
                                                }

                                                catch (Exception exx)
                                                {

                                                }
                                            }
                                        };
                                    }
                                    catch (Exception ey)
                                    {
                                        //Error
                                    }
                                }
                            }
                        }
                        sr.Dispose();
                    }
                }
                // Blocks until the finalizer queue has run before the list is returned.
                GC.WaitForPendingFinalizers();
            }

            catch (Exception exx)
            {

                // Null-reference errors are recognised by their English message text and not
                // shown; any other error is shown, and the messages parsed before it are still
                // returned.
                if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return results;

        }

        /// <summary>
        /// Depth-first search under trNode that sets the shared m_CheckUncheck field to true at the
        /// first descendant whose state image index is 1 or 2. The flag is only set here, never
        /// cleared, so the caller must reset it first; once set, each loop level stops at its next
        /// iteration.
        /// </summary>
        public void findSubCheckedNodeFile(TreeNode trNode)
        {
            try
            {
                foreach (TreeNode node in trNode.Nodes)
                {

                    if (m_CheckUncheck)
                        break;

                    // A matching node ends the search on this branch; its own children are not
                    // visited.
                    if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
                    {
                        m_CheckUncheck = true;

                    }
                    else
                    {
                        findSubCheckedNodeFile(node);
                    }
                }
            }
            catch (Exception ex)
            {
                //Error
            }

        }


        /// <summary>
        /// Adds to checked_nodes each node in nodes that has state image index 1 or 2 itself or has
        /// such a descendant at any depth. Nodes are tested in list order and each is added at most
        /// once.
        /// </summary>
        private void FindCheckedRootNodesFile(List<TreeNode> checked_nodes, List<TreeNode> nodes)
        {
            try
            {

                foreach (TreeNode node in nodes)
                {
                    bool newnode = false;
                    if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
                    {
                        newnode = true;
                    }
                    else
                    {
                        // The flag is cleared before every search so a hit under an earlier node
                        // does not mark this one.
                        m_CheckUncheck = false;
                        findSubCheckedNodeFile(node);
                        if (m_CheckUncheck) { newnode = true; }

                    }

                    if (newnode) { checked_nodes.Add(node); }






                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Collects the top-level nodes whose tag Type is exactly Outlook or OST/PST, whatever
        /// their check state. A tag that is not a FolderIdGetSet, or a null tag, ends the loop
        /// through the catch and keeps the nodes already added.
        /// </summary>
        private void FindRootNodesForFile(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            try
            {

                foreach (TreeNode node in nodes)
                {

                    FolderIdGetSet lobject = (FolderIdGetSet)node.Tag;
                    // Only nodes at Level 0 qualify, so passing a child collection adds nothing.
                    if (node.Level == 0)
                    {
                        if (lobject.Type.Equals("Outlook") || lobject.Type.Equals("OST/PST"))
                        {
                            checked_nodes.Add(node);
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Sums, over every descendant of trNode, the funToReturnSize result of each node whose
        /// state image index is 1 or 2. Every child is recursed into whatever its state, so a
        /// selected folder under an unselected one is still counted. The total is an int.
        /// </summary>
        public int findSubCheckedNodeSize(TreeNode trNode)
        {
            int size = 0;
            try
            {
                foreach (TreeNode node in trNode.Nodes)
                {
                    FolderIdGetSet lobject = (FolderIdGetSet)node.Tag;
                    if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
                    {

                        // The node's own files are counted first, then its descendants are added
                        // on top.
                        size += funToReturnSize(lobject.Path, lobject.Type, lobject.files);
                        size += findSubCheckedNodeSize(node);

                    }
                    else
                    {

                        size += findSubCheckedNodeSize(node);
                    }

                }
            }
            catch (Exception ex)
            {
                //Error
            }
            return size;
        }

        /// <summary>
        /// Returns the byte total of the mail files for one tree item, chosen by its type string:
        /// the listed files for single-file types, or the matching files directly in the folder for
        /// folder types. Types not listed here, and a null type, give 0. Inside this method the
        /// parameter Path hides System.IO.Path, so Path means the folder string.
        /// </summary>
        public int funToReturnSize(string Path, string type, string[] files)
        {
            int size = 0;
            try
            {
                // For file types the folder path is ignored and each entry in files is measured; a
                // missing file ends the loop through the catch and keeps the bytes counted so far,
                // and a null array gives 0.
                if (type.Equals("MSG File") || type.Equals("EMLX File") || type.Equals("EML File"))
                {
                    try
                    {
                        foreach (string fpath in files)
                        {
                            FileInfo fInfo = new FileInfo(fpath);
                            // Each length is cast to int before it is added, so every value is
                            // bounded by the int range.
                            size += (int)fInfo.Length;

                        }
                    }
                    catch (Exception exx)
                    {

                    }
                }
                else if (type.Equals("MSG Folder"))
                {
                    try
                    {
                        DirectoryInfo inboxDir1 = new DirectoryInfo(Path);
                        // GetFiles with a pattern and no search option lists only the folder
                        // itself, not its subfolders.
                        foreach (FileInfo f in inboxDir1.GetFiles("*.msg"))
                        {
                            size += (int)f.Length;
                        }
                    }
                    catch (Exception exx)
                    {
                        // On failure the listing is retried with a long-path prefix: a UNC path
                        // such as \\server\share\mail becomes \\?\UNC\server\share\mail, and a
                        // drive path such as C:\mail becomes \\?\C:\mail. A path already starting
                        // with \\?\ is left as is, and an error in the retry goes to the outer
                        // catch.
                        string m_exePath1 = Path;
                        if (m_exePath1.StartsWith(@"\\") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = m_exePath1.TrimStart('\\');
                            m_exePath1 = @"\\?\UNC\" + m_exePath1;
                        }
                        if (m_exePath1.Contains(":") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = @"\\?\" + m_exePath1;
                        }

                        DirectoryInfo inboxDir1 = new DirectoryInfo(m_exePath1);
                        foreach (FileInfo f in inboxDir1.GetFiles("*.msg"))
                        {
                            size += (int)f.Length;
                        }

                    }

                }
                else if (type.Equals("MBOX Folder") || type.Equals("MBOX Root Folder"))
                {
                    // MBOX folders are measured by their .eml and .emlx files, with the same
                    // long-path retry as for MSG folders.
                    try
                    {
                        DirectoryInfo inboxDir1 = new DirectoryInfo(Path);
                        foreach (FileInfo f in inboxDir1.GetFiles("*.eml"))
                        {
                            size += (int)f.Length;
                        }
                        foreach (FileInfo f in inboxDir1.GetFiles("*.emlx"))
                        {
                            size += (int)f.Length;
                        }
                    }
                    catch (Exception exx)
                    {
                        string m_exePath1 = Path;
                        if (m_exePath1.StartsWith(@"\\") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = m_exePath1.TrimStart('\\');
                            m_exePath1 = @"\\?\UNC\" + m_exePath1;
                        }
                        if (m_exePath1.Contains(":") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = @"\\?\" + m_exePath1;
                        }

                        DirectoryInfo inboxDir1 = new DirectoryInfo(m_exePath1);
                        foreach (FileInfo f in inboxDir1.GetFiles("*.eml"))
                        {
                            size += (int)f.Length;
                        }
                        foreach (FileInfo f in inboxDir1.GetFiles("*.emlx"))
                        {
                            size += (int)f.Length;
                        }

                    }
                }
                else if (type.Equals("EMLX Folder"))
                {
                    // EMLX folders count only .emlx files, with the same retry.
                    try
                    {
                        DirectoryInfo inboxDir1 = new DirectoryInfo(Path);
                        foreach (FileInfo f in inboxDir1.GetFiles("*.emlx"))
                        {
                            size += (int)f.Length;
                        }
                    }
                    catch (Exception exx)
                    {
                        string m_exePath1 = Path;
                        if (m_exePath1.StartsWith(@"\\") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = m_exePath1.TrimStart('\\');
                            m_exePath1 = @"\\?\UNC\" + m_exePath1;
                        }
                        if (m_exePath1.Contains(":") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = @"\\?\" + m_exePath1;
                        }

                        DirectoryInfo inboxDir1 = new DirectoryInfo(m_exePath1);
                        foreach (FileInfo f in inboxDir1.GetFiles("*.emlx"))
                        {
                            size += (int)f.Length;
                        }
                    }

                }
                else if (type.Equals("EML Folder"))
                {
                    // EML folders count only .eml files, with the same retry.
                    try
                    {
                        DirectoryInfo inboxDir1 = new DirectoryInfo(Path);
                        foreach (FileInfo f in inboxDir1.GetFiles("*.eml"))
                        {
                            size += (int)f.Length;
                        }
                    }
                    catch (Exception exx)
                    {
                        string m_exePath1 = Path;
                        if (m_exePath1.StartsWith(@"\\") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = m_exePath1.TrimStart('\\');
                            m_exePath1 = @"\\?\UNC\" + m_exePath1;
                        }
                        if (m_exePath1.Contains(":") && !m_exePath1.StartsWith(@"\\?\"))
                        {
                            m_exePath1 = @"\\?\" + m_exePath1;
                        }

                        DirectoryInfo inboxDir1 = new DirectoryInfo(m_exePath1);
                        foreach (FileInfo f in inboxDir1.GetFiles("*.eml"))
                        {
                            size += (int)f.Length;
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                //Error
            }
            return size;
        }


        /// <summary>
        /// Applies the same per-node rule as findSubCheckedNodeSize to a list of root nodes and
        /// sums in a long; each subtree total still comes back from findSubCheckedNodeSize as an
        /// int.
        /// </summary>
        private long FindCheckedRootNodesSize(List<TreeNode> nodes)
        {
            long size = 0;
            try
            {

                foreach (TreeNode node in nodes)
                {
                    FolderIdGetSet lobject = (FolderIdGetSet)node.Tag;
                    if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
                    {
                        size += funToReturnSize(lobject.Path, lobject.Type, lobject.files);
                        size += findSubCheckedNodeSize(node);
                    }
                    else
                    {

                        size += findSubCheckedNodeSize(node);
                    }


                }
            }
            catch (Exception ex)
            {
                //Error
            }
            return size;
        }


        /// <summary>
        /// Collects top-level nodes whose Type is exactly MBOX Root Folder File or MBOX Root
        /// Folder; check state is not consulted.
        /// </summary>
        private void FindRootNodesForMBOX(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            try
            {

                foreach (TreeNode node in nodes)
                {

                    FolderIdGetSet lobject = (FolderIdGetSet)node.Tag;
                    if (node.Level == 0)
                    {
                        if (lobject.Type.Equals("MBOX Root Folder File") || lobject.Type.Equals("MBOX Root Folder"))
                        {
                            checked_nodes.Add(node);
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            };
        }

        /// <summary>
        /// Collects top-level nodes of the EML, EMLX and MSG folder and file types; unlike
        /// FindRootNodesForSize it leaves out the MBOX types.
        /// </summary>
        private void FindRootNodesForSizeSend(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            try
            {

                foreach (TreeNode node in nodes)
                {

                    FolderIdGetSet lobject = (FolderIdGetSet)node.Tag;
                    if (node.Level == 0)
                    {
                        if (lobject.Type.Equals("EML Folder") || lobject.Type.Equals("EMLX Folder") || lobject.Type.Equals("MSG Folder") || lobject.Type.Equals("MSG File") || lobject.Type.Equals("EMLX File") || lobject.Type.Equals("EML File"))
                        {
                            checked_nodes.Add(node);
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            };
        }

        /// <summary>
        /// Collects top-level nodes whose Type is one of the same eight types that funToReturnSize
        /// measures; check state is not consulted.
        /// </summary>
        private void FindRootNodesForSize(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            try
            {

                foreach (TreeNode node in nodes)
                {

                    FolderIdGetSet lobject = (FolderIdGetSet)node.Tag;
                    if (node.Level == 0)
                    {
                        if (lobject.Type.Equals("MBOX Root Folder") || lobject.Type.Equals("MBOX Folder") || lobject.Type.Equals("EML Folder") || lobject.Type.Equals("EMLX Folder") || lobject.Type.Equals("MSG Folder") || lobject.Type.Equals("MSG File") || lobject.Type.Equals("EMLX File") || lobject.Type.Equals("EML File"))
                        {
                            checked_nodes.Add(node);
                        }
                    }

                }
            }
            catch (Exception ex)
            {

            };
        }


        /// <summary>
        /// Collects nodes from the whole tree by two independent tests: Checked true adds the node,
        /// and state image index 1 adds it as well, so a node meeting both is added twice. Children
        /// are searched only under nodes whose state image index is not 1.
        /// </summary>
        private void FindCheckedNodes(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            try
            {

                foreach (TreeNode node in nodes)
                {
                    if (node.Checked)
                    {
                        checked_nodes.Add(node);
                    }

                    if (node.StateImageIndex == 1)
                    {
                        checked_nodes.Add(node);
                    }


                    else
                    {

                        FindCheckedNodes(checked_nodes, node.Nodes);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Walks the whole tree and collects every Checked node whose Type is MBOX File. Each
        /// recursion level has its own catch, so a bad tag stops only the loop at that level and
        /// the parent's loop carries on.
        /// </summary>
        private void FindCheckedNodesMboxFile(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
        {
            try
            {

                foreach (TreeNode node in nodes)
                {
                    if (((FolderIdGetSet)node.Tag).Type == "MBOX File")
                    {
                        if (node.Checked)
                        {
                            checked_nodes.Add(node);
                        }
                    }

                    if (node.Nodes.Count > 0)
                    {

                        FindCheckedNodesMboxFile(checked_nodes, node.Nodes);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Returns true at the first direct child whose tag has HasFolder set but which has no
        /// child nodes in the tree; otherwise, or on any error, false. Deeper levels are not
        /// examined.
        /// </summary>
        public bool funToVerifyNoGrandChild(TreeNode tRoot)
        {
            bool flag = false;
            try
            {

                foreach (TreeNode node in tRoot.Nodes)
                {

                    if (((FolderIdGetSet)node.Tag).HasFolder)
                    {
                        if (node.Nodes == null || node.Nodes.Count == 0)
                        {
                            return true;
                        }
                    }
                }

            }
            catch (Exception exx)
            {

            }
            return flag;
        }

        /// <summary>
        /// Appends one timestamped line to the file at m_logFilePathOutlook, creating its folder
        /// and the file when missing. The format adds a newline after the message and WriteLine
        /// adds another, so an entry such as 09:05:30 - Started is followed by a blank line.
        /// </summary>
        private void Log(string message)
        {
            try
            {
                FileStream fs = null;
                DirectoryInfo dir = null;
                FileInfo logFileInfo = new FileInfo(m_logFilePathOutlook);
                dir = new DirectoryInfo(logFileInfo.DirectoryName);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                if (!logFileInfo.Exists)
                {
                    fs = logFileInfo.Create();
                }
                else
                {
                    fs = new FileStream(m_logFilePathOutlook, FileMode.Append);
                }
                StreamWriter log = new StreamWriter(fs);
                log.WriteLine(string.Format("{0:HH:mm:ss} - {1}{2}", DateTime.Now, message, Environment.NewLine));
                // Closing the writer flushes the text and closes the underlying FileStream.
                log.Close();
            }
            catch (Exception ex)
            {
                if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(ex.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Asks the helper program OutlookUsingRedemption.exe for a list of folder nodes for the
        /// folder given by the store, entry and root ids. The request goes in Outlook_Process.tmp,
        /// the helper reports a status as JSON on standard output, and on SUCCESS the list is read
        /// from Outlook_FolderReturn.tmp. Returns null when any step fails or the status is not
        /// SUCCESS.
        /// </summary>
        public List<SerializableNode> OutlookAddExpandBack(string strStoreID, string strEntryID, string strRootID)
        {
            List<SerializableNode> result = null;
            try
            {
                // Both exchange files live in the Outlook folder under the application base
                // directory.
                string procFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\Outlook", "Outlook_Process.tmp");
                string retFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "\\Outlook", "Outlook_FolderReturn.tmp");
                // The request has eight lines in this order: the command Folder Return, the chosen
                // profile, the store, entry and root ids, two empty lines and the log path.
                string[] txtContents = new string[8] { "Folder Return", m_ChoosedProfile, strStoreID, strEntryID, strRootID, "", "", m_logFilePath };
                File.WriteAllLines(procFile, txtContents);
                // The return file is emptied before the run, so text from an earlier call cannot
                // be read back; if the helper writes nothing, deserializing the empty text throws
                // and the method returns null.
                File.WriteAllText(retFile, "");
                var psi = new ProcessStartInfo
                {
                    FileName = "OutlookUsingRedemption.exe",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };

                try
                {
                    using (var process = Process.Start(psi))
                    {
                        // Standard output is read to its end first, then standard error, then the
                        // exit is awaited.
                        string stdOut = process.StandardOutput.ReadToEnd();
                        string stdErr = process.StandardError.ReadToEnd();

                        process.WaitForExit();

                        // Exit code 0 and the one other listed code are both treated as a
                        // completed run whose output is parsed; any other code shows the standard
                        // error text.
                        if (process.ExitCode == 0 || process.ExitCode == 21508178)
                        {
                            ExeResultJson exeResult = JsonSerializer.Deserialize<ExeResultJson>(stdOut);
                            // A status other than SUCCESS shows the helper's strError text and
                            // leaves the result null.
                            if (exeResult.strStatus != "SUCCESS")
                            {
                                TopMostMessageBox.Show(exeResult.strError, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                
                                    // The return file is parsed as a JSON array of
                                    // SerializableNode only after a SUCCESS status.
                                    result = JsonSerializer.Deserialize<List<SerializableNode>>(File.ReadAllText(retFile));
                                

                            }
                        }
                        else
                        {
                            TopMostMessageBox.Show(stdErr, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }


                    }
                }
                catch (Exception e)
                {
                }
                finally
                {

                }
            }
            catch (Exception exx)
            {

            }
            return result;
        }


        /// <summary>
        /// Pauses 200 ms, then fills in and expands tRoot, inspecting only its first child. Folders
        /// are loaded only for an OLM child with no children of its own under a tRoot that has a
        /// parent: the OLM file is opened, the child's folder is found, its subfolders are added
        /// under the child, and later siblings go to toOLMAddSubFolder. Tree changes go through
        /// treeView1.Invoke so they run on the tree view's thread.
        /// </summary>
        public void ExpandingNode(TreeNode tRoot)
        {
            try
            {
                Thread.Sleep(200);
                TreeNode frstNode = tRoot.FirstNode;
                if (frstNode != null)
                {
                    FolderIdGetSet lobject = (FolderIdGetSet)frstNode.Tag;

                    // For OST/PST, EML and MSG children this method only reads tRoot.Parent and
                    // adds no nodes; they still reach the Expand call below.
                    if (frstNode.FirstNode == null && lobject.Type.Equals("OST/PST"))
                    {
                        TreeNode tnParentNode = tRoot.Parent;

                    }
                    else if (frstNode.FirstNode == null && lobject.Type.Equals("OLM"))
                    {

                        TreeNode tnParentNode = tRoot.Parent;
                        if (tnParentNode != null)
                        {
                            try
                            {

                                // The opened storage is kept in the shared field m_OLM while the
                                // siblings are filled, then disposed and cleared.
                                m_OLM = Aspose.Email.Storage.Olm.OlmStorage.FromFile(lobject.Path);

                                // RootID holds folder names each ending in a backslash; the last
                                // character is cut before splitting, so Inbox\Projects\ gives
                                // Inbox and Projects, resolved with GetFolder for the first name
                                // and GetSubFolder for each later one. An empty RootID throws here
                                // and goes to the catch.
                                string[] lstRootID = lobject.RootID.Substring(0, (lobject.RootID.Length - 1)).Split('\\');

                                Aspose.Email.Storage.Olm.OlmFolder folderInfo = null;
                                foreach (string strRootID in lstRootID)
                                {
                                    if (folderInfo == null)
                                    {
                                        folderInfo = m_OLM.GetFolder(strRootID, true);
                                    }
                                    else
                                    {
                                        folderInfo = folderInfo.GetSubFolder(strRootID, true);
                                    }

                                }

                                List<Aspose.Email.Storage.Olm.OlmFolder> trNodeCol = folderInfo.SubFolders;
                                // The array is sized to the subfolder count; a subfolder whose
                                // node fails to build leaves a null slot because count still
                                // advances in the catch, and toReturnFilledNode drops those slots.
                                TreeNode[] trNode = new TreeNode[trNodeCol.Count];
                                int count = 0;
                                TreeNode[] trGroup;
                                if (trNodeCol.Count > 0)
                                {


                                    foreach (Aspose.Email.Storage.Olm.OlmFolder lf in trNodeCol)
                                    {
                                        try
                                        {
                                            TreeNode tn = new TreeNode(lf.Name);
                                            FolderIdGetSet fget = new FolderIdGetSet();
                                            fget.Name = lf.Name;
                                            fget.Id = lf.Name;
                                            fget.Path = lobject.Path;
                                            fget.StoreId = "";
                                            fget.Type = "OLM";
                                            // The child RootID extends the parent's path with the
                                            // folder name and a trailing backslash, e.g. Inbox\
                                            // plus Projects gives Inbox\Projects\, which matches
                                            // the split above.
                                            fget.RootID = lobject.RootID + lf.Name + "\\";

                                            tn.Tag = fget;
                                            trNode[count] = tn;
                                            count++;

                                        }
                                        catch (Exception exx)
                                        {
                                            try
                                            {
                                                // A failed subfolder is logged through WriteLog and
                                                // shown unless it is a null-reference error; the
                                                // loop then continues with the next subfolder.
                                                WriteLog(DateTime.Now.ToString() + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");

                                                if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                                                {
                                                    TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                }
                                            }
                                            catch (Exception exy)
                                            {

                                            }
                                            count++;
                                            //Error
                                        }
                                    }
                                    trGroup = toReturnFilledNode(trNode);

                                    treeView1.Invoke((Action)(() => frstNode.Nodes.AddRange(trGroup)));
                                }
                                // Every sibling after the first child is handed to
                                // toOLMAddSubFolder with the same open storage before that storage
                                // is disposed.
                                if (frstNode.NextNode != null)
                                {
                                    TreeNode NextNode = frstNode;
                                    while (NextNode.NextNode != null)
                                    {
                                        NextNode = NextNode.NextNode;
                                        toOLMAddSubFolder(NextNode, m_OLM);
                                    }
                                }
                                m_OLM.Dispose();
                                m_OLM = null;

                            }
                            catch (Exception exx)
                            {

                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");
                                }
                                catch (Exception exxw)
                                {

                                }
                                // On failure the shared m_PS field is disposed and cleared, and
                                // the error is logged and shown unless it is a null-reference
                                // error.
                                if (m_PS != null)
                                {
                                    m_PS.Dispose();
                                    m_PS = null;
                                }
                                if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                                {
                                    TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }

                    }
                    else if (frstNode.FirstNode == null && lobject.Type.Equals("EML"))
                    {

                        TreeNode tnParentNode = tRoot.Parent;

                    }
                    else if (frstNode.FirstNode == null && lobject.Type.Equals("MSG"))
                    {

                        TreeNode tnParentNode = tRoot.Parent;

                    }


                    // Expansion happens for every first-child type, including when no nodes were
                    // added.
                    treeView1.Invoke((Action)(() => tRoot.Expand()));


                }


            }
            catch (Exception ex)
            {
                if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(ex.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        /// <summary>
        /// Returns a new array holding the non-null entries of trNodes in order, each given the
        /// check state set by the select-all button: image index 2 there sets state image index 1
        /// and Checked true, any other index sets 0 and false. Returns null on any error, for
        /// example when trNodes itself is null.
        /// </summary>
        public TreeNode[] toReturnFilledNode(TreeNode[] trNodes)
        {
            TreeNode[] trGroup;
            try
            {
                int count = 0;
                List<TreeNode> trList = new List<TreeNode>();
                foreach (TreeNode item in trNodes)
                {
                    TreeNode tn = item;
                    if (tn != null)
                    {
                        if (this.buttonSelectAll.ImageIndex == 2)
                        {
                            tn.StateImageIndex = 1;
                            tn.Checked = true;
                        }
                        else
                        {
                            tn.StateImageIndex = 0;
                            tn.Checked = false;
                        }
                        trList.Add(tn);
                        count++;
                    }

                }
                trGroup = trList.ToArray();
            }
            catch (Exception exx)
            {
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");

                    if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception exy)
                {


                }
                trGroup = null;
            }
            return trGroup;
        }
        /// <summary>
        /// Builds one TreeNode per folder in fc, tagged as OST/PST with the file path str and the
        /// given RootID, and recurses through subfolders so the whole branch is built at once. The
        /// returned array keeps its full length, so a folder that failed to build leaves a null
        /// entry; toReturnFilledNode, as used for the nested levels here, drops them. Returns null
        /// if fc cannot be converted to a list.
        /// </summary>
        public TreeNode[] funPSTToReturnNode(Aspose.Email.Storage.Pst.FolderInfoCollection fc, string str, string RootID)
        {
            try
            {
                List<Aspose.Email.Storage.Pst.FolderInfo> folList = (List<Aspose.Email.Storage.Pst.FolderInfo>)fc;
                TreeNode[] trNode = new TreeNode[folList.Count];
                int count = 0;

                foreach (Aspose.Email.Storage.Pst.FolderInfo fl in folList)
                {
                    try
                    {

                        // The node text is trimmed while Name keeps the display name unchanged.
                        TreeNode tn = new TreeNode(fl.DisplayName.Trim());
                        // The icon from funToReturnImageType is used for both the normal and the
                        // selected image.
                        int type = funToReturnImageType(fl, "pst");
                        tn.ImageIndex = type;
                        tn.SelectedImageIndex = type;
                        FolderIdGetSet fget = new FolderIdGetSet();
                        fget.Name = fl.DisplayName;
                        fget.Id = fl.EntryIdString;
                        fget.Path = str;
                        fget.StoreId = "";
                        fget.Type = "OST/PST";
                        fget.RootID = RootID;
                        tn.Tag = fget;
                        trNode[count] = tn;
                        // The check state is set here and again by toReturnFilledNode on nested
                        // levels, using the same select-all rule.
                        if (this.buttonSelectAll.ImageIndex == 2)
                        {
                            tn.StateImageIndex = 1;
                            tn.Checked = true;

                        }
                        else
                        {
                            tn.StateImageIndex = 0;
                            tn.Checked = false;
                        }
                        if (fl.HasSubFolders)
                        {
                            Aspose.Email.Storage.Pst.FolderInfoCollection fcInner = fl.GetSubFolders();
                            // Nested folders are tagged with the root folder id of the shared m_PS
                            // store rather than the RootID passed in. If m_PS is null, this step
                            // throws after the node is already stored, so the folder keeps its
                            // slot but gets no children.
                            TreeNode[] lstTemp = toReturnFilledNode(funPSTToReturnNode(fcInner, str, m_PS.RootFolder.EntryIdString));
                            tn.Nodes.AddRange(lstTemp);
                        }

                        count++;
                    }
                    catch (Exception exx)
                    {
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");

                            if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                            {
                                TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        catch (Exception exy)
                        {

                        }
                        count++;
                    }
                }
                return trNode;
            }
            catch (Exception exx)
            {
                try
                {

                    if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception exy)
                {

                }
                return null;
            }
        }

        /// <summary>
        /// Same construction as funPSTToReturnNode, but nodes are tagged with Type Outlook PST, and
        /// the recursion stays within this method so every nested node carries that type too.
        /// </summary>
        public TreeNode[] funPstOutlookToReturnNode(Aspose.Email.Storage.Pst.FolderInfoCollection fc, string str, string RootID)
        {
            try
            {
                List<Aspose.Email.Storage.Pst.FolderInfo> folList = (List<Aspose.Email.Storage.Pst.FolderInfo>)fc;
                TreeNode[] trNode = new TreeNode[folList.Count];
                int count = 0;

                foreach (Aspose.Email.Storage.Pst.FolderInfo fl in folList)
                {
                    try
                    {

                        TreeNode tn = new TreeNode(fl.DisplayName.Trim());
                        int type = funToReturnImageType(fl, "pst");
                        tn.ImageIndex = type;
                        tn.SelectedImageIndex = type;
                        FolderIdGetSet fget = new FolderIdGetSet();
                        fget.Name = fl.DisplayName;
                        fget.Id = fl.EntryIdString;
                        fget.Path = str;
                        fget.StoreId = "";
                        fget.Type = "Outlook PST";
                        fget.RootID = RootID;
                        tn.Tag = fget;
                        trNode[count] = tn;
                        if (this.buttonSelectAll.ImageIndex == 2)
                        {
                            tn.StateImageIndex = 1;
                            tn.Checked = true;

                        }
                        else
                        {
                            tn.StateImageIndex = 0;
                            tn.Checked = false;
                        }
                        if (fl.HasSubFolders)
                        {
                            Aspose.Email.Storage.Pst.FolderInfoCollection fcInner = fl.GetSubFolders();
                            // As above, nested nodes take the root folder id of m_PS, so that
                            // field must hold the open store.
                            TreeNode[] lstTemp = toReturnFilledNode(funPstOutlookToReturnNode(fcInner, str, m_PS.RootFolder.EntryIdString));
                            tn.Nodes.AddRange(lstTemp);
                        }

                        count++;
                    }
                    catch (Exception exx)
                    {
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + exx.Message + "\n" + exx.StackTrace + "\n______________________________________\n\n\n");

                            if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                            {
                                TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        catch (Exception exy)
                        {

                        }
                        count++;
                    }
                }
                return trNode;
            }
            catch (Exception exx)
            {
                try
                {

                    if (!exx.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(exx.Message, m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception exy)
                {

                }
                return null;
            }
        }

    }
}
