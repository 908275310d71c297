using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RenbeRix.Tests
{
    public class StartTests
    {
        [Fact]
        public void ProgramStartsTheFreeEditionOffersAddAndRemovesItsTempFolderOnClose()
        {
            TestEnvironment.FirstStart();
            bool addOffered = false;
            string header = null, temp = null;
            bool[] startState = null;
            int ticks = 0;
            Timer script = new Timer { Interval = 300 };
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
                if (++ticks == 200 && main != null)
                {
                    main.Dispose();
                }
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
                    startState = new[] { startState[0], startState[1], startState[2], Directory.Exists(temp) };
                    main.BeginInvoke(new Action(() => TestEnvironment.Field<Button>(main, "buttonCross").PerformClick()));
                }
            };
            script.Start();
            using (TestEnvironment.CloseMessageBoxes("Yes"))
            {
                typeof(Kernel_Email_Converter).Assembly.EntryPoint.Invoke(null, null);
            }
            script.Dispose();
            Assert.True(addOffered);
            Assert.True(CForLaunchUp.m_bFreeVersion);
            Assert.Equal(CForLaunchUp.strFreeName, header);
            Assert.Equal(new[] { true, false, false, true }, startState);
            Assert.False(Directory.Exists(temp));
        }
    }
}
