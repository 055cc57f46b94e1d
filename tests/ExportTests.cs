/*
 * Checks the two Excel exports of WR10_Reports by writing workbooks into a temporary folder and
 * reading cells back with ClosedXML. ExportToExcel2 takes its input from a real read path: report
 * JSON files are put where a registered instrument serves them, Read_Report_number_wr fetches
 * them, and GetReportDataTables2 groups them by transformer before the export. ExportToExcel takes
 * DataTables built by hand. Each export runs inside MessageBoxes.Close, and a null result means no
 * message box appeared. The tests share the "Message boxes" collection so they do not run at the
 * same time as other tests that show boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using Newtonsoft.Json;
using USB_WR10;
using WR10_Report;
using Xunit;

namespace WR10.Tests
{
    // The Excel exports of WR10_Reports, written through the Excel stand-in and read back with ClosedXML.
    [Collection("Message boxes")]
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder; Dispose
        /// deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "wr10-export-" + Guid.NewGuid().ToString("N"));

        public ExportTests()
        {
            // The reports subfolder holds one JSON file per report, named by its four-digit
            // number.
            Directory.CreateDirectory(Path.Combine(dir, "reports"));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Two reports of one transformer (taps 1..2, HV 1U-1V.., LV 2u-n..); report n has r_meas[k] = 100 n + k.
        [Fact]
        public void ExportToExcel2_WritesHeaderAndRowsOfOneTransformer()
        {
            // Each name is padded to 8 characters below, since windings_names is read in
            // 8-character fields.
            string[] windings = { "1U-1V", "1V-1W", "1W-1U", "2u-n", "2v-n", "2w-n" };
            for (int n = 1; n <= 2; n++)
            {
                WR10Device.Report r = new WR10Device.Report
                {
                    name = "T-400", location = "Karaj", sn = "00123", manufacturer = "Maker", material = 1, vector = 3,
                    number_of_taps = 2, nominal_tap = new[] { 1, 0, 0 }, num_of_windings = 6,
                    windings_names = string.Concat(windings.Select(w => w.PadRight(8))),
                    year = 2024, month = 3, day = 4 + n, hour = 9, minute = 7, second = 2
                };
                r.r_meas = Enumerable.Range(0, 120).Select(k => 100 * n + k).ToArray();
                File.WriteAllText(Path.Combine(dir, "reports", n.ToString("D4") + ".json"), JsonConvert.SerializeObject(r));
            }
            WR10Commands wr = new WR10Commands();
            WR10Commands.report_type_WR[] reports;
            int err;
            // Registers dir itself as an instrument; with no state.json it starts from its
            // defaults.
            wr.Read_Report_number_wr(WR10Device.Launcher.Register(dir), out err, 1, 2, out reports);
            Assert.Equal(0, err);
            List<WR10Commands.report_type_WR> transformers;
            List<DataTable[]> tables = wr.GetReportDataTables2(reports, out transformers);
            // Both reports name the same transformer, so they form a single group.
            Assert.Single(tables);

            string path = Path.Combine(dir, "T-400.xlsx");
            using (WR10_Reports form = new WR10_Reports())
            {
                Assert.Null(MessageBoxes.Close(() => form.ExportToExcel2(tables[0], transformers[0], path)));
            }

            using (XLWorkbook book = new XLWorkbook(path))
            {
                IXLWorksheet ws = book.Worksheet(1);
                // Trailing NULs are trimmed because the report's character fields are padded with
                // '\0'.
                Func<int, int, string> cell = (row, column) => ws.Cell(row, column).GetString().TrimEnd('\0');
                // Material 1 comes out as "Aluminium" and vector 3 as "Yd11"; the date and time
                // are those of the first report (day 5).
                Assert.Equal(new[] { "T-400", "Maker", "Karaj", "00123", "Yd11", "2", "1", "Aluminium", "2024/03/05", "09:07:02" },
                    new[] { cell(3, 3), cell(4, 3), cell(5, 3), cell(6, 3), cell(3, 7), cell(4, 7), cell(5, 7), cell(6, 7), cell(2, 10), cell(3, 10) });
                // The serial must be stored as text so its leading zeros survive.
                Assert.Equal(XLDataType.Text, ws.Cell(6, 3).DataType);

                // HV: header on row 10, tap by tap for each report (12 rows); LV: label on row 24, header on row 25.
                List<string> hv = new List<string>(), lv = new List<string>();
                for (int n = 1; n <= 2; n++)
                {
                    for (int k = 0; k < 6; k++)
                    {
                        // Taps step once every three windings; for example n = 2, k = 4 gives
                        // "2/1V-1W/204".
                        hv.Add((k / 3 + 1) + "/" + windings[k % 3] + "/" + (100 * n + k));
                    }
                    for (int k = 6; k < 9; k++)
                    {
                        // The LV rows use r_meas[6..8] with no tap; for example n = 1, k = 7 gives
                        // "-/2v-n/107".
                        lv.Add("-/" + windings[k - 3] + "/" + (100 * n + k));
                    }
                }
                Func<int, string> line = row => cell(row, 1) + "/" + cell(row, 2) + "/" + cell(row, 4);
                Assert.Equal(new[] { "Tap/Winding/R Measured", "HV", "LV" }, new[] { line(10), cell(9, 4), cell(24, 4) });
                // 13 rows are read from row 11; TakeWhile stops at the first blank row ("//"), so
                // exactly the 12 expected rows must come before it.
                Assert.Equal(hv, Enumerable.Range(11, 13).Select(line).TakeWhile(s => s != "//"));
                // The same check for LV: six data rows from row 26, then a blank row.
                Assert.Equal(lv, Enumerable.Range(26, 7).Select(line).TakeWhile(s => s != "//"));
            }
        }

        [Fact]
        public void ExportToExcel_WritesTheTablesHanded()
        {
            DataTable first = new DataTable();
            first.Columns.Add("Winding");
            first.Columns.Add("R Measured");
            first.Rows.Add("1U-1V", "512");
            first.Rows.Add("1V-1W", "513");
            DataTable second = new DataTable();
            second.Columns.Add("Tap");
            second.Rows.Add("-");

            string path = Path.Combine(dir, "test.xlsx");
            using (WR10_Reports form = new WR10_Reports())
            {
                Assert.Null(MessageBoxes.Close(() => form.ExportToExcel(new[] { first, second }, path)));
            }

            using (XLWorkbook book = new XLWorkbook(path))
            {
                IXLWorksheet ws = book.Worksheet(1);
                // Row 1 holds a fixed title and row 2 is blank. Each table then gets its header
                // and rows, with a blank row after it; a one-column table leaves column 2 empty,
                // as in "Tap/".
                Assert.Equal(new[] { "ZENREMEX", "", "Winding/R Measured", "1U-1V/512", "1V-1W/513", "/", "Tap/", "-/", "/" },
                    Enumerable.Range(1, 9).Select(row => row < 3 ? ws.Cell(row, 1).GetString() : ws.Cell(row, 1).GetString() + "/" + ws.Cell(row, 2).GetString()));
            }
        }
    }
}
