/*
 * Final page of the setup flow. When its view loads it creates a desktop shortcut. Its only active
 * button, Complete, either launches the firmware update tool or opens the support web site,
 * depending on whether a file exists at the tool path that the progress page stored in the shared
 * container after a successful download. Both navigation targets are Undefined, and closing the
 * window is not allowed.
 */
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.Core.FirmUpdate;
using InvoiceSetup.Core.SupportSite;
using InvoiceSetup.UI.ViewModel.DispObj;
using System.IO;
using System.Windows;

using Res = InvoiceSetup.UI.Properties.Resources;


namespace InvoiceSetup.UI.ViewModel.Sub
{
    public class SetupCompleteViewModel : SubViewModelBase
    {
        public override SubViewID ViewID { get => SubViewID.SetupComplete; }

        public override SubViewID NextViewID { get => SubViewID.Undefined; }

        public override SubViewID BackViewID { get => SubViewID.Undefined; }

        /// <summary>
        /// The setter discards any value, so the title is always the completion resource.
        /// </summary>
        public override string ViewTitleName { get => Res.SETUP_COMPLETE_VIEW_TITLE; protected set { } }

        public override bool IsWindowCloseEnabled { get => false; }

        // ファームウェアアップデートツールが存在するかを表すプロパティ。
        public bool FirmUpdateToolExists => File.Exists(SetupInformationContainer.FirmUpdateToolPath);

        private RelayCommand viewLoadedCommand;
        /// <summary>
        /// The shortcut is created every time this command executes, not just once per setup.
        /// </summary>
        public RelayCommand ViewLoadedCommand => viewLoadedCommand ?? (viewLoadedCommand = new RelayCommand(() => CreateDesktopShortcut()));

        /// <summary>
        /// The Undefined buttons keep the constructor defaults of hidden and disabled; only the
        /// right Complete button is shown and enabled.
        /// </summary>
        public sealed override TransitionButtonDispObj LeftTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Undefined);

        public sealed override TransitionButtonDispObj CenterTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Undefined);

        public sealed override TransitionButtonDispObj RightTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Complete, true, true);


        public SetupCompleteViewModel(SetupInformationContainer container) : base(container) { }

        /// <summary> 完了ボタンを押した時の挙動 </summary>
        public override void OnRightTransitionButtonClickCommand()
        {
            // ファームウェアアップデートツールが存在する場合
            if (FirmUpdateToolExists)
            {
                // Passes the firmware base and update information that the progress page captured
                // together with the tool path.
                new FirmUpdateService().RunFirmUpdateTool(SetupInformationContainer.FirmUpdateToolPath, SetupInformationContainer.BaseInformation, SetupInformationContainer.UpdateInformation);
            }
            // 存在しない場合
            else
            {
                // Null-conditional access means that if no queue is selected, a null device name
                // is passed to the web site service instead of throwing.
                new ZALBEFENWebSiteService(SetupInformationContainer?.SelectedPrintQueue?.DeviceName).Open();
            }
        }

        /// <summary> デスクトップショートカットを作成する </summary>
        private void CreateDesktopShortcut()
        {
            Core.Shortcut.CreateShortcutService service = new Core.Shortcut.CreateShortcutService(SetupInformationContainer.SettingData);
            service.CreateDesktopShortcut(Res.DESKTOP_SHORTCUT_FILE_NAME);
        }
    }
}
