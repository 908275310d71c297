// Stand-in for Aspose.Pdf (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Pdf.Annotations;
using Aspose.Pdf.Text;
namespace Aspose.Pdf
{
    public abstract partial class BaseParagraph
    {
        public HorizontalAlignment HorizontalAlignment { get; set; }
    }
    public partial class BorderInfo
    {
        protected BorderInfo() { }
        public BorderInfo(BorderSide borderSide, Color color) { }
    }
    [System.Flags] public enum BorderSide
    {
        All,
    }
    public partial class Cell
    {
        public Paragraphs Paragraphs { get; set; }
    }
    public partial class Cells
    {
        public Cell Add() { throw new System.NotSupportedException(); }
        public Cell Add(string text) { throw new System.NotSupportedException(); }
    }
    public sealed partial class Color
    {
        public static Color Blue { get; set; }
        public static Color Gray { get; set; }
    }
    public partial class Document : System.IDisposable
    {
        protected Document() { }
        public Document(Stream input) { }
        public Document(string fileName, LoadOptions options) { }
        public void Dispose() { }
        public EmbeddedFileCollection EmbeddedFiles { get; set; }
        public PageCollection Pages { get; set; }
        public void ProcessParagraphs() { }
        public void Save(string fileName) { }
        public void Save(Stream stream, SaveFormat format) { }
    }
    public partial class EmbeddedFileCollection
    {
        public void Add(FileSpecification file) { }
        public int Count { get; set; }
        public FileSpecification this[int index] { get { throw new System.NotSupportedException(); } set { } }
    }
    public partial class EpubLoadOptions : Aspose.Pdf.LoadOptions
    {
        public EpubLoadOptions() { }
    }
    public partial class FileSpecification
    {
        protected FileSpecification() { }
        public FileSpecification(Stream stream, string name) { }
        public string Name { get; set; }
    }
    public enum HorizontalAlignment
    {
        Center,
    }
    public partial interface IWarningCallback
    {
    }
    public partial class Image : Aspose.Pdf.BaseParagraph
    {
        public Image() { }
        public string File { get; set; }
        public double FixHeight { get; set; }
        public double FixWidth { get; set; }
    }
    public abstract partial class LoadOptions
    {
    }
    public partial class MarginInfo
    {
        protected MarginInfo() { }
        public MarginInfo(double left, double bottom, double right, double top) { }
    }
    public partial class Page
    {
        public void Accept(TextFragmentAbsorber visitor) { }
        public AnnotationCollection Annotations { get; set; }
        public Paragraphs Paragraphs { get; set; }
    }
    public partial class PageCollection
    {
        public Page Add() { throw new System.NotSupportedException(); }
        public int Count { get; set; }
        public int IndexOf(Page page) { throw new System.NotSupportedException(); }
        public Page this[int index] { get { throw new System.NotSupportedException(); } set { } }
    }
    public partial class Paragraphs
    {
        public void Add(BaseParagraph paragraph) { }
    }
    public partial class Rectangle
    {
        public double LLX { get; set; }
        public double LLY { get; set; }
        public double URX { get; set; }
        public double URY { get; set; }
    }
    public enum ReturnAction
    {
        Continue,
    }
    public partial class Row
    {
        public Cells Cells { get; set; }
    }
    public partial class Rows
    {
        public Row Add() { throw new System.NotSupportedException(); }
    }
    public enum SaveFormat
    {
        Pdf,
    }
    public partial class Table : Aspose.Pdf.BaseParagraph
    {
        public Table() { }
        public string ColumnWidths { get; set; }
        public BorderInfo DefaultCellBorder { get; set; }
        public MarginInfo Margin { get; set; }
        public Rows Rows { get; set; }
    }
    public partial class WarningInfo
    {
        public string WarningMessage { get; set; }
    }
    public partial class XpsLoadOptions : Aspose.Pdf.LoadOptions
    {
        public XpsLoadOptions() { }
    }
}
