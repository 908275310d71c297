using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RenbeRix.Tests
{
    /// <summary>Puts the program in its first-start state and answers the message boxes it shows.</summary>
    internal static class TestEnvironment
    {
        private static EventHandler enable;

        /// <summary>What the message loop does when idle, for tests that pump with DoEvents (Mono raises no Idle there).</summary>
        public static void Idle()
        {
            enable(null, EventArgs.Empty);
        }

        /// <summary>A fresh free edition: no usage recorded, as on a first start.</summary>
        public static void FirstStart()
        {
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\Microsoft\\" + Kernel_Email_Converter.strRKeyFree, false);
            CForLaunchUp.m_UsedFilesFree.Clear();
            CForLaunchUp.m_UsedFilesNameFree.Clear();
            CForLaunchUp.m_UsedSizeFree = 0;
            CForLaunchUp.funToReadLaunchState();
            // Main enables the windows that a disposed modal dialog leaves disabled; tests that skip Main do the same.
            enable = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), typeof(Kernel_Email_Converter).Assembly.GetType("RenbeRix.Program").GetMethod("funToEnableWindowsAfterModal", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
            Application.Idle -= enable;
            Application.Idle += enable;
        }

        /// <summary>
        /// Answers every message box the program opens while the test runs: the button whose text
        /// holds the answer is clicked, or the box is closed when none does.
        /// </summary>
        public static Timer CloseMessageBoxes(string answer = null)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        foreach (Control control in form.Controls)
                        {
                            if (answer != null && control is Button button && button.Text.Replace("&", "") == answer)
                            {
                                button.PerformClick();
                                return;
                            }
                        }
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static T OpenForm<T>() where T : Form
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
        }

        /// <summary>An export engine without its window, for the licence steps that use no window state.</summary>
        public static Export_Operation ExportEngine()
        {
            return (Export_Operation)FormatterServices.GetUninitializedObject(typeof(Export_Operation));
        }

        public static string TempFile(string name, long length)
        {
            string path = Path.Combine(Path.GetTempPath(), "renberix-tests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.SetLength(length);
            }
            return path;
        }
    }
}
