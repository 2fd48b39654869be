/*
 * Drives the licence-agreement step, the first step MainViewModel shows. It reads license.txt once
 * at construction and exposes the text as LicenseText. The centre Next button, which leads to
 * StartInstallation, becomes usable only once the user agrees. The right button is Cancel, which
 * MainViewModel treats as closing the application.
 */
using System.IO;
using System.Reflection;
using System.Text;
using GalaSoft.MvvmLight.Command;
using InvoiceSetup.UI.Properties;
using InvoiceSetup.UI.ViewModel.DispObj;
using static InvoiceSetup.UI.ViewModel.DispObj.TransitionButtonDispObj;

namespace InvoiceSetup.UI.ViewModel.Sub
{
    /// <summary>
    /// ライセンス同意ViewのViewModel
    /// </summary>
    public class EULAViewModel : SubViewModelBase
    {
        #region Field
        /// <summary>
        /// ライセンスに同意したか否か
        /// </summary>
        private bool isLicenseAgreed = false;
        #endregion

        #region Properties

        /// <summary>
        /// ViewのIDを取得する
        /// </summary>
        public override SubViewID ViewID
        {
            get
            {
                return SubViewID.EULA;
            }
        }

        /// <summary>
        /// 次のViewのIDを取得する
        /// </summary>
        public override SubViewID NextViewID
        {
            get
            {
                return SubViewID.StartInstallation;
            }
        }

        /// <summary>
        /// ひとつ前のViewのIDを取得する
        /// </summary>
        public override SubViewID BackViewID
        {
            get
            {
                // Undefined because no step comes before this one. The left button is typed
                // Undefined, so no Back press ever reaches this value.
                return SubViewID.Undefined;
            }
        }

        /// <summary>
        /// ViewのTitle文字列
        /// </summary>
        public override string ViewTitleName { get => Resources.EULA_VIEW_TITLE; protected set { } }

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
        /// ライセンス文字列
        /// </summary>
        public string LicenseText { get; }

        /// <summary>
        /// ライセンスに同意したか否か
        /// </summary>
        public bool IsLicenseAgreed
        {
            get => isLicenseAgreed;
            set
            {
                if(isLicenseAgreed != value)
                {
                    isLicenseAgreed = value;
                    RaisePropertyChanged(() => IsLicenseAgreed);

                    // Agreeing enables the centre Next button and withdrawing agreement disables
                    // it again. MainViewModel's CenterTransitionButtonCommand requires this flag
                    // before it can run.
                    CenterTransitionButton.IsEnabled = isLicenseAgreed;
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
        public override TransitionButtonDispObj CenterTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Next, true, false);

        /// <summary>
        /// 右側遷移ボタン情報
        /// </summary>
        public override TransitionButtonDispObj RightTransitionButton { get; } = new TransitionButtonDispObj(TransitionButtonDispObj.TransitionButtonType.Cancel, true, true);

        #endregion

        #region Constructor

        /// <summary>
        /// EULAViewModelのデフォルトコンストラクタ
        /// </summary>
        /// <param name="container">セットアップ情報格納コンテナ</param>
        public EULAViewModel(SetupInformationContainer container)
            : base(container)
        {
            // Read once here, so later changes to the file on disk are not picked up.
            LicenseText = LoadLicenseText();
        }
        #endregion

        #region Method

        /// <summary>
        /// ライセンスファイルを読み込み文字列として返す
        /// </summary>
        /// <returns>ライセンス文字情報</returns>
        private string LoadLicenseText()
        {
            try
            {
                //開こうとしたライセンス文字列のパス
                string targetLicenseFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "license.txt");

                // The path is license.txt in the folder of the executing assembly, independent of
                // the current working directory. A missing file falls through to the empty result.
                if (File.Exists(targetLicenseFilePath))
                {
                    // Decoded as UTF-8. The using block closes the reader even though the method
                    // returns from inside it.
                    using (StreamReader sr = new StreamReader(targetLicenseFilePath, Encoding.UTF8))
                    {

                        return sr.ReadToEnd();
                    }
                }
            }
            catch
            {
            }
            // Reached for a missing file or for any exception raised while building the path or
            // reading, which the empty catch swallows. LicenseText is then empty.
            return string.Empty;
        }
        #endregion
    }
}
