// Stand-in for Excel's object model: the worksheet. It keeps cell values, formats, merges,
// borders, column widths and row heights in memory, and SaveAs writes them to a real .xlsx
// file through ClosedXML.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface _Worksheet
    {
        RangeProperty Range { get; }

        Range Rows { get; }

        PageSetup PageSetup { get; }
    }

    /// <summary>
    /// Excel's Range property takes two cells and returns the range between them; C# declares no
    /// indexed properties, so the indexer of this object stands for it.
    /// </summary>
    public class RangeProperty
    {
        private readonly WorksheetClass sheet;

        internal RangeProperty(WorksheetClass sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2]
        {
            get
            {
                RangeClass a = (RangeClass)Cell1;
                RangeClass b = (RangeClass)Cell2;
                return new RangeClass(sheet, Math.Min(a.Row1, b.Row1), Math.Min(a.Column1, b.Column1),
                    Math.Max(a.Row2, b.Row2), Math.Max(a.Column2, b.Column2));
            }
        }
    }

    public class PageSetup
    {
        public bool CenterHorizontally { get; set; }

        public bool CenterVertically { get; set; }
    }

    internal class CellFormat
    {
        public bool? Bold;
        public double? Size;
        public Color? Fill;
        public XlHAlign? HorizontalAlignment;
        public XlVAlign? VerticalAlignment;
    }

    internal sealed class Cell : CellFormat
    {
        public int Row, Column;
        /// <summary>null, string, double, bool or DateTime, as Excel stores it.</summary>
        public object Value;
        /// <summary>The value was entered with a leading apostrophe, so it stays text.</summary>
        public bool QuotePrefix;
    }

    /// <summary>
    /// One cell edge. Neighbouring cells share it, as in Excel: a vertical line at (row, column)
    /// is the left edge of that cell and the right edge of the cell before it; a horizontal line
    /// is the top edge of its cell and the bottom edge of the cell above.
    /// </summary>
    internal sealed class Line
    {
        public int Row, Column;
        public Color? Color;
        public double? Weight;
    }

    internal sealed class WorksheetClass : _Worksheet
    {
        internal const int MaxRow = 1048576;
        internal const int MaxColumn = 16384;

        internal readonly Dictionary<long, Cell> CellMap = new Dictionary<long, Cell>();
        /// <summary>Formats set on the whole sheet; a cell's own format overrides them.</summary>
        internal readonly CellFormat SheetFormat = new CellFormat();
        internal readonly List<int[]> Merges = new List<int[]>();
        internal readonly Dictionary<long, Line> VerticalLines = new Dictionary<long, Line>();
        internal readonly Dictionary<long, Line> HorizontalLines = new Dictionary<long, Line>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        private readonly PageSetup pageSetup = new PageSetup();

        private static long Key(int row, int column)
        {
            return (long)row * (MaxColumn + 2) + column;
        }

        /// <summary>The cell, or null if nothing was ever set on it.</summary>
        internal Cell FindCell(int row, int column)
        {
            Cell cell;
            return CellMap.TryGetValue(Key(row, column), out cell) ? cell : null;
        }

        internal Cell GetCell(int row, int column)
        {
            Cell cell;
            if (!CellMap.TryGetValue(Key(row, column), out cell))
            {
                cell = new Cell { Row = row, Column = column };
                CellMap.Add(Key(row, column), cell);
            }
            return cell;
        }

        /// <summary>The line, made where missing if create is set, else null where missing.</summary>
        internal Line GetLine(bool vertical, int row, int column, bool create)
        {
            Dictionary<long, Line> lines = vertical ? VerticalLines : HorizontalLines;
            Line line;
            if (!lines.TryGetValue(Key(row, column), out line) && create)
            {
                line = new Line { Row = row, Column = column };
                lines.Add(Key(row, column), line);
            }
            return line;
        }

        /// <summary>
        /// Stores a value the way Excel takes one from a program: a string that reads as a number
        /// becomes a number, a leading apostrophe keeps the rest as text, an empty string clears
        /// the cell.
        /// </summary>
        internal void SetValue(int row, int column, object value)
        {
            Cell cell = GetCell(row, column);
            string text = value as string;
            TypeCode code = value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType());
            double number;
            cell.QuotePrefix = false;
            if (code == TypeCode.Empty || code == TypeCode.DBNull || text == "")
            {
                cell.Value = null;
            }
            else if (text != null && text[0] == '\'')
            {
                cell.Value = text.Substring(1);
                cell.QuotePrefix = true;
            }
            else if (text != null)
            {
                bool isNumber = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                    && !double.IsNaN(number) && !double.IsInfinity(number);
                cell.Value = isNumber ? (object)number : text;
            }
            else if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
            {
                cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            else if (code == TypeCode.Boolean || code == TypeCode.DateTime)
            {
                cell.Value = value;
            }
            else
            {
                cell.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        public Range Cells
        {
            get { return new RangeClass(this, 1, 1, MaxRow, MaxColumn); }
        }

        public Range Columns
        {
            get { return new RangeClass(this, 1, 1, MaxRow, MaxColumn, RangeClass.Kind.Columns); }
        }

        public Range Rows
        {
            get { return new RangeClass(this, 1, 1, MaxRow, MaxColumn, RangeClass.Kind.Rows); }
        }

        public Range UsedRange
        {
            get
            {
                int r1 = MaxRow, c1 = MaxColumn, r2 = 1, c2 = 1;
                foreach (Cell cell in CellMap.Values)
                {
                    r1 = Math.Min(r1, cell.Row);
                    c1 = Math.Min(c1, cell.Column);
                    r2 = Math.Max(r2, cell.Row);
                    c2 = Math.Max(c2, cell.Column);
                }
                return CellMap.Count == 0 ? new RangeClass(this, 1, 1, 1, 1) : new RangeClass(this, r1, c1, r2, c2);
            }
        }

        public RangeProperty Range
        {
            get { return new RangeProperty(this); }
        }

        public PageSetup PageSetup
        {
            get { return pageSetup; }
        }

        /// <summary>
        /// Saves the workbook as .xlsx. Only Filename is used. As Excel runs on Windows, a
        /// backslash in the path is taken as a folder separator; a name without extension gets
        /// ".xlsx", and an existing file is replaced.
        /// </summary>
        public void SaveAs(string Filename, [Optional] object FileFormat, [Optional] object Password,
            [Optional] object WriteResPassword, [Optional] object ReadOnlyRecommended, [Optional] object CreateBackup,
            [Optional] object AddToMru, [Optional] object TextCodepage, [Optional] object TextVisualLayout,
            [Optional] object Local)
        {
            string path = Filename.Replace('\\', Path.DirectorySeparatorChar);
            if (Path.GetExtension(path) == "")
            {
                path += ".xlsx";
            }
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet ws = book.AddWorksheet("Sheet1");
                Apply(ws.Style, SheetFormat, SheetFormat);
                foreach (Cell cell in CellMap.Values)
                {
                    IXLCell target = ws.Cell(cell.Row, cell.Column);
                    if (cell.Value is double)
                    {
                        target.SetValue((double)cell.Value);
                    }
                    else if (cell.Value is bool)
                    {
                        target.SetValue((bool)cell.Value);
                    }
                    else if (cell.Value is DateTime)
                    {
                        target.SetValue((DateTime)cell.Value);
                    }
                    else if (cell.Value != null)
                    {
                        target.SetValue((string)cell.Value);
                    }
                    target.Style.IncludeQuotePrefix = cell.QuotePrefix;
                    Apply(target.Style, cell, SheetFormat);
                }
                foreach (Line line in VerticalLines.Values)
                {
                    if (line.Column <= MaxColumn)
                    {
                        ws.Cell(line.Row, line.Column).Style.Border.LeftBorder = BorderStyle(line);
                        ws.Cell(line.Row, line.Column).Style.Border.LeftBorderColor = BorderColor(line);
                    }
                    if (line.Column > 1)
                    {
                        ws.Cell(line.Row, line.Column - 1).Style.Border.RightBorder = BorderStyle(line);
                        ws.Cell(line.Row, line.Column - 1).Style.Border.RightBorderColor = BorderColor(line);
                    }
                }
                foreach (Line line in HorizontalLines.Values)
                {
                    if (line.Row <= MaxRow)
                    {
                        ws.Cell(line.Row, line.Column).Style.Border.TopBorder = BorderStyle(line);
                        ws.Cell(line.Row, line.Column).Style.Border.TopBorderColor = BorderColor(line);
                    }
                    if (line.Row > 1)
                    {
                        ws.Cell(line.Row - 1, line.Column).Style.Border.BottomBorder = BorderStyle(line);
                        ws.Cell(line.Row - 1, line.Column).Style.Border.BottomBorderColor = BorderColor(line);
                    }
                }
                foreach (int[] m in Merges)
                {
                    ws.Range(m[0], m[1], m[2], m[3]).Merge();
                }
                foreach (KeyValuePair<int, double> width in ColumnWidths)
                {
                    ws.Column(width.Key).Width = width.Value;
                }
                foreach (KeyValuePair<int, double> height in RowHeights)
                {
                    ws.Row(height.Key).Height = height.Value;
                }
                ws.PageSetup.CenterHorizontally = pageSetup.CenterHorizontally;
                ws.PageSetup.CenterVertically = pageSetup.CenterVertically;
                book.SaveAs(path);
            }
        }

        private static void Apply(IXLStyle style, CellFormat own, CellFormat sheet)
        {
            bool? bold = own.Bold ?? sheet.Bold;
            double? size = own.Size ?? sheet.Size;
            Color? fill = own.Fill ?? sheet.Fill;
            XlHAlign? horizontal = own.HorizontalAlignment ?? sheet.HorizontalAlignment;
            XlVAlign? vertical = own.VerticalAlignment ?? sheet.VerticalAlignment;
            if (bold.HasValue)
            {
                style.Font.Bold = bold.Value;
            }
            if (size.HasValue)
            {
                style.Font.FontSize = size.Value;
            }
            if (fill.HasValue)
            {
                style.Fill.BackgroundColor = XLColor.FromColor(fill.Value);
            }
            if (horizontal == XlHAlign.xlHAlignCenter)
            {
                style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            }
            if (vertical == XlVAlign.xlVAlignCenter)
            {
                style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            }
        }

        /// <summary>
        /// Excel's border weights: 1 hairline, 2 thin, -4138 medium, 4 thick. A border given only
        /// a colour is thin.
        /// </summary>
        private static XLBorderStyleValues BorderStyle(Line line)
        {
            switch ((int)(line.Weight ?? 2))
            {
                case 1:
                    return XLBorderStyleValues.Hair;
                case -4138:
                    return XLBorderStyleValues.Medium;
                case 4:
                    return XLBorderStyleValues.Thick;
                default:
                    return XLBorderStyleValues.Thin;
            }
        }

        private static XLColor BorderColor(Line line)
        {
            return line.Color.HasValue ? XLColor.FromColor(line.Color.Value) : XLColor.Black;
        }
    }
}
