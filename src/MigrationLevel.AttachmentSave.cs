/*
 * Writes one email attachment to disk, choosing the file name by its extension or, when the name
 * has none, by the attachment's content or MIME tag. Paths that have an extension are passed
 * through FunToReturnAcceptedPath and saved as they are. Names without one are saved only when
 * m_boolWithoutExtension is set: either the MIME subtype becomes the extension, or the bytes are
 * checked for PNG markers and saved with ".png". Any exception is written with WriteLog, and also
 * with WriteLogOuter when m_BoolLogReport is set.
 */
using System;
using System.IO;
using static System.IO.Path;

namespace RenbeRix
{
    public partial class MigrationLevel : System.Windows.Forms.Form
    {
        /// <summary>
        /// The type value "MAILMESSAGE" means attachment is used as an Aspose.Email.Attachment. Any
        /// other value leads to the LongFileName, DisplayName, FileName and MimeTag members being
        /// read, and to a cast to MapiAttachment when the path has an extension.
        /// </summary>
        public void FunToSaveAttachmentUnique(string strPath, string type, dynamic attachment)
        {
            try
            {
                string dirPath = Kernel_Email_Converter.m_logFilePath;
                string dirName = GetDirectoryName(strPath);
                string fileName = GetFileNameWithoutExtension(strPath);
                string outFileName = System.IO.Path.GetFileName(strPath);

                string ch = GetExtension(strPath);

                // GetExtension returns an empty string for a name like "report" and null only for
                // a null path, so both count as having no extension.
                if (ch == null || ch.Equals(""))
                {
                    // With the flag off, an attachment whose name has no extension is skipped and
                    // nothing is written.
                    if (m_boolWithoutExtension)
                    {
                        if (type.Equals("MAILMESSAGE"))
                        {
                            Aspose.Email.Attachment attch = attachment;
                            Stream stream = new MemoryStream();
                            attch.Save(stream);
                            // Save leaves the position at the end of the stream, so it must be
                            // rewound or ReadBytes would return no bytes.
                            stream.Position = 0;
                            byte[] bytes;

                            using (BinaryReader br = new BinaryReader(stream))
                            {
                                bytes = br.ReadBytes((Int32)stream.Length);
                            }

                            // BitConverter gives "89-50-4E-…", and removing the dashes leaves two
                            // hex characters per byte, so 16 characters cover 8 bytes.
                            string hex = BitConverter.ToString(bytes);
                            hex = hex.Replace("-", "");

                            // More than 32 characters means more than 16 bytes, so the 8-byte
                            // header and 8-byte trailer checked next never overlap.
                            if (hex.Length > 32)
                            {
                                // Checks the PNG file signature at the start and the IEND chunk
                                // type plus its CRC at the end. Content that fails either check is
                                // not saved.
                                if (hex.Substring(0, 16).ToUpper().Equals("89504E470D0A1A0A") && hex.Substring(hex.Length - 16).ToUpper().Equals("49454E44AE426082"))
                                {
                                    try
                                    {
                                        string outputPath = strPath + ".png";
                                        // The candidate path goes through FunToReturnAcceptedPath
                                        // before saving, so the saved name can differ from strPath
                                        // plus ".png".
                                        outputPath = FunToReturnAcceptedPath(outputPath);
                                        attch.Save(outputPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        // The detailed log gets the message and stack trace; the
                                        // outer report gets only the message, and only when
                                        // reporting is enabled.
                                        WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                        if (m_BoolLogReport)
                                        {
                                            WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The name is taken from the first non-null of LongFileName,
                            // DisplayName and FileName, in that order, and stays empty if all are
                            // null.
                            string longFileName = "";
                            if (attachment.LongFileName != null)
                            {
                                longFileName = attachment.LongFileName;
                            }
                            else if (attachment.DisplayName != null)
                            {
                                longFileName = attachment.DisplayName;
                            }
                            else if (attachment.FileName != null)
                            {
                                longFileName = attachment.FileName;
                            }

                            // The MIME route is used only when a name exists, it has no dot, and a
                            // MIME tag is present. Otherwise the code falls back to the PNG
                            // content check below.
                            if (longFileName != "" && !longFileName.Contains(".") && attachment.MimeTag != null)
                            {
                                string[] mimes = ((attachment.MimeTag) as string).Split('/');
                                string strAttFilePath = "";
                                // For example, strPath "out\photo" with MimeTag "image/jpeg"
                                // splits into two parts and gives "out\photo.jpeg". A tag without
                                // exactly one slash, or with an empty subtype, leaves
                                // strAttFilePath empty.
                                if (mimes != null && mimes.Length == 2 && !mimes[1].Equals(""))
                                {
                                    strAttFilePath = strPath + "." + mimes[1];
                                }

                                strAttFilePath = FunToReturnAcceptedPath(strAttFilePath);

                                try
                                {
                                    attachment.Save(strAttFilePath);
                                }
                                catch (Exception ex)
                                {
                                    WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                    if (m_BoolLogReport)
                                    {
                                        WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                    }
                                }
                            }
                            else
                            {
                                // Same in-memory check as the MAILMESSAGE branch, reached through
                                // the dynamic attachment instead of a typed
                                // Aspose.Email.Attachment.
                                Stream stream = new MemoryStream();
                                attachment.Save(stream);
                                stream.Position = 0;
                                byte[] bytes;

                                using (BinaryReader br = new BinaryReader(stream))
                                {
                                    bytes = br.ReadBytes((Int32)stream.Length);
                                }

                                string hex = BitConverter.ToString(bytes);
                                hex = hex.Replace("-", "");

                                if (hex.Length > 32)
                                {
                                    if (hex.Substring(0, 16).ToUpper().Equals("89504E470D0A1A0A") && hex.Substring(hex.Length - 16).ToUpper().Equals("49454E44AE426082"))
                                    {
                                        try
                                        {
                                            string outputPath = strPath + ".png";
                                            outputPath = FunToReturnAcceptedPath(outputPath);
                                            attachment.Save(outputPath);
                                        }
                                        catch (Exception ex)
                                        {
                                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                            if (m_BoolLogReport)
                                            {
                                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // This path has no inner try, so a failing save here is caught and logged by
                    // the outer handler.
                    if (type.Equals("MAILMESSAGE"))
                    {
                        Aspose.Email.Attachment attch = attachment;
                        strPath = FunToReturnAcceptedPath(strPath);
                        attch.Save(strPath);
                    }
                    else
                    {
                        // The dynamic value is converted to MapiAttachment here, so a value of any
                        // other type throws and is logged by the catch around the whole method.
                        Aspose.Email.Mapi.MapiAttachment attch = attachment;
                        try
                        {
                            strPath = FunToReturnAcceptedPath(strPath);
                            attch.Save(strPath);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                            if (m_BoolLogReport)
                            {
                                WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches any failure not handled by an inner block, including a failed conversion
                // of the dynamic value, a null type, or a stream read error. The exception is
                // logged and not rethrown.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
        }
    }
}
