/*
 * Holds static state shared by the converter form, plain data classes for folder trees, serialized
 * message and node info, result JSON and per-item-type filter settings, and a helper that shows a
 * message box above other windows. The static fields belong to the type rather than to any form
 * instance, so a value written anywhere is seen by all code using the class until reassigned. The
 * model classes carry no logic; FolderNode and SerializableNode form trees by nesting their child
 * lists. TopMostMessageBox creates a hidden owner form, makes it topmost, shows the dialog owned
 * by it, then disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        #region Object creation

        #region Integer and String
        /// <summary>
        /// The view counters start at zero and m_ViewBucketSize starts at 1000; being static, each
        /// keeps its last value across form instances rather than resetting when a new form is
        /// created.
        /// </summary>
        public static int m_ViewStart = 0, m_ViewEnd = 0, m_ViewBucket = 0, m_ViewBucketSize = 1000;
        public static bool m_ViewCustomRange = false, m_ViewCustomBucketChange = false, m_ViewCustomPageChange = false, m_ViewCustomRangeStart = false;
        public static bool m_BoolWait = true;
        public static int m_LastAddition = 0;
        public static string m_TempDirectory = "";
        public static string m_ViewType = "", m_ViewFolder = "", m_ViewFolderClass = "", m_ViewFolderCount = "", m_ViewRootID = "", m_ViewStoreID = "";
        public static string m_ViewFile = "";
        public static string m_MigBool = "";
        public static string m_MainPath = "";
        /// <summary>
        /// Both lists start null, unlike m_msgList, which is created empty, so any reader must
        /// handle null until something assigns them.
        /// </summary>
        public static List<TreeNode> m_List = null, m_ListRoot = null;
        public static TreeNode m_ToremoveNode = null;
        public static string m_Choosed = "";
        public static bool m_BoolFilter = false;
        public static bool m_boolForFrontNotification = false;
        /// <summary>
        /// Created once when the type is initialized, so it starts empty rather than null and the
        /// same list instance is shared by all users of the class.
        /// </summary>
        public static List<Aspose.Email.MailMessage> m_msgList = new List<Aspose.Email.MailMessage>();
        public static TreeNode m_ViewNode = null;
        public static string m_logFilePath = "";
        public static string m_logFilePathOutlook = "";
        public static bool m_CheckUncheck = false;
        public static string m_ChoosedProfile = "";
        public static bool m_boolRemoving = false;
        /// <summary>
        /// Null until assigned; the collection refers to rows of the DataGridView it was taken
        /// from.
        /// </summary>
        public static DataGridViewSelectedRowCollection m_DGV_Selected = null;
        public static bool m_ToStoThread = false;
        public static bool m_ResetFilter = false;
        public static int ICheck = 0;
        public static bool m_ErrorCode = false;
        /// <summary>
        /// The only private field in this region, so it can be read or changed only from inside
        /// Kernel_Email_Converter.
        /// </summary>
        private static bool m_ClosingBool = false;
        #endregion

        /// <summary>
        /// With no explicit values, TOP through RIGHT take the enum defaults 0, 1, 2 and 3 in
        /// declaration order.
        /// </summary>
        private enum TaskBarLocation
        {
            TOP,
            BOTTOM,
            LEFT,
            RIGHT
        }

        #endregion
    }

    /// <summary>
    /// Children is created empty for each new node, so a leaf has a zero-count list rather than
    /// null; FolderProp stays null until set.
    /// </summary>
    public class FolderNode
    {
        public string Name { get; set; }
        public string FullPath { get; set; }
        public List<FolderNode> Children { get; set; } = new List<FolderNode>();
        public FolderIdGetSet FolderProp { get; set; }
    }

    /// <summary>
    /// Every string property and files start null and HasFolder starts false, so consumers must not
    /// assume a value was filled in.
    /// </summary>
    public class FolderIdGetSet
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Id { get; set; }
        public string StoreId { get; set; }
        public string Type { get; set; }
        public string RootID { get; set; }
        public string MessageID { get; set; }
        public string ItemCount { get; set; }
        public bool HasFolder { get; set; }
        public string[] files { get; set; }
    }

    /// <summary>
    /// Internal, so usable only inside this assembly; it carries the Path, Type and files shape
    /// also found on FolderIdGetSet.
    /// </summary>
    internal class FolderInfoForEMLMSG
    {
        public string Path { get; set; }
        public string Type { get; set; }
        public string[] files { get; set; }
    }

    public static class TopMostMessageBox
    {
        /// <summary>
        /// Delegates to the four-argument overload with an OK button only, so it gets the same
        /// topmost handling and the same Cancel result on failure.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxIcon type)
        {
            return Show(message, title, MessageBoxButtons.OK, type);
        }

        /// <summary>
        /// Creates a tiny owner form, shows and raises it, sets it topmost, then shows the message
        /// box owned by that form so the dialog appears in front of other windows; the owner is
        /// disposed after the modal dialog returns.
        /// </summary>
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon type)
        {
            try
            {
                // A 1x1 form kept out of the taskbar; Manual start position is required for the
                // Location set below to be honoured instead of a default placement.
                Form topmostForm = new Form();
                topmostForm.ShowInTaskbar = false;
                topmostForm.Size = new Size(1, 1);
                topmostForm.StartPosition = FormStartPosition.Manual;
                var rect = SystemInformation.VirtualScreen;
                topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
                topmostForm.Show();
                topmostForm.Focus();
                topmostForm.BringToFront();
                // TopMost is applied after Show, once the owner window exists, and the dialog
                // passed this form as owner sits above it.
                topmostForm.TopMost = true;
                DialogResult result = MessageBox.Show(topmostForm, message, title, buttons, type);
                topmostForm.Dispose();
                return result;
            }
            catch (Exception)
            {
                return DialogResult.Cancel;
            }
        }
    }

    /// <summary>
    /// A flat record of one message's class, attachment flag, sender, subject, received value and
    /// entry ID, all as strings except the flag.
    /// </summary>
    public class SerializableMessageInfo
    {
        public string strMessageClass { get; set; }
        public bool b_HasAttachment { get; set; }

        public string strFrom { get; set; } // Sender
        public string strSubject { get; set; } // Subject
        public string strRecieved { get; set; } // Reciver
        public string strEntryID { get; set; }
    }

    /// <summary>
    /// b_HasChild is set separately and is not derived from listChildren, so the two can disagree
    /// unless whoever builds the node sets both; listChildren starts empty, never null on creation.
    /// </summary>
    public class SerializableNode
    {
        public string strText { get; set; }
        public bool b_HasChild { get; set; }
        public List<SerializableNode> listChildren { get; set; } = new List<SerializableNode>();

        public string strItemCount { get; set; }
        public string strMsgCls { get; set; }
        public string strRootID { get; set; }
        public string strStoreID { get; set; }
        public string strEntryID { get; set; }
    }

    /// <summary>
    /// All three strings default to null when a JSON document omits them during deserialization.
    /// </summary>
    public class ExeResultJson
    {
        public string strStatus { get; set; }
        public string strResult { get; set; }
        public string strError { get; set; }
    }

    /// <summary>
    /// Each b_ flag pairs with the value it enables; the read/unread and attachment choices have no
    /// value property and are carried by their three flags alone. The date properties are DateTime
    /// and default to DateTime.MinValue when unset.
    /// </summary>
    public class SerializableMailMapiFilter
    {
        public bool b_From { get; set; }
        public bool b_To { get; set; }
        public bool b_Cc { get; set; }
        public bool b_Bcc { get; set; }
        public bool b_Subject { get; set; }
        public bool b_Body { get; set; }
        public bool b_ReadUnread { get; set; }
        public bool b_Read { get; set; }
        public bool b_Unread { get; set; }
        public bool b_Attachment { get; set; }
        public bool b_HasAttachment { get; set; }
        public bool b_NoAttachment { get; set; }
        public bool b_Date { get; set; }
        public bool b_DateFrom { get; set; }
        public bool b_DateTo { get; set; }

        public string strFrom { get; set; } // Sender
        public string strTo { get; set; } // Receiver
        public string strCc { get; set; } // CC
        public string strBcc { get; set; } // BCC
        public string strSubject { get; set; } // Subject
        public string strBody { get; set; } // Body
        public DateTime strDateFrom { get; set; } // DateFrom
        public DateTime strDateTo { get; set; } // DateTo
    }

    /// <summary>
    /// Same flag-plus-value layout as the mail filter, for contact fields; nothing in the class
    /// stops both b_HasAttachment and b_NoAttachment from being true.
    /// </summary>
    public class SerializableContactMapiFilter
    {
        public bool b_Name { get; set; }
        public bool b_City { get; set; }
        public bool b_Email { get; set; }
        public bool b_Contact { get; set; }
        public bool b_JobTitle { get; set; }
        public bool b_Company { get; set; }
        public bool b_Attachment { get; set; }
        public bool b_HasAttachment { get; set; }
        public bool b_NoAttachment { get; set; }
        public bool b_Date { get; set; }
        public bool b_DateFrom { get; set; }
        public bool b_DateTo { get; set; }

        public string strName { get; set; } // Name
        public string strCity { get; set; } // City
        public string strEmail { get; set; } // Email
        public string strContact { get; set; } // Contact
        public string strJobTitle { get; set; } // JobTitle
        public string strCompany { get; set; } // Company
        public DateTime strDateFrom { get; set; } // DateFrom
        public DateTime strDateTo { get; set; } // DateTo
    }

    /// <summary>
    /// Recurrence and attachment are chosen purely through Has/No flag pairs, while start, end and
    /// general dates each have their own flag triple and a DateTime range that defaults to
    /// DateTime.MinValue.
    /// </summary>
    public class SerializableCalendarMapiFilter
    {
        public bool b_Organizer { get; set; }
        public bool b_Subject { get; set; }
        public bool b_Body { get; set; }
        public bool b_Location { get; set; }
        public bool b_Recurrence { get; set; }
        public bool b_HasRecurrence { get; set; }
        public bool b_NoRecurrence { get; set; }
        public bool b_Attachment { get; set; }
        public bool b_HasAttachment { get; set; }
        public bool b_NoAttachment { get; set; }
        public bool b_StartDate { get; set; }
        public bool b_StartDateFrom { get; set; }
        public bool b_StartDateTo { get; set; }
        public bool b_EndDate { get; set; }
        public bool b_EndDateFrom { get; set; }
        public bool b_EndDateTo { get; set; }
        public bool b_Date { get; set; }
        public bool b_DateFrom { get; set; }
        public bool b_DateTo { get; set; }

        public string strOrganizer { get; set; }
        public string strSubject { get; set; }
        public string strBody { get; set; }
        public string strLocation { get; set; }
        public DateTime strStartDateFrom { get; set; }
        public DateTime strStartDateTo { get; set; }
        public DateTime strEndDateFrom { get; set; }
        public DateTime strEndDateTo { get; set; }
        public DateTime strDateFrom { get; set; }
        public DateTime strDateTo { get; set; }
    }

    /// <summary>
    /// Recipient, recurrence and attachment use three-flag groups with no value property; the
    /// start, due and general date ranges follow the same flag triple and DateTime pair pattern as
    /// the calendar filter.
    /// </summary>
    public class SerializableTaskMapiFilter
    {
        public bool b_Owner { get; set; }
        public bool b_Subject { get; set; }
        public bool b_Body { get; set; }
        public bool b_Recurrence { get; set; }
        public bool b_HasRecurrence { get; set; }
        public bool b_NoRecurrence { get; set; }
        public bool b_Recepient { get; set; }
        public bool b_HasRecepient { get; set; }
        public bool b_NoRecepient { get; set; }
        public bool b_Attachment { get; set; }
        public bool b_HasAttachment { get; set; }
        public bool b_NoAttachment { get; set; }
        public bool b_StartDate { get; set; }
        public bool b_StartDateFrom { get; set; }
        public bool b_StartDateTo { get; set; }
        public bool b_DueDate { get; set; }
        public bool b_DueDateFrom { get; set; }
        public bool b_DueDateTo { get; set; }
        public bool b_Date { get; set; }
        public bool b_DateFrom { get; set; }
        public bool b_DateTo { get; set; }

        public string strOwner { get; set; }
        public string strSubject { get; set; }
        public string strBody { get; set; }
        public DateTime strStartDateFrom { get; set; }
        public DateTime strStartDateTo { get; set; }
        public DateTime strDueDateFrom { get; set; }
        public DateTime strDueDateTo { get; set; }
        public DateTime strDateFrom { get; set; }
        public DateTime strDateTo { get; set; }
    }
}
