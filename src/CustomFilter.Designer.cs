namespace RenbeRix
{
    partial class CustomFilter
    {
        private void InitializeComponent()
        {
        }
    }
}
