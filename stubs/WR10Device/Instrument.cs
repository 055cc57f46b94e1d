// Stand-in for the real ZENREMEX WR10 instrument: the device side of the USB protocol. It rebuilds
// command frames from 65-byte output reports, answers them from the state folder and queues the
// reply frames as 65-byte input reports. Replies are kept here, not per stream, because the host
// opens a new stream for every command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;

namespace WR10Device
{
    public class DeviceError : Exception
    {
        public DeviceError(int code, byte[] payload = null)
        {
            Code = code;
            Payload = payload ?? new byte[] { (byte)code };
        }

        public int Code { get; private set; }
        public byte[] Payload { get; private set; }
    }

    public partial class Instrument
    {
        // Device error codes (WR10Commands.Error_File).
        const int FLASH_WRITE = 0x05, FILE_NOT_FOUND = 0x0A, MAX_NOF = 0x0B, MAX_NOUC = 0x0C;
        const int REPETITIVE_FILE_NAME = 0x0D, FILE_IS_OPEN = 0x10, FILE_ISNOT_OPEN = 0x11;
        const int EOF_OCCURED = 0x12, HARD_FULL = 0x13, FILE_IS_EMPTY = 0x16;
        const int FRAME = 0x60, FATAL = 0x63, PARAMETER = 0x64, UNKNOWN_COMMAND = 0x67;
        const int Chunk = 64;

        readonly object sync = new object();
        readonly Queue<byte[]> pending = new Queue<byte[]>();
        DeviceState state;
        byte[] frame;
        int frameFill;
        BulkWrite bulk;
        bool off;

        public Instrument(string dir)
        {
            Dir = Path.GetFullPath(dir);
            Directory.CreateDirectory(Path.Combine(Dir, "files"));
            string file = Path.Combine(Dir, "state.json");
            state = File.Exists(file) ? JsonConvert.DeserializeObject<DeviceState>(File.ReadAllText(file)) : new DeviceState();
            Save();
        }

        public string Dir { get; private set; }

        void Save()
        {
            File.WriteAllText(Path.Combine(Dir, "state.json"), JsonConvert.SerializeObject(state, Formatting.Indented));
        }

        public void WriteReport(byte[] buffer, int offset, int count)
        {
            byte[] data = new byte[Chunk];
            Array.Copy(buffer, offset + 1, data, 0, Math.Max(0, Math.Min(Chunk, count - 1)));
            lock (sync)
            {
                if (bulk != null && (DateTime.Now - bulk.Last).TotalSeconds > 10)
                    bulk = null;
                if (bulk != null)
                {
                    TakeSlice(data);
                }
                else if (frame == null && data[0] != 0x11)
                {
                    Handshake(data);
                }
                else
                {
                    if (frame == null)
                    {
                        int n = data[1] + data[2] * 256;
                        if (n < 9)
                            return;
                        pending.Clear();
                        frame = new byte[n];
                        frameFill = 0;
                    }
                    int k = Math.Min(Chunk, frame.Length - frameFill);
                    Array.Copy(data, 0, frame, frameFill, k);
                    frameFill += k;
                    if (frameFill < frame.Length)
                        return;
                    byte[] f = frame;
                    frame = null;
                    if (!off)
                        Execute(f);
                }
                Monitor.PulseAll(sync);
            }
        }

        public byte[] ReadReport(int timeout)
        {
            lock (sync)
            {
                DateTime end = DateTime.UtcNow.AddMilliseconds(Math.Max(0, timeout));
                while (pending.Count == 0)
                {
                    int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                    if (timeout >= 0 && left <= 0)
                        throw new TimeoutException("WR10 stand-in: no reply within " + timeout + " ms");
                    Monitor.Wait(sync, timeout < 0 ? Timeout.Infinite : left);
                }
                return pending.Dequeue();
            }
        }

        // ConnectToH11: raw bytes 05 00 50 50 50 50 50, answered by one report with bytes 3..5 = 0x68.
        void Handshake(byte[] data)
        {
            if (data[0] != 5 || data[1] != 0 || data[2] != 0x50 || off)
                return;
            pending.Clear();
            byte[] report = new byte[Chunk + 1];
            report[1] = 5;
            report[3] = report[4] = report[5] = 0x68;
            pending.Enqueue(report);
        }

        void Execute(byte[] f)
        {
            int code = f[5] + f[6] * 256;
            byte x = 0;
            for (int i = 3; i < f.Length - 2; i++)
                x ^= f[i];
            byte[] d = new byte[f.Length - 9];
            Array.Copy(f, 7, d, 0, d.Length);
            try
            {
                if (x != f[f.Length - 2])
                    throw new DeviceError(FRAME);
                Dispatch(code, d);
            }
            catch (DeviceError e)
            {
                Reply(code, e.Code, e.Payload);
            }
            catch (Exception)
            {
                Reply(code, FATAL, new byte[] { FATAL });
            }
            Save();
        }

        void Dispatch(int code, byte[] d)
        {
            switch (code)
            {
                case 10102: Ok(code); off = true; break;
                case 10103: Ok(code, Spec(Slot(d[0]))); break;
                case 10104: Ok(code, (byte)state.CurrentProgram); break;
                case 10105: state.CurrentProgram = Slot(d[0]); Ok(code); break;
                case 10112: WriteSpec(d); Ok(code); break;
                case 10113: WriteProgramPage(d); Ok(code); break;
                case 10114: ExecuteProgram(U24(d, 0)); Ok(code); break;
                case 10120: Ok(code, ReadPage(d)); break;
                case 10121: WritePage(d); Ok(code); break;
                case 10122: EraseFlash(d[0], d[0] == 2 ? d[2] : U16(d, 1)); Ok(code); break;
                case 10130: Ok(code, ReadClock(d[0])); break;
                case 10131: WriteClock(d); Ok(code); break;
                case 11000: Ok(code, ReadUniqueId(d)); break;
                case 11001: WriteUniqueId(d); Ok(code); break;
                case 11002: Ok(code, (byte)state.LcdContrast); break;
                case 11003: state.LcdContrast = d[0]; Ok(code); break;
                case 20020: state.RfOn = true; Ok(code); break;
                case 20021: state.RfOn = false; Ok(code); break;
                case 20022: Ok(code, RfScan()); break;
                case 20023: RfScan(); Ok(code); Ok(code, RfScan()); break;
                case 20024: state.RfType = d[0]; Ok(code); break;
                case 60100: CreateFile(Name(d, 0), U24(d, 19)); Ok(code); break;
                case 60101: Ok(code, (byte)state.NumberOfFiles, (byte)state.UsableClusters, (byte)(state.UsableClusters >> 8), 1, 0, 0, 0); break;
                case 60102: WriteHardProperty(d[0], U16(d, 1)); Ok(code); break;
                case 60103: Ok(code, FileTable()); break;
                case 60104: RenameFile(Name(d, 0), Name(d, 19)); Ok(code); break;
                case 60105: DeleteFile(Name(d, 0), d[19] != 0); Ok(code); break;
                case 60106: EmptyFile(Name(d, 0)); Ok(code); break;
                case 60107: StartBulkWrite(Name(d, 0), U24(d, 19)); Ok(code); break;
                case 60108: BulkRead(code, Name(d, 0)); break;
                case 60109: Ok(code, FirstEmptySector()); break;
                case 60110: SetProgramStatus(Slot(d[0]), (char)d[1]); Ok(code); break;
                case 60112: Ok(code, ReadRange(d[0], U24(d, 1), U16(d, 4))); break;
                case 60113: Get(Name(d, 0)).Open = true; Ok(code); break;
                case 60114: state.Files.ForEach(x => x.Open = false); Ok(code); break;
                case 60115: Ok(code, (byte)state.UsbBufferSize, (byte)(state.UsbBufferSize >> 8)); break;
                case 60116: Ok(code, BitConverter.GetBytes(state.FlashSize)); break;
                case 60117: Ok(code, DFlashId(d[0])); break;
                case 60118: if (state.ClockValid) Reply(code, 1, new byte[] { 1 }); else Ok(code, 0); break;
                case 60119: FormatFlash(); Ok(code); break;
                case 60120: Ok(code, Latin1(state.Model)); break;
                case 60121: Ok(code, (byte)state.Firmware, (byte)(state.Firmware >> 8)); break;
                case 60122: Ok(code, (byte)ReportFiles().Count, (byte)(ReportFiles().Count >> 8)); break;
                case 60123: Ok(code, ReadReports(U16(d, 0), U16(d, 2))); break;
                case 60124: DeleteReports(U16(d, 0), U16(d, 2)); Ok(code); break;
                case 60125: DeleteReports(1, ReportFiles().Count); Ok(code); break;
                default: throw new DeviceError(UNKNOWN_COMMAND);
            }
        }

        // Reply frame: 11, L (LE, 24-bit), 00, code (LE), status, payload, XOR of bytes 3..L-3, 22.
        void Reply(int code, int status, byte[] payload)
        {
            int len = payload.Length + 10;
            byte[] f = new byte[len];
            f[0] = 0x11;
            f[1] = (byte)len;
            f[2] = (byte)(len >> 8);
            f[3] = (byte)(len >> 16);
            f[5] = (byte)code;
            f[6] = (byte)(code >> 8);
            f[7] = (byte)status;
            Array.Copy(payload, 0, f, 8, payload.Length);
            for (int i = 3; i < len - 2; i++)
                f[len - 2] ^= f[i];
            f[len - 1] = 0x22;
            Send(f);
        }

        void Ok(int code, params byte[] payload)
        {
            Reply(code, 0, payload);
        }

        // Cuts bytes into input reports [0x00, 64 bytes, zero padded].
        void Send(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i += Chunk)
            {
                byte[] report = new byte[Chunk + 1];
                Array.Copy(bytes, i, report, 1, Math.Min(Chunk, bytes.Length - i));
                pending.Enqueue(report);
            }
        }

        static int U16(byte[] d, int i)
        {
            return d[i] + d[i + 1] * 256;
        }

        static int U24(byte[] d, int i)
        {
            return d[i] + d[i + 1] * 256 + d[i + 2] * 65536;
        }

        static byte[] Latin1(string s)
        {
            byte[] b = new byte[s.Length];
            for (int i = 0; i < s.Length; i++)
                b[i] = (byte)s[i];
            return b;
        }

        static void Check(bool condition, int error)
        {
            if (!condition)
                throw new DeviceError(error);
        }
    }
}
