// Stand-in for Aspose.Pdf.Annotations (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Pdf;
using Aspose.Pdf.Text;
namespace Aspose.Pdf.Annotations
{
    public abstract partial class Annotation
    {
        public Border Border { get; set; }
        public double Opacity { get; set; }
    }
    public partial class AnnotationCollection
    {
        public void Add(Annotation annotation) { }
    }
    public partial class Border
    {
        protected Border() { }
        public Border(Annotation parent) { }
        public int Width { get; set; }
    }
    public partial class FileAttachmentAnnotation : Aspose.Pdf.Annotations.Annotation
    {
        protected FileAttachmentAnnotation() { }
        public FileAttachmentAnnotation(Page page, Rectangle rect, FileSpecification file) { }
    }
}
