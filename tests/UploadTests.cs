/*
 * Tests the upload path of WR10_Reports against a separate ReportService.exe process, started
 * under mono on one loopback port shared by every test. The static constructor points http_proxy
 * at that port before any test runs, so the form's web requests reach that process. Each test
 * wraps its work in a Service, which starts the process, waits for its listening line, and on
 * dispose kills it and deletes its data folder. Private members of the form are reached through
 * reflection using the Private flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using USB_WR10;
using WR10_Report;
using Xunit;

namespace WR10.Tests
{
    /// <summary>
    /// xUnit runs tests that share a collection one after another, never in parallel with each
    /// other.
    /// </summary>
    [Collection("Message boxes")]
    public class UploadTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        // Mono's WebClient reads http_proxy once, at its first use, so every test here uses one port.
        static readonly int Port = FreePort();

        static UploadTests()
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
        }

        [Fact]
        public void CheckForInternetConnection_IsTrueOnlyWhileServiceRuns()
        {
            using (new Service())
            {
                Assert.True(WR10_Reports.CheckForInternetConnection());
            }
            // Once disposed, the process has been killed, so the same check must fail with nothing
            // listening on Port.
            Assert.False(WR10_Reports.CheckForInternetConnection());
        }

        [Fact]
        public void Button9_UploadsRecord()
        {
            using (new Service())
            using (WR10_Reports form = new WR10_Reports())
            {
                WR10Commands.report_type record = new WR10Commands.report_type
                {
                    device = "3", sn = "WR-1001", test_number = "12", date = "2024/03/05", time = "10:20:30"
                };
                // Replacing rep with a one-element array makes the upload send exactly this
                // record.
                typeof(WR10_Reports).GetField("rep", Private).SetValue(form, new[] { record });

                // Three lines joined by Environment.NewLine, ending in the counts 1 and 0 for the
                // single record sent.
                Assert.Equal("توجه: ارسال اطلاعات با موفقیت انجام شد" + Environment.NewLine + "تعداد رکورد جدید: 1" + Environment.NewLine + "تعداد رکورد تکراری: 0", Button9(form));
            }
        }

        // Clicks btnUpload and waits for the worker to end; the message box it ends in is closed and its text returned.
        static string Button9(WR10_Reports form)
        {
            // The click is invoked with a null sender, as the handler does not need one.
            string text = MessageBoxes.Close(() => typeof(WR10_Reports).GetMethod("btnUpload_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty }), true);
            GroupBox groupBox1 = (GroupBox)typeof(WR10_Reports).GetField("groupBox1", Private).GetValue(form);
            // Polls at most 250 times at 20 ms (about 5 s) until groupBox1 is enabled again; on
            // timeout the text is still returned.
            for (int i = 0; i < 250 && !groupBox1.Enabled; i++)
            {
                // The worker's completion is posted to this (UI) thread.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return text;
        }

        static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and then released for
            // the service.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // ReportService.exe (the web service stand-in) on Port, with its own data folder.
        sealed class Service : IDisposable
        {
            /// <summary>
            /// A new GUID in "N" form (32 hex digits, no dashes) gives each Service its own folder.
            /// </summary>
            public readonly string Dir = Path.Combine(Path.GetTempPath(), "wr10-service-" + Guid.NewGuid().ToString("N"));
            readonly List<string> lines = new List<string>();
            readonly Process process;

            public Service()
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportService.exe");
                // Paths are quoted in case they hold spaces; the arguments are the exe, then the
                // port, then the folder.
                process = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + Dir + "\"")
                {
                    UseShellExecute = false, RedirectStandardOutput = true
                } };
                // The handler runs on another thread, hence the lock; a null Data marks the end of
                // output and is skipped.
                process.OutputDataReceived += (s, e) => { lock (lines) if (e.Data != null) lines.Add(e.Data); };
                process.Start();
                process.BeginOutputReadLine();
                // Waits up to 200 × 50 ms = 10 s for the listening line, then carries on without
                // error.
                for (int i = 0; i < 200 && !Lines().Any(l => l.StartsWith("ReportService listening")); i++)
                    Thread.Sleep(50);
            }

            string[] Lines()
            {
                // Returns a copy taken under the lock, so callers can enumerate it while the
                // handler keeps adding.
                lock (lines) return lines.ToArray();
            }

            public void Dispose()
            {
                // Waiting for exit after Kill means the process has ended before its folder is
                // deleted.
                process.Kill();
                process.WaitForExit();
                if (Directory.Exists(Dir))
                    Directory.Delete(Dir, true);
            }
        }
    }
}
