/*
 * Reads files, byte ranges and flash pages from the connected device and saves them to disk, and
 * also sends open-file, close-all-files, first-empty-sector, user-program-status and hard-property
 * commands. Each handler creates a WR10Commands, passes it the form's device field, gets the
 * outcome back through a ref ErrCode, and turns that code into a message box or a text box value.
 * Read results come back as byte arrays, become strings with one character per byte, and are
 * written out as Latin-1. Files go either to a path the caller gives or to an RFiles folder beside
 * the running assembly. After several successful commands the handler refreshes the grid by
 * calling btnReadFileProperty_Click or btnReadAllUserProgramSpecification_Click.
 */
using HidSharp;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using static USB_WR10.WR10Commands;

namespace USB_WR10
{
    public partial class frmWR10 : Form
    {
        #region nsReadFile

        /// <summary>
        /// Reads the whole file named strSelectedField, using the size in the current grid row. On
        /// success it writes the bytes to strFilePath and returns true. Every other code shows a
        /// message and returns false, and the file on disk is left untouched.
        /// dgvReadFileProperty.CurrentRow must not be null, or the Size lookup throws.
        /// </summary>
        private Boolean Read_data(string strSelectedField, string strFilePath)
        {
            // Both progress labels are emptied before the transfer so they don't show values from
            // an earlier read. The 50 ms sleep blocks the calling thread before the read starts.
            SetStatus(lblFrom, "");
            SetStatus(lblTotal, "");
            Thread.Sleep(50);

            string strData = "";
            // Convert.ToInt32 turns a null cell value into 0 and throws FormatException on text
            // that isn't an integer. The result is passed to ReadFileBulk unchecked.
            int fileSize = Convert.ToInt32(dgvReadFileProperty.CurrentRow.Cells["Size"].Value);
            byte[] RetByte = null;
            int ErrCode = 0;

            WR10Commands fn = new WR10Commands();

            // Only the device read is timed, because the stopwatch stops before any dialog or disk
            // write.
            Stopwatch stopWatch = Stopwatch.StartNew();
            // The checkbox chooses which ReadFileBulk overload runs. One overload also receives
            // lblFrom, lblTotal and progressBar1 by ref, and the other gets no UI controls.
            if (chkUpdateLbl.Checked)
            {
                fn.ReadFileBulk(device, strSelectedField, fileSize, ref RetByte, ref ErrCode, ref lblFrom, ref lblTotal, ref progressBar1);
            }
            else
            {
                fn.ReadFileBulk(device, strSelectedField, fileSize, ref RetByte, ref ErrCode);
            }

            stopWatch.Stop();
            // Only ErrNone falls through to the file write below; every other branch returns
            // false. The branches are tested in order, so if two constants shared a value the
            // earlier branch would take it.
            if (ErrCode == Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                return false;
            }
            else if (ErrCode == Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return false;
            }
            else if (ErrCode == Error_Response.ErrNone) // if no error occured
            {
                // Latin-1 maps each byte to the character of the same value, and the writer below
                // encodes it back, so the saved file holds the device bytes unchanged.
                strData = System.Text.Encoding.GetEncoding(28591).GetString(RetByte);

                TimeSpan ts = stopWatch.Elapsed;
                double timeInSec = ts.TotalSeconds;
                // "0.##" keeps at most two decimals and drops trailing zeros. For example, 3.456 s
                // shows as "3.46", 0.5 as "0.5" and 12 as "12".
                string elapsedTime = String.Format("{0:0.##}", timeInSec);
                MessageBox.Show("خواندن  فایل با موفقیت انجام شد" + Environment.NewLine + "مدت زمان : " + elapsedTime + " ثانیه ", "توجه",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
            }
            else if (ErrCode == Error_File.ERROR_FILE_IS_OPEN)
            {
                MessageBox.Show("خطا  فایل مورد نظر باز می باشد. دوباره سعی شود");
                return false;
            }
            else if (ErrCode == Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("خطا در خواندن کلاستر");
                return false;
            }
            else if (ErrCode == Error_File.ERROR_EOF_OCCURED)
            {
                MessageBox.Show("EOF before retching to end of file");
                return false;
            }
            else if (ErrCode == Error_Response.ERROR_PARAMETER)
            {
                MessageBox.Show("خطا در مقدار پارامترهای ورودی");
                return false;
            }
            else
            {
                // Any code not matched above reaches this branch, which shows its numeric value.
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                return false;
            }

            // File.Create followed by Close creates the file or truncates it to zero length before
            // the writer opens it. The StreamWriter then writes the text as Latin-1, one byte per
            // character.
            File.Create(strFilePath).Close();
            StreamWriter sw = new StreamWriter(strFilePath, false, System.Text.Encoding.GetEncoding(28591));
            sw.Write(strData);
            sw.Close();
            return true;
        }
        /// <summary>
        /// Does the same work as Read_data but does not depend on which grid row is current. It
        /// first refreshes the file list, then finds the size by matching the name in the grid's
        /// DataTable. It shows no success dialog, and each error message also names the file.
        /// </summary>
        private Boolean Read_data2(string strSelectedField, string strFilePath, Object sender, EventArgs e)
        {
            // The property handler runs before the lookup, so the size comes from whatever
            // DataSource that call leaves on the grid. The DataSource must be a DataTable, because
            // the "as" cast yields null otherwise and the Rows access below throws.
            btnReadFileProperty_Click(sender, e);
            SetStatus(lblFrom, "");
            SetStatus(lblTotal, "");
            Thread.Sleep(50);
            // Columns are read by position: index 1 holds the name and index 3 the size. If no
            // row's trimmed name equals strSelectedField, fileSize stays 0 and is passed to the
            // device as is.
            DataTable dTable = dgvReadFileProperty.DataSource as DataTable;
            int fileSize = 0;
            if (dTable.Rows.Count > 0)
            {
                for (int i = 0; i <= dTable.Rows.Count - 1; i++)
                {
                    // Only the grid value is trimmed, and the comparison is exact and
                    // case-sensitive. For example, a cell holding "LOG.TXT  " matches "LOG.TXT"
                    // but not "LOG.TXT ".
                    if (dTable.Rows[i].ItemArray[1].ToString().Trim() == strSelectedField)
                    {
                        fileSize = Convert.ToInt32(dTable.Rows[i].ItemArray[3]);
                        // The break makes the first matching row win; a later row with the same
                        // name is never read.
                        break;
                    }
                }
            }
            string strData = "";
            byte[] RetByte = null;
            int ErrCode = 0;
            WR10Commands fn = new WR10Commands();
            Stopwatch stopWatch = Stopwatch.StartNew();
            if (chkUpdateLbl.Checked)
            {
                fn.ReadFileBulk(device, strSelectedField, fileSize, ref RetByte, ref ErrCode, ref lblFrom, ref lblTotal, ref progressBar1);
            }
            else
            {
                fn.ReadFileBulk(device, strSelectedField, fileSize, ref RetByte, ref ErrCode);
            }
            stopWatch.Stop();
            if (ErrCode == Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                return false;
            }
            else if (ErrCode == Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return false;
            }
            else if (ErrCode == Error_Response.ErrNone) // if no error occured
            {
                // Success only converts the bytes here. Unlike Read_data, no timing dialog is
                // shown.
                strData = System.Text.Encoding.GetEncoding(28591).GetString(RetByte);
            }
            else if (ErrCode == Error_File.ERROR_FILE_IS_OPEN)
            {
                MessageBox.Show("خطا  فایل مورد نظر باز می باشد. دوباره سعی شود" + Environment.NewLine + "نام فایل : " + strSelectedField);
                return false;
            }
            else if (ErrCode == Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("خطا در خواندن کلاستر" + Environment.NewLine + "نام فایل : " + strSelectedField);
                return false;
            }
            else if (ErrCode == Error_File.ERROR_EOF_OCCURED)
            {
                MessageBox.Show("EOF before retching to end of file" + Environment.NewLine + "نام فایل : " + strSelectedField);
                return false;
            }
            else if (ErrCode == Error_Response.ERROR_PARAMETER)
            {
                MessageBox.Show("خطا در مقدار پارامترهای ورودی" + Environment.NewLine + "نام فایل : " + strSelectedField);
                return false;
            }
            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا " + Environment.NewLine + "نام فایل : " + strSelectedField, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return false;
            }



            // Same write sequence as in Read_data: truncate or create the file, then write the
            // string back as Latin-1 so each character becomes its original byte.
            File.Create(strFilePath).Close();
            StreamWriter sw = new StreamWriter(strFilePath, false, System.Text.Encoding.GetEncoding(28591));
            sw.Write(strData);
            sw.Close();
            return true;
        }
        /// <summary>
        /// Reads a byte range of the selected file, starting at txtFromOffs and sized by
        /// txtNumOfss, using the handle from the row's "No" column. It saves the result under
        /// RFiles with both numbers in the file name. If that name already exists, it asks before
        /// replacing the file and does not contact the device until it is confirmed.
        /// </summary>
        private void btnReadFromOffset_Click(object sender, EventArgs e)
        {
            string strData = "";

            // Only empty or blank input is rejected here. Text that isn't an integer passes this
            // check and makes Convert.ToInt32 throw FormatException at the ReadFile call.
            if (string.IsNullOrWhiteSpace(txtFromOffs.Text) || string.IsNullOrWhiteSpace(txtNumOfss.Text))
            {
                MessageBox.Show("لطفا پارامترهای ورودی را وارد نمایید!  ", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.RightAlign);
                return;
            }
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            string strSelectedField = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            int fileSize = Convert.ToInt32(dgvReadFileProperty.CurrentRow.Cells["Size"].Value);
            // The row's "No" value is passed to ReadFile as its handle argument, next to the name.
            int fileHandler = Convert.ToInt32(dgvReadFileProperty.CurrentRow.Cells["No"].Value);
            byte[] RetByte = null;
            // The output folder is fixed relative to the assembly's location, not the working
            // directory, and it is created on first use.
            string exPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\RFiles";
            if (!Directory.Exists(exPath))
            {
                Directory.CreateDirectory(exPath);
            }
            // The literal keeps a space after the backslash. For example, offset 100, count 50 and
            // name "DATA.BIN " give "<dir>\RFiles\ from 100 to 50_DATA.BIN". The raw text box
            // values are used, so " 100" would keep its space in the name.
            string strFilePath = exPath + @"\ from " + txtFromOffs.Text + " to " + txtNumOfss.Text + "_" + strSelectedField.Trim();

            int ErrCode = 0;
            if (!File.Exists(strFilePath))
            {

                WR10Commands fn = new WR10Commands();
                SetStatus(lblFrom, "");
                SetStatus(lblTotal, "");
                Thread.Sleep(50);
                // Both ReadFile overloads take progressBar1; only the checked one also takes the
                // two labels.
                if (chkUpdateLbl.Checked)
                {
                    fn.ReadFile(device, strSelectedField, fileHandler, Convert.ToInt32(txtFromOffs.Text), Convert.ToInt32(txtNumOfss.Text), ref RetByte, ref ErrCode, ref lblFrom, ref lblTotal, ref progressBar1);
                }
                else
                {
                    fn.ReadFile(device, strSelectedField, fileHandler, Convert.ToInt32(txtFromOffs.Text), Convert.ToInt32(txtNumOfss.Text), ref RetByte, ref ErrCode, ref progressBar1);
                }

                if (ErrCode == Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign);
                    return;
                }
                else if (ErrCode == Error_Response.Err_Stream_Write)
                {
                    Msb_ErrConnection(ErrCode);
                    return;
                }
                else if (ErrCode == Error_Response.ErrNone)
                {
                    // Each byte becomes the character of the same value, so all 256 byte values
                    // survive into the string and the Latin-1 writer below. Appending in a loop
                    // builds a new string on every byte.
                    for (int i = 0; i <= RetByte.Length - 1; i++)
                    {
                        strData = strData + ((char)RetByte[i]).ToString();
                    }
                }
                else if (ErrCode == Error_File.ERROR_FILE_ISNOT_OPEN)
                {
                    MessageBox.Show("خطا در باز شدن فایل. دوباره سعی شود");
                    return;
                }
                else if (ErrCode == Error_File.ERROR_READ_DFLASH)
                {
                    MessageBox.Show("خطا در خواندن کلاستر");
                    return;
                }
                else if (ErrCode == Error_File.ERROR_EOF_OCCURED)
                {
                    MessageBox.Show("EOF before retching to end of file");
                    return;
                }
                else if (ErrCode == Error_Response.ERROR_PARAMETER)
                {
                    MessageBox.Show("خطا در مقدار پارامترهای ورودی");
                    return;
                }
                else
                {
                    MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign);
                    return;
                }
                // The file is only created after a successful read, so a failed read leaves no
                // partial file behind.
                File.Create(strFilePath).Close();
                StreamWriter sw = new StreamWriter(strFilePath, false, System.Text.Encoding.GetEncoding(28591));
                sw.Write(strData);
                sw.Close();
                // The message shows the trimmed device file name and the folder, while the saved
                // file name also carries the " from … to …_" prefix.
                MessageBox.Show("Read Data Successfully" + "\r\n" + "فایلی با نام" + "\r\n" + strSelectedField.Trim() + "\r\n" + "در مسیر" + "\r\n" + exPath + "\r\n" + "ایجاد شد");
            }
            else
            {
                // On Yes, the existing file is deleted and the handler calls itself. On that
                // second pass File.Exists is false, so it performs the read and write. On No,
                // nothing happens.
                if (MessageBox.Show("فایلی با نام" + "\r\n" + strSelectedField.Trim() + "\r\n" + "در مسیر" + "\r\n" + exPath + "\r\n" + "وجود دارد" + "\r\n" + "آیا روی فایل موجود بازنویسی شود؟", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {

                    // Existence is checked again after the prompt, so if the file has vanished
                    // meanwhile, the Delete call and the re-read are skipped.
                    if (File.Exists(strFilePath) == true)
                    {
                        try
                        {
                            File.Delete(strFilePath);
                            // This call sits inside the try, so an exception from the re-entered
                            // read is also caught and reported with the delete error text.
                            btnReadFromOffset_Click(sender, e);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message + " " + Environment.NewLine + "خطا در حذف فایل", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign);
                        }
                    }
                }
            }
        }

        #endregion

        #region nsOpenFile
        /// <summary>
        /// Sends an open command for the file named in the current row. On success it reloads the
        /// file grid, so the listing reflects the device after the open. A missing selection stops
        /// before the device is contacted.
        /// </summary>
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            int ErrCode = 0;
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            string strSelectedField = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            WR10Commands fn = new WR10Commands();
            // The name from the cell is sent untrimmed, while the not-found message below shows
            // the trimmed form.
            fn.Open_File(device, strSelectedField, ref ErrCode);
            if (ErrCode == Error_Response.ErrNone)
            {
                MessageBox.Show("باز کردن فایل با موفقیت انجام شد", "توجه",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                                   MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
            }
            else if (ErrCode == Error_File.ERROR_FILE_NOT_FOUND)
            {
                MessageBox.Show("یافت نشد" + "  " + strSelectedField.Trim() + " فایل " + Environment.NewLine + ErrCode.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (ErrCode == Error_File.ERROR_READ_DFLASH)
            {
                // ERROR_READ_DFLASH gets its own message with the code. Any other code reaches the
                // generic branch below.
                MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + ErrCode.ToString() + "", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در باز کردن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

        }
        #endregion

        #region nsReadFirstEmptySector

        /// <summary>
        /// Asks the device for its first empty sector, which comes back as a number and an address
        /// through the two ref arguments. On success both values are shown, and then the file grid
        /// is refreshed. Both values start at 0 and are only displayed when ErrCode is ErrNone.
        /// </summary>
        private void btn1stMicroEmptySector_Click(object sender, EventArgs e)
        {
            int firstEmptySectorAddress = 0;
            int firstEmptySectorNum = 0;
            int ErrCode = 0;
            WR10Commands fn = new WR10Commands();
            fn.Read_First_Empty_Sector(device, ref firstEmptySectorNum, ref firstEmptySectorAddress, ref ErrCode);

            if (ErrCode == Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                return;
            }
            // This is a plain if rather than an else-if, but the branch above returns, so only one
            // of the outcomes is shown.
            if (ErrCode == Error_Response.ErrNone)
            {
                MessageBox.Show("خواندن شماره اولین سکتور فلش  با موفقیت انجام شد" + Environment.NewLine + firstEmptySectorNum.ToString() + " :شماره اولین سکتور خالی فلش" + Environment.NewLine + firstEmptySectorAddress.ToString() + " :آدرس سکتور ", "توجه",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
            }
            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن شماره اولین سکتور فلش =کد خطا ", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
            }
        }
        #endregion
        #region nsSetUserProgram

        /// <summary>
        /// Sends a status character for user program 1, 2 or 3. It copies the result code into
        /// txtErrSetUP, and on success reloads the user program list. Only the no-device and
        /// stream-write codes show a dialog; other failures appear only in the text box.
        /// </summary>
        private void btnSetUserProgramStatus_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSetUP_Num.Text))
            {
                MessageBox.Show("شماره برنامه تعیین نشده است !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // The text must be a single character, and that character 1, 2 or 3.
            char[] c = new char[] { '1', '2', '3' };
            // The length test uses the trimmed text and IndexOfAny uses the raw text. So " 2"
            // passes, and Convert.ToByte accepts its surrounding whitespace and yields 2, while
            // "12" fails the length test.
            if (txtSetUP_Num.Text.Trim().Length != 1 || txtSetUP_Num.Text.IndexOfAny(c) == -1)
            {
                MessageBox.Show("شماره برنامه تعیین شده معتبر نمی باشد !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            int ErrCode = 0;

            // Convert.ToChar on a string needs exactly one character. An empty or longer combo box
            // text throws FormatException before any command is sent.
            char UserProgStatus = Convert.ToChar(cmbSetUP_Status.Text);
            WR10Commands fn = new WR10Commands();
            fn.Set_User_Program_Status(device, Convert.ToByte(txtSetUP_Num.Text), UserProgStatus, ref ErrCode);

            // The code is written to the text box before the branches, so it stays visible even
            // when a dialog follows or the handler returns.
            this.txtErrSetUP.Text = ErrCode.ToString();
            if (ErrCode == Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                return;
            }
            else if (ErrCode == Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return;
            }
            else if (ErrCode == Error_Response.ErrNone)
            {
                btnReadAllUserProgramSpecification_Click(sender, e);
            }
        }
        #endregion

        #region nsCloseAllFiles

        /// <summary>
        /// Sends a close command for all files. On success it confirms and reloads the file grid so
        /// the listing reflects the closed files. Codes other than no-device, success and
        /// ERROR_READ_DFLASH share the generic message.
        /// </summary>
        private void btnCloseAllFiles_Click(object sender, EventArgs e)
        {

            int ErrCode = 0;
            WR10Commands fn = new WR10Commands();
            fn.Close_All_Files(device, ref ErrCode);

            if (ErrCode == Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                return;
            }
            else if (ErrCode == Error_Response.ErrNone)
            {
                MessageBox.Show("تمامی فایل ها با موفقیت بسته شدند", "توجه",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
            }
            else if (ErrCode == Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + ErrCode.ToString() + "", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

            else
            {
                MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + " خطا در بستن فایل ها=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }
        #endregion 
        #region nsFormatFileSystem

        /// <summary>
        /// Sends the file count and usable cluster count through WriteHardProperty. Apart from the
        /// no-device and stream-write cases, the returned code, including ErrNone, is only written
        /// to txtErrReadHardProperty and no dialog is shown.
        /// </summary>
        private void btnFormat_Click(object sender, EventArgs e)
        {
            // Both text boxes are cleared before validation. txtReserved is not written again in
            // this handler.
            SetStatus(this.txtErrReadHardProperty, "");
            SetStatus(this.txtReserved, "");
            Thread.Sleep(50);
            int ErrCode = 0;
            if (string.IsNullOrWhiteSpace(txtNOF.Text) || string.IsNullOrWhiteSpace(txtNOUC.Text))
            {
                MessageBox.Show("لطفا پارامترهای ورودی را وارد نمایید!  ", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // Validation only rejects blank fields, so text that isn't an integer throws
            // FormatException here, before the device is contacted.
            int NumberOfFiles = Convert.ToInt32(txtNOF.Text);
            int NumberOfUsableClusters = Convert.ToInt32(txtNOUC.Text);

            WR10Commands fn = new WR10Commands();
            fn.WriteHardProperty(device, NumberOfFiles, NumberOfUsableClusters, ref ErrCode);

            if (ErrCode == Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.RightAlign);
                return;
            }
            else if (ErrCode == Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(ErrCode);
                return;
            }
            else
            {
                txtErrReadHardProperty.Text = ErrCode.ToString();
            }
        }
        #endregion
        #region nsDataFlash

        /// <summary>
        /// Reads n bytes starting at offset o of flash page p, writes them under RFiles, and opens
        /// Explorer with the new file selected. As in btnReadFromOffset_Click, an existing file
        /// with the same name triggers an overwrite prompt instead of a read.
        /// </summary>
        private void btnReadPage_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtRdPageOffset.Text) || string.IsNullOrWhiteSpace(txtRdPageNo.Text) || string.IsNullOrWhiteSpace(txtRdPageNumOfBytes.Text))
            {
                MessageBox.Show("لطفا پارامترهای ورودی را وارد نمایید!  ", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            string strData = "";
            int p = Convert.ToInt32(txtRdPageNo.Text);
            int o = Convert.ToInt32(txtRdPageOffset.Text);
            int n = Convert.ToInt32(txtRdPageNumOfBytes.Text);
            // The name is built from the raw text, and the last number is the byte count rather
            // than an end offset. For example, page 5, offset 0 and 256 bytes give "page5 from 0
            // to 256.txt".
            string strSelectedField = "page" + txtRdPageNo.Text + " from " + txtRdPageOffset.Text + " to " + txtRdPageNumOfBytes.Text + ".txt";
            byte[] RetByte = null;
            string exPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\RFiles";
            if (!Directory.Exists(exPath))
            {
                Directory.CreateDirectory(exPath);
            }
            string strFilePath = exPath + @"\" + strSelectedField;
            int ErrCode = 0;
            if (!File.Exists(strFilePath))
            {

                WR10Commands fn = new WR10Commands();
                // This command receives no labels or progress bar, so the UI shows no progress
                // during the page read.
                fn.ReadDFlashPage(device, p, o, n, ref RetByte, ref ErrCode);

                if (ErrCode == Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign);
                    return;
                }
                else if (ErrCode == Error_Response.Err_Stream_Write)
                {
                    Msb_ErrConnection(ErrCode);
                    return;
                }
                else if (ErrCode == Error_Response.ErrNone)
                {
                    // Each byte becomes the character with the same code, matching the Latin-1
                    // write below, so the saved file reproduces the page bytes.
                    for (int i = 0; i <= RetByte.Length - 1; i++)
                    {
                        strData = strData + ((char)RetByte[i]).ToString();
                    }
                }
                else if (ErrCode == Error_File.ERROR_FILE_ISNOT_OPEN)
                {
                    MessageBox.Show("خطا در باز شدن فایل. دوباره سعی شود");
                    return;
                }
                else if (ErrCode == Error_File.ERROR_READ_DFLASH)
                {
                    MessageBox.Show("خطا در خواندن کلاستر");
                    return;
                }
                else if (ErrCode == Error_File.ERROR_EOF_OCCURED)
                {
                    MessageBox.Show("EOF before retching to end of file");
                    return;
                }
                else if (ErrCode == Error_Response.ERROR_PARAMETER)
                {
                    // Unlike the other branches here, this message also shows the error code.
                    MessageBox.Show("خطا در مقدار پارامترهای ورودی" + Environment.NewLine + "Error code :" + ErrCode.ToString(), "Error",
                                   MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                   MessageBoxOptions.RightAlign);
                    return;
                }
                else
                {
                    MessageBox.Show(ErrCode.ToString() + " " + Environment.NewLine + "خطا در خواندن فایل=کد خطا ", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign);
                    return;
                }
                File.Create(strFilePath).Close();
                StreamWriter sw = new StreamWriter(strFilePath, false, System.Text.Encoding.GetEncoding(28591));
                sw.Write(strData);
                sw.Close();
                MessageBox.Show("Read Data Successfully" + "\r\n" + "فایلی با نام" + "\r\n" + strSelectedField + "\r\n" + "در مسیر" + "\r\n" + exPath + "\r\n" + "ایجاد شد");

                // The path is wrapped in quotes, so folders or names containing spaces reach
                // Explorer's /select switch as a single argument.
                string argument = @"/select, " + "\"" + strFilePath + "\"";
                System.Diagnostics.Process.Start("explorer.exe", argument);
            }
            else
            {
                if (MessageBox.Show("فایلی با نام" + "\r\n" + strSelectedField + "\r\n" + "در مسیر" + "\r\n" + exPath + "\r\n" + "وجود دارد" + "\r\n" + "آیا روی فایل موجود بازنویسی شود؟", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
                {

                    if (File.Exists(strFilePath) == true)
                    {
                        try
                        {
                            File.Delete(strFilePath);
                            // After the delete, re-entering the handler finds no file and performs
                            // the read, write and Explorer launch. An exception from that pass is
                            // caught below along with any delete failure.
                            btnReadPage_Click(sender, e);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message + " " + Environment.NewLine + "خطا در حذف فایل", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
