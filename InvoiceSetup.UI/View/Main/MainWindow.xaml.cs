using InvoiceSetup.UI.ViewModel.Main;
using System;
using System.Windows;
using System.Windows.Interop;

namespace InvoiceSetup.UI.View.Main
{
    public partial class MainWindow : Window
    {
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_CLOSE = 0xF060;

        public MainWindow()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        /// <summary>
        /// The title bar's close button and Alt+F4 come as SC_CLOSE and are refused while the
        /// current screen does not allow closing; the wizard's own buttons close through Close().
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND && (wParam.ToInt64() & 0xFFF0) == SC_CLOSE)
            {
                handled = (DataContext as MainViewModel)?.CurrentSubViewModel?.IsWindowCloseEnabled == false;
            }
            return IntPtr.Zero;
        }
    }
}
