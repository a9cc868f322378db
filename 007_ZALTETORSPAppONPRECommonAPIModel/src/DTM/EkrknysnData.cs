using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅略表示名優先順更新通知のData情報
    /// </summary>
    [DataContract()]
    public class EkrknysnData
    {
        /// <summary>
        /// 略称駅名（2文字表示用）
        /// </summary>
        [DataMember(Name = "ekRyknm2Moji")]
        public string EkRyknm2Moji { get; set; } = default!;

        /// <summary>
        /// 優先度
        /// </summary>
        [DataMember(Name = "yusenDo")]
        public int YusenDo { get; set; }

        /// <summary>
        /// 更新時刻
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; } = default!;
    }
}
