// Stand-in for Aspose.Imaging: Image.Load reads a raster image (decoded by PDFsharp or System.Drawing), an SVG
// (its text elements) or an ODG drawing (its pages' text and pictures, as OdgImage); Save with PdfOptions writes
// a PDF: a raster image on a page of its own size, a drawing as plain flowing content.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Office;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Aspose.Imaging
{
    public partial class Image : IDisposable
    {
        internal XImage Raster;
        internal Flow Flow;

        public static Image Load(string filePath)
        {
            byte[] b = File.ReadAllBytes(filePath);
            var kind = Sniff.Of(b);
            if (kind == Kind.Zip && Sniff.ZipMime(b).StartsWith("application/vnd.oasis.opendocument.graphics"))
                return new FileFormats.OpenDocument.OdgImage { Flow = FlowReader.Odf(new MemoryStream(b)) };
            if (kind == Kind.Html || kind == Kind.Text)
            {
                var x = XDocument.Load(System.Xml.XmlReader.Create(new StringReader(FlowReader.Decode(b)), new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore }));
                if (x.Root?.Name.LocalName != "svg") throw new NotSupportedException("Unsupported image format.");
                var f = new Flow();
                foreach (var t in x.Descendants().Where(e => e.Name.LocalName == "text")) f.P(t.Value);
                return new Image { Flow = f };
            }
            return new Image { Raster = Img.ToX(b) ?? throw new NotSupportedException("The image could not be decoded.") };
        }

        public void Save(string filePath, ImageOptionsBase options)
        {
            using (var fs = File.Create(filePath))
            {
                if (Flow != null) { Flow.ToPdf(fs); return; }
                FontResolver.Init();
                var pdf = new PdfDocument();
                var page = pdf.AddPage();
                page.Width = XUnit.FromPoint(Raster.PointWidth);
                page.Height = XUnit.FromPoint(Raster.PointHeight);
                using (var g = XGraphics.FromPdfPage(page)) g.DrawImage(Raster, 0, 0, Raster.PointWidth, Raster.PointHeight);
                pdf.Save(fs, false);
            }
        }

        public void Dispose() { }
    }

    public abstract partial class ImageOptionsBase { }
}

namespace Aspose.Imaging.ImageOptions
{
    public partial class PdfOptions : ImageOptionsBase
    {
        public PdfOptions() { }
    }
}

namespace Aspose.Imaging.FileFormats.OpenDocument
{
    public partial class OdgImage : Image { }
}
