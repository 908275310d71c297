/*
 * Builds TreeView nodes for a mail-conversion form's folder tree from three sources: folders of an
 * OLM storage, directories and mbox-looking files on disk, and plain directory trees. It also
 * registers dependency DLLs through regsvr32. Each node's Tag carries a FolderIdGetSet whose Type,
 * Path, StoreId and RootID later code reads. toOLMAddSubFolder reads the RootID that
 * funOLMToReturnNode writes, so it can walk back to an OLM folder and expand its node on demand.
 * Errors in one item are logged and that item is skipped, while a failure outside the item loops
 * returns null, so callers must check the result; directory scans stop early when m_ToStoThread is
 * set.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;
using System.Security.Cryptography;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        #region Functions

        #region To OLM

        /// <summary>
        /// Turns a list of OLM folders into one node per folder, in list order. str is stored as
        /// each node's Path, and the folder's own Path goes into RootID, which toOLMAddSubFolder
        /// later splits to find the folder again. The result array has one slot per input folder.
        /// </summary>
        public TreeNode[] funOLMToReturnNode(List<OlmFolder> fc, string str)
        {
            try
            {
                List<OlmFolder> folderlist = fc;
                // Create a new TreeNode array with the same number of elements as the folder array
                TreeNode[] nodeArray = new TreeNode[folderlist.Count];

                int count = 0; // Initialize a counter
                foreach (OlmFolder folder in folderlist)
                {
                    try
                    {
                        // Create a new TreeNode object with the folder name as its text
                        TreeNode nd = new TreeNode(folder.Name);
                        nd.StateImageIndex = 0;
                        // Create a new FolderIdGetSet object and set its properties
                        FolderIdGetSet cd = new FolderIdGetSet();
                        cd.Name = folder.Name;
                        // Id repeats the display name, while RootID below holds the folder's Path,
                        // the value used to walk back to this folder when its children are loaded.
                        cd.Id = folder.Name;
                        cd.Path = str;
                        cd.StoreId = "";
                        cd.Type = "OLM";
                        cd.RootID = folder.Path;

                        nd.Tag = cd;

                        // Add the node to the nodeArray and increment the counter
                        nodeArray[count] = nd;
                        count++;
                    }
                    catch (Exception ex)
                    {
                        // The log write and the dialog sit in their own try, so a failure while
                        // reporting cannot escape the loop.
                        try
                        {
                            // Write the exception message and stack trace to the log file with a timestamp
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                            // Errors whose message is the standard null-reference text are only
                            // logged; every other message also opens a dialog.
                            if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                            {
                                TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception)
                        { }
                        // The counter still advances, so a folder that failed leaves a null slot
                        // at its index, and callers get an array that may contain nulls.
                        count++;
                        continue;
                    }

                }
                return nodeArray; // Return the nodeArray
            }
            catch (Exception ex)
            {
                // Unlike the per-folder catch, this one writes no log. It shows the dialog under
                // the same message rule and returns null; a null fc, for example, fails on Count
                // and returns null without a dialog.
                if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Return null if there is an exception
                return null;
            }
        }

        #endregion

        #region To MBOX file

        /// <summary>
        /// Lists one directory level. Files that look like mbox stores become leaf nodes, and each
        /// subdirectory becomes a node filled by recursing into it. strRoot is passed unchanged to
        /// every level, so all nodes share it.
        /// </summary>
        public TreeNode[] funToReturnFolderNodeMBOX(string str, string strRoot)
        {
            try
            {
                string[] dir = null;

                try
                {
                    // TopDirectoryOnly is used because deeper levels are reached through the
                    // recursion below, not through this search.
                    dir = Directory.GetFiles(str, "*.*", SearchOption.TopDirectoryOnly);
                }
                catch (Exception)
                {
                    try
                    {
                        // On failure the path is retried in extended-length form: "\\server\share"
                        // becomes "\\?\UNC\server\share" and "C:\mail" becomes "\\?\C:\mail".
                        // Paths that already start with "\\?\" are left as they are.
                        if (str.StartsWith("\\\\") && !str.StartsWith("\\\\?\\"))
                        {
                            str = str.TrimStart(new char[] { '\\' });
                            str = @"\\?\UNC\" + str;

                        }

                        // This check runs after the UNC rewrite, which already starts with "\\?\"
                        // and so is not prefixed twice. The rewritten str is also used for
                        // GetDirectories and passed down, so child paths keep the prefix.
                        if (str.Contains(":") && !str.StartsWith("\\\\?\\"))
                        {
                            str = @"\\?\" + str;
                        }

                        // If this retry fails too, dir stays null; the foreach below then throws
                        // and the outer catch returns null.
                        dir = Directory.GetFiles(str, "*.*", SearchOption.TopDirectoryOnly);
                    }
                    catch (Exception)
                    { }
                }
                List<string> msgList = new List<string>();

                foreach (var fi in dir)
                {
                    // The flag is read before each file. Once it is set, the remaining files are
                    // skipped, but subdirectories are still listed below.
                    if (m_ToStoThread)
                    {
                        break;
                    }
                    try
                    {
                        // The extension test uses Contains, so any extension containing msg, ost
                        // or pst, such as ".pst" or ".msg", is excluded. Files with no extension
                        // give an empty string and are tested.
                        if (!Path.GetExtension(fi).ToLower().Contains("msg") && !Path.GetExtension(fi).ToLower().Contains("ost") && !Path.GetExtension(fi).ToLower().Contains("pst"))
                        {
                            MboxLoadOptions mboxLoadOptions = new MboxLoadOptions();
                            mboxLoadOptions.LeaveOpen = false;
                            mboxLoadOptions.PreferredTextEncoding = Encoding.UTF8;
                            // Opening the file with MboxStorageReader is the first check: if
                            // Aspose cannot read it, the exception jumps to the catch and the file
                            // is skipped. The reader is disposed at once, since only whether it
                            // opened matters.
                            MboxStorageReader mboxStorageReader = MboxStorageReader.CreateReader(fi, mboxLoadOptions);
                            mboxStorageReader.Dispose();
                            using (BinaryReader br = new BinaryReader(File.OpenRead(fi)))
                            {
                                // As a second check, up to 512 bytes are decoded as UTF-8 and
                                // searched anywhere in that text, not only at the start, for a
                                // "From " separator or a Return-Path header. A shorter file is
                                // read whole.
                                byte[] someBuffer = br.ReadBytes(512);
                                string someBufferText = System.Text.Encoding.UTF8.GetString(someBuffer);
                                if (someBufferText.Contains("From -") || someBufferText.Contains("From ") || someBufferText.Contains("Return-Path:"))
                                {
                                    msgList.Add(fi);
                                    continue;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures here go only to the console, with no log entry or dialog, so
                        // non-mbox files are skipped silently.
                        Console.WriteLine(ex.Message);
                        continue;
                    }
                }

                // Unlike GetFiles above, this call has no retry, so if it throws, the whole method
                // returns null.
                string[] dir1 = Directory.GetDirectories(str);

                // The array is sized for every accepted mbox file plus every subdirectory, with
                // MBOX nodes filling the front and folders following.
                TreeNode[] trGroup = new TreeNode[dir1.Length + msgList.Count];

                int count = 0;


                // A failed MBOX entry does not advance count, so the next node takes its slot and
                // any unused slots stay null at the end of the array.
                foreach (var fc in msgList)
                {
                    try
                    {
                        // The node text is the last backslash-separated segment, e.g.
                        // "C:\mail\inbox" gives "inbox".
                        string[] arrFolder = fc.Split(new char[] { '\\' });
                        string folderName = arrFolder[arrFolder.Length - 1];
                        TreeNode tnRoot = new TreeNode(folderName);
                        tnRoot.StateImageIndex = 0;

                        tnRoot.ToolTipText = "(MBOX File) ";
                        tnRoot.ImageIndex = 9;
                        tnRoot.SelectedImageIndex = 9;

                        FolderIdGetSet cdr = new FolderIdGetSet();
                        cdr.Name = folderName;
                        cdr.Id = "";
                        cdr.Path = fc;
                        // For file nodes strRoot goes into StoreId, while the folder nodes below
                        // carry it in RootID.
                        cdr.StoreId = strRoot;
                        cdr.Type = "MBOX File";
                        FileInfo fileInfo = new FileInfo(fc);

                        // RootID joins the full path and the byte length with an opening
                        // parenthesis, e.g. a 2048-byte "C:\mail\inbox" gives
                        // "C:\mail\inbox(2048".
                        cdr.RootID = fc + "(" + fileInfo.Length.ToString();

                        tnRoot.Tag = cdr;

                        trGroup[count] = tnRoot;
                        count++;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // Write the exception message and stack trace to the log file with a timestamp
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                            if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                            {
                                TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception)
                        { }
                        continue;
                    }
                }

                foreach (var ft in dir1)
                {
                    try
                    {
                        string[] arrFolder = ft.Split(new char[] { '\\' });
                        string folderName = arrFolder[arrFolder.Length - 1];

                        TreeNode tn = new TreeNode(folderName);

                        tn.StateImageIndex = 0;

                        // Image 10 marks folders, as against 9 for MBOX files.
                        tn.ImageIndex = 10;
                        tn.SelectedImageIndex = 10;

                        FolderIdGetSet cdr = new FolderIdGetSet();
                        cdr.Name = folderName;
                        cdr.Id = "";
                        cdr.Path = ft;
                        cdr.StoreId = "";
                        cdr.Type = "MBOX Folder";
                        cdr.RootID = strRoot;
                        tn.Tag = cdr;

                        // Recurses into each subfolder with the same strRoot, so every nested node
                        // shares the top-level root. A null result from a failed child leaves the
                        // node without children, and null slots are skipped.
                        TreeNode[] trGroup1 = funToReturnFolderNodeMBOX(ft, strRoot);
                        if (trGroup1 != null)
                        {
                            tn.Nodes.AddRange(trGroup1.Where(n => n != null).ToArray());
                        }

                        trGroup[count] = tn;
                        count++;
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // Write the exception message and stack trace to the log file with a timestamp
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                            if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                            {
                                TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception)
                        { }
                        // Here count does advance on failure, so a failed subdirectory leaves a
                        // null in its own slot. The Where filter above removes it when this array
                        // becomes a child list.
                        count++;
                        continue;

                    }
                }
                // The top-level result may still contain null slots, because only child lists are
                // filtered.
                return trGroup;
            }
            catch (Exception ex)
            {
                if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }

        #endregion

        #region Return TreeNode (MAIN) 

        /// <summary>
        /// Builds a node for each given directory path, recursing into each one's subdirectories,
        /// and returns the nodes in input order. strType and rootID are copied unchanged to every
        /// node at every depth. It returns null only if something outside the per-path try fails,
        /// for example when fc is null.
        /// </summary>
        public List<TreeNode> funToReturnFolderNode(string[] fc, string strType, string rootID)
        {
            try
            {
                List<TreeNode> folderlist = new List<TreeNode>();

                int count = 0; // Initialize a counter
                foreach (string t in fc)
                {
                    // When m_ToStoThread is set, the loop stops and the nodes built so far are
                    // returned, both in this call and in each recursive call.
                    if (m_ToStoThread)
                    {
                        break;
                    }
                    try
                    {
                        string[] arrFolder = t.Split(new char[] { '\\' });
                        string folderName = arrFolder[arrFolder.Length - 1];

                        TreeNode tn = new TreeNode(folderName);
                        tn.StateImageIndex = 0;

                        // Both branches set image 10, so strType affects only the Type stored in
                        // the tag.
                        if (strType == "MSG Folder")
                        {
                            tn.ImageIndex = 10;
                            tn.SelectedImageIndex = 10;
                        }
                        else
                        {
                            tn.ImageIndex = 10;
                            tn.SelectedImageIndex = 10;
                        }

                        FolderIdGetSet cd = new FolderIdGetSet();
                        cd.Name = folderName;
                        cd.Id = "";
                        cd.Path = t;
                        cd.StoreId = "";
                        cd.Type = strType;
                        cd.RootID = rootID;

                        tn.Tag = cd;

                        // The node is added before its subdirectories are read, so if
                        // GetDirectories throws, the node stays in the list without children and
                        // the error is logged.
                        folderlist.Add(tn);

                        string[] subfiles = Directory.GetDirectories(t);
                        if (subfiles.Length > 0)
                        {
                            // A null recursive result adds no children; otherwise the child nodes
                            // are attached to tn.
                            List<TreeNode> li = funToReturnFolderNode(subfiles, strType, rootID);

                            if (li != null)
                            {
                                tn.Nodes.AddRange(li.ToArray());
                            }
                        }
                        count++; // Increment the counter
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // Write the exception message and stack trace to the log file with a timestamp
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                            if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                            {
                                TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception)
                        { }

                    }

                };

                return folderlist;
            }
            catch (Exception ex)
            {
                if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                {
                    TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }
        }

        #endregion

        #region To Add Sub Folder (OLM)

        /// <summary>
        /// Loads the direct subfolders of an OLM node on demand. It acts only when the node has no
        /// children yet and its tag Type is "OLM", so calling it again on an expanded node does
        /// nothing. It expects tNode.Tag to be a FolderIdGetSet; any other tag throws, and the
        /// outer catch logs it.
        /// </summary>
        public void toOLMAddSubFolder(TreeNode tNode, OlmStorage olStorage)
        {
            try
            {
                TreeNode nxtNode = tNode;
                FolderIdGetSet irt = (FolderIdGetSet)nxtNode.Tag;
                if (nxtNode.FirstNode == null)
                {
                    if (irt.Type.Equals("OLM"))
                    {
                        try
                        {
                            // The last character of RootID is dropped before splitting on
                            // backslashes, e.g. "Inbox\Projects\" becomes "Inbox\Projects" and
                            // then ["Inbox", "Projects"].
                            string[] str = (irt.RootID.Substring(0, irt.RootID.Length - 1)).Split(new char[] { '\\' });

                            OlmFolder mFolder = null;

                            // The walk starts with GetFolder for the first name, then goes down
                            // with GetSubFolder for each later name, ending at the folder this
                            // node stands for.
                            foreach (string ty in str)
                            {
                                if (mFolder == null)
                                {
                                    mFolder = olStorage.GetFolder(ty, true);
                                }
                                else
                                {
                                    mFolder = mFolder.GetSubFolder(ty, true);
                                }
                            }
                            // Only one level is read here. Grandchildren are loaded when this
                            // method is called for the new child nodes, which start with no
                            // children.
                            List<OlmFolder> al = mFolder.SubFolders;

                            // Create a new TreeNode array with the same number of elements as the folder array
                            TreeNode[] nodeArray = new TreeNode[al.Count];

                            int count = 0; // Initialize a counter
                            foreach (OlmFolder folder in al)
                            {
                                try
                                {
                                    // Create a new TreeNode object with the folder name as its text
                                    TreeNode nd = new TreeNode(folder.Name);
                                    // Create a new FolderIdGetSet object and set its properties
                                    FolderIdGetSet cd = new FolderIdGetSet();
                                    cd.Name = folder.Name;
                                    // Each child keeps its own folder Path as RootID, as the
                                    // top-level nodes do.
                                    cd.Id = folder.Name;
                                    // Every child inherits Path from its parent, so the value set
                                    // by funOLMToReturnNode travels down the whole tree.
                                    cd.Path = irt.Path;
                                    cd.StoreId = "";
                                    cd.Type = "OLM";
                                    cd.RootID = folder.Path;

                                    nd.Tag = cd;

                                    // Add the node to the nodeArray and increment the counter
                                    nodeArray[count] = nd;
                                    count++;
                                }
                                catch (Exception ex)
                                {
                                    try
                                    {
                                        // Write the exception message and stack trace to the log file with a timestamp
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                        if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    { }
                                    // As in funOLMToReturnNode, a failed subfolder leaves a null
                                    // slot in nodeArray, which is passed as is to
                                    // toReturnFilledNode.
                                    count++;
                                    continue;
                                }
                            }

                            TreeNode[] trGroup = toReturnFilledNode(nodeArray);
                            // Invoke runs AddRange on the thread that owns treeView1 and blocks
                            // until it finishes, so this method can run on a worker thread.
                            treeView1.Invoke(new MethodInvoker(delegate
                            {
                                nxtNode.Nodes.AddRange(trGroup);

                            }));
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                // Write the exception message and stack trace to the log file with a timestamp
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                                if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                                {
                                    TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Write the exception message and stack trace to the log file with a timestamp
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                    if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception)
                { }
            }
        }

        #endregion

        #region To Register DLL

        /// <summary>
        /// Registers two DLLs with regsvr32 from a bitness-specific folder under the application
        /// directory. Nothing runs unless a RegisterDependency folder exists and at least one of
        /// x86Dependency or x64Dependency exists too.
        /// </summary>
        public void funToRegisterDependency()
        {
            WaitForm wfm = null;
            try
            {
                string strPath = Application.StartupPath;
                if (Directory.Exists(strPath + "\\RegisterDependency"))
                {
                    if (Directory.Exists(strPath + "\\x86Dependency") || Directory.Exists(strPath + "\\x64Dependency"))
                    {
                        wfm = new WaitForm(12);
                        wfm.Show();
                        // When both folders exist, only the x86 set is registered; the x64 set is
                        // used only when x86Dependency is absent.
                        if (Directory.Exists(strPath + "\\x86Dependency"))
                        {
                            string[] dependencyFile = new string[] { "ProfMan.dll", "Redemption.dll" };
                            foreach (string str in dependencyFile)
                            {
                                string strFile = strPath + "\\x86Dependency\\" + str;

                                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                                Process process = new Process();
                                // Running CMD at background by regsvr32
                                string fileCommand = "REGSVR32 /s \"" + strFile + "\"";

                                // The "runas" verb takes effect only when UseShellExecute is true;
                                // it asks for elevation, and declining it throws, which skips the
                                // remaining files; the catch below then closes the wait form.
                                processStartInfo.UseShellExecute = true;
                                // cmd /c runs the single REGSVR32 command and then exits, and /s
                                // keeps regsvr32 from showing its own result dialogs.
                                processStartInfo.FileName = Environment.ExpandEnvironmentVariables("%SystemRoot%\\System32\\cmd.exe");
                                processStartInfo.Verb = "runas";
                                processStartInfo.Arguments = "/c " + fileCommand;
                                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                process.StartInfo = processStartInfo;
                                process.Start();
                                // WaitForExit blocks this thread until cmd exits, so the two
                                // registrations run in order and the wait form stays up until both
                                // have ended.
                                process.WaitForExit();
                                process.Dispose();
                            }
                        }
                        else if (Directory.Exists(strPath + "\\x64Dependency"))
                        {
                            // Same sequence as the x86 branch, using the 64-bit file names.
                            string[] dependencyFile = new string[] { "ProfMan64.dll", "Redemption64.dll" };
                            foreach (string str in dependencyFile)
                            {
                                string strFile = strPath + "\\x64Dependency\\" + str;

                                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                                Process process = new Process();
                                // Running CMD at background by regsvr32
                                string fileCommand = "REGSVR32 /s \"" + strFile + "\"";

                                processStartInfo.UseShellExecute = true;
                                processStartInfo.FileName = Environment.ExpandEnvironmentVariables("%SystemRoot%\\System32\\cmd.exe");
                                processStartInfo.Verb = "runas";
                                processStartInfo.Arguments = "/c " + fileCommand;
                                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                process.StartInfo = processStartInfo;
                                process.Start();
                                process.WaitForExit();
                                process.Dispose();
                            }
                        }
                        // Reached only when no registration threw; the catch below closes the wait
                        // form and shows the error.
                        wfm.Dispose();
                    }
                }
            }
            catch (Exception e1)
            {
                // wfm is still null if the failure happened before the wait form was created, so
                // it is disposed only when set.
                if (wfm != null)
                {
                    wfm.Dispose();
                }
                // Unlike the other methods here, this error is not logged and has no
                // null-reference filter: every message is shown, with this form as owner.
                MessageBox.Show(this, e1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #endregion
    }
}
