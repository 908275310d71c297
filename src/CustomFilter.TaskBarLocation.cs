using Aspose.Email.Mapi;
using System.Windows.Forms;

namespace RenbeRix
{
    /// <summary>
    /// This is an infrastructure class used for generating the custom requested 
    /// condition filtered mail Messages.
    /// </summary>
    public partial class CustomFilter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Names the screen edge the taskbar sits on: top, bottom, left or right.
        /// </summary>
        private enum TaskBarLocation { TOP, BOTTOM, LEFT, RIGHT };
    }
}
