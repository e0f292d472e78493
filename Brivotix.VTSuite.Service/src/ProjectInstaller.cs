/*
 * Installs the program as a Windows service that runs under the LocalSystem account and starts
 * automatically, by adding a process installer and a service installer to the installer
 * collection.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Brivotix.VTSuite.Service
{
    /// <summary>
    /// RunInstaller(true) lets installation tools such as InstallUtil find and run this installer.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller ProcessInstaller;
        private ServiceInstaller ServiceInstaller;
        private IContainer components = null;
        
        public ProjectInstaller()
        {   
            InitializeComponent();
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
            this.ProcessInstaller = new ServiceProcessInstaller();
            this.ServiceInstaller = new ServiceInstaller();
            

            this.ProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.ProcessInstaller.Password = null;
            this.ProcessInstaller.Username = null;
            
            //
            // ServiceInstaller - Installer for the service. 
            //
            this.ServiceInstaller.Description = "Brivotix - ViewTrac Service";
            this.ServiceInstaller.DisplayName = "Brivotix - ViewTrac Service";
            this.ServiceInstaller.ServiceName = "Brivotix.VTSuite.Service";
            this.ServiceInstaller.StartType = ServiceStartMode.Automatic;

            // Add the 2 installers created above to the collection of installers
            // for this process installer.
            Installers.AddRange(new System.Configuration.Install.Installer[]{this.ProcessInstaller, this.ServiceInstaller});

        }
    }
}
