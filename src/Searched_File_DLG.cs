using System.Collections.Generic;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Searched_File_DLG : Form
    {
        public static string m_strChoosedPath = "";
        public static string m_strSearchPattern = "";

        public Searched_File_DLG()
        {
        }
    }
}
