/*
 * Sets up a borderless Windows Forms window whose fields hold an Aspose PST store, an OLM store
 * and a tri-state folder tree. The constructor first builds the controls and draws a thin black
 * frame. It then deletes a leftover Temp folder in the program folder and creates a new
 * time-stamped working folder there. Two log file paths are derived inside that folder. The tree
 * view is initialised, the buttons and grid are styled, and one menu item's visibility is set from
 * launch flags kept in CForLaunchUp.
 */
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Olm;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        List<FolderIdGetSet> m_FGetSet = new List<FolderIdGetSet>();

        public const string strRKey = "REC0C5A-974A-4F4S-973H-PSTPRODBA90FDEVK0102";
        public const string strRKey1 = "RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102";
        public const string strRKeyFree = "RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F";
        /// <summary>
        /// Both the initial and maximum count are one, so at most one thread can hold it at a time.
        /// </summary>
        private Semaphore smp = new Semaphore(1, 1);
        /// <summary>
        /// Windows message that asks which part of the window lies under the cursor; HTBOTTOMRIGHT
        /// is the hit-test answer for the lower-right sizing corner.
        /// </summary>
        const int WM_NCHITTEST = 0x0084;
        const int HTBOTTOMRIGHT = 17;
        bool m_mouseDown;
        System.Drawing.Point m_lastLocation;
        PersonalStorage m_PS;
        private OlmStorage m_OLM;
        private int m_ViewInitial, m_ViewLast;
        public static object m_allbases, m_Treebases;
        private bool m_instanceBool;
        /// <summary>
        /// Imported from User32 to bring the window with the given handle to the foreground.
        /// </summary>
        [DllImport("User32.dll", SetLastError = true)]
        private static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        private TriStateTreeView treeView1;
        private bool isInternalNavigation;
        private System.ComponentModel.IContainer components;
        private Panel panelMain;
        private Panel panelHeader;
        private Button buttonCross;
        private Button buttonMaximize;
        private Button buttonMinimize;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem addFileToolStripMenuItemAddFile;
        private ToolStripMenuItem sToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemAttachment;
        private ToolStripMenuItem emailAddressesToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemExport;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem7;
        private PictureBox pictureBoxLogo;
        private Panel panelMainBottom;
        private Panel panelMainBody;
        private SplitContainer splitContainer1;
        private Panel panelFirstLeft;
        private Panel panelTreeview;
        private Panel panelTLeft;
        private Button buttonSelectAll;
        private Button buttonRemoveAll;
        private Panel panel1left;
        private Panel panelFirstRight;
        private SplitContainer splitContainer2;
        private Panel panelSecondLeft;
        public Button buttonSettingView;
        private DataGridView dataGridView1;
        private Label labelViewedFolder;
        private Label labelCountShow;
        private Button buttonBack;
        private Button buttonForward;
        private Panel panelSecondRight;
        private WebBrowser wB;
        private Panel panelBottomButton;
        private Label label2A;
        private Label label1A;
        private Button buttonAttachment;
        private Button buttonEmail;
        private Button buttonExport;
        private ContextMenuStrip contextMenuStripSeparateItems;
        private ToolStripMenuItem extractAttachmentsToolStripMenuItem;
        private ToolStripMenuItem extractEmailAddressesToolStripMenuItem;
        private ToolStripMenuItem ExporttoolStripMenuItem;
        private ImageList imageList1;
        private ContextMenuStrip cmsRemove;
        private ToolStripMenuItem cmsRemove1;
        private ToolTip toolTip1;
        private ImageList imageList2;
        private Label label1;
        private Button buttonCustomRange;
        private Panel panelViewMain;
        private PictureBox pictureBoxview1;
        private Label labelview1;
        private Label labelview2;
        private Label labelview3;
        private Label labelSubHeadingA;
        private Label labelHeadingAc;
        private Label labelHeadingAb;
        private Label labelHeadingAa;
        private ToolStripMenuItem toolStripRegister;
        private ToolStripMenuItem toolStripLDetail;
        private ImageList imageList3;
        private PictureBox pictureBox1;

        public Kernel_Email_Converter()
        {
            InitializeComponent();

            // A one-pixel padding over a black back colour leaves a thin black frame showing
            // around the child controls.
            this.Padding = new Padding(1);
            this.BackColor = System.Drawing.Color.Black;

            try
            {
                // Resolved against the program folder, the same folder the dated folder goes in.
                string sOldTemp = Path.Combine(AppContext.BaseDirectory, "Temp");
                // Removes the plain Temp folder and all its contents; any failure, such as a file
                // still in use, is ignored so that startup continues.
                if (System.IO.Directory.Exists(sOldTemp))
                {
                    System.IO.Directory.Delete(sOldTemp, true);
                }
            }
            catch (Exception)
            {
            }

            // Retieve the current date and time.
            string sCurDtTime = DateTime.Now.ToString("dd-MM-yyyy_hh-mm-ss");

            // Creat new folder name which Combine Temp and Date-Time
            string sTemp = "Temp_" + sCurDtTime;

            // The folder name uses day-month-year and a 12-hour clock with no AM/PM marker, in the
            // form Temp_dd-MM-yyyy_hh-mm-ss.
            sTemp = Path.Combine(AppContext.BaseDirectory, sTemp);

            m_TempDirectory = sTemp;
            try
            {
                // Creation errors are swallowed, so later writes into m_TempDirectory fail if the
                // folder could not be made.
                if (!Directory.Exists(m_TempDirectory))
                {
                    Directory.CreateDirectory(m_TempDirectory);
                }
            }
            catch (Exception)
            {
            }

            try
            {
                // m_logFilePath holds only the bare folder at first. The Outlook log path must be
                // built before m_logFilePath is overwritten with its own file name, because both
                // start from that folder. Their stamps are month-first and carry an AM/PM marker,
                // unlike the folder name.
                m_logFilePath = m_TempDirectory;
                m_logFilePathOutlook = m_logFilePath + "\\Outlook_Log-" + DateTime.Now.ToString("MM-dd-yyyy_hh-mm-ss_tt") + ".txt";
                m_logFilePath = m_logFilePath + "\\Log-" + DateTime.Now.ToString("MM-dd-yyyy_hh-mm-ss_tt") + ".txt";
                // This call shares one try block with all the styling below, so an exception here
                // silently skips the rest of the setup.
                funToInitiateTreeview();

                // Making the checked, pressed and hover colours transparent keeps the flat buttons
                // from changing shade in any of those states.
                buttonAttachment.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
                buttonAttachment.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
                buttonAttachment.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;

                buttonEmail.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
                buttonEmail.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
                buttonEmail.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;

                buttonExport.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
                buttonExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
                buttonExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
                
                // A white header selection colour stops header cells from highlighting. Selected
                // rows get a pale lavender, RGB 237, 237, 255.
                dataGridView1.ColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                dataGridView1.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(237, 237, 255);

                dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                // While this is true, WinForms draws headers with the system theme and ignores the
                // header styles set above.
                dataGridView1.EnableHeadersVisualStyles = false;

                ClassForValueStore.M_FilterStatus = "New";
                // The menu item is shown when either the free or the expired flag is true, and
                // hidden only when both are false.
                if (CForLaunchUp.m_bFreeVersion == true || CForLaunchUp.m_bExpiredVersion == true)
                {
                    if (CForLaunchUp.m_bExpiredVersion == true)
                    {
                        toolStripMenuItem7.Visible = true;
                    }
                    else
                    {
                        toolStripMenuItem7.Visible = true;
                    }
                }
                else
                {
                    toolStripMenuItem7.Visible = false;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
