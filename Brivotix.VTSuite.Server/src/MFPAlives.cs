using System;
using System.Net.NetworkInformation;
using Brivotix.General.Core;
using Brivotix.General.Core.Threading;
using System.Threading;
using Brivotix.VTSuite.Core;
using System.IO;
using System.Collections;
using System.Text;
namespace Brivotix.VTSuite.Server
{
	/// <summary>
	/// Pings every address listed in the configured IP file on a loop and logs one line of reply
	/// statuses per round.
	/// </summary>
	public class MFPAlives : Brivotix.General.Core.Threading.Thread 
	{
		private Config configurator;
		private ArrayList IPs ;
		private Brivotix.General.Core.Logger logger ;
		private bool running=false;

		public MFPAlives(Config configurator)
		{ 
			this.configurator = configurator;
			this.logger = new Brivotix.General.Core.Logger("VTSuite.MFPAlives");
			IPs = new ArrayList();
			// The file the settings name as MFPMonitorIPFile; the thread loops only when it exists.
			if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.configurator.MFPMonitorIPFile)))
			{
				logger.Write("No IP File. Please create " + this.configurator.MFPMonitorIPFile + " file, write MFP IP Address, each for line.");
			}
			else
			{
				foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.configurator.MFPMonitorIPFile)))
					IPs.Add(line);
				// Without the file running stays false, so run() returns at once after start().
				this.running=true;
				logger.Write("MFPAlives created!");
			}
		}
		public void Stop()
		{
			this.running=false;
			base.stop();
		}
		public void doPing()
		{
			Ping sender = new Ping();
			PingOptions options = new PingOptions();

			// Use the default Ttl value which is 128, 
			// but change the fragmentation behavior.
			options.DontFragment = true;

			// Create a buffer of 32 bytes of data to be transmitted. 
			string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
			byte[] buffer = System.Text.Encoding.ASCII.GetBytes(data);
			int timeout = 120;
			
			string text = "[";
			// An address that throws is logged and left out of the bracketed list, so entries no
			// longer line up with lines of the file.
			foreach(string ip in IPs)
			{
				try
				{
					PingReply reply = sender.Send(ip, timeout, buffer, options);
					text += reply.Status.ToString()+",";
				}
				catch(Exception e)
				{
					logger.Write("error doPing:"+e);
				}
			}
			text+="]";
			logger.Write(text);
			sender.Dispose();
		}

		public override void run()
		{
			try
			{
				while (this.running)
				{
					if (configurator.MFPMonitorActive)
						this.doPing(); 
					// Sleeps even when monitoring is off, so MFPMonitorActive is checked again
					// every interval.
					base.sleep(this.configurator.MFPMonitorTimeToSleep); 
				}
			}
			catch (Exception e)
			{

				this.logger.Write("Error MFPAlives.run:" + e); 

			}
		}
	}
}
