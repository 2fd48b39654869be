/*
 * User control that only loads its XAML content when constructed.
 */
using System.Windows.Controls;

namespace InvoiceSetup.UI.View.Sub
{
    public partial class EULAView : UserControl
    {
        public EULAView()
        {
            InitializeComponent();
        }
    }
}
