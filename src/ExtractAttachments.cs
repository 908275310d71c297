/*
 * Collects attachment-extraction options in a dialog and hands them to MigrationLevel through
 * public static fields rather than parameters, then shows MigrationLevel modally. Browse fills the
 * read-only destination box, and the filter checkbox switches the include/exclude radios and
 * extension box on or off. Extract checks the destination, copies each option into the statics,
 * sets Kernel_Email_Converter.m_MainPath, and only then opens the worker dialog, so the statics
 * must be set before ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class ExtractAttachments : Form
    {
        /// <summary>
        /// These statics outlive the form, and each Extract click overwrites all of them.
        /// </summary>
        public static bool m_BoolFolderOpen = false;
        public static bool m_BoolEmptyFolder = false;
        public static bool m_BoolExclude = false;
        public static bool m_BoolInclude = false;
        public static bool m_BoolFilter = false;
        /// <summary>
        /// Extensions with their leading dot, as GetExtension gives them (".pdf").
        /// </summary>
        public static List<string> m_ExtFilter = new List<string>();

        public ExtractAttachments()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses OpenFileDialog as a folder picker, as the address dialogs do.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog o = new OpenFileDialog())
                {
                    // With name and existence checks off and the placeholder name "Folder", the
                    // user can confirm a folder without picking a file.
                    o.ValidateNames = false;
                    o.CheckFileExists = false;
                    o.CheckPathExists = true;
                    o.FileName = "Folder";
                    o.Title = "Select a Folder";
                    if (o.ShowDialog() == DialogResult.OK)
                    {
                        // Drops the placeholder, so C:\Out\Folder becomes C:\Out.
                        string folder = Path.GetDirectoryName(o.FileName);
                        toolTip1.SetToolTip(textBoxDestination, folder);
                        textBoxDestination.Text = folder;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void checkBoxFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The radios and extension list matter only while filtering, so they follow the
            // checkbox.
            radioButtonInclude.Enabled = checkBoxFilter.Checked;
            radioButtonExclude.Enabled = checkBoxFilter.Checked;
            textBoxExtension.Enabled = checkBoxFilter.Checked;
        }

        /// <summary>
        /// Hands the options to MigrationLevel through the shared statics, then runs it modally
        /// into a fresh Extract_ folder under the destination. The worker is the one
        /// Kernel_Email_Converter.m_Choosed names.
        /// </summary>
        private void buttonExtract_Click(object sender, EventArgs e)
        {
            // The box is read-only, so only Browse can fill it; an empty or since-deleted folder
            // stops the run here.
            if (textBoxDestination.Text.Equals("") || !Directory.Exists(textBoxDestination.Text))
            {
                MessageBox.Show(this, "Please choose a destination path to save the data.", CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            m_BoolFolderOpen = checkBoxOpenFolder.Checked;
            m_BoolEmptyFolder = checkBoxSkipFolder.Checked;
            m_BoolFilter = checkBoxFilter.Checked;
            m_BoolInclude = radioButtonInclude.Checked;
            m_BoolExclude = radioButtonExclude.Checked;
            // Cleared first so extensions from an earlier click do not pile up.
            m_ExtFilter.Clear();
            // For example, "pdf; .docx txt" becomes .pdf, .docx and .txt, with case kept as typed;
            // empty text leaves the list empty.
            foreach (string strExt in textBoxExtension.Text.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                m_ExtFilter.Add(strExt.StartsWith(".") ? strExt : "." + strExt);
            }
            MigrationLevel.m_boolWithoutExtension = checkBoxWithoutExtension.Checked;
            MigrationLevel.m_BoolLogReport = checkBoxGetLog.Checked;
            MigrationLevel.m_bool = false;

            // The timestamp gives each run its own Extract_ subfolder name.
            string strDate = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");
            Kernel_Email_Converter.m_MainPath = textBoxDestination.Text + "\\" + "Extract_" + strDate;
            MigrationLevel objMigrationLevel = new MigrationLevel();
            objMigrationLevel.ShowDialog();
        }
    }
}
