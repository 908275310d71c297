// Stand-in for Aspose.Words: Document loads DOC, DOCX, RTF, ODT, MOBI, text, HTML and MHTML into plain content
// (paragraphs, tables as rows, images) and saves it as PDF, DOCX, HTML, MHTML, or DOC (written as RTF, which
// word processors open under a .doc name); FileFormatUtil tells encryption from the file's signature.
using System;
using System.IO;
using Aspose.Office;
using Aspose.Words.Loading;

namespace Aspose.Words
{
    public partial class Document
    {
        internal Flow Flow;

        protected Document() { }
        public Document(Stream stream) : this(stream, null) { }

        public Document(string fileName, LoadOptions loadOptions)
        {
            Load(File.ReadAllBytes(fileName), loadOptions, Path.GetDirectoryName(Path.GetFullPath(fileName)), fileName);
        }

        public Document(Stream stream, LoadOptions loadOptions)
        {
            var ms = new MemoryStream();
            if (stream.CanSeek) stream.Position = 0;
            stream.CopyTo(ms);
            Load(ms.ToArray(), loadOptions, null, null);
        }

        void Load(byte[] b, LoadOptions o, string dir, string path)
        {
            o = o ?? new LoadOptions();
            Action<string> warn = msg => o.Warn(msg);
            o.Notify();
            switch (Sniff.Of(b))
            {
                case Kind.Ole:
                    if (path == null) { path = Path.GetTempFileName(); File.WriteAllBytes(path, b); try { Flow = FlowReader.Doc(path); } finally { File.Delete(path); } }
                    else Flow = FlowReader.Doc(path);
                    break;
                case Kind.Zip:
                    string mime = Sniff.ZipMime(b);
                    if (mime == "docx") Flow = FlowReader.Docx(new MemoryStream(b));
                    else if (mime.StartsWith("application/vnd.oasis.opendocument.text")) Flow = FlowReader.Odf(new MemoryStream(b));
                    else throw new NotSupportedException("Unsupported document format (zip: " + mime + ").");
                    break;
                case Kind.Rtf: Flow = FlowReader.Rtf(FlowReader.Decode(b)); break;
                case Kind.Mhtml: Flow = FlowReader.Mhtml(new MemoryStream(b), warn); break;
                case Kind.Html: Flow = FlowReader.Html(FlowReader.Decode(b), null, dir, warn); break;
                case Kind.Pdf: case Kind.Image: throw new NotSupportedException("Unsupported document format.");
                default:
                    if (b.Length > 68 && (System.Text.Encoding.ASCII.GetString(b, 60, 8) == "BOOKMOBI" || System.Text.Encoding.ASCII.GetString(b, 60, 8) == "TEXtREAd")) Flow = FlowReader.Mobi(b, warn);
                    else if (o.LoadFormat == LoadFormat.Mhtml) Flow = FlowReader.Mhtml(new MemoryStream(b), warn);
                    else if (o.LoadFormat == LoadFormat.Html) Flow = FlowReader.Html(FlowReader.Decode(b), null, dir, warn);
                    else Flow = FlowReader.Text(FlowReader.Decode(b));
                    break;
            }
            Flow.Warn = warn;
            o.Notify();
        }

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            switch (saveFormat)
            {
                case SaveFormat.Pdf: Flow.ToPdf(stream); break;
                case SaveFormat.Docx: Flow.ToDocx(stream); break;
                case SaveFormat.Doc: Flow.ToRtf(stream); break;
                case SaveFormat.Html: Flow.ToHtml(stream); break;
                case SaveFormat.Mhtml: Flow.ToMhtml(stream); break;
            }
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write)) Save(fs, saveFormat);
        }
    }

    public partial class FileFormatInfo
    {
        public bool IsEncrypted { get; internal set; }
    }

    public static partial class FileFormatUtil
    {
        public static FileFormatInfo DetectFileFormat(string fileName) => new FileFormatInfo { IsEncrypted = Sniff.IsEncrypted(fileName) };
    }

    // Called with each warning of a load (a resource that could not be had).
    public partial interface IWarningCallback
    {
        void Warning(WarningInfo info);
    }

    public enum LoadFormat { Doc, Docx, Html, Mhtml, Mobi, Odt, Rtf, Text }

    public enum SaveFormat { Doc, Docx, Html, Mhtml, Pdf }

    public partial class WarningInfo
    {
        public string Description { get; internal set; }
    }
}

namespace Aspose.Words.Loading
{
    public partial class DocumentLoadingArgs
    {
    }

    public partial class HtmlLoadOptions : LoadOptions
    {
        public HtmlLoadOptions() { }
        public string TempFolder { get; set; }                 // nothing temporary is written
        public IWarningCallback WarningCallback { get; set; }
        public int WebRequestTimeout { get; set; }             // no external resource is fetched
        internal override void Warn(string msg) => WarningCallback?.Warning(new WarningInfo { Description = msg });
    }

    // Told as a load starts and ends; throwing from Notify aborts the load.
    public partial interface IDocumentLoadingCallback
    {
        void Notify(DocumentLoadingArgs args);
    }

    public partial class LoadOptions
    {
        public LoadOptions() { }
        /// <summary>
        /// This defaults to Doc, the enum's first member, and is consulted only for HTML and MHTML
        /// when the bytes match no known signature; Aspose.Words defaults to LoadFormat.Auto.
        /// </summary>
        public LoadFormat LoadFormat { get; set; }
        public IDocumentLoadingCallback ProgressCallback { get; set; }
        internal virtual void Warn(string msg) { }
        /// <summary>
        /// This is called only at the start and end of a load, with args that carry nothing, unlike
        /// Aspose.Words, whose DocumentLoadingArgs reports an EstimatedProgress value.
        /// </summary>
        internal void Notify() => ProgressCallback?.Notify(new DocumentLoadingArgs());
    }
}
