/*
 * Collects sender and recipient strings from a MAPI message and hands each one, with a category
 * label, to add_address_to_list. GetEmailFromMapimessage runs four sections in a fixed order: Bcc,
 * Cc, To, then From. Each section is gated by its own form field flag and draws candidates from
 * recipient entries, from properties looked up by named or numeric tag, and from the message's
 * typed properties. Raw property bytes pass through DecodePropertyString, which picks UTF-16 or
 * Encoding.Default from the tag's type bits. Each section keeps its own list, so a string is
 * reported once per category, and any exception ends the scan and is written to the log.
 */
namespace RenbeRix;

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Aspose.Email.Mapi;

public partial class MigrationLevel : Form
{
    /// <summary>
    /// Takes the message boxed as object and returns nothing. Its only effects are calls to
    /// add_address_to_list and, on failure, log writes, so a caller cannot tell from the call
    /// whether any address was found. Sections whose flag is false cost nothing and read no
    /// properties.
    /// </summary>
    public void GetEmailFromMapimessage(object item)
    {
        try
        {
            // A direct cast, so an item that is not a MapiMessage throws InvalidCastException, the
            // catch below logs it, and nothing is reported. A null item casts to null and fails
            // only when a flag-gated section first touches message.
            var message = (MapiMessage)item;
            if (m_BoolBCC)
            {
                var emaillist = new List<string>();
                if (message.Recipients.Count > 0)
                {
                    foreach (MapiRecipient pst_address in message.Recipients)
                    {
                        // Only recipients whose type is Bcc contribute here. The Cc and To
                        // sections filter the same Recipients collection by their own types, so a
                        // single recipient entry is reported under at most one of these three
                        // labels.
                        if (pst_address.RecipientType.Equals(MapiRecipientType.MAPI_BCC))
                        {
                            {
                                // The entry's address and its display name are both reported under
                                // Bcc. When the two strings are identical, the list check lets
                                // only the address through.
                                string addresslist = pst_address.EmailAddress;
                                if (addresslist is not null && !emaillist.Contains(addresslist))
                                {
                                    emaillist.Add(addresslist);
                                    add_address_to_list(addresslist, "Bcc");
                                }
                            }

                            {
                                string addresslist = pst_address.DisplayName;
                                if (addresslist is not null && !emaillist.Contains(addresslist))
                                {
                                    emaillist.Add(addresslist);
                                    add_address_to_list(addresslist, "Bcc");
                                }
                            }
                        }
                    }
                }

                {
                    // A display list with several names is decoded as one string. "Ann; Bob"
                    // therefore differs from the single entries "Ann" and "Bob" and is reported as
                    // an item of its own.
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_DISPLAY_BCC_W];
                    if (mapiPropertyCollection is not null)
                    {
                        // The raw bytes are decoded as UTF-16 for a wide-string property, otherwise
                        // with the machine's default code page, and every NUL character is
                        // stripped. The result is the whole display list as one
                        // string, not split on separators.
                        var valueString = DecodePropertyString(mapiPropertyCollection);
                        // The display list passes the same null and dedup test as the recipient
                        // values, so it is skipped only when its whole text equals one string
                        // already seen.
                        if (valueString is not null && !emaillist.Contains(valueString))
                        {
                            emaillist.Add(valueString);
                            add_address_to_list(valueString, "Bcc");
                        }
                    }
                }

                {
                    // DisplayBcc is read after the raw property. When both yield the same text the
                    // second report is suppressed, but any difference in spacing or NUL handling
                    // produces two reports.
                    string itemValue = message.DisplayBcc;
                    if (itemValue is not null && !emaillist.Contains(itemValue))
                    {
                        emaillist.Add(itemValue);
                        add_address_to_list(itemValue, "Bcc");
                    }
                }
            }

            // Mirrors the Bcc section step for step, with the Cc recipient type, PR_DISPLAY_CC_W,
            // DisplayCc and its own list. A string already reported as Bcc is therefore reported
            // again if it also appears here.
            if (m_BoolCC)
            {
                var emaillist = new List<string>();
                if (message.Recipients.Count > 0)
                {
                    foreach (MapiRecipient pst_address in message.Recipients)
                    {
                        if (pst_address.RecipientType.Equals(MapiRecipientType.MAPI_CC))
                        {
                            {
                                string addresslist = pst_address.EmailAddress;
                                if (addresslist is not null && !emaillist.Contains(addresslist))
                                {
                                    emaillist.Add(addresslist);
                                    add_address_to_list(addresslist, "Cc");
                                }
                            }

                            {
                                string addresslist = pst_address.DisplayName;
                                if (addresslist is not null && !emaillist.Contains(addresslist))
                                {
                                    emaillist.Add(addresslist);
                                    add_address_to_list(addresslist, "Cc");
                                }
                            }
                        }
                    }
                }

                {
                    // Decoded the same way as the Bcc display list, so the existing decoding rules
                    // for wide and default code pages apply here unchanged.
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_DISPLAY_CC_W];
                    if (mapiPropertyCollection is not null)
                    {
                        var valueString = DecodePropertyString(mapiPropertyCollection);
                        if (valueString is not null && !emaillist.Contains(valueString))
                        {
                            emaillist.Add(valueString);
                            add_address_to_list(valueString, "Cc");
                        }
                    }
                }

                {
                    // Typed counterpart of the property above. The two are compared as exact
                    // strings only.
                    string stItemDispalyCC = message.DisplayCc;
                    if (stItemDispalyCC is not null && !emaillist.Contains(stItemDispalyCC))
                    {
                        emaillist.Add(stItemDispalyCC);
                        add_address_to_list(stItemDispalyCC, "Cc");
                    }
                }
            }

            // Starts like the Bcc and Cc sections, then reads two further address properties and,
            // for report messages, a run of numerically tagged properties, all reported under To
            // in the order written.
            if (m_BoolTo)
            {
                var emaillist = new List<string>();
                if (message.Recipients.Count > 0)
                {
                    foreach (MapiRecipient pst_address in message.Recipients)
                    {
                        if (pst_address.RecipientType.Equals(MapiRecipientType.MAPI_TO))
                        {
                            {
                                string st_TO_address_list = pst_address.EmailAddress;
                                if (st_TO_address_list is not null && !emaillist.Contains(st_TO_address_list))
                                {
                                    emaillist.Add(st_TO_address_list);
                                    add_address_to_list(st_TO_address_list, "To");
                                }
                            }

                            {
                                string st_TO_address_list = pst_address.DisplayName;
                                if (st_TO_address_list is not null && !emaillist.Contains(st_TO_address_list))
                                {
                                    emaillist.Add(st_TO_address_list);
                                    add_address_to_list(st_TO_address_list, "To");
                                }
                            }
                        }
                    }
                }

                {
                    // The display list comes before the single-address properties below, so
                    // add_address_to_list sees the combined list first.
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_DISPLAY_TO_W];
                    if (mapiPropertyCollection is not null)
                    {
                        var valueString = DecodePropertyString(mapiPropertyCollection);
                        if (valueString is not null && !emaillist.Contains(valueString))
                        {
                            emaillist.Add(valueString);
                            add_address_to_list(valueString, "To");
                        }
                    }
                }

                {
                    // The received-representing and received-by addresses are single values,
                    // unlike the display list. Each is reported only when its text has not already
                    // come from a To recipient or an earlier property.
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_RCVD_REPRESENTING_EMAIL_ADDRESS];
                    if (mapiPropertyCollection is not null)
                    {
                        var valueString = DecodePropertyString(mapiPropertyCollection);
                        if (valueString is not null && !emaillist.Contains(valueString))
                        {
                            emaillist.Add(valueString);
                            add_address_to_list(valueString, "To");
                        }
                    }
                }

                {
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_RECEIVED_BY_EMAIL_ADDRESS_W];
                    if (mapiPropertyCollection is not null)
                    {
                        var valueString = DecodePropertyString(mapiPropertyCollection);
                        if (valueString is not null && !emaillist.Contains(valueString))
                        {
                            emaillist.Add(valueString);
                            add_address_to_list(valueString, "To");
                        }
                    }
                }

                {
                    // The report-message block is nested inside the To section. Its properties are
                    // read only when m_BoolTo is set, and only after DisplayTo has been handled.
                    string stDisplayTo = message.DisplayTo;
                    if (stDisplayTo is not null && !emaillist.Contains(stDisplayTo))
                    {
                        emaillist.Add(stDisplayTo);
                        add_address_to_list(stDisplayTo, "To");
                    }

                    // MessageClass must be non-null here, or the call throws and the catch logs
                    // it. string.Contains is ordinal and case-sensitive, so "REPORT.IPM.Note.NDR"
                    // qualifies while "Report.IPM.Note.NDR" does not.
                    if (message.MessageClass.Contains("REPORT.IPM.Note"))
                    {
                        string st_ReportTo = "";
                        string st_ReportEmailAddress_2 = "";
                        string st_originalsender = "";
                        string st_originalemail = "";
                        string st_originaldisplayto = "";
                        string st_received = "";
                        string st_mapiemail = "";
                        string st_SMTPAddress = "";

                        {
                            // Each block below follows the same pattern: look up one property by
                            // its raw numeric tag, decode it, and report it under To if the list
                            // lacks it. DecodePropertyString takes the encoding from the tag's own
                            // low 16 bits, so the same call handles each tag.
                            var mapiPropertyCollection = message.Properties[4194335];
                            if (mapiPropertyCollection is not null)
                            {
                                st_ReportTo = DecodePropertyString(mapiPropertyCollection);
                                if (st_ReportTo is not null && !emaillist.Contains(st_ReportTo))
                                {
                                    emaillist.Add(st_ReportTo);
                                    add_address_to_list(st_ReportTo, "To");
                                }
                            }
                        }

                        {
                            var mapiPropertyCollection = message.Properties[1073348639];
                            if (mapiPropertyCollection is not null)
                            {
                                st_ReportEmailAddress_2 = DecodePropertyString(mapiPropertyCollection);
                                if (st_ReportEmailAddress_2 is not null && !emaillist.Contains(st_ReportEmailAddress_2))
                                {
                                    emaillist.Add(st_ReportEmailAddress_2);
                                    add_address_to_list(st_ReportEmailAddress_2, "To");
                                }
                            }
                        }

                        {
                            var mapiPropertyCollection = message.Properties[1077149727];
                            if (mapiPropertyCollection is not null)
                            {
                                st_originalsender = DecodePropertyString(mapiPropertyCollection);
                                if (st_originalsender is not null && !emaillist.Contains(st_originalsender))
                                {
                                    emaillist.Add(st_originalsender);
                                    add_address_to_list(st_originalsender, "To");
                                }
                            }
                        }

                        {
                            var mapiPropertyCollection = message.Properties[1077477407];
                            if (mapiPropertyCollection is not null)
                            {
                                st_originalemail = DecodePropertyString(mapiPropertyCollection);
                                if (st_originalemail is not null && !emaillist.Contains(st_originalemail))
                                {
                                    emaillist.Add(st_originalemail);
                                    add_address_to_list(st_originalemail, "To");
                                }
                            }
                        }

                        {
                            var mapiPropertyCollection = message.Properties[1560739871];
                            if (mapiPropertyCollection is not null)
                            {
                                st_originaldisplayto = DecodePropertyString(mapiPropertyCollection);
                                if (st_originaldisplayto is not null && !emaillist.Contains(st_originaldisplayto))
                                {
                                    emaillist.Add(st_originaldisplayto);
                                    add_address_to_list(st_originaldisplayto, "To");
                                }
                            }
                        }

                        {
                            var mapiPropertyCollection = message.Properties[1560805407];
                            if (mapiPropertyCollection is not null)
                            {
                                st_received = DecodePropertyString(mapiPropertyCollection);
                                if (st_received is not null && !emaillist.Contains(st_received))
                                {
                                    emaillist.Add(st_received);
                                    add_address_to_list(st_received, "To");
                                }
                            }
                        }

                        {
                            var mapiPropertyCollection = message.Properties[1561002015];
                            if (mapiPropertyCollection is not null)
                            {
                                st_mapiemail = DecodePropertyString(mapiPropertyCollection);
                                if (st_mapiemail is not null && !emaillist.Contains(st_mapiemail))
                                {
                                    emaillist.Add(st_mapiemail);
                                    add_address_to_list(st_mapiemail, "To");
                                }
                            }
                        }

                        {
                            // The last report property is handled exactly like the others. A
                            // failure in any block, such as a property with null Data, skips the
                            // blocks after it and every later section.
                            var mapiPropertyCollection = message.Properties[2147483679];
                            if (mapiPropertyCollection is not null)
                            {
                                st_SMTPAddress = DecodePropertyString(mapiPropertyCollection);
                                if (st_SMTPAddress is not null && !emaillist.Contains(st_SMTPAddress))
                                {
                                    emaillist.Add(st_SMTPAddress);
                                    add_address_to_list(st_SMTPAddress, "To");
                                }
                            }
                        }
                    }
                }
            }

            // Has no recipient loop. It tries numeric tags first, then named sender properties,
            // then the message's typed sender properties, and ends with SenderName, so a display
            // name is reported only after every address form. Some numeric tags here are also read
            // in the To report block, and because the lists are separate, such a value is reported
            // under both labels.
            if (m_BoolFrom)
            {
                var emaillist = new List<string>();
                {
                    // The numeric tags are decoded through the same helper as the named ones, so
                    // their text form depends on each tag's type bits and not on this section.
                    var mapiPropertyCollection = message.Properties[1073348639];
                    if (mapiPropertyCollection is not null)
                    {
                        var senderemailaddress = DecodePropertyString(mapiPropertyCollection);
                        if (senderemailaddress is not null && !emaillist.Contains(senderemailaddress))
                        {
                            emaillist.Add(senderemailaddress);
                            add_address_to_list(senderemailaddress, "From");
                        }
                    }
                }

                {
                    var mapiPropertyCollection = message.Properties[1560936479];
                    if (mapiPropertyCollection is not null)
                    {
                        var senderemailaddress = DecodePropertyString(mapiPropertyCollection);
                        if (senderemailaddress is not null && !emaillist.Contains(senderemailaddress))
                        {
                            emaillist.Add(senderemailaddress);
                            add_address_to_list(senderemailaddress, "From");
                        }
                    }
                }

                {
                    var mapiPropertyCollection = message.Properties[1561002015];
                    if (mapiPropertyCollection is not null)
                    {
                        var senderemailaddress = DecodePropertyString(mapiPropertyCollection);
                        if (senderemailaddress is not null && !emaillist.Contains(senderemailaddress))
                        {
                            emaillist.Add(senderemailaddress);
                            add_address_to_list(senderemailaddress, "From");
                        }
                    }
                }

                {
                    var mapiPropertyCollection = message.Properties[2147483679];
                    if (mapiPropertyCollection is not null)
                    {
                        var senderemailaddress = DecodePropertyString(mapiPropertyCollection);
                        if (senderemailaddress is not null && !emaillist.Contains(senderemailaddress))
                        {
                            emaillist.Add(senderemailaddress);
                            add_address_to_list(senderemailaddress, "From");
                        }
                    }
                }

                {
                    // The wide-string sender properties are decoded from bytes first. The typed
                    // properties further down carry the same kinds of values, so identical text is
                    // reported once, but a difference as small as case or a trailing space yields
                    // two From entries.
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_SENDER_EMAIL_ADDRESS_W];
                    if (mapiPropertyCollection is not null)
                    {
                        var senderemailaddress = DecodePropertyString(mapiPropertyCollection);
                        if (senderemailaddress is not null && !emaillist.Contains(senderemailaddress))
                        {
                            emaillist.Add(senderemailaddress);
                            add_address_to_list(senderemailaddress, "From");
                        }
                    }
                }

                {
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_EMAIL_ADDRESS_W];
                    if (mapiPropertyCollection is not null)
                    {
                        var senderemailaddress = DecodePropertyString(mapiPropertyCollection);
                        if (senderemailaddress is not null && !emaillist.Contains(senderemailaddress))
                        {
                            emaillist.Add(senderemailaddress);
                            add_address_to_list(senderemailaddress, "From");
                        }
                    }
                }

                {
                    var mapiPropertyCollection = message.Properties[MapiPropertyTag.PR_SENT_REPRESENTING_SMTP_ADDRESS_W];
                    if (mapiPropertyCollection is not null)
                    {
                        var senderemailaddress = DecodePropertyString(mapiPropertyCollection);
                        if (senderemailaddress is not null && !emaillist.Contains(senderemailaddress))
                        {
                            emaillist.Add(senderemailaddress);
                            add_address_to_list(senderemailaddress, "From");
                        }
                    }
                }

                {
                    // The typed properties come after all raw lookups. A value here is reported
                    // only if no earlier decoded string matched it exactly.
                    var itemValue = message.SenderEmailAddress;
                    if (itemValue != null && !emaillist.Contains(itemValue.ToString()))
                    {
                        emaillist.Add(itemValue);
                        add_address_to_list(itemValue, "From");
                    }
                }

                {
                    var itemValue = message.SenderSmtpAddress;
                    if (itemValue != null && !emaillist.Contains(itemValue))
                    {
                        emaillist.Add(itemValue);
                        add_address_to_list(itemValue, "From");
                    }
                }

                {
                    var itemValue = message.SentRepresentingEmailAddress;
                    if (itemValue != null && !emaillist.Contains(itemValue))
                    {
                        emaillist.Add(itemValue);
                        add_address_to_list(itemValue, "From");
                    }
                }

                {
                    var itemValue = message.SentRepresentingSmtpAddress;
                    if (itemValue != null && !emaillist.Contains(itemValue))
                    {
                        emaillist.Add(itemValue);
                        add_address_to_list(itemValue, "From");
                    }
                }

                {
                    // SenderName is read last, so it reaches add_address_to_list only when it
                    // differs from every address string gathered in this section.
                    var itemValue = message.SenderName;
                    if (itemValue != null && !emaillist.Contains(itemValue))
                    {
                        emaillist.Add(itemValue);
                        add_address_to_list(itemValue, "From");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure inside the four sections ends up here. Addresses already passed to
            // add_address_to_list stay reported, while the remaining blocks and sections are
            // skipped. This log always receives the timestamp, the message and the stack trace.
            WriteLog(DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
            // The second log receives a shorter entry, with the timestamp and exception message
            // but no stack trace, and only when m_BoolLogReport is set.
            if (m_BoolLogReport)
            {
                WriteLogOuter(DateTime.Now + "___" + ex.Message + "\n______________________________________\n");
            }
        }
    }

    /// <summary>
    /// Turns a property's raw bytes into text for the address scan, using only the property's Tag
    /// and Data. Data must be non-null, otherwise the Length access throws and the caller's catch
    /// logs the failure.
    /// </summary>
    private static string DecodePropertyString(MapiProperty property)
    {
        // The low 16 bits of a MAPI property tag hold its value type, and 0x001F is the Unicode
        // string type. A tag such as 0x1234001F masks to 0x001F and is decoded as UTF-16, while
        // any other type, for example 0x001E, falls back to Encoding.Default.
        var encoding = (property.Tag & 0xFFFF) == 0x001F ? Encoding.Unicode : Encoding.Default;
        // The terminator is removed here. For example, bytes 48 00 69 00 00 00 decode under UTF-16
        // to "Hi" followed by U+0000, and the Replace leaves "Hi", which can then match the same
        // text from typed properties in the caller's list check.
        return encoding.GetString(property.Data, 0, property.Data.Length).Replace("\0", "");
    }
}
