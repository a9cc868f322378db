using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 直通明細用パラメータ(券情報)
    /// </summary>
    [DataContract]
    public class NADtilTicket
    {
        /// <summary>
        /// パーソナル受付番号
        /// </summary>
        [DataMember(Name = "pnrNo")]
        public int PnrNo { get; set; }

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "rosenNoS")]
        public int RosenNoS { get; set; }

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        /// <summary>
        /// 自由席兼用指定
        /// </summary>
        [DataMember(Name = "joryoIttaiFlg")]
        public bool JoryoIttaiFlg { get; set; }

        /// <summary>
        /// 指定席料金表示フラグ
        /// </summary>
        [DataMember(Name = "jyousyankeNomiFlg")]
        public bool JyousyankeNomiFlg { get; set; }

        /// <summary>
        /// 枚数情報(大人/小児)
        /// </summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers NumOfPassengers { get; set; }

        /// <summary>
        /// 料金情報
        /// </summary>
        [DataMember(Name = "price")]
        public NADtilRyokin Price { get; set; }

        /// <summary>
        /// ポイント情報
        /// </summary>
        [DataMember(Name = "getPoint")]
        public NADtilGetPoint GetPoint { get; set; }

        /// <summary>
        /// 割引分類
        /// </summary>
        [DataMember(Name = "waribikiBunrui")]
        public string WaribikiBunrui { get; set; }

        /// <summary>
        /// 運賃割引
        /// </summary>
        [DataMember(Name = "untinWaribiki")]
        public string UntinWaribiki { get; set; }

        /// <summary>
        /// 運賃割引名称
        /// </summary>
        [DataMember(Name = "untinWaribikiMei")]
        public string UntinWaribikiMei { get; set; }

        /// <summary>
        /// 運賃企画ｺｰﾄﾞ
        /// </summary>
        [DataMember(Name = "untinKikakuCd")]
        public string UntinKikakuCd { get; set; }

        /// <summary>
        /// 乗車券券種区分
        /// </summary>
        [DataMember(Name = "joushaKenSbt")]
        public string JoushaKenSbt { get; set; }

        /// <summary>
        /// 乗車（発）駅種別
        /// </summary>
        [DataMember(Name = "joushaEkiSbt")]
        public string JoushaEkiSbt { get; set; }

        /// <summary>
        /// 降車（着）駅種別
        /// </summary>
        [DataMember(Name = "koushaEkiSbt")]
        public string KoushaEkiSbt { get; set; }

        /// <summary>
        /// 乗車駅名
        /// </summary>
        [Required]
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; } = string.Empty;

        /// <summary>
        /// 降車駅名
        /// </summary>
        [Required]
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = string.Empty;

        /// <summary>
        /// 乗車年月日
        /// </summary>
        [Required]
        [DataMember(Name = "validFrom")]
        public string ValidFrom { get; set; } = string.Empty;

        /// <summary>
        /// 降車年月日
        /// </summary>
        [Required]
        [DataMember(Name = "validTo")]
        public string ValidTo { get; set; } = string.Empty;

        /// <summary>
        /// 券種区分名
        /// </summary>
        [Required]
        [DataMember(Name = "kippuKbn")]
        public string KippuKbn { get; set; } = string.Empty;
    }
}
