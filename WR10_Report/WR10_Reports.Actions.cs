/*
 * Drives the report form's actions: it reads, deletes and displays reports from a USB HID device
 * through WR10Commands, exports DataTables to Excel through COM interop, and posts the loaded
 * reports as JSON to a web service. Slow work runs on a BackgroundWorker, and the pattern is the
 * same each time: the click handler disables groupBox1, groupBox2, groupBox3 and groupBox21 and
 * shows pBWait, DoWork runs the device or network call, and the completion handler turns them
 * back. Device commands switch ConnectionTimer off first and back on afterwards. Form fields carry
 * state between handlers: rep and rep_wr10 hold the loaded reports, g_from_index maps grid rows to
 * them, and flagDisconnect passes a failed connection from a worker to its completion handler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using USB_WR10;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HidSharp;
using System.Web.Script.Serialization;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http;
using Excel = Microsoft.Office.Interop.Excel;

namespace WR10_Report
{
    public partial class WR10_Reports : Form
    {
        /// <summary>
        /// Starts a new Excel instance with one workbook and writes the title and every table onto
        /// its first sheet. With a path, the workbook is saved and Excel is closed. Without one,
        /// Excel is left open and visible. Errors are shown in a message box and are not rethrown,
        /// so callers cannot tell whether the export succeeded.
        /// </summary>
        public void ExportToExcel( DataTable[] mdt, string excelFilePath = null, int Repindex = 0)
        {
            Excel.Application xlApp = null;
            try
            {
                // A null or empty array is thrown before Excel is started, so the outer catch
                // finds xlApp still null and only shows the message.
                if (mdt == null || mdt.Length == 0) throw new Exception("ExportToExcel: Null or empty input table!\n");
                xlApp = new Excel.Application();
                xlApp.Workbooks.Add();

                // A new workbook has one active sheet, so every table lands on that sheet.
                Excel._Worksheet xlWorkSheet = xlApp.ActiveSheet;

                WriteTitle(xlWorkSheet);

                // The tables follow one another from row 3, one empty row apart.
                int row = 3;
                foreach (DataTable dt in mdt)
                {
                    // WriteTable returns the row it finished on, so adding 2 leaves a single blank
                    // row before the next table starts.
                    row = WriteTable(xlWorkSheet, dt, row) + 2;
                }

                // Without a path, Quit is never called and the visible Excel window is left for
                // the user to save or close.
                if (!string.IsNullOrEmpty(excelFilePath))
                {
                    try
                    {
                        xlWorkSheet.SaveAs(excelFilePath);
                        xlApp.Quit();
                    }
                    catch (Exception ex)
                    {
                        // Excel is quit before the message box appears, so a failed save leaves no
                        // hidden Excel process.
                        xlApp.Quit();
                        MessageBox.Show("ExportToExcel: Excel file could not be saved! Check filepath.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    xlApp.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // xlApp is still null when the failure came before the Excel application was
                // created, and then there is nothing to quit.
                if (xlApp != null) xlApp.Quit();
                MessageBox.Show("ExportToExcel: \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
        
        /// <summary>
        /// Copies the whole master grid, with its column headers, to the clipboard as tab-separated
        /// text. Row headers stay hidden and every cell stays selected after the copy.
        /// </summary>
        private void copyAlltoClipboard()
        {
            
            DgvMaster.RowHeadersVisible = false;
            DgvMaster.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            DgvMaster.SelectAll();
            DataObject dataObj = DgvMaster.GetClipboardContent();
            // GetClipboardContent gives null when nothing is selected, for example on an empty
            // grid, and then the clipboard is left as it was.
            if (dataObj != null)
            {
                Clipboard.SetDataObject(dataObj);
            }
            
        }
        
        /// <summary>
        /// Fills the two detail grids from the rep_wr10 entry behind the current master row.
        /// rep_wr10 is null while btnReadAll_Click reloads, and selection changes are ignored until
        /// it is filled again.
        /// </summary>
        private void DgvMaster_SelectionChanged(object sender, EventArgs e)
        {
            if (rep_wr10 == null)
                return;

            if (DgvMaster.CurrentRow == null)
                return;

            // The report number in the "No" column, less the first number read, is the index into
            // rep_wr10, whatever order the grid is sorted in. The grid can hold rows with no
            // matching entry in rep_wr10, so out-of-range rows are ignored instead of indexing
            // past the array.
            int index = Convert.ToInt32(DgvMaster.CurrentRow.Cells["No"].Value) - g_from_index;
            if (index > rep_wr10.Length - 1 || index<0)
                return;

            WR10Commands wr = new WR10Commands();
            // GetdetailDataTable must return at least two tables. The first goes to Dgvdetail and
            // the second to Dgvdetail_Lv.
            DataTable[] mdt = wr.GetdetailDataTable(rep_wr10[index]);

            Dgvdetail.DataSource = mdt[0];
            Dgvdetail_Lv.DataSource = mdt[1];

            if (Dgvdetail != null)
            {
                // Columns size to their content, and the last column takes the remaining width so
                // the grid has no empty strip on the right.
                Dgvdetail.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                Dgvdetail.Columns[Dgvdetail.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            }
            if (Dgvdetail_Lv != null)
            {
                Dgvdetail_Lv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                Dgvdetail_Lv.Columns[Dgvdetail_Lv.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            }
        }
        /// <summary>
        /// Selects the whole row that was double-clicked. Header clicks give a RowIndex of -1, and
        /// rows beyond the length of rep are also rejected.
        /// </summary>
        private void DgvMaster_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (rep == null)
                return;

            if (e.RowIndex > rep.Length - 1 || e.RowIndex < 0)
                return;

            DgvMaster.Rows[e.RowIndex].Selected = true;
        }
        private void DgvMaster_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        private void WR10_Reports_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops ConnectionTimer so its tick cannot reach the device after the form has closed.
            ConnectionTimer.Enabled = false;
        }
        /// <summary>
        /// Asks for confirmation, then deletes the selected reports on a worker thread. The
        /// completion handler reloads the whole list from the device.
        /// </summary>
        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            if (DgvMaster.SelectedRows.Count < 1)
            {
                MessageBox.Show("No row selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            DialogResult dr = MessageBox.Show("Do you want selected reports to be deleted?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (dr != DialogResult.Yes)
                return;


            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
            groupBox21.Enabled = false;

            pBWait.Visible = true;


            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += (obj, e2) =>
            {
                // The lambdas ignore the worker's own arguments and pass on the button's sender
                // and e.
                WorkerDoWork_DeleteSelection(sender, e);
            };
            worker.RunWorkerCompleted += (obj, e2) =>
            {
                Worker_DeleteFromToCompleted(sender, e);
            };

            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Test path: sets rep to a single report parsed from a zero-filled 244-byte buffer, then
        /// exports test tables on the UI thread, so the form stays frozen until Excel has finished.
        /// </summary>
        private void btnTestExport_Click(object sender, EventArgs e)
        {
            WR10Commands wr = new WR10Commands();


            rep = new WR10Commands.report_type[1];
            for (int i = 0; i < 1; i++)
            {
                byte[] d = new byte[244];

                rep[i] = wr.getreport_type(d, i);
            }

            DataTable[] Mdts = wr.GetReportDataTables_test();

            // The default name carries the current time as 14 digits, so a second export in the
            // same second gets the same name.
            saveFileDialog1.FileName = "WR10_Report_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";
            saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;


            // The wait image has to be painted before ExportToExcel blocks the UI thread. DoEvents
            // handles pending paint messages so the image is actually drawn.
            pBWait.Visible = true;
            pBWait.Invalidate();
            pBWait.Update();
            pBWait.Refresh();
            System.Windows.Forms.Application.DoEvents();

            ExportToExcel(Mdts, saveFileDialog1.FileName);

            pBWait.Visible = false;
        }
        /// <summary>
        /// Same test export as btnTestExport_Click, but on a BackgroundWorker. When it finishes,
        /// WorkerCompleted opens the folder that holds the saved file.
        /// </summary>
        private void btnTestExportBackground_Click(object sender, EventArgs e)
        {
            WR10Commands wr = new WR10Commands();


            rep = new WR10Commands.report_type[1];
            for (int i = 0; i < 1; i++)
            {
                byte[] d = new byte[244];

                rep[i] = wr.getreport_type(d, i);
            }

            DataTable[] Mdts = wr.GetReportDataTables_test();

            saveFileDialog1.FileName = "WR10_Report_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";
            saveFileDialog1.Filter = "Excel files (*.xlsx)|*.xlsx";

            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            pBWait.Visible = true;

            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += (obj, e2) =>
            {
                WorkerDoWork(Mdts, saveFileDialog1.FileName);
            };
            worker.RunWorkerCompleted += (obj, e2) =>
            {
                WorkerCompleted(Path.GetDirectoryName(saveFileDialog1.FileName));
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs ExportToExcel on the worker thread with the arguments captured by the DoWork
        /// lambda.
        /// </summary>
        private void WorkerDoWork(DataTable[] Mdts, string filepath, int repindex = 0)
        {
            ExportToExcel(Mdts, filepath, repindex);
        }
        /// <summary>
        /// Writes one workbook into folder for each entry of Ldts, paired by position with
        /// distinctProductList, so that list must have at least as many entries as Ldts. The file
        /// name is the device model, then the name and location if present, then the report time.
        /// </summary>
        private void WorkerDoWork2(string folder, List<DataTable[]> Ldts, List<WR10Commands.report_type_WR> distinctProductList, int repindex = 0)
        {
            int i = 0;
            int nameindex = 1;
            List<string> l_str = new List<string>();
            foreach (var mdatatable in Ldts)
            {
                WR10Commands.report_type_WR rep = distinctProductList[i];

                string filename = Curr_DeviceModel;
                // A zero first character means the name is empty, and it is then left out together
                // with its underscore. The same holds for the location.
                if (rep.name[0] != 0x00)
                {
                    // new string keeps any trailing zero characters of the fixed array. Zero is
                    // among the invalid file-name characters, so the regex below removes them.
                    filename += "_" + new string(rep.name);
                }
                if (rep.location[0] != 0x00)
                {
                    filename += "_" + new string(rep.location);
                }

                // Each part below the year is padded to two digits, so a month of 3 and a minute
                // of 5 give "03" and "05". This keeps names the same length and sorts them by
                // time.
                filename += "_" + rep.year.ToString() + "-"
                   + rep.month.ToString().PadLeft(2, '0') + "-"
                   + rep.day.ToString().PadLeft(2, '0') + "-"
                   + rep.hour.ToString().PadLeft(2, '0') + "-"
                   + rep.minute.ToString().PadLeft(2, '0') + "-"
                   + rep.second.ToString().PadLeft(2, '0');


                string sInvalidFileNameChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                // Every invalid character is escaped into a single regex character class, and each
                // match is deleted rather than replaced.
                var sRemoveInvalidCharsReg = new Regex(string.Format("[{0}]", Regex.Escape(sInvalidFileNameChars)));
                filename = sRemoveInvalidCharsReg.Replace(filename, "");

                // The cleaned name is compared with the cleaned names already used. One counter
                // serves every collision, so suffixes keep rising across the batch: a second and a
                // third clash give "_1" and "_2", even for different names.
                if (l_str.Any(str => str.Equals(filename)))
                {
                    filename += "_" + nameindex.ToString();
                    nameindex++;
                }

                l_str.Add(filename);

                // The full path is built by joining folder, a backslash, the name and ".xlsx".
                var filepath = folder + "\\" + filename + ".xlsx";

                ExportToExcel2(mdatatable, rep, filepath, repindex);

                i++;
            }
        }

        /// <summary>
        /// Completion handler for the background export: it turns the form back on, hides the wait
        /// image and opens filePath in Explorer, which is given a folder here.
        /// </summary>
        private void WorkerCompleted(string filePath)
        {
            groupBox1.Enabled = true;
            groupBox2.Enabled = true;
            groupBox3.Enabled = true;
            groupBox21.Enabled = true;

            pBWait.Visible = false;

            string argument = "/open, \"" + filePath + "\"";
            System.Diagnostics.Process.Start("explorer.exe", argument);
        }

        
        /// <summary>
        /// Deletes the reports numbered from txtRepFromDel to txtRepToDel on the device. Text that
        /// is not a number makes Convert.ToInt32 throw before any command is sent.
        /// </summary>
        private void WorkerDoWork_DeleteFromTo(object sender, EventArgs e)
        {
            // ConnectionTimer is stopped while the device is in use and switched back on along both exit
            // paths.
            ConnectionTimer.Enabled = false;
            string Curr_Device = "";
            WR10Commands wr10 = new WR10Commands();
            wr10.select_Device(USB_HID_Name, ref device, ref Curr_Device, ref P_id, ref V_id);

            int err = 0;
            string msgerr = "";

            Thread.Sleep(50);
            int from = Convert.ToInt32(txtRepFromDel.Text);
            int to = Convert.ToInt32(txtRepToDel.Text);

            // Report numbers start at 1, so a smaller start is raised to 1. The end value is
            // passed on unchanged.
            if (from < 1)
                from = 1;

            wr10.Delete_Report_number(device, ref msgerr, ref err, from, to);

            Thread.Sleep(50);
            // On a device error, flagDisconnect tells Worker_DeleteFromToCompleted to clear the
            // master grid after its reload.
            if (err != WR10Commands.Error_Response.ErrNone)
            {
                flagDisconnect = true;
                Msb_ErrConnection_InsideThread(err);

                ConnectionTimer.Enabled = true;

                return;
            }
            ConnectionTimer.Enabled = true;
        }

        /// <summary>
        /// Runs on the UI thread after a delete. It first rereads all reports through
        /// btnReadAll_Click, then turns the controls back on.
        /// </summary>
        private void Worker_DeleteFromToCompleted(object sender, EventArgs e)
        {
            btnReadAll_Click(sender, e);

            groupBox1.Enabled = true;
            groupBox2.Enabled = true;
            groupBox3.Enabled = true;
            groupBox21.Enabled = true;

            pBWait.Visible = false;

            
            // This check runs after the reload, so after a failed delete the grid ends up empty
            // whatever the reload showed. The flag is reset for the next operation.
            if(flagDisconnect)
            {
                flagDisconnect = false;
                DgvMaster.DataSource = null;
                DgvMaster.Refresh();
            }
        }

        /// <summary>
        /// Deletes the selected master rows one report at a time, sending each one its own delete
        /// command.
        /// </summary>
        private void WorkerDoWork_DeleteSelection(object sender, EventArgs e)
        {
            WR10Commands wr10 = new WR10Commands();
            ConnectionTimer.Enabled = false;
            string Curr_Device = "";
            wr10.select_Device(USB_HID_Name, ref device, ref Curr_Device, ref P_id, ref V_id);
            int err = 0;
            string msgerr = "";

            DataTable[] Mdts = new DataTable[DgvMaster.SelectedRows.Count];

            // The shrinking offset only lines up if rows are deleted in ascending report number
            // order, so the list is sorted here rather than taken in selection or grid order.
            var selectedRows = DgvMaster.SelectedRows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).OrderBy(row => Convert.ToInt32(row.Cells["No"].Value)).ToList();

            int j = 1;
            foreach (DataGridViewRow row in selectedRows)
            {
                // Each row's report number is in its "No" column, while j falls by one per
                // deleted row, so each later row maps one number lower. With reports 3 and 6
                // selected, the numbers sent are 3, then 5.
                int index = Convert.ToInt32(row.Cells["No"].Value) + j - 1;
                // Passing the same number as both start and end deletes exactly one report.
                wr10.Delete_Report_number(device, ref msgerr, ref err, index, index);
                j--;

                Thread.Sleep(50);
                // The loop stops at the first failure, so selected reports after it stay on the
                // device.
                if (err != WR10Commands.Error_Response.ErrNone)
                {
                    flagDisconnect = true;
                    Msb_ErrConnection_InsideThread(err);

                    ConnectionTimer.Enabled = true;

                    return;
                }
            }
        }

        /// <summary>
        /// Copies every report in rep into a WR10_Report, posts the list as JSON to the reporting
        /// service and shows the reply in a Persian message box. Nothing is sent when rep is null
        /// or empty, or when the connection check fails.
        /// </summary>
        private void WorkerDoWork_SendtoWeb(object sender, EventArgs e)
        {

            if (rep == null)
                return;

            if (rep.Length < 1)
                return;


            if (!CheckForInternetConnection())
            {
                MessageBox.Show("خطا در ارتباط با سرور" + Environment.NewLine + "ارتباط با اینترنت را بررسی نمایید!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                WR10Commands wr10 = new WR10Commands();
                System.Data.DataTable lst = new System.Data.DataTable();
                List<WR10_Report> l = new List<WR10_Report>();
                foreach (var data in rep)
                {
                    WR10_Report m = new WR10_Report();
                    m.devicemodel = Curr_DeviceModel;
                    m.device = data.device;
                    m.date = data.date;
                    m.time = data.time;
                    m.curr_meen = data.curr_meen;
                    m.volt_meen = data.volt_meen;
                    m.volt_set = data.volt_set;
                    m.sn = data.sn;
                    m.t1 = data.t1;
                    m.t2 = data.t2;
                    m.t3 = data.t3;
                    m.ir_im = data.ir_im;
                    m.ir_range = data.ir_range;
                    m.dar = data.dar;
                    m.pi = data.pi;
                    m.run_time = data.run_time;
                    m.processed = data.processed;
                    m.measure_status = data.measure_status;
                    // Every record is sent with customerid "-1".
                    m.customerid = "-1";
                    m.test_number = data.test_number;
                    l.Add(m);
                }
                JavaScriptSerializer serializer = new JavaScriptSerializer();

                // JavaScriptSerializer turns the list into a JSON array with one object per
                // report.
                string json = serializer.Serialize(l);
                string url = "http://ws.reports.example/RestService/RestServiceImpl.svc/insert_WR10_Report/new";
                var httpClient = new HttpClient();
                // PostAsync receives the same absolute URL as the base address, so that URL is the
                // one posted to.
                httpClient.BaseAddress = new Uri(url);
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                HttpContent contentPost = new StringContent(json, Encoding.UTF8, "application/json");
                
                // .Result blocks this worker thread until the POST completes. A non-success status
                // code gets the error message with the status code.
                var httpResponse = httpClient.PostAsync(url, contentPost).Result;
                string apiResponse = string.Empty;
                if (httpResponse.IsSuccessStatusCode)
                {
                    string str = httpResponse.Content.ReadAsStringAsync().Result;

                    dynamic response_j = JObject.Parse(str);
                    // The members are bound at runtime, so if ResultAct, New_Records,
                    // duplicated_Records or Error is missing, the exception goes to the catch
                    // below. ResultAct is a JValue, which converts to bool only explicitly.
                    if ((bool)response_j.ResultAct)
                    {
                        // Assigning the dynamic member to a string converts the JSON value. The
                        // counts of new and duplicated records are shown as they arrive.
                        string insertedrow = response_j.New_Records;
                        string duplicatedrow = response_j.duplicated_Records;
                        MessageBox.Show("ارسال اطلاعات با موفقیت انجام شد"+ Environment.NewLine+"تعداد رکورد جدید: " + insertedrow+ Environment.NewLine + "تعداد رکورد تکراری: "+ duplicatedrow,
                            "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        string err = response_j.Error;
                        MessageBox.Show("ارسال اطلاعات با خطا مواجه شد"+ Environment.NewLine + err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    MessageBox.Show("ارسال اطلاعات با خطا مواجه شد"+ Environment.NewLine + "Error code :" + (int)httpResponse.StatusCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception er)
            {
                // Parse failures, missing reply members and network faults all end here, and the
                // message shows only the exception text.
                MessageBox.Show("خطا در ارسال اطلاعات"+Environment.NewLine+"Error code :" + er.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

        }
        /// <summary>
        /// Completion handler for the upload: it turns the form's controls back on and hides the
        /// wait image.
        /// </summary>
        private void Worker_GlobalCompleted(object sender, EventArgs e)
        {
            groupBox1.Enabled = true;
            groupBox2.Enabled = true;
            groupBox3.Enabled = true;
            groupBox21.Enabled = true;

            pBWait.Visible = false;
        }
        private void DgvMaster_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
        }
        /// <summary>
        /// Makes the master grid tall enough for its rows plus 40 pixels, capped at
        /// masterGrid_DefaultHeight. With 22-pixel rows and a cap of 300, eleven rows give 282, and
        /// the twelfth would reach 304, so the height stops at 300. With no rows the height is 40.
        /// </summary>
        private void DgvMaster_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            int defh = 40;
            foreach (DataGridViewRow rowview in DgvMaster.Rows)
            {
                if (defh+ rowview.Height > masterGrid_DefaultHeight)
                {
                    DgvMaster.Height = masterGrid_DefaultHeight;
                    return;
                }
                defh += rowview.Height;
            }
            DgvMaster.Height = defh;
        }

        /// <summary>
        /// Sample data: joins an array of 2 default reports and one of 3 into a single array of 5,
        /// makes that rep, and binds it to the master grid.
        /// </summary>
        private void btnSampleRows_Click(object sender, EventArgs e)
        {
            WR10Commands.report_type[] report_Info_1 = new WR10Commands.report_type[2];
            WR10Commands.report_type[] report_Info_2 = new WR10Commands.report_type[3];
            WR10Commands.report_type report_Info_3 = new WR10Commands.report_type();

            List<WR10Commands.report_type[]> LreportInfo = new List<WR10Commands.report_type[]>();
            LreportInfo.Add(report_Info_1);
            LreportInfo.Add(report_Info_2);

            int numrow = 0;
            foreach(var r in LreportInfo)
            {
                numrow += r.Length;
            }

            WR10Commands.report_type[] report_Info = new WR10Commands.report_type[numrow];
            rep2 = new List<WR10Commands.report_type>();

            int startindex = 0;
            foreach (var r in LreportInfo)
            {
                // Each array is copied in after the previous one, the first at offset 0 and the
                // second at offset 2.
                Array.Copy(r, 0, report_Info, startindex, r.Length);
                startindex += r.Length;
            }
            rep = report_Info;

            WR10Commands wr = new WR10Commands();
            DataTable dt = wr.GetmasterDataTable(rep, 1);
            DgvMaster.DataSource = dt;
            if (DgvMaster != null)
            {
                DgvMaster.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                DgvMaster.Columns[DgvMaster.ColumnCount - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            }
        }
        /// <summary>
        /// Runs WorkerDoWork_SendtoWeb on a worker thread with the controls disabled.
        /// Worker_GlobalCompleted turns them back on afterwards.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
            groupBox21.Enabled = false;

            pBWait.Visible = true;

            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += (obj, e2) =>
            {
                WorkerDoWork_SendtoWeb(sender, e);
            };
            worker.RunWorkerCompleted += (obj, e2) =>
            {
                Worker_GlobalCompleted(sender, e);
            };

            worker.RunWorkerAsync();
        }

       

        /// <summary>
        /// Returns true if the fixed page can be opened and false on any exception. The call blocks
        /// until a response arrives or the request fails.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                using (WebClient client = new WebClient())
                using (client.OpenRead("http://www.vendor.example/fa/index"))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Test handler: sets four bytes of an 18-byte buffer and parses it into a MyData_st that
        /// stays local to this method.
        /// </summary>
        private void btnUnpackRecord_Click(object sender, EventArgs e)
        {
            byte[] b_arr = new byte[18];
            b_arr[0]=0x01;
            b_arr[4]=0x02;
            b_arr[8]=0x03;
            b_arr[10]=0x04;
            WR10Commands.MyData_st data1 = new WR10Commands.MyData_st();
            data1.FromBytes(b_arr);
        }
        
        /// <summary>
        /// Reloads the report list: it reads the report count from the device, sets the range boxes
        /// to 1 through that count, and then reads them through btnRead_Click.
        /// </summary>
        private void btnReadAll_Click(object sender, EventArgs e)
        {
            ConnectionTimer.Enabled = false;
            string msgConnection = "";
            WR10Commands wr = new WR10Commands();

                
            wr.select_Device(USB_HID_Name, ref device, ref msgConnection, ref P_id, ref V_id);

            int err = 0;
            // rep_wr10 is cleared before the device is queried, so selection changes during the
            // reload do not index old data.
            rep_wr10 = null;
            
            int logCount = 0;
            Thread.Sleep(50);
            wr.Read_Report_count(device, out logCount, out err);

            // A stream-write failure is reported as a connection error. Any other error gets the
            // longer message with steps for reconnecting the device.
            if (err == WR10Commands.Error_Response.Err_Stream_Write)
            {
                Msb_ErrConnection(err);
                ConnectionTimer.Enabled = true;
                return;
            }

            if (err != WR10Commands.Error_Response.ErrNone)
            {
                MessageBox.Show("Error reading the number of device logs"+ Environment.NewLine + "Error code :" + err.ToString() +Environment.NewLine + " Check the connection of the device to the computer by cable" + Environment.NewLine + "Press the power button once and try again" + Environment.NewLine + "If the error repeats, disconnect the cable and connect it again" + Environment.NewLine + "If the error occurs again, turn the device off and on and run the program again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ConnectionTimer.Enabled = true;
                return;
            }

            Thread.Sleep(100);

            // The range boxes are filled with 1 and the report count before btnRead_Click runs.
            SetStatus(txtRepTo, logCount.ToString());
            SetStatus(txtRepFrom, "1");

            // With no reports on the device, the grid is cleared and btnRead_Click is not called.
            if (logCount == 0)
            {
                MessageBox.Show("No record found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                DgvMaster.DataSource = null;
                DgvMaster.Refresh();

                ConnectionTimer.Enabled = true;
                return;
            }
            

            int from;
            int to;

            from = Convert.ToInt32(txtRepFrom.Text);
            to = Convert.ToInt32(txtRepTo.Text);

            // ConnectionTimer is still off at this point. On this path it is left to btnRead_Click
            // to turn it back on.
            btnRead_Click(sender, e);
        }

        /// <summary>
        /// Reads the firmware version and shows it in txtFirmwareVersion. The box is first emptied
        /// and is then filled with firmware_ver even when err reports a failure.
        /// </summary>
        private void btnReadFirmwareVersion_Click(object sender, EventArgs e)
        {
            ConnectionTimer.Enabled = false;
            Thread.Sleep(100);
            string msgConnection = "";
            WR10Commands wr10 = new WR10Commands();


            wr10.select_Device(USB_HID_Name, ref device, ref msgConnection, ref P_id, ref V_id);
            // ConnectionTimer is back on before the version is read, unlike the report commands, which keep
            // it off until they finish.
            ConnectionTimer.Enabled = true;

            Thread.Sleep(100);
            int err = 0;
            int firmware_ver = 0;

            SetStatus(txtFirmwareVersion, "");
            Thread.Sleep(50);
            wr10.Read_Firmware_Version(device, ref firmware_ver, ref err);
            Thread.Sleep(100);
            SetStatus(txtFirmwareVersion, firmware_ver.ToString());

            if (err != WR10Commands.Error_Response.ErrNone)
            {
                if (err == WR10Commands.Error_Response.Err_Stream_Write)
                {
                    Msb_ErrConnection(err);
                    return;
                }

                // Only a device-selection error gets its own message. Every other error,
                // stream-write included, goes to Msb_ErrConnection.
                if (err == WR10Commands.Error_Response.ERROR_DeviceSelected)
                {
                    MessageBox.Show("No device selected" + Environment.NewLine + "Error code :" + err.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
                Msb_ErrConnection(err);
                return;
            }
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, and then the base Form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
