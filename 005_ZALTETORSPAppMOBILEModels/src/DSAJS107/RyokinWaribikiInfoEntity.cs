namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS107
{
    // 料金割引台格納用
    public class RyokinWaribikiDataType
    {
        /// <summary>
        /// 表示順
        /// </summary>
        public int Hyoujijun { get; set; }

        /// <summary>
        /// 乗車駅　会社線路Ｉｄ
        /// </summary>
        public int RosenNoB { get; set; }

        /// <summary>
        /// 降車駅　会社線路Ｉｄ
        /// </summary>
        public int RosenNoE { get; set; }

        /// <summary>
        /// 発車済列車
        /// </summary>
        public bool LatchFlag { get; set; }

        /// <summary>
        /// 乗車券（大人）
        /// </summary>
        public string SeSyubetu1 { get; set; }

        /// <summary>
        /// 乗車券（小児）
        /// </summary>
        public string SeSyubetu2 { get; set; }

        /// <summary>
        /// 乗車券（年少者）
        /// </summary>
        public string SeSyubetu3 { get; set; }

        /// <summary>
        /// 料金割引　種別（１行程）
        /// </summary>
        public string RyoWbSbt { get; set; }

        /// <summary>
        /// 料金割引　区分（１行程）
        /// </summary>
        public string RyoKiwariKbn { get; set; }

        /// <summary>
        /// 乗車券＋料金割引併用
        /// </summary>
        public string JoryoIttai { get; set; }

        /// <summary>
        /// 席種
        /// </summary>
        public string WkShu { get; set; }

        /// <summary>
        /// 号車番号(ＤＣＦ座席情報用)
        /// </summary>
        public int? WakuNo { get; set; }

        /// <summary>
        /// 空席情報
        /// </summary>
        public string VacantSeatStat { get; set; }

        /// <summary>
        /// 料金（大人）
        /// </summary>
        public int AdultRyo { get; set; }

        /// <summary>
        /// 料金（小児）
        /// </summary>
        public int ChildRyo { get; set; }

        /// <summary>
        /// 乗車＋料金　料金（大人）
        /// </summary>
        public int JoryoittaiAdult { get; set; }

        /// <summary>
        /// 乗車＋料金　料金（小児）
        /// </summary>
        public int JoryoittaiChild { get; set; }

        /// <summary>
        /// 利用ポイント（大人）
        /// </summary>
        public int UsePAdult { get; set; }

        /// <summary>
        /// 利用ポイント（小児）
        /// </summary>
        public int UsePChild { get; set; }

        /// <summary>
        /// 獲得ポイント（大人）
        /// </summary>
        public int GetPAdult { get; set; }

        /// <summary>
        /// 獲得ポイント（小児）
        /// </summary>
        public int GetPChild { get; set; }

        /// <summary>
        /// 割引区分（条件チェック用）
        /// </summary>
        public string Kiwarikbn { get; set; }

        /// <summary>
        /// 乗車券お得区分（条件チェック用）
        /// </summary>
        public string OtokyuSyoKbn { get; set; }

        /// <summary>
        /// 企画コード
        /// </summary>
        public string Kikakucd { get; set; }

        /// <summary>
        /// 割引利用額（割引商品金額）
        /// </summary>
        public long? Waribikiritsugaku { get; set; }

        /// <summary>
        /// 割引表示名（略称名）
        /// </summary>
        public string Kiwaridispshortname { get; set; }

        /// <summary>
        /// 割引表示名（名称）
        /// </summary>
        public string Kiwaridispname { get; set; }

        /// <summary>
        /// 情報
        /// </summary>
        public string Incidental { get; set; }
    }

    /// <summary>
    /// 空席情報パース用の型（set系更新しない）
    /// </summary>
    public class VacantType
    {
        /// <summary>
        /// 会社線路ＩＤ
        /// </summary>
        public int RosenNo { get; set; }

        /// <summary>
        /// 種別
        /// </summary>
        public string Shubetu { get; set; }

        /// <summary>
        /// 割引区分
        /// </summary>
        public string KiwariKubun { get; set; }

        /// <summary>
        /// 企画コード
        /// </summary>
        public string KikakuCode { get; set; }

        /// <summary>
        /// 席種
        /// </summary>
        public string WkShu { get; set; }

        /// <summary>
        /// 号車番号(ＤＣＦ座席情報用)
        /// </summary>
        public int? WakuNo { get; set; }

        /// <summary>
        /// 空席（あり:true、なし：false）
        /// </summary>
        public bool Vacant { get; set; }

        /// <summary>
        /// 情報
        /// </summary>
        public string Incidental { get; set; }

        /// <summary>
        /// お得区分
        /// </summary>
        public string ChoiceOtoKyuKbn { get; set; }
    }
}
