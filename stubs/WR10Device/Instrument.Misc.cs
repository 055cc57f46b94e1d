// Stand-in for the real ZENREMEX WR10 instrument: user programs, data flash, clock, unique ID, RF
// and the other settings. Data-flash pages (512 bytes) are files dflash/<page>.bin, erased pages
// read 0xFF; user-program pages land at their address in userprog.bin.
using System;
using System.IO;
using System.Linq;

namespace WR10Device
{
    public partial class Instrument
    {
        const int PageSize = 512;
        static readonly int[] SlotAddress = { 0, 0x10000, 0x38000, 0x60000 };

        static int Slot(int number)
        {
            Check(number >= 1 && number <= 3, PARAMETER);
            return number;
        }

        // 41 bytes: name (20), size (LE16), date (8), time (6), start address (LE24), status,
        // XOR of the 40 bytes before it. An unwritten slot reads as deleted ('D').
        byte[] Spec(int slot)
        {
            if (state.ProgramSpecs[slot] != null)
                return Hex(state.ProgramSpecs[slot]);
            byte[] s = new byte[41];
            Array.Copy(Latin1("00000000000000"), 0, s, 22, 14);
            s[36] = (byte)SlotAddress[slot];
            s[37] = (byte)(SlotAddress[slot] >> 8);
            s[38] = (byte)(SlotAddress[slot] >> 16);
            s[39] = (byte)'D';
            for (int i = 0; i < 40; i++)
                s[40] ^= s[i];
            return s;
        }

        void WriteSpec(byte[] d)
        {
            int slot = Slot(d[0]);
            byte x = 0;
            for (int i = 1; i < 41; i++)
                x ^= d[i];
            Check(x == d[41], FRAME);
            state.ProgramSpecs[slot] = BitConverter.ToString(d, 1, 41).Replace("-", "");
        }

        void SetProgramStatus(int slot, char status)
        {
            Check("DVI".IndexOf(status) >= 0, PARAMETER);
            byte[] s = Spec(slot);
            s[39] = (byte)status;
            s[40] = 0;
            for (int i = 0; i < 40; i++)
                s[40] ^= s[i];
            state.ProgramSpecs[slot] = BitConverter.ToString(s).Replace("-", "");
        }

        static byte[] Hex(string hex)
        {
            byte[] b = new byte[hex.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return b;
        }

        // 10113: address (LE24), flag, data.
        void WriteProgramPage(byte[] d)
        {
            int address = U24(d, 0);
            int count = d.Length - 4;
            Check(address >= SlotAddress[1] && address + count <= SlotAddress[3] + 0x28000, PARAMETER);
            using (FileStream image = new FileStream(Path.Combine(Dir, "userprog.bin"), FileMode.OpenOrCreate))
            {
                image.Position = address;
                image.Write(d, 4, count);
            }
        }

        // 10114: the address must start a slot whose status is valid ('V').
        void ExecuteProgram(int address)
        {
            int slot = Array.IndexOf(SlotAddress, address);
            Check(slot >= 1 && Spec(slot)[39] == 'V', PARAMETER);
            state.RunningAddress = address;
        }

        string PagePath(int page)
        {
            Check(page >= 0 && page < state.FlashSize / PageSize, PARAMETER);
            return Path.Combine(Dir, "dflash", page + ".bin");
        }

        byte[] LoadPage(int page)
        {
            string path = PagePath(page);
            return File.Exists(path) ? File.ReadAllBytes(path) : Enumerable.Repeat((byte)0xFF, PageSize).ToArray();
        }

        // 10120: page, offset, count (LE16 each).
        byte[] ReadPage(byte[] d)
        {
            int offset = U16(d, 2), count = U16(d, 4);
            Check(offset + count <= PageSize, PARAMETER);
            return LoadPage(U16(d, 0)).Skip(offset).Take(count).ToArray();
        }

        // 10121: page, offset, count, data.
        void WritePage(byte[] d)
        {
            int page = U16(d, 0), offset = U16(d, 2), count = U16(d, 4);
            Check(offset + count <= PageSize && count <= d.Length - 6, PARAMETER);
            byte[] content = LoadPage(page);
            Array.Copy(d, 6, content, offset, count);
            Directory.CreateDirectory(Path.Combine(Dir, "dflash"));
            File.WriteAllBytes(PagePath(page), content);
        }

        // 10122: type 0 = one page, 1 = a 4 KiB sector (8 pages), 2 = a 64 KiB block (128 pages),
        // 3 = the whole chip.
        void EraseFlash(int type, int number)
        {
            Check(type >= 0 && type <= 3, PARAMETER);
            int[] pages = { 1, 8, 128 };
            for (int page = type == 3 ? 0 : number * pages[type]; page < (type == 3 ? state.FlashSize / PageSize : (number + 1) * pages[type]); page++)
                File.Delete(PagePath(page));
        }

        // 60119: erases the data flash, files included.
        void FormatFlash()
        {
            RemoveAllFiles();
            if (Directory.Exists(Path.Combine(Dir, "dflash")))
                Directory.Delete(Path.Combine(Dir, "dflash"), true);
        }

        byte[] DFlashId(int chip)
        {
            Check(chip <= 1, PARAMETER);
            return state.DFlashId.Select(b => (byte)b).ToArray();
        }

        DateTime Clock()
        {
            return DateTime.Now.AddTicks(state.ClockOffsetTicks);
        }

        // Mode 3: s, min, h, day, weekday, month, yy; 2: weekday; 1: s, min, h; 0: day, weekday,
        // month, yy; after the mode and a zero byte.
        byte[] ReadClock(int mode)
        {
            DateTime t = Clock();
            byte s = (byte)t.Second, mi = (byte)t.Minute, h = (byte)t.Hour, day = (byte)t.Day;
            byte wd = (byte)t.DayOfWeek, mo = (byte)t.Month, yy = (byte)(t.Year % 100);
            switch (mode)
            {
                case 0: return new byte[] { 0, 0, day, wd, mo, yy };
                case 1: return new byte[] { 1, 0, s, mi, h };
                case 2: return new byte[] { 2, 0, wd };
                case 3: return new byte[] { 3, 0, s, mi, h, day, wd, mo, yy };
                default: throw new DeviceError(PARAMETER);
            }
        }

        // 10131: mode, 0, 0, then mode 0: D, wd, Mo, yy; 1: S, M, H; 2: S, M, H, D, wd, Mo, yy.
        // Sets the clock offset.
        void WriteClock(byte[] d)
        {
            DateTime now = DateTime.Now;
            DateTime t = now.AddTicks(state.ClockOffsetTicks);
            DateTime target;
            try
            {
                if (d[0] == 0)
                    target = new DateTime(2000 + d[6], d[5], d[3]) + t.TimeOfDay;
                else if (d[0] == 1)
                    target = new DateTime(t.Year, t.Month, t.Day, d[5], d[4], d[3]);
                else
                    target = new DateTime(2000 + d[9], d[8], d[6], d[5], d[4], d[3]);
            }
            catch (ArgumentException)
            {
                throw new DeviceError(PARAMETER);
            }
            state.ClockOffsetTicks = (target - now).Ticks;
            state.ClockValid = true;
        }

        void CheckSecurity(byte[] d)
        {
            for (int i = 0; i < 5; i++)
                Check(d[i] == state.Security[i], PARAMETER);
        }

        byte[] ReadUniqueId(byte[] d)
        {
            CheckSecurity(d);
            return Latin1(state.UniqueId.PadRight(10, '\0').Substring(0, 10));
        }

        // 11001: security (5), erase flag, new ID (10). Without the erase flag a set ID is kept and
        // the reply carries the error and the previous ID.
        void WriteUniqueId(byte[] d)
        {
            CheckSecurity(d);
            if (d[5] == 0 && state.UniqueId.Trim('\0').Length > 0)
            {
                byte[] p = new byte[11];
                p[0] = FLASH_WRITE;
                Array.Copy(ReadUniqueId(d), 0, p, 1, 10);
                throw new DeviceError(FLASH_WRITE, p);
            }
            state.UniqueId = new string(d.Skip(6).Take(10).Select(b => (char)b).ToArray());
        }

        // Scan result: count 5, serial (5 bytes, big-endian), country code (LE16).
        byte[] RfScan()
        {
            Check(state.RfOn, PARAMETER);
            byte[] p = new byte[8];
            p[0] = 5;
            for (int i = 0; i < 5; i++)
                p[5 - i] = (byte)(state.RfSerial >> (8 * i));
            p[6] = (byte)state.CountryCode;
            p[7] = (byte)(state.CountryCode >> 8);
            return p;
        }
    }
}
