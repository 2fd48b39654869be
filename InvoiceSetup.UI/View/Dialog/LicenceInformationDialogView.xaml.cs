/*
 * Window whose constructor only loads its XAML-defined content through InitializeComponent.
 */
using System.Windows;

namespace InvoiceSetup.UI.View.Dialog
{
    public partial class LicenceInformationDialogView : Window
    {
        public LicenceInformationDialogView()
        {
            InitializeComponent();
        }
    }
}
