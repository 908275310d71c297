// Stand-in for Aspose.Imaging (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Imaging.FileFormats.OpenDocument;
using Aspose.Imaging.ImageOptions;
namespace Aspose.Imaging
{
    public partial class Image : System.IDisposable
    {
        public void Dispose() { }
        public static Image Load(string filePath) { throw new System.NotSupportedException(); }
        public void Save(string filePath, ImageOptionsBase options) { }
    }
    public abstract partial class ImageOptionsBase
    {
    }
}
