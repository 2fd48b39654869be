/*
 * Drives the step where the user ticks paper sizes, each entry backed by one invoice driver record
 * from the shared setting data. On Loaded it rebuilds the list from SettingData.InvoiceDriversData
 * and subscribes to each entry. The centre Next button stays enabled only while at least one entry
 * is ticked. Pressing Next copies the ticked entries' driver data into the container's
 * InstallTargetDrivers before MainViewModel moves on to SetupProgress; Back returns to
 * SelectPrintQueue.
 */
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.UI.Presentation;
using InvoiceSetup.UI.ViewModel.DispObj;
using System.Collections.ObjectModel;
using System.Linq;

namespace InvoiceSetup.UI.ViewModel.Sub
{
    /// <summary>
    /// 用紙サイズ選択ViewのViewModel
    /// </summary>
    public class SelectPaperSizeViewModel : SubViewModelBase
    {
        #region Field

        /// <summary>
        /// View Loadedコマンド
        /// </summary>
        private RelayCommand viewLoadedCommand;

        /// <summary>
        /// 用紙画像を開くコマンド
        /// </summary>
        private RelayCommand<PaperSizeDispObj> openPaperImageCommand;
        #endregion

        #region Properties

        /// <summary>
        /// ViewのIDを取得する
        /// </summary>
        public override SubViewID ViewID
        {
            get
            {
                return SubViewID.SelectPaperSize;
            }
        }

        /// <summary>
        /// 次のViewのIDを取得する
        /// </summary>
        public override SubViewID NextViewID
        {
            get
            {
                return SubViewID.SetupProgress;
            }
        }

        /// <summary>
        /// ひとつ前のViewのIDを取得する
        /// </summary>
        public override SubViewID BackViewID
        {
            get
            {
                return SubViewID.SelectPrintQueue;
            }
        }

        /// <summary>
        /// ViewのTitle文字列
        /// </summary>
        public override string ViewTitleName 
        { 
            get => Properties.Resources.SELECT_PAPER_TYPE_VIEW_TITLE;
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
        /// View Loadedコマンド
        /// </summary>
        public RelayCommand ViewLoadedCommand
        {
            // The list is rebuilt on every Loaded event, so returning to this step re-reads
            // SettingData and replaces every entry with a new object.
            get => viewLoadedCommand ?? (viewLoadedCommand = new RelayCommand(
                () => 
                {
                    //用紙サイズ情報の更新
                    UpdatePaperSizeDispObjCollection();
                }));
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
        /// 用紙サイズDispObj情報一覧
        /// </summary>
        public ObservableCollection<PaperSizeDispObj> PaperSizeDispObjCollection { get; } = new ObservableCollection<PaperSizeDispObj>();

        /// <summary>
        /// 用紙画像を開くコマンド
        /// </summary>
        public RelayCommand<PaperSizeDispObj> OpenPaperImageCommand
        {
            get => openPaperImageCommand ?? (openPaperImageCommand = new RelayCommand<PaperSizeDispObj>(
                o =>
                {
                    var paperImageDialogService = new PaperImageDialogService();
                    // The parameter comes from the view's binding. On each click, the entry's
                    // ImagePath and Name are handed to a newly created dialog service.
                    paperImageDialogService.Show(o.ImagePath, o.Name);
                }));
        }

        /// <summary>
        /// 行数を取得する
        /// </summary>
        public int RowsCount
        {
            get
            {
                // Halves the entry count, rounding up: 5 entries give 2 + 1 = 3 rows, 4 give 2,
                // and 0 gives 0.
                var count = PaperSizeDispObjCollection.Count;
                if(count % 2 == 1)
                {
                    return (count / 2) + 1;
                }
                else
                {
                    return count / 2;
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// SelectPaperSizeViewModelのデフォルトコンストラクタ
        /// </summary>
        /// <param name="container">セットアップ情報格納コンテナ</param>
        public SelectPaperSizeViewModel(SetupInformationContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~SelectPaperSizeViewModel()
        {
            // Detaches this object's handler from each entry still in the collection.
            foreach(var o in PaperSizeDispObjCollection)
            {
                if(o != null)
                {
                    o.PropertyChanged -= OnPaperSizeDispObjPropertyChanged;
                }
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// 中央遷移ボタンコマンド
        /// </summary>
        public override void OnCenterTransitionButtonClickCommand()
        {
            // Clearing before AddRange replaces, rather than appends to, any list left from an
            // earlier pass through this step. The ticked entries keep their display order.
            // MainViewModel calls this before navigating, so the container is already filled when
            // the next step becomes current.
            SetupInformationContainer.InstallTargetDrivers.Clear();
            SetupInformationContainer.InstallTargetDrivers.AddRange(PaperSizeDispObjCollection.Where(e => e.IsSelected).Select(e => e.InvoiceDriverData));
        }

        /// <summary>
        /// 用紙サイズ情報一覧を更新する
        /// </summary>
        private void UpdatePaperSizeDispObjCollection()
        {
            PaperSizeDispObjCollection.Clear();
            // Reads the container's SettingData, which MainViewModel sets on its own Loaded event,
            // and creates one entry per invoice driver record.
            foreach (var data in SetupInformationContainer.SettingData.InvoiceDriversData)
            {
                var info = new PaperSizeDispObj(data);
                // Subscribing to every entry lets any tick change re-evaluate Next.
                info.PropertyChanged += OnPaperSizeDispObjPropertyChanged;
                PaperSizeDispObjCollection.Add(info);
            }

            // The rebuilt list starts unticked, so Next follows it rather than the old ticks.
            CenterTransitionButton.IsEnabled = PaperSizeDispObjCollection.Any(o => o.IsSelected);
        }

        /// <summary>
        /// 用紙サイズ情報情報が変更されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPaperSizeDispObjPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any checks the whole collection. With no entries, or none ticked, Next is disabled;
            // ticking one of three enables it.
            CenterTransitionButton.IsEnabled = PaperSizeDispObjCollection.Any(o => o.IsSelected);
        }
        #endregion
    }
}
