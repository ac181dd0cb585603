using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using CherryTomato_Server;
using Xunit;

namespace RalvavanTests
{
    /// <summary>
    /// The tray instance runs in the test process, made on the UI thread as iMind's Program makes
    /// it; the command line goes through Program.Main.
    /// </summary>
    public class IMindTests
    {
        private static readonly Lazy<Form_Main> trayInstance = new Lazy<Form_Main>(() => Ui.Run(() => new Form_Main()));

        private static void Main(string argument)
        {
            Type program = typeof(Form_Main).Assembly.GetType("RALVAVAN.iMind.Program");
            program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[] { argument } });
        }

        /// <summary>
        /// Mono gives no processor time for its own child processes; Linux keeps it in
        /// /proc/[pid]/stat, user and system time in hundredths of a second.
        /// </summary>
        private static long ProcessorTicks(Process process)
        {
            string stat = File.ReadAllText("/proc/" + process.Id + "/stat");
            string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
            return long.Parse(fields[11]) + long.Parse(fields[12]);
        }

        [Fact]
        public void Tray_instance_shows_the_reminder_of_a_file_named_on_the_command_line()
        {
            Form_Main tray = trayInstance.Value;
            string reminder = Path.Combine(Ui.NewFolder(), "dentist.izip");
            File.WriteAllText(reminder, "Call the dentist at 10");

            Main(reminder);

            Ui.WaitForFlash("Call the dentist at 10");
        }

        [Fact]
        public void Tray_instance_shows_a_path_asked_about_on_the_command_line()
        {
            Form_Main tray = trayInstance.Value;
            string folder = Ui.NewFolder();

            Main(folder);

            Ui.WaitForFlash(folder);
        }

        [Fact]
        public void Command_line_goes_missing_izip_as_an_inquiry_and_ignores_an_unrooted_argument()
        {
            Form_Main tray = trayInstance.Value;
            string missing = Path.Combine(Ui.NewFolder(), "gone.izip");

            Main(missing);
            Ui.WaitForFlash(missing);

            Main("relative.izip");
            Thread.Sleep(1000);
            Assert.Equal(missing, Ui.FlashText);
        }

        [Fact]
        public void Second_start_exits_while_the_tray_instance_serves()
        {
            Form_Main tray = trayInstance.Value;

            using (Process second = Ui.StartProgram("iMind.exe", ""))
            {
                Assert.True(second.WaitForExit(30000));
            }
        }

        [Fact]
        public void Tray_instance_started_as_a_program_sits_idle()
        {
            // Its own TMPDIR gives it its own remoting port, which Form_Main serves before its loop runs.
            string tmpdir = Ui.NewFolder();
            using (Process tray = Ui.StartProgram("iMind.exe", "", tmpdir))
            {
                try
                {
                    Ui.WaitFor(() => File.Exists(Path.Combine(tmpdir, "RALVAVAN_iMind")), "the tray instance's port");
                    Thread.Sleep(2000);

                    long busy = ProcessorTicks(tray);
                    Thread.Sleep(3000);
                    busy = ProcessorTicks(tray) - busy;
                    Assert.True(busy < 100, "busy for " + busy + " hundredths of a second in 3 s");
                }
                finally
                {
                    tray.Kill();
                }
            }
        }

        [Fact]
        public void Command_line_without_a_tray_instance_ends_quietly()
        {
            // The remoting port lives in TMPDIR: an empty one has no tray instance.
            string folder = Ui.NewFolder();

            using (Process inquiry = Ui.StartProgram("iMind.exe", "\"" + folder + "\"", Ui.NewFolder()))
            {
                Assert.True(inquiry.WaitForExit(30000));
                Assert.Equal(0, inquiry.ExitCode);
            }
            Assert.NotEqual(folder, Ui.FlashText);
        }

        [Fact]
        public void Quit_ends_a_running_process_named_ObroNix()
        {
            // Under Mono a process is named after its executable file, here a copy of sleep. It is
            // the shell's child, not this process's, whose own children Mono names by their path.
            string obroNix = Path.Combine(Ui.NewFolder(), "ObroNix");
            File.Copy("/bin/sleep", obroNix);
            using (Process running = Process.Start(new ProcessStartInfo("/bin/sh", "-c 'chmod +x \"" + obroNix + "\" && \"" + obroNix + "\" 60 & wait'") { UseShellExecute = false }))
            {
                Ui.WaitFor(() => Process.GetProcessesByName("ObroNix").Length > 0, "the process named ObroNix");

                Main("quit");

                Assert.True(running.WaitForExit(10000));
            }
        }
    }
}
