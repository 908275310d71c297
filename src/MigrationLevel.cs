/*
 * Maps a folder node chosen in a TreeView to a folder inside a PST file, opened through
 * Aspose.Email's PersonalStorage. It then hands that folder and a target directory under
 * Kernel_Email_Converter.m_MainPath to RecursePST or RecursePSTAdd. Directory and file paths pass
 * through helpers that strip characters Windows rejects, tell network paths from local ones, add
 * the \\?\ or \\?\UNC\ prefix once a path passes 259 characters, and add a (n) counter while a
 * file of that name exists. The PST handle lives in the shared m_PS field, so each extraction
 * disposes any earlier handle before opening the file and disposes it again when done. Failures
 * are written to the file at Kernel_Email_Converter.m_logFilePath and, when m_BoolLogReport is
 * set, also to Log_Report.txt under the main path.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.Mail;
using System.Windows.Forms;
using System.Timers;
using Aspose.Email.Storage.Olm;
using SplPdf = Aspose.Pdf;
using Aspose.Cells;
using Aspose.Pdf;
using System.Runtime.Remoting.Lifetime;
using System.Linq;
using Aspose.Words;
using Aspose.Slides;
using Microsoft.Win32;
using static System.IO.Path;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {
        public int iMax;
        public int iProcessing;
        /// <summary>
        /// Open PST shared by both extraction methods; only one handle is held at a time, and a
        /// successful extraction disposes it and sets it back to null.
        /// </summary>
        PersonalStorage m_PS;

        OlmStorage m_OLM;
        /// <summary>
        /// Set to the form itself in the constructor.
        /// </summary>
        Form objTop;
        RegistryKey m_LMkey;
        RegistryKey m_CUkey;
        public const string strRKey = "REC0C5A-974A-4F4S-973H-PSTPRODBA90FDEVK0102";
        public const string strRKey1 = "RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102";

        public const string strRKeyFree = "RECC6BA-753A-7W6S-543H-PSTPROECA90FDEVK0102F";
        private System.ComponentModel.IContainer components;
        private Button button1;
        public Label label1;
        public ProgressBar progressBar1;
        private Label labelMigratingFolder;
        private ToolTip toolTip1;
        private Button button2;
        /// <summary>
        /// Appends one line to the file at Kernel_Email_Converter.m_logFilePath, creating its
        /// directory and the file on first use; every exception, including a failure to open the
        /// file, is swallowed, so a logging failure never reaches the caller.
        /// </summary>
        public static void WriteLog(string strLog)
        {
            try
            {
                System.IO.FileStream fileStream = null;
                System.IO.DirectoryInfo logDirInfo = null;
                System.IO.FileInfo logFileInfo = new System.IO.FileInfo(Kernel_Email_Converter.m_logFilePath);
                logDirInfo = new System.IO.DirectoryInfo(logFileInfo.DirectoryName);
                if (!logDirInfo.Exists) logDirInfo.Create();
                if (!logFileInfo.Exists)
                {
                    fileStream = logFileInfo.Create();
                }
                else
                {
                    fileStream = new System.IO.FileStream(Kernel_Email_Converter.m_logFilePath, System.IO.FileMode.Append);
                }
                System.IO.StreamWriter log = new System.IO.StreamWriter(fileStream);
                log.WriteLine(strLog);
                // Closing the writer also closes the underlying FileStream, which releases the
                // file for the next call.
                log.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same append-and-swallow pattern as WriteLog, but the target is Log_Report.txt directly
        /// under Kernel_Email_Converter.m_MainPath; callers in this class pass the message and a
        /// separator without the stack trace.
        /// </summary>
        public static void WriteLogOuter(string strLog)
        {
            try
            {
                System.IO.FileStream fileStream = null;
                System.IO.DirectoryInfo logDirInfo = null;
                System.IO.FileInfo logFileInfo = new System.IO.FileInfo(Kernel_Email_Converter.m_MainPath + "\\Log_Report.txt");
                logDirInfo = new System.IO.DirectoryInfo(logFileInfo.DirectoryName);
                if (!logDirInfo.Exists) logDirInfo.Create();
                if (!logFileInfo.Exists)
                {
                    fileStream = logFileInfo.Create();
                }
                else
                {
                    fileStream = new System.IO.FileStream(logFileInfo.FullName, System.IO.FileMode.Append);
                }
                System.IO.StreamWriter log = new System.IO.StreamWriter(fileStream);
                log.WriteLine(strLog);
                log.Close();
            }
            catch (Exception)
            {
            }
        }
        public string m_MigBool = "";
        public string iFolder = "";
        /// <summary>
        /// Union of the invalid path and invalid file-name characters, minus both directory
        /// separators and the colon, so SanitizePath can strip bad characters from every segment
        /// while keeping the folder structure and a drive prefix such as C: intact.
        /// </summary>
        public readonly HashSet<char> InvalidPathChars = new HashSet<char>(Path.GetInvalidPathChars().Concat(Path.GetInvalidFileNameChars()).Except(new[]
             {
            Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, ':'
        }));

        public MigrationLevel()
        {
            InitializeComponent();
            // A fixed single border keeps the form from being resized.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            int iDefHeight = ClientSize.Height;
            objTop = this;
            m_BoolFolderOpened = true;
        }

        /// <summary>
        /// Returns path unchanged when no file exists there; otherwise it tries name(1).ext,
        /// name(2).ext and so on in the same directory. For example, with report.pdf and
        /// report(1).pdf present it returns report(2).pdf. Each candidate is built from the
        /// original name, so suffixes never stack. On an exception, such as a malformed path, it
        /// logs and returns null, so callers must handle null.
        /// </summary>
        public string UniquePath(string path)
        {
            try
            {
                string dir = GetDirectoryName(path);
                string fileName = GetFileNameWithoutExtension(path);
                string fileExt = GetExtension(path);

                // If path does exist try append an incrementing numeric suffix to the
                // filename (eg. "(2)") until we find a file that doesn't exist.
                var count = 1;
                while (true)
                {
                    if (File.Exists(path))
                    {
                        path = Path.Combine(dir, fileName + "(" + count + ")" + fileExt); //para(1).zip
                        ++count;
                    }
                    else
                    {
                        return path;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return null;
            }
        }

        /// <summary>
        /// Same loop and same null-on-exception contract as UniquePath.
        /// </summary>
        public string UniquePathForAll(string path)
        {
            try
            {
                string dir = GetDirectoryName(path);
                string fileName = GetFileNameWithoutExtension(path);
                string fileExt = GetExtension(path);

                int count = 1;

                while (true)
                {
                    // Only File.Exists is tested, so an existing directory with the same name does
                    // not cause a suffix.
                    if (File.Exists(path))
                    {
                        path = Path.Combine(dir, fileName + "(" + count + ")" + fileExt);
                        ++count;
                    }
                    else
                    {
                        return path;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                return null;
            }
        }

        /// <summary>
        /// Works out the output directory for a tree node and passes the matching PST folder to
        /// RecursePST. For a child node the directory comes from the parent's FullPath, and the
        /// node's own segment is then added from the PST folder's DisplayName. For a root node the
        /// node's own FullPath is used, and the folder is found by the id argument.
        /// </summary>
        public void ExtractRecursivePST(TreeNode tr, string id, string path)
        {
            try
            {
                string path_ = "";
                if (tr.Parent != null)
                {
                    // Colons are removed only from the tree part, not from m_MainPath. For
                    // example, main path D:\Out and parent FullPath "a.pst\Inbox" give
                    // D:\Out\a.pst\Inbox.
                    path_ = Kernel_Email_Converter.m_MainPath + @"\" + tr.Parent.FullPath.Replace(":", "");
                }
                else
                {
                    path_ = Kernel_Email_Converter.m_MainPath + @"\" + tr.FullPath.Replace(":", "");
                }
                // Splitting on backslash and rejoining trims spaces around each segment, so "Inbox
                // \ Sent " becomes "Inbox\Sent". Empty segments before the first non-empty one are
                // skipped, so a UNC main path such as \\srv\share comes out as srv\share\...;
                // funToMakeDirAcceptable's second match against the main path without "\\"
                // rebuilds it.
                string[] arr_folder = path_.Split('\\');
                string folderName = "";
                foreach (string item in arr_folder)
                {
                    if (folderName.Equals(""))
                        folderName = item.Trim();
                    else
                        folderName = folderName + @"\" + item.Trim();
                }
                // Rebuilds the path on top of m_MainPath with illegal characters stripped, adding
                // a long-path prefix when it exceeds 259 characters.
                folderName = funToMakeDirAcceptable(folderName);
                // Only one PST is kept in m_PS, so an earlier handle is released before the file
                // is reopened for this node.
                if (m_PS != null)
                {
                    m_PS.Dispose();
                }
                m_PS = PersonalStorage.FromFile(path);
                if (tr.Parent == null)
                {
                    // Unlike the child branch, this lookup has no found check, so a failed lookup
                    // ends in the catch below.
                    FolderInfo folder = m_PS.GetFolderById(id);

                    // The PST folder's display name, with colons dropped, becomes the last
                    // directory segment handed to RecursePST together with the source PST path.
                    string f = folderName + @"\" + folder.DisplayName.Replace(":", "");


                    RecursePST(folder, f, path);
                }
                else
                {
                    // Child nodes carry their folder id in Tag as a FolderIdGetSet; when
                    // TryToGetFolderById finds nothing, the node is skipped without any log entry.
                    FolderIdGetSet fldr_id = (FolderIdGetSet)tr.Tag;
                    FolderInfo folder = null;

                    if (m_PS.TryToGetFolderById(fldr_id.Id, out folder))
                    {
                        string f = folderName + @"\" + folder.DisplayName.Replace(":", "");
                        RecursePST(folder, f, path);
                    }
                }
                // Releases the PST once RecursePST returns and clears the field so the next call
                // starts without a handle.
                m_PS.Dispose();
                m_PS = null;
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                // The handle is disposed on failure too, so the PST file is not left open.
                if (m_PS != null)
                {
                    m_PS.Dispose();
                }
            }
        }

        /// <summary>
        /// Same node-to-directory mapping and m_PS handling as ExtractRecursivePST, but the folder
        /// goes to RecursePSTAdd.
        /// </summary>
        public void ExtractRecursivePSTAdd(TreeNode tr, string id, string path)
        {
            string folderName = "";
            try
            {
                string path_ = "";
                if (tr.Parent != null)
                {
                    path_ = Kernel_Email_Converter.m_MainPath + @"\" + tr.Parent.FullPath.Replace(":", "");
                }
                else
                {
                    path_ = Kernel_Email_Converter.m_MainPath + @"\" + tr.FullPath.Replace(":", "");
                }
                string[] arr_folder = path_.Split('\\');

                foreach (string item in arr_folder)
                {
                    if (folderName.Equals(""))
                        folderName = item.Trim();
                    else
                        folderName = folderName + @"\" + item.Trim();
                }
                folderName = funToMakeDirAcceptable(folderName);
                if (m_PS != null)
                {
                    m_PS.Dispose();
                }
                m_PS = PersonalStorage.FromFile(path);
                if (tr.Parent == null)
                {
                    FolderInfo folder = m_PS.GetFolderById(id);

                    // Only the root-node path gets TrimEnd: an empty display name gives
                    // "...\a.pst\", trimmed here to "...\a.pst", while the child branch below
                    // keeps the trailing backslash.
                    string f = (folderName + @"\" + folder.DisplayName.Replace(":", "")).TrimEnd('\\');

                    RecursePSTAdd(folder, f, path);
                }
                else
                {
                    FolderIdGetSet fldr_id = (FolderIdGetSet)tr.Tag;
                    FolderInfo folder = null;

                    if (m_PS.TryToGetFolderById(fldr_id.Id, out folder))
                    {
                        string f = folderName + @"\" + folder.DisplayName.Replace(":", "");

                        RecursePSTAdd(folder, f, path);
                    }
                }


                m_PS.Dispose();
                m_PS = null;
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
                if (m_PS != null)
                {
                    m_PS.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns true for UNC paths such as \\server\share\x, which Uri reports as IsUnc, and for
        /// paths whose root is a network drive. Null, blank and relative paths return false, as do
        /// roots that DriveInfo cannot resolve.
        /// </summary>
        public bool IsNetworkPath(string strPath)
        {
            if (string.IsNullOrWhiteSpace(strPath))
            {
                return false;
            }

            if (Uri.TryCreate(strPath, UriKind.Absolute, out var uri) && uri.IsUnc)
            {
                return true;
            }

            try
            {
                // DriveInfo throws for roots it does not accept; the empty catch turns that into
                // false.
                string root = Path.GetPathRoot(strPath);
                if (!string.IsNullOrEmpty(root))
                {
                    DriveInfo driveInfo = new DriveInfo(root);
                    return driveInfo.DriveType == DriveType.Network;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Drops every character in InvalidPathChars from the whole string in one pass. For
        /// example, "C:\Out\Re: a*b?.msg" becomes "C:\Out\Re: ab.msg"; the colon survives because
        /// it is excluded from the set. Null or empty input is returned as is.
        /// </summary>
        public string SanitizePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            // Remove any invalid characters from the folder names
            return new string(path.Where(c => !InvalidPathChars.Contains(c)).ToArray());
        }

        /// <summary>
        /// Cuts the main path off the front of strPath, removes characters illegal in folder names
        /// from the rest, and rebuilds the path under Kernel_Email_Converter.m_MainPath. Once the
        /// result exceeds 259 characters it adds \\?\UNC\ for network paths or \\?\ for local ones.
        /// Exceptions are rethrown to the caller rather than logged.
        /// </summary>
        public string funToMakeDirAcceptable(string strPath)
        {
            try
            {
                if (strPath.StartsWith(@"\\?\UNC\") || IsNetworkPath(strPath))
                {
                    strPath = strPath.Replace(@"\\?\UNC\", "");
                    string strTemp = "";
                    // The relative part is found by replacing the main path plus separator. If
                    // that fails, the main path without its leading "\\" is tried, which matches
                    // paths whose UNC backslashes were lost when the tree path was rejoined. When
                    // neither matches, strTemp stays empty and the result is the main path itself.
                    if (strPath.Contains(Kernel_Email_Converter.m_MainPath + @"\"))
                    {
                        strTemp = strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", "");
                    }
                    else
                    {
                        string strMMainPath = Kernel_Email_Converter.m_MainPath.Replace(@"\\", "");
                        if (strPath.Contains(strMMainPath))
                        {
                            strTemp = strPath.Replace(strMMainPath, "");
                        }
                    }

                    // The colon is removed here too, since after the main path is cut off no drive
                    // colon belongs in the relative part.
                    if (strTemp.Contains(":") || strTemp.Contains("/") || strTemp.Contains("?") || strTemp.Contains("*") || strTemp.Contains("<") || strTemp.Contains(">") || strTemp.Contains("|") || strTemp.Contains("\""))
                    {
                        strTemp = strTemp.Replace("?", "");
                        strTemp = strTemp.Replace("/", "");
                        strTemp = strTemp.Replace("*", "");
                        strTemp = strTemp.Replace("<", "");
                        strTemp = strTemp.Replace(">", "");
                        strTemp = strTemp.Replace("|", "");
                        strTemp = strTemp.Replace(":", "");
                        strTemp = strTemp.Replace("\"", "");
                    }
                    // Leading backslashes are trimmed so the join below does not produce a doubled
                    // separator.
                    strTemp = strTemp.TrimStart(new char[] { '\\' });
                    strPath = Kernel_Email_Converter.m_MainPath + @"\" + strTemp;
                    // 259 is the usable length under the 260-character MAX_PATH, which counts the
                    // terminator. Beyond it, the \\?\UNC\ form takes the server path without its
                    // leading backslashes, so \\srv\share\x becomes \\?\UNC\srv\share\x.
                    if (strPath.Length > 259 && !strPath.Contains(@"\\?\UNC\"))
                    {
                        strPath = strPath.TrimStart(new char[] { '\\' });
                        strPath = @"\\?\UNC\" + strPath;
                    }
                }
                else
                {
                    // An existing \\?\ prefix is removed first so the main-path match and the
                    // length check below work on the plain form.
                    strPath = strPath.Replace(@"\\?\", "");
                    string strTemp = "";
                    if (strPath.Contains(Kernel_Email_Converter.m_MainPath + @"\"))
                    {
                        strTemp = strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", "");
                    }
                    else
                    {
                        string strMMainPath = Kernel_Email_Converter.m_MainPath.Replace(@"\\", "");
                        if (strPath.Contains(strMMainPath))
                        {
                            strTemp = strPath.Replace(strMMainPath, "");
                        }
                    }

                    if (strTemp.Contains(":") || strTemp.Contains("/") || strTemp.Contains("?") || strTemp.Contains("*") || strTemp.Contains("<") || strTemp.Contains(">") || strTemp.Contains("|") || strTemp.Contains("\""))
                    {
                        strTemp = strTemp.Replace("?", "");
                        strTemp = strTemp.Replace("/", "");
                        strTemp = strTemp.Replace("*", "");
                        strTemp = strTemp.Replace("<", "");
                        strTemp = strTemp.Replace(">", "");
                        strTemp = strTemp.Replace("|", "");
                        strTemp = strTemp.Replace(":", "");
                        strTemp = strTemp.Replace("\"", "");
                    }
                    strTemp = strTemp.TrimStart(new char[] { '\\' });
                    strPath = Kernel_Email_Converter.m_MainPath + @"\" + strTemp;
                    // Local paths keep their drive letter and only gain the \\?\ prefix, so
                    // D:\Out\... becomes \\?\D:\Out\....
                    if (strPath.Length > 259 && !strPath.Contains(@"\\?\"))
                    {
                        strPath = @"\\?\" + strPath;
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return strPath;
        }

        /// <summary>
        /// Adds a long-path prefix only when strPath is longer than 259 characters and has none
        /// yet; shorter or already prefixed paths come back unchanged. Network paths lose their
        /// leading backslashes before \\?\UNC\ is added, and local ones get \\?\ in front.
        /// </summary>
        public string funToReturnLongPathValid(string strPath)
        {
            if (!strPath.StartsWith(@"\\?\UNC\") && !strPath.StartsWith(@"\\?\") && strPath.Length > 259)
            {
                if (IsNetworkPath(strPath))
                {
                    strPath = strPath.TrimStart(new char[] { '\\' });
                    strPath = @"\\?\UNC\" + strPath;
                }
                else
                {
                    strPath = @"\\?\" + strPath;
                }
            }
            return strPath;
        }
        /// <summary>
        /// Turns a full output file path into one that can be created. Illegal characters are
        /// removed; a folder part over 259 characters gets a long-path prefix, and otherwise an
        /// over-long file name is cut to fit. A (n) counter is then added while a file of that name
        /// exists. On an exception the path as changed so far is logged and returned.
        /// </summary>
        public string FunToReturnAcceptedPath(string strPath)
        {
            try
            {
                // Handle UNC paths
                if (strPath.StartsWith(@"\\?\UNC\"))
                {
                    // The prefix is taken off before sanitising because its '?' is in
                    // InvalidPathChars and would be deleted.
                    string uncPrefix = @"\\?\UNC\";
                    strPath = strPath.Replace(uncPrefix, ""); // Remove UNC prefix
                    strPath = SanitizePath(strPath); // Sanitise the path to remove invalid characters
                    strPath = strPath.TrimStart(new[] { '\\' });
                    strPath = uncPrefix + strPath; // Re-add UNC prefix
                }
                else if (strPath.StartsWith(@"\\?\"))
                {
                    string longPrefix = @"\\?\";
                    strPath = strPath.Replace(longPrefix, ""); // Remove long path prefix
                    strPath = SanitizePath(strPath); // Sanitise the path
                    strPath = longPrefix + strPath; // Re-add long path prefix
                }
                else
                {
                    strPath = SanitizePath(strPath); // Sanitise for local paths
                }

                // Ensure long path processing for UNC paths or network paths
                if (strPath.StartsWith(@"\\?\UNC\") || IsNetworkPath(strPath))
                {
                    strPath = strPath.Replace(@"\\?\UNC\", "");
                    // The name runs from after the last backslash to the last dot, and the
                    // extension from that dot to the end; the local branch below traces the same
                    // arithmetic.
                    int dotIndex = strPath.LastIndexOf(".");
                    int splashIndex = strPath.LastIndexOf(@"\");
                    string strCopyPath = strPath.Substring(0, splashIndex); // Folder path
                    int strTotoalLength = strPath.Length;
                    int sub = strTotoalLength - (splashIndex + 1);
                    int trim = strTotoalLength - dotIndex;
                    string strFileName = strPath.Substring(splashIndex + 1, sub - trim); // File name
                    string strExt = strPath.Substring(dotIndex, strPath.Length - dotIndex); // File extension

                    // A folder part over 259 characters cannot be shortened here, so it gets the
                    // \\?\UNC\ prefix and the file name stays whole.
                    if (strCopyPath.Length > 259 && !strCopyPath.Contains(@"\\?\UNC\"))
                    {
                        strCopyPath = strCopyPath.TrimStart(new[] { '\\' });
                        strCopyPath = @"\\?\UNC\" + strCopyPath; // Add UNC prefix
                    }
                    else if (strPath.Length > 259)
                    {
                        // When the folder fits but the whole path does not, the name is cut so
                        // folder, separator, name and extension total 258 characters. For example,
                        // a 200-character folder with ".msg" leaves 259 - 206 = 53 name
                        // characters.
                        strFileName = strFileName.Substring(0, 259 - (strCopyPath.Length + strExt.Length + 2));
                    }

                    strPath = strCopyPath + @"\" + strFileName + strExt;
                    // The StartsWith test keeps a prefix from being added twice when the folder
                    // part already carries one.
                    if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\UNC\"))
                    {
                        strPath = strPath.TrimStart(new[] { '\\' });
                        strPath = @"\\?\UNC\" + strPath;
                    }

                    // Counter names are built from the possibly shortened name, so mail.msg
                    // becomes mail(1).msg, mail(2).msg, and so on. Each candidate is rechecked,
                    // because a suffix can push a path past 259 and then needs the prefix.
                    int count = 1;
                    while (File.Exists(strPath))
                    {
                        strPath = strCopyPath + @"\" + strFileName + "(" + count + ")" + strExt;
                        if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\UNC\"))
                        {
                            strPath = strPath.TrimStart(new[] { '\\' });
                            strPath = @"\\?\UNC\" + strPath;
                        }
                        count++;
                    }
                }
                else
                {
                    // Mirrors the network branch with the \\?\ prefix and no backslash trimming,
                    // since a drive path has none to drop.
                    strPath = strPath.Replace(@"\\?\", "");
                    // Worked example: for "D:\Out\Inbox\Hi.msg" (length 19), splashIndex is 12 and
                    // dotIndex is 15, so sub = 6 and trim = 4. That gives the name "Hi" (length 6
                    // - 4 = 2) and the extension ".msg".
                    int dotIndex = strPath.LastIndexOf(".");
                    int splashIndex = strPath.LastIndexOf(@"\");
                    string strCopyPath = strPath.Substring(0, splashIndex); // Folder path
                    int strTotoalLength = strPath.Length;
                    int sub = strTotoalLength - (splashIndex + 1);
                    int trim = strTotoalLength - dotIndex;
                    string strFileName = strPath.Substring(splashIndex + 1, sub - trim); // File name
                    string strExt = strPath.Substring(dotIndex, strPath.Length - dotIndex); // File extension

                    if (strCopyPath.Length > 259 && !strCopyPath.Contains(@"\\?\"))
                    {
                        strCopyPath = @"\\?\" + strCopyPath; // Add long path prefix
                    }
                    else if (strPath.Length > 259)
                    {
                        // Same cut as the network branch: the name shrinks so the rebuilt path is
                        // 258 characters long.
                        strFileName = strFileName.Substring(0, 259 - (strCopyPath.Length + strExt.Length + 2));
                    }

                    strPath = strCopyPath + @"\" + strFileName + strExt;
                    if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\"))
                    {
                        strPath = @"\\?\" + strPath;
                    }

                    int count = 1;
                    // Same counter loop as the network branch, adding \\?\ to any candidate longer
                    // than 259 characters.
                    while (File.Exists(strPath))
                    {
                        strPath = strCopyPath + @"\" + strFileName + "(" + count + ")" + strExt;
                        if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\"))
                        {
                            strPath = @"\\?\" + strPath;
                        }
                        count++;
                    }
                }



            }
            catch (Exception exp)
            {
                WriteLog(DateTime.Now.ToString() + "___" + exp.Message + "\n" + exp.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + exp.Message + "\n______________________________________\n");
                }
            }
            return strPath;
        }




    }
}
