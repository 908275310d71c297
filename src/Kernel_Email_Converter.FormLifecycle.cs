/*
 * Runs the main converter window's lifecycle and assorted UI events. It handles disposal, a
 * confirmed close with cleanup, and process exit after close. It pages a folder's items by a
 * custom range or fixed-size buckets, reading shared view fields once the PreviewCustomRange
 * dialog returns and then loading items on a worker thread behind a modal wait form. It refreshes
 * free or full edition branding after activation and on every focus. It keeps the embedded browser
 * on its first page by sending other links to the shell, and keeps the view panel centred and
 * capped in width.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

using System.IO;
using System.Linq;
using System.Runtime;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Xml.XPath;

namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// Releases the designer components only on an explicit dispose (disposing true), then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ends the whole process once the window has closed, which also stops any worker thread
        /// still running the item loader; failures are ignored.
        /// </summary>
        private void Kernel_Email_Converter_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                System.Environment.Exit(0);
            }
            catch (Exception)
            {
            }
        }

        private void panelTLeft_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Shows the range dialog modally, then chooses one of three paging modes from the shared
        /// flags: an explicit start/end range, a reset to the first bucket, or a chosen bucket.
        /// Each mode updates the label, m_ViewInitial/m_ViewLast and the back/forward buttons.
        /// Items are then reloaded through CustomItems. Any exception, such as a zero bucket size,
        /// drops the whole update silently.
        /// </summary>
        private void buttonCustomRange_Click(object sender, EventArgs e)
        {
            try
            {
                PreviewCustomRange objPreviewCustomRange = new PreviewCustomRange();
                objPreviewCustomRange.ViewFolderCount = m_ViewFolderCount;
                objPreviewCustomRange.Owner = this;
                // Keeps the dialog from growing larger than the main window.
                objPreviewCustomRange.MaximumSize = this.Size;
                objPreviewCustomRange.ShowDialog();
                // These flags are read only after ShowDialog returns, so whatever the dialog left
                // in the shared fields decides the branch.
                if (m_ViewCustomRange == true)
                {
                    // An explicit range is not tied to bucket boundaries, so both navigation
                    // buttons are disabled; with m_ViewStart 0 and m_ViewEnd 50 the label reads "1
                    // to 50 items of N".
                    if (m_ViewCustomRangeStart == true)
                    {
                        buttonBack.Enabled = false;
                        buttonForward.Enabled = false;
                        labelCountShow.Invoke(new Action(() =>
                        {
                            labelCountShow.Text = (m_ViewStart + 1).ToString() + " to " + (m_ViewEnd).ToString() + " items of " + m_ViewFolderCount;
                        }));
                        m_ViewInitial = m_ViewStart;
                        m_ViewLast = m_ViewEnd;
                        buttonCustomRange.ImageIndex = 3;
                    }
                    else if (m_ViewCustomBucketChange == true)
                    {
                        // Convert.ToInt32 throws on a non-numeric count, which the outer catch
                        // absorbs, leaving the view unchanged.
                        int intTotalCount = Convert.ToInt32(m_ViewFolderCount);
                        int intBucketSize = m_ViewBucketSize;

                        // Ceiling division: 250 items in buckets of 100 gives (250 + 99) / 100 = 3
                        // buckets.
                        int intTotalBucket = (intTotalCount + intBucketSize - 1) / intBucketSize;

                        int[] intBuckets = new int[intTotalBucket];
                        int intremining = intTotalCount;
                        // Fills each bucket with the items still left, so 250 items become 100,
                        // 100 and 50.
                        for (int i = 0; i < intTotalBucket; i++)
                        {
                            int current = Math.Min(intremining, intBucketSize);
                            intBuckets[i] = current;
                            intremining -= current;
                        }
                        // With only one bucket the label, bounds and buttons are left as they
                        // were.
                        if (intBuckets.Length > 1)
                        {
                            // Goes back to the first bucket; with bucket sizes 100, 100 and 50 the
                            // label reads "1 to 100 items of 250" and only forward is enabled.
                            int iFrom = 0;
                            int iTo = iFrom + intBuckets[0];
                            labelCountShow.Invoke(new Action(() =>
                            {
                                labelCountShow.Text = (iFrom + 1).ToString() + " to " + (iTo).ToString() + " items of " + m_ViewFolderCount;
                            }));
                            m_ViewInitial = iFrom;
                            m_ViewLast = iTo;
                            if (intBuckets.Length == 0)
                            {
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = false;
                            }
                            else
                            {
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = true;
                            }
                        }
                        buttonCustomRange.ImageIndex = 3;
                    }
                    else
                    {
                        // Uses m_ViewBucket as a 1-based bucket number to place the view on that
                        // bucket.
                        int intTotalCount = Convert.ToInt32(m_ViewFolderCount);

                        int intBucketSize = m_ViewBucketSize;

                        int intTotalBucket = (intTotalCount + intBucketSize - 1) / intBucketSize;

                        int[] intBuckets = new int[intTotalBucket];
                        int intremining = intTotalCount;

                        for (int i = 0; i < intTotalBucket; i++)
                        {
                            int current = Math.Min(intremining, intBucketSize);
                            intBuckets[i] = current;
                            intremining -= current;
                        }

                        if (intBuckets.Length > 1)
                        {
                            // For bucket 3 of size 100 over 250 items, iFrom is 200 and iTo is
                            // 250, so the label reads "201 to 250" and m_LastAddition becomes 50.
                            int iFrom = (m_ViewBucketSize * (m_ViewBucket - 1));
                            int iTo = iFrom + intBuckets[m_ViewBucket - 1];
                            labelCountShow.Invoke(new Action(() =>
                            {
                                labelCountShow.Text = (iFrom + 1).ToString() + " to " + (iTo).ToString() + " items of " + m_ViewFolderCount;
                            }));
                            m_ViewInitial = iFrom;
                            m_ViewLast = iTo;
                            m_LastAddition = intBuckets[m_ViewBucket - 1];
                            // The first bucket allows only forward, the last only back, and any
                            // bucket between allows both.
                            if (m_ViewBucket == 1)
                            {
                                buttonBack.Enabled = false;
                                buttonForward.Enabled = true;
                            }
                            else if (m_ViewBucket == intBuckets.Length)
                            {
                                buttonBack.Enabled = true;
                                buttonForward.Enabled = false;
                            }
                            else
                            {
                                buttonBack.Enabled = true;
                                buttonForward.Enabled = true;
                            }
                        }
                    }
                    try
                    {
                        // m_instanceBool marks a running loader, so a second click while one is
                        // running starts no new thread.
                        if (m_instanceBool == true)
                        {
                        }
                        else
                        {
                            WaitForm_Outlook progressDialog = new WaitForm_Outlook(7);
                            // The worker sets the flag, runs CustomItems and closes the wait form
                            // through Invoke, because the form belongs to the UI thread. It then
                            // clears the flag.
                            System.Threading.Thread instance = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                            {
                                try
                                {
                                    m_instanceBool = true;
                                    CustomItems();
                                    progressDialog.Invoke(new Action(() =>
                                    {
                                        progressDialog.Close();
                                    }));
                                    m_instanceBool = false;
                                }
                                catch (Exception)
                                {

                                }
                            }));
                            // The thread is started before ShowDialog, which blocks the UI thread
                            // until the worker closes the wait form.
                            instance.Start();
                            progressDialog.ShowDialog();
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks for confirmation unless m_ClosingBool is set, in which case closing goes ahead with
        /// no prompt and no cleanup here.
        /// </summary>
        private void Kernel_Email_Converter_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (m_ClosingBool == false)
                {
                    try
                    {
                        if (System.Windows.Forms.MessageBox.Show("Do you want to close " + CForLaunchUp.m_Universal_Name + "?", CForLaunchUp.m_Universal_Name, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            try
                            {
                                // Each cleanup step has its own try, so a failure disposing m_PS
                                // still lets the temp directory be removed.
                                if (m_PS != null)
                                {
                                    m_PS.Dispose();
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                if (Directory.Exists(m_TempDirectory))
                                {
                                    // Deletes recursively, removing everything left under the temp
                                    // directory.
                                    Directory.Delete(m_TempDirectory, true);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            // Answering No cancels the close, so FormClosed and its process exit
                            // never run.
                            e.Cancel = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the activation dialog, then reads CForLaunchUp.m_bFreeVersion and rebrands the
        /// window. This handler alone changes the shared product name and shows or hides
        /// toolStripMenuItem7. The label is widened to 220 for the longer free-edition name and set
        /// to 192 otherwise, with HTBOTTOMRIGHT used as its height.
        /// </summary>
        private void toolStripRegister_Click(object sender, EventArgs e)
        {
            try
            {
                Activation objActivation = new Activation();
                objActivation.Owner = this;
                objActivation.MaximumSize = this.Size;
                objActivation.ShowDialog();

                if (!CForLaunchUp.m_bFreeVersion)
                {
                    toolStripMenuItem7.Visible = false;
                    CForLaunchUp.m_Universal_Name = "Obveza PST Converter";
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    toolStripMenuItem4.ToolTipText = "About " + CForLaunchUp.m_Universal_Name;
                    label1.Size = new System.Drawing.Size(192, HTBOTTOMRIGHT);
                }
                else
                {
                    toolStripMenuItem7.Visible = true;
                    CForLaunchUp.m_Universal_Name = "Obveza Free PST Converter";
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    toolStripMenuItem4.ToolTipText = "About " + CForLaunchUp.m_Universal_Name;
                    label1.Size = new System.Drawing.Size(220, HTBOTTOMRIGHT);
                }

            }
            catch (Exception)
            {
            }
        }

        private void toolStripLDetail_Click(object sender, EventArgs e)
        {
            try
            {
                License_Information1 objInformation = new License_Information1();
                objInformation.Owner = this;
                objInformation.MaximumSize = this.Size;
                objInformation.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the one-shot flag before navigating so that wB_Navigating lets this single
        /// navigation through.
        /// </summary>
        private void LoadInitialDocument(string url)
        {
            try
            {
                isInternalNavigation = true;
                wB.Navigate(url);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cancels any new browser window and opens the active element's href in the shell instead,
        /// if it has one.
        /// </summary>
        private void wB_NewWindow(object sender, CancelEventArgs e)
        {
            try
            {
                e.Cancel = true; // Prevent new window
                if (wB.Document != null && wB.Document.ActiveElement != null)
                {
                    string url = wB.Document.ActiveElement.GetAttribute("href");
                    if (!string.IsNullOrEmpty(url))
                    {
                        OpenInDefaultBrowser(url);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The flag is consumed on the first navigation after LoadInitialDocument. Every later
        /// navigation is cancelled and, unless it is about:blank, forwarded to the shell, so the
        /// control stays on its first page.
        /// </summary>
        private void wB_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                if (isInternalNavigation == true)
                {
                    isInternalNavigation = false;
                    return;
                }

                e.Cancel = true;

                string url = e.Url.ToString();

                if (url != "about:blank")
                {
                    OpenInDefaultBrowser(url);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Forwards only absolute http or https addresses; anything else, such as a relative path
        /// or a mailto link, is dropped without notice.
        /// </summary>
        private static void OpenInDefaultBrowser(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Program.funToOpenInShell(uri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Attaches a handler that blocks the page's context menu; it is attached each time a
        /// document finishes loading, since each load gives a new document.
        /// </summary>
        private void wB_DocumentCompleted_1(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (wB.Document != null)
                {
                    wB.Document.ContextMenuShowing += (s, ev) =>
                    {
                        ev.ReturnValue = false; // Suppress context menu
                    };
                }
            }
            catch (Exception)
            {
            }
        }

        private void wB_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

        }

        /// <summary>
        /// Above 1000 px the panel is unanchored and centred by hand; a 1100 px panel in a 1400 px
        /// parent is placed at x = 150. Otherwise it is anchored to both sides so it stretches with
        /// the parent.
        /// </summary>
        private void panelViewMain_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.panelViewMain.Width > 1000)
                {
                    this.panelViewMain.Anchor = AnchorStyles.None;
                    if (this.panelViewMain.Parent != null)
                    {
                        int xCenter = (this.panelViewMain.Parent.Width - this.panelViewMain.Width) / 2;
                        this.panelViewMain.Location = new System.Drawing.Point(xCenter, this.panelViewMain.Location.Y);
                    }
                }
                else
                {
                    this.panelViewMain.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                }
            }
            catch (Exception)
            {
            }
        }

        private void panelViewMain_Resize(object sender, EventArgs e)
        {

        }

        private void panelMainBody_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Caps the view panel at 84.73% of the body's client width; a 1200 px body gives
                // (int)1016.76 = 1016 px.
                int maxWidth = (int)(panelMainBody.ClientSize.Width * 0.8473);

                if (panelViewMain.ClientSize.Width > maxWidth)
                {
                    // Changing Width raises panelViewMain's own SizeChanged, so the handler above
                    // runs too, before the centring here.
                    panelViewMain.Width = maxWidth;
                    int xCenter = (panelViewMain.Parent.Width - panelViewMain.Width) / 2;
                    panelViewMain.Location = new System.Drawing.Point(xCenter, panelViewMain.Location.Y);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds the source only once the window has first been shown, not while it is still being
        /// built.
        /// </summary>
        private void Kernel_Email_Converter_Shown(object sender, EventArgs e)
        {
            funToAddSource();
        }

        /// <summary>
        /// Reapplies the label text, tooltip and label width each time the window gains focus.
        /// Unlike the register handler, it leaves the product name and menu visibility unchanged.
        /// </summary>
        private void Kernel_Email_Converter_Activated(object sender, EventArgs e)
        {
            try
            {
                if (CForLaunchUp.m_bFreeVersion)
                {
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    toolStripMenuItem4.ToolTipText = "About " + CForLaunchUp.m_Universal_Name;
                    label1.Size = new System.Drawing.Size(220, HTBOTTOMRIGHT);
                }
                else
                {
                    label1.Text = CForLaunchUp.m_Universal_Name;
                    toolStripMenuItem4.ToolTipText = "About " + CForLaunchUp.m_Universal_Name;
                    label1.Size = new System.Drawing.Size(192, HTBOTTOMRIGHT);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
