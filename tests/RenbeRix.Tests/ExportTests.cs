/*
 * Drives the converter's export paths end to end through its own forms. Helpers write a small PST
 * with Aspose, open the main window on it, and then either tick tree nodes or select grid rows. A
 * timer-driven loop then fills the export dialog, starts the run and closes each window it opened.
 * Each test searches the output folder for files of the expected extension and for subject text,
 * which Holds finds in UTF-8, UTF-16 or zipped output. The date range, the custom subject rule and
 * empty-folder skipping are checked by which subjects or folders appear in the output and which do
 * not.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace RenbeRix.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Builds a raw MIME mail with CRLF line ends. Without an attachment name it is a single
        /// text/plain part. With one, it is multipart/mixed, holding the body part and one text
        /// attachment under that file name. The body repeats the subject, so a search for the
        /// subject also matches the body.
        /// </summary>
        internal static string Mail(string subject, string date, string attachment = null)
        {
            string text = "From: a@example.com\r\nTo: b@example.com\r\nSubject: " + subject + "\r\nDate: " + date + "\r\nMIME-Version: 1.0\r\n";
            if (attachment == null)
            {
                return text + "Content-Type: text/plain\r\n\r\nBody of " + subject + "\r\n";
            }
            return text + "Content-Type: multipart/mixed; boundary=\"b\"\r\n\r\n--b\r\nContent-Type: text/plain\r\n\r\nBody of " + subject
                + "\r\n--b\r\nContent-Type: text/plain; name=\"" + attachment + "\"\r\nContent-Disposition: attachment; filename=\"" + attachment
                + "\"\r\n\r\nText of the attachment\r\n--b--\r\n";
        }

        /// <summary>A PST holding one folder per name, each with the given mails.</summary>
        internal static string WritePst(string name, string[] folders, params string[] mails)
        {
            string path = Path.Combine(Path.GetTempPath(), "renberix-tests", name + ".pst");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // A leftover from an earlier run under the same name is removed, so the store starts
            // empty.
            File.Delete(path);
            using (PersonalStorage ps = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                foreach (string folder in folders)
                {
                    FolderInfo info = ps.RootFolder.AddSubFolder(folder, PersonalStorageFolderContainerClass.IPF_NOTE);
                    // Every folder gets a copy of every mail, so two folders with one mail give
                    // two messages in total, which the split test counts.
                    foreach (string mail in mails)
                    {
                        info.AddMessage(MapiMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(mail))));
                    }
                }
            }
            return path;
        }

        /// <summary>The main window with the PST added as a source through its Add dialog.</summary>
        private static Kernel_Email_Converter MainWith(string pst)
        {
            return MainWindowTests.StartWith(pst);
        }

        private static TreeNode Node(Kernel_Email_Converter main, string text)
        {
            // Only the direct children of the first tree root are searched, i.e. the top-level
            // folders of the first source. First throws when no folder has that text.
            return TestEnvironment.Field<TreeView>(main, "treeView1").Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == text);
        }

        /// <summary>
        /// Clicks the given export command; in the export dialog that opens, picks the destination and runs
        /// <paramref name="choose"/> on it, then clicks Export and waits for the engine's Done. Returns the output folder.
        /// </summary>
        private static string Export<TDialog>(Action click, Action<TDialog> choose) where TDialog : Form
        {
            // A new GUID-named folder for each export keeps runs apart, so the file searches see
            // only this export's output.
            string dest = Path.Combine(Path.GetTempPath(), "renberix-tests", "out-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dest);
            bool started = false, exported = false;
            using (TestEnvironment.CloseMessageBoxes())
            using (Timer timer = new Timer { Interval = 200 })
            {
                // Every tick inspects which forms are open and takes at most one step. It presses
                // button1 on the run window once that window's button2 is enabled. Otherwise it
                // fills and starts the export dialog the first time the dialog shows. Otherwise,
                // after Export was clicked and no run window remains, it presses the dialog's
                // cross button.
                timer.Tick += (s, e) =>
                {
                    Form run = TestEnvironment.OpenForm<Export_Operation>() ?? (Form)TestEnvironment.OpenForm<Export_Operation_Selected>();
                    TDialog dialog = TestEnvironment.OpenForm<TDialog>();
                    if (run != null && TestEnvironment.Field<Button>(run, "button2").Enabled)
                    {
                        TestEnvironment.Field<Button>(run, "button1").PerformClick();
                    }
                    else if (run == null && dialog != null && !started)
                    {
                        // started is set before filling, so later ticks never refill the dialog or
                        // click Export a second time.
                        started = true;
                        TestEnvironment.Field<TextBox>(dialog, "textBoxDestination").Text = dest;
                        choose(dialog);
                        // Mono's timer does not tick again inside its own handler: the modal run starts after it.
                        dialog.BeginInvoke(new Action(() =>
                        {
                            TestEnvironment.Field<Button>(dialog, "buttonExport").PerformClick();
                            exported = true;
                        }));
                    }
                    else if (run == null && dialog != null && exported && dialog.Enabled)
                    {
                        TestEnvironment.Field<Button>(dialog, "buttonCross").PerformClick();
                    }
                };
                timer.Start();
                // The timer is running before click starts the command. started is asserted
                // afterwards, so the test fails if click returned before any tick found the export
                // dialog.
                click();
            }
            Assert.True(started);
            return dest;
        }

        private static void Tick(Form dialog, params string[] boxes)
        {
            foreach (string box in boxes)
            {
                // Checked is not declared on ButtonBase, so it is looked up on the runtime type.
                // This lets one list of names mix CheckBox and RadioButton fields.
                TestEnvironment.Field<ButtonBase>(dialog, box).GetType().GetProperty("Checked").SetValue(TestEnvironment.Field<ButtonBase>(dialog, box), true);
            }
        }

        /// <summary>Lists the folder's mails in the grid as selecting its node does, and selects every row.</summary>
        internal static void SelectMails(Kernel_Email_Converter main, string folder)
        {
            // What the tree's AfterSelect does, without its wait window.
            Kernel_Email_Converter.m_Treebases = new TreeViewEventArgs(Node(main, folder));
            main.NodeDualclick();
            DataGridView grid = TestEnvironment.Field<DataGridView>(main, "dataGridView1");
            // Stopping on an empty grid keeps the test from exporting an empty selection and then
            // failing later on missing files.
            Assert.NotEqual(0, grid.Rows.Count);
            grid.SelectAll();
        }

        /// <summary>Selects the folder's mails and exports them from the grid's menu.</summary>
        private static string ExportSelected(Kernel_Email_Converter main, string folder, Action<ExportFileDialogMain_Selected> choose)
        {
            SelectMails(main, folder);
            // TDialog is inferred from choose as ExportFileDialogMain_Selected. The export starts
            // from the grid's menu item rather than from the main export button.
            return Export(() => TestEnvironment.Field<ToolStripMenuItem>(main, "ExporttoolStripMenuItem").PerformClick(), choose);
        }

        private static string ExportTicked(Kernel_Email_Converter main, params string[] boxes)
        {
            // Ticked-folder exports open ExportFileDialogMain from the main buttonExport. The
            // dialog callback only ticks the named radio buttons and check boxes.
            return Export<ExportFileDialogMain>(() => TestEnvironment.Field<Button>(main, "buttonExport").PerformClick(), d => Tick(d, boxes));
        }

        /// <summary>True when the file (or, for a zip container, one of its entries) holds the text in UTF-8 or UTF-16.</summary>
        internal static bool Holds(string file, string text)
        {
            byte[] bytes = File.ReadAllBytes(file);
            // Output starting with the bytes "PK" is read as a zip archive, as DOCX and XLSX files
            // are. Each entry is searched with the byte-level check, and one matching entry is
            // enough.
            if (bytes.Length > 1 && bytes[0] == 'P' && bytes[1] == 'K')
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes)))
                {
                    return zip.Entries.Any(entry =>
                    {
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = entry.Open())
                        {
                            s.CopyTo(ms);
                        }
                        return Holds(ms.ToArray(), text);
                    });
                }
            }
            return Holds(bytes, text);
        }

        private static bool Holds(byte[] bytes, string text)
        {
            // Tries UTF-8, then UTF-16LE from byte 0, then UTF-16LE from byte 1. The last case
            // covers UTF-16 text that starts at an odd offset, e.g. after a one-byte field.
            // Decoding such text from byte 0 pairs each character's high byte with the next
            // character's low byte; shifting the start by one realigns the pairs.
            return Encoding.UTF8.GetString(bytes).Contains(text) || Encoding.Unicode.GetString(bytes).Contains(text)
                || (bytes.Length > 1 && Encoding.Unicode.GetString(bytes, 1, bytes.Length - 1).Contains(text));
        }

        private static string[] Files(string dest, string pattern)
        {
            // All subfolders of dest are searched, so the check holds however deep the export
            // nests its output.
            return Directory.GetFiles(dest, pattern, SearchOption.AllDirectories);
        }

        /// <summary>Each format the export dialogs offer (radio button, option, output files), the three "separate" variants last.</summary>
        public static readonly object[][] Formats =
        {
            new object[] { "radioButtonPST", null, "*.pst" }, new object[] { "radioButtonMSG", null, "*.msg" },
            new object[] { "radioButtonEML", null, "*.eml" }, new object[] { "radioButtonMBOX", null, "*.mbox" },
            new object[] { "radioButtonHTML", null, "*.html" }, new object[] { "radioButtonOLM", null, "*.mht" },
            new object[] { "radioButtonPDF", null, "*.pdf" }, new object[] { "radioButtonDOC", null, "*.doc" },
            new object[] { "radioButtonDOCX", null, "*.docx" }, new object[] { "radioButtonCSV", null, "*.csv" },
            new object[] { "radioButtonTXT", null, "*.xlsx" }, new object[] { "radioButtonJSON", null, "*.json" },
            new object[] { "radioButtonCSV", "checkBoxItemSeparately", "*.csv" },
            new object[] { "radioButtonTXT", "checkBoxItemSeparately", "*.xlsx" },
            new object[] { "radioButtonJSON", "checkBoxItemSeparately", "*.json" },
        };

        /// <summary>
        /// Runs once per Formats row. When option is null, only the format's radio button is
        /// ticked; otherwise checkBoxItemSeparately is ticked too. The PST name includes format and
        /// option, so the rows do not share a file.
        /// </summary>
        [Theory]
        [MemberData(nameof(Formats))]
        public void TickedFoldersExportToEachFormat(string format, string option, string pattern)
        {
            TestEnvironment.FirstStart();
            string pst = WritePst("ticked-" + format + option, new[] { "Inbox" }, Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000"), Mail("Team lunch", "Tue, 2 Jun 2020 10:00:00 +0000"));
            using (Kernel_Email_Converter main = MainWith(pst))
            {
                Node(main, "Inbox").Checked = true;
                string dest = ExportTicked(main, option == null ? new[] { format } : new[] { format, option });
                string[] files = Files(dest, pattern);
                Assert.NotEmpty(files);
                // PDF output is only required to exist; the subject search is skipped for it.
                if (!pattern.Equals("*.pdf"))
                {
                    Assert.Contains(files, f => Holds(f, "Quarterly report"));
                    Assert.Contains(files, f => Holds(f, "Team lunch"));
                }
            }
        }

        [Theory]
        [MemberData(nameof(Formats))]
        public void SelectedMailsExportToEachFormatWithinTheDateRange(string format, string option, string pattern)
        {
            TestEnvironment.FirstStart();
            string pst = WritePst("selected-" + format + option, new[] { "Inbox" }, Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000"), Mail("Team lunch", "Tue, 2 Jun 2020 10:00:00 +0000"), Mail("Budget review", "Wed, 3 Jun 2020 10:00:00 +0000"));
            using (Kernel_Email_Converter main = MainWith(pst))
            {
                string dest = ExportSelected(main, "Inbox", d =>
                {
                    // Ticking checkBoxFrom turns on the lower date bound; it is ticked together
                    // with the format before the date is set.
                    Tick(d, option == null ? new[] { format, "checkBoxFrom" } : new[] { format, option, "checkBoxFrom" });
                    // The bound is midnight on 2 June 2020. The 1 June mail falls before it, and
                    // the 2 and 3 June mails, both at 10:00 UTC, fall after it, so exactly those
                    // two are expected.
                    TestEnvironment.Field<DateTimePicker>(d, "dateTimePickerFrom").Value = new DateTime(2020, 6, 2);
                });
                string[] files = Files(dest, pattern);
                Assert.NotEmpty(files);
                if (!pattern.Equals("*.pdf"))
                {
                    Assert.Contains(files, f => Holds(f, "Team lunch"));
                    Assert.Contains(files, f => Holds(f, "Budget review"));
                    Assert.DoesNotContain(files, f => Holds(f, "Quarterly report"));
                }
            }
        }

        [Fact]
        public void AOneGbSplitKeepsASmallExportInOnePst()
        {
            TestEnvironment.FirstStart();
            string pst = WritePst("split", new[] { "Inbox", "Archive" }, Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000"));
            using (Kernel_Email_Converter main = MainWith(pst))
            {
                // Ticking the source root rather than a single folder takes in both Inbox and
                // Archive.
                TestEnvironment.Field<TreeView>(main, "treeView1").Nodes[0].Checked = true;
                string dest = ExportTicked(main, "radioButtonPST", "checkBoxSPPST");
                // With checkBoxSPPST ticked, the static Export_Operation.m_FileSplitAt is expected
                // to hold 1. With one tiny mail per folder, the output stays far below a 1 GB
                // split, so exactly one PST is expected.
                Assert.Equal(1, Export_Operation.m_FileSplitAt);
                string[] files = Files(dest, "*.pst");
                Assert.Single(files);
                using (PersonalStorage output = PersonalStorage.FromFile(files[0]))
                {
                    // Counts the messages in the output's top-level folders and one level below
                    // them. The source holds one mail in each of two folders, so the total must be
                    // 2.
                    Assert.Equal(2, output.RootFolder.GetSubFolders().Sum(f => f.GetSubFolders().Sum(g => g.ContentCount) + f.ContentCount));
                }
            }
        }

        [Fact]
        public void PdfExportWritesAttachmentsAsPdf()
        {
            TestEnvironment.FirstStart();
            string pst = WritePst("attachment-pdf", new[] { "Inbox" }, Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000", "notes.txt"));
            using (Kernel_Email_Converter main = MainWith(pst))
            {
                Node(main, "Inbox").Checked = true;
                string dest = ExportTicked(main, "radioButtonPDF", "checkBoxAttachmentAsPDF");
                // The notes.txt attachment is expected as a separate file named notes_txt.pdf,
                // with the dot in the name turned into an underscore. Only its %PDF header is
                // checked.
                string[] converted = Files(dest, "notes_txt.pdf");
                Assert.Single(converted);
                Assert.StartsWith("%PDF", File.ReadAllText(converted[0]));
            }
        }

        [Fact]
        public void FromAfterToIsRefusedAndOnlyTheToBoundFilters()
        {
            TestEnvironment.FirstStart();
            string pst = WritePst("date-range", new[] { "Inbox" }, Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000"), Mail("Team lunch", "Tue, 2 Jun 2020 10:00:00 +0000"));
            using (Kernel_Email_Converter main = MainWith(pst))
            {
                string dest = ExportSelected(main, "Inbox", d =>
                {
                    Tick(d, "radioButtonEML", "checkBoxTo");
                    TestEnvironment.Field<DateTimePicker>(d, "dateTimePickerTo").Value = new DateTime(2020, 6, 1, 23, 0, 0);
                    Tick(d, "checkBoxFrom");
                    TestEnvironment.Field<DateTimePicker>(d, "dateTimePickerFrom").Value = new DateTime(2020, 6, 3);
                    // To is set first, to 23:00 on 1 June. From is then ticked and set to 3 June,
                    // which is later than To, and the dialog is expected to untick it. That leaves
                    // To as the only bound: the mail at 10:00 on 1 June stays and the 2 June mail
                    // is dropped.
                    Assert.False(TestEnvironment.Field<CheckBox>(d, "checkBoxFrom").Checked);
                });
                string[] files = Files(dest, "*.eml");
                Assert.Contains(files, f => Holds(f, "Quarterly report"));
                Assert.DoesNotContain(files, f => Holds(f, "Team lunch"));
            }
        }

        [Fact]
        public void TheCustomFilterKeepsOnlyMatchingMailsInTheExport()
        {
            TestEnvironment.FirstStart();
            string pst = WritePst("filtered", new[] { "Inbox" }, Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000"), Mail("Team lunch", "Tue, 2 Jun 2020 10:00:00 +0000"));
            using (Kernel_Email_Converter main = MainWith(pst))
            {
                Node(main, "Inbox").Checked = true;
                string dest = Export<ExportFileDialogMain>(() => TestEnvironment.Field<Button>(main, "buttonExport").PerformClick(), d =>
                {
                    Tick(d, "radioButtonEML");
                    // What CustomFilter's Apply stores for a subject rule.
                    ClassForValueCustomFilter.MailFilter = new SerializableMailMapiFilter { b_Subject = true, strSubject = "report" };
                    // The flags are set inside the dialog callback, before Export is clicked, so
                    // the run sees the subject filter as applied.
                    ClassForValueCustomFilter.M_FilterApplied = ClassForValueCustomFilter.M_FilterStatusEmail = true;
                });
                // These flags are static, so they are cleared once the export returns, keeping
                // later tests unfiltered.
                ClassForValueCustomFilter.M_FilterApplied = ClassForValueCustomFilter.M_FilterStatusEmail = false;
                string[] files = Files(dest, "*.eml");
                Assert.Contains(files, f => Holds(f, "Quarterly report"));
                Assert.DoesNotContain(files, f => Holds(f, "Team lunch"));
            }
        }

        [Fact]
        public void SkipEmptyFoldersLeavesTheEmptyFolderOut()
        {
            TestEnvironment.FirstStart();
            string pst = TestEnvironment.TempFile("skip-empty.pst", 0);
            using (PersonalStorage ps = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
            {
                ps.RootFolder.AddSubFolder("Inbox", PersonalStorageFolderContainerClass.IPF_NOTE).AddMessage(MapiMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(Mail("Quarterly report", "Mon, 1 Jun 2020 10:00:00 +0000")))));
                // Archive gets no messages, so it is the empty folder that the skip option should
                // leave out.
                ps.RootFolder.AddSubFolder("Archive", PersonalStorageFolderContainerClass.IPF_NOTE);
            }
            // The same PST is exported twice, each time in a fresh window: first without
            // checkBoxSMBOX, then with it.
            foreach (bool skip in new[] { false, true })
            {
                using (Kernel_Email_Converter main = MainWith(pst))
                {
                    Node(main, "Inbox").Checked = true;
                    Node(main, "Archive").Checked = true;
                    string dest = skip ? ExportTicked(main, "radioButtonMBOX", "checkBoxSMBOX") : ExportTicked(main, "radioButtonMBOX");
                    Assert.Contains(Files(dest, "*"), f => Holds(f, "Quarterly report"));
                    // Without skipping, some file or folder named after Archive must appear in the
                    // output; with skipping, none may.
                    Assert.Equal(!skip, Directory.GetFileSystemEntries(dest, "*Archive*", SearchOption.AllDirectories).Length > 0);
                }
            }
        }

        [Fact]
        public void ContactsExportAsVCardAndCalendarsAsIcs()
        {
            TestEnvironment.FirstStart();
            string pst = TestEnvironment.TempFile("contact-calendar.pst", 0);
            using (PersonalStorage ps = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
            {
                // The contact and the appointment are built directly as MapiMessages with their
                // message classes, under folders of the matching container classes, rather than
                // loaded from MIME text.
                ps.RootFolder.AddSubFolder("Contacts", "IPF.Contact").AddMessage(new MapiMessage { MessageClass = "IPM.Contact", Subject = "Ann Lee" });
                ps.RootFolder.AddSubFolder("Calendar", "IPF.Appointment").AddMessage(new MapiMessage { MessageClass = "IPM.Appointment", Subject = "Budget review" });
            }
            using (Kernel_Email_Converter main = MainWith(pst))
            {
                Node(main, "Contacts").Checked = true;
                Node(main, "Calendar").Checked = true;
                // Both save options are ticked with EML as the mail format. The contact must come
                // out as a vCard whose FN holds its subject, and the appointment as an iCalendar
                // with that SUMMARY.
                string dest = ExportTicked(main, "radioButtonEML", "checkBoxSaveContact", "checkBoxSaveCalender");
                Assert.Contains(Files(dest, "*.vcf"), f => Holds(f, "FN:Ann Lee"));
                Assert.Contains(Files(dest, "*.ics"), f => Holds(f, "SUMMARY:Budget review"));
            }
        }

        [Theory]
        [InlineData("MSG File", ".msg")]
        [InlineData("EMLX File", ".emlx")]
        public void MailFilesExportToPst(string type, string extension)
        {
            TestEnvironment.FirstStart();
            string dir = Path.Combine(Path.GetTempPath(), "renberix-tests", "export-" + type.Replace(" ", ""));
            Directory.CreateDirectory(dir);
            // Writes one file per subject. MSG files are saved through Aspose as Unicode MSG. EMLX
            // files are written as a line holding the message's byte count, followed by the raw
            // message bytes.
            string[] files = new[] { "Quarterly report", "Team lunch" }.Select(subject =>
            {
                string file = Path.Combine(dir, subject + extension);
                byte[] eml = Encoding.UTF8.GetBytes(Mail(subject, "Mon, 1 Jun 2020 10:00:00 +0000"));
                if (extension == ".msg")
                {
                    MapiMessage.Load(new MemoryStream(eml)).Save(file, Aspose.Email.SaveOptions.DefaultMsgUnicode);
                }
                else
                {
                    File.WriteAllBytes(file, Encoding.ASCII.GetBytes(eml.Length + "\n").Concat(eml).ToArray());
                }
                return file;
            }).ToArray();
            // With no file argument, the window opens without a source; the mail files are added
            // as a tree root by hand instead.
            using (Kernel_Email_Converter main = MainWindowTests.StartWith())
            {
                // The type string ("MSG File" or "EMLX File") serves as both the node text and
                // Type, Path and RootID point at the folder, and files lists the paths written
                // above.
                TreeNode root = new TreeNode(type) { StateImageIndex = 0, Tag = new FolderIdGetSet { Name = type, Id = "", Path = dir, StoreId = "", Type = type, RootID = dir, files = files } };
                TestEnvironment.Field<TreeView>(main, "treeView1").Nodes.Add(root);
                root.Checked = true;
                string[] output = Files(ExportTicked(main, "radioButtonPST"), "*.pst");
                Assert.Single(output);
                Assert.True(Holds(output[0], "Quarterly report") && Holds(output[0], "Team lunch"));
            }
        }
    }
}
