namespace ZALTETOR.SPApp.MOBILE.Common.DataStore.AppLocalData
{
    /// <summary>
    /// Every string property starts as null until assigned, and both bool flags start false, so
    /// readers must handle a fresh instance with nothing set.
    /// </summary>
    public class AppLocalData
    {
        /// <summary>
        /// 予約キー情報作成日時
        /// </summary>
        public string YoyakuKeyInfoPnrRef { get; set; }


        /// <summary>
        /// 回または覆区分
        /// </summary>
        public string KaitashiOfukuKbn { get; set; }


        /// <summary>
        /// qrコード起動フラグ
        /// </summary>
        public bool QrCloseFlg { get; set; }

        /// <summary>
        /// モバイル一意識別子
        /// </summary>
        public string MobileUniqueIdentifiers { get; set; }

        /// <summary>
        /// 即日予約から個人予約に遷移したかどうか
        /// </summary>
        public bool SokiyoyakuCloseFlg { get; set; }
    }


}
