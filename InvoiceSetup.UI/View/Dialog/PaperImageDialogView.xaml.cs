/*
 * Dialog window code-behind; the constructor just loads the XAML layout.
 */
using System.Windows;

namespace InvoiceSetup.UI.View.Dialog
{
    public partial class PaperImageDialogView : Window
    {
        public PaperImageDialogView()
        {
            InitializeComponent();
        }
    }
}
