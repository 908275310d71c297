/*
 * Tracks in the registry which source files a migration has already been granted, so each file
 * counts against a limit only once. Both methods share one pattern: load the stored list into
 * static collections on CForLaunchUp, add the new path and its name, then write the list back.
 * Each stored value is layered: every entry is encrypted on its own, the pieces are joined with
 * underscores, and the joined string is encrypted again. The licensed check caps the list at
 * CForLaunchUp.m_nTotalFile, while the free check adds paths with no count limit.
 */
namespace RenbeRix
{
    using System;
    using Microsoft.Win32;
    using System.Collections.Generic;
    using Aspose.Email.Storage.Pst;
    using System.Windows.Forms;
    using Aspose.Email.Mapi;
    using System.Linq;
    using System.Runtime.InteropServices;
    using RenbeRix;

    public partial class MigrationLevel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true when strRoot is already recorded or fits under the file limit, and false
        /// when the limit is reached or any step throws, since true is only set as the last step of
        /// each success branch.
        /// </summary>
        private bool funToValidateLicense(string strRoot, string strName)
        {
            bool blnIsFileValidate = false;
            try
            {
                // A path already held in memory passes at once without reading the registry, so
                // reopening the same file does not use up another slot.
                if (!CForLaunchUp.m_UsedFiles.Contains(strRoot))
                {
                    // The in-memory lists are rebuilt from the registry on each new path, so the
                    // count below reflects what is stored, not what earlier calls cached.
                    CForLaunchUp.m_UsedFiles.Clear();
                    CForLaunchUp.m_UsedFilesNames.Clear();

                    // If this registry value is missing, GetValue gives null and ToString throws,
                    // which the outer catch turns into a false result.
                    string strData = m_LMkey.GetValue("v11").ToString();
                    strData = AesOperation.Decrypt(strData, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                    string strforLogUsedPST = m_LMkey.GetValue("v12").ToString();
                    strforLogUsedPST = AesOperation.Decrypt(strforLogUsedPST, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                    string strValueKey = m_LMkey.GetValue("v14").ToString();
                    strValueKey = AesOperation.Decrypt(strValueKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                    if (!strData.Equals(""))
                    {
                        // The outer decrypt yields the underscore-joined pieces, and each piece is
                        // decrypted again to recover one path; this split only works if the
                        // encrypted pieces never contain an underscore.
                        List<string> lstList = strData.Split('_').ToList<string>();
                        if (lstList.Count > 0)
                        {
                            foreach (string strTemp in lstList)
                            {
                                string strOriginalData = AesOperation.Decrypt(strTemp, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                CForLaunchUp.m_UsedFiles.Add(strOriginalData);
                            }
                        }
                    }

                    // Names are loaded into a second list that is kept parallel to the paths,
                    // because both are appended together below.
                    if (!strValueKey.Equals(""))
                    {
                        List<string> lstList = strValueKey.Split('_').ToList<string>();
                        if (lstList.Count > 0)
                        {
                            foreach (string strTemp in lstList)
                            {
                                string strOriginalValue = AesOperation.Decrypt(strTemp, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                CForLaunchUp.m_UsedFilesNames.Add(strOriginalValue);
                            }
                        }
                    }

                    // Example: with m_nTotalFile at 3 and two stored paths, the count of 2 is
                    // below 3, so the new path is added and saved; with three already stored, the
                    // else branch refuses it.
                    if (CForLaunchUp.m_UsedFiles.Count < CForLaunchUp.m_nTotalFile)
                    {
                        CForLaunchUp.m_UsedFiles.Add(strRoot);
                        CForLaunchUp.m_UsedFilesNames.Add(strName);

                        // The path list is re-encoded in the same two layers it was read with, so
                        // the next call can decode it.
                        string strTemp1 = "";
                        foreach (string Items in CForLaunchUp.m_UsedFiles)
                        {
                            string strt = Items;
                            strt = AesOperation.Encrypt(strt, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                            if (strTemp1 == "")
                                strTemp1 = strt;
                            else
                                strTemp1 = strTemp1 + "_" + strt;
                        }
                        strTemp1 = AesOperation.Encrypt(strTemp1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                        // The same encoded string goes to both registry keys, so either one holds
                        // the full list.
                        m_LMkey.SetValue("v11", strTemp1);
                        m_CUkey.SetValue("v11", strTemp1);

                        string strTempKey = "";
                        foreach (string Items in CForLaunchUp.m_UsedFilesNames)
                        {
                            // A failure encrypting one name is logged and that name is left out of
                            // the joined string, while the loop goes on with the rest.
                            try
                            {
                                string strtkey = Items;
                                strtkey = AesOperation.Encrypt(strtkey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                                if (strTempKey == "")
                                    strTempKey = strtkey;
                                else
                                    strTempKey = strTempKey + "_" + strtkey;
                            }
                            catch(Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            }
                        }
                        strTempKey = AesOperation.Encrypt(strTempKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                        // The name list is saved only after the path list, so an exception between
                        // the two writes leaves the paths updated and the result false.
                        m_LMkey.SetValue("v14", strTempKey);
                        m_CUkey.SetValue("v14", strTempKey);

                        blnIsFileValidate = true;
                    }
                    else
                    {
                        WriteLog(DateTime.Now.ToString() + "___License Limit Exceeded\n\n" + "______________________________________\n\n\n");
                        // m_PS is cleared when the limit is reached, and the outer log line is
                        // written only when m_BoolLogReport is set.
                        m_PS = null;

                        if (m_BoolLogReport)
                        {
                            WriteLogOuter(DateTime.Now.ToString() + "___License Limit Exceeded\n" + "______________________________________\n");
                        }
                        blnIsFileValidate = false;
                    }
                }
                else
                {
                    blnIsFileValidate = true;
                }
            }
            catch (System.Exception) { }

            return blnIsFileValidate;
        }

        /// <summary>
        /// Same load, append and save cycle as the licensed check, but on the free lists and v5/v6
        /// values, with no limit: every new path is accepted unless an exception occurs.
        /// </summary>
        private bool funToValidateLicenseFree(string strRoot, string strName)
        {
            bool blnIsFileValidate = false;
            try
            {
                if (!CForLaunchUp.m_UsedFilesFree.Contains(strRoot))
                {
                    CForLaunchUp.m_UsedFilesFree.Clear();
                    CForLaunchUp.m_UsedFilesNameFree.Clear();

                    // The key is opened with write access, and the WOW6432Node location is tried
                    // when the first path is absent; if neither exists, M_RK stays null and the
                    // GetValue call throws into the outer catch, giving false.
                    RegistryKey M_RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", true);
                    if (M_RK == null)
                        M_RK = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F", true);

                    string strData = M_RK.GetValue("v5").ToString();
                    string strKey = M_RK.GetValue("v6").ToString();

                    strData = AesOperation.Decrypt(strData, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                    strKey = AesOperation.Decrypt(strKey, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                    // An empty decrypted string means no paths have been stored yet, so nothing is
                    // added before the new path.
                    if (!strData.Equals(""))
                    {
                        List<string> lstList = strData.Split('_').ToList<string>();
                        if (lstList.Count > 0)
                        {
                            foreach (string strTemp in lstList)
                            {
                                string strOriginalData = AesOperation.Decrypt(strTemp, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                CForLaunchUp.m_UsedFilesFree.Add(strOriginalData);
                            }
                        }
                    }

                    if (!strKey.Equals(""))
                    {
                        List<string> lstList = strKey.Split('_').ToList<string>();
                        if (lstList.Count > 0)
                        {
                            foreach (string strTemp in lstList)
                            {
                                string strOriginalValue = AesOperation.Decrypt(strTemp, Export_Operation.funToIV(), Export_Operation.funToAESKEY());
                                CForLaunchUp.m_UsedFilesNameFree.Add(strOriginalValue);
                            }
                        }
                    }

                    // The new path and its name are appended together, keeping both free lists in
                    // the same order.
                    CForLaunchUp.m_UsedFilesFree.Add(strRoot);
                    CForLaunchUp.m_UsedFilesNameFree.Add(strName);

                    string strTemp1 = "";
                    foreach (string Items in CForLaunchUp.m_UsedFilesFree)
                    {
                        string strt = Items;
                        strt = AesOperation.Encrypt(strt, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                        if (strTemp1 == "")
                            strTemp1 = strt;
                        else
                            strTemp1 = strTemp1 + "_" + strt;
                    }
                    strTemp1 = AesOperation.Encrypt(strTemp1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                    M_RK.SetValue("v5", strTemp1);

                    // strTemp1 is reset here because it still holds the encoded path list that was
                    // just saved to v5.
                    strTemp1 = "";
                    foreach (string Items in CForLaunchUp.m_UsedFilesNameFree)
                    {
                        string strt = Items;
                        strt = AesOperation.Encrypt(strt, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                        if (strTemp1 == "")
                            strTemp1 = strt;
                        else
                            strTemp1 = strTemp1 + "_" + strt;
                    }
                    strTemp1 = AesOperation.Encrypt(strTemp1, Export_Operation.funToIV(), Export_Operation.funToAESKEY());

                    M_RK.SetValue("v6", strTemp1);
                    blnIsFileValidate = true;
                }
                else
                {
                    blnIsFileValidate = true;
                }
            }
            catch (System.Exception) { }

            return blnIsFileValidate;
        }
    }
}
