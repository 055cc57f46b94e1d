using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WR10.Tests
{
    // Tests whose code ends in a message box run one at a time, after the others: the box is looked
    // up among all open forms, so a box of another test must not be taken for it, and the report
    // window selects the instrument registered last.
    [CollectionDefinition("Message boxes", DisableParallelization = true)]
    public class MessageBoxes
    {
        // Runs action; each message box or common dialog shown meanwhile (or, with untilBox, after
        // it, within 30 s) is closed, with answer's result for its text if given, and the texts are
        // returned one a line (null if none).
        public static string Close(Action action, bool untilBox = false, Func<string, DialogResult> answer = null)
        {
            string text = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Thread closer = new Thread(() =>
            {
                for (int i = 0; i < 300 && !(done.WaitOne(0) && (text != null || !untilBox)); i++)
                {
                    Thread.Sleep(100);
                    try
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DialogForm");
                        if (box != null)
                        {
                            FieldInfo msg = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            string shown = box.Text + ": " + (msg == null ? "" : msg.GetValue(box));
                            text = text == null ? shown : text + Environment.NewLine + shown;
                            box.Invoke(new Action(() =>
                            {
                                if (answer != null)
                                    box.DialogResult = answer(shown);
                                box.Close();
                            }));
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            });
            closer.Start();
            action();
            done.Set();
            closer.Join();
            return text;
        }
    }
}
