namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// DTA-SOKIITEMS
    /// </summary>
    [DataContract]
    [Description("DTA-SOKIITEMS")]
    public class DtaSokiItems
    {
        /// <summary>路線情報</summary>
        [DataMember(Name = "rosenInfo")]
        public RosenInfo RosenInfo { get; set; }

        /// <summary>区間配列</summary>
        [DataMember(Name = "sectionArray")]
        public SectionArray[] SectionArray { get; set; }
    }

    /// <summary>
    /// 路線情報
    /// </summary>
    [DataContract]
    public class RosenInfo
    {
        /// <summary>
        /// 区間SEQ番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        /// <summary>
        /// 乗車年
        /// </summary>
        [DataMember(Name = "joshaYy")]
        public int JoshaYy { get; set; }

        /// <summary>
        /// 乗車月
        /// </summary>
        [DataMember(Name = "joshaMm")]
        public int JoshaMm { get; set; }

        /// <summary>
        /// 乗車日
        /// </summary>
        [DataMember(Name = "joshaDd")]
        public int JoshaDd { get; set; }

        /// <summary>
        /// 発時
        /// </summary>
        [DataMember(Name = "departtHh")]
        public int DeparttHh { get; set; }

        /// <summary>
        /// 発分
        /// </summary>
        [DataMember(Name = "departtMm")]
        public int DeparttMm { get; set; }

        /// <summary>
        /// 発駅
        /// </summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; }

        /// <summary>
        /// 着時
        /// </summary>
        [DataMember(Name = "arrivaltHh")]
        public int ArrivaltHh { get; set; }

        /// <summary>
        /// 着分
        /// </summary>
        [DataMember(Name = "arrivaltMm")]
        public int ArrivaltMm { get; set; }

        /// <summary>
        /// 着駅
        /// </summary>
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; }

        /// <summary>
        /// 特急区間区分
        /// </summary>
        [DataMember(Name = "sTrainSkbn")]
        public string STrainSkbn { get; set; }

        /// <summary>
        /// 列車種別名
        /// </summary>
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; }

        /// <summary>
        /// 列車名称
        /// </summary>
        [DataMember(Name = "rosenTrainName")]
        public string RosenTrainName { get; set; }
    }

    /// <summary>
    /// 区間配列
    /// </summary>
    [DataContract]
    public class SectionArray
    {
        /// <summary>共通情報</summary>
        [DataMember(Name = "kyoutuuInfo")]
        public KyoutuuInfo KyoutuuInfo { get; set; }

        /// <summary>乗車券情報</summary>
        [DataMember(Name = "joshakenInfo")]
        public JoshakenInfo JoshakenInfo { get; set; }

        /// <summary>料金情報</summary>
        [DataMember(Name = "ryokinInfo")]
        public RyokinInfo RyokinInfo { get; set; }

        /// <summary>特急料金券情報</summary>
        [DataMember(Name = "strainInfo")]
        public StrainInfo StrainInfo { get; set; }
    }

    /// <summary>
    /// 共通情報
    /// </summary>
    [DataContract]
    public class KyoutuuInfo
    {
        /// <summary>
        /// 区間内大人人員数
        /// </summary>
        [DataMember(Name = "adultCnt")]
        public int AdultCnt { get; set; }

        /// <summary>
        /// 区間内小児人員数
        /// </summary>
        [DataMember(Name = "childCnt")]
        public int ChildCnt { get; set; }

        /// <summary>
        /// 大人単価
        /// </summary>
        [DataMember(Name = "adultTnk")]
        public int AdultTnk { get; set; }

        /// <summary>
        /// 小児単価
        /// </summary>
        [DataMember(Name = "childTnk")]
        public int ChildTnk { get; set; }

        /// <summary>
        /// 大人合計金額
        /// </summary>
        [DataMember(Name = "adultTotal")]
        public int AdultTotal { get; set; }

        /// <summary>
        /// 小児合計金額
        /// </summary>
        [DataMember(Name = "childTotal")]
        public int ChildTotal { get; set; }

        /// <summary>
        /// 合計金額
        /// </summary>
        [DataMember(Name = "total")]
        public int Total { get; set; }

        /// <summary>
        /// 割引対象区間
        /// </summary>
        [DataMember(Name = "mv")]
        public string Mv { get; set; }

        /// <summary>
        /// 路線改正回数
        /// </summary>
        [DataMember(Name = "rosenKaitoCnt")]
        public int RosenKaitoCnt { get; set; }

        /// <summary>
        /// H情報の枚数
        /// </summary>
        [DataMember(Name = "hMaisu")]
        public int HMaisu { get; set; }

        /// <summary>
        /// 漢字氏名
        /// </summary>
        [DataMember(Name = "custName")]
        public string CustName { get; set; }

        /// <summary>
        /// 情報文のグループ番号
        /// </summary>
        [DataMember(Name = "johobuGroupNo")]
        public string JohobuGroupNo { get; set; }
    }

    /// <summary>
    /// 乗車券情報
    /// </summary>
    [DataContract]
    public class JoshakenInfo
    {
        /// <summary>
        /// 乗車券区間数
        /// </summary>
        [DataMember(Name = "joshakenKukanNo")]
        public int JoshakenKukanNo { get; set; }

        /// <summary>
        /// 発駅名
        /// </summary>
        [DataMember(Name = "jekiName")]
        public string JekiName { get; set; }

        /// <summary>
        /// 発駅駅種別
        /// </summary>
        [DataMember(Name = "jekiSbt")]
        public string JekiSbt { get; set; }

        /// <summary>
        /// 発駅案内用駅名
        /// </summary>
        [DataMember(Name = "hatsuAnnaiEki")]
        public string HatsuAnnaiEki { get; set; }

        /// <summary>
        /// 着駅名
        /// </summary>
        [DataMember(Name = "kekiName")]
        public string KekiName { get; set; }

        /// <summary>
        /// 着駅駅種別
        /// </summary>
        [DataMember(Name = "kekiSbt")]
        public string KekiSbt { get; set; }

        /// <summary>
        /// 着駅案内用駅名
        /// </summary>
        [DataMember(Name = "chakuAnnaiEki")]
        public string ChakuAnnaiEki { get; set; }

        /// <summary>
        /// 乗車券大人運賃
        /// </summary>
        [DataMember(Name = "adultUn")]
        public int AdultUn { get; set; }

        /// <summary>
        /// 乗車券小人運賃
        /// </summary>
        [DataMember(Name = "childUn")]
        public int ChildUn { get; set; }

        /// <summary>
        /// 有効期間
        /// </summary>
        [DataMember(Name = "yuKikan")]
        public int YuKikan { get; set; }

        /// <summary>
        /// 営業キロ
        /// </summary>
        [DataMember(Name = "ektei")]
        public int Ektei { get; set; }

        /// <summary>
        /// 運賃取扱田貨会社区分
        /// </summary>
        [DataMember(Name = "uKaishaKbn")]
        public string UKaishaKbn { get; set; }

        /// <summary>
        /// 鉄道会社略称
        /// </summary>
        [DataMember(Name = "wbCode")]
        public string WbCode { get; set; }

        /// <summary>
        /// 鉄道会社名
        /// </summary>
        [DataMember(Name = "wbName")]
        public string WbName { get; set; }

        /// <summary>
        /// 乗車券企画きっぷコード
        /// </summary>
        [DataMember(Name = "kkCode")]
        public string KkCode { get; set; }

        /// <summary>
        /// 切替表示 [要]補足
        /// </summary>
        [DataMember(Name = "kiwariHyoji")]
        public string KiwariHyoji { get; set; }

        /// <summary>
        /// 情報文のグループ番号
        /// </summary>
        [DataMember(Name = "johobuGroupno")]
        public string JohobuGroupno { get; set; }
    }

    /// <summary>
    /// 料金情報
    /// </summary>
    [DataContract]
    public class RyokinInfo
    {
        /// <summary>
        /// 区間SEQ番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        /// <summary>
        /// 特急区分
        /// </summary>
        [DataMember(Name = "sTrainKbn")]
        public string STrainKbn { get; set; }

        /// <summary>
        /// 大人料金
        /// </summary>
        [DataMember(Name = "adult")]
        public int Adult { get; set; }

        /// <summary>
        /// 子供料金
        /// </summary>
        [DataMember(Name = "child")]
        public int Child { get; set; }

        /// <summary>
        /// 営業キロ（停）---- MOD-260-39
        /// </summary>
        [DataMember(Name = "ektei")]
        public int Ektei { get; set; }

        /// <summary>
        /// 料金取扱田貨会社区分
        /// </summary>
        [DataMember(Name = "rKaishaKbn")]
        public string RKaishaKbn { get; set; }

        /// <summary>
        /// 大人獲得予定ポイント
        /// </summary>
        [DataMember(Name = "otonaKakutokuYoteiPoint")]
        public int OtonaKakutokuYoteiPoint { get; set; }

        /// <summary>
        /// 子供獲得予定ポイント
        /// </summary>
        [DataMember(Name = "kodomoKakutokuYoteiPoint")]
        public int KodomoKakutokuYoteiPoint { get; set; }

        /// <summary>
        /// 情報文のグループ番号
        /// </summary>
        [DataMember(Name = "johobuGroupNo")]
        public string JohobuGroupNo { get; set; }
    }

    /// <summary>
    /// 特急料金券情報
    /// </summary>
    [DataContract]
    public class StrainInfo
    {
        /// <summary>
        /// 区間SEQ番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { get; set; }

        /// <summary>
        /// 特急番号
        /// </summary>
        [DataMember(Name = "trainBan")]
        public int TrainBan { get; set; }

        /// <summary>
        /// 上下別
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>
        /// 列車愛称名
        /// </summary>
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; }

        /// <summary>
        /// 列車番号（停）----MOD-260-39
        /// </summary>
        [DataMember(Name = "trainNo")]
        public string TrainNo { get; set; }

        /// <summary>
        /// 設備種別
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; }

        /// <summary>
        /// 禁喫煙
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; }

        /// <summary>
        /// 五捨七席種別
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// 個室船装
        /// </summary>
        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { get; set; }

        /// <summary>
        /// ＧＣＳ区分
        /// </summary>
        [DataMember(Name = "gcsKbt")]
        public string GcsKbt { get; set; }

        /// <summary>
        /// 特急列車種別
        /// </summary>
        [DataMember(Name = "trainSbt")]
        public string TrainSbt { get; set; }

        /// <summary>
        /// 女性専用席
        /// MOD-240-51
        /// </summary>
        [DataMember(Name = "josei")]
        public string Josei { get; set; }

        /// <summary>
        /// 鉄道会社略称
        /// </summary>
        [DataMember(Name = "wbCode")]
        public string WbCode { get; set; }

        /// <summary>
        /// 鉄道会社名
        /// </summary>
        [DataMember(Name = "wbName")]
        public string WbName { get; set; }

        /// <summary>
        /// 企画券企画コード
        /// </summary>
        [DataMember(Name = "kkCode")]
        public string KkCode { get; set; }

        /// <summary>
        /// 企画券切り替え表示
        /// </summary>
        [DataMember(Name = "kiwariHyoji")]
        public string KiwariHyoji { get; set; }

        /// <summary>
        /// 料金券種別
        /// </summary>
        [DataMember(Name = "ryokinkenSbt")]
        public string RyokinkenSbt { get; set; }

        /// <summary>
        /// U特加算金額
        /// </summary>
        [DataMember(Name = "utKasan")]
        public string UtKasan { get; set; }

        /// <summary>
        /// 情報文のグループ番号
        /// </summary>
        [DataMember(Name = "johobuGroupNo")]
        public string JohobuGroupNo { get; set; }
    }
}
