using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using USB_WR10;
using Xunit;

namespace WR10.Tests
{
    // Test_Arm's automatic flash check on the stand-in instrument, with the RFiles\test data.txt
    // that USB_WR10 ships beside its executable.
    [Collection("Message boxes")]
    public class FlashCheckTests : InstrumentFixture
    {
        [Fact]
        public void AutoCheck_WritesAndVerifiesTheShippedTestData()
        {
            byte[] shipped = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(Test_Arm).Assembly.Location), "RFiles", "test data.txt"));
            string boxes;
            using (Form form = FormTests.Shown(new Test_Arm(), device))
            {
                // Yes to "all files will be deleted", no to deleting the test files at the end.
                boxes = MessageBoxes.Close(() => FormTests.Call(form, "btnAutoCheck_Click", null, EventArgs.Empty), false, text => text.Contains("تمامی فایل ها حذف") ? DialogResult.Yes : DialogResult.No);
            }
            foreach (string name in new[] { "test1", "test2", "test9", "test10" })
            {
                Assert.Contains("صحیح می باشد  " + name + "  محتویات فایل", boxes);
                byte[] back = null;
                wr.ReadFileBulk(device, name, shipped.Length, ref back, ref err);
                Assert.Equal(shipped, back);
            }
            Assert.Equal(Enumerable.Range(1, 10).Select(n => "test" + n), Files().Rows.Cast<DataRow>().Select(r => r["Name"].ToString()));
        }
    }
}
