/*
 * Model for the ticket reminder screen that takes over business error -580 and hands every other
 * error to the base handling. A caller registers one callback through SetErrorCallBack. When -580
 * arrives, that callback is queued on the UI dispatcher, run once, and then cleared.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.Common.Base;


namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS611
{
    /// <summary>
    /// DSAJS621-011 位置情報リマインダーの表示画面のModelクラス
    /// </summary>
    public class QRReminderUsingTicketPageModel : BusinessModel
    {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="aVm">親となるViewModel</param>
        /// <param name="ModelId">ModelBaseのステータス管理に使うID</param>
        public QRReminderUsingTicketPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// Holds at most one callback at a time.
        /// </summary>
        System.Action _sendCompletelytActionAI520Error;

        /// <summary>
        /// Replaces any earlier callback. If none is set when -580 arrives, nothing is invoked and
        /// the error does not reach the base handler.
        /// </summary>
        public void SetErrorCallBack(System.Action aFunction)
        {
            _sendCompletelytActionAI520Error = null;
            _sendCompletelytActionAI520Error = aFunction;
        }

        /// <summary>
        /// Only aErrorCode is checked; the API code and HTTP status play no part in choosing the
        /// branch.
        /// </summary>
        protected override void BusinessErrorHandling(int aErrorCode, string aApiCode, string aHttpStatosCd)
        {
            //利用中乗車券設定中情報取得通信(AI520)エラー
            if (aErrorCode == -580)
            {
                // Dispatch queues the work on the application's UI dispatcher, so the callback
                // runs later on the main thread and not on the calling thread.
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
                {
                    _sendCompletelytActionAI520Error?.Invoke();
                    // Clearing after the call makes it one-shot: a second -580 invokes nothing
                    // until a new callback is set.
                    _sendCompletelytActionAI520Error = null;
                });
            }
            else
            {
                // Every code other than -580 goes to the base handling unchanged.
                base.BusinessErrorHandling(aErrorCode, aApiCode, aHttpStatosCd);
            }
        }
    }
}
