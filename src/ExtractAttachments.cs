using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class ExtractAttachments : Form
    {
        public static bool m_BoolFolderOpen = false;
        public static bool m_BoolEmptyFolder = false;
        public static bool m_BoolExclude = false;
        public static bool m_BoolInclude = false;
        public static bool m_BoolFilter = false;
        public static List<string> m_ExtFilter = new List<string>();

        public ExtractAttachments()
        {
        }
    }
}
