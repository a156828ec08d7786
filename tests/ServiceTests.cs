/*
 * Tests the service class and its installer from outside. They check that GetSettings reads the
 * monitor interval from an app config, that a timer tick whose launch fails writes a
 * Win32Exception to the log, and that installutil runs the project installer. A full run must also
 * launch MonitorEmail repeatedly until it is killed. Run starts each outside process in the test's
 * base folder, waits for it, and returns it with stdout still readable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace HelpdeskMonitorEmailService
{
    // One class, so these tests never run at the same time: the run test lays out /helpdesk_service.
    public class ServiceTests
    {
        [Fact]
        public void GetSettingsFindsMonitorIntervalInAnyCaseOrGivesEmpty()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<configuration><appSettings><add key=\"other\" value=\"1\" />"
                + "<add key=\"Monitor_Interval\" value=\"300\" /></appSettings></configuration>");
            // The key is matched here as Monitor_Interval and in the run test as monitor_interval.
            Assert.Equal("300", new Service1().GetSettings(file));

            File.WriteAllText(file, "<configuration><appSettings><add key=\"other\" value=\"1\" /></appSettings></configuration>");
            // A file with no matching key gives an empty string, not null or an exception.
            Assert.Equal("", new Service1().GetSettings(file));
            File.Delete(file);
        }

        [Fact]
        public void FailedStartIsLogged()
        {
            // Under Mono the log is the file of this name in the working folder.
            string logFile = @"C:\helpdesk_service\servicelog.log";
            // Reading starts at the old length, so only text written by this tick counts; a
            // missing file starts at 0.
            long before = File.Exists(logFile) ? new FileInfo(logFile).Length : 0;

            // The tick is called directly with null sender and args and must not throw.
            new Service1().timer1_Elapsed(null, null);

            using (FileStream fs = File.OpenRead(logFile))
            {
                fs.Seek(before, SeekOrigin.Begin);
                Assert.Contains("Win32Exception", new StreamReader(fs).ReadToEnd());
            }
        }

        [Fact]
        public void InstallutilRunsProjectInstaller()
        {
            Process p = Run("mono", "/usr/lib/mono/4.5/installutil.exe HelpdeskMonitorEmailService.exe");
            Assert.Equal(0, p.ExitCode);
            Assert.Contains("OnAfterInstall", p.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void ServiceStartsMonitorEmailEachIntervalUntilStopped()
        {
            string dir = "/helpdesk_service/";
            Directory.CreateDirectory(dir);
            // An interval value of 1 is small enough that the 4000 ms wait below should see at
            // least two launches, one log line each.
            File.WriteAllText(dir + "MonitorEmail.exe.config",
                "<configuration><appSettings><add key=\"monitor_interval\" value=\"1\" /></appSettings></configuration>");
            // The old log is removed, so only this run's lines are counted.
            File.Delete(dir + "MonitorEmail.log");
            try
            {
                Assert.Equal(0, Run("bash", "../../../../stubs/start.sh").ExitCode);
                Thread.Sleep(4000);
                int launches = File.Exists(dir + "MonitorEmail.log") ? File.ReadAllLines(dir + "MonitorEmail.log").Length : 0;

                string pid = File.ReadAllText("/tmp/HelpdeskMonitorEmailService.exe.lock").Trim();
                Run("kill", pid);
                // Polls up to 50 times at 100 ms, about 5 s, for the process's /proc entry to
                // disappear.
                for (int i = 0; i < 50 && Directory.Exists("/proc/" + pid); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(launches >= 2);
                Assert.False(Directory.Exists("/proc/" + pid));
            }
            finally
            {
                File.Delete(dir + "MonitorEmail.exe");
                File.Delete(dir + "MonitorEmail.exe.config");
            }
        }

        static Process Run(string file, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            // Relative paths such as the script and the installutil target resolve against the
            // test assembly's folder.
            info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Process p = Process.Start(info);
            p.WaitForExit();
            return p;
        }
    }
}
