/*
 * Handles the converter form's three action buttons and clears all saved filter settings. Each
 * handler follows the same path. It gathers checked nodes from treeView1 and stops with a message
 * if none are checked. It then passes the checked file-level nodes and a computed size to
 * funToVerifyLicenseConsumption. Only when that call returns false does it fill the shared fields
 * m_List and m_ListRoot and open a modal dialog that this form owns. The Email and Attachment
 * handlers also set m_Choosed, while the Export handler first calls funToResetSavedFilter to
 * restore every static mail, contact, calendar and task filter to its defaults.
 */
using Aspose.Cells;
using Aspose.Email.Storage.Pst;
using Aspose.Slides;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Builds the selection state and opens an ExtractEmailAddresses dialog. m_List and
        /// m_ListRoot are nulled at the start and assigned only after both early exits are passed,
        /// so after a return for an empty selection or a failed license check they stay null.
        /// </summary>
        private void buttonEmail_Click(object sender, EventArgs e)
        {
            // Every step sits in a catch-all block, so any exception ends the click silently, with
            // no message to the user and with the shared fields left in whatever state they had
            // reached.
            try
            {
                // The dialog's static folder-open flag is cleared before each new run, because a
                // static value would otherwise carry over from the previous time the dialog was
                // shown.
                ExtractEmailAddresses.m_BoolFolderOpen = false;
                m_List = null;
                m_ListRoot = null;
                // m_Choosed records which action started this run; it is set before the checks, so
                // it keeps "Email" even when the handler returns early.
                m_Choosed = "Email";

                //For CheckList
                List<TreeNode> ListCheckedNodes = new List<TreeNode>();
                // FindCheckedNodes fills the list it is given by walking treeView1.Nodes; this
                // list later becomes m_List.
                FindCheckedNodes(ListCheckedNodes, treeView1.Nodes);
                int m_Count = ListCheckedNodes.Count;
                // Count is never negative, so this test catches only an empty selection; nothing
                // past this point runs without at least one checked node.
                if (m_Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //For MBOX
                List<TreeNode> ListCheckedNodesMboxFile = new List<TreeNode>();
                // The checked MBOX file nodes are collected on their own and appended below, so
                // they also count toward the license check.
                FindCheckedNodesMboxFile(ListCheckedNodesMboxFile, treeView1.Nodes);

                //For FILE
                List<TreeNode> ListAllRootNodesFile = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSize = new List<TreeNode>();
                // The file roots and size roots are gathered from the whole tree first and then
                // filtered through FindCheckedRootNodesFile into fresh lists.
                FindRootNodesForFile(ListAllRootNodesFile, treeView1.Nodes);
                FindRootNodesForSize(ListAllRootNodesSize, treeView1.Nodes);

                List<TreeNode> ListCheckedRootNodesFile = new List<TreeNode>();
                List<TreeNode> ListCheckedRootNodesSize = new List<TreeNode>();
                FindCheckedRootNodesFile(ListCheckedRootNodesFile, ListAllRootNodesFile);
                FindCheckedRootNodesFile(ListCheckedRootNodesSize, ListAllRootNodesSize);

                // After this AddRange the list holds the checked file roots followed by the
                // checked MBOX file nodes, and this combined list is what the license check
                // receives.
                ListCheckedRootNodesFile.AddRange(ListCheckedNodesMboxFile);
                // The size passed to the license check comes from FindCheckedRootNodesSize applied
                // to all size roots, not to the filtered list built just above.
                long m_Size = FindCheckedRootNodesSize(ListAllRootNodesSize);
                int m_CountPST = ListCheckedRootNodesFile.Count;

                // A true result means the run must stop; this check has to come before m_List and
                // m_ListRoot are assigned so that a refused run never leaves a selection behind.
                if (funToVerifyLicenseConsumption(ListCheckedRootNodesFile, m_Size))
                    return;



                // A second pass over the tree builds the root lists that form m_ListRoot: file
                // roots, MBOX roots taken from ListAllRootNodesSend_New, and size roots from
                // FindRootNodesForSizeSend.
                List<TreeNode> ListAllRootNodesFile_New = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSize_New = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSend_New = new List<TreeNode>();
                FindRootNodesForFile(ListAllRootNodesFile_New, treeView1.Nodes);
                FindRootNodesForMBOX(ListAllRootNodesSend_New, treeView1.Nodes);
                FindRootNodesForSizeSend(ListAllRootNodesSize_New, treeView1.Nodes);

                List<TreeNode> ListCheckedNodesBoth = new List<TreeNode>();
                List<TreeNode> ListCheckedNodesBothSize = new List<TreeNode>();
                List<TreeNode> ListCheckedNodesBothMBOX = new List<TreeNode>();
                FindCheckedRootNodesFile(ListCheckedNodesBoth, ListAllRootNodesFile_New);
                FindCheckedRootNodesFile(ListCheckedNodesBothSize, ListAllRootNodesSize_New);
                FindCheckedRootNodesFile(ListCheckedNodesBothMBOX, ListAllRootNodesSend_New);


                // Assignment happens only here, once every check has passed. m_ListRoot is
                // concatenated in a fixed order: file roots, then size roots, then MBOX roots. For
                // example, 2 file roots, 1 size root and 1 MBOX root give four entries in that
                // order.
                m_List = ListCheckedNodes;
                m_ListRoot = new List<TreeNode>();
                m_ListRoot.AddRange(ListCheckedNodesBoth);
                m_ListRoot.AddRange(ListCheckedNodesBothSize);
                m_ListRoot.AddRange(ListCheckedNodesBothMBOX);

                // An existing m_PS is disposed before the dialog opens; when m_PS is null, the
                // step is skipped.
                if (m_PS != null)
                    m_PS.Dispose();

                //For EMAIL
                ExtractEmailAddresses obj_Email = new ExtractEmailAddresses();
                // Setting Owner keeps the dialog tied to this form, and MaximumSize caps it at the
                // form's size at the moment of the click.
                obj_Email.Owner = this;
                obj_Email.MaximumSize = this.Size;
                // ShowDialog is modal, so the handler waits here until the user closes the
                // extraction dialog.
                obj_Email.ShowDialog();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Follows the same sequence as the Email handler but records "Attachment" and opens an
        /// ExtractAttachments dialog; the two must stay in step if the selection rules change.
        /// </summary>
        private void buttonAttachment_Click(object sender, EventArgs e)
        {
            try
            {
                // This is the attachment dialog's own static flag, reset for the same reason as
                // the one on the email dialog.
                ExtractAttachments.m_BoolFolderOpen = false;
                m_List = null;
                m_Choosed = "Attachment";
                m_ListRoot = null;


                //For CheckList
                List<TreeNode> ListCheckedNodes = new List<TreeNode>();
                FindCheckedNodes(ListCheckedNodes, treeView1.Nodes);
                int m_Count = ListCheckedNodes.Count;
                // An empty selection ends the click here with an information box; m_List and
                // m_ListRoot stay null.
                if (m_Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //For MBOX
                List<TreeNode> ListCheckedNodesMboxFile = new List<TreeNode>();
                FindCheckedNodesMboxFile(ListCheckedNodesMboxFile, treeView1.Nodes);

                //For FILE
                List<TreeNode> ListAllRootNodesFile = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSize = new List<TreeNode>();
                FindRootNodesForFile(ListAllRootNodesFile, treeView1.Nodes);
                FindRootNodesForSize(ListAllRootNodesSize, treeView1.Nodes);

                List<TreeNode> ListCheckedRootNodesFile = new List<TreeNode>();
                List<TreeNode> ListCheckedRootNodesSize = new List<TreeNode>();
                FindCheckedRootNodesFile(ListCheckedRootNodesFile, ListAllRootNodesFile);
                FindCheckedRootNodesFile(ListCheckedRootNodesSize, ListAllRootNodesSize);

                ListCheckedRootNodesFile.AddRange(ListCheckedNodesMboxFile);
                long m_Size = FindCheckedRootNodesSize(ListAllRootNodesSize);
                int m_CountPST = ListCheckedRootNodesFile.Count;

                // Uses the same combined list of file roots plus MBOX file nodes and the same size
                // total as the Email handler, so both actions are checked against the license in
                // the same way.
                if (funToVerifyLicenseConsumption(ListCheckedRootNodesFile, m_Size))
                    return;

                List<TreeNode> ListAllRootNodesMBOX_New = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSize_New = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSend_New = new List<TreeNode>();
                // ListAllRootNodesMBOX_New is filled by FindRootNodesForFile, the same call that
                // fills ListAllRootNodesFile_New in the other handlers; the MBOX roots go into
                // ListAllRootNodesSend_New.
                FindRootNodesForFile(ListAllRootNodesMBOX_New, treeView1.Nodes);
                FindRootNodesForMBOX(ListAllRootNodesSend_New, treeView1.Nodes);
                FindRootNodesForSizeSend(ListAllRootNodesSize_New, treeView1.Nodes);


                List<TreeNode> ListCheckedNodesBoth = new List<TreeNode>();
                List<TreeNode> ListCheckedNodesBothSize = new List<TreeNode>();
                List<TreeNode> ListCheckedNodesBothMBOX = new List<TreeNode>();
                FindCheckedRootNodesFile(ListCheckedNodesBoth, ListAllRootNodesMBOX_New);
                FindCheckedRootNodesFile(ListCheckedNodesBothSize, ListAllRootNodesSize_New);
                FindCheckedRootNodesFile(ListCheckedNodesBothMBOX, ListAllRootNodesSend_New);


                // The concatenation order here matches the other handlers, so any code reading
                // m_ListRoot sees the same layout whichever button was used.
                m_List = ListCheckedNodes;
                m_ListRoot = new List<TreeNode>();
                m_ListRoot.AddRange(ListCheckedNodesBoth);
                m_ListRoot.AddRange(ListCheckedNodesBothSize);
                m_ListRoot.AddRange(ListCheckedNodesBothMBOX);

                if (m_PS != null)
                    m_PS.Dispose();

                //For ATTACHMENT
                ExtractAttachments obj_Attachment = new ExtractAttachments();
                obj_Attachment.Owner = this;
                obj_Attachment.MaximumSize = this.Size;
                obj_Attachment.ShowDialog();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Sets every static filter in ClassForValueCustomFilter back to its default: status flags
        /// and option flags false, text criteria empty, and each date range from seven days ago to
        /// now. Because a single catch covers the whole body, an exception partway through leaves
        /// the later fields at their old values.
        /// </summary>
        private void funToResetSavedFilter()
        {
            try
            {
                // The email filter's status flag is cleared along with all its criteria, so a
                // cleared filter is both switched off and emptied.
                ClassForValueCustomFilter.M_FilterStatusEmail = false;
                //Email - Filter
                ClassForValueCustomFilter.MailFilter.b_From = false;
                ClassForValueCustomFilter.MailFilter.b_To = false;
                ClassForValueCustomFilter.MailFilter.b_Cc = false;
                ClassForValueCustomFilter.MailFilter.b_Bcc = false;
                ClassForValueCustomFilter.MailFilter.b_Subject = false;
                ClassForValueCustomFilter.MailFilter.b_Body = false;
                ClassForValueCustomFilter.MailFilter.b_ReadUnread = false;
                ClassForValueCustomFilter.MailFilter.b_Read = false;
                ClassForValueCustomFilter.MailFilter.b_Unread = false;
                ClassForValueCustomFilter.MailFilter.b_Attachment = false;
                ClassForValueCustomFilter.MailFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.MailFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.MailFilter.b_Date = false;
                ClassForValueCustomFilter.MailFilter.b_DateFrom = false;
                ClassForValueCustomFilter.MailFilter.b_DateTo = false;
                ClassForValueCustomFilter.MailFilter.strFrom = "";
                ClassForValueCustomFilter.MailFilter.strTo = "";
                ClassForValueCustomFilter.MailFilter.strCc = "";
                ClassForValueCustomFilter.MailFilter.strBcc = "";
                ClassForValueCustomFilter.MailFilter.strSubject = "";
                ClassForValueCustomFilter.MailFilter.strBody = "";
                // Each DateTime.Now is read separately, so From and To come from two clock reads a
                // moment apart; together they span about seven days ending now.
                ClassForValueCustomFilter.MailFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.MailFilter.strDateTo = DateTime.Now;

                //Contact
                ClassForValueCustomFilter.M_FilterStatusContact = false;
                ClassForValueCustomFilter.ContactFilter.b_Name = false;
                ClassForValueCustomFilter.ContactFilter.b_City = false;
                ClassForValueCustomFilter.ContactFilter.b_Email = false;
                ClassForValueCustomFilter.ContactFilter.b_Contact = false;
                ClassForValueCustomFilter.ContactFilter.b_JobTitle = false;
                ClassForValueCustomFilter.ContactFilter.b_Company = false;
                ClassForValueCustomFilter.ContactFilter.strName = "";
                ClassForValueCustomFilter.ContactFilter.strCity = "";
                ClassForValueCustomFilter.ContactFilter.strEmail = "";
                ClassForValueCustomFilter.ContactFilter.strContact = "";
                ClassForValueCustomFilter.ContactFilter.strJobTitle = "";
                ClassForValueCustomFilter.ContactFilter.strCompany = "";

                ClassForValueCustomFilter.ContactFilter.b_Attachment = false;
                ClassForValueCustomFilter.ContactFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.ContactFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.ContactFilter.b_Date = false;
                ClassForValueCustomFilter.ContactFilter.b_DateFrom = false;
                ClassForValueCustomFilter.ContactFilter.b_DateTo = false;
                ClassForValueCustomFilter.ContactFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.ContactFilter.strDateTo = DateTime.Now;


                //Calendar
                ClassForValueCustomFilter.M_FilterStatusCalendar = false;
                ClassForValueCustomFilter.CalendarFilter.b_Organizer = false;
                ClassForValueCustomFilter.CalendarFilter.b_Subject = false;
                ClassForValueCustomFilter.CalendarFilter.b_Body = false;
                ClassForValueCustomFilter.CalendarFilter.strOrganizer = "";
                ClassForValueCustomFilter.CalendarFilter.strSubject = "";
                ClassForValueCustomFilter.CalendarFilter.strBody = "";

                ClassForValueCustomFilter.CalendarFilter.b_Attachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.CalendarFilter.b_Date = false;
                ClassForValueCustomFilter.CalendarFilter.b_DateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_DateTo = false;

                ClassForValueCustomFilter.CalendarFilter.b_StartDate = false;
                ClassForValueCustomFilter.CalendarFilter.b_StartDateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_StartDateTo = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDate = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDateFrom = false;
                ClassForValueCustomFilter.CalendarFilter.b_EndDateTo = false;

                // The recurrence and location flags are cleared too, so no calendar criterion
                // survives the reset.
                ClassForValueCustomFilter.CalendarFilter.b_Recurrence = false;
                ClassForValueCustomFilter.CalendarFilter.b_HasRecurrence = false;
                ClassForValueCustomFilter.CalendarFilter.b_NoRecurrence = false;

                ClassForValueCustomFilter.CalendarFilter.b_Location = false;

                ClassForValueCustomFilter.CalendarFilter.strStartDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strStartDateTo = DateTime.Now;
                ClassForValueCustomFilter.CalendarFilter.strEndDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strEndDateTo = DateTime.Now;
                ClassForValueCustomFilter.CalendarFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.CalendarFilter.strDateTo = DateTime.Now;

                //Task
                ClassForValueCustomFilter.M_FilterStatusTask = false;
                ClassForValueCustomFilter.TaskFilter.b_Owner = false;
                ClassForValueCustomFilter.TaskFilter.b_Subject = false;
                ClassForValueCustomFilter.TaskFilter.b_Body = false;
                ClassForValueCustomFilter.TaskFilter.strOwner = "";
                ClassForValueCustomFilter.TaskFilter.strSubject = "";
                ClassForValueCustomFilter.TaskFilter.strBody = "";

                ClassForValueCustomFilter.TaskFilter.b_Attachment = false;
                ClassForValueCustomFilter.TaskFilter.b_HasAttachment = false;
                ClassForValueCustomFilter.TaskFilter.b_NoAttachment = false;
                ClassForValueCustomFilter.TaskFilter.b_Date = false;
                ClassForValueCustomFilter.TaskFilter.b_DateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_DateTo = false;

                ClassForValueCustomFilter.TaskFilter.b_StartDate = false;
                ClassForValueCustomFilter.TaskFilter.b_StartDateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_StartDateTo = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDate = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDateFrom = false;
                ClassForValueCustomFilter.TaskFilter.b_DueDateTo = false;

                ClassForValueCustomFilter.TaskFilter.b_Recurrence = false;
                ClassForValueCustomFilter.TaskFilter.b_HasRecurrence = false;
                ClassForValueCustomFilter.TaskFilter.b_NoRecurrence = false;

                ClassForValueCustomFilter.TaskFilter.b_Recepient = false;
                ClassForValueCustomFilter.TaskFilter.b_HasRecepient = false;
                ClassForValueCustomFilter.TaskFilter.b_NoRecepient = false;

                // The start, due and general task date ranges each become seven days back to now,
                // the same defaults as the other filters.
                ClassForValueCustomFilter.TaskFilter.strStartDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strStartDateTo = DateTime.Now;
                ClassForValueCustomFilter.TaskFilter.strDueDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strDueDateTo = DateTime.Now;
                ClassForValueCustomFilter.TaskFilter.strDateFrom = DateTime.Now.AddDays(-7);
                ClassForValueCustomFilter.TaskFilter.strDateTo = DateTime.Now;
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Opens the export dialog after clearing every saved filter. Unlike the other two
        /// handlers, it does not assign m_Choosed, so that field keeps whatever value an earlier
        /// Email or Attachment click left in it.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            try
            {
                // The filter-applied and restore flags are cleared before the reset, so the export
                // run starts with no filter active and none waiting to be restored.
                ClassForValueCustomFilter.M_FilterApplied = false;
                CustomFilter.m_RestoreFilter = false;
                // Filters are reset before the selection check, so they are cleared even when the
                // click ends at the empty-selection message.
                funToResetSavedFilter();
                m_List = null;
                m_ListRoot = null;
                // m_RestoreFilter is cleared a second time after the reset, which leaves it false
                // when the dialog opens.
                CustomFilter.m_RestoreFilter = false;

                //For CheckList
                List<TreeNode> ListCheckedNodes = new List<TreeNode>();
                FindCheckedNodes(ListCheckedNodes, treeView1.Nodes);
                int m_Count = ListCheckedNodes.Count;
                // With nothing checked, the export stops here, after the filters have already been
                // reset.
                if (m_Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one folder to continue.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //For MBOX
                List<TreeNode> ListCheckedNodesMboxFile = new List<TreeNode>();
                FindCheckedNodesMboxFile(ListCheckedNodesMboxFile, treeView1.Nodes);

                //For FILE
                List<TreeNode> ListAllRootNodesFile = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSize = new List<TreeNode>();
                FindRootNodesForFile(ListAllRootNodesFile, treeView1.Nodes);
                FindRootNodesForSize(ListAllRootNodesSize, treeView1.Nodes);

                List<TreeNode> ListCheckedRootNodesFile = new List<TreeNode>();
                List<TreeNode> ListCheckedRootNodesSize = new List<TreeNode>();
                FindCheckedRootNodesFile(ListCheckedRootNodesFile, ListAllRootNodesFile);
                FindCheckedRootNodesFile(ListCheckedRootNodesSize, ListAllRootNodesSize);

                ListCheckedRootNodesFile.AddRange(ListCheckedNodesMboxFile);
                long m_Size = FindCheckedRootNodesSize(ListAllRootNodesSize);
                int m_CountPST = ListCheckedRootNodesFile.Count;

                // The license check receives the same combined file and MBOX list and size total
                // as the other actions; a true result returns before any selection is stored.
                if (funToVerifyLicenseConsumption(ListCheckedRootNodesFile, m_Size))
                    return;

                List<TreeNode> ListAllRootNodesFile_New = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSize_New = new List<TreeNode>();
                List<TreeNode> ListAllRootNodesSend_New = new List<TreeNode>();
                FindRootNodesForFile(ListAllRootNodesFile_New, treeView1.Nodes);
                FindRootNodesForMBOX(ListAllRootNodesSend_New, treeView1.Nodes);
                FindRootNodesForSizeSend(ListAllRootNodesSize_New, treeView1.Nodes);


                List<TreeNode> ListCheckedNodesBoth = new List<TreeNode>();
                List<TreeNode> ListCheckedNodesBothSize = new List<TreeNode>();
                List<TreeNode> ListCheckedNodesBothMBOX = new List<TreeNode>();
                FindCheckedRootNodesFile(ListCheckedNodesBoth, ListAllRootNodesFile_New);
                FindCheckedRootNodesFile(ListCheckedNodesBothSize, ListAllRootNodesSize_New);
                FindCheckedRootNodesFile(ListCheckedNodesBothMBOX, ListAllRootNodesSend_New);

                // m_List and m_ListRoot are assigned just before the dialog opens, using the same
                // three-part root order as the other handlers.
                m_List = ListCheckedNodes;
                m_ListRoot = new List<TreeNode>();
                m_ListRoot.AddRange(ListCheckedNodesBoth);
                m_ListRoot.AddRange(ListCheckedNodesBothSize);
                m_ListRoot.AddRange(ListCheckedNodesBothMBOX);

                // Any existing m_PS is disposed before the export dialog is created.
                if (m_PS != null)
                    m_PS.Dispose();

                //For Export
                ExportFileDialogMain obj_Export = new ExportFileDialogMain();
                obj_Export.Owner = this;
                obj_Export.MaximumSize = this.Size;
                obj_Export.ShowDialog();


            }
            catch (Exception) { }
        }
    }
}
