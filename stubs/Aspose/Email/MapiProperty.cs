// Stand-in for Aspose.Email's MAPI property bag: MapiProperty, MapiNamedProperty, MapiPropertyCollection,
// MapiPropertyContainer, PropertyDescriptor, KnownPropertyList and MapiPropertyTag.
// A property is a tag (id << 16 | type) and its raw bytes, laid out as in the MSG format: PT_UNICODE (0x001F)
// UTF-16LE without terminator, PT_STRING8 (0x001E) 8-bit, fixed types little-endian (PT_SHORT 2, PT_LONG 4,
// PT_BOOLEAN 2 or 4, PT_SYSTIME 8-byte FILETIME, ...), PT_BINARY raw. Multi-valued variable types (0x101F,
// 0x101E, 0x1102) hold a count, one 4-byte offset per value and then the values (the PST layout);
// multi-valued fixed types hold the values one after another.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Aspose.Email.Mapi
{
    public partial class MapiProperty
    {
        public MapiProperty(long tag, byte[] data) { Tag = tag; Data = data; }
        public long Tag { get; set; }
        public byte[] Data { get; set; }
        internal int Type => (int)(Tag & 0xFFFF);
        internal int Id => (int)((Tag >> 16) & 0xFFFF);

        public string GetString() => Mapi.DecodeString(Type, Data);
        public int GetInt32() => Data == null || Data.Length == 0 ? 0 : Data.Length >= 4 ? BitConverter.ToInt32(Data, 0) : Data.Length >= 2 ? BitConverter.ToInt16(Data, 0) : Data[0];
        public object GetValue() => Mapi.Decode(Type, Data);
        public override string ToString() => GetValue()?.ToString();
    }

    // A named property: its tag (0x8000 and up) stands in the owner's Properties and NamedProperties; the
    // name is a property set GUID and either a numeric id (Lid) or a string Name.
    public partial class MapiNamedProperty : MapiProperty
    {
        public MapiNamedProperty(long tag, byte[] data, Guid propertySet, int lid) : base(tag, data) { PropertySet = propertySet; Lid = lid; }
        public MapiNamedProperty(long tag, byte[] data, Guid propertySet, string name) : base(tag, data) { PropertySet = propertySet; Name = name; }
        internal Guid PropertySet;
        internal int Lid;
        internal string Name;
        public string NameId => Name ?? "0x" + Lid.ToString("X4");
    }

    public partial class MapiPropertyCollection : Dictionary<long, MapiProperty>
    {
        internal MapiPropertyCollection Named; // the owner's NamedProperties, when this is its Properties

        // Missing tags give null; a MapiNamedProperty stored here is also listed in NamedProperties.
        public new MapiProperty this[long tag]
        {
            get => TryGetValue(tag, out var p) ? p : null;
            set
            {
                if (value == null) { Remove(tag); Named?.Remove(tag); return; }
                base[tag] = value;
                if (value is MapiNamedProperty && Named != null) Named[tag] = value;
            }
        }
        public MapiProperty this[PropertyDescriptor pd]
        {
            get
            {
                if (pd == null) return null;
                if (pd.PropertySet == Guid.Empty) return this[pd.Tag];
                foreach (MapiNamedProperty n in (Named ?? this).Values.OfType<MapiNamedProperty>())
                    if (n.PropertySet == pd.PropertySet && (pd.Name != null ? n.Name == pd.Name : n.Name == null && n.Lid == pd.Lid)
                        && TryGetValue(n.Tag, out var p)) return p;
                return null;
            }
            set { if (value != null) this[value.Tag] = value; }
        }
    }

    public partial class MapiPropertyContainer
    {
        public MapiPropertyContainer()
        {
            NamedProperties = new MapiPropertyCollection();
            Properties = new MapiPropertyCollection { Named = NamedProperties };
        }
        public MapiPropertyCollection NamedProperties { get; internal set; }
        public MapiPropertyCollection Properties { get; internal set; }

        // Typed access used by the stand-in.
        internal MapiProperty Find(long tag)
        {
            var p = Properties[tag];
            if (p != null) return p;
            int id = (int)(tag >> 16), t = (int)(tag & 0xFFFF);
            // a string asked as Unicode may be stored as 8-bit and the other way round
            if (t == Mapi.PT_UNICODE || t == Mapi.PT_STRING8) return Properties[((long)id << 16) | (long)(t == Mapi.PT_UNICODE ? Mapi.PT_STRING8 : Mapi.PT_UNICODE)];
            if (t == Mapi.PT_MV_UNICODE || t == Mapi.PT_MV_STRING8) return Properties[((long)id << 16) | (long)(t == Mapi.PT_MV_UNICODE ? Mapi.PT_MV_STRING8 : Mapi.PT_MV_UNICODE)];
            return null;
        }
        internal object Get(long tag) => Find(tag)?.GetValue();
        internal string GetStr(long tag) => Find(tag)?.GetString();
        internal void Set(long tag, object value)
        {
            if (value == null) { Properties.Remove(tag); Properties.Remove(((tag >> 16) << 16) | (long)Mapi.PT_STRING8); return; }
            if ((tag & 0xFFFF) == Mapi.PT_UNICODE) Properties.Remove(((tag >> 16) << 16) | (long)Mapi.PT_STRING8);
            Properties[tag] = new MapiProperty(tag, Mapi.Encode((int)(tag & 0xFFFF), value));
        }

        // Named properties, looked up by property set and id or name.
        internal MapiNamedProperty FindNamed(Guid set, int lid, string name = null) =>
            NamedProperties.Values.OfType<MapiNamedProperty>().FirstOrDefault(n => n.PropertySet == set && (name != null ? n.Name == name : n.Name == null && n.Lid == lid));
        internal MapiProperty GetNamedProp(Guid set, int lid, string name = null)
        {
            var n = FindNamed(set, lid, name);
            return n == null ? null : Properties[n.Tag] ?? n;
        }
        internal object GetNamed(Guid set, int lid, string name = null) => GetNamedProp(set, lid, name)?.GetValue();
        internal string GetNamedStr(Guid set, int lid) => GetNamedProp(set, lid)?.GetString();
        internal void SetNamed(Guid set, int lid, int type, object value, string name = null)
        {
            var old = FindNamed(set, lid, name);
            if (old != null) { Properties.Remove(old.Tag); NamedProperties.Remove(old.Tag); }
            if (value == null) return;
            int id = 0x8000;
            while (NamedProperties.Keys.Any(k => (k >> 16) == id) || Properties.Keys.Any(k => (k >> 16) == id)) id++;
            long tag = ((long)id << 16) | (long)type;
            byte[] data = Mapi.Encode(type, value);
            Properties[tag] = name != null ? new MapiNamedProperty(tag, data, set, name) : new MapiNamedProperty(tag, data, set, lid);
        }
    }

    public partial class PropertyDescriptor
    {
        internal PropertyDescriptor(long tag) { Tag = tag; }
        internal PropertyDescriptor(Guid set, int lid, int type) { PropertySet = set; Lid = lid; Tag = type; }
        public long Tag { get; internal set; }
        internal Guid PropertySet;
        internal int Lid;
        internal string Name;
    }

    public static partial class KnownPropertyList
    {
        public static PropertyDescriptor Priority { get; } = new PropertyDescriptor(0x00260003);
        public static PropertyDescriptor TaskRole { get; } = new PropertyDescriptor(Mapi.PSETID_Task, 0x8127, Mapi.PT_UNICODE);
    }

    public static partial class MapiPropertyTag
    {
        public const long PR_IMPORTANCE = 0x00170003;
        public const long PR_DISPLAY_BCC_W = 0x0E02001F;
        public const long PR_DISPLAY_CC_W = 0x0E03001F;
        public const long PR_DISPLAY_TO_W = 0x0E04001F;
        public const long PR_RCVD_REPRESENTING_EMAIL_ADDRESS = 0x0078001F;
        public const long PR_RECEIVED_BY_EMAIL_ADDRESS_W = 0x0076001F;
        public const long PR_SENDER_EMAIL_ADDRESS_W = 0x0C1F001F;
        public const long PR_SENT_REPRESENTING_EMAIL_ADDRESS_W = 0x0065001F;
        public const long PR_SENT_REPRESENTING_SMTP_ADDRESS_W = 0x5D02001F;
    }

    // Property types, well-known property sets and the codec between values and raw bytes.
    internal static class Mapi
    {
        public const int PT_SHORT = 0x0002, PT_LONG = 0x0003, PT_FLOAT = 0x0004, PT_DOUBLE = 0x0005, PT_CURRENCY = 0x0006,
            PT_APPTIME = 0x0007, PT_ERROR = 0x000A, PT_BOOLEAN = 0x000B, PT_OBJECT = 0x000D, PT_I8 = 0x0014,
            PT_STRING8 = 0x001E, PT_UNICODE = 0x001F, PT_SYSTIME = 0x0040, PT_CLSID = 0x0048, PT_BINARY = 0x0102,
            PT_MV = 0x1000, PT_MV_STRING8 = 0x101E, PT_MV_UNICODE = 0x101F, PT_MV_BINARY = 0x1102;

        public static readonly Guid PS_MAPI = new Guid("00020328-0000-0000-C000-000000000046");
        public static readonly Guid PS_PUBLIC_STRINGS = new Guid("00020329-0000-0000-C000-000000000046");
        public static readonly Guid PSETID_Appointment = new Guid("00062002-0000-0000-C000-000000000046");
        public static readonly Guid PSETID_Task = new Guid("00062003-0000-0000-C000-000000000046");
        public static readonly Guid PSETID_Address = new Guid("00062004-0000-0000-C000-000000000046");
        public static readonly Guid PSETID_Common = new Guid("00062008-0000-0000-C000-000000000046");
        public static readonly Guid PSETID_Log = new Guid("0006200A-0000-0000-C000-000000000046");

        public static bool IsFixed(int type) => type != PT_STRING8 && type != PT_UNICODE && type != PT_BINARY && type != PT_OBJECT && type != PT_CLSID && (type & PT_MV) == 0;
        public static int FixedSize(int type) => type == PT_SHORT || type == PT_BOOLEAN ? 2 : type == PT_LONG || type == PT_FLOAT || type == PT_ERROR ? 4 : type == PT_CLSID ? 16 : 8;

        public static Encoding Ansi
        {
            get { try { return Encoding.GetEncoding(1252); } catch { return Encoding.GetEncoding(28591); } }
        }

        public static string DecodeString(int type, byte[] d)
        {
            if (d == null) return null;
            if (type == PT_UNICODE) return Encoding.Unicode.GetString(d).TrimEnd('\0');
            if (type == PT_STRING8) return Ansi.GetString(d).TrimEnd('\0');
            var v = Decode(type, d);
            if (v is string[] a) return string.Join("; ", a);
            return v?.ToString();
        }

        public static DateTime FileTime(long ft) => ft <= 0 || ft >= DateTime.MaxValue.ToFileTimeUtc() ? DateTime.MinValue : DateTime.FromFileTimeUtc(ft);

        public static object Decode(int type, byte[] d)
        {
            if (d == null) return null;
            switch (type)
            {
                case PT_UNICODE: case PT_STRING8: return DecodeString(type, d);
                case PT_SHORT: return d.Length >= 2 ? BitConverter.ToInt16(d, 0) : (short)0;
                case PT_LONG: case PT_ERROR: return d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;
                case PT_BOOLEAN: return d.Length > 0 && d[0] != 0;
                case PT_FLOAT: return d.Length >= 4 ? BitConverter.ToSingle(d, 0) : 0f;
                case PT_DOUBLE: case PT_APPTIME: return d.Length >= 8 ? BitConverter.ToDouble(d, 0) : 0d;
                case PT_I8: case PT_CURRENCY: return d.Length >= 8 ? BitConverter.ToInt64(d, 0) : 0L;
                case PT_SYSTIME: return d.Length >= 8 ? FileTime(BitConverter.ToInt64(d, 0)) : DateTime.MinValue;
                case PT_CLSID: return d.Length >= 16 ? new Guid(d.Take(16).ToArray()) : Guid.Empty;
                case PT_MV_UNICODE: case PT_MV_STRING8: return SplitMv(d).Select(b => DecodeString(type & 0xFFF, b)).ToArray();
                case PT_MV_BINARY: return SplitMv(d).ToArray();
            }
            if ((type & PT_MV) != 0 && IsFixed(type & 0xFFF))
            {
                int t = type & 0xFFF, n = FixedSize(t), c = d.Length / n;
                var r = new object[c];
                for (int i = 0; i < c; i++) r[i] = Decode(t, d.Skip(i * n).Take(n).ToArray());
                return r;
            }
            return d;
        }

        public static List<byte[]> SplitMv(byte[] d)
        {
            var r = new List<byte[]>();
            if (d == null || d.Length < 4) return r;
            int n = BitConverter.ToInt32(d, 0);
            if (n < 0 || 4 + 4L * n > d.Length) return r;
            for (int i = 0; i < n; i++)
            {
                int s = BitConverter.ToInt32(d, 4 + 4 * i), e = i + 1 < n ? BitConverter.ToInt32(d, 8 + 4 * i) : d.Length;
                if (s < 0 || e > d.Length || e < s) break;
                r.Add(d.Skip(s).Take(e - s).ToArray());
            }
            return r;
        }

        public static byte[] JoinMv(IList<byte[]> values)
        {
            var m = new System.IO.MemoryStream();
            var w = new System.IO.BinaryWriter(m);
            w.Write(values.Count);
            int off = 4 + 4 * values.Count;
            foreach (var v in values) { w.Write(off); off += v.Length; }
            foreach (var v in values) w.Write(v);
            return m.ToArray();
        }

        public static byte[] Encode(int type, object v)
        {
            switch (type)
            {
                case PT_UNICODE: return Encoding.Unicode.GetBytes(Convert.ToString(v));
                case PT_STRING8: return Ansi.GetBytes(Convert.ToString(v));
                case PT_SHORT: return BitConverter.GetBytes(Convert.ToInt16(v));
                case PT_LONG: case PT_ERROR: return BitConverter.GetBytes(Convert.ToInt32(v));
                case PT_BOOLEAN: return new byte[] { (byte)(Convert.ToBoolean(v) ? 1 : 0), 0 };
                case PT_FLOAT: return BitConverter.GetBytes(Convert.ToSingle(v));
                case PT_DOUBLE: case PT_APPTIME: return BitConverter.GetBytes(Convert.ToDouble(v));
                case PT_I8: case PT_CURRENCY: return BitConverter.GetBytes(Convert.ToInt64(v));
                case PT_SYSTIME:
                    var dt = (DateTime)v;
                    return BitConverter.GetBytes(dt <= new DateTime(1601, 1, 2) ? 0L : (dt.Kind == DateTimeKind.Local ? dt.ToUniversalTime() : dt).ToFileTimeUtc());
                case PT_CLSID: return ((Guid)v).ToByteArray();
                case PT_MV_UNICODE: case PT_MV_STRING8: return JoinMv(((IEnumerable<string>)v).Select(s => Encode(type & 0xFFF, s)).ToList());
                case PT_MV_BINARY: return JoinMv(((IEnumerable<byte[]>)v).ToList());
            }
            return v as byte[] ?? new byte[0];
        }
    }
}
