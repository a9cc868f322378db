using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅購入推奨候補更新通知のData情報
    /// </summary>
    [DataContract()]
    public class EkbuymorecandidateData
    {
        /// <summary>
        /// 登録事業者コード(from)
        /// </summary>
        [DataMember(Name = "ekNkOrgFrom")]
        public string EkNkOrgFrom { get; set; } = default!;

        /// <summary>
        /// 駅コード(from)
        /// </summary>
        [DataMember(Name = "ekCdBuyMoreFrom")]
        public string EkCdBuyMoreFrom { get; set; } = default!;

        /// <summary>
        /// 駅コード(候補1)
        /// </summary>
        [DataMember(Name = "ekCdToCandidate1")]
        public string EkCdToCandidate1 { get; set; } = default!;

        /// <summary>
        /// 登録事業者コード(候補1)
        /// </summary>
        [DataMember(Name = "ekNkToCandidate1")]
        public string EkNkToCandidate1 { get; set; } = default!;

        /// <summary>
        /// 駅コード(候補2)
        /// </summary>
        [DataMember(Name = "ekCdToCandidate2")]
        public string EkCdToCandidate2 { get; set; } = default!;

        /// <summary>
        /// 登録事業者コード(候補2)
        /// </summary>
        [DataMember(Name = "ekNkToCandidate2")]
        public string EkNkToCandidate2 { get; set; } = default!;

        /// <summary>
        /// 駅コード(候補3)
        /// </summary>
        [DataMember(Name = "ekCdToCandidate3")]
        public string EkCdToCandidate3 { get; set; } = default!;

        /// <summary>
        /// 登録事業者コード(候補3)
        /// </summary>
        [DataMember(Name = "ekNkToCandidate3")]
        public string EkNkToCandidate3 { get; set; } = default!;

        /// <summary>
        /// 更新時刻
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; } = default!;
    }
}
