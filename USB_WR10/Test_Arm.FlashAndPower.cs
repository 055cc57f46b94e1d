/*
 * Drives a WR10 device from the Test_Arm form through WR10Commands: clearing its file table,
 * formatting its flash, turning it off, reading power-off and voltage records from status.txt, and
 * running a flash self-check. Each handler builds a fresh WR10Commands, passes the form's device
 * and an ErrCode by reference, and then branches on ErrCode against Error_Response and Error_File
 * values to show a message box or fill text boxes. Several paths first call
 * btnReadFileProperty_Click to reload the file grid and only then search dgvReadFileProperty for a
 * file's size, so the grid must be refreshed before it is read. The self-check chains
 * Get_Dflash_Size, KillAllFiles, create_File and verify, and it stops at the first step that
 * returns false or zero.
 */
using System;
using System.Data;
using System.Windows.Forms;
using HidSharp;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Security.Cryptography;

namespace USB_WR10
{
   public partial class Test_Arm : Form
    {
        /// <summary>
        /// Advances progressBar1 by one step, with the bar's maximum taken from a fresh
        /// WR10Commands instance's ReadTimeOut; each call counts up from the bar's current value
        /// and stops at the maximum.
        /// </summary>
        public void prog_change()
        {
            int maxiVal;

            // Only ReadTimeOut is read from this object, and it becomes the bar's maximum below.
            WR10Commands conn = new WR10Commands();
            maxiVal = conn.ReadTimeOut;
            int val = 0;

            // Off the UI thread, the method re-invokes itself on the control's thread and does
            // nothing else on this one. The re-entrant call recomputes maxiVal from a new
            // WR10Commands.
            if (this.progressBar1.InvokeRequired)
            {
                this.progressBar1.Invoke(new MethodInvoker(prog_change));
            }
            else
            {
                // Maximum is set before Value, and Value is capped at it, since a Value past
                // Maximum throws ArgumentOutOfRangeException.
                progressBar1.Maximum = maxiVal;
                // Example: with Maximum 5000, a Value of 4999 becomes 5000, and a Value of 5000
                // stays at 5000. Repeated calls therefore leave the bar full rather than wrapping.
                val = Math.Min(progressBar1.Value + 1, maxiVal);
                progressBar1.Value = val;

                // Invalidate, Update and Refresh force a repaint, and DoEvents pumps the message
                // queue. Without them the bar would not visibly move while the calling code keeps
                // the UI thread busy.
                progressBar1.Invalidate();
                progressBar1.Update();
                progressBar1.Refresh();
                Application.DoEvents();


            }
        }

        /// <summary>
        /// Quick delete: after the user confirms, WriteHardProperty is sent with file and cluster counts
        /// 0. The same call ends Delete_All_Files, once every file has been removed.
        /// </summary>
        private void btnquickDel_Click(object sender, EventArgs e)
        {

            // Anything other than Yes ends the handler before any device call.
            if (System.Windows.Forms.MessageBox.Show("آیا قصد حذف تمامی فایل ها را دارید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) != DialogResult.Yes) return;
            int ErrCode = 0;

            int NumberOfFiles = 0;
            int NumberOfUsableClusters = 0;

            WR10Commands conn = new WR10Commands();
            // Only the file count and usable-cluster count are written, both as 0. No Delete_File
            // call is made per file, unlike in Delete_All_Files.
            conn.WriteHardProperty(device, NumberOfFiles, NumberOfUsableClusters, ref ErrCode);
            if (ErrCode == WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("حذف سریع فایل ها با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
            }
            // The success branch above does not return. After ErrNone this chain still runs and
            // falls into the final else.
            if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return;
            }
            else
            {
                // Every other code, including ErrNone after the success message, is written as
                // text to txtErrReadHardProperty rather than shown in a box.
                txtErrReadHardProperty.Text = ErrCode.ToString();
            }
        }

        /// <summary>
        /// Asks for confirmation, shows lblwait while Format_Dflash runs, then reports the outcome
        /// by ErrCode. Every branch hides lblwait again before leaving.
        /// </summary>
        private void btnFormat_Dflash_Click(object sender, EventArgs e)
        {
            int ErrCode = 0;
            if (System.Windows.Forms.MessageBox.Show("آیا قصد فرمت فلاش دارید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) != DialogResult.Yes) return;

            WR10Commands conn = new WR10Commands();
            // Invalidate plus Refresh paints the label at once. Format_Dflash then runs on the UI
            // thread, so no normal paint would happen until it returns.
            lblwait.Visible = true;
            lblwait.Invalidate();
            lblwait.Refresh();

            conn.Format_Dflash(device, ref ErrCode);
            if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                lblwait.Visible = false;
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                lblwait.Visible = false;
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("عملیات با موفقیت انجام شد!", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                lblwait.Visible = false;
            }
            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در فرمت فلاش =کد خطا ",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                lblwait.Visible = false;
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends Turn_Off without a confirmation prompt. ERROR_DeviceSelected and Err_Stream_Write
        /// get their own messages, ErrNone gets a success box, and any other value is shown as a
        /// numeric code.
        /// </summary>
        private void btnOffPV10_Click(object sender, EventArgs e)
        {
            int ErrCode = 0;
            WR10Commands conn = new WR10Commands();
            conn.Turn_Off(device, ref ErrCode);
            if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("عملیات با موفقیت انجام شد!", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خاموش کردن دستگاه =کد خطا ",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        private void btnPowerOffStatus_Click(object sender, EventArgs e)
        {
            // The grid is reloaded first so the size looked up below is current.
            // txtReadErrFileProperty holds that reload's error code as text, and anything but "0"
            // ends the handler with no message of its own.
            btnReadFileProperty_Click(sender, e);
            if (txtReadErrFileProperty.Text != "0") return;

            const string filename = "status.txt";
            string DateUser = "";
            string TimeUser = "";
            string DateAPF = "";
            string TimeAPF = "";
            string DateLowPower = "";
            string TimeLowPower = "";
            string TypeOff = "";
            int ErrCode = 0;
            WR10Commands conn = new WR10Commands();
            // An empty or non-numeric timeout box makes Convert.ToInt32 throw here, before any box
            // is cleared or any device call is made.
            conn.WriteTimeOut = Convert.ToInt32(txtWriteTimeout_ms.Text);

            // The result boxes are cleared first so an early return below does not leave an
            // earlier reading on screen.
            SetStatus(txtPowerOffStatusErr, "");
            SetStatus(txtTypeOfPowerOff, "");
            SetStatus(txtDateUser, "");
            SetStatus(txtTimeUser, "");
            SetStatus(txtDateAPF, "");
            SetStatus(txtTimeAPF, "");
            SetStatus(txtDateLowPower, "");
            SetStatus(txtTimeLowPower, "");

            System.Threading.Thread.Sleep(50);

            int size = 0;

            // The grid's DataSource is read as a DataTable. Column 1 is the name, compared after
            // Trim and case-sensitively, and column 3 is the size handed to PowerOffStatus. The
            // loop stops at the first matching row.
            DataTable dt = dgvReadFileProperty.DataSource as DataTable;
            bool found = false;
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    if (dt.Rows[i].ItemArray[1].ToString().Trim() == filename)
                    {
                        size = Convert.ToInt32(dt.Rows[i].ItemArray[3]);
                        found = true;
                        break;

                    }
                }
            }
            // A missing row and a listed row with size 0 get separate messages, and neither
            // reaches the device.
            if (found == false)
            {
                MessageBox.Show(filename + " خطا در یافتن فایل   ",
      "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (size == 0)
            {
                MessageBox.Show("اطلاعات مورد نظر در فایل یافت نشد ",
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            // PowerOffStatus fills seven out strings and ErrCode in one request, using the size
            // found in the grid.
            conn.PowerOffStatus(device, filename, size, ref TypeOff, ref DateUser, ref TimeUser,
                ref DateAPF, ref TimeAPF, ref DateLowPower, ref TimeLowPower, ref ErrCode);

            // The boxes are written before ErrCode is examined. On failure they show whatever
            // PowerOffStatus left in the strings, which start out empty.
            txtDateUser.Text = DateUser;
            txtTimeUser.Text = TimeUser;
            txtDateAPF.Text = DateAPF;
            txtTimeAPF.Text = TimeAPF;
            txtDateLowPower.Text = DateLowPower;
            txtTimeLowPower.Text = TimeLowPower;
            txtTypeOfPowerOff.Text = TypeOff.ToString();
            txtPowerOffStatusErr.Text = ErrCode.ToString();


            // ErrNone returns quietly because the results are already displayed. The branches
            // below test Error_Response and Error_File codes in order against the same ErrCode,
            // and the first match wins.
            if (ErrCode == WR10Commands.Error_Response.ErrNone)
                return;

            else if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return;
            }
            else if (ErrCode == WR10Commands.Error_File.ERROR_FILE_ISNOT_OPEN)
            {
                // These message boxes use the default caption and layout, unlike the right-aligned
                // ones elsewhere in the handler.
                MessageBox.Show("خطا در باز شدن فایل. دوباره سعی شود");
                return;
            }
            else if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("خطا در خواندن کلاستر");
                return;
            }
            else if (ErrCode == WR10Commands.Error_File.ERROR_EOF_OCCURED)
            {
                MessageBox.Show("EOF before retching to end of file");
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.ERROR_PARAMETER)
            {
                MessageBox.Show("خطا در مقدار پارامترهای ورودی");
                return;
            }

            else
            {
                // Any code not matched above is shown as a number with a generic read-failure
                // text.
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ",
      "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }


        }

        /// <summary>
        /// Same flow as btnPowerOffStatus_Click, reading the voltage entry from the same
        /// status.txt. The first out value goes to the voltage box.
        /// </summary>
        private void btnReadBatteryVoltage_Click(object sender, EventArgs e)
        {
            btnReadFileProperty_Click(sender, e);
            // As with the power-off read, a non-zero file-property error stops the handler without
            // its own message.
            if (txtReadErrFileProperty.Text != "0") return;

            const string filename = "status.txt";

            string Voltage = "";
            string Date = "";
            string Time = "";
            int ErrCode = 0;
            WR10Commands conn = new WR10Commands();
            // The write timeout comes from the form, while the read timeout keeps whatever the new
            // WR10Commands starts with.
            conn.WriteTimeOut = Convert.ToInt32(txtWriteTimeout_ms.Text);

            SetStatus(txtReadBatteryVoltageErr, "");
            SetStatus(txtVoltage_P, "");
            SetStatus(txtVoltDate, "");
            SetStatus(txtVoltTime, "");

            System.Threading.Thread.Sleep(50);

            int size = 0;

            // found starts false and is set only on a name match. A table with rows but no
            // status.txt entry therefore takes the not-found branch.
            DataTable dt = dgvReadFileProperty.DataSource as DataTable;
            bool found = false;


            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    if (dt.Rows[i].ItemArray[1].ToString().Trim() == filename)
                    {
                        size = Convert.ToInt32(dt.Rows[i].ItemArray[3]);
                        found = true;
                        break;

                    }
                }

            }

            if (found == false)
            {
                MessageBox.Show(filename + " خطا در یافتن فایل   ",
            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            else if (size == 0)
            {
                // A zero size gets a voltage-specific message, and Read_Voltage is never called
                // with size 0.
                MessageBox.Show(filename + " اطلاعات ولتاژ در فایل موجود نمی باشد ",
      "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }


            // Read_Voltage fills Voltage, Date and Time plus ErrCode from the same status.txt
            // whose size was just looked up.
            conn.Read_Voltage(device, filename, size, ref Voltage, ref Date, ref Time, ref ErrCode);

            txtVoltage_P.Text = Voltage;
            txtVoltDate.Text = Date;
            txtVoltTime.Text = Time;
            // The numeric code goes into the error box on every path, including 0 on success,
            // before any message box appears.
            txtReadBatteryVoltageErr.Text = ErrCode.ToString();


            // Success shows no box; the filled text boxes are the only result.
            if (ErrCode == WR10Commands.Error_Response.ErrNone)
                return;

            else if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return;
            }
            else if (ErrCode == WR10Commands.Error_File.ERROR_FILE_ISNOT_OPEN)
            {
                MessageBox.Show("خطا در باز شدن فایل. دوباره سعی شود");
                return;
            }
            else if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("خطا در خواندن کلاستر");
                return;
            }
            else if (ErrCode == WR10Commands.Error_File.ERROR_EOF_OCCURED)
            {
                MessageBox.Show("EOF before retching to end of file");
                return;
            }
            else if (ErrCode == WR10Commands.Error_Response.ERROR_PARAMETER)
            {
                MessageBox.Show("خطا در مقدار پارامترهای ورودی");
                return;
            }

            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ",
      "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }


        }

        /// <summary>
        /// Self-check of the device flash. It reads the flash size, removes every file, creates
        /// test1 and test2 with the reference data written into them, then reads each back and
        /// compares it. A larger flash runs a second round through test10. Any failed step returns
        /// at once, and the test files stay on the device.
        /// </summary>
        private void btnAutoCheck_Click(object sender, EventArgs e)
        {
            // 1048576 is 1024 × 1024 and is only the size requested from Create_File. The bytes
            // actually written come from test data.txt, whose length does not depend on this
            // value.
            int fileSize = 1048576;
            SetStatus(txtDFlashSize, "");
            System.Threading.Thread.Sleep(50);

            if (System.Windows.Forms.MessageBox.Show("تمامی فایل ها حذف خواهند شد آیا ادامه می دهید؟",
                "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) != DialogResult.Yes) return;

            // Get_Dflash_Size has already shown its own message when it returns 0, so 0 here means
            // stop.
            int size = Get_Dflash_Size();

            // The size is displayed before the zero check, so a failed read shows 0 in
            // txtDFlashSize.
            txtDFlashSize.Text = size.ToString();

            if (size == 0)
                return;

            // The prompt above is the only confirmation before every file is deleted.
            if (!KillAllFiles(sender, e))
                return;

            if (!create_File("test1", fileSize, true, sender, e))
                return;

            if (!create_File("test2", fileSize, true, sender, e))
                return;

            if (!verify("test1", false, sender, e))
                return;

            if (!verify("test2", true, sender, e))
                return;

            // Example: a size of 4194304 skips this block and 16777216 runs it. The test is
            // strict, so exactly 8388608 (8 × 1024 × 1024) skips it too.
            if (size > (8 * 1024 * 1024))
            {
                // test3 to test8 are created with write_To_File false, so they are only allocated,
                // and test9 and test10 are written afterwards.
                if (!create_File("test3", fileSize, false, sender, e))
                    return;

                if (!create_File("test4", fileSize, false, sender, e))
                    return;

                if (!create_File("test5", fileSize, false, sender, e))
                    return;

                if (!create_File("test6", fileSize, false, sender, e))
                    return;

                if (!create_File("test7", fileSize, false, sender, e))
                    return;

                if (!create_File("test8", fileSize, false, sender, e))
                    return;

                // A failure creating test9 or test10 shows this extra message on top of the one
                // create_File already gave.
                if (!create_File("test9", fileSize, true, sender, e))
                {
                    MessageBox.Show("خطا در آی سی شماره 2 ",
                                 "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                if (!create_File("test10", fileSize, true, sender, e))
                {
                    MessageBox.Show("خطا در آی سی شماره 2 ",
                                 "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }

                if (!verify("test9", false, sender, e))
                    return;

                if (!verify("test10", true, sender, e))
                    return;


            }

            // Test files are kept unless the user picks Yes.
            if (System.Windows.Forms.MessageBox.Show("آیا مایلید فایل های تستی را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) != DialogResult.Yes) return;

            // The result of this final deletion is not checked; KillAllFiles reports its own
            // errors.
            KillAllFiles(sender, e);

        }

        /// <summary>
        /// Returns the size reported by ReadDFlashSize, or 0 after showing a message for any other
        /// ErrCode. Callers treat 0 as failure, so a device reporting a size of 0 looks the same as
        /// an error.
        /// </summary>
        private int Get_Dflash_Size()
        {
            System.Threading.Thread.Sleep(100);
            int ErrCode = 0;

            int size = 0;

            WR10Commands conn = new WR10Commands();
            conn.ReadDFlashSize(device, ref size, ref ErrCode);
            if (ErrCode == WR10Commands.Error_Response.ErrNone)
            {
                return size;
            }
            if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return 0;
            }
            else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return 0;
            }
            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا درخواندن سایز بافر=کد خطا ", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return 0;
            }
        }

        /// <summary>
        /// Reads fileName back from the device into RFiles\fileName through Read_data2 and compares
        /// its MD5 digest with RFiles\test data.txt. It returns true only when the digests match. A
        /// missing reference file returns false with no message, whereas create_File shows one for
        /// the same case.
        /// </summary>
        private bool verify(string fileName, bool showInExplore, object sender, EventArgs e)
        {
            bool isFine = false;
            // RFiles sits next to the running assembly and is created if absent, so the read-back
            // path built below points into an existing folder.
            string folder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\RFiles";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string org_FileName = folder + "\\test data.txt";
            string randFileName = folder + "\\" + fileName;

            if (!System.IO.File.Exists(org_FileName))
            {
                return false;
            }

            // A failed read-back returns false before any file is opened for hashing.
            if (!Read_data2(fileName, randFileName, sender, e))
                return false;

            // Both files stay open for the whole comparison. Equal digests are taken to mean equal
            // content.
            using (var S1 = new FileStream(org_FileName, FileMode.Open, FileAccess.Read))
            using (var S2 = new FileStream(randFileName, FileMode.Open, FileAccess.Read))
            {
                byte[] hash1, hash2;
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    md5.ComputeHash(S1);
                    hash1 = md5.Hash;
                }

                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    md5.ComputeHash(S2);
                    hash2 = md5.Hash;
                }
                int i = 0;
                // The loop exits at the first differing byte, so i reaches hash1.Length (16 for
                // MD5) only when every byte matches. Example: a difference at index 3 leaves i =
                // 3, which is reported as a mismatch.
                for (i = 0; i < hash1.Length; i++)
                {
                    if (hash1[i] != hash2[i])
                        break;
                }

                if (i == hash1.Length)
                {
                    MessageBox.Show("صحیح می باشد  " + fileName + "  محتویات فایل ",
            "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    isFine = true;
                }

                else
                {
                    MessageBox.Show("نادرست  می باشد " + fileName + "  محتویات فایل ",
            "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    isFine = false;
                }
            }
            return isFine;

        }

        /// <summary>
        /// Creates fileName on the device with the given size, reloads the file grid, and when
        /// write_To_File is set, writes the whole reference file with WriteFileBulk. WriteFileBulk
        /// receives lblFrom, lblTotal and progressBar1 by reference to report progress. Returns
        /// true only when every step reports ErrNone, and shows a message on each failure.
        /// </summary>
        private bool create_File(string fileName, int size, bool write_To_File, object sender, EventArgs e)
        {

            string folder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\RFiles";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string org_FileName = folder + "\\test data.txt";

            // The reference file is required even when write_To_File is false, and a missing file
            // stops before any device call.
            if (!System.IO.File.Exists(org_FileName))
            {
                MessageBox.Show("یافت نشد  " + org_FileName + " فایل ",
"Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return false;
            }

            int ErrCode = 0;

            WR10Commands conn = new WR10Commands();
            // Non-numeric text in either timeout box makes Convert.ToInt32 throw here, before the
            // device is contacted.
            conn.WriteTimeOut = Convert.ToInt32(txtWriteTimeout_ms.Text);
            conn.ReadTimeOut = Convert.ToInt32(txtReadTimeOut_ms.Text);

            SetStatus(lblFrom, "");
            SetStatus(lblTotal, "");

            System.Threading.Thread.Sleep(50);
            // Trim is applied to the name here only. WriteFileBulk below receives fileName exactly
            // as passed.
            conn.Create_File(device, fileName.Trim(), size, ref ErrCode);

            if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return false;
            }
            else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return false;
            }
            else if (ErrCode == WR10Commands.Error_Response.ErrNone)
            {
                System.Threading.Thread.Sleep(50);
                // The grid is reloaded after creation so it lists the new file before data is
                // written to it.
                btnReadFileProperty_Click(sender, e);
                if (write_To_File)
                {
                    // The whole reference file is loaded into memory and sent in one WriteFileBulk
                    // call.
                    byte[] buf = File.ReadAllBytes(org_FileName);
                    conn.WriteTimeOut = Convert.ToInt32(txtWriteTimeout_ms.Text);
                    conn.ReadTimeOut = Convert.ToInt32(txtReadTimeOut_ms.Text);

                    // lblFrom and lblTotal are cleared again so the transfer's progress starts
                    // from blank labels.
                    SetStatus(lblFrom, "");
                    SetStatus(lblTotal, "");

                    System.Threading.Thread.Sleep(50);

                    conn.WriteFileBulk(device, fileName, buf, ref ErrCode, ref lblFrom, ref lblTotal, ref progressBar1);
                    // Any code other than ErrNone from the write is reported with one generic
                    // message, without the device or stream cases used for creation.
                    if (ErrCode != WR10Commands.Error_Response.ErrNone)
                    {
                        MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در نوشتن فایل تستی=کد خطا ",
    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        return false;
                    }
                }
                System.Threading.Thread.Sleep(50);
                // A second reload shows the file's state after any write.
                btnReadFileProperty_Click(sender, e);
                return true;
            }
            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در ایجاد فایل=کد خطا ",
    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return false;
            }
        }

        /// <summary>
        /// Reloads the grid and deletes its files only when it has rows. An empty grid counts as
        /// success, so true is returned without any device call.
        /// </summary>
        private bool KillAllFiles(object sender, EventArgs e)
        {
            bool retVal = true;

            btnReadFileProperty_Click(sender, e);
            System.Threading.Thread.Sleep(50);

            if (dgvReadFileProperty.Rows.Count > 0)
            {
                retVal = Delete_All_Files(sender, e);
            }

            return retVal;
        }
        /// <summary>
        /// Deletes each grid row's file with Delete_File, using the row's Name and MaxFileSize and
        /// the chkDeletePhysically setting, then zeroes the file count and usable clusters with
        /// WriteHardProperty. The first failing row ends the method with false. All failures except
        /// ERROR_DeviceSelected also reload the grid.
        /// </summary>
        private bool Delete_All_Files(object sender, EventArgs e)
        {

            bool retVal = false;
            int ErrCode = 0;

            // The wait label is painted immediately because the loop below runs on the UI thread.
            lblwait.Visible = true;
            lblwait.Invalidate();
            lblwait.Refresh();

            WR10Commands conn = new WR10Commands();

            try
            {

                foreach (DataGridViewRow dgvr in dgvReadFileProperty.Rows)
                {
                    // A null Name or MaxFileSize cell makes this throw. The catch below then shows
                    // the exception text and returns false.
                    string name = dgvr.Cells["Name"].Value.ToString();
                    int size = Convert.ToInt32(dgvr.Cells["MaxFileSize"].Value);
                    // The checkbox is read again for each row, so its state at each deletion is
                    // what counts.
                    bool IsPhysically = chkDeletePhysically.Checked;
                    conn.Delete_File(device, name, IsPhysically, size, ref ErrCode);
                    if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
                    {
                        MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                        lblwait.Visible = false;
                        return false;
                    }
                    else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
                    {
                        Msb_ErrConnection(ErrCode);
                        lblwait.Visible = false;
                        btnReadFileProperty_Click(sender, e);
                        return false;
                    }
                    else if (ErrCode != WR10Commands.Error_Response.ErrNone)
                    {
                        // File-level codes are told apart so an open file, a missing file and a
                        // flash read error each get their own message.
                        if (ErrCode == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
                        {
                            MessageBox.Show("باز می باشد  " + name.Trim() + "  فایل" + Environment.NewLine +
                                ErrCode.ToString() + "=کد خطا", "Error",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            lblwait.Visible = false;
                            btnReadFileProperty_Click(sender, e);
                            return false;
                        }
                        else if (ErrCode == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
                        {
                            MessageBox.Show("یافت نشد  " + name.Trim() + " فایل " + Environment.NewLine + ErrCode.ToString() + "=کد خطا ", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            lblwait.Visible = false;
                            btnReadFileProperty_Click(sender, e);
                            return false;
                        }
                        else if (ErrCode == WR10Commands.Error_File.ERROR_READ_DFLASH)
                        {
                            MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + ErrCode.ToString(), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            lblwait.Visible = false;
                            btnReadFileProperty_Click(sender, e);
                            return false;
                        }
                        else
                        {
                            MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در حذف فایل=کد خطا ",
      "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            lblwait.Visible = false;
                            btnReadFileProperty_Click(sender, e);
                            return false;
                        }
                    }

                }
                // Reached only when every row was deleted with ErrNone.
                lblwait.Visible = false;
                System.Threading.Thread.Sleep(50);
                btnReadFileProperty_Click(sender, e);

                int NumberOfFiles = 0;
                int NumberOfUsableClusters = 0;
                // The table header is cleared only after the per-file deletes, the same call
                // btnquickDel_Click makes on its own.
                conn.WriteHardProperty(device, NumberOfFiles, NumberOfUsableClusters, ref ErrCode);
                if (ErrCode == WR10Commands.Error_Response.ErrNone)
                {
                    MessageBox.Show("حذف  فایل ها با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    btnReadFileProperty_Click(sender, e);
                }
                // Only ERROR_DeviceSelected and Err_Stream_Write turn the result false here.
                // ErrNone and any other code reach retVal = true.
                if (ErrCode == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return false;
                }
                else if (ErrCode == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    Msb_ErrConnection(ErrCode);
                    return false;
                }
                retVal = true;
            }

            catch (Exception error)
            {
                // Any exception from the loop or the header write is shown by its message. lblwait
                // is hidden and retVal stays false.
                MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                lblwait.Visible = false;


            }
            return retVal;
        }
    }

}
