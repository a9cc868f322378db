using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.LocalDB
{
    /// <summary>
    /// ローカルDBアクセス
    /// </summary>
    public interface ILocalDataBase
    {
        /// <summary>
        /// テーブルの全行を取得する
        /// </summary>
        List<T> GetDataTable<T>() where T : class;

        /// <summary>
        /// 行を登録する（同じキーの行は更新）
        /// </summary>
        void SetDataTable<T>(List<T> aList) where T : class;

        /// <summary>
        /// 同じキーの行を削除する
        /// </summary>
        void Delete<T>(List<T> aList) where T : class;

        /// <summary>
        /// テーブルの全行を削除してから登録する
        /// </summary>
        void DelInsert<T>(List<T> aList) where T : class;

        /// <summary>
        /// マスタ同期：受信したマスタデータをテーブルに反映する（同じキーの行は更新）
        /// </summary>
        void LocaMasterDateSync<TData, TTable>(List<TData> aList) where TTable : class, new();

        /// <summary>
        /// マスタ同期要否確認の要求データを作成する（全マスタ）
        /// </summary>
        DtcMaktck LocaMasterDateCheck();

        /// <summary>
        /// マスタ同期要否確認の要求データを作成する（QRクローズ時：駅QR情報・買い増し候補を除く）
        /// </summary>
        DtcMaktck LocaMasterDateCheckCloseQr();
    }
}
