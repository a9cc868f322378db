using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>RA実績情報 を定義します。</summary>
    [DataContract]
    public class RARsltInfo
    {
        /// <summary>「列車明細」配列の要素</summary>
        [DataMember(Name = "desiredOrder")]
        public int DesiredOrder { get; set; }

        /// <summary>[N]人数情報</summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers NumOfPassengers { get; set; }

        /// <summary>[N]単価料金</summary>
        [DataMember(Name = "unitRyokin")]
        public UnitRyokin UnitRyokin { get; set; }

        /// <summary>[N]合計料金</summary>
        [DataMember(Name = "totalRyokin")]
        public TotalRyokin TotalRyokin { get; set; }

        /// <summary>[N]乗車券情報</summary>
        [DataMember(Name = "tickets")]
        public RARsltTicket[] Tickets { get; set; }

        /// <summary>[N]加算乗車券情報</summary>
        [DataMember(Name = "exTicket")]
        public RARsltExTicket[] ExTicket { get; set; }

        /// <summary>[N]獲得ポイント情報</summary>
        [DataMember(Name = "pointInfo")]
        public PointInfo PointInfo { get; set; }
    }
}
