/*
 * Checks license quotas before an export and handles the converter form's grid events. The license
 * check chooses its rules from the paid or free state and the product name held in CForLaunchUp,
 * then from the current view type. It counts either files, using root IDs or folders already
 * recorded as used, or bytes, summed over the files behind the selected grid rows. A cell click
 * runs Celldualclick on a worker thread behind a modal wait form, with m_instanceBool keeping a
 * second click from starting another run. The other handlers show a context menu, decorate column
 * headers and add a source.
 */
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Returns true whenever it has shown a limit dialog, whichever button the user pressed,
        /// and false when no limit applies or when any exception is thrown. The paid branch checks
        /// against m_UsedFiles, m_nTotalFile, m_nTotalSize and m_UsedSize; the free branch checks
        /// against m_UsedFilesFree and m_UsedSizeFree.
        /// </summary>
        public bool funToVerifyLicenseConsumptionSelected()
        {
            try
            {
                // The paid rules apply only when the build is neither free nor expired; an expired
                // paid license falls through to the free rules in the else branch.
                if (!CForLaunchUp.m_bFreeVersion && CForLaunchUp.m_bExpiredVersion == false)
                {
                    // Runs before any CForLaunchUp counter below is read.
                    funToUpdateLicenseValues();
                    // The OST/PST product names share file-count rules. The MBOX names get their
                    // own branch, and any other product name uses the size-only rules further
                    // down.
                    if (CForLaunchUp.m_Universal_Name.Equals("Obveza Free OST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza OST Converter") ||
                        CForLaunchUp.m_Universal_Name.Equals("Obveza Free PST Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza PST Converter"))
                    {
                        if (m_ViewType.Equals("OST/PST"))
                        {
                            // A source whose root ID or folder is already recorded as used passes
                            // without consuming another file slot.
                            if (!CForLaunchUp.m_UsedFiles.Contains(m_ViewRootID)
                               && !CForLaunchUp.m_UsedFiles.Contains(m_ViewFolder))
                            {
                                // Remaining file slots. For example, with m_nTotalFile 3 and three
                                // used entries, n is 0 and the dialog is shown.
                                int n = (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count);
                                if (n <= 0)
                                {
                                    // Both answers return true, so choosing No still blocks the
                                    // action; Yes only opens the store page first.
                                    DialogResult dialogResult = MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                    if (dialogResult == DialogResult.Yes)
                                    {
                                        Program.funToOpenInShell("https://store.example/pst-converter/");
                                        return true;
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    else if (CForLaunchUp.m_Universal_Name.Equals("Obveza Free MBOX Converter") || CForLaunchUp.m_Universal_Name.Equals("Obveza MBOX Converter"))
                    {
                        // Only a whole MBOX file is counted by file slots, keyed by m_ViewRootID
                        // alone.
                        if (m_ViewType.Equals("MBOX File"))
                        {
                            if (!CForLaunchUp.m_UsedFiles.Contains(m_ViewRootID))
                            {
                                int n = (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count);
                                if (n <= 0)
                                {
                                    DialogResult dialogResult = MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                    if (dialogResult == DialogResult.Yes)
                                    {
                                        Program.funToOpenInShell("https://store.example/pst-converter/");
                                        return true;
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        else 
                        {
                            // For any other MBOX view the quota is in bytes. Each selected row's
                            // Tag holds a file path, and that file's length on disk is added to n.
                            int n = 0;
                            foreach (DataGridViewRow m_datagridview in dataGridView1.SelectedRows)
                            {
                                System.IO.FileInfo info = new FileInfo((string)m_datagridview.Tag);
                                n += (int)info.Length;
                            }
                            // Scales m_nTotalSize by 1024 three times, so it is read as gigabytes
                            // and converted to bytes; 1 becomes 1,073,741,824.
                            long m_totalsize = (CForLaunchUp.m_nTotalSize * 1024 * 1024) * 1024;
                            // Blocks when the selection is larger than the bytes still unused.
                            if ((m_totalsize - CForLaunchUp.m_UsedSize) < n)
                            {
                                // Integer division gives the remainder in whole KB, MB and GB. For
                                // example, 1,610,612,736 bytes left shows 1,572,864 KB, 1536 MB
                                // and 1 GB.
                                long k = (m_totalsize - CForLaunchUp.m_UsedSize) / 1024;
                                long m = k / 1024;
                                long h = m / 1024;
                                DialogResult dialogResult = MessageBox.Show(this, "Currently your license has limit for " + (CForLaunchUp.m_nTotalFile - CForLaunchUp.m_UsedFiles.Count).ToString() + " files and [ " + k.ToString() + " KB= " + m.ToString() + " MB= " + h.ToString() + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    Program.funToOpenInShell("https://store.example/pst-converter/");
                                    return true;
                                }
                                else
                                {
                                    return true;
                                }
                            }else if((m_totalsize - CForLaunchUp.m_UsedSize) == 0)
                            {
                                // Reached only when n is not larger than the remaining bytes, so a
                                // fully used quota is reported here when the selection totals zero
                                // bytes.
                                DialogResult dialogResult = MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    Program.funToOpenInShell("https://store.example/pst-converter/");
                                    return true;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Products outside the OST/PST and MBOX groups are limited by the byte
                        // total of the selected rows only, using the same arithmetic as the MBOX
                        // branch.
                        int n = 0;
                        foreach (DataGridViewRow m_datagridview in dataGridView1.SelectedRows)
                        {
                            System.IO.FileInfo info = new FileInfo((string)m_datagridview.Tag);
                            n += (int)info.Length;
                        }
                        long m_totalsize = (CForLaunchUp.m_nTotalSize * 1024 * 1024) * 1024;
                        if ((m_totalsize - CForLaunchUp.m_UsedSize) < n)
                        {
                            long k = (m_totalsize - CForLaunchUp.m_UsedSize) / 1024;
                            long m = k / 1024;
                            long h = m / 1024;
                            DialogResult dialogResult = MessageBox.Show(this , "Currently your license has limit to process item's of total size:\n[ " + k.ToString() + " KB= " + m.ToString() + " MB= " + h.ToString() + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                            if (dialogResult == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://store.example/pst-converter/");
                                return true;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else if ((m_totalsize - CForLaunchUp.m_UsedSize) == 0)
                        {
                            DialogResult dialogResult = MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                            if (dialogResult == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://store.example/pst-converter/");
                                return true;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // Free or expired builds. The file list and byte counter used here are
                    // separate from the paid ones.
                    funToUpdateLicenseValuesFree();

                    if (CForLaunchUp.m_Universal_Name.Equals("Obveza Free PST Converter") 
                        || CForLaunchUp.m_Universal_Name.Equals("Obveza PST Converter")
                        || CForLaunchUp.m_Universal_Name.Equals("Obveza Free OST Converter")
                        || CForLaunchUp.m_Universal_Name.Equals("Obveza OST Converter"))
                    {
                        if (m_ViewType.Equals("OST/PST"))
                        {
                            if (!CForLaunchUp.m_UsedFilesFree.Contains(m_ViewRootID)
                                && !CForLaunchUp.m_UsedFilesFree.Contains(m_ViewFolder))
                            {
                                // Only one distinct source file is allowed. Once any file is
                                // recorded, a new one that matches neither the root ID nor the
                                // folder is refused.
                                if (CForLaunchUp.m_UsedFilesFree.Count > 0)
                                {
                                    DialogResult dialogResult = MessageBox.Show(this, 
                                        "This export/extract exceeds the free version’s limit of one file up to 500 MB in size.\n" +
                                        "Would you like to upgrade to Premium to continue?", 
                                        CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                    if (dialogResult == DialogResult.Yes)
                                    {
                                        Program.funToOpenInShell("https://store.example/pst-converter/");
                                        return true;
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                        // The size check sits outside the view-type test, so it runs for every
                        // view under these product names. If m_ViewFile does not exist, Length
                        // throws and the method returns false.
                        FileInfo m_fileinfo = new FileInfo(m_ViewFile);

                        // 51200 * 1024 * 10 = 524,288,000 bytes, which is 500 MB in binary units
                        // and matches the message text.
                        int m_freelimitSize = 51200 * 1024 * 10;
                        if (m_fileinfo.Length > m_freelimitSize)
                        {
                            DialogResult dialogResult = MessageBox.Show(this,
                                        "This export/extract exceeds the free version’s limit of one file up to 500 MB in size.\n" +
                                        "Would you like to upgrade to Premium to continue?",
                                        CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                            if (dialogResult == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://store.example/pst-converter/");
                                return true;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                    else if (CForLaunchUp.m_Universal_Name.Equals("Obveza Free MBOX Converter")
                        || CForLaunchUp.m_Universal_Name.Equals("Obveza MBOX Converter"))
                    {
                        if (m_ViewType.Equals("MBOX File"))
                        {
                            if (!CForLaunchUp.m_UsedFilesFree.Contains(m_ViewRootID))
                            {
                                // Free builds allow one MBOX file, so any recorded file that
                                // differs from this root ID leaves n at 0 or below.
                                int n = (1 - CForLaunchUp.m_UsedFilesFree.Count);
                                if (n <= 0)
                                {
                                    DialogResult dialogResult = MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                    if (dialogResult == DialogResult.Yes)
                                    {
                                        Program.funToOpenInShell("https://store.example/pst-converter/");
                                        return true;
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                            }
                            FileInfo m_fileinfo = new FileInfo(m_ViewFile);

                            // The limit is a byte count compared directly with the file length.
                            // This dialog has only an OK button.
                            long freelimitsize = 268435456000;
                            if (m_fileinfo.Length > freelimitsize)
                            {
                                MessageBox.Show(this, 
                                    "Free version allows to export data from 1 file of size upto 250 MB and eml's of" +
                                    "\ntotal size upto 250 MB." +
                                    "To export complete data, purchase the full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return true;
                            }
                        }
                        else
                        {
                            // Selected items are summed the same way as in the paid branch and
                            // compared with the literal limit k.
                            int n = 0;
                            foreach (DataGridViewRow m_datagridview in dataGridView1.SelectedRows)
                            {
                                System.IO.FileInfo info = new FileInfo((string)m_datagridview.Tag);
                                n += (int)info.Length;
                            }
                            long k = 268435456000;
                            // The OK-only message appears only while nothing has yet been counted
                            // against the free byte quota; once some usage exists, the
                            // remaining-bytes check below handles it.
                            if(k < n && CForLaunchUp.m_UsedSizeFree <= 0)
                            {

                                MessageBox.Show(this, 
                                    "Free version allows to export item's of total size upto 250 MB. " +
                                    "\nTo export complete data, purchase the full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return true;
                            }
                            // Example: with k 1000, 900 bytes already used and a 200-byte
                            // selection, 200 > 100, so the dialog shows the remaining 100 bytes as
                            // 0 KB, 0 MB and 0 GB after integer division.
                            if (n > k - CForLaunchUp.m_UsedSizeFree)
                            {
                                long dt1 = (k - CForLaunchUp.m_UsedSizeFree) / 1024;
                                long dt2 = dt1 / 1024;
                                long dt3 = dt2 / 1024;

                                // The file count shown is 1 minus the files already used, so it
                                // reads 0 after the one free file is taken.
                                DialogResult dialogResult = MessageBox.Show(this, "Currently your license has limit for " + (1 - CForLaunchUp.m_UsedFilesFree.Count).ToString() + " files and [ " + dt1.ToString() + " KB= " + dt2.ToString() + " MB= " + dt3.ToString() + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    Program.funToOpenInShell("https://store.example/pst-converter/");
                                    return true;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Size-only rules for other products in free mode. Three checks run in
                        // order: a first oversized selection, an exhausted quota, then a selection
                        // larger than what remains.
                        int n = 0;
                        foreach (DataGridViewRow m_datagridview in dataGridView1.SelectedRows)
                        {
                            System.IO.FileInfo info = new FileInfo((string)m_datagridview.Tag);
                            n += (int)info.Length;
                        }
                        long k = 268435456000;
                        if (k < n && CForLaunchUp.m_UsedSizeFree <= 0)
                        {

                            MessageBox.Show(this,
                                "Free version allows to export item's of total size upto 250 MB. " +
                                "\nTo export complete data, purchase the full license.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                        // Once recorded usage reaches k, the upgrade prompt is shown whatever the
                        // selection size, even for an empty selection.
                        if (k <= CForLaunchUp.m_UsedSizeFree)
                        {
                            DialogResult dialogResult = MessageBox.Show(this, "License limits exceeded. Please upgrade the license.\nDo you want to upgrade?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                            if (dialogResult == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://store.example/pst-converter/");
                                return true;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        if (n > k - CForLaunchUp.m_UsedSizeFree)
                        {
                            long dt1 = (k - CForLaunchUp.m_UsedSizeFree) / 1024;
                            long dt2 = dt1 / 1024;
                            long dt3 = dt2 / 1024;

                            DialogResult dialogResult = MessageBox.Show(this, "Currently your license has limit to process item's of total size:\n[ " + dt1.ToString() + " KB= " + dt2.ToString() + " MB= " + dt3.ToString() + " GB ].\nNeed to buy the license for additional files.\nDo you want to buy?", CForLaunchUp.m_Universal_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                            if (dialogResult == DialogResult.Yes)
                            {
                                Program.funToOpenInShell("https://store.example/pst-converter/");
                                return true;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception Message)
            {
            }
            // Reached when no check blocked the action, or after an exception inside the try was
            // swallowed.
            return false;
        }

        /// <summary>
        /// Clicks on the header row (RowIndex -1) and Ctrl-clicks, which extend a multi-row
        /// selection, return without loading anything.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The click arguments are kept in m_allbases before any guard, so later code can
                // read the last clicked cell even when this click is ignored.
                m_allbases = e;
                // m_instanceBool is true while a worker from an earlier click is running, so
                // clicks during that time do nothing.
                if (m_instanceBool == false)
                {
                    if (e.RowIndex > -1)
                    {
                        if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                        {
                            return;
                        }
                    }
                    else
                        return;
                    // The wait form is created on the UI thread, and the worker closes it through
                    // Invoke, because a form may only be touched on the thread that owns it.
                    WaitForm progressDialog = new WaitForm(5);
                    // Celldualclick runs on this background thread so the UI thread can stay
                    // inside ShowDialog and keep the wait form painted.
                    System.Threading.Thread m_forCreate_OSTPSTToPSTInForm = new System.Threading.Thread(() =>
                    {
                        try
                        {
                            m_instanceBool = true;
                            Celldualclick();
                            progressDialog.Invoke(new Action(() =>
                            {
                                progressDialog.Close();
                            }));
                            // Cleared only after the dialog close has been queued, so another
                            // click can start a run only once this one has finished.
                            m_instanceBool = false;
                        }
                        catch (Exception Message)
                        {
                        }
                    });
                    m_forCreate_OSTPSTToPSTInForm.Start();
                    // Blocks this handler modally until the worker's Invoke closes the form.
                    progressDialog.ShowDialog();
                }
            }
            catch (Exception Message)
            {
            }
        }

        /// <summary>
        /// Acts only on right-clicks over a row that is already selected, so the menu applies to
        /// the current selection rather than changing it.
        /// </summary>
        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex > -1)
                {
                    if (dataGridView1.Rows[e.RowIndex].Selected)
                    {
                        if (e.Button == MouseButtons.Right)
                        {
                            // The menu is attached to the row but shown manually at the cursor,
                            // and it is not shown at all in the MBOX Folder view.
                            dataGridView1.Rows[e.RowIndex].ContextMenuStrip = this.contextMenuStripSeparateItems;
                            if (m_ViewType != "MBOX Folder")
                            {
                                this.contextMenuStripSeparateItems.Show(Control.MousePosition.X, Control.MousePosition.Y);
                            }
                        }
                    }
                }
            }
            catch (Exception Message)
            {
                try
                {
                    // Writes a timestamped message and stack trace to the log, then shows the
                    // message. The inner try keeps a failure in either step from leaving the
                    // handler.
                    WriteLog(DateTime.Now.ToString() + "___" + Message.Message + "\n" + Message.StackTrace + "\n______________________________________\n\n\n");
                    MessageBox.Show(this, Message.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Draws an icon into the column headers of columns 0 and 1, using images 10 and 9
        /// respectively; all other cells keep default painting.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1 && e.ColumnIndex == 1)
                {
                    // Setting Handled stops the grid's own painting, so the background and header
                    // text are painted here before the icon goes on top.
                    e.Handled = true;
                    e.PaintBackground(e.ClipBounds, true);
                    e.PaintContent(e.ClipBounds);

                    Image icon = imageList1.Images[9];
                    // The icon is right-aligned with a 5-pixel margin and centred vertically. For
                    // example, with a cell Right of 200, Y of 0, Height of 24 and a 16x16 icon, it
                    // is drawn at x 179 and y 4.
                    int x = e.CellBounds.Right - icon.Width - 5;
                    int y = e.CellBounds.Y + (e.CellBounds.Height - icon.Height) / 2;

                    e.Graphics.DrawImage(icon, x, y, icon.Width, icon.Height);
                }else if (e.RowIndex == -1 && e.ColumnIndex == 0)
                {
                    e.Handled = true;
                    e.PaintBackground(e.ClipBounds, true);
                    e.PaintContent(e.ClipBounds);

                    Image icon = imageList1.Images[10];
                    int x = e.CellBounds.Right - icon.Width - 5;
                    int y = e.CellBounds.Y + (e.CellBounds.Height - icon.Height) / 2;

                    e.Graphics.DrawImage(icon, x, y, icon.Width, icon.Height);
                }
            }
            catch(Exception Message)
            {

            }
        }

        /// <summary>
        /// The Add File menu item reuses funToAddSource, the same routine that adds a source from
        /// elsewhere in the form.
        /// </summary>
        private void addFileToolStripMenuItemAddFile_Click(object sender, EventArgs e)
        {
            funToAddSource();
        }
    }
}
