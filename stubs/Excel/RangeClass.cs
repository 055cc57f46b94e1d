// Stand-in for Excel's object model: ranges of cells, their fonts and fills. A range is a
// rectangle of the sheet; what is set on it is kept by the sheet's cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public partial interface Range
    {
        Borders Borders { get; }

        object HorizontalAlignment { get; set; }

        object VerticalAlignment { get; set; }
    }

    /// <summary>
    /// A range. Members that the report program reaches only through dynamic (Font, Merge,
    /// Columns, ColumnWidth, RowHeight) are public members of this class.
    /// </summary>
    public class RangeClass : Range
    {
        /// <summary>Whether the range stands for its cells, its rows or its columns.</summary>
        internal enum Kind
        {
            Cells,
            Rows,
            Columns
        }

        internal readonly WorksheetClass Sheet;
        internal readonly int Row1, Column1, Row2, Column2;
        private readonly Kind kind;

        internal RangeClass(WorksheetClass sheet, int row1, int column1, int row2, int column2, Kind kind = Kind.Cells)
        {
            Sheet = sheet;
            Row1 = row1;
            Column1 = column1;
            Row2 = row2;
            Column2 = column2;
            this.kind = kind;
        }

        private bool IsWholeSheet
        {
            get
            {
                return Row1 == 1 && Column1 == 1 && Row2 == WorksheetClass.MaxRow && Column2 == WorksheetClass.MaxColumn;
            }
        }

        /// <summary>
        /// Excel's Item: with both indexes, the cell at that row and column counted from the
        /// range's top-left cell; with one, the n-th column of a Columns range (a number, or
        /// letters such as "K"), the n-th row of a Rows range, else the n-th cell counted along
        /// the rows. Indexes may point past the range's own edges.
        /// </summary>
        public dynamic this[[Optional] object RowIndex, [Optional] object ColumnIndex]
        {
            get { return At(RowIndex, ColumnIndex); }
            set
            {
                RangeClass item = At(RowIndex, ColumnIndex);
                foreach (Cell cell in item.EachCell())
                {
                    Sheet.SetValue(cell.Row, cell.Column, (object)value);
                }
            }
        }

        private RangeClass At(object rowIndex, object columnIndex)
        {
            if (columnIndex != null && !(columnIndex is Missing))
            {
                int row = Row1 + ToInt(rowIndex) - 1;
                int column = Column1 + ToInt(columnIndex) - 1;
                return new RangeClass(Sheet, row, column, row, column);
            }
            string letters = rowIndex as string;
            if (kind == Kind.Columns)
            {
                int column = Column1 - 1 + (letters != null ? ColumnNumber(letters) : ToInt(rowIndex));
                return new RangeClass(Sheet, Row1, column, Row2, column);
            }
            int n = ToInt(rowIndex);
            if (kind == Kind.Rows)
            {
                return new RangeClass(Sheet, Row1 + n - 1, Column1, Row1 + n - 1, Column2);
            }
            int width = Column2 - Column1 + 1;
            int r = Row1 + (n - 1) / width;
            int c = Column1 + (n - 1) % width;
            return new RangeClass(Sheet, r, c, r, c);
        }

        private static int ToInt(object index)
        {
            return Convert.ToInt32(index, CultureInfo.InvariantCulture);
        }

        private static int ColumnNumber(string letters)
        {
            int number = 0;
            foreach (char letter in letters.ToUpperInvariant())
            {
                number = number * 26 + (letter - 'A' + 1);
            }
            return number;
        }

        public Range Cells
        {
            get { return new RangeClass(Sheet, Row1, Column1, Row2, Column2); }
        }

        public Range Rows
        {
            get { return new RangeClass(Sheet, Row1, Column1, Row2, Column2, Kind.Rows); }
        }

        public Range Columns
        {
            get { return new RangeClass(Sheet, Row1, Column1, Row2, Column2, Kind.Columns); }
        }

        /// <summary>
        /// Enumerates the rows of a Rows range, the columns of a Columns range, else the cells.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (kind == Kind.Rows)
            {
                for (int r = Row1; r <= Row2; r++)
                {
                    yield return new RangeClass(Sheet, r, Column1, r, Column2);
                }
            }
            else if (kind == Kind.Columns)
            {
                for (int c = Column1; c <= Column2; c++)
                {
                    yield return new RangeClass(Sheet, Row1, c, Row2, c);
                }
            }
            else
            {
                for (int r = Row1; r <= Row2; r++)
                {
                    for (int c = Column1; c <= Column2; c++)
                    {
                        yield return new RangeClass(Sheet, r, c, r, c);
                    }
                }
            }
        }

        /// <summary>The cells of the range, made where missing.</summary>
        internal IEnumerable<Cell> EachCell()
        {
            for (int r = Row1; r <= Row2; r++)
            {
                for (int c = Column1; c <= Column2; c++)
                {
                    yield return Sheet.GetCell(r, c);
                }
            }
        }

        internal void Format(Action<CellFormat> set)
        {
            if (IsWholeSheet)
            {
                set(Sheet.SheetFormat);
                foreach (Cell cell in Sheet.CellMap.Values)
                {
                    set(cell);
                }
                return;
            }
            foreach (Cell cell in EachCell())
            {
                set(cell);
            }
        }

        /// <summary>The format of the top-left cell, which Excel reports for the range.</summary>
        internal CellFormat First
        {
            get { return Sheet.FindCell(Row1, Column1) ?? Sheet.SheetFormat; }
        }

        internal static Color ToColor(object value)
        {
            if (value is Color)
            {
                return (Color)value;
            }
            return ColorTranslator.FromOle(Convert.ToInt32(value, CultureInfo.InvariantCulture));
        }

        public Interior Interior
        {
            get { return new InteriorClass(this); }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        public Borders Borders
        {
            get { return new Borders(this); }
        }

        public object HorizontalAlignment
        {
            get { return First.HorizontalAlignment ?? Sheet.SheetFormat.HorizontalAlignment; }
            set
            {
                XlHAlign align = (XlHAlign)ToInt(value);
                Format(f => f.HorizontalAlignment = align);
            }
        }

        public object VerticalAlignment
        {
            get { return First.VerticalAlignment ?? Sheet.SheetFormat.VerticalAlignment; }
            set
            {
                XlVAlign align = (XlVAlign)ToInt(value);
                Format(f => f.VerticalAlignment = align);
            }
        }

        /// <summary>
        /// Merges the range into one cell. As in Excel, only the upper-left value is kept; merged
        /// areas that overlap the range are undone first.
        /// </summary>
        public void Merge()
        {
            if (Row1 == Row2 && Column1 == Column2)
            {
                return;
            }
            Sheet.Merges.RemoveAll(m => m[0] <= Row2 && m[2] >= Row1 && m[1] <= Column2 && m[3] >= Column1);
            Sheet.Merges.Add(new[] { Row1, Column1, Row2, Column2 });
            foreach (Cell cell in EachCell())
            {
                if (cell.Row != Row1 || cell.Column != Column1)
                {
                    cell.Value = null;
                    cell.QuotePrefix = false;
                }
            }
        }

        /// <summary>Width in characters, as Excel counts it; 8.43 until set.</summary>
        public double ColumnWidth
        {
            get
            {
                double width;
                return Sheet.ColumnWidths.TryGetValue(Column1, out width) ? width : 8.43;
            }
            set
            {
                for (int c = Column1; c <= Column2; c++)
                {
                    Sheet.ColumnWidths[c] = value;
                }
            }
        }

        /// <summary>Height in points; 15 until set.</summary>
        public double RowHeight
        {
            get
            {
                double height;
                return Sheet.RowHeights.TryGetValue(Row1, out height) ? height : 15;
            }
            set
            {
                for (int r = Row1; r <= Row2; r++)
                {
                    Sheet.RowHeights[r] = value;
                }
            }
        }

        /// <summary>
        /// Fits the widths of the range's columns to the values in it, as Excel does, leaving out
        /// cells merged across columns and columns with no values. The width is estimated from
        /// the length of the text and the font size.
        /// </summary>
        public object AutoFit()
        {
            Dictionary<int, double> widths = new Dictionary<int, double>();
            foreach (Cell cell in Sheet.CellMap.Values)
            {
                bool inRange = cell.Row >= Row1 && cell.Row <= Row2 && cell.Column >= Column1 && cell.Column <= Column2;
                bool mergedAcross = Sheet.Merges.Exists(m => m[1] != m[3] && cell.Row >= m[0] && cell.Row <= m[2]
                    && cell.Column >= m[1] && cell.Column <= m[3]);
                if (cell.Value == null || !inRange || mergedAcross)
                {
                    continue;
                }
                double size = cell.Size ?? Sheet.SheetFormat.Size ?? 11;
                string text = Convert.ToString(cell.Value, CultureInfo.InvariantCulture);
                double width = Math.Round(text.Length * size / 11 + 1, 2);
                double known;
                widths[cell.Column] = widths.TryGetValue(cell.Column, out known) ? Math.Max(known, width) : width;
            }
            foreach (KeyValuePair<int, double> width in widths)
            {
                Sheet.ColumnWidths[width.Key] = width.Value;
            }
            return true;
        }
    }

    public class Font
    {
        private readonly RangeClass range;

        internal Font(RangeClass range)
        {
            this.range = range;
        }

        public object Bold
        {
            get { return range.First.Bold ?? range.Sheet.SheetFormat.Bold ?? false; }
            set
            {
                bool bold = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                range.Format(f => f.Bold = bold);
            }
        }

        public object Size
        {
            get { return range.First.Size ?? range.Sheet.SheetFormat.Size ?? 11; }
            set
            {
                double size = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                range.Format(f => f.Size = size);
            }
        }
    }

    /// <summary>A range's fill. Public, so that it can be reached through dynamic as well.</summary>
    public class InteriorClass : Interior
    {
        private readonly RangeClass range;

        internal InteriorClass(RangeClass range)
        {
            this.range = range;
        }

        /// <summary>The fill colour: a System.Drawing.Color, or an OLE colour number.</summary>
        public object Color
        {
            get { return range.First.Fill ?? range.Sheet.SheetFormat.Fill; }
            set
            {
                Color fill = RangeClass.ToColor(value);
                range.Format(f => f.Fill = fill);
            }
        }
    }
}
