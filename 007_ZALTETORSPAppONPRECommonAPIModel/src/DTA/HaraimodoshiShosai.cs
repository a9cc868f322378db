using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 払戻詳細の情報を返却します。
    /// （払戻し用リクエスト（事前確認）（ICO-DKO-ST0002）予約詳細データをAPIが使用し、配列化して戻します。）
    /// ※ただし、駅窓口予約データは含みません。
    /// DTA-GETHARAIMODOSHIICK-④
    /// </summary>
    [DataContract()]
    public class HaraimodoshiShosai
    {
        /// <summary>
        /// キング・ポイント額
        /// </summary>
        [DataMember(Name = "kingakuPoint")]
        public int KingakuPoint { get; set; }

        /// <summary>
        /// キング・ポイント人数
        /// </summary>
        [DataMember(Name = "ninzu")]
        public int Ninzu { get; set; }

        /// <summary>
        /// 手数料区分
        /// </summary>
        [Required]
        [DataMember(Name = "tesuryoKbn")]
        public string TesuryoKbn { get; set; } = string.Empty;
    }
}
