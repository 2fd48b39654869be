/*
 * User control whose constructor only calls InitializeComponent for its XAML markup.
 */
using System.Windows.Controls;

namespace InvoiceSetup.UI.View.Sub
{
    public partial class StartInstallationView : UserControl
    {
        public StartInstallationView()
        {
            InitializeComponent();
        }
    }
}
