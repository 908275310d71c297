// Stand-in for Aspose.Email.Storage.Mbox: MboxrdStorageWriter writes mboxrd ("From " separator lines, body
// lines matching ^>*From quoted with one more '>'); MboxStorageReader reads an mbox file through MimeKit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace Aspose.Email.Storage.Mbox
{
    public partial class MboxLoadOptions
    {
        public bool LeaveOpen { get; set; }
        public Encoding PreferredTextEncoding { get; set; }
    }

    public abstract partial class MboxStorageReader : IDisposable
    {
        /// <summary>
        /// The options argument is ignored in this stub: the file is always opened read-only, and
        /// MimeKit parses it without PreferredTextEncoding or LeaveOpen, whereas Aspose applies the
        /// load options it is given.
        /// </summary>
        public static MboxStorageReader CreateReader(string fileName, MboxLoadOptions options) => new MboxFileReader(File.OpenRead(fileName));
        public abstract void Dispose();
        internal abstract IEnumerable<MailMessage> Messages();
    }

    internal sealed class MboxFileReader : MboxStorageReader
    {
        readonly Stream s;
        internal MboxFileReader(Stream s) { this.s = s; }
        public override void Dispose() => s.Dispose();
        internal override IEnumerable<MailMessage> Messages()
        {
            var p = new MimeParser(s, MimeFormat.Mbox);
            while (!p.IsEndOfStream)
            {
                MimeMessage m;
                try { m = p.ParseMessage(); } catch (FormatException) { yield break; }
                yield return new MailMessage(m);
            }
        }
    }

    public partial class MboxrdStorageWriter : IDisposable
    {
        readonly Stream s;
        readonly bool leaveOpen;
        protected MboxrdStorageWriter() { }
        public MboxrdStorageWriter(string filePath, bool leaveOpen) { s = File.Create(filePath); this.leaveOpen = leaveOpen; }
        public void Dispose() { if (!leaveOpen) s?.Dispose(); else s?.Flush(); }

        public void WriteMessage(MailMessage message)
        {
            var m = message.Mime;
            string addr = null;
            foreach (var b in m.From.Mailboxes) { addr = b.Address; break; }
            if (m.Sender != null) addr = m.Sender.Address;
            var date = m.Date == DateTimeOffset.MinValue ? DateTime.UtcNow : m.Date.UtcDateTime;
            var sb = new StringBuilder("From ").Append(string.IsNullOrEmpty(addr) ? "MAILER-DAEMON" : addr.Replace(" ", "_")).Append(' ')
                .Append(date.ToString("ddd MMM ", CultureInfo.InvariantCulture)).Append(date.Day.ToString().PadLeft(2)).Append(date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture)).Append('\n');
            var ms = new MemoryStream();
            var fo = FormatOptions.Default.Clone();
            fo.NewLineFormat = NewLineFormat.Unix;
            m.WriteTo(fo, ms);
            var text = Encoding.GetEncoding(28591).GetString(ms.ToArray());
            text = Regex.Replace(text, "^(>*From )", ">$1", RegexOptions.Multiline);
            if (!text.EndsWith("\n")) text += "\n";
            var bytes = Encoding.GetEncoding(28591).GetBytes(sb + text + "\n");
            s.Write(bytes, 0, bytes.Length);
        }
    }
}
