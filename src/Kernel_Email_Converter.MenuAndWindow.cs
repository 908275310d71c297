/*
 * Handlers for the main form's removal menu, selection menus, custom title bar and load step, plus
 * a method that writes the mail view filter to a JSON file. Removal reads the tree node stored in
 * m_ToremoveNode and compares it with the m_View* fields that describe what is on screen. If they
 * match, the preview and grid are blanked before the node is dropped. The selection menus store
 * the grid's selected rows and a choice string on the form, then open a modal dialog owned by it.
 * Dragging the borderless window needs MouseDown to record m_mouseDown and m_lastLocation before
 * MouseMove uses them.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.Drawing;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Removes the tree node in m_ToremoveNode after the user confirms. Before the click, that
        /// field must be set to a node whose Tag is a FolderIdGetSet. The Type string picks the
        /// prompt and the test for whether the node backs the current view. If the test passes,
        /// Preview.html is rewritten as an empty page and shown, and the grid, labels and
        /// Back/Forward buttons are reset. A Type that matches no branch removes nothing. In every
        /// case the method then refreshes the empty-tree layout or the Remove All count.
        /// </summary>
        private void cmsRemove1_Click(object sender, EventArgs e)
        {
            // m_boolRemoving stays true for the whole removal and is cleared at the end. The catch
            // below swallows errors, so the clear still runs after a failure.
            m_boolRemoving = true;
            try
            {
                // With no node chosen, the type branches are skipped, but the empty-tree or count
                // update below still runs.
                if (m_ToremoveNode != null)
                {
                    // A Tag that is not a FolderIdGetSet throws InvalidCastException. That is
                    // logged and shown by the outer catch, and the node is left in the tree.
                    FolderIdGetSet m_toremove_getset = (FolderIdGetSet)m_ToremoveNode.Tag;
                    // For a PST/OST source, the node backs the current view only if its Path
                    // equals m_ViewFile, the file being viewed.
                    if (m_toremove_getset.Type == "OST/PST")
                    {
                        // Answering No leaves the tree, preview and grid untouched.
                        if (MessageBox.Show(this, "Do you want to remove the selected file?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (m_ViewFile == m_toremove_getset.Path)
                            {
                                // The preview is reset in two steps: delete the old Preview.html,
                                // then write a minimal empty HTML page in its place. This stops
                                // the removed source's last message from staying visible.
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                // Right after a successful delete this test is true, so the blank
                                // page is always written. If the delete fails, it throws into the
                                // outer catch instead.
                                if (!System.IO.File.Exists(filepath))
                                {
                                    // StreamWriter creates the file new. Close flushes the single
                                    // line so the file is complete before the browser is pointed
                                    // at it.
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                // isInternalNavigation is set before the Url assignment, so it
                                // already holds true when the navigation to the local file starts.
                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                // The grid rows and both labels go back to their idle values, for
                                // example "0 to 0 items of 0", so no counts from the removed
                                // source remain.
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                // Back and Forward are disabled because nothing is being viewed
                                // after the reset.
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // The node is removed whether or not it backed the current view. Only
                            // the preview reset depends on the match.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "MBOX Folder" || m_toremove_getset.Type == "MBOX Root Folder" || m_toremove_getset.Type == "MBOX Root Folder File")
                    {
                        // Three MBOX node kinds share this branch and the same prompt.
                        if (MessageBox.Show(this, "Do you want to remove the selected folder/file ?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The reset happens only when the view is an MBOX Folder or MBOX Root
                            // Folder. A matching RootID then means the node belongs to the same
                            // root as the viewed folder, even if it is not that exact folder.
                            if (m_ViewType == "MBOX Folder" || m_ViewType == "MBOX Root Folder")
                            {
                                if (m_toremove_getset.RootID == m_ViewRootID)
                                {
                                    if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                    {
                                        System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                    }
                                    var filepath = m_TempDirectory + "\\Preview.html";
                                    if (!System.IO.File.Exists(filepath))
                                    {
                                        System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                        string text = "<!DOCTYPE html><html><body></body></html>";
                                        sw.WriteLine(text);
                                        sw.Close();
                                    }
                                    string path = m_TempDirectory + "\\Preview.html";
                                    System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                    isInternalNavigation = true;
                                    wB.Invoke(new Action(() =>
                                    {
                                        wB.Url = new Uri("file:///" + fInfo.FullName);
                                    }));
                                    wB.Invoke(new Action(() =>
                                    {
                                        wB.Refresh();
                                    }));
                                    wB.Invoke(new Action(() =>
                                    {
                                        wB.Show();
                                    }));
                                    dataGridView1.Rows.Clear();
                                    labelViewedFolder.Text = "Viewed Folder :";
                                    labelCountShow.Text = "0 to 0 items of 0";
                                    buttonBack.Enabled = false;
                                    buttonForward.Enabled = false;

                                }
                            }
                            // Removal follows confirmation regardless of the view test above.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "MBOX File")
                    {
                        if (MessageBox.Show(this, "Do you want to remove the selected folder/file ?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // A single MBOX file is matched on StoreId, not RootID. It resets the
                            // preview only while an MBOX File view of the same store is open.
                            if (m_ViewType == "MBOX File" && m_toremove_getset.StoreId == m_ViewStoreID)
                            {
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                if (!System.IO.File.Exists(filepath))
                                {
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // Confirmed removal of the MBOX file node.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "EML Folder")
                    {
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EML?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // An EML folder resets the preview only when the current view is an
                            // EML Folder under the same RootID.
                            if (m_ViewType == "EML Folder" && m_toremove_getset.RootID == m_ViewRootID)
                            {
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                if (!System.IO.File.Exists(filepath))
                                {
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // Confirmed removal of the EML folder node.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "MSG Folder")
                    {
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for MSG?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The MSG folder test has the same shape: the view type must be MSG
                            // Folder and the RootID must be equal.
                            if (m_ViewType == "MSG Folder" && m_toremove_getset.RootID == m_ViewRootID)
                            {
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                if (!System.IO.File.Exists(filepath))
                                {
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // Confirmed removal of the MSG folder node.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "EMLX Folder")
                    {
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EMLX?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // An EMLX folder resets the preview only for an EMLX Folder view with
                            // the same RootID.
                            if (m_ViewType == "EMLX Folder" && m_toremove_getset.RootID == m_ViewRootID)
                            {
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                if (!System.IO.File.Exists(filepath))
                                {
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // Confirmed removal of the EMLX folder node.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "EML File")
                    {
                        // An EML File node uses the folder prompt text, and its path is shown
                        // beneath it.
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EML?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // A single EML file is compared with the "EML Folder Search" view
                            // type, not "EML Folder". The RootID must match as well.
                            if (m_ViewType == "EML Folder Search" && m_toremove_getset.RootID == m_ViewRootID)
                            {
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                if (!System.IO.File.Exists(filepath))
                                {
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // Confirmed removal of the EML file node.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "EMLX File")
                    {
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for EMLX?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // An EMLX file resets the preview only when the view type is "EMLX
                            // Folder Search" and the RootID matches.
                            if (m_ViewType == "EMLX Folder Search" && m_toremove_getset.RootID == m_ViewRootID)
                            {
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                if (!System.IO.File.Exists(filepath))
                                {
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // Confirmed removal of the EMLX file node.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                    else if (m_toremove_getset.Type == "MSG File")
                    {
                        if (MessageBox.Show(this, "Do you want to remove the selected Folder for MSG?" + "\n" + m_toremove_getset.Path, CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // An MSG file resets the preview only when the view type is "MSG
                            // Folder Search" and the RootID matches.
                            if (m_ViewType == "MSG Folder Search" && m_toremove_getset.RootID == m_ViewRootID)
                            {
                                if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                                {
                                    System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                                }
                                var filepath = m_TempDirectory + "\\Preview.html";
                                if (!System.IO.File.Exists(filepath))
                                {
                                    System.IO.StreamWriter sw = new System.IO.StreamWriter(filepath);
                                    string text = "<!DOCTYPE html><html><body></body></html>";
                                    sw.WriteLine(text);
                                    sw.Close();
                                }
                                string path = m_TempDirectory + "\\Preview.html";
                                System.IO.FileInfo fInfo = new System.IO.FileInfo(path);

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Url = new Uri("file:///" + fInfo.FullName);
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Refresh();
                                }));
                                wB.Invoke(new Action(() =>
                                {
                                    wB.Show();
                                }));
                                dataGridView1.Rows.Clear();
                                labelViewedFolder.Text = "Viewed Folder :";
                                labelCountShow.Text = "0 to 0 items of 0";
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            // Confirmed removal of the MSG file node.
                            treeView1.Nodes.Remove(m_ToremoveNode);
                        }
                    }
                }
                // This runs after every path, including a declined prompt or a null node. It only
                // counts top-level nodes.
                if (treeView1.Nodes.Count <= 0)
                {
                    // With no sources left, the start panel is shown and the split view hidden.
                    // The export menu entries are disabled so no action runs without a source.
                    panelViewMain.Visible = true;
                    panelMainBody.BackColor = Color.White;
                    splitContainer1.Visible = false;
                    sToolStripMenuItem.Enabled = false;
                    toolStripMenuItemExport.Enabled = false;

                }
                else
                {
                    // Otherwise the button caption shows the root count from funToGetRootCount;
                    // with two sources left it reads "Remove All [2]".
                    buttonRemoveAll.Invoke(new Action(() =>
                    {
                        buttonRemoveAll.Text = "Remove All [" + funToGetRootCount().ToString() + "]";
                    }));

                }
                // Cleared only on success. After an exception, m_ToremoveNode keeps the node that
                // failed.
                m_ToremoveNode = null;
            }
            catch (Exception ex)
            {
                // Logging and the message box have their own try, so a failure there cannot escape
                // the handler.
                try
                {
                    // A log entry is the local time, "___", the message, the stack trace and a
                    // long underscore separator line.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception)
                {
                }
            }
            // Reached on both the normal and the exception path, because the catch above does not
            // rethrow.
            m_boolRemoving = false;
        }

        /// <summary>
        /// Opens the attachment-extraction dialog for the rows selected in dataGridView1. It does
        /// so only when funToVerifyLicenseConsumptionSelected returns false; a true result does
        /// nothing. Any exception is swallowed silently.
        /// </summary>
        private void extractAttachmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (funToVerifyLicenseConsumptionSelected() == false)
                {
                    // The choice string and the selected rows are stored on the form before the
                    // dialog opens. Owner is set to this form, so the dialog can reach those
                    // fields through it.
                    m_Choosed = "Attachment_Selected";
                    m_DGV_Selected = dataGridView1.SelectedRows;
                    // MaximumSize equal to the main form's size keeps the dialog from growing
                    // beyond the window that owns it.
                    AttachmentExtractSelected frm_Option = new AttachmentExtractSelected()
                    {
                        Owner = this,
                        MaximumSize = this.Size,
                    };
                    // ShowDialog blocks until the dialog closes, so m_Choosed and m_DGV_Selected
                    // keep these values for its whole lifetime.
                    frm_Option.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the email-address extraction dialog for the selected grid rows. It follows the
        /// same check-then-show pattern as the attachment handler, with the choice string
        /// "Email_Selected".
        /// </summary>
        private void extractEmailAddressesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (funToVerifyLicenseConsumptionSelected() == false)
                {
                    m_Choosed = "Email_Selected";
                    // SelectedRows reflects the grid at the moment of the click. Rows selected
                    // later are not included.
                    m_DGV_Selected = dataGridView1.SelectedRows;
                    EmailAddressesSelected frm_Option = new EmailAddressesSelected()
                    {
                        Owner = this,
                        MaximumSize = this.Size,
                    };
                    frm_Option.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        // converted Email Selected Email
        private void ExporttoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the other selection handlers. It stores "Attachment_Selected" and the
            // selected rows, then shows the selected-items export dialog modally.
            try
            {
                // A true result from the check skips the dialog without any message. Exceptions
                // are also discarded.
                if (funToVerifyLicenseConsumptionSelected() == false)
                {
                    m_Choosed = "Attachment_Selected";
                    m_DGV_Selected = dataGridView1.SelectedRows;
                    ExportFileDialogMain_Selected frm_Option = new ExportFileDialogMain_Selected()
                    {
                        Owner = this,
                        MaximumSize = this.Size,
                    };
                    frm_Option.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Minimizes the borderless form from its own title-bar button.
        /// </summary>
        private void buttonMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Toggles between maximized and normal. The current state is read from the button's glyph,
        /// not from WindowState. Any glyph other than "🗗" leads to maximizing, and each branch
        /// switches the glyph and tooltip to the opposite action.
        /// </summary>
        private void buttonMaximize_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.buttonMaximize.Text != "🗗")
                {
                    this.WindowState = FormWindowState.Maximized;
                    this.buttonMaximize.Text = "🗗";
                    this.toolTip1.SetToolTip(this.buttonMaximize, "Restore down");
                }
                else
                {
                    this.WindowState = FormWindowState.Normal;
                    this.buttonMaximize.Text = "🗖";
                    this.toolTip1.SetToolTip(this.buttonMaximize, "Maximize");
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Closes the application after a Yes answer. It disposes m_PS if set, deletes the
        /// temporary directory tree, sets m_ClosingBool, and then disposes the form.
        /// </summary>
        private void buttonCross_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to close " + CForLaunchUp.m_Universal_Name + "?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // Disposal sits in its own try, so a failure here does not stop the
                        // directory delete or the form disposal.
                        if (m_PS != null)
                        {
                            m_PS.Dispose();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The recursive delete removes Preview.html and everything else under
                    // m_TempDirectory. Errors such as a locked file are ignored.
                    try
                    {
                        // Dispose skips FormClosing, so the temporary directory is removed here.
                        Directory.Delete(m_TempDirectory, true);
                    }
                    catch (Exception)
                    {
                    }
                    // m_ClosingBool is set before base.Dispose, so it is already true while the
                    // form is being torn down.
                    m_ClosingBool = true;
                    base.Dispose();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts a title-bar drag. It records that the button is down and the pointer's position
        /// within panelHeader, and the move handler later uses that as the grab offset.
        /// </summary>
        private void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = true;
                m_lastLocation = e.Location;
                // A SizeAll cursor left from a resize hover goes back to the default arrow when
                // the drag starts.
                if (this.Cursor == Cursors.SizeAll)
                {
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Ends the drag. Later moves are ignored until the next MouseDown.
        /// </summary>
        private void panelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                m_mouseDown = false;
            }
            catch (Exception ex)
            {
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Works out which edge of the primary screen holds the taskbar by comparing its working
        /// area with its full bounds. Only the primary screen is checked, whichever screen the form
        /// is on.
        /// </summary>
        private TaskBarLocation GetTaskBarLocation()
        {
            TaskBarLocation TaskBarPos = TaskBarLocation.BOTTOM; //If Taskbar is missing, considered as bottom.
            try
            {
                Screen primaryScreen = Screen.PrimaryScreen;

                // Equal widths mean the working area is shortened only vertically, or not at all.
                // A positive working-area top then means the taskbar sits above it; otherwise the
                // BOTTOM default stays. An auto-hidden taskbar leaves the areas equal and also
                // gives BOTTOM.
                if (primaryScreen.WorkingArea.Width == primaryScreen.Bounds.Width) //Horizontal
                {
                    if (primaryScreen.WorkingArea.Top > 0) //TOP
                    {
                        TaskBarPos = TaskBarLocation.TOP;
                    }
                }
                else //Vertical
                {
                    // When the widths differ, a working area that starts right of zero has the
                    // taskbar on the left. Any other case is taken as the right edge.
                    if (primaryScreen.WorkingArea.Left > 0) //Left
                    {
                        TaskBarPos = TaskBarLocation.LEFT;
                    }
                    else //Right
                    {
                        TaskBarPos = TaskBarLocation.RIGHT;
                    }
                }
            }
            catch (Exception)
            {
            }
            // If reading the screen fails, BOTTOM is returned.
            return TaskBarPos;
        }

        /// <summary>
        /// Moves the form while the header is dragged. It keeps the grab point fixed under the
        /// pointer, but only while the form's position plus the pointer offset stays at least 10
        /// pixels away from the taskbar edge. Moves that fail the test are skipped, not clamped.
        /// </summary>
        private void panelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_mouseDown)
                {
                    // The taskbar edge is checked again on every mouse move during a drag, so it
                    // can change while dragging.
                    TaskBarLocation m_location = GetTaskBarLocation();
                    if (m_location == TaskBarLocation.TOP)
                    {
                        // The taskbar thickness is the height cut from the working area. For a
                        // 1080 bounds height and a 1040 working height it is 40, so moves are
                        // allowed only while Location.Y + e.Y is greater than 50.
                        int taskbarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;

                        if (this.Location.Y + e.Y > taskbarHeight + 10)
                        {
                            // The new location keeps the grab offset. For a form at (100,200)
                            // grabbed at (30,10) with the pointer now at (35,12) in the panel, the
                            // form moves to (105,202).
                            this.Location = new Point(
                            (this.Location.X - m_lastLocation.X) + e.X,
                            (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (m_location == TaskBarLocation.BOTTOM)
                    {
                        // With no taskbar, the thickness is 0. On a 1080-high screen, moves are
                        // then allowed while Location.Y + e.Y is less than 1070; a 40-pixel bottom
                        // taskbar lowers that to 1030.
                        int taskbarHeight = Screen.PrimaryScreen.Bounds.Height - Screen.PrimaryScreen.WorkingArea.Height;

                        if (this.Location.Y + e.Y < Screen.PrimaryScreen.Bounds.Height - (taskbarHeight + 10))
                        {
                            this.Location = new Point(
                            (this.Location.X - m_lastLocation.X) + e.X,
                            (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (m_location == TaskBarLocation.LEFT)
                    {
                        // For a left taskbar, the thickness is the width cut from the working
                        // area. Moves are allowed while Location.X + e.X exceeds it by more than
                        // 10.
                        int taskbarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;

                        if (this.Location.X + e.X > taskbarWidth + 10)
                        {
                            this.Location = new Point(
                            (this.Location.X - m_lastLocation.X) + e.X,
                            (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                    else if (m_location == TaskBarLocation.RIGHT)
                    {
                        // For a right taskbar, moves are allowed while Location.X + e.X stays more
                        // than thickness + 10 pixels left of the screen's right edge.
                        int taskbarWidth = Screen.PrimaryScreen.Bounds.Width - Screen.PrimaryScreen.WorkingArea.Width;

                        if (this.Location.X + e.X < Screen.PrimaryScreen.Bounds.Width - (taskbarWidth + 10))
                        {
                            this.Location = new Point(
                            (this.Location.X - m_lastLocation.X) + e.X,
                            (this.Location.Y - m_lastLocation.Y) + e.Y);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                }
                catch (Exception)
                {
                }
            }
        }

        private void panelHeader_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Initial setup when the form loads: bounds, tree images, dependency registration, then a
        /// maximized start. The glyph and tooltip are set to the restore state so the maximize
        /// toggle reads the correct state on its first click.
        /// </summary>
        private void Kernel_Email_Converter_Load(object sender, EventArgs e)
        {
            try
            {
                // Set the form's MaximizedBounds to respect the taskbar  
                this.MaximizedBounds = Screen.FromHandle(this.Handle).WorkingArea;
                // The tree gets its image list before any nodes are added, so node image indexes
                // resolve against imageList2.
                treeView1.ImageList = imageList2;
                funToRegisterDependency();
                // Maximizing happens after MaximizedBounds is set, so the first maximize already
                // leaves the working area's edges uncovered.
                this.WindowState = FormWindowState.Maximized;
                this.buttonMaximize.Text = "🗗";
                this.toolTip1.SetToolTip(this.buttonMaximize, "Restore down");
            }
            catch (Exception)
            {
            }

        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }




        /// <summary>
        /// Copies the view filter from ClassForValueStore into a SerializableMailMapiFilter and
        /// writes it as JSON to Outlook\Outlook_Flter.tmp under the application folder. The file is
        /// overwritten each time. Any failure, such as a null filter string, a missing Outlook
        /// folder or a denied write, is shown in a message, and the file may then be missing or
        /// keep its old contents.
        /// </summary>
        private void funToTransferMailFilter()
        {
            // Reading the static values and writing the file share one try. A failure partway
            // through, such as a null filter string on ToUpper, stops before the file is opened.
            try
            {
                SerializableMailMapiFilter m_MailMapiFilter = new SerializableMailMapiFilter();
                // Each criterion is copied as an on/off flag plus its text. The flag is copied as
                // stored, whether or not the text is empty.
                m_MailMapiFilter.b_From = ClassForValueStore.boolviewFilterFrom;
                // Text criteria are upper-cased with the current culture's rules, so "smith" is
                // stored as "SMITH".
                m_MailMapiFilter.strFrom = ClassForValueStore.strviewFilterFrom.ToUpper();
                m_MailMapiFilter.b_To = ClassForValueStore.boolviewFilterTo;
                m_MailMapiFilter.strTo = ClassForValueStore.strviewFilterTo.ToUpper();
                m_MailMapiFilter.b_Cc = ClassForValueStore.boolviewFilterCC;
                m_MailMapiFilter.strCc = ClassForValueStore.strviewFilterCC.ToUpper();
                m_MailMapiFilter.b_Bcc = ClassForValueStore.boolviewFilterBCC;
                m_MailMapiFilter.strBcc = ClassForValueStore.strviewFilterBCC.ToUpper();
                m_MailMapiFilter.b_Subject = ClassForValueStore.boolviewFilterSubject;
                m_MailMapiFilter.strSubject = ClassForValueStore.strviewFilterSubject.ToUpper();
                m_MailMapiFilter.b_Body = ClassForValueStore.boolviewFilterBody;
                m_MailMapiFilter.strBody = ClassForValueStore.strviewFilterBody.ToUpper();
                // Read state uses three flags: one for the criterion itself and one each for read
                // and unread. They are copied independently, with no check that exactly one of the
                // last two is set.
                m_MailMapiFilter.b_ReadUnread = ClassForValueStore.boolviewFilterReadUnread;
                m_MailMapiFilter.b_Read = ClassForValueStore.boolviewFilterRead;
                m_MailMapiFilter.b_Unread = ClassForValueStore.boolviewFilterUnread;
                // Attachment state follows the same three-flag pattern: the criterion,
                // has-attachment and no-attachment.
                m_MailMapiFilter.b_Attachment = ClassForValueStore.boolviewFilterAttachment;
                m_MailMapiFilter.b_HasAttachment = ClassForValueStore.boolviewFilterHasAttachment;
                m_MailMapiFilter.b_NoAttachment = ClassForValueStore.boolviewFilterNoAttachment;
                m_MailMapiFilter.b_Date = ClassForValueStore.boolviewFilterDate;
                m_MailMapiFilter.b_DateFrom = ClassForValueStore.boolviewFilterDateFrom;
                m_MailMapiFilter.b_DateTo = ClassForValueStore.boolviewFilterDateTo;
                // The date bounds are copied unchanged with their own from/to flags. Unlike the
                // text fields, they are not upper-cased.
                m_MailMapiFilter.strDateFrom = ClassForValueStore.dtViewFilterFrom;
                m_MailMapiFilter.strDateTo = ClassForValueStore.dtViewFilterTo;

                // BaseDirectory normally ends with a backslash, so the folder part contains a
                // doubled separator, which Windows path handling accepts. Path.Combine then
                // appends the file name.
                string m_TempFilepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + @"\Outlook", "Outlook_Flter.tmp");
                // The serializer options give indented, multi-line JSON. JavaScriptEncoder still
                // escapes HTML-sensitive characters such as < and &.
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.Create(UnicodeRanges.All), // Allow all Unicode characters  
                    WriteIndented = true
                };

                // Serialize the object and write it directly to the file  
                using (FileStream fs = new FileStream(m_TempFilepath, FileMode.Create, FileAccess.Write))
                {
                    // FileMode.Create truncates an existing file, so the JSON fully replaces the
                    // previous filter. The using block closes the stream even if serialization
                    // throws.
                    JsonSerializer.Serialize(fs, m_MailMapiFilter, options);
                }
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }


    }


}
