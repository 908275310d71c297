using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Reloads the licensed edition's usage from HKLM ...\Microsoft\strRKey: v11 used RootIDs,
        /// v14 their names, v12 used bytes, as the engines write them.
        /// </summary>
        public void funToUpdateLicenseValues()
        {
            funToReloadUsedValues(false);
        }

        /// <summary>
        /// Reloads the free edition's usage from HKLM ...\Microsoft\strRKeyFree: v5 used RootIDs,
        /// v6 their names, v7 used bytes.
        /// </summary>
        public void funToUpdateLicenseValuesFree()
        {
            funToReloadUsedValues(true);
        }

        /// <summary>
        /// The counters change only when all three values are read; an unreadable key leaves what
        /// this process already counted, so a failed read never lowers the usage.
        /// </summary>
        internal static void funToReloadUsedValues(bool bFree)
        {
            try
            {
                string strKey = bFree ? strRKeyFree : strRKey;
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\" + strKey);
                if (key == null)
                {
                    key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\" + strKey);
                }
                using (key)
                {
                    List<string> lstFiles = funToReadUsedList(key.GetValue(bFree ? "v5" : "v11").ToString());
                    List<string> lstNames = funToReadUsedList(key.GetValue(bFree ? "v6" : "v14").ToString());
                    string strSize = funToDecrypt(key.GetValue(bFree ? "v7" : "v12").ToString());
                    long lSize = strSize.Equals("") ? 0 : long.Parse(strSize);
                    List<string> lstUsedFiles = bFree ? CForLaunchUp.m_UsedFilesFree : CForLaunchUp.m_UsedFiles;
                    List<string> lstUsedNames = bFree ? CForLaunchUp.m_UsedFilesNameFree : CForLaunchUp.m_UsedFilesNames;
                    lstUsedFiles.Clear();
                    lstUsedFiles.AddRange(lstFiles);
                    lstUsedNames.Clear();
                    lstUsedNames.AddRange(lstNames);
                    if (bFree)
                        CForLaunchUp.m_UsedSizeFree = lSize;
                    else
                        CForLaunchUp.m_UsedSize = lSize;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A stored list is encrypted twice: each entry alone, then the entries joined with '_'.
        /// </summary>
        private static List<string> funToReadUsedList(string strValue)
        {
            List<string> lstItems = new List<string>();
            string strData = funToDecrypt(strValue);
            if (!strData.Equals(""))
            {
                foreach (string strItem in strData.Split('_'))
                {
                    lstItems.Add(funToDecrypt(strItem));
                }
            }
            return lstItems;
        }

        private static string funToDecrypt(string strValue)
        {
            return AesOperation.Decrypt(strValue, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
        }
    }
}
