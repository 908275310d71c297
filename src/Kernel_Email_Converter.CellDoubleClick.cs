/*
 * Renders the message behind a double-clicked grid row into a temporary Preview.html and shows it
 * in the embedded browser wB. Celldualclick takes the cell event stored in the static m_allbases
 * and clears the previous preview's HTML file and resource folder. It then picks a loader from the
 * string in m_ViewType: a PersonalStorage or OlmStorage opened from m_ViewFile, a file path held
 * in the row's Tag, or a MailMessage held in the Tag. Most branches hand contacts, tasks, calendar
 * items, journal entries and distribution lists to the preview helpers and save every other
 * message class as HTML with a header. The browser is then pointed at the file through Invoke, and
 * errors are logged with WriteLog and, except for null-reference messages, shown in a top-most
 * dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using System.Threading.Tasks;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Olm;
using Aspose.Email;
namespace RenbeRix
{
    public partial class Kernel_Email_Converter : Form
    {
        /// <summary>
        /// On .NET Framework these two attributes let the catch blocks below receive
        /// corrupted-state exceptions such as access violations, which otherwise bypass catch
        /// (Exception). HandleProcessCorruptedStateExceptions only takes effect on a method that is
        /// also marked SecurityCritical.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        public void Celldualclick()
        {

            // The outer try covers the event cast, the row lookup and the cleanup of old preview
            // files. Each format branch has its own try, so a failure while loading one message is
            // handled there and never reaches this level.
            try
            {
                // Holds the folder of the running executable.
                string s;
                s = Path.GetDirectoryName(Application.ExecutablePath);
                // The method takes no parameters; the cell event is read from the static
                // m_allbases, which must hold the DataGridViewCellEventArgs of the double-click
                // before this runs. If the field holds another type, the cast throws
                // InvalidCastException, which the outer catch logs and shows.
                DataGridViewCellEventArgs e = (DataGridViewCellEventArgs)Kernel_Email_Converter.m_allbases;
                // RowIndex is -1 when the column header was double-clicked, so there is no message
                // to preview and the method returns before any file is touched.
                if (e.RowIndex == -1) { return; }
                // An index outside the grid's rows throws ArgumentOutOfRangeException here, which
                // the outer catch handles.
                DataGridViewRow selectedRow = dataGridView1.Rows[e.RowIndex];
                // Everything below, including deletion of the old preview, runs only for a real
                // data row.
                if (selectedRow != null)
                {
                    // Construct file paths
                    string htmlFilePath = Path.Combine(m_TempDirectory, "Preview.html");
                    // Resources of the previous preview are kept in this folder beside the HTML
                    // file, so both are cleared before a new message is rendered.
                    string imagesFolderPath = Path.Combine(m_TempDirectory, "Preview_files");

                    // Delete the main HTML file if it exists
                    if (File.Exists(htmlFilePath))
                    {
                        // Removing the old page before rendering means that the file the browser
                        // later loads comes from the current row.
                        File.Delete(htmlFilePath);
                    }

                    // Delete the folder and its content if it exists
                    if (Directory.Exists(imagesFolderPath))
                    {
                        // Delete the folder and its content
                        foreach (string file in Directory.GetFiles(imagesFolderPath))
                        {
                            // File.Delete throws UnauthorizedAccessException on read-only files,
                            // so the attributes are reset to Normal first to let each saved
                            // resource be removed.
                            File.SetAttributes(file, FileAttributes.Normal);
                            // Only files directly in the folder are removed; the loop does not
                            // descend into subfolders.
                            File.Delete(file);
                        }
                        // This non-recursive Directory.Delete succeeds only on an empty folder. It
                        // depends on the loop above having removed every file; a subfolder left
                        // inside would make it throw into the outer catch.
                        Directory.Delete(imagesFolderPath);
                    }

                    // m_ViewType is compared with exact, case-sensitive strings. A value that
                    // matches none of the branches leaves the method after the cleanup, with
                    // nothing rendered and the browser unchanged.
                    if (m_ViewType.Equals("OST/PST"))
                    {

                        // In this branch the row's Tag is a string that identifies the message
                        // inside the open storage file, not a path on disk.
                        try
                        {
                            // Makes sure no Preview.html remains before this branch writes a new
                            // one.
                            if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                            {
                                System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                            }
                            // The storage file in m_ViewFile is opened anew for every double-click
                            // and kept in the shared field m_PS until the preview has been shown.
                            // It is disposed on both the success path and the catch path so the
                            // file is not left open.
                            m_PS = PersonalStorage.FromFile(m_ViewFile, false);
                            // ExtractMessage uses the string in the row's Tag to pull one message
                            // out of the open storage as a MapiMessage.
                            MapiMessage message = m_PS.ExtractMessage((string)selectedRow.Tag);
                            // MessageClass selects the renderer. Contacts, tasks, calendar items,
                            // journal entries and distribution lists each go to a dedicated
                            // preview helper; any other class falls through to the generic HTML
                            // save at the end of the chain.
                            if (message.MessageClass == "IPM.Contact")
                            {
                                previewContact(message);
                            }
                            else if (message.MessageClass == "IPM.Task")
                            {
                                // Tasks are rendered by previewTask rather than by the generic
                                // HTML save.
                                previewTask(message);
                            }
                            else if (message.MessageClass == "IPM.Appointment" || message.MessageClass.StartsWith("IPM.Schedule"))
                            {
                                // In this branch StartsWith("IPM.Schedule") routes every schedule
                                // class, for example IPM.Schedule.Meeting.Request, to the calendar
                                // preview. The file-based branches below match only classes
                                // containing IPM.Schedule.Meeting.
                                previewCalendar(message);
                            }
                            else if (message.MessageClass == "IPM.Activity")
                            {
                                // IPM.Activity is the MAPI class of journal entries, so they go to
                                // previewJournal.
                                previewJournal(message);
                            }
                            else if (message.MessageClass == "IPM.DistList")
                            {
                                // Distribution lists are handed to previewDistList.
                                previewDistList(message);
                            }
                            else
                            {
                                // Options for the generic fallback: the message is written as HTML
                                // with its header block (sender, recipients, subject and so on),
                                // and embedded resources are saved as separate files rather than
                                // inlined in the page.
                                HtmlSaveOptions opt = new HtmlSaveOptions()
                                {
                                    MailMessageSaveType = MailMessageSaveType.HtmlFormat,
                                    HtmlFormatOptions = HtmlFormatOptions.WriteHeader,
                                    ResourceRenderingMode = ResourceRenderingMode.SaveToFile
                                };
                                // The fallback writes the same Preview.html path that the
                                // navigation below loads. That file is loaded whichever branch of
                                // the MessageClass chain ran.
                                message.Save(m_TempDirectory + "\\Preview.html", opt);
                            }
                            // The file to load is rebuilt with Path.Combine; it points to the same
                            // file the renderers wrote, m_TempDirectory\Preview.html.
                            var myFile = Path.Combine(m_TempDirectory, "Preview.html");
                            // The shared flag is raised before the browser is pointed at the
                            // preview, so code that reads isInternalNavigation sees this load as
                            // one started here.
                            isInternalNavigation = true;
                            // Control.Invoke runs each delegate on the thread that owns wB and
                            // waits for it to finish, so the browser can be driven from this
                            // method even off the UI thread. The three calls run in order: set the
                            // file URL, refresh, then show.
                            wB.Invoke(new Action(() => wB.Url = new Uri("file:///" + myFile)));
                            // Refresh runs after the URL is set; the path is always the same
                            // Preview.html, so the browser may otherwise keep showing a cached
                            // copy of the previous message.
                            wB.Invoke(new Action(() => wB.Refresh()));
                            // The browser control is made visible only once it has been given the
                            // new page.
                            wB.Invoke(new Action(() => wB.Show()));
                            // The storage is disposed only after the preview has been written and
                            // handed to the browser. It is released before the next double-click
                            // opens it again.
                            m_PS.Dispose();
                            m_PS = null;
                        }
                        catch (Exception ex1)
                        {
                            // The handler runs inside its own try so that a failure while logging
                            // or showing the dialog is swallowed and cannot escape from the catch.
                            try
                            {
                                // Each log entry is a timestamp, "___", the message, the stack
                                // trace and a line of underscores.
                                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");

                                // Releases the storage if the failure happened after it was
                                // opened, so the file is not left open by a failed preview.
                                if (m_PS != null)
                                {
                                    m_PS.Dispose();
                                    m_PS = null;
                                }
                                // Errors whose message is the default .NET null-reference text are
                                // only logged; no dialog is shown for them. Every other error is
                                // shown to the user.
                                if ((ex1.Message.Equals("Object reference not set to an instance of an object.")) || (ex1.Message.Equals("Object reference not set to an instance of an object.")))
                                {
                                }
                                else
                                {
                                    // The message box is shown top-most, with the product name
                                    // from CForLaunchUp.m_Universal_Name as its title and only the
                                    // exception text as its body.
                                    TopMostMessageBox.Show(ex1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception exx)
                            {
                            }

                        }
                    }
                    else if (m_ViewType.Equals("EML Folder") || m_ViewType.Equals("EML File"))
                    {

                        // In this branch the row's Tag holds the path of a single .eml file on
                        // disk; no storage object is opened, so nothing needs disposing.
                        try
                        {
                            // Makes sure no Preview.html remains before this branch writes a new
                            // one.
                            if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                            {
                                System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                            }
                            // Before the file is parsed, the load options ask the loader to
                            // preserve TNEF attachments.
                            EmlLoadOptions loadOptions = new EmlLoadOptions();
                            loadOptions.PreserveTnefAttachments = true;
                            // MapiMessage.Load reads the file at the Tag path with these options.
                            // A missing or unreadable file throws and is handled by this branch's
                            // catch.
                            MapiMessage message = MapiMessage.Load((string)selectedRow.Tag, loadOptions);
                            // Dispatch works as in the PST branch, except that meeting items are
                            // matched with Contains("IPM.Schedule.Meeting").
                            if (message.MessageClass == "IPM.Contact")
                            {
                                previewContact(message);
                            }
                            else if (message.MessageClass == "IPM.Task")
                            {
                                previewTask(message);
                            }
                            else if (message.MessageClass == "IPM.Appointment" || message.MessageClass.Contains("IPM.Schedule.Meeting"))
                            {
                                previewCalendar(message);
                            }
                            else if (message.MessageClass == "IPM.Activity")
                            {
                                previewJournal(message);
                            }
                            else if (message.MessageClass == "IPM.DistList")
                            {
                                previewDistList(message);
                            }
                            else
                            {
                                // Non-item messages are saved as HTML with a header and external
                                // resource files, as in the PST branch.
                                HtmlSaveOptions opt = new HtmlSaveOptions()
                                {
                                    MailMessageSaveType = MailMessageSaveType.HtmlFormat,
                                    HtmlFormatOptions = HtmlFormatOptions.WriteHeader,
                                    ResourceRenderingMode = ResourceRenderingMode.SaveToFile
                                };
                                message.Save(m_TempDirectory + "\\Preview.html", opt);
                            }
                            // Same navigation sequence as the PST branch: raise the flag, then set
                            // the URL, refresh and show on wB's thread.
                            var myFile = Path.Combine(m_TempDirectory, "Preview.html");
                            isInternalNavigation = true;
                            wB.Invoke(new Action(() => wB.Url = new Uri("file:///" + myFile)));
                            wB.Invoke(new Action(() => wB.Refresh()));
                            wB.Invoke(new Action(() => wB.Show()));

                        }
                        catch (Exception ex1)
                        {
                            // The handler matches the PST branch but has no storage to release: it
                            // logs, and shows a dialog unless the error is the null-reference
                            // message.
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");

                                if ((ex1.Message.Equals("Object reference not set to an instance of an object.")) || (ex1.Message.Equals("Object reference not set to an instance of an object.")))
                                {
                                }
                                else
                                {
                                    TopMostMessageBox.Show(ex1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception exx)
                            {
                            }
                        }

                    }
                    else if (m_ViewType.Equals("EMLX Folder") || m_ViewType.Equals("EMLX File"))
                    {
                        // In this branch the row's Tag holds the path of an .emlx file.
                        try
                        {
                            // Makes sure no Preview.html remains before this branch writes a new
                            // one.
                            if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                            {
                                System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                            }
                            // EMLX files are read with EmlxLoadOptions.
                            // PreserveEmbeddedMessageFormat is set so that attached messages keep
                            // their format when loaded.
                            EmlxLoadOptions loadOptions = new EmlxLoadOptions();
                            loadOptions.PreserveEmbeddedMessageFormat = true;
                            MapiMessage message = MapiMessage.Load((string)selectedRow.Tag, loadOptions);
                            // The MessageClass dispatch is the same as in the EML branch.
                            if (message.MessageClass == "IPM.Contact")
                            {
                                previewContact(message);
                            }
                            else if (message.MessageClass == "IPM.Task")
                            {
                                previewTask(message);
                            }
                            else if (message.MessageClass == "IPM.Appointment" || message.MessageClass.Contains("IPM.Schedule.Meeting"))
                            {
                                previewCalendar(message);
                            }
                            else if (message.MessageClass == "IPM.Activity")
                            {
                                previewJournal(message);
                            }
                            else if (message.MessageClass == "IPM.DistList")
                            {
                                previewDistList(message);
                            }
                            else
                            {
                                // Default rendering for ordinary mail: HTML with header and
                                // resources saved to files.
                                HtmlSaveOptions opt = new HtmlSaveOptions()
                                {
                                    MailMessageSaveType = MailMessageSaveType.HtmlFormat,
                                    HtmlFormatOptions = HtmlFormatOptions.WriteHeader,
                                    ResourceRenderingMode = ResourceRenderingMode.SaveToFile
                                };
                                message.Save(m_TempDirectory + "\\Preview.html", opt);
                            }
                            // The preview is loaded from the fixed path whichever renderer wrote
                            // it.
                            var myFile = Path.Combine(m_TempDirectory, "Preview.html");
                            isInternalNavigation = true;
                            wB.Invoke(new Action(() => wB.Url = new Uri("file:///" + myFile)));
                            wB.Invoke(new Action(() => wB.Refresh()));
                            wB.Invoke(new Action(() => wB.Show()));

                        }
                        catch (Exception ex1)
                        {
                            // Errors are logged and, unless they carry the null-reference message,
                            // shown to the user.
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");

                                if ((ex1.Message.Equals("Object reference not set to an instance of an object.")) || (ex1.Message.Equals("Object reference not set to an instance of an object.")))
                                {
                                }
                                else
                                {
                                    TopMostMessageBox.Show(ex1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception exx)
                            {
                            }
                        }

                    }
                    else if (m_ViewType.Equals("MSG File") || m_ViewType.Equals("MSG Folder") || m_ViewType.Equals("MSG File Outlook"))
                    {
                        // MSG File, MSG Folder and MSG File Outlook all store the path of an .msg
                        // file in the row's Tag and share this branch.
                        try
                        {
                            // Makes sure no Preview.html remains before this branch writes a new
                            // one.
                            if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                            {
                                System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                            }
                            // MSG files get their own load options, again with
                            // PreserveTnefAttachments switched on.
                            MsgLoadOptions loadOptions = new MsgLoadOptions();
                            loadOptions.PreserveTnefAttachments = true;
                            MapiMessage message = MapiMessage.Load((string)selectedRow.Tag, loadOptions);
                            // The MessageClass dispatch is the same as in the EML and EMLX
                            // branches.
                            if (message.MessageClass == "IPM.Contact")
                            {
                                previewContact(message);
                            }
                            else if (message.MessageClass == "IPM.Task")
                            {
                                previewTask(message);
                            }
                            else if (message.MessageClass == "IPM.Appointment" || message.MessageClass.Contains("IPM.Schedule.Meeting"))
                            {
                                previewCalendar(message);
                            }
                            else if (message.MessageClass == "IPM.Activity")
                            {
                                previewJournal(message);
                            }
                            else if (message.MessageClass == "IPM.DistList")
                            {
                                previewDistList(message);
                            }
                            else
                            {
                                // Default rendering for ordinary mail: HTML with header and
                                // resources saved to files.
                                HtmlSaveOptions opt = new HtmlSaveOptions()
                                {
                                    MailMessageSaveType = MailMessageSaveType.HtmlFormat,
                                    HtmlFormatOptions = HtmlFormatOptions.WriteHeader,
                                    ResourceRenderingMode = ResourceRenderingMode.SaveToFile
                                };
                                message.Save(m_TempDirectory + "\\Preview.html", opt);
                            }
                            // The preview is loaded from the fixed path whichever renderer wrote
                            // it.
                            var myFile = Path.Combine(m_TempDirectory, "Preview.html");
                            isInternalNavigation = true;
                            wB.Invoke(new Action(() => wB.Url = new Uri("file:///" + myFile)));
                            wB.Invoke(new Action(() => wB.Refresh()));
                            wB.Invoke(new Action(() => wB.Show()));
                        }
                        catch (Exception ex1)
                        {
                            // Errors are logged and, unless they carry the null-reference message,
                            // shown to the user.
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");

                                if ((ex1.Message.Equals("Object reference not set to an instance of an object.")) || (ex1.Message.Equals("Object reference not set to an instance of an object.")))
                                {
                                }
                                else
                                {
                                    TopMostMessageBox.Show(ex1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception exx)
                            {
                            }
                        }

                    }
                    else if (m_ViewType.Equals("MBOX File"))
                    {
                        // For a single MBOX file the row's Tag already holds a parsed MailMessage
                        // object, not a path, so nothing is read from disk here.
                        try
                        {
                            // Makes sure no Preview.html remains before this branch writes a new
                            // one.
                            if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                            {
                                System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                            }
                            // The MailMessage is converted to a MapiMessage; a Tag of any other
                            // type makes this cast throw into the branch's catch.
                            MapiMessage message = MapiMessage.FromMailMessage((MailMessage)(selectedRow.Tag));
                            // This branch skips the MessageClass dispatch and always uses the
                            // generic HTML save. RenderCalendarEvent is added to the header flag
                            // so that calendar content in the mail is still rendered in the HTML.
                            HtmlSaveOptions opt = new HtmlSaveOptions()
                            {
                                MailMessageSaveType = MailMessageSaveType.HtmlFormat,
                                HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderCalendarEvent,
                                ResourceRenderingMode = ResourceRenderingMode.SaveToFile
                            };
                            // Every message in this branch is written through this single save
                            // call.
                            message.Save(m_TempDirectory + "\\Preview.html", opt);
                            // The preview is loaded from the fixed path just written.
                            var myFile = Path.Combine(m_TempDirectory, "Preview.html");
                            isInternalNavigation = true;
                            wB.Invoke(new Action(() => wB.Url = new Uri("file:///" + myFile)));
                            wB.Invoke(new Action(() => wB.Refresh()));
                            wB.Invoke(new Action(() => wB.Show()));

                        }
                        catch (Exception ex1)
                        {
                            // Errors are logged and, unless they carry the null-reference message,
                            // shown to the user.
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");

                                if ((ex1.Message.Equals("Object reference not set to an instance of an object.")) || (ex1.Message.Equals("Object reference not set to an instance of an object.")))
                                {
                                }
                                else
                                {
                                    TopMostMessageBox.Show(ex1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception exx)
                            {
                            }
                        }

                    }

                    else if (m_ViewType.Equals("OLM"))
                    {

                        // The OLM storage in m_ViewFile is opened for each double-click and kept
                        // in m_OLM; it is disposed after the preview is shown or in the catch.
                        try
                        {
                            // The paths in this branch resolve under m_TempDirectory, where the
                            // browser reads the preview.
                            if (File.Exists(Path.Combine(m_TempDirectory, "Preview.html")))
                            {
                                // Makes sure no Preview.html remains before this branch writes a
                                // new one.
                                File.Delete(Path.Combine(m_TempDirectory, "Preview.html"));
                            }
                            // The storage is opened from m_ViewFile each time; the row's Tag
                            // identifies the message within it.
                            m_OLM = OlmStorage.FromFile(m_ViewFile);
                            // The row's Tag must hold the OlmMessageInfo listed for this row;
                            // ExtractMapiMessage uses it to read the message out of the OLM file.
                            MapiMessage message = m_OLM.ExtractMapiMessage((Aspose.Email.Storage.Olm.OlmMessageInfo)selectedRow.Tag);

                            // In this branch contacts are not sent to previewContact. Instead the
                            // HTML page is built by hand from the contact's fields.
                            if (message.MessageClass == "IPM.Contact")
                            {
                                // ToMapiMessageItem converts the message to its typed item; the
                                // cast to MapiContact relies on the IPM.Contact class checked just
                                // above.
                                MapiContact contact = (MapiContact)message.ToMapiMessageItem();
                                string strOuputPath1 = Path.Combine(m_TempDirectory, "Preview.html");
                                // The page is written only if no Preview.html exists. The file was
                                // deleted at the start of this branch, so this is normally true.
                                if (!File.Exists(strOuputPath1))
                                {
                                    // The writer creates the file and overwrites it if it exists.
                                    // It must be closed before navigation so the text is flushed
                                    // to disk.
                                    System.IO.TextWriter tw = new StreamWriter(strOuputPath1);
                                    // The head holds CSS for two media. On screen the pageHeader
                                    // class is hidden; in print it is shown. The label and value
                                    // spans have the same layout on both, with fixed-width bold
                                    // titles followed by inline values.
                                    String strHTMLNewLine = "<html><head><meta charset=\"utf-8\"><style type=\"text/css\">h4{text-align: left;}" +
                                    "@media screen {.headerLineTitle{width:1.5in;display:inline-block;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;}" +
                                        ".headerLineText{display:inline;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:normal;}" +
                                        ".pageHeader{font-size:14.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;visibility:hidden;display:none;}}" +
                                    "@media print" +
                                    "{.headerLineTitle{width:1.5in;display:inline-block;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;}" +
                                    ".headerLineText{display:inline;margin:0in;margin-bottom:.0001pt;font-size:11.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:normal;} " +
                                    ".pageHeader {font-size:14.0pt;font-family:\"Calibri\",\"sans - serif\";font-weight:bold;visibility:visible;display:block; }}" +
                                    "</style>" +
                                    "</head><body>";
                                    tw.WriteLine(strHTMLNewLine);
                                    // Each field below is written as one title span and one value
                                    // span followed by a line break. Fields that are null are
                                    // skipped, so an empty contact yields a page with only the
                                    // head and closing tags.
                                    if (contact.NameInfo.DisplayName != null)
                                    {
                                        // Values pass through WebUtility.HtmlEncode, so characters
                                        // such as < or & in contact data appear as text and are
                                        // not read as markup.
                                        String strFullName = "<span class='headerLineTitle'>Full Name:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.NameInfo.DisplayName) + "</span><br/>";
                                        tw.WriteLine(strFullName);
                                    }
                                    if (contact.NameInfo.Nickname != null)
                                    {
                                        String strNickName = "<span class='headerLineTitle'>Nick Name:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.NameInfo.Nickname) + "</span><br/>";
                                        tw.WriteLine(strNickName);
                                    }
                                    if (contact.ProfessionalInfo.CompanyName != null)
                                    {
                                        String strCompany = "<span class='headerLineTitle'>Company:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.ProfessionalInfo.CompanyName) + "</span><br/>";
                                        tw.WriteLine(strCompany);
                                    }
                                    if (contact.ProfessionalInfo.Title != null)
                                    {
                                        String strJobTitle = "<span class='headerLineTitle'>Job Title:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.ProfessionalInfo.Title) + "</span><br/>";
                                        tw.WriteLine(strJobTitle);
                                    }

                                    // Work, other and home addresses are written in that order,
                                    // each only when its Address text is set.
                                    if (contact.PhysicalAddresses.WorkAddress.Address != null)
                                    {
                                        String strWorkAddress = "<span class='headerLineTitle'>Business Address:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.PhysicalAddresses.WorkAddress.Address) + "</span><br/>";
                                        tw.WriteLine(strWorkAddress);
                                    }
                                    if (contact.PhysicalAddresses.OtherAddress.Address != null)
                                    {
                                        String strOtherAddress = "<span class='headerLineTitle'>Other Address:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.PhysicalAddresses.OtherAddress.Address) + "</span><br/>";
                                        tw.WriteLine(strOtherAddress);
                                    }
                                    if (contact.PhysicalAddresses.HomeAddress.Address != null)
                                    {
                                        String strHomeAddress = "<span class='headerLineTitle'>Home Address:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.PhysicalAddresses.HomeAddress.Address) + "</span><br/>";
                                        tw.WriteLine(strHomeAddress);
                                    }

                                    // The business, home, mobile and primary phone numbers are
                                    // written only when present.
                                    if (contact.Telephones.BusinessTelephoneNumber != null)
                                    {
                                        String strBusiness = "<span class='headerLineTitle'>Business:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.Telephones.BusinessTelephoneNumber) + "</span><br/>";
                                        tw.WriteLine(strBusiness);
                                    }
                                    if (contact.Telephones.HomeTelephoneNumber != null)
                                    {
                                        String strHome = "<span class='headerLineTitle'>Home:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.Telephones.HomeTelephoneNumber) + "</span><br/>";
                                        tw.WriteLine(strHome);
                                    }
                                    if (contact.Telephones.MobileTelephoneNumber != null)
                                    {
                                        String strMobile = "<span class='headerLineTitle'>Mobile:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.Telephones.MobileTelephoneNumber) + "</span><br/>";
                                        tw.WriteLine(strMobile);
                                    }
                                    if (contact.Telephones.PrimaryTelephoneNumber != null)
                                    {
                                        String strPrimary = "<span class='headerLineTitle'>Primary:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.Telephones.PrimaryTelephoneNumber) + "</span><br/>";
                                        tw.WriteLine(strPrimary);
                                    }
                                    // Email1 to Email3 are written through ToString, under the
                                    // labels Email, Email1 and Email2.
                                    if (contact.ElectronicAddresses.Email1 != null)
                                    {
                                        String strEmail = "<span class='headerLineTitle'>Email:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.ElectronicAddresses.Email1.ToString()) + "</span><br/>";
                                        tw.WriteLine(strEmail);
                                    }
                                    if (contact.ElectronicAddresses.Email2 != null)
                                    {
                                        String strEmail1 = "<span class='headerLineTitle'>Email1:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.ElectronicAddresses.Email2.ToString()) + "</span><br/>";
                                        tw.WriteLine(strEmail1);
                                    }
                                    if (contact.ElectronicAddresses.Email3 != null)
                                    {
                                        String strEmail2 = "<span class='headerLineTitle'>Email2:</span>" + "<span class='headerLineText'>" + System.Net.WebUtility.HtmlEncode(contact.ElectronicAddresses.Email3.ToString()) + "</span><br/>";
                                        tw.WriteLine(strEmail2);
                                    }
                                    // The document's closing tags are written after all the field
                                    // lines.
                                    String strClosingTag = "</body></html>";
                                    tw.WriteLine(strClosingTag);
                                    // When the contact has an HTML body, that markup is written as
                                    // it stands, without encoding.
                                    if (contact.BodyHtml != null)
                                    {
                                        tw.WriteLine(contact.BodyHtml);
                                    }
                                    // Closing flushes the text to disk and releases the file
                                    // before the browser is told to load it.
                                    tw.Close();
                                }
                            }
                            else if (message.MessageClass == "IPM.Task")
                            {
                                // The other item classes use the shared preview helpers, as the
                                // other branches do.
                                previewTask(message);
                            }
                            else if (message.MessageClass == "IPM.Appointment")
                            {
                                // Here only the exact class IPM.Appointment is routed to the
                                // calendar preview. Meeting-request classes fall through to the
                                // generic HTML save.
                                previewCalendar(message);
                            }
                            else if (message.MessageClass == "IPM.Activity")
                            {
                                // Journal entries go to previewJournal.
                                previewJournal(message);
                            }
                            else if (message.MessageClass == "IPM.DistList")
                            {
                                // Distribution lists go to previewDistList.
                                previewDistList(message);
                            }
                            else
                            {
                                // Default rendering for ordinary mail: HTML with header and
                                // resources saved to files.
                                HtmlSaveOptions opt = new HtmlSaveOptions()
                                {
                                    MailMessageSaveType = MailMessageSaveType.HtmlFormat,
                                    HtmlFormatOptions = HtmlFormatOptions.WriteHeader,
                                    ResourceRenderingMode = ResourceRenderingMode.SaveToFile
                                };
                                // The generic save writes the same fixed preview path that the
                                // browser loads.
                                message.Save(m_TempDirectory + "\\Preview.html", opt);
                            }
                            // The preview is loaded from the fixed path whichever renderer wrote
                            // it.
                            var myFile = Path.Combine(m_TempDirectory, "Preview.html");
                            isInternalNavigation = true;
                            wB.Invoke(new Action(() => wB.Url = new Uri("file:///" + myFile)));
                            wB.Invoke(new Action(() => wB.Refresh()));
                            wB.Invoke(new Action(() => wB.Show()));
                            // The OLM storage is released only after the browser has been given
                            // the page, and the shared field is cleared.
                            m_OLM.Dispose();
                            m_OLM = null;
                        }
                        catch (Exception ex1)
                        {
                            try
                            {
                                // Logs first, then releases the storage if it was opened, so a
                                // failed preview does not keep the OLM file open.
                                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");
                                if (m_OLM != null)
                                {
                                    m_OLM.Dispose();
                                    m_OLM = null;
                                }
                                // Null-reference failures are only logged; other errors are shown
                                // to the user.
                                if ((ex1.Message.Equals("Object reference not set to an instance of an object.")) || (ex1.Message.Equals("Object reference not set to an instance of an object.")))
                                {
                                }
                                else
                                {
                                    TopMostMessageBox.Show(ex1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception exx)
                            {
                            }
                        }

                    }
                    else if (m_ViewType.Equals("MBOX Folder") || m_ViewType.Equals("MBOX Root Folder"))
                    {
                        // MBOX Folder and MBOX Root Folder rows carry a file path in the Tag,
                        // unlike MBOX File rows, which carry a MailMessage object.
                        try
                        {
                            // Makes sure no Preview.html remains before this branch writes a new
                            // one.
                            if (System.IO.File.Exists(m_TempDirectory + "\\Preview.html"))
                            {
                                System.IO.File.Delete(m_TempDirectory + "\\Preview.html");
                            }
                            // The file is parsed as a MailMessage with EML load options, keeping
                            // TNEF attachments, and is then converted to a MapiMessage for
                            // rendering.
                            EmlLoadOptions loadOptions = new EmlLoadOptions();
                            loadOptions.PreserveTnefAttachments = true;
                            MapiMessage message = MapiMessage.FromMailMessage(MailMessage.Load((string)selectedRow.Tag, loadOptions));
                            // The MessageClass dispatch is the same as in the EML branch.
                            if (message.MessageClass == "IPM.Contact")
                            {
                                previewContact(message);
                            }
                            else if (message.MessageClass == "IPM.Task")
                            {
                                previewTask(message);
                            }
                            else if (message.MessageClass == "IPM.Appointment" || message.MessageClass.Contains("IPM.Schedule.Meeting"))
                            {
                                previewCalendar(message);
                            }
                            else if (message.MessageClass == "IPM.Activity")
                            {
                                previewJournal(message);
                            }
                            else if (message.MessageClass == "IPM.DistList")
                            {
                                previewDistList(message);
                            }
                            else
                            {
                                // The fallback adds RenderCalendarEvent, as in the MBOX File
                                // branch, so calendar content in ordinary mail is rendered too.
                                HtmlSaveOptions opt = new HtmlSaveOptions()
                                {
                                    MailMessageSaveType = MailMessageSaveType.HtmlFormat,
                                    HtmlFormatOptions = HtmlFormatOptions.WriteHeader | HtmlFormatOptions.RenderCalendarEvent,
                                    ResourceRenderingMode = ResourceRenderingMode.SaveToFile
                                };
                                message.Save(m_TempDirectory + "\\Preview.html", opt);
                            }
                            // The preview is loaded from the fixed path whichever renderer wrote
                            // it.
                            var myFile = Path.Combine(m_TempDirectory, "Preview.html");
                            isInternalNavigation = true;
                            wB.Invoke(new Action(() => wB.Url = new Uri("file:///" + myFile)));
                            wB.Invoke(new Action(() => wB.Refresh()));
                            wB.Invoke(new Action(() => wB.Show()));
                        }
                        catch (Exception ex1)
                        {
                            // Errors are logged and, unless they carry the null-reference message,
                            // shown to the user.
                            try
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex1.Message + "\n" + ex1.StackTrace + "\n______________________________________\n\n\n");

                                if ((ex1.Message.Equals("Object reference not set to an instance of an object.")) || (ex1.Message.Equals("Object reference not set to an instance of an object.")))
                                {
                                }
                                else
                                {
                                    TopMostMessageBox.Show(ex1.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            catch (Exception exx)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Handles failures from the event cast, the row lookup and the file cleanup, with
                // the same logging and dialog rules as the branches.
                try
                {
                    // The entry has the same layout as in the branches: timestamp, message, stack
                    // trace and separator.
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                    if ((ex.Message.Equals("Object reference not set to an instance of an object.")) || (ex.Message.Equals("Object reference not set to an instance of an object.")))
                    {
                    }
                    else
                    {
                        // Any error other than the null-reference message is shown top-most under
                        // the product name. A failure inside this handler is swallowed by the
                        // empty catch below.
                        TopMostMessageBox.Show(ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception exx)
                {

                }
            }
        }
    }
}
