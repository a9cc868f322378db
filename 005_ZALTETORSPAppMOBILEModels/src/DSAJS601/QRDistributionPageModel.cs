/*
 * Wraps three web API calls, each looked up by identifier in Constant.WebApiIdCollection, and runs
 * the caller's action when that call's callback fires. Each API has its own stored action field,
 * which is filled before the request and cleared after the action runs. A second request to the
 * same API before its callback replaces the pending action. Only the business date call shows the
 * activity indicator and checks closing time before continuing.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS601
{
    /// <summary>
    /// Modelクラス
    /// </summary>
    public class QRDistributionPageModel : BusinessModel
    {
        #region 変数
        Action? _sendCompletelytActionAI006;
        Action? _sendCompletelytActionAI421;
        Action? _sendCompletelytActionAI429;
        #endregion 変数

        #region コンストラクタ

        /// <summary>
        /// ModelId defaults to an empty string and is passed both to the base constructor and to
        /// ModelBaseScreenId.
        /// </summary>
        public QRDistributionPageModel(ZALTETOR.SPApp.MOBILE.Common.Base.ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        #endregion コンストラクタ

        #region サーバー日時取得

        /// <summary>
        /// 営業日付取得
        /// </summary>
        /// <param name="aFunction"></param>
        public void CallApiGetServerBusinessDate(Action aFunction)
        {
            DoShowPopUpActivityIndicator();
            _sendCompletelytActionAI006 = aFunction;
            //営業日付取得(AI-006)
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackGetServerBusinessDateProcessing);
        }

        /// <summary>
        /// 営業日付取得後処理
        /// </summary>
        private void CallBackGetServerBusinessDateProcessing()
        {
            //閉塞確認
            if (CheckClosingTime())
            {
                // When CheckClosingTime returns true, the stored action is neither run nor
                // cleared, so it stays in the field until a later call overwrites it.
                return;
            }
            _sendCompletelytActionAI006?.Invoke();
            // Cleared after invoking, so a repeated callback finds null and does nothing.
            _sendCompletelytActionAI006 = null;
        }

        #endregion サーバー日時取得

        #region 予約詳細取得

        /// <summary>
        /// 予約詳細取得
        /// </summary>
        public void CallApiGetReservationDetail(Action aFunction)
        {
            _sendCompletelytActionAI421 = aFunction;
            //予約詳細取得(AI421)
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-421"], CallBackGetReservationDetailsProcessing);
        }

        /// <summary>
        /// 予約詳細取得後処理
        /// </summary>
        private void CallBackGetReservationDetailsProcessing()
        {
            // No closing-time check here: the action runs whenever the callback is reached.
            _sendCompletelytActionAI421?.Invoke();
            _sendCompletelytActionAI421 = null;
        }

        #endregion 予約詳細取得
        #region QR予約達成履歴登録

        /// <summary>
        /// QR予約達成履歴登録
        /// </summary>
        public void CallApiGetQrPrintIssue(Action aFunction)
        {
            _sendCompletelytActionAI429 = aFunction;
            //QR予約達成履歴登録(AI429)
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-429"], CallBackGetQrPrintIssueProcessing);

        }

        /// <summary>
        /// QR予約達成履歴登録後処理
        /// </summary>
        private void CallBackGetQrPrintIssueProcessing()
        {
            _sendCompletelytActionAI429?.Invoke();
            _sendCompletelytActionAI429 = null;

        }
        #endregion QR予約達成履歴登録
    }
}
