// Stand-in for Aspose.Email.Storage.Pst: PersonalStorage, MessageStore, FolderInfo, MessageInfo, their collections,
// FileFormatVersion, PersonalStorageFolderContainerClass and the query builder types.
// A real PST/OST file is read through libpff (Pff.cs); entry ids are, as in a PST, four flag bytes, the store's
// record key (unique to each PST) and the item's node id, in hex.
// No PST writer is at hand, so Create writes the stand-in's own container (PstContainer.cs), which FromFile
// reads back too. Storages opened with FromFile are read-only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }

    public static partial class PersonalStorageFolderContainerClass
    {
        public const string IPF_NOTE = "IPF.Note";
    }

    public partial class MessageStore
    {
        internal MessageStore(string name) { DisplayName = name ?? ""; }
        public string DisplayName { get; private set; }
        public void ChangeDisplayName(string displayName) { DisplayName = displayName ?? ""; }
    }

    public partial class MessageInfo
    {
        internal MessageInfo(string id, string messageClass, string subject) { EntryIdString = id; MessageClass = messageClass ?? ""; Subject = subject ?? ""; }
        public string EntryIdString { get; }
        public string MessageClass { get; }
        public string Subject { get; }
    }

    public partial class MessageInfoCollection : List<MessageInfo> { }
    public partial class FolderInfoCollection : List<FolderInfo> { }

    public partial class FolderInfo
    {
        internal readonly PersonalStorage Storage;
        internal readonly FolderInfo Parent;
        internal readonly List<FolderInfo> Subs = new List<FolderInfo>();
        internal uint Nid;                      // libpff node id
        internal string Dir;                    // container directory ("" for the root)
        internal MessageInfoCollection Items;   // container items (null for libpff folders)
        int count = -1;

        internal FolderInfo(PersonalStorage storage, FolderInfo parent, string id, string name, string containerClass)
        {
            Storage = storage; Parent = parent; EntryIdString = id; DisplayName = name ?? ""; ContainerClass = containerClass ?? "";
            storage.Folders[id] = this;
            parent?.Subs.Add(this);
        }

        public string DisplayName { get; }
        public string EntryIdString { get; }
        public string ContainerClass { get; private set; }
        public bool HasSubFolders => Subs.Count > 0;
        public int ContentCount => Items != null ? Items.Count : count >= 0 ? count : (count = Storage.Pff.With(Nid, Storage.Pff.MessageCount));

        public FolderInfoCollection GetSubFolders() { var c = new FolderInfoCollection(); c.AddRange(Subs); return c; }
        public FolderInfo GetSubFolder(string name) => Subs.FirstOrDefault(s => string.Equals(s.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        public MessageInfoCollection GetContents() => GetContents(0, int.MaxValue);
        public MessageInfoCollection GetContents(int startIndex, int count)
        {
            var c = new MessageInfoCollection();
            if (Items != null) c.AddRange(Items.Skip(startIndex).Take(count));
            else Storage.Pff.With(Nid, item =>
            {
                Storage.Pff.Children(item, true, m =>
                {
                    var p = Storage.Pff.Props(m, 0, 0x001A, 0x0037, 0x3FFD);
                    c.Add(new MessageInfo(Storage.EntryId(Storage.Pff.Id(m)), PffFile.Str(p, 0x001A), PffFile.Str(p, 0x0037)));
                }, startIndex, count);
                return 0;
            });
            return c;
        }

        /// <summary>The display names from below the root down to this folder, each after a backslash.</summary>
        public string RetrieveFullPath() => Parent == null ? "" : Parent.RetrieveFullPath() + "\\" + DisplayName;

        public void ChangeContainerClass(string containerClass) { ContainerClass = containerClass ?? ""; }

        public FolderInfo AddSubFolder(string name, string containerClass)
            => GetSubFolder(name) ?? Storage.Writer.AddFolder(this, name, containerClass);

        /// <summary>With <paramref name="createHierarchy"/>, a backslash-separated path whose missing folders are made.</summary>
        public FolderInfo AddSubFolder(string name, bool createHierarchy)
        {
            if (!createHierarchy) return AddSubFolder(name, PersonalStorageFolderContainerClass.IPF_NOTE);
            FolderInfo f = this;
            foreach (var part in name.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                f = f.AddSubFolder(part, PersonalStorageFolderContainerClass.IPF_NOTE);
            return f;
        }

        public void AddMessage(MapiMessage message) { Storage.Writer.AddMessage(this, message); }
    }

    public partial class PersonalStorage : IDisposable
    {
        internal PffFile Pff;
        internal string StoreKey = "";
        internal string EntryId(uint nid) => "00000000" + StoreKey + nid.ToString("X8");
        internal PstContainer Container;
        internal readonly Dictionary<string, FolderInfo> Folders = new Dictionary<string, FolderInfo>(StringComparer.OrdinalIgnoreCase);

        public FolderInfo RootFolder { get; internal set; }
        public MessageStore Store { get; internal set; }

        internal PstContainer Writer => Container != null && Container.Writable ? Container : throw new NotSupportedException("This storage is open read-only; only storages made with PersonalStorage.Create take new folders and messages.");

        /// <summary>
        /// The version argument is ignored in this stub, unlike Aspose.Email, which creates the PST
        /// in the given format version.
        /// </summary>
        public static PersonalStorage Create(string fileName, FileFormatVersion version) => PstContainer.Create(fileName);

        public static PersonalStorage FromFile(string fileName) => FromFile(fileName, true);
        /// <summary>
        /// The writable argument is ignored here on both paths, unlike Aspose.Email, where it
        /// chooses whether the file is opened for writing.
        /// </summary>
        public static PersonalStorage FromFile(string fileName, bool writable)
        {
            if (PstContainer.Is(fileName)) return PstContainer.Open(fileName);
            var ps = new PersonalStorage { Pff = new PffFile(fileName) };
            try
            {
                ps.Store = new MessageStore(ps.Pff.StoreName());
                ps.StoreKey = ps.Pff.StoreKey();
                ps.RootFolder = ps.Pff.With(0, item => ps.ReadFolder(item, null));
            }
            catch { ps.Dispose(); throw; }
            return ps;
        }

        FolderInfo ReadFolder(IntPtr item, FolderInfo parent)
        {
            uint id = Pff.Id(item);
            var p = Pff.Props(item, 0, 0x3001, 0x3613);
            var f = new FolderInfo(this, parent, EntryId(id), PffFile.Str(p, 0x3001), PffFile.Str(p, 0x3613)) { Nid = id };
            Pff.Children(item, false, sub => ReadFolder(sub, f));
            return f;
        }

        public bool TryToGetFolderById(string entryId, out FolderInfo folder)
        {
            folder = null;
            return entryId != null && Folders.TryGetValue(entryId, out folder);
        }

        public FolderInfo GetFolderById(string entryId)
            => TryToGetFolderById(entryId, out var f) ? f : throw new ArgumentException("No folder with entry id " + entryId);

        public IList<string> FindMessages(string parentEntryId) => GetFolderById(parentEntryId).GetContents().Select(m => m.EntryIdString).ToList();

        public MapiMessage ExtractMessage(MessageInfo messageInfo) => ExtractMessage(messageInfo.EntryIdString);
        public MapiMessage ExtractMessage(string entryId)
        {
            if (Container != null) return Container.Load(entryId);
            return ToMapi(Pff.With(uint.Parse(entryId.Substring(entryId.Length - 8), NumberStyles.HexNumber), Pff.Message));
        }

        public MapiAttachmentCollection ExtractAttachments(MessageInfo messageInfo) => ExtractMessage(messageInfo).Attachments;
        public MapiAttachmentCollection ExtractAttachments(string entryId) => ExtractMessage(entryId).Attachments;

        static MapiMessage ToMapi(PffMessage pm)
        {
            var m = new MapiMessage();
            Fill(m, pm.Props);
            foreach (var r in pm.Recipients) { var mr = new MapiRecipient(); Fill(mr, r); m.Recipients.Add(mr); }
            foreach (var a in pm.Attachments)
            {
                var ma = new MapiAttachment();
                Fill(ma, a.Props);
                if (a.Data != null) ma.Properties[MapiAttachment.PR_ATTACH_DATA_BIN] = new MapiProperty(MapiAttachment.PR_ATTACH_DATA_BIN, a.Data);
                if (a.Embedded != null) ma.EmbeddedMessage = ToMapi(a.Embedded);
                m.Attachments.Add(ma);
            }
            return m;
        }

        static void Fill(MapiPropertyContainer c, List<PffProp> props)
        {
            foreach (var p in props)
                c.Properties[p.Tag] = p.NameGuid == null ? new MapiProperty(p.Tag, p.Data)
                    : p.Name != null ? new MapiNamedProperty(p.Tag, p.Data, p.NameGuid.Value, p.Name)
                    : new MapiNamedProperty(p.Tag, p.Data, p.NameGuid.Value, (int)p.NameLid);
        }

        public void Dispose()
        {
            Pff?.Dispose(); Pff = null;
            Container?.Dispose(); Container = null;
        }
    }

    // The query builder gathers conditions on a message; nothing in the program runs the query.
    public partial class PersonalStorageQueryBuilder
    {
        internal readonly List<Func<MapiMessage, bool>> Conditions = new List<Func<MapiMessage, bool>>();

        public PersonalStorageQueryBuilder()
        {
            From = new StringComparisonField(this, m => m.SenderName + " " + m.SenderEmailAddress);
            To = new StringComparisonField(this, m => m.DisplayTo);
            Cc = new StringComparisonField(this, m => m.DisplayCc);
            Bcc = new StringComparisonField(this, m => m.DisplayBcc);
            Subject = new StringComparisonField(this, m => m.Subject);
            Body = new StringComparisonField(this, m => m.Body);
            SentDate = new DateComparisonField(this, m => m.ClientSubmitTime);
        }
        public StringComparisonField From { get; }
        public StringComparisonField To { get; }
        public StringComparisonField Cc { get; }
        public StringComparisonField Bcc { get; }
        public StringComparisonField Subject { get; }
        public StringComparisonField Body { get; }
        public DateComparisonField SentDate { get; }
        public void HasFlags(MapiMessageFlags flags) => Conditions.Add(m => (m.Flags & flags) == flags);
        public void HasNoFlags(MapiMessageFlags flags) => Conditions.Add(m => (m.Flags & flags) == 0);
    }

    public partial class StringComparisonField
    {
        readonly PersonalStorageQueryBuilder query; readonly Func<MapiMessage, string> field;
        internal StringComparisonField(PersonalStorageQueryBuilder q, Func<MapiMessage, string> f) { query = q; field = f; }
        public void Contains(string value, bool ignoreCase)
            => query.Conditions.Add(m => (field(m) ?? "").IndexOf(value ?? "", ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) >= 0);
    }

    public partial class DateComparisonField
    {
        readonly PersonalStorageQueryBuilder query; readonly Func<MapiMessage, DateTime> field;
        internal DateComparisonField(PersonalStorageQueryBuilder q, Func<MapiMessage, DateTime> f) { query = q; field = f; }
        public void Before(DateTime value) => query.Conditions.Add(m => field(m) < value);
        public void Greater(DateTime value) => query.Conditions.Add(m => field(m) > value);
    }
}
