namespace InvoiceSetup.UI.Properties {
    /// <summary>
    ///   指定された型の厳密に型指定されたリソース クラス、ルックアップされたローカライズ済みの文字列などを返します。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen
    // を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("InvoiceSetup.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   この厳密に型指定されたリソース クラスを使用して、すべてのリソース検索の
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string BACK_FUNCTION {
            get {
                return ResourceManager.GetString("BACK_FUNCTION", resourceCulture);
            }
        }

        public static string BEFORE_INSTALL_GUIDANCE_MESSAGE {
            get {
                return ResourceManager.GetString("BEFORE_INSTALL_GUIDANCE_MESSAGE", resourceCulture);
            }
        }

        public static string CANCEL_FUNCTION {
            get {
                return ResourceManager.GetString("CANCEL_FUNCTION", resourceCulture);
            }
        }

        public static string CLOSE_FUNCTION {
            get {
                return ResourceManager.GetString("CLOSE_FUNCTION", resourceCulture);
            }
        }

        public static string COMPLETE_FUNCTION {
            get {
                return ResourceManager.GetString("COMPLETE_FUNCTION", resourceCulture);
            }
        }

        public static string CONDUCTOR_TO_WEB_VIEW_TITLE {
            get {
                return ResourceManager.GetString("CONDUCTOR_TO_WEB_VIEW_TITLE", resourceCulture);
            }
        }

        public static string CONFIRMED_USAGE_GUIDANCE_FUNCTION {
            get {
                return ResourceManager.GetString("CONFIRMED_USAGE_GUIDANCE_FUNCTION", resourceCulture);
            }
        }

        public static string CONNECTION_PORT {
            get {
                return ResourceManager.GetString("CONNECTION_PORT", resourceCulture);
            }
        }

        public static string CREATE_SHORTCUT_GUIDANCE_MESSAGE {
            get {
                return ResourceManager.GetString("CREATE_SHORTCUT_GUIDANCE_MESSAGE", resourceCulture);
            }
        }

        public static string DESKTOP_SHORTCUT_FILE_NAME {
            get {
                return ResourceManager.GetString("DESKTOP_SHORTCUT_FILE_NAME", resourceCulture);
            }
        }

        public static string DEVICE_NAME {
            get {
                return ResourceManager.GetString("DEVICE_NAME", resourceCulture);
            }
        }

        public static string EULA_VIEW_TITLE {
            get {
                return ResourceManager.GetString("EULA_VIEW_TITLE", resourceCulture);
            }
        }

        public static string INSTALL_FAILED_VIEW_TITLE {
            get {
                return ResourceManager.GetString("INSTALL_FAILED_VIEW_TITLE", resourceCulture);
            }
        }

        public static string INSTALL_IN_PROGRESS_VIEW_TITLE {
            get {
                return ResourceManager.GetString("INSTALL_IN_PROGRESS_VIEW_TITLE", resourceCulture);
            }
        }

        public static string INSTALL_STANDARD_DRIVER_GUIDANCE_MESSAGE {
            get {
                return ResourceManager.GetString("INSTALL_STANDARD_DRIVER_GUIDANCE_MESSAGE", resourceCulture);
            }
        }

        public static string INSTALL_SUCCESS_VIEW_TITLE {
            get {
                return ResourceManager.GetString("INSTALL_SUCCESS_VIEW_TITLE", resourceCulture);
            }
        }

        public static string INSTALLATION_GUIDANCE_MESSAGE {
            get {
                return ResourceManager.GetString("INSTALLATION_GUIDANCE_MESSAGE", resourceCulture);
            }
        }

        public static string LICENSE_AGREEMENT_FUNCTION {
            get {
                return ResourceManager.GetString("LICENSE_AGREEMENT_FUNCTION", resourceCulture);
            }
        }

        public static string LICENSE_GUIDANCE_MESSAGE {
            get {
                return ResourceManager.GetString("LICENSE_GUIDANCE_MESSAGE", resourceCulture);
            }
        }

        public static string LICENSE_INFORMATION_DIALOG_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("LICENSE_INFORMATION_DIALOG_WINDOW_TITLE", resourceCulture);
            }
        }

        public static string LICENSE_LINK_FUNCTION {
            get {
                return ResourceManager.GetString("LICENSE_LINK_FUNCTION", resourceCulture);
            }
        }

        public static string MAIN_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("MAIN_WINDOW_TITLE", resourceCulture);
            }
        }

        public static string NEXT_FUNCTION {
            get {
                return ResourceManager.GetString("NEXT_FUNCTION", resourceCulture);
            }
        }

        public static string NOTIFY_EXECUTE_FIRM_UPDATE_MESSAGE {
            get {
                return ResourceManager.GetString("NOTIFY_EXECUTE_FIRM_UPDATE_MESSAGE", resourceCulture);
            }
        }

        public static string NOTIFY_OPEN_DOWNLOAD_SITE_MESSAGE {
            get {
                return ResourceManager.GetString("NOTIFY_OPEN_DOWNLOAD_SITE_MESSAGE", resourceCulture);
            }
        }

        public static string RECOMMEND_FIRM_UPDATE_GUIDANCE_MESSAGE {
            get {
                return ResourceManager.GetString("RECOMMEND_FIRM_UPDATE_GUIDANCE_MESSAGE", resourceCulture);
            }
        }

        public static string SELECT_PAPER_TYPE_VIEW_TITLE {
            get {
                return ResourceManager.GetString("SELECT_PAPER_TYPE_VIEW_TITLE", resourceCulture);
            }
        }

        public static string SELECT_PRINT_QUEUE_VIEW_TITLE {
            get {
                return ResourceManager.GetString("SELECT_PRINT_QUEUE_VIEW_TITLE", resourceCulture);
            }
        }

        public static string SETUP_COMPLETE_VIEW_TITLE {
            get {
                return ResourceManager.GetString("SETUP_COMPLETE_VIEW_TITLE", resourceCulture);
            }
        }

        public static string START_INSTALLATION_VIEW_TITLE {
            get {
                return ResourceManager.GetString("START_INSTALLATION_VIEW_TITLE", resourceCulture);
            }
        }

        public static string URGE_REBOOT_MESSAGE {
            get {
                return ResourceManager.GetString("URGE_REBOOT_MESSAGE", resourceCulture);
            }
        }

        public static string WEB_LINK_GUIDE_FUNCTION {
            get {
                return ResourceManager.GetString("WEB_LINK_GUIDE_FUNCTION", resourceCulture);
            }
        }

        public static string WEB_LINK_GUIDE_MESSAGE {
            get {
                return ResourceManager.GetString("WEB_LINK_GUIDE_MESSAGE", resourceCulture);
            }
        }
    }
}
