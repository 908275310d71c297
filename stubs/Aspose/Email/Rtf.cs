// Stand-in for Aspose.Email's RTF body handling: PR_RTF_COMPRESSED ([MS-OXRTFCP] LZFu / uncompressed MELA),
// RTF to plain text, and HTML taken back out of RTF that encapsulates it (\fromhtml, [MS-OXRTFEX]).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose.Email.Mapi
{
    internal static class Rtf
    {
        const string Prebuf = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\r\n\\par \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";
        static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public static string Decompress(byte[] d)
        {
            if (d == null || d.Length < 16) return null;
            int compSize = BitConverter.ToInt32(d, 0), rawSize = BitConverter.ToInt32(d, 4);
            uint magic = BitConverter.ToUInt32(d, 8);
            if (magic == 0x414C454D) return Latin1.GetString(d, 16, Math.Max(0, Math.Min(rawSize, d.Length - 16)));
            if (magic != 0x75465A4C) return null;
            var dict = new byte[4096];
            var pre = Encoding.ASCII.GetBytes(Prebuf);
            Array.Copy(pre, dict, pre.Length);
            int wp = pre.Length, i = 16, end = Math.Min(d.Length, compSize + 4);
            var o = new MemoryStream();
            while (i < end)
            {
                int ctrl = d[i++];
                for (int bit = 0; bit < 8 && i < end; bit++)
                {
                    if ((ctrl & (1 << bit)) == 0) { o.WriteByte(d[i]); dict[wp] = d[i++]; wp = (wp + 1) & 0xFFF; continue; }
                    if (i + 1 >= end) break;
                    int r = (d[i] << 8) | d[i + 1]; i += 2;
                    int off = r >> 4, len = (r & 0xF) + 2;
                    if (off == wp) return Latin1.GetString(o.ToArray());
                    for (int k = 0; k < len; k++) { byte b = dict[(off + k) & 0xFFF]; o.WriteByte(b); dict[wp] = b; wp = (wp + 1) & 0xFFF; }
                }
            }
            return Latin1.GetString(o.ToArray());
        }

        // Stored uncompressed ("MELA"), which the format allows.
        public static byte[] Compress(string rtf)
        {
            var raw = Latin1.GetBytes(rtf);
            var o = new MemoryStream();
            var w = new BinaryWriter(o);
            w.Write(raw.Length + 12); w.Write(raw.Length); w.Write(0x414C454D); w.Write(0); w.Write(raw);
            return o.ToArray();
        }

        public static string ToText(string rtf) => rtf == null ? null : Walk(rtf, false).Trim();
        public static string HtmlFromRtf(string rtf) => rtf == null ? null : Walk(rtf, true);

        static readonly HashSet<string> SkipDest = new HashSet<string> { "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "footer",
            "headerl", "headerr", "footerl", "footerr", "listtable", "listoverridetable", "rsidtbl", "generator", "xmlnstbl", "themedata",
            "colorschememapping", "latentstyles", "datastore", "fldinst", "mmathPr", "pgdsctbl", "filetbl", "revtbl" };

        static string Walk(string rtf, bool html)
        {
            var sb = new StringBuilder();
            var bytes = new List<byte>();
            Encoding enc = Mapi.Ansi;
            var stack = new Stack<(bool skip, bool off, int uc)>();
            bool skip = false, off = false, star = false; int uc = 1, ucSkip = 0;
            void Flush() { if (bytes.Count > 0) { sb.Append(enc.GetString(bytes.ToArray())); bytes.Clear(); } }
            bool Out() => !skip && !(html && off);
            void Emit(string t) { if (ucSkip > 0) { ucSkip--; return; } if (Out()) { Flush(); sb.Append(t); } }
            int i = 0;
            while (i < rtf.Length)
            {
                char c = rtf[i];
                if (c == '{') { stack.Push((skip, off, uc)); star = false; i++; continue; }
                if (c == '}') { Flush(); if (stack.Count > 0) (skip, off, uc) = stack.Pop(); ucSkip = 0; i++; continue; }
                if (c == '\r' || c == '\n') { i++; continue; }
                if (c != '\\') { if (ucSkip > 0) ucSkip--; else if (Out()) { Flush(); sb.Append(c); } i++; continue; }
                i++;
                if (i >= rtf.Length) break;
                c = rtf[i];
                if (c == '\'')
                {
                    if (i + 2 < rtf.Length + 1 && int.TryParse(rtf.Substring(i + 1, Math.Min(2, rtf.Length - i - 1)), System.Globalization.NumberStyles.HexNumber, null, out int h))
                    { if (ucSkip > 0) ucSkip--; else if (Out()) bytes.Add((byte)h); }
                    i += 3; continue;
                }
                if (!char.IsLetter(c))
                {
                    i++;
                    if (c == '*') { star = true; continue; }
                    if (c == '\\' || c == '{' || c == '}') Emit(c.ToString());
                    else if (c == '~') Emit("\u00A0");
                    else if (c == '_') Emit("-");
                    continue;
                }
                int s = i;
                while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                string word = rtf.Substring(s, i - s);
                int ps = i;
                if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i]))) { i++; while (i < rtf.Length && char.IsDigit(rtf[i])) i++; }
                int? arg = i > ps && int.TryParse(rtf.Substring(ps, i - ps), out int a) ? a : (int?)null;
                if (i < rtf.Length && rtf[i] == ' ') i++;
                if (star) { star = false; if (!(html && word == "htmltag")) skip = true; else off = false; continue; }
                if (SkipDest.Contains(word)) { skip = true; continue; }
                switch (word)
                {
                    case "ansicpg": Flush(); try { enc = Encoding.GetEncoding(arg ?? 1252); } catch { } break;
                    case "htmlrtf": Flush(); off = arg != 0; break;
                    case "par": case "line": Emit("\r\n"); break;
                    case "tab": Emit("\t"); break;
                    case "uc": uc = arg ?? 1; break;
                    case "u":
                        if (Out()) { Flush(); sb.Append((char)(arg < 0 ? arg + 65536 : arg ?? 0)); }
                        ucSkip = uc; break;
                    case "emdash": Emit("\u2014"); break;
                    case "endash": Emit("\u2013"); break;
                    case "bullet": Emit("\u2022"); break;
                    case "lquote": Emit("\u2018"); break;
                    case "rquote": Emit("\u2019"); break;
                    case "ldblquote": Emit("\u201C"); break;
                    case "rdblquote": Emit("\u201D"); break;
                }
            }
            Flush();
            return sb.ToString();
        }
    }
}
