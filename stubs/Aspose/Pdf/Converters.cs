// Stand-in for Aspose.Pdf's XPS and EPUB loading: an XPS page becomes a PDF page with its glyph runs and image
// brushes drawn where the page puts them; an EPUB's spine documents become plain flowing content.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Aspose.Office;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose.Pdf
{
    internal static class Converters
    {
        static string Resolve(string baseEntry, string src)
        {
            src = Uri.UnescapeDataString(src.Split('#')[0]);
            if (src.StartsWith("/")) return src.TrimStart('/');
            var parts = (Path.GetDirectoryName(baseEntry) ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (var p in src.Split('/'))
                if (p == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                else if (p != "." && p != "") parts.Add(p);
            return string.Join("/", parts);
        }

        static ZipArchiveEntry Entry(ZipArchive z, string name) =>
            z.GetEntry(name) ?? z.Entries.FirstOrDefault(e => string.Equals(e.FullName.TrimStart('/'), name, StringComparison.OrdinalIgnoreCase));

        static byte[] Bytes(ZipArchiveEntry e) => Sniff.ReadAll(e.Open());
        static XDocument Xml(ZipArchiveEntry e) { using (var s = e.Open()) return XDocument.Load(s); }
        static IEnumerable<XElement> All(XDocument x, string local) => x.Descendants().Where(e => e.Name.LocalName == local);
        static double[] Nums(string s) => Regex.Matches(s ?? "", @"-?[\d.]+(?:[eE]-?\d+)?").Cast<Match>().Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

        // ---- XPS ----
        public static void Xps(string path, PdfDocument pdf, LoadOptions o)
        {
            FontResolver.Init();
            using (var zip = ZipFile.OpenRead(path))
            {
                var pages = new List<string>();
                var seq = zip.Entries.FirstOrDefault(e => e.FullName.EndsWith(".fdseq", StringComparison.OrdinalIgnoreCase));
                if (seq != null)
                    foreach (var dr in All(Xml(seq), "DocumentReference"))
                    {
                        string doc = Resolve(seq.FullName, (string)dr.Attribute("Source"));
                        var de = Entry(zip, doc);
                        if (de != null) pages.AddRange(All(Xml(de), "PageContent").Select(pc => Resolve(doc, (string)pc.Attribute("Source"))));
                    }
                if (pages.Count == 0)
                    pages = zip.Entries.Where(e => e.FullName.EndsWith(".fpage", StringComparison.OrdinalIgnoreCase)).Select(e => e.FullName)
                        .OrderBy(n => Regex.Replace(n, @"\d+", m => m.Value.PadLeft(8, '0'))).ToList();
                foreach (var name in pages)
                {
                    var pe = Entry(zip, name);
                    if (pe == null) { o.Warn("Page " + name + " is missing."); continue; }
                    var root = Xml(pe).Root;
                    var page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(((double?)root.Attribute("Width") ?? 816) * 0.75);
                    page.Height = XUnit.FromPoint(((double?)root.Attribute("Height") ?? 1056) * 0.75);
                    using (var g = XGraphics.FromPdfPage(page))
                    {
                        g.ScaleTransform(0.75);    // XPS units are 1/96 inch
                        foreach (var e in root.Descendants())
                        {
                            string kind = e.Name.LocalName;
                            // Only Glyphs and ImageBrush elements are drawn, each under the
                            // combined RenderTransform of itself and its ancestors. Path geometry,
                            // clipping and opacity are not rendered, and fills that are not hex
                            // colours fall back to black. Aspose.Pdf's XPS loading, by contrast,
                            // also draws a page's vector paths.
                            if (kind != "Glyphs" && kind != "ImageBrush") continue;
                            var st = g.Save();
                            foreach (var a in e.AncestorsAndSelf().Reverse())
                            {
                                var m = Nums((string)a.Attribute("RenderTransform"));
                                if (m.Length == 6) g.MultiplyTransform(new XMatrix(m[0], m[1], m[2], m[3], m[4], m[5]));
                            }
                            if (kind == "Glyphs")
                            {
                                string s = (string)e.Attribute("UnicodeString") ?? "";
                                if (s.StartsWith("{}")) s = s.Substring(2);
                                double size = (double?)e.Attribute("FontRenderingEmSize") ?? 12;
                                if (s.Trim().Length > 0 && size > 0)
                                    g.DrawString(s, PdfLayout.Font(size, false), new XSolidBrush(Color((string)e.Attribute("Fill"))),
                                        (double?)e.Attribute("OriginX") ?? 0, (double?)e.Attribute("OriginY") ?? 0, XStringFormats.BaseLineLeft);
                            }
                            else
                            {
                                var ie = Entry(zip, Resolve(name, (string)e.Attribute("ImageSource") ?? ""));
                                var img = ie == null ? null : Img.ToX(Bytes(ie));
                                var vp = Nums((string)e.Attribute("Viewport"));
                                if (img != null && vp.Length == 4) g.DrawImage(img, vp[0], vp[1], vp[2], vp[3]);
                                else o.Warn("Image " + (string)e.Attribute("ImageSource") + " could not be drawn.");
                            }
                            g.Restore(st);
                        }
                    }
                }
                if (pdf.PageCount == 0) throw new InvalidDataException("The XPS file has no pages.");
            }
        }

        static XColor Color(string s)
        {
            if (s == null || !s.StartsWith("#")) return XColors.Black;
            uint v = uint.Parse(s.Substring(1), NumberStyles.HexNumber);
            return s.Length == 7 ? XColor.FromArgb((int)(0xFF000000 | v)) : XColor.FromArgb((int)v);
        }

        // ---- EPUB ----
        public static Flow Epub(string path, LoadOptions o)
        {
            using (var zip = ZipFile.OpenRead(path))
            {
                var ce = Entry(zip, "META-INF/container.xml") ?? throw new InvalidDataException("Not an EPUB file (no META-INF/container.xml).");
                string opf = (string)All(Xml(ce), "rootfile").First().Attribute("full-path");
                var ox = Xml(Entry(zip, opf));
                var items = All(ox, "item").ToDictionary(e => (string)e.Attribute("id") ?? "", e => (string)e.Attribute("href") ?? "");
                var res = zip.Entries.Where(e => Regex.IsMatch(e.FullName, @"\.(png|jpe?g|gif|bmp|tiff?)$", RegexOptions.IgnoreCase))
                    .Select(e => new Res { Location = e.FullName, Data = Bytes(e), Type = "image/" + Path.GetExtension(e.FullName).TrimStart('.').ToLowerInvariant() }).ToList();
                var f = new Flow { Title = All(ox, "title").FirstOrDefault()?.Value };
                foreach (var id in All(ox, "itemref").Select(e => (string)e.Attribute("idref")))
                {
                    if (id == null || !items.TryGetValue(id, out var href)) continue;
                    string name = Resolve(opf, href);
                    var he = Entry(zip, name);
                    if (he == null) { o.Warn("Chapter " + name + " is missing."); continue; }
                    // Each spine document becomes plain flowing blocks, placed after a page break.
                    // Aspose.Pdf instead lays out the chapters' HTML with their CSS styling.
                    var ch = FlowReader.Html(FlowReader.Decode(Bytes(he)), res, null, o.Warn);
                    f.PageBreak();
                    f.Blocks.AddRange(ch.Blocks);
                }
                if (f.Blocks.Count == 0) f.P(f.Title ?? Path.GetFileNameWithoutExtension(path));
                return f;
            }
        }
    }
}
