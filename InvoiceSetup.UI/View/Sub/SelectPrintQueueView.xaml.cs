/*
 * User control whose constructor just calls InitializeComponent to build its XAML content.
 */
using System.Windows.Controls;

namespace InvoiceSetup.UI.View.Sub
{
    public partial class SelectPrintQueueView : UserControl
    {
        public SelectPrintQueueView()
        {
            InitializeComponent();
        }
    }
}
