// Stand-in helper for the Aspose office libraries: what a file is, read from its signature, and whether it is
// encrypted (OLE EncryptionInfo, Word/Excel/PowerPoint binary flags, ODF manifest encryption data).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Office
{
    internal enum Kind { Unknown, Ole, Zip, Pdf, Rtf, Html, Mhtml, Text, Image }

    internal static class Sniff
    {
        public static byte[] ReadAll(Stream s)
        {
            using (s) using (var ms = new MemoryStream()) { s.CopyTo(ms); return ms.ToArray(); }
        }

        public static Kind Of(byte[] b)
        {
            bool At(params int[] sig) => b.Length >= sig.Length && sig.Select((v, i) => b[i] == v).All(x => x);
            if (At(0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1)) return Kind.Ole;
            if (At(0x50, 0x4B, 3, 4)) return Kind.Zip;
            if (At(0xFF, 0xD8) || At(0x89, 0x50, 0x4E, 0x47) || At(0x47, 0x49, 0x46) || At(0x42, 0x4D) || At(0x49, 0x49, 0x2A, 0) || At(0x4D, 0x4D, 0, 0x2A) || At(1, 0, 0, 0)) return Kind.Image;
            string head = FlowReader.Decode(b.Take(4096).ToArray()).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
            if (head.StartsWith("%PDF")) return Kind.Pdf;
            if (head.StartsWith("{\\rtf")) return Kind.Rtf;
            if (head.IndexOf("multipart/related", StringComparison.OrdinalIgnoreCase) >= 0 || head.StartsWith("MIME-Version", StringComparison.OrdinalIgnoreCase)) return Kind.Mhtml;
            if (head.StartsWith("<")) return Kind.Html;
            // A MIME message whose header block names a Content-Type: MHTML with a single part.
            var hb = head.Replace("\r\n", "\n").Split(new[] { "\n\n" }, StringSplitOptions.None)[0].Split('\n');
            if (hb.Length > 1 && hb.All(l => Regex.IsMatch(l, @"^([\w-]+:|[ \t])")) && hb.Any(l => l.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase))) return Kind.Mhtml;
            return Kind.Text;
        }

        public static string ZipMime(byte[] b)
        {
            try
            {
                using (var z = new ZipArchive(new MemoryStream(b), ZipArchiveMode.Read))
                {
                    var e = z.GetEntry("mimetype");
                    if (e != null) using (var r = new StreamReader(e.Open())) return r.ReadToEnd().Trim();
                    if (z.GetEntry("word/document.xml") != null) return "docx";
                    if (z.GetEntry("xl/workbook.xml") != null) return "xlsx";
                    if (z.GetEntry("ppt/presentation.xml") != null) return "pptx";
                    return "";
                }
            }
            catch { return ""; }
        }

        public static bool IsEncrypted(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            var k = Of(b);
            if (k == Kind.Zip)
            {
                try
                {
                    using (var z = new ZipArchive(new MemoryStream(b), ZipArchiveMode.Read))
                    {
                        var e = z.GetEntry("META-INF/manifest.xml");
                        if (e == null) return false;
                        using (var r = new StreamReader(e.Open())) return r.ReadToEnd().Contains("encryption-data");
                    }
                }
                catch { return false; }
            }
            if (k != Kind.Ole) return false;
            try
            {
                using (var root = OpenMcdf.RootStorage.Open(new MemoryStream(b), OpenMcdf.StorageModeFlags.None))
                {
                    if (root.ContainsEntry("EncryptionInfo") || root.ContainsEntry("EncryptedPackage")) return true;
                    if (root.ContainsEntry("WordDocument"))
                    {
                        var wd = ReadAll(root.OpenStream("WordDocument"));
                        return wd.Length > 12 && (BitConverter.ToUInt16(wd, 0x0A) & 0x0100) != 0;
                    }
                    string wb = root.ContainsEntry("Workbook") ? "Workbook" : root.ContainsEntry("Book") ? "Book" : null;
                    if (wb != null)
                    {
                        // A FILEPASS record (0x002F) among the first records of the workbook globals.
                        var d = ReadAll(root.OpenStream(wb));
                        for (int p = 0, n = 0; p + 4 <= d.Length && n < 50; n++)
                        {
                            int type = BitConverter.ToUInt16(d, p), len = BitConverter.ToUInt16(d, p + 2);
                            if (type == 0x002F) return true;
                            if (type == 0x000A) break;
                            p += 4 + len;
                        }
                        return false;
                    }
                    if (root.ContainsEntry("Current User"))
                    {
                        var cu = ReadAll(root.OpenStream("Current User"));
                        return cu.Length >= 12 && BitConverter.ToUInt32(cu, 8) == 0xF3D1C4DF;
                    }
                }
            }
            catch { }
            return false;
        }
    }
}
