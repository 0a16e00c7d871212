/*
 * Code-behind for the web-server page; it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace VelveTia.Wizard.View
{
    public partial class ConfigWebServerView : UserControl
    {
        public ConfigWebServerView()
        {
            InitializeComponent();
        }
    }
}
