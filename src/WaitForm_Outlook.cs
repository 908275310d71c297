using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class WaitForm_Outlook : Form
    {
        public static bool m_stop = false;

        public WaitForm_Outlook(int mode)
        {
        }
    }
}
