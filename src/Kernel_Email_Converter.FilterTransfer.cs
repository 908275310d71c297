/*
 * Builds a contact, calendar or task filter object from the static filter values held in
 * ClassForValueStore and writes it as indented JSON to Outlook\Outlook_Flter.tmp under the
 * application folder. All three methods follow the same path: copy flags as they are, upper-case
 * the text criteria, copy date values unchanged, then serialize. They share one output path opened
 * with FileMode.Create, so each call replaces whatever the last call wrote. Any exception is shown
 * in a message box owned by this form and then swallowed.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Windows.Forms;
namespace RenbeRix
{
    public partial class Kernel_Email_Converter: Form
    {

        /// <summary>
        /// Copies the shared filter store into a contact filter and writes it as indented JSON to
        /// Outlook\Outlook_Flter.tmp under the application folder. Any exception ends the method
        /// after showing its message, so callers get no sign of whether the file was written.
        /// </summary>
        private void funToTransferContactFilter()
        {
            try
            {
                SerializableContactMapiFilter mapiFilter = new SerializableContactMapiFilter();

                // Contact fields are filled from the store's From, To, CC, BCC, Subject and Body
                // slots in that order: Name, City, Email, Contact, JobTitle and Company. Each pair
                // is a flag plus text. ToUpper uses the current culture, so "smith" is stored as
                // "SMITH". A null store string throws NullReferenceException here, which ends in
                // the catch.
                mapiFilter.b_Name = ClassForValueStore.boolviewFilterFrom;
                mapiFilter.strName = ClassForValueStore.strviewFilterFrom.ToUpper();

                mapiFilter.b_City = ClassForValueStore.boolviewFilterTo;
                mapiFilter.strCity = ClassForValueStore.strviewFilterTo.ToUpper();

                mapiFilter.b_Email = ClassForValueStore.boolviewFilterCC;
                mapiFilter.strEmail = ClassForValueStore.strviewFilterCC.ToUpper();

                mapiFilter.b_Contact = ClassForValueStore.boolviewFilterBCC;
                mapiFilter.strContact = ClassForValueStore.strviewFilterBCC.ToUpper();

                mapiFilter.b_JobTitle = ClassForValueStore.boolviewFilterSubject;
                mapiFilter.strJobTitle = ClassForValueStore.strviewFilterSubject.ToUpper();

                mapiFilter.b_Company = ClassForValueStore.boolviewFilterBody;
                mapiFilter.strCompany = ClassForValueStore.strviewFilterBody.ToUpper();

                // The three attachment flags are copied without change: a general switch and the
                // has and no choices.
                mapiFilter.b_Attachment = ClassForValueStore.boolviewFilterAttachment;
                mapiFilter.b_HasAttachment = ClassForValueStore.boolviewFilterHasAttachment;
                mapiFilter.b_NoAttachment = ClassForValueStore.boolviewFilterNoAttachment;

                // Date flags and both bounds are copied as stored, with no upper-casing or
                // checking that From comes before To.
                mapiFilter.b_Date = ClassForValueStore.boolviewFilterDate;
                mapiFilter.b_DateFrom = ClassForValueStore.boolviewFilterDateFrom;
                mapiFilter.b_DateTo = ClassForValueStore.boolviewFilterDateTo;

                mapiFilter.strDateFrom = ClassForValueStore.dtViewFilterFrom;
                mapiFilter.strDateTo = ClassForValueStore.dtViewFilterTo;


                // BaseDirectory normally ends with a backslash, so this gives a doubled separator,
                // which Windows paths accept. The Outlook folder must already exist, or the
                // FileStream throws and the catch reports the error.
                string outlookMapiFileFolder = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook";
                // Path.Combine inserts no extra separator because the folder string does not end
                // with one.
                string jsonFilePathTemp = Path.Combine(outlookMapiFileFolder, "Outlook_Flter.tmp");

                // Serialize Object to JSON
                JsonSerializerOptions options;
                options = new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.Create(UnicodeRanges.All), // ✅ Allows Devanagari
                    WriteIndented = true // ✅ Pretty Printing
                };
                // FileMode.Create truncates an existing file or creates a new one. Disposing the
                // stream at the end of the using block flushes and closes the file before the
                // method returns.
                using (FileStream stream = new FileStream(jsonFilePathTemp, FileMode.Create, FileAccess.Write))
                {
                    // If serialization throws partway through, the file has already been truncated
                    // and may be left empty or partly written.
                    JsonSerializer.Serialize(stream, mapiFilter, options);
                }

            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Writes a calendar filter to the same temp file as the contact filter, replacing it. The
        /// store's From slot feeds Organizer, and Subject and Body feed their namesakes. Location
        /// takes its flag from boolviewFilterReadUnread but its text from strviewFilterLocation.
        /// </summary>
        private void funToTransferCalenderFilter()
        {
            try
            {
                SerializableCalendarMapiFilter mapiFilter = new SerializableCalendarMapiFilter();
                mapiFilter.b_Organizer = ClassForValueStore.boolviewFilterFrom;
                mapiFilter.strOrganizer = ClassForValueStore.strviewFilterFrom.ToUpper();

                mapiFilter.b_Subject = ClassForValueStore.boolviewFilterSubject;
                mapiFilter.strSubject = ClassForValueStore.strviewFilterSubject.ToUpper();

                mapiFilter.b_Body = ClassForValueStore.boolviewFilterBody;
                mapiFilter.strBody = ClassForValueStore.strviewFilterBody.ToUpper();

                // Only the text is upper-cased. The flag comes from the read/unread slot, as the
                // code stands.
                mapiFilter.b_Location = ClassForValueStore.boolviewFilterReadUnread;
                mapiFilter.strLocation = ClassForValueStore.strviewFilterLocation.ToUpper();

                // The recurrence group uses the Reccurence flag as the general switch, Recursive
                // for has and NRecursive for no.
                mapiFilter.b_Recurrence = ClassForValueStore.boolviewFilterReccurence;
                mapiFilter.b_HasRecurrence = ClassForValueStore.boolviewFilterRecursive;
                mapiFilter.b_NoRecurrence = ClassForValueStore.boolviewFilterNRecursive;

                mapiFilter.b_Attachment = ClassForValueStore.boolviewFilterAttachment;
                mapiFilter.b_HasAttachment = ClassForValueStore.boolviewFilterHasAttachment;
                mapiFilter.b_NoAttachment = ClassForValueStore.boolviewFilterNoAttachment;

                // Start-date values come from the SD slots, end-date values from the ED slots, and
                // the general date values from the plain From/To slots. All are copied unchanged.
                mapiFilter.b_StartDate = ClassForValueStore.boolviewFilterSDate;
                mapiFilter.b_StartDateFrom = ClassForValueStore.boolviewFilterSDateFrom;
                mapiFilter.b_StartDateTo = ClassForValueStore.boolviewFilterSDateTo;
                mapiFilter.strStartDateFrom = ClassForValueStore.dtViewFilterSDFrom;
                mapiFilter.strStartDateTo = ClassForValueStore.dtViewFilterSDTo;

                mapiFilter.b_EndDate = ClassForValueStore.boolviewFilterEDate;
                mapiFilter.b_EndDateFrom = ClassForValueStore.boolviewFilterEDateFrom;
                mapiFilter.b_EndDateTo = ClassForValueStore.boolviewFilterEDateTo;
                mapiFilter.strEndDateFrom = ClassForValueStore.dtViewFilterEDFrom;
                mapiFilter.strEndDateTo = ClassForValueStore.dtViewFilterEDTo;

                mapiFilter.b_Date = ClassForValueStore.boolviewFilterDate;
                mapiFilter.b_DateFrom = ClassForValueStore.boolviewFilterDateFrom;
                mapiFilter.b_DateTo = ClassForValueStore.boolviewFilterDateTo;
                mapiFilter.strDateFrom = ClassForValueStore.dtViewFilterFrom;
                mapiFilter.strDateTo = ClassForValueStore.dtViewFilterTo;


                // This path is identical to the other two methods, so whichever method ran last
                // decides the file's contents.
                string outlookMapiFileFolder = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook";
                string jsonFilePathTemp = Path.Combine(outlookMapiFileFolder, "Outlook_Flter.tmp");

                // Serialize Object to JSON
                JsonSerializerOptions options;
                options = new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.Create(UnicodeRanges.All), // ✅ Allows Devanagari
                    WriteIndented = true // ✅ Pretty Printing
                };
                using (FileStream stream = new FileStream(jsonFilePathTemp, FileMode.Create, FileAccess.Write))
                {
                    JsonSerializer.Serialize(stream, mapiFilter, options);
                }

            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Writes a task filter to the same temp file, replacing any earlier contents. The store's
        /// From slot feeds Owner, and Subject and Body feed their namesakes. The end-date slots
        /// feed the due-date group.
        /// </summary>
        private void funToTransferTaskFilter()
        {
            try
            {
                SerializableTaskMapiFilter mapiFilter = new SerializableTaskMapiFilter();
                mapiFilter.b_Owner = ClassForValueStore.boolviewFilterFrom;
                mapiFilter.strOwner = ClassForValueStore.strviewFilterFrom.ToUpper();

                mapiFilter.b_Subject = ClassForValueStore.boolviewFilterSubject;
                mapiFilter.strSubject = ClassForValueStore.strviewFilterSubject.ToUpper();

                mapiFilter.b_Body = ClassForValueStore.boolviewFilterBody;
                mapiFilter.strBody = ClassForValueStore.strviewFilterBody.ToUpper();

                mapiFilter.b_Recurrence = ClassForValueStore.boolviewFilterReccurence;
                mapiFilter.b_HasRecurrence = ClassForValueStore.boolviewFilterRecursive;
                mapiFilter.b_NoRecurrence = ClassForValueStore.boolviewFilterNRecursive;

                // Recipient flags reuse the read-state slots: the general switch from ReadUnread,
                // HasRecepient from Unread and NoRecepient from Read.
                mapiFilter.b_Recepient = ClassForValueStore.boolviewFilterReadUnread;
                mapiFilter.b_HasRecepient = ClassForValueStore.boolviewFilterUnread;
                mapiFilter.b_NoRecepient = ClassForValueStore.boolviewFilterRead;
                mapiFilter.b_Attachment = ClassForValueStore.boolviewFilterAttachment;
                mapiFilter.b_HasAttachment = ClassForValueStore.boolviewFilterHasAttachment;
                mapiFilter.b_NoAttachment = ClassForValueStore.boolviewFilterNoAttachment;

                mapiFilter.b_StartDate = ClassForValueStore.boolviewFilterSDate;
                mapiFilter.b_StartDateFrom = ClassForValueStore.boolviewFilterSDateFrom;
                mapiFilter.b_StartDateTo = ClassForValueStore.boolviewFilterSDateTo;
                mapiFilter.strStartDateFrom = ClassForValueStore.dtViewFilterSDFrom;
                mapiFilter.strStartDateTo = ClassForValueStore.dtViewFilterSDTo;

                // Due-date values are taken from the same ED slots that the calendar filter uses
                // for its end date.
                mapiFilter.b_DueDate = ClassForValueStore.boolviewFilterEDate;
                mapiFilter.b_DueDateFrom = ClassForValueStore.boolviewFilterEDateFrom;
                mapiFilter.b_DueDateTo = ClassForValueStore.boolviewFilterEDateTo;
                mapiFilter.strDueDateFrom = ClassForValueStore.dtViewFilterEDFrom;
                mapiFilter.strDueDateTo = ClassForValueStore.dtViewFilterEDTo;

                mapiFilter.b_Date = ClassForValueStore.boolviewFilterDate;
                mapiFilter.b_DateFrom = ClassForValueStore.boolviewFilterDateFrom;
                mapiFilter.b_DateTo = ClassForValueStore.boolviewFilterDateTo;
                mapiFilter.strDateFrom = ClassForValueStore.dtViewFilterFrom;
                mapiFilter.strDateTo = ClassForValueStore.dtViewFilterTo;


                // Same file and options as the contact and calendar methods. Errors are reported
                // only through the message box, so the caller cannot tell whether the file was
                // written.
                string outlookMapiFileFolder = AppDomain.CurrentDomain.BaseDirectory + "\\Outlook";
                string jsonFilePathTemp = Path.Combine(outlookMapiFileFolder, "Outlook_Flter.tmp");

                // Serialize Object to JSON
                JsonSerializerOptions options;
                options = new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.Create(UnicodeRanges.All), // ✅ Allows Devanagari
                    WriteIndented = true // ✅ Pretty Printing
                };
                using (FileStream stream = new FileStream(jsonFilePathTemp, FileMode.Create, FileAccess.Write))
                {
                    JsonSerializer.Serialize(stream, mapiFilter, options);
                }

            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, CForLaunchUp.m_Universal_Name, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
    }
}
