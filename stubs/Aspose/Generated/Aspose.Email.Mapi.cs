// Stand-in for Aspose.Email.Mapi (Aspose, which cannot be had here): declarations generated from the program's calls; behaviour comes in the stand-in files.
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Olm;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Calendar;
namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat
    {
        Msg,
        MsgUnicode,
        VCard,
    }
    public partial class MapiCalendar : Aspose.Email.Mapi.MapiMessageItemBase, Aspose.Email.Mapi.IMapiMessageItem
    {
        public MapiCalendarAttendees Attendees { get; set; }
        public MapiCalendarBusyStatus BusyStatus { get; set; }
        public DateTime EndDate { get; set; }
        public MapiCalendarTimeZone EndDateTimeZone { get; set; }
        public bool IsAllDay { get; set; }
        public string Location { get; set; }
        public MapiElectronicAddress Organizer { get; set; }
        public MapiCalendarEventRecurrence Recurrence { get; set; }
        public int ReminderDelta { get; set; }
        public bool ReminderSet { get; set; }
        public void Save(string fileName, AppointmentSaveFormat format) { }
        public void Save(Stream stream, AppointmentSaveFormat format) { }
        public DateTime StartDate { get; set; }
        public MapiCalendarTimeZone StartDateTimeZone { get; set; }
    }
    public partial class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; }
        public MapiRecipientCollection AppointmentUnsendableRecipients { get; set; }
    }
    public enum MapiCalendarBusyStatus
    {
        Busy,
        Free,
        OutOfOffice,
        Tentative,
    }
    public partial class MapiCalendarEventRecurrence
    {
        public MapiCalendarRecurrencePattern RecurrencePattern { get; set; }
    }
    public partial class MapiCalendarRecurrencePattern
    {
    }
    public partial class MapiCalendarTimeZone
    {
    }
    public partial class MapiContact : Aspose.Email.Mapi.MapiMessageItemBase, Aspose.Email.Mapi.IMapiMessageItem
    {
        protected MapiContact() { }
        public MapiContact(string displayName, string email) { }
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; set; }
        public MapiContactEventPropertySet Events { get; set; }
        public MapiContactNamePropertySet NameInfo { get; set; }
        public MapiContactOtherPropertySet OtherFields { get; set; }
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; set; }
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; set; }
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; }
        public void Save(Stream stream, ContactSaveFormat format) { }
        public void Save(string fileName, ContactSaveFormat format) { }
        public MapiContactTelephonePropertySet Telephones { get; set; }
    }
    public partial class MapiContactElectronicAddress : Aspose.Email.Mapi.MapiElectronicAddress
    {
        public string AddressType { get; set; }
        public string FaxNumber { get; set; }
    }
    public partial class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress BusinessFax { get; set; }
        public MapiContactElectronicAddress Email1 { get; set; }
        public MapiContactElectronicAddress Email2 { get; set; }
        public MapiContactElectronicAddress Email3 { get; set; }
        public MapiContactElectronicAddress HomeFax { get; set; }
        public MapiContactElectronicAddress PrimaryFax { get; set; }
    }
    public partial class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }
    public enum MapiContactGender
    {
        Female,
        Unspecified,
    }
    public partial class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string DisplayNamePrefix { get; set; }
        public string Generation { get; set; }
        public string GivenName { get; set; }
        public string Initials { get; set; }
        public string MiddleName { get; set; }
        public string Nickname { get; set; }
        public string Surname { get; set; }
    }
    public partial class MapiContactOtherPropertySet
    {
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
    }
    public partial class MapiContactPersonalInfoPropertySet
    {
        public string Account { get; set; }
        public string[] Children { get; set; }
        public string FreeBusyLocation { get; set; }
        public MapiContactGender Gender { get; set; }
        public string GovernmentIdNumber { get; set; }
        public string Hobbies { get; set; }
        public string Language { get; set; }
        public string Location { get; set; }
        public string OrganizationalIdNumber { get; set; }
        public string ReferredByName { get; set; }
        public string SpouseName { get; set; }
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
    }
    public partial class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; set; }
        public MapiContactPhysicalAddress OtherAddress { get; set; }
        public MapiContactPhysicalAddress WorkAddress { get; set; }
    }
    public partial class MapiContactProfessionalPropertySet
    {
        public string Assistant { get; set; }
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
    }
    public partial class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }
    public partial class MapiDistributionList : Aspose.Email.Mapi.MapiMessageItemBase, Aspose.Email.Mapi.IMapiMessageItem
    {
        public string DisplayName { get; set; }
        public MapiDistributionListMemberCollection Members { get; set; }
    }
    public partial class MapiDistributionListMember
    {
        public string AddressType { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
    }
    public partial class MapiDistributionListMemberCollection : System.Collections.Generic.List<Aspose.Email.Mapi.MapiDistributionListMember>
    {
    }
    public partial class MapiElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string OriginalDisplayName { get; set; }
    }
    public partial class MapiJournal : Aspose.Email.Mapi.MapiMessageItemBase, Aspose.Email.Mapi.IMapiMessageItem
    {
        public string Description { get; set; }
        public TimeSpan Duration { get; set; }
        public DateTime StartTime { get; set; }
    }
    public partial class MapiTask : Aspose.Email.Mapi.MapiMessageItemBase, Aspose.Email.Mapi.IMapiMessageItem
    {
        public int ActualEffort { get; set; }
        public DateTime DateCompleted { get; set; }
        public DateTime DueDate { get; set; }
        public int EstimatedEffort { get; set; }
        public double PercentComplete { get; set; }
        public MapiCalendarRecurrencePattern Recurrence { get; set; }
        public bool ReminderSet { get; set; }
        public DateTime ReminderTime { get; set; }
        public void Save(Stream stream, TaskSaveFormat format) { }
        public DateTime StartDate { get; set; }
        public MapiTaskStatus Status { get; set; }
        public MapiTaskUsers Users { get; set; }
    }
    public enum MapiTaskStatus
    {
        Complete,
        Deferred,
        InProgress,
        NotStarted,
    }
    public partial class MapiTaskUsers
    {
        public MapiRecipientCollection Attendees { get; set; }
        public string Owner { get; set; }
    }
    public enum TaskSaveFormat
    {
        Msg,
    }
}
