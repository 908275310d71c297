/*
 * Copies mail from folders of .eml and .msg files, from mbox sources and from file lists stored on
 * tree nodes into Outlook data files through Aspose.Email, with one new subfolder per source.
 * Every export method follows the same loop. It lists or reads the messages and sets the progress
 * bar and labels through Invoke. It stops when the shared m_bool flag is set, and it adds only
 * converted MapiMessages that funToReturnFurtherProcess accepts, logging and skipping any message
 * that throws. When m_BoolSplitPST is set, every tenth message the current data file is measured
 * with FileSize; once it reaches m_FileSplitAt, that file is closed and the export continues in a
 * fresh Unicode file. The folder exporters replace the shared m_PSDes and m_LastCreatedPST when
 * they split. The .eml and .msg exporters also total the bytes of added files and store the
 * running usage encrypted through m_LMkey and m_CUkey.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {
        /// <summary>
        /// Exports only the top-level .eml files of sDir into a new subfolder strFCreate under
        /// fRoot. strFileCreatedBackup is the base path handed to FunToReturnAcceptedPath whenever
        /// a split needs a new data file. When sDir holds no .eml file, nothing is created and no
        /// usage value changes.
        /// </summary>
        public void ExportMBOXFolderFileToPST(string sDir, string strFCreate, FolderInfo fRoot, string strFileCreatedBackup)
        {
            // Any exception outside the per-file handler, such as a listing that fails twice or a
            // failed folder creation, is logged here and ends this export without touching the
            // usage totals.
            try
            {
                // The listing is tried first with the path exactly as funToVerifyLongPath returns
                // it; the prefixed form below is built only if that first attempt throws.
                sDir = funToVerifyLongPath(sDir);
                string[] strMainDirAllFiles = null;
                try
                {
                    strMainDirAllFiles = System.IO.Directory.GetFiles(sDir, "*.eml", System.IO.SearchOption.TopDirectoryOnly);
                }
                catch (Exception)
                {

                    // Retry with the Windows extended-length prefix. A UNC path loses all its
                    // leading backslashes and gets \\?\UNC\ in front, so \\srv\share\mail becomes
                    // \\?\UNC\srv\share\mail.
                    if (sDir.StartsWith("\\\\") && !sDir.StartsWith("\\\\?\\"))
                    {
                        sDir = sDir.TrimStart('\\');
                        sDir = "\\\\?\\UNC\\" + sDir;
                    }

                    // A drive path such as C:\mail becomes \\?\C:\mail. A path already rewritten
                    // above starts with \\?\, so it is not prefixed a second time.
                    if (sDir.Contains(":") && !sDir.StartsWith("\\\\?\\"))
                    {
                        sDir = "\\\\?\\" + sDir;
                    }

                    // If the prefixed listing also throws, the outer handler logs it and no folder
                    // or message is created.
                    strMainDirAllFiles = System.IO.Directory.GetFiles(sDir, "*.eml", System.IO.SearchOption.TopDirectoryOnly);
                }
                if (strMainDirAllFiles != null)
                {
                    int iTotal = strMainDirAllFiles.Length;
                    // With no .eml files, the method returns without creating the subfolder or
                    // recording any usage.
                    if (iTotal > 0)
                    {
                        // Invoke runs each UI update on the thread that owns the control, so this
                        // method can run on a worker thread. The label shows the folder name, and
                        // its tooltip shows the full source path.
                        labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              labelMigratingFolder.Text = strFCreate;
                          }));
                        labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              toolTip1.SetToolTip(labelMigratingFolder, sDir);
                          }));
                        FolderInfo fiMain = null;

                        // The new folder is switched to the IPF_NOTE container class, which marks
                        // it as a mail folder in the data file.
                        fiMain = fRoot.AddSubFolder(strFCreate, true);
                        fiMain.ChangeContainerClass(PersonalStorageFolderContainerClass.IPF_NOTE);
                        // i is 1-based because it feeds progressBar1.Value directly, so it reaches
                        // Maximum on the last file. sum totals the byte sizes of only the files
                        // actually added.
                        int i = 1;
                        long sum = 0;
                        progressBar1.Invoke(
                          new Action(() =>
                          {
                              progressBar1.Maximum = strMainDirAllFiles.Length;
                          }));
                        int ix = 0;
                        // doInGB is the byte limit that free or expired runs compare against sum
                        // plus CForLaunchUp.m_UsedSizeFree.
                        long doInGB = 268435456000;
                        foreach (string file in strMainDirAllFiles)
                        {
                            try
                            {
                                string fil = funToVerifyLongPath(file);
                                // m_bool is a shared stop flag polled before each file. Once it is
                                // set the loop ends, but the totals gathered so far are still
                                // recorded after the loop.
                                if (Export_Operation.m_bool == true)
                                {
                                    break;
                                }

                                // The limit counts earlier free usage plus this run's bytes and is
                                // checked before each file is loaded. A file that pushes the total
                                // past the limit is still added, and only the next file is
                                // refused.
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (sum + CForLaunchUp.m_UsedSizeFree >= doInGB)
                                    {
                                        break;
                                    }
                                }
                                EmlLoadOptions opt = new EmlLoadOptions();
                                opt.PreserveTnefAttachments = true;

                                // The message is loaded through funToReturnLongPathValid's form of
                                // the path and converted once. The same MapiMessage is then both
                                // filtered and added.
                                string fil1 = funToReturnLongPathValid(fil);

                                MapiMessage mail = MapiMessage.FromMailMessage(MailMessage.Load(fil1, opt));
                                // Progress errors are swallowed, so a failed UI update never
                                // causes the message itself to be skipped.
                                try
                                {
                                    progressBar1.Invoke(
                                    new Action(() =>
                                    {
                                        progressBar1.Value = i;
                                    }));
                                    label1.Invoke(
                                    new Action(() =>
                                    {
                                        label1.Text = "Exporting item No.- " + i.ToString() + " of " + strMainDirAllFiles.Length.ToString();
                                    }));
                                }
                                catch (Exception)
                                { }
                                // Only messages that funToReturnFurtherProcess accepts are added,
                                // and only their file sizes go into sum. Rejected messages still
                                // advance the progress count.
                                if (funToReturnFurtherProcess(mail))
                                {
                                    FileInfo f = new FileInfo(fil1);
                                    sum += (int)f.Length;
                                    fiMain.AddMessage(mail);
                                }
                                // Splitting is checked on every tenth file, counted by ix over
                                // both added and rejected messages. A file that throws earlier in
                                // this try never reaches the counter.
                                if (m_BoolSplitPST)
                                {
                                    ix++;
                                    if (ix == 10)
                                    {
                                        FileInfo fi = new FileInfo(m_LastCreatedPST);
                                        // FileSize converts bytes to GB. With m_FileSplitAt at 2,
                                        // a file of 2147483648 bytes gives 2.0 and triggers the
                                        // split.
                                        if (FileSize(fi.Length) >= m_FileSplitAt)
                                        {
                                            // The display name is read before Dispose closes the
                                            // old store, then copied onto the new store so that
                                            // every part carries the same name.
                                            string displayName = m_PSDes.Store.DisplayName;
                                            // The new path is derived from strFileCreatedBackup
                                            // rather than from the current file. m_LastCreatedPST
                                            // is updated so the next size check measures the new
                                            // file.
                                            string strNewPST = FunToReturnAcceptedPath(strFileCreatedBackup);
                                            m_PSDes.Dispose();
                                            m_PSDes = PersonalStorage.Create(strNewPST, FileFormatVersion.Unicode);
                                            fi = new FileInfo(strNewPST);
                                            m_LastCreatedPST = strNewPST;
                                            m_PSDes.Store.ChangeDisplayName(displayName);
                                            // fRoot is a parameter, so only this call sees the new
                                            // root; the new store itself is shared through
                                            // m_PSDes. The subfolder is recreated under the same
                                            // name in the new file, and all later messages go
                                            // there.
                                            fRoot = m_PSDes.RootFolder;
                                            fiMain = fRoot.AddSubFolder(strFCreate, PersonalStorageFolderContainerClass.IPF_NOTE);
                                        }
                                        ix = 0;
                                    }
                                }
                            }
                            catch (Exception Exp)
                            {
                                // A failing file is logged with its stack trace and then skipped.
                                // WriteLogOuter also gets a shorter entry, but only when
                                // m_BoolLogReport is set.
                                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                                if (Export_Operation.m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                                }

                            }
                            // i advances for failed files too, so the progress bar stays in step
                            // with the file list.
                            i++;
                        }
                        // Usage is recorded once per folder after the loop, even when the loop
                        // stopped early. Paid runs add sum to CForLaunchUp.m_UsedSize and store
                        // the encrypted total as v12 through both m_LMkey and m_CUkey.
                        if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                        {
                            // sum stays zero when nothing was added, and then no value is written.
                            if (sum > 0)
                            {
                                try
                                {
                                    CForLaunchUp.m_UsedSize += sum;
                                    string sTESTLMKEV11 = CForLaunchUp.m_UsedSize.ToString();
                                    // The running total is turned into a decimal string and
                                    // encrypted through AesOperation.Encrypt with the values from
                                    // funToIV and funToAESKEY before it is stored.
                                    sTESTLMKEV11 = AesOperation.Encrypt(sTESTLMKEV11, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue("v12", sTESTLMKEV11);
                                    m_CUkey.SetValue("v12", sTESTLMKEV11);
                                }
                                catch (Exception Exp)
                                {
                                    // A failure to store the total is only logged. The in-memory
                                    // total has already been raised at this point and is not
                                    // rolled back.
                                    WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                        "\n______________________________________\n\n\n");
                                    if (Export_Operation.m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Free or expired runs add to m_UsedSizeFree instead, which is the
                            // value the limit check above reads. They store it as v7 through
                            // m_LMkey only.
                            if (sum > 0)
                            {
                                try
                                {
                                    CForLaunchUp.m_UsedSizeFree += sum;
                                    string sTESTLMKEV11 = CForLaunchUp.m_UsedSizeFree.ToString();
                                    sTESTLMKEV11 = AesOperation.Encrypt(sTESTLMKEV11, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue("v7", sTESTLMKEV11);
                                }
                                catch (Exception Exp)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                        "\n______________________________________\n\n\n");
                                    if (Export_Operation.m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception Exp)
            {
                // Failures outside the per-file loop, including folder creation, are logged the
                // same way as per-file failures.
                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                if (Export_Operation.m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Reads the mbox at sDir through funToReadMBOX and copies each message into a new
        /// subfolder strFCreate under fRoot. This exporter keeps no byte total, so it never updates
        /// the usage values.
        /// </summary>
        public void ExportMBOXFolderToPST(string sDir, string strFCreate, FolderInfo fRoot, string strFileCreatedBackup)
        {
            try
            {
                sDir = funToVerifyLongPath(sDir);
                // The label and tooltip are set through Invoke, so this method can be called from
                // a worker thread.
                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              labelMigratingFolder.Text = strFCreate;
                          }));
                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              toolTip1.SetToolTip(labelMigratingFolder, sDir);
                          }));

                FolderInfo fiMain = null;

                // The subfolder is created before the mbox is read, so it exists even when the
                // mbox holds no messages or reading it throws.
                fiMain = fRoot.AddSubFolder(strFCreate, true);
                fiMain.ChangeContainerClass(PersonalStorageFolderContainerClass.IPF_NOTE);

                // funToReadMBOX returns all messages as one list. Its count sets the progress
                // range before any message is added.
                List<MailMessage> mboxMsgs = funToReadMBOX(sDir);
                int iCount = mboxMsgs.Count;
                if (iCount > 0)
                {
                    // i starts at 0 here, so the bar shows how many messages have already been
                    // handled, and the label numbers the first message 0.
                    int i = 0;
                    progressBar1.Invoke(
                          new Action(() =>
                          {
                              progressBar1.Maximum = iCount;
                          }));
                    int ix = 0;
                    foreach (MailMessage MBOXMail in mboxMsgs)
                    {
                        try
                        {
                            // The shared stop flag is polled before each message, and leaving the
                            // loop leaves the folder with whatever was already added.
                            if (Export_Operation.m_bool == true)
                            {
                                break;
                            }
                            // Free or expired runs stop after the messages at indexes 0 through
                            // 24, so at most 25 are attempted. Failed messages count toward that
                            // limit because i advances for them too.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (i >= 25)
                                {
                                    break;
                                }
                            }
                            try
                            {
                                progressBar1.Invoke(
                                    new Action(() =>
                                    {
                                        progressBar1.Value = i;
                                    }));
                                label1.Invoke(
                                    new Action(() =>
                                    {
                                        label1.Text = "Exporting item No.- " + i.ToString() + " of " + iCount.ToString();
                                    }));
                            }
                            catch (Exception)
                            { }
                            // The filter check and the stored copy come from two separate
                            // FromMailMessage conversions of the same MailMessage.
                            if (funToReturnFurtherProcess(MapiMessage.FromMailMessage(MBOXMail)))
                            {
                                fiMain.AddMessage(MapiMessage.FromMailMessage(MBOXMail));
                            }
                            // Uses the same split rule as the .eml exporter. On every tenth
                            // message, if the file at m_LastCreatedPST has reached m_FileSplitAt
                            // GB, m_PSDes is replaced by a new Unicode file derived from
                            // strFileCreatedBackup. The new file keeps the old display name and
                            // gets a fresh strFCreate subfolder.
                            if (Export_Operation.m_BoolSplitPST)
                            {
                                ix++;
                                if (ix == 10)
                                {
                                    FileInfo fi = new FileInfo(m_LastCreatedPST);
                                    if (FileSize(fi.Length) >= Export_Operation.m_FileSplitAt)
                                    {
                                        string displayName = m_PSDes.Store.DisplayName;
                                        string strNewPST = FunToReturnAcceptedPath(strFileCreatedBackup);
                                        m_PSDes.Dispose();
                                        m_PSDes = PersonalStorage.Create(strNewPST, FileFormatVersion.Unicode);
                                        fi = new FileInfo(strNewPST);
                                        m_LastCreatedPST = strNewPST;
                                        m_PSDes.Store.ChangeDisplayName(displayName);
                                        fRoot = m_PSDes.RootFolder;
                                        fiMain = fRoot.AddSubFolder(strFCreate, PersonalStorageFolderContainerClass.IPF_NOTE);
                                    }
                                    ix = 0;
                                }
                            }
                        }
                        catch (Exception Exp)
                        {
                            // A message that throws is logged and skipped, and the loop moves on
                            // to the next one.
                            WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                "\n______________________________________\n\n\n");
                            if (Export_Operation.m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                            }

                        }
                        i++;
                    }

                }
            }
            catch (Exception Exp)
            {
                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                if (Export_Operation.m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Exports the .msg files directly in sDir into subfolder strFCreate. When
        /// m_BoolEmptyFolder is set, a folder with neither .msg files nor subdirectories is skipped
        /// entirely; otherwise the subfolder is always created.
        /// </summary>
        public void ExportMSGFolderToPST(string sDir, string strFCreate, FolderInfo fRoot, string strFileCreatedBackup)
        {
            try
            {
                sDir = funToVerifyLongPath(sDir);
                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              // Unlike the .eml exporter, the label here shows the full source
                              // path rather than the folder name.
                              labelMigratingFolder.Text = sDir;
                          }));
                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              toolTip1.SetToolTip(labelMigratingFolder, sDir);
                          }));

                // GetFiles with only a pattern lists the top directory and does not search
                // subdirectories.
                string strExtension = "*.msg";
                string[] strMSGFilesList = null;
                try
                {
                    strMSGFilesList = System.IO.Directory.GetFiles(sDir, strExtension);
                }
                catch (Exception)
                {

                    // This is the same extended-length retry as in the .eml exporter. The
                    // rewritten sDir is also the path that GetDirectories uses below.
                    if (sDir.StartsWith("\\\\") && !sDir.StartsWith("\\\\?\\"))
                    {
                        sDir = sDir.TrimStart('\\');
                        sDir = "\\\\?\\UNC\\" + sDir;
                    }

                    if (sDir.Contains(":") && !sDir.StartsWith("\\\\?\\"))
                    {
                        sDir = "\\\\?\\" + sDir;
                    }

                    strMSGFilesList = System.IO.Directory.GetFiles(sDir, strExtension);
                }

                // If both listings throw, the outer handler logs the error and the method ends
                // before any folder is made.
                int iTotal = strMSGFilesList.Length;
                FolderInfo fiMain = null;


                if (Export_Operation.m_BoolEmptyFolder)
                {

                    // A folder that holds subdirectories but no .msg files still gets its
                    // subfolder created.
                    if ((iTotal > 0) || (Directory.GetDirectories(sDir).Length > 0))
                    {
                        fiMain = fRoot.AddSubFolder(strFCreate, true);

                        fRoot.ChangeContainerClass(PersonalStorageFolderContainerClass.IPF_NOTE);
                    }
                    else
                    { return; }
                }
                else
                {
                    fiMain = fRoot.AddSubFolder(strFCreate, true);
                    fRoot.ChangeContainerClass(PersonalStorageFolderContainerClass.IPF_NOTE);
                }

                // strBackupFile holds the path of the newest part. fi and j are used only for the
                // split check.
                string strBackupFile = strFileCreatedBackup;
                FileInfo fi = null;
                int j = 0;
                int i = 1;
                long sum = 0;
                // This is the same byte limit that free or expired runs check before each file.
                long doInGB = 268435456000;
                progressBar1.Invoke(
                          new Action(() =>
                          {
                              progressBar1.Maximum = iTotal;
                          }));
                foreach (string file in strMSGFilesList)
                {
                    try
                    {
                        if (Export_Operation.m_bool == true)
                        {
                            break;
                        }
                        if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                        {
                            if (sum + CForLaunchUp.m_UsedSizeFree >= doInGB)
                            {
                                break;
                            }
                        }
                        // Here the split check runs before the message is loaded. So j counts
                        // every file that reaches this point, including ones that later fail to
                        // load, and the tenth file already goes into the new data file.
                        if (Export_Operation.m_BoolSplitPST)
                        {
                            j++;
                            if (j == 10)
                            {
                                fi = new FileInfo(m_LastCreatedPST);
                                if (FileSize(fi.Length) >= Export_Operation.m_FileSplitAt)
                                {
                                    string displayName = m_PSDes.Store.DisplayName;
                                    strBackupFile = FunToReturnAcceptedPath(strFileCreatedBackup);
                                    m_PSDes.Dispose();
                                    m_PSDes = PersonalStorage.Create(strBackupFile, FileFormatVersion.Unicode);
                                    fi = new FileInfo(strBackupFile);
                                    m_LastCreatedPST = strBackupFile;
                                    m_PSDes.Store.ChangeDisplayName(displayName);
                                    fRoot = m_PSDes.RootFolder;
                                    fiMain = fRoot.AddSubFolder(strFCreate, true);
                                    fiMain.ChangeContainerClass(PersonalStorageFolderContainerClass.IPF_NOTE);
                                }
                                j = 0;
                            }
                        }
                        try
                        {
                            progressBar1.Invoke(
                                new Action(() =>
                                {
                                    progressBar1.Value = i;
                                }));
                            label1.Invoke(
                                new Action(() =>
                                {
                                    label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString();
                                }));
                        }
                        catch (Exception)
                        { }

                        // Each file is loaded with MsgLoadOptions through
                        // funToReturnLongPathValid's form of its path. The byte size below,
                        // however, is read from the path as listed.
                        MsgLoadOptions opts = new MsgLoadOptions();
                        MailMessage mail = Aspose.Email.MailMessage.Load(funToReturnLongPathValid(file), opts);
                        if (funToReturnFurtherProcess(MapiMessage.FromMailMessage(mail)))
                        {
                            FileInfo f = new FileInfo(file);
                            sum += (int)f.Length;
                            fiMain.AddMessage(MapiMessage.FromMailMessage(mail));
                        }
                    }
                    catch (Exception Exp)
                    {
                        // Load or add failures are logged per file, and the next file is still
                        // processed.
                        WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                            "\n______________________________________\n\n\n");
                        if (Export_Operation.m_BoolLogReport)
                        {
                            WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                        }
                    }
                    i++;
                }

                // Usage bookkeeping is the same as in the .eml exporter. Paid runs store
                // m_UsedSize as v12 through m_LMkey and m_CUkey.
                if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                {
                    if (sum > 0)
                    {
                        try
                        {
                            CForLaunchUp.m_UsedSize += sum;
                            string sTESTLMKEV11 = CForLaunchUp.m_UsedSize.ToString();
                            if (sTESTLMKEV11 != "")
                            {
                                sTESTLMKEV11 = AesOperation.Encrypt(sTESTLMKEV11, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v12", sTESTLMKEV11);
                                m_CUkey.SetValue("v12", sTESTLMKEV11);
                            }
                        }
                        catch (Exception Exp)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                "\n______________________________________\n\n\n");
                            if (Export_Operation.m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }
                else
                {
                    // Free or expired runs raise m_UsedSizeFree and store it as v7 through m_LMkey
                    // alone.
                    if (sum > 0)
                    {
                        try
                        {
                            CForLaunchUp.m_UsedSizeFree += sum;
                            string sTESTLMKEV11 = CForLaunchUp.m_UsedSizeFree.ToString();
                            sTESTLMKEV11 = AesOperation.Encrypt(sTESTLMKEV11, funToIV(), funToAESKEY());
                            m_LMkey.SetValue("v7", sTESTLMKEV11);
                        }
                        catch (Exception Exp)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                "\n______________________________________\n\n\n");
                            if (Export_Operation.m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                            }
                        }
                    }

                }
            }
            catch (Exception Exp)
            {
                // Errors before or after the loop are logged here, and the method returns
                // normally.
                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                if (Export_Operation.m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                }
            }


        }

        /// <summary>
        /// Reads the mbox at path and adds its messages to a subfolder named after the file name
        /// without its extension; for example, a path ending in Archive.mbox gives a folder named
        /// Archive. tr.Text becomes the display name of any data file created by a split.
        /// </summary>
        public void ExportMboxToPSTNew(FolderInfo fRoot, TreeNode tr, string path)
        {
            try
            {
                path = funToVerifyLongPath(path);
                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              labelMigratingFolder.Text = path;
                          }));
                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              toolTip1.SetToolTip(labelMigratingFolder, path);
                          }));

                List<MailMessage> mboxMsgs = funToReadMBOX(path);
                int iCount = mboxMsgs.Count;
                // The subfolder is created only when the mbox yields at least one message, unlike
                // in ExportMBOXFolderToPST.
                if ((iCount > 0))
                {
                    int i = 0;
                    progressBar1.Invoke(
                          new Action(() =>
                          {

                              progressBar1.Maximum = iCount;
                          }));
                    FolderInfo fiMain = fRoot.AddSubFolder(System.IO.Path.GetFileNameWithoutExtension(path), PersonalStorageFolderContainerClass.IPF_NOTE);
                    int ix = 0;
                    foreach (MailMessage MBOXMail in mboxMsgs)
                    {
                        try
                        {
                            if (Export_Operation.m_bool == true)
                            {
                                break;
                            }
                            // As in the other mbox exporter, free or expired runs attempt at most
                            // 25 messages, failed ones included.
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (i >= 25)
                                {
                                    break;
                                }
                            }
                            try
                            {
                                progressBar1.Invoke(
                                   new Action(() =>
                                   {
                                       progressBar1.Value = i;
                                   }));
                                label1.Invoke(
                                   new Action(() =>
                                   {
                                       label1.Text = "Exporting item No.- " + i.ToString() + " of " + iCount.ToString();
                                   }));
                            }
                            catch (Exception)
                            { }
                            if (funToReturnFurtherProcess(MapiMessage.FromMailMessage(MBOXMail)))
                            {
                                fiMain.AddMessage(MapiMessage.FromMailMessage(MBOXMail));
                            }
                            // On a split, the next file name is derived from m_LastCreatedPST
                            // itself, so each part is built from the previous part's path. The new
                            // store is renamed to tr.Text, and its subfolder takes the new file's
                            // name without extension instead of the mbox name.
                            if (Export_Operation.m_BoolSplitPST)
                            {
                                ix++;
                                if (ix == 10)
                                {
                                    FileInfo fi = new FileInfo(Export_Operation.m_LastCreatedPST);
                                    if (FileSize(fi.Length) >= Export_Operation.m_FileSplitAt)
                                    {
                                        Export_Operation.m_LastCreatedPST = FunToReturnAcceptedPath(Export_Operation.m_LastCreatedPST);
                                        m_PSDes.Dispose();
                                        m_PSDes = PersonalStorage.Create(Export_Operation.m_LastCreatedPST, FileFormatVersion.Unicode);
                                        fi = new FileInfo(Export_Operation.m_LastCreatedPST);
                                        m_PSDes.Store.ChangeDisplayName(tr.Text);
                                        fRoot = m_PSDes.RootFolder;
                                        fiMain = fRoot.AddSubFolder(System.IO.Path.GetFileNameWithoutExtension(Export_Operation.m_LastCreatedPST), PersonalStorageFolderContainerClass.IPF_NOTE);
                                    }
                                    ix = 0;
                                }
                            }
                        }
                        catch (Exception Exp)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                "\n______________________________________\n\n\n");
                            if (Export_Operation.m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                            }
                        }
                        i++;
                    }
                }
            }
            catch (Exception Exp)
            {
                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                if (Export_Operation.m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                }
            }
        }

        /// <summary>
        /// Exports the .eml files listed in the node's FolderIdGetSet into its own new data file.
        /// The file is created under m_MainPath and mirrors the tree path. This method owns
        /// pstFinalDest and closes it at the end. The .emlx and .msg files go the same way with
        /// their own load options (loadOptions).
        /// </summary>
        public void ExportEMLSearchToPST(TreeNode tr, LoadOptions loadOptions = null)
        {
            try
            {
                // tr.Tag must hold a FolderIdGetSet. Any other Tag makes this cast throw, and the
                // outer handler logs it before any file is created.
                FolderIdGetSet fg = (FolderIdGetSet)tr.Tag;
                // With m_MainPath D:\Out and tr.FullPath C:\Mail\ Inbox, colons are removed only
                // from the tree path, giving D:\Out\C\Mail\ Inbox. Trimming each segment then
                // rejoins it as D:\Out\C\Mail\Inbox. Empty leading segments leave funDirCreate
                // empty, so leading backslashes are dropped.
                string[] arrDir = (Kernel_Email_Converter.m_MainPath + "\\" + tr.FullPath.Replace(":", "")).Split('\\');
                string funDirCreate = "";

                foreach (string st in arrDir)
                {
                    if (funDirCreate.Equals(""))
                    {
                        funDirCreate = st.Trim();
                    }
                    else
                    {
                        funDirCreate = funDirCreate + "\\" + st.Trim();
                    }

                }
                // funToMakeDirAcceptable adjusts the joined path before the directory is created
                // and again for the full data file path.
                funDirCreate = funToMakeDirAcceptable(funDirCreate);
                if (!System.IO.Directory.Exists(funDirCreate))
                {
                    System.IO.Directory.CreateDirectory(funDirCreate);
                }
                // The data file is named after tr.Text, for example Inbox.pst, inside that
                // directory.
                string funPathCreatePST = funToMakeDirAcceptable(funDirCreate + "\\" + tr.Text + ".pst");
                // strBackupCreateBackup tracks the newest part of this export. funPathCreatePST
                // stays the first path and is the base from which every later part is derived.
                string strBackupCreateBackup = funPathCreatePST;

                // This store is local to the method and separate from m_PSDes. Its display name
                // and root folder are set here, before any message is read.
                PersonalStorage pstFinalDest = PersonalStorage.Create(funPathCreatePST, FileFormatVersion.Unicode);
                FileInfo fis = null;
                pstFinalDest.Store.ChangeDisplayName(tr.Text);

                FolderInfo funFRootDest = pstFinalDest.RootFolder;

                MboxLoadOptions mboxOptions = new MboxLoadOptions
                {
                    LeaveOpen = false,
                    PreferredTextEncoding = Encoding.Unicode
                };

                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              labelMigratingFolder.Text = tr.FullPath;
                          }));
                labelMigratingFolder.Invoke(
                          new Action(() =>
                          {
                              toolTip1.SetToolTip(labelMigratingFolder, tr.FullPath);
                          }));

                // fg.files is the prepared list of paths for this node. An empty list leaves the
                // new data file with no subfolder and records no usage.
                string[] strMainDirAllFiles = fg.files;
                int iTotal = strMainDirAllFiles.Length;
                if (iTotal > 0)
                {
                    int i = 0;
                    progressBar1.Invoke(
                          new Action(() =>
                          {
                              progressBar1.Maximum = iTotal;
                          }));

                    // The subfolder takes the file name of fg.Path without its extension.
                    FolderInfo fiMain = funFRootDest.AddSubFolder(System.IO.Path.GetFileNameWithoutExtension(fg.Path), PersonalStorageFolderContainerClass.IPF_NOTE);
                    int ix = 0;
                    long sum = 0;
                    long doInGB = 268435456000;
                    foreach (string file in strMainDirAllFiles)
                    {
                        // funToVerifyLongPath and the stop check run outside the per-file try. An
                        // exception from them goes to the outer handler, which ends the export for
                        // the whole node.
                        string fil = funToVerifyLongPath(file);
                        if (Export_Operation.m_bool == true)
                        {
                            break;
                        }
                        try
                        {
                            if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                            {
                                if (sum + CForLaunchUp.m_UsedSizeFree >= doInGB)
                                {
                                    break;
                                }
                            }
                            EmlLoadOptions opt = new EmlLoadOptions();
                            opt.PreserveTnefAttachments = true;
                            string fils = funToReturnLongPathValid(fil);

                            // A passed loadOptions replaces opt, so EMLX and MSG exports load
                            // without the PreserveTnefAttachments setting made just above.
                            MailMessage mail = MailMessage.Load(fils, loadOptions ?? opt);
                            try
                            {
                                progressBar1.Invoke(
                               new Action(() =>
                               {
                                   progressBar1.Value = i;
                               }));
                                label1.Invoke(
                               new Action(() =>
                               {
                                   label1.Text = "Exporting item No.- " + i.ToString() + " of " + iTotal.ToString();
                               }));
                            }
                            catch (Exception)
                            { }

                            if (funToReturnFurtherProcess(MapiMessage.FromMailMessage(mail)))
                            {
                                FileInfo f = new FileInfo(fils);
                                sum += (int)f.Length;
                                fiMain.AddMessage(MapiMessage.FromMailMessage(mail));
                            }
                            // i is counted only when a file gets this far. If a file throws, the
                            // next file shows the same number in the label and bar.
                            i++;
                            if (Export_Operation.m_BoolSplitPST)
                            {
                                ix++;
                                if (ix == 10)
                                {
                                    // The size check reads strBackupCreateBackup, the newest part
                                    // of this export, not m_LastCreatedPST.
                                    fis = new FileInfo(strBackupCreateBackup);
                                    if (FileSize(fis.Length) >= Export_Operation.m_FileSplitAt)
                                    {
                                        // Every new part is derived from funPathCreatePST and
                                        // given tr.Text as its display name. m_LastCreatedPST is
                                        // set as well, although this method's own checks use
                                        // strBackupCreateBackup.
                                        strBackupCreateBackup = FunToReturnAcceptedPath(funPathCreatePST);
                                        pstFinalDest.Dispose();
                                        pstFinalDest = PersonalStorage.Create(strBackupCreateBackup, FileFormatVersion.Unicode);
                                        fis = new FileInfo(strBackupCreateBackup);
                                        m_LastCreatedPST = strBackupCreateBackup;
                                        pstFinalDest.Store.ChangeDisplayName(tr.Text);
                                        funFRootDest = pstFinalDest.RootFolder;
                                        fiMain = funFRootDest.AddSubFolder(System.IO.Path.GetFileNameWithoutExtension(funPathCreatePST), PersonalStorageFolderContainerClass.IPF_NOTE);
                                    }
                                    ix = 0;
                                }
                            }
                        }
                        catch (Exception Exp)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                "\n______________________________________\n\n\n");
                            if (Export_Operation.m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                            }
                        }
                    }
                    // Usage is stored as in the folder exporters, and only for a node with at
                    // least one listed file.
                    if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                    {
                        if (sum > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSize += sum;
                                string sTESTLMKEV11 = CForLaunchUp.m_UsedSize.ToString();
                                if (sTESTLMKEV11 != "")
                                {
                                    sTESTLMKEV11 = AesOperation.Encrypt(sTESTLMKEV11, funToIV(), funToAESKEY());
                                    m_LMkey.SetValue("v12", sTESTLMKEV11);
                                    m_CUkey.SetValue("v12", sTESTLMKEV11);
                                }
                            }
                            catch (Exception Exp)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                                if (Export_Operation.m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (sum > 0)
                        {
                            try
                            {
                                CForLaunchUp.m_UsedSizeFree += sum;
                                string sTESTLMKEV11 = CForLaunchUp.m_UsedSizeFree.ToString();
                                sTESTLMKEV11 = AesOperation.Encrypt(sTESTLMKEV11, funToIV(), funToAESKEY());
                                m_LMkey.SetValue("v7", sTESTLMKEV11);
                            }
                            catch (Exception Exp)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                                if (Export_Operation.m_BoolLogReport)
                                {
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                                }
                            }
                        }

                    }
                }
                // The final part is closed here, after the usage values have been written.
                pstFinalDest.Dispose();
            }
            catch (Exception Exp)
            {
                WriteLog(DateTime.Now.ToString() + "___" + Exp.Message + "\n" + Exp.StackTrace +
                                    "\n______________________________________\n\n\n");
                if (Export_Operation.m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + Exp.Message + "\n______________________________________\n");
                }
            }

        }

        /// <summary>
        /// Runs the shared node export with EmlxLoadOptions, so every listed file is loaded as EMLX
        /// into the same folder and split layout.
        /// </summary>
        public void ExportEMLXSearchToPST(TreeNode tr)
        {
            ExportEMLSearchToPST(tr, new EmlxLoadOptions());
        }

        /// <summary>
        /// Runs the shared node export with MsgLoadOptions. The file size totals and the free-run
        /// limit then apply to the .msg files exactly as to .eml files.
        /// </summary>
        public void ExportMSGSearchToPST(TreeNode tr)
        {
            ExportEMLSearchToPST(tr, new MsgLoadOptions());
        }

        /// <summary>
        /// The size of a data file in GB, the unit of the split box (m_FileSplitAt).
        /// </summary>
        public double FileSize(long length)
        {
            // Dividing by 1024 cubed in floating point keeps fractions, so 1610612736 bytes gives
            // 1.5 and a length of 0 gives 0.0.
            return length / (1024.0 * 1024.0 * 1024.0);
        }

    }
}
