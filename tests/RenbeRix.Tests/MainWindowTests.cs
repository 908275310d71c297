/*
 * Drives the main window through reflection on its private controls, using PST files written with
 * Aspose.Email into a shared temp folder. Each test starts the window with StartWith, which
 * answers the Add dialog that opens on show and pumps messages until the tree holds one root per
 * file and no wait window is left. The tests then select tree nodes, click buttons and fill the
 * dialogs that open modally, using one-shot timers created before the click. Afterwards they check
 * the tree, the grid rows, the paging label and the preview file. Filter dialogs keep their
 * choices across tests, so tests that set a filter reset it before they end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace RenbeRix.Tests
{
    public class MainWindowTests
    {
        private static string WritePst(string name, Action<PersonalStorage> fill)
        {
            // Every file goes into one renberix-tests folder under the temp path. An older file of
            // the same name is deleted first so that Create starts from an empty store.
            string path = Path.Combine(Path.GetTempPath(), "renberix-tests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            using (PersonalStorage pst = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                // The fill callback runs while the store is open, and the using block then
                // disposes it before the path is handed back.
                fill(pst);
            }
            return path;
        }

        private static void AddMails(FolderInfo folder, int count)
        {
            // Subjects and bodies are numbered from 1, so a folder of 1001 mails ends with "Mail
            // 1001", which the paging test looks for.
            for (int i = 1; i <= count; i++)
            {
                folder.AddMessage(new MapiMessage { Subject = "Mail " + i, Body = "Body " + i });
            }
        }

        private static void Click(object form, string button)
        {
            // Calls the protected OnClick directly so the button's Click handlers run on a form
            // that was never shown, which PerformClick would not do for a button that cannot be
            // selected.
            typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TestEnvironment.Field<Button>(form, button), new object[] { EventArgs.Empty });
        }

        private static void Pump(Func<bool> done)
        {
            // Gives up after 400 rounds of 25 ms sleep, about ten seconds plus work, without
            // failing; the assertions that follow report a timeout.
            for (int i = 0; i < 400 && !done(); i++)
            {
                Application.DoEvents();
                TestEnvironment.Idle();
                Thread.Sleep(25);
            }
        }

        /// <summary>A timer that runs the action on the first open form of type T, once.</summary>
        private static System.Windows.Forms.Timer OnForm<T>(Action<T> action) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = TestEnvironment.OpenForm<T>();
                if (form != null && form.Visible)
                {
                    // Stopping before the action keeps it to a single run even when the action
                    // opens a modal loop in which later ticks would fire.
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Starts the main window; its Shown opens the Add dialog, which the timer fills with the files (or closes, given none).</summary>
        internal static Kernel_Email_Converter StartWith(params string[] files)
        {
            Kernel_Email_Converter main = new Kernel_Email_Converter();
            bool answered = false;
            // The timer has to exist before Show, because the dialog opens from Shown and blocks
            // until it is answered. Disposing it at the end of the using block stops it if it
            // never fired.
            using (OnForm<AddFileDialogMain>(dialog =>
            {
                // The dialog reads its chosen files and type from static fields, so they are set
                // before its button is clicked.
                AddFileDialogMain.m_StrChoosedSourceFiles = files.ToList();
                AddFileDialogMain.m_StrChoosedSourceType = "PST";
                Click(dialog, files.Length > 0 ? "buttonAddFile" : "buttonCross");
                answered = true;
            }))
            {
                main.Show();
                // With no files the tree must stay empty, and Cross only closes the dialog.
                // Checking main.Enabled waits until the window that a modal dialog disabled is
                // enabled again.
                Pump(() => answered && Tree(main).Nodes.Count == files.Length && TestEnvironment.OpenForm<WaitForm>() == null && main.Enabled);
            }
            return main;
        }

        private static TreeView Tree(Kernel_Email_Converter main)
        {
            return TestEnvironment.Field<TreeView>(main, "treeView1");
        }

        private static DataGridView Grid(Kernel_Email_Converter main)
        {
            return TestEnvironment.Field<DataGridView>(main, "dataGridView1");
        }

        private static string CountLabel(Kernel_Email_Converter main)
        {
            return TestEnvironment.Field<Label>(main, "labelCountShow").Text;
        }

        [Fact]
        public void AddedPstShowsItsTreeAndItsFirstMailInThePreview()
        {
            TestEnvironment.FirstStart();
            string path = WritePst("added.pst", pst => AddMails(pst.RootFolder.AddSubFolder("Inbox", PersonalStorageFolderContainerClass.IPF_NOTE), 1));
            using (Kernel_Email_Converter main = StartWith(path))
            {
                TreeNode root = Tree(main).Nodes[0];
                FolderIdGetSet tag = (FolderIdGetSet)root.Tag;
                // The root is named after the file. Its tag's RootID equals its own Id, and the
                // Path is the full path that was passed in.
                Assert.Equal("added.pst", root.Text);
                Assert.Equal(new[] { "OST/PST", path, tag.Id }, new[] { tag.Type, tag.Path, tag.RootID });
                Assert.Equal("Inbox", root.Nodes[0].Text);
                // Once a file is added, the split view replaces the empty-start panel, and Remove
                // All shows the root count in brackets.
                Assert.True(TestEnvironment.Field<SplitContainer>(main, "splitContainer1").Visible);
                Assert.False(TestEnvironment.Field<Panel>(main, "panelViewMain").Visible);
                Assert.Equal("Remove All [1]", TestEnvironment.Field<Button>(main, "buttonRemoveAll").Text);

                // Selecting a folder fills the grid and writes Preview.html in the temp folder for
                // its first mail before the setter returns.
                Tree(main).SelectedNode = root.Nodes[0];
                Assert.Equal(1, Grid(main).Rows.Count);
                Assert.Contains("Mail 1", File.ReadAllText(Path.Combine(Kernel_Email_Converter.m_TempDirectory, "Preview.html")));
            }
        }

        [Fact]
        public void SearchedFileDialogHandsTheTickedPstToTheAddDialog()
        {
            string path = WritePst(Path.Combine("search", "found.pst"), pst => { });
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(path), "other.txt"), "");
            // The dialog lists files from these static fields when it is constructed, so they are
            // set first; other.txt shows that the pattern filters by extension.
            Searched_File_DLG.m_strChoosedPath = Path.GetDirectoryName(path);
            Searched_File_DLG.m_strSearchPattern = "*.pst";
            // Cleared so that the final assertion proves the Add button set it.
            AddFileDialogMain.m_choosedFile = false;
            using (Searched_File_DLG dialog = new Searched_File_DLG())
            {
                CheckedListBox list = TestEnvironment.Field<CheckedListBox>(dialog, "checkedListBoxFiles");
                Assert.Equal(new object[] { path }, list.Items.Cast<object>().ToArray());
                list.SetItemChecked(0, true);
                Click(dialog, "buttonAdd");
            }
            Assert.Equal(new[] { path }, AddFileDialogMain.m_StrChoosedSourceFiles);
            Assert.Equal("PST", AddFileDialogMain.m_StrChoosedSourceType);
            Assert.True(AddFileDialogMain.m_choosedFile);
        }

        [Fact]
        public void PagingStopsAtTheEdgesOfA1000And1001ItemFolder()
        {
            TestEnvironment.FirstStart();
            string path = WritePst("paging.pst", pst =>
            {
                AddMails(pst.RootFolder.AddSubFolder("Full", PersonalStorageFolderContainerClass.IPF_NOTE), 1000);
                AddMails(pst.RootFolder.AddSubFolder("Over", PersonalStorageFolderContainerClass.IPF_NOTE), 1001);
            });
            using (Kernel_Email_Converter main = StartWith(path))
            {
                Button back = TestEnvironment.Field<Button>(main, "buttonBack");
                Button forward = TestEnvironment.Field<Button>(main, "buttonForward");
                Tree(main).SelectedNode = Tree(main).Nodes[0].Nodes[0];
                // Pages hold 1000 items: exactly 1000 fits on one page, so Forward stays disabled.
                Assert.Equal("1 to 1000 items of 1000", CountLabel(main));
                Assert.False(forward.Enabled);

                // The selection's worker lets go of the tree just after its wait window closes; a selection before that is ignored.
                Pump(() => !TestEnvironment.Field<bool>(main, "m_instanceBool"));
                Tree(main).SelectedNode = Tree(main).Nodes[0].Nodes[1];
                Assert.Equal("1 to 1000 items of 1001", CountLabel(main));
                Assert.True(forward.Enabled);
                Click(main, "buttonForward");
                // Page two of 1001 items runs from 1001 to 1001 and holds one row; for mail the
                // subject is in cell 3.
                Assert.Equal("1001 to 1001 items of 1001", CountLabel(main));
                Assert.Equal("Mail 1001", Grid(main).Rows.Cast<DataGridViewRow>().Single().Cells[3].Value);
                Assert.False(forward.Enabled);
                Assert.True(back.Enabled);
                Click(main, "buttonBack");
                Assert.Equal("1 to 1000 items of 1001", CountLabel(main));
                Assert.Equal(1000, Grid(main).Rows.Count);
                Assert.False(back.Enabled);

                using (OnForm<PreviewCustomRange>(range =>
                {
                    TestEnvironment.Field<NumericUpDown>(range, "numericUpDownFrom").Value = 2;
                    TestEnvironment.Field<NumericUpDown>(range, "numericUpDownTo").Value = 3;
                    Click(range, "buttonOK");
                }))
                {
                    Click(main, "buttonCustomRange");
                }
                // The custom range includes both ends, so From 2 to 3 gives two rows, Mail 2 and
                // Mail 3.
                Assert.Equal("2 to 3 items of 1001", CountLabel(main));
                Assert.Equal(new object[] { "Mail 2", "Mail 3" }, Grid(main).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[3].Value).ToArray());
            }
        }

        [Fact]
        public void ContactFilterKeepsTheContactsWhoseNameMatches()
        {
            TestEnvironment.FirstStart();
            string path = WritePst("contacts.pst", pst =>
            {
                // Each contact is saved as MSG into a stream and loaded back as a message, because
                // only messages can be added to the folder.
                FolderInfo contacts = pst.RootFolder.AddSubFolder("Contacts", "IPF.Contact");
                foreach (string name in new[] { "Ann Lee", "Bob Stone" })
                {
                    MemoryStream contact = new MemoryStream();
                    new MapiContact(name, name.Split(' ')[0].ToLower() + "@example.com").Save(contact, ContactSaveFormat.Msg);
                    contact.Position = 0;
                    contacts.AddMessage(MapiMessage.Load(contact));
                }
            });
            using (Kernel_Email_Converter main = StartWith(path))
            {
                Tree(main).SelectedNode = Tree(main).Nodes[0].Nodes[0];
                Assert.Equal(2, Grid(main).Rows.Count);
                // For a contact folder, the settings button opens the contact filter.
                using (OnForm<FilterContactItem>(filter =>
                {
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxName").Checked = true;
                    TestEnvironment.Field<TextBox>(filter, "textBoxName").Text = "ann";
                    Click(filter, "buttonFilter");
                }))
                {
                    Click(main, "buttonSettingView");
                }
                // The lower-case "ann" matches "Ann Lee", so the name match ignores case; for
                // contacts the name is in cell 2.
                Assert.Equal("Ann Lee", Grid(main).Rows.Cast<DataGridViewRow>().Single().Cells[2].Value);
                // A contact with only its first e-mail address set is matched on it.
                using (OnForm<FilterContactItem>(filter =>
                {
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxName").Checked = false;
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxEmail").Checked = true;
                    TestEnvironment.Field<TextBox>(filter, "textBoxEmail").Text = "bob@";
                    Click(filter, "buttonFilter");
                }))
                {
                    Click(main, "buttonSettingView");
                }
                Assert.Equal("Bob Stone", Grid(main).Rows.Cast<DataGridViewRow>().Single().Cells[2].Value);
            }
        }

        [Fact]
        public void TaskFilterNotAssignedKeepsTheTasksWithoutRecipients()
        {
            TestEnvironment.FirstStart();
            string path = WritePst("tasks.pst", pst =>
            {
                FolderInfo tasks = pst.RootFolder.AddSubFolder("Tasks", "IPF.Task");
                MapiMessage assigned = new MapiMessage { MessageClass = "IPM.Task", Subject = "Assigned task" };
                assigned.Recipients.Add(new MapiRecipient { EmailAddress = "bob@example.com", DisplayName = "Bob", RecipientType = MapiRecipientType.MAPI_TO });
                tasks.AddMessage(assigned);
                tasks.AddMessage(new MapiMessage { MessageClass = "IPM.Task", Subject = "Own task" });
            });
            using (Kernel_Email_Converter main = StartWith(path))
            {
                Tree(main).SelectedNode = Tree(main).Nodes[0].Nodes[0];
                Assert.Equal(2, Grid(main).Rows.Count);
                // For a task folder, the settings button opens the task filter.
                using (OnForm<FilterTaskItem>(filter =>
                {
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxAssigned").Checked = true;
                    // Index 1 of the assigned list keeps the task with no recipients and drops the
                    // one addressed to Bob.
                    TestEnvironment.Field<ComboBox>(filter, "comboBoxAssigned").SelectedIndex = 1;
                    Click(filter, "buttonFilter");
                }))
                {
                    Click(main, "buttonSettingView");
                }
                Assert.Contains("Own task", Grid(main).Rows.Cast<DataGridViewRow>().Single().Cells.Cast<DataGridViewCell>().Select(c => c.Value as string));
                // The filter choices are held in static state (the mail test reads one by
                // reflection), so they are reset so that later tests start unfiltered.
                FilterMailItem.funToReset();
            }
        }

        [Fact]
        public void MailFilterKeepsASingleDayAndARefusedApplyKeepsIt()
        {
            TestEnvironment.FirstStart();
            string path = WritePst("dated.pst", pst =>
            {
                FolderInfo inbox = pst.RootFolder.AddSubFolder("Inbox", PersonalStorageFolderContainerClass.IPF_NOTE);
                for (int day = 1; day <= 3; day++)
                {
                    // Mails are delivered at noon on 1, 2 and 3 June 2020.
                    inbox.AddMessage(new MapiMessage { Subject = "Mail " + day, Body = "Body", DeliveryTime = new DateTime(2020, 6, day, 12, 0, 0) });
                }
            });
            using (Kernel_Email_Converter main = StartWith(path))
            {
                Tree(main).SelectedNode = Tree(main).Nodes[0].Nodes[0];
                Assert.Equal(3, Grid(main).Rows.Count);
                using (OnForm<FilterMailItem>(filter =>
                {
                    foreach (string box in new[] { "checkBoxDate", "checkBoxDFrom", "checkBoxDTo" })
                    {
                        TestEnvironment.Field<CheckBox>(filter, box).Checked = true;
                    }
                    // From and To are both 2 June at midnight, yet the noon mail of that day is
                    // kept, so the To date covers its whole day.
                    TestEnvironment.Field<DateTimePicker>(filter, "dateTimePickerFrom").Value = new DateTime(2020, 6, 2);
                    TestEnvironment.Field<DateTimePicker>(filter, "dateTimePickerTo").Value = new DateTime(2020, 6, 2);
                    Click(filter, "buttonFilter");
                }))
                {
                    Click(main, "buttonSettingView");
                }
                Assert.Equal("Mail 2", Grid(main).Rows.Cast<DataGridViewRow>().Single().Cells[3].Value);
                // From ticked with no text is refused, and closing the dialog leaves the date filter as it was.
                using (TestEnvironment.CloseMessageBoxes())
                using (OnForm<FilterMailItem>(filter =>
                {
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxFrom").Checked = true;
                    Click(filter, "buttonFilter");
                    Click(filter, "buttonCross");
                }))
                {
                    Click(main, "buttonSettingView");
                }
                // ClassForValueStore is read by name through reflection; its date flag must still
                // be set after the refused apply.
                Assert.True((bool)typeof(FilterMailItem).Assembly.GetType("RenbeRix.ClassForValueStore").GetField("boolviewFilterDate").GetValue(null));
                FilterMailItem.funToReset();
            }
        }

        [Fact]
        public void SelectAllTicksEveryFolderAndRemoveAllTakesTheTickedRootsThenTheRest()
        {
            TestEnvironment.FirstStart();
            string first = WritePst("first.pst", pst => pst.RootFolder.AddSubFolder("Inbox", PersonalStorageFolderContainerClass.IPF_NOTE));
            string second = WritePst("second.pst", pst => pst.RootFolder.AddSubFolder("Inbox", PersonalStorageFolderContainerClass.IPF_NOTE));
            using (Kernel_Email_Converter main = StartWith(first, second))
            using (TestEnvironment.CloseMessageBoxes("Yes"))
            {
                // The first click ticks every root and its folder, and the second click clears
                // them all again.
                Click(main, "buttonSelectAll");
                Assert.True(Tree(main).Nodes.Cast<TreeNode>().All(n => n.Checked && n.Nodes[0].Checked));
                Click(main, "buttonSelectAll");
                Assert.True(Tree(main).Nodes.Cast<TreeNode>().All(n => !n.Checked && !n.Nodes[0].Checked));

                // The viewed folder belongs to the ticked second file, so removing that file also
                // empties the viewed-folder label.
                Tree(main).SelectedNode = Tree(main).Nodes[1].Nodes[0];
                Tree(main).Nodes[1].Checked = true;
                // The Yes answer confirms removal. With a root ticked, only ticked roots go; with
                // none ticked, the next click removes all of them and brings back the empty-start
                // panel.
                Click(main, "buttonRemoveAll");
                Assert.Equal("Viewed Folder :", TestEnvironment.Field<Label>(main, "labelViewedFolder").Text);
                Assert.Equal(new[] { "first.pst" }, Tree(main).Nodes.Cast<TreeNode>().Select(n => n.Text));
                Click(main, "buttonRemoveAll");
                Assert.Empty(Tree(main).Nodes);
                Assert.True(TestEnvironment.Field<Panel>(main, "panelViewMain").Visible);
            }
        }
    }
}
