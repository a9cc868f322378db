using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// CCInfo
    /// </summary>
    [DataContract]
    public class CCInfo
    {
        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "ukeNo1")]
        public string? UkeNo1 { get; set; }

        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "ukeNo2")]
        public string? UkeNo2 { get; set; }

        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "ukeNo3")]
        public string? UkeNo3 { get; set; }

        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "jiUkeNo")]
        public string? JiUkeNo { get; set; }

        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "yaUkeNo")]
        public string? YaUkeNo { get; set; }

        /// <summary>
        /// 番号
        /// </summary>
        [DataMember(Name = "pnrRef")]
        public string? PnrRef { get; set; }

        /// <summary>
        /// 予約順序番号
        /// </summary>
        [DataMember(Name = "yoyakuJyunNo")]
        public int? YoyakuJyunNo { get; set; }
    }
}
