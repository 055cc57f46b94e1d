// Stand-in for the real ZENREMEX WR10 instrument: its stored test reports. Each report is a JSON
// file under <state folder>/reports (numbered in name order), with the fields of report_type_WR;
// the stand-in packs them into the 3292-byte record the host unpacks.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace WR10Device
{
    public class Report
    {
        public string name = "", location = "", sn = "", manufacturer = "";
        public int material;
        public int[] nominal_tap = new int[3];
        public int number_of_taps, vector, hv_amper, lv_amper, tc_time, set_tap, tc_type, obj_tmp_type, num_of_windings;
        public int[] taps_of_windings = new int[6];
        public string windings_names = "";
        public int stability_time, stability_percent, reserve1;
        public int manual_temp, ref_temp;
        public int reserve2, reserve3;
        public int time_out;
        public int second, minute, hour, day, month, reserve4;
        public int year;
        public int[] diff = new int[0], temp = new int[0], time = new int[0], slope = new int[0], ripple = new int[0];
        public int[] voltage = new int[0], current = new int[0], r_meas = new int[0], r_corr = new int[0];

        // Sequential, Pack = 1, chars as single bytes: 3292 bytes.
        public byte[] Pack()
        {
            using (MemoryStream m = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(m))
            {
                foreach (string s in new[] { name, location, sn, manufacturer })
                    Chars(w, s, 21);
                w.Write((byte)material);
                Bytes(w, nominal_tap, 3);
                Bytes(w, new[] { number_of_taps, vector, hv_amper, lv_amper, tc_time, set_tap, tc_type, obj_tmp_type, num_of_windings }, 9);
                Bytes(w, taps_of_windings, 6);
                Chars(w, windings_names, 48);
                Bytes(w, new[] { stability_time, stability_percent, reserve1 }, 3);
                w.Write((short)manual_temp);
                w.Write((short)ref_temp);
                Bytes(w, new[] { reserve2, reserve3 }, 2);
                w.Write(time_out);
                Bytes(w, new[] { second, minute, hour, day, month, reserve4 }, 6);
                w.Write((ushort)year);
                foreach (int[] a in new[] { diff, temp, time, slope, ripple })
                {
                    for (int i = 0; i < 120; i++)
                        w.Write((short)(a != null && i < a.Length ? a[i] : 0));
                }
                foreach (int[] a in new[] { voltage, current, r_meas, r_corr })
                {
                    for (int i = 0; i < 120; i++)
                        w.Write(a != null && i < a.Length ? a[i] : 0);
                }
                w.Flush();
                return m.ToArray();
            }
        }

        static void Chars(BinaryWriter w, string s, int n)
        {
            for (int i = 0; i < n; i++)
                w.Write((byte)(s != null && i < s.Length ? s[i] : 0));
        }

        static void Bytes(BinaryWriter w, int[] a, int n)
        {
            for (int i = 0; i < n; i++)
                w.Write((byte)(a != null && i < a.Length ? a[i] : 0));
        }
    }

    public partial class Instrument
    {
        string ReportsDir { get { return Path.Combine(Dir, "reports"); } }

        List<string> ReportFiles()
        {
            Directory.CreateDirectory(ReportsDir);
            return Directory.GetFiles(ReportsDir, "*.json").OrderBy(p => Path.GetFileName(p), System.StringComparer.Ordinal).ToList();
        }

        void CheckRange(int from, int to)
        {
            Check(from >= 1 && from <= to && to <= ReportFiles().Count, PARAMETER);
        }

        // 60123: reports from..to (1-based, inclusive), 3292 bytes each.
        byte[] ReadReports(int from, int to)
        {
            CheckRange(from, to);
            return ReportFiles().Skip(from - 1).Take(to - from + 1)
                .SelectMany(p => JsonConvert.DeserializeObject<Report>(File.ReadAllText(p)).Pack()).ToArray();
        }

        // 60124/60125: the rest are renumbered 0001.json, 0002.json, ...
        void DeleteReports(int from, int to)
        {
            List<string> files = ReportFiles();
            if (files.Count == 0 && from == 1 && to == 0)
                return;
            CheckRange(from, to);
            files.Skip(from - 1).Take(to - from + 1).ToList().ForEach(File.Delete);
            files = ReportFiles();
            for (int i = 0; i < files.Count; i++)
                File.Move(files[i], files[i] + ".tmp");
            for (int i = 0; i < files.Count; i++)
                File.Move(files[i] + ".tmp", Path.Combine(ReportsDir, (i + 1).ToString("D4") + ".json"));
        }
    }
}
