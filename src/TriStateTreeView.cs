using System.Windows.Forms;

namespace RenbeRix
{
    public class TriStateTreeView : TreeView
    {
        public enum TriStateStyles
        {
            Standard = 0,
            Installer
        }

        public TriStateStyles TriStateStyleProperty { get; set; }
    }
}
