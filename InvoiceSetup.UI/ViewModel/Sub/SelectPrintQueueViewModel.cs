/*
 * Drives the step for choosing the print queue to set up. On Loaded it clears the selection and
 * the list. It then asks PrintQueueManager, on a worker thread, for the queues supported by the
 * standard and invoice driver data, removes duplicates with DeviceInfoComparer and adds the rest
 * on the UI thread. Finally it reselects the queue stored earlier in the container. Selecting a
 * queue enables Next, and Next writes that queue's PrintQueueExpand into the shared container
 * before MainViewModel moves to SelectPaperSize.
 */
using GalaSoft.MvvmLight.Command;
using System;
using InvoiceSetup.UI.ViewModel.DispObj;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using InvoiceSetup.Core.PrinterDriver;
using System.Linq;

namespace InvoiceSetup.UI.ViewModel.Sub
{
    /// <summary>
    /// 印刷キュー選択ViewのViewModel
    /// </summary>
    public class SelectPrintQueueViewModel : SubViewModelBase
    {
        #region Field

        /// <summary>
        /// 選択中の印刷キュー情報
        /// </summary>
        private DeviceInfoDispObj selectedDeviceInfo = null;

        /// <summary>
        /// View Loadedコマンド
        /// </summary>
        private RelayCommand viewLoadedCommand;
        #endregion

        #region Properties

        /// <summary>
        /// ViewのIDを取得する
        /// </summary>
        public override SubViewID ViewID
        {
            get
            {
                return SubViewID.SelectPrintQueue;
            }
        }

        /// <summary>
        /// 次のViewのIDを取得する
        /// </summary>
        public override SubViewID NextViewID
        {
            get
            {
                return SubViewID.SelectPaperSize;
            }
        }

        /// <summary>
        /// ひとつ前のViewのIDを取得する
        /// </summary>
        public override SubViewID BackViewID
        {
            get
            {
                return SubViewID.StartInstallation;
            }
        }

        /// <summary>
        /// ViewのTitle文字列
        /// </summary>
        public override string ViewTitleName 
        { 
            get => Properties.Resources.SELECT_PRINT_QUEUE_VIEW_TITLE;
            protected set { }
        }

        /// <summary>
        /// ウィンドウClose押下の可否
        /// </summary>
        public override bool IsWindowCloseEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 左側遷移ボタン情報
        /// </summary>
        public override TransitionButtonDispObj LeftTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Back, true, true);

        /// <summary>
        /// 中央遷移ボタン情報
        /// </summary>
        public override TransitionButtonDispObj CenterTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Next, true, false); 

        /// <summary>
        /// 右側遷移ボタン情報
        /// </summary>
        public override TransitionButtonDispObj RightTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Cancel, true, true);

        /// <summary>
        /// 表示デバイス情報格納一覧
        /// </summary>
        public ObservableCollection<DeviceInfoDispObj> DeviceInfoDispObjCollection { get; } = new ObservableCollection<DeviceInfoDispObj>();

        /// <summary>
        /// 選択中の印刷キュー情報
        /// </summary>
        public DeviceInfoDispObj SelectedDeviceInfo
        {
            get => selectedDeviceInfo;
            set
            {
                if (selectedDeviceInfo != value)
                {
                    selectedDeviceInfo = value;
                    RaisePropertyChanged(() => SelectedDeviceInfo);

                    //選択されていなければ、次のボタンは押下不能に設定する。
                    CenterTransitionButton.IsEnabled = selectedDeviceInfo != null;
                }
            }
        }

        /// <summary>
        /// View Loadedコマンド
        /// </summary>
        public RelayCommand ViewLoadedCommand
        {
            // RelayCommand receives an async lambda, so the command returns at the first await
            // while the list fills in the background.
            get => viewLoadedCommand ?? (viewLoadedCommand = new RelayCommand(
                async () => 
                {
                    //印刷キュー情報一覧の更新
                    await UpdateDeviceInfoDispObjCollection();
                }));
        }
        #endregion

        #region Constructor

        /// <summary>
        /// SelectPrintQueueViewModelのデフォルトコンストラクタ
        /// </summary>
        /// <param name="container">セットアップ情報格納コンテナ</param>
        public SelectPrintQueueViewModel(SetupInformationContainer container)
            : base(container)
        {
        }
        #endregion

        #region Method

        /// <summary>
        /// 中央遷移ボタンコマンド
        /// </summary>
        public override void OnCenterTransitionButtonClickCommand()
        {
            // The centre command can run only while its button is enabled, and the selection
            // setter ties that flag to a non-null selection.
            SetupInformationContainer.SelectedPrintQueue = SelectedDeviceInfo.PrintQueueExpand;
        }

        /// <summary>
        /// 印刷キュー情報一覧を更新する
        /// </summary>
        /// <returns></returns>
        private async Task UpdateDeviceInfoDispObjCollection()
        {
            // Setting the selection to null first also disables Next until a queue is chosen or
            // restored.
            SelectedDeviceInfo = null;
            DeviceInfoDispObjCollection.Clear();

            // The queue query runs on the thread pool so the UI stays responsive; the code below
            // runs after it completes.
            await Task.Run(() =>
            {
                var settingData = SetupInformationContainer.SettingData;

                var printQueues = PrintQueueManager.GetSupportedPrintQueues(settingData.StandardDriversData, settingData.InvoiceDriversData);
                foreach(var deviceInfoDispObj in printQueues.Select(e => new DeviceInfoDispObj(e)).Distinct(new DeviceInfoDispObj.DeviceInfoComparer()))
                {
                    // The collection bound to the view is changed on the UI thread, so each add is
                    // sent through the dispatcher, which queues it when called from the worker
                    // thread.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        DeviceInfoDispObjCollection.Add(deviceInfoDispObj);
                    });
                }
            });

            if(SetupInformationContainer.SelectedPrintQueue != null)
            {
                // Matches on DeviceName and PortEntity using ordinal string comparison. If no
                // listed queue matches, FirstOrDefault gives null and Next stays disabled.
                SelectedDeviceInfo = DeviceInfoDispObjCollection.FirstOrDefault(e => string.Equals(e.PrintQueueExpand.DeviceName, SetupInformationContainer.SelectedPrintQueue.DeviceName)
                    && string.Equals(e.PrintQueueExpand.PortEntity, SetupInformationContainer.SelectedPrintQueue.PortEntity));
            }
        }
        #endregion
    }
}
