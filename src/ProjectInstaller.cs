/*
 * Provides the installer that install tools find through RunInstaller(true), registering the
 * service to start automatically under the LocalService account.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace HelpdeskMonitorEmailService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private System.ServiceProcess.ServiceProcessInstaller HelpdeskMonitorEmailServiceInstall;
        private System.ServiceProcess.ServiceInstaller HelpdeskMonitorEmailService;
        private System.ComponentModel.IContainer components = null;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a process installer, which sets the account, and a service installer, which sets
        /// the names and start mode, then adds both to Installers.
        /// </summary>
        private void InitializeComponent()
        {
            this.HelpdeskMonitorEmailServiceInstall = new System.ServiceProcess.ServiceProcessInstaller();
            this.HelpdeskMonitorEmailService = new System.ServiceProcess.ServiceInstaller();
            // 
            // HelpdeskMonitorEmailServiceInstall
            // 
            this.HelpdeskMonitorEmailServiceInstall.Account = System.ServiceProcess.ServiceAccount.LocalService;
            this.HelpdeskMonitorEmailServiceInstall.Password = null;
            this.HelpdeskMonitorEmailServiceInstall.Username = null;
            // 
            // HelpdeskMonitorEmailService
            // 
            this.HelpdeskMonitorEmailService.Description = "Northwind Helpdesk邮件监控服务。";
            this.HelpdeskMonitorEmailService.DisplayName = "HelpdeskMonitorEmailService";
            this.HelpdeskMonitorEmailService.ServiceName = "HelpdeskMonitorEmailService";
            this.HelpdeskMonitorEmailService.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.HelpdeskMonitorEmailServiceInstall,
            this.HelpdeskMonitorEmailService});

        }

    }
}
