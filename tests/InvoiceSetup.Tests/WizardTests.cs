/*
 * Walks the setup wizard's screens through MainViewModel's commands. The tests cover the EULA gate
 * and back navigation, loading the shipped settings, ticking paper sizes into install targets, and
 * the support-site confirmation that leads to the completion screen. They also check the zoom
 * limits of the paper image dialog. Each test gets a fresh MainViewModel, and MoveTo jumps
 * straight to a screen instead of clicking through the ones before it.
 */
using System;
using System.Globalization;
using System.Linq;
using InvoiceSetup.UI;
using InvoiceSetup.UI.ViewModel.Dialog;
using InvoiceSetup.UI.ViewModel.DispObj;
using InvoiceSetup.UI.ViewModel.Main;
using InvoiceSetup.UI.ViewModel.Sub;
using Xunit;

namespace InvoiceSetup.Tests
{
    /// <summary>
    /// Drives MainViewModel as the main window does, on the InvoiceSetup.json and license.txt that
    /// ship beside the program, in the Japanese culture the shipped settings are for.
    /// </summary>
    [Collection(SettingFileCollection.Name)]
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor switches the culture, and put back by Dispose.
        /// </summary>
        readonly CultureInfo originalCulture = CultureInfo.CurrentCulture;
        readonly MainViewModel main;

        public WizardTests()
        {
            // Set before MainViewModel is built, because the license text and button names
            // asserted below are the Japanese ones.
            CultureInfo.CurrentCulture = new CultureInfo("ja-JP");
            main = new MainViewModel();
        }

        public void Dispose() => CultureInfo.CurrentCulture = originalCulture;

        /// <summary>
        /// Sets the current screen directly, skipping the transition commands and their checks;
        /// Single throws if the wizard holds no screen of type T or more than one.
        /// </summary>
        T MoveTo<T>() where T : SubViewModelBase
        {
            var view = main.SubViewModels.OfType<T>().Single();
            main.CurrentSubViewModel = view;
            return view;
        }

        [Fact]
        public void Eula_NextNeedsAgreement_ThenStartInstallation_AndBackReturns()
        {
            // The wizard opens on the EULA screen, and that first screen offers no way back.
            var eula = Assert.IsType<EULAViewModel>(main.CurrentSubViewModel);
            Assert.StartsWith("ソフトウェア使用許諾契約書", eula.LicenseText);
            Assert.False(main.CenterTransitionButtonCommand.CanExecute(null));
            Assert.False(main.LeftTransitionButtonCommand.CanExecute(null));

            eula.IsLicenseAgreed = true;
            Assert.True(main.CenterTransitionButtonCommand.CanExecute(null));
            main.CenterTransitionButtonCommand.Execute(null);
            Assert.IsType<StartInstallationViewModel>(main.CurrentSubViewModel);
            Assert.Equal("次へ", main.CurrentSubViewModel.CenterTransitionButton.ButtonName);

            main.LeftTransitionButtonCommand.Execute(null);
            // Back returns the same EULA instance, so its agreement state is kept and can be
            // unticked below.
            Assert.Same(eula, main.CurrentSubViewModel);

            eula.IsLicenseAgreed = false;
            Assert.False(main.CenterTransitionButtonCommand.CanExecute(null));
        }

        [Fact]
        public void ViewLoaded_LoadsTheShippedSettings()
        {
            main.ViewLoadedCommand.Execute(null);

            var settingData = main.SetupInformationContainer.SettingData;
            Assert.False(string.IsNullOrEmpty(settingData.SupportWebsiteURL));
            Assert.NotEmpty(settingData.StandardDriversData);
            // At least two invoice drivers are needed, because the paper size test ticks the entry
            // at index 1.
            Assert.True(settingData.InvoiceDriversData.Count() >= 2);
        }

        [Fact]
        public void SelectPaperSize_TickedDriversBecomeInstallTargets()
        {
            main.ViewLoadedCommand.Execute(null);
            var paperSize = MoveTo<SelectPaperSizeViewModel>();

            paperSize.ViewLoadedCommand.Execute(null);
            // There is one entry per invoice driver in the same order, none ticked at first, so
            // Next starts disabled.
            Assert.Equal(main.SetupInformationContainer.SettingData.InvoiceDriversData.Select(e => e.PaperSizeName), paperSize.PaperSizeDispObjCollection.Select(e => e.Name));
            Assert.False(main.CenterTransitionButtonCommand.CanExecute(null));

            var ticked = paperSize.PaperSizeDispObjCollection[1];
            ticked.IsSelected = true;
            Assert.True(main.CenterTransitionButtonCommand.CanExecute(null));
            main.CenterTransitionButtonCommand.Execute(null);

            Assert.IsType<SetupProgressViewModel>(main.CurrentSubViewModel);
            // Only the ticked entry's driver becomes an install target.
            Assert.Equal(new[] { ticked.InvoiceDriverData }, main.SetupInformationContainer.InstallTargetDrivers);

            // Going back and on again replaces the targets rather than adding to them.
            MoveTo<SelectPaperSizeViewModel>();
            main.CenterTransitionButtonCommand.Execute(null);
            Assert.Single(main.SetupInformationContainer.InstallTargetDrivers);

            // Loading the view again rebuilds the list unticked, so Next is off again.
            MoveTo<SelectPaperSizeViewModel>();
            paperSize.ViewLoadedCommand.Execute(null);
            Assert.False(main.CenterTransitionButtonCommand.CanExecute(null));
        }

        [Fact]
        public void SupportSite_NextNeedsConfirmation_ThenSetupComplete()
        {
            var supportSite = MoveTo<ConductorToWebSiteViewModel>();
            // Neither the right nor the left button is available until the usage guidance is
            // confirmed.
            Assert.False(main.RightTransitionButtonCommand.CanExecute(null));
            Assert.False(main.LeftTransitionButtonCommand.CanExecute(null));

            supportSite.ConfirmedUsageGuidance = true;
            Assert.True(main.RightTransitionButtonCommand.CanExecute(null));
            main.RightTransitionButtonCommand.Execute(null);

            var complete = Assert.IsType<SetupCompleteViewModel>(main.CurrentSubViewModel);
            // The completion screen refuses closing, so MainWindow's SC_CLOSE hook marks the
            // title-bar close and Alt+F4 as handled there.
            Assert.False(complete.IsWindowCloseEnabled);
            Assert.Equal("完了", complete.RightTransitionButton.ButtonName);
        }

        [Fact]
        public void PaperImageDialog_ZoomStopsAt50And200()
        {
            // The dialog's view model is built on its own, without showing the dialog view.
            var dialog = new PaperImageDialogViewModel(null, "A4.png", "A4");

            while (dialog.ScaleDownCommand.CanExecute(null)) dialog.ScaleDownCommand.Execute(null);
            // Each loop steps until the command disables itself; the lower limit is 50, where
            // ScaleDouble is 50 / 100 = 0.5.
            Assert.Equal((50, 0.5), (dialog.ScaleInt, dialog.ScaleDouble));

            while (dialog.ScaleUpCommand.CanExecute(null)) dialog.ScaleUpCommand.Execute(null);
            // The upper limit is 200, which gives a ScaleDouble of 2.0.
            Assert.Equal((200, 2.0), (dialog.ScaleInt, dialog.ScaleDouble));
        }
    }
}
