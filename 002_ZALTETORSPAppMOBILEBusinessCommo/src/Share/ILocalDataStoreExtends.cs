using ZALTETOR.SPApp.MOBILE.Common.DataStore;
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
            OperationLog operationLog = aLocalDataStore.GetDataStore<DtcIfdata>()?.OperationLog;
            aLocalDataStore.SetDataStore(new DtcIfdata { OperationLog = operationLog });
        }
    }
}
