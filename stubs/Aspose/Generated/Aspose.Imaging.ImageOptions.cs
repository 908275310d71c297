// Stand-in for Aspose.Imaging.ImageOptions (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Imaging.FileFormats.OpenDocument;
using Aspose.Imaging;
namespace Aspose.Imaging.ImageOptions
{
    public partial class PdfOptions : Aspose.Imaging.ImageOptionsBase
    {
        public PdfOptions() { }
    }
}
