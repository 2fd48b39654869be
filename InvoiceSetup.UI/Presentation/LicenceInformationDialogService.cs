/*
 * Opens the licence information view as a modal dialog centred over the application's main window
 * and kept out of the taskbar, gives it a view model holding this service, and lets that view
 * model close it through Dismiss.
 */
using InvoiceSetup.UI.View.Dialog;
using InvoiceSetup.UI.ViewModel.Dialog;
using System.Windows;

namespace InvoiceSetup.UI.Presentation
{
    public class LicenceInformationDialogService
    {
        private Window window;

        public void Show()
        {
            window = CreateWindow();
            window.DataContext = new LicenceInformationDialogViewModel(this);
            window.ShowDialog();
        }

        private static Window CreateWindow()
        {
            return new LicenceInformationDialogView()
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false
            };
        }

        /// <summary>
        /// Does nothing when Show has not yet created a window.
        /// </summary>
        public void Dismiss() => window?.Close();
    }
}
