// TEMPORARY: placeholders that let the program build while the real members are written.
// Each helper removes its part from this file when the real member lands in its proper place.
using System;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation
    {
        // issue 8 (export)
        public void FunToSaveAttachmentAsPDF(object item, string strPathAttchment, int type) { }
        public int FileSize(long length) { return 0; }
        public void ExportEMLXSearchToPST(TreeNode node) { }
        public void ExportMSGSearchToPST(TreeNode node) { }
    }
}
