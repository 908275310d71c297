/*
 * Applies or clears a view filter on whatever mail source is open (a PST/OST folder, an MBOX file,
 * a folder of EML, EMLX or MSG files, or a stored list of such files), and marks the state by
 * swapping buttonSettingView's image between the filter_applied and filter_null icons. A modal
 * filter dialog comes first. After it closes, the m_BoolFilter and m_ResetFilter fields decide
 * between filtering and resetting. The work then runs on a new thread while a modal WaitForm holds
 * the UI thread, and the worker ends that wait by closing the form through Invoke. PST folders go
 * to a per-item-type filter routine chosen by the folder's container class, and a reset goes to
 * NodeDualclick. The other sources are loaded message by message, tested with
 * FunToCheckFilterMailItemAll, and the matches are written into dataGridView1. The current source
 * is described by shared fields (m_ViewType, m_ViewFile, m_ViewFolder, m_ViewNode), and
 * m_instanceBool is true while a worker runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Security.Cryptography;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using RenbeRix.Properties;
using System.Drawing.Printing;
using System.Drawing;
using Aspose.Email.Mapi;
using System.Linq;
using Aspose.Cells;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Click handler running on the UI thread. It dispatches on m_ViewType by exact,
        /// case-sensitive string comparison against ten known values; any other value falls through
        /// every branch, so the handler only clears flags and returns. Wherever a filter dialog is
        /// shown, the rest has the same shape: read the outcome flags, set the button image, start
        /// one worker thread, then block in ShowDialog on a WaitForm until that worker closes it.
        /// Exceptions on this thread are caught per branch or by the outermost catch; the workers
        /// catch their own.
        /// </summary>
        private void buttonSettingView_Click(object sender, EventArgs e)
        {
            // The view-filter switches in ClassForValueStore are cleared only when the shared
            // status is exactly "New". For any other status they keep the values left by earlier
            // runs, and any code that reads them later sees those earlier values. This check runs
            // before the try below, so it is not covered by the outermost catch.
            if (ClassForValueStore.M_FilterStatus.Equals("New"))
            {
                ClassForValueStore.boolviewFilterFrom = false;
                ClassForValueStore.boolviewFilterTo = false;
                ClassForValueStore.boolviewFilterCC = false;
                ClassForValueStore.boolviewFilterBCC = false;
                ClassForValueStore.boolviewFilterSubject = false;
                ClassForValueStore.boolviewFilterBody = false;

                ClassForValueStore.boolviewFilterReadUnread = false;
                ClassForValueStore.boolviewFilterRead = false;
                ClassForValueStore.boolviewFilterUnread = false;

                ClassForValueStore.boolviewFilterAttachment = false;
                ClassForValueStore.boolviewFilterHasAttachment = false;
                ClassForValueStore.boolviewFilterNoAttachment = false;

                ClassForValueStore.boolviewFilterDate = false;
                ClassForValueStore.boolviewFilterDateFrom = false;
                ClassForValueStore.boolviewFilterDateTo = false;

                ClassForValueStore.boolviewFilterRecursive = false;
                ClassForValueStore.boolviewFilterNRecursive = false;
                ClassForValueStore.boolviewFilterReccurence = false;

                ClassForValueStore.boolviewFilterSDate = false;
                ClassForValueStore.boolviewFilterSDateTo = false;
                ClassForValueStore.boolviewFilterSDateFrom = false;

                ClassForValueStore.boolviewFilterEDate = false;
                ClassForValueStore.boolviewFilterEDateTo = false;
                ClassForValueStore.boolviewFilterEDateFrom = false;
            }
            // Both outcome flags are cleared before any dialog opens, so a true value left from an
            // earlier click cannot start a run. After a dialog closes, a true m_BoolFilter takes
            // precedence and m_ResetFilter is checked only when it is false. If neither flag is
            // true, the branch ends without touching the grid, the button image or any thread.
            m_ResetFilter = false;
            m_BoolFilter = false;

            // This try covers only the work done on the UI thread: opening the PST, casting the
            // node tag, creating and showing dialogs, and reading the outcome flags. An exception
            // thrown inside a worker thread never reaches it, because each thread body ends in its
            // own catch.
            try
            {
                // PST and OST files share one path. The storage named by m_ViewFile is opened for
                // this click only and disposed after the switch, and the folder to filter is
                // looked up by the identifier held in m_ViewFolder.
                if (m_ViewType.Equals("OST/PST"))
                {
                    m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(m_ViewFile, false);
                    m_PS.GetFolderById(m_ViewFolder);

                    Aspose.Email.Storage.Pst.FolderInfo finfo = null;
                    // When finfo stays null, none of the cases below run: no dialog is shown, the
                    // button image is unchanged, and the storage is simply disposed.
                    m_PS.TryToGetFolderById(m_ViewFolder, out finfo);

                    if (finfo != null)
                    {
                        // The folder's container class chooses both the dialog and the worker
                        // routine. The switch compares exactly, so a class not spelled like one of
                        // the cases (IPF.Journal, for example) shows no dialog and leaves the
                        // current view as it was.
                        switch (finfo.ContainerClass)
                        {
                            // IPF.Note and IPF.NOTE are listed separately because switch matching
                            // on strings is case-sensitive. A folder whose container class is the
                            // empty string is also treated as a mail folder.
                            case "IPF.Note":
                            case "IPF.Imap":
                            case "IPF.NOTE":
                            case "":
                                {
                                    FilterMailItem frmFilterMailItem = new FilterMailItem();
                                    // ShowDialog blocks this thread until the filter dialog
                                    // closes, so m_BoolFilter and m_ResetFilter are read only
                                    // after the user has finished with it.
                                    frmFilterMailItem.ShowDialog();

                                    if (m_BoolFilter)
                                    {
                                        // The icon changes before the worker starts, so the button
                                        // shows the filter as applied even if the filter routine
                                        // then fails on the worker thread.
                                        buttonSettingView.Image = Resources.filter_applied;

                                        // The wait form is created here on the UI thread. The
                                        // worker touches it only through Invoke, which runs the
                                        // Close call on the thread that owns the form.
                                        WaitForm m_WaitForm = new WaitForm(8);
                                        // The lambda captures finfo and m_WaitForm. The filter
                                        // routine therefore works on the folder found above while
                                        // this thread sits in the wait form's modal loop, and the
                                        // storage it came from stays open until that loop ends.
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                // m_instanceBool is raised before the work and
                                                // lowered only after the worker has asked the wait
                                                // form to close.
                                                m_instanceBool = true;
                                                FunToFilterMailItemPST(finfo);
                                                // Closing the wait form is what lets the ShowDialog
                                                // call below return on the UI thread. Invoke blocks
                                                // the worker until the close has run there, and only
                                                // then is m_instanceBool cleared.
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        // The thread must start before ShowDialog, because
                                        // ShowDialog does not return until the form is closed.
                                        // With the two lines swapped, the UI thread would wait
                                        // with no worker running to close the form.
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }
                                    else if (m_ResetFilter)
                                    {
                                        // A reset swaps back to the no-filter icon and calls
                                        // NodeDualclick on a worker, with the same wait-form
                                        // handshake as the filter path. No PST filter routine is
                                        // involved.
                                        buttonSettingView.Image = Resources.filter_null;
                                        WaitForm m_WaitForm = new WaitForm(10);
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                m_instanceBool = true;
                                                NodeDualclick();
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }
                                    break;
                                }
                            // Contact folders get their own dialog and pass the folder to
                            // FunToFilterContactItemPST; their reset path is the same as for mail
                            // folders.
                            case "IPF.Contact":
                                {
                                    FilterContactItem frmFilterContactItem = new FilterContactItem();
                                    frmFilterContactItem.ShowDialog();

                                    // This branch alone waits, after ShowDialog has returned,
                                    // until the contact dialog's Visible property reads false
                                    // before checking the outcome flags.
                                    while (frmFilterContactItem.Visible)
                                    { }

                                    if (m_BoolFilter)
                                    {
                                        buttonSettingView.Image = Resources.filter_applied;

                                        WaitForm m_WaitForm = new WaitForm(8);
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                m_instanceBool = true;
                                                FunToFilterContactItemPST(finfo);
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }
                                    else if (m_ResetFilter)
                                    {
                                        buttonSettingView.Image = Resources.filter_null;

                                        WaitForm m_WaitForm = new WaitForm(10);
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                m_instanceBool = true;
                                                NodeDualclick();
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }
                                    break;
                                }
                            // Appointment folders differ from mail folders only in the dialog
                            // class and the worker routine, FunToFilterCalendarItemPST; the icon
                            // changes and the wait-form handling are the same.
                            case "IPF.Appointment":
                                {
                                    FilterCalendarItem frmFilterCalendarItem = new FilterCalendarItem();
                                    frmFilterCalendarItem.ShowDialog();

                                    if (m_BoolFilter)
                                    {
                                        buttonSettingView.Image = Resources.filter_applied;

                                        WaitForm m_WaitForm = new WaitForm(8);
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                m_instanceBool = true;
                                                FunToFilterCalendarItemPST(finfo);
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }
                                    else if (m_ResetFilter)
                                    {
                                        buttonSettingView.Image = Resources.filter_null;
                                        WaitForm m_WaitForm = new WaitForm(10);
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                m_instanceBool = true;
                                                NodeDualclick();
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }

                                    break;
                                }
                            // Task folders follow the same pattern with FilterTaskItem and
                            // FunToFilterTaskItemPST.
                            case "IPF.Task":
                                {
                                    FilterTaskItem frmFilterTaskItem = new FilterTaskItem();
                                    frmFilterTaskItem.ShowDialog();

                                    if (m_BoolFilter)
                                    {
                                        buttonSettingView.Image = Resources.filter_applied;

                                        WaitForm m_WaitForm = new WaitForm(8);
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                m_instanceBool = true;
                                                FunToFilterTaskItemPST(finfo);
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }
                                    else if (m_ResetFilter)
                                    {
                                        buttonSettingView.Image = Resources.filter_null;

                                        WaitForm m_WaitForm = new WaitForm(10);
                                        Thread m_Thread = new Thread(() =>
                                        {
                                            try
                                            {
                                                m_instanceBool = true;
                                                NodeDualclick();
                                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                                m_instanceBool = false;
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        });
                                        m_Thread.Start();
                                        m_WaitForm.ShowDialog();
                                    }
                                    break;
                                }
                        }
                    }

                    // Disposal comes after the switch. Each WaitForm.ShowDialog above returns only
                    // once its form is closed, which the worker does at the end of its run, so the
                    // storage stays open for the whole filter or reset on the worker thread.
                    // Setting m_PS to null afterwards keeps the field from holding a disposed
                    // storage.
                    if (m_PS != null)
                    {
                        m_PS.Dispose();
                        m_PS = null;
                    }
                }
                else if (m_ViewType.Equals("MBOX Root Folder") || m_ViewType.Equals("MBOX File") || m_ViewType.Equals("MBOX Folder"))
                {
                    // The cast is outside this branch's try. A tag that is not a FolderIdGetSet
                    // throws InvalidCastException into the outermost catch, which logs it and
                    // shows an error box owned by this form. A null tag casts to a null FIG
                    // without error.
                    FolderIdGetSet FIG = (FolderIdGetSet)m_ViewNode.Tag;

                    try
                    {
                        FilterMailItem frmFilterMailItem = new FilterMailItem();
                        // Every non-PST source uses the mail filter dialog, whatever its file
                        // format.
                        frmFilterMailItem.ShowDialog();

                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm m_WaitForm = new WaitForm(8);
                            // The wait-form close at the end of this lambda sits after the
                            // try/catch, so it runs whether the scan finished or threw.
                            Thread m_Thread = new Thread(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    // The whole mailbox is loaded into a list at once. If the node
                                    // tag was null, FIG is null here, and the null-reference
                                    // exception from reading FIG.Path goes to the catch below,
                                    // which logs it without a message box.
                                    List<MailMessage> ms = funToReadMBOX(FIG.Path);

                                    List<MailMessage> listMail = new List<MailMessage>();
                                    List<int> listInt = new List<int>();
                                    // cnt counts every message in the mailbox, not the matches.
                                    int cnt = ms.Count;

                                    // An empty mailbox skips the whole update: the grid keeps its
                                    // previous rows and the label its previous text. A non-empty
                                    // mailbox with no matches still clears the grid.
                                    if (cnt > 0)
                                    {
                                        for (int i = 0; i < cnt; i++)
                                        {
                                            try
                                            {
                                                // Each MailMessage is converted to a MapiMessage
                                                // only for the filter test. The original
                                                // MailMessage, not the converted copy, is stored and
                                                // shown.
                                                if (FunToCheckFilterMailItemAll(MapiMessage.FromMailMessage(ms[i])))
                                                {
                                                    listMail.Add(ms[i]);
                                                    // listInt records each match's position in the full
                                                    // mailbox list and runs parallel to listMail. If
                                                    // there are five messages and the ones at positions
                                                    // 1 and 3 match, listMail holds two messages and
                                                    // listInt holds 1 and 3, so toAddEMLItem later
                                                    // receives 1 and 3 rather than 0 and 1.
                                                    listInt.Add(i);
                                                }
                                            }
                                            catch (Exception ee)
                                            {
                                                // A message that fails conversion or the filter test
                                                // is logged with its stack trace and skipped; the
                                                // loop goes on with the next index.
                                                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        // This code runs on the worker, so each control update is
                                        // marshalled to the UI thread through Invoke. The grid is
                                        // cleared only after all messages have been tested, so the
                                        // old rows stay visible during the scan.
                                        dataGridView1.Invoke((System.Action)(() => dataGridView1.Rows.Clear()));
                                        // Both paging buttons are disabled, and all matches are
                                        // added in the single loop below.
                                        buttonForward.Invoke((System.Action)(() => buttonForward.Enabled = false));
                                        buttonBack.Invoke((System.Action)(() => buttonBack.Enabled = false));
                                        // The label reports the matches as one range: with 2
                                        // matches it reads "0 to 2 items of 2", and with no
                                        // matches in a non-empty mailbox it reads "0 to 0 items of
                                        // 0".
                                        labelCountShow.Invoke((System.Action)(() => labelCountShow.Text = "0 to " + listMail.Count + " items of " + listMail.Count));

                                        if (listMail.Count > 0)
                                        {
                                            for (int i = 0; i < listMail.Count; i++)
                                            {
                                                // Each match goes to toAddEMLItem with its mailbox
                                                // position from listInt and an empty string as the
                                                // third argument. The call is made from the worker
                                                // thread.
                                                toAddEMLItem(listMail[i], listInt[i], "");
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");

                                        // Every error is logged. A message box appears only when
                                        // the text differs from the standard null-reference
                                        // message, so an exception with exactly that message, such
                                        // as one from a null tag, is logged silently.
                                        if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                // Nothing can escape the try/catch above, because the catch body
                                // has its own try, so this close is always reached once the scan
                                // ends.
                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                m_instanceBool = false;
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                        else if (m_ResetFilter)
                        {
                            // An MBOX reset does not read the file here; it runs NodeDualclick on
                            // a worker exactly as the PST branch does.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm m_WaitForm = new WaitForm(10);
                            Thread m_Thread = new Thread(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    NodeDualclick();
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                    }
                    catch (Exception ee)
                    {
                        // This catch handles UI-thread failures within the MBOX branch, such as
                        // creating or showing the filter dialog, and reports them with an
                        // information icon. The inner try stops a failing log write or message box
                        // from reaching the outermost catch.
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");

                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("EML Folder"))
                {
                    // As in the MBOX branch, this cast is outside the branch's try, so a tag of
                    // the wrong type goes to the outermost catch.
                    FolderIdGetSet FIG = (FolderIdGetSet)m_ViewNode.Tag;

                    try
                    {
                        FilterMailItem frmFilterMailItem = new FilterMailItem();
                        frmFilterMailItem.ShowDialog();

                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm m_WaitForm = new WaitForm(8);
                            Thread m_Thread = new Thread(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    string[] files = null;

                                    try
                                    {
                                        // Only files directly inside the folder are listed,
                                        // because GetFiles without a SearchOption does not search
                                        // subfolders.
                                        files = System.IO.Directory.GetFiles(m_ViewFolder, "*.eml");
                                    }
                                    catch (Exception)
                                    {
                                        // If the first listing throws, the path is rewritten into
                                        // the \\?\ extended-length form, which lifts the usual
                                        // Win32 path-length limit, and the listing is tried once
                                        // more.
                                        try
                                        {
                                            // A UNC path loses its leading backslashes and gains
                                            // the \\?\UNC\ prefix, so \\server\share\mail becomes
                                            // \\?\UNC\server\share\mail. A path that already
                                            // starts with \\?\ is left alone.
                                            if (m_ViewFolder.StartsWith("\\\\") && !m_ViewFolder.StartsWith("\\\\?\\"))
                                            {
                                                // The rewritten path is stored back into the field
                                                // m_ViewFolder, so every later read of it, including
                                                // by other branches and on the next click, sees the
                                                // prefixed form.
                                                m_ViewFolder = m_ViewFolder.TrimStart(new[] { '\\' });
                                                m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                            }
                                            // A drive path such as C:\mail becomes \\?\C:\mail. A
                                            // path changed by the UNC step already starts with
                                            // \\?\, so it is not prefixed a second time.
                                            if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith("\\\\?\\"))
                                            {
                                                m_ViewFolder = "\\\\?\\" + m_ViewFolder;
                                            }

                                            // If this second attempt also throws, the empty catch
                                            // leaves files null.
                                            files = System.IO.Directory.GetFiles(m_ViewFolder, "*.eml");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                    // When files is null, reading Length throws a null-reference
                                    // exception, which the catch below logs without a message box.
                                    // An empty folder gives cnt 0 and leaves the grid and label
                                    // untouched.
                                    int cnt = files.Length;
                                    if (cnt > 0)
                                    {
                                        // listMail and fileName grow together, one entry per
                                        // match, so index i in one list refers to the same message
                                        // as index i in the other. The toAddMSGItem loop below
                                        // depends on that pairing.
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> fileName = new List<string>();
                                        List<int> listInt = new List<int>();
                                        for (int i = 0; i < cnt; i++)
                                        {
                                            try
                                            {
                                                // A new options object is built for each file. Each
                                                // .eml file is loaded straight into a MapiMessage,
                                                // the type the filter test takes, so unlike the MBOX
                                                // path no conversion is needed.
                                                EmlLoadOptions emlLoadOptions = new EmlLoadOptions() { PreserveTnefAttachments = true };
                                                MapiMessage mapiMessage = MapiMessage.Load(files[i], emlLoadOptions);

                                                if (FunToCheckFilterMailItemAll(mapiMessage))
                                                {
                                                    listMail.Add(mapiMessage);
                                                    fileName.Add(files[i]);
                                                }
                                            }
                                            catch (Exception ee)
                                            {
                                                // A file that cannot be loaded or tested is logged
                                                // and skipped, and the scan continues with the
                                                // remaining files.
                                                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        // This is the same UI reset as in the MBOX path, again
                                        // marshalled to the UI thread through Invoke and run only
                                        // when the folder held at least one file.
                                        dataGridView1.Invoke((System.Action)(() => dataGridView1.Rows.Clear()));
                                        buttonForward.Invoke((System.Action)(() => buttonForward.Enabled = false));
                                        buttonBack.Invoke((System.Action)(() => buttonBack.Enabled = false));
                                        labelCountShow.Invoke((System.Action)(() => labelCountShow.Text = "0 to " + listMail.Count + " items of " + listMail.Count));
                                        if (listMail.Count > 0)
                                        {
                                            for (int i = 0; i < listMail.Count; i++)
                                            {
                                                // Each match is passed with its full path as
                                                // returned by GetFiles; after a retried listing,
                                                // that path carries the \\?\ prefix added above.
                                                toAddMSGItem(listMail[i], fileName[i]);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                        // As with MBOX, every error is logged, and a message box
                                        // appears only for messages other than the standard
                                        // null-reference text.
                                        if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                // Close and the flag reset sit after the try/catch, so they run
                                // for both a finished and a failed scan.
                                m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                m_instanceBool = false;
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                        else if (m_ResetFilter)
                        {
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm m_WaitForm = new WaitForm(10);
                            Thread m_Thread = new Thread(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    NodeDualclick();
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                    }
                    catch (Exception ee)
                    {
                        // Unlike the MBOX branch, this catch has no inner try, so an exception
                        // while logging or showing the box here goes on to the outermost catch.
                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                        TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (m_ViewType.Equals("EMLX Folder"))
                {
                    FolderIdGetSet FIG = (FolderIdGetSet)m_ViewNode.Tag;

                    try
                    {
                        FilterMailItem frmFilterMailItem = new FilterMailItem();
                        frmFilterMailItem.ShowDialog();

                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm m_WaitForm = new WaitForm(8);
                            Thread m_Thread = new Thread(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    string[] files = null;

                                    try
                                    {
                                        // Only the top level of the folder is listed here, as in
                                        // the EML branch.
                                        files = System.IO.Directory.GetFiles(m_ViewFolder, "*.emlx");
                                    }
                                    catch (Exception)
                                    {
                                        try
                                        {
                                            // This is the same rewrite as for EML folders. The
                                            // changed m_ViewFolder is shared with every other
                                            // branch that reads the field.
                                            if (m_ViewFolder.StartsWith("\\\\") && !m_ViewFolder.StartsWith("\\\\?\\"))
                                            {
                                                m_ViewFolder = m_ViewFolder.TrimStart(new[] { '\\' });
                                                m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                            }
                                            if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith("\\\\?\\"))
                                            {
                                                m_ViewFolder = "\\\\?\\" + m_ViewFolder;
                                            }

                                            files = System.IO.Directory.GetFiles(m_ViewFolder, "*.emlx");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                    int cnt = files.Length;
                                    if (cnt > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> fileName = new List<string>();
                                        List<int> listInt = new List<int>();
                                        for (int i = 0; i < cnt; i++)
                                        {
                                            try
                                            {
                                                // EMLX files use EmlxLoadOptions instead of
                                                // EmlLoadOptions. The result is still a MapiMessage,
                                                // so the same filter test and the same toAddMSGItem
                                                // call apply.
                                                EmlxLoadOptions options = new EmlxLoadOptions() { PreserveEmbeddedMessageFormat = true };
                                                MapiMessage mapiMessage = MapiMessage.Load(files[i], options);

                                                if (FunToCheckFilterMailItemAll(mapiMessage))
                                                {
                                                    listMail.Add(mapiMessage);
                                                    fileName.Add(files[i]);
                                                }
                                            }
                                            catch (Exception ee)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke((System.Action)(() => dataGridView1.Rows.Clear()));
                                        buttonForward.Invoke((System.Action)(() => buttonForward.Enabled = false));
                                        buttonBack.Invoke((System.Action)(() => buttonBack.Enabled = false));
                                        labelCountShow.Invoke((System.Action)(() => labelCountShow.Text = "0 to " + listMail.Count + " items of " + listMail.Count));
                                        if (listMail.Count > 0)
                                        {
                                            for (int i = 0; i < listMail.Count; i++)
                                            {
                                                toAddMSGItem(listMail[i], fileName[i]);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                        if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                // Here the closing Invoke has its own try, so an exception from it
                                // is swallowed. In that case m_instanceBool keeps its value,
                                // because the assignment comes after the Invoke inside the same
                                // try.
                                try
                                {
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                        else if (m_ResetFilter)
                        {
                            buttonSettingView.Image = Resources.filter_null;
                            WaitForm m_WaitForm = new WaitForm(10);
                            Thread m_Thread = new Thread(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    NodeDualclick();
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                    }
                    catch (Exception ee)
                    {
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("MSG Folder"))
                {
                    FolderIdGetSet FIG = (FolderIdGetSet)m_ViewNode.Tag;

                    try
                    {
                        FilterMailItem frmFilterMailItem = new FilterMailItem();
                        frmFilterMailItem.ShowDialog();

                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm m_WaitForm = new WaitForm(8);
                            Thread m_Thread = new Thread(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    string[] files = null;

                                    try
                                    {
                                        // Only the top level of the folder is listed; on failure
                                        // the same extended-length retry as above rewrites
                                        // m_ViewFolder.
                                        files = System.IO.Directory.GetFiles(m_ViewFolder, "*.msg");
                                    }
                                    catch (Exception)
                                    {
                                        try
                                        {
                                            if (m_ViewFolder.StartsWith("\\\\") && !m_ViewFolder.StartsWith("\\\\?\\"))
                                            {
                                                m_ViewFolder = m_ViewFolder.TrimStart(new[] { '\\' });
                                                m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                            }
                                            if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith("\\\\?\\"))
                                            {
                                                m_ViewFolder = "\\\\?\\" + m_ViewFolder;
                                            }

                                            files = System.IO.Directory.GetFiles(m_ViewFolder, "*.msg");
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                    int cnt = files.Length;
                                    if (cnt > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> fileName = new List<string>();
                                        List<int> listInt = new List<int>();
                                        for (int i = 0; i < cnt; i++)
                                        {
                                            try
                                            {
                                                // Loading happens inside the per-file try, so one
                                                // unreadable .msg file is logged and skipped without
                                                // stopping the others.
                                                MsgLoadOptions msgLoadOptions = new MsgLoadOptions() { PreserveTnefAttachments = true };
                                                MapiMessage mapiMessage = MapiMessage.Load(files[i], msgLoadOptions);

                                                if (FunToCheckFilterMailItemAll(mapiMessage))
                                                {
                                                    listMail.Add(mapiMessage);
                                                    fileName.Add(files[i]);
                                                }
                                            }
                                            catch (Exception ee)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke((System.Action)(() => dataGridView1.Rows.Clear()));
                                        buttonForward.Invoke((System.Action)(() => buttonForward.Enabled = false));
                                        buttonBack.Invoke((System.Action)(() => buttonBack.Enabled = false));
                                        labelCountShow.Invoke((System.Action)(() => labelCountShow.Text = "0 to " + listMail.Count + " items of " + listMail.Count));
                                        if (listMail.Count > 0)
                                        {
                                            for (int i = 0; i < listMail.Count; i++)
                                            {
                                                // The grid receives each matching MapiMessage
                                                // together with the path it was loaded from, in the
                                                // order GetFiles returned them.
                                                toAddMSGItem(listMail[i], fileName[i]);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                        if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                // As in the EMLX folder branch, a failure while closing the wait
                                // form is swallowed and leaves m_instanceBool unchanged.
                                try
                                {
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                        else if (m_ResetFilter)
                        {
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm m_WaitForm = new WaitForm(10);
                            Thread m_Thread = new Thread(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    NodeDualclick();
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                    }
                    catch (Exception ee)
                    {
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("EML File"))
                {
                    FolderIdGetSet FIG = (FolderIdGetSet)m_ViewNode.Tag;

                    try
                    {
                        FilterMailItem frmFilterMailItem = new FilterMailItem();
                        frmFilterMailItem.ShowDialog();

                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm m_WaitForm = new WaitForm(8);
                            Thread m_Thread = new Thread(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    // If the tag was null, FIG is null here; if FIG.files is null,
                                    // the Length read below throws. Either way the null-reference
                                    // exception reaches the catch below and is only logged.
                                    string[] files = FIG.files;

                                    int cnt = files.Length;
                                    // An empty list gives cnt 0, so the grid and label keep their
                                    // previous contents.
                                    if (cnt > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> fileName = new List<string>();
                                        List<int> listInt = new List<int>();
                                        for (int i = 0; i < cnt; i++)
                                        {
                                            try
                                            {
                                                // Each file is loaded exactly as in the EML folder
                                                // branch, so a given message passes or fails the
                                                // filter the same way in either view.
                                                EmlLoadOptions emlLoadOptions = new EmlLoadOptions() { PreserveTnefAttachments = true };
                                                MapiMessage mapiMessage = MapiMessage.Load(files[i], emlLoadOptions);

                                                if (FunToCheckFilterMailItemAll(mapiMessage))
                                                {
                                                    listMail.Add(mapiMessage);
                                                    fileName.Add(files[i]);
                                                }
                                            }
                                            catch (Exception ee)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke((System.Action)(() => dataGridView1.Rows.Clear()));
                                        buttonForward.Invoke((System.Action)(() => buttonForward.Enabled = false));
                                        buttonBack.Invoke((System.Action)(() => buttonBack.Enabled = false));
                                        labelCountShow.Invoke((System.Action)(() => labelCountShow.Text = "0 to " + listMail.Count + " items of " + listMail.Count));
                                        if (listMail.Count > 0)
                                        {
                                            for (int i = 0; i < listMail.Count; i++)
                                            {
                                                // Matches are shown through the same toAddMSGItem
                                                // call as the folder views, each paired with its
                                                // path from the tag's list.
                                                toAddMSGItem(listMail[i], fileName[i]);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                        if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                try
                                {
                                    // As in the folder branches, the close and the flag reset run
                                    // after both a finished and a failed scan, and a failed close
                                    // is swallowed.
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                        else if (m_ResetFilter)
                        {
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm m_WaitForm = new WaitForm(10);
                            Thread m_Thread = new Thread(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    NodeDualclick();
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                    }
                    catch (Exception ee)
                    {
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("EMLX File"))
                {
                    FolderIdGetSet FIG = (FolderIdGetSet)m_ViewNode.Tag;

                    try
                    {
                        FilterMailItem frmFilterMailItem = new FilterMailItem();
                        frmFilterMailItem.ShowDialog();

                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm m_WaitForm = new WaitForm(8);
                            Thread m_Thread = new Thread(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    // The list comes from the node tag, so the same null cases as
                                    // in the EML File branch apply.
                                    string[] files = FIG.files;

                                    int cnt = files.Length;
                                    if (cnt > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> fileName = new List<string>();
                                        List<int> listInt = new List<int>();
                                        for (int i = 0; i < cnt; i++)
                                        {
                                            try
                                            {
                                                // EmlxLoadOptions are built for each file, as in the
                                                // EMLX folder branch, and the result is tested as a
                                                // MapiMessage.
                                                EmlxLoadOptions options = new EmlxLoadOptions() { PreserveEmbeddedMessageFormat = true };
                                                MapiMessage mapiMessage = MapiMessage.Load(files[i], options);

                                                if (FunToCheckFilterMailItemAll(mapiMessage))
                                                {
                                                    listMail.Add(mapiMessage);
                                                    fileName.Add(files[i]);
                                                }
                                            }
                                            catch (Exception ee)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke((System.Action)(() => dataGridView1.Rows.Clear()));
                                        buttonForward.Invoke((System.Action)(() => buttonForward.Enabled = false));
                                        buttonBack.Invoke((System.Action)(() => buttonBack.Enabled = false));
                                        labelCountShow.Invoke((System.Action)(() => labelCountShow.Text = "0 to " + listMail.Count + " items of " + listMail.Count));
                                        if (listMail.Count > 0)
                                        {
                                            for (int i = 0; i < listMail.Count; i++)
                                            {
                                                toAddMSGItem(listMail[i], fileName[i]);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                        if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                try
                                {
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                        else if (m_ResetFilter)
                        {
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm m_WaitForm = new WaitForm(10);
                            Thread m_Thread = new Thread(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    NodeDualclick();
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                    }
                    catch (Exception ee)
                    {
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");

                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("MSG File"))
                {
                    FolderIdGetSet FIG = (FolderIdGetSet)m_ViewNode.Tag;

                    try
                    {
                        FilterMailItem frmFilterMailItem = new FilterMailItem();
                        frmFilterMailItem.ShowDialog();

                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm m_WaitForm = new WaitForm(8);
                            Thread m_Thread = new Thread(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    // The paths come from the node tag; a null tag or a null list
                                    // ends in the logged null-reference case.
                                    string[] files = FIG.files;

                                    int cnt = files.Length;
                                    if (cnt > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> fileName = new List<string>();
                                        List<int> listInt = new List<int>();
                                        for (int i = 0; i < cnt; i++)
                                        {
                                            try
                                            {
                                                MsgLoadOptions msgLoadOptions = new MsgLoadOptions() { PreserveTnefAttachments = true };
                                                // Each .msg file is loaded with its own options
                                                // object inside the per-file try, so a bad file is
                                                // logged and skipped.
                                                MapiMessage mapiMessage = MapiMessage.Load(files[i], msgLoadOptions);

                                                if (FunToCheckFilterMailItemAll(mapiMessage))
                                                {
                                                    listMail.Add(mapiMessage);
                                                    fileName.Add(files[i]);
                                                }
                                            }
                                            catch (Exception ee)
                                            {
                                                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke((System.Action)(() => dataGridView1.Rows.Clear()));
                                        buttonForward.Invoke((System.Action)(() => buttonForward.Enabled = false));
                                        buttonBack.Invoke((System.Action)(() => buttonBack.Enabled = false));
                                        labelCountShow.Invoke((System.Action)(() => labelCountShow.Text = "0 to " + listMail.Count + " items of " + listMail.Count));
                                        if (listMail.Count > 0)
                                        {
                                            for (int i = 0; i < listMail.Count; i++)
                                            {
                                                // Each match is added with its path, exactly as in
                                                // the other file and folder branches.
                                                toAddMSGItem(listMail[i], fileName[i]);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ee)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                                        if (!ee.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                try
                                {
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                        else if (m_ResetFilter)
                        {
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm m_WaitForm = new WaitForm(10);
                            Thread m_Thread = new Thread(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    NodeDualclick();
                                    m_WaitForm.Invoke((System.Action)(() => m_WaitForm.Close()));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            });
                            m_Thread.Start();
                            m_WaitForm.ShowDialog();
                        }
                    }
                    catch (Exception ee)
                    {
                        try
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // This catch handles UI-thread failures that escape the branch handlers: a null
                // m_ViewType, a tag of the wrong type, a failure opening the PST or finding its
                // folder, or a failed log write in the EML folder catch. Unlike the others, it
                // shows a plain MessageBox owned by this form with an error icon.
                WriteLog(DateTime.Now.ToString() + "___" + ee.Message + "\n" + ee.StackTrace + "\n______________________________________\n\n\n");
                MessageBox.Show(this, ee.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
