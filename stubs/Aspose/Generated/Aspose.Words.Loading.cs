// Stand-in for Aspose.Words.Loading (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Words;
namespace Aspose.Words.Loading
{
    public partial class DocumentLoadingArgs
    {
    }
    public partial class HtmlLoadOptions : Aspose.Words.Loading.LoadOptions
    {
        public HtmlLoadOptions() { }
        public string TempFolder { get; set; }
        public IWarningCallback WarningCallback { get; set; }
        public int WebRequestTimeout { get; set; }
    }
    public partial interface IDocumentLoadingCallback
    {
    }
    public partial class LoadOptions
    {
        public LoadOptions() { }
        public LoadFormat LoadFormat { get; set; }
    }
}
