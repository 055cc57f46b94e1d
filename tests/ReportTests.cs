/*
 * Tests the report commands and tables the WR10_Reports window relies on, first by direct calls
 * and then through its own handlers. Each test writes report JSON files into a fresh instrument
 * folder whose state.json sets a model and firmware version, and Read fetches them in chunks of at
 * most 15. The window tests run inside OnForm, which installs a SynchronizationContext so the
 * form's workers finish on the test thread, and Click pumps messages until the form reports idle.
 * The test data is chosen so that every field can be traced back to its report number n.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HidSharp;
using Newtonsoft.Json;
using USB_WR10;
using WR10_Report;
using Xunit;

namespace WR10.Tests
{
    // The report commands and tables of WR10_Report, called as WR10_Reports calls them, against
    // the stand-in instrument; every test gets a fresh instrument.
    [Collection("Message boxes")]
    public class ReportTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "wr10-reports-" + Guid.NewGuid().ToString("N"));
        readonly HidDevice device;
        readonly WR10Commands wr = new WR10Commands();
        int err;

        public ReportTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "reports"));
            // The model is read back in ModelAndFirmwareVersion and also becomes the first part of
            // exported file names.
            File.WriteAllText(Path.Combine(dir, "state.json"), "{ \"Model\": \"WR10-R\", \"Firmware\": 105 }");
            device = WR10Device.Launcher.Register(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Report n: transformer "T<n>", measured on day n; r_meas[k] = 1000 n + k.
        void PutReports(int count)
        {
            for (int n = 1; n <= count; n++)
            {
                // n % 28 + 1 keeps the day between 1 and 28; for example, report 6 has day 7.
                WR10Device.Report r = new WR10Device.Report { name = "T" + n, location = "Site " + n, sn = "SN" + n, manufacturer = "Maker", year = 2024, month = 3, day = n % 28 + 1, hour = 10, num_of_windings = 2 };
                r.r_meas = Enumerable.Range(0, 120).Select(k => 1000 * n + k).ToArray();
                File.WriteAllText(Path.Combine(dir, "reports", n.ToString("D4") + ".json"), JsonConvert.SerializeObject(r));
            }
        }

        int Count()
        {
            int count;
            wr.Read_Report_count(device, out count, out err);
            Assert.Equal(0, err);
            return count;
        }

        // As WorkerDoWork_showRpt reads: chunks of at most 15 reports.
        WR10Commands.report_type_WR[] Read(int from, int to)
        {
            List<WR10Commands.report_type_WR> all = new List<WR10Commands.report_type_WR>();
            // For 2..38 the chunks are 2..16, 17..31 and 32..38, which give 15 + 15 + 7 = 37
            // reports.
            for (int part = from; part <= to; part += 15)
            {
                WR10Commands.report_type_WR[] chunk;
                wr.Read_Report_number_wr(device, out err, part, Math.Min(part + 14, to), out chunk);
                Assert.Equal(0, err);
                all.AddRange(chunk);
            }
            return all.ToArray();
        }

        static string Text(char[] field)
        {
            // Character fields are padded with '\0', so trimming gives the plain text.
            return new string(field).TrimEnd('\0');
        }

        [Fact]
        public void ReportCount()
        {
            PutReports(3);
            Assert.Equal(3, Count());
        }

        [Fact]
        public void ModelAndFirmwareVersion()
        {
            string model;
            int version = 0;
            wr.Read_Device_Model2(device, out model, out err);
            Assert.Equal(new object[] { 0, "WR10-R" }, new object[] { err, model });
            wr.Read_Firmware_Version(device, ref version, ref err);
            Assert.Equal(new[] { 0, 105 }, new[] { err, version });
        }

        [Fact]
        public void RangeInChunksGivesEveryReport()
        {
            PutReports(40);
            WR10Commands.report_type_WR[] reports = Read(2, 38);
            Assert.Equal(37, reports.Length);
            for (int i = 0; i < reports.Length; i++)
            {
                int n = i + 2;
                WR10Commands.report_type_WR r = reports[i];
                Assert.Equal(new object[] { "T" + n, "Site " + n, "SN" + n, "Maker" }, new object[] { Text(r.name), Text(r.location), Text(r.sn), Text(r.manufacturer) });
                Assert.Equal(new[] { 2024, 3, n % 28 + 1, 10, 2 }, new int[] { r.year, r.month, r.day, r.hour, r.num_of_windings });
                // Checking the last measurement shows that each report's whole array arrived.
                Assert.Equal(1000 * n + 119, r.r_meas[119]);
            }
        }

        [Fact]
        public void MasterTableNumbersFromFirst()
        {
            PutReports(7);
            // The second argument is the number given to the first row, so three reports read from
            // 5 are numbered 5, 6 and 7.
            DataTable table = wr.GetmasterDataTable_wr10(Read(5, 7), 5);
            Assert.Equal(new[] { "5", "6", "7" }, table.Rows.Cast<DataRow>().Select(row => row["No"].ToString()));
            // Report 6 has day 6 % 28 + 1 = 7, which gives 2024/03/07.
            Assert.Equal(new object[] { "T6", "Site 6", "2024/03/07" }, new[] { table.Rows[1]["Name"], table.Rows[1]["Location"], table.Rows[1]["Date"] });
        }

        [Fact]
        public void DetailTablesOfTwoSides()
        {
            // Winding names sit in 8-character fields: three HV windings, then three LV windings.
            WR10Device.Report r = new WR10Device.Report { name = "T1", number_of_taps = 2, num_of_windings = 6, windings_names = "1U-1V   1V-1W   1W-1U   2u-n    2v-n    2w-n" };
            r.r_meas = Enumerable.Range(0, 120).Select(k => 500 + k).ToArray();
            File.WriteAllText(Path.Combine(dir, "reports", "0001.json"), JsonConvert.SerializeObject(r));

            DataTable[] tables = wr.GetdetailDataTable(Read(1, 1)[0]);
            // Both tables, HV and LV, have 8 columns.
            Assert.Equal(new[] { 8, 8 }, tables.Select(t => t.Columns.Count));
            // With 2 taps, the HV table repeats the three HV windings for each tap and uses
            // r_meas[0..5].
            Assert.Equal(new[] { "1/1U-1V/500", "1/1V-1W/501", "1/1W-1U/502", "2/1U-1V/503", "2/1V-1W/504", "2/1W-1U/505" },
                tables[0].Rows.Cast<DataRow>().Select(row => row["Tap"] + "/" + row["Winding"] + "/" + row["R Measured"]));
            // The LV rows use the next values, r_meas[6..8].
            Assert.Equal(new[] { "2u-n/506", "2v-n/507", "2w-n/508" },
                tables[1].Rows.Cast<DataRow>().Select(row => row["Winding"] + "/" + row["R Measured"]));
        }

        // Posts to the window's thread, as the context of Application.Run does (Mono's
        // WindowsFormsSynchronizationContext posts to the thread that first made one).
        sealed class FormContext : SynchronizationContext
        {
            readonly Control control;

            public FormContext(Control control)
            {
                this.control = control;
            }

            /// <summary>
            /// Only Post is overridden. Send keeps the base behaviour and runs the callback at once
            /// on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                // BeginInvoke queues the callback on the form's thread, where Click's DoEvents
                // loop runs it.
                control.BeginInvoke(d, new object[] { state });
            }
        }

        // Runs test on a shown WR10_Reports (it selects the instrument registered last), whose
        // workers end on this thread; closing it stops its polling.
        static void OnForm(Action<WR10_Reports> test)
        {
            // The previous context is saved so the finally block can restore it for later tests.
            SynchronizationContext previous = SynchronizationContext.Current;
            WR10_Reports form = new WR10_Reports();
            form.Show();
            // Installed after Show, so the form's window exists when the first callback is posted.
            SynchronizationContext.SetSynchronizationContext(new FormContext(form));
            try
            {
                test(form);
            }
            finally
            {
                form.Close();
                // Restored even when the test fails, so no later test posts to a closed form.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        // Clicks a button's handler, answering each message box or dialog with OK, and pumps the
        // window's messages until its workers are done; returns the texts of the boxes.
        static string Click(WR10_Reports form, string handler)
        {
            // Every box or dialog is answered with OK, and their texts are gathered into the
            // returned string.
            string boxes = MessageBoxes.Close(() => FormTests.Call(form, handler, null, EventArgs.Empty), false, text => DialogResult.OK);
            // Waits at most 500 × 20 ms, about 10 seconds, while btnRead is disabled or the wait
            // picture is shown.
            for (int i = 0; i < 500 && (!FormTests.Field<Button>(form, "btnRead").Enabled || FormTests.Field<PictureBox>(form, "pBWait").Visible); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return boxes;
        }

        [Fact]
        public void ReadRange_NonNumericEntryGetsMessage()
        {
            PutReports(3);
            OnForm(form =>
            {
                FormTests.Field<TextBox>(form, "txtRepFrom").Text = "a";
                FormTests.Field<TextBox>(form, "txtRepTo").Text = "2";
                // A non-numeric From value gets the entries message.
                Assert.Equal("Error: Please check your entries" + Environment.NewLine, Click(form, "btnRead_Click"));
                // The button must be enabled again after the refused entry.
                Assert.True(FormTests.Field<Button>(form, "btnRead").Enabled);
            });
        }

        // Read all, sort the master grid by name (T3, T2, T1), select the first row, export.
        [Fact]
        public void ExportSelected_FromSortedGridWritesTheSelectedReport()
        {
            PutReports(3);
            // The export ends by showing its folder through the explorer stand-in.
            string explorer = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "explorer"));
            // The folder is put first in PATH so it is found before any other explorer. The change
            // applies to the whole process.
            Environment.SetEnvironmentVariable("PATH", explorer + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            OnForm(form =>
            {
                Assert.Null(Click(form, "btnReadAll_Click"));
                DataGridView grid = FormTests.Field<DataGridView>(form, "DgvMaster");
                // Sorting by Name in descending order puts T3 first.
                grid.Sort(grid.Columns["Name"], System.ComponentModel.ListSortDirection.Descending);
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                // The folder is set beforehand, so answering the dialog with OK exports into dir.
                FormTests.Field<FolderBrowserDialog>(form, "folderBrowserDialog1").SelectedPath = dir;
                Click(form, "btnExportSelected_Click");
            });
            // The name is built from the model, the transformer name, the location and the time;
            // report 3 has day 4.
            Assert.Equal(new[] { "WR10-R_T3_Site 3_2024-03-04-10-00-00.xlsx" }, Directory.GetFiles(dir, "*.xlsx", SearchOption.AllDirectories).Select(Path.GetFileName));
        }

        [Fact]
        public void DeleteRange()
        {
            PutReports(5);
            string msg = "";
            // Deleting 2..3 out of five leaves T1, T4 and T5.
            wr.Delete_Report_number(device, ref msg, ref err, 2, 3);
            Assert.Equal(0, err);
            Assert.Equal(new[] { "T1", "T4", "T5" }, Read(1, Count()).Select(r => Text(r.name)));
            // An error status gets the command's own message.
            wr.Delete_Report_number(device, ref msg, ref err, 3, 4);
            Assert.Equal("Reports not deleted, error code :" + WR10Commands.Error_Response.ERROR_PARAMETER, msg);
        }

        [Fact]
        public void DeleteRange_NonNumericEntryGetsMessage()
        {
            PutReports(3);
            OnForm(form =>
            {
                FormTests.Field<TextBox>(form, "txtRepFromDel").Text = "x";
                FormTests.Field<TextBox>(form, "txtRepToDel").Text = "2";
                Assert.Equal("Error: Please check your entries" + Environment.NewLine, Click(form, "btnDeleteReport_Click"));
            });
            // The refused delete must leave all three reports in place.
            Assert.Equal(3, Count());
        }

        [Fact]
        public void DeleteAll()
        {
            PutReports(4);
            string msg;
            wr.Delete_All_Report(device, out msg, out err);
            Assert.Equal(0, err);
            // After Delete_All_Report the count is zero.
            Assert.Equal(0, Count());
        }
    }
}
