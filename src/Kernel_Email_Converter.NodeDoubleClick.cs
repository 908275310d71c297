/*
 * Fills the message grid and the first preview for the tree node held in m_Treebases, choosing
 * among eleven source kinds by the node's FolderIdGetSet.Type. Outlook storage is opened as a
 * PersonalStorage and given columns by the folder's container class, and only its first
 * m_ViewBucketSize items are loaded; the MBOX, EML, EMLX and MSG kinds load every item at once.
 * The first row's Tag is then rendered into Preview.html under m_TempDirectory, and wB is pointed
 * at it. m_PS is opened and disposed inside the method, and the item loops, bar the storage
 * fallback, stop early when WaitForm_Outlook.m_stop is set.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {

        /// <summary>
        /// Expects m_Treebases to hold a TreeViewEventArgs whose node Tag is a FolderIdGetSet; a
        /// failed cast throws into the outer catch, which logs the error and may show a dialog.
        /// Most control changes go through Invoke, which marshals them to the thread that owns each
        /// control. A Type string that matches none of the branches adds no columns or rows, so the
        /// method ends in the empty-grid path that writes a blank Preview.html.
        /// </summary>
        public void NodeDualclick()
        {
            try
            {
                // Clears the shared stop flag before any loading starts. The item loops below poll
                // it and break once it turns true, so a true value left from an earlier run would
                // end the new load after zero items.
                WaitForm_Outlook.m_stop = false;
                // Resets the custom range state, the folder count text and the filter status in
                // ClassForValueStore at the start of every node load. m_ViewFolderCount is only
                // filled again in the storage branch when the folder has content, so every other
                // kind leaves it empty.
                m_ViewCustomRangeStart = false;
                m_ViewFolderCount = "";
                ClassForValueStore.M_FilterStatus = "New";
                // Resets buttonSettingView to a fixed entry of imageList1 through Invoke, the same
                // way the other control changes in this method are marshalled onto the owning
                // thread.
                buttonSettingView.Invoke(new Action(() => { buttonSettingView.Image = imageList1.Images[7]; }));
                string strExecutableRoot = Path.GetDirectoryName(Application.ExecutablePath);
                // The grid is unbound first because clearing Rows on a data-bound DataGridView
                // throws. Only after DataSource is null can the rows and then the columns be
                // removed, which leaves an empty grid for the branches below to fill with five
                // fresh columns.
                dataGridView1.Invoke(new Action(() => { dataGridView1.DataSource = null; }));
                dataGridView1.Invoke(new Action(() => { dataGridView1.Rows.Clear(); }));
                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.Clear(); }));
               
                // Forces a garbage collection right after the old rows and columns are dropped, so
                // the objects they referenced can be reclaimed before another folder's messages
                // are loaded.
                GC.Collect();
                // m_Treebases is cast back to the tree event arguments it was stored as. If it
                // holds anything else, the cast throws InvalidCastException, and the outer catch
                // logs it and reports it in a dialog.
                TreeViewEventArgs e = (TreeViewEventArgs)m_Treebases;
                TreeNode clickedNode = e.Node;
                // m_ViewNode keeps the node being shown. FullPath gives the chain of node texts
                // from the root, joined by the tree's path separator, and it is used as both the
                // label text and its tooltip.
                m_ViewNode = e.Node;
                string strPathToAdd = clickedNode.FullPath;
                // The label and its tooltip both show the full node path, so a path wider than the
                // label can still be read on hover.
                labelViewedFolder.Invoke(new Action(() => { labelViewedFolder.Text = strPathToAdd; }));
                labelViewedFolder.Invoke(new Action(() => { toolTip1.SetToolTip(labelViewedFolder, clickedNode.FullPath); }));
                // The node's Tag must be a FolderIdGetSet. Its Type string picks the branch, and
                // its Path, Id, RootID, StoreId and files members feed the per-kind loading below.
                // A Tag of another type makes the cast throw into the outer catch.
                FolderIdGetSet folderDataRow = (FolderIdGetSet)clickedNode.Tag;
                // Storage branch. This is the only kind that pages: it uses the container class of
                // the selected folder to pick column headers, and m_ViewBucketSize to cap how many
                // items are loaded now.
                if (folderDataRow.Type.Equals("OST/PST"))
                {
                    // Any storage left open from a previous load is disposed before the file is
                    // opened again, so the handle held in m_PS is released first.
                    if (m_PS != null)
                    {
                        m_PS.Dispose();
                    }
                    else
                    {
                        m_PS = null;
                    }
                    m_ViewType = "OST/PST";
                    // Columns are cleared again right before this branch builds its five columns,
                    // so this branch always adds them to an empty column set.
                    dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.Clear(); }));

                
                    // Opens the storage file at the node's Path. m_ViewFile, m_ViewFolder and
                    // m_ViewRootID record which file and folder are on screen. The preview section
                    // later reopens the same file from m_ViewFile, because this branch disposes
                    // m_PS before it ends.
                    m_PS = PersonalStorage.FromFile(folderDataRow.Path, false);
                    m_ViewFile = folderDataRow.Path;
                    m_ViewFolder = folderDataRow.Id;
                    m_ViewRootID = folderDataRow.RootID;
                    FolderInfo destFolder = null;
                    // TryToGetFolderById leaves destFolder null when the Id is not found. The
                    // ContainerClass read on the next line then throws a NullReferenceException.
                    // The outer catch disposes m_PS and logs it, and since the message matches the
                    // suppressed null-reference text, no dialog appears.
                    m_PS.TryToGetFolderById(folderDataRow.Id, out destFolder);
                    string strContainerClass = destFolder.ContainerClass;
                    // Mail layout test: exact matches are checked first, then a case-insensitive
                    // contains check. For example, IPF.Note.Custom lowercases to ipf.note.custom
                    // and lands here, and so does an empty container class.
                    if (strContainerClass == "IPF.Note" || strContainerClass == "IPF.Imap" || strContainerClass == "IPF.NOTE" || strContainerClass == "" || strContainerClass.ToLower().Contains("ipf.note"))
                    {
                        // Two narrow, fixed-width image columns lead every layout at grid indexes
                        // 0 and 1. Here and in the fallback branch they are also made NotSortable;
                        // the other container branches leave sorting at the column default.
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;
                        firstColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                        var firstColumn1 = new DataGridViewImageColumn();
                        firstColumn1.HeaderText = "";
                        firstColumn1.Resizable = DataGridViewTriState.False;
                        firstColumn1.FillWeight = 13.82308f;
                        firstColumn1.Width = 24;
                        firstColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;

                        var secondColumn = new DataGridViewTextBoxColumn();
                        // funToReturnViewType is given the folder and the tag pst. A result of 0
                        // switches the headers to TO and SENT, and any other result gives FROM and
                        // RECEIVED. The same call is made again for the fourth column and once per
                        // message in the loading loop.
                        if (funToReturnViewType(destFolder, "pst") == 0)
                        {
                            secondColumn.HeaderText = "TO";
                        }
                        else
                        {
                            secondColumn.HeaderText = "FROM";
                        }

                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "SUBJECT";
                        var fourthColumn = new DataGridViewTextBoxColumn();

                        if (funToReturnViewType(destFolder, "pst") == 0)
                        {
                            fourthColumn.HeaderText = "SENT";
                        }
                        else
                        {
                            fourthColumn.HeaderText = "RECEIVED";
                        }

                        // Only the three text columns use Fill sizing, so they share the width
                        // left after the two 24-pixel image columns. The user cannot resize the
                        // image columns.
                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        // AddRange fixes the column order that the row helpers fill: two image
                        // columns, then the three text columns. That makes index 1 the second
                        // image column.
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        // Setting NullValue to null on the second image column makes cells without
                        // an image draw blank. Otherwise they would show the default missing-image
                        // picture that an image column uses for null values.
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    else if (strContainerClass == "IPF.Contact" || strContainerClass == "IPF.CONTACT" || strContainerClass.ToLower().Contains("ipf.contact"))
                    {
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;

                        var firstColumn1 = new DataGridViewImageColumn();
                        firstColumn1.HeaderText = "";
                        firstColumn1.Resizable = DataGridViewTriState.False;
                        firstColumn1.FillWeight = 13.82308f;
                        firstColumn1.Width = 24;

                        var secondColumn = new DataGridViewTextBoxColumn();
                        secondColumn.HeaderText = "FULL NAME";
                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "JOB TITLE";
                        var fourthColumn = new DataGridViewTextBoxColumn();
                        fourthColumn.HeaderText = "COMPANY";

                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    else if (strContainerClass == "IPF.Appointment" || strContainerClass == "IPF.APPOINTMENT" || strContainerClass.ToLower().Contains("ipf.appointment"))
                    {
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;

                        var firstColumn1 = new DataGridViewImageColumn();
                        firstColumn1.HeaderText = "";
                        firstColumn1.Resizable = DataGridViewTriState.False;
                        firstColumn1.FillWeight = 13.82308f;
                        firstColumn1.Width = 24;

                        var secondColumn = new DataGridViewTextBoxColumn();
                        secondColumn.HeaderText = "SUBJECT";
                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "START";
                        var fourthColumn = new DataGridViewTextBoxColumn();
                        fourthColumn.HeaderText = "END";

                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    else if (strContainerClass == "IPF.Task" || strContainerClass == "IPF.TASK" || strContainerClass.ToLower().Contains("ipf.task"))
                    {
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;

                        var firstColumn1 = new DataGridViewImageColumn();
                        firstColumn1.HeaderText = "";
                        firstColumn1.Resizable = DataGridViewTriState.False;
                        firstColumn1.FillWeight = 13.82308f;
                        firstColumn1.Width = 24;

                        var secondColumn = new DataGridViewTextBoxColumn();
                        secondColumn.HeaderText = "SUBJECT";
                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "START DATE";
                        var fourthColumn = new DataGridViewTextBoxColumn();
                        fourthColumn.HeaderText = "DUE DATE";

                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    else if (strContainerClass == "IPF.Journal" || strContainerClass.ToLower().Contains("ipf.journal"))
                    {
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;

                        var firstColumn1 = new DataGridViewImageColumn();
                        firstColumn1.HeaderText = "";
                        firstColumn1.Resizable = DataGridViewTriState.False;
                        firstColumn1.FillWeight = 13.82308f;
                        firstColumn1.Width = 24;

                        var secondColumn = new DataGridViewTextBoxColumn();
                        secondColumn.HeaderText = "SUBJECT";
                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "START";
                        var fourthColumn = new DataGridViewTextBoxColumn();
                        fourthColumn.HeaderText = "DURATION";

                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    else if (strContainerClass == "IPF.StickyNote" || strContainerClass.ToLower().Contains("ipf.stickynote"))
                    {
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;

                        var firstColumn1 = new DataGridViewImageColumn
                        {
                            HeaderText = "",
                            Resizable = DataGridViewTriState.False,
                            FillWeight = 13.82308f,
                            Width = 24,
                        };

                        var secondColumn = new DataGridViewTextBoxColumn();
                        secondColumn.HeaderText = "SUBJECT";
                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "CREATED";
                        var fourthColumn = new DataGridViewTextBoxColumn();
                        fourthColumn.HeaderText = "CATEGORIES";

                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    else if (strContainerClass == "IPF.Note.OutlookHomepage")
                    {
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;

                        var firstColumn1 = new DataGridViewImageColumn();
                        firstColumn1.HeaderText = "";
                        firstColumn1.Resizable = DataGridViewTriState.False;
                        firstColumn1.FillWeight = 13.82308f;
                        firstColumn1.Width = 24;

                        var secondColumn = new DataGridViewTextBoxColumn();
                        secondColumn.HeaderText = "SUBJECT";
                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "CREATED";
                        var fourthColumn = new DataGridViewTextBoxColumn();
                        fourthColumn.HeaderText = "CATEGORIES";

                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    else
                    {
                        // Any container class not matched above, for example IPF.Configuration,
                        // falls back to the mail layout. The TO or FROM choice is made from
                        // funToReturnViewType the same way as in the first branch.
                        var firstColumn = new DataGridViewImageColumn();
                        firstColumn.HeaderText = "";
                        firstColumn.Resizable = DataGridViewTriState.False;
                        firstColumn.FillWeight = 13.82308f;
                        firstColumn.Width = 24;
                        firstColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                        var firstColumn1 = new DataGridViewImageColumn();
                        firstColumn1.HeaderText = "";
                        firstColumn1.Resizable = DataGridViewTriState.False;
                        firstColumn1.FillWeight = 13.82308f;
                        firstColumn1.Width = 24;
                        firstColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;

                        var secondColumn = new DataGridViewTextBoxColumn();
                        if (funToReturnViewType(destFolder, "pst") == 0)
                        {
                            secondColumn.HeaderText = "TO";
                        }
                        else
                        {
                            secondColumn.HeaderText = "FROM";
                        }
                        var thirdColumn = new DataGridViewTextBoxColumn();
                        thirdColumn.HeaderText = "SUBJECT";
                        var fourthColumn = new DataGridViewTextBoxColumn();
                        if (funToReturnViewType(destFolder, "pst") == 0)
                        {
                            fourthColumn.HeaderText = "SENT";
                        }
                        else
                        {
                            fourthColumn.HeaderText = "RECEIVED";
                        }

                        secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                        
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                        dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                    }
                    // Paging and loading only happen when the folder reports items. An empty
                    // folder goes to the else branch below, which disables the range button and
                    // shows 0 to 0.
                    if (destFolder.ContentCount > 0)
                    {
                        var tempContentCount = destFolder.ContentCount;
                        // The count is stored as text in m_ViewFolderCount. The custom range
                        // button is visible and enabled only in this non-empty storage case; every
                        // other kind hides or disables it.
                        m_ViewFolderCount = tempContentCount.ToString();
                        buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = true; }));
                        buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = true; }));
                        int iCount = destFolder.ContentCount;
                        // Worked example with m_ViewBucketSize 100: a folder of 250 items shows 1
                        // to 100 items of 250, with Back disabled and Forward enabled.
                        // m_ViewInitial is 0, and m_ViewLast and m_LastAddition are 100. A folder
                        // of 40 takes the next branch instead and shows 1 to 40 items of 40 with
                        // both buttons off.
                        if (iCount > m_ViewBucketSize)
                        {
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = true; }));

                            labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + m_ViewBucketSize.ToString() + " " + "items" + " of " + iCount.ToString(); }));

                            // The page now on screen starts at index 0 and spans one bucket, the
                            // same range that GetContents is asked for below.
                            m_ViewInitial = 0;
                            m_ViewLast = m_ViewBucketSize;
                            m_LastAddition = m_ViewBucketSize;
                        }
                        else if (iCount > 0)
                        {
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));

                            labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            m_ViewInitial = 0;
                            m_ViewLast = iCount;
                            m_LastAddition = iCount;

                        }
                        else
                        {
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));

                            labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + "0" + " " + "items" + " of " + "0"; }));
                            m_ViewInitial = 0;
                            m_ViewLast = 0;

                        }
                        // First attempt: GetContents(0, m_ViewBucketSize) returns one page of
                        // message summaries starting at index 0, matching the range written into
                        // the label above.
                        try
                        {
                            IList<MessageInfo> iMsgList = destFolder.GetContents(0, m_ViewBucketSize);
                            foreach (MessageInfo msgInfo in iMsgList)
                            {
                                try
                                {
                                    // The flag is checked before each message, so a stop request
                                    // ends the page load between items and keeps the rows already
                                    // added.
                                    if (WaitForm_Outlook.m_stop)
                                    {
                                        break;
                                    }
                                    // Each summary goes to toAddPSTMSG together with the
                                    // funToReturnViewType result. A failure on one message is
                                    // logged, and the loop moves on to the next.
                                    toAddPSTMSG(msgInfo, funToReturnViewType(destFolder, "pst"));
                                }
                                catch (Exception err)
                                {
                                    // Log entries share one format: local time, three underscores,
                                    // the message, the stack trace and a separator line, all
                                    // written through WriteLog.
                                    WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                }
                            }
                        }
                        catch (Exception exErr)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                            // Fallback for one exact error text: the store is reopened, the
                            // message entry IDs are listed with FindMessages, and each message is
                            // extracted in full as a MapiMessage instead of being read as a
                            // summary. Any other error text is only logged, and the grid keeps
                            // whatever rows were added.
                            if (exErr.Message.Equals("Could not read messages in folder"))
                            {
                                if (m_PS != null)
                                {
                                    m_PS.Dispose();
                                }
                                else
                                {
                                    m_PS = null;
                                }
                                m_PS = PersonalStorage.FromFile(folderDataRow.Path, false);
                                destFolder = null;
                                m_PS.TryToGetFolderById(folderDataRow.Id, out destFolder);
                                // FindMessages takes the folder's EntryIdString and returns the
                                // entry IDs of its messages. Each ID is passed to toAddPSTMSGMapi
                                // along with the message extracted for it.
                                IList<String> iMsgList = m_PS.FindMessages(destFolder.EntryIdString);
                                // Runs exactly m_ViewBucketSize times. With a folder of 30 and a
                                // bucket of 100, indexes 30 to 99 each throw
                                // ArgumentOutOfRangeException inside the try and are caught and
                                // logged, while the first 30 are added. This loop does not check
                                // WaitForm_Outlook.m_stop.
                                for (int ij = 0; ij < m_ViewBucketSize; ij++)
                                {
                                    try
                                    {
                                        MapiMessage mpMsgList = m_PS.ExtractMessage(iMsgList[ij]);
                                        toAddPSTMSGMapi(mpMsgList, funToReturnViewType(destFolder, "pst"), iMsgList[ij]);
                                    }
                                    catch (Exception err)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Empty folder: the range button stays visible but disabled, both paging
                        // buttons are off, the label reads 0 to 0 items of 0, and the page bounds
                        // are set to zero.
                        buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = true; }));
                        buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                        buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                        buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                        labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + "0" + " " + "items" + " of " + "0"; }));
                        m_ViewInitial = 0;
                        m_ViewLast = 0;

                    }
                    // The storage is closed once the page is loaded. The preview section reopens
                    // it from m_ViewFile, so this branch does not keep the file open after it
                    // finishes.
                    m_PS.Dispose();
                    m_PS = null;
                }
                else
                {
                    // Each non-storage kind loads all of its items in one pass, hides the custom
                    // range button, turns both paging buttons off and sets none of the paging
                    // fields.
                    if (folderDataRow.Type.Equals("MBOX File"))
                    {
                        if (folderDataRow.Type.Equals("MBOX File"))
                        {
                            m_ViewType = "MBOX File";
                            // Only this kind records m_ViewStoreID. It also stores the node path
                            // in m_ViewFile rather than m_ViewFolder, unlike the folder and
                            // single-file kinds below.
                            m_ViewStoreID = folderDataRow.StoreId;
                        }
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFile = folderDataRow.Path;
                            // The container class is fixed to IPM.Note, so the test below always
                            // passes. These kinds therefore always get the FROM, SUBJECT, RECEIVED
                            // mail layout, without the TO or SENT switch used for storage folders.
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            // funToReadMBOX returns the whole MBOX file as a list of MailMessage
                            // objects, so the count and every row come from one call rather than
                            // from a page.
                            List<MailMessage> mailMessages = funToReadMBOX(folderDataRow.Path);
                            int iCount = mailMessages.Count();
                            // Both paging buttons are turned off because every message is added in
                            // this single pass.
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                // The label shows the full range, for example 1 to 12 items of 12
                                // for a twelve-message file. A file with no messages shows 0 to 0
                                // items of 0 through the else branch.
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        // Passes the message, its index in the list and an empty
                                        // path to toAddEMLItem. The MBOX File preview later casts
                                        // the row Tag straight to MailMessage, so these rows are
                                        // expected to carry the message object rather than a path.
                                        toAddEMLItem(mailMessages[ijk], ijk, "");
                                    }
                                    catch (Exception err)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                            // Only the list is emptied here; Clear does not dispose the message
                            // objects.
                            mailMessages.Clear();
                        }
                        catch (Exception exErr)
                        {
                            // Logging is wrapped in its own try, so a failure while writing the
                            // log cannot escape this branch. The load then ends with whatever rows
                            // were already added.
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (folderDataRow.Type.Equals("EML Folder"))
                    {
                        // EML Folder: lists the *.eml files directly inside the node's Path, loads
                        // each as a MapiMessage with TNEF attachments kept, and adds it with its
                        // file path so the preview can reload the same file.
                        m_ViewType = "EML Folder";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            string[] files = null;
                            try
                            {
                                // Directory.GetFiles without a search option looks only in the
                                // folder itself, not in its subfolders. If the call throws, the
                                // path is rewritten to the Windows extended-length form and the
                                // listing is tried once more.
                                files = Directory.GetFiles(m_ViewFolder, "*.eml");
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    // Worked example: \\server\share\mail has all leading
                                    // backslashes trimmed to server\share\mail and becomes
                                    // \\?\UNC\server\share\mail. C:\mail contains a colon and
                                    // becomes \\?\C:\mail. A path already starting with \\?\
                                    // passes both tests unchanged. The rewritten form is stored
                                    // back into m_ViewFolder.
                                    if (m_ViewFolder.StartsWith(@"\\") && !m_ViewFolder.StartsWith(@"\\?\"))
                                    {
                                        m_ViewFolder = m_ViewFolder.TrimStart(new char[] { '\\' });
                                        m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                    }
                                    if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith(@"\\?\"))
                                    {
                                        m_ViewFolder = @"\\?\" + m_ViewFolder;
                                    }
                                    files = Directory.GetFiles(m_ViewFolder, "*.eml");

                                }
                                catch (Exception)
                                {
                                }
                            }
                          
                            // If both listings throw, files is still null. Reading Length then
                            // throws, and control moves to this branch's catch, which logs the
                            // error and leaves the grid with its columns but no rows.
                            int iCount = files.Length;
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        // A fresh EmlLoadOptions with PreserveTnefAttachments is
                                        // built for each file, and funToVerifyLongPath is applied
                                        // to the path first. The adjusted path is both the load
                                        // source and the value handed to toAddMSGItem.
                                        EmlLoadOptions loadOptions = new EmlLoadOptions();
                                        loadOptions.PreserveTnefAttachments = true;

                                        string strEmlToLoad = files[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MapiMessage msg = MapiMessage.Load(strEmlToLoad, loadOptions);
                                        // toAddMSGItem receives the message together with its
                                        // adjusted path. The preview section for EML kinds casts
                                        // the first row's Tag to string and reloads the message
                                        // from that path.
                                        toAddMSGItem(msg,strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }


                        }
                    }
                    else if (folderDataRow.Type.Equals("MBOX Folder"))
                    {
                        // MBOX Folder: the file list comes from the node's precomputed files array
                        // instead of a directory scan. Each entry is loaded as a MailMessage with
                        // EML load options and passed to toAddEMLItem with index 0 and its path.
                        m_ViewType = "MBOX Folder";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewType = "MBOX Folder";
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            DirectoryInfo directoryInfo = new DirectoryInfo(m_ViewFolder);
                            string[] filesName = folderDataRow.files;
                            int iCount = 0;
                            // A null files array counts as zero items, which shows 0 to 0 items of
                            // 0 and skips the loop.
                            if (filesName != null)
                            {
                                iCount = filesName.Length;
                            }
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        EmlLoadOptions loadOptions = new EmlLoadOptions();
                                        loadOptions.PreserveTnefAttachments = true;
                                        string strEmlToLoad = filesName[ijk];

                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);


                                        // Each file is read as a single EML message. A file that
                                        // cannot be parsed that way throws and is logged, and the
                                        // loop continues with the next file.
                                        MailMessage mailML = MailMessage.Load(strEmlToLoad, loadOptions);
                                        toAddEMLItem(mailML, 0, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (folderDataRow.Type.Equals("MBOX Root Folder"))
                    {
                        // MBOX Root Folder follows the same steps as MBOX Folder and shares its
                        // preview path below; only the m_ViewType string differs.
                        m_ViewType = "MBOX Root Folder";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewType = "MBOX Root Folder";
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            // As above, the precomputed files array decides which items appear,
                            // not the directory contents. A null array gives zero items.
                            DirectoryInfo directoryInfo = new DirectoryInfo(m_ViewFolder);
                            string[] filesName = folderDataRow.files;
                            int iCount = 0;
                            if (filesName != null)
                            {
                                iCount = filesName.Length;
                            }
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        EmlLoadOptions loadOptions = new EmlLoadOptions();
                                        loadOptions.PreserveTnefAttachments = true;
                                        string strEmlToLoad = filesName[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MailMessage mailML = MailMessage.Load(strEmlToLoad, loadOptions);
                                        toAddEMLItem(mailML, 0, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (folderDataRow.Type.Equals("MBOX Root Folder File"))
                    {
                        // MBOX Root Folder File is the third kind that uses the precomputed list
                        // and MailMessage loading. The preview groups it with the two MBOX folder
                        // kinds and reloads the first row's path as EML.
                        m_ViewType = "MBOX Root Folder File";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewType = "MBOX Root Folder File";
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            DirectoryInfo directoryInfo = new DirectoryInfo(m_ViewFolder);
                            string[] filesName = folderDataRow.files;
                            int iCount = 0;
                            if (filesName != null)
                            {
                                iCount = filesName.Length;
                            }
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        EmlLoadOptions loadOptions = new EmlLoadOptions();
                                        loadOptions.PreserveTnefAttachments = true;
                                        string strEmlToLoad = filesName[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MailMessage mailML = MailMessage.Load(strEmlToLoad, loadOptions);
                                        toAddEMLItem(mailML, 0, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        }
                                        catch (Exception)
                                        {
                                        }


                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (folderDataRow.Type.Equals("EMLX Folder"))
                    {
                        // EMLX Folder: scans for *.emlx files with the same long-path retry as the
                        // EML folder, then loads each file with EmlxLoadOptions into a
                        // MapiMessage.
                        m_ViewType = "EMLX Folder";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }




                            string[] files = null;
                            try
                            {
                                files = Directory.GetFiles(m_ViewFolder, "*.emlx");
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    // The retry rewrites m_ViewFolder in place, so after a
                                    // long-path fallback the field keeps the \\?\ form once this
                                    // method returns.
                                    if (m_ViewFolder.StartsWith(@"\\") && !m_ViewFolder.StartsWith(@"\\?\"))
                                    {
                                        m_ViewFolder = m_ViewFolder.TrimStart(new char[] { '\\' });
                                        m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                    }
                                    if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith(@"\\?\"))
                                    {
                                        m_ViewFolder = @"\\?\" + m_ViewFolder;
                                    }
                                    files = Directory.GetFiles(m_ViewFolder, "*.emlx");
                                }
                                catch (Exception)
                                {
                                }
                            }
                            int iCount = files.Length;
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        // PreserveEmbeddedMessageFormat is the EMLX option set
                                        // here, in place of the PreserveTnefAttachments used for
                                        // EML and MSG. The EMLX preview sets the same option when
                                        // it reloads the first row.
                                        EmlxLoadOptions loadOptions = new EmlxLoadOptions();
                                        loadOptions.PreserveEmbeddedMessageFormat = true;
                                        string strEmlToLoad = files[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MapiMessage msg = MapiMessage.Load(strEmlToLoad, loadOptions);
                                        toAddMSGItem(msg, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            // Unlike the neighbouring branches, this catch logs without a nested
                            // try, so an exception thrown by WriteLog itself would reach the
                            // method's outer catch.
                            WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                            string expMessage = exErr.Message;
                        }
                    }
                    else if (folderDataRow.Type.Equals("MSG Folder"))
                    {
                        // MSG Folder: scans for *.msg files, loads each with MsgLoadOptions into a
                        // MapiMessage, and adds it through toAddMSGItem with its path.
                        m_ViewType = "MSG Folder";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            DirectoryInfo directoryInfo = new DirectoryInfo(m_ViewFolder);
                            string[] files;
                            try
                            {
                                files = Directory.GetFiles(m_ViewFolder, "*.msg");
                            }
                            catch (Exception)
                            {
                                // Here the long-path retry is not wrapped in its own try. If the
                                // second GetFiles also fails, the exception goes straight to this
                                // branch's catch, which logs it and adds no rows.
                                if (m_ViewFolder.StartsWith(@"\\") && !m_ViewFolder.StartsWith(@"\\?\"))
                                {
                                    m_ViewFolder = m_ViewFolder.TrimStart(new char[] { '\\' });
                                    m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                }
                                if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith(@"\\?\"))
                                {
                                    m_ViewFolder = @"\\?\" + m_ViewFolder;
                                }
                                files = Directory.GetFiles(m_ViewFolder, "*.msg");
                            }

                            int iCount = files.Length;
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        // MsgLoadOptions with PreserveTnefAttachments is built for
                                        // each file, and the MSG preview loads the first row's
                                        // path with the same setting.
                                        MsgLoadOptions loadOptions = new MsgLoadOptions();
                                        loadOptions.PreserveTnefAttachments = true;
                                        string strEmlToLoad = files[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MapiMessage msg = MapiMessage.Load(strEmlToLoad, loadOptions);
                                        toAddMSGItem(msg, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (folderDataRow.Type.Equals("EML File"))
                    {
                        // EML File: the items are the paths in the node's files array rather than
                        // a directory listing. There is no null check, so a null array throws on
                        // Length and is logged by this branch's catch.
                        m_ViewType = "EML File";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            string[] files = folderDataRow.files;
                            int iCount = files.Length;
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        EmlLoadOptions loadOptions = new EmlLoadOptions();
                                        loadOptions.PreserveTnefAttachments = true;
                                        string strEmlToLoad = files[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MapiMessage msg = MapiMessage.Load(strEmlToLoad, loadOptions);
                                        toAddMSGItem(msg, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;

                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (folderDataRow.Type.Equals("EMLX File"))
                    {
                        // EMLX File mirrors EML File but uses EmlxLoadOptions. The node's files
                        // array supplies each path, and a null array ends in the branch catch with
                        // no rows.
                        m_ViewType = "EMLX File";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            string[] files = folderDataRow.files;
                            int iCount = files.Length;
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        EmlxLoadOptions loadOptions = new EmlxLoadOptions();
                                        loadOptions.PreserveEmbeddedMessageFormat = true;
                                        string strEmlToLoad = files[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MapiMessage msg = MapiMessage.Load(strEmlToLoad, loadOptions);
                                        toAddMSGItem(msg, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (folderDataRow.Type.Equals("MSG File"))
                    {
                        // MSG File handles a failed item differently from the other kinds: it logs
                        // the error, shows it in a dialog and breaks out of the loop, so files
                        // after the failing one are not loaded while earlier rows stay.
                        m_ViewType = "MSG File";
                        try
                        {
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Visible = false; }));
                            buttonCustomRange.Invoke(new Action(() => { buttonCustomRange.Enabled = false; }));
                            m_ViewFolder = folderDataRow.Path;
                            m_ViewRootID = folderDataRow.RootID;
                            string strContainerClass = "IPM.Note";
                            if (strContainerClass == "IPM.Note" || strContainerClass == "IPM.Imap" || strContainerClass == "IPM.NOTE" || strContainerClass == "IPM.Post")
                            {
                                var firstColumn = new DataGridViewImageColumn();
                                firstColumn.HeaderText = "";
                                firstColumn.Resizable = DataGridViewTriState.False;
                                firstColumn.FillWeight = 13.82308f;
                                firstColumn.Width = 24;

                                var firstColumn1 = new DataGridViewImageColumn();
                                firstColumn1.HeaderText = "";
                                firstColumn1.Resizable = DataGridViewTriState.False;
                                firstColumn1.FillWeight = 13.82308f;
                                firstColumn1.Width = 24;

                                var secondColumn = new DataGridViewTextBoxColumn();
                                secondColumn.HeaderText = "FROM";
                                var thirdColumn = new DataGridViewTextBoxColumn();
                                thirdColumn.HeaderText = "SUBJECT";
                                var fourthColumn = new DataGridViewTextBoxColumn();
                                fourthColumn.HeaderText = "RECEIVED";

                                secondColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                thirdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                fourthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns.AddRange(new DataGridViewColumn[] { firstColumn, firstColumn1, secondColumn, thirdColumn, fourthColumn }); }));
                                dataGridView1.Invoke(new Action(() => { dataGridView1.Columns[1].DefaultCellStyle.NullValue = null; }));
                            }
                            string[] files = folderDataRow.files;
                            int iCount = files.Length;
                            buttonBack.Invoke(new Action(() => { buttonBack.Enabled = false; }));
                            buttonForward.Invoke(new Action(() => { buttonForward.Enabled = false; }));
                            if (iCount > 0)
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "1" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                                for (int ijk = 0; ijk < iCount; ijk++)
                                {
                                    try
                                    {
                                        if (WaitForm_Outlook.m_stop)
                                        {
                                            break;
                                        }
                                        MsgLoadOptions loadOptions = new MsgLoadOptions();
                                        loadOptions.PreserveTnefAttachments = true;
                                        string strEmlToLoad = files[ijk];
                                        strEmlToLoad = funToVerifyLongPath(strEmlToLoad);
                                        MapiMessage msg = MapiMessage.Load(strEmlToLoad, loadOptions);

                                        toAddMSGItem(msg, strEmlToLoad);
                                    }
                                    catch (Exception err)
                                    {
                                        try
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + err.Message + "\n" + err.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                            string expMessage = err.Message;
                                            TopMostMessageBox.Show(err.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        catch (Exception)
                                        {

                                        }
                                        // The break sits outside the inner try, so it runs even if
                                        // showing the dialog fails.
                                        break;

                                    }
                                }

                            }
                            else
                            {
                                labelCountShow.Invoke(new Action(() => { labelCountShow.Text = "0" + " to " + iCount.ToString() + " " + "items" + " of " + iCount.ToString(); }));
                            }
                        }
                        catch (Exception exErr)
                        {
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                string expMessage = exErr.Message;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }


                // Preview section: after any branch that added rows it renders the first row, and
                // with no rows it writes a blank page instead. The sub-branch is chosen by
                // m_ViewType, which the loading branch set above, so the row Tag is cast to
                // whatever that kind stored.
                if (dataGridView1.Rows.Count > 0)
                {
                    buttonSettingView.Invoke(new Action(() => { buttonSettingView.Enabled = true; }));

                    // Only the first row, index 0, is previewed; its Tag holds what the loading
                    // branch stored for it.
                    DataGridViewRow sRow = dataGridView1.Rows[0];

                    if (sRow != null)
                    {
                        // Storage preview: the row Tag is read as a message entry ID, and the
                        // message is extracted from a freshly opened store, because m_PS was
                        // disposed at the end of loading.
                        if (m_ViewType.Equals("OST/PST"))
                        {
                            try
                            {
                                // Preview.html and its Preview_files resource folder under
                                // m_TempDirectory are the fixed output. Both are removed before
                                // each render so that the new preview does not mix with files left
                                // from the previous one.
                                string myFile = Path.Combine(m_TempDirectory, "Preview.html");

                                string imageTempPath6g = Path.Combine(m_TempDirectory, "Preview_files");
                                if (File.Exists(myFile))
                                {
                                    File.Delete(myFile);
                                }
                                if (Directory.Exists(imageTempPath6g))
                                {
                                    string[] images6g = Directory.GetFiles(imageTempPath6g);
                                    foreach (string imageToDelete6g in images6g)
                                    {
                                        // Attributes are reset to Normal first because File.Delete
                                        // throws on a read-only file. The folder is deleted only
                                        // after its files, since a non-recursive Directory.Delete
                                        // fails on any non-empty directory, including one that
                                        // holds subfolders.
                                        File.SetAttributes(imageToDelete6g, FileAttributes.Normal);
                                        File.Delete(imageToDelete6g);
                                    }
                                    Directory.Delete(imageTempPath6g);
                                }

                                // m_ViewFile was set by the storage loading branch, so the preview
                                // opens the same file the grid rows came from.
                                m_PS = PersonalStorage.FromFile(m_ViewFile, false);

                                // The cast expects the row helper to have stored the message's
                                // entry ID string in the Tag.
                                MapiMessage eml = m_PS.ExtractMessage((string)sRow.Tag);
                                // Dispatch by message class: contacts, tasks, calendar items,
                                // journal entries and distribution lists go to their own preview
                                // helpers, and any other class is converted and saved as mail
                                // HTML. The tests are exact and case-sensitive except the schedule
                                // test, so IPM.Schedule.Meeting.Request reaches previewCalendar
                                // while IPM.Contact.Custom is rendered as mail.
                                if (eml.MessageClass == "IPM.Contact")
                                {
                                    previewContact(eml);
                                }
                                else if (eml.MessageClass == "IPM.Task")
                                {
                                    previewTask(eml);
                                }
                                else if (eml.MessageClass == "IPM.Appointment" || eml.MessageClass.StartsWith("IPM.Schedule"))
                                {
                                    previewCalendar(eml);
                                }
                                else if (eml.MessageClass == "IPM.Activity")
                                {
                                    previewJournal(eml);
                                }
                                else if (eml.MessageClass == "IPM.DistList")
                                {
                                    previewDistList(eml);
                                }
                                else
                                {
                                    // The MAPI message is turned into a MailMessage and saved with
                                    // WriteHeader, which writes the message header above the body,
                                    // and with SaveToFile, which writes resources to disk as
                                    // separate files rather than embedding them.
                                    MailConversionOptions mailConversionOptions = new MailConversionOptions();
                                    MailMessage mailMessageObject = eml.ToMailMessage(mailConversionOptions);
                                    HtmlSaveOptions htmlOptions = new HtmlSaveOptions();
                                    htmlOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                    htmlOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                                    htmlOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                                    // The save target is built by string concatenation, but it
                                    // names the same file as myFile, which the navigation below
                                    // loads.
                                    mailMessageObject.Save(m_TempDirectory + @"\" + "Preview" + ".html", htmlOptions);
                                }

                                // isInternalNavigation is raised immediately before wB is pointed
                                // at the preview file; it is not cleared in this method.
                                isInternalNavigation = true;
                                wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                                wB.Invoke(new Action(() => { wB.Refresh(); }));
                                wB.Invoke(new Action(() => { wB.Show(); }));
                                // The store reopened for the preview is disposed before returning,
                                // so m_PS is null again when the method ends on this path.
                                m_PS.Dispose();
                                m_PS = null;
                                return;
                            }

                            catch (Exception exErr)
                            {
                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    // On a preview failure the store is released as well. The
                                    // error is shown in a dialog unless its message is the
                                    // null-reference text, which is only logged.
                                    if (m_PS != null)
                                    {
                                        m_PS.Dispose();
                                        m_PS = null;
                                    }
                                    if (!exErr.Message.Equals("Object reference not set to an instance of an object."))
                                    {
                                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }
                        }
                        else if (m_ViewType.Equals("Outlook PST"))
                        {
                            try
                            {
                                string myFile = Path.Combine(m_TempDirectory, "Preview.html");

                                string imageTempPath6g = Path.Combine(m_TempDirectory, "Preview_files");
                                if (File.Exists(myFile))
                                {
                                    File.Delete(myFile);
                                }
                                if (Directory.Exists(imageTempPath6g))
                                {
                                    string[] images6g = Directory.GetFiles(imageTempPath6g);
                                    foreach (string imageToDelete6g in images6g)
                                    {
                                        File.SetAttributes(imageToDelete6g, FileAttributes.Normal);
                                        File.Delete(imageToDelete6g);
                                    }
                                    Directory.Delete(imageTempPath6g);
                                }

                                m_PS = PersonalStorage.FromFile(m_ViewFile, false);

                                MapiMessage eml = m_PS.ExtractMessage((string)sRow.Tag);
                                if (eml.MessageClass == "IPM.Contact")
                                {
                                    previewContact(eml);
                                }
                                else if (eml.MessageClass == "IPM.Task")
                                {
                                    previewTask(eml);
                                }
                                else if (eml.MessageClass == "IPM.Appointment" || eml.MessageClass.Contains("IPM.Schedule.Meeting"))
                                {
                                    previewCalendar(eml);
                                }
                                else if (eml.MessageClass == "IPM.Activity")
                                {
                                    previewJournal(eml);
                                }
                                else if (eml.MessageClass == "IPM.DistList")
                                {
                                    previewDistList(eml);
                                }
                                else
                                {
                                    MailConversionOptions mailConversionOptions = new MailConversionOptions();

                                    MailMessage mailMessageObject = eml.ToMailMessage(mailConversionOptions);
                                    HtmlSaveOptions htmlOptions = new HtmlSaveOptions();
                                    htmlOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                    htmlOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                                    htmlOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                                    mailMessageObject.Save(m_TempDirectory + @"\" + "Preview" + ".html", htmlOptions);
                                }

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                                wB.Invoke(new Action(() => { wB.Refresh(); }));
                                wB.Invoke(new Action(() => { wB.Show(); }));
                                m_PS.Dispose();
                                m_PS = null;
                                return;
                            }
                            catch (Exception exErr)
                            {
                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (m_PS != null)
                                    {
                                        m_PS.Dispose();
                                        m_PS = null;
                                    }
                                    if (!exErr.Message.Equals("Object reference not set to an instance of an object."))
                                    {
                                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }
                        }
                        else if (m_ViewType.Equals("EML File") || m_ViewType.Equals("EML Folder"))
                        {
                            try
                            {
                                string myFile = Path.Combine(m_TempDirectory, "Preview.html");

                                string imageTempPath6g = Path.Combine(m_TempDirectory, "Preview_files");
                                if (File.Exists(myFile))
                                {
                                    File.Delete(myFile);
                                }
                                if (Directory.Exists(imageTempPath6g))
                                {
                                    string[] images6g = Directory.GetFiles(imageTempPath6g);
                                    foreach (string imageToDelete6g in images6g)
                                    {
                                        File.SetAttributes(imageToDelete6g, FileAttributes.Normal);
                                        File.Delete(imageToDelete6g);
                                    }
                                    Directory.Delete(imageTempPath6g);
                                }
                                EmlLoadOptions loadOptions = new EmlLoadOptions();
                                loadOptions.PreserveTnefAttachments = true;
                                // MapiMessage.Load reads the file at the path in the row Tag. If
                                // the file was moved or deleted since loading, the exception goes
                                // to this branch's catch, which logs it and shows a dialog.
                                MapiMessage eml = MapiMessage.Load((string)sRow.Tag, loadOptions);
                                if (eml.MessageClass == "IPM.Contact")
                                {
                                    previewContact(eml);
                                }
                                else if (eml.MessageClass == "IPM.Task")
                                {
                                    previewTask(eml);
                                }
                                else if (eml.MessageClass == "IPM.Appointment" || eml.MessageClass.StartsWith("IPM.Schedule"))
                                {
                                    previewCalendar(eml);
                                }
                                else if (eml.MessageClass == "IPM.Activity")
                                {
                                    previewJournal(eml);
                                }
                                else if (eml.MessageClass == "IPM.DistList")
                                {
                                    previewDistList(eml);
                                }
                                else
                                {
                                    HtmlSaveOptions htmlOptions = new HtmlSaveOptions();
                                    htmlOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                    // Only the EML and EMLX previews add RenderCalendarEvent to
                                    // WriteHeader, so calendar event details in these messages are
                                    // rendered into the HTML as well.
                                    htmlOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderCalendarEvent;
                                    htmlOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                                    eml.Save(m_TempDirectory + @"\" + "Preview" + ".html", htmlOptions);
                                }
                                isInternalNavigation = true;
                                wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                                wB.Invoke(new Action(() => { wB.Refresh(); }));
                                wB.Invoke(new Action(() => { wB.Show(); }));
                                // Returns right after the navigation; the file-based previews open
                                // no store, so there is nothing to dispose.
                                return;
                            }
                            catch (Exception exErr)
                            {
                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (!exErr.Message.Equals("Object reference not set to an instance of an object."))
                                    {
                                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }
                        }
                        else if (m_ViewType.Equals("EMLX File") || m_ViewType.Equals("EMLX Folder"))
                        {
                            try
                            {
                                string myFile = Path.Combine(m_TempDirectory, "Preview.html");

                                string imageTempPath6g = Path.Combine(m_TempDirectory, "Preview_files");
                                if (File.Exists(myFile))
                                {
                                    File.Delete(myFile);
                                }
                                if (Directory.Exists(imageTempPath6g))
                                {
                                    string[] images6g = Directory.GetFiles(imageTempPath6g);
                                    foreach (string imageToDelete6g in images6g)
                                    {
                                        File.SetAttributes(imageToDelete6g, FileAttributes.Normal);
                                        File.Delete(imageToDelete6g);
                                    }
                                    Directory.Delete(imageTempPath6g);
                                }
                                EmlxLoadOptions loadOptions = new EmlxLoadOptions();
                                loadOptions.PreserveEmbeddedMessageFormat = true;
                                MapiMessage eml = MapiMessage.Load((string)sRow.Tag, loadOptions);
                                if (eml.MessageClass == "IPM.Contact")
                                {
                                    previewContact(eml);
                                }
                                else if (eml.MessageClass == "IPM.Task")
                                {
                                    previewTask(eml);
                                }
                                else if (eml.MessageClass == "IPM.Appointment" || eml.MessageClass.StartsWith("IPM.Schedule"))
                                {
                                    previewCalendar(eml);
                                }
                                else if (eml.MessageClass == "IPM.Activity")
                                {
                                    previewJournal(eml);
                                }
                                else if (eml.MessageClass == "IPM.DistList")
                                {
                                    previewDistList(eml);
                                }
                                else
                                {
                                    HtmlSaveOptions htmlOptions = new HtmlSaveOptions();
                                    htmlOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                    htmlOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderCalendarEvent;
                                    htmlOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                                    eml.Save(m_TempDirectory + @"\" + "Preview" + ".html", htmlOptions);
                                }
                                isInternalNavigation = true;
                                wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                                wB.Invoke(new Action(() => { wB.Refresh(); }));
                                wB.Invoke(new Action(() => { wB.Show(); }));
                                return;
                            }
                            catch (Exception exErr)
                            {
                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (!exErr.Message.Equals("Object reference not set to an instance of an object."))
                                    {
                                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }
                        }
                        else if (m_ViewType.Equals("MSG File") || m_ViewType.Equals("MSG Folder") || m_ViewType.Equals("MSG File Outlook"))
                        {
                            try
                            {
                                string myFile = Path.Combine(m_TempDirectory, "Preview.html");

                                string imageTempPath6g = Path.Combine(m_TempDirectory, "Preview_files");
                                if (File.Exists(myFile))
                                {
                                    File.Delete(myFile);
                                }
                                if (Directory.Exists(imageTempPath6g))
                                {
                                    string[] images6g = Directory.GetFiles(imageTempPath6g);
                                    foreach (string imageToDelete6g in images6g)
                                    {
                                        File.SetAttributes(imageToDelete6g, FileAttributes.Normal);
                                        File.Delete(imageToDelete6g);
                                    }
                                    Directory.Delete(imageTempPath6g);
                                }
                                MsgLoadOptions loadOptions = new MsgLoadOptions();
                                loadOptions.PreserveTnefAttachments = true;
                                MapiMessage eml = MapiMessage.Load((string)sRow.Tag, loadOptions);
                                if (eml.MessageClass == "IPM.Contact")
                                {
                                    previewContact(eml);
                                }
                                else if (eml.MessageClass == "IPM.Task")
                                {
                                    previewTask(eml);
                                }
                                else if (eml.MessageClass == "IPM.Appointment" || eml.MessageClass.StartsWith("IPM.Schedule"))
                                {
                                    previewCalendar(eml);
                                }
                                else if (eml.MessageClass == "IPM.Activity")
                                {
                                    previewJournal(eml);
                                }
                                else if (eml.MessageClass == "IPM.DistList")
                                {
                                    previewDistList(eml);
                                }
                                else
                                {
                                    HtmlSaveOptions htmlOptions = new HtmlSaveOptions();
                                    htmlOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                    htmlOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                                    htmlOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                                    eml.Save(m_TempDirectory + @"\" + "Preview" + ".html", htmlOptions);
                                }

                                isInternalNavigation = true;
                                wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                                wB.Invoke(new Action(() => { wB.Refresh(); }));
                                wB.Invoke(new Action(() => { wB.Show(); }));
                                return;
                            }
                            catch (Exception exErr)
                            {
                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (!exErr.Message.Equals("Object reference not set to an instance of an object."))
                                    {
                                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }
                        }
                        else if (m_ViewType.Equals("MBOX File"))
                        {
                            try
                            {
                                string myFile = Path.Combine(m_TempDirectory, "Preview.html");
                                string imageTempPath6g = Path.Combine(m_TempDirectory, "Preview_files");
                                if (File.Exists(myFile))
                                {
                                    File.Delete(myFile);
                                }
                                if (Directory.Exists(imageTempPath6g))
                                {
                                    string[] images6g = Directory.GetFiles(imageTempPath6g);
                                    foreach (string imageToDelete6g in images6g)
                                    {
                                        File.SetAttributes(imageToDelete6g, FileAttributes.Normal);
                                        File.Delete(imageToDelete6g);
                                    }
                                    Directory.Delete(imageTempPath6g);
                                }
                                // If the Tag holds something other than a MailMessage, the cast
                                // throws InvalidCastException, which the catch below logs and
                                // shows in a dialog.
                                MailMessage eml1 = (MailMessage)sRow.Tag;
                                MapiMessage eml = MapiMessage.FromMailMessage(eml1);
                                HtmlSaveOptions htmlOptions = new HtmlSaveOptions();
                                htmlOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                htmlOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                                htmlOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                                eml1.Save(m_TempDirectory + @"\" + "Preview" + ".html", htmlOptions);
                                isInternalNavigation = true;
                                wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                                wB.Invoke(new Action(() => { wB.Refresh(); }));
                                wB.Invoke(new Action(() => { wB.Show(); }));
                                return;
                            }
                            catch (Exception exErr)
                            {
                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (!exErr.Message.Equals("Object reference not set to an instance of an object."))
                                    {
                                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                return;
                            }
                        }
                        else if (m_ViewType.Equals("MBOX Folder") || m_ViewType.Equals("MBOX Root Folder") || m_ViewType.Equals("MBOX Root Folder File"))
                        {
                            try
                            {
                                string myFile = Path.Combine(m_TempDirectory, "Preview.html");
                                string imageTempPath6g = Path.Combine(m_TempDirectory, "Preview_files");
                                if (File.Exists(myFile))
                                {
                                    File.Delete(myFile);
                                }
                                if (Directory.Exists(imageTempPath6g))
                                {
                                    string[] images6g = Directory.GetFiles(imageTempPath6g);
                                    foreach (string imageToDelete6g in images6g)
                                    {
                                        File.SetAttributes(imageToDelete6g, FileAttributes.Normal);
                                        File.Delete(imageToDelete6g);
                                    }
                                    Directory.Delete(imageTempPath6g);
                                }

                                EmlLoadOptions loadOptions = new EmlLoadOptions();
                                loadOptions.PreserveTnefAttachments = true;
                                // Loading through MailMessage first and then calling
                                // FromMailMessage produces the MapiMessage whose MessageClass the
                                // dispatch below tests.
                                MailMessage eml1 = MailMessage.Load((string)sRow.Tag, loadOptions);
                                MapiMessage eml = MapiMessage.FromMailMessage(eml1);
                                if (eml.MessageClass == "IPM.Contact")
                                {
                                    previewContact(eml);
                                }
                                else if (eml.MessageClass == "IPM.Task")
                                {
                                    previewTask(eml);
                                }
                                else if (eml.MessageClass == "IPM.Appointment" || eml.MessageClass.StartsWith("IPM.Schedule"))
                                {
                                    previewCalendar(eml);
                                }
                                else if (eml.MessageClass == "IPM.Activity")
                                {
                                    previewJournal(eml);
                                }
                                else if (eml.MessageClass == "IPM.DistList")
                                {
                                    previewDistList(eml);
                                }
                                else
                                {
                                    HtmlSaveOptions htmlOptions = new HtmlSaveOptions();
                                    htmlOptions.MailMessageSaveType = MailMessageSaveType.HtmlFormat;
                                    htmlOptions.HtmlFormatOptions = HtmlFormatOptions.WriteHeader;
                                    htmlOptions.ResourceRenderingMode = ResourceRenderingMode.SaveToFile;
                                    eml.Save(m_TempDirectory + @"\" + "Preview" + ".html", htmlOptions);
                                }
                                isInternalNavigation = true;
                                wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                                wB.Invoke(new Action(() => { wB.Refresh(); }));
                                // This branch has no return, but nothing follows it in the method,
                                // so control ends here the same way.
                                wB.Invoke(new Action(() => { wB.Show(); }));
                            }
                            catch (Exception exErr)
                            {
                                try
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    if (!exErr.Message.Equals("Object reference not set to an instance of an object."))
                                    {
                                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No rows were added, because the source was empty, every item failed, loading
                    // stopped before the first item, or the node Type matched no branch. The
                    // settings button is disabled, and the preview is replaced by an empty page.
                    buttonSettingView.Invoke(new Action(() => { buttonSettingView.Enabled = false; }));
                    // The old preview file is deleted and a minimal empty HTML document is written
                    // in its place, so Preview.html no longer holds the previous message. The
                    // Preview_files folder is left as it is on this path.
                    if (File.Exists(m_TempDirectory + @"\" + "Preview" + ".html"))
                    {
                        File.Delete(m_TempDirectory + @"\" + "Preview" + ".html");
                    }
                    string fileName = m_TempDirectory + @"\" + "Preview" + ".html";
                    if (!File.Exists(fileName))
                    {
                        // StreamWriter with only a path creates the file using UTF-8 without a
                        // byte order mark, and Close flushes it before wB is pointed at it.
                        StreamWriter sw1 = new StreamWriter(fileName);
                        string msg = "<!DOCTYPE html><html><body></body></html>";
                        sw1.WriteLine(msg);
                        sw1.Close();
                    }
                    string myFile = Path.Combine(m_TempDirectory, "Preview.html");
                    isInternalNavigation = true;
                    wB.Invoke(new Action(() => { wB.Url = new Uri("file:///" + myFile); }));
                    wB.Invoke(new Action(() => { wB.Refresh(); }));
                    wB.Invoke(new Action(() => { wB.Show(); }));
                }
            }
            catch (Exception exErr)
            {
                try
                {
                    // Top-level catch for anything the branches did not handle. An open store is
                    // disposed first so the file is released, and then the error is logged.
                    if (m_PS != null)
                    {
                        m_PS.Dispose();
                        m_PS = null;
                    }
                    WriteLog(DateTime.Now.ToString() + "___" + exErr.Message + "\n" + exErr.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                    // Two messages are only logged, never shown: the end-of-stream text and the
                    // null-reference text. For example, a folder Id not found in the store ends
                    // silently. Anything else, such as an invalid cast of m_Treebases, appears in
                    // a topmost dialog titled with CForLaunchUp.m_Universal_Name.
                    if (exErr.Message != "Unable to read beyond the end of the stream." && !exErr.Message.Equals("Object reference not set to an instance of an object."))
                    {
                        TopMostMessageBox.Show(exErr.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

    }
}
