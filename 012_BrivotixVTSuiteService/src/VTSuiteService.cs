using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Brivotix.VTSuite.Server;

namespace Brivotix.VTSuite.Service
{
    public class VTSuiteService : ServiceBase
    {
        Brivotix.VTSuite.Server.VTSuiteServer server;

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
            };
        }

        protected override void OnStart(string[] args)
        {   
            // Service is automatically delayed 2 min to start
             try
            {
                EventLog.WriteEntry("Starting delay on VT", EventLogEntryType.Information);
                // Blocks OnStart for 120000 ms, two minutes, so the service stays in the
                // start-pending state that whole time.
                Thread.Sleep(120000);
                EventLog.WriteEntry("Ending delay on VT", EventLogEntryType.Information);
            }
            catch (Exception)
            {
                // ignore, recommend logging exception
                EventLog.WriteEntry("Error on delay VT", EventLogEntryType.Information);
            };
            
            // Created only here, so until OnStart has run the field is null.
            server = new Brivotix.VTSuite.Server.VTSuiteServer();
            server.start();

            try
            {
                EventLog.WriteEntry("VTSuite Service Initilized", EventLogEntryType.Information);
            }
            catch (Exception)
            {
                // ignore, recommend logging exception
            };
        }

        protected override void OnStop()
        {
            // Relies on OnStart having set the server; if it never ran, this call has no instance.
            server.Stop();
            
            try
            {
                EventLog.WriteEntry("VTSuite Service Stopped", EventLogEntryType.Information);
            }
            catch (Exception)
            {
                // ignore, recommend logging exception
            };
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
            this.ServiceName = "VTSuite.Service";
            this.AutoLog = true;
        }
    }
}
