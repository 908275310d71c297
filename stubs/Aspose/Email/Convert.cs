// Stand-in for Aspose.Email's MapiMessage loading, saving and conversions.
using System;
using System.IO;
namespace Aspose.Email.Mapi
{
    public partial class MapiMessage
    {
        public static MapiMessage Load(string fileName, LoadOptions options) { using (var f = File.OpenRead(fileName)) return Load(f); }
        public static MapiMessage Load(Stream stream) { if (stream.CanSeek) stream.Position = 0; return MsgFile.Read(stream); }
        public void Save(string fileName, SaveOptions options) { using (var f = File.Create(fileName)) Save(f, options); }
        public void Save(Stream stream, SaveOptions options) { MsgFile.Write(this, stream); }
        public static MapiMessage FromMailMessage(MailMessage message) { throw new NotSupportedException(); }
        public MailMessage ToMailMessage(MailConversionOptions options) { throw new NotSupportedException(); }
        public IMapiMessageItem ToMapiMessageItem() { return this; }
    }
}
