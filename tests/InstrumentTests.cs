/*
 * InstrumentFixture registers a fresh instrument in its own temporary folder for each test and
 * holds what every call needs: the device, one WR10Commands object, the err result they overwrite,
 * and the progress controls that the bulk overloads update. Its helpers list files, create and
 * fill a file in one step, and make repeatable random data. InstrumentTests uses these to cover
 * the file, D-flash, user-program, status-file and timeout commands. A typical test issues a
 * command, checks err and then reads the state back through a second command.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HidSharp;
using USB_WR10;
using Xunit;

namespace WR10.Tests
{
    // WR10Commands against the stand-in instrument; every test gets a fresh instrument in its own
    // state folder.
    public abstract class InstrumentFixture : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "wr10-instrument-" + Guid.NewGuid().ToString("N"));
        protected readonly HidDevice device;
        /// <summary>
        /// One object serves all calls of a test, so a ReadTimeOut set on it lasts for the rest of
        /// that test.
        /// </summary>
        protected readonly WR10Commands wr = new WR10Commands();
        /// <summary>
        /// Each command overwrites err, so a check only ever covers the latest call.
        /// </summary>
        protected int err;
        /// <summary>
        /// The bulk read and write overloads update these controls, which are passed by ref.
        /// </summary>
        protected Label from = new Label(), total = new Label();
        protected ProgressBar bar = new ProgressBar();

        protected InstrumentFixture()
        {
            device = WR10Device.Launcher.Register(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes subfolders such as the one Seeded creates.
            Directory.Delete(dir, true);
        }

        protected DataTable Files()
        {
            int nof = 0, nopf = 0;
            DataTable table = new DataTable();
            // The table comes back with one row per file and columns such as No, Name, Size and
            // MaxFileSize.
            wr.ReadFileProperty(device, ref nof, ref nopf, ref table, ref err);
            Assert.Equal(0, err);
            return table;
        }

        protected void Make(string name, byte[] content)
        {
            // The file is made 256 bytes larger than its content, so even empty content gets a
            // file before the bulk write.
            wr.Create_File(device, name, content.Length + 256, ref err);
            Assert.Equal(0, err);
            wr.WriteFileBulk(device, name, content, ref err, ref from, ref total, ref bar);
            Assert.Equal(0, err);
        }

        protected static byte[] Bytes(int count)
        {
            byte[] data = new byte[count];
            // Seeded by the length, so the same length always gives the same bytes, and a failing
            // test sees the same data again.
            new Random(count).NextBytes(data);
            return data;
        }
    }

    public class InstrumentTests : InstrumentFixture
    {
        [Fact]
        public void HardPropertyFormatThenRead()
        {
            int nof = 0, nouc = 0;
            string reserve = "";
            // Limits the instrument to 2 files, so the third Create_File below is refused with
            // ERROR_MAX_NOF.
            wr.WriteHardProperty(device, 2, 4000, ref err);
            wr.ReadHardProperty(device, ref nof, ref nouc, ref reserve, ref err);
            Assert.Equal(new[] { 0, 2, 4000 }, new[] { err, nof, nouc });
            wr.Create_File(device, "a", 10, ref err);
            wr.Create_File(device, "b", 10, ref err);
            wr.Create_File(device, "c", 10, ref err);
            Assert.Equal(WR10Commands.Error_File.ERROR_MAX_NOF, err);
            // Quick delete, as Test_Arm sends it.
            wr.WriteHardProperty(device, 0, 0, ref err);
            Assert.Equal(0, err);
            Assert.Equal(0, Files().Rows.Count);
        }

        [Fact]
        public void FileListOfManyFiles()
        {
            for (int i = 0; i < 40; i++)
                wr.Create_File(device, "file" + i, 1000, ref err);
            DataTable table = Files();
            Assert.Equal(40, table.Rows.Count);
            // Files are listed in creation order; the 1000 bytes asked for are listed as a maximum
            // size of 1024, with a size of 0 until data is written.
            Assert.Equal("file39", table.Rows[39]["Name"]);
            Assert.Equal("1024", table.Rows[39]["MaxFileSize"].ToString());
            Assert.Equal("0", table.Rows[39]["Size"].ToString());
        }

        [Fact]
        public void RenameAndRepeatedName()
        {
            wr.Create_File(device, "old", 100, ref err);
            wr.Create_File(device, "other", 100, ref err);
            wr.Rename_File(device, "old", "new", ref err);
            Assert.Equal(0, err);
            // Renaming to an existing name is refused, and the listing still holds both names.
            wr.Rename_File(device, "new", "other", ref err);
            Assert.Equal(WR10Commands.Error_File.ERROR_REPETITIVE_FILE_NAME, err);
            Assert.Equal(new[] { "new", "other" }, Files().Rows.Cast<DataRow>().Select(r => r["Name"].ToString()));
        }

        [Fact]
        public void DeleteLogicallyAndPhysically()
        {
            wr.Create_File(device, "one", 100, ref err);
            wr.Create_File(device, "two", 100, ref err);
            // Both the logical (false) and the physical (true) delete remove the file from the
            // listing.
            wr.Delete_File(device, "one", false, 256, ref err);
            Assert.Equal(0, err);
            wr.Delete_File(device, "two", true, 256, ref err);
            Assert.Equal(0, err);
            Assert.Equal(0, Files().Rows.Count);
            // Deleting the same file again fails with ERROR_FILE_NOT_FOUND.
            wr.Delete_File(device, "two", true, 256, ref err);
            Assert.Equal(WR10Commands.Error_File.ERROR_FILE_NOT_FOUND, err);
        }

        [Fact]
        public void EmptyFile()
        {
            Make("data", Bytes(300));
            wr.Empty_File(device, "data", ref err);
            Assert.Equal(0, err);
            Assert.Equal("0", Files().Rows[0]["Size"].ToString());
            // Writing no content at all, with progress shown.
            Make("none", new byte[0]);
        }

        [Fact]
        public void BulkWriteThenBulkRead()
        {
            // 50000 bytes is far more than one packet, so the transfer must split and rejoin the
            // data correctly.
            byte[] content = Bytes(50000);
            byte[] back = null;
            Make("big", content);
            wr.ReadFileBulk(device, "big", content.Length, ref back, ref err, ref from, ref total, ref bar);
            Assert.Equal(0, err);
            Assert.Equal(content, back);
        }

        [Fact]
        public void RangedReadOfOpenFile()
        {
            byte[] content = Bytes(1000);
            byte[] back = null;
            Make("log", content);
            wr.Open_File(device, "log", ref err);
            // The ranged read needs the file's number from the listing as well as its name.
            int no = Convert.ToInt32(Files().Rows[0]["No"]);
            // Reads 50 bytes starting at offset 100 of the open file.
            wr.ReadFile(device, "log", no, 100, 50, ref back, ref err);
            Assert.Equal(0, err);
            Assert.Equal(content.Skip(100).Take(50), back);
            wr.Close_All_Files(device, ref err);
            Assert.Equal(0, err);
        }

        [Fact]
        public void FirstEmptySector()
        {
            int count = 0, address = -1;
            wr.Create_File(device, "eight", 8192, ref err);
            wr.Read_First_Empty_Sector(device, ref count, ref address, ref err);
            // After one 8192-byte file, the first empty address is 8192 and the count is 255.
            Assert.Equal(new[] { 0, 255, 8192 }, new[] { err, count, address });
        }

        [Fact]
        public void UserProgramSpecificationWriteThenRead()
        {
            string name = "", date = "", time = "";
            long size = 0;
            int start = 0, checksum = 0;
            char status = ' ';
            // 0x38000 is 229376, as the read shows; the name comes back padded to 20 characters.
            wr.WriteUserProgramsSpecification(device, 2, "prog.bin", 1234, "20240321", "123005", 0x38000, 'D', 0, ref err);
            Assert.Equal(0, err);
            wr.ReadUserProgramsSpecification(device, 2, ref name, ref size, ref date, ref time, ref start, ref status, ref checksum, ref err);
            Assert.Equal(0, err);
            Assert.Equal("prog.bin            |1234|20240321|123005|229376|D", string.Join("|", name, size, date, time, start, status));
        }

        [Fact]
        public void UserProgramStatus()
        {
            string name = "", date = "", time = "";
            long size = 0;
            int start = 0, checksum = 0;
            char status = ' ';
            wr.Set_User_Program_Status(device, 1, 'V', ref err);
            Assert.Equal(0, err);
            wr.ReadUserProgramsSpecification(device, 1, ref name, ref size, ref date, ref time, ref start, ref status, ref checksum, ref err);
            Assert.Equal('V', status);
            // Slot 4 is refused with ERROR_PARAMETER, while slot 1 above is accepted.
            wr.Set_User_Program_Status(device, 4, 'V', ref err);
            Assert.Equal(WR10Commands.Error_File.ERROR_PARAMETER, err);
        }

        [Fact]
        public void UserProgramInformation()
        {
            byte number = 0;
            wr.WriteUserProgramsInformation(device, 3, ref err);
            wr.ReadUserProgramsInformation(device, ref number, ref err);
            Assert.Equal(0, err);
            Assert.Equal(3, number);
        }

        [Fact]
        public void DFlashPageWriteThenReadThenFormat()
        {
            byte[] page = Bytes(512), back = null;
            // Page 5, offset 0, 512 bytes: the same page is read back and compared.
            wr.WriteDFlashPage(device, 5, 0, 512, page, ref err);
            Assert.Equal(0, err);
            wr.ReadDFlashPage(device, 5, 0, 512, ref back, ref err);
            Assert.Equal(0, err);
            Assert.Equal(page, back);
            Make("a", Bytes(10));
            // Formatting removes every file and also changes the page written above.
            wr.Format_Dflash(device, ref err);
            Assert.Equal(0, err);
            Assert.Equal(0, Files().Rows.Count);
            wr.ReadDFlashPage(device, 5, 0, 512, ref back, ref err);
            Assert.Equal(0, err);
            // Only inequality is checked, so any content other than the old page passes.
            Assert.NotEqual(page, back);
        }

        [Fact]
        public void DFlashSize()
        {
            int size = 0;
            wr.ReadDFlashSize(device, ref size, ref err);
            Assert.Equal(0, err);
            Assert.Equal(16 * 1024 * 1024, size);
        }

        [Fact]
        public void PowerOffStatusAndVoltageFromStatusFile()
        {
            // The first record is 07E803150C1E05 (2024/03/21 12:30:05) followed by the voltage
            // 12.60. Three more records, 14 characters each and separated by dashes, give the
            // user, APF and LP times, and the "2" after 19 dashes is the type.
            string text = "07E803150C1E0512.6007E8030A081E00-----07E8030B091F01-----07E8030C0A2002" + new string('-', 19) + "2----07E8030D0B2103005";
            string type = "", dateUser = "", timeUser = "", dateApf = "", timeApf = "", dateLp = "", timeLp = "";
            string voltage = "", date = "", time = "";
            Make("status.txt", Encoding.ASCII.GetBytes(text));
            wr.PowerOffStatus(device, "status.txt", text.Length, ref type, ref dateUser, ref timeUser, ref dateApf, ref timeApf, ref dateLp, ref timeLp, ref err);
            Assert.Equal(0, err);
            Assert.Equal("2|2024/03/10|08:30:00|2024/03/11|09:31:01|2024/03/12|10:32:02", string.Join("|", type, dateUser, timeUser, dateApf, timeApf, dateLp, timeLp));
            wr.Read_Voltage(device, "status.txt", text.Length, ref voltage, ref date, ref time, ref err);
            Assert.Equal("0|12.60|2024/03/21|12:30:05", string.Join("|", err, voltage, date, time));
        }

        [Fact]
        public void TurnOffThenNoAnswer()
        {
            int size = 0;
            wr.Turn_Off(device, ref err);
            Assert.Equal(0, err);
            // Shortens the wait for an answer, since after Turn_Off the instrument no longer
            // replies.
            wr.ReadTimeOut = 300;
            wr.ReadDFlashSize(device, ref size, ref err);
            Assert.Equal(WR10Commands.Error_Response.ERROR__Receive_TIMEOUT, err);
        }

        [Fact]
        public void ReceiveTimeout()
        {
            byte[] back = null;
            Make("short", Bytes(100));
            wr.ReadTimeOut = 300;
            // 1000 bytes are requested from a 100-byte file, so the answer never completes and the
            // read times out.
            wr.ReadFileBulk(device, "short", 1000, ref back, ref err);
            Assert.Equal(WR10Commands.Error_Response.ERROR__Receive_TIMEOUT, err);
        }

        [Fact]
        public void NoDeviceSelected()
        {
            int nof = 0, nouc = 0;
            string reserve = "";
            // A null device is refused with ERROR_DeviceSelected before anything is sent.
            wr.ReadHardProperty(null, ref nof, ref nouc, ref reserve, ref err);
            Assert.Equal(WR10Commands.Error_Response.ERROR_DeviceSelected, err);
        }
    }
}
