using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class AttachmentExtractSelected : Form
    {
        public static bool m_BoolFolderOpen = false;

        public AttachmentExtractSelected()
        {
        }
    }
}
