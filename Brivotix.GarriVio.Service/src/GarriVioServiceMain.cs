/*
 * Entry point that registers one GarriVioService with the service control manager, which then
 * drives its start and stop.
 */
using System.ServiceProcess;

namespace Brivotix.GarriVio.Service
{

    static class GarriVioServiceMain
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] 
			{
				new GarriVioService()
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
