// Stand-in for the real ZENREMEX WR10 instrument: the USB HID device and its stream, as HidSharp
// sees them. All state lives in the Instrument behind the device, so every stream opened on it
// talks to the same instrument.
using System;
using HidSharp;

namespace WR10Device
{
    public class SimHidDevice : HidDevice
    {
        // Vendor-defined page, 64-byte input and output reports without a report ID.
        static readonly byte[] Descriptor =
        {
            0x06, 0x00, 0xFF, 0x09, 0x01, 0xA1, 0x01, 0x15, 0x00, 0x26, 0xFF, 0x00, 0x75, 0x08,
            0x95, 0x40, 0x09, 0x01, 0x81, 0x02, 0x95, 0x40, 0x09, 0x01, 0x91, 0x02, 0xC0
        };

        readonly string path;
        readonly string serial;

        public SimHidDevice(string stateDir, int index)
        {
            Instrument = new Instrument(stateDir);
            path = "wr10-sim:" + Instrument.Dir;
            serial = "WR10SIM" + index.ToString("D4");
        }

        public Instrument Instrument { get; private set; }

        public override string DevicePath { get { return path; } }
        public override int VendorID { get { return 0x0483; } }
        public override int ProductID { get { return 0x5750; } }
        public override int ReleaseNumberBcd { get { return 0x100; } }

        public override string GetFileSystemName() { return path; }
        public override string GetManufacturer(GetStringFlags flags) { return "ZENREMEX"; }
        public override string GetProductName(GetStringFlags flags) { return "ZENREMEX WR10 HID"; }
        public override string GetSerialNumber(GetStringFlags flags) { return serial; }
        public override int GetMaxInputReportLength() { return 65; }
        public override int GetMaxOutputReportLength() { return 65; }
        public override int GetMaxFeatureReportLength() { return 0; }
        public override byte[] GetRawReportDescriptor() { return (byte[])Descriptor.Clone(); }

        protected override DeviceStream OpenDeviceDirectly(OpenConfiguration openConfig)
        {
            return new SimHidStream(this);
        }
    }

    public class SimHidStream : HidStream
    {
        readonly Instrument instrument;

        public SimHidStream(SimHidDevice device) : base(device)
        {
            instrument = device.Instrument;
            ReadTimeout = 3000;
            WriteTimeout = 3000;
        }

        public override int ReadTimeout { get; set; }
        public override int WriteTimeout { get; set; }
        public override bool CanRead { get { return true; } }
        public override bool CanWrite { get { return true; } }

        // One input report per call: [0x00 report ID, 64 bytes]. Throws TimeoutException when
        // nothing arrives within ReadTimeout.
        public override int Read(byte[] buffer, int offset, int count)
        {
            byte[] report = instrument.ReadReport(ReadTimeout);
            int n = Math.Min(count, report.Length);
            Array.Copy(report, 0, buffer, offset, n);
            return n;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            instrument.WriteReport(buffer, offset, count);
        }

        public override void GetFeature(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override void SetFeature(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}
