// Stand-in for Aspose.Cells: a Workbook of sheets of string cells, put by [row, column] or by name ("AY12");
// loaded from CSV, XLSX (ClosedXML), XLS (ExcelDataReader), ODS (its content.xml) or HTML tables, and saved as
// CSV (plain text), XLSX (ClosedXML), JSON (System.Text.Json: one object per row, keyed by the first row) or PDF
// (each sheet as a table fitted to the page width).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using Aspose.Office;

namespace Aspose.Cells
{
    public partial class Cell
    {
        readonly Cells owner;
        internal readonly int Row, Column;
        internal string Value;

        internal Cell(Cells owner, int row, int column) { this.owner = owner; Row = row; Column = column; }

        public void PutValue(string stringValue)
        {
            Value = stringValue;
            if (stringValue != null) owner.Used(Row, Column);
        }

        public string StringValue => Value ?? "";
        /// <summary>
        /// Every value is stored as a string, so only IsString or IsNull come out here.
        /// Aspose.Cells also reports numeric, boolean, date-time and error cells.
        /// </summary>
        public CellValueType Type => Value == null ? CellValueType.IsNull : CellValueType.IsString;
    }

    public enum CellValueType { IsString, IsNull }

    public partial class Cells : IEnumerable
    {
        readonly SortedDictionary<long, Cell> map = new SortedDictionary<long, Cell>();
        int maxRow = -1;
        internal int MaxColumn = -1;

        internal void Used(int row, int col) { maxRow = Math.Max(maxRow, row); MaxColumn = Math.Max(MaxColumn, col); }

        // Cells in row order, each row from left to right.
        public IEnumerator GetEnumerator() => map.Values.ToList().GetEnumerator();

        // The last row that holds a value, or -1 when none does.
        public int MaxDataRow => maxRow;

        public Cell this[string cellName]
        {
            get
            {
                int i = 0, col = 0;
                string n = cellName.Trim().ToUpperInvariant();
                while (i < n.Length && n[i] >= 'A' && n[i] <= 'Z') col = col * 26 + (n[i++] - 'A' + 1);
                if (i == 0 || i == n.Length || !int.TryParse(n.Substring(i), out int row) || row < 1) throw new ArgumentException("Invalid cell name: " + cellName);
                return this[row - 1, col - 1];
            }
        }

        public Cell this[int row, int column]
        {
            get
            {
                if (row < 0 || column < 0) throw new ArgumentOutOfRangeException(nameof(row));
                long key = (long)row << 20 | (uint)column;
                if (!map.TryGetValue(key, out var c)) map[key] = c = new Cell(this, row, column);
                return c;
            }
        }

        internal string Get(int row, int col) => map.TryGetValue((long)row << 20 | (uint)col, out var c) ? c.Value : null;

        internal List<List<string>> Rows() =>
            Enumerable.Range(0, maxRow + 1).Select(r => Enumerable.Range(0, MaxColumn + 1).Select(c => Get(r, c) ?? "").ToList()).ToList();
    }

    public partial class FileFormatInfo
    {
        public bool IsEncrypted { get; internal set; }
    }

    public static partial class FileFormatUtil
    {
        public static FileFormatInfo DetectFileFormat(string fileName) => new FileFormatInfo { IsEncrypted = Sniff.IsEncrypted(fileName) };
    }

    public enum LoadFormat { CSV, Csv, Excel97To2003, Html, Ods, Xlsx }

    public partial class LoadOptions
    {
        internal LoadFormat Format;
        protected LoadOptions() { }
        public LoadOptions(LoadFormat loadFormat) { Format = loadFormat; }
    }

    public partial class TxtLoadOptions : LoadOptions
    {
        protected TxtLoadOptions() { }
        public TxtLoadOptions(LoadFormat loadFormat) : base(loadFormat) { }
        public bool IsMultiEncoded { get; set; }     // the text's encoding is told from its BOM, else UTF-8, else Windows-1252
    }

    public enum SaveFormat { CSV, CommaSeparated, Csv, Json, Xlsx }

    public abstract partial class SaveOptions { }

    public partial class PdfSaveOptions : SaveOptions
    {
        public PdfSaveOptions() { }
        /// <summary>
        /// WritePdf never reads this, so the PDF comes out the same whether it is true or false. In
        /// Aspose.Cells, false lets a wide sheet's columns run onto further pages.
        /// </summary>
        public bool AllColumnsInOnePagePerSheet { get; set; }
    }

    public partial class TxtSaveOptions : SaveOptions
    {
        protected TxtSaveOptions() { }
        /// <summary>
        /// The save format is ignored, so only Encoding and Separator shape the text written.
        /// Aspose.Cells keeps the format given to this constructor.
        /// </summary>
        public TxtSaveOptions(SaveFormat saveFormat) { }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public char Separator { get; set; } = ',';
    }

    public enum VisibilityType { Visible }

    public partial class WorkbookSettings
    {
        public bool CheckExcelRestriction { get; set; } = true;
    }

    public partial class Worksheet
    {
        internal string Name;
        internal Worksheet(string name) { Name = name; }
        public void AutoFitColumns() { }     // PDF columns are sized from their content anyway
        /// <summary>
        /// This does nothing in this stub, unlike Aspose.Cells, which sets each row's height from
        /// its content.
        /// </summary>
        public void AutoFitRows() { }
        public Cells Cells { get; } = new Cells();
        public bool IsGridlinesVisible { get; set; }
        public VisibilityType VisibilityType { get; set; }
    }

    public partial class WorksheetCollection
    {
        internal readonly List<Worksheet> List = new List<Worksheet>();
        public int Count => List.Count;
        public Worksheet this[int index] => List[index];
        internal Worksheet Add(string name) { var w = new Worksheet(name ?? "Sheet" + (List.Count + 1)); List.Add(w); return w; }
    }

    public partial class Workbook : IDisposable
    {
        public Workbook() { Worksheets.Add("Sheet1"); }

        /// <summary>
        /// Here the file's bytes choose the reader, and the load format matters only when plain
        /// text is to be read as HTML. Aspose.Cells loads the file as the format it is given.
        /// </summary>
        public Workbook(string file, LoadOptions loadOptions)
        {
            byte[] b = File.ReadAllBytes(file);
            var kind = Sniff.Of(b);
            if (kind == Kind.Ole) LoadXls(b);
            else if (kind == Kind.Zip)
            {
                string mime = Sniff.ZipMime(b);
                if (mime == "xlsx") LoadXlsx(b);
                else if (mime.StartsWith("application/vnd.oasis.opendocument.spreadsheet")) LoadOds(b);
                else throw new NotSupportedException("Unsupported workbook format (zip: " + mime + ").");
            }
            else if (kind == Kind.Html || kind == Kind.Text && loadOptions?.Format == LoadFormat.Html) LoadHtml(FlowReader.Decode(b));
            else if (kind == Kind.Text || kind == Kind.Rtf) LoadCsv(FlowReader.Decode(b), ',');
            else throw new NotSupportedException("Unsupported workbook format.");
            if (Worksheets.Count == 0) Worksheets.Add("Sheet1");
        }

        public WorkbookSettings Settings { get; } = new WorkbookSettings();
        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();
        /// <summary>
        /// This releases nothing in this stub, while Aspose.Cells frees the workbook's resources
        /// here.
        /// </summary>
        public void Dispose() { }

        // ---- loading ----
        void LoadCsv(string text, char sep)
        {
            var cells = Worksheets.Add(null).Cells;
            int row = 0, col = 0, i = 0;
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            void Put() { if (sb.Length > 0) cells[row, col].PutValue(sb.ToString()); sb.Clear(); any = true; }
            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { sb.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else sb.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == sep) { Put(); col++; }
                else if (c == '\n' || c == '\r') { if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++; Put(); row++; col = 0; any = false; }
                else { sb.Append(c); any = true; }
            }
            if (any || sb.Length > 0) Put();
        }

        void LoadXlsx(byte[] b)
        {
            using (var wb = new ClosedXML.Excel.XLWorkbook(new MemoryStream(b)))
                foreach (var ws in wb.Worksheets)
                {
                    var cells = Worksheets.Add(ws.Name).Cells;
                    foreach (var c in ws.CellsUsed()) cells[c.Address.RowNumber - 1, c.Address.ColumnNumber - 1].PutValue(c.GetFormattedString());
                }
        }

        void LoadXls(byte[] b)
        {
            using (var r = ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(new MemoryStream(b)))
                do
                {
                    var cells = Worksheets.Add(r.Name).Cells;
                    for (int row = 0; r.Read(); row++)
                        for (int c = 0; c < r.FieldCount; c++)
                        {
                            var v = r.GetValue(c);
                            if (v != null) cells[row, c].PutValue(System.Convert.ToString(v, CultureInfo.CurrentCulture));
                        }
                } while (r.NextResult());
        }

        void LoadOds(byte[] b)
        {
            XNamespace t = "urn:oasis:names:tc:opendocument:xmlns:table:1.0", tx = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
            XDocument x;
            using (var z = new ZipArchive(new MemoryStream(b), ZipArchiveMode.Read)) using (var s = z.GetEntry("content.xml").Open()) x = XDocument.Load(s);
            foreach (var table in x.Descendants(t + "table"))
            {
                var cells = Worksheets.Add((string)table.Attribute(t + "name")).Cells;
                int row = 0;
                foreach (var tr in table.Descendants(t + "table-row"))
                {
                    int rowRep = Math.Min((int?)tr.Attribute(t + "number-rows-repeated") ?? 1, 1000), col = 0;
                    var vals = new List<(int, string)>();
                    foreach (var tc in tr.Elements().Where(e => e.Name == t + "table-cell" || e.Name == t + "covered-table-cell"))
                    {
                        int rep = (int?)tc.Attribute(t + "number-columns-repeated") ?? 1;
                        string v = string.Join("\n", tc.Elements(tx + "p").Select(p => string.Concat(p.DescendantNodes().OfType<XText>().Select(n => n.Value))));
                        if (v.Length > 0) for (int k = 0; k < Math.Min(rep, 1000); k++) vals.Add((col + k, v));
                        col += rep;
                    }
                    if (vals.Count == 0) { row += (int?)tr.Attribute(t + "number-rows-repeated") ?? 1; continue; }
                    for (int k = 0; k < rowRep; k++, row++) foreach (var (c, v) in vals) cells[row, c].PutValue(v);
                }
            }
        }

        void LoadHtml(string html)
        {
            var f = FlowReader.Html(html, null, null, null);
            var cells = Worksheets.Add(null).Cells;
            int row = 0;
            foreach (var bl in f.Blocks)
            {
                if (bl.Rows != null) foreach (var r in bl.Rows) { for (int c = 0; c < r.Count; c++) if (r[c].Length > 0) cells[row, c].PutValue(r[c]); row++; }
                else if (bl.Text != null) cells[row++, 0].PutValue(bl.Text);
            }
        }

        // ---- saving ----
        public void Save(string fileName)
        {
            // Any extension other than .pdf, .csv or .json is written as XLSX, whereas
            // Aspose.Cells picks the format that matches the extension.
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            if (ext == ".pdf") { using (var fs = File.Create(fileName)) Save(fs, new PdfSaveOptions()); }
            else Save(fileName, ext == ".csv" ? SaveFormat.Csv : ext == ".json" ? SaveFormat.Json : SaveFormat.Xlsx);
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var fs = File.Create(fileName))
            {
                if (saveFormat == SaveFormat.Xlsx) WriteXlsx(fs);
                else if (saveFormat == SaveFormat.Json) WriteJson(fs);
                else WriteCsv(fs, new TxtSaveOptions(saveFormat));
            }
        }

        public void Save(string fileName, SaveOptions saveOptions)
        {
            using (var fs = File.Create(fileName)) Save(fs, saveOptions);
        }

        public void Save(Stream stream, SaveOptions saveOptions)
        {
            if (saveOptions is TxtSaveOptions t) WriteCsv(stream, t);
            else if (saveOptions is PdfSaveOptions p) WritePdf(stream, p);
            else WriteXlsx(stream);
        }

        void WriteCsv(Stream s, TxtSaveOptions o)
        {
            var enc = o.Encoding ?? Encoding.UTF8;
            var pre = enc.GetPreamble();
            s.Write(pre, 0, pre.Length);
            string sep = o.Separator.ToString();
            var sb = new StringBuilder();
            foreach (var r in Worksheets[0].Cells.Rows())
                sb.Append(string.Join(sep, r.Select(v => v.IndexOfAny(new[] { o.Separator, '"', '\r', '\n' }) >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v))).Append("\r\n");
            var bytes = enc.GetBytes(sb.ToString());
            s.Write(bytes, 0, bytes.Length);
        }

        void WriteXlsx(Stream s)
        {
            using (var wb = new ClosedXML.Excel.XLWorkbook())
            {
                foreach (var sh in Worksheets.List)
                {
                    var ws = wb.Worksheets.Add(sh.Name);
                    foreach (Cell c in sh.Cells) if (c.Value != null) ws.Cell(c.Row + 1, c.Column + 1).SetValue(c.Value);
                }
                var ms = new MemoryStream();
                wb.SaveAs(ms);
                ms.Position = 0;
                ms.CopyTo(s);
            }
        }

        // An array with one object per row after the first; the first row gives the keys.
        void WriteJson(Stream s)
        {
            var rows = Worksheets[0].Cells.Rows();
            var keys = new List<string>();
            foreach (var h in rows.Count > 0 ? rows[0] : new List<string>())
            {
                string k = h.Length > 0 ? h : "Column" + (keys.Count + 1);
                keys.Add(keys.Contains(k) ? k + "_" + (keys.Count + 1) : k);
            }
            using (var w = new Utf8JsonWriter(s, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                w.WriteStartArray();
                foreach (var r in rows.Skip(1))
                {
                    w.WriteStartObject();
                    for (int c = 0; c < keys.Count; c++) w.WriteString(keys[c], r[c]);
                    w.WriteEndObject();
                }
                w.WriteEndArray();
            }
        }

        void WritePdf(Stream s, PdfSaveOptions o)
        {
            var f = new Flow();
            int cols = Worksheets.List.Max(w => w.Cells.MaxColumn + 1);
            if (cols > 6) { f.PageW = 842; f.PageH = 595; }
            foreach (var sh in Worksheets.List.Where(w => w.Cells.MaxDataRow >= 0))
            {
                f.PageBreak();
                if (Worksheets.Count > 1) f.P(sh.Name, true, 12);
                f.Rows(sh.Cells.Rows());
            }
            f.ToPdf(s);
        }
    }
}
