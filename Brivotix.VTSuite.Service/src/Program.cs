using System.ServiceProcess;

namespace Brivotix.VTSuite.Service
{
    static class VTSuiteServiceMain
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // The array holds the services this one process hosts.
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new VTSuiteService() 
			};
            // Blocks for the life of the process, dispatching control requests to the listed
            // service.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
