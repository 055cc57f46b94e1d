using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Timers;
using HidSharp;

namespace USB_WR10
{
    public partial class Test_Arm : Form
    {
        /// <summary>
        /// 對其他控件線程操作時，需要委託的代理
        /// </summary>
        private delegate void SetLabelCallback(Label label, string text);
        /// <summary>
        /// 對其他控件線程操作時，需要委託的代理
        /// </summary>
        private delegate void SetTextCallback(TextBox textBox, string text);
    }
}
