/*
 * Issues the point-balance inquiry (AI-510) for the search-condition screen. It clears
 * operation-log data in the local store first and passes the caller's continuation to the
 * communication call unchanged.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS102
{
    /// <summary>
    /// 検索条件入力のModel
    /// </summary>
    public class ReservationPageModel : BusinessModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">ViewModel</param>
        /// <param name="ModelId">画面ID</param>
        public ReservationPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            this.ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 保有ポイント数照会API（AI-510）
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void CallApiPointBalanceAcquisition(Action aFunction)
        {
            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            // aFunction becomes the completion callback as is; the model adds no processing of its
            // own around the AI-510 response.
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-510"], aFunction);
        }
    }
}
