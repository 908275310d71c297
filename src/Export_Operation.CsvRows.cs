/*
 * Turns mail items read through the MAPI library into flat lists of strings that the export form
 * uses as CSV rows. A message yields one row, a contact yields one row, and a distribution list
 * yields one row per member. Each method reads the item's properties in a fixed order, replaces
 * null strings with empty text, converts HTML and RTF bodies to plain text and maps enum or
 * integer properties to words. Where each Add call sits fixes its column, so inserting, removing
 * or moving one shifts every later cell. On any exception a method logs it through the form's
 * logging methods and returns whatever it has collected so far.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Aspose.Email;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;


using RenbeRix;

namespace RenbeRix
{
    public partial class Export_Operation : Form
    {

        /// <summary>
        /// Builds one message row in this order: subject, plain-text body, sender name, address and
        /// address type, then name, address and type groups for To, Cc and Bcc, then billing,
        /// categories, importance, mileage and sensitivity.
        /// </summary>
        private List<string> funToSaveEmailAsCSVReturnRow(MapiMessage message)
        {
            // Declared outside the try so the catch block can fall through and return the cells
            // gathered before a failure.
            List<string> listData = new List<string>();
            try
            {
                // Three parallel lists hold display names, addresses and address types for one
                // recipient kind at a time; index i in each list belongs to the same recipient.
                List<string> listTemp = new List<string>();
                List<string> listTemp2 = new List<string>();
                List<string> listTemp3 = new List<string>();


                // A null subject becomes an empty cell, so a missing value still takes up its
                // column and the later cells stay aligned.
                listData.Add(message.Subject != null ? message.Subject : "");

                // The body cell depends on BodyType. HTML goes through
                // funToConvertHtmlToPlainText, RTF is rendered by a RichTextBox, and any other
                // type uses the plain Body property.
                if (message.BodyType == BodyContentType.Html)
                {
                    string strTempData = "";
                    strTempData = funToConvertHtmlToPlainText(message.BodyHtml);
                    // When the converted text starts with this exact literal, Replace removes
                    // every occurrence of it in the text, not only the leading one.
                    if (strTempData.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                    {
                        strTempData = strTempData.Replace("Clean false false false EN-US X-NONE X-NONE ", "");
                    }
                    listData.Add(strTempData);

                }
                else if (message.BodyType == BodyContentType.Rtf)
                {
                    string strBody = "";
                    // Assigning Rtf makes the control parse the markup, and Text then returns only
                    // its visible characters. The using block disposes the control, which is
                    // created once for each RTF body.
                    using (RichTextBox rtb = new RichTextBox())
                    {
                        rtb.Rtf = message.BodyRtf; strBody = rtb.Text;
                    }
                    listData.Add(strBody);
                }
                else
                {
                    // Covers every body type other than HTML and RTF, so the row always gets a
                    // body cell here even when Body is null.
                    listData.Add(message.Body != null ? message.Body : "");
                }



                // The three sender cells appear in this order: display name, address and address
                // type. Each null becomes an empty string.
                listData.Add(message.SenderName != null ? message.SenderName : "");
                listData.Add(message.SenderEmailAddress != null ? message.SenderEmailAddress : "");
                listData.Add(message.SenderAddressType != null ? message.SenderAddressType : "");

                // First of three passes over the same Recipients collection. This pass keeps only
                // To recipients, and the later passes pick Cc and then Bcc.
                foreach (MapiRecipient rtemp in message.Recipients)
                {
                    if (rtemp.RecipientType == MapiRecipientType.MAPI_TO)
                    {
                        listTemp.Add(rtemp.DisplayName);
                        listTemp2.Add(rtemp.EmailAddress);
                        listTemp3.Add(rtemp.AddressType);
                    }
                }
                // String.Join with "; " turns the lists into single cells. For example, To
                // recipients Ann and Bob give "Ann; Bob". No To recipients gives "". A null name
                // inside the list becomes an empty piece, as in "Ann; ".
                listData.Add(String.Join("; ", listTemp));
                listData.Add(String.Join("; ", listTemp2));
                listData.Add(String.Join("; ", listTemp3));

                // The lists are replaced before the Cc pass so that To recipients do not carry
                // over into the Cc cells. The same reset happens again before the Bcc pass.
                listTemp = new List<string>();
                listTemp2 = new List<string>();
                listTemp3 = new List<string>();

                // Same shape as the To pass. Only MAPI_CC recipients go into the next three cells.
                foreach (MapiRecipient rtemp in message.Recipients)
                {
                    if (rtemp.RecipientType == MapiRecipientType.MAPI_CC)
                    {
                        listTemp.Add(rtemp.DisplayName);
                        listTemp2.Add(rtemp.EmailAddress);
                        listTemp3.Add(rtemp.AddressType);
                    }
                }
                listData.Add(String.Join("; ", listTemp));
                listData.Add(String.Join("; ", listTemp2));
                listData.Add(String.Join("; ", listTemp3));

                listTemp = new List<string>();
                listTemp2 = new List<string>();
                listTemp3 = new List<string>();

                // Same shape again for MAPI_BCC recipients. This pass fills the last of the nine
                // recipient cells.
                foreach (MapiRecipient rtemp in message.Recipients)
                {
                    if (rtemp.RecipientType == MapiRecipientType.MAPI_BCC)
                    {
                        listTemp.Add(rtemp.DisplayName);
                        listTemp2.Add(rtemp.EmailAddress);
                        listTemp3.Add(rtemp.AddressType);
                    }
                }
                listData.Add(String.Join("; ", listTemp));
                listData.Add(String.Join("; ", listTemp2));
                listData.Add(String.Join("; ", listTemp3));

                // Billing is copied as it is, with null turned into an empty cell.
                listData.Add(message.Billing != null ? message.Billing : "");
                // Categories are joined with "; ". A null array gives "", and so does an empty
                // array, because joining nothing yields an empty string.
                listData.Add(message.Categories != null ? String.Join("; ", message.Categories) : "");
                string str1 = "";
                // Importance is read from the raw property table. The cell stays empty when the
                // message has no importance property.
                if (message.Properties.ContainsKey(MapiPropertyTag.PR_IMPORTANCE))
                {
                    // 0 maps to Low, 1 to Normal and 2 to High. Any other stored number also maps
                    // to Normal. For example, a stored 5 writes "Normal".
                    int intImportance = message.Properties[MapiPropertyTag.PR_IMPORTANCE].GetInt32();
                    if (intImportance == 0)
                    {
                        str1 = "Low";
                    }
                    else if (intImportance == 1)
                    {
                        str1 = "Normal";
                    }
                    else if (intImportance == 2)
                    {
                        str1 = "High";
                    }
                    else
                    {
                        str1 = "Normal";
                    }
                }
                // Added after the lookup, so the importance cell exists whether or not the
                // property was present.
                listData.Add(str1);
                listData.Add(message.Mileage != null ? message.Mileage : "");
                // Confidential, Private and Personal are written under their own names, and
                // MapiSensitivity.None is written as "Normal".
                if (message.Sensitivity == MapiSensitivity.Confidential)
                {
                    listData.Add("Confidential");
                }
                else if (message.Sensitivity == MapiSensitivity.Private)
                {
                    listData.Add("Private");
                }
                else if (message.Sensitivity == MapiSensitivity.Personal)
                {
                    listData.Add("Personal");
                }
                else if (message.Sensitivity == MapiSensitivity.None)
                {
                    listData.Add("Normal");
                }
            }
            catch (Exception ex)
            {
                // The internal log gets the timestamp, exception message and stack trace, followed
                // by a separator line.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                // The outer report gets a shorter entry with no stack trace, and only when
                // m_BoolLogReport is set.
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }


            // Reached both after success and after a logged exception. In the second case the list
            // holds only the cells added before the throwing step.
            return listData;
        }

        /// <summary>
        /// Builds one contact row. The order runs from name parts and work details through three
        /// address groups, phone and fax numbers and personal fields to body, sensitivity, user
        /// fields and a final phone cell.
        /// </summary>
        private List<string> funToSaveContactAsCSVReturnRow(MapiContact contact)
        {
            List<string> listData = new List<string>();
            try
            {
                // Each name cell checks only that NameInfo is not null. If NameInfo exists, the
                // value it returns is added even when that value is null.
                listData.Add(contact.NameInfo != null ? contact.NameInfo.DisplayNamePrefix : "");
                listData.Add(contact.NameInfo != null ? contact.NameInfo.GivenName : "");
                listData.Add(contact.NameInfo != null ? contact.NameInfo.MiddleName : "");
                listData.Add(contact.NameInfo != null ? contact.NameInfo.Surname : "");
                listData.Add(contact.NameInfo != null ? contact.NameInfo.Generation : "");
                listData.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.CompanyName : "");
                listData.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.DepartmentName : "");
                listData.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.Title : "");

                // The work, home and other address groups each produce seven cells in the same
                // order: three cells taken from Street, then city, state or province, postal code
                // and country. A missing address object gives seven empty cells.
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.City : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.StateOrProvince : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.PostalCode : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.Country : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.City : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.StateOrProvince : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.PostalCode : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.Country : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.Street : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.City : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.StateOrProvince : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.PostalCode : "");
                listData.Add(contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.Country : "");

                // The telephone and fax cells mix two sources. Phone numbers come from Telephones,
                // while fax numbers come from ElectronicAddresses. Each fax also needs its own fax
                // object to be present, or it gets an empty cell.
                listData.Add(contact.Telephones != null ? contact.Telephones.AssistantTelephoneNumber : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.BusinessFax != null ? contact.ElectronicAddresses.BusinessFax.FaxNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.BusinessTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.Business2TelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.CallbackTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.CarTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.CompanyMainTelephoneNumber : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.HomeFax != null ? contact.ElectronicAddresses.HomeFax.FaxNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.HomeTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.Home2TelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.IsdnNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.MobileTelephoneNumber : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.PrimaryFax != null ? contact.ElectronicAddresses.PrimaryFax.FaxNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.OtherTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.PagerTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.PrimaryTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.RadioTelephoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.TtyTddPhoneNumber : "");
                listData.Add(contact.Telephones != null ? contact.Telephones.TelexNumber : "");

                // Account is taken from PersonalInfo, with an empty cell when PersonalInfo is
                // missing.
                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.Account : "");

                #region Anniversary Date
                // The anniversary cell is written as "0-0-00" when Events is missing or when
                // funToReturnDateLocal returns DateTime.MinValue. Otherwise it holds a short date.
                if (contact.Events != null)
                {
                    DateTime dTemp = funToReturnDateLocal(contact.Events.WeddingAnniversary);
                    if (dTemp == DateTime.MinValue)
                    {
                        listData.Add("0-0-00");
                    }
                    else
                    {
                        // The "d" format follows the current culture's short date pattern, so the
                        // same date can appear as 3/14/2021 on one machine and 14.03.2021 on
                        // another.
                        listData.Add(dTemp.ToString("d"));
                    }
                }
                else
                {
                    listData.Add("0-0-00");
                }

                #endregion

                // Assistant and billing come from different sources. Assistant is read from
                // ProfessionalInfo, and billing from the contact itself.
                listData.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.Assistant : "");
                listData.Add(contact.Billing != null ? contact.Billing : "");

                #region Birthday Date
                // The birthday cell follows the same rules as the anniversary cell, including the
                // "0-0-00" placeholder for a missing or MinValue date.
                if (contact.Events != null)
                {
                    DateTime dTemp = funToReturnDateLocal(contact.Events.Birthday);
                    if (dTemp == DateTime.MinValue)
                    {
                        listData.Add("0-0-00");
                    }
                    else
                    {
                        listData.Add(dTemp.ToString("d"));
                    }
                }
                else
                {
                    listData.Add("0-0-00");
                }

                #endregion

                #region Business Address Post Office Box

                // The work post office box comes from the address object first. If that is null or
                // empty, the raw property with the numeric tag below is used when it is present. A
                // null result from GetString becomes an empty cell.
                string strTemp = (contact.PhysicalAddresses != null && contact.PhysicalAddresses.WorkAddress != null ? contact.PhysicalAddresses.WorkAddress.PostOfficeBox : "");
                if (strTemp == null || strTemp == "")
                {
                    strTemp = "";
                    if (contact.Properties.ContainsKey((long)2152202271))
                    {
                        strTemp = contact.Properties[(long)2152202271].GetString();
                        if (strTemp == null)
                        {
                            strTemp = "";
                        }
                    }
                }
                listData.Add(strTemp);
                #endregion
                //Categories
                string strTempCat = "";
                // The joined categories are kept in strTempCat because the same text is added
                // again further down the row.
                if (contact.Categories != null && contact.Categories.Length > 0)
                {
                    strTempCat = String.Join("; ", contact.Categories);
                }
                listData.Add(strTempCat);

                #region Children
                // Children are joined with "; ". A missing PersonalInfo, a null array or an empty
                // array all give an empty cell.
                string strChild = "";
                if (contact.PersonalInfo != null && contact.PersonalInfo.Children != null && contact.PersonalInfo.Children.Length > 0)
                {
                    strChild = String.Join("; ", contact.PersonalInfo.Children);
                }
                listData.Add(strChild);

                #endregion

                #region Company
                // This cell reads the company from the raw property table, separately from the
                // ProfessionalInfo.CompanyName cell near the start of the row. If the tag is
                // absent, the cell stays "".
                string strCompany = "";
                long propTag = 979107871; // Company
                if (contact.Properties.ContainsKey(propTag))
                {
                    strCompany = contact.Properties[propTag].GetString();
                }

                listData.Add(strCompany);
                #endregion

                // Each of Email1, Email2 and Email3 adds three cells: address, address type and
                // display name. A missing slot gives three empty cells.
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email1 != null ? contact.ElectronicAddresses.Email1.EmailAddress : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email1 != null ? contact.ElectronicAddresses.Email1.AddressType : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email1 != null ? contact.ElectronicAddresses.Email1.DisplayName : "");

                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email2 != null ? contact.ElectronicAddresses.Email2.EmailAddress : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email2 != null ? contact.ElectronicAddresses.Email2.AddressType : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email2 != null ? contact.ElectronicAddresses.Email2.DisplayName : "");

                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email3 != null ? contact.ElectronicAddresses.Email3.EmailAddress : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email3 != null ? contact.ElectronicAddresses.Email3.AddressType : "");
                listData.Add(contact.ElectronicAddresses != null && contact.ElectronicAddresses.Email3 != null ? contact.ElectronicAddresses.Email3.DisplayName : "");

                #region Gender
                // Starts as "Unspecified", so a contact without PersonalInfo still gets that word.
                string strTempGender = "Unspecified";
                if (contact.PersonalInfo != null)
                {
                    if (contact.PersonalInfo.Gender == Aspose.Email.Mapi.MapiContactGender.Female)
                    {
                        strTempGender = "Female";
                    }
                    else if (contact.PersonalInfo.Gender == Aspose.Email.Mapi.MapiContactGender.Unspecified)
                    {
                        strTempGender = "Unspecified";
                    }
                    else
                    {
                        // Any gender value other than Female or Unspecified is written as "Male".
                        strTempGender = "Male";
                    }
                }
                listData.Add(strTempGender);
                #endregion

                // Government ID and hobbies are read from PersonalInfo. Both are empty when
                // PersonalInfo is missing.
                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.GovernmentIdNumber : "");
                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.Hobbies : "");

                #region Home Address Address Post Office Box

                // The home post office box uses a chain of sources. It comes first from the
                // address object, then from the first raw property tag below, then from the second
                // tag. Each step runs only while the value found so far is still null or empty.
                strTemp = (contact.PhysicalAddresses != null && contact.PhysicalAddresses.HomeAddress != null ? contact.PhysicalAddresses.HomeAddress.PostOfficeBox : "");
                if (strTemp == null || strTemp == "")
                {
                    strTemp = "";
                    // GetString may return null, so the value is forced back to "" before the next
                    // check.
                    if (contact.Properties.ContainsKey((long)979238943))
                    {
                        strTemp = contact.Properties[(long)979238943].GetString();
                        if (strTemp == null)
                        {
                            strTemp = "";
                        }
                    }
                    // The second tag is consulted only when the first was absent or gave empty
                    // text, so a non-empty result from the first tag always wins.
                    if (strTemp == null || strTemp == "")
                    {
                        if (contact.Properties.ContainsKey((long)975896607))
                        {
                            strTemp = contact.Properties[(long)975896607].GetString();
                            if (strTemp == null)
                            {
                                strTemp = "";
                            }
                        }
                    }
                }
                listData.Add(strTemp);

                #endregion

                // Initials, free/busy location, the saved category text, language, location,
                // manager and mileage follow here in this order.
                listData.Add(contact.NameInfo != null ? contact.NameInfo.Initials : "");
                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.FreeBusyLocation : "");
                listData.Add(strTempCat);
                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.Language : "");
                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.Location : "");
                listData.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.ManagerName : "");
                listData.Add(contact.Mileage != null ? contact.Mileage : "");

                // The body is converted the same way as in the message row. The same literal is
                // removed from HTML text, and an RTF body is rendered by a temporary RichTextBox.
                if (contact.BodyType == BodyContentType.Html)
                {
                    string strTempData = "";
                    strTempData = funToConvertHtmlToPlainText(contact.BodyHtml);
                    if (strTempData.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                    {
                        strTempData = strTempData.Replace("Clean false false false EN-US X-NONE X-NONE ", "");
                    }
                    listData.Add(strTempData);
                }
                else if (contact.BodyType == BodyContentType.Rtf)
                {
                    string strBody = "";
                    // Invalid RTF makes the Rtf setter throw. The catch below then ends the row at
                    // the cells built so far.
                    using (RichTextBox rtb = new RichTextBox())
                    {
                        rtb.Rtf = contact.BodyRtf; strBody = rtb.Text;
                    }
                    listData.Add(strBody);
                }
                else
                {
                    listData.Add(contact.Body != null ? contact.Body : "");
                }

                #region Office Location
                // The office location cell is empty when ProfessionalInfo is missing.
                listData.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.OfficeLocation : "");
                #endregion

                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.OrganizationalIdNumber : "");

                #region Other Address Post Office Box
                // The other post office box uses a single fallback. It reads the address object
                // first and then one raw property tag, with null mapped to "".
                strTemp = (contact.PhysicalAddresses != null && contact.PhysicalAddresses.OtherAddress != null ? contact.PhysicalAddresses.OtherAddress.PostOfficeBox : "");
                if (strTemp == null || strTemp == "")
                {
                    strTemp = "";
                    if (contact.Properties.ContainsKey((long)979632159))
                    {
                        strTemp = contact.Properties[(long)979632159].GetString();
                        if (strTemp == null)
                        {
                            strTemp = "";
                        }
                    }
                }
                listData.Add(strTemp);
                #endregion

                #region Priority
                // Priority is mapped differently from message importance: 0 is Normal, 1 is Low
                // and 2 is High. Any other number, or a missing property, leaves the cell empty.
                string strT = "";
                if (contact.Properties.ContainsKey(Aspose.Email.Mapi.KnownPropertyList.Priority.Tag))
                {
                    // The property key comes from the library's known property list rather than a
                    // literal tag.
                    int intPriority = contact.Properties[Aspose.Email.Mapi.KnownPropertyList.Priority.Tag].GetInt32();
                    if (intPriority == 0)
                    {
                        strT = "Normal";
                    }
                    else if (intPriority == 1)
                    {
                        strT = "Low";
                    }
                    else if (intPriority == 2)
                    {
                        strT = "High";
                    }
                }
                listData.Add(strT);
                #endregion

                #region Private
                // The private cell is a boolean flag: "True" only when Sensitivity is exactly
                // Private, and "False" for every other value.
                if (contact.Sensitivity == MapiSensitivity.Private)
                {
                    listData.Add("True");
                }
                else
                {
                    listData.Add("False");
                }

                #endregion

                listData.Add(contact.ProfessionalInfo != null ? contact.ProfessionalInfo.Profession : "");
                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.ReferredByName : "");

                #region Sensitivity
                // Uses the same wording as the message row: Confidential, Private and Personal
                // keep their names, and None becomes "Normal".
                if (contact.Sensitivity == MapiSensitivity.Confidential)
                {
                    listData.Add("Confidential");
                }
                else if (contact.Sensitivity == MapiSensitivity.Private)
                {
                    listData.Add("Private");
                }
                else if (contact.Sensitivity == MapiSensitivity.Personal)
                {
                    listData.Add("Personal");
                }
                else if (contact.Sensitivity == MapiSensitivity.None)
                {
                    listData.Add("Normal");
                }
                #endregion

                listData.Add(contact.PersonalInfo != null ? contact.PersonalInfo.SpouseName : "");

                // Four user-defined fields are added in order. All four are empty when OtherFields
                // is null.
                listData.Add(contact.OtherFields != null ? contact.OtherFields.UserField1 : "");
                listData.Add(contact.OtherFields != null ? contact.OtherFields.UserField2 : "");
                listData.Add(contact.OtherFields != null ? contact.OtherFields.UserField3 : "");
                listData.Add(contact.OtherFields != null ? contact.OtherFields.UserField4 : "");

                #region Best Phone
                // The last cell takes the first non-empty string from two raw property tags,
                // checked in the order shown, and is empty if neither tag gives text.
                strTemp = "";
                if (strTemp == null || strTemp == "")
                {
                    strTemp = "";
                    if (contact.Properties.ContainsKey((long)97838675))
                    {
                        strTemp = contact.Properties[(long)97838675].GetString();
                        if (strTemp == null)
                        {
                            strTemp = "";
                        }
                    }
                    if (strTemp == null || strTemp == "")
                    {
                        if (contact.Properties.ContainsKey((long)2152267807))
                        {
                            strTemp = contact.Properties[(long)2152267807].GetString();
                            if (strTemp == null)
                            {
                                strTemp = "";
                            }
                        }
                    }
                }
                // This final phone cell closes the contact row.
                listData.Add(strTemp);
                #endregion
            }
            catch (Exception ex)
            {
                // Uses the same logging pair as the message method: full detail with stack trace
                // for WriteLog, and a short entry for WriteLogOuter only when m_BoolLogReport is
                // set.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // Even after an exception the caller gets a list, possibly shorter than a complete
            // row.
            return listData;
        }

        /// <summary>
        /// Expands a distribution list into one row per member. Each row holds the list's display
        /// name, the member's display name, address and address type, and the list's body as plain
        /// text.
        /// </summary>
        private List<List<string>> funToSaveDistListAsCSVReturnRow(MapiDistributionList contact)
        {
            List<List<string>> functionReturnValue = new List<List<string>>();
            try
            {
                // A list with no members produces an empty outer list, so no rows are written for
                // it.
                foreach (MapiDistributionListMember dist in contact.Members)
                {
                    List<string> listTemp = new List<string>();
                    // The list's own display name is repeated on every member row, which lets each
                    // row be read on its own.
                    listTemp.Add(contact.DisplayName);
                    listTemp.Add(dist.DisplayName != null ? dist.DisplayName : "");
                    listTemp.Add(dist.EmailAddress != null ? dist.EmailAddress : "");
                    listTemp.Add(dist.AddressType != null ? dist.AddressType : "");
                    // The body belongs to the list, not the member. It is converted again on every
                    // pass, so each row carries identical body text.
                    if (contact.BodyType == BodyContentType.Html)
                    {
                        string strTempData = "";
                        strTempData = funToConvertHtmlToPlainText(contact.BodyHtml);
                        if (strTempData.StartsWith("Clean false false false EN-US X-NONE X-NONE "))
                        {
                            strTempData = strTempData.Replace("Clean false false false EN-US X-NONE X-NONE ", "");
                        }
                        listTemp.Add(strTempData);
                    }
                    else if (contact.BodyType == BodyContentType.Rtf)
                    {
                        string strBody = "";
                        using (RichTextBox rtb = new RichTextBox())
                        {
                            rtb.Rtf = contact.BodyRtf; strBody = rtb.Text;
                        }
                        listTemp.Add(strBody);
                    }
                    else
                    {
                        listTemp.Add(contact.Body != null ? contact.Body : "");
                    }
                    // A row is added only after all five cells are built. If a member throws
                    // partway through, its partial row is dropped, while the rows for earlier
                    // members remain.
                    functionReturnValue.Add(listTemp);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged like the other two methods, and the loop stops at the first
                // exception.
                WriteLog(DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                if (m_BoolLogReport)
                {
                    WriteLogOuter(DateTime.Now.ToString() + "___" + ex.Message + "\n______________________________________\n");
                }
            }
            // Returns the rows completed before any failure, in member order.
            return functionReturnValue;
        }
    }
}
