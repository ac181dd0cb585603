using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using RALVAVAN.Message;
using Xunit;

// The tests share one UI thread, the flash form and the registry: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalvavanTests
{
    /// <summary>
    /// The one UI thread of the test run. iMindMessages is made on it first, as the programs do, so
    /// the shared flash form belongs to it; every form of the tests is made and used on it.
    /// </summary>
    static class Ui
    {
        private static Control invoker;

        static Ui()
        {
            // The thread must not touch this class's fields while this constructor waits for it.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control control = null;
            Exception failure = null;
            Thread thread = new Thread(delegate ()
            {
                // A failure here must not leave the constructor waiting: it is thrown there.
                try
                {
                    new iMindMessages();
                    control = new Control();
                    IntPtr handle = control.Handle;
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                ready.Set();
                if (failure == null)
                    Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            if (failure != null)
                throw new InvalidOperationException("The UI thread did not start.", failure);
            invoker = control;
        }

        public static T Run<T>(Func<T> work)
        {
            return (T)invoker.Invoke(work);
        }

        public static void Run(Action work)
        {
            invoker.Invoke(work);
        }

        /// <summary>
        /// For work that opens a modal window: the caller goes on while it runs.
        /// </summary>
        public static void Post(Action work)
        {
            invoker.BeginInvoke(work);
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        public static string FlashText
        {
            get { return Run(() => iMindMessages.flashmessage.Controls[0].Text); }
        }

        public static void WaitForFlash(string text)
        {
            WaitFor(() => FlashText == text && iMindMessages.flashmessage.Visible, "the notice \"" + text + "\"");
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RalvavanTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Starts one of the built programs under Mono, from the test's output folder.
        /// </summary>
        public static Process StartProgram(string exe, string arguments, string tmpdir = null)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments);
            start.UseShellExecute = false;
            if (tmpdir != null)
                start.EnvironmentVariables["TMPDIR"] = tmpdir;
            return Process.Start(start);
        }
    }
}
