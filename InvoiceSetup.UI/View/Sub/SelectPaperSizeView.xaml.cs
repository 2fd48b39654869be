/*
 * User control; its constructor does nothing beyond loading the XAML markup.
 */
using System.Windows.Controls;

namespace InvoiceSetup.UI.View.Sub
{
    public partial class SelectPaperSizeView : UserControl
    {
        public SelectPaperSizeView()
        {
            InitializeComponent();
        }
    }
}
