using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class PreviewCustomRange : Form
    {
        public string ViewFolderCount { get; set; }

        public PreviewCustomRange()
        {
        }
    }
}
