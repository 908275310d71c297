// Stand-in for Aspose.Email's MailMessage, Attachment, MailAddress and the load/save option classes: a
// MailMessage is a MimeKit MimeMessage; EML goes through MimeKit, EMLX is EML after a byte-count line,
// MSG through MsgFile, HTML and MHTML through HtmlWriter.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;
using MimeKit;

namespace Aspose.Email
{
    [Flags] public enum FileCompatibilityMode { None = 0, PreserveTnefAttachments = 1 }
    [Flags] public enum HtmlFormatOptions { None = 0, WriteHeader = 1, WriteCompleteEmailAddress = 2, DisplayAsOutlook = 4, RenderCalendarEvent = 8, RenderVCardInfo = 16, RenderTaskFields = 32 }
    [Flags] public enum MhtFormatOptions { None = 0, WriteHeader = 1, WriteCompleteEmailAddress = 2, NoEncodeCharacters = 4, RenderCalendarEvent = 8, RenderVCardInfo = 16, RenderTaskFields = 32 }
    public enum ResourceRenderingMode { EmbedIntoHtml, SaveToFile }

    public abstract partial class LoadOptions { }
    public partial class EmlLoadOptions : LoadOptions { public bool PreserveTnefAttachments { get; set; } }
    public partial class EmlxLoadOptions : LoadOptions { public bool PreserveEmbeddedMessageFormat { get; set; } }
    public partial class MsgLoadOptions : LoadOptions { public bool PreserveTnefAttachments { get; set; } }

    public partial class MailMessageSaveType
    {
        internal string Kind;
        MailMessageSaveType(string kind) { Kind = kind; }
        public static MailMessageSaveType EmlFormat { get; } = new MailMessageSaveType("eml");
        public static MailMessageSaveType HtmlFormat { get; } = new MailMessageSaveType("html");
        public static MailMessageSaveType MHtmlFormat { get; } = new MailMessageSaveType("mht");
        internal static MailMessageSaveType MsgFormat { get; } = new MailMessageSaveType("msg");
    }

    public abstract partial class SaveOptions
    {
        public static EmlSaveOptions DefaultEml => new EmlSaveOptions(MailMessageSaveType.EmlFormat);
        public static MhtSaveOptions DefaultMhtml => new MhtSaveOptions();
        public static MsgSaveOptions DefaultMsgUnicode => new MsgSaveOptions();
    }
    public partial class EmlSaveOptions : SaveOptions
    {
        protected EmlSaveOptions() { }
        /// <summary>
        /// saveType is ignored, and none of this class's settings are consulted by the stub's save
        /// methods, which always write plain EML through MimeKit; Aspose applies them when writing.
        /// </summary>
        public EmlSaveOptions(MailMessageSaveType saveType) { }
        public FileCompatibilityMode FileCompatibilityMode { get; set; }
        public bool PreserveEmbeddedMessageFormat { get; set; }
        public bool PreserveSignedContent { get; set; }
    }
    public partial class MsgSaveOptions : SaveOptions { internal MsgSaveOptions() { } }
    public partial class HtmlSaveOptions : SaveOptions
    {
        public HtmlFormatOptions HtmlFormatOptions { get; set; } = HtmlFormatOptions.WriteHeader;
        public MailMessageSaveType MailMessageSaveType { get; set; } = MailMessageSaveType.HtmlFormat;
        public ResourceRenderingMode ResourceRenderingMode { get; set; }
    }
    public partial class MhtSaveOptions : SaveOptions
    {
        public MailMessageSaveType MailMessageSaveType { get; set; } = MailMessageSaveType.MHtmlFormat;
        public MhtFormatOptions MhtFormatOptions { get; set; } = MhtFormatOptions.WriteHeader;
        public bool PreserveOriginalBoundaries { get; set; }
    }

    public partial class MailAddress
    {
        internal MailAddress(string address, string displayName) { Address = address; DisplayName = displayName ?? ""; }
        public string DisplayName { get; }
        internal string Address { get; }
        public override string ToString() => string.IsNullOrEmpty(DisplayName) ? Address : $"\"{DisplayName}\" <{Address}>";
    }
    public partial class MailAddressCollection : List<MailAddress>
    {
        internal MailAddressCollection(InternetAddressList l) : base(l.Mailboxes.Select(b => new MailAddress(b.Address, b.Name))) { }
    }

    public partial class Attachment
    {
        internal MimeEntity Entity;
        internal Attachment(MimeEntity e) { Entity = e; }
        public string Name => MimeConv.NameOf(Entity);
        public void Save(string fileName) { using (var f = File.Create(fileName)) Save(f); }
        public void Save(Stream stream)
        {
            if (Entity is MessagePart mp) mp.Message.WriteTo(stream);
            else ((MimePart)Entity).Content?.DecodeTo(stream);
        }
    }
    public partial class AttachmentCollection : Collection<Attachment>
    {
        internal AttachmentCollection(IEnumerable<Attachment> a) : base(a.ToList()) { }
    }

    public partial class MailMessage : IDisposable
    {
        internal MimeMessage Mime;
        internal MailMessage(MimeMessage m) { Mime = m; }
        /// <summary>
        /// Dispose does nothing in this stub, while Aspose's MailMessage releases the resources its
        /// attachments hold.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Subject is read-only here, while Aspose's MailMessage lets it be set.
        /// </summary>
        public string Subject => Mime.Subject ?? "";
        public DateTime Date => Mime.Date == DateTimeOffset.MinValue ? DateTime.MinValue : Mime.Date.UtcDateTime;
        public MailAddress From => Mime.From.Mailboxes.Select(b => new MailAddress(b.Address, b.Name)).FirstOrDefault();
        /// <summary>
        /// To and Attachments build a new snapshot on every read, so adding or removing items
        /// changes nothing in the message, unlike Aspose, where these collections are live.
        /// </summary>
        public MailAddressCollection To => new MailAddressCollection(Mime.To);
        public AttachmentCollection Attachments => new AttachmentCollection(MimeConv.AttachmentParts(Mime).Select(e => new Attachment(e)));

        public static MailMessage Load(string fileName, LoadOptions options) { using (var f = File.OpenRead(fileName)) return Load(f, options); }
        public static MailMessage Load(Stream stream) => Load(stream, null);
        public static MailMessage Load(Stream stream, LoadOptions options)
        {
            if (stream.CanSeek) stream.Position = 0;
            if (stream.CanSeek && MsgFile.IsMsg(stream)) return MsgFile.Read(stream).ToMailMessage(new MailConversionOptions());
            return new MailMessage(MimeConv.LoadMime(stream));
        }

        public void Save(string fileName, SaveOptions options)
        {
            if (options is HtmlSaveOptions h) { HtmlWriter.SaveHtml(MapiMessage.FromMailMessage(this), fileName, h); return; }
            using (var f = File.Create(fileName)) Save(f, options);
        }
        public void Save(Stream stream, SaveOptions options)
        {
            if (options is EmlSaveOptions || options == null) Mime.WriteTo(stream);
            else MapiMessage.FromMailMessage(this).Save(stream, options);
        }
    }
}
