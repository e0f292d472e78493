/*
 * Listens for TCP clients and hands each one to its own worker thread. The constructor loads
 * settings from an XML file beside the executable, binds the configured endpoint, registers an
 * admin user holding the connection pool and starts the heartbeat and printer-ping threads. Stop()
 * undoes this setup, and closing the socket ends the accept loop in run().
 */
using System;
using System.Net.Sockets;
using Brivotix.General.Core;
using Brivotix.General.Core.Threading;
using Brivotix.LicenseManager;
using System.Threading;
using Brivotix.VTSuite.Core;
using System.IO;
namespace Brivotix.VTSuite.Server
{
	public class VTSuiteServer : Brivotix.General.Core.Threading.Thread
	{
		private Socket server = null;
		private Brivotix.General.Core.Logger logger = null;
		private Brivotix.General.Core.Logger loggerMFP = null;
		private Brivotix.General.Core.Logger loggerIAmAlive = null;
		private bool running=false;
		private Brivotix.VTSuite.Core.Config configurator;
		private ServerAlive serverAlive;
		private MFPAlives mfpAlives;

		public VTSuiteServer()
		{
			this.logger = new Brivotix.General.Core.Logger("VTSuite.Service");
			try
			{
				this.loggerMFP = new Brivotix.General.Core.Logger("VTSuite.MFPAttendance");
				this.loggerIAmAlive = new Brivotix.General.Core.Logger("VTSuite.MFP_I_AM_ALIVE");
				this.logger.Write("Go to read parameters");

				//carga datos de configuracion
				this.configurator = new Config(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brivotix.VTSuite.Server.Config.xml"));
				// On a failed Load() startup goes on with the Config defaults.
				if (!this.configurator.Load())
					this.logger.Write("Error loading configuration file. Loaded default values.");

				DEBUG.setDemo(this.configurator.ModeDemo);
				DEBUG.setLogging(this.configurator.ModeLog);

				this.server = new Socket(this.configurator.LocalEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				try
				{
					this.server.Bind(this.configurator.LocalEndPoint);
					// int.MaxValue asks for the largest backlog; the operating system caps it at
					// its own limit.
					this.server.Listen(int.MaxValue);
				}
				catch (System.Exception e)
				{
					this.logger.Write("Error initializing service:" + e);
					// A bind or listen failure ends the whole process with exit code 1, before any
					// background thread starts.
					System.Environment.Exit(1);
				}
				// The flag is set only after a successful bind and listen, so run() never loops on
				// a dead socket.
				this.running = true;

				User user = new User("admin", "", configurator.Connections, logger);
				user.UserId = 1;
				user.GroupId = 1;

				UUser.SetUser(user);

				logger.Write("Starting server alive");
				this.serverAlive = new ServerAlive(this.configurator.ServerAliveTimeToSleep, this, configurator.Connections,this.configurator.ServerAliveActive);
				this.serverAlive.start();

				logger.Write("Starting MFPAlives");
				this.mfpAlives = new MFPAlives(this.configurator);
				this.mfpAlives.start();
			}
			catch(Exception e)
			{
				// Failures here are only logged, so the object is still built.
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
				this.logger.Write("Error = " + e.ToString() + "\r\n StackTrace =" + st.ToString() , "VTSuiteServer - VTSuiteServer");
			}
		}
		public void Stop()
		{
			try
			{
				this.running = false; 
				// The heartbeat and the printers' ping end with the server.
				this.serverAlive.Stop();
				this.mfpAlives.Stop();
				// ServerAlive keeps its own reference to the pool, so clearing this one does not
				// break the heartbeat's closing log line.
				this.configurator.Connections = null;
				this.server.Close(5000);
				this.server = null;
				this.stop();
			}
			catch(Exception e)
			{
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
				this.logger.Write("Error = " + e.ToString() + "\r\n StackTrace =" + st.ToString() , "VTSuiteServer - Stop");
			}
		}
		public override void run()
		{
			try
			{ 
				while(this.running)
				{
					
					// Accept blocks until a client connects, and the new worker then owns that
					// socket, so one slow client does not hold up the loop.
					Socket socket = this.server.Accept(); 
					(new VTSuiteServerWorker(socket,this.logger,this.loggerIAmAlive,this.configurator)).start();
				}
			}
			catch(Exception e)
			{
				// This catch also receives the exception Accept raises once Stop() closes the
				// socket, and either way the loop ends for good.
				this.logger.Write("Error on Thread Listening:"+e); 
			}
		}
	}
}
