using System;
using System.Windows.Forms;

namespace WR10_Report
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new WR10_Reports());
        }
    }
}
