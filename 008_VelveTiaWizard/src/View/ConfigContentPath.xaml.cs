/*
 * Code-behind for the content-path page; it only loads its XAML through InitializeComponent and
 * holds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using VelveTia.Wizard.ViewModel;

namespace VelveTia.Wizard.View
{
    /// <summary>
    /// Interaction logic for ConfigContentPath.xaml
    /// </summary>
    public partial class ConfigContentPath : UserControl
    {
        public ConfigContentPath()
        {
            this.InitializeComponent();
        }
    }
}
