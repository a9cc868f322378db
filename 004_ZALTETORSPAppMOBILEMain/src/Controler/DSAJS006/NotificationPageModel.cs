/*
 * Model for the notification screen that starts two web API requests. Each first calls
 * localDataStore.ClearDtcIfDataByLeavingOperationLog, then hands the API id and the caller's
 * completion callback to the base class's initialization-time communication.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS006
{
    /// <summary>
    /// 受け取った通知情報を表示するModel
    /// </summary>
    public class NotificationPageModel : BusinessModel
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">ViewModel</param>
        /// <param name="ModelId"></param>
        public NotificationPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // The optional ModelId, which defaults to an empty string, is also stored as
            // ModelBaseScreenId.
            this.ModelBaseScreenId = ModelId;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 一斉通知取得(全店舗)API
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void CallAI601(Action aFunction)
        {
            // The clear runs before the request is sent, so the request never sees the data it
            // removes.
            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            // 初期化処理中の通信
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-601"], aFunction);
        }

        /// <summary>
        /// 予約リスト取得(動画視聴状況)API
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void CallAI604(Action aFunction)
        {
            // This call follows the same order as CallAI601: clear first, then communicate, then
            // aFunction runs after communication.
            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            // 初期化処理中の通信
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-604"], aFunction);
        }

        #endregion
    }
}
