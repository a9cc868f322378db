using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 周辺駅情報
    /// </summary>
    [DataContract]
    public class SurroundEkiInfo
    {
        /// <summary>
        /// 駅コード
        /// </summary>
        [DataMember(Name = "EkiCd")]
        public string EkiCd { get; set; } = null;

        /// <summary>
        /// 自身の駅かどうか
        /// </summary>
        [DataMember(Name = "SelfFlg")]
        public string SelfFlg { get; set; } = null;

        /// <summary>
        /// 緯度
        /// </summary>
        [DataMember(Name = "Latitude")] public float? Latitude { get; set; } = null;


        /// <summary>
        /// 経度
        /// </summary>
        [DataMember(Name = "Longitude")] public float? Longitude { get; set; } = null;


        /// <summary>
        /// 一時置換えフラグ
        /// </summary>
        [DataMember(Name = "EkiCdTempReplaceFlg")]
        public string EkiCdTempReplaceFlg { get; set; } = null;

        /// <summary>
        /// 一時置換え後駅コード
        /// </summary>
        [DataMember(Name = "EkiCdTempReplace")]
        public string EkiCdTempReplace { get; set; } = null;

        /// <summary>
        /// 駅名
        /// </summary>
        [DataMember(Name = "StationName")]
        public string StationName { get; set; } = null;
    }
}
