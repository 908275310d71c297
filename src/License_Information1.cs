using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class License_Information1 : Form
    {
        public License_Information1()
        {
        }
    }
}
