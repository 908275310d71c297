/*
 * Turns single Outlook items read through Aspose.Email into CSV row cells: one row for a mail
 * message, one for a contact, and one row per member for a distribution list. Each method appends
 * cells to a list in a fixed order, so a cell's column is its position in that list. Null values
 * become empty strings. HTML bodies go through funToConvertHtmlToPlainText and RTF bodies through
 * a RichTextBox, and other bodies are used as they are. Any exception is logged through WriteLog,
 * and also through WriteLogOuter when m_BoolLogReport is set, and the cells built so far are
 * returned.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace RenbeRix
{
    public partial class Export_Operation_Selected : Form
    {
        /// <summary>
        /// Builds a message row in this order: subject, body, sender name, address and address
        /// type, three To cells, three Cc cells, three Bcc cells, billing, categories, importance,
        /// mileage and sensitivity.
        /// </summary>
        private List<string> funToSaveEmailAsCSVReturnRow(Aspose.Email.Mapi.MapiMessage message)
        {
            // Declared outside the try so the catch can fall through and return whatever was
            // appended before the failure. If the body conversion throws, the caller gets a row
            // holding only the subject.
            List<string> data = new List<string>();
            try
            {
                // Three parallel lists for display names, email addresses and address types. Index
                // i in each one describes the same recipient.
                List<string> lst = new List<string>();
                List<string> lst1 = new List<string>();
                List<string> lst2 = new List<string>();
                data.Add(message.Subject != null ? message.Subject : "");
                // Only the HTML and RTF cases convert the body. Every other body type uses the
                // plain Body property, with null mapped to an empty string.
                if (message.BodyType == BodyContentType.Html)
                {
                    string text = "";
                    text = funToConvertHtmlToPlainText(message.BodyHtml);
                    // Strips a known leading run of words that the HTML-to-text conversion can
                    // leave in front of the body. Replace removes every occurrence of it, not just
                    // the leading one, but it only runs when the text starts with it.
                    if (text.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                    {
                        text = text.Replace("Clean false false false EN-US X-NONE X-NONE ", "");

                    }
                    data.Add(text);
                }
                else if (message.BodyType == BodyContentType.Rtf)
                {
                    string text = "";
                    // Assigning Rtf makes the control parse the RTF, and Text then returns the
                    // plain text. The using block disposes the control for each message. Invalid
                    // RTF makes the Rtf setter throw, which lands in the catch and ends the row
                    // early.
                    using (RichTextBox rtBox = new RichTextBox())
                    {
                        rtBox.Rtf = message.BodyRtf;
                        text = rtBox.Text;
                    }
                    data.Add(text);
                }
                else
                {
                    data.Add(message.Body != null ? message.Body : "");
                }
                data.Add(message.SenderName != null ? message.SenderName : "");

                data.Add(message.SenderEmailAddress != null ? message.SenderEmailAddress : "");

                data.Add(message.SenderAddressType != null ? message.SenderAddressType : "");

                // The recipient collection is scanned three times, once each for To, Cc and Bcc.
                // This keeps the three groups in fixed column positions whatever order the
                // recipients are stored in.
                foreach (var recipient in message.Recipients)
                {
                    if (recipient.RecipientType == MapiRecipientType.MAPI_TO)
                    {
                        lst.Add(recipient.DisplayName);
                        lst1.Add(recipient.EmailAddress);
                        lst2.Add(recipient.AddressType);
                    }
                }
                // Joins each parallel list with "; ". For To recipients named A and B with types
                // SMTP and EX, the cells are "A; B", then their two addresses, then "SMTP; EX".
                // String.Join writes a null element as an empty string, so positions stay aligned.
                // With no To recipients, all three cells are empty.
                data.Add(String.Join("; ", lst));
                data.Add(String.Join("; ", lst1));
                data.Add(String.Join("; ", lst2));
                // The lists are replaced before the Cc pass so that Cc cells do not also hold the
                // To entries.
                lst = new List<string>();
                lst1 = new List<string>();
                lst2 = new List<string>();

                foreach (var recipient in message.Recipients)
                {
                    if (recipient.RecipientType == MapiRecipientType.MAPI_CC)
                    {
                        lst.Add(recipient.DisplayName);
                        lst1.Add(recipient.EmailAddress);
                        lst2.Add(recipient.AddressType);
                    }
                }
                data.Add(String.Join("; ", lst));
                data.Add(String.Join("; ", lst1));
                data.Add(String.Join("; ", lst2));
                // The lists are reset again so the Bcc cells hold only Bcc recipients.
                lst = new List<string>();
                lst1 = new List<string>();
                lst2 = new List<string>();

                foreach (var recipient in message.Recipients)
                {
                    if (recipient.RecipientType == MapiRecipientType.MAPI_BCC)
                    {
                        lst.Add(recipient.DisplayName);
                        lst1.Add(recipient.EmailAddress);
                        lst2.Add(recipient.AddressType);
                    }
                }
                data.Add(String.Join("; ", lst));
                data.Add(String.Join("; ", lst1));
                data.Add(String.Join("; ", lst2));

                data.Add(message.Billing != null ? message.Billing : "");
                // Categories are joined with "; ". An empty array also gives an empty cell.
                data.Add(message.Categories != null ? String.Join("; ", message.Categories) : "");

                // The importance cell stays empty when the message has no PR_IMPORTANCE property.
                // Otherwise the integer maps 0 to Low, 1 to Normal and 2 to High.
                string Importance = "";
                if (message.Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE))
                {
                    int PriorityType = message.Properties[MapiPropertyTag.PR_IMPORTANCE].GetInt32();
                    if (PriorityType == 0)
                    {
                        Importance = "Low";
                    }
                    else if (PriorityType == 1)
                    {
                        Importance = "Normal";
                    }
                    else if (PriorityType == 2)
                    {
                        Importance = "High";
                    }
                    else
                    {
                        // Any other stored integer, such as 5, is also written as Normal.
                        Importance = "Normal";
                    }
                }
                data.Add(Importance);
                data.Add(message.Mileage != null ? message.Mileage : "");
                // Writes a sensitivity label for each of the four handled values. If the
                // sensitivity is none of these, no cell is appended and the row ends one cell
                // shorter.
                if (message.Sensitivity == MapiSensitivity.CompanyConfidential)
                {
                    data.Add("Confidential");
                }
                else if (message.Sensitivity == MapiSensitivity.Private)
                {
                    data.Add("Private");
                }
                else if (message.Sensitivity == MapiSensitivity.Personal)
                {
                    data.Add("Personal");
                }
                else if (message.Sensitivity == MapiSensitivity.None)
                {
                    data.Add("Normal");
                }
            }
            catch (Exception ex)
            {
                // The full log gets the time, message and stack trace. The outer report, written
                // only when m_BoolLogReport is true, omits the stack trace. The exception is not
                // rethrown.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // The list length depends on how far the try block got, so callers receive a short row
            // after a failure rather than an exception.
            return data;
        }
        /// <summary>
        /// Builds one contact row: name parts, company details, three seven-cell postal addresses,
        /// telephone and fax numbers, dates, post office boxes, emails, personal fields, body, user
        /// fields and an office location looked up by property tag. Column positions depend on the
        /// order of the Add calls below, so inserting or removing one shifts every later column.
        /// </summary>
        private List<string> funToSaveContactAsCSVReturnRow(MapiContact contact)
        {
            List<string> data = new List<string>();
            try
            {
                // Each group of cells checks its sub-object, such as NameInfo, Telephones or
                // PhysicalAddresses, for null and writes an empty cell when it is missing. A null
                // value inside a present sub-object is added as null.
                data.Add(contact.NameInfo != null ? contact.NameInfo.DisplayNamePrefix : "");

                data.Add(contact.NameInfo != null ? contact.NameInfo.GivenName : "");

                data.Add(contact.NameInfo != null ? contact.NameInfo.MiddleName : "");
                data.Add(contact.NameInfo != null ? contact.NameInfo.Surname : "");
                data.Add(contact.NameInfo != null ? contact.NameInfo.Generation : "");

                data.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.CompanyName : "");
                data.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.DepartmentName : "");
                data.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.Title : "");
                // Each address takes seven cells. The Street value is written into the first
                // three, followed by city, state or province, postal code and country. Work, home
                // and other addresses follow in that order.
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.City : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.StateOrProvince : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.PostalCode : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.Country : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.City : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.StateOrProvince : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.PostalCode : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.Country : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.Street : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.City : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.StateOrProvince : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.PostalCode : "");
                data.Add(((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.Country : "");
                data.Add(contact.Telephones != null ? contact.Telephones.AssistantTelephoneNumber : "");
                // Fax numbers sit in ElectronicAddresses, not Telephones, so they get their own
                // two-level null check while staying among the phone columns.
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.BusinessFax != null)) ? contact.ElectronicAddresses.BusinessFax.FaxNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.BusinessTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.Business2TelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.CallbackTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.CarTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.CompanyMainTelephoneNumber : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.HomeFax != null)) ? contact.ElectronicAddresses.HomeFax.FaxNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.HomeTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.Home2TelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.IsdnNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.MobileTelephoneNumber : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.PrimaryFax != null)) ? contact.ElectronicAddresses.PrimaryFax.FaxNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.OtherTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.PagerTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.PrimaryTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.RadioTelephoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.TtyTddPhoneNumber : "");
                data.Add(contact.Telephones != null ? contact.Telephones.TelexNumber : "");
                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.Account : "");



                // When Events is missing, or funToReturnDateLocal returns DateTime.MinValue, the
                // cell gets the "0-0-00" placeholder. Any other date is formatted with the "d"
                // short-date pattern of the current culture.
                if (contact.Events != null)
                {
                    DateTime WeddingAnniversary = funToReturnDateLocal(contact.Events.WeddingAnniversary);
                    if (WeddingAnniversary == DateTime.MinValue)
                    {
                        data.Add("0-0-00");
                    }
                    else
                    {
                        data.Add(WeddingAnniversary.ToString("d"));
                    }
                }
                else
                {
                    data.Add("0-0-00");
                }
                data.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.Assistant : "");
                data.Add(contact.Billing != null ? contact.Billing : "");
                // The birthday uses the same rule as the anniversary: "0-0-00" when there is no
                // date, otherwise the short date.
                if (contact.Events != null)
                {
                    DateTime Birthday = funToReturnDateLocal(contact.Events.Birthday);
                    if (Birthday == DateTime.MinValue)
                    {
                        data.Add("0-0-00");
                    }
                    else
                    {
                        data.Add(Birthday.ToString("d"));
                    }
                }
                else
                {
                    data.Add("0-0-00");
                }

                // Uses the work address PostOfficeBox first. If that is null or empty, it reads
                // the string stored under a numeric property tag instead. Only when both are
                // missing does the cell stay empty.
                string BusinessAddressPostOfficeBox = ((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.WorkAddress != null)) ? contact.PhysicalAddresses.WorkAddress.PostOfficeBox : "";

                if (BusinessAddressPostOfficeBox == null || BusinessAddressPostOfficeBox == "")
                {
                    BusinessAddressPostOfficeBox = "";
                    if (contact.Properties.ContainsKey(2152202271L))
                    {
                        BusinessAddressPostOfficeBox = contact.Properties[2152202271L].GetString();
                        if (BusinessAddressPostOfficeBox == null)
                        {
                            BusinessAddressPostOfficeBox = "";
                        }
                    }
                }

                data.Add(BusinessAddressPostOfficeBox);
                // The categories string is kept in a variable because it is written twice in this
                // row. With null or zero categories it stays empty.
                string Cat = "";
                if (contact.Categories != null && contact.Categories.Length > 0)
                {
                    Cat = String.Join("; ", contact.Categories);
                }
                data.Add(Cat);

                // Children are joined with "; ". The cell is empty when PersonalInfo is missing or
                // the array is null or empty.
                string Children = "";
                if (contact.PersonalInfo != null)
                {
                    if (contact.PersonalInfo.Children != null && contact.PersonalInfo.Children.Length > 0)
                    {
                        Children = String.Join("; ", contact.PersonalInfo.Children);
                    }
                }

                data.Add(Children);

                // Reads a raw property by numeric tag. The cell is empty when the contact lacks
                // that tag.
                string clientsubmitflags = "";
                long clientFlag = 979107871L;

                if (contact.Properties.ContainsKey(clientFlag))
                {
                    clientsubmitflags = contact.Properties[clientFlag].GetString();
                }

                data.Add(clientsubmitflags);

                // Three cells per email slot: address, address type, display name, for slots 1, 2
                // and 3 in order. A missing slot writes three empty cells so the later columns
                // keep their places.
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email1 != null)) ? contact.ElectronicAddresses.Email1.EmailAddress : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email1 != null)) ? contact.ElectronicAddresses.Email1.AddressType : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email1 != null)) ? contact.ElectronicAddresses.Email1.DisplayName : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email2 != null)) ? contact.ElectronicAddresses.Email2.EmailAddress : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email2 != null)) ? contact.ElectronicAddresses.Email2.AddressType : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email2 != null)) ? contact.ElectronicAddresses.Email2.DisplayName : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email3 != null)) ? contact.ElectronicAddresses.Email3.EmailAddress : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email3 != null)) ? contact.ElectronicAddresses.Email3.AddressType : "");
                data.Add(((contact.ElectronicAddresses != null) && (contact.ElectronicAddresses.Email3 != null)) ? contact.ElectronicAddresses.Email3.DisplayName : "");
                // The gender cell defaults to "Unspecified" when PersonalInfo is null. Female and
                // Unspecified map to themselves, and every other enum value is written as "Male".
                string GenderST = "Unspecified";
                if (contact.PersonalInfo != null)
                {
                    if (contact.PersonalInfo.Gender == MapiContactGender.Female)
                    {
                        GenderST = "Female";
                    }
                    else if (contact.PersonalInfo.Gender == MapiContactGender.Unspecified)
                    {
                        GenderST = "Unspecified";
                    }
                    else
                    {
                        GenderST = "Male";
                    }
                }
                data.Add(GenderST);
                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.GovernmentIdNumber : "");
                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.Hobbies : "");
                // The home PO box has two fallbacks. After the HomeAddress value, two numeric
                // property tags are tried in order, and the second is read only if the first gives
                // nothing. A null string from either tag becomes empty.
                string HomeAddressPostOB = ((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.HomeAddress != null)) ? contact.PhysicalAddresses.HomeAddress.PostOfficeBox : "";

                if (HomeAddressPostOB == null || HomeAddressPostOB == "")
                {
                    HomeAddressPostOB = "";
                    if (contact.Properties.ContainsKey(979238943L))
                    {
                        HomeAddressPostOB = contact.Properties[979238943L].GetString();
                        if (HomeAddressPostOB == null)
                        {
                            HomeAddressPostOB = "";
                        }
                    }
                    if (HomeAddressPostOB == null || HomeAddressPostOB == "")
                    {
                        if (contact.Properties.ContainsKey(975896607L))
                        {
                            HomeAddressPostOB = contact.Properties[975896607L].GetString();
                            if (HomeAddressPostOB == null)
                            {
                                HomeAddressPostOB = "";
                            }
                        }
                    }
                }


                data.Add(HomeAddressPostOB);
                data.Add(((contact.NameInfo != null)) ? contact.NameInfo.Initials : "");


                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.FreeBusyLocation : "");
                // Repeats the categories string computed earlier, so this column holds the same
                // text as the first categories column.
                data.Add(Cat);

                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.Language : "");
                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.Location : "");
                data.Add(((contact.ProfessionalInfo != null)) ? contact.ProfessionalInfo.ManagerName : "");
                data.Add(contact.Mileage != null ? contact.Mileage : "");
                // The contact body is converted with the same HTML and RTF rules as the message
                // body, including removal of the leading run of words.
                if (contact.BodyType == BodyContentType.Html)
                {
                    string text = "";
                    text = funToConvertHtmlToPlainText(contact.BodyHtml);
                    if (text.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                    {
                        text = text.Replace("Clean false false false EN-US X-NONE X-NONE ", "");

                    }
                    data.Add(text);
                }
                else if (contact.BodyType == BodyContentType.Rtf)
                {
                    string text = "";
                    using (RichTextBox rtBox = new RichTextBox())
                    {
                        rtBox.Rtf = contact.BodyRtf;
                        text = rtBox.Text;
                    }
                    data.Add(text);
                }
                else
                {
                    data.Add(contact.Body != null ? contact.Body : "");
                }
                data.Add(((contact.ProfessionalInfo != null)) ? contact.ProfessionalInfo.OfficeLocation : "");
                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.OrganizationalIdNumber : "");
                // The other-address PO box falls back to a single numeric property tag when the
                // address value is null or empty.
                string OtherPostOffBox = ((contact.PhysicalAddresses != null) && (contact.PhysicalAddresses.OtherAddress != null)) ? contact.PhysicalAddresses.OtherAddress.PostOfficeBox : "";

                if (OtherPostOffBox == null || OtherPostOffBox == "")
                {
                    OtherPostOffBox = "";
                    if (contact.Properties.ContainsKey(979632159L))
                    {
                        OtherPostOffBox = contact.Properties[979632159L].GetString();
                        if (OtherPostOffBox == null)
                        {
                            OtherPostOffBox = "";
                        }
                    }
                }


                data.Add(OtherPostOffBox);
                // The priority cell stays empty when the contact has no Priority property.
                // Otherwise 0 maps to Normal, 1 to Low and 2 to High. Any other value also leaves
                // the cell empty.
                string Priority = "";



                if (contact.Properties.ContainsKey(KnownPropertyList.Priority.Tag))
                {
                    int prPriority = contact.Properties[KnownPropertyList.Priority.Tag].GetInt32();
                    if (prPriority == 0)
                    {
                        Priority = "Normal";
                    }
                    else if (prPriority == 1)
                    {
                        Priority = "Low";
                    }
                    else if (prPriority == 2)
                    {
                        Priority = "High";
                    }
                }

                data.Add(Priority);
                // A True or False cell that is True only when Sensitivity is Private. A separate
                // text sensitivity cell follows a few columns later.
                if (contact.Sensitivity == MapiSensitivity.Private)
                {
                    data.Add("True");
                }
                else
                {
                    data.Add("False");
                }
                data.Add(((contact.ProfessionalInfo != null)) ? contact.ProfessionalInfo.Profession : "");
                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.ReferredByName : "");

                // Same four-way label as the message row. An unmatched sensitivity appends
                // nothing, which shifts the spouse name and every later column one place left.
                if (contact.Sensitivity == MapiSensitivity.CompanyConfidential)
                {
                    data.Add("Confidential");
                }
                else if (contact.Sensitivity == MapiSensitivity.Private)
                {
                    data.Add("Private");
                }
                else if (contact.Sensitivity == MapiSensitivity.Personal)
                {
                    data.Add("Personal");
                }
                else if (contact.Sensitivity == MapiSensitivity.None)
                {
                    data.Add("Normal");
                }
                data.Add(((contact.PersonalInfo != null)) ? contact.PersonalInfo.SpouseName : "");
                // The four user-defined fields come from OtherFields and are all empty when that
                // object is missing.
                data.Add(((contact.OtherFields != null)) ? contact.OtherFields.UserField1 : "");
                data.Add(((contact.OtherFields != null)) ? contact.OtherFields.UserField2 : "");
                data.Add(((contact.OtherFields != null)) ? contact.OtherFields.UserField3 : "");
                data.Add(((contact.OtherFields != null)) ? contact.OtherFields.UserField4 : "");
                // OfficeLocation starts empty, so the lookup block below always runs. It tries two
                // numeric property tags in order and uses the first non-empty string.
                string OfficeLocation = "";


                if (OfficeLocation == null || OfficeLocation == "")
                {
                    OfficeLocation = "";
                    if (contact.Properties.ContainsKey(97838675L))
                    {
                        OfficeLocation = contact.Properties[97838675L].GetString();
                        if (OfficeLocation == null)
                        {
                            OfficeLocation = "";
                        }
                    }
                    if (OfficeLocation == null || OfficeLocation == "")
                    {
                        if (contact.Properties.ContainsKey(2152267807L))
                        {
                            OfficeLocation = contact.Properties[2152267807L].GetString();
                            if (OfficeLocation == null)
                            {
                                OfficeLocation = "";
                            }
                        }
                    }
                }


                // The last contact cell. An earlier exception stops the row before this point, and
                // the catch then returns it short.
                data.Add(OfficeLocation);


            }
            catch (Exception ex)
            {
                // Same logging as the message row. The partial contact list is still returned.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            return data;
        }
        /// <summary>
        /// Turns a distribution list into one row per member: the list's display name, the member's
        /// name, address and address type, and the list's converted body. A list with no members
        /// yields an empty outer list.
        /// </summary>
        private List<List<string>> funToSaveDistListAsCSVReturnRow(MapiDistributionList contact)
        {
            // Holds the finished member rows. A member's row is added only after all five cells
            // are built, so a failure mid-member drops that row but keeps the earlier ones.
            List<List<string>> data = new List<List<string>>();

            try
            {
                foreach (var member in contact.Members)
                {
                    List<string> rowdata = new List<string>();
                    // The list name and body are repeated on every member row, so each row stands
                    // alone in the CSV.
                    rowdata.Add(contact.DisplayName);
                    rowdata.Add(member.DisplayName != null ? member.DisplayName : "");

                    rowdata.Add(member.EmailAddress != null ? member.EmailAddress : "");

                    rowdata.Add(member.AddressType != null ? member.AddressType : "");
                    // The list body is converted again for each member, using the same HTML and
                    // RTF rules as the message and contact rows.
                    if (contact.BodyType == BodyContentType.Html)
                    {
                        string text = "";
                        text = funToConvertHtmlToPlainText(contact.BodyHtml);
                        if (text.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                        {
                            text = text.Replace("Clean false false false EN-US X-NONE X-NONE ", "");

                        }
                        rowdata.Add(text);
                    }
                    else if (contact.BodyType == BodyContentType.Rtf)
                    {
                        string text = "";
                        using (RichTextBox rtBox = new RichTextBox())
                        {
                            rtBox.Rtf = contact.BodyRtf;
                            text = rtBox.Text;
                        }
                        rowdata.Add(text);
                    }
                    else
                    {
                        rowdata.Add(contact.Body != null ? contact.Body : "");
                    }

                    data.Add(rowdata);


                }
            }
            catch (Exception ex)
            {
                // Logs and returns the rows finished before the exception.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }


            return data;
        }
    }
}
