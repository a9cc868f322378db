/*
 * Prepares the request parameters for the purchase-history inquiry (AI-420) in the stored
 * DtaTKProd and then starts the call. The inquiry period and the maximum number of used entries
 * come from app settings, while both type flags are fixed to "1". The updated store is written
 * back before the operation-log data is cleared and the communication begins.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Model;
using ZALTETOR.SPApp.MOBILE.BusinessCommon.Share;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Common.DataStore.Setting.AppSetting;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS201
{
    /// <summary>
    /// 申込一覧のModel
    /// </summary>
    public class ReservationListPageModel : BusinessModel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aVm">ViewModel</param>
        /// <param name="ModelId">画面ID</param>
        public ReservationListPageModel(ViewModelBase aVm, string ModelId = "") : base(aVm, ModelId)
        {
            this.ModelBaseScreenId = ModelId;
        }

        /// <summary>
        /// 購入履歴一覧照会API（AI-420）：申込中の予約（DtaNAHtry）と乗車/取消済の利用内容（DtaTKHtry）を取得する
        /// </summary>
        /// <param name="aFunction">通信後の処理</param>
        public void GetPurchaseHistoryProcessing(Action aFunction)
        {
            // 照会期間と件数はアプリ設定から
            DtaTKProd tKProd = localDataStore.GetDataStore<DtaTKProd>();
            // The stored data may hold no period object, so one is created before its from and to
            // months are assigned.
            if (tKProd.PeriodUsedTicket == null)
            {
                tKProd.PeriodUsedTicket = new PeriodUsedTicket();
            }
            AppSettings appSettings = localDataStore.GetDataStore<AppSettings>();
            tKProd.PeriodUsedTicket.FromYearMonth = appSettings.GetAppSettingData("TicketListInquiryStartMonths");
            tKProd.PeriodUsedTicket.ToYearMonth = appSettings.GetAppSettingData("TicketListInquiryEndMonths");
            tKProd.RiyozaeKbn = "1";
            tKProd.RiyozumiKbn = "1";
            // App settings return text, so the maximum count is converted with ToInt before being
            // stored as a number.
            tKProd.RiyozumiMaxCnt = appSettings.GetAppSettingData("MaxUsedReservationsListGetNum").ToInt();
            // Saved before the AI-420 call starts, so the store already holds the period, flags
            // and count set above.
            localDataStore.SetDataStore(tKProd);

            localDataStore.ClearDtcIfDataByLeavingOperationLog();
            CommunicateDuringInitializationProcess(Constant.WebApiIdCollection["AI-420"], aFunction);
        }
    }
}
