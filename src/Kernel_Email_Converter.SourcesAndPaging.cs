/*
 * Loads PST and OST files into the tree as sources, pages a viewed folder's items into the grid,
 * and removes sources. Adding and paging both run their store work on a new thread that uses the
 * shared m_PS field and reaches the controls through Invoke. Meanwhile the UI thread waits in a
 * modal wait dialog, which the thread closes when it ends. m_instanceBool is true for as long as
 * that thread runs. funToPage recomputes the window m_ViewInitial to m_ViewLast before CustomItems
 * reads it.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Shows the add dialog and adds one root node per chosen PST/OST file, with its whole
        /// folder tree, under the wait window. The other source types stay hidden in the dialog.
        /// </summary>
        public void funToAddSource()
        {
            try
            {
                new AddFileDialogMain() { Owner = this }.ShowDialog();
                // The dialog is modal, so its static choice fields are read only after it closes;
                // for any other choice nothing is added.
                if (AddFileDialogMain.m_StrChoosedSourceType == "PST" || AddFileDialogMain.m_StrChoosedSourceType == "OST")
                {
                    // The chosen files are copied into a new list before the worker thread starts,
                    // so the thread reads this list rather than the dialog's field.
                    List<string> lstFiles = new List<string>(AddFileDialogMain.m_StrChoosedSourceFiles);
                    WaitForm progressDialog = new WaitForm(1);
                    // This loop runs while the ShowDialog call below blocks the UI thread, and it
                    // closes that dialog through Invoke once every file has been tried.
                    new System.Threading.Thread(delegate ()
                    {
                        m_instanceBool = true;
                        foreach (string strFile in lstFiles)
                        {
                            // A file that fails is logged and shown to the user, and the loop
                            // moves on to the next file.
                            try
                            {
                                m_PS = PersonalStorage.FromFile(strFile);
                                // The root folder's entry id is used as both Id and RootID in the
                                // root's tag.
                                string strRootID = m_PS.RootFolder.EntryIdString;
                                TreeNode tRoot = new TreeNode(funToEditNodeName(Path.GetFileName(strFile), strFile));
                                tRoot.Tag = new FolderIdGetSet { Name = tRoot.Text, Id = strRootID, Path = strFile, StoreId = "", Type = "OST/PST", RootID = strRootID };
                                // Index 1 is the one tree icon no other node type takes.
                                tRoot.ImageIndex = 1;
                                tRoot.SelectedImageIndex = 1;
                                tRoot.ContextMenuStrip = cmsRemove;
                                tRoot.ToolTipText = "(" + AddFileDialogMain.m_StrChoosedSourceType + ") " + strFile;
                                // The child nodes are built from the subfolders while the store is
                                // still open, because it is disposed a few lines below.
                                tRoot.Nodes.AddRange(toReturnFilledNode(funPSTToReturnNode(m_PS.RootFolder.GetSubFolders(), strFile, strRootID)));
                                // New roots follow the Select All button: image index 2 gives a
                                // checked root with state image 1; any other index gives an
                                // unchecked root with state image 0.
                                tRoot.StateImageIndex = buttonSelectAll.ImageIndex == 2 ? 1 : 0;
                                tRoot.Checked = buttonSelectAll.ImageIndex == 2;
                                // The node is added through Invoke because this code runs off the
                                // UI thread.
                                treeView1.Invoke(new Action(() => treeView1.Nodes.Add(tRoot)));
                                // Each store is disposed and m_PS is cleared before the next file
                                // is opened.
                                m_PS.Dispose();
                                m_PS = null;
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                TopMostMessageBox.Show(strFile + "\n" + ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        m_instanceBool = false;
                        progressDialog.Invoke(new Action(() => progressDialog.Close()));
                    }).Start();
                    progressDialog.ShowDialog();
                    // This counts every root, including roots from earlier adds, so the tree view
                    // stays shown even if every new file failed.
                    if (treeView1.Nodes.Count > 0)
                    {
                        panelViewMain.Visible = false;
                        splitContainer1.Visible = true;
                        // The hidden Custom Range button gets its window here, on the UI thread;
                        // under Mono the next folder's Invoke on it never returns otherwise.
                        _ = buttonCustomRange.Handle;
                        sToolStripMenuItem.Enabled = true;
                        toolStripMenuItemExport.Enabled = true;
                        buttonRemoveAll.Text = "Remove All [" + funToGetRootCount().ToString() + "]";
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors raised on the UI thread arrive here; errors for each file are
                // handled inside the worker loop.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reloads the grid with the PST folder's items m_ViewInitial to m_ViewLast (runs off the UI
        /// thread, as NodeDualclick does).
        /// </summary>
        public void CustomItems()
        {
            try
            {
                // The stop flag is cleared first so an earlier cancel does not cut this load
                // short; the loop then checks it before each item.
                WaitForm_Outlook.m_stop = false;
                // The grid is cleared through Invoke because this runs on the worker thread.
                dataGridView1.Invoke(new Action(() => { dataGridView1.Rows.Clear(); }));
                m_PS = PersonalStorage.FromFile(m_ViewFile, false);
                FolderInfo destFolder = null;
                m_PS.TryToGetFolderById(m_ViewFolder, out destFolder);
                // The item count is m_ViewLast - m_ViewInitial; for a window of 100 to 150 this
                // reads 50 items, starting at item 100.
                foreach (MessageInfo msgInfo in destFolder.GetContents(m_ViewInitial, m_ViewLast - m_ViewInitial))
                {
                    if (WaitForm_Outlook.m_stop)
                    {
                        break;
                    }
                    toAddPSTMSG(msgInfo, funToReturnViewType(destFolder, "pst"));
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the grid keeps the rows added before it.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
            }
            // This sits outside the try, so the store is disposed whether the load succeeded or
            // failed.
            if (m_PS != null)
            {
                m_PS.Dispose();
                m_PS = null;
            }
        }

        /// <summary>
        /// Moves the view one bucket back or forward (step -1 or 1) and reloads the grid.
        /// </summary>
        private void funToPage(int step)
        {
            int iCount = Convert.ToInt32(m_ViewFolderCount);
            // Example with a bucket of 50 and 120 items, viewing 50 to 100: forward gives 100 to
            // min(120, 150) = 120, and back from there gives max(0, 50) = 50 to 100.
            m_ViewInitial = step > 0 ? m_ViewLast : Math.Max(0, m_ViewInitial - m_ViewBucketSize);
            m_ViewLast = Math.Min(iCount, m_ViewInitial + m_ViewBucketSize);
            // For the forward case in the example, this is 20.
            m_LastAddition = m_ViewLast - m_ViewInitial;
            // The label counts from 1, so the 100 to 120 window reads "101 to 120 items of 120".
            labelCountShow.Text = (m_ViewInitial + 1).ToString() + " to " + m_ViewLast.ToString() + " items of " + iCount.ToString();
            buttonBack.Enabled = m_ViewInitial > 0;
            buttonForward.Enabled = m_ViewLast < iCount;
            WaitForm_Outlook progressDialog = new WaitForm_Outlook(7);
            new System.Threading.Thread(delegate ()
            {
                m_instanceBool = true;
                CustomItems();
                m_instanceBool = false;
                progressDialog.Invoke(new Action(() => progressDialog.Close()));
            }).Start();
            progressDialog.ShowDialog();
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            funToPage(-1);
        }

        private void buttonForward_Click(object sender, EventArgs e)
        {
            funToPage(1);
        }

        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            // The value passed is true unless the button shows image 2, the same state that makes
            // new roots start checked.
            CheckUncheckTreeNode(treeView1.Nodes, buttonSelectAll.ImageIndex != 2);
        }

        /// <summary>
        /// Removes the ticked roots, or every root when none is ticked, as cmsRemove1_Click removes
        /// one; a removed source that is being viewed leaves an empty preview and grid.
        /// </summary>
        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            // With no root ticked, every root goes.
            bool bAll = funToReturnTreeState1(false);
            // Roots are collected first and removed in a second loop, so the node collection is
            // not changed while it is being enumerated.
            List<TreeNode> lstRemove = new List<TreeNode>();
            foreach (TreeNode tn in treeView1.Nodes)
            {
                if (bAll || tn.Checked)
                {
                    lstRemove.Add(tn);
                }
            }
            // When there is nothing to remove or the answer is not Yes, the tree is left
            // untouched.
            if (lstRemove.Count == 0 || MessageBox.Show(this, "Do you want to remove " + lstRemove.Count.ToString() + " source(s)?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            m_boolRemoving = true;
            foreach (TreeNode tn in lstRemove)
            {
                treeView1.Nodes.Remove(tn);
            }
            // A node's TreeView becomes null once the node is out of the tree, so this catches the
            // viewed node after its source is removed.
            if (m_ViewNode != null && m_ViewNode.TreeView == null)
            {
                // The preview file is replaced with an empty page, and isInternalNavigation is set
                // before the load is started.
                File.WriteAllText(Path.Combine(m_TempDirectory, "Preview.html"), "<!DOCTYPE html><html><body></body></html>");
                isInternalNavigation = true;
                wB.Url = new Uri("file:///" + Path.Combine(m_TempDirectory, "Preview.html"));
                dataGridView1.Rows.Clear();
                labelViewedFolder.Text = "Viewed Folder :";
                labelCountShow.Text = "0 to 0 items of 0";
                buttonBack.Enabled = false;
                buttonForward.Enabled = false;
                m_ViewNode = null;
            }
            // With no roots left, this undoes what adding turned on: the start panel comes back
            // and the menus are disabled.
            if (treeView1.Nodes.Count <= 0)
            {
                panelViewMain.Visible = true;
                panelMainBody.BackColor = Color.White;
                splitContainer1.Visible = false;
                sToolStripMenuItem.Enabled = false;
                toolStripMenuItemExport.Enabled = false;
            }
            else
            {
                buttonRemoveAll.Text = "Remove All [" + funToGetRootCount().ToString() + "]";
            }
            m_boolRemoving = false;
        }
    }
}
