/*
 * Starts the WPF application: after the base startup it initialises MvvmLight's DispatcherHelper
 * on the UI thread, then creates and shows the main window.
 */
using GalaSoft.MvvmLight.Threading;
using InvoiceSetup.UI.View.Main;
using System.Windows;

namespace InvoiceSetup.UI
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // SelectPrintQueueViewModel posts to the UI thread through DispatcherHelper.
            DispatcherHelper.Initialize();
            new MainWindow().Show();
        }
    }
}
