/*
 * Code-behind for the finish page; it only loads its XAML through InitializeComponent and holds no
 * logic.
 */
using System.Windows.Controls;
using VelveTia.Wizard.Resources;
using VelveTia.Wizard.ViewModel;

namespace VelveTia.Wizard.View
{
    /// <summary>
    /// Interaction logic for ConfigFinishView.xaml
    /// </summary>
    public partial class ConfigFinishView : UserControl
    {
        public ConfigFinishView()
        {
            this.InitializeComponent();
        }
    }
}
