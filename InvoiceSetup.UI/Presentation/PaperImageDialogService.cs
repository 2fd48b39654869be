/*
 * Opens the paper image view as a modal dialog centred over the main window and kept out of the
 * taskbar, passing the image path and paper size name to its view model, which closes it again
 * through Dismiss.
 */
using InvoiceSetup.UI.View.Dialog;
using InvoiceSetup.UI.ViewModel.Dialog;
using System.Windows;

namespace InvoiceSetup.UI.Presentation
{
    public class PaperImageDialogService
    {
        private Window window;

        public void Show(string imagePath, string paperSizeName)
        {
            window = CreateWindow();
            window.DataContext = new PaperImageDialogViewModel(this, imagePath, paperSizeName);
            // ShowDialog blocks until the dialog is closed.
            window.ShowDialog();
        }

        private static Window CreateWindow()
        {
            return new PaperImageDialogView()
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            };
        }

        public void Dismiss() => window?.Close();
    }
}
