// TEMPORARY: placeholders that let the program build while the real members are written.
// Each helper removes its part from this file when the real member lands in its proper place.
using System;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter
    {
        // issue 7 (main-window jobs)
        public void funToAddSource() { }
        public void CustomItems() { }
        private void buttonSelectAll_Click(object sender, EventArgs e) { }
        private void buttonRemoveAll_Click(object sender, EventArgs e) { }
        private void buttonBack_Click(object sender, EventArgs e) { }
        private void buttonForward_Click(object sender, EventArgs e) { }
    }

    public partial class MigrationLevel
    {
        // issue 9 (extract)
        private void MigrationLevel_Load(object sender, EventArgs e) { }
        public byte[] funToIV() { return Export_Operation.funToIV(); }
        public byte[] funToAESKEY() { return Export_Operation.funToAESKEY(); }
        public void save_email_addressescsv(string path) { }
    }
}
