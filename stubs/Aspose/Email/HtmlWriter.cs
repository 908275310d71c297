// Stand-in for Aspose.Email's HTML and MHTML rendering of a message (HtmlSaveOptions, MhtSaveOptions): an
// optional header table (From, Sent, To, Cc, Subject, Attachments), the fields of a contact, calendar item or
// task, then the body. Inline (cid:) resources are written beside an HTML page, embedded as data: URIs in a
// page written to a stream, or carried as related parts in MHTML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Email.Mapi;
using MimeKit;

namespace Aspose.Email
{
    internal static class HtmlWriter
    {
        const int Fields = (int)(HtmlFormatOptions.RenderCalendarEvent | HtmlFormatOptions.RenderVCardInfo | HtmlFormatOptions.RenderTaskFields);

        public static void SaveHtml(MapiMessage m, string fileName, HtmlSaveOptions o)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName)), folder = Path.GetFileNameWithoutExtension(fileName) + "_files";
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            Func<MapiAttachment, string> res = a =>
            {
                if (o.ResourceRenderingMode != ResourceRenderingMode.SaveToFile) return DataUri(a);
                string n = SafeName(a.Name), b = n;
                for (int i = 1; !used.Add(n); i++) n = Path.GetFileNameWithoutExtension(b) + "_" + i + Path.GetExtension(b);
                Directory.CreateDirectory(Path.Combine(dir, folder));
                a.Save(Path.Combine(dir, folder, n));
                return folder + "/" + Uri.EscapeDataString(n);
            };
            File.WriteAllText(fileName, Render(m, (int)o.HtmlFormatOptions, res), new UTF8Encoding(false));
        }

        public static void SaveHtml(MapiMessage m, Stream s, HtmlSaveOptions o)
        {
            var b = new UTF8Encoding(false).GetBytes(Render(m, (int)o.HtmlFormatOptions, DataUri));
            s.Write(b, 0, b.Length);
        }

        public static void SaveMht(MapiMessage m, Stream s, MhtFormatOptions o)
        {
            var mm = new MimeMessage();
            var from = m.SentRepresentingName ?? m.SenderName;
            try { mm.From.Add(new MailboxAddress(from ?? "", m.FromAddress ?? "")); } catch { mm.From.Add(new MailboxAddress(from ?? "", "")); }
            mm.Subject = m.Subject;
            if (m.ClientSubmitTime > DateTime.MinValue) mm.Date = new DateTimeOffset(DateTime.SpecifyKind(m.ClientSubmitTime, DateTimeKind.Utc));
            var bb = new BodyBuilder();
            var linked = new List<MapiAttachment>();
            bb.HtmlBody = Render(m, (int)o, a => { linked.Add(a); return "cid:" + a.ContentId; });
            foreach (var a in linked.Distinct())
            {
                ContentType ct;
                try { ct = ContentType.Parse(a.MimeTag ?? MimeTypes.GetMimeType(a.Name)); } catch { ct = new ContentType("application", "octet-stream"); }
                var r = bb.LinkedResources.Add(SafeName(a.Name), a.BinaryData ?? new byte[0], ct);
                r.ContentId = a.ContentId;
            }
            mm.Body = bb.ToMessageBody();
            mm.WriteTo(s);
        }

        static string SafeName(string n)
        {
            foreach (var c in Path.GetInvalidFileNameChars()) n = n.Replace(c, '_');
            return n.Length == 0 ? "resource" : n;
        }

        static string DataUri(MapiAttachment a) => "data:" + (a.MimeTag ?? MimeTypes.GetMimeType(a.Name)) + ";base64," + Convert.ToBase64String(a.BinaryData ?? new byte[0]);

        static string E(string s) => WebUtility.HtmlEncode(s ?? "");

        static string Addr(string name, string addr) =>
            string.IsNullOrEmpty(addr) || addr == name ? E(name ?? addr) : string.IsNullOrEmpty(name) ? E(addr) : E(name) + " &lt;" + E(addr) + "&gt;";

        internal static string Render(MapiMessage m, int flags, Func<MapiAttachment, string> resource)
        {
            var head = new StringBuilder();
            void Row(string label, string value) { if (!string.IsNullOrEmpty(value)) head.Append("<tr><td style=\"font-weight:bold;vertical-align:top;padding-right:12px\">").Append(E(label)).Append(":</td><td>").Append(value).Append("</td></tr>\r\n"); }
            // Only WriteHeader and the calendar, vCard and task bits are tested;
            // WriteCompleteEmailAddress, DisplayAsOutlook and MHTML's NoEncodeCharacters have no
            // effect in this stub, and Addr always writes the name with the address, whereas
            // Aspose changes its output for these flags.
            if ((flags & (int)HtmlFormatOptions.WriteHeader) != 0)
            {
                Row("From", Addr(m.SentRepresentingName ?? m.SenderName, m.FromAddress));
                if (m.DeliveryTime > DateTime.MinValue) Row("Sent", E(m.ClientSubmitTime.ToLocalTime().ToString("dddd, MMMM d, yyyy h:mm tt", System.Globalization.CultureInfo.InvariantCulture)));
                string List(MapiRecipientType t) => string.Join("; ", m.Recipients.Where(r => r.RecipientType == t).Select(r => Addr(r.DisplayName, r.SmtpAddress ?? r.EmailAddress)));
                Row("To", m.Recipients.Count > 0 ? List(MapiRecipientType.MAPI_TO) : E(m.DisplayTo));
                Row("Cc", m.Recipients.Count > 0 ? List(MapiRecipientType.MAPI_CC) : E(m.DisplayCc));
                Row("Subject", E(m.Subject));
                string body = m.BodyType == BodyContentType.Html ? m.BodyHtml ?? "" : "";
                Row("Attachments", string.Join("; ", m.Attachments.Where(a => a.Get(MapiAttachment.PR_ATTACHMENT_HIDDEN) as bool? != true && (a.ContentId == null || body.IndexOf("cid:" + a.ContentId, StringComparison.OrdinalIgnoreCase) < 0))
                    .Select(a => E(a.LongFileName ?? a.Name))));
            }
            if ((flags & Fields) != 0 && m.ToMapiMessageItem() is MapiMessageItemBase item && !(item is MapiMessage))
                foreach (var f in ItemText.Fields(item)) Row(f.Key, E(f.Value).Replace("\n", "<br>"));
            string top = head.Length == 0 ? "" : "<table style=\"font-family:Arial,sans-serif;font-size:10pt;border-collapse:collapse\">\r\n" + head + "</table>\r\n<hr>\r\n";

            string html = m.BodyType == BodyContentType.Html ? m.BodyHtml : null;
            if (html != null)
            {
                foreach (var a in m.Attachments.Where(a => a.ContentId != null && a.BinaryData != null))
                    if (html.IndexOf("cid:" + a.ContentId, StringComparison.OrdinalIgnoreCase) >= 0)
                        html = Regex.Replace(html, Regex.Escape("cid:" + a.ContentId), resource(a).Replace("$", "$$"), RegexOptions.IgnoreCase);
                html = Regex.Replace(html, @"(<meta[^>]*charset\s*=\s*[""']?)[\w-]+", "${1}utf-8", RegexOptions.IgnoreCase);
                if (!Regex.IsMatch(html, @"<meta[^>]*charset", RegexOptions.IgnoreCase))
                {
                    var h = Regex.Match(html, @"<head[^>]*>", RegexOptions.IgnoreCase);
                    if (h.Success) html = html.Insert(h.Index + h.Length, "<meta charset=\"utf-8\">");
                }
                var body = Regex.Match(html, @"<body[^>]*>", RegexOptions.IgnoreCase);
                if (body.Success) return html.Insert(body.Index + body.Length, "\r\n" + top);
                return "<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"><title>" + E(m.Subject) + "</title></head><body>\r\n" + top + html + "\r\n</body></html>";
            }
            string text = E(m.Body ?? "").Replace("\r\n", "\n").Replace("\n", "<br>\r\n");
            return "<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"><title>" + E(m.Subject) + "</title></head><body>\r\n" + top
                + "<div style=\"font-family:Arial,sans-serif;font-size:10pt\">" + text + "</div>\r\n</body></html>";
        }
    }
}
