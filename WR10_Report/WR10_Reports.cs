/*
 * A Windows Forms window that works with a USB HID report device through WR10Commands. A
 * one-second System.Timers.Timer polls for the device by its HID product name and shows the
 * connection state and the device model. Buttons read the report count, delete a range of reports
 * or all of them, read a range into a grid, and export the selected reports to a new folder. Each
 * button handler that sends a device command first disables ConnectionTimer and calls
 * select_Device, which refreshes the shared device, P_id and V_id fields, so the poller does not
 * talk to the device during the command. Range reads run on a BackgroundWorker that fills
 * rep_wr10, gldt and gl_ErrN; the completion handler on the UI thread binds gldt to DgvMaster, may
 * restart the read on an ErrXORRespond_Format result, and re-enables the controls. Export maps the
 * selected grid rows back into rep_wr10 through g_from_index.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

using System.ComponentModel;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.IO;
using System.Linq;
using System.Threading;

using USB_WR10;
using HidSharp;
using System.Media;
using Microsoft.Win32;

using System.Net.Http;
using Newtonsoft.Json;
using System.Drawing;
using System.Data;

namespace WR10_Report
{
    public partial class WR10_Reports : Form
    {

        /// <summary>
        /// Error code of the last chunk read by WorkerDoWork_showRpt. It is reset to 0 at the start
        /// of each read, and Worker_showRptCompleted reads it to choose between a retry, an error
        /// message and showing the data.
        /// </summary>
        private int gl_ErrN ;
        /// <summary>
        /// Number of automatic restarts made for the current read. It goes back to 0 when a read
        /// ends without ErrXORRespond_Format, or after the retry limit is reached.
        /// </summary>
        private int global_try = 0;
        private int global_errCount = 0;
        private int fileCount;
        private WR10Commands.report_type[] rep;
        private List<WR10Commands.report_type> rep2;
        /// <summary>
        /// Reports from the last successful range read, kept in report-number order starting at
        /// g_from_index. It is null while a read runs and after a read fails, and in those states
        /// btnExportSelected_Click does nothing.
        /// </summary>
        private WR10Commands.report_type_WR[] rep_wr10;
        private List<WR10Commands.report_type_WR> rep_wr10_2;
        /// <summary>
        /// Master table that the worker builds and the completion handler binds to DgvMaster. It is
        /// replaced by an empty table at the start of each read, so a failed read has no rows to
        /// bind.
        /// </summary>
        private System.Data.DataTable gldt = new System.Data.DataTable();
        /// <summary>
        /// Name passed to select_Device and compared with the name it returns, to tell whether the
        /// wanted device is attached.
        /// </summary>
        private string USB_HID_Name = "ZENREMEX WR10 HID";
        private bool isProcessRunning = false;
        private int device_type;
        private int P_id = 0, V_id = 0;
        private string Curr_Path = ""; 
        /// <summary>
        /// Device handle shared by the polling thread, the UI handlers and the read worker. Every
        /// select_Device call may replace it.
        /// </summary>
        private HidDevice device;
        /// <summary>
        /// Overwritten in WR10_Reports_Load with the grid's actual height, so this initial value
        /// only holds until the form loads.
        /// </summary>
        public int masterGrid_DefaultHeight = 173;
        public int detailGrid_DefaultYOffset = 173;

        /// <summary>
        /// First report number of the last read, clamped to at least 1. Export subtracts it from a
        /// row's "No" value to find that report's position in rep_wr10.
        /// </summary>
        public int g_from_index, g_to_index;
        /// <summary>
        /// Elapsed on a System.Timers.Timer is raised on a thread-pool thread, so OnTimedEvent and
        /// RefreshConnectionState run off the UI thread. Its Enabled flag is also the switch that
        /// pauses polling while a device command runs.
        /// </summary>
        System.Timers.Timer ConnectionTimer = new System.Timers.Timer();
        /// <summary>
        /// Model text from the last successful model read. It is shown again on every poll until a
        /// failed poll forces a new read.
        /// </summary>
        private string Curr_DeviceModel = "";
        /// <summary>
        /// flagDisconnect: when it is true at the end of a read, the completion handler clears all
        /// three grids and resets it. flagDisconnect2: true means the model must be read on the
        /// next poll; it starts true, so the first poll reads it.
        /// </summary>
        public bool flagDisconnect = false, flagDisconnect2 = true;
        public bool show_Waiting = false;
        /// <summary>
        /// Replaced with a new instance by every btnRead_Click, so handlers attached for an earlier
        /// read are not attached to the new read.
        /// </summary>
        private BackgroundWorker backgroundWorker1 = new BackgroundWorker();

        private IContainer components;
        private Label lblConnectionState;
        internal System.Windows.Forms.Timer Timer4;
        internal GroupBox groupBox3;
        internal Button Zenremex;
        internal TextBox txtReportCount;
        private Button btnExportSelected;
        private Button button1;
        private DataGridView DgvMaster;
        private SaveFileDialog saveFileDialog1;
        private GroupBox groupBox2;
        private Button btnTestExport;
        private PictureBox pBWait;
        private Button btnTestExportBackground;
        private Button btnSampleRows;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button btnUpload;
        private Label lblDevModel;
        private Button btnUnpackRecord;
        internal TextBox txterr;
        internal TextBox txtErrCount;
        private DataGridView Dgvdetail;
        private DataGridView Dgvdetail_Lv;
        private Label label1;
        private Label label2;
        internal TextBox txtFirmwareVersion;
        private Button btnReadFirmwareVersion;
        internal GroupBox groupBox21;
        private Button btnReadAll;
        internal Label label130;
        private Button btnRead;
        internal TextBox txtRepTo;
        internal Label label129;
        internal TextBox txtRepFrom;
        internal GroupBox groupBox1;
        private Button btnDeleteSelected;
        private Button btnDeleteAllReports;
        private Button btnDeleteReport;
        internal Label label3;
        internal TextBox txtRepToDel;
        internal Label label4;
        internal TextBox txtRepFromDel;

        public WR10_Reports()
        {
            InitializeComponent();

            // The Elapsed handler is attached here, but the timer stays off until
            // WR10_Reports_Load enables it.
            ConnectionTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            ConnectionTimer.Interval = 1000; //number in milisecounds 
        }

        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            RefreshConnectionState();
        }

        public void RefreshConnectionState()
        {
            // A tick that was already queued when a handler turned the timer off returns here
            // without touching the device.
            if (!ConnectionTimer.Enabled)
                return;

            string Curr_Device = "";
            WR10Commands cmd = new WR10Commands();
            // select_Device writes the name of the device it found into Curr_Device. A match with
            // USB_HID_Name is the only case treated as connected.
            cmd.select_Device(USB_HID_Name, ref device, ref Curr_Device, ref P_id, ref V_id);
            if (Curr_Device == USB_HID_Name)
            {
                int er = 0;
                string res;
                // These sleeps block the timer thread. They block the UI thread only for the
                // direct call made in WR10_Reports_Load.
                Thread.Sleep(50);
                // The model is read once per connection. On later ticks this command is not sent,
                // and er keeps its starting value of 0.
                if (flagDisconnect2)
                {
                    cmd.Read_Device_Model2(device, out res, out er);
                    Thread.Sleep(100);
                    Curr_DeviceModel = res;
                    flagDisconnect2 = false;
                }
                if (er == WR10Commands.Error_Response.ErrNone)
                {
                    SetLabel(lblConnectionState, "Connected to " + Curr_Device, Color.Green);
                    SetLabel(lblDevModel, Curr_DeviceModel, Color.Blue);
                }
                else
                {
                    // A failed model read sets flagDisconnect2 again, so the next tick retries the
                    // read instead of showing the cached model.
                    flagDisconnect2 = true;
                    SetLabel(lblConnectionState, "Not Connected", Color.Red);
                    SetLabel(lblDevModel, "", Color.Blue);
                }
            }
            else
            {
                // The device was not found. Setting flagDisconnect2 makes the model be read again
                // once the device reappears.
                flagDisconnect2 = true;
                SetLabel(lblConnectionState, "Not Connected", Color.Red);
                SetLabel(lblDevModel, "", Color.Blue);
            }


        }

        /// <summary>
        /// Used by UI-thread handlers that then block in Thread.Sleep and device calls. Invalidate,
        /// Update and Refresh force the new text to paint before the blocking starts. DoEvents also
        /// processes queued input, so other event handlers can run inside this call.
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
        /// Shows the same connection-error text as Msb_ErrConnection but does not clear DgvMaster
        /// afterwards.
        /// </summary>
        public void Msb_ErrConnection_InsideThread(int errNum)
        {
            System.Windows.Forms.MessageBox.Show("Error in connection with the device" + Environment.NewLine + "Error code :" + errNum.ToString() + Environment.NewLine + " اتصال دستگاه به کامپیوتر توسط کابل را بررسی نمایید" + Environment.NewLine
                + "دستگاه را یکبار بزنید ومجددا تلاش نمایید on,off دکمه" + Environment.NewLine
             + "در صورت تکرار خطا کابل را جدا نموده و دوباره متصل کنید" + Environment.NewLine
            + "در صورت بروز مجدد خطا دستگاه را خاموش و روشن کرده و برنامه را مجددا اجرا نمایید"
            , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);


        }

        public void Msb_ErrConnection(int errNum)
        {

            // The message holds the error code plus fixed recovery steps in Persian.
            // MessageBox.Show is modal, so the rows are cleared only after the user closes the
            // box.
            System.Windows.Forms.MessageBox.Show("Error in connection with the device" + Environment.NewLine + "Error code :" + errNum.ToString() + Environment.NewLine + " اتصال دستگاه به کامپیوتر توسط کابل را بررسی نمایید" + Environment.NewLine
                + "دستگاه را یکبار بزنید ومجددا تلاش نمایید on,off دکمه" + Environment.NewLine
                 + "در صورت تکرار خطا کابل را جدا نموده و دوباره متصل کنید" + Environment.NewLine
                + "در صورت بروز مجدد خطا دستگاه را خاموش و روشن کرده و برنامه را مجددا اجرا نمایید"
                , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

            DgvMaster.Rows.Clear();
            DgvMaster.Refresh();

        }

        private void WR10_Reports_Load(object sender, EventArgs e)
        {
            // This turns off the WinForms cross-thread check. The workers read and write controls
            // (txtRepFrom, txterr, ConnectionTimer) directly from the background thread.
            CheckForIllegalCrossThreadCalls = false;
            // Stores the grid's actual height after layout, replacing the field's initial value.
            masterGrid_DefaultHeight = DgvMaster.Height;
            ConnectionTimer.Enabled = true;
            // Polls once right away, so the labels show the state without waiting for the first
            // one-second tick.
            RefreshConnectionState();
        }


        /// <summary>
        /// Can be called from any thread. Off the UI thread, Invoke runs this same method again on
        /// the UI thread, where the label is set. Any exception from the update or from Invoke is
        /// discarded, so a poll tick never throws out of the timer handler.
        /// </summary>
        private void SetLabel(Label label, string text, Color color)
        {
            try
            {
                if (label.InvokeRequired)
                {
                    SetLabelCallback d = new SetLabelCallback(SetLabel);
                    this.Invoke(d, new object[] { label, text, color });
                }
                else
                {
                    label.Text = text;
                    label.ForeColor = color;
                }
            }
            catch { }

        }

        /// <summary>
        /// Same thread-marshalling pattern as SetLabel, applied to a PictureBox's visibility.
        /// Exceptions are also discarded here.
        /// </summary>
        private void SetImgVis(PictureBox pb, bool visible)
        {
            try
            {
                if (pb.InvokeRequired)
                {
                    SetImgVisibleCallback d = new SetImgVisibleCallback(SetImgVis);
                    this.Invoke(d, new object[] { pb, visible });
                }
                else
                {
                    pb.Visible = visible;
                }
            }
            catch { }
        }
        private void Timer4_Tick(object sender, EventArgs e)
        {

        }


        private void Zenremex_Click(object sender, EventArgs e)
        {
            // Polling is paused around select_Device and the count read so the timer thread does
            // not reselect the device or send commands during them.
            ConnectionTimer.Enabled = false;
            Thread.Sleep(100);
            string Curr_Device = "";
            WR10Commands cmd = new WR10Commands();
            cmd.select_Device(USB_HID_Name, ref device, ref Curr_Device, ref P_id, ref V_id);
            Thread.Sleep(100);
            int err = 0;
            int val = 0;
            // Clears the box and forces a repaint first, so an old count is not left on screen
            // during the blocking read.
            SetStatus(txtReportCount, "");
            Thread.Sleep(50);
            cmd.Read_Report_count(device, out val, out err);
            Thread.Sleep(100);
            // Polling resumes before any error dialog, so the connection label keeps updating
            // while a message box is open.
            ConnectionTimer.Enabled = true;
            // The count is written before the error check, so after a failure the box shows
            // whatever val holds.
            SetStatus(txtReportCount, val.ToString());
            if (err != WR10Commands.Error_Response.ErrNone)
            {
                // The stream-write branch and the fallback branch show the same message; only
                // ERROR_DeviceSelected gets its own text.
                if (err == WR10Commands.Error_Response.Err_Stream_Write)
                    Msb_ErrConnection(err);
                else if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    System.Windows.Forms.MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                else
                    Msb_ErrConnection(err);
            }
             
        }

        private void btnDeleteReport_Click(object sender, EventArgs e)
        {
            ConnectionTimer.Enabled = false;

            string Curr_Device = "";
            // Uses WriteTimeOut and ReadTimeOut of 50000 instead of the values a plain
            // WR10Commands has, as btnRead_Click also does.
            WR10Commands cmd = new WR10Commands() { WriteTimeOut = 50000, ReadTimeOut = 50000 };
            cmd.select_Device(USB_HID_Name, ref device, ref Curr_Device, ref P_id, ref V_id);

            int err = 0;
            int reportCount = 0;

            Thread.Sleep(50);
            // The report count is read first so the typed range can be checked against it before
            // anything is deleted.
            cmd.Read_Report_count(device, out reportCount, out err);
            if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {

                Msb_ErrConnection(err);
                ConnectionTimer.Enabled = true;
                return;
            }
            else if (err != WR10Commands.Error_Response.ErrNone)
            {
                
                System.Windows.Forms.MessageBox.Show("Error reading the number of device logs" + Environment.NewLine + "Error code :" + err.ToString() + Environment.NewLine + " Check the connection of the device to the computer by cable" + Environment.NewLine
                    + "Press the power button once and try again" + Environment.NewLine
                 + "If the error repeats, disconnect the cable and connect it again" + Environment.NewLine
                + "If the error occurs again, turn the device off and on and run the program again"
                , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                return;
            }
            Thread.Sleep(100);

            // With zero reports, no range can pass the checks below, so the handler stops here.
            if (reportCount == 0)
            {
                System.Windows.Forms.MessageBox.Show("No record found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                return;
            }


            // The accepted range is from ≤ to ≤ report count. Text that is not a whole number gets
            // the same message as an empty box, so Convert.ToInt32 below only sees numbers.
            if (string.IsNullOrEmpty(txtRepFromDel.Text.Trim()) || string.IsNullOrEmpty(txtRepToDel.Text.Trim()) || !int.TryParse(txtRepFromDel.Text, out _) || !int.TryParse(txtRepToDel.Text, out _))
            {
                System.Windows.Forms.MessageBox.Show("Please check your entries"
                   + Environment.NewLine, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                return;
            }
            else if (reportCount < Convert.ToInt32(txtRepToDel.Text))
            {

                System.Windows.Forms.MessageBox.Show("Please check your entries" + Environment.NewLine + "Total number of reports:" + reportCount.ToString()
             , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                return;
            }

            else if (Convert.ToInt32(txtRepFromDel.Text) > Convert.ToInt32(txtRepToDel.Text))
            {
                System.Windows.Forms.MessageBox.Show("Please check your entries"
          , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                return;
            }

            // The timer stays off while this dialog is open. Both the No answer and the close
            // button re-enable it.
            DialogResult dlg = System.Windows.Forms.MessageBox.Show("Do you want the reports to be deleted?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dlg != DialogResult.Yes)
            {              
                ConnectionTimer.Enabled = true;
                return;
            }

            // All groups are disabled and the wait image is shown while the worker runs. This
            // method re-enables neither them nor the timer on this path.
            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
            groupBox21.Enabled = false;

            pBWait.Visible = true;

            BackgroundWorker worker = new BackgroundWorker();
            // The lambdas ignore the worker's own event arguments and pass the click's sender and
            // e to the delete methods.
            worker.DoWork += (obj, ea) => WorkerDoWork_DeleteFromTo(sender, e);

            worker.RunWorkerCompleted += (obj, ea) => Worker_DeleteFromToCompleted(sender, e);
            worker.RunWorkerAsync();

            
        }

        private void btnDeleteAllReports_Click(object sender, EventArgs e)
        {
          
            // Confirmation comes before the timer is paused, so cancelling leaves polling
            // untouched. There is no report-count check, so this also runs when the device holds
            // no reports.
            DialogResult dlg = System.Windows.Forms.MessageBox.Show("Do you want to delete all reports?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dlg != DialogResult.Yes)
                return;
            ConnectionTimer.Enabled = false;

            string Curr_Device = "";
            WR10Commands cmd = new WR10Commands();
            cmd.select_Device(USB_HID_Name, ref device, ref Curr_Device, ref P_id, ref V_id);
            int err = 0;
            string res;
            Thread.Sleep(50);
            cmd.Delete_All_Report(device,out res, out err);
            Thread.Sleep(100);
            if (err != WR10Commands.Error_Response.ErrNone)
            {
                if (err == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    // On every error branch the timer is turned back on before the modal message
                    // is shown.
                    ConnectionTimer.Enabled = true;
                    Msb_ErrConnection(err);
                }
                else if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    ConnectionTimer.Enabled = true;
                    System.Windows.Forms.MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    ConnectionTimer.Enabled = true;
                    Msb_ErrConnection(err);
                }
            }
            else
            {
                // Only the master grid is unbound on success; the two detail grids keep their
                // contents.
                DgvMaster.DataSource = null;
                DgvMaster.Refresh();
                ConnectionTimer.Enabled = true;
            }
           
        }


        private void btnRead_Click(object sender, EventArgs e)
        {

            ConnectionTimer.Enabled = false;
            // The button is disabled to block a second read. Every refusal path below enables it
            // again before returning.
            btnRead.Enabled = false;


            string Curr_Device = "";
            // The worker builds its own WR10Commands without these timeout values. This instance
            // only serves select_Device and the count read.
            WR10Commands cmd = new WR10Commands() { WriteTimeOut = 50000, ReadTimeOut = 50000 };
            cmd.select_Device(USB_HID_Name, ref device, ref Curr_Device, ref P_id, ref V_id);

            int err = 0;
            int reportCount = 0;
            // Cleared before reading, so export does nothing until the worker fills rep_wr10
            // again, and keeps doing nothing if the read fails.
            rep_wr10 = null;

            Thread.Sleep(50);
            cmd.Read_Report_count(device, out reportCount, out err);
            if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(err);
                ConnectionTimer.Enabled = true;
                btnRead.Enabled = true;
                return;
            }

            else if (err != WR10Commands.Error_Response.ErrNone)
            {
                System.Windows.Forms.MessageBox.Show("Error reading the number of device logs" + Environment.NewLine + "Error code :" + err.ToString() + Environment.NewLine + " Check the connection of the device to the computer by cable" + Environment.NewLine
                     + "Press the power button once and try again" + Environment.NewLine
                    + "If the error repeats, disconnect the cable and connect it again" + Environment.NewLine
                    + "If the error occurs again, turn the device off and on and run the program again"
                   , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                btnRead.Enabled = true;
                return;
            }
            Thread.Sleep(100);
            if (reportCount == 0)
            {
                System.Windows.Forms.MessageBox.Show("No record found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                ConnectionTimer.Enabled = true;
                btnRead.Enabled = true;
                return;
            }

            // Text that is not a whole number gets the same message as an empty box.
            if (string.IsNullOrEmpty(txtRepTo.Text.Trim()) || string.IsNullOrEmpty(txtRepFrom.Text.Trim()) || !int.TryParse(txtRepTo.Text, out _) || !int.TryParse(txtRepFrom.Text, out _))
            {
                System.Windows.Forms.MessageBox.Show("Please check your entries"
                   + Environment.NewLine, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                ConnectionTimer.Enabled = true;
                btnRead.Enabled = true;
                return;

            }
            else if (reportCount < Convert.ToInt32(txtRepTo.Text))
            {
                System.Windows.Forms.MessageBox.Show("Please check your entries" + Environment.NewLine + "Total number of reports:" + reportCount.ToString()
             , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                ConnectionTimer.Enabled = true;
                btnRead.Enabled = true;
                return;
            }

            else if (Convert.ToInt32(txtRepFrom.Text) > Convert.ToInt32(txtRepTo.Text))
            {
                System.Windows.Forms.MessageBox.Show("Please check your entries"
          , "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                btnRead.Enabled = true;
                return;
            }

            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
            groupBox21.Enabled = false;

            pBWait.Visible = true;

            backgroundWorker1 = new BackgroundWorker();

            // The worker assigns only its own parameter, so the finished table reaches the
            // completion handler through gldt. The mdt passed to the completion handler stays this
            // empty table.
            System.Data.DataTable mdt = new System.Data.DataTable();


            backgroundWorker1.DoWork += (obj, ea) => WorkerDoWork_showRpt(sender, e, mdt);

            backgroundWorker1.RunWorkerCompleted += (obj, ea) => Worker_showRptCompleted(sender, e, mdt);
            backgroundWorker1.RunWorkerAsync();

        }


        /// <summary>
        /// Runs on the worker thread and reads txtRepFrom and txtRepTo directly. It reads the range
        /// in chunks of at most 15 reports, joins the chunks into rep_wr10, and builds gldt. Errors
        /// are passed back through gl_ErrN rather than an exception.
        /// </summary>
        private void WorkerDoWork_showRpt(object sender, EventArgs e, DataTable mdt)
        {
            gldt = new DataTable();
            int err = 0;
            gl_ErrN = 0;
            WR10Commands cmd = new WR10Commands();
            ConnectionTimer.Enabled = false;
            int from = Convert.ToInt32(txtRepFrom.Text);
            int to = Convert.ToInt32(txtRepTo.Text);
            List<WR10Commands.report_type_WR[]> mm = new List<WR10Commands.report_type_WR[]>();

            // Example: from 1 to 40 gives totalCount 40, a remainder of 10 and 2 full chunks, so 3
            // chunks are read: 1–15, 16–30 and 31–40.
            int totalCount = to - from + 1;
            int chunkSize = 15;
            //سایز هر بسته شماره رکورد

            int chunkLenthPart = totalCount % chunkSize;
            int chunkLenthFull = totalCount / chunkSize;
            int chunkLength = (chunkLenthPart != 0) ? chunkLenthFull + 1 : chunkLenthFull;//تعداد بسته های خوانده شده

            for (int j = 0; j < chunkLength; j++)
            {
                int from_Part = from + j * chunkSize;
                // The last chunk always ends at to, which takes in the remainder. Every other
                // chunk ends 14 after its start.
                int to_Part = (chunkLength == (j + 1)) ? to : from_Part + chunkSize - 1;
                WR10Commands.report_type_WR[] repTemp;
                cmd.Read_Report_number_wr(device, out err, from_Part, to_Part, out repTemp);
                gl_ErrN = err;
                // txterr is written from the worker thread. Each chunk's code overwrites the
                // previous one, so the box shows the last chunk's result.
                txterr.Text = err.ToString();
                if (err != WR10Commands.Error_Response.ErrNone)
                {
                    // Any failed chunk ends the read. The chunks already read are dropped,
                    // rep_wr10 stays null and gldt stays empty, and gl_ErrN carries the code to
                    // the completion handler.
                    return;
                }
                else if (err == WR10Commands.Error_Response.ErrNone || err == WR10Commands.Error_Response.ErrXORRespond_Format)
                {
                    mm.Add(repTemp);
                }

                Thread.Sleep(100);
            }
            // The chunks are joined in the order they were read into one array, so rep_wr10[i]
            // holds report from + i. Example: with from 5, rep_wr10[2] is report 7.
            int total = 0;
            foreach (WR10Commands.report_type_WR[] WRs in mm)
            {
                total += WRs.Length;
            }

            rep_wr10 = new WR10Commands.report_type_WR[total];
            int offset = 0;
            foreach (WR10Commands.report_type_WR[] WRs in mm)
            {
                Array.Copy(WRs, 0, rep_wr10, offset, WRs.Length);
                offset += WRs.Length;
            }

            if (err == WR10Commands.Error_Response.ErrNone || err == WR10Commands.Error_Response.ErrXORRespond_Format)
            {
                if (rep_wr10 != null)
                {

                    g_from_index = Convert.ToInt32(txtRepFrom.Text);
                    g_to_index = Convert.ToInt32(txtRepTo.Text);
                    // A start below 1 is stored as 1. This value is the base used both for the
                    // master table and for the export mapping.
                    if (g_from_index < 1)
                    {
                        g_from_index = 1;
                    }

                    // GetmasterDataTable_wr10 receives the starting report number along with the
                    // reports.
                    mdt = cmd.GetmasterDataTable_wr10(rep_wr10, g_from_index);
                    gldt = mdt;
                }
            }
            else
            {
                if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    System.Windows.Forms.MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                }
                else
                {
                    Msb_ErrConnection(err);
                    ConnectionTimer.Enabled = true;
                    btnRead.Enabled = true;
                    return;

                }
            }
        }
        private void Worker_showRptCompleted(object sender, EventArgs e, DataTable mdt)
        { 
            // An ErrXORRespond_Format result restarts the whole read through btnRead_Click, up to
            // 3 times. global_try is raised after btnRead_Click returns, which happens as soon as
            // the new worker starts. global_errCount only grows and feeds the on-screen error
            // counter. The groups are enabled and the wait image hidden first, because an early
            // return of btnRead_Click does not do it; a read that starts disables them again.
            if (gl_ErrN == WR10Commands.Error_Response.ErrXORRespond_Format && global_try < 3)
            {
                global_errCount++;

                txtErrCount.Text = global_errCount.ToString();
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
                groupBox21.Enabled = true;
                pBWait.Visible = false;
                btnRead_Click(sender, e);
                global_try++;
                return;
            }
            else
            {
                // Example: reads that return ErrXORRespond_Format with global_try at 0, 1 and 2
                // each restart. The fourth such result finds global_try at 3, so it comes here and
                // is reported as an error below.
                global_try = 0;
            }


            // Any remaining error, including ErrXORRespond_Format once retries run out, shows a
            // message and unbinds all three grids.
            if (gl_ErrN != WR10Commands.Error_Response.ErrNone)
            {
                System.Windows.Forms.MessageBox.Show("Error in connection with the device" + Environment.NewLine + "Error code :" + gl_ErrN.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                Dgvdetail.DataSource = null; Dgvdetail.Refresh();
                Dgvdetail_Lv.DataSource = null; Dgvdetail_Lv.Refresh();
                DgvMaster.DataSource = null;
                DgvMaster.Refresh();
            }

            // After a failed read gldt is the empty table created at the start of the worker, so
            // this binds nothing.
            if (gldt != null)
            {
                if (gldt.Rows.Count > 0)
                {
                    DgvMaster.DataSource = gldt;
                    if (DgvMaster != null)
                    {
                        DgvMaster.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                        // Columns are sized to their content, and the last column takes up the
                        // remaining width.
                        DgvMaster.Columns[DgvMaster.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                }
            }

            // This is the one place where a completed read restores the button, the timer, the
            // groups and the wait image together.
            btnRead.Enabled = true;
            ConnectionTimer.Enabled = true;
            groupBox1.Enabled = true;
            groupBox2.Enabled = true;
            groupBox3.Enabled = true;
            groupBox21.Enabled = true;
            pBWait.Visible = false;

            if (flagDisconnect)
            {
                flagDisconnect = false;
                Dgvdetail.DataSource = null;
                Dgvdetail.Refresh();
                Dgvdetail_Lv.DataSource = null;
                Dgvdetail_Lv.Refresh();
                DgvMaster.DataSource = null;
                DgvMaster.Refresh();
            }
        }


        private void btnExportSelected_Click(object sender, EventArgs e)
        {
            // Nothing to export until a range read has succeeded.
            if (rep_wr10 == null)
                return;


            if (rep_wr10.Length < 1)
                return;

            WR10Commands cmd = new WR10Commands();

            // Export works on the selected rows of DgvMaster only.
            if (DgvMaster.SelectedRows.Count < 1)
            {
                System.Windows.Forms.MessageBox.Show("No row selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                return;
            }

            int j = 0;


            //روشی است که حتما باید بر روی دیتایی که لیست کردیم انجام شوند
            List<DataGridViewRow> sortedRows =   DgvMaster.SelectedRows.Cast<DataGridViewRow>()
                    .Where(row => !row.IsNewRow)  // فیلتر کردن سطر جدید
                    .OrderBy(row => row.Index)
                    .ToList();

            // One slot for each selected row, filled in ascending row-index order, so reports are
            // written in on-screen order from top to bottom.
            WR10Commands.report_type_WR[] temp_wr10 = new WR10Commands.report_type_WR[sortedRows.Count];
            int firstIndex = sortedRows[0].Index;
          


            foreach (DataGridViewRow row in sortedRows)
            {
                // The report number in the "No" column, less the first number read, is the index
                // into rep_wr10, so a grid sorted by a column header still gives the selected reports.
                int index = Convert.ToInt32(row.Cells["No"].Value) - g_from_index;

                temp_wr10[j] = rep_wr10[index];
                j++;
            }

            List<System.Data.DataTable[]> Ldts = new List<DataTable[]>();

            List<WR10Commands.report_type_WR> distinctProductList = null;
            // The tables are built before the folder dialog opens, so cancelling the dialog throws
            // away the work already done.
            Ldts = cmd.GetReportDataTables2(temp_wr10, out distinctProductList);
            if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                return;
            pBWait.Visible = true;
            BackgroundWorker worker = new BackgroundWorker();

            // Trims any trailing separators and adds exactly one, so a chosen path with or without
            // a trailing separator gives the same result.
            string folderPath = folderBrowserDialog1.SelectedPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

            // The subfolder name ends in the local time down to the second, so each export goes to
            // its own folder.
            string folder = folderPath + "WR_Report_" + DateTime.Now.ToString("yyyyMMddHHmmss");

            // CreateDirectory does not fail if the folder already exists.
            Directory.CreateDirectory(folder); // ایجاد پوشه در صورت عدم وجود


            // The worker gets the folder, the tables and the distinct report list built above. The
            // wait image shown here is not hidden by this method.
            worker.DoWork += (obj, ea) => WorkerDoWork2(folder, Ldts, distinctProductList,0);

            worker.RunWorkerCompleted += (obj, ea) => WorkerCompleted(folder);
            worker.RunWorkerAsync();
        }

    }
}
