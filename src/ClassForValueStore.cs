/*
 * Holds filter settings as static fields, so all code in the program reads and writes one shared
 * copy without creating an instance. The fields are on/off flags, text values and date bounds.
 * Nothing here links a flag to its value or checks that values agree, so callers must set and read
 * related fields together themselves.
 */
using System;


namespace RenbeRix
{
    class ClassForValueStore
    {
        /// <summary>
        /// Every flag starts false, so each one reads as off until some code sets it.
        /// </summary>
        public static bool boolviewFilterFrom = false;
        public static bool boolviewFilterTo = false;
        public static bool boolviewFilterCC = false;
        public static bool boolviewFilterBCC = false;
        public static bool boolviewFilterSubject = false;
        public static bool boolviewFilterBody = false;
        public static bool boolviewFilterReadUnread = false;
        public static bool boolviewFilterRead = false;
        public static bool boolviewFilterUnread = false;
        public static bool boolviewFilterAttachment = false;
        public static bool boolviewFilterHasAttachment = false;
        public static bool boolviewFilterNoAttachment = false;
        public static bool boolviewFilterDate = false;
        public static bool boolviewFilterDateFrom = false;
        public static bool boolviewFilterDateTo = false;
        public static bool boolviewFilterRecursive = false;
        public static bool boolviewFilterNRecursive = false;
        public static bool boolviewFilterReccurence = false;
        public static bool boolviewFilterSDate = false;
        public static bool boolviewFilterSDateTo = false;
        public static bool boolviewFilterSDateFrom = false;
        public static bool boolviewFilterEDate = false;
        public static bool boolviewFilterEDateTo = false;
        public static bool boolviewFilterEDateFrom = false;          
        /// <summary>
        /// Text values start as empty strings rather than null, so reading one yields null only if
        /// code assigns null.
        /// </summary>
        public static string strviewFilterFrom = "";
        public static string strviewFilterLocation = "";
        public static string strviewFilterTo = "";
        public static string strviewFilterCC = "";
        public static string strviewFilterBCC = "";
        public static string strviewFilterSubject = "";
        public static string strviewFilterBody = "";
        /// <summary>
        /// Unlike the other strings, this one starts as "New".
        /// </summary>
        public static string M_FilterStatus = "New";
        /// <summary>
        /// Each date is read from the local clock when the class's static fields are initialized,
        /// not when a filter is applied. Each pair therefore starts at nearly the same moment.
        /// </summary>
        public static DateTime dtViewFilterFrom = DateTime.Now;
        public static DateTime dtViewFilterTo = DateTime.Now;
        public static DateTime dtViewFilterSDFrom = DateTime.Now;
        public static DateTime dtViewFilterSDTo = DateTime.Now;
        public static DateTime dtViewFilterEDFrom = DateTime.Now;
        public static DateTime dtViewFilterEDTo = DateTime.Now;  

       
    }


}
