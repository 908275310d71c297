// Stand-in for Aspose.Email (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Calendar;
namespace Aspose.Email
{
    public partial class Attachment
    {
        public string Name { get; set; }
        public void Save(string fileName) { }
        public void Save(Stream stream) { }
    }
    public partial class AttachmentCollection : System.Collections.ObjectModel.Collection<Aspose.Email.Attachment>
    {
    }
    public partial class EmlLoadOptions : Aspose.Email.LoadOptions
    {
        public EmlLoadOptions() { }
        public bool PreserveTnefAttachments { get; set; }
    }
    public partial class EmlSaveOptions : Aspose.Email.SaveOptions
    {
        protected EmlSaveOptions() { }
        public EmlSaveOptions(MailMessageSaveType saveType) { }
        public FileCompatibilityMode FileCompatibilityMode { get; set; }
        public bool PreserveEmbeddedMessageFormat { get; set; }
        public bool PreserveSignedContent { get; set; }
    }
    public partial class EmlxLoadOptions : Aspose.Email.LoadOptions
    {
        public EmlxLoadOptions() { }
        public bool PreserveEmbeddedMessageFormat { get; set; }
    }
    [System.Flags] public enum FileCompatibilityMode
    {
        PreserveTnefAttachments,
    }
    [System.Flags] public enum HtmlFormatOptions
    {
        DisplayAsOutlook,
        RenderCalendarEvent,
        RenderTaskFields,
        RenderVCardInfo,
        WriteHeader,
    }
    public partial class HtmlSaveOptions : Aspose.Email.SaveOptions
    {
        public HtmlSaveOptions() { }
        public HtmlFormatOptions HtmlFormatOptions { get; set; }
        public MailMessageSaveType MailMessageSaveType { get; set; }
        public ResourceRenderingMode ResourceRenderingMode { get; set; }
    }
    public abstract partial class LoadOptions
    {
    }
    public partial class MailAddress
    {
        public string DisplayName { get; set; }
    }
    public partial class MailAddressCollection : System.Collections.Generic.List<Aspose.Email.MailAddress>
    {
    }
    public partial class MailMessage : System.IDisposable
    {
        public AttachmentCollection Attachments { get; set; }
        public DateTime Date { get; set; }
        public void Dispose() { }
        public MailAddress From { get; set; }
        public static MailMessage Load(string fileName, LoadOptions options) { throw new System.NotSupportedException(); }
        public static MailMessage Load(Stream stream) { throw new System.NotSupportedException(); }
        public static MailMessage Load(Stream stream, LoadOptions options) { throw new System.NotSupportedException(); }
        public void Save(string fileName, SaveOptions options) { }
        public void Save(Stream stream, SaveOptions options) { }
        public string Subject { get; set; }
        public MailAddressCollection To { get; set; }
    }
    public partial class MailMessageSaveType
    {
        public static MailMessageSaveType EmlFormat { get; set; }
        public static MailMessageSaveType HtmlFormat { get; set; }
        public static MailMessageSaveType MHtmlFormat { get; set; }
    }
    [System.Flags] public enum MhtFormatOptions
    {
        NoEncodeCharacters,
        RenderCalendarEvent,
        RenderTaskFields,
        RenderVCardInfo,
        WriteHeader,
    }
    public partial class MhtSaveOptions : Aspose.Email.SaveOptions
    {
        public MhtSaveOptions() { }
        public MailMessageSaveType MailMessageSaveType { get; set; }
        public MhtFormatOptions MhtFormatOptions { get; set; }
        public bool PreserveOriginalBoundaries { get; set; }
    }
    public partial class MsgLoadOptions : Aspose.Email.LoadOptions
    {
        public MsgLoadOptions() { }
        public bool PreserveTnefAttachments { get; set; }
    }
    public partial class MsgSaveOptions : Aspose.Email.SaveOptions
    {
    }
    public enum ResourceRenderingMode
    {
        SaveToFile,
    }
    public abstract partial class SaveOptions
    {
        public static EmlSaveOptions DefaultEml { get; set; }
        public static MhtSaveOptions DefaultMhtml { get; set; }
        public static MsgSaveOptions DefaultMsgUnicode { get; set; }
    }
}
