// Stand-in for Aspose.Slides.Export (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Slides;
namespace Aspose.Slides.Export
{
    public enum SaveFormat
    {
        Pdf,
    }
}
