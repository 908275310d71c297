/*
 * Creates or picks the output folder for an export run, and rewrites long paths into the Windows
 * extended-length form. strToCreateDirectory cleans the requested path and returns it unchanged
 * when that folder already exists. Otherwise it creates the folder, adding a numbered suffix when
 * the cleaned name is taken. When creation throws, it logs the error and retries first with the
 * \\?\ prefix and then with \\?\UNC\, returning whichever path was created. A flag shared with the
 * attachment and address extractors decides whether a folder is made when there is nothing to
 * save. funToVerifyLongPath applies the same prefixes to over-long paths only, and creates
 * nothing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace RenbeRix
{
    public partial class MigrationLevel : Form
    {

        public void GetEmailFromMailmessage(Object item)
        {
           
        }

        /// <summary>
        /// Returns the folder that output should go to, or an empty string when no folder was
        /// created or chosen. iTotal only matters when the empty-folder flag for the current mode
        /// is set.
        /// </summary>
        public string strToCreateDirectory(string strDownload, int iTotal)
        {
            // Stays empty unless a branch below finishes without throwing, so every failure leaves
            // the result as an empty string.
            string rootFolder = "";
            try
            {
                // The path goes through funToMakeDirAcceptable first, so every later check,
                // including the exists test, sees that result rather than the caller's text.
                strDownload = funToMakeDirAcceptable(strDownload);
                // The flag comes from ExtractAttachments when m_Choosed is exactly "Attachment",
                // and from ExtractEmailAddresses for any other value. When the flag is true, the
                // folder is made only if iTotal > 0. When it is false, the else branch makes the
                // folder regardless of count.
                if (Kernel_Email_Converter.m_Choosed == "Attachment" ? ExtractAttachments.m_BoolEmptyFolder : ExtractEmailAddresses.m_BoolEmptyFolder)
                {
                    // With iTotal zero or negative, nothing is created and the method returns an
                    // empty string.
                    if (iTotal > 0)
                    {
                        // An existing folder is reused as is. Only a missing one goes through
                        // cleaning and creation.
                        if (!Directory.Exists(strDownload))
                        {
                            try
                            {
                                
                                    // Rewrites each ".\" as "\" until none remain, so a segment
                                    // ending in dots loses one dot per pass: "a..\b" becomes
                                    // "a.\b" and then "a\b".
                                    for (; strDownload.Contains(".\\"); strDownload = strDownload.Replace(".\\", "\\"))
                                        ;
                                // Trailing dots are also removed from the end of the whole path.
                                strDownload = strDownload.TrimEnd('.');
                                // Each character listed by GetInvalidPathChars is replaced with an
                                // underscore.
                                foreach (char c in System.IO.Path.GetInvalidPathChars())
                                {
                                    if (strDownload.Contains(c))
                                    {
                                        strDownload = strDownload.Replace(c, '_');
                                    }
                                }
                                
                                    // Cleaning can turn the path into one that already exists, so
                                    // it is tested again before creating.
                                    if (!Directory.Exists(strDownload)) {
                                        Directory.CreateDirectory(strDownload);
                                    } else {
                                        // Tries tempPath(0), tempPath(1) and so on, each built
                                        // from the cleaned base rather than from the last attempt.
                                        // If "Out\Inbox" and "Out\Inbox(0)" both exist,
                                        // "Out\Inbox(1)" is created.
                                        string tempPath = strDownload; int i = 0;
                                        while (Directory.Exists(strDownload)) {
                                            strDownload = tempPath + "(" + i + ")";
                                            i++;
                                        }
                                        Directory.CreateDirectory(strDownload);
                                    }
                                rootFolder = strDownload;
                            }
                            catch (Exception om)
                            {
                                // Logs the timestamp, message and stack trace, followed by a
                                // separator line.
                                WriteLog(DateTime.Now.ToString() + "___" + om.Message + "\n" + om.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                // Compares the exception message text exactly. The long-path
                                // retries run only for a different message; for this one the
                                // method returns an empty string.
                                if (!om.Message.Equals("Illegal characters in path."))
                                {
                                    try
                                    {
                                        
                                        string dirPath = "";
                                        // strDownload here already holds whatever the try block
                                        // did to it before throwing: the dot and character fixes,
                                        // and any numbered suffix.
                                        string dirpath = @"\\?\";
                                        if (strDownload.Contains(dirpath))
                                        {
                                            dirPath = strDownload;
                                        }
                                        else
                                        {
                                            // Prefixing with \\?\ gives the extended-length form,
                                            // so C:\Out\x becomes \\?\C:\Out\x. A path that
                                            // already contains the prefix is kept as it is.
                                            dirPath = dirpath+ strDownload;
                                        }
                                        foreach (char c in System.IO.Path.GetInvalidPathChars())
                                        {
                                            if (dirPath.Contains(c))
                                            {
                                                dirPath = dirPath.Replace(c, '_');
                                            }
                                        }
                                        if (!Directory.Exists(dirPath)) {
                                            Directory.CreateDirectory(dirPath);
                                        } else {
                                            // Same numbered-suffix search as above, now applied to
                                            // the prefixed path.
                                            string tempPath = dirPath; int i = 0;
                                            while (Directory.Exists(dirPath)) {
                                                dirPath = tempPath + "(" + i + ")";
                                                i++;
                                            }
                                            Directory.CreateDirectory(dirPath);
                                        }
                                        // The returned path keeps its \\?\ prefix, so callers
                                        // receive it in that form.
                                        rootFolder = dirPath;
                                    }
                                    catch (Exception pl)
                                    {
                                        WriteLog(DateTime.Now.ToString() +"___"+ pl.Message + "\n" + pl.StackTrace + "\n" + "______________________________________" + "\n\n\n");

                                        // Second retry: any \\?\ is removed, leading backslashes
                                        // are trimmed and \\?\UNC\ is put in front, so
                                        // \\server\share\x becomes \\?\UNC\server\share\x. The
                                        // rewrite is applied to any path, drive-letter paths
                                        // included.
                                        string dirPath = "";
                                        if (strDownload.Contains(@"\\?\"))
                                        {
                                            strDownload = strDownload.Replace(@"\\?\", "");
                                            strDownload = strDownload.TrimStart('\\');
                                            dirPath = @"\\?\UNC\"+ strDownload;
                                        }
                                        else
                                        {
                                            strDownload = strDownload.TrimStart('\\');
                                            dirPath = @"\\?\UNC\" + strDownload;
                                        }
                                        foreach (char c in System.IO.Path.GetInvalidPathChars())
                                        {
                                            if (dirPath.Contains(c))
                                            {
                                                dirPath = dirPath.Replace(c, '_');
                                            }
                                        }
                                        // If this attempt throws as well, nothing here catches it
                                        // and it reaches the outer catch, so the method returns an
                                        // empty string.
                                        if (!Directory.Exists(dirPath)) {
                                            Directory.CreateDirectory(dirPath);
                                        } else {
                                            string tempPath = dirPath; int i = 0;
                                            while (Directory.Exists(dirPath)) {
                                                dirPath = tempPath + "(" + i + ")";
                                                i++;
                                            }
                                            Directory.CreateDirectory(dirPath);
                                        }
                                        rootFolder = dirPath;
                                    }
                                }
                            }


                        }
                        else
                        {
                            rootFolder = strDownload;
                        }
                    }
                }
                else
                {
                    // Same steps as the branch above but without the iTotal test, so the folder is
                    // made even when there is nothing to save.
                    if (!Directory.Exists(strDownload))
                    {
                        try
                        {
                            
                                for (; strDownload.Contains(".\\"); strDownload = strDownload.Replace(".\\", "\\"))
                                    ;
                            strDownload = strDownload.TrimEnd('.');
                            foreach (char c in System.IO.Path.GetInvalidPathChars())
                            {
                                if (strDownload.Contains(c))
                                {
                                    strDownload = strDownload.Replace(c, '_');
                                }
                            }
                            
                                if (!Directory.Exists(strDownload)) {
                                    Directory.CreateDirectory(strDownload);
                                } else {
                                    string tempPath = strDownload; int i = 0;
                                    while (Directory.Exists(strDownload)) {
                                        strDownload = tempPath + "(" + i + ")";
                                        i++;
                                    }
                                    Directory.CreateDirectory(strDownload);
                                }
                            rootFolder = strDownload;
                        }
                        catch (Exception om)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + om.Message + "\n" + om.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                            if (!om.Message.Equals("Illegal characters in path."))
                            {
                                try
                                {
                                    
                                    // Same \\?\ retry as in the first branch, working on the path
                                    // as the try block left it.
                                    string dirPath = "";
                                    string dirpath = @"\\?\";
                                    if (strDownload.Contains(dirpath))
                                    {
                                        dirPath = strDownload;
                                    }
                                    else
                                    {
                                        dirPath = dirpath + strDownload;
                                    }
                                    foreach (char c in System.IO.Path.GetInvalidPathChars())
                                    {
                                        if (dirPath.Contains(c))
                                        {
                                            dirPath = dirPath.Replace(c, '_');
                                        }
                                    }
                                    if (!Directory.Exists(dirPath)) {
                                        Directory.CreateDirectory(dirPath);
                                    } else {
                                        string tempPath = dirPath; int i = 0;
                                        while (Directory.Exists(dirPath)) {
                                            dirPath = tempPath + "(" + i + ")";
                                            i++;
                                        }
                                        Directory.CreateDirectory(dirPath);
                                    }
                                    rootFolder = dirPath;
                                }
                                catch (Exception pl)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + pl.Message + "\n" + pl.StackTrace + "\n" + "______________________________________" + "\n\n\n");
                                    // Same \\?\UNC\ retry. A throw here also ends in the empty
                                    // result.
                                    string dirPath = "";
                                    if (strDownload.Contains(@"\\?\"))
                                    {
                                        strDownload = strDownload.Replace(@"\\?\", "");
                                        strDownload = strDownload.TrimStart('\\');
                                        dirPath = @"\\?\UNC\" + strDownload;
                                    }
                                    else
                                    {
                                        strDownload = strDownload.TrimStart('\\');
                                        dirPath = @"\\?\UNC\" + strDownload;
                                    }
                                    foreach (char c in System.IO.Path.GetInvalidPathChars())
                                    {
                                        if (dirPath.Contains(c))
                                        {
                                            dirPath = dirPath.Replace(c, '_');
                                        }
                                    }
                                    if (!Directory.Exists(dirPath)) {
                                        Directory.CreateDirectory(dirPath);
                                    } else {
                                        string tempPath = dirPath; int i = 0;
                                        while (Directory.Exists(dirPath)) {
                                            dirPath = tempPath + "(" + i + ")";
                                            i++;
                                        }
                                        Directory.CreateDirectory(dirPath);
                                    }
                                    rootFolder = dirPath;
                                }
                            }


                        }
                    }
                    else
                    {
                        // An existing folder is returned unchanged, with no numbered suffix.
                        rootFolder = strDownload;
                    }
                }
            }
            catch (Exception) { }
            // Returns an empty string when the count test skipped creation, when the message was
            // the illegal-characters one, or when every attempt failed, because the outer catch
            // swallows any exception.
            return rootFolder;
        }

        /// <summary>
        /// Adds the extended-length prefix to paths longer than 259 characters (0x0103) and returns
        /// shorter ones untouched. It only rewrites text and never touches the disk.
        /// </summary>
        public string funToVerifyLongPath(string strPath)
        {
            if (strPath.Length > 0x0103)
            {
                // A network path such as \\server\share\x becomes \\?\UNC\server\share\x. One
                // already starting with \\?\ is left alone.
                if (strPath.StartsWith(@"\\") && !strPath.StartsWith(@"\\?\"))
                {
                    strPath = strPath.TrimStart('\\');
                    strPath = @"\\?\UNC\" + strPath;
                }
                // Runs after the UNC rewrite, whose result starts with \\?\, so the two rules
                // never both prefix the same path. Any other path containing a colon, such as
                // C:\data\..., gets \\?\ in front. A long relative path with no colon and no
                // leading \\ is returned unchanged.
                if (strPath.Contains(":") && !strPath.StartsWith(@"\\?\"))
                {
                    strPath = @"\\?\" + strPath;
                }
            }
            return strPath;
        }
    }
}
