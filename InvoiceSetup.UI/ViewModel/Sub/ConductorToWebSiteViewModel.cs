/*
 * Drives the wizard step that directs the user to the support website. It opens the site using the
 * shared setting data and enables Next only after the user confirms the guidance. The right button
 * is the only one with a real type: it is Next and leads to SetupComplete. The left and centre
 * buttons are typed Undefined, so MainViewModel's navigation does nothing for them.
 */
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.Core.SupportSite;
using InvoiceSetup.UI.ViewModel.DispObj;

namespace InvoiceSetup.UI.ViewModel.Sub
{
    /// <summary>
    /// サポートサイト紹介ViewのViewModel
    /// </summary>
    public class ConductorToWebSiteViewModel : SubViewModelBase
    {
        #region Field

        /// <summary>
        /// 表示ガイド確認
        /// </summary>
        private bool confirmedUsageGuidance = false;

        /// <summary>
        /// サポートサイト起動コマンド
        /// </summary>
        private RelayCommand openSupportSiteCommand;
        #endregion

        #region Properties

        /// <summary>
        /// ViewのIDを取得する
        /// </summary>
        public override SubViewID ViewID
        {
            get
            {
                return SubViewID.ConductorToWebSite;
            }
        }

        /// <summary>
        /// 次のViewのIDを取得する
        /// </summary>
        public override SubViewID NextViewID
        {
            get
            {
                return SubViewID.SetupComplete;
            }
        }

        /// <summary>
        /// ひとつ前のViewのIDを取得する
        /// </summary>
        public override SubViewID BackViewID
        {
            get
            {
                // The left button is typed Undefined rather than Back, so MainViewModel never
                // reads this value from a press on this step.
                return SubViewID.Undefined;
            }
        }

        /// <summary>
        /// ViewのTitle文字列
        /// </summary>
        public override string ViewTitleName 
        { 
            get => Properties.Resources.CONDUCTOR_TO_WEB_VIEW_TITLE;
            // The setter is empty, so the title always comes from the resource string.
            protected set { }//何もしない
        }

        /// <summary>
        /// ウィンドウClose押下の可否
        /// </summary>
        public override bool IsWindowCloseEnabled
        {
            get
            {
                // Returns false on this step, unlike the EULA, paper size and print queue steps,
                // which return true.
                return false;
            }
        }

        /// <summary>
        /// 表示ガイド確認
        /// </summary>
        public bool ConfirmedUsageGuidance
        {
            get
            {
                return confirmedUsageGuidance;
            }
            set
            {
                if (confirmedUsageGuidance != value)
                {
                    confirmedUsageGuidance = value;
                    RaisePropertyChanged(() => ConfirmedUsageGuidance);
                    // Copies the tick into the right button's enabled flag. MainViewModel's
                    // RightTransitionButtonCommand can run only while that flag is true, so Next
                    // follows the checkbox.
                    RightTransitionButton.IsEnabled = confirmedUsageGuidance;
                }
            }
        }

        /// <summary>
        /// 左側遷移ボタン情報
        /// </summary>
        public override TransitionButtonDispObj LeftTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Undefined, false, false);

        /// <summary>
        /// 中央遷移ボタン情報
        /// </summary>
        public override TransitionButtonDispObj CenterTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Undefined, false, false);

        /// <summary>
        /// 右側遷移ボタン情報
        /// </summary>
        public override TransitionButtonDispObj RightTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Next, true, false);

        /// <summary>
        /// サポートサイト起動コマンド
        /// </summary>
        public RelayCommand OpenSupportSiteCommand
        {
            get => openSupportSiteCommand ?? (openSupportSiteCommand = new RelayCommand(
                () =>
                {
                    // A new service is built on every click from the container's current
                    // SettingData, so it uses whatever MainViewModel loaded after this object was
                    // constructed.
                    SupportWebSiteService service = new SupportWebSiteService(SetupInformationContainer.SettingData);
                    service.Open();
                }));
        }
        #endregion

        #region Constructor

        /// <summary>
        /// ConductorToWebSiteViewModelのデフォルトコンストラクタ
        /// </summary>
        /// <param name="container">セットアップ情報格納コンテナ</param>
        public ConductorToWebSiteViewModel(SetupInformationContainer container)
            : base(container)
        {
        }
        #endregion
    }
}
