using System.Collections.Generic;
using Microsoft.Win32;

namespace RenbeRix
{
    /// <summary>
    /// The launch state: which edition runs, what its licence allows and what has been used of it.
    /// Read once at start by <see cref="funToReadLaunchState"/>; the engines update the used counters.
    /// </summary>
    public static class CForLaunchUp
    {
        public const string strFreeName = "Obveza Free PST Converter";

        public static string m_Universal_Name = strFreeName;
        public static bool m_bFreeVersion = true;
        public static bool m_bExpiredVersion = false;
        public static int m_nTotalFile = 0;
        public static long m_nTotalSize = 0;
        public static long m_UsedSize = 0;
        public static long m_UsedSizeFree = 0;
        public static List<string> m_UsedFiles = new List<string>();
        public static List<string> m_UsedFilesNames = new List<string>();
        public static List<string> m_UsedFilesFree = new List<string>();
        public static List<string> m_UsedFilesNameFree = new List<string>();

        /// <summary>
        /// Finds the edition. No activation is ever present (Activation refuses every key), so the
        /// program runs as the free edition. Its usage record (v5 used files, v6 their names, v7 used
        /// bytes, each encrypted and empty at first) is created if absent, as an installer would.
        /// </summary>
        public static void funToReadLaunchState()
        {
            m_bFreeVersion = true;
            m_bExpiredVersion = false;
            m_Universal_Name = strFreeName;
            m_nTotalFile = 0;
            m_nTotalSize = 0;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\" + Kernel_Email_Converter.strRKeyFree))
            {
                string empty = AesOperation.Encrypt("", Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                foreach (string name in new[] { "v5", "v6", "v7" })
                {
                    if (key.GetValue(name) == null)
                    {
                        key.SetValue(name, empty);
                    }
                }
            }
        }
    }
}
