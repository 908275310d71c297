/*
 * Fills a checked list from a recursive search when constructed, so both static fields must be set
 * before the dialog is created. Add copies the ticked paths, in list order, into
 * AddFileDialogMain's statics, then closes. Cancel closes without writing anything there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// Lists the files under m_strChoosedPath that match m_strSearchPattern ("*.pst" or "*.ost");
    /// the ticked ones become AddFileDialogMain's chosen source files.
    /// </summary>
    public partial class Searched_File_DLG : Form
    {
        public static string m_strChoosedPath = "";
        public static string m_strSearchPattern = "";

        public Searched_File_DLG()
        {
            InitializeComponent();
            try
            {
                labelInfo.Text = "Tick the " + m_strSearchPattern + " files to add from " + m_strChoosedPath + ":";
                // AllDirectories also searches every subfolder. A bad path or an unreadable folder
                // throws before any item is added, so the error is shown and the list stays empty.
                foreach (string strFile in Directory.GetFiles(m_strChoosedPath, m_strSearchPattern, SearchOption.AllDirectories))
                {
                    checkedListBoxFiles.Items.Add(strFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (checkedListBoxFiles.CheckedItems.Count == 0)
            {
                MessageBox.Show(this, "Select at least one file to add.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            List<string> lstFilePath = new List<string>();
            foreach (object item in checkedListBoxFiles.CheckedItems)
            {
                lstFilePath.Add((string)item);
            }
            // These are written only when at least one file is ticked, so a cancelled dialog
            // leaves m_choosedFile as it was.
            AddFileDialogMain.m_StrChoosedSourceFiles = lstFilePath;
            // Any pattern other than exactly "*.ost" is recorded as PST.
            AddFileDialogMain.m_StrChoosedSourceType = m_strSearchPattern == "*.ost" ? "OST" : "PST";
            AddFileDialogMain.m_choosedFile = true;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
