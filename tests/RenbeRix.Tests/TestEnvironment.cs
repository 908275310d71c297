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
        /// <summary>A fresh free edition: no usage recorded, as on a first start.</summary>
        public static void FirstStart()
        {
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE\\Microsoft\\" + Kernel_Email_Converter.strRKeyFree, false);
            CForLaunchUp.m_UsedFilesFree.Clear();
            CForLaunchUp.m_UsedFilesNameFree.Clear();
            CForLaunchUp.m_UsedSizeFree = 0;
            CForLaunchUp.funToReadLaunchState();
        }

        /// <summary>Closes every message box the program opens while the test runs.</summary>
        public static Timer CloseMessageBoxes()
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name.Contains("MessageBox"))
                    {
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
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
