/*
 * Drives a test form for a HID device: the user picks a device from a combo box, and each button
 * builds a fresh WR10Commands object, passes it the shared device field and values taken from text
 * boxes, and shows the returned outputs and error code. Program numbers typed by the user are
 * accepted only as 1, 2 or 3 before any request is sent. Every command handler treats two codes
 * alike: ERROR_DeviceSelected shows a no-device message, and Err_Stream_Write calls
 * Msb_ErrConnection, which also empties the file list. Other codes end up in a text box or get
 * their own message. After a successful rename, delete or empty, the file list is read again so
 * the grid matches the device.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Linq.Expressions;
using static USB_WR10.WR10Commands;
using System.Threading;
using HidSharp;

namespace USB_WR10
{
    public partial class Test_Arm : Form
    {
        /// <summary>
        /// Starts out null. select_Device receives it by ref and sets it, and every command handler
        /// hands it to WR10Commands as it stands.
        /// </summary>
        private HidDevice device;
        /// <summary>
        /// Filled, together with V_id, by select_Device through ref parameters.
        /// </summary>
        private int P_id;
        private int V_id;

        public Test_Arm()
        {
            InitializeComponent();
        }

        private void Test_Arm_Load(object sender, EventArgs e)
        {
            // The combo box is filled first, because the search below can only find an entry that
            // is already in the list.
            WR10Commands objWR10 = new WR10Commands();
            objWR10.fillDeviceList(cmbDeviceList, "ZENREMEX WR10 HID");
            // FindString matches the start of an entry, so a numbered entry such as
            // "ZENREMEX WR10 HID 0" is found too. Selecting it runs select_Device.
            int index = cmbDeviceList.FindString("ZENREMEX WR10 HID");
            if (index >= 0)
            {
                // Setting SelectedIndex to a different index raises SelectedIndexChanged, so the
                // device is bound at load without a user click. If no entry matches, device stays
                // as it was until the user picks one.
                cmbDeviceList.SelectedIndex = index;
            }
        }

        private void cmbDeviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            WR10Commands objWR10 = new WR10Commands();
            // Runs on every selection change. device, the label and both ids are passed by ref so
            // that select_Device can overwrite the form's own copies, and commands sent afterwards
            // go to whatever device this leaves.
            objWR10.select_Device(cmbDeviceList, "ZENREMEX WR10 HID", ref device, ref lblDeviceName, ref P_id, ref V_id);
        }

        /// <summary>
        /// Reads one program's record for the number in txtNOAPPRead and spreads it over the edit
        /// boxes. btnWriteUserProgramSpecification later reads the same boxes back, so these boxes
        /// are the format the two handlers share.
        /// </summary>
        private void btnReadUserProgramSpecification_Click(object sender, EventArgs e)
        {
            #region txtNOAPPRead.Text != ""
            if (string.IsNullOrWhiteSpace(txtNOAPPRead.Text))
            {
                MessageBox.Show("شماره برنامه تعیین نشده است !", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // The text must be a single character, and that character 1, 2 or 3.
            if (txtNOAPPRead.Text.Trim().Length != 1 || txtNOAPPRead.Text.IndexOfAny("123".ToCharArray()) == -1)
            {
                MessageBox.Show("شماره برنامه تعیین شده معتبر نمی باشد !", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            #endregion

            #region Parameters
            // Holders for the ref outputs. They reach the screen only when the call returns
            // ErrNone.
            int Err = 0;
            string UPname = "";
            string UPMDate = "";
            string UPMTime = "";
            Int64 UPsize = 0;
            int UPsloc = 0;
            Char UPstatus = ' ';
            int Upxor = 0;
            #endregion

            #region txtErrReadUserProgramSpecification.Text = "";
            // SetStatus clears the error box and forces a repaint, so the empty box is visible
            // during the pause and the device call below, both of which block the UI thread.
            SetStatus(txtErrReadUserProgramSpecification, "");
            #endregion

            #region System.Threading.Thread.Sleep
            Thread.Sleep(100);
            #endregion


            #region Read Program

            #region objWR10.ReadUserProgramsSpecification
            WR10Commands objWR10 = new WR10Commands();
            // After the checks above the text is one of 1, 2 or 3, with surrounding spaces
            // accepted by Convert.ToByte, so the byte sent is 1 to 3.
            objWR10.ReadUserProgramsSpecification(device, Convert.ToByte(txtNOAPPRead.Text), ref UPname, ref UPsize, ref UPMDate, ref UPMTime, ref UPsloc, ref UPstatus, ref Upxor, ref Err);

            // Both connection codes return before the error box is written at the end, so in these
            // cases it stays empty from the clear above.
            if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(Err);
                return;
            }
            #endregion

            #region Err == ErrNone
            else if (Err == WR10Commands.Error_Response.ErrNone)
            {
                txtReadName.Text = UPname.Trim();
                txtReadSize.Text = UPsize.ToString();
                // The date arrives as 8 packed characters and the time as 6. Characters 0-3, 4-5
                // and 6-7 go to the year, month and day boxes, and 0-1, 2-3 and 4-5 go to hours,
                // minutes and seconds. Substring needs at least these lengths.
                txtReadDateY.Text = UPMDate.Substring(0, 4);
                txtReadDateM.Text = UPMDate.Substring(4, 2);
                txtReadDateD.Text = UPMDate.Substring(6, 2);
                txtReadTimeH.Text = UPMTime.Substring(0, 2);
                txtReadTimeM.Text = UPMTime.Substring(2, 2);
                txtReadTimeS.Text = UPMTime.Substring(4, 2);
                txtStartAdd.Text = UPsloc.ToString();
                txtStatus.Text = Convert.ToString(UPstatus);
                txtXOR.Text = Upxor.ToString();
            }
            #endregion

            // Any code other than the two connection errors is shown here. For codes other than
            // ErrNone, the read boxes keep their previous values.
            txtErrReadUserProgramSpecification.Text = Err.ToString();
            #endregion
        }
        /// <summary>
        /// Reads a single program number from the device into txt_UpNom.
        /// btnWriteUserProgramInformation sends the number in that same box.
        /// </summary>
        private void btnReadUserProgramInformation_Click(object sender, EventArgs e)
        {
            int Fl_Err = 0;
            byte Fu_UPNumber = 0;
            #region txtErrUserProgram.Text = ""
            // Both boxes are cleared first, so after a connection error returns they stay blank
            // instead of showing an older result.
            SetStatus(txt_UpNom, "");
            SetStatus(txtErrUserProgram, "");
            #endregion

            Thread.Sleep(100);


            #region objWR10.ReadUserProgramsInformation
            WR10Commands objWR10 = new WR10Commands();
            objWR10.ReadUserProgramsInformation(device, ref Fu_UPNumber, ref Fl_Err);
            // The code is shown before it is checked, so the box holds it even in the two cases
            // that return early.
            txtErrUserProgram.Text = Fl_Err.ToString();

            #region Fl_Err != 0

            if (Fl_Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Fl_Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign);
                return;
            }
            else if (Fl_Err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(Fl_Err);
                return;
            }
            #endregion

            // Reached for ErrNone and for any other code except the two above. In the latter case
            // the number is whatever the call left, which is 0 if it did not set it.
            txt_UpNom.Text = Fu_UPNumber.ToString();

            #endregion
        }

        /// <summary>
        /// Sends the number in txt_UpNom to the device, using the same 1 to 3 check as the read
        /// handlers.
        /// </summary>
        private void btnWriteUserProgramInformation_Click(object sender, EventArgs e)
        {
            #region txtErrUserProgram.Text = ""
            SetStatus(txtErrUserProgram, "");
            #endregion
            Thread.Sleep(100);
            int err = 0;
            if (txt_UpNom.Text.Trim().Length != 1 || txt_UpNom.Text.IndexOfAny("123".ToCharArray()) == -1)
            {
                MessageBox.Show("شماره برنامه تعیین شده معتبر نمی باشد !", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            byte NoAP = Convert.ToByte(txt_UpNom.Text);
            WR10Commands objWR10 = new WR10Commands();
            objWR10.WriteUserProgramsInformation(device, NoAP, ref err);
            if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(err);
                return;
            }
            // Writes back the parsed byte, so a box holding " 2" shows "2" afterwards.
            txt_UpNom.Text = NoAP.ToString();
            
            // Shown only when neither connection error occurred. ERROR_DeviceSelected and
            // Err_Stream_Write leave the box empty from the clear above.
            txtErrUserProgram.Text = err.ToString();
        }

        /// <summary>
        /// Builds a program record from the edit boxes filled by btnReadUserProgramSpecification
        /// and writes it under the number in txtNOAPPRead. It then rereads all three records into
        /// the grid.
        /// </summary>
        private void btnWriteUserProgramSpecification_Click(object sender, EventArgs e)
        {
            #region txtNOAPPRead.Text != ""
            if (string.IsNullOrWhiteSpace(txtNOAPPRead.Text))
            {
                MessageBox.Show("شماره برنامه تعیین نشده است !", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            if (txtNOAPPRead.Text.Trim().Length != 1 || txtNOAPPRead.Text.IndexOfAny("123".ToCharArray()) == -1)
            {
                MessageBox.Show("شماره برنامه تعیین شده معتبر نمی باشد !", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            #endregion

            #region Parameters
            int Err = 0;
            string UPname = txtReadName.Text;
            // Date and time are rejoined in the order the read handler split them. Year, month and
            // day boxes of 4, 2 and 2 characters give 8, and hour, minute and second boxes of 2
            // each give 6.
            string UPMDate = txtReadDateY.Text + txtReadDateM.Text + txtReadDateD.Text;
            string UPMTime = txtReadTimeH.Text + txtReadTimeM.Text + txtReadTimeS.Text;
            // Size and start address must parse as whole numbers, the status box must hold exactly
            // one character, and date and time need at least 8 and 6 characters; otherwise no
            // request is sent.
            Int64 UPsize;
            int UPsloc;
            if (!Int64.TryParse(txtReadSize.Text, out UPsize) || !int.TryParse(txtStartAdd.Text, out UPsloc) || txtStatus.Text.Length != 1 || UPMDate.Length < 8 || UPMTime.Length < 6)
            {
                MessageBox.Show("خطا در مقدار پارامترهای ورودی", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // Convert.ToChar accepts the string here because the check above has made it exactly
            // one character long.
            Char UPstatus = Convert.ToChar(txtStatus.Text);
            // The checksum argument is always sent as 0 from this form. The XOR box is not read by
            // this handler.
            byte UPchecksum = 0;
            #endregion


            #region Write Program

            #region WR10Commands.WriteUserProgramsSpecification
            WR10Commands objWR10 = new WR10Commands();
            objWR10.WriteUserProgramsSpecification(device, Convert.ToByte(txtNOAPPRead.Text), UPname, UPsize, UPMDate, UPMTime, UPsloc, UPstatus, UPchecksum, ref Err);
            // The write's code goes to the same error box that the specification read handlers
            // use.
            txtErrReadUserProgramSpecification.Text = Err.ToString();
            if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(Err);
                return;
            }
            #endregion

            #region Err == ErrNone
            else if (Err == WR10Commands.Error_Response.ErrNone)
            {
                // After a successful write, waits 70 ms and then runs the read-all handler. That
                // handler clears this error box and refills the grid with all three records as the
                // device now reports them.
                System.Threading.Thread.Sleep(70);
                btnReadAllUserProgramSpecification_Click(sender, e);
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Reads records 1 to 3 one after another into a fresh DataTable and binds it to the grid
        /// only after the loop. An early return for a connection error therefore leaves the
        /// previous grid in place.
        /// </summary>
        private void btnReadAllUserProgramSpecification_Click(object sender, EventArgs e)
        {
            SetStatus(txtErrReadUserProgramSpecification, "");
            Thread.Sleep(100);

            DataTable dtUserProgram = new DataTable();
            // Columns are added by name only, so each one has the string type, and values such as
            // the Int64 size are stored as text.
            dtUserProgram.Columns.Add("No");
            dtUserProgram.Columns.Add("Name");
            dtUserProgram.Columns.Add("Size");
            dtUserProgram.Columns.Add("Date");
            dtUserProgram.Columns.Add("Time");
            dtUserProgram.Columns.Add("Start Address");
            dtUserProgram.Columns.Add("Status");
            dtUserProgram.Columns.Add("XOR");

            int Err = 0;
            // The first device error is kept for the error box. A program that fails to read
            // still gets a row, holding only its number.
            int firstErr = WR10Commands.Error_Response.ErrNone;
            // One command object and one Err variable serve all three requests.
            WR10Commands objWR10 = new WR10Commands();
            for (byte UPnum = 1; UPnum <= 3; UPnum++)
            {
                // ReadUserProgramsSpecification appends to the strings, so they start empty for
                // every program.
                string UPname = "";
                string UPMDate = "";
                string UPMTime = "";
                Int64 UPsize = 0;
                int UPsloc = 0;
                Char UPstatus = ' ';
                int Upxor = 0;
                objWR10.ReadUserProgramsSpecification(device, UPnum, ref UPname, ref UPsize, ref UPMDate, ref UPMTime, ref UPsloc, ref UPstatus, ref Upxor, ref Err);
                if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    txtErrReadUserProgramSpecification.Text = Err.ToString();
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    txtErrReadUserProgramSpecification.Text = Err.ToString();
                    Msb_ErrConnection(Err);
                    return;
                }
                else if (Err == WR10Commands.Error_Response.ErrNone)
                {
                    // The status char becomes a one-character string so it fits the text column.
                    dtUserProgram.Rows.Add(UPnum, UPname.Trim(), UPsize, UPMDate, UPMTime, UPsloc, Convert.ToString(UPstatus), Upxor);
                }
                else
                {
                    dtUserProgram.Rows.Add(UPnum);
                    if (firstErr == WR10Commands.Error_Response.ErrNone)
                    {
                        firstErr = Err;
                    }
                }
            }
            dgvUserProgramSpecification.DataSource = dtUserProgram;
            // Shows ErrNone when all three reads succeeded. Otherwise it shows the code of the
            // lowest-numbered program that failed: if programs 2 and 3 both fail, program 2's code
            // appears.
            txtErrReadUserProgramSpecification.Text = firstErr.ToString();
        }

        /// <summary>
        /// Reads the device's hard properties into three boxes. The boxes are cleared first so that
        /// a connection error leaves them blank.
        /// </summary>
        private void btnReadHardProperty_Click(object sender, EventArgs e)
        {
            #region Clear
            SetStatus(txtErrReadHardProperty, "");
            SetStatus(txtNOF, "");
            SetStatus(txtNOUC, "");
            SetStatus(txtReserved, "");
            #endregion

            #region Parameters
            int Err = 0;
            int fNOF = 0;
            int fNOUC = 0;
            string fReserved = "";
            #endregion

            #region Sleep
            Thread.Sleep(50);
            #endregion

            #region WR10.ReadHardProperty

            WR10Commands WR10 = new WR10Commands();
            WR10.ReadHardProperty(device, ref fNOF, ref fNOUC, ref fReserved, ref Err);
            txtErrReadHardProperty.Text = Err.ToString();


            if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(Err);
                return;
            }
            // Reached for ErrNone and for any other code besides the two above. A failed read can
            // therefore show the initial 0, 0 and empty text if the call left them unchanged.
            txtNOF.Text = fNOF.ToString();
            txtNOUC.Text = fNOUC.ToString();
            txtReserved.Text = fReserved;
            #endregion
        }

        /// <summary>
        /// Reads the file list into dtFileName and binds it to the grid, along with the two counts
        /// shown in txtNOF and txtNOUC. Any exception in the call or the binding is caught: the
        /// grid is unbound and the exception's message is shown.
        /// </summary>
        private void btnReadFileProperty_Click(object sender, EventArgs e)
        {
            DataTable dtFileName = new DataTable();
            int Err = 0;
            int fNOF = 0;
            int fNOUC = 0;

            WR10Commands objWR10 = new WR10Commands();
            try
            {
                // dtFileName is passed by ref, so the table bound below is whatever the call
                // leaves there, not necessarily the empty one created above.
                objWR10.ReadFileProperty(device, ref fNOF, ref fNOUC, ref dtFileName, ref Err);
                txtReadErrFileProperty.Text = Err.ToString();
                if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign);
                    return;
                }
                else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    Msb_ErrConnection(Err);
                    return;
                }
                else if (Err == WR10Commands.Error_File.ERROR_MAX_NOF)
                {
                    MessageBox.Show("ERROR_MAX_NOF" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                else if (Err != WR10Commands.Error_Response.ErrNone)
                {
                    MessageBox.Show("خطا در  پایانه" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                txtNOF.Text = fNOF.ToString();
                txtNOUC.Text = fNOUC.ToString();
                dgvReadFileProperty.DataSource = dtFileName;
                // Widths are looked up by column name, so the bound table must contain columns
                // named Name, Time, Date, 1st Cl, No and Ver. If one is missing, this line throws
                // and the catch below unbinds the grid.
                dgvReadFileProperty.Columns["Name"].Width = 160;
                dgvReadFileProperty.Columns["Time"].Width = 75;
                dgvReadFileProperty.Columns["Date"].Width = 95;
                dgvReadFileProperty.Columns["1st Cl"].Width = 78;
                dgvReadFileProperty.Columns["No"].Width = 35;
                dgvReadFileProperty.Columns["Ver"].Width = 40;
            }
            catch (Exception xx)
            {
                dgvReadFileProperty.DataSource = null;
                MessageBox.Show(xx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        /// <summary>
        /// Renames the file in the grid's current row to a name the user types, then reports the
        /// outcome by error code.
        /// </summary>
        private void btnRenameFile_Click(object sender, EventArgs e)
        {
            int Err = 0;
            // The check counts SelectedRows, while the file name itself is read from CurrentRow.
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            string FlName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            string NewName = Microsoft.VisualBasic.Interaction.InputBox("نام جدید فایل را وارد نمایید", "").Trim();
            // InputBox returns an empty string on Cancel, so both Cancel and a blank entry end
            // here without sending a request.
            if (string.IsNullOrEmpty(NewName))
            {
                return;
            }
            WR10Commands objWR10 = new WR10Commands();
            
            objWR10.Rename_File(device, FlName, NewName, ref Err);
            if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(Err);
                return;
            }
            else if (Err == WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("تغییر نام با موفقیت انجام شد", "توجه", MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                // Success rereads the file list so that the grid shows the new name.
                btnReadFileProperty_Click(sender, e);
                return;
            }
            else if (Err == WR10Commands.Error_File.ERROR_REPETITIVE_FILE_NAME)
            {
                MessageBox.Show("موجود می باشد  " + NewName.Trim() + "  فایل" + Environment.NewLine + Err.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (Err == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
            {
                MessageBox.Show("یافت نشد  " + FlName.Trim() + " فایل " + Environment.NewLine + Err.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (Err == WR10Commands.Error_File.InvalidFileName_Len)
            {
                MessageBox.Show(" حداکثر تعداد کاراکتر مجاز برای نام فایل برابر با 19 کاراکتر می باشد" + Environment.NewLine +  Err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // Any code not handled above gets a generic rename error that includes its number.
            MessageBox.Show(Err.ToString() +" " + Environment.NewLine + "خطا در تغییر نام=کد خطا ", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
        }

        /// <summary>
        /// Deletes the current row's file after a Yes confirmation and shows a wait label while the
        /// call blocks. The whole body is inside a try, so lookup or conversion errors are shown
        /// and the list is read again.
        /// </summary>
        private void btnDelFile_Click(object sender, EventArgs e)
        {
            try
            {
                int Err = 0;
                if (dgvReadFileProperty.SelectedRows.Count <= 0)
                {
                    MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                string fl_FileName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
                // MaxFileSize must be a column of the bound table, and its value is passed on to
                // Delete_File. A missing column, or a value Convert.ToInt32 cannot convert, throws
                // into the catch below.
                int maxfilesize = Convert.ToInt32(dgvReadFileProperty.CurrentRow.Cells["MaxFileSize"].Value);
                if (MessageBox.Show("آیا قصد حذف فایل مورد نظر را دارید؟" + Environment.NewLine + fl_FileName.Trim() + " :نام فایل", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
                // The physical-delete choice is taken from the checkbox as it stands after the
                // confirmation dialog.
                bool fl_DelPhic = chkDeletePhysically.Checked;
                // The label is made visible and repainted at once. Delete_File runs on the UI
                // thread, so a plain change to Visible would not be painted until the handler
                // returns.
                lblwait.Visible = true;
                lblwait.Invalidate();
                lblwait.Refresh();
                WR10Commands objWR10 = new WR10Commands();
                objWR10.Delete_File(device, fl_FileName, fl_DelPhic, maxfilesize, ref Err);
                if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    lblwait.Visible = false;
                    return;
                }
                else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    Msb_ErrConnection(Err);
                    // Msb_ErrConnection has just emptied the file table, and this reread refills
                    // the grid if the device answers.
                    btnReadFileProperty_Click(sender, e);
                    lblwait.Visible = false;
                    return;
                }
                else if (Err == WR10Commands.Error_Response.ErrNone)
                {
                    MessageBox.Show("حذف فایل با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    lblwait.Visible = false;
                    btnReadFileProperty_Click(sender, e);
                }
                else if (Err == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
                {
                    MessageBox.Show("باز می باشد  " + fl_FileName.Trim() + "  فایل" + Environment.NewLine + Err.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    btnReadFileProperty_Click(sender, e);
                    lblwait.Visible = false;
                }
                else if (Err == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
                {
                    MessageBox.Show("یافت نشد  " + fl_FileName.Trim() + " فایل " + Environment.NewLine + Err.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,MessageBoxOptions.RightAlign);
                    lblwait.Visible = false;
                }
                else if (Err == WR10Commands.Error_File.ERROR_READ_DFLASH)
                {
                    MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + Err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    btnReadFileProperty_Click(sender, e);
                    lblwait.Visible = false;
                }
                else
                {
                    MessageBox.Show(Err.ToString() + " " + Environment.NewLine + "خطا در حذف فایل=کد خطا ", "Error", MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
                // Reached by every branch that does not return, including those that already
                // reread the list above, so the grid matches the device after any handled code.
                btnReadFileProperty_Click(sender, e);
                lblwait.Visible = false;
            }
            catch (Exception xx)
            {
                MessageBox.Show(xx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
                lblwait.Visible = false;
            }
        }

        /// <summary>
        /// Empties the current row's file after a Yes confirmation. Unlike deletion, it uses no
        /// wait label and no try block, and it rereads the list only on success.
        /// </summary>
        private void btnEmptyFile_Click(object sender, EventArgs e)
        {
            int Err = 0;
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            string fl_FileName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            if (MessageBox.Show("آیا قصد خالی کردن محتویات فایل مورد نظر را دارید؟" + Environment.NewLine + fl_FileName.Trim() + " :نام فایل", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            bool fl_DelPhic = chkDeletePhysically.Checked;
            WR10Commands objWR10 = new WR10Commands();
            objWR10.Empty_File(device, fl_FileName, ref Err);
            if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(Err);
                return;
            }
            else if (Err == WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("خالی کردن فایل با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
            }
            else if (Err == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
            {
                MessageBox.Show("باز می باشد  " + fl_FileName.Trim() + "  فایل" + Environment.NewLine + Err.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (Err == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
            {
                MessageBox.Show("یافت نشد  " + fl_FileName.Trim() + " فایل " + Environment.NewLine + Err.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (Err == WR10Commands.Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + Err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(Err.ToString() + " " + Environment.NewLine + "خطا در خالی کردن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        /// <summary>
        /// Sets a control's text and forces it to paint now. Invalidate marks the control, Update
        /// paints it and Refresh repeats both. DoEvents then processes pending window messages, so
        /// other events, including clicks on this form, can run before the caller continues.
        /// </summary>
        private void SetStatus(Control control, string value)
        {
            control.Text = value;
            control.Invalidate();                       /* Make the change immediately */
            control.Update();
            control.Refresh();
            System.Windows.Forms.Application.DoEvents(); /* this allows your program to keep running while 
                                                         * the user moves the mouse or does something else */
        }

        /// <summary>
        /// Shows the connection help message with the given code and then clears the file list. It
        /// is public and is also called from handlers that never touch the file list, so any
        /// connection error empties the grid's rows.
        /// </summary>
        public void Msb_ErrConnection(int errNum)
        {

            System.Windows.Forms.MessageBox.Show("Error in connection with the device" + Environment.NewLine + "Error code :" + errNum.ToString() + Environment.NewLine + " اتصال دستگاه به کامپیوتر توسط کابل را بررسی نمایید" + Environment.NewLine
                + "دستگاه را یکبار بزنید ومجددا تلاش نمایید on,off دکمه" + Environment.NewLine
                 + "در صورت تکرار خطا کابل را جدا نموده و دوباره متصل کنید" + Environment.NewLine
                + "در صورت بروز مجدد خطا دستگاه را خاموش و روشن کرده و برنامه را مجددا اجرا نمایید"
                , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

            // The file list is bound to a DataTable, so its rows are cleared in the table. The
            // table itself stays, because the handlers that look files up by name read it.
            DataTable dtFileName = dgvReadFileProperty.DataSource as DataTable;
            if (dtFileName != null)
            {
                dtFileName.Rows.Clear();
            }
            dgvReadFileProperty.Refresh();

        }
    }
}
