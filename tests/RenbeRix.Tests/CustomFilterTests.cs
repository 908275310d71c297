/*
 * Drives the export dialog's custom filter through Windows Forms and checks the mail rule it
 * stores in ClassForValueCustomFilter's static fields. It then calls the export engine's private
 * per-message check by reflection to see which messages that rule lets through. Both tests read
 * and write the same static flags, so the constructor and Dispose reset them around each test.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Xunit;

namespace RenbeRix.Tests
{
    public class CustomFilterTests : IDisposable
    {
        /// <summary>No filter and no item type chosen, before and after each test, as the other tests expect.</summary>
        public CustomFilterTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            ClassForValueCustomFilter.M_FilterApplied = false;
            ClassForValueCustomFilter.M_FilterStatusEmail = ClassForValueCustomFilter.M_FilterStatusContact = false;
            ClassForValueCustomFilter.M_FilterStatusCalendar = ClassForValueCustomFilter.M_FilterStatusTask = false;
            ExportFileDialogMain.m_boolProcessMail = ExportFileDialogMain.m_boolProcessContact = false;
            ExportFileDialogMain.m_boolProcessCalendar = ExportFileDialogMain.m_boolProcessTask = false;
        }

        [Fact]
        public void FilterDialogFromTheExportDialogStoresTheMailRule()
        {
            // This is set inside the timer tick and asserted only after the using block, once the
            // dialogs are done.
            bool textEnabledAfterTick = false;
            using (ExportFileDialogMain export = new ExportFileDialogMain())
            using (TestEnvironment.CloseMessageBoxes())
            using (Timer drive = new Timer { Interval = 300 })
            {
                // A Windows Forms timer ticks on the UI thread only while a message loop runs. It
                // polls every 300 ms until the CustomFilter form is open and visible, then stops
                // itself so the form is filled in only once.
                drive.Tick += (s, e) =>
                {
                    CustomFilter filter = TestEnvironment.OpenForm<CustomFilter>();
                    if (filter == null || !filter.Visible)
                    {
                        return;
                    }
                    drive.Stop();
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxFrom").Checked = true;
                    // This is read right after checkBoxFrom is ticked, to check that ticking it
                    // enables the sender text box.
                    textEnabledAfterTick = TestEnvironment.Field<TextBox>(filter, "textBoxFrom").Enabled;
                    TestEnvironment.Field<TextBox>(filter, "textBoxFrom").Text = "alice";
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxDate").Checked = true;
                    TestEnvironment.Field<CheckBox>(filter, "checkBoxDFrom").Checked = true;
                    TestEnvironment.Field<DateTimePicker>(filter, "dateTimePickerFrom").Value = new DateTime(2024, 3, 1);
                    TestEnvironment.Field<Button>(filter, "buttonFilter").PerformClick();
                };
                // The timer starts before the click so that it is already polling when
                // buttonCustomFilter opens the filter dialog.
                drive.Start();
                export.Show();
                TestEnvironment.Field<Button>(export, "buttonCustomFilter").PerformClick();
                Assert.Equal("Applied filter for Mail Items.", TestEnvironment.Field<Label>(export, "labelFilterInfo").Text);
            }
            Assert.True(textEnabledAfterTick);
            Assert.True(ClassForValueCustomFilter.M_FilterApplied);
            Assert.True(ClassForValueCustomFilter.M_FilterStatusEmail);
            Assert.False(ClassForValueCustomFilter.M_FilterStatusContact);
            Assert.True(ClassForValueCustomFilter.MailFilter.b_From);
            Assert.Equal("alice", ClassForValueCustomFilter.MailFilter.strFrom);
            Assert.True(ClassForValueCustomFilter.MailFilter.b_DateFrom);
            Assert.False(ClassForValueCustomFilter.MailFilter.b_DateTo);
            Assert.Equal(new DateTime(2024, 3, 1), ClassForValueCustomFilter.MailFilter.strDateFrom.Date);
        }

        [Fact]
        public void ExportKeepsOnlyMailsMatchingSenderSubjectAndDateRange()
        {
            ExportFileDialogMain.m_boolProcessMail = true;
            ExportFileDialogMain.m_boolProcessContact = true;
            ClassForValueCustomFilter.M_FilterApplied = true;
            ClassForValueCustomFilter.M_FilterStatusEmail = true;
            ClassForValueCustomFilter.M_FilterStatusContact = false;
            ClassForValueCustomFilter.MailFilter = new SerializableMailMapiFilter
            {
                b_From = true, strFrom = "alice",
                b_Subject = true, strSubject = "report",
                b_Date = true, b_DateFrom = true, b_DateTo = true,
                strDateFrom = new DateTime(2024, 3, 1), strDateTo = new DateTime(2024, 3, 10)
            };
            // funToReturnFurtherProcess is not public, so it is found by reflection and invoked on
            // the engine from TestEnvironment with a single MapiMessage.
            MethodInfo check = typeof(Export_Operation).GetMethod("funToReturnFurtherProcess", BindingFlags.Instance | BindingFlags.NonPublic);
            Export_Operation engine = TestEnvironment.ExportEngine();
            Func<string, string, int, string, bool> passes = (sender, subject, day, messageClass) =>
                (bool)check.Invoke(engine, new object[] { new MapiMessage { SenderName = sender, Subject = subject, DeliveryTime = new DateTime(2024, 3, day, 12, 0, 0), MessageClass = messageClass } });

            // The test expects sender and subject to match ignoring case and as part of the text,
            // since "alice" and "report" are found in "Alice Smith" and "Monthly Report".
            Assert.True(passes("Alice Smith", "Monthly Report", 5, "IPM.Note"));
            // Days 1 and 10 are the ends of the range, and DeliveryTime is noon, so day 10 passing
            // means the end date covers its whole day and both ends count as inside.
            Assert.True(passes("Alice Smith", "Monthly Report", 1, "IPM.Note") && passes("Alice Smith", "Monthly Report", 10, "IPM.Note"));
            Assert.False(passes("Bob", "Monthly Report", 5, "IPM.Note"));
            Assert.False(passes("Alice Smith", "Invoice", 5, "IPM.Note"));
            Assert.False(passes("Alice Smith", "Monthly Report", 12, "IPM.Note"));
            // A contact passes although it fails every mail rule, because M_FilterStatusContact is
            // false.
            Assert.True(passes("Bob", "Invoice", 12, "IPM.Contact"));
            // With M_FilterApplied off, the same mail that failed above now passes, so this flag
            // switches off all the rules.
            ClassForValueCustomFilter.M_FilterApplied = false;
            Assert.True(passes("Bob", "Invoice", 12, "IPM.Note"));
        }
    }
}
