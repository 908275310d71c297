/*
 * Filters the message list shown for the currently viewed source, or resets it to the unfiltered
 * view. A filter dialog is picked from m_ViewType, and for OST/PST folders also from the folder's
 * container class; every MBOX, EML, EMLX and MSG source uses the mail dialog. After the dialog
 * closes, the flags m_BoolFilter and m_ResetFilter decide whether a filter job or a reset job
 * starts on a worker thread. While that job runs, a modal WaitForm blocks this handler, and the
 * job closes the form through Invoke when it is done. For file-based sources the matching messages
 * reach the grid through toAddEMLItem or toAddMSGItem, and the PST store is disposed only after
 * its job has finished.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using Aspose.Email.Mapi;
using System.IO;
using RenbeRix.Properties;
using System.Threading;
using Aspose.Email.Storage.Pst;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Runs on the UI thread. Each wait form is shown modally and is closed by the job it waits
        /// for, so the handler normally returns only after that job has ended. A second click
        /// therefore cannot start a job while one from this handler is still running.
        /// </summary>
        private void buttonSettingView_Click_1(object sender, EventArgs e)
        {
            // A stored filter status of "New" turns off every view-filter flag in
            // ClassForValueStore before any dialog opens, so no criteria carry over from an
            // earlier filter. Any other status leaves the flags as they were.
            if (ClassForValueStore.M_FilterStatus.Equals("New"))
            {
                // Twenty-four flags are cleared in this block. A flag added to ClassForValueStore
                // must also be cleared here, or it will survive a switch to "New".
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
            // Both outcome flags are cleared before the dialog so that a value left from an
            // earlier click cannot start a job. Only a value set while the dialog below is open
            // selects the filter or reset branch. If neither flag is set afterwards, the click
            // ends without further work.
            m_ResetFilter = false;
            m_BoolFilter = false;
            // Exceptions raised on the UI thread that no inner handler catches end up in the catch
            // at the bottom. Examples are a failure to open the PST or a failed cast of
            // m_ViewNode.Tag. Exceptions inside worker threads are not caught here, because they
            // happen on another thread.
            try
            {
                // For OST/PST, m_ViewFile is the store file and m_ViewFolder holds a folder ID. In
                // the folder branches further down, m_ViewFolder holds a directory path instead.
                if (m_ViewType.Equals("OST/PST"))
                {
                    // The opened store is kept in the field m_PS for the whole job and released in
                    // the block after the container-class checks.
                    m_PS = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(m_ViewFile, false);
                    m_PS.GetFolderById(m_ViewFolder);
                    Aspose.Email.Storage.Pst.FolderInfo finfo = null;
                    // If no folder has this ID, finfo stays null. In that case no dialog opens and
                    // the store is disposed straight away below.
                    m_PS.TryToGetFolderById(m_ViewFolder, out finfo);
                    if (finfo != null)
                    {
                        // Folders with the mail classes get the mail filter: "IPF.Note" in either
                        // spelling, "IPF.Imap", and an empty class string. The comparisons are
                        // exact, so a class with a suffix such as "IPF.Note.X" matches none of the
                        // four branches and nothing is shown.
                        if (finfo.ContainerClass == "IPF.Note" ||
                            finfo.ContainerClass == "IPF.Imap" || finfo.ContainerClass == "IPF.NOTE" ||
                            finfo.ContainerClass == "")
                        {
                            // The dialog is modal, owned by this window and capped at its current
                            // size. The code below runs only after the user closes it.
                            new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                            // A filter was chosen, so the button icon changes to the applied image
                            // before the work begins.
                            if (m_BoolFilter)
                            {
                                buttonSettingView.Image = Resources.filter_applied;


                                // The wait form is created here but shown only after the worker
                                // has started. Its ShowDialog call then holds this handler until
                                // the worker closes it.
                                WaitForm progressDialog = new WaitForm(8);

                                // The lambda captures finfo from this scope. It filters the folder
                                // of the still-open store, which is why m_PS may be disposed only
                                // after the wait form has closed.
                                Thread filterThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    // m_instanceBool is true from here until after the wait form
                                    // has been closed, covering the whole background job.
                                    m_instanceBool = true;

                                    // FunToFilterMailItemPST receives the FolderInfo found above
                                    // and does the mail filtering for the PST folder on this
                                    // worker thread.
                                    FunToFilterMailItemPST(finfo);

                                    // A form must be closed on the thread that owns it, so Close
                                    // is marshalled to the UI thread. Invoke waits until the UI
                                    // thread has run it, which is possible because ShowDialog
                                    // keeps a message loop running.
                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    // This is reached only after Invoke has returned, so the wait
                                    // form is already closed when the flag drops.
                                    m_instanceBool = false;
                                }
                    ));

                                // The thread must start before ShowDialog. ShowDialog does not
                                // return until the form is closed, and only the thread closes it.
                                filterThread.Start();


                                // Blocks here while pumping messages. This keeps the main window
                                // painting and lets the worker's Invoke calls run.
                                progressDialog.ShowDialog();

                            }
                            else if (m_ResetFilter)
                            {
                                // Reset was chosen, so the icon changes to the empty-filter image.
                                // The view is then rebuilt by NodeDualclick on a worker thread,
                                // using the same start-then-show pattern as the filter path.
                                buttonSettingView.Image = Resources.filter_null;

                                WaitForm progressDialog = new WaitForm(10);

                                Thread resetThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    m_instanceBool = true;

                                    // NodeDualclick runs off the UI thread here, so any control it
                                    // touches has to be reached through Invoke inside that method.
                                    NodeDualclick();

                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    m_instanceBool = false;
                                }
                    ));

                                resetThread.Start();


                                progressDialog.ShowDialog();
                            }
                        }
                        else if (finfo.ContainerClass == "IPF.Contact")
                        {
                            // Contact folders use FilterContactItem. It is set up in separate
                            // statements but with the same owner and size limit as the other
                            // dialogs.
                            FilterContactItem fci = new FilterContactItem();
                            fci.Owner = this;
                            fci.MaximumSize = this.Size;
                            fci.ShowDialog();
                            while (fci.Visible == true)
                            {
                                //do nothing
                            }
                            // From here the contact branch matches the mail branch, except for the
                            // routine the worker calls.
                            if (m_BoolFilter)
                            {
                                buttonSettingView.Image = Resources.filter_applied;

                                WaitForm progressDialog = new WaitForm(8);

                                Thread filterThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    m_instanceBool = true;

                                    // FunToFilterContactItemPST receives the same FolderInfo and
                                    // runs while the store stays open.
                                    FunToFilterContactItemPST(finfo);

                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    m_instanceBool = false;
                                }
                    ));

                                filterThread.Start();


                                progressDialog.ShowDialog();
                            }
                            else if (m_ResetFilter)
                            {
                                // The contact reset swaps the icon and rebuilds the view through
                                // NodeDualclick, exactly as in the mail branch.
                                buttonSettingView.Image = Resources.filter_null;

                                WaitForm progressDialog = new WaitForm(10);

                                Thread resetThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    m_instanceBool = true;

                                    NodeDualclick();

                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    m_instanceBool = false;
                                }
                    ));

                                resetThread.Start();


                                progressDialog.ShowDialog();
                            }
                        }
                        else if (finfo.ContainerClass == "IPF.Appointment")
                        {
                            // Calendar folders ("IPF.Appointment") get the calendar filter dialog.
                            new FilterCalendarItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                            if (m_BoolFilter)
                            {
                                buttonSettingView.Image = Resources.filter_applied;

                                WaitForm progressDialog = new WaitForm(8);

                                Thread filterThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    m_instanceBool = true;

                                    // FunToFilterCalendarItemPST does the calendar filtering for
                                    // the folder found above.
                                    FunToFilterCalendarItemPST(finfo);

                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    m_instanceBool = false;
                                }
                    ));

                                filterThread.Start();


                                progressDialog.ShowDialog();
                            }
                            else if (m_ResetFilter)
                            {
                                // The calendar reset takes the same steps as the other resets.
                                buttonSettingView.Image = Resources.filter_null;

                                WaitForm progressDialog = new WaitForm(10);

                                Thread resetThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    m_instanceBool = true;

                                    NodeDualclick();

                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    m_instanceBool = false;
                                }
                    ));

                                resetThread.Start();


                                progressDialog.ShowDialog();
                            }
                        }
                        else if (finfo.ContainerClass == "IPF.Task")
                        {
                            // Task folders ("IPF.Task") get the task filter dialog and otherwise
                            // follow the same steps.
                            new FilterTaskItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                            if (m_BoolFilter)
                            {
                                buttonSettingView.Image = Resources.filter_applied;

                                WaitForm progressDialog = new WaitForm(8);

                                Thread filterThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    m_instanceBool = true;

                                    // FunToFilterTaskItemPST does the task filtering on the worker
                                    // thread.
                                    FunToFilterTaskItemPST(finfo);

                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    m_instanceBool = false;
                                }
                    ));

                                filterThread.Start();


                                progressDialog.ShowDialog();
                            }
                            else if (m_ResetFilter)
                            {
                                // The task reset also rebuilds the view through NodeDualclick.
                                buttonSettingView.Image = Resources.filter_null;

                                WaitForm progressDialog = new WaitForm(10);

                                Thread resetThread = new Thread(
                                (ThreadStart)(() =>
                                {
                                    m_instanceBool = true;

                                    NodeDualclick();

                                    progressDialog.Invoke(
                                        (System.Action)delegate ()
                                        {
                                            progressDialog.Close();
                                        });


                                    m_instanceBool = false;
                                }
                    ));

                                resetThread.Start();


                                progressDialog.ShowDialog();
                            }
                        }
                    }
                    // Reached after any wait form shown above has closed, so no job is still
                    // reading the store. It also runs when finfo was null or no class matched.
                    // Setting m_PS to null marks the store as released, and the next click opens a
                    // fresh one at the top of this branch.
                    if (m_PS != null)
                    {
                        m_PS.Dispose();
                        m_PS = null;
                    }
                }
                else if (m_ViewType.Equals("MBOX Root Folder") || m_ViewType.Equals("MBOX File") || m_ViewType.Equals("MBOX Folder"))
                {
                    // The tag is cast before the inner try. A tag of another type therefore goes
                    // to the outermost catch, not to the handler of this branch.
                    FolderIdGetSet fgs = (FolderIdGetSet)m_ViewNode.Tag;
                    // This try covers the dialog, the thread setup and the wait form on the UI
                    // thread. Its catch shows failures with an information icon.
                    try
                    {
                        // MBOX sources always use the mail filter dialog.
                        new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm progressDialog = new WaitForm(8);

                            Thread filterThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                // Unlike the PST workers, this one wraps its whole job in a try. A
                                // failure therefore still reaches the Close call further down.
                                m_instanceBool = true;

                                try
                                {
                                    // funToReadMBOX reads the whole mailbox at fgs.Path into a
                                    // list first. Filtering happens afterwards, one message at a
                                    // time.
                                    List<MailMessage> listMBMail = funToReadMBOX(fgs.Path);
                                    List<MailMessage> listMail = new List<MailMessage>();
                                    // MaintainIndex grows in step with listMail and records where
                                    // each match sat in listMBMail.
                                    List<int> MaintainIndex = new List<int>();
                                    // An empty mailbox skips both the filtering and the grid
                                    // reset. The previous rows and label text then stay on screen.
                                    if (listMBMail.Count > 0)
                                    {

                                        int listCount = listMBMail.Count;
                                        for (int i = 0; i < listCount; i++)
                                        {
                                            try
                                            {
                                                // Each MailMessage is converted to a MapiMessage
                                                // only for the check, because
                                                // FunToCheckFilterMailItemAll takes a MapiMessage;
                                                // the original MailMessage is the one kept. If a
                                                // message fails to convert or check, it is logged
                                                // and skipped, so one bad message does not stop the
                                                // scan.
                                                if (FunToCheckFilterMailItemAll(Aspose.Email.Mapi.MapiMessage.FromMailMessage(listMBMail[i])) == true)
                                                {
                                                    // The message and its index are always added
                                                    // together, so the two lists stay aligned. Example:
                                                    // with five messages where positions 1 and 3 match,
                                                    // listMail holds those two messages and
                                                    // MaintainIndex holds 1 and 3.
                                                    listMail.Add(listMBMail[i]);
                                                    MaintainIndex.Add(i);
                                                }
                                            }
                                            catch (Exception exce)
                                            {
                                                // Every log entry here has the same layout: the
                                                // current time, "___", the exception message, a
                                                // newline and the stack trace, then a line of
                                                // underscores and blank lines.
                                                WriteLog(DateTime.Now + "___" + exce.Message + "\n" + exce.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        // This code runs on the worker thread, so the grid is
                                        // cleared through Invoke. Clearing waits until the whole
                                        // mailbox has been scanned, so the old rows stay visible
                                        // during the scan.
                                        dataGridView1.Invoke(
                                            (System.Action)delegate ()
                                            {
                                                dataGridView1.Rows.Clear();
                                            });
                                        // Forward and back stay disabled while the filtered list
                                        // is shown. Each control is updated through its own Invoke
                                        // call.
                                        buttonForward.Invoke((System.Action)delegate ()
                                        {
                                            buttonForward.Enabled = false;
                                        });

                                        buttonBack.Invoke((System.Action)delegate ()
                                        {
                                            buttonBack.Enabled = false;
                                        });
                                        // The MBOX label starts at 1. Two matches give "1 to 2
                                        // items of 2", and no matches give "1 to 0 items of 0".
                                        labelCountShow.Invoke((System.Action)delegate ()
                                        {
                                            labelCountShow.Text = 1.ToString() + " to " + (listMail.Count).ToString() + " items of " + (listMail.Count).ToString();
                                        });
                                        // The grid stays empty after clearing when nothing
                                        // matched.
                                        if (listMail.Count > 0)
                                        {
                                            for (int iaj = 0; iaj < listMail.Count; iaj++)
                                            {
                                                // Rows are added in mailbox order. The second
                                                // argument is the message's position in the
                                                // unfiltered list, so in the example above the calls
                                                // get 1 and 3, not 0 and 1. The third argument is
                                                // always an empty string here.
                                                toAddEMLItem(listMail[iaj], MaintainIndex[iaj], "");
                                            }
                                        }

                                    }
                                }
                                catch (Exception excec)
                                {
                                    // Logs the failure, then shows an error box unless the message
                                    // equals the standard null-reference text. Failures with that
                                    // text are only logged.
                                    try
                                    {
                                        WriteLog(DateTime.Now + "___" + excec.Message + "\n" + excec.StackTrace + "\n______________________________________\n\n\n");
                                        if (!excec.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            // TopMostMessageBox is given the application name from
                                            // CForLaunchUp.m_Universal_Name as its caption. The
                                            // same call appears in every worker handler.
                                            TopMostMessageBox.Show(excec.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception exce)
                                    {

                                    }

                                }


                                // Both the success path and the failure path fall through to here,
                                // so the wait form closes either way and the blocked handler
                                // continues.
                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            filterThread.Start();


                            progressDialog.ShowDialog();

                        }
                        else if (m_ResetFilter)
                        {
                            // The MBOX reset runs NodeDualclick on a worker thread, the same as
                            // the PST resets.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm progressDialog = new WaitForm(10);

                            Thread resetThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                NodeDualclick();

                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            resetThread.Start();


                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception es1)
                    {
                        try
                        {
                            WriteLog(DateTime.Now + "___" + es1.Message + "\n" + es1.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(es1.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception exce)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("EML Folder"))
                {
                    // fgs is cast here, but the directory listed below comes from m_ViewFolder.
                    FolderIdGetSet fgs = (FolderIdGetSet)m_ViewNode.Tag;
                    try
                    {

                        new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm progressDialog = new WaitForm(8);

                            Thread filterThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                // The worker's try covers listing, loading and grid updates. Any
                                // uncaught failure goes to the logging catch, and the wait form
                                // still closes afterwards.
                                try
                                {
                                    string[] emlFiles = null;
                                    // The first listing uses the path as stored. The path is
                                    // rewritten only if that call throws.
                                    try
                                    {
                                        emlFiles = System.IO.Directory.GetFiles(m_ViewFolder, "*.eml");
                                    }
                                    catch (Exception exa)
                                    {
                                        try
                                        {

                                            // A network path such as "\\server\share\mail" has its
                                            // leading backslashes trimmed to "server\share\mail".
                                            // It is then prefixed to become
                                            // "\\?\UNC\server\share\mail", the Windows
                                            // extended-length form for shares. A path that already
                                            // starts with "\\?\" is left alone.
                                            if (m_ViewFolder.StartsWith(@"\\") && !m_ViewFolder.StartsWith(@"\\?\"))
                                            {
                                                // TrimStart removes every leading backslash, however
                                                // many there are.
                                                m_ViewFolder = m_ViewFolder.TrimStart('\\');
                                                // The field itself is changed, so later listings and
                                                // any other code that reads m_ViewFolder see the
                                                // prefixed form.
                                                m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                            }

                                            // A drive-letter path such as "C:\Mail" becomes
                                            // "\\?\C:\Mail". A path already rewritten by the UNC
                                            // step starts with "\\?\" and is skipped here.
                                            if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith(@"\\?\"))
                                            {
                                                m_ViewFolder = @"\\?\" + m_ViewFolder;
                                            }

                                            // This retry uses the rewritten path with the same
                                            // "*.eml" pattern.
                                            emlFiles = System.IO.Directory.GetFiles(m_ViewFolder, "*.eml");
                                        }
                                        catch (Exception ericm)
                                        {
                                            // If the retry also throws, its message is captured
                                            // and emlFiles stays null. Reading Length below then
                                            // throws, and the outer catch of this job handles it.
                                            string mdfom = ericm.Message;
                                        }
                                    }
                                    // A folder with no .eml files skips the grid reset, so the
                                    // previous rows remain.
                                    int emlCount = emlFiles.Length;
                                    if (emlCount > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        // mailPath grows in step with listMail, so entry i of each
                                        // list refers to the same file.
                                        List<string> mailPath = new List<string>();
                                        List<int> MaintainIndex = new List<int>();
                                        for (int index = 0; index < emlCount; index++)
                                        {
                                            try
                                            {
                                                // A new EmlLoadOptions is built for each file with
                                                // PreserveTnefAttachments turned on. The file is
                                                // loaded directly as a MapiMessage, which is both
                                                // checked and kept.
                                                Aspose.Email.EmlLoadOptions elo = new Aspose.Email.EmlLoadOptions();
                                                elo.PreserveTnefAttachments = true;
                                                MapiMessage mmse = MapiMessage.Load(emlFiles[index], elo);
                                                // Files that fail to load or check are logged inside
                                                // the loop and left out, so the rest of the folder
                                                // is still processed.
                                                if (FunToCheckFilterMailItemAll(mmse) == true)
                                                {
                                                    listMail.Add(mmse);
                                                    // The path is added at the same moment as the
                                                    // message, keeping both lists at equal length.
                                                    mailPath.Add(emlFiles[index]);
                                                }
                                            }
                                            catch (Exception exce)
                                            {
                                                WriteLog(DateTime.Now + "___" + exce.Message + "\n" + exce.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        // This runs on the worker thread, so every control update
                                        // below goes through Invoke.
                                        dataGridView1.Invoke(
                                            (System.Action)delegate ()
                                            {
                                                dataGridView1.Rows.Clear();
                                            });
                                        buttonForward.Invoke((System.Action)delegate ()
                                        {
                                            buttonForward.Enabled = false;
                                        });

                                        buttonBack.Invoke((System.Action)delegate ()
                                        {
                                            buttonBack.Enabled = false;
                                        });
                                        labelCountShow.Invoke((System.Action)delegate ()
                                        {
                                            // The folder and file branches start the label at 0.
                                            // Three matches give "0 to 3 items of 3".
                                            labelCountShow.Text = 0.ToString() + " to " + (listMail.Count).ToString() + " items of " + (listMail.Count).ToString();
                                        });

                                        if (listMail.Count > 0)
                                        {
                                            for (int iaj = 0; iaj < listMail.Count; iaj++)
                                            {
                                                // Each match is added with its full path as GetFiles
                                                // returned it, including any "\\?\" prefix added
                                                // above.
                                                toAddMSGItem(listMail[iaj], mailPath[iaj]);
                                            }
                                        }

                                    }

                                }
                                catch (Exception excec)
                                {

                                    try
                                    {
                                        WriteLog(DateTime.Now + "___" + excec.Message + "\n" + excec.StackTrace + "\n______________________________________\n\n\n");
                                        // As in the MBOX worker, only failures whose message
                                        // differs from the null-reference text produce a box.
                                        if (!excec.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(excec.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception exce)
                                    {
                                        string dfd = exce.Message;
                                    }
                                }


                                // This is reached on both the success and the failure path, so the
                                // wait form always gets its Close call once the job ends.
                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            filterThread.Start();


                            progressDialog.ShowDialog();

                        }
                        else if (m_ResetFilter)
                        {
                            // The EML folder reset rebuilds the view through NodeDualclick.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm progressDialog = new WaitForm(10);

                            Thread resetThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                NodeDualclick();

                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            resetThread.Start();


                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception exex)
                    {
                        // This catch has no inner try. A failure inside WriteLog or the message
                        // box here goes up to the outermost catch.
                        WriteLog(DateTime.Now + "___" + exex.Message + "\n" + exex.StackTrace + "\n______________________________________\n\n\n");
                        TopMostMessageBox.Show(exex.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }
                else if (m_ViewType.Equals("EMLX Folder"))
                {
                    FolderIdGetSet fgs = (FolderIdGetSet)m_ViewNode.Tag;
                    try
                    {

                        new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm progressDialog = new WaitForm(8);

                            Thread filterThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    string[] emlFiles = null;
                                    try
                                    {
                                        // The first listing uses m_ViewFolder as stored. The
                                        // long-path rewrite below runs only if this throws.
                                        emlFiles = System.IO.Directory.GetFiles(m_ViewFolder, "*.emlx");
                                    }
                                    catch (Exception exa)
                                    {
                                        string jyuj = exa.Message;
                                        try
                                        {

                                            // The same UNC rewrite as in the EML folder branch.
                                            // Because it changes the shared field, a later EML or
                                            // MSG listing starts from the prefixed path.
                                            if (m_ViewFolder.StartsWith(@"\\") && !m_ViewFolder.StartsWith(@"\\?\"))
                                            {
                                                m_ViewFolder = m_ViewFolder.TrimStart('\\');
                                                m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                            }

                                            // Drive-letter paths get the plain "\\?\" prefix
                                            // unless they already have it.
                                            if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith(@"\\?\"))
                                            {
                                                m_ViewFolder = @"\\?\" + m_ViewFolder;
                                            }

                                            emlFiles = System.IO.Directory.GetFiles(m_ViewFolder, "*.emlx");
                                        }
                                        catch (Exception ericm)
                                        {
                                            string mdfom = ericm.Message;
                                        }
                                    }
                                    // If both listings failed, emlFiles is still null here, and
                                    // the outer catch of this worker receives the exception.
                                    int emlCount = emlFiles.Length;
                                    if (emlCount > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> mailPath = new List<string>();
                                        List<int> MaintainIndex = new List<int>();
                                        for (int index = 0; index < emlCount; index++)
                                        {
                                            try
                                            {
                                                // For EMLX the per-file options set
                                                // PreserveEmbeddedMessageFormat instead of
                                                // PreserveTnefAttachments.
                                                Aspose.Email.EmlxLoadOptions elo = new Aspose.Email.EmlxLoadOptions();
                                                elo.PreserveEmbeddedMessageFormat = true;
                                                MapiMessage mmse = MapiMessage.Load(emlFiles[index], elo);
                                                if (FunToCheckFilterMailItemAll(mmse) == true)
                                                {
                                                    // Matches and their paths are kept aligned for the
                                                    // toAddMSGItem calls below.
                                                    listMail.Add(mmse);
                                                    mailPath.Add(emlFiles[index]);
                                                }
                                            }
                                            catch (Exception exce)
                                            {
                                                WriteLog(DateTime.Now + "___" + exce.Message + "\n" + exce.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke(
                                            (System.Action)delegate ()
                                            {
                                                dataGridView1.Rows.Clear();
                                            });
                                        buttonForward.Invoke((System.Action)delegate ()
                                        {
                                            buttonForward.Enabled = false;
                                        });

                                        buttonBack.Invoke((System.Action)delegate ()
                                        {
                                            buttonBack.Enabled = false;
                                        });
                                        labelCountShow.Invoke((System.Action)delegate ()
                                        {
                                            // The label text uses the same "0 to N items of N"
                                            // layout as the EML folder branch.
                                            labelCountShow.Text = 0.ToString() + " to " + (listMail.Count).ToString() + " items of " + (listMail.Count).ToString();
                                        });

                                        if (listMail.Count > 0)
                                        {
                                            for (int iaj = 0; iaj < listMail.Count; iaj++)
                                            {
                                                // EMLX matches go through toAddMSGItem, the same as
                                                // EML and MSG files.
                                                toAddMSGItem(listMail[iaj], mailPath[iaj]);
                                            }
                                        }

                                    }

                                }
                                catch (Exception excec)
                                {
                                    try
                                    {
                                        string dac1 = excec.Message;
                                        WriteLog(DateTime.Now + "___" + excec.Message + "\n" + excec.StackTrace + "\n______________________________________\n\n\n");
                                        // Failures with the null-reference message are logged
                                        // without a box.
                                        if (!excec.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(excec.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception exce)
                                    {
                                        string anddd = exce.Message;
                                    }
                                }


                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            filterThread.Start();


                            progressDialog.ShowDialog();

                        }
                        else if (m_ResetFilter)
                        {
                            // The EMLX folder reset runs NodeDualclick on a worker thread.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm progressDialog = new WaitForm(10);

                            Thread resetThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                NodeDualclick();

                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            resetThread.Start();


                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception exex)
                    {
                        try
                        {
                            WriteLog(DateTime.Now + "___" + exex.Message + "\n" + exex.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(exex.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                        catch (Exception exce)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("MSG Folder"))
                {
                    FolderIdGetSet fgs = (FolderIdGetSet)m_ViewNode.Tag;
                    try
                    {
                        new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm progressDialog = new WaitForm(8);

                            Thread filterThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    string[] emlFiles = null;
                                    try
                                    {
                                        // The first listing uses the stored folder path. The
                                        // extended-length retry below uses the same rules as the
                                        // other folder branches.
                                        emlFiles = System.IO.Directory.GetFiles(m_ViewFolder, "*.msg");
                                    }
                                    catch (Exception exa)
                                    {
                                        try
                                        {

                                            // Network paths become "\\?\UNC\..." after their
                                            // leading backslashes are trimmed.
                                            if (m_ViewFolder.StartsWith(@"\\") && !m_ViewFolder.StartsWith(@"\\?\"))
                                            {
                                                m_ViewFolder = m_ViewFolder.TrimStart('\\');
                                                m_ViewFolder = @"\\?\UNC\" + m_ViewFolder;
                                            }

                                            // Drive-letter paths get the "\\?\" prefix.
                                            if (m_ViewFolder.Contains(":") && !m_ViewFolder.StartsWith(@"\\?\"))
                                            {
                                                m_ViewFolder = @"\\?\" + m_ViewFolder;
                                            }

                                            // If this retry throws, the empty catch below leaves
                                            // emlFiles null, and the Length read that follows
                                            // fails into the job's outer catch.
                                            emlFiles = System.IO.Directory.GetFiles(m_ViewFolder, "*.msg");
                                        }
                                        catch (Exception ericm)
                                        {

                                        }
                                    }
                                    int emlCount = emlFiles.Length;
                                    if (emlCount > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> mailPath = new List<string>();
                                        List<int> MaintainIndex = new List<int>();
                                        for (int index = 0; index < emlCount; index++)
                                        {
                                            try
                                            {
                                                Aspose.Email.MsgLoadOptions elo = new Aspose.Email.MsgLoadOptions();
                                                elo.PreserveTnefAttachments = true;
                                                // The MapiMessage loaded here is both checked and
                                                // later shown, so each file is read only once.
                                                MapiMessage mmse = MapiMessage.Load(emlFiles[index], elo);
                                                if (FunToCheckFilterMailItemAll(mmse) == true)
                                                {
                                                    listMail.Add(mmse);
                                                    mailPath.Add(emlFiles[index]);
                                                }
                                            }
                                            catch (Exception exce)
                                            {
                                                WriteLog(DateTime.Now + "___" + exce.Message + "\n" + exce.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke(
                                            (System.Action)delegate ()
                                            {
                                                dataGridView1.Rows.Clear();
                                            });
                                        buttonForward.Invoke((System.Action)delegate ()
                                        {
                                            buttonForward.Enabled = false;
                                        });

                                        buttonBack.Invoke((System.Action)delegate ()
                                        {
                                            buttonBack.Enabled = false;
                                        });
                                        labelCountShow.Invoke((System.Action)delegate ()
                                        {
                                            // For an MSG folder the label again starts at 0, for
                                            // example "0 to 4 items of 4" after four matches.
                                            labelCountShow.Text = 0.ToString() + " to " + (listMail.Count).ToString() + " items of " + (listMail.Count).ToString();
                                        });


                                        if (listMail.Count > 0)
                                        {
                                            for (int iaj = 0; iaj < listMail.Count; iaj++)
                                            {
                                                // Rows are added in the order GetFiles returned the
                                                // files.
                                                toAddMSGItem(listMail[iaj], mailPath[iaj]);
                                            }
                                        }

                                    }

                                }
                                catch (Exception excec)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now + "___" + excec.Message + "\n" + excec.StackTrace + "\n______________________________________\n\n\n");
                                        if (!excec.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(excec.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception exce)
                                    {

                                    }
                                }


                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            filterThread.Start();


                            progressDialog.ShowDialog();

                        }
                        else if (m_ResetFilter)
                        {
                            // The MSG folder reset swaps the icon and rebuilds the view through
                            // NodeDualclick.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm progressDialog = new WaitForm(10);

                            Thread resetThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                NodeDualclick();

                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            resetThread.Start();


                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception ecx)
                    {
                        try
                        {
                            WriteLog(DateTime.Now + "___" + ecx.Message + "\n" + ecx.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(ecx.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                        catch (Exception exce)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("EML File"))
                {
                    FolderIdGetSet fgs = (FolderIdGetSet)m_ViewNode.Tag;
                    try
                    {
                        new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm progressDialog = new WaitForm(8);

                            Thread filterThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    // fgs was captured by the lambda, so the array is read when
                                    // the job starts on the worker thread.
                                    string[] emlFiles = fgs.files;
                                    int emlCount = emlFiles.Length;
                                    // An empty array skips the grid reset and leaves the previous
                                    // view on screen.
                                    if (emlCount > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> mailPath = new List<string>();
                                        List<int> MaintainIndex = new List<int>();
                                        for (int index = 0; index < emlCount; index++)
                                        {
                                            try
                                            {
                                                // Options and loading work the same as in the EML
                                                // folder branch: TNEF attachments are preserved and
                                                // the file is loaded as a MapiMessage.
                                                Aspose.Email.EmlLoadOptions elo = new Aspose.Email.EmlLoadOptions();
                                                elo.PreserveTnefAttachments = true;
                                                MapiMessage mmse = MapiMessage.Load(emlFiles[index], elo);
                                                if (FunToCheckFilterMailItemAll(mmse) == true)
                                                {
                                                    listMail.Add(mmse);
                                                    // The message and path are added together, so every
                                                    // row gets the path of the file it came from.
                                                    mailPath.Add(emlFiles[index]);
                                                }
                                            }
                                            catch (Exception exce)
                                            {
                                                WriteLog(DateTime.Now + "___" + exce.Message + "\n" + exce.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke(
                                            (System.Action)delegate ()
                                            {
                                                dataGridView1.Rows.Clear();
                                            });
                                        buttonForward.Invoke((System.Action)delegate ()
                                        {
                                            buttonForward.Enabled = false;
                                        });

                                        buttonBack.Invoke((System.Action)delegate ()
                                        {
                                            buttonBack.Enabled = false;
                                        });
                                        labelCountShow.Invoke((System.Action)delegate ()
                                        {
                                            // The label reports the matches among the tag's files,
                                            // for example "0 to 1 items of 1" when one of two
                                            // files matches.
                                            labelCountShow.Text = 0.ToString() + " to " + (listMail.Count).ToString() + " items of " + (listMail.Count).ToString();
                                        });


                                        if (listMail.Count > 0)
                                        {
                                            for (int iaj = 0; iaj < listMail.Count; iaj++)
                                            {
                                                // Each match is shown through toAddMSGItem with its
                                                // stored path.
                                                toAddMSGItem(listMail[iaj], mailPath[iaj]);
                                            }
                                        }

                                    }

                                }
                                catch (Exception excec)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now + "___" + excec.Message + "\n" + excec.StackTrace + "\n______________________________________\n\n\n");
                                        // Null-reference failures are only logged; any other
                                        // failure also gets an error box.
                                        if (!excec.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(excec.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception exce)
                                    {

                                    }
                                }


                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            filterThread.Start();


                            progressDialog.ShowDialog();

                        }
                        else if (m_ResetFilter)
                        {
                            // The EML file reset rebuilds the view through NodeDualclick.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm progressDialog = new WaitForm(10);

                            Thread resetThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                NodeDualclick();

                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            resetThread.Start();


                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception exex)
                    {
                        try
                        {
                            WriteLog(DateTime.Now + "___" + exex.Message + "\n" + exex.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(exex.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                        catch (Exception exce)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("EMLX File"))
                {
                    FolderIdGetSet fgs = (FolderIdGetSet)m_ViewNode.Tag;
                    try
                    {

                        new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm progressDialog = new WaitForm(8);

                            Thread filterThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    // No directory listing happens here. The array is used in its
                                    // stored order.
                                    string[] emlFiles = fgs.files;
                                    int emlCount = emlFiles.Length;
                                    if (emlCount > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> mailPath = new List<string>();
                                        List<int> MaintainIndex = new List<int>();
                                        for (int index = 0; index < emlCount; index++)
                                        {
                                            try
                                            {
                                                Aspose.Email.EmlxLoadOptions elo = new Aspose.Email.EmlxLoadOptions();
                                                // Embedded message format is preserved when each
                                                // EMLX file is loaded.
                                                elo.PreserveEmbeddedMessageFormat = true;
                                                MapiMessage mmse = MapiMessage.Load(emlFiles[index], elo);
                                                if (FunToCheckFilterMailItemAll(mmse) == true)
                                                {
                                                    listMail.Add(mmse);
                                                    mailPath.Add(emlFiles[index]);
                                                }
                                            }
                                            catch (Exception exce)
                                            {
                                                WriteLog(DateTime.Now + "___" + exce.Message + "\n" + exce.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke(
                                            (System.Action)delegate ()
                                            {
                                                dataGridView1.Rows.Clear();
                                            });
                                        buttonForward.Invoke((System.Action)delegate ()
                                        {
                                            buttonForward.Enabled = false;
                                        });

                                        buttonBack.Invoke((System.Action)delegate ()
                                        {
                                            buttonBack.Enabled = false;
                                        });
                                        labelCountShow.Invoke((System.Action)delegate ()
                                        {
                                            // The label uses the same "0 to N items of N" layout
                                            // as the other file-based branches.
                                            labelCountShow.Text = 0.ToString() + " to " + (listMail.Count).ToString() + " items of " + (listMail.Count).ToString();
                                        });

                                        if (listMail.Count > 0)
                                        {
                                            for (int iaj = 0; iaj < listMail.Count; iaj++)
                                            {
                                                // The paired path list gives each row its source
                                                // file.
                                                toAddMSGItem(listMail[iaj], mailPath[iaj]);
                                            }
                                        }

                                    }

                                }
                                catch (Exception excec)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now + "___" + excec.Message + "\n" + excec.StackTrace + "\n______________________________________\n\n\n");
                                        if (!excec.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(excec.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception exce)
                                    {

                                    }
                                }


                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            filterThread.Start();


                            progressDialog.ShowDialog();

                        }
                        else if (m_ResetFilter)
                        {
                            // The EMLX file reset rebuilds the view through NodeDualclick.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm progressDialog = new WaitForm(10);

                            Thread resetThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                NodeDualclick();

                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            resetThread.Start();


                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception excc)
                    {
                        try
                        {
                            WriteLog(DateTime.Now + "___" + excc.Message + "\n" + excc.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(excc.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                        catch (Exception exce)
                        {

                        }
                    }
                }
                else if (m_ViewType.Equals("MSG File"))
                {
                    FolderIdGetSet fgs = (FolderIdGetSet)m_ViewNode.Tag;
                    try
                    {
                        new FilterMailItem() { Owner = this, MaximumSize = this.Size }.ShowDialog();
                        if (m_BoolFilter)
                        {
                            buttonSettingView.Image = Resources.filter_applied;

                            WaitForm progressDialog = new WaitForm(8);

                            Thread filterThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                try
                                {
                                    // The paths are used exactly as stored in the tag, with no
                                    // rewrite or retry.
                                    string[] emlFiles = fgs.files;
                                    int emlCount = emlFiles.Length;
                                    if (emlCount > 0)
                                    {
                                        List<MapiMessage> listMail = new List<MapiMessage>();
                                        List<string> mailPath = new List<string>();
                                        List<int> MaintainIndex = new List<int>();
                                        for (int index = 0; index < emlCount; index++)
                                        {
                                            try
                                            {
                                                Aspose.Email.MsgLoadOptions elo = new Aspose.Email.MsgLoadOptions();
                                                // TNEF attachments are preserved, as in the MSG
                                                // folder branch.
                                                elo.PreserveTnefAttachments = true;
                                                MapiMessage mmse = MapiMessage.Load(emlFiles[index], elo);
                                                // Files that fail to load or check are logged in the
                                                // loop's catch and left out of the result.
                                                if (FunToCheckFilterMailItemAll(mmse) == true)
                                                {
                                                    listMail.Add(mmse);
                                                    mailPath.Add(emlFiles[index]);
                                                }
                                            }
                                            catch (Exception exce)
                                            {
                                                WriteLog(DateTime.Now + "___" + exce.Message + "\n" + exce.StackTrace + "\n______________________________________\n\n\n");
                                            }
                                        }

                                        dataGridView1.Invoke(
                                            (System.Action)delegate ()
                                            {
                                                dataGridView1.Rows.Clear();
                                            });
                                        buttonForward.Invoke((System.Action)delegate ()
                                        {
                                            buttonForward.Enabled = false;
                                        });

                                        buttonBack.Invoke((System.Action)delegate ()
                                        {
                                            buttonBack.Enabled = false;
                                        });
                                        labelCountShow.Invoke((System.Action)delegate ()
                                        {
                                            labelCountShow.Text = 0.ToString() + " to " + (listMail.Count).ToString() + " items of " + (listMail.Count).ToString();
                                        });


                                        if (listMail.Count > 0)
                                        {
                                            for (int iaj = 0; iaj < listMail.Count; iaj++)
                                            {
                                                // Matches are listed in array order with their
                                                // stored paths.
                                                toAddMSGItem(listMail[iaj], mailPath[iaj]);
                                            }
                                        }

                                    }

                                }
                                catch (Exception excec)
                                {
                                    try
                                    {
                                        WriteLog(DateTime.Now + "___" + excec.Message + "\n" + excec.StackTrace + "\n______________________________________\n\n\n");
                                        // Failures with the null-reference message are logged
                                        // without a box.
                                        if (!excec.Message.Equals("Object reference not set to an instance of an object."))
                                        {
                                            TopMostMessageBox.Show(excec.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    catch (Exception exce)
                                    {

                                    }
                                }


                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            filterThread.Start();


                            progressDialog.ShowDialog();

                        }
                        else if (m_ResetFilter)
                        {
                            // The MSG file reset rebuilds the view through NodeDualclick.
                            buttonSettingView.Image = Resources.filter_null;

                            WaitForm progressDialog = new WaitForm(10);

                            Thread resetThread = new Thread(
                            (ThreadStart)(() =>
                            {
                                m_instanceBool = true;

                                NodeDualclick();

                                progressDialog.Invoke(
                                    (System.Action)delegate ()
                                    {
                                        progressDialog.Close();
                                    });


                                m_instanceBool = false;
                            }
                 ));

                            resetThread.Start();


                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception excep)
                    {
                        try
                        {
                            WriteLog(DateTime.Now + "___" + excep.Message + "\n" + excep.StackTrace + "\n______________________________________\n\n\n");
                            TopMostMessageBox.Show(excep.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                        catch (Exception exce)
                        {
                            string xdef = exce.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                System.Windows.Forms.MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
