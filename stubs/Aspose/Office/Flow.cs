// Stand-in helper for the Aspose office libraries: the plain document content they pass around (paragraphs,
// tables as rows, images, page breaks) and its writers to PDF (PDFsharp), DOCX (Open XML SDK), RTF, HTML and MHTML (MimeKit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using MimeKit;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose.Office
{
    internal sealed class Block
    {
        public string Text;
        public bool Bold, Break;
        public double Size = 10;
        public List<List<string>> Rows;
        public byte[] Image;
    }

    // A resource of an HTML page (image, style sheet) with where it was found.
    internal sealed class Res
    {
        public string Type, Id, Location;
        public byte[] Data;
    }

    internal sealed class Flow
    {
        public readonly List<Block> Blocks = new List<Block>();
        public string Html, Title;                       // the page itself when the content came from HTML or MHTML
        public readonly List<Res> Resources = new List<Res>();
        public double PageW = 595, PageH = 842;
        public Action<string> Warn;                     // told of what cannot be written (an image that does not decode)

        public void P(string text, bool bold = false, double size = 10)
        {
            var lines = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').Select(l => Regex.Replace(l, @"[ \t\u00a0]+", " ").Trim());
            string t = string.Join("\n", lines).Trim('\n');
            t = Regex.Replace(t, @"\n{3,}", "\n\n");
            if (t.Length > 0) Blocks.Add(new Block { Text = t, Bold = bold, Size = size });
        }

        public void Rows(List<List<string>> rows)
        {
            rows = rows.Where(r => r.Any(c => c.Trim().Length > 0)).ToList();
            if (rows.Count > 0) Blocks.Add(new Block { Rows = rows });
        }

        public void Image(byte[] data) { if (data != null) Blocks.Add(new Block { Image = data }); }
        public void PageBreak() { if (Blocks.Count > 0) Blocks.Add(new Block { Break = true }); }

        // ---- PDF ----
        public void ToPdf(Stream s)
        {
            var doc = new PdfDocument();
            using (var l = new PdfLayout(doc, PageW, PageH))
            {
                l.NewPage();
                foreach (var b in Blocks) Lay(l, b, Warn);
            }
            doc.Save(s, false);
        }

        internal static void Lay(PdfLayout l, Block b, Action<string> warn)
        {
            if (b.Break) { l.NewPage(); return; }
            if (b.Rows != null)
            {
                var w = PdfLayout.Widths(b.Rows, l.Width);
                l.Table(b.Rows.Select(r => (IList<List<LItem>>)r.Select(c => new List<LItem> { new LItem { Text = c, Size = 9 } }).ToList()).ToList(), w, XColors.Gray, l.M);
                l.Gap(6);
            }
            else if (b.Image != null)
            {
                var x = Img.ToX(b.Image);
                if (x != null) { l.Draw(new LItem { Img = x, W = x.PointWidth, H = x.PointHeight }, l.M, l.Width, true); l.Gap(4); }
                else warn?.Invoke("An image could not be decoded and was left out.");
            }
            else
            {
                l.Draw(new LItem { Text = b.Text, Size = b.Size, Bold = b.Bold }, l.M, l.Width, true);
                l.Gap(b.Size * 0.5);
            }
        }

        // ---- DOCX ----
        public void ToDocx(Stream s)
        {
            var buf = new MemoryStream();
            using (var w = WordprocessingDocument.Create(buf, WordprocessingDocumentType.Document))
            {
                var main = w.AddMainDocumentPart();
                var body = new Body();
                main.Document = new Document(body);
                uint pic = 0;
                foreach (var b in Blocks)
                {
                    if (b.Break) body.Append(new Paragraph(new Run(new Break { Type = BreakValues.Page })));
                    else if (b.Rows != null)
                    {
                        var brd = new TableBorders(new TopBorder { Val = BorderValues.Single, Size = 4 }, new BottomBorder { Val = BorderValues.Single, Size = 4 },
                            new LeftBorder { Val = BorderValues.Single, Size = 4 }, new RightBorder { Val = BorderValues.Single, Size = 4 },
                            new InsideHorizontalBorder { Val = BorderValues.Single, Size = 4 }, new InsideVerticalBorder { Val = BorderValues.Single, Size = 4 });
                        var t = new Table(new TableProperties(brd));
                        foreach (var r in b.Rows) t.Append(new TableRow(r.Select(c => new TableCell(new Paragraph(TextRun(c, false, 10))))));
                        body.Append(t, new Paragraph());
                    }
                    else if (b.Image != null)
                    {
                        var png = Img.Png(b.Image, out int pw, out int ph);
                        if (png == null) { Warn?.Invoke("An image could not be decoded and was left out."); continue; }
                        var part = main.AddImagePart(ImagePartType.Png);
                        using (var ms = new MemoryStream(png)) part.FeedData(ms);
                        double scale = Math.Min(1, 450.0 / pw);
                        long cx = (long)(pw * scale * 12700), cy = (long)(ph * scale * 12700);
                        pic++;
                        string xml = "<w:drawing xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><wp:inline xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\">" +
                            $"<wp:extent cx=\"{cx}\" cy=\"{cy}\"/><wp:docPr id=\"{pic}\" name=\"Picture {pic}\"/><a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\">" +
                            "<a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">" +
                            $"<pic:nvPicPr><pic:cNvPr id=\"{pic}\" name=\"image{pic}.png\"/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed=\"{main.GetIdOfPart(part)}\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"/>" +
                            $"<a:stretch><a:fillRect/></a:stretch></pic:blipFill><pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"{cx}\" cy=\"{cy}\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr>" +
                            "</pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing>";
                        body.Append(new Paragraph(new Run(new Drawing(xml))));
                    }
                    else body.Append(new Paragraph(TextRun(b.Text, b.Bold, b.Size)));
                }
                main.Document.Save();
            }
            buf.Position = 0;
            buf.CopyTo(s);
        }

        static Run TextRun(string text, bool bold, double size)
        {
            var run = new Run(new RunProperties(bold ? new Bold() : null, new FontSize { Val = ((int)(size * 2)).ToString() }));
            var lines = (text ?? "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) run.Append(new Break());
                run.Append(new Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
            }
            return run;
        }

        // ---- RTF (the stand-in's DOC output) ----
        public void ToRtf(Stream s)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs20" + "\n");
            foreach (var b in Blocks)
            {
                if (b.Break) sb.Append("\\page\n");
                else if (b.Rows != null)
                {
                    foreach (var r in b.Rows)
                    {
                        sb.Append(@"\trowd\trgaph60");
                        for (int i = 0; i < r.Count; i++) sb.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx" + 9000 * (i + 1) / r.Count);
                        foreach (var c in r) sb.Append(@"\pard\intbl\fs18 ").Append(RtfText(c)).Append(@"\cell");
                        sb.Append("\\row\n");
                    }
                    sb.Append("\\pard\\par\n");
                }
                else if (b.Image != null)
                {
                    var png = Img.Png(b.Image, out int pw, out int ph);
                    if (png == null) { Warn?.Invoke("An image could not be decoded and was left out."); continue; }
                    double scale = Math.Min(1, 450.0 / pw);
                    sb.Append($@"\pard{{\pict\pngblip\picw{pw}\pich{ph}\picwgoal{(int)(pw * scale * 20)}\pichgoal{(int)(ph * scale * 20)} ");
                    foreach (var x in png) sb.Append(x.ToString("x2"));
                    sb.Append("}\\par\n");
                }
                else sb.Append(@"\pard\sa120").Append(b.Bold ? @"\b" : "").Append(@"\fs" + (int)(b.Size * 2) + " ").Append(RtfText(b.Text)).Append(b.Bold ? @"\b0" : "").Append("\\par\n");
            }
            sb.Append('}');
            var bytes = Encoding.ASCII.GetBytes(sb.ToString());
            s.Write(bytes, 0, bytes.Length);
        }

        static string RtfText(string t)
        {
            var sb = new StringBuilder();
            foreach (char c in t ?? "")
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append(@"\line ");
                else if (c == '\t') sb.Append(@"\tab ");
                else if (c > 127) sb.Append(@"\u").Append((short)c).Append('?');
                else if (c >= 32) sb.Append(c);
            }
            return sb.ToString();
        }

        // ---- HTML / MHTML ----
        // The page as HTML: the loaded page when there is one, else one built from the blocks. With inline,
        // images are written into the page as data URIs; else as resources referred to by name.
        string PageHtml(bool inline, List<Res> res)
        {
            if (Html != null)
            {
                // The page is written as UTF-8, so its charset declarations say so.
                var d = new HtmlAgilityPack.HtmlDocument();
                d.LoadHtml(Html);
                foreach (var m in d.DocumentNode.Descendants("meta").ToList())
                    if (m.Attributes["charset"] != null) m.SetAttributeValue("charset", "utf-8");
                    else if (m.GetAttributeValue("http-equiv", "").Equals("content-type", StringComparison.OrdinalIgnoreCase)) m.SetAttributeValue("content", "text/html; charset=utf-8");
                var head = d.DocumentNode.SelectSingleNode("//head");
                if (head != null && !d.DocumentNode.Descendants("meta").Any()) head.PrependChild(HtmlAgilityPack.HtmlNode.CreateNode("<meta charset=\"utf-8\">"));
                if (!inline) res.AddRange(Resources);
                else
                    foreach (var n in d.DocumentNode.Descendants().Where(n => n.Attributes["src"] != null).ToList())
                    {
                        var r = FlowReader.Find(Resources, n.GetAttributeValue("src", ""));
                        if (r != null) n.SetAttributeValue("src", "data:" + r.Type + ";base64," + Convert.ToBase64String(r.Data));
                    }
                return d.DocumentNode.OuterHtml;
            }
            var sb = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + Enc(Title ?? "") + "</title></head><body style=\"font-family:Arial,sans-serif\">\n");
            int n2 = 0;
            foreach (var b in Blocks)
            {
                if (b.Break) sb.Append("<hr style=\"page-break-after:always\">\n");
                else if (b.Rows != null)
                {
                    sb.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\n");
                    foreach (var r in b.Rows) sb.Append("<tr>").Append(string.Concat(r.Select(c => "<td>" + Enc(c).Replace("\n", "<br>") + "</td>"))).Append("</tr>\n");
                    sb.Append("</table><br>\n");
                }
                else if (b.Image != null)
                {
                    var png = Img.Png(b.Image, out _, out _);
                    if (png == null) continue;
                    string name = "image" + (++n2) + ".png";
                    if (!inline) res.Add(new Res { Type = "image/png", Location = name, Data = png });
                    sb.Append("<p><img src=\"" + (inline ? "data:image/png;base64," + Convert.ToBase64String(png) : name) + "\"></p>\n");
                }
                else
                {
                    string tag = b.Bold && b.Size > 11 ? "h2" : "p";
                    sb.Append("<" + tag + ">" + (b.Bold && tag == "p" ? "<b>" : "") + Enc(b.Text).Replace("\n", "<br>") + (b.Bold && tag == "p" ? "</b>" : "") + "</" + tag + ">\n");
                }
            }
            return sb.Append("</body></html>\n").ToString();
        }

        static string Enc(string s) => System.Net.WebUtility.HtmlEncode(s ?? "");

        public void ToHtml(Stream s)
        {
            // With a BOM, so browsers read UTF-8 whatever charset the page's own meta names.
            var bytes = new UTF8Encoding(true).GetPreamble().Concat(Encoding.UTF8.GetBytes(PageHtml(true, null))).ToArray();
            s.Write(bytes, 0, bytes.Length);
        }

        public void ToMhtml(Stream s)
        {
            var res = new List<Res>();
            string html = PageHtml(false, res);
            var rel = new Multipart("related");
            rel.ContentType.Parameters.Add("type", "text/html");
            var page = new TextPart("html") { Text = html, ContentTransferEncoding = ContentEncoding.QuotedPrintable };
            page.ContentType.Charset = "utf-8";
            rel.Add(page);
            foreach (var r in res)
            {
                var part = new MimePart(r.Type ?? "application/octet-stream") { Content = new MimeContent(new MemoryStream(r.Data)), ContentTransferEncoding = ContentEncoding.Base64 };
                if (r.Id != null) part.ContentId = r.Id;
                if (r.Location != null && Uri.TryCreate(r.Location, UriKind.RelativeOrAbsolute, out var u)) part.ContentLocation = u;
                rel.Add(part);
            }
            var msg = new MimeMessage { Subject = Title ?? "", Body = rel };
            msg.Headers.Remove(HeaderId.MessageId);
            msg.Headers.Remove(HeaderId.From);
            msg.WriteTo(s);
        }
    }

    // Image bytes to what the writers need.
    internal static class Img
    {
        public static XImage ToX(byte[] data)
        {
            bool direct = data.Length > 4 && ((data[0] == 0xFF && data[1] == 0xD8) || (data[0] == 0x89 && data[1] == 'P'));
            try { if (direct) return XImage.FromStream(new MemoryStream(data)); } catch { }
            var png = Png(data, out _, out _);
            try { return png == null ? null : XImage.FromStream(new MemoryStream(png)); } catch { return null; }
        }

        // Any format System.Drawing decodes, as PNG; null when it does not decode.
        public static byte[] Png(byte[] data, out int w, out int h)
        {
            w = h = 0;
            try
            {
                using (var ms = new MemoryStream(data))
                using (var im = System.Drawing.Image.FromStream(ms))
                using (var o = new MemoryStream())
                {
                    w = im.Width; h = im.Height;
                    im.Save(o, System.Drawing.Imaging.ImageFormat.Png);
                    return o.ToArray();
                }
            }
            catch { return null; }
        }
    }
}
