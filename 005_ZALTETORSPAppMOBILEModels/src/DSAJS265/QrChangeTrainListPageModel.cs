/*
 * Drives the two network steps of the train choice list screen (DSAJS265). First AI-006 runs,
 * gated by the closing-time and emergency-site checks. Then the caller requests AI-307 for the
 * train list. Each request keeps its own stored action field, which its reply handler invokes once
 * and then clears.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;
using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS265
{
    /// <summary>
    /// 列車変更選択一覧表示画面（DSAJS265）用モデルクラス
    /// </summary>
    public class QrChangeTrainListPageModel : BusinessModel
    {
        private Action _sendCompletelytActionAI006;
        /// <summary>
        /// Kept apart from the AI-006 action so that a pending AI-006 action is not overwritten
        /// when AI-307 is requested.
        /// </summary>
        private Action _sendCompletelytActionAI307;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QrChangeTrainListPageModel(ViewModelBase vm, string modelId = "") : base(vm, modelId)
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

            // The reply comes back in CallBackCheckClosingTime, which decides whether the caller's
            // action runs.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackCheckClosingTime);
        }

        /// <summary>
        /// 列車情報取得（AI-307）の通信呼び出し
        /// </summary>
        public void CallApiGetTrainList(Action function)
        {
            _sendCompletelytActionAI307 = function;
            // 通信用データを初期化する
            localDataStore.SetDataStore(new DtcIfdata());

            // The data store entry is replaced before sending, so the reply is not read together
            // with data left from an earlier request.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-307"], CallBackGetTrainList);
        }

        // 共通_画面初期表示処理の完了時に実行
        // 突入画面： 当日運用終了確認ダイアログ
        void CallBackCheckClosingTime()
        {
            // Two checks run in order, and either one returning true stops the flow before the
            // caller's action, so the train list is never requested.
            if (CheckClosingTime())
                return;
            // 緊急サイト切替チェック
            if (CheckEmergencyWebsiteDown())
                return;

            _sendCompletelytActionAI006?.Invoke();
            _sendCompletelytActionAI006 = null;
        }

        // 列車情報取得(AI-307)の完了時に実行
        void CallBackGetTrainList()
        {
            // Runs with no checks, unlike the AI-006 reply handler.
            _sendCompletelytActionAI307?.Invoke();
            _sendCompletelytActionAI307 = null;
        }
    }
}
