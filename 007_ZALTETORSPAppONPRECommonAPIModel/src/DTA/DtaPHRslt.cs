using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-PHRSLT.
    /// </summary>
    [DataContract]
    [Description("DTA-PHRSLT")]
    public class DtaPHRslt
    {
        /// <summary>
        /// 検索結果経路数
        /// </summary>
        [DataMember(Name = "keiroCnt")]
        public int KeiroCnt { get; set; }

        /// <summary>
        /// 東海経由候補フラグ
        /// </summary>
        [DataMember(Name = "tokaiKohoFlg")]
        public bool TokaiKohoFlg { get; set; }

        /// <summary>
        /// 経路
        /// </summary>
        [DataMember(Name = "paths")]
        public Path[]? Paths { get; set; }
    }
}
