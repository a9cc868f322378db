/*
 * Extension methods on ILocalDataStore that reset stored request and screen data. One rebuilds the
 * shared message data so that only its operation log survives. The other clears the
 * application-related fields on the screen state and sets the seat change value to "2". It then
 * replaces the reservation result and the seat selection with new empty objects.
 */
using ZALTETOR.SPApp.MOBILE.Common.DataStore;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Share
{
    /// <summary>
    /// ローカルデータストア拡張
    /// </summary>
    public static class ILocalDataStoreExtends
    {
        /// <summary>
        /// 操作ログを残して電文共通データ（DtcIfdata）をクリアする
        /// </summary>
        public static void ClearDtcIfDataByLeavingOperationLog(this ILocalDataStore aLocalDataStore)
        {
            // The null-conditional gives a null log when no DtcIfdata is stored yet, so the new
            // object starts with no log instead of throwing.
            OperationLog operationLog = aLocalDataStore.GetDataStore<DtcIfdata>()?.OperationLog;
            // A new DtcIfdata is stored rather than clearing fields one by one, so every other
            // field, including any added to the type later, starts at its default.
            aLocalDataStore.SetDataStore(new DtcIfdata { OperationLog = operationLog });
        }

        /// <summary>
        /// 申込を終えてタブに戻る：申込の区分（検索条件入力画面がお気に入り申込の後に戻すもの）と
        /// 予約結果と座席の指定（申込の取消で初期化するもの）をクリアし、座席変更区分を既定の「2」（変更なし）に戻す
        /// </summary>
        public static void ClearApplicationData(this ILocalDataStore aLocalDataStore)
        {
            // The existing screen state is edited, so fields not set below, such as the push
            // navigation values, keep their values; a null result here would throw on the next
            // line.
            DtaScrStt dtaScrStt = aLocalDataStore.GetDataStore<DtaScrStt>();
            dtaScrStt.ReservationKbn = string.Empty;    //予約区分
            dtaScrStt.RoundTripKbn = string.Empty;      //片道・往復区分
            dtaScrStt.BusinessKbn = string.Empty;       //業務区分
            dtaScrStt.SeetChangeKbn = "2";              //座席変更区分（変更なし）
            aLocalDataStore.SetDataStore<DtaScrStt>(dtaScrStt);
            // New empty instances replace any previous reservation result and seat selection, so
            // later reads get an object rather than null.
            aLocalDataStore.SetDataStore<DtaRSRslt>(new DtaRSRslt());
            aLocalDataStore.SetDataStore<DtaRCSeat>(new DtaRCSeat());
        }
    }
}
