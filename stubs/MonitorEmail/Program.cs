// Stand-in for the helpdesk's MonitorEmail.exe, the mail monitor that the service starts.
// Each run appends the time it ran to MonitorEmail.log beside itself, and exits.
using System;
using System.IO;

namespace MonitorEmail
{
    static class Program
    {
        static void Main()
        {
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MonitorEmail.log");
            File.AppendAllText(logFile, "MonitorEmail ran: " + DateTime.Now + Environment.NewLine);
        }
    }
}
