// Stand-in for the real ZENREMEX WR10 instrument: what it keeps in flash besides file contents,
// saved as state.json in the state folder.
using System;
using System.Collections.Generic;

namespace WR10Device
{
    public class DeviceFile
    {
        public int No;
        public string Name;
        public int FirstCluster;
        public int LastCluster;
        public int Version;
        public DateTime Written;
        public bool Deleted;
        public bool Open;
    }

    public class DeviceState
    {
        public int NumberOfFiles = 100;
        public int UsableClusters = 65535;
        public List<DeviceFile> Files = new List<DeviceFile>();
        public string Model = "WR10";
        public int Firmware = 100;
        public int FlashSize = 16 * 1024 * 1024;
        public int UsbBufferSize = 20980;
        public int[] DFlashId = { 239, 64, 24 };
        // User-program slots 1..3: the 41 specification bytes (name .. checksum) as hex.
        public string[] ProgramSpecs = new string[4];
        public int CurrentProgram;
        public int RunningAddress;
        public int RfType;
        public bool RfOn;
        public long RfSerial = 1234567890;
        public int CountryCode = 98;
        public long ClockOffsetTicks;
        public bool ClockValid;
        public int LcdContrast = 50;
        public string UniqueId = "WR10000001";
        public int[] Security = { 1, 2, 3, 4, 5 };
    }
}
