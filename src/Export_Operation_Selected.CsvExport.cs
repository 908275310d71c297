/*
 * Adds one row per exported MAPI item to one of five workbooks, chosen by the item's message
 * class: contacts, distribution lists, calendar items, tasks, or, for anything else, email. Each
 * workbook is created on the first matching item by a type-specific initializer, which is given
 * the attachment path. A matching created flag on the form then makes later calls reuse that
 * workbook. The cell values come from a type-specific row builder, and the column after the last
 * value holds the attachment names joined with "; ". Cells are only written here, not saved, and
 * any exception is logged and swallowed.
 */
using Aspose.Cells;
using Aspose.Email.Mapi;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
		/// <summary>
		/// strListAttachment is read only when m_BoolSaveAttachment is set, and strAttachmentPath
		/// only when a workbook is first created.
		/// </summary>
		public void funToExportInCsv(MapiMessage item, string Type, List<string> strListAttachment, string strAttachmentPath)
		{
			try
			{
				// Any Type other than "MSG" returns without writing anything.
				if (Type == "MSG")
				{
					MapiMessage mapiMessage = item;
					// Prefixes are compared case-insensitively and tested in order, so the first
					// matching branch wins. A null MessageClass skips every typed branch and lands
					// in the email branch.
					if (mapiMessage.MessageClass != null && mapiMessage.MessageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
					{
						// If ToMapiMessageItem yields a different type than the class prefix
						// suggests, the cast throws and the catch below logs it, so the item gets
						// no row.
						MapiContact mapiContact = (MapiContact)mapiMessage.ToMapiMessageItem();
						// With the flag set, the row is written only if the workbook field is
						// non-null; otherwise the contact is skipped.
						if (m_bContactCreated)
						{
							if (m_Workbook_Contact != null)
							{
								Worksheet worksheet = m_Workbook_Contact.Worksheets[0];
								List<string> value = funToSaveContactAsCSVReturnRow(mapiContact);
								// MaxDataRow is the last row holding data, so adding one appends.
								// For example, if rows 0 to 4 hold data, this contact goes to row
								// 5.
								int num = worksheet.Cells.MaxDataRow + 1;
								for (int i = 0; i < value.Count; i++)
								{
									worksheet.Cells[num, i].PutValue(value[i]);
								}
								if (m_BoolSaveAttachment)
								{
									// The attachment column index equals the number of values.
									// With 10 values in columns 0 to 9, attachments go to column
									// 10, and an empty list writes an empty string.
									worksheet.Cells[num, value.Count].PutValue(string.Join("; ", strListAttachment));
								}
								else
								{
									// When attachments are not being saved, the names are read
									// from the item itself.
									List<string> value2 = FunToReturnAttachmentNameCSV(item, 1);
									worksheet.Cells[num, value.Count].PutValue(string.Join("; ", value2));
								}
							}
						}
						else
						{
							// The created flag is set only when the initializer returns a
							// workbook, so if creation fails, the next contact tries again.
							m_Workbook_Contact = funToSaveContactAsCSVInitialize(strAttachmentPath);
							if (m_Workbook_Contact != null)
							{
								m_bContactCreated = true;
								Worksheet worksheet2 = m_Workbook_Contact.Worksheets[0];
								List<string> value3 = funToSaveContactAsCSVReturnRow(mapiContact);
								int num2 = worksheet2.Cells.MaxDataRow + 1;
								for (int j = 0; j < value3.Count; j++)
								{
									worksheet2.Cells[num2, j].PutValue(value3[j]);
								}
								if (m_BoolSaveAttachment)
								{
									worksheet2.Cells[num2, value3.Count].PutValue(string.Join("; ", strListAttachment));
								}
								else
								{
									List<string> value4 = FunToReturnAttachmentNameCSV(item, 1);
									worksheet2.Cells[num2, value3.Count].PutValue(string.Join("; ", value4));
								}
							}
						}
					}
					else if (mapiMessage.MessageClass != null && mapiMessage.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
					{
						MapiDistributionList mapiDistributionList = (MapiDistributionList)mapiMessage.ToMapiMessageItem();
						if (m_bDistListCreated)
						{
							if (m_Workbook_DistList != null)
							{
								Worksheet worksheet3 = m_Workbook_DistList.Worksheets[0];
								// A distribution list can produce several rows, and each inner
								// list is written on its own consecutive row.
								List<List<string>> list = funToSaveDistListAsCSVReturnRow(mapiDistributionList);
								int num3 = worksheet3.Cells.MaxDataRow + 1;
								// Attachment names are fetched once before the loop, and the same
								// joined string is repeated on every row of this list.
								List<string> value5 = FunToReturnAttachmentNameCSV(item, 1);
								foreach (List<string> item2 in list)
								{
									for (int k = 0; k < item2.Count; k++)
									{
										worksheet3.Cells[num3, k].PutValue(item2[k]);
									}
									if (m_BoolSaveAttachment)
									{
										worksheet3.Cells[num3, item2.Count].PutValue(string.Join("; ", strListAttachment));
									}
									else
									{
										worksheet3.Cells[num3, item2.Count].PutValue(string.Join("; ", value5));
									}
									// Moves to the next row, so the following inner list does not
									// overwrite this one.
									num3++;
								}
							}
						}
						else
						{
							// The first distribution list creates its workbook here and then
							// writes all of its rows.
							m_Workbook_DistList = funToSaveDistListAsCSVInitialize(strAttachmentPath);
							if (m_Workbook_DistList != null)
							{
								m_bDistListCreated = true;
								Worksheet worksheet4 = m_Workbook_DistList.Worksheets[0];
								List<List<string>> list2 = funToSaveDistListAsCSVReturnRow(mapiDistributionList);
								int num4 = worksheet4.Cells.MaxDataRow + 1;
								List<string> value6 = FunToReturnAttachmentNameCSV(item, 1);
								foreach (List<string> item3 in list2)
								{
									for (int l = 0; l < item3.Count; l++)
									{
										worksheet4.Cells[num4, l].PutValue(item3[l]);
									}
									if (m_BoolSaveAttachment)
									{
										worksheet4.Cells[num4, item3.Count].PutValue(string.Join("; ", strListAttachment));
									}
									else
									{
										worksheet4.Cells[num4, item3.Count].PutValue(string.Join("; ", value6));
									}
									num4++;
								}
							}
						}
					}
					else if (mapiMessage.MessageClass != null && (mapiMessage.MessageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase) || mapiMessage.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
					{
						// Classes starting with IPM.Appointment or IPM.Schedule are cast to
						// MapiCalendar and written to the calendar workbook.
						MapiCalendar mapiCalendar = (MapiCalendar)mapiMessage.ToMapiMessageItem();
						if (m_bCalendarCreated)
						{
							if (m_Workbook_Calendar != null)
							{
								Worksheet worksheet5 = m_Workbook_Calendar.Worksheets[0];
								List<string> value7 = funToSaveCalendarAsCSVReturnRow(mapiCalendar);
								int num5 = worksheet5.Cells.MaxDataRow + 1;
								for (int m = 0; m < value7.Count; m++)
								{
									worksheet5.Cells[num5, m].PutValue(value7[m]);
								}
								if (m_BoolSaveAttachment)
								{
									worksheet5.Cells[num5, value7.Count].PutValue(string.Join("; ", strListAttachment));
								}
								else
								{
									List<string> value8 = FunToReturnAttachmentNameCSV(item, 1);
									worksheet5.Cells[num5, value7.Count].PutValue(string.Join("; ", value8));
								}
							}
						}
						else
						{
							// The first calendar item creates the calendar workbook, and the flag
							// is set only if it was created.
							m_Workbook_Calendar = funToSaveCalendarAsCSVInitialize(strAttachmentPath);
							if (m_Workbook_Calendar != null)
							{
								m_bCalendarCreated = true;
								Worksheet worksheet6 = m_Workbook_Calendar.Worksheets[0];
								List<string> value9 = funToSaveCalendarAsCSVReturnRow(mapiCalendar);
								int num6 = worksheet6.Cells.MaxDataRow + 1;
								for (int n = 0; n < value9.Count; n++)
								{
									worksheet6.Cells[num6, n].PutValue(value9[n]);
								}
								if (m_BoolSaveAttachment)
								{
									worksheet6.Cells[num6, value9.Count].PutValue(string.Join("; ", strListAttachment));
								}
								else
								{
									List<string> value10 = FunToReturnAttachmentNameCSV(item, 1);
									worksheet6.Cells[num6, value9.Count].PutValue(string.Join("; ", value10));
								}
							}
						}
					}
					else if (mapiMessage.MessageClass != null && (mapiMessage.MessageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase) || mapiMessage.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase)))
					{
						// Task items follow the same pattern as contacts, using the task workbook,
						// flag and row builder.
						MapiTask mapiTask = (MapiTask)mapiMessage.ToMapiMessageItem();
						if (m_bTaskCreated)
						{
							if (m_Workbook_Task != null)
							{
								Worksheet worksheet7 = m_Workbook_Task.Worksheets[0];
								List<string> value11 = funToSaveTaskAsCSVReturnRow(mapiTask);
								int num7 = worksheet7.Cells.MaxDataRow + 1;
								for (int num8 = 0; num8 < value11.Count; num8++)
								{
									worksheet7.Cells[num7, num8].PutValue(value11[num8]);
								}
								if (m_BoolSaveAttachment)
								{
									worksheet7.Cells[num7, value11.Count].PutValue(string.Join("; ", strListAttachment));
								}
								else
								{
									List<string> value12 = FunToReturnAttachmentNameCSV(item, 1);
									worksheet7.Cells[num7, value11.Count].PutValue(string.Join("; ", value12));
								}
							}
						}
						else
						{
							// The first task creates the task workbook, using strAttachmentPath.
							m_Workbook_Task = funToSaveTaskAsCSVInitialize(strAttachmentPath);
							if (m_Workbook_Task != null)
							{
								m_bTaskCreated = true;
								Worksheet worksheet8 = m_Workbook_Task.Worksheets[0];
								List<string> value13 = funToSaveTaskAsCSVReturnRow(mapiTask);
								int num9 = worksheet8.Cells.MaxDataRow + 1;
								for (int num10 = 0; num10 < value13.Count; num10++)
								{
									worksheet8.Cells[num9, num10].PutValue(value13[num10]);
								}
								if (m_BoolSaveAttachment)
								{
									worksheet8.Cells[num9, value13.Count].PutValue(string.Join("; ", strListAttachment));
								}
								else
								{
									List<string> value14 = FunToReturnAttachmentNameCSV(item, 1);
									worksheet8.Cells[num9, value13.Count].PutValue(string.Join("; ", value14));
								}
							}
						}
					}
					else if (m_bEmailCreated)
					{
						// Items matching none of the four prefixes, including those with a null
						// class, are written as email rows.
						if (m_Workbook_Email != null)
						{
							Worksheet worksheet9 = m_Workbook_Email.Worksheets[0];
							List<string> value15 = funToSaveEmailAsCSVReturnRow(mapiMessage);
							int num11 = worksheet9.Cells.MaxDataRow + 1;
							for (int num12 = 0; num12 < value15.Count; num12++)
							{
								worksheet9.Cells[num11, num12].PutValue(value15[num12]);
							}
							if (m_BoolSaveAttachment)
							{
								worksheet9.Cells[num11, value15.Count].PutValue(string.Join("; ", strListAttachment));
							}
							else
							{
								List<string> value16 = FunToReturnAttachmentNameCSV(item, 1);
								worksheet9.Cells[num11, value15.Count].PutValue(string.Join("; ", value16));
							}
						}
					}
					else
					{
						// The first email-like item creates the email workbook, and later ones
						// append through the branch above.
						m_Workbook_Email = funToSaveEmailAsCSVInitialize(strAttachmentPath);
						if (m_Workbook_Email != null)
						{
							m_bEmailCreated = true;
							Worksheet worksheet10 = m_Workbook_Email.Worksheets[0];
							List<string> value17 = funToSaveEmailAsCSVReturnRow(mapiMessage);
							int num13 = worksheet10.Cells.MaxDataRow + 1;
							for (int num14 = 0; num14 < value17.Count; num14++)
							{
								worksheet10.Cells[num13, num14].PutValue(value17[num14]);
							}
							if (m_BoolSaveAttachment)
							{
								worksheet10.Cells[num13, value17.Count].PutValue(string.Join("; ", strListAttachment));
							}
							else
							{
								List<string> value18 = FunToReturnAttachmentNameCSV(item, 1);
								worksheet10.Cells[num13, value17.Count].PutValue(string.Join("; ", value18));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The full message and stack trace go to WriteLog. A failure partway through an
				// item can leave that row partly filled, and the export of later items continues.
				WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
				// When m_BoolLogReport is set, a shorter entry without the stack trace is also
				// written through WriteLogOuter.
				if (m_BoolLogReport)
				{
					WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
				}
			}
		}
	}
}
