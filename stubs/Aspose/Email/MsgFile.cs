// Stand-in for Aspose.Email's MSG reading and writing ([MS-OXMSG] Outlook item files), on OpenMcdf's
// compound files: __properties_version1.0, __substg1.0_XXXXYYYY streams, recipient and attachment storages,
// embedded messages under __substg1.0_3701000D and the named-property map under __nameid_version1.0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using OpenMcdf;
using CfbStorage = OpenMcdf.Storage;

namespace Aspose.Email.Mapi
{
    internal static class MsgFile
    {
        const string Props = "__properties_version1.0", NameId = "__nameid_version1.0";
        const long PR_ATTACH_DATA_OBJ = 0x3701000D;

        internal static bool IsMsg(Stream s)
        {
            var sig = new byte[8];
            long p = s.Position;
            int n = s.Read(sig, 0, 8);
            s.Position = p;
            return n == 8 && sig.SequenceEqual(new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 });
        }

        // ---- reading ----
        class Name { public Guid Set; public int Lid; public string Str; }

        internal static MapiMessage Read(Stream s)
        {
            using (var root = RootStorage.Open(s, StorageModeFlags.LeaveOpen))
            {
                var names = new Dictionary<int, Name>();
                if (root.TryOpenStorage(NameId, out var ns))
                {
                    var guids = ReadStream(ns, "__substg1.0_00020102") ?? new byte[0];
                    var entries = ReadStream(ns, "__substg1.0_00030102") ?? new byte[0];
                    var strings = ReadStream(ns, "__substg1.0_00040102") ?? new byte[0];
                    for (int i = 0; i + 8 <= entries.Length; i += 8)
                    {
                        int key = BitConverter.ToInt32(entries, i), ix = BitConverter.ToInt32(entries, i + 4);
                        int gi = (ix >> 1) & 0x7FFF, pi = (ix >> 16) & 0xFFFF;
                        var n = new Name { Lid = key };
                        n.Set = gi == 1 ? Mapi.PS_MAPI : gi == 2 ? Mapi.PS_PUBLIC_STRINGS : (gi - 3) * 16 + 16 <= guids.Length ? new Guid(guids.Skip((gi - 3) * 16).Take(16).ToArray()) : Guid.Empty;
                        if ((ix & 1) == 1 && key + 4 <= strings.Length)
                        {
                            int len = BitConverter.ToInt32(strings, key);
                            if (len >= 0 && key + 4 + len <= strings.Length) n.Str = Encoding.Unicode.GetString(strings, key + 4, len).TrimEnd('\0');
                        }
                        names[0x8000 + pi] = n;
                    }
                }
                var m = new MapiMessage();
                ReadMessage(root, m, 32, names);
                return m;
            }
        }

        static byte[] ReadStream(CfbStorage st, string name)
        {
            if (!st.TryOpenStream(name, out var cs)) return null;
            using (cs) using (var ms = new MemoryStream()) { cs.CopyTo(ms); return ms.ToArray(); }
        }

        static void ReadMessage(CfbStorage st, MapiMessage m, int header, Dictionary<int, Name> names)
        {
            ReadProps(st, m, header, names);
            foreach (var e in st.EnumerateEntries().Where(e => e.Type == EntryType.Storage).OrderBy(e => e.Name, StringComparer.Ordinal))
            {
                if (e.Name.StartsWith("__recip_version1.0_"))
                {
                    var r = new MapiRecipient();
                    ReadProps(st.OpenStorage(e.Name), r, 8, names);
                    m.Recipients.Add(r);
                }
                else if (e.Name.StartsWith("__attach_version1.0_"))
                {
                    var sub = st.OpenStorage(e.Name);
                    var a = new MapiAttachment();
                    ReadProps(sub, a, 8, names);
                    if (sub.TryOpenStorage("__substg1.0_3701000D", out var emb))
                    {
                        var em = new MapiMessage();
                        ReadMessage(emb, em, 24, names);
                        a.EmbeddedMessage = em;
                    }
                    m.Attachments.Add(a);
                }
            }
        }

        static void ReadProps(CfbStorage st, MapiPropertyContainer c, int header, Dictionary<int, Name> names)
        {
            var streams = st.EnumerateEntries().Where(e => e.Type == EntryType.Stream && e.Name.StartsWith("__substg1.0_")).Select(e => e.Name).ToList();
            var found = new Dictionary<long, byte[]>();
            var ps = ReadStream(st, Props);
            if (ps != null)
                for (int i = header; i + 16 <= ps.Length; i += 16)
                {
                    long tag = BitConverter.ToUInt32(ps, i);
                    int type = (int)(tag & 0xFFFF);
                    if (Mapi.IsFixed(type)) found[tag] = ps.Skip(i + 8).Take(Mapi.FixedSize(type)).ToArray();
                }
            foreach (var name in streams)
            {
                if (name.Length != 20 || !long.TryParse(name.Substring(12), System.Globalization.NumberStyles.HexNumber, null, out long tag)) continue;
                int type = (int)(tag & 0xFFFF);
                var d = ReadStream(st, name);
                if (type == Mapi.PT_MV_UNICODE || type == Mapi.PT_MV_STRING8 || type == Mapi.PT_MV_BINARY)
                {
                    int step = type == Mapi.PT_MV_BINARY ? 8 : 4, count = d.Length / step;
                    var vals = new List<byte[]>();
                    for (int k = 0; k < count; k++) vals.Add(ReadStream(st, name + "-" + k.ToString("X8")) ?? new byte[0]);
                    if (type != Mapi.PT_MV_BINARY) vals = vals.Select(v => TrimNul(type & 0xFFF, v)).ToList();
                    d = Mapi.JoinMv(vals);
                }
                else if (type == Mapi.PT_UNICODE || type == Mapi.PT_STRING8) d = TrimNul(type, d);
                found[tag] = d;
            }
            foreach (var kv in found)
            {
                int id = (int)(kv.Key >> 16);
                if (id >= 0x8000 && names.TryGetValue(id, out var n))
                    c.Properties[kv.Key] = n.Str != null ? new MapiNamedProperty(kv.Key, kv.Value, n.Set, n.Str) : new MapiNamedProperty(kv.Key, kv.Value, n.Set, n.Lid);
                else c.Properties[kv.Key] = new MapiProperty(kv.Key, kv.Value);
            }
        }

        static byte[] TrimNul(int type, byte[] d)
        {
            int n = d.Length;
            if (type == Mapi.PT_UNICODE) { n &= ~1; while (n >= 2 && d[n - 1] == 0 && d[n - 2] == 0) n -= 2; }
            else while (n >= 1 && d[n - 1] == 0) n--;
            return n == d.Length ? d : d.Take(n).ToArray();
        }

        // ---- writing ----
        class NameMap
        {
            public List<MapiNamedProperty> Names = new List<MapiNamedProperty>();
            public int IdOf(MapiNamedProperty p)
            {
                int i = Names.FindIndex(n => n.PropertySet == p.PropertySet && n.Name == p.Name && (p.Name != null || n.Lid == p.Lid));
                if (i < 0) { Names.Add(p); i = Names.Count - 1; }
                return 0x8000 + i;
            }
        }

        internal static void Write(MapiMessage m, Stream s)
        {
            var buf = new MemoryStream();
            using (var root = RootStorage.Create(buf, OpenMcdf.Version.V3, StorageModeFlags.LeaveOpen))
            {
                var map = new NameMap();
                WriteMessage(root, m, true, map);
                var ns = root.CreateStorage(NameId);
                var guids = map.Names.Select(n => n.PropertySet).Where(g => g != Mapi.PS_MAPI && g != Mapi.PS_PUBLIC_STRINGS).Distinct().ToList();
                var gs = new MemoryStream(); var es = new MemoryStream(); var ss = new MemoryStream();
                foreach (var g in guids) gs.Write(g.ToByteArray(), 0, 16);
                var ew = new BinaryWriter(es); var sw = new BinaryWriter(ss);
                for (int i = 0; i < map.Names.Count; i++)
                {
                    var n = map.Names[i];
                    int gi = n.PropertySet == Mapi.PS_MAPI ? 1 : n.PropertySet == Mapi.PS_PUBLIC_STRINGS ? 2 : 3 + guids.IndexOf(n.PropertySet);
                    if (n.Name != null)
                    {
                        ew.Write((int)ss.Length);
                        var b = Encoding.Unicode.GetBytes(n.Name);
                        sw.Write(b.Length); sw.Write(b);
                        while (ss.Length % 4 != 0) sw.Write((byte)0);
                    }
                    else ew.Write(n.Lid);
                    ew.Write((i << 16) | (gi << 1) | (n.Name != null ? 1 : 0));
                }
                WriteStream(ns, "__substg1.0_00020102", gs.ToArray());
                WriteStream(ns, "__substg1.0_00030102", es.ToArray());
                WriteStream(ns, "__substg1.0_00040102", ss.ToArray());
                root.Flush();
            }
            buf.Position = 0;
            buf.CopyTo(s);
        }

        static void WriteStream(CfbStorage st, string name, byte[] data)
        {
            using (var cs = st.CreateStream(name)) cs.Write(data, 0, data.Length);
        }

        static void WriteMessage(CfbStorage st, MapiMessage m, bool top, NameMap map)
        {
            var head = new MemoryStream();
            var hw = new BinaryWriter(head);
            hw.Write(0L); hw.Write(m.Recipients.Count); hw.Write(m.Attachments.Count); hw.Write(m.Recipients.Count); hw.Write(m.Attachments.Count);
            if (top) hw.Write(0L);
            var props = new Dictionary<long, MapiProperty>(m.Properties);
            if (!props.ContainsKey(MapiMessageItemBase.PR_MESSAGE_CLASS) && !props.ContainsKey(0x001A001E)) props[MapiMessageItemBase.PR_MESSAGE_CLASS] = new MapiProperty(MapiMessageItemBase.PR_MESSAGE_CLASS, Encoding.Unicode.GetBytes(m.MessageClass));
            props[0x340D0003] = new MapiProperty(0x340D0003, BitConverter.GetBytes(0x00040000 | 0x00000200 | 0x00001E00)); // PR_STORE_SUPPORT_MASK: Unicode
            WriteProps(st, props.Values, head.ToArray(), map);
            for (int i = 0; i < m.Recipients.Count; i++)
            {
                var rp = new Dictionary<long, MapiProperty>(m.Recipients[i].Properties);
                rp[0x30000003] = new MapiProperty(0x30000003, BitConverter.GetBytes(i)); // PR_ROWID
                WriteProps(st.CreateStorage("__recip_version1.0_#" + i.ToString("X8")), rp.Values, new byte[8], map);
            }
            for (int i = 0; i < m.Attachments.Count; i++)
            {
                var a = m.Attachments[i];
                var sub = st.CreateStorage("__attach_version1.0_#" + i.ToString("X8"));
                var ap = new Dictionary<long, MapiProperty>(a.Properties);
                ap[0x0E210003] = new MapiProperty(0x0E210003, BitConverter.GetBytes(i)); // PR_ATTACH_NUM
                if (a.EmbeddedMessage != null)
                {
                    ap.Remove(MapiAttachment.PR_ATTACH_DATA_BIN);
                    ap[PR_ATTACH_DATA_OBJ] = new MapiProperty(PR_ATTACH_DATA_OBJ, null);
                    WriteMessage(sub.CreateStorage("__substg1.0_3701000D"), a.EmbeddedMessage, false, map);
                }
                WriteProps(sub, ap.Values, new byte[8], map);
            }
        }

        static void WriteProps(CfbStorage st, IEnumerable<MapiProperty> props, byte[] header, NameMap map)
        {
            var ps = new MemoryStream();
            var w = new BinaryWriter(ps);
            w.Write(header);
            foreach (var p in props.OrderBy(p => p.Tag))
            {
                long tag = p.Tag & 0xFFFFFFFF;
                int type = (int)(tag & 0xFFFF);
                if (p is MapiNamedProperty np) tag = ((long)map.IdOf(np) << 16) | (long)type;
                else if ((tag >> 16) >= 0x8000) continue; // a named tag without its name can't be mapped
                if (type == Mapi.PT_OBJECT && p.Data == null)
                {
                    w.Write((uint)tag); w.Write(6); w.Write(-1); w.Write(0);
                    continue;
                }
                var d = p.Data ?? new byte[0];
                string sn = "__substg1.0_" + tag.ToString("X8");
                w.Write((uint)tag); w.Write(6);
                if (Mapi.IsFixed(type))
                {
                    var v = new byte[8];
                    Array.Copy(d, v, Math.Min(8, d.Length));
                    w.Write(v);
                    continue;
                }
                if (type == Mapi.PT_MV_UNICODE || type == Mapi.PT_MV_STRING8 || type == Mapi.PT_MV_BINARY)
                {
                    var vals = Mapi.SplitMv(d);
                    var lens = new MemoryStream(); var lw = new BinaryWriter(lens);
                    for (int k = 0; k < vals.Count; k++)
                    {
                        var v = vals[k];
                        if (type == Mapi.PT_MV_UNICODE) v = v.Concat(new byte[2]).ToArray();
                        else if (type == Mapi.PT_MV_STRING8) v = v.Concat(new byte[1]).ToArray();
                        lw.Write(v.Length);
                        if (type == Mapi.PT_MV_BINARY) lw.Write(0);
                        WriteStream(st, sn + "-" + k.ToString("X8"), v);
                    }
                    d = lens.ToArray();
                }
                WriteStream(st, sn, d);
                int size = d.Length + (type == Mapi.PT_UNICODE ? 2 : type == Mapi.PT_STRING8 ? 1 : 0);
                w.Write(size); w.Write(0);
            }
            WriteStream(st, Props, ps.ToArray());
        }
    }
}
