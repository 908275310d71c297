// Stand-in for Aspose.Pdf.Text (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Pdf.Annotations;
using Aspose.Pdf;
namespace Aspose.Pdf.Text
{
    [System.Flags] public enum FontStyles
    {
        Bold,
    }
    public partial class TextFragment : Aspose.Pdf.BaseParagraph
    {
        protected TextFragment() { }
        public TextFragment(string text) { }
        public Rectangle Rectangle { get; set; }
        public TextFragmentState TextState { get; set; }
    }
    public partial class TextFragmentAbsorber
    {
        protected TextFragmentAbsorber() { }
        public TextFragmentAbsorber(string phrase) { }
        public TextFragmentCollection TextFragments { get; set; }
    }
    public partial class TextFragmentCollection : System.Collections.Generic.IEnumerable<Aspose.Pdf.Text.TextFragment>
    {
        public int Count { get; set; }
        public IEnumerator<TextFragment> GetEnumerator() { throw new System.NotSupportedException(); }
        public TextFragment this[int index] { get { throw new System.NotSupportedException(); } set { } }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
    public partial class TextFragmentState
    {
        public float FontSize { get; set; }
        public FontStyles FontStyle { get; set; }
        public Color ForegroundColor { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
    }
}
