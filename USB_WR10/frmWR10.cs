/*
 * A Windows Forms front end for one HID device: each button handler gathers input from text boxes
 * or the selected row of the file grid, makes one WR10Commands call, and turns the error code that
 * call returns through a ref int into a message box. The device field, set when a combo box entry
 * is selected, is the state every WR10Commands call here shares. Rename, delete, empty, write and
 * read all act on the current row of dgvReadFileProperty, which btnReadFileProperty_Click fills,
 * and the first four call that handler again to reload the list. Connection failures go through
 * Msb_ErrConnection, which also clears the rows of that list.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using HidSharp;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace USB_WR10
{
    public partial class frmWR10 : Form
    {
        /// <summary>
        /// Assigned only through the ref argument of select_Device and passed to every WR10Commands
        /// call in this form; the ERROR_DeviceSelected branches cover calls made while no device
        /// has been chosen.
        /// </summary>
        private HidDevice device;
        /// <summary>
        /// P_id and V_id are filled by the same select_Device call that sets device.
        /// </summary>
        private int P_id;
        private int V_id;

        public frmWR10()
        {
            InitializeComponent();
        }

        #region Select Device
        private void frmWR10_Load(object sender, EventArgs e)
        {
            WR10Commands clsWr10 = new WR10Commands();
            // The list has to be filled before the FindString search below, because FindString
            // only looks at entries already in the combo box.
            clsWr10.fillDeviceList(cmbDeviceList, "ZENREMEX WR10 HID");
            // FindString matches the start of an entry, so a numbered entry such as
            // "ZENREMEX WR10 HID 0" is found too. Selecting it runs select_Device.
            int index = cmbDeviceList.FindString("ZENREMEX WR10 HID");
            // With index -1 no entry is selected, so select_Device never runs and device keeps its
            // current value until the user picks an entry.
            if (index >= 0)
            {
                cmbDeviceList.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Runs for every selection change, whether made by the user or by the load handler.
        /// select_Device gets device, the label and both ids by ref, so each of them can change
        /// here.
        /// </summary>
        private void cmbDeviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            WR10Commands clsWr10 = new WR10Commands();
            // A new WR10Commands instance is created for each call here and in every handler, so
            // no command state carries over between clicks.
            clsWr10.select_Device(cmbDeviceList, "ZENREMEX WR10 HID", ref device, ref lblDeviceName, ref P_id, ref V_id);
        }
        #endregion

        #region Set User Program Sepecification
        private void btnWriteUserProgramSpecification_Click(object sender, EventArgs e)
        {

            // The program number is checked before anything else, so a blank field stops the
            // handler before any other field is read.
            if (string.IsNullOrWhiteSpace(txtNOAPPRead.Text))
            {
                MessageBox.Show("شماره برنامه تعیین نشده است !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            char[] myChars1 = {'1','2','3'};
            // The text must be a single character, and that character 1, 2 or 3.
            if (txtNOAPPRead.Text.Trim().Length != 1 || txtNOAPPRead.Text.IndexOfAny(myChars1) == -1)
            {
                MessageBox.Show("شماره برنامه تعیین شده معتبر نمی باشد !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            int Err = 0;
            string loc_APPName = txtReadName.Text;
            // Year, month and day texts are joined without separators. A four-digit year and
            // two-digit month and day give 8 characters and pass the length check below, and a
            // longer result also passes because the check is only a minimum.
            string loc_CreateDate = txtReadDateY.Text + txtReadDateM.Text + txtReadDateD.Text;
            // Two-character hour, minute and second texts give 6 characters, the minimum the check
            // below accepts.
            string loc_CreateTime = txtReadTimeH.Text + txtReadTimeM.Text + txtReadTimeS.Text;
            // Size and start address must be numbers, the status a single character, and date and
            // time at least 8 and 6 characters; otherwise nothing is sent.
            long loc_APPSize;
            int loc_APPStartAddress;
            if (!long.TryParse(txtReadSize.Text, out loc_APPSize) || !int.TryParse(txtStartAdd.Text, out loc_APPStartAddress) || txtStatus.Text.Length != 1 || loc_CreateDate.Length < 8 || loc_CreateTime.Length < 6)
            {
                MessageBox.Show("خطا در مقدار پارامترهای ورودی", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // Convert.ToChar succeeds here because the status text was required to be exactly one
            // character.
            char loc_APPStatus = Convert.ToChar(txtStatus.Text);
            // The security byte is always sent as 0; no field on the form sets it.
            byte loc_APPSecurity = 0;
            WR10Commands clsWr10 = new WR10Commands();
            // Convert.ToByte allows surrounding white space, so a number such as " 2" that passed
            // the trimmed length check still parses to 2.
            clsWr10.WriteUserProgramsSpecification(device, Convert.ToByte(txtNOAPPRead.Text), loc_APPName, loc_APPSize,
                                                   loc_CreateDate, loc_CreateTime, loc_APPStartAddress, loc_APPStatus,
                                                   loc_APPSecurity, ref Err);
            // The code is shown before the branches run. A code that matches none of the three
            // branches is left only in this box, and nothing is reread.
            txtErrReadUserProgramSpecification.Text = Err.ToString();
            if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (Err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(Err);
            }
            else if (Err == WR10Commands.Error_Response.ErrNone)
            {
                // After a successful write the form waits 70 ms and rereads all three
                // specifications, so the grid shows what the device now holds.
                Thread.Sleep(70);
                btnReadAllUserProgramSpecification_Click(sender, e);
            }
        }

        private void btnReadAllUserProgramSpecification_Click(object sender, EventArgs e)
        {
            // SetStatus clears the error box and repaints it right away, before the blocking
            // device calls below start.
            SetStatus(txtErrReadUserProgramSpecification, "");
            Thread.Sleep(70);

            // Columns added by name alone hold strings, so the long, int and char values added
            // below are stored as text.
            DataTable pTable = new DataTable();
            pTable.Columns.Add("No");
            pTable.Columns.Add("Name");
            pTable.Columns.Add("Size");
            pTable.Columns.Add("Date");
            pTable.Columns.Add("Time");
            pTable.Columns.Add("Start Address");
            pTable.Columns.Add("Status");
            pTable.Columns.Add("XOR");

            int Err = 0;
            // The first device error is kept for the error box. A program that fails to read
            // still gets a row, holding only its number.
            int firstErr = WR10Commands.Error_Response.ErrNone;
            WR10Commands clsWr10 = new WR10Commands();
            // Programs 1 to 3 are read, the same numbers the write handler accepts.
            for (byte progNo = 1; progNo <= 3; progNo++)
            {
                // ReadUserProgramsSpecification appends to the strings, so they start empty for
                // every program.
                string loc_APPName = "";
                string loc_CreateDate = "";
                string loc_CreateTime = "";
                long loc_APPSize = 0;
                int loc_APPStartAddress = 0;
                char loc_APPStatus = ' ';
                int loc_APPXor = 0;
                clsWr10.ReadUserProgramsSpecification(device, progNo, ref loc_APPName, ref loc_APPSize, ref loc_CreateDate,
                                                      ref loc_CreateTime, ref loc_APPStartAddress, ref loc_APPStatus,
                                                      ref loc_APPXor, ref Err);
                // A missing device or a failed connection stops the whole read before the
                // DataSource is set, so the grid keeps its previous rows.
                if (Err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    txtErrReadUserProgramSpecification.Text = Err.ToString();
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + Err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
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
                    // Only the name is trimmed; date and time are shown as the call returned them.
                    pTable.Rows.Add(progNo, loc_APPName.Trim(), loc_APPSize, loc_CreateDate, loc_CreateTime,
                                    loc_APPStartAddress, loc_APPStatus.ToString(), loc_APPXor);
                }
                else
                {
                    // Here is an example: if program 1 reads cleanly and programs 2 and 3 fail
                    // with codes A and B, the table holds one full row and two rows with only a
                    // number, and the box shows A.
                    pTable.Rows.Add(progNo);
                    if (firstErr == WR10Commands.Error_Response.ErrNone)
                    {
                        firstErr = Err;
                    }
                }
            }
            dgvUserProgramSpecification.DataSource = pTable;
            // When every program reads cleanly, firstErr stays ErrNone and that value is shown.
            txtErrReadUserProgramSpecification.Text = firstErr.ToString();
        }
        #endregion

        #region Read Hard Property
        private void btnReadHardProperty_Click(object sender, EventArgs e)
        {
            // The four boxes are cleared and repainted before the call, so a stale value is never
            // shown while the device is being read.
            SetStatus(txtErrReadHardProperty, "");
            SetStatus(txtNOF, "");
            SetStatus(txtNOUC, "");
            SetStatus(txtReserved, "");

            Thread.Sleep(50);
            int err = 0;
            int outnof = 0;
            int outnouc = 0;
            string outreserved = "";
            WR10Commands clsWr10 = new WR10Commands();
            clsWr10.ReadHardProperty(device, ref outnof, ref outnouc, ref outreserved, ref err);
            txtErrReadHardProperty.Text = err.ToString();
            // Every code other than these two, ErrNone or not, falls into the else branch. That
            // branch shows whatever the ref variables hold: 0, 0 and an empty string if the call
            // left them unchanged.
            if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(err);
            }
            else
            {
                txtNOF.Text = outnof.ToString();
                txtNOUC.Text = outnouc.ToString();
                txtReserved.Text = outreserved;
            }
        }
        #endregion

        #region Read File Proerty
        /// <summary>
        /// Reads the file list, the number of files and the NOUC count, and binds the table to the
        /// grid that the file handlers below read from.
        /// </summary>
        private void btnReadFileProperty_Click(object sender, EventArgs e)
        {

            // pTable is passed by ref, so ReadFileProperty can fill this table or replace it with
            // its own.
            DataTable pTable = new DataTable();
            int err = 0;
            int loc_NOF = 0;
            int loc_NOUC = 0;

            WR10Commands clsWr10 = new WR10Commands();
            try
            {
                // ReadFileProperty fills the counts and the table through ref parameters. The
                // display is only touched once err is ErrNone.
                clsWr10.ReadFileProperty(device, ref loc_NOF, ref loc_NOUC, ref pTable, ref err);

                txtReadErrFileProperty.Text = err.ToString();

                // Each error branch returns before the counts and the grid are touched, so the
                // previously shown list stays in place.
                if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                else if (err == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    Msb_ErrConnection(err);
                    return;
                }
                else if (err == WR10Commands.Error_File.ERROR_MAX_NOF)
                {
                    MessageBox.Show("ERROR_MAX_NOF" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                else if (err != WR10Commands.Error_Response.ErrNone)
                {
                    MessageBox.Show("خطا در  پایانه" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                
                txtNOF.Text = loc_NOF.ToString();
                txtNOUC.Text = loc_NOUC.ToString();

                // The column widths below look columns up by name, so the table must contain Name,
                // Time, Date, 1st Cl, No and Ver. If one is missing, an exception is raised and
                // the catch block below reports it.
                dgvReadFileProperty.DataSource = pTable;
                dgvReadFileProperty.Columns["Name"].Width = 160;
                dgvReadFileProperty.Columns["Time"].Width = 75;
                dgvReadFileProperty.Columns["Date"].Width = 95;
                dgvReadFileProperty.Columns["1st Cl"].Width = 78;
                dgvReadFileProperty.Columns["No"].Width = 35;
                dgvReadFileProperty.Columns["Ver"].Width = 40;
            }
            catch (Exception exc1)
            {
                // Any exception, from the device call or from the column lookups, unbinds the grid
                // so no partial list remains.
                dgvReadFileProperty.DataSource = null;
                MessageBox.Show(exc1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }

        }
        #endregion

        #region Rename File
        private void btnRenameFile_Click(object sender, EventArgs e)
        {
            int err = 0;

            // A selected row is required; the name itself is read from the current row.
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // The name is passed to Rename_File exactly as the grid holds it, untrimmed, while the
            // new name is trimmed.
            string LocFileName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            // InputBox returns an empty string when cancelled, so both cancel and a blank entry
            // end the handler at the next check without calling the device.
            string LocNewFileName = Microsoft.VisualBasic.Interaction.InputBox("نام جدید فایل را وارد نمایید", "", "", -1, -1).Trim();
            if (string.IsNullOrEmpty(LocNewFileName))
            {
                return;
            }
            WR10Commands clsWr10 = new WR10Commands();
            clsWr10.Rename_File(device, LocFileName, LocNewFileName, ref err);
            if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(err);
            }
            else if (err == WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("تغییر نام با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                // Only a successful rename reloads the list, so the new name appears in the grid.
                btnReadFileProperty_Click(sender, e);
            }
            else if (err == WR10Commands.Error_File.ERROR_REPETITIVE_FILE_NAME)
            {
                MessageBox.Show("موجود می باشد  " + LocNewFileName.Trim() + "  فایل" + Environment.NewLine + err.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
            {
                MessageBox.Show("یافت نشد  " + LocFileName.Trim() + " فایل " + Environment.NewLine + err.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_File.InvalidFileName_Len)
            {
                MessageBox.Show(" حداکثر تعداد کاراکتر مجاز برای نام فایل برابر با 19 کاراکتر می باشد" + Environment.NewLine + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(err.ToString() + " " + Environment.NewLine + "خطا در تغییر نام=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }
        #endregion

        #region Delete File
        private void btnDelFile_Click(object sender, EventArgs e)
        {
            try
            {
                int err = 0;
                if (dgvReadFileProperty.SelectedRows.Count <= 0)
                {
                    MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    return;
                }
                string LocFileName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
                // MaxFileSize comes from the current row and is passed to Delete_File. A cell that
                // cannot be converted to an int throws, and the catch block below handles it.
                int LocMaxFileSize = Convert.ToInt32(dgvReadFileProperty.CurrentRow.Cells["MaxFileSize"].Value);
                if ((MessageBox.Show("آیا قصد حذف فایل مورد نظر را دارید؟" + Environment.NewLine + LocFileName.Trim() + " :نام فایل", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign)) != DialogResult.Yes)
                {
                    return;
                }
                // The physical-delete choice is read from the check box and passed unchanged to
                // Delete_File.
                bool delphyiscally = chkDeletePhysically.Checked;
                // Invalidate followed by Refresh paints the wait label before Delete_File blocks
                // the UI thread; without this it would not appear until the call returns.
                lblwait.Visible = true;
                lblwait.Invalidate();
                lblwait.Refresh();
                WR10Commands clsWr10 = new WR10Commands();
                clsWr10.Delete_File(device, LocFileName, delphyiscally, LocMaxFileSize, ref err);
                if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    lblwait.Visible = false;
                    return;
                }
                else if (err == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    // Msb_ErrConnection has already cleared the grid rows; reloading here tries to
                    // read the list again from the device.
                    Msb_ErrConnection(err);
                    btnReadFileProperty_Click(sender, e);
                    lblwait.Visible = false;
                    return;
                }
                else if (err == WR10Commands.Error_Response.ErrNone)
                {
                    MessageBox.Show("حذف فایل با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    lblwait.Visible = false;
                    btnReadFileProperty_Click(sender, e);
                }
                else if (err == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
                {
                    MessageBox.Show("باز می باشد  " + LocFileName.Trim() + "  فایل" + Environment.NewLine + err.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    btnReadFileProperty_Click(sender, e);
                    lblwait.Visible = false;
                }
                else if (err == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
                {
                    MessageBox.Show("یافت نشد  " + LocFileName.Trim() + " فایل " + Environment.NewLine + err.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    lblwait.Visible = false;
                }
                else if (err == WR10Commands.Error_File.ERROR_READ_DFLASH)
                {
                    MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    btnReadFileProperty_Click(sender, e);
                    lblwait.Visible = false;
                }
                else
                {
                    MessageBox.Show(err.ToString() + " " + Environment.NewLine + "خطا در حذف فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
                // Every branch that does not return reaches this point, which reloads the list and
                // hides the wait label.
                btnReadFileProperty_Click(sender, e);
                lblwait.Visible = false;
            }
            catch (Exception exc1)
            {
                MessageBox.Show(exc1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
                lblwait.Visible = false;
            }
        }
        #endregion
        #region EmptyFile
        private void btnEmptyFile_Click(object sender, EventArgs e)
        {
            int err = 0;
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            string LocFileName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            if ((MessageBox.Show("آیا قصد خالی کردن محتویات فایل مورد نظر را دارید؟" + Environment.NewLine + LocFileName.Trim() + " :نام فایل", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign)) != DialogResult.Yes)
            {
                return;
            }
            WR10Commands clsWr10 = new WR10Commands();
            // Unlike delete, emptying reloads the list only on success, and it shows no wait
            // label.
            clsWr10.Empty_File(device, LocFileName, ref err);
            if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(err);
            }
            else if (err == WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("خالی کردن فایل با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                btnReadFileProperty_Click(sender, e);
            }
            else if (err == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
            {
                MessageBox.Show("باز می باشد  " + LocFileName.Trim() + "  فایل" + Environment.NewLine + err.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
            {
                MessageBox.Show("یافت نشد  " + LocFileName.Trim() + " فایل " + Environment.NewLine + err.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(err.ToString() + " " + Environment.NewLine + "خطا در خالی کردن فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }
        #endregion
        #region Write File
        private void btnWriteBulk_Click(object sender, EventArgs e)
        {
            byte[] fileData = null;
            int err = 0;
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            string LocFileName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            if ((MessageBox.Show("آیا قصد نوشتن  محتویات جدید برای فایل مورد نظر را دارید؟" + Environment.NewLine + LocFileName.Trim() + " :نام فایل", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign)) != DialogResult.Yes)
            {
                return;
            }
            WR10Commands clsWr10 = new WR10Commands();

            Stream myStream = null;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 2 preselects "All files".
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;

            // Cancelling the dialog returns before anything is sent, and a disk read failure
            // returns after its message, so WriteFileBulk only runs once fileData has been read.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if ((myStream = openFileDialog1.OpenFile()) != null)
                    {
                        string locFileName = openFileDialog1.FileName;
                        fileData = File.ReadAllBytes(locFileName);
                    }
                }
                catch (Exception exc1)
                {
                    MessageBox.Show("Cannot read file from disk. Original error: " + exc1.Message);
                    return;
                }
                finally
                {
                    if (myStream != null)
                        myStream.Close();
                }
            }
            else
            {
                return;
            }

            // lblFrom and lblTotal are cleared and repainted because WriteFileBulk receives them
            // and the progress bar by ref for its progress display.
            SetStatus(lblFrom, "");
            SetStatus(lblTotal, "");
            Thread.Sleep(50);

            var watch = Stopwatch.StartNew();//برای محاسبه زمان نوشتن فایل
            // The stopwatch brackets only this call, so the time spent in the dialogs above is not
            // counted.
            clsWr10.WriteFileBulk(device, LocFileName, fileData, ref err, ref lblFrom, ref lblTotal, ref progressBar1);
            watch.Stop();
            if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
            {
                MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(err);
            }
            else if (err == WR10Commands.Error_Response.ErrNone)
            {
                double elapsedTime = watch.Elapsed.TotalSeconds;//برای محاسبه زمان نوشتن فایل

                // "0.##" keeps at most two decimals and drops trailing zeros: 3.14159 gives
                // "3.14", 2.5 gives "2.5" and 4.0 gives "4".
                string strElapsedTime = String.Format("{0:0.##}", elapsedTime);

                Thread.Sleep(50);
                // The list is reloaded before the success message, so the grid is already current
                // when the message appears.
                btnReadFileProperty_Click(sender, e);
                MessageBox.Show("نوشتن  فایل با موفقیت انجام شد" + Environment.NewLine + "مدت زمان : "+ strElapsedTime +" ثانیه " , "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_File.ERROR_FILE_IS_OPEN)
            {
                MessageBox.Show("باز می باشد  " + LocFileName.Trim() + "  فایل" + Environment.NewLine + err.ToString() + "=کد خطا", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_File.ERROR_FILE_NOT_FOUND)
            {
                MessageBox.Show("یافت نشد  " + LocFileName.Trim() + " فایل " + Environment.NewLine + err.ToString() + "=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else if (err == WR10Commands.Error_File.ERROR_READ_DFLASH)
            {
                MessageBox.Show("data خطا در خواندن از فلش " + Environment.NewLine + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            else
            {
                MessageBox.Show(err.ToString() + " " + Environment.NewLine + "خطا در نوشتن  فایل=کد خطا ", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }
        #endregion
        #region Read File
        /// <summary>
        /// Copies the selected device file into an RFiles folder next to the executable, asking
        /// before overwriting, and then opens Explorer on the result.
        /// </summary>
        private void btnReadDate_Click(object sender, EventArgs e)
        {
            if (dgvReadFileProperty.SelectedRows.Count <= 0)
            {
                MessageBox.Show("فایلی انتخاب نشده است!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            string LocFileName = dgvReadFileProperty.CurrentRow.Cells["Name"].Value.ToString();
            // The folder is based on the executable's location, not the working directory, so it
            // stays the same however the program is started.
            string LocFldrPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\RFiles";

            if (!System.IO.Directory.Exists(LocFldrPath))
            {
                System.IO.Directory.CreateDirectory(LocFldrPath);
            }
            // The grid name is appended as it stands, so a name containing separators or ".." can
            // point outside RFiles; the check below rejects such a path before anything is
            // written.
            string LocFullPath = LocFldrPath + "\\" + LocFileName.Trim();

            if (!IsPathInsideFolder(LocFldrPath, LocFullPath))
            {
                MessageBox.Show("نام فایل معتبر نمی باشد !" + Environment.NewLine + LocFileName.Trim(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }

            // A missing file is read at once. An existing one is read only after a Yes answer, and
            // No ends the handler silently.
            if (!System.IO.File.Exists(LocFullPath))
            {
                // A false result from Read_data stops the handler before the success message and
                // before Explorer opens.
                if (!Read_data(LocFileName, LocFullPath))
                {
                    return;
                }
                MessageBox.Show("Read Data Successfully" + Environment.NewLine
                           + "فایلی با نام" + Environment.NewLine
                           + LocFileName.Trim() + Environment.NewLine
                           + "در مسیر" + Environment.NewLine + LocFldrPath
                          + Environment.NewLine + "ایجاد شد");
                // "/select," opens Explorer with the file highlighted; the quotes keep a path
                // containing spaces as one argument.
                string argument = "/select, \"" + LocFullPath + "\"";
                Process.Start("explorer.exe", argument);
            }
            else
            {
                if (MessageBox.Show("فایلی با نام" + Environment.NewLine
                     + LocFileName.Trim() + Environment.NewLine
                     + "در مسیر" + Environment.NewLine + LocFldrPath
                     + Environment.NewLine + "وجود دارد"
                    + Environment.NewLine + "آیا روی فایل موجود بازنویسی شود؟", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
                {
                    if (!Read_data(LocFileName, LocFullPath))
                    {
                        return;
                    }
                    MessageBox.Show("Read Data Successfully" + Environment.NewLine
                              + "فایلی با نام" + Environment.NewLine
                              + LocFileName.Trim() + Environment.NewLine
                              + "در مسیر" + Environment.NewLine + LocFldrPath
                              + Environment.NewLine + "ایجاد شد");
                    string argument = "/select, \"" + LocFullPath + "\"";
                    Process.Start("explorer.exe", argument);
                }
            }
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, so ".." parts are applied before comparing. For
        /// example, RFiles\..\x resolves to the executable folder's x, which lacks the RFiles
        /// prefix and returns false.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            try
            {
                // Exactly one trailing separator is added to the root, so a sibling folder such as
                // RFiles2 cannot pass as a prefix of RFiles.
                string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                // The length test rejects the folder itself. For example, an empty file name
                // resolves to the root and has the same length, so it returns false. The
                // comparison ignores case.
                return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // GetFullPath throws on malformed paths, and such a path is treated as outside the
                // folder.
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Used before long blocking device calls so the cleared text is visible while the UI
        /// thread is busy.
        /// </summary>
        private void SetStatus(Control control, string value)
        {
            control.Text = value;
            control.Invalidate();                       /* Make the change immediately */
            control.Update();
            control.Refresh();
            // DoEvents also dispatches queued input, so a click can start another handler before
            // the caller continues.
            System.Windows.Forms.Application.DoEvents(); /* this allows your program to keep running while 
                                                         * the user moves the mouse or does something else */
        }

        /// <summary>
        /// Shows the connection error with the code and recovery steps, then empties the file list
        /// so rows from before the failure are no longer shown.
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
            DataTable pTable = dgvReadFileProperty.DataSource as DataTable;
            // If the grid is unbound or bound to something other than a DataTable, the cast gives
            // null and only the repaint below runs.
            if (pTable != null)
            {
                pTable.Rows.Clear();
            }
            // Repaints the grid so the cleared rows disappear while the message box or the calling
            // handler still holds the UI thread.
            dgvReadFileProperty.Refresh();

        }
    }
}
