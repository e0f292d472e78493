/*
 * Runs a heartbeat loop on its own thread: after each sleep of timeToSleep it logs the server's
 * status and the pool's connection count when saveLog is set, and it logs one closing line once it
 * leaves the loop. Stop() clears the running flag, which the loop checks only between sleeps.
 */
using System;
using Brivotix.General.Core;
using Brivotix.General.Core.Threading;
using System.Threading;
namespace Brivotix.VTSuite.Server
{
	public class ServerAlive : Brivotix.General.Core.Threading.Thread 
	{
		private int timeToSleep;
		private bool saveLog;
		private Brivotix.General.Core.Logger logger ;

		private VTSuiteServer server;

		private Brivotix.General.Core.PoolManager.PoolManager connections=null;

		private bool running = true;

		public ServerAlive(int timeToSleep, VTSuiteServer server, Brivotix.General.Core.PoolManager.PoolManager connections, bool saveLog)
		{ 
			this.timeToSleep = timeToSleep; 
			this.server = server;
			this.saveLog = saveLog;
			this.connections = connections;
			this.logger = new Brivotix.General.Core.Logger("VTSuite.Service_ServerAlive");
		}

		public void Stop()
		{
			this.running=false;
			base.stop();
		}

		public override void run()
		{
			try
			{ 
				while(this.running)
				{
					// When saveLog is false the loop still sleeps and repeats, writing nothing
					// until the closing line.
					if (saveLog)
						this.logger.Write("It's alive->"+this.server.getStatus().ToString()+" - Connections:"+this.connections.getCount()+this.connections);
					base.sleep(this.timeToSleep); 
				}
				// Reached only after Stop() clears running and the current sleep ends.
				this.logger.Write("It's downing->"+this.server.getStatus().ToString()+" - Connections:"+this.connections.getCount()+this.connections);
			}
			catch(Exception e)
			{
				this.logger.Write("Error on Thread Listening:"+e); 
			}
		}
	}
}
