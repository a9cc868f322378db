/*
 * Keeps one error callback supplied by the view model and runs it when base error handling reports
 * code -580. That case is dispatched to the UI thread and skips the base handler. Every other code
 * goes to the base handler unchanged. SetErrorCallBack must be called before the failing request,
 * or -580 does nothing visible.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using System;
using Microsoft.Maui.ApplicationModel;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// ロジック/モデルクラス
    /// </summary>
    public class QRErrorPageModel : BusinessModel
    {
        // エラー時Callback
        private System.Action _sendCompletelytActionAI520Error;


        /// <summary>
        /// クラスのインスタンスを初期化する
        /// </summary>
        public QRErrorPageModel(ViewModelBase aVm, string ModelId = "")
            : base(aVm, ModelId)
        {
            // 本モデルの画面ID
            this.ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// エラー時Callback
        /// </summary>
        /// <param name="aFunction"></param>
        public void SetErrorCallBack(Action aFunction)
        {
            // エラー用CallBackを初期化
            this._sendCompletelytActionAI520Error = null;
            this._sendCompletelytActionAI520Error = aFunction;
        }

        /// <summary>
        /// エラー発生時および登録キャンセルの処理
        /// </summary>
        /// <param name="aErrorCode">エラーコード</param>
        /// <param name="aApiCode">API Code AI-XXX</param>
        /// <param name="aHttpStatosCd">HttpStatosCd</param>
        protected override void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd)
        {
            switch (aErrorCode)
            {
                case -580:
                    // UIスレッドへコールバック
                    Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
                    {
                        // 通信に失敗しました関数
                        this._sendCompletelytActionAI520Error?.Invoke();
                        // Clearing the field after the call means the callback runs at most once
                        // per SetErrorCallBack; a second -580 does nothing until a new callback is
                        // set.
                        this._sendCompletelytActionAI520Error = null;
                    }
                );
                    // Returning here keeps the base handler from also processing -580.
                    return;
                default:
                    break;
            }
            base.BusinessErrorHandling(aErrorCode, aApiCode, aHttpStatosCd);
        }
    }
}
