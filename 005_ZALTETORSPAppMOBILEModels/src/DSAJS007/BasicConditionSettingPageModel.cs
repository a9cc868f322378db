/*
 * Runs the basic-settings screen's server calls for its view model.
 * BusinessInitializationProcessing stores a completion action, shows the busy indicator, clears
 * logged interface data and requests the server business date (AI-006). Its callback runs the
 * stored action only if the closing-time and emergency-site-down checks do not stop it. The
 * AI-114, AI-115 and AI-116 methods each put a new DtcIfdata in the local store before sending,
 * and their completion goes straight to the caller's action. Device registration is handed to a
 * shared sub-function.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS007
{
    /// <summary>
    /// 基本設定画面 Modelクラス
    /// </summary>
    public class BasicConditionSettingPageModel : BusinessModel
    {
        #region プライベート変数
        /// <summary>現在営業日を正常に取得した後に実施するアクション(AI-006)</summary>
        private Action _sendCompletelytActionAI006;
        #endregion

        #region パブリック関数
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">呼び出し元の ViewModel</param>
        /// <param name="ModelId">ModelID</param>
        public BasicConditionSettingPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 業務共通初期処理（AI-006 サーバ業務日付取得）
        /// </summary>
        /// <param name="aFunction">正常終了時のアクション</param>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // This is stored before the request goes out because the callback reads it. A second
            // call before completion replaces the first action.
            _sendCompletelytActionAI006 = aFunction;
            DoShowPopUpActivityIndicator();
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // Completion goes to CallBackGetServerBusinessDate, not to aFunction, so the two
            // gating checks always run first.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDate);
        }

        /// <summary>
        /// AI-115 基本設定情報取得
        /// </summary>
        public void CallApiGetDtaBaifstData(Action aFunction)
        {
            // Each of these four calls replaces the stored DtcIfdata with a new instance before
            // sending its request.
            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-115"], aFunction);
        }

        /// <summary>
        /// AI-114 利用者管理情報取得
        /// </summary>
        public void CallApiGetDtuUserData(Action aFunction)
        {
            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-114"], aFunction);
        }

        /// <summary>
        /// AI-116 基本設定情報登録（新規）
        /// </summary>
        public void CallApiSendBasicSettingInfoPost(Action aFunction)
        {
            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-116"], aFunction);
        }

        /// <summary>
        /// AI-116_P 基本設定情報登録（更新）
        /// </summary>
        public void CallApiSendBasicSettingInfoPut(Action aFunction)
        {
            localDataStore.SetDataStore(new DtcIfdata());
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-116_P"], aFunction);
        }

        /// <summary>
        /// AI-005 デバイス登録
        /// </summary>
        public void CallApiDeviceRegistrationProcessing(WebApiAction aFunction)
        {
            BusinessCommon.Sub.SubFunction.CLCSST01_SUB01_DeviceRegistration(this, aFunction);
        }

        /// <summary>
        /// 情報取得中ポップアップ削除要求
        /// </summary>
        public void RequestClosePopUpActivityIndicator()
        {
            DoClosePopUpActivityIndicator();
        }
        #endregion

        #region プライベート関数
        /// <summary>
        /// AI-006 完了時のコールバック
        /// </summary>
        private void CallBackGetServerBusinessDate()
        {
            // 閉局時間チェック
            if (CheckClosingTime())
            {
                // Returning here leaves the stored action in place without invoking it.
                return;
            }
            // 緊急時Webサイトダウンチェック
            if (CheckEmergencyWebsiteDown())
            {
                return;
            }

            // The action is cleared after it runs, so a later AI-006 completion cannot repeat it.
            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }
        #endregion
    }
}
