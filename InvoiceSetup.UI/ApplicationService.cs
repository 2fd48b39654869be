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
        // Created on first access; every later call returns that same instance.
        ApplicationService ins = instance ?? new ApplicationService();
        instance = ins;
        return ins;
      }
    }

    public void CloseApplication()
    {
      Application.Current.MainWindow.Close();
    }
  }
}
