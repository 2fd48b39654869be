/*
 * Start page of the setup wizard. Back returns to the EULA page and Next moves to print queue
 * selection; all three buttons are shown and enabled, with the right one acting as Cancel. Its
 * license link opens the licence information dialog modally, and closing the window is allowed on
 * this page.
 */
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.UI.Presentation;
using InvoiceSetup.UI.ViewModel.DispObj;

using Res = InvoiceSetup.UI.Properties.Resources;


namespace InvoiceSetup.UI.ViewModel.Sub
{
    public class StartInstallationViewModel : SubViewModelBase
    {
        public override SubViewID ViewID { get => SubViewID.StartInstallation; }

        public override SubViewID NextViewID { get => SubViewID.SelectPrintQueue; }

        public override SubViewID BackViewID { get => SubViewID.EULA; }

        public override string ViewTitleName { get => Res.START_INSTALLATION_VIEW_TITLE; protected set { } }

        public override bool IsWindowCloseEnabled { get => true; }

        private RelayCommand licenseCommand;
        /// <summary>
        /// A new dialog service is created for each click, and Show blocks until the dialog is
        /// dismissed.
        /// </summary>
        public RelayCommand LicenseCommand => licenseCommand ?? (licenseCommand = new RelayCommand(() => new LicenceInformationDialogService().Show()));

        public sealed override TransitionButtonDispObj LeftTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Back, true, true);

        public sealed override TransitionButtonDispObj CenterTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Next, true, true);

        public sealed override TransitionButtonDispObj RightTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Cancel, true, true);


        public StartInstallationViewModel(SetupInformationContainer container) : base(container) { }
    }
}
