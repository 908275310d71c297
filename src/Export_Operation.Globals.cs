/*
 * Holds the export form's settings as public static fields, so every instance of the form and any
 * other code share one copy for the life of the process. They cover option flags, per-type string
 * lists, date-filter bounds, indices and fixed temporary-file paths under the application's
 * Outlook folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
	public partial class Export_Operation : System.Windows.Forms.Form
	{
        #region Global variable
        public static bool m_BoolExclude = false;
        public static bool m_BoolEmbeddAttachment = false;
        public static bool m_BoolAttachmentAsPDF = false;
        public static bool m_BoolSaveAsICS = false;
        public static bool m_BoolSaveAsVCF = false;
        public static bool m_BoolSaveItemSeparately = false;

        /// <summary>
        /// Each list is a single mutable instance created at type initialization, so code that adds
        /// to it sees entries from earlier uses unless it clears the list itself.
        /// </summary>
        public static List<string> EAContact = new List<string>();
        public static List<string> EACalendar = new List<string>();
        public static List<string> EATask = new List<string>();
        public static List<string> EAFrom = new List<string>();
        public static List<string> EATo = new List<string>();
        public static List<string> EABCC = new List<string>();
        public static List<string> EACC = new List<string>();
        public static List<string> EAMH = new List<string>();
        public static List<string> EAMB = new List<string>();
        public static List<string> EAJornal = new List<string>();

        public static bool m_BoolFolderOpen = false;
        /// <summary>
        /// Unlike the other flags, this one starts true.
        /// </summary>
        public static bool m_BoolFolderOpened = true;
        public static bool m_BoolFilterTo = false, m_BoolFilterFrom = false;
        /// <summary>
        /// Both dates are taken once, when the type is first initialized, not when a filter is
        /// chosen, so they lag behind the clock until code assigns them.
        /// </summary>
        public static DateTime m_DateFilterFrom = DateTime.Now, m_DateFilterTo = DateTime.Now;
        public static bool m_BoolLogReport = false;
        public static int m_FileNamingIndex = 0;
        public static int m_FileEmailClient = 0;
        public static int m_FileSplitAt = 0;
        public static bool m_BoolEmptyFolder = false;
        public static bool m_BoolSplitPST = false;
        public static bool m_BoolSaveAttachment = false;
        /// <summary>
        /// These seven flags have no initializer and so start false.
        /// </summary>
        public static bool m_BoolTo, m_BoolCC, m_BoolBCC, m_BoolFrom, m_BoolMB, m_BoolMH, m_BoolMail;
        public static bool m_bool = false;
        public static bool m_boolWithoutExtension = false;

        /// <summary>
        /// Each path is the application base directory joined by plain string concatenation with a
        /// fixed relative name; it is set at type initialization and is readonly afterwards.
        /// </summary>
        public static readonly string m_StrExportRequiredParameters = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportRequiredParameters.tmp";
        public static readonly string m_ExportMailFilter = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportMailFilter.tmp";
        public static readonly string m_ExportContactFilter = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportContactFilter.tmp";
        public static readonly string m_ExportCalendarFilter = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportCalendarFilter.tmp";
        public static readonly string m_ExportTaskFilter = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportTaskFilter.tmp";
        public static readonly string m_ExportPstNode = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook\\ExportToPst.tmp";

        public static string m_LastCreatedPST = "";
        #endregion
        #region Variable To Get Filter Data  
        public static List<int> emailAddressesCounter = new List<int>();
        #endregion 
	}
}
