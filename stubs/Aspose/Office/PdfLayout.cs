// Stand-in helper for the Aspose office libraries (Words, Cells, Pdf, Slides, Imaging): fonts and a plain
// top-to-bottom page layout over PDFsharp (text wrapped in lines, tables as bordered rows, images scaled to fit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Aspose.Office
{
    // Every family maps to DejaVu Sans (Debian fonts-dejavu-core), or Arial under Windows.
    internal sealed class FontResolver : IFontResolver
    {
        static readonly string[] Dejavu = { "DejaVuSans.ttf", "DejaVuSans-Bold.ttf", "DejaVuSans-Oblique.ttf", "DejaVuSans-BoldOblique.ttf" };
        static readonly string[] Arial = { "arial.ttf", "arialbd.ttf", "ariali.ttf", "arialbi.ttf" };
        static readonly object Gate = new object();
        static bool done;

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo("F" + ((bold ? 1 : 0) + (italic ? 2 : 0)));

        public byte[] GetFont(string faceName)
        {
            int i = faceName[1] - '0';
            string win = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            foreach (var p in new[] { "/usr/share/fonts/truetype/dejavu/" + Dejavu[i], "/usr/share/fonts/truetype/dejavu/" + Dejavu[0],
                                      string.IsNullOrEmpty(win) ? "" : Path.Combine(win, Arial[i]) })
                if (p != "" && File.Exists(p)) return File.ReadAllBytes(p);
            throw new FileNotFoundException("No font found for PDF output (install fonts-dejavu-core).");
        }

        internal static void Init()
        {
            lock (Gate)
            {
                if (done) return;
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new FontResolver();
                done = true;
            }
        }
    }

    // One thing to lay out: a text or an image.
    internal sealed class LItem
    {
        public string Text = "";
        public double Size = 10;
        public bool Bold, Center;
        public XColor Color = XColors.Black;
        public XImage Img;
        public double W, H;
        public Action<PdfPage, XRect> Placed;   // told the box the text took on each page it landed on
    }

    internal sealed class PdfLayout : IDisposable
    {
        public readonly PdfDocument Doc;
        public PdfPage Page;
        XGraphics g;
        int idx = -1;
        public double Y, M, PW, PH;

        public PdfLayout(PdfDocument doc, double pw = 595, double ph = 842, double margin = 40)
        {
            FontResolver.Init();
            Doc = doc; PW = pw; PH = ph; M = margin;
        }

        public double Width => PW - 2 * M;

        // New pages go right after the current one, so a layout can start in the middle of a document.
        public void NewPage()
        {
            g?.Dispose();
            Page = Doc.InsertPage(++idx);
            Page.Width = XUnit.FromPoint(PW);
            Page.Height = XUnit.FromPoint(PH);
            g = XGraphics.FromPdfPage(Page);
            Y = M;
        }

        // Draws on an existing page, below what is there (from the top margin).
        public void Continue(PdfPage p)
        {
            g?.Dispose();
            Page = p; PW = p.Width.Point; PH = p.Height.Point;
            idx = 0;
            while (Doc.Pages[idx] != p) idx++;
            g = XGraphics.FromPdfPage(p, XGraphicsPdfPageOptions.Append);
            Y = M;
        }

        public static XFont Font(double size, bool bold) =>
            new XFont("Sans", size, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.Unicode));

        void Room(double h)
        {
            if (g == null || (Y + h > PH - M && Y > M + 0.5)) NewPage();
        }

        double Measure(string s, XFont f) => g.MeasureString(s, f).Width;

        public List<string> Wrap(string text, XFont f, double w)
        {
            if (g == null) NewPage();
            var lines = new List<string>();
            foreach (var para in (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                string cur = "";
                foreach (var word in para.Replace('\t', ' ').Split(' '))
                {
                    string t = cur.Length == 0 ? word : cur + " " + word;
                    if (cur.Length > 0 && Measure(t, f) > w) { lines.Add(cur); t = word; }
                    while (t.Length > 1 && Measure(t, f) > w)
                    {
                        int n = Math.Max(1, Math.Min(t.Length - 1, (int)(t.Length * w / Measure(t, f))));
                        while (n > 1 && Measure(t.Substring(0, n), f) > w) n--;
                        lines.Add(t.Substring(0, n));
                        t = t.Substring(n);
                    }
                    cur = t;
                }
                lines.Add(cur);
            }
            return lines;
        }

        public double Height(LItem it, double w) => it.Img != null ? Math.Min(it.H, it.H * w / it.W) : Wrap(it.Text, Font(it.Size, it.Bold), w).Count * it.Size * 1.25;

        // Draws an item at x within width w from Y down; with flow, lines and images move on to new pages.
        public void Draw(LItem it, double x, double w, bool flow)
        {
            if (g == null) NewPage();
            if (it.Img != null)
            {
                double iw = Math.Min(it.W, w), ih = it.H * iw / it.W;
                if (flow && ih > PH - 2 * M) { ih = PH - 2 * M; iw = it.W * ih / it.H; }
                if (flow) Room(ih);
                g.DrawImage(it.Img, x + (it.Center ? (w - iw) / 2 : 0), Y, iw, ih);
                Y += ih;
                return;
            }
            var f = Font(it.Size, it.Bold);
            double lh = it.Size * 1.25;
            XRect box = XRect.Empty;
            var brush = new XSolidBrush(it.Color);
            foreach (var line in Wrap(it.Text, f, w))
            {
                var page = Page;
                if (flow) Room(lh);
                if (page != Page && !box.IsEmpty) { it.Placed?.Invoke(page, box); box = XRect.Empty; }
                double lw = Measure(line, f), lx = x + (it.Center ? (w - lw) / 2 : 0);
                g.DrawString(line, f, brush, new XRect(lx, Y, lw, lh), XStringFormats.TopLeft);
                var r = new XRect(lx, Y, lw, lh);
                box = box.IsEmpty ? r : XRect.Union(box, r);
                Y += lh;
            }
            if (!box.IsEmpty) it.Placed?.Invoke(Page, box);
        }

        // Rows of cells, each cell a list of items; a row that does not fit goes to the next page.
        public void Table(IList<IList<List<LItem>>> rows, double[] widths, XColor? border, double x0)
        {
            if (g == null) NewPage();
            const double pad = 2;
            double W(int c) => widths[Math.Min(c, widths.Length - 1)];
            foreach (var row in rows)
            {
                double h = 0;
                for (int c = 0; c < row.Count; c++) h = Math.Max(h, row[c].Sum(it => Height(it, W(c) - 2 * pad)) + 2 * pad);
                if (h > PH - 2 * M)
                {
                    // A row taller than a page is laid out as plain flow, cell after cell.
                    foreach (var cell in row) foreach (var it in cell) Draw(it, x0, Width, true);
                    continue;
                }
                Room(h);
                double x = x0, top = Y;
                for (int c = 0; c < row.Count; c++)
                {
                    Y = top + pad;
                    foreach (var it in row[c]) Draw(it, x + pad, W(c) - 2 * pad, false);
                    if (border != null) g.DrawRectangle(new XPen(border.Value, 0.5), x, top, W(c), h);
                    x += W(c);
                }
                Y = top + h;
            }
        }

        public void Gap(double h) => Y += h;

        public void Dispose() { g?.Dispose(); g = null; }

        // Widths in proportion to each column's longest text, spread over the given width.
        public static double[] Widths(IEnumerable<IList<string>> rows, double total)
        {
            var max = new List<double>();
            foreach (var r in rows)
                for (int c = 0; c < r.Count; c++)
                {
                    if (max.Count <= c) max.Add(3);
                    int len = (r[c] ?? "").Split('\n').Max(l => l.Length);
                    max[c] = Math.Max(max[c], Math.Min(len, 40) + 2);
                }
            if (max.Count == 0) max.Add(1);
            double sum = max.Sum();
            return max.Select(m => total * m / sum).ToArray();
        }
    }
}
