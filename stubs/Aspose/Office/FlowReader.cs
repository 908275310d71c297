// Stand-in helper for the Aspose office libraries: reads documents into plain content (Flow). HTML through
// HtmlAgilityPack, MHTML through MimeKit, DOCX through the Open XML SDK, ODF from its content.xml, DOC from the
// text pieces of its WordDocument stream (OpenMcdf), RTF and text by a small reader of their own.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using HtmlAgilityPack;
using MimeKit;

namespace Aspose.Office
{
    internal static class FlowReader
    {
        // ---- HTML ----
        static readonly HashSet<string> BlockTags = new HashSet<string> { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "li", "ul", "ol", "tr", "table", "blockquote", "pre", "hr", "section", "article", "header", "footer", "body", "dt", "dd", "address", "center", "form", "fieldset", "tbody", "thead", "td", "th" };

        // baseDir resolves relative image paths; warn is told of each resource that could not be had.
        public static Flow Html(string html, List<Res> resources, string baseDir, Action<string> warn)
        {
            var f = new Flow { Html = html };
            f.Resources.AddRange(resources ?? new List<Res>());
            var d = new HtmlDocument();
            d.LoadHtml(html);
            f.Title = HtmlEntity.DeEntitize(d.DocumentNode.SelectSingleNode("//title")?.InnerText ?? "").Trim();
            var sb = new StringBuilder();
            bool bold = false; double size = 10;
            void Flush() { f.P(sb.ToString(), bold, size); sb.Clear(); }
            void Walk(HtmlNode n, bool pre)
            {
                if (n.NodeType == HtmlNodeType.Comment) return;
                if (n.NodeType == HtmlNodeType.Text)
                {
                    var t = HtmlEntity.DeEntitize(n.InnerText);
                    sb.Append(pre ? t : Regex.Replace(t, @"\s+", " "));
                    return;
                }
                string tag = n.Name.ToLowerInvariant();
                switch (tag)
                {
                    case "script": case "style": case "head": case "title": case "noscript": case "xml": return;
                    case "br": sb.Append('\n'); return;
                    case "img":
                        Flush();
                        f.Image(Load(f, n.GetAttributeValue("src", ""), baseDir, warn));
                        return;
                }
                // A table that holds another table is not read as a grid: its cells are walked as
                // ordinary blocks, and only the innermost tables become rows, whereas Aspose.Words
                // keeps nested tables as tables.
                if (tag == "table" && !n.Descendants("table").Any())
                {
                    Flush();
                    f.Rows(n.Descendants("tr").Select(tr => tr.ChildNodes.Where(c => c.Name == "td" || c.Name == "th").Select(CellText).ToList()).ToList());
                    foreach (var im in n.Descendants("img")) f.Image(Load(f, im.GetAttributeValue("src", ""), baseDir, warn));
                    return;
                }
                bool block = BlockTags.Contains(tag);
                if (block) Flush();
                bool ob = bold; double os = size;
                if (tag.Length == 2 && tag[0] == 'h' && char.IsDigit(tag[1])) { bold = true; size = Math.Max(10, 20 - 2 * (tag[1] - '0')); }
                foreach (var c in n.ChildNodes) Walk(c, pre || tag == "pre");
                if (block || bold != ob) Flush();
                bold = ob; size = os;
            }
            Walk(d.DocumentNode, false);
            Flush();
            return f;
        }

        static string CellText(HtmlNode cell)
        {
            var sb = new StringBuilder();
            foreach (var n in cell.Descendants())
            {
                if (n.Name == "br" || (n.Name == "p" || n.Name == "div") && sb.Length > 0) sb.Append('\n');
                if (n.NodeType == HtmlNodeType.Text && n.ParentNode.Name != "style" && n.ParentNode.Name != "script")
                    sb.Append(Regex.Replace(HtmlEntity.DeEntitize(n.InnerText), @"\s+", " "));
            }
            return string.Join("\n", sb.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
        }

        internal static Res Find(List<Res> res, string src)
        {
            if (string.IsNullOrEmpty(src)) return null;
            if (src.StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
            {
                string id = Uri.UnescapeDataString(src.Substring(4)).Trim('<', '>');
                return res.FirstOrDefault(r => r.Id != null && r.Id.Trim('<', '>') == id);
            }
            return res.FirstOrDefault(r => r.Location != null && (r.Location == src || r.Location.EndsWith("/" + src.TrimStart('.', '/'))));
        }

        static byte[] Load(Flow f, string src, string baseDir, Action<string> warn)
        {
            if (string.IsNullOrEmpty(src)) return null;
            var r = Find(f.Resources, src);
            if (r != null) return r.Data;
            var m = Regex.Match(src, @"^data:[^;,]*;base64,(.*)$", RegexOptions.Singleline);
            if (m.Success) { try { return Convert.FromBase64String(m.Groups[1].Value); } catch { } }
            else if (!Regex.IsMatch(src, "^[a-z]+:", RegexOptions.IgnoreCase) || src.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    string p = src.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(src).LocalPath : Path.Combine(baseDir ?? "", Uri.UnescapeDataString(src));
                    if (File.Exists(p)) return File.ReadAllBytes(p);
                }
                catch { }
            }
            warn?.Invoke("The resource '" + (src.Length > 120 ? src.Substring(0, 120) + "..." : src) + "' could not be loaded.");
            return null;
        }

        // ---- MHTML ----
        public static Flow Mhtml(Stream s, Action<string> warn)
        {
            var msg = MimeMessage.Load(s);
            var page = msg.BodyParts.OfType<TextPart>().FirstOrDefault(p => p.IsHtml);
            var res = new List<Res>();
            foreach (var p in msg.BodyParts.OfType<MimePart>().Where(p => p != page && p.Content != null))
            {
                var ms = new MemoryStream();
                p.Content.DecodeTo(ms);
                res.Add(new Res { Type = p.ContentType.MimeType, Id = p.ContentId, Location = p.ContentLocation?.OriginalString, Data = ms.ToArray() });
            }
            Flow f;
            if (page != null) f = Html(page.Text, res, null, warn);
            else { f = Text(msg.TextBody ?? ""); f.Resources.AddRange(res); }
            if (string.IsNullOrEmpty(f.Title)) f.Title = msg.Subject;
            return f;
        }

        // ---- text ----
        public static string Decode(byte[] b)
        {
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) return Encoding.Unicode.GetString(b, 2, b.Length - 2);
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) return Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2);
            try { return new UTF8Encoding(false, true).GetString(b); }
            catch (DecoderFallbackException) { return Encoding.GetEncoding(1252).GetString(b); }
        }

        public static Flow Text(string text)
        {
            var f = new Flow();
            foreach (var para in Regex.Split(text.Replace("\r\n", "\n"), @"\n\s*\n")) f.P(para);
            return f;
        }

        // ---- RTF ----
        static readonly HashSet<string> RtfSkip = new HashSet<string> { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "headerl", "headerr", "footerl", "footerr", "listtable", "listoverridetable", "themedata", "datastore", "latentstyles", "rsidtbl", "generator", "xmlnstbl", "object", "fldinst", "filetbl", "revtbl", "pgdsctbl", "mmathPr", "colorschememapping", "bkmkstart", "bkmkend" };

        /// <summary>
        /// Only the characters of the RTF are kept: formatting, pictures and table structure are
        /// lost, each row, par, line or page ending a paragraph and each cell or tab becoming a
        /// single space at the end, whereas Aspose.Words loads an RTF with its tables, pictures and
        /// formatting.
        /// </summary>
        public static Flow Rtf(string rtf)
        {
            var sb = new StringBuilder();
            var stack = new Stack<(bool, int)>();
            bool skip = false;
            int uc = 1, pending = 0;
            Encoding enc = Encoding.GetEncoding(1252);
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{') { stack.Push((skip, uc)); continue; }
                if (c == '}') { if (stack.Count > 0) (skip, uc) = stack.Pop(); continue; }
                if (c == '\r' || c == '\n') continue;
                if (c != '\\')
                {
                    if (pending > 0) pending--;
                    else if (!skip) sb.Append(c);
                    continue;
                }
                if (i + 1 >= rtf.Length) break;
                char n = rtf[i + 1];
                if (n == '\'' && i + 3 < rtf.Length)
                {
                    int v = Convert.ToInt32(rtf.Substring(i + 2, 2), 16);
                    i += 3;
                    if (pending > 0) pending--;
                    else if (!skip) sb.Append(enc.GetString(new[] { (byte)v }));
                    continue;
                }
                if (!char.IsLetter(n))
                {
                    i++;
                    if (n == '*') skip = true;
                    else if (!skip && (n == '\\' || n == '{' || n == '}')) sb.Append(n);
                    else if (!skip && n == '~') sb.Append(' ');
                    else if (!skip && (n == '\n' || n == '\r')) sb.Append('\n');
                    continue;
                }
                int j = i + 1;
                while (j < rtf.Length && char.IsLetter(rtf[j])) j++;
                string word = rtf.Substring(i + 1, j - i - 1);
                int k = j;
                if (k < rtf.Length && (rtf[k] == '-' || char.IsDigit(rtf[k]))) { k++; while (k < rtf.Length && char.IsDigit(rtf[k])) k++; }
                int arg = k > j && int.TryParse(rtf.Substring(j, k - j), out var a) ? a : -1;
                if (k < rtf.Length && rtf[k] == ' ') k++;
                i = k - 1;
                if (RtfSkip.Contains(word)) skip = true;
                else if (skip) { }
                else if (word == "par" || word == "line" || word == "sect" || word == "page" || word == "row") sb.Append('\n');
                else if (word == "tab" || word == "cell") sb.Append('\t');
                else if (word == "u") { sb.Append((char)(arg < 0 ? arg + 65536 : arg)); pending = uc; }
                else if (word == "uc") uc = Math.Max(0, arg);
                else if (word == "ansicpg" && arg > 0) { try { enc = Encoding.GetEncoding(arg); } catch { } }
            }
            var f = new Flow();
            foreach (var line in sb.ToString().Split('\n')) f.P(line.Replace('\t', ' '));
            return f;
        }

        // ---- DOCX ----
        public static Flow Docx(Stream s)
        {
            var f = new Flow();
            using (var w = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(s, false))
            {
                var main = w.MainDocumentPart;
                foreach (var el in main.Document.Body.Elements())
                {
                    if (el is DocumentFormat.OpenXml.Wordprocessing.Table t)
                        f.Rows(t.Descendants<DocumentFormat.OpenXml.Wordprocessing.TableRow>().Select(r => r.Elements<DocumentFormat.OpenXml.Wordprocessing.TableCell>()
                            .Select(c => string.Join("\n", c.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Select(DocxText))).ToList()).ToList());
                    else if (el is DocumentFormat.OpenXml.Wordprocessing.Paragraph p)
                    {
                        string style = p.ParagraphProperties?.ParagraphStyleId?.Val?.Value ?? "";
                        bool head = style.StartsWith("Heading", StringComparison.OrdinalIgnoreCase) || style == "Title";
                        bool bold = head || p.Descendants<DocumentFormat.OpenXml.Wordprocessing.Run>().Any() && p.Descendants<DocumentFormat.OpenXml.Wordprocessing.Run>().All(r => r.RunProperties?.Bold != null);
                        f.P(DocxText(p), bold, head ? 14 : 10);
                        if (p.Descendants<DocumentFormat.OpenXml.Wordprocessing.Break>().Any(b => b.Type?.Value == DocumentFormat.OpenXml.Wordprocessing.BreakValues.Page)) f.PageBreak();
                    }
                    foreach (var blip in el.Descendants<DocumentFormat.OpenXml.Drawing.Blip>())
                        if (blip.Embed?.Value != null && main.GetPartById(blip.Embed.Value) is DocumentFormat.OpenXml.Packaging.ImagePart ip)
                            using (var ms = new MemoryStream()) { ip.GetStream().CopyTo(ms); f.Image(ms.ToArray()); }
                }
            }
            return f;
        }

        static string DocxText(DocumentFormat.OpenXml.OpenXmlElement p)
        {
            var sb = new StringBuilder();
            foreach (var e in p.Descendants())
            {
                if (e is DocumentFormat.OpenXml.Wordprocessing.Text t) sb.Append(t.Text);
                else if (e is DocumentFormat.OpenXml.Wordprocessing.TabChar) sb.Append('\t');
                else if (e is DocumentFormat.OpenXml.Wordprocessing.Break b && b.Type?.Value != DocumentFormat.OpenXml.Wordprocessing.BreakValues.Page) sb.Append('\n');
            }
            return sb.ToString();
        }

        // ---- ODF (text documents and drawings) ----
        const string TextNs = "urn:oasis:names:tc:opendocument:xmlns:text:1.0", TableNs = "urn:oasis:names:tc:opendocument:xmlns:table:1.0",
            DrawNs = "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0", XlinkNs = "http://www.w3.org/1999/xlink";

        /// <summary>
        /// Only the headings, paragraphs, tables, page breaks and embedded pictures of content.xml
        /// are read, so the shapes of an ODG drawing and their positions are lost, whereas
        /// Aspose.Imaging draws a drawing's geometry when it renders an ODG.
        /// </summary>
        public static Flow Odf(Stream s)
        {
            var f = new Flow();
            using (var zip = new ZipArchive(s, ZipArchiveMode.Read))
            {
                var entry = zip.GetEntry("content.xml") ?? throw new InvalidDataException("No content.xml in the OpenDocument file.");
                XDocument x;
                using (var es = entry.Open()) x = XDocument.Load(es);
                void Walk(XElement e)
                {
                    string ns = e.Name.NamespaceName, n = e.Name.LocalName;
                    if (ns == TextNs && (n == "h" || n == "p")) { f.P(OdfText(e), n == "h", n == "h" ? 14 : 10); }
                    else if (ns == TableNs && n == "table")
                    {
                        f.Rows(e.Descendants(XName.Get("table-row", TableNs)).Select(r => r.Elements(XName.Get("table-cell", TableNs))
                            .Select(c => string.Join("\n", c.Elements(XName.Get("p", TextNs)).Select(OdfText))).ToList()).ToList());
                        return;
                    }
                    else if (ns == DrawNs && n == "image")
                    {
                        var href = (string)e.Attribute(XName.Get("href", XlinkNs));
                        var ie = href == null ? null : zip.GetEntry(href.TrimStart('.', '/'));
                        if (ie != null) using (var es = ie.Open()) using (var ms = new MemoryStream()) { es.CopyTo(ms); f.Image(ms.ToArray()); }
                        return;
                    }
                    else if (ns == DrawNs && n == "page") f.PageBreak();
                    if (!(ns == TextNs && (n == "h" || n == "p"))) foreach (var c in e.Elements()) Walk(c);
                    else foreach (var c in e.Descendants(XName.Get("image", DrawNs))) Walk(c);
                }
                Walk(x.Root);
            }
            return f;
        }

        static string OdfText(XElement e)
        {
            var sb = new StringBuilder();
            foreach (var n in e.Nodes())
            {
                if (n is XText t) sb.Append(t.Value);
                else if (n is XElement c)
                {
                    if (c.Name.NamespaceName == TextNs && c.Name.LocalName == "s") sb.Append(' ', (int?)c.Attribute(XName.Get("c", TextNs)) ?? 1);
                    else if (c.Name.NamespaceName == TextNs && c.Name.LocalName == "tab") sb.Append('\t');
                    else if (c.Name.NamespaceName == TextNs && c.Name.LocalName == "line-break") sb.Append('\n');
                    else if (c.Name.NamespaceName != DrawNs || c.Name.LocalName == "frame" || c.Name.LocalName == "text-box") sb.Append(OdfText(c));
                }
            }
            return sb.ToString();
        }

        // ---- MOBI / PalmDOC: the book's HTML, uncompressed ----
        static int BE16(byte[] b, int p) => b[p] << 8 | b[p + 1];
        static int BE32(byte[] b, int p) => b[p] << 24 | b[p + 1] << 16 | b[p + 2] << 8 | b[p + 3];

        public static Flow Mobi(byte[] b, Action<string> warn)
        {
            string type = Encoding.ASCII.GetString(b, 60, 8);
            if (type != "BOOKMOBI" && type != "TEXtREAd") throw new InvalidDataException("Not a MOBI file.");
            int n = BE16(b, 76), r0 = BE32(b, 78);
            int Off(int i) => i < n ? BE32(b, 78 + 8 * i) : b.Length;
            int comp = BE16(b, r0), count = BE16(b, r0 + 8), extra = 0;
            if (comp != 1 && comp != 2) throw new NotSupportedException("MOBI compression " + comp + " is not supported.");
            if (BE16(b, r0 + 12) != 0) throw new InvalidDataException("The MOBI file is encrypted.");
            Encoding enc = Encoding.GetEncoding(1252);
            if (Encoding.ASCII.GetString(b, r0 + 16, 4) == "MOBI")
            {
                if (BE32(b, r0 + 28) == 65001) enc = Encoding.UTF8;
                if (BE32(b, r0 + 20) >= 0xE4) extra = BE16(b, r0 + 0xF2);
            }
            var o = new List<byte>();
            for (int i = 1; i <= count && i < n; i++)
            {
                int start = Off(i), end = Off(i + 1);
                for (int bit = 1; bit < 16; bit++)
                    if ((extra & (1 << bit)) != 0)
                    {
                        int v = 0;
                        for (int p = end - 1; p >= Math.Max(start, end - 4); p--) { v |= (b[p] & 0x7F) << (7 * (end - 1 - p)); if ((b[p] & 0x80) != 0) break; }
                        end -= v;
                    }
                if ((extra & 1) != 0) end -= (b[end - 1] & 3) + 1;
                if (comp == 1) { for (int p = start; p < end; p++) o.Add(b[p]); continue; }
                for (int p = start; p < end;)
                {
                    int c = b[p++];
                    if (c == 0 || c >= 9 && c <= 0x7F) o.Add((byte)c);
                    else if (c <= 8) { for (int k = 0; k < c && p < end; k++) o.Add(b[p++]); }
                    else if (c >= 0xC0) { o.Add(32); o.Add((byte)(c ^ 0x80)); }
                    else if (p < end)
                    {
                        int pair = c << 8 | b[p++], dist = (pair >> 3) & 0x7FF, len = (pair & 7) + 3;
                        for (int k = 0; k < len && dist > 0 && dist <= o.Count; k++) o.Add(o[o.Count - dist]);
                    }
                }
            }
            return Html(enc.GetString(o.ToArray()), null, null, warn);
        }

        // ---- DOC (Word 97-2003): the text of its piece table ----
        public static Flow Doc(string path)
        {
            using (var root = OpenMcdf.RootStorage.OpenRead(path))
            {
                byte[] wd = Sniff.ReadAll(root.OpenStream("WordDocument"));
                int flags = BitConverter.ToUInt16(wd, 0x0A);
                if ((flags & 0x0100) != 0) throw new InvalidDataException("The document is encrypted.");
                byte[] tbl = Sniff.ReadAll(root.OpenStream((flags & 0x0200) != 0 ? "1Table" : "0Table"));
                int fcClx = BitConverter.ToInt32(wd, 0x1A2), lcbClx = BitConverter.ToInt32(wd, 0x1A6);
                int p = fcClx;
                while (p < fcClx + lcbClx && tbl[p] == 1) p += 3 + BitConverter.ToInt16(tbl, p + 1);
                if (tbl[p] != 2) throw new InvalidDataException("No piece table in the document.");
                int lcb = BitConverter.ToInt32(tbl, p + 1), n = (lcb - 4) / 12, b = p + 5;
                var sb = new StringBuilder();
                for (int i = 0; i < n; i++)
                {
                    int cp0 = BitConverter.ToInt32(tbl, b + 4 * i), cp1 = BitConverter.ToInt32(tbl, b + 4 * (i + 1));
                    uint fc = BitConverter.ToUInt32(tbl, b + 4 * (n + 1) + 8 * i + 2);
                    int len = cp1 - cp0;
                    if ((fc & 0x40000000) != 0) sb.Append(Encoding.GetEncoding(1252).GetString(wd, (int)((fc & 0x3FFFFFFF) / 2), len));
                    else sb.Append(Encoding.Unicode.GetString(wd, (int)fc, 2 * len));
                }
                // Fields keep their result: drop "\x13 code \x14" and the end mark \x15.
                string text = Regex.Replace(sb.ToString(), "\x13[^\x13\x14\x15]*\x14", "");
                text = Regex.Replace(text, "\x13[^\x13\x14\x15]*\x15", "").Replace("\x15", "");
                var f = new Flow();
                foreach (var para in text.Split('\r', '\x0c')) f.P(Regex.Replace(para.Replace('\x07', '\t').Replace('\x0b', '\n'), "[\x00-\x08\x0e-\x1f]", ""));
                return f;
            }
        }
    }
}
