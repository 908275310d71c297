/*
 * Scans folders on disk and turns what it finds into nodes of the form's treeView1, and separately
 * filters a PST folder's messages into dataGridView1. For MBOX sources, funToCollectNodeMBOX
 * recurses through directories and returns a TreeNode subtree; it probes each candidate file with
 * the Aspose MBOX reader and then sniffs the file's first bytes. For EML, EMLX and MSG sources,
 * BuildFilteredTree first builds a FolderNode tree of the folders that hold matching files, and
 * CreateVisualTreeNode converts that tree into TreeNodes. The funToAddNode* entry points check the
 * folder name against existing top-level names through funToEditNodeName, set the root's check
 * state from buttonSelectAll, and add the root through treeView1.Invoke. Every node built here
 * carries a FolderIdGetSet in its Tag holding its name, path, root and a type string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using Aspose.Email.Storage.Mbox;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Recursively builds the subtree for one directory. Child folders come first, then MBOX
        /// files found directly in the folder. It returns null when nothing qualifies anywhere
        /// below, or when any exception escapes, so callers treat failure and emptiness alike. EML
        /// files are not made into nodes; they travel on the folder's FolderIdGetSet.files array
        /// instead.
        /// </summary>
        public TreeNode funToCollectNodeMBOX(string pathRoot, string path)
        {
            try
            {
                // Every later use of path (the listing, the node name split, folderProp.Path and
                // the tooltip) sees the value returned here, or the prefixed form set by the retry
                // below.
                path = funToVerifyLongPath(path);
                List<TreeNode> templist = new List<TreeNode>();
                // If this throws because the directory cannot be listed, the outer catch returns
                // null for this whole folder. A parent calling recursively simply gets null back
                // and skips this child.
                string[] cX = Directory.GetDirectories(path);
                List<TreeNode> listOfDirectory = new List<TreeNode>();
                if (cX.Length != 0)
                {
                    foreach (string dirs in cX)
                    {
                        // Each recursive call has its own try/catch, so a failing subfolder yields
                        // null and is dropped without aborting its siblings.
                        TreeNode trSub = funToCollectNodeMBOX(pathRoot, dirs);
                        if (trSub != null)
                        {
                            // The select-all button's image decides the starting check state.
                            // Image 2 means checked with state image 1; any other image means
                            // unchecked with state image 0. The same rule is repeated for every
                            // node built in this class.
                            if (buttonSelectAll.ImageIndex == 2)
                            {
                                trSub.StateImageIndex = 1;
                                trSub.Checked = true;
                            }
                            else
                            {
                                trSub.StateImageIndex = 0;
                                trSub.Checked = false;
                            }
                            listOfDirectory.Add(trSub);
                        }
                    }
                }
                // The first attempt lists files using the path as given. If it throws, the path is
                // rewritten into the Win32 extended-length form and the listing is tried once
                // more. A UNC path "\\srv\share\x" becomes "\\?\UNC\srv\share\x", and a drive path
                // "C:\mail" becomes "\\?\C:\mail".
                string[] cY = null;
                try
                {
                    cY = Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
                }
                catch (Exception ex)
                {
                    try
                    {
                        // The UNC case is checked first. Once the path carries the "\\?\" prefix,
                        // the drive-letter test below is skipped because of its own StartsWith
                        // check.
                        if (path.StartsWith(@"\\") && !path.StartsWith(@"\\?\"))
                        {
                            // The assignment to path persists, so after a successful retry the
                            // folder node's Path and tooltip show the prefixed form.
                            path = path.TrimStart('\\');
                            path = @"\\?\UNC\" + path;
                        }

                        if (path.Contains(":") && !path.StartsWith(@"\\?\"))
                        {
                            path = @"\\?\" + path;
                        }

                        // If this second attempt also throws, cY stays null. Reading cY.Length
                        // below then raises an exception that the outer catch turns into a null
                        // result for this folder.
                        cY = Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
                    }
                    catch (Exception ex1)
                    {
                    }
                }
                // listOfFile collects paths that passed the MBOX checks and become leaf nodes.
                // listOfFile_EML collects EML paths that are only attached to the folder's
                // properties.
                List<string> listOfFile = new List<string>();
                List<string> listOfFile_EML = new List<string>();

                for (int i = 0; i < cY.Length; i++)
                {
                    string item = funToVerifyLongPath(cY[i]);

                    // The m_ToStoThread flag is polled once per file. When it is set, the
                    // remaining files are skipped, but nodes for the files already accepted are
                    // still built and returned.
                    if (m_ToStoThread)
                    {
                        break;
                    }

                    try
                    {
                        // The extension test uses Contains on the lower-cased extension, not
                        // equality. So ".emlx" counts as EML and lands in listOfFile_EML, while
                        // ".MSG", ".pst" and ".ost" files are passed over entirely. Every other
                        // file, including ".mbox", ".txt" and files with no extension, goes on to
                        // the probe in the else branch.
                        if (Path.GetExtension(item).ToLower().Contains("msg") || Path.GetExtension(item).ToLower().Contains("ost") || Path.GetExtension(item).ToLower().Contains("pst") || Path.GetExtension(item).ToLower().Contains("eml"))
                        {
                            if (Path.GetExtension(item).ToLower().Contains("eml"))
                            {
                                listOfFile_EML.Add(funToVerifyLongPath(item));
                            }
                        }
                        else
                        {
                            // The reader is created and disposed at once. Its only role is as a
                            // gate: if CreateReader throws, the catch below writes the message to
                            // the console and the file is skipped before its header is read.
                            MboxLoadOptions loadOptions = new MboxLoadOptions()
                            {
                                LeaveOpen = false,
                                PreferredTextEncoding = Encoding.Unicode
                            };
                            var loader = MboxStorageReader.CreateReader(item, loadOptions);
                            loader.Dispose();
                            // Opening a second stream after the reader is disposed lets the header
                            // sniff read the file from its first byte.
                            using (BinaryReader b = new BinaryReader(File.OpenRead(item)))
                            {
                                // ReadBytes returns fewer than 512 bytes for short files, and an
                                // empty array for an empty file. An empty file decodes to "" and
                                // fails every text test.
                                byte[] result = b.ReadBytes(512);
                                string AsciiResult = System.Text.Encoding.UTF8.GetString(result);
                                // A file is accepted when its first 512 bytes, decoded as UTF-8,
                                // contain "From " or "Return-Path:". The "From -" test is covered
                                // by "From " already. A "From:" header alone does not match,
                                // because no space follows "From".
                                if (AsciiResult.Contains("From -") || AsciiResult.Contains("From ") || AsciiResult.Contains("Return-Path:"))
                                {
                                    listOfFile.Add(item);
                                }
                                else if (Path.GetExtension(item) == null || Path.GetExtension(item) == "")
                                {
                                    // An extensionless file that has both "To:" and "From:"
                                    // headers is accepted only if Aspose can load it as a single
                                    // message with TNEF attachments preserved. A load failure is
                                    // swallowed, and the file is left out.
                                    if (AsciiResult.Contains("To:") && AsciiResult.Contains("From:"))
                                    {
                                        try
                                        {
                                            EmlLoadOptions emlLoadOptions = new EmlLoadOptions();
                                            emlLoadOptions.PreserveTnefAttachments = true;
                                            MailMessage.Load(item, emlLoadOptions);
                                            listOfFile.Add(item);
                                        }
                                        catch (Exception m)
                                        {
                                        }
                                    }
                                }
                            }
                        }

                    }
                    catch (System.Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }

                // Each accepted file becomes a leaf node whose text is the part after the last
                // backslash. For example, "C:\mail\Inbox" gives "Inbox".
                if (listOfFile.Count > 0)
                {
                    foreach (string items in listOfFile)
                    {
                        try
                        {
                            string[] strSplit1 = items.Split(new char[] { '\\' });
                            string strActItem1 = strSplit1[strSplit1.Length - 1];
                            TreeNode trMain = new TreeNode(strActItem1.Trim());

                            trMain.StateImageIndex = 0;

                            trMain.ImageIndex = 9;
                            trMain.SelectedImageIndex = 9;


                            FolderIdGetSet folderProp = new FolderIdGetSet();
                            folderProp.Name = strActItem1;
                            folderProp.Id = "";
                            folderProp.Path = items;
                            // File nodes put the scan root into StoreId. Folder nodes leave
                            // StoreId empty and put the scan root into RootID instead.
                            folderProp.StoreId = pathRoot;
                            folderProp.Type = "MBOX File";
                            FileInfo file = new FileInfo(items);
                            // RootID joins the full path and the byte length with an opening
                            // parenthesis. For example, "C:\mail\Inbox" of 2048 bytes gives
                            // "C:\mail\Inbox(2048". FileInfo.Length throws if the file has
                            // vanished since it was listed, and that file's node is then skipped
                            // by the catch below.
                            folderProp.RootID = items + "(" + file.Length.ToString();
                            trMain.Tag = folderProp;
                            if (buttonSelectAll.ImageIndex == 2)
                            {
                                trMain.StateImageIndex = 1;
                                trMain.Checked = true;
                            }
                            else
                            {
                                trMain.StateImageIndex = 0;
                                trMain.Checked = false;
                            }

                            // A file node that throws anywhere before this point is logged to the
                            // console and left out, and the remaining files still get nodes.
                            templist.Add(trMain);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
                // Appending the subfolders after the files puts every MBOX file of a folder above
                // its child folders in the tree.
                if (listOfDirectory.Count > 0)
                {
                    templist.AddRange(listOfDirectory);
                }
                // A folder node is produced when it has at least one MBOX file or at least one
                // non-empty subfolder. The else branch below covers folders that hold only EML
                // files.
                if (templist.Count > 0)
                {
                    // The node name is the last backslash-separated segment of path. For a path
                    // ending in a backslash, such as "C:\", the last segment is "", so the node
                    // text is empty.
                    string[] strSplit1 = path.Split(new char[] { '\\' });
                    string strActItem1 = strSplit1[strSplit1.Length - 1];
                    var contributor = new TreeNode(strActItem1.Trim());

                    contributor.StateImageIndex = 0;

                    contributor.ImageIndex = 4;
                    contributor.SelectedImageIndex = 4;

                    FolderIdGetSet folderProp = new FolderIdGetSet();
                    folderProp.Name = strActItem1;
                    folderProp.Id = "";
                    folderProp.Path = path;
                    folderProp.StoreId = "";
                    folderProp.Type = "MBOX Folder";
                    folderProp.RootID = pathRoot;
                    // When there are no EML files, files is left at whatever FolderIdGetSet
                    // initialises it to, and is not set to an empty array.
                    if (listOfFile_EML.Count > 0)
                    {
                        folderProp.files = listOfFile_EML.ToArray();
                    }
                    contributor.Tag = folderProp;

                    // Every folder node, not just the root, gets the cmsRemove context menu and a
                    // tooltip showing the full (possibly prefixed) path.
                    contributor.ContextMenuStrip = cmsRemove;
                    contributor.ToolTipText = "(MBOX Folder) " + path;

                    // Children are attached before the node's own check state is set. The
                    // StateImageIndex given to each child earlier is therefore already in place
                    // when the parent is finished.
                    contributor.Nodes.AddRange(templist.ToArray());
                    if (buttonSelectAll.ImageIndex == 2)
                    {
                        contributor.StateImageIndex = 1;
                        contributor.Checked = true;
                    }
                    else
                    {
                        contributor.StateImageIndex = 0;
                        contributor.Checked = false;
                    }

                    return contributor;
                }
                else
                {
                    // A folder whose only content is EML files still yields a node. It has no
                    // children, and the EML paths are carried on folderProp.files.
                    if (listOfFile_EML.Count > 0)
                    {
                        string[] strSplit1 = path.Split(new char[] { '\\' });
                        string strActItem1 = strSplit1[strSplit1.Length - 1];
                        var contributor = new TreeNode(strActItem1.Trim());

                        contributor.StateImageIndex = 0;

                        contributor.ImageIndex = 4;
                        contributor.SelectedImageIndex = 4;

                        FolderIdGetSet folderProp = new FolderIdGetSet();
                        folderProp.Name = strActItem1;
                        folderProp.Id = "";
                        folderProp.Path = path;
                        folderProp.StoreId = "";
                        folderProp.Type = "MBOX Folder";
                        folderProp.RootID = pathRoot;
                        if (listOfFile_EML.Count > 0)
                        {
                            folderProp.files = listOfFile_EML.ToArray();
                        }
                        contributor.Tag = folderProp;

                        contributor.ContextMenuStrip = cmsRemove;
                        contributor.ToolTipText = "(MBOX Folder) " + path;

                        if (buttonSelectAll.ImageIndex == 2)
                        {
                            contributor.StateImageIndex = 1;
                            contributor.Checked = true;
                        }
                        else
                        {
                            contributor.StateImageIndex = 0;
                            contributor.Checked = false;
                        }

                        return contributor;
                    }
                    // Null tells the caller that this directory contributes nothing. A parent
                    // drops it, and funToAddNodeFilledMBOX shows its "no MBOX" message.
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns strName unchanged when no root node of treeView1 has the same text, ignoring
        /// case. Otherwise it returns the first free name of the form strName(n), trying n from 0
        /// upward, and shows a notice naming path. Any exception is swallowed, and the name reached
        /// so far is returned.
        /// </summary>
        public string funToEditNodeName(string strName, string path)
        {
            string temp = strName;
            try
            {
                // This first pass only decides whether any suffix is needed at all, so a unique
                // name never gets "(0)" appended.
                bool bIsDub = false;
                if (treeView1.Nodes.Count > 0)
                {
                    foreach (TreeNode tn in treeView1.Nodes)
                    {
                        if (tn.Level == 0 && strName.ToUpper() == tn.Text.ToUpper())
                        {
                            bIsDub = true;
                            break;
                        }
                    }
                }

                if (bIsDub)
                {
                    // Suffix search: with roots "Inbox" and "Inbox(0)", the candidate starts as
                    // "Inbox(0)". That clashes, so temp becomes "Inbox(1)" and iter becomes 2. The
                    // next pass finds no clash, the loop breaks, and "Inbox(1)" is returned.
                    bool B_DUP = true;
                    int iter = 1;
                    temp = strName + "(0)";
                    while (B_DUP)
                    {
                        // The loop ends only through the break when a candidate is free. The tree
                        // keeps at least one root while the loop runs, because bIsDub could only
                        // be true with a non-empty tree.
                        if (treeView1.Nodes.Count > 0)
                        {
                            bool btest = false;
                            foreach (TreeNode tn in treeView1.Nodes)
                            {
                                if (tn.Level == 0 && temp.ToUpper() == tn.Text.ToUpper())
                                {
                                    btest = true;

                                    break;
                                }
                            }
                            if (!btest)
                            {
                                break;
                            }
                            else
                            {
                                temp = strName + "(" + iter.ToString() + ")";
                            }
                        }
                        iter += 1;
                    }
                    // The notice is shown only when a rename happened. It is shown after the free
                    // name is found and before the method returns.
                    TopMostMessageBox.Show(path + "\nFile/folder with the same name already exists.\nSo this file/folder display name will be changed.", (CForLaunchUp.m_Universal_Name), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
            }
            return temp;
        }
        /// <summary>
        /// Recursively converts a FolderNode tree into TreeNodes depth-first, keeping the order of
        /// Children. Each node takes its text from Name, its Tag from FolderProp, image 10, and the
        /// select-all check state. If an exception occurs, the node is returned with whatever
        /// children were added before it.
        /// </summary>
        private TreeNode CreateVisualTreeNode(FolderNode dataNode)
        {
            TreeNode vDataNode = new TreeNode(dataNode.Name);
            try
            {
                vDataNode.Tag = dataNode.FolderProp;
                vDataNode.ImageIndex = 10;
                vDataNode.SelectedImageIndex = 10;
                if (buttonSelectAll.ImageIndex == 2)
                {
                    vDataNode.StateImageIndex = 1;
                    vDataNode.Checked = true;
                }
                else
                {
                    vDataNode.StateImageIndex = 0;
                    vDataNode.Checked = false;
                }

                foreach (FolderNode childNode in dataNode.Children)
                {
                    TreeNode vChildNode = CreateVisualTreeNode(childNode);
                    vDataNode.Nodes.Add(vChildNode);
                }

            }
            catch (Exception ex)
            {
            }
            return vDataNode;
        }
        /// <summary>
        /// Returns a FolderNode for currentPath when that folder, or any folder below it, holds
        /// files matching strExt (a search pattern such as "*.eml"). Otherwise it returns null, so
        /// folders without matching content are pruned from the tree. Listing failures are written
        /// through WriteLog rather than thrown, and a folder that cannot be read counts as having
        /// no matching files.
        /// </summary>
        private FolderNode BuildFilteredTree(string strRoot, string currentPath, string strExt)
        {
            try
            {
                // strRoot passes through unchanged to every level and ends up as RootID on every
                // node of the tree.
                currentPath = funToVerifyLongPath(currentPath);
                bool hasMatchingFiles = false;
                List<FolderNode> childNodes = new List<FolderNode>();

                try
                {
                    try
                    {
                        // Only the folder's own files are tested, and Any stops at the first
                        // match. Deeper matches are found through the recursion below.
                        hasMatchingFiles = Directory.GetFiles(currentPath, strExt, SearchOption.TopDirectoryOnly).Any();
                    }
                    catch (Exception ex)
                    {
                        // On failure the path is rewritten into the extended-length form
                        // ("\\srv\share" becomes "\\?\UNC\srv\share", "D:\x" becomes "\\?\D:\x")
                        // and checked again. Only this local copy changes; currentPath keeps its
                        // original form for the node's Name and FullPath.
                        string strPath1 = currentPath;

                        if (strPath1.StartsWith(@"\\") && !strPath1.StartsWith(@"\\?\"))
                        {
                            strPath1 = strPath1.TrimStart('\\');
                            strPath1 = @"\\?\UNC\" + strPath1;
                        }

                        if (strPath1.Contains(":") && !strPath1.StartsWith(@"\\?\"))
                        {
                            strPath1 = @"\\?\" + strPath1;
                        }
                        hasMatchingFiles = Directory.EnumerateFiles(strPath1, strExt, SearchOption.TopDirectoryOnly).Any();
                    }
                }
                catch (Exception ex)
                {
                    // If the retry also throws, hasMatchingFiles stays false. The folder can still
                    // be kept if one of its subfolders qualifies.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                }

                try
                {
                    // If the directory cannot be listed, the catch below logs it and childNodes
                    // stays empty. The folder then survives only if it had matching files of its
                    // own.
                    var directories = Directory.GetDirectories(
                    currentPath,
                    "*",
                    SearchOption.TopDirectoryOnly);

                    foreach (var dir in directories)
                    {
                        try
                        {
                            string strPath = funToVerifyLongPath(dir);
                            FolderNode childNode = BuildFilteredTree(strRoot, strPath, strExt);

                            // A null child means either "nothing matching below" or "scan failed".
                            // Either way, a path not yet in extended-length form is scanned once
                            // more as "\\?\..." and the second result is used. Subtrees with no
                            // matching content are therefore walked twice.
                            if (childNode == null && !strPath.StartsWith(@"\\?\"))
                            {
                                try
                                {
                                    string strPath1 = strPath;

                                    if (strPath1.StartsWith(@"\\") && !strPath1.StartsWith(@"\\?\"))
                                    {
                                        strPath1 = strPath1.TrimStart('\\');
                                        strPath1 = @"\\?\UNC\" + strPath1;
                                    }

                                    if (strPath1.Contains(":") && !strPath1.StartsWith(@"\\?\"))
                                    {
                                        strPath1 = @"\\?\" + strPath1;
                                    }
                                    childNode = BuildFilteredTree(strRoot, strPath1, strExt);
                                }
                                catch (Exception ex2)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                }
                            }

                            // Only qualifying children are kept. The order follows
                            // Directory.GetDirectories.
                            if (childNode != null)
                            {
                                childNodes.Add(childNode);
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                }

                // Include folder if it has matching files or has children
                if (hasMatchingFiles || childNodes.Count > 0)
                {

                    // The type string is picked by exact comparison with the pattern: "*.eml"
                    // gives "EML Folder", "*.emlx" gives "EMLX Folder", and any other pattern,
                    // including "*.msg", gives "MSG Folder".
                    FolderIdGetSet folderProp = new FolderIdGetSet();
                    // Path.GetFileName returns the last segment. For a root such as "C:\" it
                    // returns "", so that node gets an empty name.
                    folderProp.Name = Path.GetFileName(currentPath);
                    folderProp.Id = "";
                    folderProp.Path = currentPath;
                    folderProp.StoreId = "";
                    if (strExt.Equals("*.eml"))
                    {
                        folderProp.Type = "EML Folder";
                    }
                    else if (strExt.Equals("*.emlx"))
                    {
                        folderProp.Type = "EMLX Folder";
                    }
                    else
                    {
                        folderProp.Type = "MSG Folder";
                    }
                    folderProp.RootID = strRoot;

                    return new FolderNode
                    {
                        Name = Path.GetFileName(currentPath),
                        FullPath = currentPath,
                        FolderProp = folderProp,
                        Children = childNodes
                    };
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
            }

            // Null is also reached when an exception escapes the outer try after being logged, so
            // the parent cannot tell failure from emptiness.
            return null; // No matching content
        }
        /// <summary>
        /// Adds one filtered root to treeView1 for an EML, EMLX or MSG folder. A type string
        /// matching none of the three does nothing. If no matching file exists anywhere under
        /// pathRoot, nothing is added and no message is shown. Every exception is swallowed.
        /// </summary>
        public void funToAddNodeFilled(string pathRoot, string path, string type)
        {
            try
            {
                pathRoot = funToVerifyLongPath(pathRoot);
                path = funToVerifyLongPath(path);
                if (type == "EML Folder")
                {
                    string[] strSplit1 = path.Split(new char[] { '\\' });
                    string strActItem1 = strSplit1[strSplit1.Length - 1];
                    // funToEditNodeName runs before the scan. It may show the rename notice even
                    // when the scan later finds nothing to add.
                    string val1 = funToEditNodeName(strActItem1, path);

                    // The scan starts at pathRoot, not at path. path only feeds the name check and
                    // the tooltip, and the root's text comes from the folder name set by
                    // BuildFilteredTree.
                    FolderNode Tree = BuildFilteredTree(pathRoot, pathRoot, "*.eml");
                    if (Tree != null)
                    {
                        TreeNode tRoot = CreateVisualTreeNode(Tree);
                        // The root's image is overridden after conversion. Its descendants keep
                        // image 10 from CreateVisualTreeNode.
                        tRoot.ImageIndex = 2;
                        tRoot.SelectedImageIndex = 2;
                        tRoot.ContextMenuStrip = cmsRemove;
                        tRoot.ToolTipText = "(EML Folder) " + path;
                        // CreateVisualTreeNode already applied the same select-all rule. Setting
                        // it again here keeps the root consistent with the children it was built
                        // with.
                        if (buttonSelectAll.ImageIndex == 2)
                        {
                            tRoot.StateImageIndex = 1;
                            tRoot.Checked = true;
                        }
                        else
                        {
                            tRoot.StateImageIndex = 0;
                            tRoot.Checked = false;
                        }
                        // The subtree is built on the calling thread. Invoke marshals only the
                        // final Add onto the thread that owns treeView1, and waits for it to
                        // finish.
                        treeView1.Invoke(new Action(() => treeView1.Nodes.Add(tRoot)));
                    }

                }
                else if (type == "EMLX Folder")
                {
                    string[] strSplit1 = path.Split(new char[] { '\\' });
                    string strActItem1 = strSplit1[strSplit1.Length - 1];
                    string val1 = funToEditNodeName(strActItem1, path);

                    // Same flow as the EML branch, but matching "*.emlx" and producing nodes typed
                    // "EMLX Folder".
                    FolderNode Tree = BuildFilteredTree(pathRoot, pathRoot, "*.emlx");
                    if (Tree != null)
                    {
                        TreeNode tRoot = CreateVisualTreeNode(Tree);
                        tRoot.ImageIndex = 2;
                        tRoot.SelectedImageIndex = 2;
                        tRoot.ContextMenuStrip = cmsRemove;
                        tRoot.ToolTipText = "(EMLX Folder) " + path;
                        if (buttonSelectAll.ImageIndex == 2)
                        {
                            tRoot.StateImageIndex = 1;
                            tRoot.Checked = true;
                        }
                        else
                        {
                            tRoot.StateImageIndex = 0;
                            tRoot.Checked = false;
                        }
                        treeView1.Invoke(new Action(() => treeView1.Nodes.Add(tRoot)));
                    }

                }
                else if (type == "MSG Folder")
                {
                    string[] strSplit1 = path.Split(new char[] { '\\' });
                    string strActItem1 = strSplit1[strSplit1.Length - 1];
                    string val1 = funToEditNodeName(strActItem1, path);
                    // Same flow as the EML branch, but matching "*.msg". This root uses image 3,
                    // while EML and EMLX roots use image 2.
                    FolderNode Tree = BuildFilteredTree(pathRoot, pathRoot, "*.msg");
                    if (Tree != null)
                    {
                        TreeNode tRoot = CreateVisualTreeNode(Tree);
                        tRoot.ImageIndex = 3;
                        tRoot.SelectedImageIndex = 3;
                        tRoot.ContextMenuStrip = cmsRemove;
                        tRoot.ToolTipText = "(MSG Folder) " + path;
                        if (buttonSelectAll.ImageIndex == 2)
                        {
                            tRoot.StateImageIndex = 1;
                            tRoot.Checked = true;
                        }
                        else
                        {
                            tRoot.StateImageIndex = 0;
                            tRoot.Checked = false;
                        }
                        treeView1.Invoke(new Action(() => treeView1.Nodes.Add(tRoot)));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Adds an EML, EMLX or MSG root whose children come from funToCollectNode. If that list is
        /// empty, a childless root is still added when the folder itself holds matching files;
        /// otherwise an information message is shown. Unlike funToAddNodeFilled, the root's text
        /// and Name are the de-duplicated name from funToEditNodeName.
        /// </summary>
        public void funToAddNodeFilledBack(string pathRoot, string path, string type)
        {
            try
            {
                pathRoot = funToVerifyLongPath(pathRoot);
                path = funToVerifyLongPath(path);
                if (type == "EML Folder")
                {
                    // funToCollectNode is called before the name check, so the rename notice
                    // appears only after the child scan has finished.
                    List<TreeNode> templist = funToCollectNode(pathRoot, path, type);
                    string[] strSplit1 = path.Split(new char[] { '\\' });
                    string strActItem1 = strSplit1[strSplit1.Length - 1];
                    string val1 = funToEditNodeName(strActItem1, path);

                    // templist is dereferenced without a null test. If it is null, the exception
                    // lands in the outer catch and nothing is added.
                    if (templist.Count > 0)
                    {
                        TreeNode trMain = new TreeNode(val1);

                        trMain.StateImageIndex = 0;

                        trMain.ImageIndex = 2;
                        trMain.SelectedImageIndex = 2;

                        FolderIdGetSet folderProp = new FolderIdGetSet();
                        // Name holds the de-duplicated display name, while Path keeps the real
                        // folder path.
                        folderProp.Name = val1;
                        folderProp.Id = "";
                        folderProp.Path = path;
                        folderProp.StoreId = "";
                        folderProp.Type = "EML Folder";
                        folderProp.RootID = pathRoot;
                        trMain.Tag = folderProp;

                        trMain.ContextMenuStrip = cmsRemove;
                        trMain.ToolTipText = "(EML Folder) " + path;

                        // The child nodes are attached as returned. Only the root's check state is
                        // set here.
                        trMain.Nodes.AddRange(templist.ToArray());
                        if (buttonSelectAll.ImageIndex == 2)
                        {
                            trMain.StateImageIndex = 1;
                            trMain.Checked = true;
                        }
                        else
                        {
                            trMain.StateImageIndex = 0;
                            trMain.Checked = false;
                        }

                        treeView1.Invoke(new Action(() => treeView1.Nodes.Add(trMain)));
                    }
                    else
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(path);
                        // DirectoryInfo.GetFiles counts only the folder's own files. If nothing is
                        // found anywhere, the user sees the "no EML's" message and the tree is
                        // left unchanged.
                        int tempcount = dirInfo.GetFiles("*.eml").Length;
                        if (tempcount > 0)
                        {
                            if (tempcount > 0)
                            {
                                TreeNode trMain = new TreeNode(val1);

                                trMain.StateImageIndex = 0;

                                trMain.ImageIndex = 2;
                                trMain.SelectedImageIndex = 2;

                                FolderIdGetSet folderProp = new FolderIdGetSet();
                                folderProp.Name = val1;
                                folderProp.Id = "";
                                folderProp.Path = path;
                                folderProp.StoreId = "";
                                folderProp.Type = "EML Folder";
                                folderProp.RootID = pathRoot;
                                trMain.Tag = folderProp;

                                trMain.ContextMenuStrip = cmsRemove;
                                trMain.ToolTipText = "(EML Folder) " + path;

                                if (buttonSelectAll.ImageIndex == 2)
                                {
                                    trMain.StateImageIndex = 1;
                                    trMain.Checked = true;
                                }
                                else
                                {
                                    trMain.StateImageIndex = 0;
                                    trMain.Checked = false;
                                }

                                treeView1.Invoke(new Action(() => treeView1.Nodes.Add(trMain)));
                            }
                        }
                        else
                        {
                            TopMostMessageBox.Show("There is no EML's available in specified Folder.", (CForLaunchUp.m_Universal_Name), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                }
                else if (type == "EMLX Folder")
                {
                    // Same flow as the EML branch, using "*.emlx" for the fallback count and the
                    // "EMLX Folder" type.
                    List<TreeNode> templist = funToCollectNode(pathRoot, path, type);
                    string[] strSplit1 = path.Split(new char[] { '\\' });
                    string strActItem1 = strSplit1[strSplit1.Length - 1];
                    string val1 = funToEditNodeName(strActItem1, path);

                    if (templist.Count > 0)
                    {
                        TreeNode trMain = new TreeNode(val1);

                        trMain.StateImageIndex = 0;

                        trMain.ImageIndex = 2;
                        trMain.SelectedImageIndex = 2;

                        FolderIdGetSet folderProp = new FolderIdGetSet();
                        folderProp.Name = val1;
                        folderProp.Id = "";
                        folderProp.Path = path;
                        folderProp.StoreId = "";
                        folderProp.Type = "EMLX Folder";
                        folderProp.RootID = pathRoot;
                        trMain.Tag = folderProp;

                        trMain.ContextMenuStrip = cmsRemove;
                        trMain.ToolTipText = "(EMLX Folder) " + path;

                        trMain.Nodes.AddRange(templist.ToArray());
                        if (buttonSelectAll.ImageIndex == 2)
                        {
                            trMain.StateImageIndex = 1;
                            trMain.Checked = true;
                        }
                        else
                        {
                            trMain.StateImageIndex = 0;
                            trMain.Checked = false;
                        }

                        treeView1.Invoke(new Action(() => treeView1.Nodes.Add(trMain)));
                    }
                    else
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(path);
                        int tempcount = dirInfo.GetFiles("*.emlx").Length;
                        if (tempcount > 0)
                        {
                            if (tempcount > 0)
                            {
                                TreeNode trMain = new TreeNode(val1);

                                trMain.StateImageIndex = 0;

                                trMain.ImageIndex = 2;
                                trMain.SelectedImageIndex = 2;

                                FolderIdGetSet folderProp = new FolderIdGetSet();
                                folderProp.Name = val1;
                                folderProp.Id = "";
                                folderProp.Path = path;
                                folderProp.StoreId = "";
                                folderProp.Type = "EMLX Folder";
                                folderProp.RootID = pathRoot;
                                trMain.Tag = folderProp;

                                trMain.ContextMenuStrip = cmsRemove;
                                trMain.ToolTipText = "(EMLX Folder) " + path;

                                // Only the checked case changes the node here. Otherwise the
                                // defaults from construction remain: state image 0, and the
                                // TreeNode default of unchecked.
                                if (buttonSelectAll.ImageIndex == 2)
                                {
                                    if (buttonSelectAll.ImageIndex == 2)
                                    {
                                        trMain.StateImageIndex = 1;
                                        trMain.Checked = true;
                                    }
                                    else
                                    {
                                        trMain.StateImageIndex = 0;
                                        trMain.Checked = false;
                                    }
                                }

                                treeView1.Invoke(new Action(() => treeView1.Nodes.Add(trMain)));
                            }
                        }
                        else
                        {
                            TopMostMessageBox.Show("There is no EMLX's available in specified Folder.", (CForLaunchUp.m_Universal_Name), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                }
                else if (type == "MSG Folder")
                {
                    // Same flow as the EML branch, using "*.msg" for the fallback count, image 3,
                    // and the "MSG Folder" type.
                    List<TreeNode> templist = funToCollectNode(pathRoot, path, type);
                    string[] strSplit1 = path.Split(new char[] { '\\' });
                    string strActItem1 = strSplit1[strSplit1.Length - 1];
                    string val1 = funToEditNodeName(strActItem1, path);

                    if (templist.Count > 0)
                    {
                        TreeNode trMain = new TreeNode(val1);

                        trMain.StateImageIndex = 0;

                        trMain.ImageIndex = 3;
                        trMain.SelectedImageIndex = 3;

                        FolderIdGetSet folderProp = new FolderIdGetSet();
                        folderProp.Name = val1;
                        folderProp.Id = "";
                        folderProp.Path = path;
                        folderProp.StoreId = "";
                        folderProp.Type = "MSG Folder";
                        folderProp.RootID = pathRoot;
                        trMain.Tag = folderProp;

                        trMain.ContextMenuStrip = cmsRemove;
                        trMain.ToolTipText = "(MSG Folder) " + path;

                        trMain.Nodes.AddRange(templist.ToArray());
                        if (buttonSelectAll.ImageIndex == 2)
                        {
                            trMain.StateImageIndex = 1;
                            trMain.Checked = true;
                        }
                        else
                        {
                            trMain.StateImageIndex = 0;
                            trMain.Checked = false;
                        }

                        treeView1.Invoke(new Action(() => treeView1.Nodes.Add(trMain)));
                    }
                    else
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(path);
                        int tempcount = dirInfo.GetFiles("*.msg").Length;
                        if (tempcount > 0)
                        {
                            if (tempcount > 0)
                            {
                                TreeNode trMain = new TreeNode(val1);

                                trMain.StateImageIndex = 0;

                                trMain.ImageIndex = 3;
                                trMain.SelectedImageIndex = 3;

                                FolderIdGetSet folderProp = new FolderIdGetSet();
                                folderProp.Name = val1;
                                folderProp.Id = "";
                                folderProp.Path = path;
                                folderProp.StoreId = "";
                                folderProp.Type = "MSG Folder";
                                folderProp.RootID = pathRoot;
                                trMain.Tag = folderProp;

                                trMain.ContextMenuStrip = cmsRemove;
                                trMain.ToolTipText = "(MSG Folder) " + path;

                                if (buttonSelectAll.ImageIndex == 2)
                                {
                                    trMain.StateImageIndex = 1;
                                    trMain.Checked = true;
                                }
                                else
                                {
                                    trMain.StateImageIndex = 0;
                                    trMain.Checked = false;
                                }

                                treeView1.Invoke(new Action(() => treeView1.Nodes.Add(trMain)));
                            }
                        }
                        else
                        {
                            TopMostMessageBox.Show("There is no MSG's available in specified Folder.", (CForLaunchUp.m_Universal_Name), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Adds the MBOX subtree for path as a new root. The root's text is de-duplicated and its
        /// type is changed to "MBOX Root Folder", while nested folders keep "MBOX Folder". A null
        /// subtree, whether from no MBOX content or from a scan failure, shows an information
        /// message instead.
        /// </summary>
        public void funToAddNodeFilledMBOX(string pathRoot, string path)
        {
            try
            {
                TreeNode trSub = funToCollectNodeMBOX(pathRoot, path);
                if (trSub != null)
                {
                    // The check state is reapplied here, although funToCollectNodeMBOX sets it the
                    // same way. That keeps the rule in one place for the root being added.
                    if (buttonSelectAll.ImageIndex == 2)
                    {
                        trSub.StateImageIndex = 1;
                        trSub.Checked = true;
                    }
                    else
                    {
                        trSub.StateImageIndex = 0;
                        trSub.Checked = false;
                    }

                    // Only the displayed text is renamed. The Tag's Name still holds the original
                    // folder name.
                    trSub.Text = funToEditNodeName(trSub.Text.Trim(), path);
                    // The cast assumes the Tag set by funToCollectNodeMBOX. Any exception here is
                    // swallowed by the catch, and nothing is added.
                    FolderIdGetSet folderPropTemp = (FolderIdGetSet)trSub.Tag;
                    folderPropTemp.Type = "MBOX Root Folder";
                    trSub.Tag = folderPropTemp;
                    treeView1.Invoke(new Action(() => treeView1.Nodes.Add(trSub)));
                }
                else
                {
                    TopMostMessageBox.Show("There is no MBOX File's available in specified Folder.", (CForLaunchUp.m_Universal_Name), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Returns true when every root node's Checked equals bState, and false as soon as one
        /// differs. With no roots the loop never runs and the result is false. For example, three
        /// checked roots with bState true give true, and one unchecked root among them gives false.
        /// </summary>
        public bool funToReturnTreeState1(bool bState)
        {
            bool bOut = false;
            try
            {
                foreach (TreeNode tn in treeView1.Nodes)
                {
                    // Nodes in treeView1.Nodes are the roots, so their Level is 0 and every one of
                    // them is compared.
                    if (tn.Level == 0)
                    {
                        if (tn.Checked == bState)
                        {
                            bOut = true;
                        }
                        else
                        {
                            bOut = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return bOut;
        }
        /// <summary>
        /// Same check as funToReturnTreeState1 without the level test. It also returns false for an
        /// empty tree, and on any exception, such as a failed cast.
        /// </summary>
        public bool funToReturnTreeState(bool bState)
        {
            bool bOut = false;
            try
            {
                foreach (var item in treeView1.Nodes)
                {
                    if (((TreeNode)item).Checked == bState)
                    {
                        bOut = true;
                    }
                    else
                    {
                        bOut = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return bOut;
        }
        /// <summary>
        /// Lists the messages of PST folder oM, keeps those that FunToCheckFilterContactItemPST
        /// accepts, resets the grid and paging controls, then adds each kept message through
        /// toAddPSTMSG. Errors are logged through WriteLog, and shown in a message box unless the
        /// message is the standard null-reference text.
        /// </summary>
        public void FunToFilterContactItemPST(FolderInfo oM)
        {
            try
            {
                // GetContents reads every message entry of the folder at once. The filter test
                // then runs on each entry in index order.
                MessageInfoCollection oOut = oM.GetContents();

                List<MessageInfo> listMail = new List<MessageInfo>();
                for (int i = 0; i < oOut.Count; i++)
                {
                    MessageInfo turn = oOut[i];
                    if (FunToCheckFilterContactItemPST(turn))
                    {
                        listMail.Add(turn);
                    }
                }

                // Each control update goes through Invoke, so these calls reach the control's
                // owning thread, and each call waits for its update to finish.
                dataGridView1.Invoke(new Action(() => dataGridView1.Rows.Clear()));
                buttonForward.Invoke(new Action(() => buttonForward.Enabled = false));
                buttonBack.Invoke(new Action(() => buttonBack.Enabled = false));

                // The label shows a range starting at 0 with the match count twice. With 5 matches
                // it reads "0 to 5 items of 5", and with none it reads "0 to 0 items of 0".
                labelCountShow.Invoke(new Action(() => labelCountShow.Text = 0.ToString() + " to " + listMail.Count.ToString() + " items of " + listMail.Count.ToString()));
                if (listMail.Count > 0)
                {
                    for (int i = 0; i < listMail.Count; i++)
                    {
                        // funToReturnViewType(oM, "pst") is evaluated again for every message
                        // added, and each row is added in the order the filter kept them.
                        toAddPSTMSG(listMail[i], funToReturnViewType(oM, "pst"));
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging happens for every error. Only the dialog is suppressed for the
                    // null-reference message.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                    // The comparison is against the exact English message text, so the dialog is
                    // suppressed only when the exception's Message matches that text exactly.
                    if (!ex.Message.Equals("Object reference not set to an instance of an object."))
                        TopMostMessageBox.Show(ex.Message, (CForLaunchUp.m_Universal_Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception exx)
                {
                }
            }
        }
    }
}
