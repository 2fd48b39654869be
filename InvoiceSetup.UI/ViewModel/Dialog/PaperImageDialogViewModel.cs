/*
 * View model for the paper image preview dialog. It exposes the image path, uses the paper size
 * name as the window title, and zooms between 50 and 200 percent in steps of 10, starting at 100.
 * The scale commands are guarded so their buttons disable at the bounds, and the close command
 * hands control back to the dialog service.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.UI.Presentation;


namespace InvoiceSetup.UI.ViewModel.Dialog
{
    public class PaperImageDialogViewModel : ViewModelBase
    {
        private static readonly int MAX_SCALE_VALUE = 200;

        private static readonly int MIN_SCALE_VALUE = 50;

        private static readonly int DEFAULT_SCALE_VALUE = 100;

        private static readonly int SCALE_CHANGE = 10;

        public string ImagePath { get; }

        public string WindowTitle { get; }

        private int scaleInt = DEFAULT_SCALE_VALUE;
        public int ScaleInt
        {
            get => scaleInt;
            set
            {
                if (scaleInt != value)
                {
                    scaleInt = value;
                    RaisePropertyChanged(() => ScaleInt);
                    RaisePropertyChanged(() => ScaleDouble);
                    // Both commands' CanExecute depend on the scale, so they are queried again
                    // after every change; for example, going from 190 to 200 disables zoom in, and
                    // 60 to 50 disables zoom out.
                    ScaleDownCommand.RaiseCanExecuteChanged();
                    ScaleUpCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Scale as a factor for the view; for example, 120 becomes 1.2.
        /// </summary>
        public double ScaleDouble => ScaleInt / 100d;

        private PaperImageDialogService dialogService;

        private RelayCommand closeCommand;
        public RelayCommand CloseCommand => closeCommand ?? (closeCommand = new RelayCommand(() => dialogService.Dismiss()));

        private RelayCommand scaleDownCommand;
        public RelayCommand ScaleDownCommand => scaleDownCommand ?? (scaleDownCommand = new RelayCommand(() => { ScaleInt -= SCALE_CHANGE; }, () => ScaleInt > MIN_SCALE_VALUE));

        private RelayCommand scaleUpCommand;
        public RelayCommand ScaleUpCommand => scaleUpCommand ?? (scaleUpCommand = new RelayCommand(() => { ScaleInt += SCALE_CHANGE; }, () => ScaleInt < MAX_SCALE_VALUE));

        public PaperImageDialogViewModel(PaperImageDialogService service, string imagePath, string paperSizeName)
        {
            dialogService = service;
            ImagePath = imagePath;
            WindowTitle = paperSizeName;
        }
    }
}
