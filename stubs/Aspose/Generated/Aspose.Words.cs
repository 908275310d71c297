// Stand-in for Aspose.Words (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Words.Loading;
namespace Aspose.Words
{
    public partial class Document
    {
        protected Document() { }
        public Document(Stream stream) { }
        public Document(string fileName, LoadOptions loadOptions) { }
        public Document(Stream stream, LoadOptions loadOptions) { }
        public void Save(Stream stream, SaveFormat saveFormat) { }
        public void Save(string fileName, SaveFormat saveFormat) { }
    }
    public partial class FileFormatInfo
    {
        public bool IsEncrypted { get; set; }
    }
    public static partial class FileFormatUtil
    {
        public static FileFormatInfo DetectFileFormat(string fileName) { throw new System.NotSupportedException(); }
    }
    public partial interface IWarningCallback
    {
    }
    public enum LoadFormat
    {
        Doc,
        Docx,
        Html,
        Mhtml,
        Mobi,
        Odt,
        Rtf,
        Text,
    }
    public enum SaveFormat
    {
        Doc,
        Docx,
        Html,
        Mhtml,
        Pdf,
    }
    public partial class WarningInfo
    {
        public string Description { get; set; }
    }
}
