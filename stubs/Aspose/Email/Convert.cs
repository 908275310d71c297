// Stand-in for Aspose.Email's MapiMessage loading, saving and MIME conversions (MapiMessage.Load/Save,
// FromMailMessage, ToMailMessage), built on MimeKit and MsgFile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;
using MimeKit;
using MimeKit.Tnef;

namespace Aspose.Email.Mapi
{
    public partial class MapiMessage
    {
        /// <summary>
        /// The options argument is ignored here and the format is detected from the content;
        /// Aspose's Load applies the load options it is given, such as PreserveTnefAttachments.
        /// </summary>
        public static MapiMessage Load(string fileName, LoadOptions options) { using (var f = File.OpenRead(fileName)) return Load(f); }
        // Reads from the start of a seekable stream; MSG, EML or EMLX.
        public static MapiMessage Load(Stream stream)
        {
            if (stream.CanSeek) stream.Position = 0;
            if (stream.CanSeek && MsgFile.IsMsg(stream)) return MsgFile.Read(stream);
            return MimeConv.FromMime(MimeConv.LoadMime(stream));
        }

        public void Save(string fileName, SaveOptions options)
        {
            if (options is HtmlSaveOptions h) { HtmlWriter.SaveHtml(this, fileName, h); return; }
            using (var f = File.Create(fileName)) Save(f, options);
        }
        public void Save(Stream stream, SaveOptions options)
        {
            switch (options)
            {
                case EmlSaveOptions _: MimeConv.ToMime(this, true).WriteTo(stream); break;
                case MhtSaveOptions m: HtmlWriter.SaveMht(this, stream, m.MhtFormatOptions); break;
                case HtmlSaveOptions h: HtmlWriter.SaveHtml(this, stream, h); break;
                default: MsgFile.Write(this, stream); break;
            }
        }

        public static MapiMessage FromMailMessage(MailMessage message) => MimeConv.FromMime(message.Mime);
        public MailMessage ToMailMessage(MailConversionOptions options) => new MailMessage(MimeConv.ToMime(this, options?.KeepOriginalEmailAddresses ?? false));

        public IMapiMessageItem ToMapiMessageItem()
        {
            string c = MessageClass.ToUpperInvariant();
            bool Is(string p) => c == p || c.StartsWith(p + ".");
            if (Is("IPM.CONTACT")) return new MapiContact(this);
            if (Is("IPM.DISTLIST")) return new MapiDistributionList(this);
            if (Is("IPM.APPOINTMENT") || c.StartsWith("IPM.SCHEDULE.MEETING")) return new MapiCalendar(this);
            if (Is("IPM.TASK") || Is("IPM.TASKREQUEST")) return new MapiTask(this);
            if (Is("IPM.ACTIVITY")) return new MapiJournal(this);
            return this;
        }
    }

    internal static class MimeConv
    {
        public static MimeMessage LoadMime(Stream s)
        {
            if (s.CanSeek)
            {
                // EMLX: a line with the message's byte count, the message, then an XML property list
                long start = s.Position;
                var line = new StringBuilder();
                int b;
                while ((b = s.ReadByte()) >= 0 && b != '\n' && line.Length < 20) line.Append((char)b);
                if (b == '\n' && int.TryParse(line.ToString().Trim(), out int len) && len > 0)
                {
                    var buf = new byte[len];
                    int n = s.Read(buf, 0, len);
                    return MimeMessage.Load(new MemoryStream(buf, 0, n));
                }
                s.Position = start;
            }
            return MimeMessage.Load(s);
        }

        public static string NameOf(MimeEntity e) =>
            e is MessagePart mp ? (e.ContentDisposition?.FileName ?? e.ContentType.Name ?? ((mp.Message?.Subject ?? "message") + ".eml"))
            : ((MimePart)e).FileName ?? e.ContentType.Name ?? ("attachment." + e.ContentType.MediaSubtype);

        static bool IsBodyText(MimeEntity e) => e is TextPart t && !t.IsAttachment && (t.IsPlain || t.IsHtml) && t.FileName == null;

        // Parts carried as attachments (inline resources included), with their TNEF contents unpacked.
        public static List<MimeEntity> AllParts(MimeMessage m)
        {
            var r = new List<MimeEntity>();
            foreach (var e in m.BodyParts)
            {
                if (IsBodyText(e)) continue;
                // TNEF parts are always unpacked into their attachments here, whatever
                // PreserveTnefAttachments is set to; in Aspose, setting that option keeps the TNEF
                // part as a single attachment.
                if (e is TnefPart t) { try { r.AddRange(t.ExtractAttachments()); } catch { r.Add(e); } continue; }
                if (e is MimePart || e is MessagePart) r.Add(e);
            }
            return r;
        }

        // Attachments as a mail client lists them: inline resources referenced by the HTML body left out.
        public static List<MimeEntity> AttachmentParts(MimeMessage m)
        {
            string html = m.HtmlBody ?? "";
            return AllParts(m).Where(e => e.IsAttachment || e.ContentId == null || !html.Contains("cid:" + e.ContentId)).ToList();
        }

        static void SetAddr(MapiPropertyContainer c, long name, long addrType, long email, long smtp, MailboxAddress b)
        {
            c.Set(name, string.IsNullOrEmpty(b.Name) ? b.Address : b.Name);
            c.Set(addrType, "SMTP"); c.Set(email, b.Address); c.Set(smtp, b.Address);
        }

        public static MapiMessage FromMime(MimeMessage mm)
        {
            var m = new MapiMessage();
            m.MessageClass = "IPM.Note";
            m.Subject = mm.Subject ?? "";
            var from = mm.From.Mailboxes.FirstOrDefault();
            var sender = mm.Sender ?? from;
            if (from != null) SetAddr(m, MapiMessage.PR_SENT_REPRESENTING_NAME, MapiMessage.PR_SENT_REPRESENTING_ADDRTYPE, MapiMessage.PR_SENT_REPRESENTING_EMAIL_ADDRESS, MapiMessage.PR_SENT_REPRESENTING_SMTP_ADDRESS, from);
            if (sender != null) SetAddr(m, MapiMessage.PR_SENDER_NAME, MapiMessage.PR_SENDER_ADDRTYPE, MapiMessage.PR_SENDER_EMAIL_ADDRESS, MapiMessage.PR_SENDER_SMTP_ADDRESS, sender);
            void Add(InternetAddressList l, MapiRecipientType t) { foreach (var b in l.Mailboxes) m.Recipients.Add(new MapiRecipient(b.Address, b.Name, t)); }
            Add(mm.To, MapiRecipientType.MAPI_TO); Add(mm.Cc, MapiRecipientType.MAPI_CC); Add(mm.Bcc, MapiRecipientType.MAPI_BCC);
            string Names(InternetAddressList l) => string.Join("; ", l.Mailboxes.Select(b => string.IsNullOrEmpty(b.Name) ? b.Address : b.Name));
            m.DisplayTo = Names(mm.To); m.DisplayCc = Names(mm.Cc); m.DisplayBcc = Names(mm.Bcc);
            if (mm.Date != DateTimeOffset.MinValue) { m.ClientSubmitTime = mm.Date.UtcDateTime; m.DeliveryTime = mm.Date.UtcDateTime; }
            if (mm.MessageId != null) m.Set(MapiMessage.PR_INTERNET_MESSAGE_ID, "<" + mm.MessageId + ">");
            m.Set(MapiMessage.PR_TRANSPORT_MESSAGE_HEADERS, string.Join("", mm.Headers.Select(h => h.ToString() + "\r\n")));
            m.Set(MapiPropertyTag.PR_IMPORTANCE, mm.Importance == MessageImportance.Low ? 0 : mm.Importance == MessageImportance.High ? 2 : 1);
            m.Flags = MapiMessageFlags.MSGFLAG_READ;
            if (mm.TextBody != null) m.Body = mm.TextBody;
            if (mm.HtmlBody != null) { m.BodyHtml = mm.HtmlBody; if (mm.TextBody == null) m.Body = MapiMessageItemBase.HtmlToText(mm.HtmlBody); }
            string html = mm.HtmlBody ?? "";
            foreach (var e in AllParts(mm))
            {
                var a = new MapiAttachment();
                if (e is MessagePart mp)
                {
                    a.EmbeddedMessage = FromMime(mp.Message);
                    a.DisplayName = mp.Message.Subject ?? "";
                    a.MimeTag = "message/rfc822";
                }
                else
                {
                    var p = (MimePart)e;
                    var ms = new MemoryStream();
                    p.Content?.DecodeTo(ms);
                    a.BinaryData = ms.ToArray();
                    string n = NameOf(e);
                    a.LongFileName = n; a.FileName = n; a.DisplayName = n;
                    a.MimeTag = p.ContentType.MimeType;
                    a.Set(MapiAttachment.PR_ATTACH_EXTENSION, Path.GetExtension(n));
                    if (p.ContentId != null)
                    {
                        a.ContentId = p.ContentId;
                        if (!p.IsAttachment && html.Contains("cid:" + p.ContentId)) { a.Set(MapiAttachment.PR_ATTACHMENT_HIDDEN, true); a.Set(MapiAttachment.PR_ATTACH_FLAGS, 4); }
                    }
                }
                m.Attachments.Add(a);
            }
            return m;
        }

        static readonly HashSet<string> OwnHeaders = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "From", "Sender", "To", "Cc", "Bcc", "Subject", "Date", "Message-ID", "MIME-Version", "Content-Type", "Content-Transfer-Encoding", "Content-Disposition", "Content-ID", "Importance", "X-Priority", "Priority" };

        static MailboxAddress Mbx(string name, string addr)
        {
            try { return new MailboxAddress(name ?? "", addr ?? ""); }
            catch { return new MailboxAddress(name ?? "", (addr ?? "").Replace(" ", "_")); }
        }

        public static MimeMessage ToMime(MapiMessage m, bool keepOriginal)
        {
            var mm = new MimeMessage();
            var raw = m.GetStr(MapiMessage.PR_TRANSPORT_MESSAGE_HEADERS);
            if (raw != null)
                try
                {
                    foreach (var h in HeaderList.Load(new MemoryStream(Encoding.UTF8.GetBytes(raw.TrimEnd() + "\r\n\r\n"))))
                        if (!OwnHeaders.Contains(h.Field)) mm.Headers.Add(h);
                }
                catch (FormatException) { }
            string fromAddr = keepOriginal ? m.SentRepresentingEmailAddress ?? m.SenderEmailAddress : m.SentRepresentingSmtpAddress ?? m.FromAddress;
            string fromName = m.SentRepresentingName ?? m.SenderName;
            if (fromAddr != null || fromName != null) mm.From.Add(Mbx(fromName, fromAddr));
            if (m.SenderName != null && m.SentRepresentingName != null && m.SenderName != m.SentRepresentingName) mm.Sender = Mbx(m.SenderName, m.SenderSmtpAddress ?? m.SenderEmailAddress);
            foreach (var r in m.Recipients)
            {
                var b = Mbx(r.DisplayName, keepOriginal ? r.EmailAddress : r.SmtpAddress ?? r.EmailAddress);
                (r.RecipientType == MapiRecipientType.MAPI_CC ? mm.Cc : r.RecipientType == MapiRecipientType.MAPI_BCC ? mm.Bcc : mm.To).Add(b);
            }
            mm.Subject = m.Subject;
            var date = m.ClientSubmitTime;
            if (date > DateTime.MinValue) mm.Date = new DateTimeOffset(DateTime.SpecifyKind(date, DateTimeKind.Utc));
            var id = m.GetStr(MapiMessage.PR_INTERNET_MESSAGE_ID);
            if (!string.IsNullOrEmpty(id)) mm.MessageId = id.Trim('<', '>', ' ');
            if (m.Get(MapiPropertyTag.PR_IMPORTANCE) is int imp) mm.Importance = imp == 0 ? MessageImportance.Low : imp == 2 ? MessageImportance.High : MessageImportance.Normal;

            var bb = new BodyBuilder();
            string html = m.BodyType == BodyContentType.Html ? m.BodyHtml : null;
            bb.TextBody = m.Body ?? (html == null ? "" : null);
            bb.HtmlBody = html;
            foreach (var a in m.Attachments)
            {
                if (a.EmbeddedMessage != null)
                {
                    var part = new MessagePart { Message = ToMime(a.EmbeddedMessage, keepOriginal), ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) };
                    bb.Attachments.Add(part);
                    continue;
                }
                if (a.BinaryData == null) continue;
                ContentType ct;
                try { ct = ContentType.Parse(a.MimeTag ?? MimeTypes.GetMimeType(a.Name)); } catch { ct = new ContentType("application", "octet-stream"); }
                if (html != null && a.ContentId != null && html.Contains("cid:" + a.ContentId))
                    bb.LinkedResources.Add(a.Name, a.BinaryData, ct).ContentId = a.ContentId;
                else bb.Attachments.Add(a.Name, a.BinaryData, ct);
            }
            mm.Body = bb.ToMessageBody();
            return mm;
        }
    }
}
