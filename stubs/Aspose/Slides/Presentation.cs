// Stand-in for Aspose.Slides: a Presentation read from PPTX (Open XML SDK: each slide's text, tables and
// pictures in shape order) or PPT (the text atoms of its PowerPoint Document stream, slide by slide), saved as a
// PDF with one page of the slide's size per slide; PresentationFactory tells whether a file is encrypted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Office;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using PS = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    public partial interface IPresentationFactory
    {
        IPresentationInfo GetPresentationInfo(string file);
    }

    public partial interface IPresentationInfo
    {
        bool IsEncrypted { get; }
    }

    public enum LoadFormat { Ppt, Pptx }

    public partial class LoadOptions
    {
        protected LoadOptions() { }
        /// <summary>
        /// The load format is ignored, because the Presentation constructor chooses between PPT and
        /// PPTX from the file's bytes alone, while Aspose.Slides keeps the format in
        /// LoadOptions.LoadFormat.
        /// </summary>
        public LoadOptions(LoadFormat loadFormat) { }
    }

    public partial class PresentationFactory : IPresentationFactory
    {
        sealed class Info : IPresentationInfo { public bool IsEncrypted { get; set; } }
        public static IPresentationFactory Instance { get; } = new PresentationFactory();
        public IPresentationInfo GetPresentationInfo(string file) => new Info { IsEncrypted = Sniff.IsEncrypted(file) };
    }

    public partial class Presentation : IDisposable
    {
        readonly Flow flow = new Flow { PageW = 720, PageH = 540 };

        protected Presentation() { }

        public Presentation(string file, LoadOptions loadOptions)
        {
            byte[] b = File.ReadAllBytes(file);
            var kind = Sniff.Of(b);
            if (kind == Kind.Ole) Ppt(file);
            else if (kind == Kind.Zip && Sniff.ZipMime(b) == "pptx") Pptx(b);
            else throw new NotSupportedException("Unsupported presentation format.");
        }

        public void Save(string fname, Export.SaveFormat format)
        {
            // The format argument is ignored and PDF is always written, unlike Aspose.Slides,
            // which saves to the format given.
            using (var fs = File.Create(fname)) flow.ToPdf(fs);
        }

        public void Dispose() { }

        void Pptx(byte[] b)
        {
            using (var doc = PresentationDocument.Open(new MemoryStream(b), false))
            {
                var pp = doc.PresentationPart;
                var size = pp.Presentation.SlideSize;
                if (size?.Cx != null && size.Cy != null) { flow.PageW = size.Cx.Value / 12700.0; flow.PageH = size.Cy.Value / 12700.0; }
                foreach (var id in pp.Presentation.SlideIdList?.Elements<PS.SlideId>() ?? Enumerable.Empty<PS.SlideId>())
                {
                    var sp = (SlidePart)pp.GetPartById(id.RelationshipId);
                    flow.PageBreak();
                    int before = flow.Blocks.Count;
                    Walk(sp, sp.Slide, false);
                    if (flow.Blocks.Count == before) flow.P(" ");
                }
            }
        }

        void Walk(SlidePart sp, OpenXmlElement e, bool title)
        {
            switch (e)
            {
                case PS.Shape s:
                    var ph = s.NonVisualShapeProperties?.ApplicationNonVisualDrawingProperties?.PlaceholderShape?.Type?.Value;
                    title = ph == PS.PlaceholderValues.Title || ph == PS.PlaceholderValues.CenteredTitle;
                    break;
                case A.Table t:
                    flow.Rows(t.Elements<A.TableRow>().Select(r => r.Elements<A.TableCell>().Select(c => string.Join("\n", c.Descendants<A.Paragraph>().Select(Text))).ToList()).ToList());
                    return;
                case A.Paragraph p:
                    flow.P(Text(p), title, title ? 20 : 12);
                    return;
                case A.Blip blip:
                    if (blip.Embed?.Value != null && sp.GetPartById(blip.Embed.Value) is ImagePart ip) flow.Image(Sniff.ReadAll(ip.GetStream()));
                    return;
            }
            foreach (var c in e.ChildElements) Walk(sp, c, title);
        }

        static string Text(A.Paragraph p) => string.Concat(p.Elements().Select(e => e is A.Run r ? r.Text?.Text : e is A.Break ? "\n" : e is A.Field f ? f.Text?.Text : ""));

        // PPT: slides follow the SlidePersistAtoms of the slide list; text boxes of the n-th Slide container join slide n.
        void Ppt(string path)
        {
            byte[] d;
            using (var root = OpenMcdf.RootStorage.OpenRead(path)) d = Sniff.ReadAll(root.OpenStream("PowerPoint Document"));
            var pages = new List<List<string>>();
            List<string> cur = null;
            int slideNo = -1;
            void Walk(int start, int end, bool inList)
            {
                for (int p = start; p + 8 <= end;)
                {
                    int vi = BitConverter.ToUInt16(d, p), type = BitConverter.ToUInt16(d, p + 2), len = BitConverter.ToInt32(d, p + 4), body = p + 8, next = body + len;
                    if (len < 0 || next > end) break;
                    p = next;
                    if (type == 0x03F8 || type == 0x03F0 || type == 0x0FC9 || type == 0x0FF0 && vi >> 4 != 0) continue;   // masters, notes, handout
                    if (type == 0x0FF0) { Walk(body, next, true); continue; }
                    if (type == 0x03EE)
                    {
                        slideNo++;
                        while (pages.Count <= slideNo) pages.Add(new List<string>());
                        var keep = cur; cur = pages[slideNo];
                        Walk(body, next, false);
                        cur = keep;
                        continue;
                    }
                    if (type == 0x03F3 && inList) { pages.Add(cur = new List<string>()); continue; }
                    if (type == 0x0FA0) cur?.Add(Encoding.Unicode.GetString(d, body, len));
                    else if (type == 0x0FA8) cur?.Add(Encoding.GetEncoding(1252).GetString(d, body, len));
                    else if ((vi & 0xF) == 0xF) Walk(body, next, inList);
                }
            }
            Walk(0, d.Length, false);
            foreach (var page in pages)
            {
                flow.PageBreak();
                for (int i = 0; i < page.Count; i++) flow.P(page[i].Replace('\r', '\n').Replace('\v', '\n'), i == 0, i == 0 ? 20 : 12);
                if (page.Count == 0) flow.P(" ");
            }
        }
    }
}

namespace Aspose.Slides.Export
{
    public enum SaveFormat { Pdf }
}
