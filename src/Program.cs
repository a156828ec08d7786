/*
 * Runs the process as a Windows service, handing one Service1 instance to the service control
 * manager.
 */
using System.ServiceProcess;

namespace HelpdeskMonitorEmailService
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] servicesToRun;
            servicesToRun = new ServiceBase[] 
			{ 
				new Service1() 
			};
            ServiceBase.Run(servicesToRun);
        }
    }
}
