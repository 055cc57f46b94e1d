/*
 * Starts the WinForms message loop on a form chosen by the first command-line argument.
 */
using System;
using System.Windows.Forms;

namespace USB_WR10
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Only an exact, case-sensitive "Test_Arm" first argument opens Test_Arm; no arguments
            // or anything else opens frmWR10.
            Application.Run(args.Length > 0 && args[0] == "Test_Arm" ? (Form)new Test_Arm() : new frmWR10());
        }
    }
}
