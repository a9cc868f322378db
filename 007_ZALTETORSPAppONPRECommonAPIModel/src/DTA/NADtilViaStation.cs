using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 直通明細用パラメータ(経由駅情報1～4)
    /// </summary>
    [DataContract]
    public class NADtilViaStation
    {
        /// <summary>
        /// 経由駅名
        /// </summary>
        [DataMember(Name = "keiyuEki")]
        public string KeiyuEki { get; set; }

        /// <summary>
        /// 経由駅コード
        /// </summary>
        [DataMember(Name = "keiyuCd")]
        public string KeiyuCd { get; set; }
    }
}
