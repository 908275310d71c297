// Stand-in for Aspose.Email's PST writer. No served package writes PST, so PersonalStorage.Create writes the
// stand-in's own container instead: a zip archive with one directory per folder ('%' and '/' in names escaped
// as %25 and %2F), one MSG entry per item (written and flushed as it is added, so the file grows), and, written
// on Dispose, a ".folder" entry per folder (first line the container class, then "entry<TAB>message class<TAB>
// subject" per item) and a ".store" entry holding the store's display name and, on its second line, the store key
// (a GUID made by Create, so that each container's ids are its own). PersonalStorage.FromFile reads it.
// Entry ids are the store key followed by the hex of the UTF-8 entry name ("/" + directory for folders).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    internal sealed class PstContainer : IDisposable
    {
        const string StoreEntry = ".store", FolderEntry = ".folder";
        readonly FileStream file;
        readonly ZipArchive zip;
        PersonalStorage storage;
        string key = Guid.Empty.ToString("N").ToUpperInvariant();
        internal bool Writable => zip.Mode == ZipArchiveMode.Create;

        PstContainer(FileStream f, ZipArchiveMode mode) { file = f; zip = new ZipArchive(f, mode, true, Encoding.UTF8); }

        internal static bool Is(string path)
        {
            var sig = new byte[4];
            using (var f = File.OpenRead(path)) return f.Read(sig, 0, 4) == 4 && sig[0] == 'P' && sig[1] == 'K' && sig[2] == 3 && sig[3] == 4;
        }

        string Hex(string s) => key + BitConverter.ToString(Encoding.UTF8.GetBytes(s)).Replace("-", "");
        string Unhex(string h)
        {
            h = h.Substring(key.Length);
            var b = new byte[h.Length / 2];
            for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(h.Substring(2 * i, 2), 16);
            return Encoding.UTF8.GetString(b);
        }
        static string Escape(string name) => name.Replace("%", "%25").Replace("/", "%2F");

        internal static PersonalStorage Create(string path)
        {
            var c = new PstContainer(new FileStream(path, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create) { key = Guid.NewGuid().ToString("N").ToUpperInvariant() };
            var ps = new PersonalStorage { Container = c, Store = new MessageStore(Path.GetFileNameWithoutExtension(path)) };
            c.storage = ps;
            ps.RootFolder = c.NewFolder(null, "", "", "");
            return ps;
        }

        FolderInfo NewFolder(FolderInfo parent, string dir, string name, string containerClass)
            => new FolderInfo(storage, parent, Hex("/" + dir), name, containerClass) { Dir = dir, Items = new MessageInfoCollection() };

        internal FolderInfo AddFolder(FolderInfo parent, string name, string containerClass)
        {
            var f = NewFolder(parent, parent.Dir + Escape(name) + "/", name, containerClass);
            zip.CreateEntry(f.Dir).Open().Dispose();
            file.Flush();
            return f;
        }

        internal void AddMessage(FolderInfo folder, MapiMessage message)
        {
            string name = folder.Dir + (folder.Items.Count + 1).ToString("D6") + ".msg";
            using (var s = zip.CreateEntry(name, CompressionLevel.Fastest).Open()) message.Save(s, SaveOptions.DefaultMsgUnicode);
            file.Flush();
            folder.Items.Add(new MessageInfo(Hex(name), message.MessageClass, message.Subject));
        }

        internal MapiMessage Load(string entryId)
        {
            var e = zip.GetEntry(Unhex(entryId)) ?? throw new ArgumentException("No message with entry id " + entryId);
            var m = new MemoryStream();
            using (var s = e.Open()) s.CopyTo(m);
            return MapiMessage.Load(m);
        }

        internal static PersonalStorage Open(string path)
        {
            var c = new PstContainer(File.OpenRead(path), ZipArchiveMode.Read);
            var ps = new PersonalStorage { Container = c };
            c.storage = ps;
            try
            {
                var index = new Dictionary<string, string[]>();   // folder dir -> lines of its .folder entry
                foreach (var e in c.zip.Entries)
                {
                    string leaf = e.FullName.Substring(e.FullName.LastIndexOf('/') + 1);
                    if (leaf != FolderEntry && leaf != StoreEntry) continue;
                    using (var r = new StreamReader(e.Open(), Encoding.UTF8))
                    {
                        string text = r.ReadToEnd();
                        string[] store = text.Split('\n');
                        if (leaf == StoreEntry) { ps.Store = new MessageStore(store[0]); if (store.Length > 1) c.key = store[1]; }
                        else index[e.FullName.Substring(0, e.FullName.Length - leaf.Length)] = text.Split('\n');
                    }
                }
                if (ps.Store == null) ps.Store = new MessageStore(Path.GetFileNameWithoutExtension(path));
                var dirs = new Dictionary<string, FolderInfo>();
                FolderInfo Folder(string dir)
                {
                    if (dirs.TryGetValue(dir, out var f)) return f;
                    string cls = index.TryGetValue(dir, out var lines) ? lines[0].TrimEnd('\r') : "";
                    if (dir == "") return dirs[dir] = ps.RootFolder = c.NewFolder(null, "", "", cls);
                    int cut = dir.LastIndexOf('/', dir.Length - 2) + 1;
                    return dirs[dir] = c.NewFolder(Folder(dir.Substring(0, cut)), dir, Uri.UnescapeDataString(dir.Substring(cut, dir.Length - cut - 1)), cls);
                }
                Folder("");
                foreach (var e in c.zip.Entries)
                {
                    int cut = e.FullName.LastIndexOf('/') + 1;
                    var f = Folder(e.FullName.Substring(0, cut));
                    if (!e.FullName.EndsWith(".msg", StringComparison.OrdinalIgnoreCase)) continue;
                    string leaf = e.FullName.Substring(cut);
                    var info = index.TryGetValue(f.Dir, out var lines) ? lines.Skip(1).Select(l => l.TrimEnd('\r').Split('\t')).FirstOrDefault(l => l.Length == 3 && l[0] == leaf) : null;
                    if (info == null) { var m = c.Load(c.Hex(e.FullName)); info = new[] { leaf, m.MessageClass, m.Subject }; }
                    f.Items.Add(new MessageInfo(c.Hex(e.FullName), info[1], info[2]));
                }
            }
            catch { ps.Dispose(); throw; }
            return ps;
        }

        static string Clean(string s) => (s ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');

        static void WriteText(ZipArchive zip, string name, string text)
        {
            using (var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false))) w.Write(text);
        }

        public void Dispose()
        {
            if (Writable)
            {
                WriteText(zip, StoreEntry, storage.Store.DisplayName + "\n" + key);
                foreach (var f in storage.Folders.Values)
                    WriteText(zip, f.Dir + FolderEntry, Clean(f.ContainerClass) + "\n" + string.Concat(f.Items.Select(i =>
                        Unhex(i.EntryIdString).Substring(f.Dir.Length) + "\t" + Clean(i.MessageClass) + "\t" + Clean(i.Subject) + "\n")));
            }
            zip.Dispose();
            file.Dispose();
        }
    }
}
