namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// DTA-SOKIRSCHGINFO
    /// </summary>
    [DataContract]
    [Description("DTA-SOKIRSCHGINFO")]
    public class DtaSokiRsChgInfo
    {
        /// <summary>
        /// 予約番号
        /// </summary>
        [DataMember(Name = "yoyakuNo")]
        public string YoyakuNo { get; set; }

        /// <summary>
        /// PNR参照番号
        /// </summary>
        [DataMember(Name = "pnrRef")]
        public string PnrRef { get; set; }

        /// <summary>
        /// 予約順番号
        /// </summary>
        [DataMember(Name = "yoyakujunNo")]
        public int YoyakujunNo { get; set; }

        /// <summary>
        /// 料金券＿情報
        /// </summary>
        [DataMember(Name = "ryokinkenInfo")]
        public RyokinkenInfo RyokinkenInfo { get; set; }

        /// <summary>
        /// 料金券＿区間情報配列
        /// </summary>
        [DataMember(Name = "ryokinKukanInfoArray")]
        public RyokinKukanInfoArray[] RyokinKukanInfoArray { get; set; }

        /// <summary>
        /// 料金券＿座席情報配列
        /// </summary>
        [DataMember(Name = "ryokinkenZasekiInfoArray")]
        public RyokinkenZasekiInfoArray[] RyokinkenZasekiInfoArray { get; set; }
    }

    /// <summary>
    /// 料金券＿情報
    /// </summary>
    [DataContract]
    public class RyokinkenInfo
    {
        /// <summary>
        /// 大人枚数
        /// </summary>
        [DataMember(Name = "adult")]
        public int Adult { get; set; }

        /// <summary>
        /// 小人枚数
        /// </summary>
        [DataMember(Name = "child")]
        public int Child { get; set; }

        /// <summary>
        /// Ｕ特加算額
        /// </summary>
        [DataMember(Name = "utKasan")]
        public string UtKasan { get; set; }

        /// <summary>
        /// 乗車変更前予約番号
        /// </summary>
        [DataMember(Name = "jouHenMaeYoyakuNo")]
        public string JouHenMaeYoyakuNo { get; set; }

        /// <summary>
        /// 乗車変更前乗車年(ハイフンなし)
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaYy")]
        public int? JouHenMaeJousyaYy { get; set; } = null;

        /// <summary>
        /// 乗車変更前乗車月(ハイフンなし)
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaMm")]
        public int? JouHenMaeJousyaMm { get; set; } = null;

        /// <summary>
        /// 乗車変更前乗車日(ハイフンなし)
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaDd")]
        public int? JouHenMaeJousyaDd { get; set; } = null;

        /// <summary>
        /// 区間数
        /// </summary>
        [DataMember(Name = "kukanCount")]
        public int KukanCount { get; set; }

        /// <summary>
        /// 引継ぎ保険申込有無
        /// </summary>
        [DataMember(Name = "hikitsugiHgkSiteiUmu")]
        public string HikitsugiHgkSiteiUmu { get; set; }

        /// <summary>
        /// 一時予約台帳ステータス
        /// </summary>
        [DataMember(Name = "yusoStatus")]
        public string YusoStatus { get; set; }
    }
}
