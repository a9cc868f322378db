using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-PHCOND.
    /// </summary>
    [DataContract]
    [Description("DTA-PHCOND")]
    public class DtaPHCond
    {
        /// <summary>
        /// 往復区分
        /// </summary>
        [DataMember(Name = "roundTripType")]
        public String? RoundTripType { get; set; }

        /// <summary>
        /// 乗車済物検索のみフラグ
        /// </summary>
        [DataMember(Name = "ticketOnlyFlg")]
        public bool TicketOnlyFlg { get; set; }

        /// <summary>
        /// 大人
        /// </summary>
        [DataMember(Name = "adult")]
        public int? Adult { get; set; }

        /// <summary>
        /// 小人
        /// </summary>
        [DataMember(Name = "child")]
        public int? Child { get; set; }

        /// <summary>
        /// サーチ区分
        /// </summary>
        [DataMember(Name = "serchKbn")]
        public String? SerchKbn { get; set; }

        /// <summary>
        /// ＺＴ連絡船利用フラグ
        /// </summary>
        [DataMember(Name = "ztTrainFlg")]
        public bool? ZtTrainFlg { get; set; }

        /// <summary>
        /// ＺＴ連絡船フェリー利用回数
        /// </summary>
        [DataMember(Name = "ztTrainCnt")]
        public int? ZtTrainCnt { get; set; }

        /// <summary>
        /// 東海道新幹線使用フラグ
        /// </summary>
        [DataMember(Name = "tokaiKansenFlg")]
        public bool? TokaiKansenFlg { get; set; }

        /// <summary>
        /// しん特急利用フラグ
        /// </summary>
        [DataMember(Name = "kansenFlg")]
        public bool? KansenFlg { get; set; }

        /// <summary>
        /// 高速船利用不可フラグ
        /// </summary>
        [DataMember(Name = "kosokuJogaiFlg")]
        public bool? KosokuJogaiFlg { get; set; }

        /// <summary>
        /// 在来線フラグ
        /// </summary>
        [DataMember(Name = "zairaiFlg")]
        public bool? ZairaiFlg { get; set; }

        /// <summary>
        /// ローカル除外フラグ
        /// </summary>
        [DataMember(Name = "localJogaiFlg")]
        public bool? LocalJogaiFlg { get; set; }

        /// <summary>
        /// 希望経路数
        /// </summary>
        [DataMember(Name = "kiboCnt")]
        public int KiboCnt { get; set; }

        /// <summary>
        /// 無料区分
        /// </summary>
        [DataMember(Name = "muryoKbn")]
        public String? MuryoKbn { get; set; }

        /// <summary>
        /// 反還指定
        /// </summary>
        [DataMember(Name = "hankanShitei")]
        public String? HankanShitei { get; set; }

        /// <summary>
        /// 次回予約指定
        /// </summary>
        [DataMember(Name = "jiYoyakuShitei")]
        public String? JiYoyakuShitei { get; set; }

        /// <summary>
        /// ウェブ連動区分
        /// </summary>
        [DataMember(Name = "wbSbt")]
        public String? WbSbt { get; set; }

        /// <summary>
        /// 転送情報
        /// </summary>
        [DataMember(Name = "forwardInfo")]
        public ForwardInfo? ForwardInfo { get; set; }

        /// <summary>
        /// 傷害決済日
        /// </summary>
        [DataMember(Name = "syokaiKessaiDay")]
        public String? SyokaiKessaiDay { get; set; }

        /// <summary>
        /// 持ち物情報
        /// </summary>
        [DataMember(Name = "mochiInf")]
        public String? MochiInf { get; set; }

        /// <summary>
        /// 回数券利用フラグ
        /// </summary>
        [DataMember(Name = "kaitashiFlg")]
        public bool? KaitashiFlg { get; set; }

        /// <summary>
        /// 回数券時有効区間フラグ
        /// </summary>
        [DataMember(Name = "kaishiFlg")]
        public bool? KaishiFlg { get; set; }

        /// <summary>
        /// 地元払い摘要フラグ
        /// </summary>
        [DataMember(Name = "localFlg")]
        public bool? LocalFlg { get; set; }

        /// <summary>
        /// 引継発駅指定有無
        /// </summary>
        [DataMember(Name = "hikitsugiHgkSiteiUmu")]
        public String? HikitsugiHgkSiteiUmu { get; set; }

        /// <summary>
        /// 進呈券使用指定フラグ
        /// </summary>
        [DataMember(Name = "shinomikenShiteiFlg")]
        public bool? ShinomikenShiteiFlg { get; set; }

        /// <summary>
        /// 経由駅
        /// </summary>
        [DataMember(Name = "viaStations")]
        public ViaStation[]? ViaStations { get; set; }

        /// <summary>
        /// 区間（直通列車条件）
        /// </summary>
        [DataMember(Name = "directSections")]
        public DirectSection[]? DirectSections { get; set; }

        /// <summary>
        /// 指定列車
        /// </summary>
        [DataMember(Name = "specifyTrains")]
        public PHCondTrain[]? SpecifyTrains { get; set; }

        /// <summary>
        /// 除外列車
        /// </summary>
        [DataMember(Name = "excludeTrains")]
        public PHCondTrain[]? ExcludeTrains { get; set; }

        /// <summary>
        /// 乗車日時
        /// </summary>
        [DataMember(Name = "jousyaTimeOfUse")]
        [Required]
        public string JousyaTimeOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "jEkiCd")]
        [Required]
        public string JEkiCd { get; set; } = string.Empty;

        /// <summary>
        /// 乗車駅名
        /// </summary>
        [DataMember(Name = "jEkiMei")]
        [Required]
        public string JEkiMei { get; set; } = string.Empty;

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "kEkiCd")]
        [Required]
        public string KEkiCd { get; set; } = string.Empty;

        /// <summary>
        /// 降車駅名
        /// </summary>
        [DataMember(Name = "kEkiMei")]
        [Required]
        public string KEkiMei { get; set; } = string.Empty;

        /// <summary>
        /// 発着区分
        /// </summary>
        [DataMember(Name = "hcKbn")]
        [Required]
        public string HcKbn { get; set; } = string.Empty;

    }
}
