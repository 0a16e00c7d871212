/*
 * Registers the data service for installation tools through RunInstaller, then, after the designer
 * code builds the installers, sets the service's display name and description from
 * Utility.GetProductName.
 */
using System.ComponentModel;
using System.Configuration.Install;

using VelveTia.Common;

namespace VelveTia.DataServer
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
            this.serviceInstaller.DisplayName = Utility.GetProductName() + " Data Service";
            this.serviceInstaller.Description = Utility.GetProductName() + " data control service.";
        }

        private void ProjectInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
        }
    }
}
