/*
 * Builds output paths and file names for exported mail items, and writes PST folders to mbox
 * files. funToMakeDirAcceptable rebuilds a directory path under Kernel_Email_Converter.m_MainPath
 * and strips characters Windows rejects from the part below that root. It adds a "\\?\" or
 * "\\?\UNC\" long-path prefix once the result passes 259 characters. FunToReturnAcceptedPath does
 * the same job for a file path, shortening the name to fit and appending "(n)" until no file
 * exists there. FunToReturnNameType composes a base name from a message's subject, sender and
 * date. FunToSaveAttachment and the recursive exporters call these helpers before each write, post
 * progress to form controls through Invoke, stop when m_bool is set, and log errors with WriteLog
 * (and WriteLogOuter when m_BoolLogReport is set).
 */
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Pst;
using System;
using System.Linq;
using System.Windows.Forms;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {

        /// <summary>
        /// Rebases strPath so the result starts with m_MainPath + "\" followed by a cleaned
        /// relative part. The relative part is found by removing m_MainPath + "\" from the path;
        /// failing that, by removing m_MainPath stripped of its prefix and of every "\\" pair. If
        /// neither matches, the relative part is empty and the result is m_MainPath + "\". Example:
        /// with m_MainPath "C:\Out", the input "C:\Out\Inbox:1" gives relative "Inbox:1", cleaned
        /// to "Inbox1", and the result "C:\Out\Inbox1".
        /// </summary>
        public string funToMakeDirAcceptable(string strPath)
        {
            try
            {
                // A path that already has the UNC long prefix, or that IsNetworkPath accepts,
                // takes this branch. The prefix is dropped first so the comparisons against
                // m_MainPath work on the plain form.
                if (strPath.StartsWith(@"\\?\UNC\") || IsNetworkPath(strPath))
                {
                    strPath = strPath.Replace(@"\\?\UNC\", String.Empty);

                    String strRelativePath = "";

                    // Replace removes every occurrence of the root followed by "\", not only a
                    // leading one.
                    if (strPath.Contains(Kernel_Email_Converter.m_MainPath + @"\"))
                    {
                        strRelativePath = strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", String.Empty);
                    }
                    else
                    {
                        // This is the fallback form of the root. Example: a root of "\\srv\share"
                        // becomes "srv\share". It is found inside "\\srv\share\x", and removing it
                        // leaves "\\\x", which the TrimStart below reduces to "x".
                        String strNewPath = Kernel_Email_Converter.m_MainPath.Replace(@"\\?\UNC\", String.Empty);
                        strNewPath = strNewPath.Replace(@"\\", String.Empty);

                        if (strPath.Contains(strNewPath))
                        {
                            strRelativePath = strPath.Replace(strNewPath, String.Empty);
                        }
                    }

                    // Only the relative part is cleaned, and the root is put back untouched, so a
                    // drive colon such as "C:" survives. Backslashes are kept, so subfolder
                    // separators stay intact.
                    if (strRelativePath.Contains(":") || strRelativePath.Contains("/")
                    || strRelativePath.Contains("?") || strRelativePath.Contains("*") || strRelativePath.Contains("<")
                    || strRelativePath.Contains(">") || strRelativePath.Contains("|")
                    || strRelativePath.Contains("\""))
                    {
                        strRelativePath = strRelativePath.Replace("?", String.Empty);
                        strRelativePath = strRelativePath.Replace("/", String.Empty);
                        strRelativePath = strRelativePath.Replace("*", String.Empty);
                        strRelativePath = strRelativePath.Replace("<", String.Empty);
                        strRelativePath = strRelativePath.Replace(">", String.Empty);
                        strRelativePath = strRelativePath.Replace("|", String.Empty);
                        strRelativePath = strRelativePath.Replace(":", String.Empty);
                        strRelativePath = strRelativePath.Replace("\"", String.Empty);
                    }

                    // Leading backslashes left over from removing the root are trimmed so the join
                    // below yields exactly one separator.
                    strRelativePath = strRelativePath.TrimStart('\\');
                    strPath = Kernel_Email_Converter.m_MainPath + @"\" + strRelativePath;


                    // Past 259 characters the UNC long prefix is added. The path's leading
                    // backslashes are trimmed first so "\\srv\share\..." becomes
                    // "\\?\UNC\srv\share\...".
                    if (strPath.Length > 259 && !strPath.Contains(@"\\?\UNC\"))
                    {
                        strPath = strPath.TrimStart('\\');
                        strPath = @"\\?\UNC\" + strPath;
                    }
                }
                else
                {
                    // The local-path branch mirrors the network one but works with the plain
                    // "\\?\" prefix.
                    strPath = strPath.Replace(@"\\?\", String.Empty);

                    String strRelativePath = "";

                    if (strPath.Contains(Kernel_Email_Converter.m_MainPath + @"\"))
                    {
                        strRelativePath = strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", String.Empty);
                    }
                    else
                    {
                        // This is the same fallback as the network branch: the root without its
                        // prefix and without any "\\" pairs.
                        String strNewPath = Kernel_Email_Converter.m_MainPath.Replace(@"\\?\", String.Empty);
                        strNewPath = strNewPath.Replace(@"\\", String.Empty);

                        if (strPath.Contains(strNewPath))
                        {
                            strRelativePath = strPath.Replace(strNewPath, String.Empty);
                        }
                    }

                    // The same character cleanup as the network branch, applied to the relative
                    // part only.
                    if (strRelativePath.Contains(":") || strRelativePath.Contains("/")
                    || strRelativePath.Contains("?") || strRelativePath.Contains("*") || strRelativePath.Contains("<")
                    || strRelativePath.Contains(">") || strRelativePath.Contains("|")
                    || strRelativePath.Contains("\""))
                    {
                        strRelativePath = strRelativePath.Replace("?", String.Empty);
                        strRelativePath = strRelativePath.Replace("/", String.Empty);
                        strRelativePath = strRelativePath.Replace("*", String.Empty);
                        strRelativePath = strRelativePath.Replace("<", String.Empty);
                        strRelativePath = strRelativePath.Replace(">", String.Empty);
                        strRelativePath = strRelativePath.Replace("|", String.Empty);
                        strRelativePath = strRelativePath.Replace(":", String.Empty);
                        strRelativePath = strRelativePath.Replace("\"", String.Empty);
                    }

                    strRelativePath = strRelativePath.TrimStart('\\');
                    strPath = Kernel_Email_Converter.m_MainPath + @"\" + strRelativePath;

                    // A local path longer than 259 characters gets "\\?\" with no backslash
                    // trimming, e.g. "\\?\C:\Out\...".
                    if (strPath.Length > 259 && !strPath.Contains(@"\\?\"))
                    {
                        strPath = @"\\?\" + strPath;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, such as a null strPath failing at StartsWith, reaches the caller
                // unchanged.
                throw;
            }

            return strPath;
        }

        /// <summary>
        /// Adds a long-path prefix only to an unprefixed path longer than 259 characters; shorter
        /// or already-prefixed paths come back as given. A network path loses its leading
        /// backslashes and gets "\\?\UNC\", e.g. "\\srv\share\..." becomes "\\?\UNC\srv\share\...".
        /// Any other path just gets "\\?\" in front.
        /// </summary>
        public string funToReturnLongPathValid(string strPath)
        {

            if (!strPath.StartsWith(@"\\?\UNC\") && !strPath.StartsWith(@"\\?\") && strPath.Length > 259)
            {
                if (IsNetworkPath(strPath))
                {
                    strPath = strPath.TrimStart('\\');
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
        /// Returns a file path that can be written without clashing with an existing file. The path
        /// is passed through SanitizePath with any long prefix set aside, and the name is cut so
        /// the path fits in 259 characters when its folder does. A long prefix is added if the path
        /// is still too long, then "(1)", "(2)"... goes before the extension while File.Exists
        /// reports a file. The result passes through funToVerifyLongPath, and so does a partly
        /// processed path when an exception is caught.
        /// </summary>
        public string FunToReturnAcceptedPath(string strPath)
        {
            try
            {
                // The prefix is removed before SanitizePath and restored afterwards, so
                // SanitizePath only ever sees the plain path.
                if (strPath.StartsWith(@"\\?\UNC\"))
                {
                    String strNew = @"\\?\UNC\";
                    strPath = strPath.Replace(strNew, String.Empty);
                    strPath = SanitizePath(strPath);
                    // Leading backslashes are trimmed so the restored prefix reads
                    // "\\?\UNC\srv\..." and not "\\?\UNC\\\srv\...".
                    strPath = strPath.TrimStart('\\');
                    strPath = strNew + strPath;
                }
                else if (strPath.StartsWith(@"\\?\"))
                {
                    String strNew = @"\\?\";
                    strPath = strPath.Replace(strNew, String.Empty);
                    strPath = SanitizePath(strPath);
                    strPath = strNew + strPath;
                }
                else
                {
                    strPath = SanitizePath(strPath);
                }

                // From here both branches split the path into folder, name and extension, fit it
                // to 259 characters, and find a free name. They differ only in which long prefix
                // they use.
                if (strPath.StartsWith(@"\\?\UNC\") || IsNetworkPath(strPath))
                {
                    strPath = strPath.Replace(@"\\?\UNC\", String.Empty);

                    Int32 iStrPathLength = strPath.Length;

                    // The split uses the last "." and the last "\". The path must contain a
                    // backslash with a dot after it; otherwise a Substring length below turns
                    // negative, the call throws, and the catch block returns the path as it stood.
                    // Example: "\\srv\out\mail.eml" gives folder "\\srv\out", name "mail" and
                    // extension ".eml".
                    int i_LastIndexBeforeExtension = strPath.LastIndexOf(".");
                    int i_LastIndex = strPath.LastIndexOf(@"\");

                    String strFolderPath = strPath.Substring(0, i_LastIndex);

                    int iTotalLength = strPath.Length;

                    // iFilePartLength counts the characters after the last "\", and
                    // iExtensionPartLength counts from the dot to the end. Their difference,
                    // lastDot - lastSlash - 1, is the name without its extension.
                    int iFilePartLength = iTotalLength - (i_LastIndex + 1);
                    int iExtensionPartLength = iTotalLength - i_LastIndexBeforeExtension;

                    String strFilePart = strPath.Substring((i_LastIndex + 1), (iFilePartLength - iExtensionPartLength));

                    Int32 lenFileNameWithoutExtension = strPath.Length;

                    String strFileName = strPath.Substring((i_LastIndex + 1), (strPath.Length - (i_LastIndex + 1)));

                    Int32 lenFile = strPath.Length;

                    String strFileExtension = strPath.Substring(i_LastIndexBeforeExtension, (strPath.Length - i_LastIndexBeforeExtension));

                    Int32 lenFileExt = strPath.Length;


                    // A folder longer than 259 characters keeps an existing prefix or gets one
                    // added, and its name is left whole. Otherwise a path over 259 characters has
                    // its name cut so folder + "\" + name + extension comes to 258. Example: a
                    // 200-character folder with ".eml" leaves 259 - (200 + 4 + 2) = 53 name
                    // characters, for 200 + 1 + 53 + 4 = 258. Folder plus extension must stay
                    // under 258 characters, or the cut length is negative.
                    if (strFolderPath.Length > 259 && strFolderPath.Contains(@"\\?\UNC\"))
                    {

                    }
                    else if (strFolderPath.Length > 259 && !strFolderPath.Contains(@"\\?\UNC\"))
                    {
                        strFolderPath = strFolderPath.TrimStart('\\');
                        strFolderPath = @"\\?\UNC\" + strFolderPath;
                    }
                    else if (strPath.Length > 259)
                    {
                        strFilePart = strFilePart.Substring(0, (259 - (strFolderPath.Length + strFileExtension.Length + 2)));
                    }

                    strPath = strFolderPath + @"\" + strFilePart + strFileExtension;

                    // The counter starts at 1, so the first alternative tried is "name(1).ext".
                    int iLoopCount = 1;

                    // Even after trimming, the whole path can exceed 259 characters, e.g. when the
                    // folder alone was long; it then gets the UNC prefix.
                    if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\UNC\"))
                    {
                        strPath = strPath.TrimStart('\\');
                        strPath = @"\\?\UNC\" + strPath;
                    }

                    // Each clash rebuilds the path from the saved folder, name and extension, so
                    // the suffixes never stack. Example: if "a.eml" and "a(1).eml" both exist, the
                    // loop stops at "a(2).eml". The "(n)" can push the length past 259, hence the
                    // prefix check on every pass.
                    while (System.IO.File.Exists(strPath))
                    {
                        strPath = strFolderPath + @"\" + strFilePart + "(" + iLoopCount.ToString() + ")" + strFileExtension;

                        if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\UNC\"))
                        {
                            strPath = strPath.TrimStart('\\');
                            strPath = @"\\?\UNC\" + strPath;
                        }

                        iLoopCount = iLoopCount + 1;
                    }

                }
                else
                {
                    // The local branch follows the same steps with "\\?\" and no backslash
                    // trimming.
                    strPath = strPath.Replace(@"\\?\", String.Empty);

                    Int32 iStrPathLength = strPath.Length;

                    int i_LastIndexBeforeExtension = strPath.LastIndexOf(".");
                    int i_LastIndex = strPath.LastIndexOf(@"\");

                    String strFolderPath = strPath.Substring(0, i_LastIndex);

                    int iTotalLength = strPath.Length;

                    int iFilePartLength = iTotalLength - (i_LastIndex + 1);
                    int iExtensionPartLength = iTotalLength - i_LastIndexBeforeExtension;

                    String strFilePart = strPath.Substring((i_LastIndex + 1), (iFilePartLength - iExtensionPartLength));

                    Int32 lenFileNameWithoutExtension = strPath.Length;

                    String strFileName = strPath.Substring((i_LastIndex + 1), (strPath.Length - (i_LastIndex + 1)));

                    Int32 lenFile = strPath.Length;

                    String strFileExtension = strPath.Substring(i_LastIndexBeforeExtension, (strPath.Length - i_LastIndexBeforeExtension));

                    Int32 lenFileExt = strPath.Length;


                    // As in the network branch, a long folder keeps or gains its prefix, and
                    // otherwise only the name part is cut to make the path total 258 characters.
                    if (strFolderPath.Length > 259 && strFolderPath.Contains(@"\\?\"))
                    {

                    }
                    else if (strFolderPath.Length > 259 && !strFolderPath.Contains(@"\\?\"))
                    {
                        strFolderPath = @"\\?\" + strFolderPath;
                    }
                    else if (strPath.Length > 259)
                    {
                        strFilePart = strFilePart.Substring(0, (259 - (strFolderPath.Length + strFileExtension.Length + 2)));
                    }

                    strPath = strFolderPath + @"\" + strFilePart + strFileExtension;

                    int iLoopCount = 1;

                    if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\"))
                    {
                        strPath = @"\\?\" + strPath;
                    }

                    // The same collision loop as above; the counter has no upper limit and stops
                    // at the first name File.Exists does not report.
                    while (System.IO.File.Exists(strPath))
                    {
                        strPath = strFolderPath + @"\" + strFilePart + "(" + iLoopCount.ToString() + ")" + strFileExtension;

                        if (strPath.Length > 259 && !strPath.StartsWith(@"\\?\"))
                        {
                            strPath = @"\\?\" + strPath;
                        }
                        iLoopCount = iLoopCount + 1;
                    }
                }

                return funToVerifyLongPath(strPath);
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so callers always get a path back.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
            }
            // This line is reached only after an exception. The path may be partly processed, for
            // example with its prefix removed but no "(n)" suffix added.
            return funToVerifyLongPath(strPath);
        }

        /// <summary>
        /// Builds a base file name, with no extension, from naming pattern i. If t is 0, msg1 must
        /// be a MailMessage and the name uses Subject, Date and From.DisplayName; any other t casts
        /// it to MapiMessage and uses Subject, DeliveryTime and SenderName. Patterns 0 to 8 combine
        /// subject, sender and date in different orders and date formats, and any other i leaves
        /// the name empty. If the cast or another step throws, the error is logged and the name
        /// built so far is returned, which may be "".
        /// </summary>
        public String FunToReturnNameType(Object msg1, int i, int t)
        {
            String strFileName = "";

            // Patterns in order: 0 subject; 1 subject_dd-MM-yyyy; 2 sender_subject_yyyy-MM-dd; 3
            // sender_subject_dd-MM-yyyy; 4 dd-MM-yyyy_sender_subject; 5 yyyy-MM-dd_sender_subject;
            // 6 yyyy-MM-dd-HH-mm-ss_subject; 7 sender_yyyy-MM-dd-HH-mm-ss; 8
            // MM-dd-yyyy_subject_sender.
            if (t == 0) //for pst file
            {
                try
                {
                    Aspose.Email.MailMessage msg = (Aspose.Email.MailMessage)msg1;

                    if (i == 0)
                    {
                        String msgSub = msg.Subject;

                        // In this branch only an empty subject is replaced by "Empty".
                        if (msgSub == "")
                        {
                            strFileName = "Empty";
                        }
                        else
                        {
                            strFileName = msgSub;
                        }
                    }
                    else if (i == 1)
                    {
                        String msgSub = msg.Subject;
                        String msgDat = msg.Date.ToString("dd-MM-yyyy");

                        if (msgSub == "")
                        {
                            strFileName = "Empty" + "_" + msgDat;
                        }
                        else
                        {
                            strFileName = msgSub + "_" + msgDat;
                        }
                    }
                    else if (i == 2)
                    {
                        String msgSub = msg.Subject;
                        String msgDat = msg.Date.ToString("yyyy-MM-dd");
                        String msgFrom = "Empty";

                        if (msgSub == "")
                        {
                            msgSub = "Empty";
                        }
                        // The sender falls back to "Empty" when From is null or its DisplayName is
                        // empty.
                        if (msg.From != null)
                        {
                            if (msg.From.DisplayName != "")
                            {
                                msgFrom = msg.From.DisplayName;
                            }
                        }
                        strFileName = msgFrom + "_" + msgSub + "_" + msgDat;
                    }
                    else if (i == 3)
                    {
                        String msgSub = msg.Subject;
                        String msgDat = msg.Date.ToString("dd-MM-yyyy");
                        String msgFrom = "Empty";

                        if (msgSub == "")
                        {
                            msgSub = "Empty";
                        }
                        if (msg.From != null)
                        {
                            if (msg.From.DisplayName != "")
                            {
                                msgFrom = msg.From.DisplayName;
                            }
                        }
                        strFileName = msgFrom + "_" + msgSub + "_" + msgDat;
                    }
                    else if (i == 4)
                    {
                        String msgSub = msg.Subject;
                        String msgDat = msg.Date.ToString("dd-MM-yyyy");
                        String msgFrom = "Empty";

                        if (msgSub == "")
                        {
                            msgSub = "Empty";
                        }
                        if (msg.From != null)
                        {
                            if (msg.From.DisplayName != "")
                            {
                                msgFrom = msg.From.DisplayName;
                            }
                        }
                        strFileName = msgDat + "_" + msgFrom + "_" + msgSub;
                    }
                    else if (i == 5)
                    {
                        String msgSub = msg.Subject;
                        String msgDat = msg.Date.ToString("yyyy-MM-dd");
                        String msgFrom = "Empty";

                        if (msgSub == "")
                        {
                            msgSub = "Empty";
                        }
                        if (msg.From != null)
                        {
                            if (msg.From.DisplayName != "")
                            {
                                msgFrom = msg.From.DisplayName;
                            }
                        }
                        strFileName = msgDat + "_" + msgFrom + "_" + msgSub;
                    }
                    else if (i == 6)
                    {
                        // The timestamp uses hyphens in place of colons, so it needs no cleanup to
                        // be valid in a file name.
                        String msgDat = msg.Date.ToString("yyyy-MM-dd-HH-mm-ss");
                        String msgSub = msg.Subject;

                        if (msgSub == "")
                        {
                            msgSub = "Empty";
                        }

                        strFileName = msgDat + "_" + msgSub;
                    }
                    else if (i == 7)
                    {
                        // Pattern 7 uses only the sender and the timestamp; the subject is not
                        // read.
                        String msgDat = msg.Date.ToString("yyyy-MM-dd-HH-mm-ss");
                        String msgFrom = "Empty";

                        if (msg.From != null)
                        {
                            if (msg.From.DisplayName != "")
                            {
                                msgFrom = msg.From.DisplayName;
                            }
                        }
                        strFileName = msgFrom + "_" + msgDat;
                    }
                    else if (i == 8)
                    {
                        String msgSub = msg.Subject;
                        String msgDat = msg.Date.ToString("MM-dd-yyyy");
                        String msgFrom = "Empty";

                        if (msgSub == "")
                        {
                            msgSub = "Empty";
                        }
                        if (msg.From != null)
                        {
                            if (msg.From.DisplayName != "")
                            {
                                msgFrom = msg.From.DisplayName;
                            }
                        }
                        strFileName = msgDat + "_" + msgSub + "_" + msgFrom;
                    }

                    //To remove the special characters from the filename they are not acceptable

                    String specialChar = @"\|/:*?<>" + '\"';  //here we want to skip the special chars from filename
                    // Each of \ | / : * ? < > " becomes "_". Example: the subject "RE: a/b" turns
                    // into "RE_ a_b".
                    foreach (var item in specialChar)
                    {
                        if (strFileName.Contains(item))
                        {
                            strFileName = strFileName.Replace(item, '_');
                        }
                    }
                    // Line breaks in a subject or sender become "_" so the name stays on one line.
                    if (strFileName.Contains('\n'))
                    {
                        strFileName = strFileName.Replace('\n', '_');
                    }

                    // Any remaining character that Path.GetInvalidFileNameChars lists, such as
                    // other control characters, is removed by splitting on them and joining the
                    // pieces. Surrounding whitespace is then trimmed.
                    strFileName = string.Concat(strFileName.Split(System.IO.Path.GetInvalidFileNameChars())).Trim();

                    // If cleanup leaves nothing, this branch returns "Empty_Name" rather than an
                    // empty string.
                    if (strFileName == null || strFileName == "")
                    {
                        strFileName = "Empty_Name";
                    }

                }
                catch (Exception ex)
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                }
            }
            else //for outlook mapi
            {
                try
                {
                    // Most MAPI patterns treat both a null and an empty subject as missing;
                    // patterns 5 and 6 test only for "". Dates come from DeliveryTime and the
                    // sender from SenderName.
                    Aspose.Email.Mapi.MapiMessage msg2 = (Aspose.Email.Mapi.MapiMessage)msg1;

                    if (i == 0)
                    {
                        String sSub = msg2.Subject;

                        if (sSub == "" || sSub == null)
                        {
                            strFileName = "Empty";
                        }
                        else
                        {
                            strFileName = sSub;
                        }
                    }
                    else if (i == 1)
                    {
                        String sSub = msg2.Subject;
                        String sDat = (msg2.DeliveryTime).ToString("dd-MM-yyyy");

                        if (sSub == "" || sSub == null)
                        {
                            strFileName = "Empty" + "_" + sDat;
                        }
                        else
                        {
                            strFileName = sSub + "_" + sDat;
                        }
                    }
                    else if (i == 2)
                    {
                        String sSub = msg2.Subject;
                        String sDat = (msg2.DeliveryTime).ToString("yyyy-MM-dd");
                        String sFrom = "Empty";

                        if (sSub == "" || sSub == null)  //Empty spaces or null
                        {
                            sSub = "Empty";
                        }
                        if (msg2.SenderName != "" && msg2.SenderName != null)
                        {
                            sFrom = msg2.SenderName;
                        }

                        strFileName = sFrom + "_" + sSub + "_" + sDat;
                    }
                    else if (i == 3)
                    {
                        String sSub = msg2.Subject;
                        String sDat = (msg2.DeliveryTime).ToString("dd-MM-yyyy");
                        String sFrom = "Empty";

                        if (sSub == "" || sSub == null)  //Empty spaces or null
                        {
                            sSub = "Empty";
                        }
                        if (msg2.SenderName != "" && msg2.SenderName != null)
                        {
                            sFrom = msg2.SenderName;
                        }

                        strFileName = sFrom + "_" + sSub + "_" + sDat;
                    }
                    else if (i == 4)
                    {
                        String sSub = msg2.Subject;
                        String sDat = (msg2.DeliveryTime).ToString("dd-MM-yyyy");
                        String sFrom = "Empty";

                        if (sSub == "" || sSub == null)  //Empty spaces or null
                        {
                            sSub = "Empty";
                        }
                        if (msg2.SenderName != "" && msg2.SenderName != null)
                        {
                            sFrom = msg2.SenderName;
                        }

                        strFileName = sDat + "_" + sFrom + "_" + sSub;
                    }
                    else if (i == 5)
                    {
                        String sSub = msg2.Subject;
                        String sDat = (msg2.DeliveryTime).ToString("yyyy-MM-dd");
                        String sFrom = "Empty";

                        if (sSub == "")
                        {
                            sSub = "Empty";
                        }
                        if (msg2.SenderName != null && msg2.SenderName != "")
                        {
                            sFrom = msg2.SenderName;
                        }

                        strFileName = sDat + "_" + sFrom + "_" + sSub;
                    }
                    else if (i == 6)
                    {
                        String sSub = msg2.Subject;
                        String sDat = (msg2.DeliveryTime).ToString("yyyy-MM-dd-HH-mm-ss");

                        if (sSub == "")
                        {
                            sSub = "Empty";
                        }

                        strFileName = sDat + "_" + sSub;
                    }
                    else if (i == 7)
                    {
                        String sDat = (msg2.DeliveryTime).ToString("yyyy-MM-dd-HH-mm-ss");
                        String sFrom = "Empty";

                        if (msg2.SenderName != null && msg2.SenderName != "")
                        {
                            sFrom = msg2.SenderName;
                        }

                        strFileName = sFrom + "_" + sDat;
                    }
                    else if (i == 8)
                    {
                        String sSub = msg2.Subject;
                        String sDat = (msg2.DeliveryTime).ToString("MM-dd-yyyy");
                        String sFrom = "Empty";

                        if (sSub == "" || sSub == null)  //Empty spaces or null
                        {
                            sSub = "Empty";
                        }
                        if (msg2.SenderName != "" && msg2.SenderName != null)
                        {
                            sFrom = msg2.SenderName;
                        }

                        strFileName = sDat + "_" + sSub + "_" + sFrom;
                    }

                    //To remove the special characters from the filename they are not acceptable

                    String specialChar = @"\|/:*?<>" + '\"';  //here we want to skip the special chars from filename
                    // This branch replaces only these nine characters. It does not replace line
                    // breaks, strip the other invalid characters, or fall back to "Empty_Name".
                    foreach (var item in specialChar)
                    {
                        if (strFileName.Contains(item))
                        {
                            strFileName = strFileName.Replace(item, '_');
                        }
                    }

                }
                catch (Exception ex)
                {
                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                    if (m_BoolLogReport)
                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                }
            }
            return strFileName;
        }

        /// <summary>
        /// Keeps only the text after the last "\" or "/", so "docs/a.pdf" gives "a.pdf". The result
        /// is "" when the remainder, trimmed of whitespace and then of dots, is empty, as with "",
        /// "  " or "..". A non-empty result is returned untrimmed. A null input throws.
        /// </summary>
        private static String FunToReturnAttachmentFileName(String strName)
        {
            int iIndex = strName.LastIndexOfAny(new char[] { '\\', '/' });
            String strFileName = iIndex >= 0 ? strName.Substring(iIndex + 1) : strName;

            if (strFileName.Trim().Trim('.').Length == 0)
            {
                return String.Empty;
            }
            return strFileName;
        }

        /// <summary>
        /// Saves a message's attachments into "&lt;str&gt;\Attachments_Stored", creating the folder
        /// when missing. A type of 0 casts item to MailMessage; any other value casts it to
        /// MapiMessage. Each target path goes through FunToReturnAcceptedPath, so a name clash gets
        /// a "(n)" suffix. A failed save is logged and the loop moves on; any other failure is
        /// logged by the outer catch.
        /// </summary>
        public void FunToSaveAttachment(Object item, String str, int type)
        {
            try
            {
                String strPath = @str + @"\Attachments_Stored";
                // The folder is rebuilt under m_MainPath. If str does not lie under that root, the
                // relative part comes out empty and the attachments land directly in m_MainPath.
                strPath = funToMakeDirAcceptable(strPath);

                if (!System.IO.Directory.Exists(strPath))
                {
                    System.IO.Directory.CreateDirectory(strPath);
                }

                if (type == 0) //type == pst
                {
                    foreach (Aspose.Email.Attachment att_present in ((Aspose.Email.MailMessage)item).Attachments)
                    {
                        // A null name, or one without a "." after reduction to its last segment,
                        // is skipped. That includes the "" the helper returns for dot-only names.
                        String strAttName = att_present.Name != null ? FunToReturnAttachmentFileName(att_present.Name) : null;

                        if (strAttName != null && strAttName.Contains("."))
                        {
                            String strMsgPath = strPath + @"\" + strAttName;
                            strMsgPath = FunToReturnAcceptedPath(strMsgPath);
                            try
                            {
                                att_present.Save(strMsgPath);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                            }
                        }
                    }
                }
                else //if mapi
                {
                    // The attachment name comes from the first non-null of LongFileName,
                    // DisplayName and FileName, even when that value is empty. If all three are
                    // null, the "" default stays and the attachment is skipped.
                    foreach (Aspose.Email.Mapi.MapiAttachment item2 in ((Aspose.Email.Mapi.MapiMessage)item).Attachments)
                    {
                        String str_AttachmentnameItem = "";

                        if (item2.LongFileName != null)
                        {
                            str_AttachmentnameItem = item2.LongFileName;
                        }
                        else if (item2.DisplayName != null)
                        {
                            str_AttachmentnameItem = item2.DisplayName;
                        }
                        else if (item2.FileName != null)
                        {
                            str_AttachmentnameItem = item2.FileName;
                        }

                        str_AttachmentnameItem = FunToReturnAttachmentFileName(str_AttachmentnameItem);

                        // A name without a dot takes its extension from MimeTag's subtype, e.g.
                        // "report" with "application/pdf" becomes "report.pdf". With a null
                        // MimeTag nothing is saved. If the tag does not split into exactly two
                        // parts, or the subtype is empty, strName stays "" and the path passed on
                        // ends in "\".
                        if (str_AttachmentnameItem != "" && !str_AttachmentnameItem.Contains("."))
                        {
                            if (item2.MimeTag != null)
                            {
                                String[] part = item2.MimeTag.Split('/');

                                String strName = "";

                                if (part != null)
                                {
                                    if (part.Length == 2)
                                    {
                                        if (!part[1].Equals(""))
                                        {
                                            strName = str_AttachmentnameItem + "." + part[1];
                                        }
                                    }
                                }

                                strName = FunToReturnAttachmentFileName(strName);

                                String strMapiNamePath = strPath + @"\" + strName;
                                strMapiNamePath = FunToReturnAcceptedPath(strMapiNamePath);
                                try
                                {
                                    item2.Save(strMapiNamePath);
                                }
                                catch (Exception ex)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                                }
                            }
                        }
                        else if (str_AttachmentnameItem != "" && str_AttachmentnameItem.Contains("."))
                        {
                            // A name that already has a dot is saved under that name, adjusted
                            // only by FunToReturnAcceptedPath.
                            String strMapiNamePath = strPath + @"\" + str_AttachmentnameItem;
                            strMapiNamePath = FunToReturnAcceptedPath(strMapiNamePath);
                            try
                            {
                                item2.Save(strMapiNamePath);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                if (m_BoolLogReport)
                                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

            }
        }

        /// <summary>
        /// Exports one PST folder's messages into a single mbox file, then recurses into its
        /// subfolders. The label and tooltip show the path relative to m_MainPath. The progress bar
        /// is reset, then sized to the message count. Each message is extracted, converted to a
        /// MailMessage and appended through MboxrdStorageWriter. A failure on one message is logged
        /// and the loop continues, and m_bool stops both the message loop and the subfolder loop.
        /// </summary>
        public void FunForPstToMboxRecurse(FolderInfo fI, String strfull)
        {
            // The path is rebuilt with whitespace trimmed from every "\"-separated segment, e.g.
            // "C:\Out\ Inbox " becomes "C:\Out\Inbox".
            String[] strArray = strfull.Split('\\');
            String strPath = "";

            try
            {
                foreach (String str in strArray)
                {
                    if (strPath.Equals(""))
                    {
                        strPath = str.Trim();
                    }
                    else
                    {
                        strPath = strPath + @"\" + str.Trim();
                    }
                }


                // Control updates go through Invoke so they run on the thread that owns each
                // control.
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    labelMigratingFolder.Text = strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", String.Empty);
                }));
                labelMigratingFolder.Invoke(new Action(() =>
                {
                    toolTip1.SetToolTip(labelMigratingFolder, strPath.Replace(Kernel_Email_Converter.m_MainPath + @"\", String.Empty));
                }));

                // The path is rebased and cleaned only after the label and tooltip are set, so
                // they show the folder name as it was.
                strPath = funToMakeDirAcceptable(strPath);

                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Value = 0;
                }));
                iProcessing = 0;

                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Maximum = 0;
                }));
                MessageInfoCollection messageCollection = null;

                // Contents are read only when ContentCount is positive; otherwise the collection
                // stays null and iTotal is 0.
                if (fI.ContentCount > 0)
                {
                    messageCollection = fI.GetContents();
                }

                int iTotal = 0;

                if (messageCollection == null || messageCollection.Count == 0)
                {
                    iTotal = 0;
                }
                else
                {
                    iTotal = messageCollection.Count;
                }

                // strToCreateDirectory receives the message count and returns the directory that
                // holds this folder's mbox file.
                String strInitial = strToCreateDirectory(strPath, iTotal);

                String strMboxExt = "";

                // When m_BoolExclude is set, the file is named after the folder alone, with no
                // ".mbox" extension.
                if (!m_BoolExclude)
                {
                    strMboxExt = ".mbox";
                }

                String strMboxPath = fI.DisplayName + strMboxExt;

                // Removes : / ? * < > | from the folder's display name, e.g. "Sent/Old" becomes
                // "SentOld". Double quotes and backslashes are not removed here.
                if (strMboxPath.Contains(":") || strMboxPath.Contains("/")
                    || strMboxPath.Contains("?") || strMboxPath.Contains("*") || strMboxPath.Contains("<")
                    || strMboxPath.Contains(">") || strMboxPath.Contains("|"))
                {
                    strMboxPath = strMboxPath.Replace("?", String.Empty);
                    strMboxPath = strMboxPath.Replace("/", String.Empty);
                    strMboxPath = strMboxPath.Replace("*", String.Empty);
                    strMboxPath = strMboxPath.Replace("<", String.Empty);
                    strMboxPath = strMboxPath.Replace(">", String.Empty);
                    strMboxPath = strMboxPath.Replace("|", String.Empty);
                    strMboxPath = strMboxPath.Replace(":", String.Empty);
                }

                strMboxPath = strInitial + @"\" + strMboxPath;

                // The writer is opened before the count check, so it exists even when iTotal is 0.
                Aspose.Email.Storage.Mbox.MboxrdStorageWriter w = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(strMboxPath, false);

                progressBar1.Invoke(new Action(() =>
                {
                    progressBar1.Maximum = iTotal;
                }));

                if (iTotal > 0)
                {
                    for (int ifor = 0; ifor < iTotal; ifor++)
                    {
                        // m_bool is checked before each message, so a stop request takes effect
                        // between messages.
                        if (m_bool)
                        {
                            break;
                        }

                        try
                        {

                            // Errors from the progress updates are swallowed so the display never
                            // blocks the export. The label counts from 1, e.g. "Exporting item
                            // No.- 1 of 10", while the bar value counts from 0.
                            progressBar1.Invoke(new Action(() =>
                            {
                                progressBar1.Value = ifor;
                            }));
                            label1.Invoke(new Action(() =>
                            {
                                label1.Text = "Exporting item No.- " + (ifor + 1) + " of " + iTotal;
                            }));

                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                        Aspose.Email.Storage.Pst.MessageInfo pstMsgInf = messageCollection[ifor];

                        Aspose.Email.Mapi.MapiMessage mapiMsg = m_PS.ExtractMessage(pstMsgInf);

                        // These options keep the original addresses, the embedded-message format
                        // and the RTF body through the MAPI-to-MailMessage conversion.
                        Aspose.Email.Mapi.MailConversionOptions Options = new Aspose.Email.Mapi.MailConversionOptions();
                        Options.KeepOriginalEmailAddresses = true;
                        Options.PreserveEmbeddedMessageFormat = true;
                        Options.PreserveRtfContent = true;

                        Aspose.Email.MailMessage mailMsg = mapiMsg.ToMailMessage(Options);

                            w.WriteMessage(mailMsg);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

                        }
                    }                 
                }
                // Disposing the writer closes this folder's mbox file before any subfolder is
                // processed.
                w.Dispose();
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

            }

            // Each subfolder's target is this folder's rebased path plus its display name with ":"
            // removed. The progress bar and labels are reset in every call, so they describe only
            // the folder being exported.
            if (fI.HasSubFolders)
            {
                foreach (FolderInfo item2 in fI.GetSubFolders())
                {
                    if (m_bool)
                    {
                        return;
                    }

                    String strFull2 = strPath + "\\" + item2.DisplayName.Replace(":", "");
                    FunForPstToMboxRecurse(item2, strFull2);
                }
            }
        }

        #region olm to mbox export recursive
        /// <summary>
        /// Exports the OLM folder behind a tree node to mbox. The target path is m_MainPath plus
        /// the node's FullPath with ":" removed and each segment trimmed, then rebased by
        /// funToMakeDirAcceptable. The OLM file at path is opened into m_OLM and disposed and
        /// cleared at the end; on an error it is logged and disposed if it was opened. For the root
        /// node every top-level folder is exported into a subdirectory named after it. For any
        /// other node, id is walked folder by folder to the matching OlmFolder.
        /// ExportRecurseOlmToMBOX does the writing, with recursive passed through.
        /// </summary>
        public void ExportRecursiveOlmToMBOX(System.Windows.Forms.TreeNode tr, String id, String path, bool recursive)
        {
            try
            {
                String[] strArray = (Kernel_Email_Converter.m_MainPath + @"\" + tr.FullPath.Replace(":", "")).Split('\\');
                String strPath = "";

                foreach (String str in strArray)
                {
                    if (strPath.Equals(""))
                    {
                        strPath = str.Trim();
                    }
                    else
                    {
                        strPath = strPath + @"\" + str.Trim();
                    }
                }
                strPath = funToMakeDirAcceptable(strPath);

                m_OLM = Aspose.Email.Storage.Olm.OlmStorage.FromFile(path);

                if (tr.Parent == null)
                {
                    var folders = m_OLM.GetFolders();

                    // m_bool is checked before each top-level folder, so a stop request takes
                    // effect between folders.
                    foreach (OlmFolder folder in folders)
                    {
                        if (m_bool)
                        {
                            break;
                        }
                        String strFolder_Path = strPath + @"\" + folder.Name.Replace(":", "");
                        ExportRecurseOlmToMBOX(folder, strFolder_Path, recursive);
                    }
                }
                else
                {
                    OlmFolder folder = null;

                    // The last character of id is dropped and the rest is split on "\". Example:
                    // "Inbox\Work\" yields "Inbox" then "Work". The first name is looked up with
                    // GetFolder, each later one with GetSubFolder on the previous result. An empty
                    // id makes Substring throw, and the catch block logs it.
                    String strNavigateAt = id.Substring(0, id.Length - 1);

                    String[] strNavigateArr = strNavigateAt.Split('\\');

                    foreach (var item in strNavigateArr)
                    {
                        if (folder == null)
                        {
                            folder = m_OLM.GetFolder(item, true);
                        }
                        else
                        {
                            folder = folder.GetSubFolder(item, true);
                        }
                    }

                    ExportRecurseOlmToMBOX(folder, strPath, recursive);
                }
                // m_OLM is cleared after disposal so later code does not reuse a closed storage.
                m_OLM.Dispose();
                m_OLM = null;
            }
            catch (Exception ex)
            {
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");

                if (m_OLM != null)
                {
                    m_OLM.Dispose();
                }

                if (m_BoolLogReport)
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");

            }
        }

        #endregion
    }
}
