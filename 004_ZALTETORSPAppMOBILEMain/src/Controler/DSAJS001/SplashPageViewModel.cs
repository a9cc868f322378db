using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;

using static ZALTETOR.SPApp.MOBILE.Common.Base.ViewModelBase;
using ZALTETOR.SPApp.MOBILE.Common.Log;
using ZALTETOR.SPApp.MOBILE.Common.Services;

using ZALTETOR.SPApp.MOBILE.Main.Views.DSAJS001;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System.Threading;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl;
using ZALTETOR.SPApp.MOBILE.Common.files;
using ZALTETOR.SPApp.MOBILE.Common.Oidc.Controler;
using Mopups.Services;
using Mopups.Pages;
using ZALTETOR.SPApp.MOBILE.Common.PopUp;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppState;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Store;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Sub;
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Calrabex;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GoogleAnalytics;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification;
using ZALTETOR.SPApp.MOBILE.Common.DB.Table;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Microsoft.Maui.Devices;
using ZALTETOR.SPApp.MOBILE.Common.Forms.CustomControls;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS001
{
    /// <summary>
    /// SplashPageViewModelクラス
    /// </summary>
    public class SplashPageViewModel : ZALTETOR.SPApp.MOBILE.BusinessCommon.Model.BusinessViewModel ,IShogaishaInfoDialog
    {

        // ダイアログ 「はい」ボタン
        public const string DSAJS001_DIALOG_YES = "はい";
        // ダイアログ 「いいえ」ボタン
        public const string DSAJS001_DIALOG_NO = "いいえ";
        // ダイアログ「登録をはじめる」ボタン
        public const string DSAJS001_DIALOG_CREDIT_CARD_REGISTRATION = "登録をはじめる";
        // ダイアログ「登録が完了した」ボタン
        public const string DSAJS001_DIALOG_CREDIT_CARD_END = "登録が完了した";
        // ダイアログ「生体認証をします。」ボタン
        public const string DSAJS001_DIALOG_BIOMETRIC = "生体認証をします。";

        // 表示期間開始日時 設定キー
        public const string DispPeriodStartTime = "DispPeriodStartTime";
        // 表示期間終了日時 設定キー
        public const string DispPeriodEndTime = "DispPeriodEndTime";

        // Modelインスタンス
        private SplashPageModel ModelInstance;

        // OIDCコントローラー
        private readonly IOidcControler iOidcControler;

        // Googleアナリティクス
        private IGoogleAnalyticsService? _iGoogleAnalyticsService;

        // ViewModelスクリーンステータス
        bool ViewModelScreenStatus;

        // OIDC認証キャンセルフラグ
        bool oidcCancelFlags;

        // OIDC認証キャンセルアクション
        Action? oidcCancelAction;

        //--------------------------------------------------------------
        // POSID
        //--------------------------------------------------------------
        // POSID:1023 クレジットカードチェック再試行用PosID
        private const int PosID_DSAJS001_Retry_Credit_Card_Check = 1023;
        // POSID:2001 共通情報取得再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_001 = 2001;
        // POSID:2006 休止テスト再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_006 = 2006;
        // POSID:2002 マスタ同期処理再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_002 = 2002;
        // POSID:2114 会員情報取得再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_114 = 2114;
        // POSID:2115 基本設定情報取得再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_115 = 2115;
        // POSID:2102 同意日取得再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_102 = 2102;
        // POSID:2110 JRチケット利用案内通知日時更新再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_110 = 2110;
        // POSID:2151 リフレッシュトークン再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_151 = 2151;
        // POSID:2005 端末登録再試行用PosID
        private const int PosID_DSAJS001_Retry_Send_AI_KEY_005 = 2005;

        //--------------------------------------------------------------
        // コマンド
        //--------------------------------------------------------------
        // コマンド：メイン画面表示
        public const string MAINVIEW_DISPLY_CMD = "Event_MainViewDisplay";
        // コマンド：OIDC Web認証
        public const string OIDC_AUTH_CMD = "Event_OIDCwebLoginAsync";
        // コマンド：OIDCリフレッシュ認証
        public const string OIDC_REFRESH_AUTH_CMD = "Event_OidcRefreshAuthentication";
        // コマンド：生体認証
        public const string FINGERPRINT_AUTH_CMD = "Event_FingerprintAuth";
        // コマンド：休止チェック
        public const string MAINTENANCE_CHECK_CMD = "Event_MaintenanceCheck";
        // コマンド：マスター同期
        public const string MASTERSYNCHRONIZATION_CMD = "Event_MasterSynchronization";
        // コマンド：会員情報取得
        public const string GET_MEMBER_INFO_CMD = "Event_GeMemberInformation";
        // コマンド：基本設定情報取得
        public const string GET_BASICSETINFO_CMD = "Event_GetBasicSetInfo";
        // コマンド：同意日取得
        public const string CONSENTDATEUSEGUID_CMD = "Event_ConsentDateUseGuid";
        // コマンド：JRチケット利用案内通知日時取得
        public const string JR_TICKET_GUID_CMD = "Event_JRTicketGuidAsync";
        // コマンド：JRチケット利用案内通知日時更新
        public const string JR_TICKET_INFO_UPDATE_CMD = "Event_JRTicketInfoUpdate";
        // コマンド：端末登録
        public const string DEVICEREGISTRATION_CMD = "EVT_DeviceRegistration";
        // コマンド：共通情報取得
        public const string GET_COMMON_INFOR_CMD = "Event_GetCommonInfomation";
        // コマンド：共通情報取得後処理
        public const string AFTER_CB_INFORMATION_CMD = "After_CommonInfoAcquisition";
        // コマンド：休止チェック後処理
        public const string AFTER_CB_CLOSURE_TEST = "After_MaintenanceCheck";
        // コマンド：会員情報取得後処理
        public const string AFTER_CB_MEMBER_INFO = "After_MemberInformation";
        // コマンド：エラー処理クレジットカード期限切れ
        public const string ERROR_CREDITCARDEXPIRATION = "Error_CreditCardExpiration";
        // コマンド：エラー処理休止テスト
        public const string ERROR_CLOSURE_TEST = "Error_ClosureTest";
        // コマンド：エラー処理システム障害
        public const string ERROR_SYSTEM_FAILURE = "Error_SystemFailure";
        // コマンド：お知らせ更新処理
        public const string UPDATE_NOTIFICATION = "Event_UpdateNotification";
        // コマンド：障害者案内ページ表示
        public const string SHOW_SHOGAISHAGUIDANCEPAGE_CMD = "Event_ShowShogaishaGuidancePage";

        public const string OIDCCONFIRMATIONPROC = "Event_OidcConfirmationProc";


        //=====================================================
        //=====================================================
        /// <summary>
        /// WebApi 結果:チェック エラー処理
        /// </summary>
        /// <param name="aWebApiErrorCode">WebApiエラーコード①</param>
        /// <param name="aApiKey">API-KEY</param>
        protected override void BusinessErrorHandlingProcess(int aWebApiErrorCode, string aApiKey)
        {
            ConsoleLog.WriteLine(
                        "ID[" + this.ViewModelScreenId + "]BusinessErrorHandlingProcess( "
                        + aWebApiErrorCode.ToString() + " , " + aApiKey + " )");

            //-----------------------------------------------------------------
            // JRチケット利用案内通知日時登録に於いて、エラー処理を行わない。
            //-----------------------------------------------------------------
            if (aApiKey == "AI-110")
            {
                return;
            }

            //-----------------------------------------------------------------
            // 端末登録に於いて、エラー処理を行わずに同意日取得へ進む。
            //-----------------------------------------------------------------
            if (aApiKey == "AI-005")
            {
                this.ViewModelSelfEvent(CONSENTDATEUSEGUID_CMD);
                return;
            }

            // AI-151 errors are handled on the main thread, because the handler either pushes a
            // dialog or restarts the login. The call is not awaited, so this method returns before
            // the handler runs.
            if (aApiKey == "AI-151")
            {
                // メインスレッドより呼出す。
                Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(() =>
                {
                    this.BusinessErrorHandlingProcessForAPI151(aWebApiErrorCode, aApiKey);
                });

                return;
            }

            switch (aWebApiErrorCode)
            {
                // -210 means a master resync is required. AI-001 and AI-006 simply re-run their
                // own callbacks, AI-110 does nothing, and every other key shows the master-sync
                // dialog.
                case -210:
                    MasterSynchRrequired_Handling( aApiKey );
                    break;

                case -11:
                    this.BusinessErrornDialog_UnexpectedCase();
                    break;

                case -12:
                    this.BusinessErrornDialog_JRTicketServiceValueError();
                    break;

                case -13:
                    this.BusinessErrornDialog_AbnormalSystemProcessing();
                    break;

                case -240:
                case -230:
                case -220:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;

                case -101:
                    // WebApiRetryIdTbl is indexed directly, so an API key that is not in the table
                    // throws KeyNotFoundException. Any new API that can return -101, -91 or -92
                    // must be added to the table and to DialogResult.
                    this.BusinessErrornDialog_ReTry("再試行", this.WebApiRetryIdTbl[aApiKey], true);
                    break;

                case -91:
                    this.BusinessErrornDialog_ReTry("再試行", this.WebApiRetryIdTbl[aApiKey], false);
                    break;

                case -92:
                    this.BusinessErrornDialog_ReTry("再試行", this.WebApiRetryIdTbl[aApiKey], false);
                    break;

                case -1:
                    this.BusinessErrornDialog_JRTicketServiceError();
                    break;

                case -2:
                    this.BusinessErrornDialog_NormalProcessing();
                    break;

                case -22:
                    this.BusinessErrornDialog_ServerError();
                    break;

                case -23:
                    this.BusinessErrornDialog_WafError();
                    break;

                default:
                    base.BusinessErrorHandlingProcess(aWebApiErrorCode, aApiKey);
                    break;
            }
        }

        /// <summary>
        /// マスタ化処理再実行処理
        /// </summary>
        /// <param name="aApiKey">APIKEY</param>
        private void MasterSynchRrequired_Handling( string aApiKey )
        {
            switch ( aApiKey )
            {
                // 起動時共通情報
                case "AI-001":
                    this.CallBackSplashPageInitializationProcessing();
                    break;

                // 起動時休止ステータス
                case "AI-006":
                    this.CallBackInitialClosingTestProcessing();
                    break;

                // JRチケット利用案内通知日時登録
                case "AI-110":
                    break;

                // マスター情報 他
                case "AI-002":
                case "AI-102":
                case "AI-114":
                case "AI-115":
                case "AI-005":
                default:
                    this.BusinessErrornDialog_MasterSynchRrequired();
                    break;
            }
        }



        /// <summary>
        /// API151エラー時の、エラー処理
        /// </summary>
        /// <param name="aWebApiErrorCode">WebApiエラーコード</param>
        /// <param name="aApiKey">apikey</param>
        private void BusinessErrorHandlingProcessForAPI151(int aWebApiErrorCode, string aApiKey)
        {
            if (aWebApiErrorCode == -101)
            {
                this.BusinessErrornDialog_ReTry("再試行", this.WebApiRetryIdTbl[aApiKey], true);
            }
            else
            {
                // Removing ENCRYPTION.txt before the web login means a refresh-token failure other
                // than -101 cannot be retried with the same stored data. The user has to sign in
                // again through the browser.
                UserFiles.DeleteUserFiles("ENCRYPTION.txt");
                this.ViewModelSelfEvent(OIDC_AUTH_CMD);
            }
        }

        //=====================================================
        // 共通情報取得のコールバック
        //=====================================================
        private void CallBackSplashPageInitializationProcessing()
        {
            //-------------------------------------------------------s
            // 共通情報取得：AI-001 の結果を格納する
            //-------------------------------------------------------
            // アプリ設定データ(DtcMdparam：dtc_mdparam) 詰替クラス結果取得
            DtcMdparam value = localDataStore.GetDataStore<DtcMdparam>();
            // アプリ設定データ(DtcMdparam：dtc_mdparam) 詰替クラスをアプリ設定データ準備処理へ渡す
            localDataStore.GetDataStore<AppSettings>().RegisterAppSettingStore(value);
            // 独自URL設定データ(DtcMdparam：dtc_mdparam) 詰替クラスをURL設定データ準備処理へ渡す
            localDataStore.GetDataStore<UrlSetting>().RegisterUrlSettingsStore(value);


            //-------------------------------------------------------
            // アプリ設定データの表示
            //-------------------------------------------------------
            ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ AI-001の後 start ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");
            localDataStore.GetDataStore<AppSettings>().DumpAppSettings();
            localDataStore.GetDataStore<UrlSetting>().DumpUrlSettings();
            ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ AI-001の後 end ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");

            //-------------------------------------------------------
            // 起動時共通情報取得後処理 呼出
            //-------------------------------------------------------
            this.ViewModelSelfEvent(AFTER_CB_INFORMATION_CMD);
        }

        private async Task After_CommonInfoAcquisition()
        {
            AppLocalData localData = localDataStore.GetDataStore<AppLocalData>();

            // 中止済フラグ（0：閉扉許可）
            try
            {
                // Only the exact string "1" enables QR close. Any other value, or an exception
                // while reading the setting, leaves the flag false, which selects the normal
                // notification initialisation below.
                if (localDataStore.GetDataStore<AppSettings>().GetAppSettingData("QrCloseLidFlg") == "1")
                {
                    localData.QrCloseFlg = true;
                }
                else
                {
                    localData.QrCloseFlg = false;
                }
            }
            catch
            {
                localData.QrCloseFlg = false;
            }
            
            // The flag is stored before the notification service is chosen. SetSokiCloseFlg then
            // re-reads AppLocalData, so writing it here keeps that later read from losing this
            // change.
            localDataStore.SetDataStore<AppLocalData>(localData);
            
            // プッシュ通知有効化
            if (localData.QrCloseFlg)
            {
                await DependencyService.Get<INotificationService>().InitializeCloseQR();
            }
            else
            {
                await DependencyService.Get<INotificationService>().Initialize();
            }

            // forter初期化
            try
            {
                string calrabexUnnecessaryFlg = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("CalrabexUnnecessaryFlg");
                // Calrabex is initialised only for "0". A value of "1", any other value, or an
                // exception during setup skips it silently without stopping startup.
                if (calrabexUnnecessaryFlg == "0")
                {
                    string uid = DependencyService.Get<ICalrabexService>().GetUid();
                    SetMobileUniqueId(uid);
                    string siteID = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("CalrabexSiteID");
                    DependencyService.Get<ICalrabexService>().Initialize(siteID, uid);
                }
                else if (calrabexUnnecessaryFlg == "1")
                {
                    // 何もしない
                }
            }
            catch
            {
            }

            // 即購入済フラグを保持する
            SetSokiCloseFlg();

            // 閉扉直前ガイダンス制御
            localData = localDataStore.GetDataStore<AppLocalData>();
            localData.SokiyoyakuCloseFlg = true;
            localDataStore.SetDataStore<AppLocalData>(localData);

            // 生体認証ファイルを読込する
            string BiometricFileValue = UserFiles.ReadUserFiles("BIOMETRICS.txt");

            string command;

            if (string.IsNullOrEmpty(BiometricFileValue))
            {
                command = OIDC_AUTH_CMD;
            }
            else
            {
                // A true result from OidcRefreshTokenIsEnable forces a web login, and the log line
                // treats it as a missing refresh token. Fingerprint sign-in is tried only when
                // this is false and the file holds exactly "1". An empty or missing file, "0", or
                // any other value also goes to the web login.
                if ( this.iOidcControler.OidcRefreshTokenIsEnable(
                    this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcEndPoint").Url,
                    this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcDiscoveryEndPoint").Url ) )
                {
                    ConsoleLog.WriteLine("iOidcControler.RefreshToken = IsNull !!");
                    command = OIDC_AUTH_CMD;
                }
                else if (BiometricFileValue == "1")
                {
                    command = FINGERPRINT_AUTH_CMD;
                }
                else
                {
                    command = OIDC_AUTH_CMD;
                }
            }
            this.ViewModelSelfEvent(command);

            // Task.Delay(1) makes the method asynchronous so it fits the Task-returning command
            // table. The same pattern appears in the other event handlers.
            await Task.Delay(1);
        }

        //=====================================================
        // 休止チェックのコールバック
        //=====================================================
        private void CallBackInitialClosingTestProcessing()
        {
            this.ViewModelSelfEvent(AFTER_CB_CLOSURE_TEST);
        }

        //=====================================================
        // リフレッシュトークンApiのコールバック
        //=====================================================
        private  void CallBackRefreshTokenApi()
        {
            this.ViewModelSelfEvent(OIDC_REFRESH_AUTH_CMD);
        }

        private async Task After_MaintenanceCheck()
        {
            // 共通情報取得APIで取得した休止情報の判定
            string err = Functions.CheckClosingTime(
                localDataStore.GetDataStore<DtaSVDate>().SvDate,
                localDataStore.GetDataStore<AppSettings>());
            // 起動時共通情報のエラーチェック
            if (!string.IsNullOrEmpty(err))
            {
                this.ViewModelSelfEvent(ERROR_CLOSURE_TEST);
            }
            else
            { 
                // ジオフェンス再設定
                RemoveGeofences();

                // 通知お知らせバナー再設定
                UpdateLocalPushNotification();

                // 過去のチェックイン情報を削除
                UpdateCheckinout();

                this.ViewModelSelfEvent(MASTERSYNCHRONIZATION_CMD);
            }
            await Task.Delay(1);
        }

        //=====================================================
        // マスタ同期処理のコールバック
        //=====================================================
        private void CallBackMasterSynchronizationProcessing()
        {
            this.ViewModelSelfEvent(GET_MEMBER_INFO_CMD);
        }

        //=====================================================
        // 会員情報取得のコールバック
        //=====================================================
        private void CallBackGetMemberInformationProcessing()
        {
            this.ViewModelSelfEvent(AFTER_CB_MEMBER_INFO);
        }

        private async Task After_MemberInformation()
        {
            // レシピエント共通部ファイルからカード有効期限の取得を行う
            DtuCredit recipientCommonDataAfterCreditCard = localDataStore.GetDataStore<DtuCredit>();
            // blefore stays false when there is no credit data or the list is empty, so a member
            // with no cards is routed to the expiration error. One card passing the check is
            // enough to continue.
            bool blefore = false;
            // The current date is taken from the device clock here, not from the server date used
            // elsewhere in this screen.
            string today = Functions.DateToString(DateTime.Now);
            if (recipientCommonDataAfterCreditCard != null &&
                recipientCommonDataAfterCreditCard.CreditCards != null)
            {
                foreach (CreditCard item in recipientCommonDataAfterCreditCard.CreditCards)
                {
                    blefore = Functions.CheckCreditCardExpirationDate(
                       localDataStore,
                       today,
                       recipientCommonDataAfterCreditCard,
                       item.CardCnt);

                    // 判定結果がtrueならループを抜ける
                    if(blefore == true)
                    {
                        break;
                    }
                }
            }
            if (!blefore)
            {
                // クレジットカードの有効期限が切れているメッセージを出す
                this.ViewModelSelfEvent(ERROR_CREDITCARDEXPIRATION);
            }
            else
            {
                // 基本設定取得へ
                this.ViewModelSelfEvent(GET_BASICSETINFO_CMD);
            }

            await Task.Delay(1);
        }

        //=====================================================
        // 基本設定情報取得のコールバック
        //=====================================================
        private void CallBackGetBaseSettingInformationProcessing()
        {
            this.ViewModelSelfEvent(DEVICEREGISTRATION_CMD);
        }

        //=====================================================
        // 端末登録Apiのコールバック
        // aResult：結果コード(0:OK 0以外：NG)
        //=====================================================
        private void CallBackDeviceRegistrationProcessing(int aResult)
        {
            if (aResult != 0)
            {
                // 端末登録エラー時も同意日取得へ
                this.ViewModelSelfEvent(CONSENTDATEUSEGUID_CMD);
            }
            else
            {
                // 同意日取得へ
                this.ViewModelSelfEvent(CONSENTDATEUSEGUID_CMD);
            }
        }

        //=====================================================
        // 同意日取得・使用ガイドのコールバック
        //=====================================================
        private void CallBackGetConsentDateUseGuidProcessing()
        {
            string jrTicketGuidance = this.localDataStore.GetDataStore<DtsOtioinfo>().JrTicketGuide;
            string dispPeriodStartTime = string.Empty;
            string dispPeriodEndTime = string.Empty;
            try
            {
                dispPeriodStartTime = this.localDataStore.GetDataStore<AppSettings>().GetAppSettingData(DispPeriodStartTime);
                dispPeriodEndTime = this.localDataStore.GetDataStore<AppSettings>().GetAppSettingData(DispPeriodEndTime);
            }
            catch (Exception)
            {
                ConsoleLog.WriteLine(
                    "Exception(SplashPageViewModel.CallBackGetConsentDateUseGuidProcessing) _dispPeriodStartTime["
                    + dispPeriodStartTime
                    + "] _dispPeriodEndTime ["
                    + dispPeriodEndTime
                    + "]");
                dispPeriodStartTime = string.Empty;
                dispPeriodEndTime = string.Empty;
            }

            //JRチケットガイダンス未表示の場合
            if (string.IsNullOrEmpty(jrTicketGuidance))
            {
                this.ViewModelSelfEvent(JR_TICKET_GUID_CMD);
                return;
            }

            // 表示期間の詳細が設定されていない場合
            if (string.IsNullOrEmpty(dispPeriodStartTime) || string.IsNullOrEmpty(dispPeriodEndTime))
            {
                this.ViewModelSelfEvent(SHOW_SHOGAISHAGUIDANCEPAGE_CMD);
                return;
            }

            // 表示期間内の場合
            if (Functions.StringToDateTime(dispPeriodStartTime) <= Functions.StringToDateTime(jrTicketGuidance) &&
                Functions.StringToDateTime(jrTicketGuidance) <= Functions.StringToDateTime(dispPeriodEndTime))
            {
                this.ViewModelSelfEvent(SHOW_SHOGAISHAGUIDANCEPAGE_CMD);
                return;
            }
            else
            {
                this.ViewModelSelfEvent(JR_TICKET_GUID_CMD);
                return;
            }
        }


        /// <summary>
        /// 更新処理結果 同意日コールバック
        /// </summary>
        private void CallBackGetConsentDateProcessing()
        {
            this.ViewModelSelfEvent(SHOW_SHOGAISHAGUIDANCEPAGE_CMD);
        }

        /// <summary>
        /// 以下の処理を非同期に行う。
        /// ・スプラシュ画面呼出し。
        /// ・お知らせ初期化。
        /// ・お知らせ更新処理。
        /// </summary>
        /// <returns></returns>
        private async Task Event_UpdateNotification()
        {
            // 前面のページを全てクローズする。
            await PopJRTicketGuidAsync();

            // APIエラー時処理コールバックメソッド準備
            this.ModelInstance.SetApiErrorCallBackAI601Or604Func(this.CallBackErrorSetNextApiCallRoute);

            // 各アカウントからお知らせを取得し、ViewModelの要素に格納、SplashPageを更新後、メイン画面へ遷移
            this.UpdateNotificationReadManagemenForSplash(this.ModelInstance);

            await Task.Delay(1);
        }


        /// <summary>
        /// ジオフェンス
        /// </summary>
        private void RemoveGeofences()
        {
            //------------------------------
            // geofence再登録
            // Android：
            //      アプリ再起動を行わないとスクラマイズビリティ、スリープ状態からの復帰が戻らない為
            //      ここで行う
            // IOS
            //      アプリ再起動を必要としない。
            //------------------------------
            // 週間の位置情報権限をアプリに与えいているか判断する
            if (!DependencyService.Get<ILocationPermission>().AllowedBackgroundLocationPermission())
            {
                // 週間の位置情報権限をアプリに与えいないと判断した場合
                Functions.CancelAllGeofences(navigationService);
            }
            else
            {
                // 有効なジオフェンスを設定し直す
                if (localDataBase.GetDataTable<Checkinoutmanage>().Count > 0)
                {
                    Functions.CancelExpiredGeofences(
                        navigationService,
                        localDataStore.GetDataStore<DtaSVDate>()?.SvDate);
                }
            }
        }


        ///  <summary>
        /// ローカルプッシュ通知 HOMEバナー再設定
        ///  </summary>
        private void UpdateLocalPushNotification()
        {
            //------------------------------
            // 通知お知らせバナー再設定処理
            // Android：
            //      アプリ再起動を行わないとスリープ状態からの復帰が戻らない為
            //      ここで行う
            // IOS
            //      アプリ再起動を必要としない。
            //      通知有り確認作成 通知お知らせバナー処理 ①
            //------------------------------
            bool result;
            try
            {
                result = DependencyService.Get<INotificationsInterface>().registeredForNotifications();
            }
            catch (Exception ex)
            {
                ConsoleLog.WriteLine("Error checking whether push is allowed: {0}" + ex.Message);
                // When the permission query throws, notifications are assumed to be allowed, so
                // banners are re-registered rather than cleared.
                result = true;
            }

            if (result)
            {
                // 通知の登録と通知エリアの更新
                Functions.BatchNotification(navigationService);
            }
            else
            {
                // 表示されてるお知らせバナーの削除
                Functions.CancelAllNotifications(navigationService);
            }
        }

        private void UpdateCheckinout()
        {
            // 前回システム日から過去チェックイン情報を取得
            string svdt = localDataStore.GetDataStore<DtaSVDate>()?.SvDate;
            // A check-in is deleted when its end date is strictly earlier than the server date;
            // one ending exactly at the server date is kept. The null-conditional on the store
            // allows svdt to be null.
            List<Checkinoutmanage> checkoutList = localDataBase.GetDataTable<Checkinoutmanage>()
                .Where(item => Functions.StringToDateTime(
                    item.Enddate) < Functions.StringToDateTime(svdt)).ToList();
            if (checkoutList.Count > 0)
            {
                localDataBase.Delete<Checkinoutmanage>(checkoutList);

            }
        }

        /// <summary>
        /// 遷移/初期化処理完了通知 共通基盤
        /// </summary>
        protected override void Complete_CommonBaseProcessing()
        {
            // メイン画面表示
            this.ModelInstance.SetApiErrorCallBackFuncClear();
            this.ViewModelSelfEvent(MAINVIEW_DISPLY_CMD);
        }

        /// <summary>
        /// 障害者案内を表示するか判定
        /// </summary>
        /// <returns>true;表示する、false:非表示にする</returns>
        private bool IsShowShogaishaGuidancePage()
        {
            // 障害者かどうか
            if(localDataStore.GetDataStore<DtuShogaiSha>()?.IsShogaisha ?? false)
            {
                // 最終確認日時を取得
                string hyouji_saishu_date = UserFiles.GetLastConfirmDateShogaishaGuidance(SubFunction.BizComParts63_StringToHashString( this.iOidcControler.GetLoginUserNumber() ));

                // 取得できなかった場合は障害者案内表示
                if(string.IsNullOrEmpty(hyouji_saishu_date))return true;

                // 日時が古い場合
                DateTime dt = Functions.StringToDateTime(hyouji_saishu_date);

                // 表示対象期間Startチェック
                AppSettings appSetting = localDataStore.GetDataStore<AppSettings>();
                string repeatDisabilityStartStr;
                try
                {
                    repeatDisabilityStartStr = appSetting.GetAppSettingData("RepeatDisabilityDiscountGuideStartDateTime");
                }
                catch (Exception)
                {
                    repeatDisabilityStartStr = string.Empty;
                }
                // An empty or unreadable start setting is still converted, so the comparison below
                // depends on how StringToDateTime handles an empty string.
                DateTime repeatDisabilityStart = Functions.StringToDateTime(repeatDisabilityStartStr);

                // システム日時が対象期間内か
                DtaSVDate svdate = localDataStore.GetDataStore<DtaSVDate>();
                DateTime SystemDate = Functions.StringToDateTime(svdate.SvDate);

                // 日時比較で「障害者表示日時」＜「表示開始日時」＜=「システム日時」を満たす場合
                if(dt < repeatDisabilityStart && repeatDisabilityStart <= SystemDate)
                {
                    return true;
                }
            }

            return false;
        }

        // JRチケットガイダンス画面を閉じる
        private async Task PopJRTicketGuidAsync()
        {
            Page page = Microsoft.Maui.Controls.Application.Current.MainPage;
            // Only the topmost modal is popped. Any other modals beneath it stay on the stack.
            if (page.Navigation.ModalStack.Count > 0)
            {
                await page.Navigation.PopModalAsync();
            }
        }

        private string _processingText;
        /// <summary>
        /// 動作中のインディケーターの表示テキスト
        /// </summary>
        public string ProcessingText
        {
            get
            {
                return this._processingText;
            }
            set
            {
                this._processingText = value;
                OnPropertyChanged(nameof(ProcessingText));
            }
        }

        private bool _runActivityIndicator;
        /// <summary>
        ///  動作中のインディケーターを動かすか
        /// </summary>
        public bool RunActivityIndicator
        {
            get
            {
                return this._runActivityIndicator;
            }
            set
            {
                this._runActivityIndicator = value;
                OnPropertyChanged(nameof(RunActivityIndicator));
            }
        }

        private bool _visibleImage;

        /// <summary>
        /// インディケーターを表示するか
        /// </summary>
        public bool VisibleImage
        {
            get
            {
                return this._visibleImage;
            }
            set
            {
                this._visibleImage = value;
                OnPropertyChanged(nameof(VisibleImage));
            }
        }

        // Webapi Id dictionary
        private Dictionary<string, int> WebApiRetryIdTbl = new Dictionary<string, int>()
        {
            // 起動時共通情報
            { "AI-001" , PosID_DSAJS001_Retry_Send_AI_KEY_001 },
            // 起動時休止ステータス
            { "AI-006" , PosID_DSAJS001_Retry_Send_AI_KEY_006 },
            // マスター情報
            { "AI-002" , PosID_DSAJS001_Retry_Send_AI_KEY_002 },
            // 会員情報取得Getwebapi
            { "AI-114" , PosID_DSAJS001_Retry_Send_AI_KEY_114 },
            // 基本設定取得Getwebapi
            { "AI-115" , PosID_DSAJS001_Retry_Send_AI_KEY_115 },
            // JRチケット利用案内同意通知日時取得Getwebapi
            { "AI-102" , PosID_DSAJS001_Retry_Send_AI_KEY_102 },
            // JRチケット利用案内通知日時登録Postwebapi
            { "AI-110" , PosID_DSAJS001_Retry_Send_AI_KEY_110 },
            // リフレッシュトークン再試行用PosID
            { "AI-151" , PosID_DSAJS001_Retry_Send_AI_KEY_151 },
            // 端末情報登録Postwebapi
            { "AI-005" , PosID_DSAJS001_Retry_Send_AI_KEY_005 }
        };

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="navigationService">画面制御</param>
        public SplashPageViewModel(INavigationService navigationService) : base(navigationService, false)
        {
            this.ViewModelScreenId = "DSAJS001";

            // OIDCコントローラーインスタンス取得
            this.iOidcControler = (Microsoft.Maui.Controls.Application.Current as App)?._oidcControler;

            // コマンド関数テーブル登録
            // スプラシュ画面登録
            base.AddCommandFunctionTable(MAINVIEW_DISPLY_CMD, this.Event_MainViewDisplay);
            // OIDC Web認証
            base.AddCommandFunctionTable(OIDC_AUTH_CMD, this.Event_OIDCwebLoginAsync);
            // OIDC リフレッシュ認証
            base.AddCommandFunctionTable(OIDC_REFRESH_AUTH_CMD, this.Event_OidcRefreshAuthentication);
            // 生体認証
            base.AddCommandFunctionTable(FINGERPRINT_AUTH_CMD, this.Event_FingerprintAuth);
            // 休止チェック
            base.AddCommandFunctionTable(MAINTENANCE_CHECK_CMD, this.Event_MaintenanceCheck);
            // マスター同期
            base.AddCommandFunctionTable(MASTERSYNCHRONIZATION_CMD, this.Event_MasterSynchronization);
            // 会員情報取得
            base.AddCommandFunctionTable(GET_MEMBER_INFO_CMD, this.Event_GeMemberInformation);
            // 基本設定情報取得
            base.AddCommandFunctionTable(GET_BASICSETINFO_CMD, this.Event_GetBasicSetInfo);
            // 同意日取得・使用ガイド確認
            base.AddCommandFunctionTable(CONSENTDATEUSEGUID_CMD, this.Event_ConsentDateUseGuid);
            // JRチケット利用案内通知日時取得
            base.AddCommandFunctionTable(JR_TICKET_GUID_CMD, this.Event_JRTicketGuidAsync);
            // JRチケット利用案内通知日時
            base.AddCommandFunctionTable(JR_TICKET_INFO_UPDATE_CMD, this.Event_JRTicketInfoUpdate);
            // 端末登録
            base.AddCommandFunctionTable(DEVICEREGISTRATION_CMD, this.EVT_DeviceRegistration);
            // 共通情報取得
            base.AddCommandFunctionTable(GET_COMMON_INFOR_CMD, this.Event_GetCommonInfomation);
            // 共通情報取得後処理
            base.AddCommandFunctionTable(AFTER_CB_INFORMATION_CMD, this.After_CommonInfoAcquisition);
            // 休止チェック後処理
            base.AddCommandFunctionTable(AFTER_CB_CLOSURE_TEST, this.After_MaintenanceCheck);
            // 会員情報取得後処理
            base.AddCommandFunctionTable(AFTER_CB_MEMBER_INFO, this.After_MemberInformation);
            // エラー処理クレジットカード期限切れ
            base.AddCommandFunctionTable(ERROR_CREDITCARDEXPIRATION, this.Error_CreditCardExpiration);
            // エラー処理休止テスト
            base.AddCommandFunctionTable(ERROR_CLOSURE_TEST, this.Error_ClosureTest);
            // エラー処理システム障害
            base.AddCommandFunctionTable(ERROR_SYSTEM_FAILURE, this.Error_SystemFailure);
            // お知らせ更新処理
            base.AddCommandFunctionTable(UPDATE_NOTIFICATION, this.Event_UpdateNotification);
            // 障害者案内ページ表示
            base.AddCommandFunctionTable(SHOW_SHOGAISHAGUIDANCEPAGE_CMD, this.Event_ShowShogaishaGuidancePage);
            
            // OIDCログイン
            base.AddCommandFunctionTable(OIDCCONFIRMATIONPROC, this.Event_OidcConfirmationProc);

        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="navigationData">遷移先画面への渡されるデータ</param>
        /// <returns></returns>
        public override Task InitializeAsync(object? navigationData)
        {
            this._processingText = "Now Loading...";
            this.ProcessingText = this._processingText;
            this.VisibleImage = true;
            this.RunActivityIndicator = true;

            this.ModelInstance = new SplashPageModel(this, this.ViewModelScreenId);

            // Googleアナリティクスインスタンス呼出
            this._iGoogleAnalyticsService = (IGoogleAnalyticsService)this.navigationService.GetService<IGoogleAnalyticsService>();

            return base.InitializeAsync(navigationData);
        }

        public override Task InitialProcessingStartAsync()
        {
            var transitionParent = localDataStore.GetDataStore<DtaScrStt>().TransitionParent;
            ConsoleLog.WriteLine($"ID [{this.ViewModelScreenId}] TransitionParent [{transitionParent}]");
            // After a logout, a device without a supported biometric type gets "0" written. This
            // stops the fingerprint route from being offered and skips the question after login.
            if (transitionParent == "LOGOUT")
            {
                ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ LOGOUTの後 start＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");
                localDataStore.GetDataStore<AppSettings>().DumpAppSettings();
                localDataStore.GetDataStore<UrlSetting>().DumpUrlSettings();
                ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ LOGOUTの後 end ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");

                // 生体認証をする設定でなければ、生体認証を無効とする生体認証ファイルを作成する
                if(!DeviceBiometry.DeviceCheckBiometryType())
                {
                    UserFiles.SaveOrCreateUserFiles("BIOMETRICS.txt", "0");
                }
            }

            this.ViewModelSelfEvent(GET_COMMON_INFOR_CMD);
            return base.InitialProcessingStartAsync();
        }

        public override void OnSleep()
        {
            ConsoleLog.WriteLine("OnSleep ID [" + this.ViewModelScreenId + "]");
            ViewModelScreenStatus = false;
        }

        public override void OnResume()
        {
            ConsoleLog.WriteLine("OnResume ID [" + this.ViewModelScreenId + "]");
            ViewModelScreenStatus = true;
            if ( this.oidcCancelAction != null )
            {
                ConsoleLog.WriteLine("oidcCancelAction");
                this.oidcCancelAction?.Invoke();
                this.oidcCancelAction = null;
            }
        }

        private async Task Event_MainViewDisplay()
        {
            Page page = Microsoft.Maui.Controls.Application.Current.MainPage;
            // The guidance modal is closed before MainPage is replaced, so it does not stay
            // attached to the old page. The replacement is dispatched to the UI thread.
            if (page.Navigation.ModalStack.Count > 0)
            {
                await page.Navigation.PopModalAsync();
                await Task.Delay(1);
            }

            Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
            {
                // メイン画面の呼出
                Microsoft.Maui.Controls.Application.Current.MainPage = new NavigationPage(new Views.MainPage());
            });
        }

        /// <summary>
        /// OIDC Web認証処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_OIDCwebLoginAsync()
        {
            UrlSettingDto oidcUrl = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcEndPoint");
            UrlSettingDto oidcDiscoveryUrl = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcDiscoveryEndPoint");

            // ログイン状態を設定
            AppState appState = this.localDataStore.GetDataStore<AppState>();
            // The login bit is set in AppState for the duration of the browser round trip and
            // cleared straight after it, whatever the result. Both writes store AppState back, so
            // other readers of the store see the flag only while the browser is open.
            appState.ApplicationState |= AppState.APP_STATE_LOGIN;
            this.localDataStore.SetDataStore<AppState>( appState );

            // OIDC Web認証を実行
            bool result = await this.iOidcControler.OidcLoginAsync(oidcUrl.Url, oidcDiscoveryUrl.Url);

            // ログイン状態を解除
            appState.ApplicationState &= ~AppState.APP_STATE_LOGIN;
            this.localDataStore.SetDataStore<AppState>(appState);

            ConsoleLog.WriteLine("iOidcControler.OidcLoginAsync = [" + (result == false ? "false" : "true") + "]");
            // OidcLoginAsync reports success as false here; the true branch is the failure path.
            // Inverting this test would send failed logins into the success flow.
            if ( result == false )
            {
                // Google Analytics　ログインイベント通知処理
                this._iGoogleAnalyticsService?.LoginEventAsync();

                // OIDC認証成功
                this.OidcSsuccessful();
            }
            else
            {
                if (this.iOidcControler.ErrorReason == "ActivityNotFound")
                {
                    // ブラウザがインストールされていないエラーの場合
                    string message = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018167");
                    await base.AppTerminationDialogDisplay(message, string.Empty);
                }
                else
                {
                    this.oidcCancelFlags = this.iOidcControler.IsOidcCancel();
                    this.oidcCancelAction = null;
                    // The retry dialog is deferred to an action when the screen is not in the
                    // foreground. OnResume runs it once and then clears it, so the dialog is shown
                    // after the app returns from the browser rather than while it is in the
                    // background.
                    this.oidcCancelAction = new Action(this.OidcConfirmationProc);
                    if (ViewModelScreenStatus == true)
                    {
                        this.oidcCancelAction?.Invoke();
                        this.oidcCancelAction = null;
                    }
                }
            }
            await Task.Delay(1);
        }

        // OIDCC戻りコールバック
        private void OidcConfirmationProc()
        {
            ConsoleLog.WriteLine("OidcConfirmationProc ThreadID = "  + Thread.CurrentThread.ManagedThreadId.ToString() );
            Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
            {
                ConsoleLog.WriteLine("Dispatch OidcConfirmationProc ThreadID = "  + Thread.CurrentThread.ManagedThreadId.ToString());
                this.ViewModelSelfEvent(OIDCCONFIRMATIONPROC);
            });
        }

        private async Task Event_OidcConfirmationProc()
        {
            ConsoleLog.WriteLine(OIDCCONFIRMATIONPROC);
            string message = string.Empty;
            string button = string.Empty;
            if (this.oidcCancelFlags == true)
            {
                message = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018130");
                button = "OK";
            }
            else
            {
                message = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018123");
                button = "再試行";
            }

            // ポップアップダイアログのインスタンスを生成する
            PopUpAlertDlog PopUpCommonErrorDLog
                = new PopUpAlertDlog(
                    string.Empty,
                    message,
                    button,
                    this.UseRetryLogin,
                    this.ShowSystemAlertDialog );

            // アニメーションあり
            await MopupService.Instance.PushAsync(PopUpCommonErrorDLog);
        }

        private void UseRetryLogin()
        {
            string BiometricFileValue = UserFiles.ReadUserFiles("BIOMETRICS.txt");

            ConsoleLog.WriteLine("OIDC retry selection!!");
            if (string.IsNullOrEmpty(BiometricFileValue))
            {
                //  生体認証ファイルがなかった場合
                this.ViewModelSelfEvent(OIDC_AUTH_CMD);
            }
            else
            {
                // This repeats the decision made after common-info acquisition, so a retry picks
                // the same sign-in route as a fresh start. Keep the two branches in step if either
                // changes.
                if ( this.iOidcControler.OidcRefreshTokenIsEnable(
                    this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcEndPoint").Url,
                    this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcDiscoveryEndPoint").Url ) )
                {
                    this.ViewModelSelfEvent(OIDC_AUTH_CMD);
                }
                else if (BiometricFileValue == "1")
                {
                    //生体認証ファイルがあり、生体認証を使うになっていたら
                    this.ViewModelSelfEvent(FINGERPRINT_AUTH_CMD);
                }
                else
                {
                    this.ViewModelSelfEvent(OIDC_AUTH_CMD);
                }
            }

        }

        /// <summary>
        /// OIDC リフレッシュ認証処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_OidcRefreshAuthentication()
        {
            UrlSettingDto oidcUrl = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcEndPoint");
            UrlSettingDto oidcDiscoveryUrl = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-ID-OidcDiscoveryEndPoint");

            // OIDC 認証済Token情報を取得する
            DtsIwtkns dtsIwtkns = this.localDataStore.GetDataStore<DtsIwtkns>();

            // OIDC リフレッシュ認証を実行
            bool result = await this.iOidcControler.OidcRefreshLoginAsync(oidcUrl.Url, dtsIwtkns);

            // 結果判定
            if ( result == false )
            {
                // OIDCリフレッシュ認証成功
                ConsoleLog.WriteLine("iOidcControler.OidcRefreshLoginAsync(" + oidcUrl.Url + ") Success");

                // Google Analytics　ログインイベント通知処理
                var googleAnalyticsService = (IGoogleAnalyticsService)this.navigationService.GetService<IGoogleAnalyticsService>();
                googleAnalyticsService?.LoginEventAsync();

                this.ViewModelSelfEvent(MAINTENANCE_CHECK_CMD);
            }
            else
            {
                // OIDCリフレッシュ認証失敗→OIDC認証へ
                ConsoleLog.WriteLine("iOidcControler.OidcRefreshLoginAsync(" + oidcUrl.Url + ") Failed");
                this.ViewModelSelfEvent(OIDC_AUTH_CMD);
            }
            await Task.Delay(1);
        }

        /// <summary>
        /// OIDC認証成功処理
        /// </summary>
        private void OidcSsuccessful()
        {
            // 利用者番号をセットする
            SetUserNumber();

            // 生体認証ファイルを読込する
            string BiometricFileValue = UserFiles.ReadUserFiles("BIOMETRICS.txt");

            // An empty or missing BIOMETRICS.txt means the user has never chosen. The dialog
            // writes "1" or "0", so the question is asked only once until the file is removed.
            if (string.IsNullOrEmpty(BiometricFileValue))
            {
                // 生体認証を利用するか訪ねるダイアログを表示する
                string message = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018122");

                // ボタン文言を取得する
                string Positive_button = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018127");

                PopUpAlertDlog PopUpAlertDlog = new PopUpAlertDlog(
                    string.Empty,
                    message,
                    Positive_button,
                    SplashPageViewModel.DSAJS001_DIALOG_NO,
                    SplashPageViewModel.DSAJS001_DIALOG_YES,
                    this.UnUseFingerprintAuth,
                    this.UseFingerprintAuth,
                    this.ShowSystemAlertDialog);
                MopupService.Instance.PushAsync(PopUpAlertDlog, true);
            }
            else
            {
                this.ViewModelSelfEvent(MAINTENANCE_CHECK_CMD);
            }
        }

        private void UseFingerprintAuth()
        {
            // 生体認証を有効とする生体認証ファイルを作成する
            UserFiles.SaveOrCreateUserFiles("BIOMETRICS.txt", "1");
            this.ViewModelSelfEvent(MAINTENANCE_CHECK_CMD);
        }

        private void UnUseFingerprintAuth()
        {
            // 生体認証を無効とする生体認証ファイルを作成する
            UserFiles.SaveOrCreateUserFiles("BIOMETRICS.txt", "0");
            this.ViewModelSelfEvent(MAINTENANCE_CHECK_CMD);
        }

        /// <summary>
        /// 生体認証処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_FingerprintAuth()
        {
            CancellationTokenSource _cancel = new CancellationTokenSource();
            AuthenticationRequestConfiguration? token = null;
            string message = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018124");
            // Android shows the comment as the title and iOS shows it as the reason. On any other
            // platform token stays null before it is passed to AuthenticateAsync.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                token = new AuthenticationRequestConfiguration(
                    message,
                    string.Empty);
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                token = new AuthenticationRequestConfiguration(
                    string.Empty,
                    message);
            }
            ConsoleLog.WriteLineOsv("6-2, 6-3", "new AuthenticationRequestConfiguration  token : ", token);
            // With no usable biometric hardware or enrolment, the user is sent to the web login
            // instead of failing.
            if (await CrossFingerprint.Current.IsAvailableAsync(false))     
            {
                var result = await CrossFingerprint.Current.AuthenticateAsync(token, _cancel.Token);
                ConsoleLog.WriteLineOsv("6-4", "CrossFingerprint.Current.IsAvailableAsync() is True.");
                ConsoleLog.WriteLineOsv("6-5", "FingerprintAuthenticationResult  result : ", result);
                if (result.Authenticated)
                {
                    // 生体認証成功
                    this.ModelInstance.TokenRefreshProcessing(this.CallBackRefreshTokenApi);
                }
                else
                {
                    // OIDCログイン
                    this.ViewModelSelfEvent(OIDC_AUTH_CMD);
                }
            }
            else
            {
                // 有効な認証オプションがない状態でID認証となった場合は、OIDC認証を表示する

                // OIDCログイン
                this.ViewModelSelfEvent(OIDC_AUTH_CMD);
            }
        }


        /// <summary>
        /// 休止チェック
        /// </summary>
        /// <returns></returns>
        private async Task Event_MaintenanceCheck()
        {
            // 休止状態を取得
            this.ModelInstance.InitialClosingTestProcessing(this.CallBackInitialClosingTestProcessing);

            await Task.Delay(1);
        }


        /// <summary>
        /// 共通情報取得処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_GetCommonInfomation()
        {
            // 画面ステータス情報にデータを設定
            this.ScreenStatusInformationUpdate();

            // Webapiのマスター版共通情報
            this.ModelInstance.SplashPageInitializationProcessing(this.CallBackSplashPageInitializationProcessing);

            await Task.Delay(1);
        }

        /// <summary>
        /// マスター同期処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_MasterSynchronization()
        {
            // マスター同期処理 002
            SubFunction.BizComParts44_MasterSynchronizationProcess_002(
                this.ModelInstance,
                this.CallBackMasterSynchronizationProcessing);

            await Task.Delay(1);
        }

        /// <summary>
        /// 会員情報取得処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_GeMemberInformation()
        {
            // 会員情報管理情報にデータを設定
            this.SetMemberManagementInformationData();

            // 会員情報取得
            this.ModelInstance.GetMemberInformationProcessing(this.CallBackGetMemberInformationProcessing);

            await Task.Delay(1);
        }

        /// <summary>
        /// 基本設定情報取得処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_GetBasicSetInfo()
        {
            // 基本設定情報取得
            this.ModelInstance.GetBaseSettingInformationProcessing(this.CallBackGetBaseSettingInformationProcessing);

            await Task.Delay(1);
        }

        /// <summary>
        /// 端末情報登録処理
        /// </summary>
        /// <returns></returns>
        private async Task EVT_DeviceRegistration()
        {
            // 端末情報登録
            this.SetDtuUserNotificationInformation();

            // Without a push token, device registration is skipped and the flow continues to the
            // consent-date step.
            if (string.IsNullOrEmpty(localDataStore.GetDataStore<DtdDvInfo>().DeviceToken))
            {
                // トークンが取得できなかったら同意日取得へ
                this.ViewModelSelfEvent(CONSENTDATEUSEGUID_CMD);
            }
            else
            {
                this.ModelInstance.DeviceRegistrationProcessing(this.CallBackDeviceRegistrationProcessing);
            }
                   
            await Task.Delay(1);
        }

        /// <summary>
        /// 同意使用ガイド処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_ConsentDateUseGuid()
        {
            // 同意日取得
            this.ModelInstance.GetConsentDateUuseGuidProcessing(this.CallBackGetConsentDateUseGuidProcessing);

            await Task.Delay(1);
        }

        /// <summary>
        /// JRチケット利用案内通知日時取得遷移
        /// </summary>
        /// <returns></returns>
        private async Task Event_JRTicketGuidAsync()
        {
            //JRTicketGuidance
            //  Url
            UrlSettingDto? recomChannel = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-WV-ApplicationGuide");
            // If the guide URL is not configured, the app ends with the system-failure dialog,
            // because the agreement step cannot be completed.
            if(recomChannel != null)
            {
                DtdDvInfo dtdDvInfo = this.localDataStore.GetDataStore<DtdDvInfo>();
                string userAgent = $"ENClient/{dtdDvInfo.AppVersion}";
                JRTicketGuidanceAgreemenPage jRTicketGuidanceAgreemenPage
                    = new JRTicketGuidanceAgreemenPage(this, recomChannel.Url, userAgent);
                await Application.Current.MainPage.Navigation.PushModalAsync(jRTicketGuidanceAgreemenPage);
            }
            else
            {
                this.ViewModelSelfEvent(ERROR_SYSTEM_FAILURE);
            }
        }

        /// <summary>
        /// JRチケット利用案内通知日時更新処理
        /// </summary>
        /// <returns></returns>
        private async Task Event_JRTicketInfoUpdate()
        {

            // 前面のページを全てクローズする。
            _ = PopJRTicketGuidAsync();

            // 同意日更新処理
            this.ModelInstance.UpdateConsentDateProcessing(this.CallBackGetConsentDateProcessing);

            await Task.Delay(1);
        }


        /// <summary>
        /// 障害者案内ダイアログを表示
        /// </summary>
        /// <returns></returns>
        private async Task Event_ShowShogaishaGuidancePage()
        {
            if (IsShowShogaishaGuidancePage())
            {
                await ShowShogaishaGuidanceDialog();
            }
            else
            {
                // お知らせコンポーネントの更新へ
                this.ViewModelSelfEvent(UPDATE_NOTIFICATION);
            }

            await Task.Delay(1);
        }


        /// <summary>
        /// クレジットカード期限切れエラー処理
        /// </summary>
        /// <returns></returns>
        private async Task Error_CreditCardExpiration()
        {
            // エラーコードを設定
            DtaScrStt screenStatus = this.localDataStore.GetDataStore<DtaScrStt>();
            // OperationMode "9" and ErrCodeRenban are written to the screen status before the
            // error page opens, so the error page and message ID can read them.
            screenStatus.OperationMode = "9";
            screenStatus.ErrCodeRenban = "8003";
            this.localDataStore.SetDataStore<DtaScrStt>(screenStatus);

            await this.navigationService.CommonErrorConfirmationPage(
                this.ShowSystemAlertDialog,
                "COMERRB00",
                this,
                this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018121"),
                null,
                SplashPageViewModel.DSAJS001_DIALOG_CREDIT_CARD_REGISTRATION,
                SplashPageViewModel.DSAJS001_DIALOG_CREDIT_CARD_END,
                3,
                PosID_DSAJS001_Retry_Credit_Card_Check,
                this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018126"),
                1,
                this.SetLoginAuthenticationInformation());
        }

        /// <summary>
        /// 共通情報取得休止エラー処理
        /// </summary>
        /// <returns></returns>
        private async Task Error_ClosureTest()
        {
            // エラーコードを設定
            DtaScrStt screenStatus = this.localDataStore.GetDataStore<DtaScrStt>();
            screenStatus.OperationMode = "9";
            screenStatus.ErrCodeRenban = "8001";
            this.localDataStore.SetDataStore<DtaScrStt>(screenStatus);

            // 休止テストエラーのダイアログを表示してアプリを終了させる
            await base.AppTerminationDialogDisplay(
                this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("011001"),
                this.MessageIdGeneratorCode());
        }

        /// <summary>
        /// 共通情報取得失敗エラー処理
        /// </summary>
        /// <returns></returns>
        private async Task Error_SystemFailure()
        {
            // エラーコードを設定
            DtaScrStt screenStatus = this.localDataStore.GetDataStore<DtaScrStt>();
            screenStatus.OperationMode = "9";
            screenStatus.ErrCodeRenban = "8032";
            this.localDataStore.SetDataStore<DtaScrStt>(screenStatus);

            // ダイアログを表示してアプリを終了させる
            await base.AppTerminationDialogDisplay(
                this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018067"),
                this.MessageIdGeneratorCode());
        }

        /// <summary>
        /// 委譲：障害者案内ダイアログ表示
        /// </summary>
        private async Task ShowShogaishaGuidanceDialog()
        {
            string contentText = this.localDataStore.GetDataStore<CommentSetting>().GetCommentStore("018176");
            await this.navigationService.ShowShogaishaInfoPage(
                this.ShowSystemAlertDialog,
                this,
                contentText);
        }

        /// <summary>
        /// 委譲：ダイアログを押下した時の結果を返す
        /// </summary>
        /// <param name="pos">呼び出し先の画面ID</param>
        public override void DialogResult(int pos)
        {
            ConsoleLog.WriteLine("DialogResult PosID[" + pos.ToString() + "]");
            // Retrying the credit-card check re-fetches member information, so a card registered
            // in the meantime is picked up by the expiration check.
            if (pos == PosID_DSAJS001_Retry_Credit_Card_Check)
            {
                this.ViewModelSelfEvent(GET_MEMBER_INFO_CMD);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_001)
            {
                // 共通情報取得 AI-001 の再処理呼出
                this.ViewModelSelfEvent(GET_COMMON_INFOR_CMD);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_006)
            {
                this.ViewModelSelfEvent(MAINTENANCE_CHECK_CMD);


            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_002)
            {
                this.ViewModelSelfEvent(MASTERSYNCHRONIZATION_CMD);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_114)
            {
                // 会員情報取得再試行
                this.ViewModelSelfEvent(GET_MEMBER_INFO_CMD);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_115)
            {
                // 基本設定情報取得再試行
                this.ViewModelSelfEvent(GET_BASICSETINFO_CMD);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_102)
            {
                // 同意日取得再試行
                this.ViewModelSelfEvent(CONSENTDATEUSEGUID_CMD);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_110)
            {
                this.ViewModelSelfEvent(JR_TICKET_INFO_UPDATE_CMD);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_151)
            {
                // A refresh-token retry calls the API directly rather than through a command.
                this.ModelInstance.TokenRefreshProcessing(this.CallBackRefreshTokenApi);
            }
            else if (pos == PosID_DSAJS001_Retry_Send_AI_KEY_005)
            {
                // 端末登録再試行用
                this.ViewModelSelfEvent(DEVICEREGISTRATION_CMD);
            }
            else if (pos == 401)
            {
                // 認証エラー時ダイアログ選択
                // 共通データ領域の初期化
                (Application.Current as App)?.DataSettingsProcess();

                ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ 認証エラーの後 start＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");
                localDataStore.GetDataStore<AppSettings>().DumpAppSettings();
                localDataStore.GetDataStore<UrlSetting>().DumpUrlSettings();
                ConsoleLog.WriteLine("＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝ 認証エラーの後 end ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝");

                // 共通情報取得 AI-001 の再処理呼出
                base.ExecuteCommand.Execute(GET_COMMON_INFOR_CMD);
            } else if (pos == 54)
            {
                // ストアにて評価を行う
                StoreLinkageFuncton.StoreLink();
            }
        }

        /// <summary>
        /// 障害者案内ページボタン押下のコールバック
        /// </summary>
        /// <param name="pos">呼出先の画面ID</param>
        /// <param name="isChecked">次回から表示しない：チェック状況</param>
        public void ShogaishaDialogResult(int pos, bool isChecked)
        {
            ConsoleLog.WriteLine("DialogResult PosID[" + pos.ToString() + "] + isChecked[" + isChecked.ToString() + "]");

            //「OK」ボタン押下
            string date = string.Empty;
            // An unchecked box stores an empty date, which IsShowShogaishaGuidancePage treats as
            // never confirmed. The page will therefore appear on the next start as well.
            if(isChecked)
            {
                //チェック ONならシステム日付。OFFなら空
                date = this.localDataStore.GetDataStore<DtaSVDate>().SvDate;
            }

            // 障害者案内ページの最新表示日を、利用者ごとにファイルに記録する
            UserFiles.SetLastConfirmDateShogaishaGuidance(
                SubFunction.BizComParts63_StringToHashString( this.iOidcControler.GetLoginUserNumber() ),
                date);
            
            // お知らせコンポーネントの更新へ
            this.ViewModelSelfEvent(UPDATE_NOTIFICATION);
        }

        /// <summary>
        /// 会員情報管理画面情報に値をセットします
        /// </summary>
        private void SetMemberManagementInformationData()
        {
            // 会員情報取得する
            DtuRuser dtuRuser = new DtuRuser()
            {
                // IC運賃情報用利用可否
                IcYohi = "1",
                // Suica定期券情報用利用可否
                CsYohi = "1",
                // 割引情報用利用可否
                WariYohi = "1",
                // メールマガジン情報用利用可否
                MailYohi = "1",
                // 基本情報用利用可否
                KihonYohi = "1",
                // Suicaポイント情報用利用可否：停止中「0」
                PointzandakaYohi = "0",
            };
            localDataStore.SetDataStore<DtuRuser>(dtuRuser);
        }

        /// <summary>
        /// 画面ステータス情報にデータを設定
        /// </summary>
        private void ScreenStatusInformationUpdate()
        {
            // 画面ステータス情報取得する
            DtaScrStt dtaScrStt = this.localDataStore.GetDataStore<DtaScrStt>();
            // Recording this screen as the transition parent replaces any earlier "LOGOUT" value,
            // which InitialProcessingStartAsync checks only before this step runs.
            dtaScrStt.TransitionParent = this.ViewModelScreenId;
            dtaScrStt.OperationMode = "9";
            this.localDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
        }

        /// <summary>
        /// OIDCから取得した利用者番号情報をViewModelにセットする
        /// </summary>
        private void SetUserNumber()
        {
            // ユーザー情報を取得
            DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();
            dtuUser.UserNumber = this.iOidcControler.GetLoginUserNumber();
            localDataStore.SetDataStore<DtuUser>(dtuUser);
        }

        /// <summary>
        /// クレジットカード登録APIログイン認証情報確認URLを組み立てる
        /// </summary>
        /// <returns>URL＝空ならば取得不可エラー</returns>
        private string SetLoginAuthenticationInformation()
        {
            string retOidcUrl = "";
            UrlSettingDto? creditCardUrlListData = this.localDataStore.GetDataStore<UrlSetting>().GetUrlSettingData("DSAJS001-007-KAIIN-API-Login");

            if (creditCardUrlListData != null)
            {
                //URLを代入する
                retOidcUrl = creditCardUrlListData.Url + creditCardUrlListData.Paramter;
            }

            //URL返却
            return retOidcUrl;
        }       

        /// <summary>
        /// モバイル　ユーザ ID をセットする
        /// </summary>
        private void SetMobileUniqueId(string uid)
        {
            AppLocalData appLocalData = localDataStore.GetDataStore<AppLocalData>();
            appLocalData.MobileUniqueIdentifiers = uid;
            localDataStore.SetDataStore<AppLocalData>(appLocalData);

        }

        /// <summary>
        /// 即購入済フラグをセットする
        /// </summary>
        private void SetSokiCloseFlg()
        {

            // ユーザー情報を取得
            AppLocalData appLocalData = localDataStore.GetDataStore<AppLocalData>();

            // 即購入済フラグをセット
            try
            {
                // Only "1" sets the flag. Any other value or an exception leaves it false.
                string result = localDataStore.GetDataStore<AppSettings>().GetAppSettingData("SokiyoyakuCloseFlg");
                if (result == "1")
                {
                    appLocalData.SokiyoyakuCloseFlg = true;
                }
                else
                {
                    appLocalData.SokiyoyakuCloseFlg = false;
                }
            }
            catch
            {
                appLocalData.SokiyoyakuCloseFlg = false;
            }

            // ユーザー情報にセット
            localDataStore.SetDataStore<AppLocalData>(appLocalData);

        }

        /// <summary>
        /// ユーザー通知情報
        /// </summary>
        private void SetDtuUserNotificationInformation()
        {
            DtaBaifst? dtaBaifst = localDataStore.GetDataStore<DtaBaifst>();

            DtuUser dtuUser = localDataStore.GetDataStore<DtuUser>();
            // A missing DtaBaifst, or a flag of "1", leaves the user included in that notification
            // type; any other value excludes them. DtuUser is changed but not written back to the
            // store in this method.
            if(dtaBaifst == null)
            {
                dtuUser.ExclusionNotification = false;
            }
            else if(dtaBaifst.GuidenoticeFlg == "1")
            {
                dtuUser.ExclusionNotification = false;
            }
            else
            {
                dtuUser.ExclusionNotification = true;
            }

            if(dtaBaifst == null)
            {
                dtuUser.ExclusionReceptionResults = false;
            }
            else if (dtaBaifst.ReservenoticeFlg == "1")
            {
                dtuUser.ExclusionReceptionResults = false;
            }
            else
            {
                dtuUser.ExclusionReceptionResults = true;
            }
        }
    }
}
