/*
 * Runs the address and attachment extract jobs through the main window's handlers and the dialogs
 * they open, then checks the files or static lists the jobs leave. Helpers write a PST with
 * Aspose, wire it into a new window's tree and private m_PS field, and tick its folders or list
 * its mails in the grid. Run advances a timer through a fixed order: fill the dialog and start it,
 * press Done on MigrationLevel, run the after-done action, then dispose the dialog. Handlers are
 * invoked by reflection with a null sender, so no real clicks are needed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace RenbeRix.Tests
{
    /// <summary>The extract jobs, from the main window's buttons through MigrationLevel's own workers.</summary>
    public class ExtractTests
    {
        private static MapiMessage Mail(string from, string to, string cc, params string[] attachments)
        {
            // The subject and body are fixed; only the addresses and attachments vary. Each
            // attachment is an octet-stream part holding the word data.
            string eml = "From: " + from + "\r\nTo: " + to + "\r\nCc: " + cc + "\r\nSubject: s\r\nMIME-Version: 1.0\r\n"
                + "Content-Type: multipart/mixed; boundary=\"b\"\r\n\r\n--b\r\nContent-Type: text/plain\r\n\r\nbody\r\n";
            foreach (string name in attachments)
            {
                eml += "--b\r\nContent-Type: application/octet-stream\r\nContent-Disposition: attachment; filename=\"" + name + "\"\r\n\r\ndata\r\n";
            }
            eml += "--b--\r\n";
            // The text is parsed as a MailMessage first and then converted, rather than loaded
            // straight into a MapiMessage.
            return MapiMessage.FromMailMessage(MailMessage.Load(new MemoryStream(Encoding.ASCII.GetBytes(eml))));
        }

        /// <summary>A PST with one Inbox holding the given mails, ticked as the only source of the main window's tree.</summary>
        private static Kernel_Email_Converter MainWithTickedPst(string name, params MapiMessage[] mails)
        {
            Kernel_Email_Converter main = MainWithPst(name, root =>
            {
                FolderInfo inbox = root.AddSubFolder("Inbox", PersonalStorageFolderContainerClass.IPF_NOTE);
                foreach (MapiMessage mail in mails)
                {
                    inbox.AddMessage(mail);
                }
            });
            TreeNode source = TestEnvironment.Field<TreeView>(main, "treeView1").Nodes[0];
            // The source node and each of its top-level folders are ticked. StateImageIndex 1 is
            // set alongside Checked, the same value the skip test gives its ticked nodes, next to
            // 2 for the partly ticked ones.
            foreach (TreeNode node in new[] { source }.Concat(source.Nodes.Cast<TreeNode>()))
            {
                node.StateImageIndex = 1;
                node.Checked = true;
            }
            return main;
        }

        /// <summary>A main window whose tree holds the PST that fill writes, as its nodes are built when a source is added.</summary>
        private static Kernel_Email_Converter MainWithPst(string name, Action<FolderInfo> fill)
        {
            string path = Path.Combine(Path.GetTempPath(), "renberix-tests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Any leftover file is deleted, so fill writes into an empty store.
            File.Delete(path);
            using (PersonalStorage pst = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                fill(pst.RootFolder);
            }
            Kernel_Email_Converter main = new Kernel_Email_Converter();
            // The store is reopened and stays open for the window, which gets it through the
            // private m_PS field; it is not disposed here.
            PersonalStorage ps = PersonalStorage.FromFile(path);
            typeof(Kernel_Email_Converter).GetField("m_PS", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, ps);
            string rootId = ps.RootFolder.EntryIdString;
            TreeNode root = new TreeNode(name) { Tag = new FolderIdGetSet { Name = name, Id = rootId, Path = path, StoreId = "", Type = "OST/PST", RootID = rootId } };
            // Folder nodes come from the window's own funPSTToReturnNode and toReturnFilledNode,
            // so their tags are built as for a source added through the UI.
            root.Nodes.AddRange(main.toReturnFilledNode(main.funPSTToReturnNode(ps.RootFolder.GetSubFolders(), path, rootId)));
            TestEnvironment.Field<TreeView>(main, "treeView1").Nodes.Add(root);
            return main;
        }

        private static void Click(object owner, string handler)
        {
            Type type = owner.GetType();
            // GetMethod with NonPublic does not return private methods declared on a base class,
            // so the search walks up the hierarchy until some type declares the handler.
            while (type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            // The handler gets a null sender and EventArgs.Empty, matching the usual (object,
            // EventArgs) handler shape.
            type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Clicks the main window's button, then drives the dialog it opens: fills it, starts the
        /// extraction, presses Done on MigrationLevel when the worker ends, then runs afterDone and
        /// closes the dialog.
        /// </summary>
        private static void Run<TDialog>(Kernel_Email_Converter main, string button, Action<TDialog> fill, Action<TDialog> afterDone, string start = "buttonExtract_Click") where TDialog : Form
        {
            int step = 0;
            // Once two minutes have passed, later ticks dispose whatever forms are still open so
            // the wait can end. step then stays below 3, and the final assertion fails rather than
            // the test hanging.
            DateTime deadline = DateTime.Now.AddSeconds(120);
            using (TestEnvironment.CloseMessageBoxes())
            using (Timer timer = new Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    TDialog dialog = TestEnvironment.OpenForm<TDialog>();
                    MigrationLevel level = TestEnvironment.OpenForm<MigrationLevel>();
                    // step keeps the actions in order and lets each run once: 0 fills and starts,
                    // 1 presses Done, 2 runs afterDone and closes, 3 means finished.
                    if (step == 0 && dialog != null)
                    {
                        step = 1;
                        fill(dialog);
                        // Starting through BeginInvoke lets this tick return first, so later ticks
                        // keep running while the extraction shows its own window.
                        dialog.BeginInvoke(new Action(() => Click(dialog, start)));
                    }
                    else if (step == 1 && level != null && TestEnvironment.Field<Button>(level, "button1").Text == "Done")
                    {
                        // MigrationLevel's button1 reads "Done" once the worker has ended.
                        // Clicking it closes that window, which step 2 waits for.
                        step = 2;
                        TestEnvironment.Field<Button>(level, "button1").PerformClick();
                    }
                    else if (step == 2 && level == null)
                    {
                        step = 3;
                        // afterDone still gets the open dialog, e.g. to pick the CSV save format
                        // from its menu once the addresses are collected.
                        afterDone(dialog);
                        dialog.Dispose();
                    }
                    else if (DateTime.Now > deadline)
                    {
                        level?.Dispose();
                        dialog?.Dispose();
                    }
                };
                timer.Start();
                Click(main, button);
            }
            Assert.Equal(3, step);
        }

        private static void FillAttachments(ExtractAttachments dialog, string destination, string mode, string extensions)
        {
            // Fields are looked up on ExtractAttachments itself, so the same helper also serves
            // AttachmentExtractSelected, which the selected-mails test passes in as an
            // ExtractAttachments.
            Control Find(string name) => (Control)typeof(ExtractAttachments).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            Find("textBoxDestination").Text = destination;
            ((CheckBox)Find("checkBoxFilter")).Checked = true;
            ((RadioButton)Find(mode)).Checked = true;
            Find("textBoxExtension").Text = extensions;
        }

        /// <summary>Lists the source's Inbox mails in the grid, as the viewed folder, and selects them all.</summary>
        private static void SelectInboxMails(Kernel_Email_Converter main)
        {
            FolderIdGetSet source = (FolderIdGetSet)TestEnvironment.Field<TreeView>(main, "treeView1").Nodes[0].Tag;
            // These statics tell the window which store and root the grid rows belong to, as
            // viewing a folder sets them.
            Kernel_Email_Converter.m_ViewType = "OST/PST";
            Kernel_Email_Converter.m_ViewFile = source.Path;
            Kernel_Email_Converter.m_ViewRootID = source.RootID;
            DataGridView grid = TestEnvironment.Field<DataGridView>(main, "dataGridView1");
            // A DataGridView needs a column before rows can be added, so one Subject column is
            // made. The rows stay empty and carry only each mail's entry id in Tag.
            grid.Columns.Add("Subject", "Subject");
            using (PersonalStorage ps = PersonalStorage.FromFile(source.Path))
            {
                foreach (MessageInfo info in ps.RootFolder.GetSubFolder("Inbox").GetContents())
                {
                    grid.Rows[grid.Rows.Add()].Tag = info.EntryIdString;
                }
            }
            grid.SelectAll();
        }

        private static string NewDestination()
        {
            string destination = Path.Combine(Path.GetTempPath(), "renberix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(destination);
            return destination;
        }

        [Fact]
        public void AddressesOfTickedFoldersAreListedAndSavedAsCsvOnceEach()
        {
            TestEnvironment.FirstStart();
            string destination = NewDestination();
            using (Kernel_Email_Converter main = MainWithTickedPst("addresses.pst",
                Mail("ann@example.com", "bob@example.com", "cy@example.com"),
                Mail("ann@example.com", "bob@example.com, dee@example.com", "cy@example.com")))
            {
                Run<ExtractEmailAddresses>(main, "buttonEmail_Click",
                    dialog => TestEnvironment.Field<TextBox>(dialog, "textBoxDestination").Text = destination,
                    dialog => Click(dialog, "cSVFormtcsvToolStripMenuItem_Click"));
            }
            string[][] rows = File.ReadAllLines(Directory.GetFiles(destination, "Email_Addresses_*.csv").Single()).Skip(1).Select(l => l.Split(',')).ToArray();
            // The header row is skipped; column 0 holds From, column 1 holds To and column 2 holds
            // Cc. ann is the sender of both mails yet appears once. bob appears once although both
            // To lists hold him, and dee once. Empty cells are left out of the comparison.
            Assert.Equal(new[] { "ann@example.com" }, rows.Select(r => r[0]).Where(c => c != ""));
            Assert.Equal(1, rows.Count(r => r[1] == "bob@example.com"));
            Assert.Equal(1, rows.Count(r => r[1] == "dee@example.com"));
            Assert.Equal(new[] { "cy@example.com" }, rows.Select(r => r[2]).Where(c => c != ""));
        }

        [Fact]
        public void AttachmentsOfTickedFoldersAreWrittenThroughTheExtensionFilter()
        {
            TestEnvironment.FirstStart();
            string destination = NewDestination();
            using (Kernel_Email_Converter main = MainWithTickedPst("attachments.pst",
                Mail("ann@example.com", "bob@example.com", "cy@example.com", "report.pdf", "notes.txt", "scan.PDF")))
            {
                // "pdf" with the include radio button keeps report.pdf and scan.PDF but drops
                // notes.txt, so the extension match ignores case.
                Run<ExtractAttachments>(main, "buttonAttachment_Click", dialog => FillAttachments(dialog, destination, "radioButtonInclude", "pdf"), dialog => { });
            }
            // Log_Report.txt is left out because it is not an attachment. The names are sorted, so
            // the order of writing does not matter.
            string[] written = Directory.GetFiles(destination, "*", SearchOption.AllDirectories).Select(Path.GetFileName).Where(f => f != "Log_Report.txt").OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "report.pdf", "scan.PDF" }, written);
        }

        [Fact]
        public void AttachmentsOfSelectedMailsAreWrittenThroughTheSameFilter()
        {
            TestEnvironment.FirstStart();
            string destination = NewDestination();
            using (Kernel_Email_Converter main = MainWithTickedPst("selected.pst",
                Mail("ann@example.com", "bob@example.com", "cy@example.com", "report.pdf", "notes.txt")))
            {
                SelectInboxMails(main);
                // Exclude mode with ".txt", written with a leading dot, must drop notes.txt and
                // keep report.pdf alone.
                Run<AttachmentExtractSelected>(main, "extractAttachmentsToolStripMenuItem_Click", dialog => FillAttachments(dialog, destination, "radioButtonExclude", ".txt"), dialog => { });
            }
            string[] written = Directory.GetFiles(destination, "*", SearchOption.AllDirectories).Select(Path.GetFileName).Where(f => f != "Log_Report.txt").ToArray();
            Assert.Equal(new[] { "report.pdf" }, written);
        }

        [Fact]
        public void OmittedStructureSavesEachFolderAsOutlookCsvThroughTheAddressDialog()
        {
            TestEnvironment.FirstStart();
            string destination = NewDestination();
            using (Kernel_Email_Converter main = MainWithTickedPst("outlook.pst",
                Mail("ann@example.com", "bob@example.com", "cy@example.com"),
                Mail("ann@example.com", "bob@example.com", "cy@example.com")))
            {
                Run<ExtractEmailAddresses>(main, "buttonEmail_Click", dialog =>
                {
                    TestEnvironment.Field<TextBox>(dialog, "textBoxDestination").Text = destination;
                    TestEnvironment.Field<CheckBox>(dialog, "checkBoxOmitStructure").Checked = true;
                }, dialog => { }, "toolStripMenuItem3_Click");
            }
            string[] lines = File.ReadAllLines(Directory.GetFiles(destination, "Email_Addresses_*.csv", SearchOption.AllDirectories).Single());
            // A leading byte order mark is trimmed before the header is compared.
            Assert.StartsWith("Title,First Name,Middle Name,Last Name,Suffix,E-mail Address", lines[0].TrimStart('\uFEFF'));
            // Column 6 holds the address. The three addresses of two identical mails must appear
            // once each; they are sorted before the comparison.
            Assert.Equal(new[] { "ann@example.com", "bob@example.com", "cy@example.com" }, lines.Skip(1).Select(l => l.Split(',')[5]).OrderBy(a => a));
        }

        [Theory]
        [InlineData("toolStripMenuItem1_Click", "Email_Addresses.xlsx")]
        [InlineData("toolStripMenuItem2_Click", "Email_Addresses.csv")]
        public void OmittedStructureWithTheRootTickedSavesTheAddressesOfEachFolder(string start, string file)
        {
            TestEnvironment.FirstStart();
            string destination = NewDestination();
            using (Kernel_Email_Converter main = MainWithTickedPst("omitted.pst", Mail("ann@example.com", "bob@example.com", "cy@example.com")))
            {
                Run<ExtractEmailAddresses>(main, "buttonEmail_Click", dialog =>
                {
                    TestEnvironment.Field<TextBox>(dialog, "textBoxDestination").Text = destination;
                    TestEnvironment.Field<CheckBox>(dialog, "checkBoxOmitStructure").Checked = true;
                }, dialog => { }, start);
            }
            Assert.True(ExportTests.Holds(Directory.GetFiles(destination, file, SearchOption.AllDirectories).Single(), "bob@example.com"));
        }

        [Fact]
        public void AddressesOfSelectedMailsAreListedOnceEach()
        {
            TestEnvironment.FirstStart();
            string destination = NewDestination();
            using (Kernel_Email_Converter main = MainWithTickedPst("selectedaddresses.pst",
                Mail("ann@example.com", "bob@example.com", "cy@example.com"),
                Mail("ann@example.com", "bob@example.com", "cy@example.com")))
            {
                SelectInboxMails(main);
                Run<EmailAddressesSelected>(main, "extractEmailAddressesToolStripMenuItem_Click",
                    dialog => TestEnvironment.Field<TextBox>(dialog, "textBoxDestination").Text = destination, dialog => { });
            }
            // Only the static lists on MigrationLevel are checked: two mails with the same From
            // and Cc give one entry in each list.
            Assert.Equal(new[] { "ann@example.com" }, MigrationLevel.EAFrom);
            Assert.Equal(new[] { "cy@example.com" }, MigrationLevel.EACC);
        }

        [Fact]
        public void SkipEmptyFoldersOfTheAttachmentDialogLeavesNoFolderForAnEmptyPartlyTickedOne()
        {
            TestEnvironment.FirstStart();
            string destination = NewDestination();
            using (Kernel_Email_Converter main = MainWithPst("empty.pst", root =>
            {
                root.AddSubFolder("Inbox", PersonalStorageFolderContainerClass.IPF_NOTE).AddMessage(Mail("ann@example.com", "bob@example.com", "cy@example.com", "report.pdf"));
                FolderInfo empty = root.AddSubFolder("Empty", PersonalStorageFolderContainerClass.IPF_NOTE);
                empty.AddSubFolder("A", PersonalStorageFolderContainerClass.IPF_NOTE);
                empty.AddSubFolder("B", PersonalStorageFolderContainerClass.IPF_NOTE);
            }))
            {
                TreeNode source = TestEnvironment.Field<TreeView>(main, "treeView1").Nodes[0];
                // The source and its second top-level folder get 2, while Inbox and the second
                // folder's first child get 1. That child holds no mails, so with
                // checkBoxSkipFolder ticked no Empty folder may be created.
                source.StateImageIndex = 2;
                source.Nodes[0].StateImageIndex = 1;
                source.Nodes[1].StateImageIndex = 2;
                source.Nodes[1].Nodes[0].StateImageIndex = 1;
                Run<ExtractAttachments>(main, "buttonAttachment_Click", dialog =>
                {
                    TestEnvironment.Field<TextBox>(dialog, "textBoxDestination").Text = destination;
                    TestEnvironment.Field<CheckBox>(dialog, "checkBoxSkipFolder").Checked = true;
                }, dialog => { });
            }
            // Only the Inbox mail's attachment may be written; the log file is ignored.
            Assert.Equal(new[] { "report.pdf" }, Directory.GetFiles(destination, "*", SearchOption.AllDirectories).Select(Path.GetFileName).Where(f => f != "Log_Report.txt"));
            Assert.Empty(Directory.GetDirectories(destination, "Empty", SearchOption.AllDirectories));
        }
    }
}
