// Stand-in for Aspose.Email.Storage.Pst (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Calendar;
namespace Aspose.Email.Storage.Pst
{
    public partial class DateComparisonField
    {
        public void Before(DateTime value) { }
        public void Greater(DateTime value) { }
    }
    public enum FileFormatVersion
    {
        Unicode,
    }
    public partial class FolderInfo
    {
        public void AddMessage(MapiMessage message) { }
        public FolderInfo AddSubFolder(string name, bool createHierarchy) { throw new System.NotSupportedException(); }
        public FolderInfo AddSubFolder(string name, string containerClass) { throw new System.NotSupportedException(); }
        public void ChangeContainerClass(string containerClass) { }
        public string ContainerClass { get; set; }
        public int ContentCount { get; set; }
        public string DisplayName { get; set; }
        public string EntryIdString { get; set; }
        public MessageInfoCollection GetContents() { throw new System.NotSupportedException(); }
        public MessageInfoCollection GetContents(int startIndex, int count) { throw new System.NotSupportedException(); }
        public FolderInfo GetSubFolder(string name) { throw new System.NotSupportedException(); }
        public FolderInfoCollection GetSubFolders() { throw new System.NotSupportedException(); }
        public bool HasSubFolders { get; set; }
        public string RetrieveFullPath() { throw new System.NotSupportedException(); }
    }
    public partial class FolderInfoCollection : System.Collections.Generic.List<Aspose.Email.Storage.Pst.FolderInfo>
    {
    }
    public partial class MessageInfo
    {
        public string EntryIdString { get; set; }
        public string MessageClass { get; set; }
        public string Subject { get; set; }
    }
    public partial class MessageInfoCollection : System.Collections.Generic.List<Aspose.Email.Storage.Pst.MessageInfo>
    {
    }
    public partial class MessageStore
    {
        public void ChangeDisplayName(string displayName) { }
        public string DisplayName { get; set; }
    }
    public partial class PersonalStorage : System.IDisposable
    {
        public static PersonalStorage Create(string fileName, FileFormatVersion version) { throw new System.NotSupportedException(); }
        public void Dispose() { }
        public MapiAttachmentCollection ExtractAttachments(MessageInfo messageInfo) { throw new System.NotSupportedException(); }
        public MapiAttachmentCollection ExtractAttachments(string entryId) { throw new System.NotSupportedException(); }
        public MapiMessage ExtractMessage(string entryId) { throw new System.NotSupportedException(); }
        public MapiMessage ExtractMessage(MessageInfo messageInfo) { throw new System.NotSupportedException(); }
        public IList<string> FindMessages(string parentEntryId) { throw new System.NotSupportedException(); }
        public static PersonalStorage FromFile(string fileName) { throw new System.NotSupportedException(); }
        public static PersonalStorage FromFile(string fileName, bool writable) { throw new System.NotSupportedException(); }
        public FolderInfo GetFolderById(string entryId) { throw new System.NotSupportedException(); }
        public FolderInfo RootFolder { get; set; }
        public MessageStore Store { get; set; }
        public bool TryToGetFolderById(string entryId, out FolderInfo folder) { throw new System.NotSupportedException(); }
    }
    public static partial class PersonalStorageFolderContainerClass
    {
        public static string IPF_NOTE;
    }
    public partial class PersonalStorageQueryBuilder
    {
        public PersonalStorageQueryBuilder() { }
        public StringComparisonField Bcc { get; set; }
        public StringComparisonField Body { get; set; }
        public StringComparisonField Cc { get; set; }
        public StringComparisonField From { get; set; }
        public void HasFlags(MapiMessageFlags flags) { }
        public void HasNoFlags(MapiMessageFlags flags) { }
        public DateComparisonField SentDate { get; set; }
        public StringComparisonField Subject { get; set; }
        public StringComparisonField To { get; set; }
    }
    public partial class StringComparisonField
    {
        public void Contains(string value, bool ignoreCase) { }
    }
}
