/*
 * Lazily creates one shared instance whose CloseApplication closes the current WPF application's
 * main window.
 */
using System.Windows;

namespace InvoiceSetup.UI
{
  public class ApplicationService
  {
    private static ApplicationService instance;

    public static ApplicationService Instance
    {
      get
      {
        return instance = instance ?? new ApplicationService();
      }
    }

    public void CloseApplication()
    {
      Application.Current.MainWindow.Close();
    }
  }
}
