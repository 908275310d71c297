using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Windows.Forms;
using File = System.IO.File;

namespace RenbeRix;

public partial class Export_Operation : Form
{
	/// <summary>
	/// Returns the directory to write into. It can differ from strDownload after sanitizing, after
	/// a numbered suffix is added, or after a long-path prefix is added. It returns an empty string
	/// in three cases: when m_BoolEmptyFolder is set and iTotal is zero or less, when the failure
	/// message is "Illegal characters in path.", and when every creation attempt throws, because
	/// the outermost catch swallows the last failure.
	/// </summary>
	public string strToCreateDirectory(string strDownload, int iTotal)
	{
		string empty = "";
		try
		{
			// With m_BoolEmptyFolder set, a folder with no items gets no directory. In both
			// branches an existing directory is reused as it is.
			if (m_BoolEmptyFolder)
			{
				if (iTotal > 0)
				{
					if (!Directory.Exists(strDownload))
					{
						try
						{
							// Removes dots that end a path segment. The loop repeats because one
							// pass can expose a new ".\" sequence: "a..\b" becomes "a.\b" and then
							// "a\b".
							while (strDownload.Contains(".\\"))
							{
								strDownload = strDownload.Replace(".\\", "\\");
							}
							// The last segment has no following backslash, so its trailing dots
							// are trimmed separately.
							strDownload = strDownload.TrimEnd('.');
							// Each invalid path character becomes '_', so the length and the
							// position of every other character stay the same.
							char[] invalidPathChars = Path.GetInvalidPathChars();
							foreach (char c3 in invalidPathChars)
							{
								if (strDownload.Contains(c3))
								{
									strDownload = strDownload.Replace(c3, '_');
								}
							}
							if (!Directory.Exists(strDownload))
							{
								Directory.CreateDirectory(strDownload);
							}
							else
							{
								// The suffix is added to the sanitized base each time, not
								// stacked. With "D:\Out" and "D:\Out(0)" present, the result is
								// "D:\Out(1)". This branch is reached when sanitizing turned the
								// path into the name of an existing directory.
								string path = strDownload;
								int num = 0;
								while (Directory.Exists(strDownload))
								{
									strDownload = path + "(" + num + ")";
									num++;
								}
								Directory.CreateDirectory(strDownload);
							}
							return strDownload;
						}
						catch (Exception ex)
						{
							WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
							// The match is on the exact message text. For this message nothing is
							// created and an empty string is returned. Any other message goes to
							// the long-path retry.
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
									string text = "";
									// "\\?\" is the Win32 extended-length prefix. It lifts the
									// classic path length limit but needs an absolute path. It is
									// added only when not already present.
									string text2 = "\\\\?\\";
									if (strDownload.Contains(text2))
									{
										text = strDownload;
									}
									else
									{
										text = text2 + strDownload;
									}
									// Sanitizing runs after the prefix is added. '?' is not among
									// the characters GetInvalidPathChars returns, so the prefix
									// survives.
									char[] invalidPathChars = Path.GetInvalidPathChars();
									foreach (char c2 in invalidPathChars)
									{
										if (text.Contains(c2))
										{
											text = text.Replace(c2, '_');
										}
									}
									if (!Directory.Exists(text))
									{
										Directory.CreateDirectory(text);
									}
									else
									{
										string path2 = text;
										int num2 = 0;
										while (Directory.Exists(text))
										{
											text = path2 + "(" + num2 + ")";
											num2++;
										}
										Directory.CreateDirectory(text);
									}
									empty = text;
								}
								catch (Exception ex6)
								{
									WriteLog(DateTime.Now.ToString() + "___" + ex6.Message + "\n" + ex6.StackTrace + "\n______________________________________\n\n\n");
									string text9 = "";
									// The last attempt uses the UNC long-path form. Any existing
									// prefix and any leading backslashes are removed first, so
									// "\\srv\share\Out" becomes "\\?\UNC\srv\share\Out". A throw
									// here leaves both catches and is swallowed by the outermost
									// one.
									if (strDownload.Contains("\\\\?\\"))
									{
										strDownload = strDownload.Replace("\\\\?\\", "");
										strDownload = strDownload.TrimStart('\\');
										text9 = "\\\\?\\UNC\\" + strDownload;
									}
									else
									{
										strDownload = strDownload.TrimStart('\\');
										text9 = "\\\\?\\UNC\\" + strDownload;
									}
									char[] invalidPathChars = Path.GetInvalidPathChars();
									foreach (char c4 in invalidPathChars)
									{
										if (text9.Contains(c4))
										{
											text9 = text9.Replace(c4, '_');
										}
									}
									if (!Directory.Exists(text9))
									{
										Directory.CreateDirectory(text9);
									}
									else
									{
										string path3 = text9;
										int num3 = 0;
										while (Directory.Exists(text9))
										{
											text9 = path3 + "(" + num3 + ")";
											num3++;
										}
										Directory.CreateDirectory(text9);
									}
									empty = text9;
								}
							}
							return empty;
						}
					}
					empty = strDownload;
				}
			}
			else if (!Directory.Exists(strDownload))
			{
				// Same sanitizing and fallback chain as the branch above, but without the iTotal
				// check, so a directory is created even for a folder with no items.
				try
				{
					while (strDownload.Contains(".\\"))
					{
						strDownload = strDownload.Replace(".\\", "\\");
					}
					strDownload = strDownload.TrimEnd('.');
					char[] invalidPathChars = Path.GetInvalidPathChars();
					foreach (char c5 in invalidPathChars)
					{
						if (strDownload.Contains(c5))
						{
							strDownload = strDownload.Replace(c5, '_');
						}
					}
					if (!Directory.Exists(strDownload))
					{
						Directory.CreateDirectory(strDownload);
					}
					else
					{
						string path4 = strDownload;
						int num4 = 0;
						while (Directory.Exists(strDownload))
						{
							strDownload = path4 + "(" + num4 + ")";
							num4++;
						}
						Directory.CreateDirectory(strDownload);
					}
					return strDownload;
				}
				catch (Exception ex13)
				{
					WriteLog(DateTime.Now.ToString() + "___" + ex13.Message + "\n" + ex13.StackTrace + "\n______________________________________\n\n\n");
					if (ex13.Message.Equals("Illegal characters in path."))
					{
						if (m_BoolLogReport)
						{
							WriteLogOuter(DateTime.Now.ToString() + "___" + ex13.Message + "\n______________________________________\n");
						}
					}
					else
					{
						try
						{
							string text4 = "";
							string text5 = "\\\\?\\";
							if (strDownload.Contains(text5))
							{
								text4 = strDownload;
							}
							else
							{
								text4 = text5 + strDownload;
							}
							char[] invalidPathChars = Path.GetInvalidPathChars();
							foreach (char c in invalidPathChars)
							{
								if (text4.Contains(c))
								{
									text4 = text4.Replace(c, '_');
								}
							}
							if (!Directory.Exists(text4))
							{
								Directory.CreateDirectory(text4);
							}
							else
							{
								string path5 = text4;
								int num5 = 0;
								while (Directory.Exists(text4))
								{
									text4 = path5 + "(" + num5 + ")";
									num5++;
								}
								Directory.CreateDirectory(text4);
							}
							empty = text4;
						}
						catch (Exception ex18)
						{
							WriteLog(DateTime.Now.ToString() + "___" + ex18.Message + "\n" + ex18.StackTrace + "\n______________________________________\n\n\n");
							string text11 = "";
							if (strDownload.Contains("\\\\?\\"))
							{
								strDownload = strDownload.Replace("\\\\?\\", "");
								strDownload = strDownload.TrimStart('\\');
								text11 = "\\\\?\\UNC\\" + strDownload;
							}
							else
							{
								strDownload = strDownload.TrimStart('\\');
								text11 = "\\\\?\\UNC\\" + strDownload;
							}
							char[] invalidPathChars = Path.GetInvalidPathChars();
							foreach (char c6 in invalidPathChars)
							{
								if (text11.Contains(c6))
								{
									text11 = text11.Replace(c6, '_');
								}
							}
							if (!Directory.Exists(text11))
							{
								Directory.CreateDirectory(text11);
							}
							else
							{
								string path6 = text11;
								int num6 = 0;
								while (Directory.Exists(text11))
								{
									text11 = path6 + "(" + num6 + ")";
									num6++;
								}
								Directory.CreateDirectory(text11);
							}
							empty = text11;
						}
					}
					return empty;
				}
			}
			else
			{
				// An existing directory is returned unchanged, with no suffix, so the output goes
				// into it.
				empty = strDownload;
			}
		}
		catch (Exception)
		{
		}
		return empty;
	}

	/// <summary>
	/// Searches depth-first, parent before children, and still searches the children of unchecked
	/// nodes. Results are appended to checked_nodes, which the caller supplies.
	/// </summary>
	private void FindCheckedNodes(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
	{
		foreach (TreeNode node in nodes)
		{
			if (node.Checked)
			{
				checked_nodes.Add(node);
			}
			if (node.Nodes.Count > 0)
			{
				FindCheckedNodes(checked_nodes, node.Nodes);
			}
		}
	}

	private void FindCheckedNodesMBOX(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
	{
		foreach (TreeNode node in nodes)
		{
			// State images 1 and 2 both count as selected. The Checked property is not read here.
			if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
			{
				checked_nodes.Add(node);
			}
			if (node.Nodes.Count > 0)
			{
				FindCheckedNodesMBOX(checked_nodes, node.Nodes);
			}
		}
	}

	private void FindCheckedNodesOthers(List<TreeNode> checked_nodes, TreeNodeCollection nodes)
	{
		// Tag must hold a FolderIdGetSet: any other value makes the cast throw, and a null Tag
		// fails on .Type. A selected "MBOX File" node is added without visiting its children. With
		// state image 1 the search goes deeper only below "MBOX Folder" nodes; with 2 it goes
		// deeper below any other type. Unselected nodes are passed through, so selected
		// descendants are still found.
		foreach (TreeNode node in nodes)
		{
			if (node.StateImageIndex == 1 || node.StateImageIndex == 2)
			{
				if (node.StateImageIndex == 1)
				{
					FolderIdGetSet folderIdGetSet = (FolderIdGetSet)node.Tag;
					if (folderIdGetSet.Type != "MBOX File")
					{
						checked_nodes.Add(node);
						if (folderIdGetSet.Type == "MBOX Folder" && node.Nodes.Count > 0)
						{
							FindCheckedNodesOthers(checked_nodes, node.Nodes);
						}
					}
					else
					{
						checked_nodes.Add(node);
					}
				}
				else if (((FolderIdGetSet)node.Tag).Type != "MBOX File")
				{
					checked_nodes.Add(node);
					if (node.Nodes.Count > 0)
					{
						FindCheckedNodesOthers(checked_nodes, node.Nodes);
					}
				}
				else
				{
					checked_nodes.Add(node);
				}
			}
			else if (node.Nodes.Count > 0)
			{
				FindCheckedNodesOthers(checked_nodes, node.Nodes);
			}
		}
	}

	/// <summary>
	/// Returns true when strRoot is already recorded or was just added within m_nTotalFile. Returns
	/// false when the limit is reached or anything throws, including a missing registry value,
	/// because GetValue then returns null and ToString fails.
	/// </summary>
	private bool funToValidateLicense(string strRoot, string strName)
	{
		bool result = false;
		try
		{
			// A hit in the in-memory list returns true with no registry access.
			if (!CForLaunchUp.m_UsedFiles.Contains(strRoot))
			{
				// The lists are rebuilt from the stored values, so the count reflects what is
				// stored rather than this session alone.
				CForLaunchUp.m_UsedFiles.Clear();
				CForLaunchUp.m_UsedFilesNames.Clear();
				string text = m_LMkey.GetValue("v11").ToString();
				text = AesOperation.Decrypt(text, funToIV(), funToAESKEY());
				_ = AesOperation.Decrypt(m_LMkey.GetValue("v12").ToString(), funToIV(), funToAESKEY());
				string text2 = m_LMkey.GetValue("v14").ToString();
				text2 = AesOperation.Decrypt(text2, funToIV(), funToAESKEY());
				if (!text.Equals(""))
				{
					// Stored format: each entry is encrypted on its own, the entries are joined
					// with '_', and the joined string is encrypted again. The split relies on no
					// encrypted entry containing '_'.
					List<string> list = text.Split(new char[1] { '_' }).ToList();
					if (list.Count > 0)
					{
						foreach (string item in list)
						{
							string item2 = AesOperation.Decrypt(item, funToIV(), funToAESKEY());
							CForLaunchUp.m_UsedFiles.Add(item2);
						}
					}
				}
				if (!text2.Equals(""))
				{
					List<string> list2 = text2.Split(new char[1] { '_' }).ToList();
					if (list2.Count > 0)
					{
						foreach (string item3 in list2)
						{
							string item4 = AesOperation.Decrypt(item3, funToIV(), funToAESKEY());
							CForLaunchUp.m_UsedFilesNames.Add(item4);
						}
					}
				}
				// Example: with m_nTotalFile 5 and four recorded roots, strRoot becomes the fifth
				// and is accepted, and the next new root is refused.
				if (CForLaunchUp.m_UsedFiles.Count < CForLaunchUp.m_nTotalFile)
				{
					CForLaunchUp.m_UsedFiles.Add(strRoot);
					CForLaunchUp.m_UsedFilesNames.Add(strName);
					string text3 = "";
					foreach (string usedFile in CForLaunchUp.m_UsedFiles)
					{
						string text4 = usedFile;
						text4 = AesOperation.Encrypt(text4, funToIV(), funToAESKEY());
						text3 = ((!(text3 == "")) ? (text3 + "_" + text4) : text4);
					}
					text3 = AesOperation.Encrypt(text3, funToIV(), funToAESKEY());
					// The same value is written under both keys.
					m_LMkey.SetValue("v11", text3);
					m_CUkey.SetValue("v11", text3);
					text3 = "";
					foreach (string usedFilesName in CForLaunchUp.m_UsedFilesNames)
					{
						// A name that fails to encrypt is logged and left out, so v14 can hold
						// fewer names than v11 holds roots.
						try
						{
							string text5 = usedFilesName;
							text5 = AesOperation.Encrypt(text5, funToIV(), funToAESKEY());
							text3 = ((!(text3 == "")) ? (text3 + "_" + text5) : text5);
						}
						catch (Exception ex)
						{
							WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
						}
					}
					text3 = AesOperation.Encrypt(text3, funToIV(), funToAESKEY());
					m_LMkey.SetValue("v14", text3);
					m_CUkey.SetValue("v14", text3);
					return true;
				}
				WriteLog(DateTime.Now.ToString() + "___License Limit Exceeded\n\n______________________________________\n\n\n");
				// m_PS is set to null whenever the limit refuses a root.
				m_PS = null;
				if (m_BoolLogReport)
				{
					WriteLogOuter(DateTime.Now.ToString() + "___License Limit Exceeded\n______________________________________\n");
				}
				return false;
			}
			return true;
		}
		catch (Exception)
		{
			return result;
		}
	}

	/// <summary>
	/// Records roots with no count limit. It returns false only when something throws.
	/// </summary>
	private bool funToValidateLicenseFree(string strRoot, string strName)
	{
		bool result = false;
		try
		{
			if (!CForLaunchUp.m_UsedFilesFree.Contains(strRoot))
			{
				CForLaunchUp.m_UsedFilesFree.Clear();
				CForLaunchUp.m_UsedFilesNameFree.Clear();
				Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", writable: true);
				// Falls back to the WOW6432Node view. If neither key opens, registryKey stays
				// null, GetValue throws, and the method returns false.
				if (registryKey == null)
				{
					registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", writable: true);
				}
				string text = registryKey.GetValue("v5").ToString();
				string text2 = registryKey.GetValue("v6").ToString();
				text = AesOperation.Decrypt(text, funToIV(), funToAESKEY());
				text2 = AesOperation.Decrypt(text2, funToIV(), funToAESKEY());
				if (!text.Equals(""))
				{
					List<string> list = text.Split(new char[1] { '_' }).ToList();
					if (list.Count > 0)
					{
						foreach (string item in list)
						{
							string item2 = AesOperation.Decrypt(item, funToIV(), funToAESKEY());
							CForLaunchUp.m_UsedFilesFree.Add(item2);
						}
					}
				}
				if (!text2.Equals(""))
				{
					List<string> list2 = text2.Split(new char[1] { '_' }).ToList();
					if (list2.Count > 0)
					{
						foreach (string item3 in list2)
						{
							string item4 = AesOperation.Decrypt(item3, funToIV(), funToAESKEY());
							CForLaunchUp.m_UsedFilesNameFree.Add(item4);
						}
					}
				}
				CForLaunchUp.m_UsedFilesFree.Add(strRoot);
				CForLaunchUp.m_UsedFilesNameFree.Add(strName);
				string text3 = "";
				foreach (string itemFree in CForLaunchUp.m_UsedFilesFree)
				{
					string text4 = itemFree;
					text4 = AesOperation.Encrypt(text4, funToIV(), funToAESKEY());
					text3 = ((!(text3 == "")) ? (text3 + "_" + text4) : text4);
				}
				text3 = AesOperation.Encrypt(text3, funToIV(), funToAESKEY());
				registryKey.SetValue("v5", text3);
				text3 = "";
				foreach (string usedFilesName in CForLaunchUp.m_UsedFilesNameFree)
				{
					string text5 = usedFilesName;
					text5 = AesOperation.Encrypt(text5, funToIV(), funToAESKEY());
					text3 = ((!(text3 == "")) ? (text3 + "_" + text5) : text5);
				}
				text3 = AesOperation.Encrypt(text3, funToIV(), funToAESKEY());
				registryKey.SetValue("v6", text3);
				return true;
			}
			return true;
		}
		catch (Exception)
		{
			return result;
		}
	}

	private bool funToSetExportOptionsOutlook(string strDestination, string strTempFolder, string strNodeFullPath)
	{
		try
		{
			SerializableExportValuesForOutlook obj = new SerializableExportValuesForOutlook();
			// An expired version is exported as free.
			if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
			{
				obj.b_FreeVersion = true;
			}
			else
			{
				obj.b_FreeVersion = false;
			}
			if (ClassForValueCustomFilter.M_FilterApplied)
			{
				obj.b_FilterApplied = true;
			}
			else
			{
				obj.b_FilterApplied = false;
			}
			// Each filter file is written only when its item type is processed and its filter is
			// on; otherwise any file at that path is left untouched. Filter files are written
			// before the parameters file, so a later failure can leave them without a matching
			// parameters file.
			if (ExportFileDialogMain.m_boolProcessMail)
			{
				obj.b_ProcessEmail = true;
				if (ClassForValueCustomFilter.M_FilterStatusEmail)
				{
					obj.b_FilterStatusEmail = true;
					// UnicodeRanges.All leaves non-ASCII text unescaped. HTML-sensitive characters
					// are still escaped by this encoder.
					JsonSerializerOptions options = new JsonSerializerOptions
					{
						Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
						WriteIndented = true
					};
					using FileStream utf8Json = new FileStream(m_ExportMailFilter, FileMode.Create, FileAccess.Write);
					JsonSerializer.Serialize(utf8Json, ClassForValueCustomFilter.MailFilter, options);
				}
				else
				{
					obj.b_FilterStatusEmail = false;
				}
			}
			else
			{
				obj.b_FilterStatusEmail = false;
				obj.b_ProcessEmail = false;
			}
			if (ExportFileDialogMain.m_boolProcessContact)
			{
				obj.b_ProcessContact = true;
				if (ClassForValueCustomFilter.M_FilterStatusContact)
				{
					obj.b_FilterStatusContact = true;
					JsonSerializerOptions options2 = new JsonSerializerOptions
					{
						Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
						WriteIndented = true
					};
					using FileStream utf8Json2 = new FileStream(m_ExportContactFilter, FileMode.Create, FileAccess.Write);
					JsonSerializer.Serialize(utf8Json2, ClassForValueCustomFilter.ContactFilter, options2);
				}
				else
				{
					obj.b_FilterStatusContact = false;
				}
			}
			else
			{
				obj.b_FilterStatusContact = false;
				obj.b_ProcessContact = false;
			}
			if (ExportFileDialogMain.m_boolProcessCalendar)
			{
				obj.b_ProcessCalendar = true;
				if (ClassForValueCustomFilter.M_FilterStatusCalendar)
				{
					obj.b_FilterStatusCalendar = true;
					JsonSerializerOptions options3 = new JsonSerializerOptions
					{
						Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
						WriteIndented = true
					};
					using FileStream utf8Json3 = new FileStream(m_ExportCalendarFilter, FileMode.Create, FileAccess.Write);
					JsonSerializer.Serialize(utf8Json3, ClassForValueCustomFilter.CalendarFilter, options3);
				}
				else
				{
					obj.b_FilterStatusCalendar = false;
				}
			}
			else
			{
				obj.b_FilterStatusCalendar = false;
				obj.b_ProcessCalendar = false;
			}
			if (ExportFileDialogMain.m_boolProcessTask)
			{
				obj.b_ProcessTask = true;
				if (ClassForValueCustomFilter.M_FilterStatusTask)
				{
					obj.b_FilterStatusTask = true;
					JsonSerializerOptions options4 = new JsonSerializerOptions
					{
						Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
						WriteIndented = true
					};
					using FileStream utf8Json4 = new FileStream(m_ExportTaskFilter, FileMode.Create, FileAccess.Write);
					JsonSerializer.Serialize(utf8Json4, ClassForValueCustomFilter.TaskFilter, options4);
				}
				else
				{
					obj.b_FilterStatusTask = false;
				}
			}
			else
			{
				obj.b_FilterStatusTask = false;
				obj.b_ProcessTask = false;
			}
			if (m_BoolExclude)
			{
				obj.b_ExcludeExtension = true;
			}
			else
			{
				obj.b_ExcludeExtension = false;
			}
			if (m_BoolEmbeddAttachment)
			{
				obj.b_EmbeddAttachment = true;
			}
			else
			{
				obj.b_EmbeddAttachment = false;
			}
			if (m_BoolAttachmentAsPDF)
			{
				obj.b_AttachmentAsPDF = true;
			}
			else
			{
				obj.b_AttachmentAsPDF = false;
			}
			if (m_BoolEmptyFolder)
			{
				obj.b_SkipEmptyFolder = true;
			}
			else
			{
				obj.b_SkipEmptyFolder = false;
			}
			if (m_BoolLogReport)
			{
				obj.b_LogReport = true;
			}
			else
			{
				obj.b_LogReport = false;
			}
			if (m_BoolSplitPST)
			{
				obj.b_SplitPST = true;
				// i_SplitAt takes m_FileSplitAt only when splitting is on and the choice is "PST";
				// otherwise it is 0.
				if (Kernel_Email_Converter.m_Choosed == "PST")
				{
					obj.i_SplitAt = m_FileSplitAt;
				}
				else
				{
					obj.i_SplitAt = 0;
				}
			}
			else
			{
				obj.i_SplitAt = 0;
				obj.b_SplitPST = false;
			}
			if (m_BoolSaveAttachment)
			{
				obj.b_SaveAttachment = true;
			}
			else
			{
				obj.b_SaveAttachment = false;
			}
			if (m_BoolSaveAsICS)
			{
				obj.b_SaveAsICS = true;
			}
			else
			{
				obj.b_SaveAsICS = false;
			}
			if (m_BoolSaveAsVCF)
			{
				obj.b_SaveAsVCF = true;
			}
			else
			{
				obj.b_SaveAsVCF = false;
			}
			if (m_BoolSaveItemSeparately)
			{
				obj.b_SaveItemSeparately = true;
			}
			else
			{
				obj.b_SaveItemSeparately = false;
			}
			obj.str_ChoosedType = Kernel_Email_Converter.m_Choosed;
			obj.str_DestinationPath = strDestination;
			obj.str_TempFolderPath = strTempFolder;
			obj.str_NodeFullPath = strNodeFullPath;
			obj.i_NamingConvensionIndex = m_FileNamingIndex;
			JsonSerializerOptions options5 = new JsonSerializerOptions
			{
				Encoder = JavaScriptEncoder.Create(UnicodeRanges.All),
				WriteIndented = true
			};
			// FileMode.Create truncates an existing file. Any exception makes the method return
			// false.
			using (FileStream utf8Json5 = new FileStream(m_StrExportRequiredParameters, FileMode.Create, FileAccess.Write))
			{
				JsonSerializer.Serialize(utf8Json5, obj, options5);
			}
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Serializes every root with its whole subtree. Unlike funToSetExportOutlookToPst, exceptions
	/// propagate to the caller.
	/// </summary>
	public void SaveRootsToJson(TreeView treeView, string filePath)
	{
		List<NodeModel> value = treeView.Nodes.Cast<TreeNode>().Select(MapNodeToModel).ToList();
		JsonSerializerOptions options = new JsonSerializerOptions
		{
			WriteIndented = true
		};
		string contents = JsonSerializer.Serialize(value, options);
		File.WriteAllText(filePath, contents);
	}

	/// <summary>
	/// A Tag that is not a FolderIdGetSet maps to null. The recursion depth equals the depth of the
	/// tree.
	/// </summary>
	private NodeModel MapNodeToModel(TreeNode node)
	{
		return new NodeModel
		{
			Text = node.Text,
			Tag = node.Tag as FolderIdGetSet,
			Checked = node.Checked,
			StateImageIndex = node.StateImageIndex,
			Children = node.Nodes.Cast<TreeNode>().Select(MapNodeToModel).ToList()
		};
	}

	/// <summary>
	/// Writes only the subtree of trRoot. Failures are swallowed, so an earlier file at
	/// m_ExportPstNode may remain.
	/// </summary>
	private void funToSetExportOutlookToPst(TreeNode trRoot)
	{
		try
		{
			NodeModel root = MapNodeToModel(trRoot);
			JsonSerializerOptions options = new JsonSerializerOptions
			{
				WriteIndented = true
			};
			string contents = JsonSerializer.Serialize(root, options);
			File.WriteAllText(m_ExportPstNode, contents);
		}
		catch (Exception)
		{
		}
	}
}
