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
            Application.Idle += funToEnableWindowsAfterModal;
            Application.Run(new Kernel_Email_Converter());
        }

        /// <summary>
        /// Under Mono a modal dialog that ends with Dispose leaves the windows below it disabled: once
        /// idle, every window with no modal dialog above it is enabled again.
        /// </summary>
        private static void funToEnableWindowsAfterModal(object sender, EventArgs e)
        {
            bool modalAbove = false;
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (!modalAbove && !form.Enabled)
                    form.Enabled = true;
                modalAbove |= form.Modal;
            }
        }

        /// <summary>
        /// FormClosed handler of the dialogs: releases the owner, and that of the message windows the
        /// dialog owns, as under Mono a form finalized later would otherwise lay out its owner from the
        /// finalizer thread.
        /// </summary>
        internal static void funToReleaseOwner(object sender, FormClosedEventArgs e)
        {
            foreach (Form owned in ((Form)sender).OwnedForms)
                owned.Owner = null;
            ((Form)sender).Owner = null;
        }

        /// <summary>
        /// Opens a folder, file or link: through the shell on Windows; on Unix, where Mono's shell
        /// execute does not reach it, through xdg-open, with the backslashes of paths turned into '/'.
        /// </summary>
        internal static void funToOpenInShell(string target)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                System.Diagnostics.Process.Start(target);
            else
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + target.Replace('\\', '/') + "\"") { UseShellExecute = false });
        }
    }
}
