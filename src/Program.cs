using System;
using System.Windows.Forms;

namespace RenbeRix
{
    internal static class Program
    {
        /// <summary>The main entry point: reads the launch state, then runs the main window.</summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            CForLaunchUp.funToReadLaunchState();
            Application.Run(new Kernel_Email_Converter());
        }
    }
}
