// Stand-in for Aspose.Email.Storage.Olm (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Calendar;
namespace Aspose.Email.Storage.Olm
{
    public partial class OlmFolder
    {
        public IEnumerable<OlmMessageInfo> EnumerateMessages(int startIndex, int count) { throw new System.NotSupportedException(); }
        public IEnumerable<OlmMessageInfo> EnumerateMessages() { throw new System.NotSupportedException(); }
        public OlmFolder GetSubFolder(string name, bool ignoreCase) { throw new System.NotSupportedException(); }
        public int MessageCount { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public List<OlmFolder> SubFolders { get; set; }
    }
    public partial class OlmMessageInfo
    {
        public string MessageClass { get; set; }
        public string Subject { get; set; }
    }
    public partial class OlmStorage : System.IDisposable
    {
        public void Dispose() { }
        public MapiMessage ExtractMapiMessage(OlmMessageInfo messageInfo) { throw new System.NotSupportedException(); }
        public static OlmStorage FromFile(string fileName) { throw new System.NotSupportedException(); }
        public OlmFolder GetFolder(string name, bool ignoreCase) { throw new System.NotSupportedException(); }
        public List<OlmFolder> GetFolders() { throw new System.NotSupportedException(); }
    }
}
