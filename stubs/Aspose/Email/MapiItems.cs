// Stand-in for Aspose.Email's Outlook item views (MapiContact, MapiCalendar, MapiTask, MapiJournal,
// MapiDistributionList and their property sets): each views the property bag of the MapiMessage it came from
// (MapiMessage.ToMapiMessageItem) through the [MS-OXOCNTC], [MS-OXOCAL], [MS-OXOTASK] and [MS-OXOJRNL] properties;
// contacts write vCard 3.0, calendar items iCalendar (RFC 5545), all of them MSG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Aspose.Email.Calendar;

namespace Aspose.Email.Calendar
{
    /// <summary>
    /// Outlook contact, appointment, task, journal and distribution-list items are read here as
    /// live views over a message's property bag: each property reads its tagged or named property
    /// on every access, and each Save either writes the message as MSG or writes vCard or iCalendar
    /// text built by ItemText. Almost every item and property-set member has only a getter, unlike
    /// Aspose.Email, where contact, calendar and task properties can also be set.
    /// </summary>
    public enum AppointmentSaveFormat { Ics, Msg }
}

namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat { VCard, Msg, MsgUnicode }
    public enum TaskSaveFormat { Msg }
    public enum MapiCalendarBusyStatus { Free = 0, Tentative = 1, Busy = 2, OutOfOffice = 3, WorkingElsewhere = 4 }
    public enum MapiContactGender { Unspecified = 0, Female = 1, Male = 2 }
    public enum MapiTaskStatus { NotStarted = 0, InProgress = 1, Complete = 2, WaitingOnOthers = 3, Deferred = 4 }

    // Reads and writes a container's properties for the property-set classes.
    public abstract class MapiPropertySetBase
    {
        internal MapiPropertyContainer C;
        internal string S(long tag) => C.GetStr(tag);
        internal void S(long tag, string v) => C.Set(tag, v);
        internal string A(int lid) => C.GetNamedStr(Mapi.PSETID_Address, lid);
        internal void A(int lid, string v) => C.SetNamed(Mapi.PSETID_Address, lid, Mapi.PT_UNICODE, v);
        internal DateTime T(long tag) => C.Get(tag) as DateTime? ?? DateTime.MinValue;
    }

    public partial class MapiElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string OriginalDisplayName { get; set; }
        public override string ToString() => EmailAddress;
    }
    public partial class MapiContactElectronicAddress : MapiElectronicAddress
    {
        public string AddressType { get; set; }
        public string FaxNumber { get; set; }
    }

    public partial class MapiContactElectronicAddressPropertySet : MapiPropertySetBase
    {
        MapiContactElectronicAddress Get(int lid, long faxTag = 0)
        {
            var e = new MapiContactElectronicAddress { DisplayName = A(lid), AddressType = A(lid + 2), EmailAddress = A(lid + 3), OriginalDisplayName = A(lid + 4), FaxNumber = faxTag == 0 ? null : S(faxTag) };
            return e.EmailAddress == null && e.FaxNumber == null && e.DisplayName == null ? null : e;
        }
        public MapiContactElectronicAddress Email1 => Get(0x8080);
        public MapiContactElectronicAddress Email2 => Get(0x8090);
        public MapiContactElectronicAddress Email3 => Get(0x80A0);
        public MapiContactElectronicAddress BusinessFax => Get(0x80B0, 0x3A24001F);
        public MapiContactElectronicAddress HomeFax => Get(0x80C0, 0x3A25001F);
        public MapiContactElectronicAddress PrimaryFax => Get(0x80D0, 0x3A23001F);
        internal void SetEmail1(string name, string email) { A(0x8080, name); A(0x8082, "SMTP"); A(0x8083, email); A(0x8084, email); }
    }

    public partial class MapiContactEventPropertySet : MapiPropertySetBase
    {
        public DateTime Birthday => T(0x3A420040);
        public DateTime WeddingAnniversary => T(0x3A410040);
    }

    public partial class MapiContactNamePropertySet : MapiPropertySetBase
    {
        public string DisplayName { get => S(0x3001001F); set => S(0x3001001F, value); }
        public string DisplayNamePrefix => S(0x3A45001F);
        public string Generation => S(0x3A05001F);
        public string GivenName => S(0x3A06001F);
        public string Initials => S(0x3A0A001F);
        public string MiddleName => S(0x3A44001F);
        public string Nickname => S(0x3A4F001F);
        public string Surname => S(0x3A11001F);
    }

    public partial class MapiContactOtherPropertySet : MapiPropertySetBase
    {
        public string UserField1 => A(0x804F);
        public string UserField2 => A(0x8050);
        public string UserField3 => A(0x8051);
        public string UserField4 => A(0x8052);
    }

    public partial class MapiContactPersonalInfoPropertySet : MapiPropertySetBase
    {
        public string Account => S(0x3A00001F);
        public string[] Children => C.Get(0x3A58101F) as string[];
        public string FreeBusyLocation => A(0x80D8);
        public MapiContactGender Gender => (MapiContactGender)Convert.ToInt32(C.Get(0x3A4D0002) ?? 0);
        public string GovernmentIdNumber => S(0x3A07001F);
        public string Hobbies => S(0x3A43001F);
        public string Language => S(0x3A0C001F);
        public string Location => S(0x3A0D001F);
        public string OrganizationalIdNumber => S(0x3A10001F);
        public string ReferredByName => S(0x3A47001F);
        public string SpouseName => S(0x3A48001F);
        internal string PersonalHomePage => S(0x3A50001F);
        internal string BusinessHomePage => S(0x3A51001F);
    }

    public partial class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string PostOfficeBox { get; set; }
        public string PostalCode { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
        internal bool IsEmpty => new[] { Address, City, Country, PostOfficeBox, PostalCode, StateOrProvince, Street }.All(string.IsNullOrEmpty);
        internal string Full => !string.IsNullOrEmpty(Address) ? Address :
            string.Join("\n", new[] { PostOfficeBox, Street, string.Join(" ", new[] { City, StateOrProvince, PostalCode }.Where(s => !string.IsNullOrEmpty(s))), Country }.Where(s => !string.IsNullOrEmpty(s)));
    }

    public partial class MapiContactPhysicalAddressPropertySet : MapiPropertySetBase
    {
        public MapiContactPhysicalAddress HomeAddress => new MapiContactPhysicalAddress { Address = A(0x801A), Street = S(0x3A5D001F), City = S(0x3A59001F), StateOrProvince = S(0x3A5C001F), PostalCode = S(0x3A5B001F), Country = S(0x3A5A001F), PostOfficeBox = S(0x3A5E001F) };
        public MapiContactPhysicalAddress WorkAddress => new MapiContactPhysicalAddress { Address = A(0x801B), Street = A(0x8045), City = A(0x8046), StateOrProvince = A(0x8047), PostalCode = A(0x8048), Country = A(0x8049), PostOfficeBox = A(0x804A) };
        public MapiContactPhysicalAddress OtherAddress => new MapiContactPhysicalAddress { Address = A(0x801C), Street = S(0x3A63001F), City = S(0x3A5F001F), StateOrProvince = S(0x3A62001F), PostalCode = S(0x3A61001F), Country = S(0x3A60001F), PostOfficeBox = S(0x3A64001F) };
    }

    public partial class MapiContactProfessionalPropertySet : MapiPropertySetBase
    {
        public string Assistant => S(0x3A30001F);
        public string CompanyName => S(0x3A16001F);
        public string DepartmentName => S(0x3A18001F);
        public string ManagerName => S(0x3A4E001F);
        public string OfficeLocation => S(0x3A19001F);
        public string Profession => S(0x3A46001F);
        public string Title => S(0x3A17001F);
    }

    public partial class MapiContactTelephonePropertySet : MapiPropertySetBase
    {
        public string AssistantTelephoneNumber => S(0x3A2E001F);
        public string Business2TelephoneNumber => S(0x3A1B001F);
        public string BusinessTelephoneNumber => S(0x3A08001F);
        public string CallbackTelephoneNumber => S(0x3A02001F);
        public string CarTelephoneNumber => S(0x3A1E001F);
        public string CompanyMainTelephoneNumber => S(0x3A57001F);
        public string Home2TelephoneNumber => S(0x3A2F001F);
        public string HomeTelephoneNumber => S(0x3A09001F);
        public string IsdnNumber => S(0x3A2D001F);
        public string MobileTelephoneNumber => S(0x3A1C001F);
        public string OtherTelephoneNumber => S(0x3A1F001F);
        public string PagerTelephoneNumber => S(0x3A21001F);
        public string PrimaryTelephoneNumber => S(0x3A1A001F);
        public string RadioTelephoneNumber => S(0x3A1D001F);
        public string TelexNumber => S(0x3A2C001F);
        public string TtyTddPhoneNumber => S(0x3A4B001F);
    }

    public partial class MapiContact : MapiMessageItemBase, IMapiMessageItem
    {
        internal MapiContact(MapiMessage m) { View(m); }
        protected MapiContact() : this(new MapiMessage { MessageClass = "IPM.Contact" }) { }
        public MapiContact(string displayName, string email) : this()
        {
            NameInfo.DisplayName = displayName; Subject = displayName;
            Set(0x3A06001F, displayName);
            if (!string.IsNullOrEmpty(email)) ElectronicAddresses.SetEmail1(displayName, email);
        }
        T Set<T>() where T : MapiPropertySetBase, new() => new T { C = this };
        public MapiContactElectronicAddressPropertySet ElectronicAddresses => Set<MapiContactElectronicAddressPropertySet>();
        public MapiContactEventPropertySet Events => Set<MapiContactEventPropertySet>();
        public MapiContactNamePropertySet NameInfo => Set<MapiContactNamePropertySet>();
        public MapiContactOtherPropertySet OtherFields => Set<MapiContactOtherPropertySet>();
        public MapiContactPersonalInfoPropertySet PersonalInfo => Set<MapiContactPersonalInfoPropertySet>();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses => Set<MapiContactPhysicalAddressPropertySet>();
        public MapiContactProfessionalPropertySet ProfessionalInfo => Set<MapiContactProfessionalPropertySet>();
        public MapiContactTelephonePropertySet Telephones => Set<MapiContactTelephonePropertySet>();

        public void Save(string fileName, ContactSaveFormat format) { using (var f = File.Create(fileName)) Save(f, format); }
        public void Save(Stream stream, ContactSaveFormat format)
        {
            if (format != ContactSaveFormat.VCard) { Message.Save(stream, SaveOptions.DefaultMsgUnicode); return; }
            var b = new UTF8Encoding(false).GetBytes(ItemText.VCard(this));
            stream.Write(b, 0, b.Length);
        }
    }

    public partial class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; internal set; }
        public MapiRecipientCollection AppointmentUnsendableRecipients { get; internal set; } = new MapiRecipientCollection();
    }
    public partial class MapiCalendarEventRecurrence { public MapiCalendarRecurrencePattern RecurrencePattern { get; internal set; } }
    // The recurrence blob (PidLidAppointmentRecur / PidLidTaskRecurrence), kept as read.
    public partial class MapiCalendarRecurrencePattern { internal byte[] Data; }
    // The time zone definition the item was stored with, kept as read.
    public partial class MapiCalendarTimeZone { internal byte[] Data; }

    public partial class MapiCalendar : MapiMessageItemBase, IMapiMessageItem
    {
        /// <summary>
        /// This stub has only this internal constructor, so a calendar item can come only from an
        /// existing message. Aspose.Email's MapiCalendar also has public constructors that build a
        /// new appointment from a location, summary, description and start and end dates.
        /// </summary>
        internal MapiCalendar(MapiMessage m) { View(m); }
        object P(int lid) => GetNamed(Mapi.PSETID_Appointment, lid);
        DateTime D(int lid, long fallback) => P(lid) as DateTime? ?? Get(fallback) as DateTime? ?? DateTime.MinValue;

        public DateTime StartDate => D(0x820D, 0x00600040);
        public DateTime EndDate => D(0x820E, 0x00610040);
        public string Location => P(0x8208) as string;
        public MapiCalendarBusyStatus BusyStatus => (MapiCalendarBusyStatus)(P(0x8205) as int? ?? 2);
        public bool IsAllDay => P(0x8215) as bool? ?? false;
        public bool ReminderSet => GetNamed(Mapi.PSETID_Common, 0x8503) as bool? ?? false;
        public int ReminderDelta => GetNamed(Mapi.PSETID_Common, 0x8501) as int? ?? 0;
        public MapiCalendarTimeZone StartDateTimeZone => Zone(0x825E);
        public MapiCalendarTimeZone EndDateTimeZone => Zone(0x825F);
        MapiCalendarTimeZone Zone(int lid)
        {
            var d = GetNamedProp(Mapi.PSETID_Appointment, lid) ?? GetNamedProp(Mapi.PSETID_Appointment, 0x8233);
            return d == null ? null : new MapiCalendarTimeZone { Data = d.Data };
        }
        public MapiCalendarEventRecurrence Recurrence
        {
            get
            {
                var blob = GetNamedProp(Mapi.PSETID_Appointment, 0x8216);
                if (blob == null && P(0x8223) as bool? != true) return null;
                return new MapiCalendarEventRecurrence { RecurrencePattern = blob == null ? null : new MapiCalendarRecurrencePattern { Data = blob.Data } };
            }
        }
        public MapiElectronicAddress Organizer
        {
            get
            {
                var name = Message.SentRepresentingName ?? Message.SenderName;
                var addr = Message.FromAddress;
                return name == null && addr == null ? null : new MapiElectronicAddress { DisplayName = name, OriginalDisplayName = name, EmailAddress = addr };
            }
        }
        public MapiCalendarAttendees Attendees => new MapiCalendarAttendees { AppointmentRecipients = Recipients };

        public void Save(string fileName, AppointmentSaveFormat format) { using (var f = File.Create(fileName)) Save(f, format); }
        public void Save(Stream stream, AppointmentSaveFormat format)
        {
            if (format == AppointmentSaveFormat.Msg) { Message.Save(stream, SaveOptions.DefaultMsgUnicode); return; }
            var b = new UTF8Encoding(false).GetBytes(ItemText.Ics(this));
            stream.Write(b, 0, b.Length);
        }
    }

    public partial class MapiTaskUsers
    {
        public MapiRecipientCollection Attendees { get; internal set; }
        public string Owner { get; internal set; }
    }

    public partial class MapiTask : MapiMessageItemBase, IMapiMessageItem
    {
        /// <summary>
        /// This stub has only this internal constructor, so a task can come only from an existing
        /// message. Aspose.Email's MapiTask also has a public constructor that builds a new task
        /// from a subject, body, start date and due date.
        /// </summary>
        internal MapiTask(MapiMessage m) { View(m); }
        object P(int lid) => GetNamed(Mapi.PSETID_Task, lid);
        public DateTime StartDate => P(0x8104) as DateTime? ?? DateTime.MinValue;
        public DateTime DueDate => P(0x8105) as DateTime? ?? DateTime.MinValue;
        public DateTime DateCompleted => P(0x810F) as DateTime? ?? DateTime.MinValue;
        public double PercentComplete => (P(0x8102) as double? ?? 0) * 100;
        public int ActualEffort => P(0x8110) as int? ?? 0;
        public int EstimatedEffort => P(0x8111) as int? ?? 0;
        public MapiTaskStatus Status => (MapiTaskStatus)(P(0x8101) as int? ?? 0);
        public bool ReminderSet => GetNamed(Mapi.PSETID_Common, 0x8503) as bool? ?? false;
        public DateTime ReminderTime => GetNamed(Mapi.PSETID_Common, 0x8502) as DateTime? ?? DateTime.MinValue;
        public MapiCalendarRecurrencePattern Recurrence
        {
            get
            {
                var blob = GetNamedProp(Mapi.PSETID_Task, 0x8116);
                return blob == null && P(0x8126) as bool? != true ? null : new MapiCalendarRecurrencePattern { Data = blob?.Data };
            }
        }
        public MapiTaskUsers Users => new MapiTaskUsers { Attendees = Recipients, Owner = P(0x811F) as string };
        public void Save(Stream stream, TaskSaveFormat format) => Message.Save(stream, SaveOptions.DefaultMsgUnicode);
    }

    public partial class MapiJournal : MapiMessageItemBase, IMapiMessageItem
    {
        internal MapiJournal(MapiMessage m) { View(m); }
        public string Description => Body;
        public DateTime StartTime => GetNamed(Mapi.PSETID_Log, 0x8706) as DateTime? ?? DateTime.MinValue;
        public TimeSpan Duration
        {
            get
            {
                if (GetNamed(Mapi.PSETID_Log, 0x8707) is int min) return TimeSpan.FromMinutes(min);
                var end = GetNamed(Mapi.PSETID_Log, 0x8708) as DateTime?;
                return end.HasValue && StartTime > DateTime.MinValue ? end.Value - StartTime : TimeSpan.Zero;
            }
        }
    }

    public partial class MapiDistributionListMember
    {
        public string AddressType { get; internal set; }
        public string DisplayName { get; internal set; }
        public string EmailAddress { get; internal set; }
    }
    public partial class MapiDistributionListMemberCollection : List<MapiDistributionListMember> { }

    public partial class MapiDistributionList : MapiMessageItemBase, IMapiMessageItem
    {
        internal MapiDistributionList(MapiMessage m) { View(m); }
        public string DisplayName => GetStr(0x3001001F) ?? GetNamedStr(Mapi.PSETID_Address, 0x8053) ?? Subject;

        static readonly byte[] OneOffUid = { 0x81, 0x2B, 0x1F, 0xA4, 0xBE, 0xA3, 0x10, 0x19, 0x9D, 0x6E, 0x00, 0xDD, 0x01, 0x0F, 0x54, 0x02 };

        // Members from the one-off entry ids ([MS-OXCDATA] 2.2.5.1) of PidLidDistributionListOneOffMembers.
        public MapiDistributionListMemberCollection Members
        {
            get
            {
                var r = new MapiDistributionListMemberCollection();
                var list = GetNamed(Mapi.PSETID_Address, 0x8054) as byte[][] ?? GetNamed(Mapi.PSETID_Address, 0x8055) as byte[][];
                foreach (var e in list ?? new byte[0][])
                {
                    int at = 0;
                    while (at + 24 <= e.Length && !e.Skip(at + 4).Take(16).SequenceEqual(OneOffUid)) at++; // skips a wrapping entry id's prefix
                    if (at + 24 > e.Length) continue;
                    bool uni = (BitConverter.ToUInt16(e, at + 22) & 0x8000) != 0;
                    int p = at + 24;
                    string Next()
                    {
                        int s = p;
                        if (uni) { while (p + 1 < e.Length && (e[p] != 0 || e[p + 1] != 0)) p += 2; var v = Encoding.Unicode.GetString(e, s, p - s); p += 2; return v; }
                        while (p < e.Length && e[p] != 0) p++;
                        var t = Mapi.Ansi.GetString(e, s, p - s); p++; return t;
                    }
                    r.Add(new MapiDistributionListMember { DisplayName = Next(), AddressType = Next(), EmailAddress = Next() });
                }
                return r;
            }
        }
    }

    // vCard and iCalendar text, and the item fields rendered into HTML and MHTML.
    internal static class ItemText
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static string Esc(string s) => (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\n").Replace("\n", "\\n");

        static void Line(StringBuilder sb, string name, string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            string l = name + ":" + value;
            // fold at 75 characters
            for (int i = 0; i < l.Length; i += i == 0 ? 75 : 74) sb.Append(i == 0 ? "" : " ").Append(l.Substring(i, Math.Min(i == 0 ? 75 : 74, l.Length - i))).Append("\r\n");
        }

        public static string VCard(MapiContact c)
        {
            var sb = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            var n = c.NameInfo;
            string fn = n.DisplayName ?? c.Subject;
            sb.Append("N:" + string.Join(";", new[] { n.Surname, n.GivenName, n.MiddleName, n.DisplayNamePrefix, n.Generation }.Select(Esc)) + "\r\n");
            Line(sb, "FN", Esc(fn));
            Line(sb, "NICKNAME", Esc(n.Nickname));
            var pro = c.ProfessionalInfo;
            if (pro.CompanyName != null || pro.DepartmentName != null) Line(sb, "ORG", Esc(pro.CompanyName) + ";" + Esc(pro.DepartmentName));
            Line(sb, "TITLE", Esc(pro.Title));
            Line(sb, "ROLE", Esc(pro.Profession));
            var t = c.Telephones;
            foreach (var (type, num) in new[] { ("WORK,VOICE", t.BusinessTelephoneNumber), ("WORK,VOICE", t.Business2TelephoneNumber), ("HOME,VOICE", t.HomeTelephoneNumber),
                ("HOME,VOICE", t.Home2TelephoneNumber), ("CELL,VOICE", t.MobileTelephoneNumber), ("PREF,VOICE", t.PrimaryTelephoneNumber), ("CAR,VOICE", t.CarTelephoneNumber),
                ("PAGER", t.PagerTelephoneNumber), ("ISDN", t.IsdnNumber), ("VOICE", t.OtherTelephoneNumber), ("MSG", t.AssistantTelephoneNumber), ("WORK,PREF", t.CompanyMainTelephoneNumber),
                ("VOICE", t.CallbackTelephoneNumber), ("VOICE", t.RadioTelephoneNumber), ("VOICE", t.TtyTddPhoneNumber),
                ("WORK,FAX", c.ElectronicAddresses.BusinessFax?.FaxNumber), ("HOME,FAX", c.ElectronicAddresses.HomeFax?.FaxNumber), ("FAX", c.ElectronicAddresses.PrimaryFax?.FaxNumber) })
                Line(sb, "TEL;TYPE=" + type, Esc(num));
            var e = c.ElectronicAddresses;
            foreach (var a in new[] { e.Email1, e.Email2, e.Email3 })
                if (a?.EmailAddress != null) Line(sb, "EMAIL;TYPE=INTERNET", Esc(string.Equals(a.AddressType, "EX", StringComparison.OrdinalIgnoreCase) ? a.DisplayName ?? a.EmailAddress : a.EmailAddress));
            var ph = c.PhysicalAddresses;
            foreach (var (type, a) in new[] { ("WORK", ph.WorkAddress), ("HOME", ph.HomeAddress), ("POSTAL", ph.OtherAddress) })
                if (!a.IsEmpty)
                {
                    Line(sb, "ADR;TYPE=" + type, string.Join(";", new[] { a.PostOfficeBox, "", a.Street ?? (a.City == null ? a.Address : null), a.City, a.StateOrProvince, a.PostalCode, a.Country }.Select(Esc)));
                    Line(sb, "LABEL;TYPE=" + type, Esc(a.Full));
                }
            var ev = c.Events;
            if (ev.Birthday > DateTime.MinValue) Line(sb, "BDAY", ev.Birthday.ToString("yyyy-MM-dd", Inv));
            if (ev.WeddingAnniversary > DateTime.MinValue) Line(sb, "X-MS-ANNIVERSARY", ev.WeddingAnniversary.ToString("yyyy-MM-dd", Inv));
            Line(sb, "URL;TYPE=WORK", Esc(c.PersonalInfo.BusinessHomePage));
            Line(sb, "URL;TYPE=HOME", Esc(c.PersonalInfo.PersonalHomePage));
            Line(sb, "X-MS-SPOUSE;N", Esc(c.PersonalInfo.SpouseName));
            Line(sb, "X-MS-MANAGER;N", Esc(pro.ManagerName));
            Line(sb, "X-MS-ASSISTANT;N", Esc(pro.Assistant));
            if (c.Categories?.Length > 0) Line(sb, "CATEGORIES", string.Join(",", c.Categories.Select(Esc)));
            Line(sb, "NOTE", Esc(c.Body));
            sb.Append("END:VCARD\r\n");
            return sb.ToString();
        }

        static string Utc(DateTime d) => DateTime.SpecifyKind(d, DateTimeKind.Utc).ToString("yyyyMMdd'T'HHmmss'Z'", Inv);

        public static string Ics(MapiCalendar c)
        {
            var sb = new StringBuilder("BEGIN:VCALENDAR\r\nPRODID:-//RenbeRix//Mail Converter//EN\r\nVERSION:2.0\r\n");
            bool meeting = c.Message.MessageClass.StartsWith("IPM.Schedule", StringComparison.OrdinalIgnoreCase);
            sb.Append(meeting ? "METHOD:REQUEST\r\n" : "METHOD:PUBLISH\r\n").Append("BEGIN:VEVENT\r\n");
            var gid = c.GetNamedProp(new Guid("6ED8DA90-450B-101B-98DA-00AA003F1305"), 0x0003)?.Data;
            string uid = gid != null ? BitConverter.ToString(gid).Replace("-", "")
                : BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(c.Subject + "|" + c.StartDate.Ticks + "|" + c.EndDate.Ticks + "|" + c.Location))).Replace("-", "");
            Line(sb, "UID", uid);
            var stamp = c.Get(MapiMessage.PR_LAST_MODIFICATION_TIME) as DateTime? ?? c.Get(MapiMessage.PR_CREATION_TIME) as DateTime? ?? c.StartDate;
            Line(sb, "DTSTAMP", Utc(stamp));
            if (c.IsAllDay)
            {
                Line(sb, "DTSTART;VALUE=DATE", DateTime.SpecifyKind(c.StartDate, DateTimeKind.Utc).ToLocalTime().ToString("yyyyMMdd", Inv));
                Line(sb, "DTEND;VALUE=DATE", DateTime.SpecifyKind(c.EndDate, DateTimeKind.Utc).ToLocalTime().ToString("yyyyMMdd", Inv));
            }
            else
            {
                if (c.StartDate > DateTime.MinValue) Line(sb, "DTSTART", Utc(c.StartDate));
                if (c.EndDate > DateTime.MinValue) Line(sb, "DTEND", Utc(c.EndDate));
            }
            Line(sb, "SUMMARY", Esc(c.Subject));
            Line(sb, "LOCATION", Esc(c.Location));
            Line(sb, "DESCRIPTION", Esc(c.Body));
            var o = c.Organizer;
            if (o != null) Line(sb, "ORGANIZER" + (o.DisplayName != null ? ";CN=\"" + o.DisplayName.Replace("\"", "'") + "\"" : ""), "mailto:" + o.EmailAddress);
            foreach (var r in c.Recipients)
            {
                string role = r.RecipientType == MapiRecipientType.MAPI_CC ? "OPT-PARTICIPANT" : r.RecipientType == MapiRecipientType.MAPI_BCC ? "NON-PARTICIPANT" : "REQ-PARTICIPANT";
                Line(sb, "ATTENDEE;ROLE=" + role + (r.DisplayName != null ? ";CN=\"" + r.DisplayName.Replace("\"", "'") + "\"" : ""), "mailto:" + (r.SmtpAddress ?? r.EmailAddress));
            }
            Line(sb, "CLASS", c.Sensitivity == MapiSensitivity.Private ? "PRIVATE" : c.Sensitivity == MapiSensitivity.Confidential ? "CONFIDENTIAL" : "PUBLIC");
            Line(sb, "TRANSP", c.BusyStatus == MapiCalendarBusyStatus.Free ? "TRANSPARENT" : "OPAQUE");
            Line(sb, "X-MICROSOFT-CDO-BUSYSTATUS", c.BusyStatus == MapiCalendarBusyStatus.OutOfOffice ? "OOF" : c.BusyStatus.ToString().ToUpperInvariant());
            if (c.Categories?.Length > 0) Line(sb, "CATEGORIES", string.Join(",", c.Categories.Select(Esc)));
            if (c.ReminderSet) sb.Append("BEGIN:VALARM\r\nACTION:DISPLAY\r\nDESCRIPTION:Reminder\r\nTRIGGER:-PT" + c.ReminderDelta + "M\r\nEND:VALARM\r\n");
            sb.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            return sb.ToString();
        }

        static string When(DateTime d) => d <= DateTime.MinValue ? null : DateTime.SpecifyKind(d, DateTimeKind.Utc).ToLocalTime().ToString("dddd, MMMM d, yyyy h:mm tt", Inv);
        static string Day(DateTime d) => d <= DateTime.MinValue ? null : DateTime.SpecifyKind(d, DateTimeKind.Utc).ToLocalTime().ToString("dddd, MMMM d, yyyy", Inv);

        public static IEnumerable<KeyValuePair<string, string>> Fields(MapiMessageItemBase item)
        {
            var f = new List<KeyValuePair<string, string>>();
            void F(string k, string v) { if (!string.IsNullOrEmpty(v)) f.Add(new KeyValuePair<string, string>(k, v)); }
            string Who(IEnumerable<MapiRecipient> rs) => string.Join("; ", rs.Select(r => r.DisplayName ?? r.EmailAddress));
            switch (item)
            {
                case MapiContact c:
                    F("Full Name", c.NameInfo.DisplayName); F("Company", c.ProfessionalInfo.CompanyName); F("Department", c.ProfessionalInfo.DepartmentName);
                    F("Job Title", c.ProfessionalInfo.Title); F("Office", c.ProfessionalInfo.OfficeLocation);
                    F("Email", c.ElectronicAddresses.Email1?.EmailAddress); F("Email 2", c.ElectronicAddresses.Email2?.EmailAddress); F("Email 3", c.ElectronicAddresses.Email3?.EmailAddress);
                    var t = c.Telephones;
                    F("Business", t.BusinessTelephoneNumber); F("Business 2", t.Business2TelephoneNumber); F("Home", t.HomeTelephoneNumber); F("Home 2", t.Home2TelephoneNumber);
                    F("Mobile", t.MobileTelephoneNumber); F("Primary", t.PrimaryTelephoneNumber); F("Other", t.OtherTelephoneNumber); F("Pager", t.PagerTelephoneNumber);
                    F("Car", t.CarTelephoneNumber); F("Assistant", t.AssistantTelephoneNumber); F("Company Main", t.CompanyMainTelephoneNumber);
                    F("Business Fax", c.ElectronicAddresses.BusinessFax?.FaxNumber); F("Home Fax", c.ElectronicAddresses.HomeFax?.FaxNumber);
                    F("Business Address", c.PhysicalAddresses.WorkAddress.Full); F("Home Address", c.PhysicalAddresses.HomeAddress.Full); F("Other Address", c.PhysicalAddresses.OtherAddress.Full);
                    F("Web Page", c.PersonalInfo.BusinessHomePage ?? c.PersonalInfo.PersonalHomePage);
                    F("Birthday", Day(c.Events.Birthday)); F("Anniversary", Day(c.Events.WeddingAnniversary)); F("Spouse/Partner", c.PersonalInfo.SpouseName);
                    break;
                case MapiCalendar a:
                    F("Location", a.Location); F("Start", When(a.StartDate)); F("End", When(a.EndDate)); F("Show Time As", a.BusyStatus.ToString());
                    if (a.Recurrence != null) F("Recurrence", a.GetNamedStr(Mapi.PSETID_Appointment, 0x8232) ?? "Recurring");
                    F("Organizer", a.Organizer?.DisplayName ?? a.Organizer?.EmailAddress);
                    F("Required Attendees", Who(a.Recipients.Where(r => r.RecipientType == MapiRecipientType.MAPI_TO)));
                    F("Optional Attendees", Who(a.Recipients.Where(r => r.RecipientType == MapiRecipientType.MAPI_CC)));
                    if (a.ReminderSet) F("Reminder", a.ReminderDelta + " minutes");
                    break;
                case MapiTask k:
                    F("Start Date", Day(k.StartDate)); F("Due Date", Day(k.DueDate)); F("Status", k.Status.ToString());
                    F("% Complete", k.PercentComplete.ToString("0", Inv) + "%"); F("Date Completed", Day(k.DateCompleted));
                    F("Owner", k.Users.Owner); F("Total Work", k.EstimatedEffort > 0 ? k.EstimatedEffort + " minutes" : null); F("Actual Work", k.ActualEffort > 0 ? k.ActualEffort + " minutes" : null);
                    F("Assigned To", Who(k.Recipients));
                    break;
                case MapiJournal j:
                    F("Entry Type", j.GetNamedStr(Mapi.PSETID_Log, 0x8700)); F("Start", When(j.StartTime)); F("Duration", j.Duration.TotalMinutes + " minutes");
                    break;
                case MapiDistributionList d:
                    F("Name", d.DisplayName); F("Members", string.Join("\n", d.Members.Select(x => x.DisplayName + (x.EmailAddress != null ? " <" + x.EmailAddress + ">" : ""))));
                    break;
            }
            if (item.Categories?.Length > 0) F("Categories", string.Join(", ", item.Categories));
            return f;
        }
    }
}
