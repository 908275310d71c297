// Stand-in for Aspose.Imaging.FileFormats.OpenDocument (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Imaging;
using Aspose.Imaging.ImageOptions;
namespace Aspose.Imaging.FileFormats.OpenDocument
{
    public partial class OdgImage : Aspose.Imaging.Image
    {
    }
}
