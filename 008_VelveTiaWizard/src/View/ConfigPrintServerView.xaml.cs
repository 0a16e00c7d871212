/*
 * Code-behind for a WPF user control; it only loads the control's XAML.
 */
using System.Windows.Controls;

namespace VelveTia.Wizard.View
{ 
    public partial class ConfigPrintServerView : UserControl
    {
        public ConfigPrintServerView()
        {
            InitializeComponent();
        }
    }
}
