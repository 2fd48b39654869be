/*
 * User control whose constructor only builds its XAML-defined content via InitializeComponent.
 */
using System.Windows.Controls;

namespace InvoiceSetup.UI.View.Sub
{
    public partial class ConductorToWebSiteView : UserControl
    {
        public ConductorToWebSiteView()
        {
            InitializeComponent();
        }
    }
}
