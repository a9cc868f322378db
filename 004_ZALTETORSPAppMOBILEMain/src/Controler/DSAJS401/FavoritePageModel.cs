/*
 * Wraps two server calls for the favorite trains list: fetching the favorites (AI-801) and sending
 * the favorites after they are reordered (AI-802_P). Each call first clears the operation-log data
 * in the local store. It then hands the API id and the caller's completion action to the inherited
 * initialization-time communication. What is sent and where the results land depend on that
 * inherited code and the API id.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401
{
    /// <summary>
    /// お気に入り列車一覧のModel
    /// </summary>
    public class FavoritePageModel : BusinessModel
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">ViewModel</param>
        /// <param name="ModelId">画面ID</param>
        public FavoritePageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            // The model's screen id is the same value passed to the base constructor, so the empty
            // default leaves it empty.
            this.ModelBaseScreenId = ModelId;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// お気に入り列車照会API（AI-801）
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void GetFavoriteInfomation(Action aFunction)
        {
            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            // 初期化処理中の通信
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-801"], aFunction);
        }

        /// <summary>
        /// お気に入り順番登録API（AI-802_P）：並び替え後のお気に入り列車情報を送る
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void PutFavoriteInfomation(Action aFunction)
        {
            localDataStore.ClearDtcIfDataByLeavingOperationLog();

            // 初期化処理中の通信
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-802_P"], aFunction);
        }
        #endregion
    }
}
