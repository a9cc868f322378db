/*
 * Runs the app's startup Web-API requests (AI-001, AI-006, AI-114, AI-115, AI-005, AI-102, AI-110,
 * AI-151), one public method per request. Each method first clears state through
 * ClearDtcIfDataByLeavingOperationLog and then starts the request through a base-class
 * communication method, passing on the caller's completion callback. The order in which these
 * requests run is set by the caller, which starts the next one from each callback. AI-110 also
 * writes the stored server date into the consent record before it sends.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS001
{
    #region クラス宣言
    /// <summary>
    /// 画面名：スプラッシュ画面のビジネスモデルクラス
    /// 起動時の通信（共通情報・休止・会員情報・基本設定・端末登録・同意日・トークン更新）を行う
    /// </summary>
    public class SplashPageModel : BusinessModel
    {
        #region コンストラクタ
        /// <summary>
        /// スプラッシュ画面BMクラスのコンストラクタ
        /// </summary>
        /// <param name="aVm">スプラッシュ画面VM</param>
        /// <param name="ModelId">画面ID</param>
        public SplashPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // Stores the screen ID on the base as well; when the caller passes none, the empty
            // default is what gets stored.
            base.ModelBaseScreenId = ModelId;
        }
        #endregion

        #region 他クラスで呼ばれる可能性のあるメソッド
        /// <summary>
        /// 起動時共通情報取得（AI-001）
        /// </summary>
        public void SplashPageInitializationProcessing(Action aFunction)
        {
            // The clear always comes before the request is started, so the communication never
            // begins with data left over from the previous call; every method in this class keeps
            // that order.
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-001"], aFunction);
        }

        /// <summary>
        /// 起動時休止ステータス取得（AI-006）
        /// </summary>
        public void InitialClosingTestProcessing(Action aFunction)
        {
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], aFunction);
        }

        /// <summary>
        /// 会員情報取得（AI-114）
        /// </summary>
        public void GetMemberInformationProcessing(Action aFunction)
        {
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-114"], aFunction);
        }

        /// <summary>
        /// 基本設定情報取得（AI-115）
        /// </summary>
        public void GetBaseSettingInformationProcessing(Action aFunction)
        {
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-115"], aFunction);
        }

        /// <summary>
        /// 端末情報登録（AI-005）：結果コードを返す（エラー時も起動処理は続ける）
        /// </summary>
        public void DeviceRegistrationProcessing(Action<int> aFunction)
        {
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // Unlike the other methods, this uses the response-code variant, which takes a list of
            // ID lists, so the single AI-005 entry is wrapped in an outer list. The integer result
            // is passed on to the caller, who can continue startup even when registration fails; a
            // null callback is skipped through the null-conditional call.
            base.CommunicateResponseCodeDuringInitializationProcess(
                new List<List<string>> { Constant.WebApiIdCollection["AI-005"] },
                aResult => aFunction?.Invoke(aResult));
        }

        /// <summary>
        /// JRチケット利用案内同意日時取得（AI-102）
        /// </summary>
        public void GetConsentDateUuseGuidProcessing(Action aFunction)
        {
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-102"], aFunction);
        }

        /// <summary>
        /// JRチケット利用案内同意日時登録（AI-110）：同意した日時（サーバ日時）を登録する
        /// </summary>
        public void UpdateConsentDateProcessing(Action aFunction)
        {
            // Copies SvDate from the DtaSVDate store into JrTicketGuide and writes DtsOtioinfo
            // back before the clear and the send, so the stored record already holds the consent
            // time when AI-110 starts. The value is whatever DtaSVDate holds at this moment, so
            // the server date must have been stored before this runs.
            DtsOtioinfo dtsOtioinfo = base.localDataStore.GetDataStore<DtsOtioinfo>();
            dtsOtioinfo.JrTicketGuide = base.localDataStore.GetDataStore<DtaSVDate>().SvDate;
            base.localDataStore.SetDataStore<DtsOtioinfo>(dtsOtioinfo);

            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-110"], aFunction);
        }

        /// <summary>
        /// リフレッシュトークンによる認証情報更新（AI-151）
        /// </summary>
        public void TokenRefreshProcessing(Action aFunction)
        {
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-151"], aFunction);
        }
        #endregion
    }
    #endregion
}
