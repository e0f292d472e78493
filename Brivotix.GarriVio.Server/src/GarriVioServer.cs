/*
 * Starts the service: loads the configuration from Brivotix.Config.xml next to the executable and
 * hands the same Config to a SenderFiles thread and a DeleteFiles thread, then idles in run until
 * Stop ends all three.
 */
using System;
using System.Diagnostics;
using Brivotix.GarriVio.Core;

namespace Brivotix.GarriVio.Server
{
    public class GarriVioServer : Brivotix.General.Core.Threading.Thread
    {
        private Brivotix.General.Core.Logger logger;
        bool running;
        private Config configurator;
        private SenderFiles senderFiles;
        private DeleteFiles deleteFiles;

        public GarriVioServer()
        {
            General.Core.DEBUG.setDemo(true);
            General.Core.DEBUG.setLogging(true);
            logger = new General.Core.Logger("GarriVio.Service");
            try
            {

                logger = new General.Core.Logger("GarriVio.SenderFiles");
                logger.Write("Go to read parameters");
                // A false result from load only gets logged; startup goes on with the Config as it
                // stands.
                configurator = new Config(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brivotix.Config.xml"));
                if (!configurator.load())
                {
                    logger.Write("Error loading configuration file. Loaded default values.");
                }

                // Set only after the configuration step, so if construction throws before here,
                // running stays false and run returns at once.
                this.running = true;
                logger.Write("Starting server alive");
                senderFiles = new SenderFiles(configurator);
                senderFiles.start();
                logger.Write("Starting GarriVioServer");
                deleteFiles = new DeleteFiles(configurator);
                deleteFiles.start();
            }
            catch (System.Exception e)
            {
                // This trace is the stack at the catch site; the exception's own trace is already
                // part of e.ToString().
                System.Diagnostics.StackTrace trace = new StackTrace(true);
                this.logger.Write("Error = " + e.ToString() +
                    "\r\n StackTrace =" + trace.ToString(), "GarriVioServer - GarriVioServer");
            }
        }

        public void Stop()
        {
            try
            {
                this.running = false;
                // The sender and the cleaner end with the server; either is missing when the
                // constructor failed.
                senderFiles?.Stop();
                deleteFiles?.Stop();
                base.stop();
            }
            catch (System.Exception e)
            {
                System.Diagnostics.StackTrace trace = new StackTrace(true);
                this.logger.Write("Error = " + e.ToString() +
                    "\r\n StackTrace =" + trace.ToString(), "GarriVioServer - Stop");
            }
        }

        public override void run()
        {
            try
            {
                while (running)
                {
                    // Polls running once per sleep(1000); the actual work happens on the two child
                    // threads.
                    sleep(1000);
                }
            }
            catch (System.Exception ex)
            {
                logger.Write("Error on GarriVioServer:" + ex);
            }


        }

    }
}
