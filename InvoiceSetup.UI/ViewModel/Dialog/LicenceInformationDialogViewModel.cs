/*
 * Backs the licence dialog with one close command, created on first access and reused, which asks
 * the owning dialog service to close its window.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.UI.Presentation;

namespace InvoiceSetup.UI.ViewModel.Dialog
{
    public class LicenceInformationDialogViewModel : ViewModelBase
    {
        private LicenceInformationDialogService dialogService;

        private RelayCommand closeCommand;

        public RelayCommand CloseCommand => closeCommand ?? (closeCommand = new RelayCommand(() => dialogService?.Dismiss()));

        public LicenceInformationDialogViewModel(LicenceInformationDialogService service)
        {
            dialogService = service;
        }
    }
}
