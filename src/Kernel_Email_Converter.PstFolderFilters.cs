/*
 * Shows in the form's grid the items of a PST folder that pass the user's view filters. Each
 * folder-level method reads the folder contents, keeps the items its check method accepts, resets
 * the grid, paging buttons and count label through Invoke, then hands each kept item to
 * toAddPSTMSG with the folder's view type. FunToCheckFilterMailItemPST holds the mail rules: it
 * screens by message class, extracts the message and applies each filter switched on in the static
 * ClassForValueStore settings, rejecting at the first that fails. Errors go to WriteLog, and the
 * folder-level methods also show them in a top-most message box.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace RenbeRix
{
	public partial class Kernel_Email_Converter : Form
	{
		/// <summary>
		/// Applies FunToCheckFilterCalendarItemPST to each item of oM and shows the accepted ones;
		/// the grid is rebuilt only after the whole folder has been scanned.
		/// </summary>
		public void FunToFilterCalendarItemPST(FolderInfo oM)
		{
			try
			{
				// All items are checked before any UI update, so the count label can show the
				// final total. With an empty folder the loop does nothing and the grid is only
				// cleared.
				MessageInfoCollection contents = oM.GetContents();
				List<MessageInfo> listMail = new List<MessageInfo>();
				for (int i = 0; i < contents.Count; i++)
				{
					MessageInfo messageInfo = contents[i];
					if (this.FunToCheckFilterCalendarItemPST(messageInfo))
					{
						listMail.Add(messageInfo);
					}
				}
				// Control.Invoke runs each update on the thread that owns the control and waits
				// for it, so this method can run off the UI thread; the grid is emptied before the
				// accepted rows are added.
				this.dataGridView1.Invoke(new Action(delegate
				{
					this.dataGridView1.Rows.Clear();
				}));
				this.buttonForward.Invoke(new Action(delegate
				{
					this.buttonForward.Enabled = false;
				}));
				this.buttonBack.Invoke(new Action(delegate
				{
					this.buttonBack.Enabled = false;
				}));
				this.labelCountShow.Invoke(new Action(delegate
				{
					// Example: with 7 accepted items the label reads "0 to 7 items of 7"; with
					// none it reads "0 to 0 items of 0".
					this.labelCountShow.Text = (0).ToString() + " to " + listMail.Count.ToString() + " items of " + listMail.Count.ToString();
				}));
				if (listMail.Count > 0)
				{
					for (int j = 0; j < listMail.Count; j++)
					{
						// funToReturnViewType is called again for every item, each time with the
						// same folder and "pst".
						this.toAddPSTMSG(listMail[j], this.funToReturnViewType(oM, "pst"));
					}
				}
			}
			catch (Exception ex)
			{
				try
				{
					WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
					// Every error is logged, but the message box is skipped when the message
					// equals the null-reference text exactly; the inner catch stops a failing log
					// or message box from escaping.
					if (!ex.Message.Equals("Object reference not set to an instance of an object."))
					{
						TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Same flow as the calendar method, with FunToCheckFilterTaskItemPST deciding which items
		/// stay.
		/// </summary>
		public void FunToFilterTaskItemPST(FolderInfo oM)
		{
			try
			{
				MessageInfoCollection contents = oM.GetContents();
				List<MessageInfo> listMail = new List<MessageInfo>();
				for (int i = 0; i < contents.Count; i++)
				{
					MessageInfo messageInfo = contents[i];
					if (this.FunToCheckFilterTaskItemPST(messageInfo))
					{
						listMail.Add(messageInfo);
					}
				}
				this.dataGridView1.Invoke(new Action(delegate
				{
					this.dataGridView1.Rows.Clear();
				}));
				this.buttonForward.Invoke(new Action(delegate
				{
					this.buttonForward.Enabled = false;
				}));
				this.buttonBack.Invoke(new Action(delegate
				{
					this.buttonBack.Enabled = false;
				}));
				this.labelCountShow.Invoke(new Action(delegate
				{
					this.labelCountShow.Text = (0).ToString() + " to " + listMail.Count.ToString() + " items of " + listMail.Count.ToString();
				}));
				if (listMail.Count > 0)
				{
					for (int j = 0; j < listMail.Count; j++)
					{
						this.toAddPSTMSG(listMail[j], this.funToReturnViewType(oM, "pst"));
					}
				}
			}
			catch (Exception ex)
			{
				try
				{
					WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
					if (!ex.Message.Equals("Object reference not set to an instance of an object."))
					{
						TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Same flow again, using FunToCheckFilterMailItemPST below, so each mail item must pass
		/// every enabled view filter before toAddPSTMSG adds it.
		/// </summary>
		public void FunToFilterMailItemPST(FolderInfo oM)
		{
			try
			{
				MessageInfoCollection contents = oM.GetContents();
				List<MessageInfo> listMail = new List<MessageInfo>();
				for (int i = 0; i < contents.Count; i++)
				{
					MessageInfo messageInfo = contents[i];
					if (this.FunToCheckFilterMailItemPST(messageInfo))
					{
						listMail.Add(messageInfo);
					}
				}
				this.dataGridView1.Invoke(new Action(delegate
				{
					this.dataGridView1.Rows.Clear();
				}));
				this.buttonForward.Invoke(new Action(delegate
				{
					this.buttonForward.Enabled = false;
				}));
				this.buttonBack.Invoke(new Action(delegate
				{
					this.buttonBack.Enabled = false;
				}));
				this.labelCountShow.Invoke(new Action(delegate
				{
					this.labelCountShow.Text = (0).ToString() + " to " + listMail.Count.ToString() + " items of " + listMail.Count.ToString();
				}));
				if (listMail.Count > 0)
				{
					for (int j = 0; j < listMail.Count; j++)
					{
						this.toAddPSTMSG(listMail[j], this.funToReturnViewType(oM, "pst"));
					}
				}
			}
			catch (Exception ex)
			{
				try
				{
					WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
					if (!ex.Message.Equals("Object reference not set to an instance of an object."))
					{
						TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Returns true only if m has an accepted class and every enabled filter accepts it. Each
		/// filter block either sets flag to true or returns false at once, so the filters combine
		/// as AND and the ones after the first failure are never evaluated. If no filter switch is
		/// on, flag stays false and the item is not kept.
		/// </summary>
		public bool FunToCheckFilterMailItemPST(MessageInfo m)
		{
			bool flag = false;
			try
			{
				// The class tests are case-sensitive: "IPM.Note.SMIME" and
				// "IPM.Schedule.Meeting.Request" pass through Contains, "IPM.NOTE" and "IPM.Post"
				// only as exact values, and "ipm.note" fails.
				if (m.MessageClass.Contains("IPM.Note") || m.MessageClass.Equals("IPM.NOTE") || m.MessageClass.Equals("IPM.Post") || m.MessageClass.Contains("REPORT.IPM.Note") || (m.MessageClass.Contains("REPORT.IPM.Schedule.Meeting") && m.MessageClass.Contains(".NDR")) || m.MessageClass.Contains("IPM.Schedule.Meeting"))
				{
					// Every filter below reads from this extracted MapiMessage rather than from
					// the MessageInfo summary m.
					MapiMessage mapiMessage = this.m_PS.ExtractMessage(m);
					// The From text is searched case-insensitively in the sender name and seven
					// string properties; a hit in any one keeps the item, and a missing property
					// leaves its string empty so it cannot match.
					if (ClassForValueStore.boolviewFilterFrom)
					{
						string text = "";
						string text2 = "";
						string text3 = "";
						string text4 = "";
						string text5 = "";
						string text6 = "";
						string text7 = "";
						string text8 = "";
						if (mapiMessage.SenderName != null)
						{
							text = mapiMessage.SenderName;
						}
						MapiProperty mapiProperty = mapiMessage.Properties[MapiPropertyTag.PR_SENDER_EMAIL_ADDRESS_W];
						if (mapiProperty != null)
						{
							// Property bytes are decoded as UTF-16 and then every NUL character is
							// removed, e.g. bytes 61 00 62 00 become "ab".
							text2 = Encoding.Unicode.GetString(mapiProperty.Data, 0, mapiProperty.Data.Length).Replace("\0", "");
							// A value containing the Exchange organisation path
							// "/O=EXCHANGELABS/OU" is blanked, so that path is not searched; the
							// next two properties get the same treatment.
							if (text2.Contains("/O=EXCHANGELABS/OU"))
							{
								text2 = "";
							}
						}
						MapiProperty mapiProperty2 = mapiMessage.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_EMAIL_ADDRESS_W];
						if (mapiProperty2 != null)
						{
							text3 = Encoding.Unicode.GetString(mapiProperty2.Data, 0, mapiProperty2.Data.Length).Replace("\0", "");
							if (text3.Contains("/O=EXCHANGELABS/OU"))
							{
								text3 = "";
							}
						}
						MapiProperty mapiProperty3 = mapiMessage.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_SMTP_ADDRESS_W];
						if (mapiProperty3 != null)
						{
							text4 = Encoding.Unicode.GetString(mapiProperty3.Data, 0, mapiProperty3.Data.Length).Replace("\0", "");
							if (text4.Contains("/O=EXCHANGELABS/OU"))
							{
								text4 = "";
							}
						}
						// These four properties are read by numeric tag and decoded the same way,
						// without the Exchange path check.
						MapiProperty mapiProperty4 = mapiMessage.Properties[1073348639L];
						if (mapiProperty4 != null)
						{
							text5 = Encoding.Unicode.GetString(mapiProperty4.Data, 0, mapiProperty4.Data.Length).Replace("\0", "");
						}
						MapiProperty mapiProperty5 = mapiMessage.Properties[1560936479L];
						if (mapiProperty5 != null)
						{
							text6 = Encoding.Unicode.GetString(mapiProperty5.Data, 0, mapiProperty5.Data.Length).Replace("\0", "");
						}
						MapiProperty mapiProperty6 = mapiMessage.Properties[1561002015L];
						if (mapiProperty6 != null)
						{
							text7 = Encoding.Unicode.GetString(mapiProperty6.Data, 0, mapiProperty6.Data.Length).Replace("\0", "");
						}
						MapiProperty mapiProperty7 = mapiMessage.Properties[2147483679L];
						if (mapiProperty7 != null)
						{
							text8 = Encoding.Unicode.GetString(mapiProperty7.Data, 0, mapiProperty7.Data.Length).Replace("\0", "");
						}
						// Example: with From text "smith", a sender name of "J. Smith" matches
						// regardless of case, even if every address property is empty.
						if (text.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || text2.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || text3.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || text4.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || text5.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || text6.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || text7.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1 || text8.IndexOf(ClassForValueStore.strviewFilterFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
						{
							flag = true;
						}
						else
						{
							return false;
						}
					}
					// The To filter has two paths: report classes are matched against stored
					// properties, all other classes against the recipient list.
					if (ClassForValueStore.boolviewFilterTo)
					{
						// Items whose class contains REPORT.IPM.Note or REPORT.IPM.Schedule are
						// matched against eight properties read by numeric tag, decoded as UTF-16
						// with NULs removed.
						if (m.MessageClass.Contains("REPORT.IPM.Note") || m.MessageClass.Contains("REPORT.IPM.Schedule"))
						{
							string text11 = "";
							string text12 = "";
							string text13 = "";
							string text14 = "";
							string text15 = "";
							string text16 = "";
							string text17 = "";
							string text18 = "";
							MapiProperty mapiProperty8 = mapiMessage.Properties[4194335L];
							if (mapiProperty8 != null)
							{
								text11 = Encoding.Unicode.GetString(mapiProperty8.Data, 0, mapiProperty8.Data.Length).Replace("\0", "");
							}
							MapiProperty mapiProperty9 = mapiMessage.Properties[1073348639L];
							if (mapiProperty9 != null)
							{
								text12 = Encoding.Unicode.GetString(mapiProperty9.Data, 0, mapiProperty9.Data.Length).Replace("\0", "");
							}
							MapiProperty mapiProperty10 = mapiMessage.Properties[1077149727L];
							if (mapiProperty10 != null)
							{
								text13 = Encoding.Unicode.GetString(mapiProperty10.Data, 0, mapiProperty10.Data.Length).Replace("\0", "");
							}
							MapiProperty mapiProperty11 = mapiMessage.Properties[1077477407L];
							if (mapiProperty11 != null)
							{
								text14 = Encoding.Unicode.GetString(mapiProperty11.Data, 0, mapiProperty11.Data.Length).Replace("\0", "");
							}
							MapiProperty mapiProperty12 = mapiMessage.Properties[1560739871L];
							if (mapiProperty12 != null)
							{
								text15 = Encoding.Unicode.GetString(mapiProperty12.Data, 0, mapiProperty12.Data.Length).Replace("\0", "");
							}
							MapiProperty mapiProperty13 = mapiMessage.Properties[1560805407L];
							if (mapiProperty13 != null)
							{
								text16 = Encoding.Unicode.GetString(mapiProperty13.Data, 0, mapiProperty13.Data.Length).Replace("\0", "");
							}
							MapiProperty mapiProperty14 = mapiMessage.Properties[1561002015L];
							if (mapiProperty14 != null)
							{
								text17 = Encoding.Unicode.GetString(mapiProperty14.Data, 0, mapiProperty14.Data.Length).Replace("\0", "");
							}
							MapiProperty mapiProperty15 = mapiMessage.Properties[2147483679L];
							if (mapiProperty15 != null)
							{
								text18 = Encoding.Unicode.GetString(mapiProperty15.Data, 0, mapiProperty15.Data.Length).Replace("\0", "");
							}
							// A hit in any one of the eight strings passes the To filter;
							// otherwise the item is rejected.
							if (text11.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text12.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text13.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text14.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text15.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text16.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text17.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text18.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else if (mapiMessage.Recipients.Count > 0)
						{
							// Only MAPI_TO recipients count, and the loop stops at the first whose
							// address or display name contains the To text, case-insensitively.
							// Example: "ann" matches the display name "Joanne".
							bool flag3 = false;
							foreach (MapiRecipient rec in mapiMessage.Recipients)
							{
								if (rec.RecipientType.Equals(MapiRecipientType.MAPI_TO))
								{
									string text9 = rec.EmailAddress;
									string text10 = rec.DisplayName;
									// A null address or display name becomes empty so that IndexOf
									// is never called on null.
									if (text9 == null)
									{
										text9 = "";
									}
									if (text10 == null)
									{
										text10 = "";
									}
									if (text9.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1 || text10.IndexOf(ClassForValueStore.strviewFilterTo, 0, StringComparison.OrdinalIgnoreCase) != -1)
									{
										flag3 = true;
										break;
									}
								}
							}
							// A message whose recipients include no matching TO entry is rejected,
							// and so is one with no recipients at all.
							if (flag3)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					if (ClassForValueStore.boolviewFilterCC)
					{
						// Same recipient scan as the To filter but for MAPI_CC entries and the CC
						// text; no recipients, or no matching CC entry, rejects the item.
						if (mapiMessage.Recipients.Count > 0)
						{
							bool flag4 = false;
							foreach (MapiRecipient rec2 in mapiMessage.Recipients)
							{
								if (rec2.RecipientType.Equals(MapiRecipientType.MAPI_CC))
								{
									string text19 = rec2.EmailAddress;
									string text20 = rec2.DisplayName;
									if (text19 == null)
									{
										text19 = "";
									}
									if (text20 == null)
									{
										text20 = "";
									}
									if (text19.IndexOf(ClassForValueStore.strviewFilterCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || text20.IndexOf(ClassForValueStore.strviewFilterCC, 0, StringComparison.OrdinalIgnoreCase) != -1)
									{
										flag4 = true;
										break;
									}
								}
							}
							if (flag4)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					// Same scan once more for MAPI_BCC entries and the BCC text, with the same
					// rejection rules.
					if (ClassForValueStore.boolviewFilterBCC)
					{
						if (mapiMessage.Recipients.Count > 0)
						{
							bool flag5 = false;
							foreach (MapiRecipient rec3 in mapiMessage.Recipients)
							{
								if (rec3.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
								{
									string text21 = rec3.EmailAddress;
									string text22 = rec3.DisplayName;
									if (text21 == null)
									{
										text21 = "";
									}
									if (text22 == null)
									{
										text22 = "";
									}
									if (text21.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1 || text22.IndexOf(ClassForValueStore.strviewFilterBCC, 0, StringComparison.OrdinalIgnoreCase) != -1)
									{
										flag5 = true;
										break;
									}
								}
							}
							if (flag5)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					// A null subject fails the subject filter outright instead of being treated as
					// an empty string.
					if (ClassForValueStore.boolviewFilterSubject)
					{
						if (mapiMessage.Subject != null)
						{
							if (mapiMessage.Subject.IndexOf(ClassForValueStore.strviewFilterSubject, 0, StringComparison.OrdinalIgnoreCase) != -1)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					// Likewise the plain-text body must be present and contain the body text,
					// ignoring case.
					if (ClassForValueStore.boolviewFilterBody)
					{
						if (mapiMessage.Body != null)
						{
							if (mapiMessage.Body.IndexOf(ClassForValueStore.strviewFilterBody, 0, StringComparison.OrdinalIgnoreCase) != -1)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else
						{
							return false;
						}
					}
					// With boolviewFilterUnread on, only items without MSGFLAG_READ pass; with it
					// off, only items carrying the flag pass.
					if (ClassForValueStore.boolviewFilterReadUnread)
					{
						if (ClassForValueStore.boolviewFilterUnread)
						{
							if (!mapiMessage.Flags.HasFlag(MapiMessageFlags.MSGFLAG_READ))
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else
						{
							if (mapiMessage.Flags.HasFlag(MapiMessageFlags.MSGFLAG_READ))
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
					}
					// The attachment choice reads MSGFLAG_HASATTACH from the message flags: with
					// boolviewFilterHasAttachment on only flagged items pass, otherwise only
					// unflagged ones.
					if (ClassForValueStore.boolviewFilterAttachment)
					{
						if (ClassForValueStore.boolviewFilterHasAttachment)
						{
							if (mapiMessage.Flags.HasFlag(MapiMessageFlags.MSGFLAG_HASATTACH))
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else if (!mapiMessage.Flags.HasFlag(MapiMessageFlags.MSGFLAG_HASATTACH))
						{
							flag = true;
						}
						else
						{
							return false;
						}
					}
					// When boolviewFilterDateTo is off, the final branch applies the From bound
					// whether or not boolviewFilterDateFrom is set.
					if (ClassForValueStore.boolviewFilterDate)
					{
						// Both date bounds are inclusive and compare only the local calendar date
						// of the delivery time. For example, From 1st and To 5th keeps items
						// delivered on the 1st to the 5th.
						if (ClassForValueStore.boolviewFilterDateTo && ClassForValueStore.boolviewFilterDateFrom)
						{
							if (mapiMessage.DeliveryTime.ToLocalTime().Date >= ClassForValueStore.dtViewFilterFrom.Date && mapiMessage.DeliveryTime.ToLocalTime().Date <= ClassForValueStore.dtViewFilterTo.Date)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else if (ClassForValueStore.boolviewFilterDateTo)
						{
							// Upper bound only: an item delivered on the To date itself still
							// passes because only the calendar dates are compared.
							if (mapiMessage.DeliveryTime.ToLocalTime().Date <= ClassForValueStore.dtViewFilterTo.Date)
							{
								flag = true;
							}
							else
							{
								return false;
							}
						}
						else if (mapiMessage.DeliveryTime.ToLocalTime().Date >= ClassForValueStore.dtViewFilterFrom.Date)
						{
							flag = true;
						}
						else
						{
							return false;
						}
					}
					// Reached only when every enabled filter passed; the result is true only if at
					// least one filter was enabled.
					return flag;
				}
				// Items whose class is outside the accepted list are rejected without extracting
				// the message.
				return false;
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
				// An exception while extracting or reading the message is logged and the item is
				// left out, so the caller's loop over the folder carries on with the next item.
				return false;
			}
		}
	}
}
