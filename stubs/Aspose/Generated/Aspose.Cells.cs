// Stand-in for Aspose.Cells (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
namespace Aspose.Cells
{
    public partial class Cell
    {
        public void PutValue(string stringValue) { }
        public string StringValue { get; set; }
        public CellValueType Type { get; set; }
    }
    public enum CellValueType
    {
        IsString,
    }
    public partial class Cells : System.Collections.IEnumerable
    {
        public IEnumerator GetEnumerator() { throw new System.NotSupportedException(); }
        public int MaxDataRow { get; set; }
        public Cell this[string cellName] { get { throw new System.NotSupportedException(); } set { } }
        public Cell this[int row, int column] { get { throw new System.NotSupportedException(); } set { } }
    }
    public partial class FileFormatInfo
    {
        public bool IsEncrypted { get; set; }
    }
    public static partial class FileFormatUtil
    {
        public static FileFormatInfo DetectFileFormat(string fileName) { throw new System.NotSupportedException(); }
    }
    public enum LoadFormat
    {
        CSV,
        Csv,
        Excel97To2003,
        Html,
        Ods,
        Xlsx,
    }
    public partial class LoadOptions
    {
        protected LoadOptions() { }
        public LoadOptions(LoadFormat loadFormat) { }
    }
    public partial class PdfSaveOptions : Aspose.Cells.SaveOptions
    {
        public PdfSaveOptions() { }
        public bool AllColumnsInOnePagePerSheet { get; set; }
    }
    public enum SaveFormat
    {
        CSV,
        CommaSeparated,
        Csv,
        Json,
        Xlsx,
    }
    public abstract partial class SaveOptions
    {
    }
    public partial class TxtLoadOptions : Aspose.Cells.LoadOptions
    {
        protected TxtLoadOptions() { }
        public TxtLoadOptions(LoadFormat loadFormat) { }
        public bool IsMultiEncoded { get; set; }
    }
    public partial class TxtSaveOptions : Aspose.Cells.SaveOptions
    {
        protected TxtSaveOptions() { }
        public TxtSaveOptions(SaveFormat saveFormat) { }
        public Encoding Encoding { get; set; }
        public char Separator { get; set; }
    }
    public enum VisibilityType
    {
        Visible,
    }
    public partial class Workbook : System.IDisposable
    {
        public Workbook() { }
        public Workbook(string file, LoadOptions loadOptions) { }
        public void Dispose() { }
        public void Save(string fileName) { }
        public void Save(string fileName, SaveFormat saveFormat) { }
        public void Save(string fileName, SaveOptions saveOptions) { }
        public void Save(Stream stream, SaveOptions saveOptions) { }
        public WorkbookSettings Settings { get; set; }
        public WorksheetCollection Worksheets { get; set; }
    }
    public partial class WorkbookSettings
    {
        public bool CheckExcelRestriction { get; set; }
    }
    public partial class Worksheet
    {
        public void AutoFitColumns() { }
        public void AutoFitRows() { }
        public Cells Cells { get; set; }
        public bool IsGridlinesVisible { get; set; }
        public VisibilityType VisibilityType { get; set; }
    }
    public partial class WorksheetCollection
    {
        public int Count { get; set; }
        public Worksheet this[int index] { get { throw new System.NotSupportedException(); } set { } }
    }
}
