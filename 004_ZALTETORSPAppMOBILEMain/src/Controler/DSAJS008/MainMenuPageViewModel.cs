/*
 * Drives the main menu screen. Three bound flags switch the screen between three panes: the menu,
 * the about-this-app pane and the license pane. Buttons open configured URLs in the external
 * browser, move to the settings screen or close the modal, and start the logout sequence. The
 * constructor registers each button handler under a string key. InitializeAsync must run before
 * InitialProcessingStartAsync, OnFocused, DialogResult or logout, because it creates the
 * ModelInstance those calls use. Logout is a chain of callbacks: confirmation popup, LogOutOK,
 * optional device unregistration, the model's logout call, then the SE_LogoutProcessing self
 * event, which either opens an external logout page and waits in OnResume or shows the final
 * confirmation dialog.
 */
using System.Reflection;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.MOBILE.Common.Services;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Models.DSAJS007;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;
using System.Net.Http;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using Mopups.Services;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008
{
    /// <summary>
    ///  メインメニュー ビューモデル クラス
    /// </summary>
    public class MainMenuPageViewModel : BusinessViewModel
    {
        #region 定数
        /// <summary>
        /// 各操作名_各種設定
        /// </summary>
        public const string OP_BTN_NAME_BASIC_CONDITION_SETTING = "各種設定";

        /// <summary>
        /// 操作名_よくあるご質問
        /// </summary>
        public const string OP_BTN_NAME_FREQUENTLY_ASKED_QUESTIONS = "よくあるご質問";

        /// <summary>
        /// 操作名_お問い合わせ
        /// </summary>
        public const string OP_BTN_NAME_CONTACT_US = "お問い合わせ";

        /// <summary>
        /// 操作名_利用規約
        /// </summary>
        public const string OP_BTN_NAME_TERMS = "利用規約";

        /// <summary>
        /// 操作名_ログアウト
        /// </summary>
        public const string OP_BTN_NAME_LOGOUT = "ログアウト";

        /// <summary>
        /// 各操作名_ライセンス
        /// </summary>
        public const string OP_BTN_NAME_ABOUT_COPYRIGHT = "ライセンス";

        /// <summary>
        /// ログアウト「はい」ボタン押下
        /// </summary>
        public const string OP_BTN_NAME_LOGOUT_YES = "はい";

        /// <summary>
        /// ログアウト「いいえ」ボタン押下
        /// </summary>
        public const string OP_BTN_NAME_LOGOUT_NO = "いいえ";

        /// <summary>
        /// 各操作名_このアプリ
        /// </summary>
        public static readonly string OP_BTN_NAME_ABOUT_EKINET = "えきねっと（Webサイト）";

        /// <summary>
        /// Caption that SetEntityInfomation assigns to TextMypage for members and non-members
        /// alike.
        /// </summary>
        public static readonly string OP_BTN_NAME_ABOUT_MYPAGE = "えきねっとマイページ（Webサイト）";

        public static readonly string OP_BTN_NAME_ABOUT_MYPAGE_JRE = "えきねっとマイページ（Webサイト）\n（JRE IDへの切替はこちら）";

        public static readonly string OP_BTN_NAME_ABOUT_JREID_MYPAGE = "JRE IDマイページ（Webサイト)";

        /// <summary>
        /// Concatenating Environment.NewLine does not give a compile-time constant, so this caption
        /// must be static readonly rather than const; the line break matches the running platform.
        /// </summary>
        public static readonly string OP_BTN_NAME_ABOUT_THIS_APP = "このアプリについて" + Environment.NewLine + "（アプリバージョン）";

        /// <summary>
        /// 検索操作名
        /// </summary>
        public const string OP_NAME_BASIC_CONDITION_SETTING = "基本条件設定ボタン押下";

        /// <summary>
        /// Query string that SE_LogoutProcessing appends to the logout endpoint URL, naming a
        /// custom-scheme callback as back_url; because it starts with "?", the configured endpoint
        /// must not already carry a query string.
        /// </summary>
        public const string BACK_URL = "?back_url=ekinetmobilelogout://callback";
        #endregion

        #region プロパティ文字列

        /// <summary>
        /// Backing fields for the three pane flags; every method in this class that sets them sets
        /// all three, with exactly one true.
        /// </summary>
        private bool _visibleMenu;
        private bool _visibleThisPage;
        private bool _visibleLicense;

        #endregion

        /// <summary>
        /// These three flags coordinate the external logout. SE_LogoutProcessing sets _logOutFlg,
        /// LogOutProcess (the callback handed to the logout process) sets _redirectFlg, and
        /// OnResume sets _onResumeFlg and then waits in IsLogoutSuccess until both of the last two
        /// are true.
        /// </summary>
        public bool _onResumeFlg = false;
        public bool _redirectFlg = false;
        public bool _logOutFlg = false;
        #region プロパティ

        /// <summary>
        /// 大枠ビューモデルにメニュー部を非表示にするように指示する
        /// </summary>
        public bool visibleMenu
        {
            // The setter raises the change notification on every assignment, even when the value
            // is unchanged.
            set
            {
                _visibleMenu = value;
                OnPropertyChanged(nameof(visibleMenu));
            }
            get
            {
                return _visibleMenu;
            }
        }

        /// <summary>
        /// 大枠ビューモデルにこのアプリ内容部を非表示にする指示する
        /// </summary>
        public bool visibleThisPage
        {
            set
            {
                _visibleThisPage = value;
                OnPropertyChanged(nameof(visibleThisPage));
            }
            get
            {
                return _visibleThisPage;
            }
        }

        /// <summary>
        /// 大枠ビューモデルにライセンス内容部を非表示にする指示する
        /// </summary>
        public bool VisibleLicense
        {
            // Capitalized unlike the other two pane flags; nameof ties the notification to this
            // exact name, so bindings must use it.
            set
            {
                _visibleLicense = value;
                OnPropertyChanged(nameof(VisibleLicense));
            }
            get
            {
                return _visibleLicense;
            }
        }

        #endregion

        #region バインディング情報

        /// <summary>
		/// バインディング情報
		/// </summary>
		private MainMenuPageEntity _BindingEntity;

        /// <summary>
        /// バインディング情報クラスのプロパティ
        /// </summary>
        public MainMenuPageEntity BindingEntity
        {
            get
            {
                return _BindingEntity;
            }
            // Replacing the whole entity raises one notification; changes made to the entity's own
            // members are not raised here.
            set
            {
                _BindingEntity = value;
                OnPropertyChanged(nameof(BindingEntity));
            }
        }

        #endregion

        #region バインディング情報

        /// <summary>
        /// 通信クラス
        /// </summary>
        private MainMenuPageModel ModelInstance = null;

        #endregion

        /// <summary>
        /// ログアウト通信失敗エラーメッセージ
        /// </summary>
        private const string ERROR_LOGOUTSEQUENCEERROR = "Error_LogoutSequenceError";

        /// <summary>
        /// ログアウト遷移
        /// </summary>
        private const string SELF_EVENT_LOGOUT_PROCESSING = "SE_LogoutProcessing";

        #region Constructor

        /// <summary>
        /// コンストラクタ（）
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        public MainMenuPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            // Screen id for this view model; it appears in log lines, is written to
            // DtaScrStt.TransitionParent and is recorded in the operation log.
            ViewModelScreenId = "DSAJS008";

            // メニュークローズ
            AddCommandFunctionTableBtn("btnCloseMenu", ExecButtonFunction(btnCloseMenu_OnClicked));
            // このアプリについて
            AddCommandFunctionTableBtn("btnThisApp", btnThisApp_OnClicked);
            // よくあるご質問
            AddCommandFunctionTableBtn("btnFrequentlyAskedQuestions", btnFrequentlyAskedQuestions_OnClicked);
            // 利用規約
            AddCommandFunctionTableBtn("btnTerms", btnTerms_OnClicked);
            // 各種設定
            AddCommandFunctionTableBtn("btnAppSetting", ExecButtonFunction(btnAppSetting_OnClicked));
            // お問合せ
            AddCommandFunctionTableBtn("btnContactUs", btnContactUs_OnClicked);
            // ログアウト
            AddCommandFunctionTableBtn("btnLogOut", ExecButtonFunction(btnLogOut_OnClicked));
            // ライセンス
            AddCommandFunctionTableBtn("btnlicense", btnlicense_OnClicked);
            // プライバシーポリシー
            AddCommandFunctionTableBtn("BtnPrivacyPolicy", OnPrivacyPolicyClicked);
            // えきねっとリンク
            AddCommandFunctionTableBtn("BtnLinkEkinet", OnEkinetClicked);
            // えきねっとマイページ
            AddCommandFunctionTableBtn("BtnLinkMypage", OnMypageClicked);
            // JRE IDマイページリンク
            AddCommandFunctionTableBtn("BtnLinkJreidMypage", OnJreIdMypageClicked);
            // 戻る
            AddCommandFunctionTableBtn("btnBackPage", btnBackPage_OnClicked);

            // ログアウトに失敗した場合
            AddCommandFunctionTable(ERROR_LOGOUTSEQUENCEERROR, Error_LogoutSequenceError);
            // ログアウト成功時、遷移させる
            AddCommandFunctionTable(SELF_EVENT_LOGOUT_PROCESSING, SE_LogoutProcessing);


        }

        #endregion

        #region メソッド

        /// <summary>
        /// 業務エラー処理
        /// </summary>
        /// <param name="aWebApiErrorCode">WebAPIエラーコード</param>
        /// <param name="aApiKey">APIキー</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "]BusinessErrorHandlingProcess( " + aWebApiErrorCode.ToString() + " , " + aApiKey + " )");
            // Read before the branches because the timeout case chooses its dialog from the screen
            // that led here.
            var dta = localDataStore.GetDataStore<DtaScrStt>();

            // AI-005 and AI-152 are checked before the timeout test, so they get their own
            // handling whatever the error code.
            if (aApiKey == "AI-005")
            {
                BusinessErrornDialog_DeviceRegistrationError(string.Empty, "ホーム画面に戻る", 0, 1);
                return;
            }
            if (aApiKey == "AI-152")
            {
                // The handler is async void, so this method returns before its dialog has been
                // awaited.
                BusinessErrorHandlingProcessForAPI152(aWebApiErrorCode, aApiKey);
                return;
            }
            // タイムアウト
            if (aWebApiErrorCode == -101)
            {
                // When the menu was reached from DSAJS007, only an AI-006 timeout offers a retry,
                // with dialog id ERR_TIMEOUT, which DialogResult answers by rerunning
                // initialization; timeouts from any other API there go to the base handling.
                if (dta.TransitionParent == "DSAJS007")
                {
                    if (aApiKey == "AI-006")
                    {
                        BusinessErrornDialog_TimeOut("再試行", "ホーム画面に戻る", (int)eDialog.ERR_TIMEOUT, 1);
                        return;
                    }
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    return;
                }

                // 遷移元画面に応じた戻るボタン文言
                string backButtonText = string.Empty;
                // Any unlisted parent leaves the first button text empty. For example, a timeout
                // after arriving from DSAJS201 shows a button back to the application list, with
                // dialog id APP_ERR_ALERT, which DialogResult handles by closing this modal.
                switch (dta.TransitionParent)
                {
                    case "DSAJS401":
                        backButtonText = "お気に入り列車一覧画面に戻る";
                        break;
                    case "DSAJS102":
                        backButtonText = "検索条件入力画面に戻る";
                        break;
                    case "DSAJS201":
                        backButtonText = "申込一覧画面に戻る";
                        break;
                    case "DSAJS006":
                        backButtonText = "お知らせ一覧画面に戻る";
                        break;
                }
                BusinessErrornDialog_TimeOut(backButtonText, "ホーム画面に戻る", (int)eDialog.APP_ERR_ALERT, 1);
                return;
            }
            // Errors that are not timeouts and not one of the two special API keys get the base
            // class handling.
            base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
        }

        /// <summary>
        /// AI-152の業務エラー処理
        /// </summary>
        /// <param name="aWebApiErrorCode">WebAPIエラーコード</param>
        /// <param name="aApiKey">APIキー</param>
        private async void BusinessErrorHandlingProcessForAPI152(int aWebApiErrorCode, string aApiKey)
        {
            // On a timeout this shows a retry dialog with id 152, which DialogResult maps to
            // repeating the logout call; any other error code shows the termination dialog with
            // comment 018060.
            if (aWebApiErrorCode == -101)
            {
                BusinessErrornDialog_TimeOut(string.Empty, "再試行", 0, 152);
            }
            else
            {
                await AppTerminationDialogDisplay(localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018060"), string.Empty);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="navigationData">ナビゲーションデータ</param>
        public override Task InitializeAsync(object navigationData)
        {
            // Creates the model that every later server call goes through;
            // InitialProcessingStartAsync, OnFocused, DialogResult and LogOutOK dereference
            // ModelInstance, so they need this to have run first.
            ModelInstance = new MainMenuPageModel(this, ViewModelScreenId);

            // The entity is built from the stores only here; OnFocused does not rebuild it.
            BindingEntity = SetEntityInfomation();

            // The page always opens on the menu pane.
            visibleMenu = true;
            visibleThisPage = false;
            VisibleLicense = false;
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// 初期処理開始(通信処理もここに記載)
        /// </summary>
        public override Task InitialProcessingStartAsync()
        {
            // Starts the model's initialization exchange with
            // Evnt_InitializeCommunicationCompleted as its completion callback; the call is not
            // awaited before the base task is returned.
            ModelInstance.BusinessInitializationProcessing(Evnt_InitializeCommunicationCompleted);
            return base.InitialProcessingStartAsync();
        }

        /// <summary>
        /// ページ表示時イベント
        /// </summary>
        public override void OnFocused()
        {
            base.OnFocused();

            // Reruns the same initialization exchange on every focus event, not just the first.
            ModelInstance.BusinessInitializationProcessing(Evnt_InitializeCommunicationCompleted);
        }

        /// <summary>
        /// 戻るボタンタップでメニュー部へ戻るイベント
        /// </summary>
        private async Task btnBackPage_OnClicked()
        {
            // Returns to the menu pane from either sub-pane.
            visibleMenu = true;
            visibleThisPage = false;
            VisibleLicense = false;
            // Task.FromResult completes at once; it only gives the async method something to
            // await.
            await Task.FromResult(false);
        }

        /// <summary>
        /// メニュークローズボタン押下
        /// </summary>
        private async Task btnCloseMenu_OnClicked()
        {
            // 画面ステータス設定
            UpdateScreenStatusInformation(nameof(btnCloseMenu_OnClicked));

            // メインメニュー画面を閉じる
            await navigationService.PopModalAsync(true);
        }

        /// <summary>
        /// このアプリ ボタン押下
        /// </summary>
        private async Task btnThisApp_OnClicked()
        {
            // Shows the about-this-app pane and hides the other two.
            visibleMenu = false;
            visibleThisPage = true;
            VisibleLicense = false;
            await Task.FromResult(false);
        }

        /// <summary>
        ///  利用規約ボタン押下
        /// </summary>
        private async Task btnTerms_OnClicked()
        {
            var url_setting = localDataStore.GetDataStore<UrlSetting>();
            // The key must exist in UrlSetting, because .Url is read directly off the lookup
            // result with no null check.
            string TermOfServiceUrl = url_setting.GetUrlSettingData("DSAJS008-IF-TermsService").Url;

            // URLを取得して、外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(TermOfServiceUrl);
        }

        /// <summary>
        ///  よくあるご質問ボタン押下
        /// </summary>
        private async Task btnFrequentlyAskedQuestions_OnClicked()
        {
            var url_setting = localDataStore.GetDataStore<UrlSetting>();
            // Same lookup-and-launch pattern as the terms handler, using the question-page key.
            string InquiryUrl = url_setting.GetUrlSettingData("DSAJS008-IF-Question").Url;

            // URLを取得して、外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(InquiryUrl);
        }

        /// <summary>
        ///  お問い合わせボタン押下
        /// </summary>
        private async Task btnContactUs_OnClicked()
        {
            var url_setting = localDataStore.GetDataStore<UrlSetting>();
            string InquiryUrl = url_setting.GetUrlSettingData("DSAJS008-IF-Inquiry").Url;

            // URLを取得して、外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(InquiryUrl);
        }

        /// <summary>
        ///  各種設定ボタン押下
        /// </summary>
        private async Task btnAppSetting_OnClicked()
        {
            // 画面ステータス設定
            UpdateScreenStatusInformation(nameof(btnAppSetting_OnClicked));

            // DTC→IFDATA設定
            SetDtcIfdataParam();

            // 基本条件設定画面へ
            await navigationService.NavigateModalViewAsync<BasicConditionSettingPageViewModel>();
        }

        /// <summary>
        ///  「ログアウト」ボタン押下
        /// </summary>
        private async Task btnLogOut_OnClicked()
        {
            // 表示アラートダイアログ生成
            var pupup = new PopUpAlertDlog(
                string.Empty,
                GetLogoutMessage(),
                OP_BTN_NAME_LOGOUT_NO,
                OP_BTN_NAME_LOGOUT_YES,
                LogOutNG,
                LogOutOK,
                ShowSystemAlertDialog);

            // ポップアップモーダル表示
            await Mopups.Services.MopupService.Instance.PushAsync(pupup, true);
        }

        /// <summary>
        /// 「ログアウト」NG処理
        /// </summary>
        private void LogOutNG()
        {
            // Cancel only restores IsPageEnable; no server call has been made at this point.
            IsPageEnable = true;
        }

        /// <summary>
        ///  ライセンスボタン押下
        /// </summary>
        private async Task btnlicense_OnClicked()
        {
            // Shows the license pane; its text was loaded into BindingEntity at initialization.
            visibleMenu = false;
            visibleThisPage = false;
            VisibleLicense = true;
            await Task.FromResult(false);
        }

        /// <summary>
        ///  プライバシーポリシー押下
        /// </summary>
        private async Task OnPrivacyPolicyClicked()
        {
            // If the key is missing, the empty string is still passed to the browser launcher. The
            // lookup runs twice: once for the check and once for the value.
            string PrivacyPolicyUrl = string.Empty;
            if (localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-PrivacyPolicy") != null)
            {
                PrivacyPolicyUrl = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-PrivacyPolicy").Url;
            }
            // URLを取得して、外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(PrivacyPolicyUrl);
        }

        /// <summary>
        ///  えきねっと（リンク）押下
        /// </summary>
        private async Task OnEkinetClicked()
        {
            // Same null-checked lookup as the privacy policy handler, with its own key.
            string EkinetWebUrl = string.Empty;
            if (localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-EkinetWeb") != null)
            {
                EkinetWebUrl = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-EkinetWeb").Url;
            }
            // URLを取得して、外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(EkinetWebUrl);
        }

        /// <summary>
        ///  えきねっとマイページ（リンク）押下
        /// </summary>
        private async Task OnMypageClicked()
        {
            // Same null-checked pattern; this link is shown whatever the membership.
            string EkinetMypageUrl = string.Empty;
            if (localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-MypageWeb") != null)
            {
                EkinetMypageUrl = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-MypageWeb").Url;
            }
            // URLを取得して、外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(EkinetMypageUrl);
        }

        /// <summary>
        ///  JRE IDマイページ（リンク）押下
        /// </summary>
        private async Task OnJreIdMypageClicked()
        {
            // Same null-checked pattern; SetEntityInfomation shows this link only to members.
            string EkinetJrdMypageUrl = string.Empty;
            if (localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-JreIdMyPageWeb") != null)
            {
                EkinetJrdMypageUrl = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-JreIdMyPageWeb").Url;
            }
            // URLを取得して、外部ブラウザで開く
            await navigationService.ExecuteLaunchExternalBrowserAsync(EkinetJrdMypageUrl);
        }

        /// <summary>
        /// 「ログアウト」処理
        /// </summary>
        private void LogOutOK()
        {
            // Disables the page for the whole sequence and turns off push reception in the device
            // store before any server call.
            IsPageEnable = false;
            PushNotificationReceptionNecessitySetting();

            //LLAPI003(ログアウトの可否判定)
            if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtdDvInfo>().DeviceToken))
            {
                // With no stored device token there is nothing to unregister, so the sequence goes
                // straight to the model's logout call. Its callback CallBackDeviceLogOut then
                // raises SE_LogoutProcessing.
                ModelInstance.IceWallLogOutProcessing(CallBackDeviceLogOut);
            }
            else
            {
                // デバイス連携解除
                BusinessCommon.Sub.SubFunction.CLCSST01_SUB01_DeviceRegistration(ModelInstance, CallBackDeviceRegistration);
            }
        }

        /// <summary>
        /// 通信失敗処理
        /// </summary>
        private async Task Error_LogoutSequenceError()
        {
            // ログイン処理途中中断確認メッセージ
            string msg = localDataStore.GetDataStore<CommentSetting>().GetCommentStore("010076");
            // For this case UpdateScreenStatusInformation stores ErrCodeRenban 8033, before the
            // error id is generated.
            UpdateScreenStatusInformation(ERROR_LOGOUTSEQUENCEERROR);

            // エラーメッセージＩＤ作成
            string errorcode = MessageIdGeneratorCode(null);
            // The termination dialog call runs through Task.Run and is awaited there.
            await Task.Run(() => AppTerminationDialogDisplay(msg, errorcode));
        }

        /// <summary>
        ///  ログアウト画面に遷移する
        /// </summary>
        private async Task SE_LogoutProcessing()
        {
            // Membership is captured before App.DataSettingsProcess runs, so the branch uses the
            // value from before that call.
            var isJreIdMember = IsJreIdMember();
            var application = App.Current as App;
            // The null-conditional skips the call when App.Current is not of type App.
            application?.DataSettingsProcess();

            if (isJreIdMember)
            {
                // JreIdのログアウト処理を行う。
                var url = localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS008-IF-JreIdLogoutEndPoint").Url;
                // Both flags are cleared before the external logout starts, so IsLogoutSuccess
                // cannot pass on values left from an earlier attempt.
                _redirectFlg = false;
                _onResumeFlg = false;
                // The configured endpoint gets BACK_URL appended as its whole query string.
                url += BACK_URL;
                // LogOutProcess is the completion callback and only sets _redirectFlg; the
                // platform implementation comes from DependencyService.
                DependencyService.Get<ILogoutProcess>().LogOutJreId(url, LogOutProcess);
                // Set after the launch call; it makes the next OnResume run the success check
                // instead of the plain base resume.
                _logOutFlg = true;
            }
            else
            {
                // Non-members skip the external page and go straight to the final confirmation
                // dialog.
                await ShowLogoutPopup();
            }
        }

        /// <summary>
        /// ログアウト終了
        /// </summary>
        private void CallBackLogoutProcess()
        {
            // Logs, then sends the app back to the splash flow; if App.Current is not an App, only
            // the log line happens.
            ConsoleLog.WriteLine("CallBackLogoutProcess");
            var application = App.Current as App;
            application?.GoToSplashProcess();
        }

        /// <summary>
        /// 通信成功確認
        /// </summary>
        private void CallBackDeviceRegistration(int aResult)
        {
            // Any nonzero result from device unregistration stops the sequence with the error self
            // event; only 0 goes on to the logout call.
            if (aResult != 0)
            {
                ViewModelSelfEvent(ERROR_LOGOUTSEQUENCEERROR);
                return;
            }
            // 内部ログアウト処理
            ModelInstance.IceWallLogOutProcessing(CallBackDeviceLogOut);
        }

        /// <summary>
        /// えきねっとIFダイアログ表示遷移
        /// </summary>
        private void CallBackDeviceLogOut()
        {
            // Raised as a self event instead of a direct call, so it reaches the handler the
            // constructor registered under SELF_EVENT_LOGOUT_PROCESSING.
            ViewModelSelfEvent(SELF_EVENT_LOGOUT_PROCESSING);
        }

        /// <summary>
        /// 処理種別ごとに処理を分岐する
        /// </summary>
        /// <param name="pos"></param>
        public override void DialogResult(int pos)
        {
            ConsoleLog.WriteLine("ID[" + ViewModelScreenId + "] DialogResult( " + pos.ToString() + " )");
            // pos is the id the dialog was shown with. ERR_TIMEOUT retries initialization, 152
            // retries the logout call, APP_ERR_ALERT closes this modal, LOGOUT_CONFIRM clears
            // backup data and restarts at the splash flow, and anything else goes to the base.
            switch (pos)
            {
                case (int)eDialog.ERR_TIMEOUT:
                    ModelInstance.BusinessInitializationProcessing(Evnt_InitializeCommunicationCompleted);
                    break;
                case 152:
                    ModelInstance.IceWallLogOutProcessing(CallBackDeviceLogOut);
                    break;
                case (int)eDialog.APP_ERR_ALERT:
                    // Not awaited, so DialogResult returns before the modal has closed.
                    navigationService.PopModalAsync(true);
                    break;
                case (int)eDialog.LOGOUT_CONFIRM:
                    // Backup data is cleared before the splash restart begins.
                    localDataStore.BackUpDataClear();
                    CallBackLogoutProcess();
                    break;
                default:
                    base.DialogResult(pos);
                    break;
            }
        }

        /// <summary>
        /// ビジネス用の通信完了後処理
        /// </summary>
        public void Evnt_InitializeCommunicationCompleted()
        {
            // Passes the model's completion callback on to the base class's completion handling.
            base.InitializeCommunicationCompleted();
        }

        /// <summary>
        /// Dispose処理
        /// </summary>
        public override void Dispose()
        {
            // The null-conditional lets Dispose run even if InitializeAsync never created the
            // model; afterwards the reference is cleared.
            ModelInstance?.Dispose();
            ModelInstance = null;

            //プロパティクリア
            ClearProperty(_BindingEntity);
            // Cleared after ClearProperty has reset the entity's properties.
            _BindingEntity = null;

            base.Dispose();
        }

        private void LogOutProcess()
        {
            // Only sets the flag that IsLogoutSuccess polls for.
            _redirectFlg = true;
        }

        public override async void OnResume()
        {
            // Without a pending external logout, resume behaves exactly as the base does.
            if (!_logOutFlg)
            {
                base.OnResume();
                return;
            }
            // Set before waiting, so the polling loop sees that the app has resumed.
            _onResumeFlg = true;

            // True only if both flags are seen within about five seconds. For example, if
            // LogOutProcess fires 1.5 seconds after resume, the third check, at about 2 seconds,
            // sees both and the popup is shown; if it never fires, the app goes to the splash
            // flow.
            if (await IsLogoutSuccess())
            {
                await ShowLogoutPopup();
            }
            else
            {
                CallBackLogoutProcess();
            }
            // All three flags are reset, so the next resume takes the plain base path.
            _onResumeFlg = false;
            _redirectFlg = false;
            _logOutFlg = false;
            base.OnResume();
        }

        private async Task<bool> IsLogoutSuccess()
        {
            // Polls on a thread-pool thread so Thread.Sleep does not block the UI. It runs five
            // checks one second apart (at 0 to 4 seconds), returns true at the first one where
            // both flags are set, and returns false after the last sleep, about five seconds in.
            return await Task.Run(()=>
            {
                var waitSecond = 5;
                for (var i = 0; i < waitSecond; i++)
                {
                    if (_onResumeFlg && _redirectFlg)
                    {
                        return true;
                    }
                    Thread.Sleep(1000);
                }
                return false;

            });
        }

        /// <summary>
        /// Shows comment 018166 with an OK button. Both dialog ids passed are LOGOUT_CONFIRM, so
        /// either way DialogResult clears backup data and goes to the splash flow.
        /// </summary>
        private async Task ShowLogoutPopup()
        {
            // ログアウト処理確認メッセージ表示
            await navigationService.CommonErrorConfirmationPage(ShowSystemAlertDialog, "COMERRB02", this, localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018166"), string.Empty, "OK", string.Empty, (int)eDialog.LOGOUT_CONFIRM, (int)eDialog.LOGOUT_CONFIRM);
            // iOSでCommonErrorConfirmationPageが実行されない不具合対応
            await Task.Delay(1);
        }

        #endregion

        #region 情報設定メソッド

        /// <summary>
        /// DTA（画面遷移）設定
        /// </summary>
        public void UpdateScreenStatusInformation(string aFuncName)
        {
            // Reads, changes and writes back the screen-status store; names with no matching case
            // still write the store back unchanged.
            var dta = localDataStore.GetDataStore<DtaScrStt>();

            switch (aFuncName)
            {
                // メニュークローズ
                // 各種設定
                case nameof(btnCloseMenu_OnClicked):
                case nameof(btnAppSetting_OnClicked):
                    // Marks this screen as the parent before the menu closes or settings open. In
                    // btnAppSetting_OnClicked this runs first, so SetDtcIfdataParam then records
                    // PrevScreenName as DSAJS008.
                    dta.TransitionParent = "DSAJS008";
                    break;
                /* ログアウトに失敗した場合 */
                case ERROR_LOGOUTSEQUENCEERROR:
                    // Error sequence number stored for the logout failure path.
                    dta.ErrCodeRenban = "8033";
                    break;
            }
            localDataStore.SetDataStore(dta);
        }

        /// <summary>
        /// バインディング情報を作成
        /// </summary>
        public MainMenuPageEntity SetEntityInfomation()
        {
            MainMenuPageEntity entity = new MainMenuPageEntity();

            // The app version shown on the about pane comes from the device info store.
            entity.ApplicationVersion = localDataStore.GetDataStore<DtdDvInfo>().AppVersion;

            // Empty when the embedded resource is not found.
            var licenseText = ReadLicenseInfo();
            entity.licensetext = licenseText;


            //JRE_ID
            if (IsJreIdMember())
            {
                // Membership decides only whether the second mypage link is visible; the caption
                // is the same in both branches.
                entity.IsVisibleJreMypage = true;
                entity.TextMypage = OP_BTN_NAME_ABOUT_MYPAGE;
            }
            else
            {
                entity.IsVisibleJreMypage = false;
                entity.TextMypage = OP_BTN_NAME_ABOUT_MYPAGE;
            }

            return entity;
        }

        private string ReadLicenseInfo()
        {
            var text = string.Empty;
            // The resource is looked up in the assembly that contains App.
            var assembly = typeof(App).GetTypeInfo().Assembly;

            if (assembly != null)
            {
                // The manifest resource name is the assembly's default namespace plus the file's
                // path, joined with dots; a mismatch returns null and leaves the text empty.
                Stream stream = assembly.GetManifestResourceStream("ZALTETOR.SPApp.MOBILE.Main.LicenseInfomation.txt");

                if (stream != null)
                {
                    // Disposing the reader also closes the resource stream.
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        text = reader.ReadToEnd();
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// JRE-ID会員かどうかを返す
        /// </summary>
        private bool IsJreIdMember()
        {
            // Membership rests only on a non-empty JreidUserNumber in DtuUser; null and empty both
            // mean not a member.
            if (!string.IsNullOrEmpty(localDataStore.GetDataStore<DtuUser>().JreidUserNumber))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// プッシュ通知受信フラグを無効にする
        /// </summary>
        public void PushNotificationReceptionNecessitySetting()
        {
            // Read, changed and written back, so the other device info fields are kept; LogOutOK
            // calls this before any server call.
            DtdDvInfo dtddvinfo = localDataStore.GetDataStore<DtdDvInfo>();
            dtddvinfo.ReceiveNotifications = false;
            localDataStore.SetDataStore(dtddvinfo);
        }

        /// <summary>
        /// ログアウトメッセージ取得
        /// </summary>
        private string GetLogoutMessage()
        {
            // ログアウト処理確認メッセージ
            return localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018042");
        }

        /// <summary>
        /// DTC（IFDATA）設定
        /// </summary>
        public void SetDtcIfdataParam()
        {
            var dtcif = localDataStore.GetDataStore<DtcIfdata>();

            // Reuses the existing operation log object when there is one and overwrites its
            // fields; otherwise starts a new one.
            var operationLog = dtcif.OperationLog ?? new OperationLog();

            // Local time with millisecond precision, in a fixed format string.
            operationLog.StartDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");
            operationLog.ScreenName = "DSAJS008";
            // Comes from TransitionParent, which btnAppSetting_OnClicked has just set to this
            // screen's id, so on that path the previous and current screen names match.
            operationLog.PrevScreenName = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            // The next screen is recorded as DSAJS007.
            operationLog.NextScreenName = "DSAJS007";
            operationLog.OperationName = OP_NAME_BASIC_CONDITION_SETTING;
            // Removing Environment.NewLine keeps Param01 a single-line caption.
            operationLog.Param01 = OP_BTN_NAME_BASIC_CONDITION_SETTING.Replace(Environment.NewLine, "");
            dtcif.OperationLog = operationLog;
            localDataStore.SetDataStore(dtcif);
        }
        #endregion
    }
}
