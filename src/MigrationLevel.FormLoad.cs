using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        /// <summary>
        /// Opens the usage keys the licence checks read, then starts the worker that
        /// Kernel_Email_Converter.m_Choosed names on a thread-pool task. The workers update the
        /// window through Invoke, so the window stays responsive.
        /// </summary>
        private void MigrationLevel_Load(object sender, EventArgs e)
        {
            try
            {
                // Free and expired runs read a different key name from licensed runs.
                if (CForLaunchUp.m_bExpiredVersion || CForLaunchUp.m_bFreeVersion)
                {
                    m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\" + strRKeyFree, true);
                    if (m_LMkey == null)
                    {
                        m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\" + strRKeyFree, true);
                    }
                }
                else
                {
                    m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\" + strRKey, true);
                    if (m_LMkey == null)
                    {
                        m_LMkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\" + strRKey, true);
                    }
                    m_CUkey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\" + strRKey1, true);
                }
            }
            catch (Exception)
            {
            }

            Task.Run(() =>
            {
                if (Kernel_Email_Converter.m_Choosed == "Email")
                {
                    ExtractEmails();
                }
                else if (Kernel_Email_Converter.m_Choosed == "Attachment")
                {
                    Extract2();
                }
                else if (Kernel_Email_Converter.m_Choosed == "Email_Selected")
                {
                    ExtractEmailSelected();
                }
                else if (Kernel_Email_Converter.m_Choosed == "Attachment_Selected")
                {
                    ExtractAttachmentSelected();
                }
            });
        }

        /// <summary>
        /// The "outlook" format of the per-folder save is written by the address dialog that
        /// opened this window, on that dialog's thread.
        /// </summary>
        public void save_email_addressescsv(string strfull)
        {
            ExtractEmailAddresses objEmail = Application.OpenForms.OfType<ExtractEmailAddresses>().First();
            objEmail.Invoke(new Action(() => objEmail.save_email_addressescsv(strfull)));
        }
    }
}
