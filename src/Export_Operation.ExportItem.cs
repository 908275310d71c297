/*
 * Exports mail from each root node in Kernel_Email_Converter.m_ListRoot to the target named by
 * Kernel_Email_Converter.m_Choosed. The output is either new PST files or files made by per-format
 * exporters and by item-by-item conversion. Outlook and OST/PST roots must first pass a licence
 * check chosen by the CForLaunchUp flags; each root's nodes are then gathered by a
 * FindCheckedNodes helper and handled in list order. Form fields carry the shared state: m_bool
 * stops every loop, m_PS and m_PSDes hold the open source and target stores, m_LastCreatedPST
 * names the PST being filled, and the workbook fields collect table output per folder. Controls
 * change only through Invoke, and usage totals are encrypted into m_LMkey and m_CUkey.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        /// <summary>
        /// Runs the whole export in one call and returns nothing. It takes its settings from
        /// Kernel_Email_Converter, CForLaunchUp and form fields rather than from parameters, and it
        /// reports only through the controls and the log calls. Every control change goes through
        /// Invoke, which runs the lambda on the thread that owns the control and waits for it. That
        /// lets this method run on a thread other than the UI thread.
        /// </summary>
        public void ExportItem()
        {
            // Everything up to the completion message sits inside this try. An exception that
            // escapes the inner handlers ends the walk over all remaining roots: this includes a
            // Tag of the wrong type, or a failure while creating a PST in the PST branch. It also
            // skips the completion or abort text, and the catch at the end only logs it. The
            // cleanup try after that catch still runs in every case.
            try
            {
                // Only the minimum is fixed once for the whole run. Each node later resets Value
                // and Maximum, and the in-line folder loops set Maximum to their own file count.
                this.progressBar1.Invoke(new Action(() => { this.progressBar1.Minimum = 0; }));
                // m_bool is the stop flag that every loop in this method reads. Clearing it first
                // keeps a flag left true by an earlier run from ending this run at once. If it is
                // true once the walk is over, the abort text is shown instead of the completion
                // text.
                m_bool = false;

                // Roots are handled in the order of m_ListRoot. Each root's Tag carries a
                // FolderIdGetSet, and its Type string drives every branch that follows.
                foreach (TreeNode path in Kernel_Email_Converter.m_ListRoot)
                {
                    // The stop flag is checked at the top of each root, again before each listed
                    // node, and again before each file. A stop therefore takes effect at the next
                    // of these points, never in the middle of an item.
                    if (m_bool)
                        break;

                    // The cast is unchecked. A Tag that is not a FolderIdGetSet throws
                    // InvalidCastException, which only the outermost handler catches, so the whole
                    // export ends.
                    FolderIdGetSet RootFolderIDGetSet = (FolderIdGetSet)path.Tag;

                    // The licensed branch calls funToValidateLicense and the free or expired
                    // branch calls funToValidateLicenseFree. Both use the same type rule, so only
                    // roots typed Outlook or OST/PST are checked at this point; every other root
                    // type goes on without a check here.
                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                    {
                        try
                        {
                            if (RootFolderIDGetSet.Type.Equals("Outlook") || RootFolderIDGetSet.Type.Equals("OST/PST"))
                            {
                                if (RootFolderIDGetSet.Type.Equals("Outlook"))
                                {
                                    // For an Outlook root, RootID is passed as both arguments. A
                                    // false result skips the whole root with continue, so none of
                                    // its folders are exported in any target format.
                                    if (!funToValidateLicense(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID)) { continue; }
                                }
                                else
                                {
                                    // An OST/PST root is checked against its RootID together with
                                    // its file Path instead of RootID twice.
                                    if (!funToValidateLicense(RootFolderIDGetSet.RootID, RootFolderIDGetSet.Path)) { continue; }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        if (RootFolderIDGetSet.Type.Equals("Outlook") || RootFolderIDGetSet.Type.Equals("OST/PST"))
                        {
                            if (RootFolderIDGetSet.Type.Equals("Outlook"))
                            {
                                // Same pairing as in the licensed branch: an Outlook root passes
                                // its RootID twice, and a false result skips the root.
                                if (!funToValidateLicenseFree(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID)) { continue; }
                            }
                            else
                            {
                                // An OST/PST root passes RootID and Path here as well; a false
                                // result again drops the entire root from the export.
                                if (!funToValidateLicenseFree(RootFolderIDGetSet.RootID, RootFolderIDGetSet.Path)) { continue; }
                            }
                        }
                    }


                    // A PST target builds one output folder per root and writes new PST files into
                    // it. Every other target is handled node by node in the else branch further
                    // down.
                    if (Kernel_Email_Converter.m_Choosed == "PST")
                    {
                        //Creating Main Folder
                        string[] strPathSplitted = (Kernel_Email_Converter.m_MainPath + "\\" + path.FullPath.Replace(":", "")).Split('\\');
                        string strMainData = "";

                        // The accumulator starts as the empty string, and a segment replaces it
                        // for as long as it is still empty, so leading empty segments vanish. For
                        // example, \\srv\share\X splits into two empty strings, srv, share and X,
                        // and the loop yields srv\share\X. The next step puts the two leading
                        // backslashes back.
                        foreach (string strPath in strPathSplitted)
                        {
                            if (strMainData.Equals(""))
                            {
                                strMainData = strPath.Trim();
                            }
                            else
                            {
                                strMainData = strMainData + @"\" + strPath.Trim();
                            }
                        }

                        // Restores the UNC prefix that the rejoin loop dropped, turning
                        // srv\share\X back into \\srv\share\X. A drive path such as D:\Out\C\Mail
                        // does not start with two backslashes and is left as it is.
                        if (Kernel_Email_Converter.m_MainPath.StartsWith(@"\\"))
                        {
                            strMainData = @"\\" + strMainData;
                        }

                        // funToMakeDirAcceptable is applied before the existence test. The test,
                        // the renaming loop and CreateDirectory therefore all work on the same
                        // adjusted path.
                        strMainData = funToMakeDirAcceptable(strMainData);

                        // Each export of a root gets a fresh folder. An existing folder of the
                        // same name is never reused; a numbered sibling is made instead.
                        if (!Directory.Exists(strMainData))
                        {
                            Directory.CreateDirectory(strMainData);
                        }
                        else
                        {
                            // The unsuffixed name is kept so that each attempt appends one suffix
                            // to it, and suffixes never pile up.
                            string strCarryForward = strMainData;
                            int i = 0;

                            // Tries suffixes from (0) upward until a name is free. If D:\Out\Mail
                            // and D:\Out\Mail(0) both exist, the loop first moves to (0), finds it
                            // taken, moves to (1), finds it free and stops, so D:\Out\Mail(1) is
                            // created.
                            while (Directory.Exists(strMainData))
                            {
                                strMainData = strCarryForward + "(" + i.ToString() + ")";
                                i++;
                            }

                            Directory.CreateDirectory(strMainData);
                        }

                        //Creating Main Folder
                        if (RootFolderIDGetSet.Type.Equals("MBOX Root Folder"))
                        {
                            // An MBOX Root Folder root becomes one PST named after the node text,
                            // inside the folder just made. A root with text Inbox under D:\Out
                            // gives D:\Out\Inbox\Inbox.pst, and this same path seeds the names of
                            // any split volumes.
                            string strFinalPath = funToMakeDirAcceptable(strMainData + "\\" + path.Text + ".pst");
                            // m_LastCreatedPST always names the volume being written now. The
                            // split tests measure that file, which after a rollover is no longer
                            // strFinalPath.
                            m_LastCreatedPST = strFinalPath;
                            // Creates an empty Unicode PST. m_PSDes stays open until the Dispose
                            // after the child loop, or until a rollover replaces it.
                            m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);
                            // The store display name is the node text. Split volumes created in
                            // the loop are renamed after the child that triggered them instead.
                            m_PSDes.Store.ChangeDisplayName(path.Text);
                            FolderInfo rootfolderinfoDes = m_PSDes.RootFolder;

                            List<TreeNode> listTreeNode = new List<TreeNode>();

                            // FindCheckedNodesMBOX fills listTreeNode from the root's Nodes only;
                            // the root node itself is not put in the list.
                            this.FindCheckedNodesMBOX(listTreeNode, path.Nodes);

                            // When the root's state image is 1 or 2, its own folder is exported
                            // into the PST root before any child, using the root's Path and
                            // FullPath. For any other state image, only the listed children are
                            // exported.
                            if (path.StateImageIndex == 1 || path.StateImageIndex == 2)
                            {
                                this.ExportMBOXFolderFileToPST(RootFolderIDGetSet.Path, path.FullPath, rootfolderinfoDes, strFinalPath);
                            }

                            // Children are written in list order. Each child goes into the root of
                            // whichever volume is current, so the output folders are siblings
                            // rather than nested under one another.
                            foreach (TreeNode childpath in listTreeNode)
                            {
                                if (m_bool)
                                    break;

                                // Re-read on every pass because a rollover in an earlier pass may
                                // have replaced m_PSDes. This keeps a FolderInfo from the replaced
                                // store from being used again.
                                rootfolderinfoDes = m_PSDes.RootFolder;

                                // Splitting is tested only here, between children, so a volume can
                                // grow past m_FileSplitAt by everything one child adds; the next
                                // child then starts a new volume. The byte length goes through
                                // FileSize before the comparison. For example, if FileSize yields
                                // 21 and m_FileSplitAt is 20, this child starts a new volume.
                                if (m_BoolSplitPST)
                                {
                                    FileInfo fileinfo = new FileInfo(m_LastCreatedPST);
                                    if (FileSize(fileinfo.Length) >= m_FileSplitAt)
                                    {
                                        // The rollover order matters. The next path is derived
                                        // from strFinalPath, the full volume is disposed before
                                        // its successor is created, and the new volume is renamed
                                        // after this child. Finally rootfolderinfoDes is pointed
                                        // at the new root so the child lands in the new file.
                                        m_LastCreatedPST = FunToReturnAcceptedPath(strFinalPath);
                                        m_PSDes.Dispose();
                                        m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);
                                        fileinfo = new FileInfo(m_LastCreatedPST);
                                        m_PSDes.Store.ChangeDisplayName(childpath.Text);
                                        rootfolderinfoDes = m_PSDes.RootFolder;
                                    }
                                }


                                // The child's Tag is cast the same way as the root's. A Tag of the
                                // wrong type here also escapes to the outermost handler and ends
                                // the export.
                                FolderIdGetSet SubFolderIDGetSet = (FolderIdGetSet)childpath.Tag;

                                // MBOX Folder children go through ExportMBOXFolderFileToPST, the
                                // same call used for the root's own folder. Every other child type
                                // goes through ExportMBOXFolderToPST, after the licence step that
                                // follows.
                                if (SubFolderIDGetSet.Type == "MBOX Folder")
                                {
                                    this.ExportMBOXFolderFileToPST(SubFolderIDGetSet.Path, childpath.FullPath, rootfolderinfoDes, strFinalPath);
                                }
                                else
                                {
                                    // Only MBOX File children are checked, and always against the
                                    // root's RootID, not the child's. A false result skips just
                                    // this child with continue, and the loop moves on to the next
                                    // child.
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        if (SubFolderIDGetSet.Type.Equals("MBOX File"))
                                        {
                                            if (!funToValidateLicense(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID)) { continue; }
                                        }
                                    }
                                    else
                                    {
                                        if (SubFolderIDGetSet.Type.Equals("MBOX File"))
                                        {
                                            if (!funToValidateLicenseFree(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID)) { continue; }
                                        }
                                    }


                                    // Reached for any child type other than MBOX Folder once its
                                    // check, if any, has passed. The first volume's path
                                    // strFinalPath is passed whatever volume is current.
                                    this.ExportMBOXFolderToPST(SubFolderIDGetSet.Path, childpath.FullPath, rootfolderinfoDes, strFinalPath);
                                }
                            }
                            // Closes the last volume whether the loop ran to the end or stopped on
                            // m_bool. Earlier volumes were already closed during rollover.
                            m_PSDes.Dispose();
                        }
                        else if (RootFolderIDGetSet.Type.Equals("MBOX Root Folder File"))
                        {
                            // An MBOX Root Folder File root also gets its own PST, but its own
                            // state image is not consulted, so its own folder is never exported
                            // here. Only children typed MBOX File are exported; children of any
                            // other type in the list are passed over.
                            string strFinalPath = funToMakeDirAcceptable(strMainData + "\\" + path.Text + ".pst");
                            m_LastCreatedPST = strFinalPath;
                            m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);
                            m_PSDes.Store.ChangeDisplayName(path.Text);
                            FolderInfo rootfolderinfoDes = m_PSDes.RootFolder;

                            List<TreeNode> listTreeNodeMBOX = new List<TreeNode>();

                            // The children are gathered by FindCheckedNodesMBOX, the same helper
                            // used for the MBOX Root Folder root; again the root itself is not
                            // listed.
                            this.FindCheckedNodesMBOX(listTreeNodeMBOX, path.Nodes);

                            // Each listed child is taken in order; the stop flag, the volume root
                            // and the split size are dealt with before its type is looked at.
                            foreach (TreeNode childpath in listTreeNodeMBOX)
                            {
                                if (m_bool)
                                    break;

                                // Same re-read as in the other MBOX branch, so every file goes
                                // into the root of the volume that is open now.
                                rootfolderinfoDes = m_PSDes.RootFolder;

                                if (m_BoolSplitPST)
                                {
                                    FileInfo fileinfo = new FileInfo(m_LastCreatedPST);
                                    // Same size test as for the MBOX Root Folder root. A new
                                    // volume here is also named after the child that triggers it,
                                    // not after the root.
                                    if (FileSize(fileinfo.Length) >= m_FileSplitAt)
                                    {
                                        m_LastCreatedPST = FunToReturnAcceptedPath(strFinalPath);
                                        m_PSDes.Dispose();
                                        m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);

                                        fileinfo = new FileInfo(m_LastCreatedPST);
                                        m_PSDes.Store.ChangeDisplayName(childpath.Text);
                                        rootfolderinfoDes = m_PSDes.RootFolder;
                                    }
                                }


                                // The child's FolderIdGetSet supplies the Type and the source Path
                                // for ExportMboxToPSTNew.
                                FolderIdGetSet SubFolderIDGetSetMBOX = (FolderIdGetSet)childpath.Tag;

                                // Only MBOX File children pass this test; no export call is made
                                // for a child of any other type under this root.
                                if (SubFolderIDGetSetMBOX.Type == "MBOX File")
                                {
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // The licence is checked for each file against the root's
                                        // RootID. A false result skips this file only, and the
                                        // rest of the list still runs.
                                        if (!funToValidateLicense(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID)) { continue; }
                                    }
                                    else
                                    {
                                        if (!funToValidateLicenseFree(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID)) { continue; }
                                    }
                                    // ExportMboxToPSTNew takes the destination root first, then
                                    // the tree node and the source file path. This is a different
                                    // argument order from the folder exporters in the other MBOX
                                    // branch.
                                    this.ExportMboxToPSTNew(rootfolderinfoDes, childpath, SubFolderIDGetSetMBOX.Path);
                                }
                            }
                            // Closes the final volume of this root; this branch opens no other
                            // store.
                            m_PSDes.Dispose();
                        }
                        else
                        {
                            // For the remaining root types, the list starts with the root itself
                            // when its state image is 1 or 2, followed by the descendants found by
                            // FindCheckedNodes. For any other state image, it holds only the
                            // descendants.
                            List<TreeNode> listtreenode = new List<TreeNode>();
                            if (path.StateImageIndex == 1 || path.StateImageIndex == 2)
                            {
                                listtreenode.Add(path);
                                this.FindCheckedNodes(listtreenode, path.Nodes);
                            }
                            else
                            {
                                this.FindCheckedNodes(listtreenode, path.Nodes);
                            }

                            // An OST/PST root is copied folder by folder from the source store
                            // into a new PST.
                            if (RootFolderIDGetSet.Type.Equals("OST/PST"))
                            {
                                // m_PS stays open for the whole child loop because every listed
                                // node is looked up in it by Id. It is disposed once the loop
                                // ends.
                                this.m_PS = PersonalStorage.FromFile(RootFolderIDGetSet.Path);

                                // The output file is the node text plus .pst, inside the folder
                                // created for this root.
                                string sFileName_Cre = funToMakeDirAcceptable(strMainData + "\\" + path.Text + ".pst");
                                m_LastCreatedPST = sFileName_Cre;
                                m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);
                                // The new PST takes the source store's display name, so the copy
                                // shows the same name as the original whenever one is set.
                                string strPSDesDesc = m_PS.Store.DisplayName;

                                // A null or empty display name falls back to the output file's
                                // name without its extension, for example Inbox from
                                // D:\Out\Inbox\Inbox.pst.
                                if (strPSDesDesc == null || strPSDesDesc == "")
                                {
                                    strPSDesDesc = Path.GetFileNameWithoutExtension(sFileName_Cre);
                                }

                                m_PSDes.Store.ChangeDisplayName(strPSDesDesc);
                                FolderInfo rootfolderinfoDes = m_PSDes.RootFolder;


                                // Each listed node, including the root when it was added, is
                                // exported as one folder into the current volume.
                                foreach (TreeNode childpath in listtreenode)
                                {
                                    if (m_bool)
                                        break;

                                    // Re-read each pass for the same reason as in the MBOX
                                    // branches: a rollover in the previous pass may have replaced
                                    // m_PSDes.
                                    rootfolderinfoDes = m_PSDes.RootFolder;

                                    // Rollover works as in the MBOX branches, except that the new
                                    // volume keeps strPSDesDesc as its display name. Every volume
                                    // of one OST/PST copy therefore shows the same store name.
                                    if (m_BoolSplitPST)
                                    {
                                        FileInfo fileinfo = new FileInfo(m_LastCreatedPST);
                                        if (FileSize(fileinfo.Length) >= m_FileSplitAt)
                                        {
                                            m_LastCreatedPST = FunToReturnAcceptedPath(sFileName_Cre);
                                            m_PSDes.Dispose();
                                            m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);

                                            fileinfo = new FileInfo(m_LastCreatedPST);
                                            m_PSDes.Store.ChangeDisplayName(strPSDesDesc);
                                            rootfolderinfoDes = m_PSDes.RootFolder;
                                        }
                                    }


                                    // The node's Id selects the source folder, which
                                    // TryToGetFolderById looks up in the open source store m_PS.
                                    FolderIdGetSet SubFolderIDGetSet = (FolderIdGetSet)childpath.Tag;

                                    FolderInfo rootfolderinfo = null;
                                    m_PS.TryToGetFolderById(SubFolderIDGetSet.Id, out rootfolderinfo);

                                    // ExportSubPstToPST gets the target root, the source folder,
                                    // the node's tree path, the first volume's path, the display
                                    // name and the source file's path.
                                    this.ExportSubPstToPST(rootfolderinfoDes, rootfolderinfo, childpath.FullPath, sFileName_Cre, strPSDesDesc, RootFolderIDGetSet.Path);
                                }

                                // Releases the target volume and the source store once all nodes
                                // are done or the loop has stopped.
                                if (m_PSDes != null) { m_PSDes.Dispose(); }
                                if (m_PS != null) { m_PS.Dispose(); }
                            }
                            else if (RootFolderIDGetSet.Type.Equals("EML Folder"))
                            {
                                // An EML Folder root gets one PST named after the node text. Each
                                // listed node is then exported into it by ExportEMLFolderToPST,
                                // using that node's own Path.
                                string sFileName_Cre = funToMakeDirAcceptable(strMainData + "\\" + path.Text + ".pst");
                                m_LastCreatedPST = sFileName_Cre;
                                m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);
                                m_PSDes.Store.ChangeDisplayName(path.Text);
                                FolderInfo rootfolderinfoDes = m_PSDes.RootFolder;

                                // The loop follows the same order as for OST/PST: stop check,
                                // re-read of the volume root, size test, then one export call per
                                // node.
                                foreach (TreeNode childpath in listtreenode)
                                {
                                    if (m_bool)
                                        break;
                                    // The root is taken fresh from m_PSDes so that, after a
                                    // rollover, the node goes into the new file.
                                    rootfolderinfoDes = m_PSDes.RootFolder;

                                    if (m_BoolSplitPST)
                                    {
                                        FileInfo fileinfo = new FileInfo(m_LastCreatedPST);
                                        if (FileSize(fileinfo.Length) >= m_FileSplitAt)
                                        {
                                            m_LastCreatedPST = FunToReturnAcceptedPath(sFileName_Cre);
                                            m_PSDes.Dispose();
                                            m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);

                                            fileinfo = new FileInfo(m_LastCreatedPST);
                                            // A rollover volume here is named after the node that
                                            // triggered it, not after the root.
                                            m_PSDes.Store.ChangeDisplayName(childpath.Text);
                                            rootfolderinfoDes = m_PSDes.RootFolder;
                                        }
                                    }


                                    FolderIdGetSet SubFolderIDGetSet = (FolderIdGetSet)childpath.Tag;
                                    this.ExportEMLFolderToPST(SubFolderIDGetSet.Path, childpath.FullPath, rootfolderinfoDes, sFileName_Cre);

                                }
                                // Closes the last volume of this EML root after the loop ends or
                                // stops.
                                m_PSDes.Dispose();
                            }
                            else if (RootFolderIDGetSet.Type.Equals("EMLX Folder"))
                            {
                                // EMLX Folder roots follow the same pattern, with
                                // ExportEMLXFolderToPST doing the per-folder work.
                                string sFileName_Cre = funToMakeDirAcceptable(strMainData + "\\" + path.Text + ".pst");
                                m_LastCreatedPST = sFileName_Cre;
                                m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);
                                m_PSDes.Store.ChangeDisplayName(path.Text);
                                FolderInfo rootfolderinfoDes = m_PSDes.RootFolder;

                                foreach (TreeNode childpath in listtreenode)
                                {
                                    if (m_bool)
                                        break;


                                    // Volume root re-read, as in the EML loop, before the size
                                    // test that may replace it.
                                    rootfolderinfoDes = m_PSDes.RootFolder;

                                    if (m_BoolSplitPST)
                                    {
                                        FileInfo fileinfo = new FileInfo(m_LastCreatedPST);
                                        if (FileSize(fileinfo.Length) >= m_FileSplitAt)
                                        {
                                            m_LastCreatedPST = FunToReturnAcceptedPath(sFileName_Cre);
                                            m_PSDes.Dispose();
                                            m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);

                                            fileinfo = new FileInfo(m_LastCreatedPST);
                                            // The new EMLX volume takes the triggering node's text
                                            // as its display name.
                                            m_PSDes.Store.ChangeDisplayName(childpath.Text);
                                            rootfolderinfoDes = m_PSDes.RootFolder;
                                        }
                                    }


                                    FolderIdGetSet SubFolderIDGetSet = (FolderIdGetSet)childpath.Tag;
                                    // Each node's own source Path and tree path are passed
                                    // together with the current volume root and the first volume's
                                    // path.
                                    this.ExportEMLXFolderToPST(SubFolderIDGetSet.Path, childpath.FullPath, rootfolderinfoDes, sFileName_Cre);

                                }
                                // Closes the last EMLX volume.
                                m_PSDes.Dispose();
                            }
                            else if (RootFolderIDGetSet.Type.Equals("MSG Folder"))
                            {
                                // MSG Folder roots follow the same pattern again, exporting
                                // through ExportMSGFolderToPST.
                                string sFileName_Cre = funToMakeDirAcceptable(strMainData + "\\" + path.Text + ".pst");
                                m_LastCreatedPST = sFileName_Cre;
                                m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);
                                m_PSDes.Store.ChangeDisplayName(path.Text);
                                FolderInfo rootfolderinfoDes = m_PSDes.RootFolder;

                                foreach (TreeNode childpath in listtreenode)
                                {
                                    if (m_bool)
                                        break;

                                    // Fresh volume root for each MSG node, as in the sibling
                                    // branches.
                                    rootfolderinfoDes = m_PSDes.RootFolder;

                                    if (m_BoolSplitPST)
                                    {
                                        FileInfo fileinfo = new FileInfo(m_LastCreatedPST);
                                        if (FileSize(fileinfo.Length) >= m_FileSplitAt)
                                        {
                                            m_LastCreatedPST = FunToReturnAcceptedPath(sFileName_Cre);
                                            m_PSDes.Dispose();
                                            m_PSDes = PersonalStorage.Create(m_LastCreatedPST, FileFormatVersion.Unicode);

                                            fileinfo = new FileInfo(m_LastCreatedPST);
                                            m_PSDes.Store.ChangeDisplayName(childpath.Text);
                                            rootfolderinfoDes = m_PSDes.RootFolder;
                                        }
                                    }

                                    FolderIdGetSet SubFolderIDGetSet = (FolderIdGetSet)childpath.Tag;
                                    // The node's Path and tree path go to ExportMSGFolderToPST
                                    // together with the current root and the first volume's path.
                                    this.ExportMSGFolderToPST(SubFolderIDGetSet.Path, childpath.FullPath, rootfolderinfoDes, sFileName_Cre);
                                }
                                // Closes the last MSG volume.
                                m_PSDes.Dispose();
                            }
                            else if (RootFolderIDGetSet.Type.Equals("EML File"))
                            {
                                // For EML File, EMLX File and MSG File roots, no PST is created
                                // and no list is used here. The whole root node is handed to the
                                // matching search exporter, which receives only the node.
                                ExportEMLSearchToPST(path);
                            }
                            else if (RootFolderIDGetSet.Type.Equals("EMLX File"))
                            {
                                ExportEMLXSearchToPST(path);
                            }
                            else if (RootFolderIDGetSet.Type.Equals("MSG File"))
                            {
                                ExportMSGSearchToPST(path);
                            }
                        }
                    }
                    else
                    {
                        // Every target other than PST is handled node by node here. Which nodes
                        // are listed depends on the root's state image.
                        List<TreeNode> listtreenode = new List<TreeNode>();
                        if (path.StateImageIndex == 1 || path.StateImageIndex == 2)
                        {
                            // With state image 1 the root is always listed. Its descendants are
                            // added only for MBOX Root Folder or MBOX Root Folder File roots that
                            // have child nodes; for any other type the root alone is listed, and
                            // the state-1 branch exports it.
                            if (path.StateImageIndex == 1)
                            {
                                listtreenode.Add(path);
                                FolderIdGetSet SubFolderIDGetSet1 = (FolderIdGetSet)path.Tag;
                                if ((SubFolderIDGetSet1.Type == "MBOX Root Folder" || SubFolderIDGetSet1.Type == "MBOX Root Folder File") && path.Nodes.Count > 0)
                                    this.FindCheckedNodesOthers(listtreenode, path.Nodes);
                            }
                            else
                            {
                                // With state image 2, the root is listed together with the
                                // descendants found by FindCheckedNodesOthers.
                                listtreenode.Add(path);
                                this.FindCheckedNodesOthers(listtreenode, path.Nodes);
                            }
                        }
                        else
                        {
                            // With any other state image, only the descendants are listed, so the
                            // root's own folder is not exported.
                            this.FindCheckedNodesOthers(listtreenode, path.Nodes);
                        }

                        // Each listed node gets its own progress reset and is routed by its own
                        // Type, not by the root's.
                        foreach (TreeNode childpath in listtreenode)
                        {
                            if (m_bool)
                                break;

                            // The node's FolderIdGetSet supplies the Type, Path and Id used by the
                            // branch chosen for it.
                            FolderIdGetSet SubFolderIDGetSet = (FolderIdGetSet)childpath.Tag;

                            // The label and its tooltip show the full tree path of the node being
                            // exported; these are two separate Invoke calls on the label.
                            this.labelMigratingFolder.Invoke(new Action(() => { this.labelMigratingFolder.Text = childpath.FullPath; }));
                            this.labelMigratingFolder.Invoke(new Action(() => { this.toolTip1.SetToolTip(this.labelMigratingFolder, childpath.FullPath); }));

                            // Progress starts over for every node. Value and iProcessing go to 0
                            // and Maximum to 0; the in-line folder loops set Maximum again once
                            // they know their file count.
                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = 0; }));
                            iProcessing = 0;

                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = 0; }));

                            // Nodes with state image 1 go to the ExportRecursive and whole-node
                            // exporters. Nodes with any other state image take the else branch,
                            // where EML, EMLX and MSG folders are converted in place from only the
                            // files directly inside them.
                            if (childpath.StateImageIndex == 1)
                            {
                                // An OST/PST node goes to ExportRecursivePstToMBOX, with true as
                                // the last argument, for an MBOX target. For any other target it
                                // goes to ExportRecursivePST.
                                if (SubFolderIDGetSet.Type.Equals("OST/PST"))
                                {
                                    if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                    {
                                        ExportRecursivePstToMBOX(childpath, SubFolderIDGetSet.Id, SubFolderIDGetSet.Path, true);
                                    }
                                    else
                                    {
                                        ExportRecursivePST(childpath, SubFolderIDGetSet.Id, SubFolderIDGetSet.Path);
                                    }
                                }
                                else if (SubFolderIDGetSet.Type.Equals("MBOX File"))
                                {
                                    if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // The node's type is already MBOX File here, so the first
                                        // test is false and the outcome rests on
                                        // funToValidateLicense with the root's RootID. A false
                                        // result skips this node without exporting it.
                                        if (!SubFolderIDGetSet.Type.Equals("MBOX File") || funToValidateLicense(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID))
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                // MBOX targets copy the file with ExportMboxToMBOX.
                                                // Every other target uses ExportMBOXFolder with the
                                                // node's source path.
                                                ExportMboxToMBOX(childpath);
                                            }
                                            else
                                            {
                                                ExportMBOXFolder(childpath, SubFolderIDGetSet.Path);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (SubFolderIDGetSet.Type.Equals("MBOX File") || funToValidateLicenseFree(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID))
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportMboxToMBOX(childpath);
                                            }
                                            else
                                            {
                                                ExportMBOXFolder(childpath, SubFolderIDGetSet.Path);
                                            }
                                        }
                                    }

                                }
                                else if (SubFolderIDGetSet.Type.Equals("MBOX Folder") || SubFolderIDGetSet.Type.Equals("MBOX Root Folder"))
                                {
                                    // MBOX Folder and MBOX Root Folder nodes go to
                                    // ExportMboxFolderToMBOX for MBOX output and to
                                    // ExportMBOXFolderFile for any other format.
                                    if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                    {
                                        ExportMboxFolderToMBOX(childpath); //For MBOX Export
                                    }
                                    else
                                    {
                                        ExportMBOXFolderFile(childpath, SubFolderIDGetSet.Path);
                                    }
                                }
                                else if (SubFolderIDGetSet.Type.Equals("EML Folder"))
                                {
                                    // In this branch, the EML, EMLX and MSG folder nodes pass true
                                    // as the third argument to their ToMBOX exporter. The
                                    // non-state-1 branches pass false for the same types.
                                    if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                    {
                                        ExportRecursiveEMLFolderToMBOX(childpath, SubFolderIDGetSet.Path, true);
                                    }
                                    else
                                    {
                                        // Non-MBOX targets hand the node and its source path to
                                        // ExportRecursiveEMLFolder.
                                        ExportRecursiveEMLFolder(childpath, SubFolderIDGetSet.Path);
                                    }
                                }
                                else if (SubFolderIDGetSet.Type.Equals("EMLX Folder"))
                                {
                                    // EMLX folder nodes are routed the same way, to the EMLX
                                    // exporters.
                                    if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                    {
                                        ExportRecursiveEMLXFolderToMBOX(childpath, SubFolderIDGetSet.Path, true);
                                    }
                                    else
                                    {
                                        ExportRecursiveEMLXFolder(childpath, SubFolderIDGetSet.Path);
                                    }
                                }
                                else if (SubFolderIDGetSet.Type.Equals("MSG Folder"))
                                {
                                    // MSG folder nodes are routed the same way, to the MSG
                                    // exporters.
                                    if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                    {
                                        ExportRecursiveMSGFolderToMBOX(childpath, SubFolderIDGetSet.Path, true);
                                    }
                                    else
                                    {
                                        ExportRecursiveMSGFolder(childpath, SubFolderIDGetSet.Path);
                                    }
                                }
                                else if (SubFolderIDGetSet.Type.Equals("EML File"))
                                {
                                    // Single-file node types go to the search exporters, which
                                    // receive only the tree node.
                                    ExportSearchEMLFolder(childpath);
                                }
                                else if (SubFolderIDGetSet.Type.Equals("MSG File"))
                                {
                                    ExportMSGFolderSearch(childpath);
                                }
                                else if (SubFolderIDGetSet.Type.Equals("EMLX File"))
                                {
                                    ExportSearchEMLXFolder(childpath);
                                }
                                else if (SubFolderIDGetSet.Type.Equals("OLM"))
                                {
                                    if (Kernel_Email_Converter.m_Choosed == "PST")
                                    {
                                        this.ExportRecursiveOlmToPST(childpath, SubFolderIDGetSet.Path, true);
                                    }
                                    else
                                    if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                    {
                                        // For an MBOX target, an OLM node goes to
                                        // ExportRecursiveOlmToMBOX with its Id and source Path.
                                        ExportRecursiveOlmToMBOX(childpath, SubFolderIDGetSet.Id, SubFolderIDGetSet.Path, true);
                                    }
                                }
                            }
                            else
                            {
                                // A node that is not in state 1 and has a parent is exported one
                                // folder at a time, without reading its subfolders. A root node
                                // not in state 1 falls through to the final else branch.
                                if (childpath.Parent != null)
                                {
                                    // An OST/PST node not in state 1 goes to
                                    // ExportRecursivePstToMBOX with false for MBOX output. Any
                                    // other target reads only this folder's own messages.
                                    if (SubFolderIDGetSet.Type.Equals("OST/PST"))
                                    {
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursivePstToMBOX(childpath, SubFolderIDGetSet.Id, SubFolderIDGetSet.Path, false);

                                            }
                                            else
                                            {
                                                // The output folder is m_MainPath plus the node's
                                                // tree path with colons removed, adjusted by
                                                // funToMakeDirAcceptable. Unlike the folder loops,
                                                // this path is not split and trimmed.
                                                string strFinalPathPST1 = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", ""));
                                                strFinalPathPST1 = funToMakeDirAcceptable(strFinalPathPST1);

                                                // The source store is opened from the root's Path,
                                                // and the folder is then found by this node's Id.
                                                this.m_PS = PersonalStorage.FromFile(RootFolderIDGetSet.Path);

                                                FolderInfo rootfolderinfo = null;
                                                m_PS.TryToGetFolderById(SubFolderIDGetSet.Id, out rootfolderinfo);
                                                try
                                                {
                                                    // First attempt: read the folder's message list with
                                                    // GetContents and pass it to FunToExportPstMIC, with
                                                    // false as the last argument.
                                                    MessageInfoCollection messageInfoCollection = rootfolderinfo.GetContents();
                                                    FunToExportPstMIC(strFinalPathPST1, SubFolderIDGetSet, RootFolderIDGetSet, messageInfoCollection, false);
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n__\n\n\n");
                                                    // Only this exact exception message starts the
                                                    // fallback. Any other error is logged here and
                                                    // nothing more is tried for this node.
                                                    if (ex.Message.Equals("Could not read messages in folder"))
                                                    {
                                                        if (this.m_PS != null)
                                                        {
                                                            this.m_PS.Dispose();
                                                        }
                                                        // The fallback disposes the store, opens the same
                                                        // file again through the FromFile overload that
                                                        // takes false, and looks the folder up again by Id.
                                                        this.m_PS = PersonalStorage.FromFile(RootFolderIDGetSet.Path, false);

                                                        FolderInfo rootfolderinfo1 = null;
                                                        this.m_PS.TryToGetFolderById(SubFolderIDGetSet.Id, out rootfolderinfo1);

                                                        // FindMessages takes the folder's EntryIdString and
                                                        // returns message ID strings. FunToExportPstMID
                                                        // exports from this list in place of the info
                                                        // collection.
                                                        IList<string> messageIdCollection = this.m_PS.FindMessages(rootfolderinfo1.EntryIdString);
                                                        this.FunToExportPstMID(strFinalPathPST1, SubFolderIDGetSet, RootFolderIDGetSet, messageIdCollection, false);
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception ex1)
                                        {
                                            // Errors from opening the store, from the lookup or
                                            // from the fallback end up here. They are logged with
                                            // a stack trace, m_PS is disposed, and the short form
                                            // goes to the outer log only when m_BoolLogReport is
                                            // set; the walk then continues with the next node.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                            if (this.m_PS != null)
                                            {
                                                this.m_PS.Dispose();
                                            }

                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                        }
                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("MBOX File"))
                                    {
                                        if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                        {
                                            // Same licence rule as in the state-1 branch: the type
                                            // is MBOX File, so the export happens only when
                                            // funToValidateLicense accepts the root's RootID.
                                            if (!SubFolderIDGetSet.Type.Equals("MBOX File") || funToValidateLicense(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID))
                                            {
                                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                                {
                                                    ExportMboxToMBOX(childpath);
                                                }
                                                else
                                                {
                                                    ExportMBOXFolder(childpath, SubFolderIDGetSet.Path);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!SubFolderIDGetSet.Type.Equals("MBOX File") || funToValidateLicenseFree(RootFolderIDGetSet.RootID, RootFolderIDGetSet.RootID))
                                            {
                                                if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                                {
                                                    ExportMboxToMBOX(childpath);
                                                }
                                                else
                                                {
                                                    ExportMBOXFolder(childpath, SubFolderIDGetSet.Path);
                                                }
                                            }
                                        }

                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("EML Folder"))
                                    {
                                        // An EML folder that is not in state 1 is converted here
                                        // file by file for every target except MBOX. A failing
                                        // file is logged and skipped, and a failure around the
                                        // whole folder is caught by this try's handler.
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursiveEMLFolderToMBOX(childpath, SubFolderIDGetSet.Path, false);
                                            }
                                            else
                                            {
                                                // Builds the output folder path as at the top of the
                                                // method, but the accumulator starts as null, so
                                                // leading empty segments are kept as separators. For
                                                // example, \\srv\share splits into two empty
                                                // strings, srv and share, and rejoins as \\srv\share
                                                // without a separate fix-up.
                                                string[] strPathSplitted = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", "")).Split('\\');
                                                string strMainData = null;

                                                foreach (string strPath in strPathSplitted)
                                                {
                                                    if (strMainData == null)
                                                    {
                                                        strMainData = strPath.Trim();
                                                    }
                                                    else
                                                    {
                                                        strMainData = strMainData + @"\" + strPath.Trim();
                                                    }
                                                }

                                                // searchPattern limits the listing to .eml files.
                                                // Directory.GetFiles with a pattern lists only the
                                                // top directory, so subfolders of the node's Path
                                                // are not read.
                                                string folderpath = "";
                                                string searchPattern = "*.eml";
                                                string InputPath = funToVerifyLongPath(SubFolderIDGetSet.Path);
                                                string[] files = null;

                                                try
                                                {
                                                    // The first listing uses the path exactly as
                                                    // funToVerifyLongPath returned it. Any exception
                                                    // leads to a single retry with an extended-length
                                                    // prefix.
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }
                                                catch (Exception)
                                                {
                                                    // A UNC path loses its leading backslashes and gets
                                                    // the \\?\UNC\ prefix, so \\srv\share\mail becomes
                                                    // \\?\UNC\srv\share\mail. The result already starts
                                                    // with \\?\, so the drive test that follows leaves
                                                    // it alone.
                                                    if (InputPath.StartsWith(@"\\") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = InputPath.TrimStart('\\');
                                                        InputPath = @"\\?\UNC\" + InputPath;
                                                    }

                                                    // A drive path such as C:\mail gets the plain \\?\
                                                    // prefix and becomes \\?\C:\mail. A path that
                                                    // already carries the prefix is left unchanged.
                                                    if (InputPath.Contains(":") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = @"\\?\" + InputPath;
                                                    }



                                                    // The retry has no handler of its own. A second
                                                    // failure goes to the folder-level catch, and no
                                                    // file of this folder is exported.
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }




                                                // iTotal is the number of files listed. It is passed
                                                // to strToCreateDirectory along with the output
                                                // path, and the returned folderpath is where every
                                                // item of this folder is written.
                                                int iTotal = files.Length;
                                                folderpath = strToCreateDirectory(strMainData, iTotal);

                                                // i numbers the items from 1 for the progress bar
                                                // and label. TotalSizeOfData sums the lengths of the
                                                // processed files for the usage totals written after
                                                // the loop, and MaxSizeLimit caps those totals in
                                                // free or expired mode.
                                                int i = 1;
                                                long TotalSizeOfData = 0;
                                                long MaxSizeLimit = 268435456000;

                                                // The bar's Maximum becomes the file count, so Value
                                                // i runs from 1 to iTotal. With no files, Maximum
                                                // stays 0, and the end-of-run code deals with a zero
                                                // maximum.
                                                this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));

                                                // The created flags and workbooks are cleared so
                                                // each folder starts its own table output.
                                                // funToExportInCsv takes no output path, and
                                                // funToSaveCsvXlsxJson receives folderpath after the
                                                // loop, so table output gathered from this folder is
                                                // saved there once.
                                                m_bContactCreated = false;
                                                m_bDistListCreated = false;
                                                m_bCalendarCreated = false;
                                                m_bTaskCreated = false;
                                                m_bEmailCreated = false;

                                                m_Workbook_Email = null;
                                                m_Workbook_Contact = null;
                                                m_Workbook_Calendar = null;
                                                m_Workbook_Task = null;
                                                m_Workbook_DistList = null;


                                                // Files are handled in the order GetFiles returns
                                                // them. Each file has its own try, so a bad file is
                                                // logged and the loop goes on.
                                                foreach (string file in files)
                                                {
                                                    try
                                                    {
                                                        string fileLongPath = funToVerifyLongPath(file);

                                                        if (m_bool)
                                                            break;

                                                        // Before each file in free or expired mode, the
                                                        // running total plus the stored m_UsedSizeFree is
                                                        // compared with MaxSizeLimit. Once it reaches the
                                                        // cap, the loop stops and the remaining files are
                                                        // not exported. A file that starts below the cap is
                                                        // still exported in full, even if it takes the total
                                                        // past the cap.
                                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                                        {
                                                            if ((TotalSizeOfData + CForLaunchUp.m_UsedSizeFree) >= MaxSizeLimit)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        // The progress updates have their own empty handler,
                                                        // so a failure to update the controls does not skip
                                                        // the item.
                                                        try
                                                        {
                                                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = i; }));
                                                            // For the second of five files, the label reads
                                                            // Exporting item No.- 2 of 5.
                                                            this.label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        
                                                        string strItemCountString = "";
                                                        EmlLoadOptions loadOptions = new EmlLoadOptions();
                                                        // The file is loaded as a MapiMessage with default
                                                        // EmlLoadOptions. A load failure goes to the
                                                        // per-file catch, and the item is skipped.
                                                        MapiMessage msgtoconvert = MapiMessage.Load(fileLongPath, loadOptions);

                                                        // Only messages accepted by
                                                        // funToReturnFurtherProcess are exported and counted
                                                        // toward TotalSizeOfData. Rejected ones are passed
                                                        // over without a log entry.
                                                        if (funToReturnFurtherProcess(msgtoconvert))
                                                        {
                                                            FileInfo fileInfo = new FileInfo(fileLongPath);
                                                            // The source file's length on disk, not the size of
                                                            // what is written, is what feeds the usage totals.
                                                            TotalSizeOfData += (int)fileInfo.Length;

                                                            // m_Choosed holds a single string, so at most one of
                                                            // the following format blocks runs for each item. A
                                                            // value matching none of them exports nothing but
                                                            // still counts the file's size.
                                                            if (Kernel_Email_Converter.m_Choosed == "PDF")
                                                            {
                                                                // Attachments are saved into folderpath when
                                                                // m_BoolSaveAttachment is set. For PDF only,
                                                                // m_BoolAttachmentAsPDF also passes the message to
                                                                // Export_Operation_Selected.FunToSaveAttachmentAsPDF.
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                if (m_BoolAttachmentAsPDF)
                                                                    Export_Operation_Selected.FunToSaveAttachmentAsPDF(msgtoconvert, folderpath, 1);

                                                                // The file name comes from FunToReturnNameType with
                                                                // m_FileNamingIndex. Splitting on the characters
                                                                // that Path.GetInvalidFileNameChars lists and
                                                                // joining the pieces removes them, so Re: Q1/Q2?
                                                                // becomes Re Q1Q2.
                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                // A name that ends up empty, or exactly equal to
                                                                // con, which is a reserved device name on Windows,
                                                                // is replaced by Empty.
                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                // FunToReturnAcceptedPath receives the full
                                                                // candidate path, for example D:\Out\Mail\Re
                                                                // Q1Q2.pdf, and funToExportInPDF writes to the path
                                                                // it returns.
                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".pdf");
                                                                funToExportInPDF(msgtoconvert, "MSG", strpathpdf);
                                                            }


                                                            // DOC output follows the PDF steps without the
                                                            // attachments-as-PDF option.
                                                            if (Kernel_Email_Converter.m_Choosed == "DOC")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                // The .doc path is built the same way and passed to
                                                                // funToExportInDOC; the variable keeps the name
                                                                // strpathpdf whatever the extension.
                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".doc");
                                                                funToExportInDOC(msgtoconvert, "MSG", strpathpdf);
                                                            }



                                                            // DOCX output uses the same naming with a .docx
                                                            // extension and writes through funToExportInDOCX.
                                                            if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".docx");
                                                                funToExportInDOCX(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            // HTML output writes a .html file through
                                                            // funToExportInHTML under the cleaned name.
                                                            if (Kernel_Email_Converter.m_Choosed == "HTML")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".html");
                                                                funToExportInHTML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            // MHT output writes a .mht file through
                                                            // funToExportInMHT.
                                                            if (Kernel_Email_Converter.m_Choosed == "MHT")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".mht");
                                                                funToExportInMHT(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            // EML output saves the message as .eml through
                                                            // funToExportInEML under the derived name.
                                                            if (Kernel_Email_Converter.m_Choosed == "EML")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                funToExportInEML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            // MSG output writes a .msg file through
                                                            // funToExportInMSG. Every exporter here is passed
                                                            // the literal MSG as its second argument, whatever
                                                            // the source type.
                                                            if (Kernel_Email_Converter.m_Choosed == "MSG")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".msg");
                                                                funToExportInMSG(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            // The _SEP formats save attachments with
                                                            // FunToSaveAttachmentForCSV, which returns their
                                                            // paths. Without m_BoolSaveAttachment, the list
                                                            // stays null and is passed on as null.
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                     list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }

                                                                // path_of_attachment_folders is always
                                                                // folderpath\Attachments_Stored and is passed
                                                                // whether or not any attachments were saved.
                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                // A per-item path ending in .eml is built from the
                                                                // cleaned name and handed to funToExportInCsvSep
                                                                // along with the attachment list.
                                                                string strpathpdf11 = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                funToExportInCsvSep(msgtoconvert, "MSG", strpathpdf11, list_attachment_path, path_of_attachment_folders);
                                                            }
                                                            // The plain CSV, JSON and XLSX formats take no
                                                            // per-item path. funToExportInCsv gets the message,
                                                            // the attachment paths and the attachment folder,
                                                            // and the table is saved after the loop.
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }
                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";
                                                                funToExportInCsv(msgtoconvert, "MSG", list_attachment_path, path_of_attachment_folders);
                                                            }


                                                        }

                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        // A failing file is logged with its stack trace, and
                                                        // also to the outer log when m_BoolLogReport is set;
                                                        // the loop then goes on to the next file.
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                    // i advances after the catch, so a failed file still
                                                    // uses up its number and the next label shows the
                                                    // following index.
                                                    i = i + 1;
                                                }
                                                // Runs once per folder after the loop, also after a
                                                // stop or the size cap, so the table output for
                                                // items already done is still saved to folderpath.
                                                funToSaveCsvXlsxJson(folderpath);

                                                // Usage totals are written only when something was
                                                // counted. Licensed runs add TotalSizeOfData to
                                                // m_UsedSize and store it encrypted in both registry
                                                // keys; free or expired runs add it to
                                                // m_UsedSizeFree and store it in m_LMkey only.
                                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // For example, with m_UsedSize at 1000 and two
                                                            // counted files of 300 and 200, the new total is
                                                            // 1500. That total is turned to text, encrypted with
                                                            // funToIV and funToAESKEY, and written as v12.
                                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSize.ToString();

                                                            if (KeyTaken != "")
                                                            {
                                                                KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());

                                                                //HKEY_LOCAL_MACHINE
                                                                m_LMkey.SetValue("v12", KeyTaken);

                                                                //HKEY_CURRENT_USER
                                                                m_CUkey.SetValue("v12", KeyTaken);
                                                            }
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // Adding after each folder lets the cap check in the
                                                            // next folder see this folder's total. A failure
                                                            // while writing the value is logged, and the export
                                                            // carries on.
                                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSizeFree.ToString();
                                                            KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());
                                                            //HKEY_LOCAL_MACHINE
                                                            m_LMkey.SetValue("v7", KeyTaken);
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            // Catches failures outside the per-file handler, such
                                            // as a second listing failure or an error from
                                            // strToCreateDirectory. This node is abandoned, and
                                            // the walk moves on to the next one.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (this.m_PS != null)
                                            {
                                                this.m_PS.Dispose();
                                            }

                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + "______________________________________" + "\n");
                                        }


                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("EMLX Folder"))
                                    {
                                        // EMLX folders that are not in state 1 follow the same
                                        // per-file steps as EML folders; only the pattern and the
                                        // load options differ.
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursiveEMLXFolderToMBOX(childpath, SubFolderIDGetSet.Path, false);
                                            }
                                            else
                                            {
                                                string[] strPathSplitted = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", "")).Split('\\');
                                                string strMainData = null;

                                                foreach (string strPath in strPathSplitted)
                                                {
                                                    if (strMainData == null)
                                                    {
                                                        strMainData = strPath.Trim();
                                                    }
                                                    else
                                                    {
                                                        strMainData = strMainData + @"\" + strPath.Trim();
                                                    }
                                                }

                                                string folderpath = "";
                                                // Only .emlx files in the top directory of the
                                                // node's Path are listed.
                                                string searchPattern = "*.emlx";
                                                string InputPath = funToVerifyLongPath(SubFolderIDGetSet.Path);
                                                string[] files = null;


                                                try
                                                {
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }
                                                catch (Exception)
                                                {
                                                    // Same extended-length retry as for EML; for
                                                    // example, \\srv\share\emlx becomes
                                                    // \\?\UNC\srv\share\emlx before the second listing.
                                                    if (InputPath.StartsWith(@"\\") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = InputPath.TrimStart('\\');
                                                        InputPath = @"\\?\UNC\" + InputPath;
                                                    }

                                                    if (InputPath.Contains(":") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = @"\\?\" + InputPath;
                                                    }



                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }




                                                int iTotal = files.Length;
                                                folderpath = strToCreateDirectory(strMainData, iTotal);

                                                int i = 1;
                                                long TotalSizeOfData = 0;
                                                long MaxSizeLimit = 268435456000;

                                                this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));

                                                m_bContactCreated = false;
                                                m_bDistListCreated = false;
                                                m_bCalendarCreated = false;
                                                m_bTaskCreated = false;
                                                m_bEmailCreated = false;

                                                m_Workbook_Email = null;
                                                m_Workbook_Contact = null;
                                                m_Workbook_Calendar = null;
                                                m_Workbook_Task = null;
                                                m_Workbook_DistList = null;

                                                foreach (string file in files)
                                                {
                                                    try
                                                    {
                                                        string fileLongPath = funToVerifyLongPath(file);

                                                        if (m_bool)
                                                            break;

                                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                                        {
                                                            // In free or expired mode, the cap adds this
                                                            // folder's running total to the stored free total,
                                                            // exactly as in the EML loop.
                                                            if ((TotalSizeOfData + CForLaunchUp.m_UsedSizeFree) >= MaxSizeLimit)
                                                            {
                                                                break;
                                                            }
                                                        }

                                                        try
                                                        {
                                                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = i; }));
                                                            this.label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        
                                                        string strItemCountString = "";
                                                        // EMLX files load with EmlxLoadOptions with
                                                        // PreserveEmbeddedMessageFormat set to true, unlike
                                                        // the default EmlLoadOptions used for EML files.
                                                        EmlxLoadOptions loadOptions = new EmlxLoadOptions();
                                                        loadOptions.PreserveEmbeddedMessageFormat = true;
                                                        MapiMessage msgtoconvert = MapiMessage.Load(fileLongPath, loadOptions);
                                                        if (funToReturnFurtherProcess(msgtoconvert))
                                                        {
                                                            FileInfo fileInfo = new FileInfo(fileLongPath);
                                                            // Only items accepted by funToReturnFurtherProcess
                                                            // add their length to this folder's total.
                                                            TotalSizeOfData += (int)fileInfo.Length;

                                                            if (Kernel_Email_Converter.m_Choosed == "PDF")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                if (m_BoolAttachmentAsPDF)
                                                                    Export_Operation_Selected.FunToSaveAttachmentAsPDF(msgtoconvert, folderpath, 1);

                                                                // A name such as Q3 report: draft loses the colon
                                                                // and becomes Q3 report draft before the extension
                                                                // is added.
                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".pdf");
                                                                funToExportInPDF(msgtoconvert, "MSG", strpathpdf);
                                                            }


                                                            if (Kernel_Email_Converter.m_Choosed == "DOC")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".doc");
                                                                funToExportInDOC(msgtoconvert, "MSG", strpathpdf);
                                                            }



                                                            if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".docx");
                                                                funToExportInDOCX(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed == "HTML")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }


                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".html");
                                                                funToExportInHTML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MHT")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".mht");
                                                                funToExportInMHT(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "EML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                funToExportInEML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MSG")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".msg");
                                                                funToExportInMSG(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            // For CSV_SEP, JSON_SEP and XLSX_SEP, the cleaned
                                                            // item name feeds an .eml path that is given to
                                                            // funToExportInCsvSep.
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                     list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }

                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf1 = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                funToExportInCsvSep(msgtoconvert, "MSG", strpathpdf1, list_attachment_path, path_of_attachment_folders);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }
                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";
                                                                funToExportInCsv(msgtoconvert, "MSG", list_attachment_path, path_of_attachment_folders);
                                                            }

                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                    // The counter moves on after every file, failed ones
                                                    // included.
                                                    i = i + 1;
                                                }
                                                // Saves any table output gathered for this EMLX
                                                // folder.
                                                funToSaveCsvXlsxJson(folderpath);

                                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // Licensed total update, the same as in the EML
                                                            // branch; both keys receive the same encrypted text.
                                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSize.ToString();

                                                            if (KeyTaken != "")
                                                            {
                                                                KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());

                                                                //HKEY_LOCAL_MACHINE
                                                                m_LMkey.SetValue("v12", KeyTaken);

                                                                //HKEY_CURRENT_USER
                                                                m_CUkey.SetValue("v12", KeyTaken);
                                                            }
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // Free total update for this EMLX folder, written to
                                                            // m_LMkey only.
                                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSizeFree.ToString();
                                                            KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());
                                                            //HKEY_LOCAL_MACHINE
                                                            m_LMkey.SetValue("v7", KeyTaken);
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            // A failure around the whole EMLX folder is logged,
                                            // and the next node follows.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (this.m_PS != null)
                                            {
                                                this.m_PS.Dispose();
                                            }

                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + "______________________________________" + "\n");
                                        }


                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("MSG Folder"))
                                    {
                                        // MSG folders that are not in state 1 follow the same
                                        // per-file steps, with MsgLoadOptions and a conversion
                                        // step before attachments are saved.
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursiveMSGFolderToMBOX(childpath, SubFolderIDGetSet.Path, false);
                                            }
                                            else
                                            {
                                                string[] strPathSplitted = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", "")).Split('\\');
                                                string strMainData = null;

                                                foreach (string strPath in strPathSplitted)
                                                {
                                                    if (strMainData == null)
                                                    {
                                                        strMainData = strPath.Trim();
                                                    }
                                                    else
                                                    {
                                                        strMainData = strMainData + @"\" + strPath.Trim();
                                                    }
                                                }

                                                string folderpath = "";
                                                // Lists only the .msg files directly inside the
                                                // node's folder.
                                                string searchPattern = "*.msg";
                                                string InputPath = funToVerifyLongPath(SubFolderIDGetSet.Path);
                                                string[] files = null;

                                                try
                                                {
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }
                                                catch (Exception)
                                                {
                                                    // Same one-time long-path retry; a UNC source is
                                                    // rewritten under \\?\UNC\ before the second
                                                    // listing.
                                                    if (InputPath.StartsWith(@"\\") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = InputPath.TrimStart('\\');
                                                        InputPath = @"\\?\UNC\" + InputPath;
                                                    }

                                                    if (InputPath.Contains(":") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = @"\\?\" + InputPath;
                                                    }
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }



                                                int iTotal = files.Length;
                                                folderpath = strToCreateDirectory(strMainData, iTotal);

                                                int i = 1;
                                                long TotalSizeOfData = 0;
                                                long MaxSizeLimit = 268435456000;

                                                this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));

                                                m_bContactCreated = false;
                                                m_bDistListCreated = false;
                                                m_bCalendarCreated = false;
                                                m_bTaskCreated = false;
                                                m_bEmailCreated = false;

                                                m_Workbook_Email = null;
                                                m_Workbook_Contact = null;
                                                m_Workbook_Calendar = null;
                                                m_Workbook_Task = null;
                                                m_Workbook_DistList = null;

                                                foreach (string file in files)
                                                {
                                                    try
                                                    {
                                                        string fileLongPath = funToVerifyLongPath(file);

                                                        if (m_bool)
                                                            break;

                                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                                        {
                                                            if ((TotalSizeOfData + CForLaunchUp.m_UsedSizeFree) >= MaxSizeLimit)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        try
                                                        {
                                                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = i; }));
                                                            this.label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        
                                                        string strItemCountString = "";
                                                        // MSG files load with default MsgLoadOptions.
                                                        MsgLoadOptions loadOptions = new MsgLoadOptions();
                                                        MapiMessage msgtoconvert = MapiMessage.Load(fileLongPath, loadOptions);
                                                        if (funToReturnFurtherProcess(msgtoconvert))
                                                        {
                                                            FileInfo fileInfo = new FileInfo(fileLongPath);
                                                            TotalSizeOfData += (int)fileInfo.Length;

                                                            if (Kernel_Email_Converter.m_Choosed == "PDF")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                {
                                                                    // For MSG sources, the attachment saver is given a
                                                                    // MailMessage made by ToMailMessage that keeps the
                                                                    // original addresses, the embedded message format
                                                                    // and the RTF content, with a last argument of 0.
                                                                    // EML and EMLX sources pass the MapiMessage with 1.
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                    
                                                                }
                                                                    
                                                                // The attachments-as-PDF call still takes the
                                                                // MapiMessage, not the converted MailMessage.
                                                                if (m_BoolAttachmentAsPDF)
                                                                    Export_Operation_Selected.FunToSaveAttachmentAsPDF(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".pdf");
                                                                funToExportInPDF(msgtoconvert, "MSG", strpathpdf);
                                                            }


                                                            if (Kernel_Email_Converter.m_Choosed == "DOC")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                {
                                                                    // The same conversion is built again for DOC output;
                                                                    // each format block creates its own
                                                                    // MailConversionOptions.
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                    
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".doc");
                                                                funToExportInDOC(msgtoconvert, "MSG", strpathpdf);
                                                            }



                                                            if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                   
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".docx");
                                                                funToExportInDOCX(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed == "HTML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                   
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".html");
                                                                funToExportInHTML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MHT")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                    
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".mht");
                                                                funToExportInMHT(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "EML")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                    
                                                                }

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                funToExportInEML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MSG")
                                                            {
                                                                if(m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                    
                                                                }

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".msg");
                                                                funToExportInMSG(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            // The _SEP formats call FunToSaveAttachmentForCSV on
                                                            // the MapiMessage directly, without the MailMessage
                                                            // conversion used by the document formats.
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                     list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }

                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf1 = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                funToExportInCsvSep(msgtoconvert, "MSG", strpathpdf1, list_attachment_path, path_of_attachment_folders);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }
                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";
                                                                funToExportInCsv(msgtoconvert, "MSG", list_attachment_path, path_of_attachment_folders);
                                                            }

                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                    i = i + 1;
                                                }

                                                // Saves the table output gathered for this MSG
                                                // folder.
                                                funToSaveCsvXlsxJson(folderpath);

                                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // m_UsedSize grows by this folder's counted file
                                                            // lengths before the encrypted text is written to
                                                            // both keys.
                                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSize.ToString();

                                                            if (KeyTaken != "")
                                                            {
                                                                KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());

                                                                //HKEY_LOCAL_MACHINE
                                                                m_LMkey.SetValue("v12", KeyTaken);

                                                                //HKEY_CURRENT_USER
                                                                m_CUkey.SetValue("v12", KeyTaken);
                                                            }
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // For free or expired runs, the MSG folder's total
                                                            // is added to m_UsedSizeFree and stored in the
                                                            // machine key.
                                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSizeFree.ToString();
                                                            KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());
                                                            //HKEY_LOCAL_MACHINE
                                                            m_LMkey.SetValue("v7", KeyTaken);
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            // Logs a failure around the whole MSG folder; the walk
                                            // moves on to the next node.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + "______________________________________" + "\n");
                                        }

                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("MBOX Folder") || SubFolderIDGetSet.Type.Equals("MBOX Root Folder"))
                                    {
                                        // MBOX Folder and MBOX Root Folder nodes are routed the
                                        // same way whatever their state image.
                                        if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                        {
                                            ExportMboxFolderToMBOX(childpath); //For MBOX Export
                                        }
                                        else
                                        {
                                            ExportMBOXFolderFile(childpath, SubFolderIDGetSet.Path);
                                        }
                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("EML File"))
                                    {
                                        // Single-file types again go to the search exporters with
                                        // only the tree node.
                                        this.ExportSearchEMLFolder(childpath);
                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("EMLX File"))
                                    {
                                        this.ExportSearchEMLXFolder(childpath);
                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("MSG File"))
                                    {
                                        this.ExportMSGFolderSearch(childpath);
                                    }
                                }
                                else
                                {
                                    // Reached only by a root node listed with state image 2:
                                    // state-1 nodes take the first branch, and every other listed
                                    // node has a parent. Only EML, EMLX and MSG folders, MBOX
                                    // folders and OST/PST types are handled here.
                                    if (SubFolderIDGetSet.Type.Equals("EML Folder"))
                                    {
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursiveEMLFolderToMBOX(childpath, SubFolderIDGetSet.Path, false);
                                            }
                                            else
                                            {
                                                // The output folder path is built as in the child
                                                // branch. For a root node the tree path is just its
                                                // text, so D:\Out with a root text of Mail gives
                                                // D:\Out\Mail.
                                                string[] strPathSplitted = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", "")).Split('\\');
                                                string strMainData = null;

                                                foreach (string strPath in strPathSplitted)
                                                {
                                                    if (strMainData == null)
                                                    {
                                                        strMainData = strPath.Trim();
                                                    }
                                                    else
                                                    {
                                                        strMainData = strMainData + @"\" + strPath.Trim();
                                                    }
                                                }

                                                string folderpath = "";
                                                // Again, only .eml files at the top level of the
                                                // root's Path are converted.
                                                string searchPattern = "*.eml";
                                                string InputPath = funToVerifyLongPath(SubFolderIDGetSet.Path);
                                                string[] files = null;
                                                // Listing with the same one-time long-path retry as
                                                // the child branch.
                                                try
                                                {
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }
                                                catch (Exception)
                                                {
                                                    if (InputPath.StartsWith(@"\\") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = InputPath.TrimStart('\\');
                                                        InputPath = @"\\?\UNC\" + InputPath;
                                                    }

                                                    if (InputPath.Contains(":") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = @"\\?\" + InputPath;
                                                    }


                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }

                                                int iTotal = files.Length;
                                                folderpath = strToCreateDirectory(strMainData, iTotal);

                                                int i = 1;
                                                long TotalSizeOfData = 0;
                                                long MaxSizeLimit = 268435456000;

                                                // The bar's Maximum becomes this root folder's file
                                                // count.
                                                this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));

                                                m_bContactCreated = false;
                                                m_bDistListCreated = false;
                                                m_bCalendarCreated = false;
                                                m_bTaskCreated = false;
                                                m_bEmailCreated = false;

                                                m_Workbook_Email = null;
                                                m_Workbook_Contact = null;
                                                m_Workbook_Calendar = null;
                                                m_Workbook_Task = null;
                                                m_Workbook_DistList = null;


                                                foreach (string file in files)
                                                {
                                                    try
                                                    {
                                                        string fileLongPath = funToVerifyLongPath(file);

                                                        if (m_bool)
                                                            break;

                                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                                        {
                                                            // Free-mode cap, checked before each file as in the
                                                            // child branch.
                                                            if ((TotalSizeOfData + CForLaunchUp.m_UsedSizeFree) >= MaxSizeLimit)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        try
                                                        {
                                                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = i; }));
                                                            this.label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        
                                                        string strItemCountString = "";
                                                        EmlLoadOptions loadOptions = new EmlLoadOptions();
                                                        // Loaded with default EmlLoadOptions, like the child
                                                        // EML branch.
                                                        MapiMessage msgtoconvert = MapiMessage.Load(fileLongPath, loadOptions);
                                                       
                                                        // Rejected messages are neither exported nor
                                                        // counted.
                                                        if (funToReturnFurtherProcess(msgtoconvert))
                                                        {
                                                            FileInfo fileInfo = new FileInfo(fileLongPath);
                                                            TotalSizeOfData += (int)fileInfo.Length;

                                                            if (Kernel_Email_Converter.m_Choosed == "PDF")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                if (m_BoolAttachmentAsPDF)
                                                                    Export_Operation_Selected.FunToSaveAttachmentAsPDF(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".pdf");
                                                                // The PDF goes to the path FunToReturnAcceptedPath
                                                                // returns. With m_BoolAttachmentAsPDF set, the
                                                                // message is also passed to
                                                                // Export_Operation_Selected.
                                                                funToExportInPDF(msgtoconvert, "MSG", strpathpdf);
                                                            }


                                                            if (Kernel_Email_Converter.m_Choosed == "DOC")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".doc");
                                                                funToExportInDOC(msgtoconvert, "MSG", strpathpdf);
                                                            }



                                                            if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".docx");
                                                                funToExportInDOCX(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed == "HTML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".html");
                                                                funToExportInHTML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MHT")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".mht");
                                                                funToExportInMHT(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "EML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".eml");
                                                                funToExportInEML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MSG")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".msg");
                                                                funToExportInMSG(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }

                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf1 = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                // Separate-file table formats call
                                                                // funToExportInCsvSep with the derived .eml path and
                                                                // the attachment details.
                                                                funToExportInCsvSep(msgtoconvert, "MSG", strpathpdf1, list_attachment_path, path_of_attachment_folders);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }
                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";
                                                                funToExportInCsv(msgtoconvert, "MSG", list_attachment_path, path_of_attachment_folders);
                                                            }


                                                        }

                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                    i = i + 1;
                                                }
                                                // Table output for this root folder is saved once,
                                                // after the loop.
                                                funToSaveCsvXlsxJson(folderpath);

                                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // m_UsedSize gains this folder's counted total
                                                            // before it is encrypted and written to both keys.
                                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSize.ToString();

                                                            if (KeyTaken != "")
                                                            {
                                                                KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());

                                                                //HKEY_LOCAL_MACHINE
                                                                m_LMkey.SetValue("v12", KeyTaken);

                                                                //HKEY_CURRENT_USER
                                                                m_CUkey.SetValue("v12", KeyTaken);
                                                            }
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // m_UsedSizeFree gains the same total, so a later
                                                            // folder's cap check starts from the higher figure.
                                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSizeFree.ToString();
                                                            KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());
                                                            //HKEY_LOCAL_MACHINE
                                                            m_LMkey.SetValue("v7", KeyTaken);
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            // Folder-level errors for this root are logged, m_PS
                                            // is disposed if it is set, and the walk continues.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (this.m_PS != null)
                                            {
                                                this.m_PS.Dispose();
                                            }

                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + "______________________________________" + "\n");
                                        }


                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("EMLX Folder"))
                                    {
                                        // An EMLX root folder is converted file by file, like the
                                        // child EMLX case.
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursiveEMLXFolderToMBOX(childpath, SubFolderIDGetSet.Path, false);
                                            }
                                            else
                                            {
                                                string[] strPathSplitted = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", "")).Split('\\');
                                                string strMainData = null;

                                                foreach (string strPath in strPathSplitted)
                                                {
                                                    if (strMainData == null)
                                                    {
                                                        strMainData = strPath.Trim();
                                                    }
                                                    else
                                                    {
                                                        strMainData = strMainData + @"\" + strPath.Trim();
                                                    }
                                                }

                                                string folderpath = "";
                                                // Pattern *.emlx over the root's own directory only.
                                                string searchPattern = "*.emlx";
                                                string InputPath = funToVerifyLongPath(SubFolderIDGetSet.Path);
                                                string[] files = null;

                                                try
                                                {
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }
                                                catch (Exception)
                                                {
                                                    if (InputPath.StartsWith(@"\\") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = InputPath.TrimStart('\\');
                                                        InputPath = @"\\?\UNC\" + InputPath;
                                                    }

                                                    if (InputPath.Contains(":") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = @"\\?\" + InputPath;
                                                    }


                                                    // Second listing attempt after prefixing; a failure
                                                    // here goes to the folder-level catch.
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }



                                                int iTotal = files.Length;
                                                folderpath = strToCreateDirectory(strMainData, iTotal);

                                                int i = 1;
                                                long TotalSizeOfData = 0;
                                                // MaxSizeLimit is compared with totals built from
                                                // source file lengths.
                                                long MaxSizeLimit = 268435456000;
                                                this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));

                                                m_bContactCreated = false;
                                                m_bDistListCreated = false;
                                                m_bCalendarCreated = false;
                                                m_bTaskCreated = false;
                                                m_bEmailCreated = false;

                                                m_Workbook_Email = null;
                                                m_Workbook_Contact = null;
                                                m_Workbook_Calendar = null;
                                                m_Workbook_Task = null;
                                                m_Workbook_DistList = null;

                                                foreach (string file in files)
                                                {
                                                    try
                                                    {
                                                        string fileLongPath = funToVerifyLongPath(file);

                                                        if (m_bool)
                                                            break;

                                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                                        {
                                                            if ((TotalSizeOfData + CForLaunchUp.m_UsedSizeFree) >= MaxSizeLimit)
                                                            {
                                                                break;
                                                            }
                                                        }

                                                        try
                                                        {
                                                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = i; }));
                                                            this.label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        
                                                        string strItemCountString = "";
                                                        EmlxLoadOptions loadOptions = new EmlxLoadOptions();
                                                        // Embedded messages keep their format on load, as in
                                                        // the child EMLX branch.
                                                        loadOptions.PreserveEmbeddedMessageFormat = true;
                                                        MapiMessage msgtoconvert = MapiMessage.Load(fileLongPath, loadOptions);
                                                        if (funToReturnFurtherProcess(msgtoconvert))
                                                        {
                                                            FileInfo fileInfo = new FileInfo(fileLongPath);
                                                            TotalSizeOfData += (int)fileInfo.Length;

                                                            if (Kernel_Email_Converter.m_Choosed == "PDF")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                if (m_BoolAttachmentAsPDF)
                                                                    Export_Operation_Selected.FunToSaveAttachmentAsPDF(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".pdf");
                                                                // Writes the PDF for this EMLX item.
                                                                funToExportInPDF(msgtoconvert, "MSG", strpathpdf);
                                                            }


                                                            if (Kernel_Email_Converter.m_Choosed == "DOC")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".doc");
                                                                funToExportInDOC(msgtoconvert, "MSG", strpathpdf);
                                                            }



                                                            if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".docx");
                                                                funToExportInDOCX(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed == "HTML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }


                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".html");
                                                                funToExportInHTML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MHT")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".mht");
                                                                funToExportInMHT(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "EML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                funToExportInEML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MSG")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                    FunToSaveAttachment(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".msg");
                                                                funToExportInMSG(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }

                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf1 = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                // CSV_SEP-style export for an EMLX item, with the
                                                                // cleaned name and the attachment list.
                                                                funToExportInCsvSep(msgtoconvert, "MSG", strpathpdf1, list_attachment_path, path_of_attachment_folders);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }
                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";
                                                                funToExportInCsv(msgtoconvert, "MSG", list_attachment_path, path_of_attachment_folders);
                                                            }

                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                    i = i + 1;
                                                }
                                                // Saves the EMLX root folder's table output.
                                                funToSaveCsvXlsxJson(folderpath);

                                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSize.ToString();

                                                            if (KeyTaken != "")
                                                            {
                                                                // The encrypted total is written as v12 to both the
                                                                // machine and the user key.
                                                                KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());

                                                                //HKEY_LOCAL_MACHINE
                                                                m_LMkey.SetValue("v12", KeyTaken);

                                                                //HKEY_CURRENT_USER
                                                                m_CUkey.SetValue("v12", KeyTaken);
                                                            }
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // The free total is written as v7 to the machine key
                                                            // only.
                                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSizeFree.ToString();
                                                            KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());
                                                            //HKEY_LOCAL_MACHINE
                                                            m_LMkey.SetValue("v7", KeyTaken);
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            // Logs a failure around the EMLX root folder and moves
                                            // on.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (this.m_PS != null)
                                            {
                                                this.m_PS.Dispose();
                                            }

                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + "______________________________________" + "\n");
                                        }


                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("MSG Folder"))
                                    {
                                        // An MSG root folder is converted like the child MSG case.
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursiveMSGFolderToMBOX(childpath, SubFolderIDGetSet.Path, false);
                                            }
                                            else
                                            {
                                                string[] strPathSplitted = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", "")).Split('\\');
                                                string strMainData = null;

                                                foreach (string strPath in strPathSplitted)
                                                {
                                                    if (strMainData == null)
                                                    {
                                                        strMainData = strPath.Trim();
                                                    }
                                                    else
                                                    {
                                                        strMainData = strMainData + @"\" + strPath.Trim();
                                                    }
                                                }

                                                string folderpath = "";
                                                // Pattern *.msg over the root's own directory only.
                                                string searchPattern = "*.msg";
                                                string InputPath = funToVerifyLongPath(SubFolderIDGetSet.Path);
                                                string[] files = null;

                                                try
                                                {
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }
                                                catch (Exception)
                                                {
                                                    if (InputPath.StartsWith(@"\\") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = InputPath.TrimStart('\\');
                                                        InputPath = @"\\?\UNC\" + InputPath;
                                                    }

                                                    if (InputPath.Contains(":") && !InputPath.StartsWith(@"\\?\"))
                                                    {
                                                        InputPath = @"\\?\" + InputPath;
                                                    }


                                                    // Retry with the extended-length prefix; a second
                                                    // failure ends this folder.
                                                    files = Directory.GetFiles(InputPath, searchPattern);
                                                }


                                                int iTotal = files.Length;
                                                folderpath = strToCreateDirectory(strMainData, iTotal);

                                                int i = 1;
                                                long TotalSizeOfData = 0;
                                                long MaxSizeLimit = 268435456000;
                                                // The bar's Maximum becomes the number of .msg files
                                                // listed.
                                                this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = iTotal; }));

                                                m_bContactCreated = false;
                                                m_bDistListCreated = false;
                                                m_bCalendarCreated = false;
                                                m_bTaskCreated = false;
                                                m_bEmailCreated = false;

                                                m_Workbook_Email = null;
                                                m_Workbook_Contact = null;
                                                m_Workbook_Calendar = null;
                                                m_Workbook_Task = null;
                                                m_Workbook_DistList = null;

                                                foreach (string file in files)
                                                {
                                                    try
                                                    {
                                                        string fileLongPath = funToVerifyLongPath(file);

                                                        if (m_bool)
                                                            break;

                                                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                                        {
                                                            if ((TotalSizeOfData + CForLaunchUp.m_UsedSizeFree) >= MaxSizeLimit)
                                                            {
                                                                break;
                                                            }
                                                        }

                                                        try
                                                        {
                                                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = i; }));
                                                            this.label1.Invoke(new Action(() => { this.label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString(); }));
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        
                                                        string strItemCountString = "";

                                                        // Loads each .msg file with default MsgLoadOptions.
                                                        MsgLoadOptions loadOptions = new MsgLoadOptions();
                                                        MapiMessage msgtoconvert = MapiMessage.Load(fileLongPath, loadOptions);
                                                        if (funToReturnFurtherProcess(msgtoconvert))
                                                        {
                                                            FileInfo fileInfo = new FileInfo(fileLongPath);
                                                            TotalSizeOfData += (int)fileInfo.Length;

                                                            if (Kernel_Email_Converter.m_Choosed == "PDF")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    // Attachments are saved from the converted
                                                                    // MailMessage with a last argument of 0, as in the
                                                                    // child MSG branch.
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                }
                                                                    

                                                                if (m_BoolAttachmentAsPDF)
                                                                    Export_Operation_Selected.FunToSaveAttachmentAsPDF(msgtoconvert, folderpath, 1);

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }

                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".pdf");
                                                                // Writes the PDF for this MSG item.
                                                                funToExportInPDF(msgtoconvert, "MSG", strpathpdf);
                                                            }


                                                            if (Kernel_Email_Converter.m_Choosed == "DOC")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".doc");
                                                                funToExportInDOC(msgtoconvert, "MSG", strpathpdf);
                                                            }



                                                            if (Kernel_Email_Converter.m_Choosed == "DOCX")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".docx");
                                                                funToExportInDOCX(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed == "HTML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }


                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".html");
                                                                funToExportInHTML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MHT")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".mht");
                                                                funToExportInMHT(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "EML")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".eml");
                                                                funToExportInEML(msgtoconvert, "MSG", strpathpdf);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed == "MSG")
                                                            {
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    MailConversionOptions options = new MailConversionOptions();
                                                                    options.KeepOriginalEmailAddresses = true;
                                                                    options.PreserveEmbeddedMessageFormat = true;
                                                                    options.PreserveRtfContent = true;
                                                                    FunToSaveAttachment(msgtoconvert.ToMailMessage(options), folderpath, 0);
                                                                }
                                                                    

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf = FunToReturnAcceptedPath(folderpath + "\\" +  strItemCountString + ".msg");
                                                                funToExportInMSG(msgtoconvert, "MSG", strpathpdf);
                                                            }

                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV_SEP") || Kernel_Email_Converter.m_Choosed.Equals("JSON_SEP") || Kernel_Email_Converter.m_Choosed.Equals("XLSX_SEP"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                     list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }

                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";

                                                                strItemCountString = FunToReturnNameType(msgtoconvert, m_FileNamingIndex, 1);
                                                                strItemCountString = string.Concat(strItemCountString.Split(Path.GetInvalidFileNameChars())).Trim();

                                                                if (strItemCountString == "con" || strItemCountString == "")
                                                                {
                                                                    strItemCountString = "Empty";
                                                                }
                                                                string strpathpdf1 = FunToReturnAcceptedPath(folderpath + "\\" + strItemCountString + ".eml");
                                                                // Separate-file table export for an MSG item.
                                                                funToExportInCsvSep(msgtoconvert, "MSG", strpathpdf1, list_attachment_path, path_of_attachment_folders);
                                                            }
                                                            if (Kernel_Email_Converter.m_Choosed.Equals("CSV") || Kernel_Email_Converter.m_Choosed.Equals("JSON") || Kernel_Email_Converter.m_Choosed.Equals("XLSX"))
                                                            {
                                                                List<string> list_attachment_path = null;
                                                                if (m_BoolSaveAttachment)
                                                                {
                                                                    list_attachment_path = FunToSaveAttachmentForCSV(msgtoconvert, folderpath, 1);
                                                                }
                                                                string path_of_attachment_folders = folderpath + "\\" + "Attachments_Stored";
                                                                funToExportInCsv(msgtoconvert, "MSG", list_attachment_path, path_of_attachment_folders);
                                                            }

                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                                        if (m_BoolLogReport)
                                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                                    }
                                                    i = i + 1;
                                                }

                                                // Saves the MSG root folder's table output.
                                                funToSaveCsvXlsxJson(folderpath);

                                                if (!CForLaunchUp.m_bFreeVersion && !CForLaunchUp.m_bExpiredVersion)
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            CForLaunchUp.m_UsedSize = CForLaunchUp.m_UsedSize + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSize.ToString();

                                                            if (KeyTaken != "")
                                                            {
                                                                // Encrypted licensed total for the MSG root, written
                                                                // to both keys.
                                                                KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());

                                                                //HKEY_LOCAL_MACHINE
                                                                m_LMkey.SetValue("v12", KeyTaken);

                                                                //HKEY_CURRENT_USER
                                                                m_CUkey.SetValue("v12", KeyTaken);
                                                            }
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (TotalSizeOfData > 0)
                                                    {
                                                        try
                                                        {
                                                            // Free total for the MSG root, written to the
                                                            // machine key.
                                                            CForLaunchUp.m_UsedSizeFree = CForLaunchUp.m_UsedSizeFree + TotalSizeOfData;
                                                            string KeyTaken = CForLaunchUp.m_UsedSizeFree.ToString();
                                                            KeyTaken = AesOperation.Encrypt(KeyTaken, funToIV(), funToAESKEY());
                                                            //HKEY_LOCAL_MACHINE
                                                            m_LMkey.SetValue("v7", KeyTaken);
                                                        }
                                                        catch (Exception ex123)
                                                        {
                                                            WriteLog(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + ex123.StackTrace + "\n______________________________________\n\n\n");
                                                            if (m_BoolLogReport)
                                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex123.Message + "\n" + "______________________________________" + "\n");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            // Logs a failure around the MSG root folder and moves
                                            // on.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex2.Message + "\n" + "______________________________________" + "\n");
                                        }

                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("MBOX Folder") || SubFolderIDGetSet.Type.Equals("MBOX Root Folder"))
                                    {
                                        // An MBOX root in state 2 takes the same routes as an MBOX
                                        // child node.
                                        if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                        {
                                            ExportMboxFolderToMBOX(childpath); //For MBOX Export
                                        }
                                        else
                                        {
                                            ExportMBOXFolderFile(childpath, SubFolderIDGetSet.Path);
                                        }
                                    }
                                    else if (SubFolderIDGetSet.Type.Equals("OST/PST"))
                                    {
                                        // An OST/PST root in state 2 goes to
                                        // ExportRecursivePstToMBOX with false for MBOX output. Any
                                        // other target reads only the root folder's own messages.
                                        try
                                        {
                                            if (Kernel_Email_Converter.m_Choosed == "MBOX")
                                            {
                                                ExportRecursivePstToMBOX(childpath, SubFolderIDGetSet.Id, SubFolderIDGetSet.Path, false);
                                            }
                                            else
                                            {
                                                // The output path is the root's tree path with
                                                // colons removed, appended to m_MainPath and
                                                // adjusted by funToMakeDirAcceptable.
                                                string strFinalPathPST1 = (Kernel_Email_Converter.m_MainPath + "\\" + childpath.FullPath.Replace(":", ""));
                                                strFinalPathPST1 = funToMakeDirAcceptable(strFinalPathPST1);

                                                // For a root node, RootFolderIDGetSet and
                                                // SubFolderIDGetSet come from the same Tag, so the
                                                // store path and the folder Id belong to the same
                                                // node.
                                                this.m_PS = PersonalStorage.FromFile(RootFolderIDGetSet.Path);

                                                FolderInfo rootfolderinfo = null;
                                                m_PS.TryToGetFolderById(SubFolderIDGetSet.Id, out rootfolderinfo);
                                                try
                                                {
                                                    // GetContents is tried first, and its message list
                                                    // goes to FunToExportPstMIC.
                                                    MessageInfoCollection messageInfoCollection = rootfolderinfo.GetContents();
                                                    FunToExportPstMIC(strFinalPathPST1, SubFolderIDGetSet, RootFolderIDGetSet, messageInfoCollection, false);
                                                }
                                                catch (Exception ex)
                                                {
                                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n__\n\n\n");
                                                    // Falls back only on this exact read error: reopen
                                                    // the store, find the folder again and export from
                                                    // the entry ID list.
                                                    if (ex.Message.Equals("Could not read messages in folder"))
                                                    {
                                                        if (this.m_PS != null)
                                                        {
                                                            this.m_PS.Dispose();
                                                        }
                                                        this.m_PS = PersonalStorage.FromFile(RootFolderIDGetSet.Path, false);

                                                        FolderInfo rootfolderinfo1 = null;
                                                        this.m_PS.TryToGetFolderById(SubFolderIDGetSet.Id, out rootfolderinfo1);

                                                        // FindMessages takes the folder's EntryIdString and
                                                        // returns message ID strings for FunToExportPstMID.
                                                        IList<string> messageIdCollection = this.m_PS.FindMessages(rootfolderinfo1.EntryIdString);
                                                        this.FunToExportPstMID(strFinalPathPST1, SubFolderIDGetSet, RootFolderIDGetSet, messageIdCollection, false);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex1)
                                        {
                                            // Logs the failure, disposes m_PS and continues with
                                            // the next node.
                                            WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                            if (this.m_PS != null)
                                            {
                                                this.m_PS.Dispose();
                                            }

                                            if (m_BoolLogReport)
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + "______________________________________" + "\n");
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                
                // Releases whatever stores m_PSDes and m_PS still reference when the walk ends,
                // for example an m_PS opened by an OST/PST folder export.
                if (this.m_PSDes != null) { this.m_PSDes.Dispose(); }
                if (this.m_PS != null) { this.m_PS.Dispose(); }
                // If m_bool is still true here, the walk was stopped, and the label reports an
                // abort instead of completion; button1 reads Done in both cases.
                if (m_bool)
                {
                    this.label1.Invoke(new Action(() => { this.label1.Text = "Data export aborted by the user."; }));
                    this.button1.Invoke(new Action(() => { this.button1.Text = "Done"; }));
                    try
                    {
                        // A zero Maximum, as when no folder set a count, is raised to 1 so the bar
                        // can be shown full. Otherwise Value jumps to the current Maximum.
                        if (this.progressBar1.Maximum == 0)
                        {
                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = 1; }));
                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = progressBar1.Maximum; }));
                        }
                        else
                        {
                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = progressBar1.Maximum; }));
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    // Normal end: completion text, Done on button1 and a full bar, using the same
                    // zero-maximum rule as the abort case.
                    this.label1.Invoke(new Action(() => { this.label1.Text = "Export Completed."; }));
                    this.button1.Invoke(new Action(() => { this.button1.Text = "Done"; }));
                    try
                    {
                        if (this.progressBar1.Maximum == 0)
                        {
                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Maximum = 1; }));
                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = progressBar1.Maximum; }));
                        }
                        else
                        {
                            this.progressBar1.Invoke(new Action(() => { this.progressBar1.Value = progressBar1.Maximum; }));
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                // Last-resort handler for anything that escaped the inner handlers. In this case
                // neither the completion text nor the abort text is shown.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n" + "______________________________________" + "\n");
            }

            // Runs after success, abort and failure alike: button2 is enabled again, and each
            // registry key is closed if it is not null.
            try
            {
                this.button2.Invoke(new Action(() => { this.button2.Enabled = true; }));

                // The keys stay open for the whole walk because every folder may write a total;
                // they are closed here.
                if (m_LMkey != null) { m_LMkey.Close(); }
                if (m_CUkey != null) { m_CUkey.Close(); }
            }
            catch(Exception)
            {

            }
        }
    }
}
