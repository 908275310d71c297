/*
 * Maps Outlook folders to small integer codes and adds rows for individual messages to the item
 * grid. funToReturnImageType and funToReturnViewType read a PST FolderInfo and produce an image
 * index and a view code. The two HelpOut variants compute the same kinds of codes from a
 * folder-class string and a folder name. toAddEMLItem and toAddMSGItem fill five-cell rows of
 * dataGridView1 through Invoke, so a worker thread can call them, and tag each row with the path
 * string or, for EML, possibly the message itself. All failures are caught locally, so callers
 * always get a value back or simply no new row.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using RenbeRix.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace RenbeRix
{
	public partial class Kernel_Email_Converter : Form
	{
		/// <summary>
		/// Picks an image index for a PST folder. When the container class is empty, it decides by
		/// display name alone. Otherwise it decides by container class, then by display name within
		/// mail folders. Any type other than "pst" returns 0.
		/// </summary>
		public int funToReturnImageType(object item, string type)
		{
			int result = 0;
			try
			{
				if (type == "pst")
				{
					FolderInfo folderInfo = (FolderInfo)(dynamic)item;
					// Folders with no container class are classified by exact, case-sensitive
					// display name; "Drafts" is not checked here, so an empty-class Drafts folder
					// falls to 10.
					if (folderInfo.ContainerClass == "")
					{
						if (folderInfo.DisplayName == "Deleted Items")
						{
							result = 7;
						}
						else if (folderInfo.DisplayName == "Inbox")
						{
							result = 15;
						}
						else if (folderInfo.DisplayName == "Outbox")
						{
							result = 19;
						}
						else if (folderInfo.DisplayName == "Sent Items")
						{
							result = 17;
						}
						else if (folderInfo.DisplayName == "Junk E-mail")
						{
							result = 18;
						}
						else
						{
							result = 10;
						}
					}
					else
					{
						// Uppercasing plus Contains lets subclasses match their base, e.g.
						// "IPF.Note.Custom" becomes "IPF.NOTE.CUSTOM" and takes the mail branch.
						// Only IPF prefixes are tested here, so a class starting "IPM." reaches
						// the final else and yields 10.
						string containerClass = folderInfo.ContainerClass.ToUpper();
						if (containerClass.Contains("IPF.NOTE") || containerClass.Contains("IPF.IMAP"))
						{
							// Within mail-class folders, known names get their own index and any
							// other name gets 8, e.g. "Archive" with class "IPF.Note" returns 8.
							if (folderInfo.DisplayName == "Drafts")
							{
								result = 14;
							}
							else if (folderInfo.DisplayName == "Deleted Items")
							{
								result = 7;
							}
							else if (folderInfo.DisplayName == "Inbox")
							{
								result = 15;
							}
							else if (folderInfo.DisplayName == "Outbox")
							{
								result = 19;
							}
							else if (folderInfo.DisplayName == "Sent Items")
							{
								result = 17;
							}
							else if (folderInfo.DisplayName == "Junk E-mail")
							{
								result = 18;
							}
							else
							{
								result = 8;
							}
						}
						else if (containerClass.Contains("IPF.CONTACT"))
						{
							result = 6;
						}
						else if (containerClass.Contains("IPF.APPOINTMENT"))
						{
							result = 5;
						}
						else if (containerClass.Contains("IPF.TASK"))
						{
							result = 12;
						}
						else if (containerClass.Contains("IPF.JOURNAL"))
						{
							result = 11;
						}
						else if (containerClass.Contains("IPF.STICKYNOTE"))
						{
							result = 16;
						}
						else
						{
							result = 10;
						}
					}
				}
			}
			catch (Exception ex)
			{
			}
			// Exceptions are swallowed without logging, so a failure returns whatever result held
			// at that moment, usually 0.
			return result;
		}

		/// <summary>
		/// String-based twin of funToReturnImageType that returns the same index values, but also
		/// accepts IPM prefixes and the alternate names "Sent", "Trash" and "spam".
		/// </summary>
		public int funToReturnImageTypeHelpOut(string strFolderType, string fName)
		{
			int result = 0;
			try
			{
				// strFolderType is not uppercased here, so matching is case-sensitive: "IPF.Note"
				// matches none of these tests and returns 10, and callers must pass an uppercase
				// class. A null strFolderType throws and ends in the catch, returning 0.
				if (strFolderType.Contains("IPF.NOTE") || strFolderType.Contains("IPF.IMAP") || strFolderType.Contains("IPM.NOTE") || strFolderType.Contains("IPM.IMAP"))
				{
					if (fName == "Sent" || fName == "Sent Items")
					{
						result = 17;
					}
					else if (fName == "Trash" || fName == "Deleted Items")
					{
						result = 7;
					}
					else if (fName == "spam" || fName == "Junk E-mail")
					{
						result = 18;
					}
					else if (fName == "Drafts")
					{
						result = 14;
					}
					else if (fName == "Inbox")
					{
						result = 15;
					}
					else if (fName == "Outbox")
					{
						result = 19;
					}
					else
					{
						result = 8;
					}
				}
				else if (strFolderType.Contains("IPF.CONTACT") || strFolderType.Contains("IPM.CONTACT"))
				{
					result = 6;
				}
				else if (strFolderType.Contains("IPF.APPOINTMENT") || strFolderType.Contains("IPM.APPOINTMENT"))
				{
					result = 5;
				}
				else if (strFolderType.Contains("IPF.TASK") || strFolderType.Contains("IPM.TASK"))
				{
					result = 12;
				}
				else if (strFolderType.Contains("IPF.JOURNAL") || strFolderType.Contains("IPM.JOURNAL"))
				{
					result = 11;
				}
				else if (strFolderType.Contains("IPF.STICKYNOTE") || strFolderType.Contains("IPM.STICKYNOTE"))
				{
					result = 16;
				}
				else
				{
					result = 10;
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}

		/// <summary>
		/// Returns a view code from 0 to 5 for a folder-class string and name. Mail folders split
		/// by name, and other classes map by kind, with sticky notes and unknown classes sharing 1.
		/// </summary>
		public int funToReturnViewTypeHelpOut(string strFolderType, string fName)
		{
			int result = 0;
			try
			{
				// For mail classes, "Sent"/"Sent Items", "Drafts" and "Outbox" give 0, and every
				// other name, including unrecognised ones, gives 1.
				if (strFolderType.Contains("IPM.NOTE") || strFolderType.Contains("IPM.IMAP") || strFolderType.Contains("IPF.NOTE") || strFolderType.Contains("IPF.IMAP"))
				{
					if (fName == "Sent" || fName == "Sent Items")
					{
						result = 0;
					}
					else if (fName == "Trash" || fName == "Deleted Items")
					{
						result = 1;
					}
					else if (fName == "spam" || fName == "Junk E-mail")
					{
						result = 1;
					}
					else if (fName == "Drafts")
					{
						result = 0;
					}
					else if (fName == "Inbox")
					{
						result = 1;
					}
					else if (fName == "Outbox")
					{
						result = 0;
					}
					else
					{
						result = 1;
					}
				}
				else if (strFolderType.Contains("IPM.CONTACT") || strFolderType.Contains("IPF.CONTACT"))
				{
					result = 4;
				}
				else if (strFolderType.Contains("IPM.APPOINTMENT") || strFolderType.Contains("IPM.SCHEDULE") || strFolderType.Contains("IPF.APPOINTMENT") || strFolderType.Contains("IPF.SCHEDULE"))
				{
					// Schedule classes share the appointment code here, e.g.
					// "IPM.SCHEDULE.MEETING.REQUEST" returns 3.
					result = 3;
				}
				else if (strFolderType.Contains("IPM.TASK") || strFolderType.Contains("IPF.TASK"))
				{
					result = 5;
				}
				else if (strFolderType.Contains("IPM.JOURNAL") || strFolderType.Contains("IPF.JOURNAL"))
				{
					result = 2;
				}
				else if (strFolderType.Contains("IPM.STICKYNOTE") || strFolderType.Contains("IPF.STICKYNOTE"))
				{
					result = 1;
				}
				else
				{
					result = 1;
				}
			}
			catch (Exception ex)
			{
			}
			return result;
		}

		/// <summary>
		/// PST counterpart of funToReturnViewTypeHelpOut with the same codes. It reads
		/// ContainerClass and DisplayName from a FolderInfo, and unlike the image method it accepts
		/// IPM as well as IPF prefixes. It does not test for schedule classes.
		/// </summary>
		public int funToReturnViewType(object item, string type)
		{
			int result = 0;
			try
			{
				if (type == "pst")
				{
					FolderInfo folderInfo = (FolderInfo)(dynamic)item;
					// With no container class, only "Outbox" and "Sent Items" give 0; everything
					// else, including "Drafts", gives 1.
					if (folderInfo.ContainerClass == "")
					{
						if (folderInfo.DisplayName == "Deleted Items")
						{
							result = 1;
						}
						else if (folderInfo.DisplayName == "Inbox")
						{
							result = 1;
						}
						else if (folderInfo.DisplayName == "Outbox")
						{
							result = 0;
						}
						else if (folderInfo.DisplayName == "Sent Items")
						{
							result = 0;
						}
						else if (folderInfo.DisplayName == "Junk E-mail")
						{
							result = 1;
						}
						else
						{
							result = 1;
						}
					}
					else
					{
						// A null ContainerClass passes the empty-string test and throws here; the
						// catch logs it and returns 0.
						string containerClass = folderInfo.ContainerClass.ToUpper();
						if (containerClass.Contains("IPF.NOTE") || containerClass.Contains("IPF.IMAP") || containerClass.Contains("IPM.NOTE") || containerClass.Contains("IPM.IMAP"))
						{
							if (folderInfo.DisplayName == "Drafts")
							{
								result = 0;
							}
							else if (folderInfo.DisplayName == "Deleted Items")
							{
								result = 1;
							}
							else if (folderInfo.DisplayName == "Inbox")
							{
								result = 1;
							}
							else if (folderInfo.DisplayName == "Outbox")
							{
								result = 0;
							}
							else if (folderInfo.DisplayName == "Sent Items")
							{
								result = 0;
							}
							else if (folderInfo.DisplayName == "Junk E-mail")
							{
								result = 1;
							}
							else
							{
								result = 1;
							}
						}
						else if (containerClass.Contains("IPF.CONTACT") || containerClass.Contains("IPM.CONTACT"))
						{
							result = 4;
						}
						else if (containerClass.Contains("IPF.APPOINTMENT") || containerClass.Contains("IPM.APPOINTMENT"))
						{
							result = 3;
						}
						else if (containerClass.Contains("IPF.TASK") || containerClass.Contains("IPM.TASK"))
						{
							result = 5;
						}
						else if (containerClass.Contains("IPF.JOURNAL") || containerClass.Contains("IPM.JOURNAL"))
						{
							result = 2;
						}
						else if (containerClass.Contains("IPF.STICKYNOTE") || containerClass.Contains("IPM.STICKYNOTE"))
						{
							result = 1;
						}
						else
						{
							result = 1;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// This is the only classifier that logs failures; the other three discard them
				// silently.
				WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
			}
			return result;
		}

		/// <summary>
		/// Adds one grid row for an EML item: type icon, optional attachment icon, sender or
		/// recipient, subject and local long date. The row Tag holds either the message itself or
		/// the supplied string.
		/// </summary>
		public void toAddEMLItem(object item1, int i, string str)
		{
			int iRow = 0;
			object item2 = item1;
			try
			{
				// If item1 is not a MailMessage, mailItem is null and the next line throws; the
				// catch logs the error and no row is added.
				MailMessage mailItem = item2 as MailMessage;
				object[] value = new object[5];
				// Column 1 shows image 5 only when the message has at least one attachment; a null
				// cell stays blank.
				if (mailItem.Attachments.Count > 0)
				{
					value[1] = imageList1.Images[5];
				}
				else
				{
					value[1] = null;
				}
				value[0] = imageList1.Images[0];
				// Column 2 follows the current grid header: "FROM" shows the sender, and any other
				// header shows the recipients.
				if (dataGridView1.Columns[2].HeaderText == "FROM")
				{
					value[2] = mailItem.From;
				}
				else
				{
					value[2] = mailItem.To;
				}
				value[3] = mailItem.Subject;
				value[4] = mailItem.Date.ToLocalTime().ToLongDateString();
				// Invoke runs synchronously on the UI thread, so iRow holds the new row index
				// before the following Invoke calls use it.
				dataGridView1.Invoke(new Action(delegate
				{
					iRow = dataGridView1.Rows.Add(value);
				}));
				// An empty str makes the row carry the parsed MailMessage itself. A non-empty str
				// is stored instead, so later handlers must check the Tag's type.
				if (str == "")
				{
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = mailItem;
					}));
				}
				else
				{
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
				dataGridView1.Invoke(new Action(delegate
				{
					dataGridView1.Rows[iRow].ContextMenuStrip = contextMenuStripSeparateItems;
				}));
			}
			catch (Exception ex)
			{
				WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
			}
		}

		/// <summary>
		/// Adds one grid row for a MAPI message, choosing the icon and the meaning of columns 2–4
		/// by MessageClass. Contacts, appointments, tasks and journals are converted to their typed
		/// MAPI item first. The Tag is always str.
		/// </summary>
		public void toAddMSGItem(MapiMessage msg, string str)
		{
			int iRow = 0;
			try
			{
				string messageClass = msg.MessageClass;
				// Contact matching uses exact equality, so only these two casings qualify; other
				// casings fall through to the generic mail row.
				if (messageClass == "IPM.Contact" || messageClass == "IPM.CONTACT")
				{
					// The cast depends on ToMapiMessageItem returning the matching typed item; if
					// it does not, the exception is logged and no row is added.
					MapiContact mapiContact = (MapiContact)msg.ToMapiMessageItem();
					object[] value = new object[5];
					if (msg.Attachments.Count > 0)
					{
						value[1] = imageList1.Images[5];
					}
					else
					{
						value[1] = null;
					}
					value[0] = imageList1.Images[1];
					value[2] = mapiContact.NameInfo.DisplayName;
					value[3] = mapiContact.ProfessionalInfo.Title;
					value[4] = mapiContact.ProfessionalInfo.CompanyName;
					dataGridView1.Invoke(new Action(delegate
					{
						iRow = dataGridView1.Rows.Add(value);
					}));
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
				else if (messageClass == "IPM.Appointment" || messageClass == "IPM.APPOINTMENT" || messageClass.ToUpper().StartsWith("IPM.Schedule"))
				{
					// Columns hold subject, local start date and local end date as long date
					// strings.
					MapiCalendar mapiCalendar = (MapiCalendar)msg.ToMapiMessageItem();
					object[] value = new object[5];
					if (msg.Attachments.Count > 0)
					{
						value[1] = imageList1.Images[5];
					}
					else
					{
						value[1] = null;
					}
					value[0] = imageList1.Images[2];
					value[2] = mapiCalendar.Subject;
					value[3] = mapiCalendar.StartDate.ToLocalTime().ToLongDateString();
					value[4] = mapiCalendar.EndDate.ToLocalTime().ToLongDateString();
					dataGridView1.Invoke(new Action(delegate
					{
						iRow = dataGridView1.Rows.Add(value);
					}));
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
				else if (messageClass == "IPM.Task" || messageClass == "IPM.TASK" || messageClass.Contains("IPM.TASK") || messageClass.Contains("IPM.Task"))
				{
					// Task matching uses Contains, so subclasses such as "IPM.Task.Custom" also
					// take this branch; columns show subject, start date and due date.
					MapiTask mapiTask = (MapiTask)msg.ToMapiMessageItem();
					object[] value = new object[5];
					if (msg.Attachments.Count > 0)
					{
						value[1] = imageList1.Images[5];
					}
					else
					{
						value[1] = null;
					}
					value[0] = imageList1.Images[3];
					value[2] = mapiTask.Subject;
					value[3] = mapiTask.StartDate.ToLocalTime().ToLongDateString();
					value[4] = mapiTask.DueDate.ToLocalTime().ToLongDateString();
					dataGridView1.Invoke(new Action(delegate
					{
						iRow = dataGridView1.Rows.Add(value);
					}));
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
				else if (messageClass == "IPM.Journal")
				{
					// Only the exact class "IPM.Journal" reaches here; column 4 shows the duration
					// value converted to text.
					MapiJournal mapiJournal = (MapiJournal)msg.ToMapiMessageItem();
					object[] value = new object[5];
					if (msg.Attachments.Count > 0)
					{
						value[1] = imageList1.Images[5];
					}
					else
					{
						value[1] = null;
					}
					value[0] = imageList1.Images[4];
					value[2] = mapiJournal.Subject;
					value[3] = mapiJournal.StartTime.ToLocalTime().ToLongDateString();
					value[4] = mapiJournal.Duration.ToString();
					dataGridView1.Invoke(new Action(delegate
					{
						iRow = dataGridView1.Rows.Add(value);
					}));
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
				else if (messageClass == "IPM.StickyNote" || messageClass.Contains("IPM.StickyNote") || messageClass == "IPM.STICKYNOTE")
				{
					object[] value = new object[5];
					if (msg.Attachments.Count > 0)
					{
						value[1] = imageList1.Images[5];
					}
					else
					{
						value[1] = null;
					}
					value[0] = imageList1.Images[0];
					value[2] = msg.SenderName;
					value[3] = msg.DeliveryTime.ToLocalTime().ToLongDateString();
					// Column 4 shows the first category, or a single space character when
					// Categories is null.
					if (msg.Categories != null)
					{
						value[4] = msg.Categories[0];
					}
					else
					{
						value[4] = ' ';
					}
					dataGridView1.Invoke(new Action(delegate
					{
						iRow = dataGridView1.Rows.Add(value);
					}));
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
				else if (messageClass == "IPM.Note.OutlookHomepage")
				{
					// Built exactly like the default mail row below: sender or recipients by
					// header, subject and delivery date.
					object[] value = new object[5];
					if (msg.Attachments.Count > 0)
					{
						value[1] = imageList1.Images[5];
					}
					else
					{
						value[1] = null;
					}
					value[0] = imageList1.Images[0];
					if (dataGridView1.Columns[2].HeaderText == "FROM")
					{
						value[2] = msg.SenderName;
					}
					else
					{
						value[2] = msg.DisplayTo;
					}
					value[3] = msg.Subject;
					value[4] = msg.DeliveryTime.ToLocalTime().ToLongDateString();
					dataGridView1.Invoke(new Action(delegate
					{
						iRow = dataGridView1.Rows.Add(value);
					}));
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
				else
				{
					object[] value = new object[5];
					if (msg.Attachments.Count > 0)
					{
						value[1] = imageList1.Images[5];
					}
					else
					{
						value[1] = null;
					}
					value[0] = imageList1.Images[0];
					if (dataGridView1.Columns[2].HeaderText == "FROM")
					{
						value[2] = msg.SenderName;
					}
					else
					{
						value[2] = msg.DisplayTo;
					}
					value[3] = msg.Subject;
					value[4] = msg.DeliveryTime.ToLocalTime().ToLongDateString();
					dataGridView1.Invoke(new Action(delegate
					{
						iRow = dataGridView1.Rows.Add(value);
					}));
					dataGridView1.Invoke(new Action(delegate
					{
						dataGridView1.Rows[iRow].Tag = str;
					}));
				}
			}
			catch (Exception ex)
			{
				// Any failure while building or adding the row is logged with a timestamp and
				// stack trace, and the method returns without a row.
				WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
			}
		}
	}
}
