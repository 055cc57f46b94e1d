/*
 * Declares two delegate types on the WR10_Reports form and defines WR10_Report, a plain holder of
 * string properties for one test record's identifiers, status flags, measured readings and device
 * details. The class has no behavior, and nothing shown links it to the form.
 */
using System.Drawing;
using System.Windows.Forms;
namespace WR10_Report
{
    public partial class WR10_Reports : Form
    {
        /// <summary>
        /// Takes the target PictureBox as an argument, so one delegate type can set visibility on
        /// any picture box.
        /// </summary>
        private delegate void SetImgVisibleCallback(PictureBox pb, bool visible);

        /// <summary>
        /// Takes the label, the text and the color together, so a single call can update both the
        /// text and the color.
        /// </summary>
        private delegate void SetLabelCallback(System.Windows.Forms.Label label, string text, Color color);
    }

    /// <summary>
    /// Every value is held as a string, including dates, voltages, currents and temperatures, and
    /// no property parses or validates its value.
    /// </summary>
    public class WR10_Report
    {
        public string customerid { get; set; }  //用户名
        public string test_number { get; set; }  //測試號碼
        public string rec_status { get; set; } //rec狀態
        public string processed { get; set; }  //処理
        public string measure_status { get; set; } //测量状态
        public string ir_range { get; set; }  //ir范围
        public string chrcksum2 { get; set; } //校验和2
        public string date { get; set; }  //日期
        public string time { get; set; }  //時間
        public string site { get; set; }  //场地
        public string sn { get; set; }  //S/N編號
        public string device { get; set; }  //設備編號
        public string ir_im { get; set; }  //絕緣阻抗
        public string checksum1 { get; set; }  //測量讀取3.校驗CheckSUM1
        public string volt_set { get; set; }  //設置電壓
        public string volt_meen { get; set; }  //測量電壓
        public string curr_meen { get; set; }  //測定電流
        public string ir { get; set; }  //IR
        public string dar { get; set; }  //DAR
        public string pi { get; set; }   //PI
        public string t1 { get; set; }  //TEMP1
        public string t2 { get; set; }   //TEMP2
        public string t3 { get; set; }   //TEMP3
        public string run_time { get; set; }  //測試時間(秒)
        public string mobile { get; set; }  //绑定设备号
        public string devicemodel { get; set; }   //設備型號
    }
}
