/*
 * Runs as a Windows service that launches an external executable on a repeating timer. OnStart
 * reads the interval in seconds from the monitor_interval setting of a config file through
 * GetSettings, falling back to ten minutes, then enables the timer. Each tick starts the
 * executable hidden, and any exception from starting it is appended to a log file through
 * WriteLog. OnStop disables the timer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Timers;
using System.Xml;

namespace HelpdeskMonitorEmailService
{
    public class Service1 : ServiceBase
    {
        Timer timer1;

        private System.ComponentModel.IContainer components = null;

        public Service1()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            timer1 = new Timer();

            string file = @"C:\helpdesk_service\MonitorEmail.exe.config";
            string intervalSeconds = "";
            
            // The default is 600,000 ms (ten minutes), kept when the config file is absent or has
            // no monitor_interval entry.
            timer1.Interval = 10*60*1000;
            if (File.Exists(file))
            {
                intervalSeconds = GetSettings(file);
                if (intervalSeconds != "")
                {
                    // The setting is in seconds, so a value of 300 gives 300,000 ms.
                    timer1.Interval = int.Parse(intervalSeconds) * 1000;
                }
            }
            
            timer1.Elapsed += new System.Timers.ElapsedEventHandler(timer1_Elapsed);
            // System.Timers.Timer repeats by default, so the handler fires every interval until
            // OnStop disables the timer.
            timer1.Enabled = true;
        }

        protected override void OnStop()
        {
            timer1.Enabled = false;
        }

        /// <summary>
        /// 定时器的调用方法
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                //启动exe 程序
                ProcessStartInfo procStartInfo = new ProcessStartInfo(@"C:\helpdesk_service\MonitorEmail.exe");
                procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // The launched process is not waited on; only its handle is released, and a null
                // result is skipped by the null-conditional call.
                Process.Start(procStartInfo)?.Dispose();
            }
            catch (Exception ex)
            {
                this.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// 读取相关设置
        /// </summary>
        /// <param name="FileName">FileName</param>
        /// <returns>返回monitor_interval的值</returns>
        public string GetSettings(string FileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(FileName);
            // Looks only at direct children of configuration/appSettings, compares the key in
            // lower case and returns the value of the first match.
            foreach (XmlNode node in xmlDoc["configuration"]["appSettings"].ChildNodes)
            {
                //寻找需要的节点
                if (node.Name == "add" && node.Attributes["key"].Value.ToLower() == "monitor_interval")
                {
                    //获得该节点的值
                    return node.Attributes["value"].Value;
                }
            }
            // An empty string means no setting was found, which OnStart treats as keeping the
            // default interval.
            return "";
        }

        public void WriteLog(string msg)
        {
            try
            {
                string logFile = @"C:\helpdesk_service\servicelog.log";
                FileStream fs = new FileStream(logFile, FileMode.Append);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine("****************************************************************");
                sw.WriteLine("日期:" + System.DateTime.Now);
                sw.WriteLine("错误日志：" + msg);
                sw.WriteLine("****************************************************************");
                sw.Close();
            }
            catch
            {
                // Any error while writing the log is swallowed, so WriteLog throws no exception
                // back to the timer handler.
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

    }
}
