// Stand-in for Aspose.Slides (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Slides.Export;
namespace Aspose.Slides
{
    public partial interface IPresentationFactory
    {
        IPresentationInfo GetPresentationInfo(string file);
    }
    public partial interface IPresentationInfo
    {
        bool IsEncrypted { get; set; }
    }
    public enum LoadFormat
    {
        Ppt,
        Pptx,
    }
    public partial class LoadOptions
    {
        protected LoadOptions() { }
        public LoadOptions(LoadFormat loadFormat) { }
    }
    public partial class Presentation : System.IDisposable
    {
        protected Presentation() { }
        public Presentation(string file, LoadOptions loadOptions) { }
        public void Dispose() { }
        public void Save(string fname, SaveFormat format) { }
    }
    public partial class PresentationFactory
    {
        public static IPresentationFactory Instance { get; set; }
    }
}
