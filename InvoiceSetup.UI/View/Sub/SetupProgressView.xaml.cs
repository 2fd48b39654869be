/*
 * User control; the constructor just loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace InvoiceSetup.UI.View.Sub
{
    public partial class SetupProgressView : UserControl
    {
        public SetupProgressView()
        {
            InitializeComponent();
        }
    }
}
