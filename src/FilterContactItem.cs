using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class FilterContactItem : Form
    {
        public FilterContactItem()
        {
        }
    }
}
