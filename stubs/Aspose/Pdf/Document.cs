// Stand-in for Aspose.Pdf: Document opens a PDF (PDFsharp) or converts XPS and EPUB into one, takes embedded
// files, new pages and paragraphs (text fragments, tables, images) which ProcessParagraphs lays out top to
// bottom, and saves; the embedded files go into the PDF's EmbeddedFiles name tree.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Office;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public partial class Document : IDisposable
    {
        internal PdfDocument Pdf;
        internal readonly Dictionary<PdfPage, Page> Wrappers = new Dictionary<PdfPage, Page>();

        protected Document() { }

        public Document(Stream input)
        {
            var ms = new MemoryStream();
            input.CopyTo(ms);
            ms.Position = 0;
            Pdf = PdfReader.Open(ms, PdfDocumentOpenMode.Modify);
            Init();
        }

        public Document(string fileName, LoadOptions options)
        {
            Pdf = new PdfDocument();
            if (options is XpsLoadOptions) Converters.Xps(fileName, Pdf, options);
            else if (options is EpubLoadOptions) { var ms = new MemoryStream(); Converters.Epub(fileName, options).ToPdf(ms); ms.Position = 0; Pdf = PdfReader.Open(ms, PdfDocumentOpenMode.Modify); }
            else Pdf = PdfReader.Open(fileName, PdfDocumentOpenMode.Modify);
            Init();
        }

        void Init()
        {
            EmbeddedFiles = new EmbeddedFileCollection();
            Pages = new PageCollection(this);
        }

        public EmbeddedFileCollection EmbeddedFiles { get; private set; }
        public PageCollection Pages { get; private set; }

        internal Page Wrap(PdfPage p)
        {
            if (!Wrappers.TryGetValue(p, out var w)) Wrappers[p] = w = new Page(this, p);
            return w;
        }

        // Lays out the paragraphs added to each page; text that runs over goes onto new pages after it.
        public void ProcessParagraphs()
        {
            foreach (var page in Pdf.Pages.Cast<PdfPage>().Select(Wrap).Where(w => w.Pending.Count > 0).ToList())
            {
                using (var l = new PdfLayout(Pdf))
                {
                    l.Continue(page.PdfPage);
                    foreach (var p in page.Pending) p.Lay(this, l);
                }
                page.Pending.Clear();
            }
        }

        void Finish()
        {
            ProcessParagraphs();
            if (EmbeddedFiles.Count == 0) return;
            var names = new PdfArray(Pdf);
            int i = 0;
            foreach (var f in EmbeddedFiles.List.OrderBy(f => f.Name, StringComparer.Ordinal))
            {
                names.Elements.Add(new PdfString((f.Name ?? "file") + (i++ == 0 ? "" : "#" + i), PdfStringEncoding.Unicode));
                names.Elements.Add(f.Spec(Pdf).Reference);
            }
            var tree = new PdfDictionary(Pdf);
            tree.Elements["/Names"] = names;
            var cat = Pdf.Internals.Catalog;
            var nd = cat.Elements.GetDictionary("/Names");
            if (nd == null) { nd = new PdfDictionary(Pdf); cat.Elements["/Names"] = nd; }
            nd.Elements["/EmbeddedFiles"] = tree;
        }

        public void Save(string fileName) { Finish(); Pdf.Save(fileName); }
        /// <summary>
        /// The format argument is ignored and PDF is always written, unlike Aspose.Pdf, whose
        /// SaveFormat offers many target formats and converts to the one given.
        /// </summary>
        public void Save(Stream stream, SaveFormat format) { Finish(); Pdf.Save(stream, false); }
        public void Dispose() { Pdf?.Dispose(); }
    }

    public partial class EmbeddedFileCollection
    {
        internal readonly List<FileSpecification> List = new List<FileSpecification>();
        public void Add(FileSpecification file) => List.Add(file);
        public int Count => List.Count;
        public FileSpecification this[int index] => List[index - 1];    // 1-based
    }

    public partial class FileSpecification
    {
        internal byte[] Data;
        PdfDictionary spec;

        protected FileSpecification() { }

        public FileSpecification(Stream stream, string name)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            Data = ms.ToArray();
            Name = name;
        }

        public string Name { get; set; }

        // The /Filespec dictionary with its /EmbeddedFile stream, made once per document.
        internal PdfDictionary Spec(PdfDocument pdf)
        {
            if (spec != null) return spec;
            var ef = new PdfDictionary(pdf);
            ef.Elements.SetName("/Type", "/EmbeddedFile");
            var prm = new PdfDictionary(pdf);
            prm.Elements.SetInteger("/Size", Data.Length);
            ef.Elements["/Params"] = prm;
            ef.CreateStream(Data);
            pdf.Internals.AddObject(ef);
            spec = new PdfDictionary(pdf);
            spec.Elements.SetName("/Type", "/Filespec");
            spec.Elements["/F"] = new PdfString(Name ?? "file");
            spec.Elements["/UF"] = new PdfString(Name ?? "file", PdfStringEncoding.Unicode);
            var efd = new PdfDictionary(pdf);
            efd.Elements["/F"] = ef.Reference;
            efd.Elements["/UF"] = ef.Reference;
            spec.Elements["/EF"] = efd;
            pdf.Internals.AddObject(spec);
            return spec;
        }
    }

    public partial class Page
    {
        internal readonly Document Doc;
        internal readonly PdfPage PdfPage;
        internal readonly List<(string Text, Rectangle Rect)> Placed = new List<(string, Rectangle)>();
        internal List<BaseParagraph> Pending => Paragraphs.List;

        internal Page(Document doc, PdfPage p)
        {
            Doc = doc; PdfPage = p;
            Paragraphs = new Paragraphs();
            Annotations = new Annotations.AnnotationCollection(this);
        }

        // Finds the laid-out text fragments of this page that hold the absorber's phrase.
        public void Accept(Text.TextFragmentAbsorber visitor)
        {
            foreach (var (text, r) in Placed)
                if (text.Contains(visitor.Phrase))
                    visitor.TextFragments.List.Add(new Text.TextFragment(visitor.Phrase) { Rect = new Rectangle { LLX = r.LLX, LLY = r.LLY, URX = r.URX, URY = r.URY }, Page = this });
        }

        public Annotations.AnnotationCollection Annotations { get; }
        public Paragraphs Paragraphs { get; }
    }

    public partial class PageCollection
    {
        readonly Document doc;
        internal PageCollection(Document d) { doc = d; }

        public Page Add()
        {
            var p = doc.Pdf.AddPage();
            p.Width = XUnit.FromPoint(595); p.Height = XUnit.FromPoint(842);
            return doc.Wrap(p);
        }

        public int Count => doc.Pdf.PageCount;
        // Finds the phrase on every page in page order.
        public void Accept(Text.TextFragmentAbsorber visitor) { for (int i = 1; i <= Count; i++) this[i].Accept(visitor); }
        public int IndexOf(Page page) { for (int i = 0; i < Count; i++) if (doc.Pdf.Pages[i] == page.PdfPage) return i + 1; return 0; }
        public Page this[int index] => doc.Wrap(doc.Pdf.Pages[index - 1]);   // 1-based
    }

    public partial class Paragraphs
    {
        internal readonly List<BaseParagraph> List = new List<BaseParagraph>();
        public void Add(BaseParagraph paragraph) => List.Add(paragraph);
    }

    public abstract partial class BaseParagraph
    {
        public HorizontalAlignment HorizontalAlignment { get; set; }
        internal abstract LItem Item(Document d);

        internal virtual void Lay(Document d, PdfLayout l)
        {
            var it = Item(d);
            if (it != null) l.Draw(it, l.M, l.Width, true);
            l.Gap(4);
        }
    }

    /// <summary>
    /// Only All is named here, while Aspose.Pdf's BorderSide also names None, Left, Top, Right and
    /// Bottom.
    /// </summary>
    [Flags] public enum BorderSide { All = 15 }
    /// <summary>
    /// Only None and Center exist here, while Aspose.Pdf also has Left, Right and Justify.
    /// </summary>
    public enum HorizontalAlignment { None, Center }
    public enum ReturnAction { Continue }
    public enum SaveFormat { Pdf }

    public partial class BorderInfo
    {
        internal Color Color;
        protected BorderInfo() { }
        /// <summary>
        /// The borderSide argument is ignored and only the colour is kept, so the side given makes
        /// no difference here, unlike Aspose.Pdf, where it chooses which edges are drawn.
        /// </summary>
        public BorderInfo(BorderSide borderSide, Color color) { Color = color; }
    }

    public sealed partial class Color
    {
        internal XColor X;
        /// <summary>
        /// Only Blue and Gray are defined, unlike Aspose.Pdf's Color, which offers many named
        /// colours and ways to build one from components.
        /// </summary>
        public static Color Blue { get; } = new Color { X = XColors.Blue };
        public static Color Gray { get; } = new Color { X = XColors.Gray };
    }

    public partial class MarginInfo
    {
        internal double Left, Bottom, Right, Top;
        protected MarginInfo() { }
        public MarginInfo(double left, double bottom, double right, double top) { Left = left; Bottom = bottom; Right = right; Top = top; }
    }

    public partial class Rectangle
    {
        public double LLX { get; set; }
        public double LLY { get; set; }
        public double URX { get; set; }
        public double URY { get; set; }
    }

    public partial class Image : BaseParagraph
    {
        public Image() { }
        public string File { get; set; }
        public double FixHeight { get; set; }
        public double FixWidth { get; set; }

        // A file that is missing or does not decode leaves its place empty.
        internal override LItem Item(Document d)
        {
            var x = System.IO.File.Exists(File) ? Img.ToX(System.IO.File.ReadAllBytes(File)) : null;
            if (x == null) return null;
            double w = FixWidth > 0 ? FixWidth : FixHeight > 0 ? x.PointWidth * FixHeight / x.PointHeight : x.PointWidth;
            double h = FixHeight > 0 ? FixHeight : x.PointHeight * w / x.PointWidth;
            return new LItem { Img = x, W = w, H = h, Center = HorizontalAlignment == HorizontalAlignment.Center };
        }
    }

    public partial class Cell
    {
        public Paragraphs Paragraphs { get; } = new Paragraphs();
    }

    public partial class Cells
    {
        internal readonly List<Cell> List = new List<Cell>();
        public Cell Add() { var c = new Cell(); List.Add(c); return c; }
        public Cell Add(string text) { var c = Add(); c.Paragraphs.Add(new Text.TextFragment(text)); return c; }
    }

    public partial class Row
    {
        public Cells Cells { get; } = new Cells();
    }

    public partial class Rows
    {
        internal readonly List<Row> List = new List<Row>();
        public Row Add() { var r = new Row(); List.Add(r); return r; }
    }

    public partial class Table : BaseParagraph
    {
        public Table() { }
        public string ColumnWidths { get; set; }
        public BorderInfo DefaultCellBorder { get; set; }
        public MarginInfo Margin { get; set; }
        public Rows Rows { get; } = new Rows();

        internal override LItem Item(Document d) => null;

        internal override void Lay(Document d, PdfLayout l)
        {
            var m = Margin ?? new MarginInfo(0, 0, 0, 0);
            double avail = l.Width - m.Left - m.Right;
            var widths = (ColumnWidths ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => double.TryParse(t, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : 0).Where(v => v > 0).ToArray();
            if (widths.Length == 0) { int n = Math.Max(1, Rows.List.Max(r => (int?)r.Cells.List.Count) ?? 1); widths = Enumerable.Repeat(avail / n, n).ToArray(); }
            l.Gap(m.Top);
            var rows = Rows.List.Select(r => (IList<List<LItem>>)r.Cells.List.Select(c => c.Paragraphs.List.Select(p => p.Item(d)).Where(i => i != null).ToList()).ToList()).ToList();
            l.Table(rows, widths, DefaultCellBorder?.Color?.X, l.M + m.Left);
            l.Gap(m.Bottom + 4);
        }
    }

    // Called with each warning of a load (a resource of an EPUB or XPS that could not be had).
    public partial interface IWarningCallback
    {
        ReturnAction Warning(WarningInfo warning);
    }

    public partial class WarningInfo
    {
        public string WarningMessage { get; internal set; }
    }

    public abstract partial class LoadOptions
    {
        public IWarningCallback WarningHandler { get; set; }
        internal void Warn(string msg) => WarningHandler?.Warning(new WarningInfo { WarningMessage = msg });
    }

    public partial class EpubLoadOptions : LoadOptions { public EpubLoadOptions() { } }
    public partial class XpsLoadOptions : LoadOptions { public XpsLoadOptions() { } }
}

namespace Aspose.Pdf.Text
{
    [Flags] public enum FontStyles { Regular = 0, Bold = 1 }

    public partial class TextFragment : BaseParagraph
    {
        readonly string text;
        internal Rectangle Rect;

        protected TextFragment() { }
        public TextFragment(string text) { this.text = text ?? ""; }

        public Rectangle Rectangle => Rect ?? new Rectangle();
        public Page Page { get; internal set; }
        public TextFragmentState TextState { get; } = new TextFragmentState();

        // Where it lands is noted on its page, in PDF units from the bottom left, for TextFragmentAbsorber.
        internal override LItem Item(Document d) => new LItem
        {
            Text = text,
            Size = TextState.FontSize > 0 ? TextState.FontSize : 10,
            Bold = (TextState.FontStyle & FontStyles.Bold) != 0,
            Color = TextState.ForegroundColor?.X ?? XColors.Black,
            Center = TextState.HorizontalAlignment == HorizontalAlignment.Center || HorizontalAlignment == HorizontalAlignment.Center,
            Placed = (pg, r) =>
            {
                double ph = pg.Height.Point;
                Rect = new Rectangle { LLX = r.Left, LLY = ph - r.Bottom, URX = r.Right, URY = ph - r.Top };
                d.Wrap(pg).Placed.Add((text, Rect));
            }
        };
    }

    public partial class TextFragmentAbsorber
    {
        internal readonly string Phrase;
        protected TextFragmentAbsorber() { }
        public TextFragmentAbsorber(string phrase) { Phrase = phrase ?? ""; }
        public TextFragmentCollection TextFragments { get; } = new TextFragmentCollection();
    }

    public partial class TextFragmentCollection : IEnumerable<TextFragment>
    {
        internal readonly List<TextFragment> List = new List<TextFragment>();
        public int Count => List.Count;
        public IEnumerator<TextFragment> GetEnumerator() => List.GetEnumerator();
        public TextFragment this[int index] => List[index - 1];   // 1-based
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class TextFragmentState
    {
        public float FontSize { get; set; }
        public FontStyles FontStyle { get; set; }
        public Color ForegroundColor { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
    }
}

namespace Aspose.Pdf.Annotations
{
    public abstract partial class Annotation
    {
        public Border Border { get; set; }
        public double Opacity { get; set; } = 1;
        internal abstract void AddTo(Page page);
    }

    public partial class AnnotationCollection
    {
        readonly Page page;
        internal AnnotationCollection(Page p) { page = p; }
        public void Add(Annotation annotation) => annotation.AddTo(page);
    }

    public partial class Border
    {
        protected Border() { }
        public Border(Annotation parent) { }
        public int Width { get; set; } = 1;
    }

    // A /FileAttachment annotation over the rectangle, pointing at the embedded file's /Filespec.
    public partial class FileAttachmentAnnotation : Annotation
    {
        readonly Rectangle rect;
        readonly FileSpecification file;

        protected FileAttachmentAnnotation() { }
        public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification file) { this.rect = rect; this.file = file; }

        sealed class Raw : PdfSharp.Pdf.Annotations.PdfAnnotation { public Raw(PdfDocument d) : base(d) { } }

        internal override void AddTo(Page page)
        {
            var pdf = page.Doc.Pdf;
            var a = new Raw(pdf);
            a.Elements.SetName("/Subtype", "/FileAttachment");
            a.Elements["/Rect"] = new PdfArray(pdf, new PdfReal(rect.LLX), new PdfReal(rect.LLY), new PdfReal(rect.URX), new PdfReal(rect.URY));
            a.Elements["/FS"] = file.Spec(pdf).Reference;
            a.Elements["/Contents"] = new PdfString(file.Name ?? "", PdfStringEncoding.Unicode);
            a.Elements.SetName("/Name", "/Paperclip");
            a.Elements["/CA"] = new PdfReal(Opacity);
            a.Elements["/Border"] = new PdfArray(pdf, new PdfInteger(0), new PdfInteger(0), new PdfInteger(Border?.Width ?? 1));
            page.PdfPage.Annotations.Add(a);
        }
    }
}
