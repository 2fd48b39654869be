/*
 * Runs the driver installation when the progress view loads and reports it through Progress,
 * HasError and the view title. On load it works out the connection target from the selected print
 * queue's port, sizes one progress step, and installs each target driver in turn. Only when every
 * driver succeeds does it download the firmware update tool, storing its details in the shared
 * container for the completion page. The right button stays disabled until all the work ends, then
 * reads Next or Close depending on HasError, and NextViewID follows the same flag.
 */
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.Core.FirmUpdate;
using InvoiceSetup.Core.PrinterDriver;
using static InvoiceSetup.Core.Settings.SettingData;
using InvoiceSetup.UI.ViewModel.DispObj;
using System.Threading.Tasks;

using Res = InvoiceSetup.UI.Properties.Resources;


namespace InvoiceSetup.UI.ViewModel.Sub
{
    public class SetupProgressViewModel : SubViewModelBase
    {
        /// <summary> プリントキューへの接続に使用する情報の組 </summary>
        ///	<remarks> Item1 = ポート名, Item2 = IPアドレス, Item3 = USBインスタンス </remarks>
        private (string, string, string) connectionInfo;

        /// <summary> 進捗が1ステップ分動いた時の値 </summary>
        private int progressChange;

        private int progress;
        /// <summary> 画面に表示するインストール状況 </summary>
        public int Progress
        {
            get => progress;
            set
            {
                if (progress != value)
                {
                    progress = value;
                    RaisePropertyChanged(() => Progress);
                }
            }
        }

        private bool hasError;
        public bool HasError
        {
            get => hasError;

            set
            {
                if (hasError != value)
                {
                    hasError = value;
                    RaisePropertyChanged(() => HasError);
                    // The label follows the error state: once HasError becomes true the right
                    // button reads Close, and NextViewID no longer leads to the web site page.
                    RightTransitionButton.ButtonType = hasError ? TransitionButtonDispObj.TransitionButtonType.Close : TransitionButtonDispObj.TransitionButtonType.Next;
                }
            }
        }

        public override SubViewID ViewID { get => SubViewID.SetupProgress; }

        public override SubViewID NextViewID { get => HasError ? SubViewID.Undefined : SubViewID.ConductorToWebSite; }

        public override SubViewID BackViewID { get => SubViewID.Undefined; }

        ///	<remarks>	全てのインストールが終わる前にBind()できないので	</remarks>
        private string viewTitleName = Res.INSTALL_IN_PROGRESS_VIEW_TITLE;
        public override string ViewTitleName
        {
            get => viewTitleName;
            protected set
            {
                if (viewTitleName != value)
                {
                    viewTitleName = value;
                    RaisePropertyChanged(() => ViewTitleName);
                }
            }
        }

        public override bool IsWindowCloseEnabled { get => false; }

        private RelayCommand viewLoadedCommand;
        /// <summary>
        /// RelayCommand takes an Action, so this async lambda returns to the view at its first
        /// await while the installation continues.
        /// </summary>
        public RelayCommand ViewLoadedCommand => viewLoadedCommand ?? (viewLoadedCommand = new RelayCommand(async () => await OnViewLoadedCommand()));

        public sealed override TransitionButtonDispObj LeftTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Undefined);

        public sealed override TransitionButtonDispObj CenterTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Undefined);

        /// <summary>
        /// Visible but disabled at first, so the user cannot leave while drivers are being
        /// installed; OnViewLoadedCommand enables it at the very end.
        /// </summary>
        public sealed override TransitionButtonDispObj RightTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Next, true);


        public SetupProgressViewModel(SetupInformationContainer container) : base(container) { }

        /// <summary>
        /// ViewがLoadされた時のコマンド
        /// </summary>
        private async Task OnViewLoadedCommand()
        {
            // ポート情報の取得
            connectionInfo = GetConnectionInfo();

            // 進捗が1ステップ分動いた時の値を取得しておく
            progressChange = GetProgressChangeValue();


            // ドライバーのインストール
            if (await SetupDrivers())
            {
                // ファームウェアアップデートツールをダウンロードする
                await DownloadFirmUpdateTool();
            }
            else
            {
                // A failed driver setup skips the firmware download and, through the HasError
                // setter, turns the right button into Close.
                HasError = true;
            }

            if (HasError)
            {
                ViewTitleName = Res.INSTALL_FAILED_VIEW_TITLE;
            }
            else
            {
                ViewTitleName = Res.INSTALL_SUCCESS_VIEW_TITLE;
            }

            // Integer step sizes leave a remainder, so the bar is forced to full here; for
            // example, two drivers give steps of 11, which reach at most 88 before this line.
            Progress = 100;

            RightTransitionButton.IsEnabled = true;
        }

        ///	<summary> 接続先の情報を戻り値のタプルにぶち込んで返す </summary>
        private (string, string, string) GetConnectionInfo()
        {
            // Only the slot that matches the port type carries the port entity and the other two
            // stay null; an unknown port type yields all nulls.
            switch (SetupInformationContainer.SelectedPrintQueue.PortType)
            {
                case PrintQueueExpand.PortTypes.NodeName:
                    return (SetupInformationContainer.SelectedPrintQueue.PortEntity, null, null);

                case PrintQueueExpand.PortTypes.IPAddress:
                    return (null, SetupInformationContainer.SelectedPrintQueue.PortEntity, null);

                case PrintQueueExpand.PortTypes.USB:
                    return (null, null, SetupInformationContainer.SelectedPrintQueue.PortEntity);
                default:
                    return (null, null, null);
            }
        }

        ///	<summary> 進捗を1ステップ進めた時のの値を計算する </summary>
        private int GetProgressChangeValue()
        {
            /// <summary> ステップ数。
            /// 単純に 対象のドライバー数 * (削除 + インストール + 依存drv削除 + drv再構成) で求める </summary>
            /// <remarks> デバイス名を書き出す操作を作って初めて5ステップの値になる </remarks>
            int stepCount = (SetupInformationContainer?.InstallTargetDrivers?.Count ?? 0) * 4 + 1;

            // This is integer division: with two target drivers stepCount is 2 * 4 + 1 = 9, and
            // each step adds 100 / 9 = 11.
            return 100 / stepCount;
        }

        /// <summary> ドライバーのセットアップを行う </summary>
        private async Task<bool> SetupDrivers()
        {
            //	戻り値
            bool driverSetupResult = true;

            // Drivers are handled one after another, and a failure does not stop the loop: later
            // drivers are still attempted, and only the returned flag records the failure.
            foreach (InvoiceDriverData driverData in SetupInformationContainer.InstallTargetDrivers)
            {
                // Each driver gets its own manager bound to its package path. Its steps run in
                // this order: remove the related package, delete matching queues, install, remove
                // the related package again, and set the device name.
                InvoiceDriverManager drvManager = new InvoiceDriverManager(driverData.DriverPackagePath, SetupInformationContainer.SettingData);

                ///	<summary> 依存するUSBリダイレクトドライバー削除の操作の結果 </summary>
                bool uninstallResult = await drvManager.UninstallRelatedMsiIfInstalled();

                // 進捗
                UpdateProgress();

                // When the related package could not be removed, the rest of this driver's steps
                // are skipped, so it adds one progress step instead of four.
                if (uninstallResult == false)
                {
                    driverSetupResult = false;
                }
                else
                {
                    ///	<summary> 一足先にプリンターの削除を行っておく</summary>
                    await drvManager.DeletePrintQueueWithMatchingConditions(driverData.DriverName, connectionInfo.Item1, connectionInfo.Item2, connectionInfo.Item3);

                    // 進捗
                    UpdateProgress();

                    // PrintQueueに登録する名前を取得する
                    string printQueueName = string.Format(driverData.QueueNameFormat, SetupInformationContainer.SelectedPrintQueue.DriverName);

                    (bool result, PrintQueueExpand printQueueExpand) msiInstallResult =
                        await drvManager.InstallDriverMsi(driverData.DriverName,
                                                          printQueueName,
                                                          connectionInfo.Item1,
                                                          connectionInfo.Item2,
                                                          connectionInfo.Item3,
                                                          SetupInformationContainer.SelectedPrintQueue.DeviceName);

                    // 進捗
                    UpdateProgress();

                    //	<summary> msiのインストールに成功したかどうか </summary>
                    if (msiInstallResult.result)
                    {
                        //	<summary> USBリダイレクトドライバーを削除する </summary>
                        await drvManager.UninstallRelatedMsiIfInstalled();

                        // デバイス名の設定を行う
                        if (!PrintQueueManager.SetDeviceName(msiInstallResult.printQueueExpand.PrintQueue.Name, SetupInformationContainer.SelectedPrintQueue.DeviceName))
                        {
                            //失敗
                            driverSetupResult = false;
                        }

                    }
                    else
                    {
                        //エラー
                        driverSetupResult = false;
                    }

                    // 進捗
                    UpdateProgress();
                }
            }

            // True only when every driver removed its related package, installed and had its
            // device name set.
            return driverSetupResult;
        }

        /// <summary> ファームウェアアップデートツールをダウンロードする </summary>
        private async Task DownloadFirmUpdateTool()
        {
            (bool isSuccess, FirmwareUpdateCheckLib.FirmBaseInformation baseInformation, FirmwareUpdateCheckLib.FirmUpdateInformation updateInformation, string toolPath, System.Exception exception) result = await new FirmUpdateService().DownloadFirmUpdateTool(SetupInformationContainer.SelectedPrintQueue.PrintQueue.Name);

            // On failure the container keeps its earlier values and HasError is not touched;
            // SetupCompleteViewModel checks FirmUpdateToolPath to choose between running the tool
            // and opening the web site.
            if (result.isSuccess)
            {
                SetupInformationContainer.BaseInformation = result.baseInformation;
                SetupInformationContainer.UpdateInformation = result.updateInformation;
                SetupInformationContainer.FirmUpdateToolPath = result.toolPath;
            }
        }

        /// <summary> インストールの状態を進める </summary>
        private void UpdateProgress()
        {
            // Depends on progressChange having been computed first in OnViewLoadedCommand; before
            // that it is zero and the bar does not move.
            Progress += progressChange;
        }
    }
}
