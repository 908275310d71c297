// Stand-in for Aspose.Email.Storage.Mbox (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Calendar;
namespace Aspose.Email.Storage.Mbox
{
    public partial class MboxLoadOptions
    {
        public MboxLoadOptions() { }
        public bool LeaveOpen { get; set; }
        public Encoding PreferredTextEncoding { get; set; }
    }
    public abstract partial class MboxStorageReader : System.IDisposable
    {
        public static MboxStorageReader CreateReader(string fileName, MboxLoadOptions options) { throw new System.NotSupportedException(); }
        public void Dispose() { }
    }
    public partial class MboxrdStorageWriter : System.IDisposable
    {
        protected MboxrdStorageWriter() { }
        public MboxrdStorageWriter(string filePath, bool leaveOpen) { }
        public void Dispose() { }
        public void WriteMessage(MailMessage message) { }
    }
}
