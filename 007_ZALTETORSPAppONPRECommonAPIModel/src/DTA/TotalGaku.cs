using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 総額
    /// </summary>
    [DataContract]
    public class TotalGaku
    {
        /// <summary>
        /// さしひき後運賃料金＋手数料総額(さしひき後運賃料金総額と手数料総額の足し込み)
        /// </summary>
        [DataMember(Name = "totalUri")]
        public int TotalUri { get; set; }

        /// <summary>
        /// 割引後払戻運賃料金＋払戻手数料総額(割引後払戻運賃料金＋払戻手数料総額の足し込み)
        /// </summary>
        [DataMember(Name = "totalModoshi")]
        public int TotalModoshi { get; set; }

        /// <summary>
        /// 手数料総額
        /// </summary>
        [DataMember(Name = "totalTesu")]
        public int TotalTesu { get; set; }

        /// <summary>
        /// さしひき額
        /// </summary>
        [DataMember(Name = "sashihiki")]
        public int Sashihiki { get; set; }

        /// <summary>
        /// 合計金額(合計より、さしひき額を減らした結果の額となる)
        /// </summary>
        [DataMember(Name = "total")]
        public int Total { get; set; }

    }
}
