using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Brivotix.VTSuite.Server;

namespace Brivotix.VTSuite.Service
{
    public class VTSuiteService : ServiceBase
    {
        VTSuiteServer server;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// ServiceName is set in InitializeComponent, so it must run before anything that uses the
        /// event log.
        /// </summary>
        public VTSuiteService()
        {   
            InitializeComponent();
            CanStop = true;
            // Pause and continue are enabled, but no OnPause or OnContinue override is shown.
            CanPauseAndContinue = true;
            AutoLog = true;

            try
            {
                // Event log writes are wrapped so a logging failure cannot abort construction.
                EventLog.WriteEntry("VTSuite Service Created", EventLogEntryType.Information);
            }
            catch (Exception)
            {
                // ignore, recommend logging exception
            }
        }

        protected override void OnStart(string[] args)
        {   
            // Service is automatically delayed 2 min to start. The delay and the start run on a
            // background thread, so OnStart returns to the service control manager at once.
            new Thread(() =>
            {
                try
                {
                    EventLog.WriteEntry("Starting delay on VT", EventLogEntryType.Information);
                    // Sleeps 120000 ms, two minutes, before the server is created.
                    Thread.Sleep(120000);
                    EventLog.WriteEntry("Ending delay on VT", EventLogEntryType.Information);
                }
                catch (Exception)
                {
                    // ignore, recommend logging exception
                    EventLog.WriteEntry("Error on delay VT", EventLogEntryType.Information);
                }
                
                // Created only here, so until the delay has passed the field is null.
                server = new VTSuiteServer();
                server.start();

                try
                {
                    EventLog.WriteEntry("VTSuite Service Initilized", EventLogEntryType.Information);
                }
                catch (Exception)
                {
                    // ignore, recommend logging exception
                }
            }) { IsBackground = true }.Start();
        }

        protected override void OnStop()
        {
            // A stop during the delay finds no server yet; the pending start ends with the process.
            if (server != null)
                server.Stop();
            
            try
            {
                EventLog.WriteEntry("VTSuite Service Stopped", EventLogEntryType.Information);
            }
            catch (Exception)
            {
                // ignore, recommend logging exception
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
            this.ServiceName = "Brivotix.VTSuite.Service";
            this.AutoLog = true;
        }
    }
}
