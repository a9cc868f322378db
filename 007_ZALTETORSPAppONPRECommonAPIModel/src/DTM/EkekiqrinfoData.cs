using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅QR情報更新通知のData情報
    /// </summary>
    [DataContract()]
    public class EkekiqrinfoData
    {
        /// <summary>
        /// 駅コード
        /// </summary>
        [DataMember(Name = "ekCd")]
        public string EkCd { get; set; } = default!;

        /// <summary>
        /// 駅緯度
        /// </summary>
        [DataMember(Name = "ekLatitude")]
        public float EkLatitude { get; set; }

        /// <summary>
        /// 駅経度
        /// </summary>
        [DataMember(Name = "ekLongitude")]
        public float EkLongitude { get; set; }

        /// <summary>
        /// 自社線判定フラグ
        /// </summary>
        [DataMember(Name = "ekFlSelf")]
        public string EkFlSelf { get; set; } = default!;

        /// <summary>
        /// チェックイン半径
        /// </summary>
        [DataMember(Name = "ekRadiusCheckIn")]
        public int EkRadiusCheckIn { get; set; }

        /// <summary>
        /// チェックアウト半径
        /// </summary>
        [DataMember(Name = "ekRadiusCheckOut")]
        public int EkRadiusCheckOut { get; set; }

        /// <summary>
        /// 送客案内フラグ
        /// </summary>
        [DataMember(Name = "ekFlAutoCheckIn")]
        public string EkFlAutoCheckIn { get; set; } = default!;

        /// <summary>
        /// 通過検知半径
        /// </summary>
        [DataMember(Name = "ekRadiusGeoFence")]
        public int EkRadiusGeoFence { get; set; }

        /// <summary>
        /// Suica停車検知対象フラグ
        /// </summary>
        [DataMember(Name = "ekFlTemprePlace")]
        public string EkFlTemprePlace { get; set; } = default!;

        /// <summary>
        /// Suica停車検知対象駅コード
        /// </summary>
        [DataMember(Name = "ekCdTemprePlace")]
        public string EkCdTemprePlace { get; set; } = default!;

        /// <summary>
        /// 利用日
        /// </summary>
        [DataMember(Name = "useDate")]
        public string UseDate { get; set; } = default!;

        /// <summary>
        /// 更新時刻
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; } = default!;
    }
}
