/*
 * Runs the initialization step for the date-not-set page. BusinessInitializationProcessing stores
 * the caller's action, shows a loading indicator, clears the operation log data in local storage
 * and sends the AI-006 request through the base class. The base class then calls
 * CallBackBusinessInitializationProcessing. This class hides the indicator only when
 * ReqDoClosePopUpActivityIndicator is called.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS104
{
    #region クラス宣言
    /// <summary>
    /// 画面名：日付未設定時ページのビジネスモデルクラス
    /// </summary>
    public class DateSettingPageModel : BusinessModel
    {
        #region メンバ変数

        /// <summary>
        /// Holds the completion action from when the request is sent until its callback runs.
        /// </summary>
        private Action? _sendCompletelytActionAI006; //起動要求処理完了時実行関数
        #endregion

        #region コンストラクタ

        /// <summary>
        /// 日付未設定時ページBMクラスのコンストラクタ
        /// </summary>
        /// <param name="aVm">AIオフライン地図配信完了ページVM</param>
        /// <param name="ModelId">徒歩誘導_ルート取得Id</param>
        public DateSettingPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // Stores the id passed to the base constructor as the screen id as well.
            base.ModelBaseScreenId = ModelId;
        }

        #endregion

        #region 他クラスで呼ばれる可能性のあるメソッド

        /// <summary>
        /// AIオフライン地図確認取得要求<br />
        /// </summary>
        public void BusinessInitializationProcessing(Action aFunction)
        {
            // Stored before the request is sent so the callback can find it. Calling again before
            // the callback runs replaces the earlier action.
            _sendCompletelytActionAI006 = aFunction;

            //画面上ローディング表示
            base.DoShowPopUpActivityIndicator();

            //ローカルストレージの操作ログ情報を削除
            base.localDataStore.ClearDtcIfDataByLeavingOperationLog();

            //初期化処理：AIオフライン地図確認の取得実施
            base.CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-006"], CallBackBusinessInitializationProcessing);
        }

        /// <summary>
        /// 初期化処理通信後コールバック<br />
        /// </summary>
        private void CallBackBusinessInitializationProcessing()
        {
            //退避画面判定
            if (base.CheckClosingTime())
            {
                // Leaves without running the stored action, so it stays stored.
                return;
            }

            // If no action is stored, nothing runs.
            _sendCompletelytActionAI006?.Invoke();
            // Clearing the field means each stored action runs at most once.
            _sendCompletelytActionAI006 = null;

        }

        /// <summary>
        /// ローディング非表示<br />
        /// </summary>
        public void ReqDoClosePopUpActivityIndicator()
        {
            //画面上ローディング非表示
            base.DoClosePopUpActivityIndicator();
        }

        #endregion
    }
    #endregion
}
