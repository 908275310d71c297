namespace RenbeRix
{
    partial class Kernel_Email_Converter
    {
        private void InitializeComponent()
        {
        }
    }
}
