using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class WaitForm : Form
    {
        public WaitForm(int mode)
        {
        }
    }
}
