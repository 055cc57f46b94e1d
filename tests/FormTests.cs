/*
 * Calls private handlers of frmWR10 and Test_Arm through reflection, on a window shown with the
 * test's instrument selected. Call and Field are shared helpers that ReportTests also uses for
 * WR10_Reports. One test checks that reading a file to disk through either window keeps all 256
 * byte values. The other enters bad text in the user-program boxes and checks which message box
 * text appears. Boxes are dismissed through MessageBoxes.Close, which returns their text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HidSharp;
using USB_WR10;
using Xunit;

namespace WR10.Tests
{
    // frmWR10's and Test_Arm's own handlers on the stand-in instrument.
    [Collection("Message boxes")]
    public class FormTests : InstrumentFixture
    {
        /// <summary>
        /// Finds only non-public instance methods. A wrong name makes GetMethod return null and the
        /// call then fails, and any exception the handler throws arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        internal static object Call(Form form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// Reads a non-public instance field, such as a designer control, cast to T.
        /// </summary>
        internal static T Field<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // Shows the window with the test's instrument selected.
        internal static Form Shown(Form form, HidDevice device)
        {
            // The window is shown before the selection is set. The index comes from HidSharp's
            // device list, so an unregistered device gives -1 and no selection.
            form.Show();
            Field<ComboBox>(form, "cmbDeviceList").SelectedIndex = DeviceList.Local.GetHidDevices().ToList().IndexOf(device);
            return form;
        }

        [Fact]
        public void ReadsToDiskKeepEveryByte()
        {
            // The content covers every byte value 0 to 255, so any read that alters bytes fails
            // the comparison.
            byte[] content = Enumerable.Range(0, 256).Select(b => (byte)b).ToArray();
            Make("bin", content);
            foreach (Form form in new Form[] { new frmWR10(), new Test_Arm() })
                using (Shown(form, device))
                {
                    Call(form, "btnReadFileProperty_Click", null, EventArgs.Empty);
                    // The file name depends on the window, so the two forms write separate files.
                    string path = Path.Combine(dir, form.Name);
                    MessageBoxes.Close(() => Assert.True((bool)Call(form, "Read_data", "bin", path)));
                    Assert.Equal(content, File.ReadAllBytes(path));
                    // Read_data2 also takes a sender and event args, like a handler.
                    MessageBoxes.Close(() => Assert.True((bool)Call(form, "Read_data2", "bin", path + "2", null, EventArgs.Empty)));
                    Assert.Equal(content, File.ReadAllBytes(path + "2"));
                }
        }

        [Fact]
        public void UserProgramBoxesRefuseBadInput()
        {
            // The messages are matched with Contains, because the box text may hold more than this
            // part.
            const string badNumber = "شماره برنامه تعیین شده معتبر نمی باشد", badValue = "خطا در مقدار پارامترهای ورودی";
            using (Form form = Shown(new frmWR10(), device))
            {
                // 12 is refused as a program number by frmWR10.
                Field<TextBox>(form, "txtNOAPPRead").Text = "12";
                Assert.Contains(badNumber, MessageBoxes.Close(() => Call(form, "btnWriteUserProgramSpecification_Click", null, EventArgs.Empty)));
                // A valid number with the other inputs still empty gives the parameter-value
                // message instead.
                Field<TextBox>(form, "txtNOAPPRead").Text = "2";
                Assert.Contains(badValue, MessageBoxes.Close(() => Call(form, "btnWriteUserProgramSpecification_Click", null, EventArgs.Empty)));
                // Text that is not a number gets the same program-number message.
                Field<TextBox>(form, "txtSetUP_Num").Text = "1a";
                Assert.Contains(badNumber, MessageBoxes.Close(() => Call(form, "btnSetUserProgramStatus_Click", null, EventArgs.Empty)));
            }
            using (Form form = Shown(new Test_Arm(), device))
            {
                // 31 is refused as a program number here as well.
                Field<TextBox>(form, "txtNOAPPRead").Text = "31";
                Assert.Contains(badNumber, MessageBoxes.Close(() => Call(form, "btnReadUserProgramSpecification_Click", null, EventArgs.Empty)));
                Field<TextBox>(form, "txtNOAPPRead").Text = "3";
                Assert.Contains(badValue, MessageBoxes.Close(() => Call(form, "btnWriteUserProgramSpecification_Click", null, EventArgs.Empty)));
                Field<TextBox>(form, "txtSetUP_Num").Text = "12";
                Assert.Contains(badNumber, MessageBoxes.Close(() => Call(form, "btnSetUserProgramStatus_Click", null, EventArgs.Empty)));
            }
        }
    }
}
