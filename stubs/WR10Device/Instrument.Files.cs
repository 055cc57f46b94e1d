// Stand-in for the real ZENREMEX WR10 instrument: its file system. A device file is a file of
// <state folder>/files (name escaped where the file system needs it); the table in state.json
// holds No, clusters, version, date, deleted and open flags. Files dropped into files/ by hand are
// taken into the table, and files removed there leave it.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace WR10Device
{
    public partial class Instrument
    {
        class BulkWrite
        {
            public DeviceFile File;
            public byte[] Data;
            public int Slice;
            public int Reports;
            public int Slices;
            public DateTime Last;
        }

        string FilesDir { get { return Path.Combine(Dir, "files"); } }

        static string Name(byte[] d, int at)
        {
            StringBuilder s = new StringBuilder();
            for (int i = at; i < at + 19; i++)
                s.Append((char)d[i]);
            return s.ToString().TrimEnd(' ', '\0');
        }

        static string Escape(string name)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                bool plain = char.IsLetterOrDigit(c) && c < 128 || c == ' ' || c == '-' || c == '_' || (c == '.' && i > 0);
                s.Append(plain ? c.ToString() : "%" + ((int)c).ToString("X2"));
            }
            return s.ToString();
        }

        static string Unescape(string file)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < file.Length; i++)
            {
                if (file[i] == '%' && i + 2 < file.Length)
                {
                    s.Append((char)Convert.ToInt32(file.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    s.Append(file[i]);
            }
            return s.ToString();
        }

        string PathOf(DeviceFile x)
        {
            return Path.Combine(FilesDir, Escape(x.Name));
        }

        DeviceFile Find(string name)
        {
            Sync();
            return state.Files.FirstOrDefault(x => !x.Deleted && x.Name == name);
        }

        DeviceFile Get(string name)
        {
            DeviceFile x = Find(name);
            Check(x != null, FILE_NOT_FOUND);
            return x;
        }

        DeviceFile GetClosed(string name)
        {
            DeviceFile x = Get(name);
            Check(!x.Open, FILE_IS_OPEN);
            return x;
        }

        // Makes the table match files/: adopts new files, drops entries whose file is gone.
        void Sync()
        {
            Directory.CreateDirectory(FilesDir);
            state.Files.RemoveAll(x => !x.Deleted && !File.Exists(PathOf(x)));
            foreach (string path in Directory.GetFiles(FilesDir))
            {
                string name = Unescape(Path.GetFileName(path));
                if (state.Files.Any(f => !f.Deleted && f.Name == name))
                    continue;
                int clusters = Math.Max(1, (int)((new FileInfo(path).Length + 255) / 256));
                int first = Allocate(clusters);
                DeviceFile x = new DeviceFile { No = NextNo(), Name = name, Written = File.GetLastWriteTime(path) };
                x.FirstCluster = Math.Max(0, first);
                x.LastCluster = x.FirstCluster + clusters - 1;
                state.Files.Add(x);
            }
        }

        int NextNo()
        {
            for (int no = 1; no < 256; no++)
            {
                if (!state.Files.Any(x => x.No == no))
                    return no;
            }
            throw new DeviceError(MAX_NOF);
        }

        // First fit among the usable clusters; -1 when no gap is large enough.
        int Allocate(int clusters)
        {
            int start = 0;
            foreach (DeviceFile x in state.Files.OrderBy(x => x.FirstCluster))
            {
                if (x.FirstCluster - start >= clusters)
                    break;
                start = Math.Max(start, x.LastCluster + 1);
            }
            return start + clusters <= state.UsableClusters ? start : -1;
        }

        void CreateFile(string name, int maxSize)
        {
            Check(name.Length > 0, PARAMETER);
            Check(Find(name) == null, REPETITIVE_FILE_NAME);
            Check(state.Files.Count(x => !x.Deleted) < state.NumberOfFiles, MAX_NOF);
            int clusters = Math.Max(1, (maxSize + 255) / 256);
            int first = Allocate(clusters);
            Check(first >= 0, HARD_FULL);
            DeviceFile file = new DeviceFile { No = NextNo(), Name = name, FirstCluster = first, LastCluster = first + clusters - 1, Written = Clock() };
            File.WriteAllBytes(PathOf(file), new byte[0]);
            state.Files.Add(file);
        }

        // WriteHardProperty(0, 0) is the quick delete; other values also set the counts. Either
        // way every file goes.
        void WriteHardProperty(int files, int clusters)
        {
            Check(clusters <= state.FlashSize / 256, MAX_NOUC);
            RemoveAllFiles();
            if (files != 0 || clusters != 0)
            {
                state.NumberOfFiles = files;
                state.UsableClusters = clusters;
            }
        }

        void RemoveAllFiles()
        {
            bulk = null;
            state.Files.Clear();
            foreach (string sub in new[] { "files", "deleted" })
            {
                if (Directory.Exists(Path.Combine(Dir, sub)))
                    Directory.Delete(Path.Combine(Dir, sub), true);
            }
            Directory.CreateDirectory(FilesDir);
        }

        // NOF, NOPF (0), then 34 bytes a file: No, name (19, zero padded), size (LE24), yy MM dd
        // HH mm ss, first cluster (LE16), version, last cluster (LE16).
        byte[] FileTable()
        {
            Sync();
            DeviceFile[] live = state.Files.Where(x => !x.Deleted).OrderBy(x => x.No).ToArray();
            byte[] p = new byte[3 + 34 * live.Length];
            p[0] = (byte)live.Length;
            for (int i = 0; i < live.Length; i++)
            {
                DeviceFile x = live[i];
                int b = 3 + 34 * i;
                int size = (int)new FileInfo(PathOf(x)).Length;
                p[b] = (byte)x.No;
                for (int k = 0; k < 19 && k < x.Name.Length; k++)
                    p[b + 1 + k] = (byte)x.Name[k];
                byte[] tail =
                {
                    (byte)size, (byte)(size >> 8), (byte)(size >> 16),
                    (byte)(x.Written.Year % 100), (byte)x.Written.Month, (byte)x.Written.Day,
                    (byte)x.Written.Hour, (byte)x.Written.Minute, (byte)x.Written.Second,
                    (byte)x.FirstCluster, (byte)(x.FirstCluster >> 8), (byte)x.Version,
                    (byte)x.LastCluster, (byte)(x.LastCluster >> 8)
                };
                Array.Copy(tail, 0, p, b + 20, tail.Length);
            }
            return p;
        }

        void RenameFile(string name, string newName)
        {
            DeviceFile x = GetClosed(name);
            Check(newName.Length > 0, PARAMETER);
            Check(Find(newName) == null, REPETITIVE_FILE_NAME);
            string old = PathOf(x);
            x.Name = newName;
            File.Move(old, PathOf(x));
        }

        // Physical delete frees the clusters. Logical delete keeps them (until a quick delete or
        // format) and moves the content to deleted/<No>_<name>.
        void DeleteFile(string name, bool physically)
        {
            DeviceFile x = GetClosed(name);
            if (physically)
            {
                File.Delete(PathOf(x));
                state.Files.Remove(x);
                return;
            }
            string target = Path.Combine(Dir, "deleted", x.No + "_" + Escape(x.Name));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Delete(target);
            File.Move(PathOf(x), target);
            x.Deleted = true;
        }

        void EmptyFile(string name)
        {
            DeviceFile x = GetClosed(name);
            File.WriteAllBytes(PathOf(x), new byte[0]);
            x.Version++;
            x.Written = Clock();
        }

        // 60107: after the ack, raw slices of S bytes follow (S = length up to 20480, else 20736),
        // each acknowledged with a 60107 frame. Only the first `length` bytes are kept.
        void StartBulkWrite(string name, int length)
        {
            DeviceFile x = GetClosed(name);
            Check(length <= (x.LastCluster - x.FirstCluster + 1) * 256, EOF_OCCURED);
            bulk = new BulkWrite { File = x, Data = new byte[length], Slice = length <= 20480 ? length : 20736, Last = DateTime.Now };
        }

        void TakeSlice(byte[] data)
        {
            BulkWrite b = bulk;
            int inSlice = b.Reports * Chunk;
            for (int i = 0; i < Chunk && inSlice + i < b.Slice; i++)
            {
                int at = b.Slices * b.Slice + inSlice + i;
                if (at < b.Data.Length)
                    b.Data[at] = data[i];
            }
            b.Last = DateTime.Now;
            b.Reports++;
            if (b.Reports < Math.Max(1, (b.Slice + Chunk - 1) / Chunk))
                return;
            b.Reports = 0;
            b.Slices++;
            int slices = b.Data.Length == 0 ? 1 : (b.Data.Length + b.Slice - 1) / b.Slice;
            if (b.Slices >= slices)
            {
                File.WriteAllBytes(PathOf(b.File), b.Data);
                b.File.Version++;
                b.File.Written = Clock();
                bulk = null;
                Save();
            }
            Ok(60107);
        }

        // 60108: a header frame (status 0, size LE24) in the first report, then the content.
        void BulkRead(int code, string name)
        {
            byte[] content = File.ReadAllBytes(PathOf(Get(name)));
            Check(content.Length > 0, FILE_IS_EMPTY);
            Ok(code, (byte)content.Length, (byte)(content.Length >> 8), (byte)(content.Length >> 16));
            Send(content);
        }

        // 60112: needs the file (by its No) to be open; the range must lie inside the file.
        byte[] ReadRange(int no, int start, int count)
        {
            Sync();
            DeviceFile x = state.Files.FirstOrDefault(f => !f.Deleted && f.No == no);
            Check(x != null, FILE_NOT_FOUND);
            Check(x.Open, FILE_ISNOT_OPEN);
            byte[] content = File.ReadAllBytes(PathOf(x));
            Check(start + count <= content.Length, EOF_OCCURED);
            byte[] p = new byte[count];
            Array.Copy(content, start, p, 0, count);
            return p;
        }

        // A sector is 16 clusters (4 KiB): count of wholly free sectors (at most 255) and the
        // address of the first one.
        byte[] FirstEmptySector()
        {
            Sync();
            bool[] used = new bool[state.UsableClusters];
            foreach (DeviceFile x in state.Files)
            {
                for (int c = x.FirstCluster; c <= x.LastCluster && c < used.Length; c++)
                    used[c] = true;
            }
            int first = -1, count = 0;
            for (int s = 0; (s + 1) * 16 <= used.Length; s++)
            {
                if (Array.IndexOf(used, true, s * 16, 16) >= 0)
                    continue;
                count++;
                if (first < 0)
                    first = s;
            }
            Check(first >= 0, HARD_FULL);
            int address = first * 4096;
            return new byte[] { (byte)Math.Min(255, count), (byte)address, (byte)(address >> 8), (byte)(address >> 16) };
        }
    }
}
