using System;

namespace RenbeRix
{
    public partial class MigrationLevel : System.Windows.Forms.Form
    {

        /// <summary>
        /// Exactly one backslash joins the parts, and trailing dots of path2 are removed. Example:
        /// "C:\a\" and "\b.." give "C:\a\b".
        /// </summary>
        private static string Combine(string path1, string path2)
        {
            return path1.TrimEnd('\\') + "\\" + path2.TrimStart('\\').TrimEnd('.');
        }

        /// <summary>
        /// Strips every leading backslash: "\\server\share" becomes "server\share". An empty or
        /// null input throws inside the loop; the catch logs it and returns the current value.
        /// </summary>
        public string GetNetworkPathForLongPath(string strLongPath)
        {
            string result = strLongPath;
            try
            {
                while (string.Compare(strLongPath.Substring(0, 1), "\\", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    strLongPath = (result = strLongPath.Substring(1));
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now + "___" + ex.Message + "\n______________________________________\n");
                }
                string message = ex.Message;
                result = strLongPath;
            }
            return result;
        }
    }
}
