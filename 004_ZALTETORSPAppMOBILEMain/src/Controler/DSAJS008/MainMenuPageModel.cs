/*
 * Runs the main menu's two server exchanges. The first is an initialization call to AI-006
 * followed by a closing-time check before the screen's own continuation runs. The second is a
 * logout call to AI-152 that hands its continuation straight through. Both clear the operation-log
 * data in the local store before communicating. The initialization continuation is parked in a
 * field between request and callback.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS008
{
    /// <summary>
    /// メインメニューのModel
    /// </summary>
    public class MainMenuPageModel : BusinessModel
    {
        /// <summary>
        /// 初期化通信後の処理
        /// </summary>
        private Action _sendCompletelytActionAI006;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">ViewModel</param>
        /// <param name="ModelId">画面ID</param>
        public MainMenuPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            this.ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 初期化処理：サーバ営業日取得（AI-006）の後、サービス時間を確認する
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Kept in a field because the AI-006 callback takes no parameter;
            // CallBackBusinessInitializationProcessing reads it back from here.
            _sendCompletelytActionAI006 = aFunction;
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationProcessing);
        }

        /// <summary>
        /// ログアウト（AI-152）
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void IceWallLogOutProcessing(Action aFunction)
        {
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // Unlike initialization, no closing-time check sits between the AI-152 response and
            // aFunction.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-152"], aFunction);
        }

        /// <summary>
        /// 初期化処理（コールバック）
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            // When CheckClosingTime returns true, the continuation is neither run nor cleared, so
            // it stays in the field until the next initialization overwrites it.
            if (CheckClosingTime())
            {
                return;
            }
            _sendCompletelytActionAI006?.Invoke();
            // Cleared after use, so a repeated callback finds null and runs nothing.
            _sendCompletelytActionAI006 = null;
        }
    }
}
