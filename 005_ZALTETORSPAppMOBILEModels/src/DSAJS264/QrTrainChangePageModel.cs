/*
 * Runs the shared startup request for the train change screen (DSAJS264) and hands control back to
 * the caller. BusinessInitializationProcessing stores the caller's action, sends AI-006, and
 * registers CallBackCheckClosingTime as the reply handler, which runs the stored action once.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS264
{
    /// <summary>
    /// 乗車開始－列車変更（DSAJS264）用モデルクラス
    /// </summary>
    public class QrTrainChangePageModel : BusinessModel
    {
        private Action _sendCompletelytActionAI006;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QrTrainChangePageModel(ViewModelBase vm, string modelId = "") : base(vm, modelId)
        {
            ModelBaseScreenId = modelId;
        }

        /// <summary>
        /// 共通_画面初期表示処理の通信呼び出し(表示中ポップアップ)
        /// </summary>
        public void BusinessInitializationProcessing(Action function)
        {
            DoShowPopUpActivityIndicator();
            _sendCompletelytActionAI006 = function;
            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            // The stored action runs only from CallBackCheckClosingTime, after this request
            // completes.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackCheckClosingTime);
        }

        // 共通_画面初期表示処理の完了時に実行
        // 突入画面： 当日運用終了確認ダイアログ
        void CallBackCheckClosingTime()
        {
            // When CheckClosingTime returns true, the caller's action is not invoked and the
            // screen stays where it is.
            if (CheckClosingTime())
                return;

            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }
    }
}
