/*
 * Runs the GarriVio server as a Windows service. The constructor sets the service name, the stop
 * and pause support and event logging, then OnStart creates and starts a GarriVioServer and keeps
 * it in the server field, and OnStop stops that same instance. OnStop uses the instance that
 * OnStart stored, so it expects OnStart to have run first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;

namespace Brivotix.GarriVio.Service
{
    public class GarriVioService : ServiceBase
    {
        private Server.GarriVioServer server;

        private System.ComponentModel.IContainer components = null;

        public GarriVioService()
        {
            // Sets ServiceName and creates the component container before the capability flags are
            // applied.
            this.InitializeComponent();
            this.CanStop = true;
            this.CanPauseAndContinue = true;
            this.AutoLog = true;

            try
            {
                // Event log write failures are caught and ignored, so a logging problem cannot
                // make service construction fail.
                this.EventLog.WriteEntry("GarriVio Service Created", EventLogEntryType.Information);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnStart(string[] args)
        {
            // The server runs on its own thread, so OnStart returns to the service control
            // manager without waiting on its work.
            server = new Server.GarriVioServer();
            server.start();

            try
            {
                this.EventLog.WriteEntry("GarriVio Service Initilized", EventLogEntryType.Information);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnStop()
        {
            server.Stop();

            try
            {
                this.EventLog.WriteEntry("GarriVio Service Stopped", EventLogEntryType.Information);
            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal, not when called with
            // disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            this.ServiceName = "Brivotix.GarriVio.Service";
            this.AutoLog = true;
        }
    }
}
