/*
 * Handles the converter form's menu and tree-view events, and builds folder trees from disk. The
 * extract and export menu actions follow one path. They clear the shared selection fields and
 * collect the checked nodes. They run the license check on the checked root items, then fill
 * m_List and m_ListRoot and open a modal dialog. Expanding or selecting a node runs its work on a
 * background thread behind a modal wait form, guarded by m_instanceBool. Check changes keep the
 * select-all and remove buttons in step with the tree. funToCollectNode walks directories
 * recursively and keeps only folders that hold .eml, .emlx or .msg files at some depth.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
	public partial class Kernel_Email_Converter : Form
	{
		/// <summary>
		/// Starts the attachment-extraction flow. The shared fields are cleared first, so any early
		/// return leaves m_List and m_ListRoot null instead of holding a previous run's selection.
		/// m_Choosed is set before any check runs. Any exception is caught and discarded, so the
		/// dialog simply does not open.
		/// </summary>
		private void toolStripMenuItemAttachment_Click(object sender, EventArgs e)
		{
			try
			{
				ExtractAttachments.m_BoolFolderOpen = false;
				m_List = null;
				m_Choosed = "Attachment";
				m_ListRoot = null;
				System.Collections.Generic.List<TreeNode> list = new System.Collections.Generic.List<TreeNode>();
				FindCheckedNodes(list, treeView1.Nodes);
				// With nothing checked, the user is told and the method returns with the fields
				// still cleared.
				if (list.Count <= 0)
				{
					MessageBox.Show(this, "Please select at least one folder to continue.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				System.Collections.Generic.List<TreeNode> list2 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedNodesMboxFile(list2, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list3 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list4 = new System.Collections.Generic.List<TreeNode>();
				FindRootNodesForFile(list3, treeView1.Nodes);
				FindRootNodesForSize(list4, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list5 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list6 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedRootNodesFile(list5, list3);
				FindCheckedRootNodesFile(list6, list4);
				// The checked mbox file nodes are appended to the checked file roots, so both
				// count toward the license check together with the size total from
				// FindCheckedRootNodesSize.
				list5.AddRange(list2);
				long long_CS = FindCheckedRootNodesSize(list4);
				// A true result ends the action here, before m_List, m_ListRoot or m_PS are
				// touched.
				if (funToVerifyLicenseConsumption(list5, long_CS))
				{
					return;
				}
				System.Collections.Generic.List<TreeNode> list7 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list8 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list9 = new System.Collections.Generic.List<TreeNode>();
				// This second pass gathers root nodes by kind. The checked ones are merged into
				// m_ListRoot in the order file, size-send, mbox.
				FindRootNodesForFile(list7, treeView1.Nodes);
				FindRootNodesForMBOX(list9, treeView1.Nodes);
				FindRootNodesForSizeSend(list8, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list10 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list11 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list12 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedRootNodesFile(list10, list7);
				FindCheckedRootNodesFile(list11, list8);
				FindCheckedRootNodesFile(list12, list9);
				m_List = list;
				m_ListRoot = new System.Collections.Generic.List<TreeNode>();
				m_ListRoot.AddRange(list10);
				m_ListRoot.AddRange(list11);
				m_ListRoot.AddRange(list12);
				// m_PS is disposed before the modal dialog opens. It is not set to null here.
				if (m_PS != null)
				{
					m_PS.Dispose();
				}
				// The dialog is owned by this form and cannot grow past the form's current size.
				// ShowDialog blocks until it is closed.
				new ExtractAttachments
				{
					Owner = this,
					MaximumSize = base.Size
				}.ShowDialog();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Runs the same selection and license flow as the attachment handler, but for
		/// email-address extraction. It sets m_Choosed to "Email" and resets
		/// ExtractEmailAddresses.m_BoolFolderOpen.
		/// </summary>
		private void emailAddressesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ExtractEmailAddresses.m_BoolFolderOpen = false;
				m_List = null;
				m_ListRoot = null;
				m_Choosed = "Email";
				System.Collections.Generic.List<TreeNode> list = new System.Collections.Generic.List<TreeNode>();
				FindCheckedNodes(list, treeView1.Nodes);
				if (list.Count <= 0)
				{
					MessageBox.Show(this, "Please select at least one folder to continue.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				System.Collections.Generic.List<TreeNode> list2 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedNodesMboxFile(list2, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list3 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list4 = new System.Collections.Generic.List<TreeNode>();
				FindRootNodesForFile(list3, treeView1.Nodes);
				FindRootNodesForSize(list4, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list5 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list6 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedRootNodesFile(list5, list3);
				FindCheckedRootNodesFile(list6, list4);
				list5.AddRange(list2);
				long long_CS = FindCheckedRootNodesSize(list4);
				if (funToVerifyLicenseConsumption(list5, long_CS))
				{
					return;
				}
				System.Collections.Generic.List<TreeNode> list7 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list8 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list9 = new System.Collections.Generic.List<TreeNode>();
				FindRootNodesForFile(list7, treeView1.Nodes);
				FindRootNodesForMBOX(list9, treeView1.Nodes);
				FindRootNodesForSizeSend(list8, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list10 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list11 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list12 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedRootNodesFile(list10, list7);
				FindCheckedRootNodesFile(list11, list8);
				FindCheckedRootNodesFile(list12, list9);
				m_List = list;
				m_ListRoot = new System.Collections.Generic.List<TreeNode>();
				m_ListRoot.AddRange(list10);
				m_ListRoot.AddRange(list11);
				m_ListRoot.AddRange(list12);
				if (m_PS != null)
				{
					m_PS.Dispose();
				}
				new ExtractEmailAddresses
				{
					Owner = this,
					MaximumSize = base.Size
				}.ShowDialog();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Runs the same selection and license flow for export. It also resets the custom-filter
		/// state and leaves m_Choosed unchanged. The export dialog is shown without an owner or a
		/// size limit.
		/// </summary>
		private void toolStripMenuItemExport_Click(object sender, EventArgs e)
		{
			try
			{
				ClassForValueCustomFilter.M_FilterApplied = false;
				CustomFilter.m_RestoreFilter = false;
				// The filter reset happens before the empty-selection check, so it takes effect
				// even when the user is then asked to select a folder.
				funToResetSavedFilter();
				m_List = null;
				m_ListRoot = null;
				System.Collections.Generic.List<TreeNode> list = new System.Collections.Generic.List<TreeNode>();
				FindCheckedNodes(list, treeView1.Nodes);
				if (list.Count <= 0)
				{
					MessageBox.Show(this, "Please select at least one folder to continue.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				System.Collections.Generic.List<TreeNode> list2 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedNodesMboxFile(list2, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list3 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list4 = new System.Collections.Generic.List<TreeNode>();
				FindRootNodesForFile(list3, treeView1.Nodes);
				FindRootNodesForSize(list4, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list5 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list6 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedRootNodesFile(list5, list3);
				FindCheckedRootNodesFile(list6, list4);
				list5.AddRange(list2);
				long long_CS = FindCheckedRootNodesSize(list4);
				if (funToVerifyLicenseConsumption(list5, long_CS))
				{
					return;
				}
				System.Collections.Generic.List<TreeNode> list7 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list8 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list9 = new System.Collections.Generic.List<TreeNode>();
				FindRootNodesForFile(list7, treeView1.Nodes);
				FindRootNodesForMBOX(list9, treeView1.Nodes);
				FindRootNodesForSizeSend(list8, treeView1.Nodes);
				System.Collections.Generic.List<TreeNode> list10 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list11 = new System.Collections.Generic.List<TreeNode>();
				System.Collections.Generic.List<TreeNode> list12 = new System.Collections.Generic.List<TreeNode>();
				FindCheckedRootNodesFile(list10, list7);
				FindCheckedRootNodesFile(list11, list8);
				FindCheckedRootNodesFile(list12, list9);
				m_List = list;
				m_ListRoot = new System.Collections.Generic.List<TreeNode>();
				m_ListRoot.AddRange(list10);
				m_ListRoot.AddRange(list11);
				m_ListRoot.AddRange(list12);
				if (m_PS != null)
				{
					m_PS.Dispose();
				}
				new ExportFileDialogMain().ShowDialog();
			}
			catch (Exception)
			{
			}
		}

		private void toolStripMenuItem4_Click(object sender, EventArgs e)
		{
			try
			{
				// Shows the About dialog modally, owned by this form and capped at its size.
				new About
				{
					Owner = this,
					MaximumSize = base.Size
				}.ShowDialog();
			}
			catch (Exception)
			{
			}
		}

		private void toolStripMenuItem5_Click(object sender, EventArgs e)
		{
		}

		private void pictureBoxLogo_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens a fixed web address through Program.funToOpenInShell. Failures are
				// ignored.
				Program.funToOpenInShell("https://converter.example/pst-converter/");
			}
			catch (Exception)
			{
			}
		}

		private void toolStripMenuItem7_Click(object sender, EventArgs e)
		{
			try
			{
				// Same fixed address as the logo click, opened from the menu.
				Program.funToOpenInShell("https://converter.example/pst-converter/");
			}
			catch (Exception)
			{
			}
		}

		private void wB_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
		}

		private void treeView1_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
		{
			try
			{
				// Only root nodes with non-empty tooltip text show a tip. Hovering any deeper node
				// hides the tip.
				if (e.Node.Level == 0)
				{
					if (!string.IsNullOrEmpty(e.Node.ToolTipText))
					{
						toolTip1.Show(e.Node.ToolTipText, treeView1);
					}
				}
				else
				{
					toolTip1.Hide(treeView1);
				}
			}
			catch (Exception)
			{
			}
		}

		private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			WaitForm progressDialog;
			try
			{
				// The event args are recorded in m_allbases even when the expansion below is
				// skipped.
				m_allbases = e;
				// m_instanceBool is true while a background expand or select job runs. A request
				// arriving during that time returns without doing any work.
				if (m_instanceBool)
				{
					return;
				}
				// The tag must be a FolderIdGetSet or null. Any other type throws
				// InvalidCastException here, the outer catch absorbs it, and no wait form opens.
				_ = (FolderIdGetSet)e.Node.Tag;
				progressDialog = new WaitForm(3);
				// ExpandingNode runs on a worker thread while the modal WaitForm keeps the UI
				// pumping messages. The worker closes the form through Invoke so that Close runs
				// on the UI thread, which releases ShowDialog.
				new System.Threading.Thread(delegate ()
				{
					try
					{
						m_instanceBool = true;
						ExpandingNode(e.Node);
						progressDialog.Invoke(new Action(delegate
						{
							progressDialog.Close();
						}));
						m_instanceBool = false;
					}
					catch (Exception ex)
					{
						_ = ex.Message;
					}
				}).Start();
				progressDialog.ShowDialog();
			}
			catch (Exception)
			{
			}
		}

		private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
		{
			try
			{
				// Only changes reported with TreeViewAction.Unknown are handled. These are Checked
				// values set by code, such as CheckUncheckTreeNode, not by mouse or keyboard.
				if (e.Action != TreeViewAction.Unknown)
				{
					return;
				}
				if (e.Node.Checked)
				{
					// After a check, select-all shows image 2 when funToReturnTreeState(true)
					// holds, otherwise 1. After an uncheck, it shows 0 when
					// funToReturnTreeState(false) holds, otherwise 1. funToCollectNode reads image
					// 2 to decide whether new nodes start checked.
					if (funToReturnTreeState(bState: true))
					{
						buttonSelectAll.ImageIndex = 2;
					}
					else
					{
						buttonSelectAll.ImageIndex = 1;
					}
					// The remove button is updated only for root-node changes. It pairs image 2
					// with "Remove All", 0 with "Select to Remove" and 1 with "Remove Selected".
					if (e.Node.Level == 0)
					{
						if (funToReturnTreeState1(bState: true))
						{
							buttonRemoveAll.ImageIndex = 2;
							buttonRemoveAll.Text = "Remove All";
						}
						else
						{
							buttonRemoveAll.ImageIndex = 1;
							buttonRemoveAll.Text = "Remove Selected";
						}
					}
				}
				else
				{
					if (funToReturnTreeState(bState: false))
					{
						buttonSelectAll.ImageIndex = 0;
					}
					else
					{
						buttonSelectAll.ImageIndex = 1;
					}
					if (e.Node.Level == 0)
					{
						if (funToReturnTreeState1(bState: false))
						{
							buttonRemoveAll.ImageIndex = 0;
							buttonRemoveAll.Text = "Select to Remove";
						}
						else
						{
							buttonRemoveAll.ImageIndex = 1;
							buttonRemoveAll.Text = "Remove Selected";
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			WaitForm_Outlook progressDialog;
			try
			{
				// While m_boolRemoving is set, selection changes start no load job.
				if (m_boolRemoving)
				{
					return;
				}
				// m_Treebases is assigned before the worker starts. If a job is already running,
				// the selection change starts nothing further.
				m_Treebases = e;
				if (!m_instanceBool)
				{
					progressDialog = new WaitForm_Outlook(4);
					// Same worker pattern as expansion: NodeDualclick runs off the UI thread
					// behind WaitForm_Outlook, which the worker closes through Invoke.
					new System.Threading.Thread(delegate ()
					{
						try
						{
							m_instanceBool = true;
							NodeDualclick();
							progressDialog.Invoke(new Action(delegate
							{
								progressDialog.Close();
							}));
							m_instanceBool = false;
						}
						catch (Exception ex)
						{
							_ = ex.Message;
						}
					}).Start();
					progressDialog.ShowDialog();
				}
			}
			catch (Exception)
			{
			}
		}

		private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			try
			{
				// A right-click on a root node records it for removal. Other clicks and deeper
				// nodes leave the previous m_ToremoveNode in place.
				if (e.Button == MouseButtons.Right && e.Node.Level == 0)
				{
					m_ToremoveNode = e.Node;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Waits on smp, hides label2A, shows label1A for three seconds, then swaps them back. Each
		/// change goes through Invoke. The three-second Sleep would freeze the form if this ran on
		/// the UI thread.
		/// </summary>
		public void WorkerMethod()
		{
			try
			{
				smp.WaitOne();
				label2A.Invoke(new Action(delegate
				{
					label2A.Visible = false;
				}));
				label1A.Invoke(new Action(delegate
				{
					label1A.Visible = true;
				}));
				System.Threading.Thread.Sleep(3000);
				label1A.Invoke(new Action(delegate
				{
					label1A.Visible = false;
				}));
				label2A.Invoke(new Action(delegate
				{
					label2A.Visible = true;
				}));
			}
			catch (Exception ex)
			{
				_ = ex.Message;
			}
			finally
			{
				// The release sits in finally, so the slot taken by WaitOne is returned even when
				// an Invoke throws.
				smp.Release();
			}
		}

		private void funToInitiateTreeview()
		{
			try
			{
				// The tri-state tree is built in code and placed in panelTreeview. The five
				// handlers above are attached only here, so they fire only after this method runs.
				treeView1 = new TriStateTreeView();
				treeView1.BackColor = Color.White;
				treeView1.BorderStyle = BorderStyle.None;
				treeView1.Dock = DockStyle.Fill;
				treeView1.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
				treeView1.Location = new Point(0, 0);
				treeView1.Name = "treeView1";
				treeView1.Size = new Size(244, 610);
				treeView1.TabIndex = 0;
				treeView1.TriStateStyleProperty = TriStateTreeView.TriStateStyles.Standard;
				treeView1.BeforeExpand += treeView1_BeforeExpand;
				treeView1.NodeMouseHover += treeView1_NodeMouseHover;
				treeView1.AfterSelect += treeView1_AfterSelect;
				treeView1.AfterCheck += treeView1_AfterCheck;
				treeView1.NodeMouseClick += treeView1_NodeMouseClick;
				panelTreeview.Controls.Add(treeView1);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Depth-first, this sets Checked on every node in the collection and below it. Each
		/// assignment is a change made by code, so treeView1_AfterCheck receives it with
		/// TreeViewAction.Unknown and recomputes the button states once per node.
		/// </summary>
		private void CheckUncheckTreeNode(TreeNodeCollection trNodeCollection, bool isCheck)
		{
			try
			{
				foreach (TreeNode trNode in trNodeCollection)
				{
					trNode.Checked = isCheck;
					if (trNode.Nodes.Count > 0)
					{
						CheckUncheckTreeNode(trNode.Nodes, isCheck);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Appends one line to m_logFilePath, creating the folder and the file when they are
		/// missing. Any error is discarded.
		/// </summary>
		public static void WriteLog(string strLog)
		{
			try
			{
				System.IO.FileStream fileStream = null;
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(m_logFilePath);
				System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(fileInfo.DirectoryName);
				if (!directoryInfo.Exists)
				{
					directoryInfo.Create();
				}
				// A new file is created, and an existing one is opened in Append mode, which
				// starts writing at its end. Closing the writer also closes the stream.
				fileStream = ((!fileInfo.Exists) ? fileInfo.Create() : new System.IO.FileStream(m_logFilePath, System.IO.FileMode.Append));
				System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fileStream);
				streamWriter.WriteLine(strLog);
				streamWriter.Close();
			}
			catch (Exception ex)
			{
				_ = ex.Message;
			}
		}

		/// <summary>
		/// Uses the same append logic on the same m_logFilePath but has no try/catch, so IO errors
		/// reach the caller.
		/// </summary>
		public static void WriteDuplicasy(string strLog)
		{
			System.IO.FileStream fileStream = null;
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(m_logFilePath);
			System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(fileInfo.DirectoryName);
			if (!directoryInfo.Exists)
			{
				directoryInfo.Create();
			}
			fileStream = ((!fileInfo.Exists) ? fileInfo.Create() : new System.IO.FileStream(m_logFilePath, System.IO.FileMode.Append));
			System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(fileStream);
			streamWriter.WriteLine(strLog);
			streamWriter.Close();
		}

		public int funToGetRootCount()
		{
			int num = 0;
			// treeView1.Nodes holds only top-level nodes, all at Level 0, so the count equals the
			// number of roots.
			foreach (TreeNode node in treeView1.Nodes)
			{
				if (node.Level == 0)
				{
					num++;
				}
			}
			return num;
		}

		public string funToVerifyLongPath(string strPath)
		{
			// Paths over 259 characters get the extended-length prefix. For example, a
			// 300-character "\\srv\share\..." loses its leading backslashes and becomes
			// "\\?\UNC\srv\share\...". That result already starts with "\\?\", so the drive rule
			// is skipped. A long "C:\data\..." becomes "\\?\C:\data\...". Shorter or
			// already-prefixed paths come back unchanged.
			if (strPath.Length > 259)
			{
				if (strPath.StartsWith("\\\\") && !strPath.StartsWith("\\\\?\\"))
				{
					strPath = strPath.TrimStart('\\');
					strPath = "\\\\?\\UNC\\" + strPath;
				}
				if (strPath.Contains(":") && !strPath.StartsWith("\\\\?\\"))
				{
					strPath = "\\\\?\\" + strPath;
				}
			}
			return strPath;
		}

		/// <summary>
		/// Returns the nodes for the folders under path that contain files of the kind named by
		/// type. Subfolders are searched first. A folder's own files are checked only when no
		/// subfolder yielded nodes.
		/// </summary>
		public System.Collections.Generic.List<TreeNode> funToCollectNode(string pathRoot, string path, string type)
		{
			System.Collections.Generic.List<TreeNode> list = new System.Collections.Generic.List<TreeNode>();
			try
			{
				pathRoot = funToVerifyLongPath(pathRoot);
				path = funToVerifyLongPath(path);
				// type is matched by exact string. Anything other than the three folder kinds
				// yields an empty list.
				if (type == "EML Folder")
				{
					string[] directories = System.IO.Directory.GetDirectories(path);
					string[] array;
					if (directories.Length != 0)
					{
						array = directories;
						foreach (string text in array)
						{
							// In this branch each subfolder has its own try, so one failing
							// subfolder is skipped while its siblings are still scanned.
							try
							{
								string text2 = funToVerifyLongPath(text);
								System.Collections.Generic.List<TreeNode> list2 = funToCollectNode(pathRoot, text2, type);
								array = text2.Split('\\');
								string text3 = array[array.Length - 1];
								// The returned nodes become children of a node named after the
								// subfolder. For example, with root R and subfolder B holding
								// x.eml and no subfolders, the call on B returns [node "B"]. The
								// call on R then wraps it, giving node "B" with child node "B",
								// both tagged with B's path.
								if (list2.Count > 0)
								{
									TreeNode treeNode = new TreeNode(text3, list2.ToArray());
									treeNode.StateImageIndex = 0;
									treeNode.ImageIndex = 10;
									treeNode.SelectedImageIndex = 10;
									// Id and StoreId are empty. RootID is the top-level root path
									// after long-path conversion, and Type names the branch.
									FolderIdGetSet tag = new FolderIdGetSet
									{
										Name = text3,
										Id = "",
										Path = text2,
										StoreId = "",
										Type = "EML Folder",
										RootID = pathRoot
									};
									treeNode.Tag = tag;
									// New nodes start checked only when select-all shows image 2,
									// which treeView1_AfterCheck sets.
									if (buttonSelectAll.ImageIndex == 2)
									{
										treeNode.StateImageIndex = 1;
										treeNode.Checked = true;
									}
									else
									{
										treeNode.StateImageIndex = 0;
										treeNode.Checked = false;
									}
									list.Add(treeNode);
								}
							}
							catch (Exception ex)
							{
								_ = ex.Message;
							}
						}
					}
					// Once any subfolder yields nodes, the folder's own .eml files are not
					// examined. They get no node of their own.
					if (list.Count != 0)
					{
						return list;
					}
					try
					{
						path = funToVerifyLongPath(path);
						string[] files = null;
						try
						{
							files = System.IO.Directory.GetFiles(path, "*.eml");
						}
						catch (Exception)
						{
							// The retry adds the extended-length prefix whatever the path's
							// length, covering paths that funToVerifyLongPath left unprefixed.
							try
							{
								if (path.StartsWith("\\\\") && !path.StartsWith("\\\\?\\"))
								{
									path = path.TrimStart('\\');
									path = "\\\\?\\UNC\\" + path;
								}
								if (path.Contains(":") && !path.StartsWith("\\\\?\\"))
								{
									path = "\\\\?\\" + path;
								}
								files = System.IO.Directory.GetFiles(path, "*.eml");
							}
							catch (Exception ex2)
							{
								_ = ex2.Message;
							}
						}
						array = path.Split('\\');
						string text4 = array[array.Length - 1];
						// If both attempts failed, files is null and this line throws. In this
						// branch the surrounding catch absorbs it, so the folder adds no node and
						// no message is shown.
						if (files.Length > 0)
						{
							TreeNode treeNode2 = new TreeNode(text4);
							treeNode2.StateImageIndex = 0;
							treeNode2.ImageIndex = 10;
							treeNode2.SelectedImageIndex = 10;
							FolderIdGetSet tag2 = new FolderIdGetSet
							{
								Name = text4,
								Id = "",
								Path = path,
								StoreId = "",
								Type = "EML Folder",
								RootID = pathRoot
							};
							treeNode2.Tag = tag2;
							if (buttonSelectAll.ImageIndex == 2)
							{
								treeNode2.StateImageIndex = 1;
								treeNode2.Checked = true;
							}
							else
							{
								treeNode2.StateImageIndex = 0;
								treeNode2.Checked = false;
							}
							list.Add(treeNode2);
						}
					}
					catch (Exception ex3)
					{
						_ = ex3.Message;
					}
				}
				else if (type == "EMLX Folder")
				{
					// Follows the EML pattern with *.emlx but without a try per subfolder. A
					// failure inside a recursive call is caught by that call's own outer catch,
					// which shows a message box and returns what it had gathered.
					string[] directories = System.IO.Directory.GetDirectories(path);
					string[] array;
					if (directories.Length != 0)
					{
						array = directories;
						foreach (string text5 in array)
						{
							string text6 = funToVerifyLongPath(text5);
							System.Collections.Generic.List<TreeNode> list3 = funToCollectNode(pathRoot, text6, type);
							array = text6.Split('\\');
							string text7 = array[array.Length - 1];
							if (list3.Count > 0)
							{
								TreeNode treeNode3 = new TreeNode(text7, list3.ToArray());
								treeNode3.ImageIndex = 10;
								treeNode3.SelectedImageIndex = 10;
								FolderIdGetSet tag3 = new FolderIdGetSet
								{
									Name = text7,
									Id = "",
									Path = text6,
									StoreId = "",
									Type = "EMLX Folder",
									RootID = pathRoot
								};
								treeNode3.Tag = tag3;
								if (buttonSelectAll.ImageIndex == 2)
								{
									treeNode3.StateImageIndex = 1;
									treeNode3.Checked = true;
								}
								else
								{
									treeNode3.StateImageIndex = 0;
									treeNode3.Checked = false;
								}
								list.Add(treeNode3);
							}
						}
					}
					if (list.Count != 0)
					{
						return list;
					}
					// The folder's .emlx files are listed, with one retry using the
					// extended-length prefix.
					string[] files = null;
					try
					{
						files = System.IO.Directory.GetFiles(path, "*.emlx");
					}
					catch (Exception)
					{
						try
						{
							if (path.StartsWith("\\\\") && !path.StartsWith("\\\\?\\"))
							{
								path = path.TrimStart('\\');
								path = "\\\\?\\UNC\\" + path;
							}
							if (path.Contains(":") && !path.StartsWith("\\\\?\\"))
							{
								path = "\\\\?\\" + path;
							}
							files = System.IO.Directory.GetFiles(path, "*.emlx");
						}
						catch (Exception ex4)
						{
							_ = ex4.Message;
						}
					}
					array = path.Split('\\');
					string text8 = array[array.Length - 1];
					// If both listing attempts failed, files is null and the throw here reaches
					// the outer catch, which shows a message box.
					if (files.Length > 0)
					{
						TreeNode treeNode4 = new TreeNode(text8);
						treeNode4.StateImageIndex = 0;
						treeNode4.ImageIndex = 10;
						treeNode4.SelectedImageIndex = 10;
						FolderIdGetSet tag4 = new FolderIdGetSet
						{
							Name = text8,
							Id = "",
							Path = path,
							StoreId = "",
							Type = "EMLX Folder",
							RootID = pathRoot
						};
						treeNode4.Tag = tag4;
						if (buttonSelectAll.ImageIndex == 2)
						{
							treeNode4.StateImageIndex = 1;
							treeNode4.Checked = true;
						}
						else
						{
							treeNode4.StateImageIndex = 0;
							treeNode4.Checked = false;
						}
						list.Add(treeNode4);
					}
				}
				else
				{
					// The last branch handles MSG Folder with *.msg in the same way as EMLX. Any
					// other type returns the empty list.
					if (!(type == "MSG Folder"))
					{
						return list;
					}
					string[] directories = System.IO.Directory.GetDirectories(path);
					string[] array;
					if (directories.Length != 0)
					{
						array = directories;
						foreach (string text9 in array)
						{
							string text10 = funToVerifyLongPath(text9);
							System.Collections.Generic.List<TreeNode> list4 = funToCollectNode(pathRoot, text10, type);
							array = text10.Split('\\');
							string text11 = array[array.Length - 1];
							if (list4.Count > 0)
							{
								TreeNode treeNode5 = new TreeNode(text11, list4.ToArray());
								treeNode5.StateImageIndex = 0;
								treeNode5.ImageIndex = 10;
								treeNode5.SelectedImageIndex = 10;
								FolderIdGetSet tag5 = new FolderIdGetSet
								{
									Name = text11,
									Id = "",
									Path = text10,
									StoreId = "",
									Type = "MSG Folder",
									RootID = pathRoot
								};
								treeNode5.Tag = tag5;
								if (buttonSelectAll.ImageIndex == 2)
								{
									treeNode5.StateImageIndex = 1;
									treeNode5.Checked = true;
								}
								else
								{
									treeNode5.StateImageIndex = 0;
									treeNode5.Checked = false;
								}
								list.Add(treeNode5);
							}
						}
					}
					if (list.Count != 0)
					{
						return list;
					}
					string[] files = null;
					try
					{
						files = System.IO.Directory.GetFiles(path, "*.msg");
					}
					catch (Exception)
					{
						try
						{
							if (path.StartsWith("\\\\") && !path.StartsWith("\\\\?\\"))
							{
								path = path.TrimStart('\\');
								path = "\\\\?\\UNC\\" + path;
							}
							if (path.Contains(":") && !path.StartsWith("\\\\?\\"))
							{
								path = "\\\\?\\" + path;
							}
							files = System.IO.Directory.GetFiles(path, "*.msg");
						}
						catch (Exception ex5)
						{
							_ = ex5.Message;
						}
					}
					array = path.Split('\\');
					string text12 = array[array.Length - 1];
					if (files.Length > 0)
					{
						TreeNode treeNode6 = new TreeNode(text12);
						treeNode6.StateImageIndex = 0;
						treeNode6.ImageIndex = 10;
						treeNode6.SelectedImageIndex = 10;
						FolderIdGetSet tag6 = new FolderIdGetSet
						{
							Name = text12,
							Id = "",
							Path = path,
							StoreId = "",
							Type = "MSG Folder",
							RootID = pathRoot
						};
						treeNode6.Tag = tag6;
						if (buttonSelectAll.ImageIndex == 2)
						{
							treeNode6.StateImageIndex = 1;
							treeNode6.Checked = true;
						}
						else
						{
							treeNode6.StateImageIndex = 0;
							treeNode6.Checked = false;
						}
						list.Add(treeNode6);
					}
				}
			}
			catch (Exception ex6)
			{
				// Any exception reaching here shows its message in a top-most box, and the nodes
				// collected so far at this level are still returned.
				TopMostMessageBox.Show(ex6.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return list;
		}
	}
}
