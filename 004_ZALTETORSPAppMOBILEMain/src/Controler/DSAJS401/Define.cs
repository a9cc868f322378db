namespace ZALTETOR.SPApp.MOBILE.Main.Controler.DSAJS401
{
    /// <summary>
    /// お気に入り列車一覧で使用する区分値の定義
    /// </summary>
    public static class Define
    {
        #region 車格区分（travelClassType）
        /// <summary>グリーン</summary>
        public const string TRAVELS_CLASS_TYPE_1 = "1";
        /// <summary>指定席</summary>
        public const string TRAVELS_CLASS_TYPE_3 = "3";
        /// <summary>グランクラス</summary>
        public const string TRAVELS_CLASS_TYPE_7 = "7";
        /// <summary>自由席</summary>
        public const string TRAVELS_CLASS_TYPE_9 = "9";
        #endregion

        #region グランクラス区分（granClassType）
        /// <summary>通常</summary>
        public const string GRAN_CLASS_TYPE_1 = "1";
        /// <summary>飲料・軽食なし</summary>
        public const string GRAN_CLASS_TYPE_2 = "2";
        /// <summary>プレミアムグリーン</summary>
        public const string GRAN_CLASS_TYPE_3 = "3";
        #endregion

        #region 付加設備区分（extraFacilityType）
        /// <summary>付加設備あり</summary>
        public const string EXTRA_FACILITY_TYPE_02 = "02";
        #endregion
    }
}
