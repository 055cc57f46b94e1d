/*
 * Builds a formatted Excel worksheet through COM interop from one report header record and two
 * data tables. ExportToExcel2 fills the title and an information block in rows 1 to 7, then uses
 * WriteTable to write the first table (labelled HV) with its header on row 10 and the second
 * (labelled LV) two blank rows further down. It then colours and borders both tables in row groups
 * sized from the winding count, frames the information block and sets column widths. Finally it
 * either saves to the given path and quits Excel, or leaves Excel open and visible; failures are
 * reported in message boxes rather than rethrown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using HidSharp;
using System.Net.Http;
using System.Net.Http.Headers;
using USB_WR10;

namespace WR10_Report
{
    public partial class WR10_Reports : Form
    {
        public void ExportToExcel2(DataTable[] mdt, WR10Commands.report_type_WR rp, string excelFilePath = null, int Repindex = 0)
        {
            int Headerrow = 10;//initial header row number(8 for test result and 10 for other report)
            Excel.Application xlApp = null;
            try
            {
                // A null or empty array goes straight to the outer catch before Excel is started,
                // which is why that catch checks xlApp for null.
                if (mdt == null || mdt.Length == 0) throw new Exception("ExportToExcel: Null or empty input table!\n");
                xlApp = new Excel.Application();
                xlApp.Workbooks.Add();

                // Every later write goes to this first sheet of the new workbook; no other sheet
                // is created or selected.
                Excel._Worksheet xlWorkSheet = xlApp.ActiveSheet;

                // Row 1 is written first, so the information block below starts on row 2.
                WriteTitle(xlWorkSheet);

                // Each label and each value spans two columns through a merge, which gives the
                // information block four two-column fields per row in columns A to H.
                xlWorkSheet.Cells[3, 1] = "Name :";
                xlWorkSheet.Cells[3, 2] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[3, 1], xlWorkSheet.Cells[3, 2]].Merge();
                xlWorkSheet.Cells[3, 3] = new string(rp.name);
                xlWorkSheet.Cells[3, 4] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[3, 3], xlWorkSheet.Cells[3, 4]].Merge();

                xlWorkSheet.Cells[4, 1] = "Manufacture :";
                xlWorkSheet.Cells[4, 2] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[4, 1], xlWorkSheet.Cells[4, 2]].Merge();
                xlWorkSheet.Cells[4, 3] = new string(rp.manufacturer);
                xlWorkSheet.Cells[4, 4] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[4, 3], xlWorkSheet.Cells[4, 4]].Merge();

                xlWorkSheet.Cells[5, 1] = "Location :";
                xlWorkSheet.Cells[5, 2] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[5, 1], xlWorkSheet.Cells[5, 2]].Merge();
                // Only used below to turn rp.vector into text; the material text comes from a
                // static call instead.
                USB_WR10.WR10Commands commands = new USB_WR10.WR10Commands();
                xlWorkSheet.Cells[5, 3] = new string(rp.location);
                xlWorkSheet.Cells[5, 4] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[5, 3], xlWorkSheet.Cells[5, 4]].Merge();

                xlWorkSheet.Cells[6, 1] = "Serial Number :";
                xlWorkSheet.Cells[6, 2] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[6, 1], xlWorkSheet.Cells[6, 2]].Merge();
                // The leading apostrophe makes Excel store the serial number as text, so it is not
                // turned into a number and leading zeros are kept.
                xlWorkSheet.Cells[6, 3] = "'" + new string(rp.sn);
                xlWorkSheet.Cells[6, 4] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[6, 3], xlWorkSheet.Cells[6, 4]].Merge();


                // Row 7 is kept as empty merged cells so that the block keeps its shape down to
                // the thick bottom edge drawn later.
                xlWorkSheet.Cells[7, 1] = "";
                xlWorkSheet.Cells[7, 2] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[7, 1], xlWorkSheet.Cells[7, 2]].Merge();
                xlWorkSheet.Cells[7, 3] = "";
                xlWorkSheet.Cells[7, 4] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[7, 3], xlWorkSheet.Cells[7, 4]].Merge();

                xlWorkSheet.Cells[2, 4] = "Transformer Windings Rasistance Report";
                xlWorkSheet.Range[xlWorkSheet.Cells[2, 1], xlWorkSheet.Cells[2, 8]].Merge();

                xlWorkSheet.Cells[3, 5] = "Vector Group  :";
                xlWorkSheet.Range[xlWorkSheet.Cells[3, 5], xlWorkSheet.Cells[3, 6]].Merge();
                xlWorkSheet.Cells[3, 7] = commands.Get_VectorName(rp.vector);
                xlWorkSheet.Cells[3, 8] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[3, 7], xlWorkSheet.Cells[3, 8]].Merge();

                xlWorkSheet.Cells[4, 5] = "Number of Taps :";
                xlWorkSheet.Range[xlWorkSheet.Cells[4, 5], xlWorkSheet.Cells[4, 6]].Merge();
                xlWorkSheet.Range[xlWorkSheet.Cells[4, 7], xlWorkSheet.Cells[4, 8]].Merge();
                // The value goes into the top-left cell of the range merged just above, which is
                // the cell a merged range shows.
                xlWorkSheet.Cells[4, 7] = rp.number_of_taps;

                xlWorkSheet.Cells[5, 5] = "Nominal Tap :";
                xlWorkSheet.Range[xlWorkSheet.Cells[5, 5], xlWorkSheet.Cells[5, 6]].Merge();
                xlWorkSheet.Range[xlWorkSheet.Cells[5, 7], xlWorkSheet.Cells[5, 8]].Merge();
                // Only the first element of nominal_tap is shown.
                xlWorkSheet.Cells[5, 7] = rp.nominal_tap[0].ToString();
                xlWorkSheet.Cells[5, 8] = "";

                xlWorkSheet.Cells[6, 5] = "Windings Material";
                xlWorkSheet.Range[xlWorkSheet.Cells[6, 5], xlWorkSheet.Cells[6, 6]].Merge();
                xlWorkSheet.Cells[6, 7] = USB_WR10.WR10Commands.Get_material(rp.material);
                xlWorkSheet.Cells[6, 8] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[6, 7], xlWorkSheet.Cells[6, 8]].Merge();

                xlWorkSheet.Cells[7, 5] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[7, 5], xlWorkSheet.Cells[7, 6]].Merge();
                xlWorkSheet.Cells[7, 6] = "";
                xlWorkSheet.Cells[7, 7] = "";
                xlWorkSheet.Cells[7, 8] = "";
                xlWorkSheet.Range[xlWorkSheet.Cells[7, 7], xlWorkSheet.Cells[7, 8]].Merge();

                xlWorkSheet.Cells[2, 9] = "Date :";
                // Month and day are padded to two digits; for example year 2023, month 3, day 7
                // gives "2023/03/07". The time below is padded the same way.
                xlWorkSheet.Cells[2, 10] = rp.year + "/" + rp.month.ToString().PadLeft(2, '0') + "/" + rp.day.ToString().PadLeft(2, '0');

                xlWorkSheet.Cells[3, 9] = "Time:";
                xlWorkSheet.Cells[3, 10] = rp.hour.ToString().PadLeft(2, '0') + ":" + rp.minute.ToString().PadLeft(2, '0') + ":" + rp.second.ToString().PadLeft(2, '0');

                // The HV table header lands on row 10 and its data rows on 11 onward; the HV label
                // goes one row above, at row 9, column D.
                WriteTable(xlWorkSheet, mdt[0], Headerrow);
                xlWorkSheet.Cells[Headerrow - 1, 4] = "HV";
                // colnum is how many data rows form one group before a thick separator line; it
                // uses integer division, so 3 windings give (3 + 1) / 2 = 2 and 4 windings also
                // give 2.
                int colnum = rp.num_of_windings + 1;
                colnum /= 2;
                int rowNo = 0;
                // The LV table and the formatting are written whether the workbook is saved or
                // shown; only the save below needs the path.
                {
                    try
                    {
                        int colpalce_start = 1;
                        // Row 8, the spacer between the information block and the HV label, gets
                        // white inner vertical borders across columns A to T.
                        Excel.Range c7 = xlWorkSheet.Cells[8, colpalce_start] as Excel.Range;
                        Excel.Range c8 = xlWorkSheet.Cells[8, 20] as Excel.Range;
                        Excel.Range range1 = xlWorkSheet.Range[c7, c8].Rows;
                        range1.Borders[Excel.XlBordersIndex.xlInsideVertical].Color = System.Drawing.Color.White;


                        // Row 9, which holds the HV label, becomes a light grey band across
                        // columns A to H.
                        Excel.Range c5 = xlWorkSheet.Cells[Headerrow - 1, colpalce_start] as Excel.Range;
                        Excel.Range c6 = xlWorkSheet.Cells[Headerrow - 1, 8] as Excel.Range;
                        Excel.Range range2 = xlWorkSheet.Range[c5, c6].Rows;
                        range2.Borders[Excel.XlBordersIndex.xlInsideVertical].Color = System.Drawing.Color.LightGray;
                        range2.Interior.Color = System.Drawing.Color.LightGray;

                        //data formatting data table 1
                        int row_place_start1 = Headerrow;
                        int col_place_start1 = 1;
                        // The range runs from the header row through the last data row, so for 6
                        // rows it covers rows 10 to 16 and the loop below sees the header as rowNo
                        // 0.
                        int row_place_end1 = mdt[0].Rows.Count + Headerrow;
                        int col_place_end1 = 8;

                        // Three past the HV range end leaves rows 17 and 18 blank apart from the
                        // LV label on 18; for 6 HV rows the LV header sits on row 19.
                        int row_place_start2 = mdt[0].Rows.Count + Headerrow + 3;
                        // The second table is read here, so mdt must hold at least two tables.
                        WriteTable(xlWorkSheet, mdt[1], row_place_start2);

                        Excel.Range c12 = xlWorkSheet.Cells[row_place_start1, col_place_start1] as Excel.Range;
                        Excel.Range c22 = xlWorkSheet.Cells[row_place_end1, col_place_end1] as Excel.Range;

                        Excel.Range allRow = xlWorkSheet.Range[c12, c22].Rows;

                        rowNo = 0;
                        foreach (Excel.Range row in allRow)
                        {
                            Excel.Range cellBorder = row.Cells[1, Type.Missing] as Excel.Range;
                            // The header row is light blue; each data row has its first cell white
                            // with a light grey border, and every even-numbered data row is filled
                            // khaki, so the colours alternate.
                            if (rowNo == 0)
                            {
                                row.Interior.Color = System.Drawing.Color.LightBlue;
                            }
                            else
                            {
                                if (rowNo % 2 == 0)
                                {
                                    row.Interior.Color = System.Drawing.Color.Khaki;
                                    cellBorder.Interior.Color = System.Drawing.Color.White;
                                    cellBorder.Borders.Color = System.Drawing.Color.LightGray;
                                }
                                else
                                {
                                    cellBorder.Interior.Color = System.Drawing.Color.White;
                                    cellBorder.Borders.Color = System.Drawing.Color.LightGray;
                                }
                            }

                            // Draws a thick line under every colnum-th data row; with colnum 2 and
                            // 6 rows, it falls under rowNo 2, 4 and 6, splitting the rows into
                            // groups of two.
                            if ((rowNo % colnum == 0) && (rowNo != 0))
                            {
                                cellBorder.Interior.Color = System.Drawing.Color.White;
                                cellBorder.Borders.Color = System.Drawing.Color.LightGray;
                                row.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = 2.0;
                            }
                            rowNo++;
                        }

                        // The row just above the LV header gets the same grey label band as row 9
                        // has for HV.
                        Excel.Range c52 = xlWorkSheet.Cells[row_place_start2 - 1, colpalce_start] as Excel.Range;
                        Excel.Range c62 = xlWorkSheet.Cells[row_place_start2 - 1, 8] as Excel.Range;
                        Excel.Range range22 = xlWorkSheet.Range[c52, c62].Rows;
                        range22.Borders[Excel.XlBordersIndex.xlInsideVertical].Color = System.Drawing.Color.LightGray;
                        range22.Interior.Color = System.Drawing.Color.LightGray;

                        //data formatting data table 2
                        int c2place_start = 1;
                        int row_place_end2 = mdt[1].Rows.Count + row_place_start2;
                        int col_place_end2 = 8;
                        xlWorkSheet.Cells[row_place_start2 - 1, 4] = "LV";
                        // Mirrors the HV range: the LV header row through its last data row,
                        // columns A to H, with the same colouring and grouping rules below.
                        Excel.Range blub = xlWorkSheet.Range[xlWorkSheet.Cells[row_place_start2, c2place_start], xlWorkSheet.Cells[row_place_end2, col_place_end2]];
                        Excel.Range allRow2 = blub.Rows;

                        rowNo = 0;
                        foreach (Excel.Range row in allRow2)
                        {
                            Excel.Range cellBorder = row.Cells[1, Type.Missing] as Excel.Range;
                            if (rowNo == 0)
                            {
                                row.Interior.Color = System.Drawing.Color.LightBlue;
                            }
                            else
                            {
                                if (rowNo % 2 == 0)
                                {
                                    row.Interior.Color = System.Drawing.Color.Khaki;
                                    cellBorder.Interior.Color = System.Drawing.Color.White;
                                    cellBorder.Borders.Color = System.Drawing.Color.LightGray;
                                }
                                else
                                {
                                    cellBorder.Interior.Color = System.Drawing.Color.White;
                                    cellBorder.Borders.Color = System.Drawing.Color.LightGray;
                                }
                            }

                            if ((rowNo % colnum == 0) && (rowNo != 0))
                            {
                                cellBorder.Interior.Color = System.Drawing.Color.White;
                                cellBorder.Borders.Color = System.Drawing.Color.LightGray;
                                row.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = 2.0;
                            }
                            rowNo++;
                        }

                        // Centering is applied to every cell of the sheet, header block included.
                        xlWorkSheet.Cells.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        xlWorkSheet.Cells.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;

                        // AutoFit runs first so that the fixed widths set next for columns B to G
                        // replace its result for those columns only; the others keep their fitted
                        // width.
                        xlWorkSheet.Columns.AutoFit();
                        xlWorkSheet.Columns[2].ColumnWidth = 12;
                        xlWorkSheet.Columns[4].ColumnWidth = 14;
                        xlWorkSheet.Columns[3].ColumnWidth = 14;
                        xlWorkSheet.Columns[5].ColumnWidth = 14;
                        xlWorkSheet.Columns[7].ColumnWidth = 14;
                        xlWorkSheet.Columns[6].ColumnWidth = 14;
                        // Column K is made one unit wide; its left edge carries the right-hand
                        // frame line of the information block drawn below.
                        xlWorkSheet.Columns["K"].ColumnWidth = 1;

                        xlWorkSheet.Rows[1].RowHeight = 26;

                        xlWorkSheet.PageSetup.CenterHorizontally = true;
                        xlWorkSheet.PageSetup.CenterVertically = true;

                        // A thick black line under row 7 closes the information block across
                        // columns A to J.
                        xlWorkSheet.Range[xlWorkSheet.Cells[7, 1], xlWorkSheet.Cells[7, 10]].Borders[Excel.XlBordersIndex.xlEdgeBottom].Color = System.Drawing.Color.Black;
                        xlWorkSheet.Range[xlWorkSheet.Cells[7, 1], xlWorkSheet.Cells[7, 10]].Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[2, 1], xlWorkSheet.Cells[2, 8]].Borders.Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[2, 1], xlWorkSheet.Cells[7, 10]].Columns[1].Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[3, 1], xlWorkSheet.Cells[7, 10]].Columns[5].Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[3, 1], xlWorkSheet.Cells[7, 10]].Columns[9].Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[1, 1], xlWorkSheet.Cells[1, 10]].Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[2, 1], xlWorkSheet.Cells[7, 10]].Columns[11].Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = 2.0;

                        // Thick borders go round every cell of the HV header row.
                        xlWorkSheet.Range[xlWorkSheet.Cells[Headerrow, 1], xlWorkSheet.Cells[Headerrow, 8]].Borders.Weight = 2.0;

                        // Columns[9] of an A to H range is column I, so this draws the right-hand
                        // frame of both tables from the HV header down to the last LV row.
                        xlWorkSheet.Range[xlWorkSheet.Cells[Headerrow, 1], xlWorkSheet.Cells[row_place_end2, 8]].Columns[9].Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[Headerrow, 1], xlWorkSheet.Cells[row_place_end2, 8]].Columns[1].Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = 2.0;

                        xlWorkSheet.Range[xlWorkSheet.Cells[Headerrow, 1], xlWorkSheet.Cells[row_place_end2, 8]].Columns[2].Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = 2.0;

                        // With a path the workbook is saved and Excel quits; without one, Excel
                        // stays open and visible, and closing it is left to the user.
                        if (!string.IsNullOrEmpty(excelFilePath))
                        {
                            xlWorkSheet.SaveAs(excelFilePath);
                            xlApp.Quit();
                        }
                        else
                        {
                            xlApp.Visible = true;
                        }



                    }
                    catch (Exception ex)
                    {
                        // This message appears for any failure in the formatting block as well as
                        // for the save itself, including a missing second table. Excel is quit, so
                        // no hidden instance stays running.
                        xlApp.Quit();
                        // A failure here has already quit Excel, so the outer catch does not run
                        // for it.
                        MessageBox.Show("ExportToExcel: Excel file could not be saved! Check filepath.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }

            }
            catch (Exception ex)
            {
                // Reached by failures before the formatting block, including the empty-input
                // check, when Excel may not have been started yet.
                if (xlApp != null) xlApp.Quit();
                MessageBox.Show("ExportToExcel: \n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void WriteTitle(Excel._Worksheet xlWorkSheet)
        {
            xlWorkSheet.Cells[1, 1] = "ZENREMEX";

            xlWorkSheet.Cells[1, 1].Font.Bold = true;
            xlWorkSheet.Cells[1, 1].Font.Size = 18;
            // The title is set in cell A1 before A1 to J1 are merged, so it stays as the value of
            // the merged cell.
            xlWorkSheet.Range[xlWorkSheet.Cells[1, 1], xlWorkSheet.Cells[1, 10]].Merge();
        }

        // Writes the column names of dt on headerRow and its rows below it, and returns the last
        // row written.
        private int WriteTable(Excel._Worksheet xlWorkSheet, DataTable dt, int headerRow)
        {
            // Excel cells are 1-based, so column i of the DataTable goes to sheet column i + 1.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                xlWorkSheet.Cells[headerRow, i + 1] = dt.Columns[i].ColumnName;
            }
            int rowNo = 0;
            foreach (DataRow row in dt.Rows)
            {
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    // Each value is passed as the DataRow object rather than as text, so Excel
                    // receives the value's own type.
                    xlWorkSheet.Cells[rowNo + headerRow + 1, c + 1] = row[c];
                }
                rowNo++;
            }
            // For an empty table this returns headerRow itself; the callers in this file ignore it
            // and work out the same positions from Rows.Count.
            return headerRow + rowNo;
        }
    }
}
