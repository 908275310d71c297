/*
 * Decides whether work on a set of checked file nodes may go ahead under the current license,
 * returning true to stop it and false to let it run. Paid or free limits are chosen from flags on
 * CForLaunchUp, and then a branch is picked by the product name in CForLaunchUp.m_Universal_Name.
 * Each branch compares the request against file-count and byte limits held on CForLaunchUp and
 * shows a MessageBox when a limit is hit. Some of those dialogs can open a purchase page through
 * Program.funToOpenInShell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Each node in checked_nodesParentFile must carry a FolderIdGetSet in its Tag, because the
        /// tags are cast without a type check. iSize is the requested size in bytes. A true result
        /// means a limit dialog was shown and the caller should stop. A false result comes from a
        /// request within limits and also from any exception.
        /// </summary>
        public bool funToVerifyLicenseConsumption(List<TreeNode> checked_nodesParentFile,long iSize)
        {

            try
            {
                // Starts as the number of checked files and is lowered below for files already
                // recorded as used. Re-processing a file that was already counted therefore costs
                // nothing against the file limit.
                int m_nCount = checked_nodesParentFile.Count ;
                // The paid-limit path is taken only when the version is neither free nor expired.
                // An expired paid version falls to the free-limit path in the else branch.
                if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                {
                    // Runs before any paid limit field on CForLaunchUp is read below, so the
                    // checks use whatever values it leaves there.
                    funToUpdateLicenseValues();
                    
                    // The PST/OST product names share one rule: both a remaining file count and a
                    // remaining byte budget must cover the request.
                    if (CForLaunchUp.m_Universal_Name.Equals("Obveza Free OST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza OST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza Free PST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza PST Converter"))
                    {

                        if (CForLaunchUp.m_UsedFiles.Count > 0)
                        {
                            // Example: three nodes are checked and one RootID is already in
                            // m_UsedFiles, so m_nCount drops from 3 to 2.
                            foreach (TreeNode ChildNode in checked_nodesParentFile)
                            {
                                FolderIdGetSet nodeFolder = (FolderIdGetSet)ChildNode.Tag;
                                if (CForLaunchUp.m_UsedFiles.Contains(nodeFolder.RootID))
                                    m_nCount--;
                            }
                        }
                        // m_nTotalSize is in gigabytes and the long suffixes keep the product in
                        // 64 bits. Example: 2 becomes 2147483648 bytes.
                        Int64 m_nLimitsSize = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                        // Both tests must pass to fall through to the final return false. Example:
                        // m_nTotalFile 5 with 4 files used leaves 1, so m_nCount 2 fails the test
                        // even when enough bytes remain.
                        if (m_nCount <= CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count && (m_nLimitsSize - CForLaunchUp.m_UsedSize) >= iSize)
                        { }
                        else
                        {
                            // When files or bytes are fully used up, a generic "limits exceeded"
                            // dialog is shown instead of the remaining-quota message. Both answers
                            // to the dialog return true.
                            if ((CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) == 0 || (m_nLimitsSize - CForLaunchUp.m_UsedSize) == 0)
                            {
                                if (MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                    return true;
                                }
                                else
                                    return true;
                            }
                            Int64 m_nAvailableLimitGB = (m_nLimitsSize - CForLaunchUp.m_UsedSize) / 1024 / 1024 / 1024;
                            // Only the remaining file count is shown here, even when it was the
                            // byte budget that failed the test above.
                            if (MessageBox.Show(this, "Currently your license has limit for " + (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) + " files.\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                return true;
                            }
                            else
                                return true;
                        }
                    }
                    else if (CForLaunchUp.m_Universal_Name.Equals("Obveza Free MBOX Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza MBOX Converter")) 
                    {

                        // The MBOX product names use the same file-count and byte test as the
                        // PST/OST branch. Only the wording of the quota dialog differs.
                        if (CForLaunchUp.m_UsedFiles.Count > 0)
                        {
                            foreach (TreeNode ChildNode in checked_nodesParentFile)
                            {
                                FolderIdGetSet nodeFolder = (FolderIdGetSet)ChildNode.Tag;
                                if (CForLaunchUp.m_UsedFiles.Contains(nodeFolder.RootID))
                                    m_nCount--;
                            }
                        }
                        Int64 m_nLimitsSize = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                        if (m_nCount <= CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count && (m_nLimitsSize - CForLaunchUp.m_UsedSize) >= iSize)
                        { }
                        else
                        {
                            if ((CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) == 0 || (m_nLimitsSize - CForLaunchUp.m_UsedSize) == 0)
                            {
                                if (MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                    return true;
                                }
                                else
                                    return true;
                            }
                            // The remaining bytes are turned into KB, MB and GB with integer
                            // division, so each unit is rounded down. Example: 1610612736 bytes
                            // gives 1572864 KB, 1536 MB and 1 GB.
                            Int64 m_nTot = (m_nLimitsSize - CForLaunchUp.m_UsedSize);
                            Int64 m_nLimitsSizeInKB = m_nTot / 1024;
                            Int64 m_nLimitsSizeInMB = m_nLimitsSizeInKB / 1024;
                            Int64 m_nLimitsSizeInGB = m_nLimitsSizeInMB / 1024;
                            if (MessageBox.Show(this, "Currently your license has limit for " + (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count) + " files and [ " + m_nLimitsSizeInKB + " KB= " + m_nLimitsSizeInMB + " MB= " + m_nLimitsSizeInGB + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://www.store.example/pst-converter/");
                            }
                            // The method returns true whether or not the user chose to buy.
                            return true;

                        }
                    }
                    else
                    {
                        // Any other product name is checked against the byte budget alone, and
                        // file counts are ignored.
                        Int64 m_nLimitsSize = CForLaunchUp.m_nTotalSize * 1024L * 1024L * 1024L;
                        if ((m_nLimitsSize - CForLaunchUp.m_UsedSize) >= iSize)
                        { }
                        else
                        {
                            // A fully used budget gets the generic dialog. A budget that is only
                            // partly used gets the dialog showing the remaining size below.
                            if ((m_nLimitsSize - CForLaunchUp.m_UsedSize) == 0)
                            {
                                if (MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                    return true;
                                }
                                else
                                    return true;
                            }
                            Int64 m_nTot = (m_nLimitsSize - CForLaunchUp.m_UsedSize);
                            Int64 m_nLimitsSizeInKB = m_nTot / 1024;
                            Int64 m_nLimitsSizeInMB = m_nLimitsSizeInKB / 1024;
                            Int64 m_nLimitsSizeInGB = m_nLimitsSizeInMB / 1024;
                            if (MessageBox.Show(this, "Currently your license has limit to process item's of total size:\n[ " + m_nLimitsSizeInKB + " KB= " + m_nLimitsSizeInMB + " MB= " + m_nLimitsSizeInGB + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                return true;
                            }
                            else
                                return true;
                        }
                    }
                }
                else
                {
                    // The free-limit path reads the separate m_UsedFilesFree and m_UsedSizeFree
                    // records, so free usage is tracked apart from paid usage.
                    funToUpdateLicenseValuesFree();

                    // Free PST/OST allows one new file, checked by its size on disk, and does not
                    // look at iSize.
                    if(CForLaunchUp.m_Universal_Name.Equals("Obveza Free PST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza PST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza Free OST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza OST Converter"))
                    {

                        // As in the paid path, files already listed in m_UsedFilesFree are not
                        // counted as new.
                        if (CForLaunchUp.m_UsedFilesFree.Count > 0)
                        {
                            foreach (TreeNode ChildNode in checked_nodesParentFile)
                            {
                                FolderIdGetSet nodeFolder = (FolderIdGetSet)ChildNode.Tag;
                                if (CForLaunchUp.m_UsedFilesFree.Contains(nodeFolder.RootID))
                                    m_nCount--;
                            }

                        }
                        // More than one new file is refused at once with an OK-only dialog, so no
                        // purchase page is opened here.
                        if (m_nCount > 1)
                        {
                            MessageBox.Show(this, "The free version lets you export/extract data from one file up to 500 MB in size.\nTo export/extract additional files or files larger than 500 MB, click the “Buy Premium” button on the toolbar to purchase a full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                        else if (m_nCount > 0 && CForLaunchUp.m_UsedFilesFree.Count > 0)
                        {
                            MessageBox.Show(this, "The free version lets you export/extract data from one file up to 500 MB in size.\nTo export/extract additional files or files larger than 500 MB, click the “Buy Premium” button on the toolbar to purchase a full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                        // Only the first checked node's Path is measured. With an empty list the
                        // index throws, and the catch returns false.
                        FileInfo fi = new FileInfo(((FolderIdGetSet)(checked_nodesParentFile[0].Tag)).Path);

                        // 500 * 1024 * 1024 is 524288000 bytes, which fits in int before it is
                        // widened to Int64.
                        Int64 m_nLimitsSize = 500 * 1024 * 1024;
                        if (fi.Length > m_nLimitsSize)
                        {
                            MessageBox.Show(this, "The free version lets you export/extract data from one file up to 500 MB in size.\nTo export/extract additional files or files larger than 500 MB, click the “Buy Premium” button on the toolbar to purchase a full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                        
                    }
                    else if (CForLaunchUp.m_Universal_Name.Equals("Obveza Free MBOX Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza MBOX Converter"))
                    {

                        if (CForLaunchUp.m_UsedFilesFree.Count > 0)
                        {
                            foreach (TreeNode ChildNode in checked_nodesParentFile)
                            {
                                FolderIdGetSet nodeFolder = (FolderIdGetSet)ChildNode.Tag;
                                if (CForLaunchUp.m_UsedFilesFree.Contains(nodeFolder.RootID))
                                    m_nCount--;
                            }

                        }

                        // For MBOX, more than one new file offers the purchase page, and both
                        // answers return true.
                        if (m_nCount > 1)
                        {
                            if (MessageBox.Show(this, "This export/extract exceeds the free version’s limit of one file up to 500 MB in size.\nWould you like to upgrade to Premium to continue?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                return true;
                            }
                            else
                                return true;
                        }
                        // The size of the first checked file on disk is compared against the long
                        // limit on the next line.
                        FileInfo fi = new FileInfo(((FolderIdGetSet)(checked_nodesParentFile[0].Tag)).Path);

                        Int64 m_nLimitsSize = 250L * 1024 * 1024 * 1024;
                        if (fi.Length > m_nLimitsSize)
                        {
                            MessageBox.Show(this, "Free version allows to export data from 1 file of size upto 500 MB. \nTo export complete data, purchase the full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }                        
                        Int64 m_nLimitsSizeFree = (250L * 1024 * 1024 * 1024);
                        // This fires only when nothing has been used yet and the request alone is
                        // larger than the whole free budget.
                        if (m_nLimitsSizeFree < iSize && CForLaunchUp.m_UsedSizeFree <= 0)
                        {
                            MessageBox.Show(this, "Free version allows to export item's of total size upto 250 MB. \nTo export complete data, purchase the full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                        // A request larger than the remaining free bytes shows the remaining
                        // quota. The file figure is 1 minus the number of used free files, so it
                        // reads 0 after one file has been used.
                        if (iSize > (m_nLimitsSizeFree - CForLaunchUp.m_UsedSizeFree))
                        {
                            Int64 m_nLimitsSizeInKB = (m_nLimitsSizeFree - CForLaunchUp.m_UsedSizeFree) / 1024;
                            Int64 m_nLimitsSizeInMB = m_nLimitsSizeInKB / 1024;
                            Int64 m_nLimitsSizeInGB = m_nLimitsSizeInMB / 1024;
                            if (MessageBox.Show(this, "Currently your license has limit for " + (1 - CForLaunchUp.m_UsedFilesFree.Count) + " files and [ " + m_nLimitsSizeInKB + " KB= " + m_nLimitsSizeInMB + " MB= " + m_nLimitsSizeInGB + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                return true;
                            }
                            else
                                return true;
                        }
                        else if (m_nCount > 0 && CForLaunchUp.m_UsedFilesFree.Count > 0)
                        {
                            // A new file after one has already been used is refused only when the
                            // free byte budget is already fully spent. Otherwise the method falls
                            // through to return false.
                            if (m_nLimitsSizeFree <= CForLaunchUp.m_UsedSizeFree)
                            {
                                if (MessageBox.Show(this, "Free License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                    return true;
                                }
                                else
                                    return true;
                            }
                        }
                        
                    }
                    else
                    {
                        // Free products that are not PST/OST or MBOX are limited only by the
                        // running byte total in m_UsedSizeFree.
                        Int64 m_nLimitsSizeFree = (250L * 1024 * 1024 * 1024);
                        // The first-use oversize case comes first, so the "limits exceeded" prompt
                        // below is reached only once some usage exists or the request fits.
                        if (m_nLimitsSizeFree < iSize && CForLaunchUp.m_UsedSizeFree <= 0)
                        {
                            MessageBox.Show(this, "Free version allows to export item's of total size upto 250 MB. \nTo export complete data, purchase the full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                        else if (m_nLimitsSizeFree <= CForLaunchUp.m_UsedSizeFree)
                        {
                            if (MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                return true;
                            }
                            else
                                return true;
                        }
                        // Example: m_UsedSizeFree equal to the budget minus 1048576 leaves 1024
                        // KB, 1 MB and 0 GB, which are shown when iSize is larger than that
                        // remainder.
                        if (iSize > (m_nLimitsSizeFree - CForLaunchUp.m_UsedSizeFree))
                        {

                            Int64 m_nLimitsSizeInKB = (m_nLimitsSizeFree - CForLaunchUp.m_UsedSizeFree) / 1024;
                            Int64 m_nLimitsSizeInMB = m_nLimitsSizeInKB / 1024;
                            Int64 m_nLimitsSizeInGB = m_nLimitsSizeInMB / 1024;
                            if (MessageBox.Show(this, "Currently your license has limit to process item's of total size:\n[ " + m_nLimitsSizeInKB + " KB= " + m_nLimitsSizeInMB + " MB= " + m_nLimitsSizeInGB + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://www.store.example/pst-converter/");
                                return true;
                            }
                            else
                                return true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a bad Tag cast or a missing file, returns false, the
                // same value as a passing check.
                return false;
            }
            // Reached only when no limit dialog returned true, meaning the request fits within the
            // limits that apply.
            return false;
        }
    }
}
