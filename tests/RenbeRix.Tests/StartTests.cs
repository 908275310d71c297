/*
 * Runs the program's real entry point and uses one 300 ms timer to drive it like a user. The timer
 * closes the Add dialog offered at start and records the main window's first state. It then opens
 * the licence details and reads them, opens About and reads its name, and finally clicks the close
 * button. Once Main returns, the test checks the free edition's name and usage, the start layout,
 * and that the temp folder is gone.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RenbeRix.Tests
{
    public class StartTests
    {
        [Fact]
        public void ProgramStartsTheFreeEditionOffersAddShowsItsHelpDialogsAndRemovesItsTempFolderOnClose()
        {
            TestEnvironment.FirstStart();
            bool addOffered = false, closeClicked = false;
            string header = null, temp = null, licence = null, about = null;
            bool[] startState = null;
            int ticks = 0;
            Timer script = new Timer { Interval = 300 };
            // Each tick handles at most one open dialog and returns, so the steps follow one
            // another across ticks. Clicks go through BeginInvoke so that the dialogs they open
            // run their loops after the tick handler has returned.
            script.Tick += (s, e) =>
            {
                AddFileDialogMain add = TestEnvironment.OpenForm<AddFileDialogMain>();
                if (add != null)
                {
                    addOffered = true;
                    add.Close();
                    return;
                }
                Kernel_Email_Converter main = TestEnvironment.OpenForm<Kernel_Email_Converter>();
                License_Information1 details = TestEnvironment.OpenForm<License_Information1>();
                if (details != null)
                {
                    licence = TestEnvironment.Field<Label>(details, "labelEdition").Text + "|" + TestEnvironment.Field<Label>(details, "labelFilesAllowed").Text + "|" + TestEnvironment.Field<Label>(details, "labelFilesUsed").Text;
                    details.Close();
                    // Closing the details opens the next dialog, which must be About, because its
                    // name is asserted below.
                    main.BeginInvoke(new Action(() => TestEnvironment.Field<ToolStripMenuItem>(main, "toolStripMenuItem4").PerformClick()));
                    return;
                }
                About aboutForm = TestEnvironment.OpenForm<About>();
                if (aboutForm != null)
                {
                    about = TestEnvironment.Field<Label>(aboutForm, "labelName").Text;
                    aboutForm.Close();
                    return;
                }
                if (about != null && main != null && !closeClicked)
                {
                    // The close is clicked a tick after the last dialog, once its own loop has ended.
                    closeClicked = true;
                    main.BeginInvoke(new Action(() => TestEnvironment.Field<Button>(main, "buttonCross").PerformClick()));
                }
                // After 200 ticks, about a minute, the window is disposed so that Main returns and
                // the assertions fail instead of hanging.
                if (++ticks == 200 && main != null)
                {
                    main.Dispose();
                }
                // This waits for the Add dialog to be closed and the window to be visible, and it
                // runs only once because it sets header.
                if (addOffered && header == null && main != null && main.Visible)
                {
                    header = TestEnvironment.Field<Label>(main, "label1").Text;
                    startState = new[]
                    {
                        TestEnvironment.Field<Panel>(main, "panelViewMain").Visible,
                        TestEnvironment.Field<SplitContainer>(main, "splitContainer1").Visible,
                        TestEnvironment.Field<ToolStripMenuItem>(main, "toolStripMenuItemExport").Enabled,
                    };
                    temp = Kernel_Email_Converter.m_TempDirectory;
                    // The start state is the empty-start panel shown, the split view hidden,
                    // export disabled, and the temp folder created.
                    startState = new[] { startState[0], startState[1], startState[2], Directory.Exists(temp) };
                    main.BeginInvoke(new Action(() => TestEnvironment.Field<ToolStripMenuItem>(main, "toolStripLDetail").PerformClick()));
                }
            };
            script.Start();
            using (TestEnvironment.CloseMessageBoxes("Yes"))
            {
                // Main is invoked with no arguments and blocks until the window closes; every
                // message box in the meantime is answered Yes.
                typeof(Kernel_Email_Converter).Assembly.EntryPoint.Invoke(null, null);
            }
            script.Dispose();
            Assert.True(addOffered);
            Assert.True(CForLaunchUp.m_bFreeVersion);
            Assert.Equal(CForLaunchUp.strFreeName, header);
            Assert.Equal(new[] { true, false, false, true }, startState);
            // The details show the free edition allowing 1 file with 0 used on a first start.
            Assert.Equal(CForLaunchUp.strFreeName + "|1|0", licence);
            Assert.Equal(CForLaunchUp.strFreeName, about);
            Assert.False(Directory.Exists(temp));
        }
    }
}
