/*
 * Checks the free edition's licence limits. With no usage recorded, one file up to the size cap
 * may be exported. Once an export is recorded, any other file is refused, even after the in-memory
 * usage lists are emptied. A rejected activation key leaves these limits in place. Each test
 * resets to a first-start state and records an export by calling the export engine's non-public
 * check on an instance that has no window. It then asks the main window's check about tree nodes
 * tagged as PST roots; in these assertions false lets the export go on and true refuses it.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RenbeRix.Tests
{
    public class LicenceTests
    {
        private static TreeNode PstNode(string rootId, string path)
        {
            // Builds a root node with the same tag shape that an added PST root carries in
            // MainWindowTests: root ID, file path and the OST/PST type.
            return new TreeNode(rootId) { Tag = new FolderIdGetSet { RootID = rootId, Path = path, Type = "OST/PST" } };
        }

        private static void RecordExport(string rootId, string path)
        {
            // The engine's check is non-public, so it is found by reflection and run on an
            // instance built without its constructor. It must return true, and the later refusals
            // show that the file then counts as used.
            MethodInfo validate = typeof(Export_Operation).GetMethod("funToValidateLicenseFree", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True((bool)validate.Invoke(TestEnvironment.ExportEngine(), new object[] { rootId, path }));
        }

        [Fact]
        public void FreeEditionExportsOneFileAndRefusesASecondAfterARestart()
        {
            TestEnvironment.FirstStart();
            Assert.True(CForLaunchUp.m_bFreeVersion);
            string first = TestEnvironment.TempFile("first.pst", 1024);
            string second = TestEnvironment.TempFile("second.pst", 1024);
            using (Kernel_Email_Converter main = new Kernel_Email_Converter())
            using (TestEnvironment.CloseMessageBoxes())
            {
                // This is the first file on a first start, so with nothing used yet the check does
                // not refuse it.
                Assert.False(main.funToVerifyLicenseConsumption(new List<TreeNode> { PstNode("R-A", first) }, 1024));
                RecordExport("R-A", first);
                // Emptying the in-memory lists acts like a restart, so the refusal of R-B below
                // has to come from usage kept outside them.
                CForLaunchUp.m_UsedFilesFree.Clear();
                CForLaunchUp.m_UsedFilesNameFree.Clear();

                Assert.True(main.funToVerifyLicenseConsumption(new List<TreeNode> { PstNode("R-B", second) }, 1024));
                // The recorded file passes again, and the lists then hold only that file, so the
                // refused second file was never added.
                Assert.False(main.funToVerifyLicenseConsumption(new List<TreeNode> { PstNode("R-A", first) }, 1024));
                Assert.Equal(new[] { "R-A" }, CForLaunchUp.m_UsedFilesFree);
                Assert.Equal(new[] { first }, CForLaunchUp.m_UsedFilesNameFree);
            }
        }

        [Fact]
        public void FreeEditionAnsweredYesToUpgradeOpensNoExportForASecondPstsSelectedMails()
        {
            TestEnvironment.FirstStart();
            RecordExport("R-A", TestEnvironment.TempFile("first.pst", 1024));
            string second = ExportTests.WritePst("second-selected", new[] { "Inbox" }, ExportTests.Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000"));
            bool opened = false;
            using (Kernel_Email_Converter main = MainWindowTests.StartWith(second))
            using (TestEnvironment.CloseMessageBoxes("Yes"))
            using (Timer timer = new Timer { Interval = 200 })
            {
                // Every 200 ms the timer looks for the selected-mail export dialog and closes it;
                // opened records whether it ever appeared.
                timer.Tick += (s, e) =>
                {
                    Form dialog = TestEnvironment.OpenForm<ExportFileDialogMain_Selected>();
                    opened |= dialog != null;
                    dialog?.Close();
                };
                timer.Start();
                ExportTests.SelectMails(main, "Inbox");
                // One file is already recorded, so the export menu meets the licence check on the
                // second PST; the message box is answered Yes, and no export dialog may follow.
                TestEnvironment.Field<ToolStripMenuItem>(main, "ExporttoolStripMenuItem").PerformClick();
            }
            Assert.False(opened);
        }

        [Fact]
        public void FreeEditionTakesAFileOfExactly500MbButNoLarger()
        {
            TestEnvironment.FirstStart();
            using (Kernel_Email_Converter main = new Kernel_Email_Converter())
            using (TestEnvironment.CloseMessageBoxes())
            {
                // 500 * 1024 * 1024 = 524,288,000 bytes is accepted and one byte more is refused,
                // so the cap includes its limit.
                string limit = TestEnvironment.TempFile("limit.pst", 500L * 1024 * 1024);
                string over = TestEnvironment.TempFile("over.pst", 500L * 1024 * 1024 + 1);
                Assert.False(main.funToVerifyLicenseConsumption(new List<TreeNode> { PstNode("R-L", limit) }, 1024));
                Assert.True(main.funToVerifyLicenseConsumption(new List<TreeNode> { PstNode("R-O", over) }, 1024));
            }
        }

        [Fact]
        public void RegisterRefusesAKeyAndTheFreeLimitsStillHold()
        {
            TestEnvironment.FirstStart();
            string first = TestEnvironment.TempFile("first.pst", 1024);
            RecordExport("R-A", first);
            using (Activation activation = new Activation())
            using (TestEnvironment.CloseMessageBoxes())
            {
                activation.Show();
                activation.Controls.Find("textBoxKey", true)[0].Text = "AAAA-BBBB-CCCC-DDDD";
                ((Button)activation.Controls.Find("buttonActivate", true)[0]).PerformClick();
                // The rejected key is reported in the status label, and afterwards the edition
                // flag and the shown name are still those of the free edition.
                Assert.Contains("not accepted", activation.Controls.Find("labelStatus", true)[0].Text);
            }
            Assert.True(CForLaunchUp.m_bFreeVersion);
            Assert.Equal(CForLaunchUp.strFreeName, CForLaunchUp.m_Universal_Name);
            using (Kernel_Email_Converter main = new Kernel_Email_Converter())
            using (TestEnvironment.CloseMessageBoxes())
            {
                // R-A was recorded before the activation attempt, so a second file is still
                // refused.
                Assert.True(main.funToVerifyLicenseConsumption(new List<TreeNode> { PstNode("R-B", TestEnvironment.TempFile("second.pst", 1024)) }, 1024));
            }
        }
    }
}
