/*
 * Exercises instrument commands that no window calls, through one shared WR10Commands object
 * against the instrument the fixture registers for each test. Seeded registers a second instrument
 * whose first state comes from a JSON text, for tests that need serials, IDs or sizes set in
 * advance. Spec reads a user-program slot back and joins its fields into one string, so a single
 * assertion can check a whole upload. Most tests take the same path: call a command, check err,
 * read the value back and compare. Some steps are ordered on purpose, such as RF only answering
 * after its type is set and it is switched on.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HidSharp;
using USB_WR10;
using Xunit;

namespace WR10.Tests
{
    // WR10Commands calls that no window reaches, against the stand-in instrument.
    public class CommandTests : InstrumentFixture
    {
        // A second instrument whose state starts as the given state.json.
        HidDevice Seeded(string state)
        {
            // The subfolder lies inside the fixture's dir, so Dispose removes it along with the
            // main instrument's files.
            string folder = Path.Combine(dir, "seeded");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "state.json"), state);
            // Registers another device next to the fixture's own, so listing tests see at least
            // two instruments.
            return WR10Device.Launcher.Register(folder);
        }

        // A slot's specification and the current program number, as the host reads them back.
        string Spec(byte slot)
        {
            // Every ref value starts empty or zero, so a field the command leaves unset shows up
            // in the joined result.
            string name = "", date = "", time = "";
            long size = 0;
            int start = 0, checksum = 0;
            char status = ' ';
            byte current = 0;
            // The slot number picks which specification is read; status comes back as a single
            // character such as 'V'.
            wr.ReadUserProgramsSpecification(device, slot, ref name, ref size, ref date, ref time, ref start, ref status, ref checksum, ref err);
            wr.ReadUserProgramsInformation(device, ref current, ref err);
            // err is joined only after both calls, so it holds the result of
            // ReadUserProgramsInformation. Name padding is trimmed because names come back padded
            // to a fixed width.
            return string.Join("|", err, name.TrimEnd(), size, date, time, start, status, current);
        }

        [Fact]
        public void RfScanAndReadReportSerialAndCountry()
        {
            // Serial bytes 01 02 03 04 05: the (serial) overloads read them big-endian, the
            // (serial, country) overloads little-endian.
            HidDevice rf = Seeded("{ \"RfSerial\": 4328719365, \"CountryCode\": 364 }");
            long serial = 0, serialLe = 0, readSerial = 0, readSerialLe = 0;
            int country = 0, readCountry = 0;
            // Before the RF type is set and RF is switched on, the scan fails with Err_Execute.
            wr.RF_Scan(rf, ref serial, ref err);
            Assert.Equal(WR10Commands.Error_Response.Err_Execute, err);
            wr.Set_RF_Type(rf, 2, ref err);
            Assert.Equal(0, err);
            wr.RF_ON(rf, ref err);
            Assert.Equal(0, err);
            // 4328719365 is 0x0102030405, the bytes 01 to 05 read big-endian; the little-endian
            // overloads below give 0x0504030201 from the same bytes.
            wr.RF_Scan(rf, ref serial, ref err);
            wr.RF_Scan(rf, ref serialLe, ref country, ref err);
            wr.RF_Read(rf, 100, ref readSerial, ref err);
            wr.RF_Read(rf, 100, ref readSerialLe, ref readCountry, ref err);
            // err here comes from the last call, the second RF_Read, so it also covers the calls
            // before it.
            Assert.Equal(new long[] { 0, 4328719365, 0x0504030201, 364, 4328719365, 0x0504030201, 364 }, new long[] { err, serial, serialLe, country, readSerial, readSerialLe, readCountry });
            wr.RF_OFF(rf, ref err);
            Assert.Equal(0, err);
            // RF_Read answers its own Err_Execute for any error status.
            wr.RF_Read(rf, 100, ref readSerial, ref err);
            Assert.Equal(WR10Commands.Error_Response.Err_Execute, err);
        }

        [Fact]
        public void ClockWriteThenReadEachMode()
        {
            byte valid = 9;
            string time = "", date = "", day = "";
            // A fresh instrument reports its clock as not valid (0) until the first write.
            wr.Check_RTC_Validity(device, ref valid);
            Assert.Equal(0, valid);
            // The mode-2 write sets both date and time; the mode-3 read then fills time, date and
            // day together.
            wr.Write_RTC_time(device, 2, 12, 30, 5, "Thursday", 2024, 3, 21, ref err);
            Assert.Equal(0, err);
            wr.Check_RTC_Validity(device, ref valid);
            Assert.Equal(1, valid);
            wr.Read_RTC_time(device, 3, ref time, ref date, ref day, ref err);
            Assert.Equal("0|2024/03/21|Thursday", string.Join("|", err, date, day));
            // Only the prefix is compared because the clock keeps running, so any second from
            // 12:30:00 to 12:30:09 passes.
            Assert.StartsWith("12:30:0", time);

            // Sets the date and day only; the mode-1 write that follows changes the time and
            // leaves this date in place, as the mode-0 read shows.
            wr.Write_RTC_time(device, 0, 0, 0, 0, "Wednesday", 2025, 1, 1, ref err);
            // Mode 1 sets the time only, but the host still cuts the year to two digits.
            wr.Write_RTC_time(device, 1, 8, 15, 0, "", 2025, 0, 0, ref err);
            Assert.Equal(0, err);
            // Cleared so the mode-0 read can show that it fills date and day but leaves time
            // empty.
            time = date = day = "";
            wr.Read_RTC_time(device, 0, ref time, ref date, ref day, ref err);
            Assert.Equal("2025/01/01|Wednesday|", string.Join("|", date, day, time));
            day = "";
            wr.Read_RTC_time(device, 2, ref time, ref date, ref day, ref err);
            // Modes 2 and 1 are read in turn; between them they fill the day and the time, and err
            // comes from the mode-1 read.
            wr.Read_RTC_time(device, 1, ref time, ref date, ref day, ref err);
            Assert.Equal("0|Wednesday", err + "|" + day);
            Assert.StartsWith("08:15:0", time);
        }

        [Fact]
        public void LcdContrastWriteThenRead()
        {
            int contrast = 0;
            // A simple round trip: the value written must come back unchanged from the next read.
            wr.Write_LCD_Contrast(device, 80, ref err);
            Assert.Equal(0, err);
            wr.Read_LCD_Contrast(device, ref contrast, ref err);
            Assert.Equal(new[] { 0, 80 }, new[] { err, contrast });
        }

        [Fact]
        public void DFlashIdEraseAndUsbBufferSize()
        {
            HidDevice seeded = Seeded("{ \"DFlashId\": [31, 37, 0], \"UsbBufferSize\": 4096 }");
            string id = "";
            int size = 0;
            wr.Read_DflashID(seeded, 0, ref id, ref err);
            // The ID text is each byte followed by a comma, which explains the trailing comma
            // after the last byte.
            Assert.Equal("0|31,37,0,", err + "|" + id);
            wr.ReadUsb_BufferSize(seeded, ref size, ref err);
            Assert.Equal(new[] { 0, 4096 }, new[] { err, size });
            // Index 2 is refused with Err_Execute, while index 0 is answered.
            wr.Read_DflashID(seeded, 2, ref id, ref err);
            Assert.Equal(WR10Commands.Error_Response.Err_Execute, err);
            wr.Erase_Dflash(seeded, 1, 0, ref err);
            Assert.Equal(0, err);
        }

        [Fact]
        public void UniqueIdReadAndWrite()
        {
            HidDevice seeded = Seeded("{ \"UniqueId\": \"WR10-00042\", \"Security\": [9, 8, 7, 6, 5] }");
            string id = "", previous = "";
            // The five bytes match the Security array seeded above; the ID is only returned when
            // they match.
            wr.ReadUniqueID(seeded, 9, 8, 7, 6, 5, ref id, ref err);
            Assert.Equal("0|WR10-00042", err + "|" + id);
            // An error reply carries the previous ID, which WriteUniqueID reads out.
            wr.WriteUniqueID(seeded, false, 9, 8, 7, 6, 5, "WR10-00100", ref previous, ref err);
            Assert.Equal(WR10Commands.Error_File.ERROR_FLASH_WRITE + "|WR10-00042", err + "|" + previous);
            wr.WriteUniqueID(seeded, true, 9, 8, 7, 6, 5, "WR10-00100", ref previous, ref err);
            Assert.Equal(0, err);
            id = "";
            wr.ReadUniqueID(seeded, 9, 8, 7, 6, 5, ref id, ref err);
            Assert.Equal("WR10-00100", id);
        }

        [Fact]
        public void UserProgramUploadEachOverload()
        {
            // Bytes seeds its generator with the length, so three different lengths give three
            // different contents.
            byte[] ui = Bytes(600), old = Bytes(500), plain = Bytes(700);
            string path = Path.Combine(dir, "prog.bin");
            File.WriteAllBytes(path, ui);
            // The overloads that take a path stamp the slot from the file's write time, which
            // gives date 20240321 and time 123005.
            File.SetLastWriteTime(path, new DateTime(2024, 3, 21, 12, 30, 5));
            wr.WriteUserProgramData(device, "ui.bin", path, ui, 1, ref err, ref from, ref total, ref bar);
            // Start addresses are 65536 (0x10000) for slot 1, 229376 (0x38000) for slot 2 and
            // 393216 (0x60000) for slot 3, each 0x28000 after the last. Each upload also makes its
            // slot the current program.
            Assert.Equal("0|ui.bin|600|20240321|123005|65536|V|1", Spec(1));
            wr.WriteUserProgramData_old(device, "old.bin", path, old, 2, ref err, ref from, ref total, ref bar);
            Assert.Equal("0|old.bin|500|20240321|123005|229376|V|2", Spec(2));
            // The overload without a path stamps the current date; the time is only checked to be
            // six digits.
            wr.WriteUserProgramData(device, "plain.bin", plain, 3, ref err);
            Assert.Matches(@"^0\|plain\.bin\|700\|" + DateTime.Now.ToString("yyyyMMdd") + @"\|\d{6}\|393216\|V\|3$", Spec(3));
            // Empty data writes nothing and says so.
            wr.WriteUserProgramData(device, "none.bin", new byte[0], 1, ref err);
            Assert.Equal(WR10Commands.Error_Response.ERROR_PARAMETER, err);
            // The image file holds every slot at its start address. Slot 1 still matches after the
            // refused empty write, so that call changed nothing.
            byte[] image = File.ReadAllBytes(Path.Combine(dir, "userprog.bin"));
            Assert.Equal(ui, image.Skip(0x10000).Take(ui.Length));
            Assert.Equal(old, image.Skip(0x38000).Take(old.Length));
            Assert.Equal(plain, image.Skip(0x60000).Take(plain.Length));
        }

        [Fact]
        public void ExecuteWrittenUserProgram()
        {
            wr.WriteUserProgramData(device, "run.bin", Bytes(300), 2, ref err);
            // 0x38000 is the start address of slot 2, where the program above was written.
            wr.ExecuteUserProgram(device, 0x38000, ref err);
            Assert.Equal(0, err);
        }

        [Fact]
        public void ConnectHandshake()
        {
            wr.ConnectToH11(device, ref err);
            Assert.Equal(0, err);
            // Both overloads must succeed; the second also passes the value 3.
            wr.ConnectToH11(device, 3, ref err);
            Assert.Equal(0, err);
        }

        [Fact]
        public void ErrorStatusFieldsFromStatusFile()
        {
            // 95 dashes pad the text up to the fields. Year 07E8 is 2024, then month 03, day 0D
            // (13), hour 0B (11), minute 21 (33) and second 03, all hexadecimal, followed by the
            // code 011.
            string text = new string('-', 95) + "07E8030D0B2103011";
            string code = "", date = "", time = "";
            int wifi = -1, flash = -1, rtc = -1, lowPower = -1;
            Make("errors.txt", Encoding.ASCII.GetBytes(text));
            // The whole text length is passed, so the fields are read from its end.
            wr.ErrorsOffStatus(device, "errors.txt", text.Length, ref code, ref date, ref time, ref err, ref wifi, ref flash, ref rtc, ref lowPower);
            Assert.Equal("0|011|2024/03/13|11:33:03|1|1|0|1", string.Join("|", err, code, date, time, wifi, flash, rtc, lowPower));
        }

        [Fact]
        public void ShamsiDates()
        {
            // 2024-03-20 is 1403/1/1; gregorianToShamsi pads month and day to two digits and
            // ToShamsi does not.
            Assert.Equal("1403/01/01", wr.gregorianToShamsi("2024-03-20"));
            Assert.Equal("1403/1/1", wr.ToShamsi("2024-03-20"));
        }

        [Fact]
        public void DeviceListingAndSelection()
        {
            const string name = "ZENREMEX WR10 HID";
            // Registers a second instrument so the list below holds at least two entries.
            Seeded("{}");
            ComboBox box = new ComboBox();
            Label label = new Label();
            HidDevice chosen = null;
            string chosenName = "";
            int pid = 0, vid = 0;
            Assert.True(wr.Check_Usb_Exist("WR10"));
            Assert.False(wr.Check_Usb_Exist("no such instrument"));

            // Each entry is the given name followed by its index in the list.
            wr.fillDeviceList(box, name);
            Assert.True(box.Items.Count >= 2);
            Assert.Equal(Enumerable.Range(0, box.Items.Count).Select(i => name + " " + i), box.Items.Cast<string>());
            // Selects by the text "WR10" and returns the chosen device's product name, product ID
            // and vendor ID.
            wr.select_Device("WR10", ref chosen, ref chosenName, ref pid, ref vid);
            Assert.Equal(name + "|22352|1155", string.Join("|", chosen.ProductName, pid, vid));

            wr.fillDeviceList(box);
            // Relies on the box listing devices in the same order as DeviceList.Local, so this
            // index picks the fixture's instrument.
            box.SelectedIndex = DeviceList.Local.GetHidDevices().ToList().IndexOf(device);
            wr.select_Device(box, name, ref chosen, ref label, ref pid, ref vid);
            Assert.Same(device, chosen);
            chosen = null;
            wr.select_Device(box, ref chosen, ref label, ref pid, ref vid);
            Assert.Equal(name + "|" + name, chosen.ProductName + "|" + label.Text);
            // With no selection, the name overload clears the chosen device to null.
            box.SelectedIndex = -1;
            wr.select_Device(box, name, ref chosen, ref label, ref pid, ref vid);
            Assert.Null(chosen);
        }

        [Fact]
        public void Wr10ReportFromBytes()
        {
            // Fields are packed in order with no padding: int, int, short, long, int, int, which
            // is 4+4+2+8+4+4 = 26 bytes in the machine's byte order.
            byte[] bytes = BitConverter.GetBytes(1).Concat(BitConverter.GetBytes(-2)).Concat(BitConverter.GetBytes((short)3))
                .Concat(BitConverter.GetBytes(4L)).Concat(BitConverter.GetBytes(5)).Concat(BitConverter.GetBytes(6)).ToArray();
            WR10Commands.Wr10_report_type r = new WR10Commands.Wr10_report_type().FromBytes(bytes);
            Assert.Equal("1|-2|3|4|5|6", string.Join("|", r.setting._int1, r.setting._int2, r.setting._short1, r.setting._long1, r.test._mint1, r.test._mint2));
        }
    }
}
