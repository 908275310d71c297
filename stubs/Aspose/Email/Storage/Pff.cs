// Stand-in for Aspose.Email's PST/OST reader, native part: calls Debian's libpff (package libpff1, LGPL)
// through P/Invoke on its SONAME. Items are addressed by their node identifier (NID).
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Aspose.Email.Storage.Pst
{
    /// <summary>A raw MAPI property as read from a PST: tag (id &lt;&lt; 16 | type) and data in MSG encoding.</summary>
    internal sealed class PffProp
    {
        public uint Tag; public byte[] Data; public Guid? NameGuid; public uint NameLid; public string Name;
    }

    /// <summary>A message, recipient list and attachments read from a PST, ready to become a MapiMessage.</summary>
    internal sealed class PffMessage
    {
        public List<PffProp> Props = new List<PffProp>();
        public List<List<PffProp>> Recipients = new List<List<PffProp>>();
        public List<PffAttachment> Attachments = new List<PffAttachment>();
    }

    internal sealed class PffAttachment
    {
        public List<PffProp> Props = new List<PffProp>();
        public byte[] Data;             // file data (PR_ATTACH_DATA_BIN)
        public PffMessage Embedded;     // attached item (PR_ATTACH_DATA_OBJ)
    }

    internal sealed class PffFile : IDisposable
    {
        const string L = "libpff.so.1";
        [DllImport(L)] static extern int libpff_file_initialize(ref IntPtr file, ref IntPtr err);
        [DllImport(L)] static extern int libpff_file_open(IntPtr file, byte[] name, int flags, ref IntPtr err);
        [DllImport(L)] static extern int libpff_file_close(IntPtr file, ref IntPtr err);
        [DllImport(L)] static extern int libpff_file_free(ref IntPtr file, ref IntPtr err);
        [DllImport(L)] static extern int libpff_file_get_ascii_codepage(IntPtr file, out int cp, ref IntPtr err);
        [DllImport(L)] static extern int libpff_file_get_root_folder(IntPtr file, ref IntPtr item, ref IntPtr err);
        [DllImport(L)] static extern int libpff_file_get_message_store(IntPtr file, ref IntPtr item, ref IntPtr err);
        [DllImport(L)] static extern int libpff_file_get_item_by_identifier(IntPtr file, uint id, ref IntPtr item, ref IntPtr err);
        [DllImport(L)] static extern int libpff_item_free(ref IntPtr item, ref IntPtr err);
        [DllImport(L)] static extern int libpff_item_get_identifier(IntPtr item, out uint id, ref IntPtr err);
        [DllImport(L)] static extern int libpff_item_get_number_of_record_sets(IntPtr item, out int n, ref IntPtr err);
        [DllImport(L)] static extern int libpff_item_get_record_set_by_index(IntPtr item, int i, ref IntPtr set, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_set_free(ref IntPtr set, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_set_get_number_of_entries(IntPtr set, out int n, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_set_get_entry_by_index(IntPtr set, int i, ref IntPtr entry, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_set_get_entry_by_type(IntPtr set, uint id, uint type, ref IntPtr entry, byte flags, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_entry_free(ref IntPtr entry, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_entry_get_entry_type(IntPtr entry, out uint t, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_entry_get_value_type(IntPtr entry, out uint t, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_entry_get_data_size(IntPtr entry, out UIntPtr size, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_entry_get_data(IntPtr entry, byte[] data, UIntPtr size, ref IntPtr err);
        [DllImport(L)] static extern int libpff_record_entry_get_name_to_id_map_entry(IntPtr entry, ref IntPtr map, ref IntPtr err);
        [DllImport(L)] static extern int libpff_name_to_id_map_entry_get_type(IntPtr map, out byte t, ref IntPtr err);
        [DllImport(L)] static extern int libpff_name_to_id_map_entry_get_number(IntPtr map, out uint n, ref IntPtr err);
        [DllImport(L)] static extern int libpff_name_to_id_map_entry_get_utf8_string_size(IntPtr map, out UIntPtr size, ref IntPtr err);
        [DllImport(L)] static extern int libpff_name_to_id_map_entry_get_utf8_string(IntPtr map, byte[] s, UIntPtr size, ref IntPtr err);
        [DllImport(L)] static extern int libpff_name_to_id_map_entry_get_guid(IntPtr map, byte[] g, UIntPtr size, ref IntPtr err);
        [DllImport(L)] static extern int libpff_folder_get_number_of_sub_folders(IntPtr item, out int n, ref IntPtr err);
        [DllImport(L)] static extern int libpff_folder_get_sub_folder(IntPtr item, int i, ref IntPtr sub, ref IntPtr err);
        [DllImport(L)] static extern int libpff_folder_get_number_of_sub_messages(IntPtr item, out int n, ref IntPtr err);
        [DllImport(L)] static extern int libpff_folder_get_sub_message(IntPtr item, int i, ref IntPtr sub, ref IntPtr err);
        [DllImport(L)] static extern int libpff_message_get_recipients(IntPtr item, ref IntPtr recips, ref IntPtr err);
        [DllImport(L)] static extern int libpff_message_get_number_of_attachments(IntPtr item, out int n, ref IntPtr err);
        [DllImport(L)] static extern int libpff_message_get_attachment(IntPtr item, int i, ref IntPtr att, ref IntPtr err);
        [DllImport(L)] static extern int libpff_attachment_get_type(IntPtr att, out int t, ref IntPtr err);
        [DllImport(L)] static extern int libpff_attachment_get_data_size(IntPtr att, out ulong size, ref IntPtr err);
        [DllImport(L)] static extern IntPtr libpff_attachment_data_read_buffer(IntPtr att, byte[] buf, UIntPtr size, ref IntPtr err);
        [DllImport(L)] static extern int libpff_attachment_get_item(IntPtr att, ref IntPtr item, ref IntPtr err);
        [DllImport(L)] static extern int libpff_error_sprint(IntPtr err, byte[] s, UIntPtr size);
        [DllImport(L)] static extern void libpff_error_free(ref IntPtr err);

        IntPtr file = IntPtr.Zero;
        readonly Encoding ansi;

        public PffFile(string path)
        {
            IntPtr err = IntPtr.Zero;
            Check(libpff_file_initialize(ref file, ref err), ref err);
            if (libpff_file_open(file, Encoding.UTF8.GetBytes(path + "\0"), 1, ref err) != 1)
            {
                string msg = ErrorText(ref err);
                libpff_file_free(ref file, ref err); Free(ref err);
                throw new IOException("Cannot open PST/OST file " + path + ": " + msg);
            }
            int cp = 1252;
            libpff_file_get_ascii_codepage(file, out cp, ref err); Free(ref err);
            try { ansi = Encoding.GetEncoding(cp); } catch { ansi = Encoding.GetEncoding(1252); }
        }

        public void Dispose()
        {
            if (file == IntPtr.Zero) return;
            IntPtr err = IntPtr.Zero;
            libpff_file_close(file, ref err); Free(ref err);
            libpff_file_free(ref file, ref err); Free(ref err);
        }

        static string ErrorText(ref IntPtr err)
        {
            if (err == IntPtr.Zero) return "libpff error";
            var b = new byte[1024];
            libpff_error_sprint(err, b, (UIntPtr)b.Length);
            Free(ref err);
            int n = Array.IndexOf(b, (byte)0);
            return Encoding.UTF8.GetString(b, 0, n < 0 ? b.Length : n);
        }
        static void Free(ref IntPtr err) { if (err != IntPtr.Zero) libpff_error_free(ref err); err = IntPtr.Zero; }
        static int Check(int rc, ref IntPtr err)
        {
            if (rc == -1) throw new IOException(ErrorText(ref err));
            Free(ref err);
            return rc;
        }
        static void Release(ref IntPtr item) { IntPtr err = IntPtr.Zero; if (item != IntPtr.Zero) { libpff_item_free(ref item, ref err); Free(ref err); } item = IntPtr.Zero; }

        public uint Id(IntPtr item) { IntPtr err = IntPtr.Zero; uint id; Check(libpff_item_get_identifier(item, out id, ref err), ref err); return id; }
        /// <summary>Calls <paramref name="use"/> with the item of identifier <paramref name="id"/> (0: the root folder), then frees it.</summary>
        public T With<T>(uint id, Func<IntPtr, T> use)
        {
            IntPtr item = IntPtr.Zero, err = IntPtr.Zero;
            if (id == 0) Check(libpff_file_get_root_folder(file, ref item, ref err), ref err);
            else if (Check(libpff_file_get_item_by_identifier(file, id, ref item, ref err), ref err) != 1) throw new IOException("No item " + id.ToString("X8"));
            try { return use(item); } finally { Release(ref item); }
        }

        /// <summary>Calls <paramref name="use"/> with sub-folder (or sub-message) items from index <paramref name="start"/>
        /// on, at most <paramref name="count"/> of them, freeing each afterwards.</summary>
        public void Children(IntPtr folder, bool messages, Action<IntPtr> use, int start = 0, int count = int.MaxValue)
        {
            IntPtr err = IntPtr.Zero; int n;
            Check(messages ? libpff_folder_get_number_of_sub_messages(folder, out n, ref err) : libpff_folder_get_number_of_sub_folders(folder, out n, ref err), ref err);
            for (int i = Math.Max(start, 0); i < n && i - start < count; i++)
            {
                IntPtr sub = IntPtr.Zero;
                if (Check(messages ? libpff_folder_get_sub_message(folder, i, ref sub, ref err) : libpff_folder_get_sub_folder(folder, i, ref sub, ref err), ref err) != 1) continue;
                try { use(sub); } finally { Release(ref sub); }
            }
        }

        public int MessageCount(IntPtr folder) { IntPtr err = IntPtr.Zero; int n; Check(libpff_folder_get_number_of_sub_messages(folder, out n, ref err), ref err); return n; }

        public string StoreName() => StoreProps(p => Str(p, 0x3001) ?? "", 0x3001);

        /// <summary>The store's record key (its provider UID, unique to each PST) in hex, or "" when it has none.</summary>
        public string StoreKey() => StoreProps(p => p.Where(x => x.Tag == 0x0FF90102).Select(x => BitConverter.ToString(x.Data).Replace("-", "")).FirstOrDefault() ?? "", 0x0FF9);

        T StoreProps<T>(Func<List<PffProp>, T> read, uint id)
        {
            IntPtr store = IntPtr.Zero, err = IntPtr.Zero;
            if (Check(libpff_file_get_message_store(file, ref store, ref err), ref err) != 1) return read(new List<PffProp>());
            try { return read(Props(store, 0, id)); } finally { Release(ref store); }
        }

        /// <summary>The string value of property <paramref name="id"/> in a property list, or null.</summary>
        public static string Str(List<PffProp> props, uint id)
        {
            foreach (var p in props)
                if (p.Tag >> 16 == id && (p.Tag & 0xFFFF) == 0x1F) return Encoding.Unicode.GetString(p.Data).TrimEnd('\0');
            return null;
        }

        /// <summary>The properties of record set <paramref name="set"/> of an item (all, or only the ids in <paramref name="only"/>).</summary>
        public List<PffProp> Props(IntPtr item, int set, params uint[] only)
        {
            var list = new List<PffProp>();
            IntPtr rs = IntPtr.Zero, err = IntPtr.Zero; int n;
            Check(libpff_item_get_number_of_record_sets(item, out n, ref err), ref err);
            if (set >= n) return list;
            Check(libpff_item_get_record_set_by_index(item, set, ref rs, ref err), ref err);
            try
            {
                if (only.Length == 0) Check(libpff_record_set_get_number_of_entries(rs, out n, ref err), ref err);
                else n = only.Length;
                for (int i = 0; i < n; i++)
                {
                    IntPtr e = IntPtr.Zero;
                    if (Check(only.Length == 0 ? libpff_record_set_get_entry_by_index(rs, i, ref e, ref err)
                        : libpff_record_set_get_entry_by_type(rs, only[i], 0, ref e, 1, ref err), ref err) != 1) continue;
                    try { var p = Prop(e); if (p != null) list.Add(p); }
                    finally { libpff_record_entry_free(ref e, ref err); Free(ref err); }
                }
            }
            finally { libpff_record_set_free(ref rs, ref err); Free(ref err); }
            // strings become Unicode; 8-bit ones are read in the item's code page (PR_MESSAGE_CODEPAGE) or the file's
            var cp = list.Find(p => p.Tag == 0x3FFD0003);
            Encoding enc = ansi;
            try { if (cp != null && cp.Data.Length >= 4) enc = Encoding.GetEncoding(BitConverter.ToInt32(cp.Data, 0)); } catch { }
            foreach (var p in list)
            {
                uint t = p.Tag & 0xFFFF;
                if (t != 0x001E && t != 0x001F) continue;
                string v = (t == 0x001E ? enc : Encoding.Unicode).GetString(p.Data).TrimEnd('\0');
                // PST subjects may start with 0x01 and a character giving the prefix length
                if (p.Tag >> 16 == 0x0037 && v.Length >= 2 && v[0] == '\u0001') v = v.Substring(2);
                p.Tag = (p.Tag & 0xFFFF0000) | 0x001F;
                p.Data = Encoding.Unicode.GetBytes(v);
            }
            return list;
        }

        PffProp Prop(IntPtr e)
        {
            IntPtr err = IntPtr.Zero; uint id, type; UIntPtr size;
            Check(libpff_record_entry_get_entry_type(e, out id, ref err), ref err);
            if (Check(libpff_record_entry_get_value_type(e, out type, ref err), ref err) != 1) return null;
            if (id == 0x3701) return null;   // attachment data: read through the attachment API
            var data = new byte[0];
            if (libpff_record_entry_get_data_size(e, out size, ref err) == 1 && (ulong)size > 0)
            {
                data = new byte[(ulong)size];
                if (libpff_record_entry_get_data(e, data, size, ref err) != 1) { Free(ref err); return null; }
            }
            Free(ref err);
            var p = new PffProp { Tag = id << 16 | type, Data = data };
            IntPtr map = IntPtr.Zero;
            if (id >= 0x8000 && libpff_record_entry_get_name_to_id_map_entry(e, ref map, ref err) == 1)
            {
                byte kind; var g = new byte[16];
                if (libpff_name_to_id_map_entry_get_guid(map, g, (UIntPtr)16, ref err) == 1) p.NameGuid = new Guid(g);
                Free(ref err);
                libpff_name_to_id_map_entry_get_type(map, out kind, ref err); Free(ref err);
                if (kind == (byte)'n') { libpff_name_to_id_map_entry_get_number(map, out p.NameLid, ref err); Free(ref err); }
                else if (libpff_name_to_id_map_entry_get_utf8_string_size(map, out size, ref err) == 1)
                {
                    var s = new byte[(ulong)size];
                    libpff_name_to_id_map_entry_get_utf8_string(map, s, size, ref err);
                    p.Name = Encoding.UTF8.GetString(s).TrimEnd('\0');
                }
                Free(ref err);
            }
            Free(ref err);
            return p;
        }

        /// <summary>Reads a whole message item: its properties, recipients and attachments (embedded items recursively).</summary>
        public PffMessage Message(IntPtr item)
        {
            IntPtr err = IntPtr.Zero, sub = IntPtr.Zero; int n;
            var m = new PffMessage { Props = Props(item, 0) };
            if (Check(libpff_message_get_recipients(item, ref sub, ref err), ref err) == 1)
                try
                {
                    Check(libpff_item_get_number_of_record_sets(sub, out n, ref err), ref err);
                    for (int i = 0; i < n; i++) m.Recipients.Add(Props(sub, i));
                }
                finally { Release(ref sub); }
            Check(libpff_message_get_number_of_attachments(item, out n, ref err), ref err);
            for (int i = 0; i < n; i++)
            {
                if (Check(libpff_message_get_attachment(item, i, ref sub, ref err), ref err) != 1) continue;
                try
                {
                    var a = new PffAttachment { Props = Props(sub, 0) };
                    int type; ulong size;
                    Check(libpff_attachment_get_type(sub, out type, ref err), ref err);
                    if (type == 'd' && Check(libpff_attachment_get_data_size(sub, out size, ref err), ref err) == 1)
                    {
                        a.Data = new byte[size];
                        var buf = new byte[65536];
                        for (ulong got = 0; got < size;)
                        {
                            long r = (long)libpff_attachment_data_read_buffer(sub, buf, (UIntPtr)Math.Min((ulong)buf.Length, size - got), ref err);
                            if (r <= 0) { Free(ref err); break; }
                            Array.Copy(buf, 0, a.Data, (long)got, r);
                            got += (ulong)r;
                        }
                    }
                    else if (type == 'i')
                    {
                        IntPtr inner = IntPtr.Zero;
                        if (Check(libpff_attachment_get_item(sub, ref inner, ref err), ref err) == 1)
                            try { a.Embedded = Message(inner); } finally { Release(ref inner); }
                    }
                    m.Attachments.Add(a);
                }
                finally { Release(ref sub); }
            }
            return m;
        }
    }
}
