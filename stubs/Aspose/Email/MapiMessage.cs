// Stand-in for Aspose.Email's MapiMessage and its parts (MapiMessageItemBase, MapiRecipient, MapiAttachment and
// their collections): every typed member reads and writes the MAPI property bag (see MapiProperty.cs).
// Loading and saving are in MsgFile.cs, MailMessage.cs and HtmlWriter.cs; contacts, calendars, tasks,
// journals and distribution lists in MapiItems.cs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText, Html, Rtf }
    [Flags] public enum MapiMessageFlags { MSGFLAG_READ = 0x1, MSGFLAG_UNMODIFIED = 0x2, MSGFLAG_SUBMIT = 0x4, MSGFLAG_UNSENT = 0x8, MSGFLAG_HASATTACH = 0x10, MSGFLAG_FROMME = 0x20, MSGFLAG_ASSOCIATED = 0x40 }
    public enum MapiRecipientType { MAPI_ORIG = 0, MAPI_TO = 1, MAPI_CC = 2, MAPI_BCC = 3 }
    public enum MapiSensitivity { None = 0, Personal = 1, Private = 2, Confidential = 3, CompanyConfidential = 3 }

    public partial interface IMapiMessageItem { }

    public partial class MailConversionOptions
    {
        public MailConversionOptions() { }
        public bool KeepOriginalEmailAddresses { get; set; }
        public bool PreserveEmbeddedMessageFormat { get; set; }
        public bool PreserveRtfContent { get; set; }
    }

    public partial class MapiMessageItemBase : MapiPropertyContainer
    {
        internal const long PR_SUBJECT = 0x0037001F, PR_SUBJECT_PREFIX = 0x003D001F, PR_NORMALIZED_SUBJECT = 0x0E1D001F,
            PR_BODY = 0x1000001F, PR_HTML = 0x10130102, PR_RTF_COMPRESSED = 0x10090102, PR_INTERNET_CPID = 0x3FDE0003,
            PR_SENSITIVITY = 0x00360003, PR_MESSAGE_CLASS = 0x001A001F;

        internal MapiMessage Message; // the message whose bag this item views
        public MapiAttachmentCollection Attachments { get; internal set; } = new MapiAttachmentCollection();
        public MapiRecipientCollection Recipients { get; internal set; } = new MapiRecipientCollection();

        internal void View(MapiMessage m)
        {
            Message = m; Properties = m.Properties; NamedProperties = m.NamedProperties; Attachments = m.Attachments; Recipients = m.Recipients;
        }

        public string Subject
        {
            get
            {
                var s = GetStr(PR_SUBJECT);
                if (s == null && Find(PR_NORMALIZED_SUBJECT) != null) s = (GetStr(PR_SUBJECT_PREFIX) ?? "") + GetStr(PR_NORMALIZED_SUBJECT);
                return s ?? "";
            }
            set { Set(PR_SUBJECT, value); Set(PR_NORMALIZED_SUBJECT, value); Properties.Remove(PR_SUBJECT_PREFIX); }
        }

        public string Body
        {
            get
            {
                var b = GetStr(PR_BODY);
                if (b == null && (Find(PR_HTML) != null || Find(0x1013001F) != null)) b = HtmlToText(BodyHtml);
                if (b == null && Find(PR_RTF_COMPRESSED) != null) b = Rtf.ToText(BodyRtf);
                return b;
            }
            set => Set(PR_BODY, value);
        }

        public string BodyHtml
        {
            get
            {
                var p = Find(PR_HTML) ?? Find(0x1013001F);
                if (p == null)
                {
                    var rtf = Find(PR_RTF_COMPRESSED) != null ? BodyRtf : null;
                    return rtf != null && rtf.Contains("\\fromhtml") ? Rtf.HtmlFromRtf(rtf) : null;
                }
                if (p.Type != Mapi.PT_BINARY) return p.GetString();
                Encoding enc = Encoding.UTF8;
                try { if (Get(PR_INTERNET_CPID) is int cp && cp > 0) enc = Encoding.GetEncoding(cp); } catch { }
                return enc.GetString(p.Data).TrimEnd('\0');
            }
            set
            {
                Properties.Remove(0x1013001F);
                if (value == null) Properties.Remove(PR_HTML);
                else { Properties[PR_HTML] = new MapiProperty(PR_HTML, Encoding.UTF8.GetBytes(value)); Set(PR_INTERNET_CPID, 65001); }
            }
        }

        public string BodyRtf
        {
            get { var p = Find(PR_RTF_COMPRESSED); return p == null ? null : Rtf.Decompress(p.Data); }
            set { if (value == null) Properties.Remove(PR_RTF_COMPRESSED); else Properties[PR_RTF_COMPRESSED] = new MapiProperty(PR_RTF_COMPRESSED, Rtf.Compress(value)); }
        }

        public BodyContentType BodyType =>
            Find(PR_HTML) != null || Find(0x1013001F) != null ? BodyContentType.Html
            : Find(PR_RTF_COMPRESSED) != null ? (BodyRtf?.Contains("\\fromhtml") == true ? BodyContentType.Html : BodyContentType.Rtf)
            : BodyContentType.PlainText;

        public string[] Categories
        {
            get => GetNamed(Mapi.PS_PUBLIC_STRINGS, 0, "Keywords") as string[];
            set => SetNamed(Mapi.PS_PUBLIC_STRINGS, 0, Mapi.PT_MV_UNICODE, value, "Keywords");
        }
        public string[] Companies
        {
            get => GetNamed(Mapi.PSETID_Common, 0x8539) as string[];
            set => SetNamed(Mapi.PSETID_Common, 0x8539, Mapi.PT_MV_UNICODE, value);
        }
        public string Billing
        {
            get => GetNamedStr(Mapi.PSETID_Common, 0x8535);
            set => SetNamed(Mapi.PSETID_Common, 0x8535, Mapi.PT_UNICODE, value);
        }
        public string Mileage
        {
            get => GetNamedStr(Mapi.PSETID_Common, 0x8534);
            set => SetNamed(Mapi.PSETID_Common, 0x8534, Mapi.PT_UNICODE, value);
        }
        public MapiSensitivity Sensitivity
        {
            get => (MapiSensitivity)(Get(PR_SENSITIVITY) is int i ? i : 0);
            set => Set(PR_SENSITIVITY, (int)value);
        }

        internal static string HtmlToText(string html)
        {
            if (html == null) return null;
            var s = Regex.Replace(html, @"<(script|style|head)[^>]*>.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<br\s*/?>|</p\s*>|</div\s*>|</tr\s*>|</h\d\s*>|</li\s*>", "\r\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]+>", "");
            return System.Net.WebUtility.HtmlDecode(s).Trim();
        }
    }

    public partial class MapiMessage : MapiMessageItemBase, IMapiMessageItem, IDisposable
    {
        internal const long PR_MESSAGE_DELIVERY_TIME = 0x0E060040, PR_CLIENT_SUBMIT_TIME = 0x00390040, PR_MESSAGE_FLAGS = 0x0E070003,
            PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001F, PR_SENDER_NAME = 0x0C1A001F, PR_SENDER_EMAIL_ADDRESS = 0x0C1F001F,
            PR_SENDER_ADDRTYPE = 0x0C1E001F, PR_SENDER_SMTP_ADDRESS = 0x5D01001F, PR_SENT_REPRESENTING_NAME = 0x0042001F,
            PR_SENT_REPRESENTING_EMAIL_ADDRESS = 0x0065001F, PR_SENT_REPRESENTING_ADDRTYPE = 0x0064001F,
            PR_SENT_REPRESENTING_SMTP_ADDRESS = 0x5D02001F, PR_INTERNET_MESSAGE_ID = 0x1035001F, PR_CREATION_TIME = 0x30070040,
            PR_LAST_MODIFICATION_TIME = 0x30080040;

        public MapiMessage() { Message = this; }
        /// <summary>
        /// Dispose does nothing in this stub, unlike Aspose.Email, where MapiMessage.Dispose
        /// releases the resources the message holds.
        /// </summary>
        public void Dispose() { }

        public string MessageClass { get => GetStr(PR_MESSAGE_CLASS) ?? "IPM.Note"; set => Set(PR_MESSAGE_CLASS, value); }

        public DateTime DeliveryTime
        {
            get => Get(PR_MESSAGE_DELIVERY_TIME) as DateTime? ?? Get(PR_CLIENT_SUBMIT_TIME) as DateTime? ?? Get(PR_CREATION_TIME) as DateTime? ?? DateTime.MinValue;
            set => Set(PR_MESSAGE_DELIVERY_TIME, value);
        }
        internal DateTime ClientSubmitTime
        {
            get => Get(PR_CLIENT_SUBMIT_TIME) as DateTime? ?? DeliveryTime;
            set => Set(PR_CLIENT_SUBMIT_TIME, value);
        }

        string Display(long tag, MapiRecipientType t)
        {
            var s = GetStr(tag);
            if (s != null || Recipients.Count == 0) return s ?? "";
            return string.Join("; ", Recipients.Where(r => r.RecipientType == t).Select(r => r.DisplayName ?? r.EmailAddress));
        }
        public string DisplayTo { get => Display(MapiPropertyTag.PR_DISPLAY_TO_W, MapiRecipientType.MAPI_TO); set => Set(MapiPropertyTag.PR_DISPLAY_TO_W, value); }
        public string DisplayCc { get => Display(MapiPropertyTag.PR_DISPLAY_CC_W, MapiRecipientType.MAPI_CC); set => Set(MapiPropertyTag.PR_DISPLAY_CC_W, value); }
        public string DisplayBcc { get => Display(MapiPropertyTag.PR_DISPLAY_BCC_W, MapiRecipientType.MAPI_BCC); set => Set(MapiPropertyTag.PR_DISPLAY_BCC_W, value); }

        public MapiMessageFlags Flags
        {
            get => (MapiMessageFlags)(Get(PR_MESSAGE_FLAGS) is int i ? i : 0) | (Attachments.Count > 0 ? MapiMessageFlags.MSGFLAG_HASATTACH : 0);
            set => Set(PR_MESSAGE_FLAGS, (int)value);
        }

        // Transport headers (unfolded), as read from PR_TRANSPORT_MESSAGE_HEADERS.
        public NameValueCollection Headers
        {
            get
            {
                var h = new NameValueCollection();
                var raw = GetStr(PR_TRANSPORT_MESSAGE_HEADERS);
                if (raw == null) return h;
                foreach (var line in Regex.Replace(raw, @"\r?\n[ \t]+", " ").Split('\n'))
                {
                    int c = line.IndexOf(':');
                    if (c > 0 && !line.Substring(0, c).Contains(" ")) h.Add(line.Substring(0, c).Trim(), line.Substring(c + 1).Trim());
                }
                return h;
            }
        }

        public string SenderName { get => GetStr(PR_SENDER_NAME) ?? GetStr(PR_SENT_REPRESENTING_NAME); set => Set(PR_SENDER_NAME, value); }
        public string SenderEmailAddress { get => GetStr(PR_SENDER_EMAIL_ADDRESS) ?? GetStr(PR_SENT_REPRESENTING_EMAIL_ADDRESS); set => Set(PR_SENDER_EMAIL_ADDRESS, value); }
        public string SenderAddressType { get => GetStr(PR_SENDER_ADDRTYPE) ?? GetStr(PR_SENT_REPRESENTING_ADDRTYPE); set => Set(PR_SENDER_ADDRTYPE, value); }
        public string SenderSmtpAddress
        {
            get => GetStr(PR_SENDER_SMTP_ADDRESS) ?? (string.Equals(SenderAddressType, "SMTP", StringComparison.OrdinalIgnoreCase) ? SenderEmailAddress : null);
            set => Set(PR_SENDER_SMTP_ADDRESS, value);
        }
        public string SentRepresentingEmailAddress { get => GetStr(PR_SENT_REPRESENTING_EMAIL_ADDRESS); set => Set(PR_SENT_REPRESENTING_EMAIL_ADDRESS, value); }
        public string SentRepresentingSmtpAddress
        {
            get => GetStr(PR_SENT_REPRESENTING_SMTP_ADDRESS) ?? (string.Equals(GetStr(PR_SENT_REPRESENTING_ADDRTYPE), "SMTP", StringComparison.OrdinalIgnoreCase) ? SentRepresentingEmailAddress : null);
            set => Set(PR_SENT_REPRESENTING_SMTP_ADDRESS, value);
        }
        internal string SentRepresentingName => GetStr(PR_SENT_REPRESENTING_NAME);

        // Best readable sender address: SMTP forms first.
        internal string FromAddress => SenderSmtpAddress ?? SentRepresentingSmtpAddress ?? SenderEmailAddress ?? SentRepresentingEmailAddress;
    }

    public partial class MapiRecipient : MapiPropertyContainer
    {
        internal const long PR_DISPLAY_NAME = 0x3001001F, PR_ADDRTYPE = 0x3002001F, PR_EMAIL_ADDRESS = 0x3003001F,
            PR_RECIPIENT_TYPE = 0x0C150003, PR_SMTP_ADDRESS = 0x39FE001F;
        public MapiRecipient() { }
        internal MapiRecipient(string email, string name, MapiRecipientType type)
        {
            EmailAddress = email; DisplayName = string.IsNullOrEmpty(name) ? email : name; AddressType = "SMTP"; RecipientType = type;
            Set(PR_SMTP_ADDRESS, email);
        }
        public string AddressType { get => GetStr(PR_ADDRTYPE); set => Set(PR_ADDRTYPE, value); }
        public string DisplayName { get => GetStr(PR_DISPLAY_NAME); set => Set(PR_DISPLAY_NAME, value); }
        public string EmailAddress { get => GetStr(PR_EMAIL_ADDRESS) ?? GetStr(PR_SMTP_ADDRESS); set => Set(PR_EMAIL_ADDRESS, value); }
        public MapiRecipientType RecipientType { get => (MapiRecipientType)(Get(PR_RECIPIENT_TYPE) is int i ? i : 1); set => Set(PR_RECIPIENT_TYPE, (int)value); }
        internal string SmtpAddress => GetStr(PR_SMTP_ADDRESS) ?? (string.Equals(AddressType, "SMTP", StringComparison.OrdinalIgnoreCase) || EmailAddress?.Contains("@") == true ? EmailAddress : null);
        public override string ToString() => DisplayName;
    }

    public partial class MapiRecipientCollection : List<MapiRecipient> { }
    public partial class MapiAttachmentCollection : List<MapiAttachment> { }

    // What an attachment holds: its bytes, or an embedded message.
    public partial class MapiAttachmentContent
    {
        internal byte[] Data;
        internal MapiMessage Message;
    }

    public partial class MapiAttachment : MapiPropertyContainer
    {
        internal const long PR_ATTACH_DATA_BIN = 0x37010102, PR_ATTACH_DATA_OBJ = 0x3701000D, PR_ATTACH_METHOD = 0x37050003,
            PR_ATTACH_FILENAME = 0x3704001F, PR_ATTACH_LONG_FILENAME = 0x3707001F, PR_ATTACH_MIME_TAG = 0x370E001F,
            PR_ATTACH_CONTENT_ID = 0x3712001F, PR_DISPLAY_NAME = 0x3001001F, PR_ATTACH_EXTENSION = 0x3703001F,
            PR_ATTACH_FLAGS = 0x37140003, PR_ATTACHMENT_HIDDEN = 0x7FFE000B;
        public MapiAttachment() { }

        MapiMessage embedded;
        // An embedded message (PR_ATTACH_METHOD 5, ATTACH_EMBEDDED_MSG); set it to attach a message.
        internal MapiMessage EmbeddedMessage
        {
            get => embedded;
            set { embedded = value; if (value != null) { Set(PR_ATTACH_METHOD, 5); Properties.Remove(PR_ATTACH_DATA_BIN); } }
        }

        public byte[] BinaryData
        {
            get => Find(PR_ATTACH_DATA_BIN)?.Data;
            set { Properties[PR_ATTACH_DATA_BIN] = value == null ? null : new MapiProperty(PR_ATTACH_DATA_BIN, value); if (Find(PR_ATTACH_METHOD) == null) Set(PR_ATTACH_METHOD, 1); }
        }
        public MapiAttachmentContent Content =>
            embedded != null || BinaryData != null ? new MapiAttachmentContent { Data = BinaryData, Message = embedded } : null;
        public string DisplayName { get => GetStr(PR_DISPLAY_NAME) ?? embedded?.Subject; set => Set(PR_DISPLAY_NAME, value); }
        public string FileName { get => GetStr(PR_ATTACH_FILENAME); set => Set(PR_ATTACH_FILENAME, value); }
        public string LongFileName
        {
            get
            {
                var n = GetStr(PR_ATTACH_LONG_FILENAME) ?? GetStr(PR_ATTACH_FILENAME);
                if (n == null && embedded != null) n = (GetStr(PR_DISPLAY_NAME) ?? embedded.Subject ?? "message") + ".msg";
                return n;
            }
            set => Set(PR_ATTACH_LONG_FILENAME, value);
        }
        public string MimeTag { get => GetStr(PR_ATTACH_MIME_TAG); set => Set(PR_ATTACH_MIME_TAG, value); }
        internal string ContentId { get => GetStr(PR_ATTACH_CONTENT_ID); set => Set(PR_ATTACH_CONTENT_ID, value); }
        internal string Name => GetStr(PR_ATTACH_LONG_FILENAME) ?? GetStr(PR_ATTACH_FILENAME) ?? DisplayName ?? "attachment";

        // Writes the attachment's bytes, or an embedded message as MSG.
        public void Save(string fileName)
        {
            using (var f = File.Create(fileName)) Save(f);
        }
        public void Save(Stream s)
        {
            if (embedded != null) MsgFile.Write(embedded, s);
            else { var d = BinaryData ?? new byte[0]; s.Write(d, 0, d.Length); }
        }
    }
}
