// Stand-in for Excel's object model: cell borders, and the constants the report program uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeBottom = 9,
        xlInsideVertical = 11
    }

    public enum XlHAlign
    {
        xlHAlignCenter = -4108
    }

    public enum XlVAlign
    {
        xlVAlignCenter = -4108
    }

    /// <summary>
    /// The borders of a range. Set without an index, Color and Weight apply to every edge of
    /// every cell in the range, as in Excel.
    /// </summary>
    public class Borders
    {
        private readonly Border all;
        private readonly RangeClass range;

        internal Borders(RangeClass range)
        {
            this.range = range;
            all = new Border(range, null);
        }

        public Border this[XlBordersIndex Index]
        {
            get { return new Border(range, Index); }
        }

        public object Color
        {
            get { return all.Color; }
            set { all.Color = value; }
        }

        public object Weight
        {
            get { return all.Weight; }
            set { all.Weight = value; }
        }
    }

    /// <summary>
    /// One border of a range: its left or bottom edge, the lines between its columns, or (with no
    /// index) all of them. Setting the colour or the weight draws the line.
    /// </summary>
    public class Border
    {
        private readonly RangeClass range;
        private readonly XlBordersIndex? index;

        internal Border(RangeClass range, XlBordersIndex? index)
        {
            this.range = range;
            this.index = index;
        }

        public object Color
        {
            get { return First().Color; }
            set
            {
                Color color = RangeClass.ToColor(value);
                foreach (Line line in Lines(true))
                {
                    line.Color = color;
                }
            }
        }

        /// <summary>Excel's weights: 1 hairline, 2 thin, -4138 medium, 4 thick.</summary>
        public object Weight
        {
            get { return First().Weight ?? 2; }
            set
            {
                double weight = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                foreach (Line line in Lines(true))
                {
                    line.Weight = weight;
                }
            }
        }

        private Line First()
        {
            foreach (Line line in Lines(false))
            {
                return line ?? new Line();
            }
            return new Line();
        }

        /// <summary>
        /// The lines of this border; where one was never drawn, a new one if create is set, else
        /// null.
        /// </summary>
        private IEnumerable<Line> Lines(bool create)
        {
            WorksheetClass sheet = range.Sheet;
            for (int r = range.Row1; r <= range.Row2 + 1; r++)
            {
                for (int c = range.Column1; c <= range.Column2 + 1; c++)
                {
                    bool edgeLeft = index == XlBordersIndex.xlEdgeLeft && c == range.Column1;
                    bool insideVertical = index == XlBordersIndex.xlInsideVertical && c > range.Column1 && c <= range.Column2;
                    bool edgeBottom = index == XlBordersIndex.xlEdgeBottom && r == range.Row2 + 1;
                    if (r <= range.Row2 && (index == null || edgeLeft || insideVertical))
                    {
                        yield return sheet.GetLine(true, r, c, create);
                    }
                    if (c <= range.Column2 && (index == null || edgeBottom))
                    {
                        yield return sheet.GetLine(false, r, c, create);
                    }
                }
            }
        }
    }
}
