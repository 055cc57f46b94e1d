// Stand-in for Excel's object model: the application and its workbooks. Nothing is shown on
// screen; a workbook lives in memory until its sheet is saved.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly WorkbooksClass workbooks = new WorkbooksClass();

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>
        /// The sheet of the workbook added last, or null while no workbook is open.
        /// </summary>
        public _Worksheet ActiveSheet
        {
            get { return workbooks.Books.Count == 0 ? null : workbooks.Books[workbooks.Books.Count - 1].Sheet; }
        }

        public bool Visible { get; set; }

        public void Quit()
        {
            workbooks.Books.Clear();
        }
    }

    public class Workbook
    {
        internal readonly WorksheetClass Sheet = new WorksheetClass();
    }

    internal sealed class WorkbooksClass : Workbooks
    {
        internal readonly List<Workbook> Books = new List<Workbook>();

        public Workbook Add(object Template)
        {
            Workbook book = new Workbook();
            Books.Add(book);
            return book;
        }

        public IEnumerator GetEnumerator()
        {
            return Books.GetEnumerator();
        }
    }
}
