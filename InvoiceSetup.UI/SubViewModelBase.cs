/*
 * Defines the identifiers of the setup wizard pages and the base that the page view models derive
 * from. Each page reports its own ID, the IDs to move to for next and back (Undefined meaning no
 * target), its title, its three navigation buttons and whether the window may be closed. All pages
 * share one SetupInformationContainer, which carries data between them; for example, the progress
 * page writes firmware details that the completion page reads.
 */
using GalaSoft.MvvmLight;
using InvoiceSetup.UI.ViewModel.DispObj;

namespace InvoiceSetup.UI
{
    public enum SubViewID
    {
        // 未定義
        Undefined,
        // EULAに同意
        EULA,
        // インストール開始
        StartInstallation,
        // プリントキュー選択
        SelectPrintQueue,
        // ウェブサイトへの誘導
        ConductorToWebSite,
        // 用紙サイズ選択
        SelectPaperSize,
        // インストール中&完了
        SetupProgress,
        // セットアップ完了
        SetupComplete
    }
}

namespace InvoiceSetup.UI.ViewModel.Sub
{
    public abstract class SubViewModelBase : ViewModelBase
    {
        public SetupInformationContainer SetupInformationContainer { get; }

        public abstract SubViewID ViewID { get; }

        public abstract SubViewID NextViewID { get; }

        public abstract SubViewID BackViewID { get; }

        public abstract string ViewTitleName { get; protected set; }

        public abstract TransitionButtonDispObj LeftTransitionButton { get; }
        public abstract TransitionButtonDispObj CenterTransitionButton { get; }
        public abstract TransitionButtonDispObj RightTransitionButton { get; }

        public abstract bool IsWindowCloseEnabled { get; }

        protected SubViewModelBase(SetupInformationContainer container)
        {
            SetupInformationContainer = container;
        }

        /// <summary>
        /// Click handlers do nothing unless a page overrides them.
        /// </summary>
        public virtual void OnLeftTransitionButtonClickCommand() { }

        public virtual void OnCenterTransitionButtonClickCommand() { }

        public virtual void OnRightTransitionButtonClickCommand() { }
    }
}
