/*
 * Registers the service with Windows at install time: a process installer sets the LocalSystem
 * account and a service installer sets the names and the automatic start, and both are added to
 * Installers so installation tools run them together.
 */
using System.Configuration.Install;
using System.ServiceProcess;

namespace Brivotix.GarriVio.Service
{
    /// <summary>
    /// RunInstaller(true) lets installation tools discover and run this installer.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller ProcessInstaller;
        private ServiceInstaller ServiceInstaller;
        private System.ComponentModel.IContainer components = null;

        public ProjectInstaller()
        {
            // Both installer fields stay null until this call fills them.
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// LocalSystem needs no user name or password, so both are left null.
        /// </summary>
        private void InitializeComponent()
        {
            this.ProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.ServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // ProcessInstaller
            // 
            this.ProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.ProcessInstaller.Password = null;
            this.ProcessInstaller.Username = null;
            // 
            // ServiceInstaller
            // 
            this.ServiceInstaller.Description = "Brivotix - GarriVio Service";
            this.ServiceInstaller.DisplayName = "Brivotix - GarriVio Service";
            this.ServiceInstaller.ServiceName = "Brivotix.GarriVio.Service";
            this.ServiceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.ProcessInstaller,
            this.ServiceInstaller});
        }
    }
}
