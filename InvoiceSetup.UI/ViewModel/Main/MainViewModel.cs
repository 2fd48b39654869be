/*
 * Runs the setup wizard by holding one view model per step and switching CurrentSubViewModel among
 * them. Every step is built in the constructor and shares the same SetupInformationContainer,
 * which is how choices made on one step reach later ones. Settings are loaded only when the view
 * raises Loaded, so SettingData is unset before then. A left, centre or right button press first
 * runs the current step's own click hook and then acts on that button's type: Back and Next go to
 * another step, while Close, Cancel and Complete end the application. Whether a command can run
 * follows the current step's button flags, re-queried whenever the step changes or any button's
 * properties change.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.Core.Settings;
using InvoiceSetup.UI.ViewModel.Sub;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static InvoiceSetup.UI.ViewModel.DispObj.TransitionButtonDispObj;

namespace InvoiceSetup.UI.ViewModel.Main
{
    /// <summary>
    /// MainViewModelクラス
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region Field
        /// <summary>
        /// 現在のサブコントロールViewModel
        /// </summary>
        private SubViewModelBase currentSubViewModel;

        /// <summary>
        /// View Loadedコマンド
        /// </summary>
        private RelayCommand viewLoadedCommand;

        /// <summary>
        /// 左側遷移ボタンコマンド
        /// </summary>
        private RelayCommand leftTransitionButtonCommand;

        /// <summary>
        /// 中央遷移ボタンコマンド
        /// </summary>
        private RelayCommand centerTransitionButtonCommand;

        /// <summary>
        /// 右側遷移ボタンコマンド
        /// </summary>
        private RelayCommand rightTransitionButtonCommand;
        #endregion

        #region Properties

        /// <summary>
        /// サブコントロールViewModel一覧
        /// </summary>
        public List<SubViewModelBase> SubViewModels { get; } = new List<SubViewModelBase>();

        /// <summary>
        /// セットアップ情報格納コンテナ
        /// </summary>
        public SetupInformationContainer SetupInformationContainer { get; } = new SetupInformationContainer();

        /// <summary>
        /// 現在のサブコントロールViewModel
        /// </summary>
        public SubViewModelBase CurrentSubViewModel
        {
            get => currentSubViewModel;
            set
            {
                // Only a real change raises notifications. After the swap, all three commands
                // re-query CanExecute, because the buttons they read now belong to the new step.
                if (currentSubViewModel != value)
                {
                    currentSubViewModel = value;
                    RaisePropertyChanged(() => CurrentSubViewModel);

                    LeftTransitionButtonCommand.RaiseCanExecuteChanged();
                    CenterTransitionButtonCommand.RaiseCanExecuteChanged();
                    RightTransitionButtonCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// View Loadedコマンド
        /// </summary>
        public RelayCommand ViewLoadedCommand
        {
            // Created on first access and then cached, so the view binds to one instance. The
            // settings are read on the view's Loaded event rather than in the constructor.
            get => viewLoadedCommand ?? (viewLoadedCommand = new RelayCommand(
                () => 
                {
                    LoadSettingData();
                }));
        }
        /// <summary>
        /// 左側遷移ボタンコマンド
        /// </summary>
        public RelayCommand LeftTransitionButtonCommand
        {
            get => leftTransitionButtonCommand ?? (leftTransitionButtonCommand = new RelayCommand(
                () => 
                {
                    // The step's own click hook runs before navigation, so it can write its
                    // choices into the shared container while it is still current. The button type
                    // is then read from that same view model.
                    if(CurrentSubViewModel != null)
                    {
                        CurrentSubViewModel.OnLeftTransitionButtonClickCommand();
                        OnTransitionButtonCommand(CurrentSubViewModel.LeftTransitionButton.ButtonType);
                    }
                },
                () => {
                    // Executable only when a current step exists and its left button is both
                    // visible and enabled. A null at any point in the chain gives false rather
                    // than throwing.
                    return CurrentSubViewModel?.LeftTransitionButton?.IsVisible == true && CurrentSubViewModel?.LeftTransitionButton?.IsEnabled == true;
                }
                )); 
        }

        /// <summary>
        /// 中央遷移ボタンコマンド
        /// </summary>
        public RelayCommand CenterTransitionButtonCommand 
        { 
            get => centerTransitionButtonCommand ?? (centerTransitionButtonCommand = new RelayCommand(
                () => 
                {
                    if(CurrentSubViewModel != null)
                    {
                        CurrentSubViewModel.OnCenterTransitionButtonClickCommand();
                        OnTransitionButtonCommand(CurrentSubViewModel.CenterTransitionButton.ButtonType);
                    }
                },
                () => {
                    // Same rule as the left command, applied to the centre button.
                    return CurrentSubViewModel?.CenterTransitionButton?.IsVisible == true && CurrentSubViewModel?.CenterTransitionButton?.IsEnabled == true;
                }
                )); 
        }

        /// <summary>
        /// 右側遷移ボタンコマンド
        /// </summary>
        public RelayCommand RightTransitionButtonCommand
        { 
            get => rightTransitionButtonCommand ?? (rightTransitionButtonCommand = new RelayCommand(
                () => 
                {
                    if(CurrentSubViewModel != null)
                    {
                        CurrentSubViewModel.OnRightTransitionButtonClickCommand();
                        OnTransitionButtonCommand(CurrentSubViewModel.RightTransitionButton.ButtonType);
                    }
                },
                () =>
                {
                    // Same rule as the left command, applied to the right button.
                    return CurrentSubViewModel?.RightTransitionButton?.IsVisible == true && CurrentSubViewModel?.RightTransitionButton?.IsEnabled == true;
                }
                )); 
        }

        /// <summary>
        /// サブコントロールViewID一覧
        /// </summary>
        private readonly List<SubViewID> SubViewIDList = new List<SubViewID>
        {
            SubViewID.EULA,
            SubViewID.StartInstallation,
            SubViewID.SelectPrintQueue,
            SubViewID.ConductorToWebSite,
            SubViewID.SelectPaperSize,
            SubViewID.SetupProgress,
            SubViewID.SetupComplete,
        };

        /// <summary>
        /// 設定データを読み込む
        /// </summary>
        private void LoadSettingData()
        {
            //設定データの読み込み
            var data = SettingManager.Instance.LoadSettingData(null, null);

            //読み込み失敗の際はデフォルトの設定データを作成する
            if (data.succeeded)
            {
                // On success the loaded data replaces the container's SettingData, and every step
                // reads it through that shared container.
                SetupInformationContainer.SettingData = data.data;
            }
            else
            {
                // The load error in data.exception is discarded here; the wizard continues with
                // defaults and no message.
                SetupInformationContainer.SettingData = SettingData.CreateDefaultSettingData();
            }
        }
        #endregion


        #region Constructor

        /// <summary>
        /// MainViewModelのデフォルトコンストラクタ
        /// </summary>
        public MainViewModel()
        {
            // Field initializers, including SubViewIDList and the container, have already run by
            // this point, so Initialize sees the full list.
            Initialize();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~MainViewModel()
        {
            // Detaches this object's handler from the three buttons of every step, matching the
            // subscriptions made in InitializeSubViewModels.
            foreach (SubViewModelBase subViewModelBase in SubViewModels)
            {
                if (subViewModelBase != null)
                {
                    subViewModelBase.LeftTransitionButton.PropertyChanged -= OnTransitionButtonPropertyChanged;
                    subViewModelBase.CenterTransitionButton.PropertyChanged -= OnTransitionButtonPropertyChanged;
                    subViewModelBase.RightTransitionButton.PropertyChanged -= OnTransitionButtonPropertyChanged;
                }
            }
        }
        #endregion

        #region Method

        private void Initialize()
        {
            //サブコントロールViewModelの初期化
            InitializeSubViewModels();
        }

        /// <summary>
        /// サブコントロールViewModelの初期化
        /// </summary>
        private void InitializeSubViewModels()
        {
            // The order of SubViewIDList fixes the order of SubViewModels. Navigation looks steps
            // up by their ViewID, not by this position.
            foreach(var viewID in SubViewIDList)
            {
                // An ID without a matching case leaves this null, so nothing is added for it.
                SubViewModelBase subViewModelBase = null;
                switch (viewID)
                {
                    case SubViewID.EULA:
                        subViewModelBase = new EULAViewModel(SetupInformationContainer);
                        break;
                    case SubViewID.StartInstallation:
                        subViewModelBase = new StartInstallationViewModel(SetupInformationContainer);
                        break;
                    case SubViewID.SelectPrintQueue:
                        subViewModelBase = new SelectPrintQueueViewModel(SetupInformationContainer);
                        break;
                    case SubViewID.ConductorToWebSite:
                        subViewModelBase = new ConductorToWebSiteViewModel(SetupInformationContainer);
                        break;
                    case SubViewID.SelectPaperSize:
                        subViewModelBase = new SelectPaperSizeViewModel(SetupInformationContainer);
                        break;
                    case SubViewID.SetupProgress:
                        subViewModelBase = new SetupProgressViewModel(SetupInformationContainer);
                        break;
                    case SubViewID.SetupComplete:
                        subViewModelBase = new SetupCompleteViewModel(SetupInformationContainer);
                        break;
                    default:
                        break;
                }

                //見つかったViewを追加する
                if(subViewModelBase != null)
                {
                    // A change to any button of any step, current or not, makes all three commands
                    // re-query CanExecute.
                    subViewModelBase.RightTransitionButton.PropertyChanged += OnTransitionButtonPropertyChanged;
                    subViewModelBase.CenterTransitionButton.PropertyChanged += OnTransitionButtonPropertyChanged;
                    subViewModelBase.LeftTransitionButton.PropertyChanged += OnTransitionButtonPropertyChanged;
                    SubViewModels.Add(subViewModelBase);
                }
            }

            //初期のViewに移動する
            MoveToTargetSubView(SubViewID.EULA);
        }

        /// <summary>
        /// Transitionボタンのプロパティが変更されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTransitionButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-queries all three commands at once, whichever button raised the event.
            LeftTransitionButtonCommand.RaiseCanExecuteChanged();
            CenterTransitionButtonCommand.RaiseCanExecuteChanged();
            RightTransitionButtonCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Transitionボタンのコマンド
        /// </summary>
        /// <param name="transitionButtonType"></param>
        private void OnTransitionButtonCommand(TransitionButtonType transitionButtonType)
        {
            // Back and Next take their target from the current step's BackViewID or NextViewID;
            // for example, Next on the EULA step looks up StartInstallation. Close, Cancel and
            // Complete all end the application. Any other type, such as Undefined, does nothing.
            switch (transitionButtonType)
            {
                case TransitionButtonType.Back:
                    MoveToTargetSubView(CurrentSubViewModel.BackViewID);
                    break;
                case TransitionButtonType.Next:
                    MoveToTargetSubView(CurrentSubViewModel.NextViewID);
                    break;
                case TransitionButtonType.Close:
                case TransitionButtonType.Cancel:
                case TransitionButtonType.Complete:
                    //アプリケーションの終了
                    ApplicationService.Instance.CloseApplication();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 指定のViewに移動する
        /// </summary>
        /// <param name="subView"></param>
        private void MoveToTargetSubView(SubViewID subView)
        {
            //指定のViewが見つかれば移動する
            var targetSubView = SubViewModels.FirstOrDefault(e => e.ViewID == subView);
            // FirstOrDefault returns null when no step carries the ID, and the current step then
            // stays as it is. If two steps share an ID, the first in the list wins.
            if(targetSubView != null)
            {
                CurrentSubViewModel = targetSubView;
            }
        }
        #endregion
    }
}
