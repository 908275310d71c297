// Stand-in for Aspose.Email.Storage.Olm (Outlook for Mac archives) in its plainest working form, mail only.
// An OLM file is a zip archive: the mail folders are the directories below each "com.microsoft.__Messages"
// directory (merged across accounts; without one, the archive's directories), each message is an XML entry
// (<email> with OPFMessageCopy* elements) and its attachments are further entries named by OPFAttachmentURL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Olm
{
    public partial class OlmMessageInfo
    {
        internal OlmMessageInfo(string entry, string subject) { Entry = entry; Subject = subject ?? ""; }
        internal readonly string Entry;
        public string MessageClass => "IPM.Note";
        public string Subject { get; }
    }

    public partial class OlmFolder
    {
        internal OlmStorage Storage;
        internal readonly List<string> Entries = new List<string>();
        public string Name { get; internal set; }
        public string Path { get; internal set; }
        public List<OlmFolder> SubFolders { get; } = new List<OlmFolder>();
        public int MessageCount => Entries.Count;
        public OlmFolder GetSubFolder(string name, bool ignoreCase) => OlmStorage.Find(SubFolders, name, ignoreCase);
        public IEnumerable<OlmMessageInfo> EnumerateMessages() => EnumerateMessages(0, int.MaxValue);
        public IEnumerable<OlmMessageInfo> EnumerateMessages(int startIndex, int count)
            => Entries.Skip(startIndex).Take(count).Select(e => new OlmMessageInfo(e, (string)Storage.Email(e).Element("OPFMessageCopySubject")));
    }

    public partial class OlmStorage : IDisposable
    {
        const string Messages = "com.microsoft.__Messages";
        ZipArchive zip;
        readonly List<OlmFolder> folders = new List<OlmFolder>();

        public static OlmStorage FromFile(string fileName)
        {
            var s = new OlmStorage { zip = ZipFile.OpenRead(fileName) };
            bool hasMessages = s.zip.Entries.Any(e => e.FullName.Split('/').Contains(Messages));
            var byPath = new Dictionary<string, OlmFolder>();
            foreach (var e in s.zip.Entries)
            {
                if (!e.FullName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) continue;
                var parts = e.FullName.Split('/');
                var dirs = parts.Take(parts.Length - 1).ToList();
                int at = dirs.IndexOf(Messages);
                if (hasMessages && at < 0) continue;
                dirs = dirs.Skip(at + 1).ToList();
                if (dirs.Count == 0) continue;
                OlmFolder parent = null;
                for (int i = 0; i < dirs.Count; i++)
                {
                    string path = string.Join("\\", dirs.Take(i + 1));
                    if (!byPath.TryGetValue(path, out var f))
                    {
                        byPath[path] = f = new OlmFolder { Storage = s, Name = dirs[i], Path = path };
                        (parent == null ? s.folders : parent.SubFolders).Add(f);
                    }
                    parent = f;
                }
                parent.Entries.Add(e.FullName);
            }
            return s;
        }

        internal static OlmFolder Find(List<OlmFolder> list, string name, bool ignoreCase)
            => list.FirstOrDefault(f => string.Equals(f.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));

        public List<OlmFolder> GetFolders() => folders.ToList();
        public OlmFolder GetFolder(string name, bool ignoreCase) => Find(folders, name, ignoreCase);

        internal XElement Email(string entry)
        {
            using (var s = zip.GetEntry(entry).Open())
            {
                var root = XDocument.Load(s).Root;
                return root.Name.LocalName == "email" ? root : root.Element("email") ?? root;
            }
        }

        public MapiMessage ExtractMapiMessage(OlmMessageInfo messageInfo)
        {
            var x = Email(messageInfo.Entry);
            var m = new MapiMessage { MessageClass = "IPM.Note", Subject = (string)x.Element("OPFMessageCopySubject") ?? "" };
            string html = (string)x.Element("OPFMessageCopyHTMLBody"), body = (string)x.Element("OPFMessageCopyBody");
            if (html != null) m.BodyHtml = html;
            if (body != null) m.Body = body;
            if (Time(x, "OPFMessageCopySentTime") is DateTime sent) m.ClientSubmitTime = sent;
            if ((Time(x, "OPFMessageCopyReceivedTime") ?? Time(x, "OPFMessageCopySentTime")) is DateTime got) m.DeliveryTime = got;
            var id = (string)x.Element("OPFMessageCopyMessageID");
            if (id != null) m.Set(MapiMessage.PR_INTERNET_MESSAGE_ID, id);
            var from = Addresses(x, "OPFMessageCopyFromAddresses").Concat(Addresses(x, "OPFMessageCopySenderAddress")).FirstOrDefault();
            if (from != null) { m.SenderName = from[1] ?? from[0]; m.SenderEmailAddress = from[0]; m.SenderAddressType = "SMTP"; }
            foreach (var (el, type) in new[] { ("OPFMessageCopyToAddresses", MapiRecipientType.MAPI_TO), ("OPFMessageCopyCCAddresses", MapiRecipientType.MAPI_CC), ("OPFMessageCopyBCCAddresses", MapiRecipientType.MAPI_BCC) })
                foreach (var a in Addresses(x, el)) m.Recipients.Add(new MapiRecipient(a[0], a[1], type));
            foreach (var a in x.Element("OPFMessageCopyAttachmentList")?.Elements("messageAttachment") ?? Enumerable.Empty<XElement>())
            {
                string name = (string)a.Attribute("OPFAttachmentName") ?? "attachment";
                var att = new MapiAttachment { LongFileName = name, FileName = name, DisplayName = name, MimeTag = (string)a.Attribute("OPFAttachmentContentType") };
                if (a.Attribute("OPFAttachmentContentID") != null) att.ContentId = (string)a.Attribute("OPFAttachmentContentID");
                var entry = zip.GetEntry((string)a.Attribute("OPFAttachmentURL") ?? "");
                var data = new MemoryStream();
                if (entry != null) using (var s = entry.Open()) s.CopyTo(data);
                att.BinaryData = data.ToArray();
                m.Attachments.Add(att);
            }
            return m;
        }

        static DateTime? Time(XElement x, string name)
            => DateTime.TryParse((string)x.Element(name), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var d) ? d : (DateTime?)null;

        // [address, name] of each emailAddress element below the named element.
        static IEnumerable<string[]> Addresses(XElement x, string name)
            => (x.Element(name)?.Elements("emailAddress") ?? Enumerable.Empty<XElement>())
                .Select(a => new[] { (string)a.Attribute("OPFContactEmailAddressAddress"), (string)a.Attribute("OPFContactEmailAddressName") })
                .Where(a => !string.IsNullOrEmpty(a[0]));

        public void Dispose() { zip?.Dispose(); zip = null; }
    }
}
