/*
 * User control that only loads its XAML layout when constructed.
 */
using System.Windows.Controls;

namespace InvoiceSetup.UI.View.Sub
{
    public partial class SetupCompleteView : UserControl
    {
        public SetupCompleteView()
        {
            InitializeComponent();
        }
    }
}
