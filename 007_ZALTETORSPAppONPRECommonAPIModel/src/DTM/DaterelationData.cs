using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 日対応マスタ更新通知のData情報
    /// </summary>
    [DataContract()]
    public class DaterelationData
    {
        /// <summary>
        /// 日付
        /// </summary>
        [DataMember(Name = "date")]
        public string Date { get; set; } = default!;

        /// <summary>
        /// 閑散期区分
        /// </summary>
        [DataMember(Name = "kansankiKubun")]
        public string KansankiKubun { get; set; } = default!;

        /// <summary>
        /// 祝日フラグ
        /// </summary>
        [DataMember(Name = "syukujitsuFlag")]
        public string SyukujitsuFlag { get; set; } = default!;

        /// <summary>
        /// ダイヤ改正日フラグ
        /// </summary>
        [DataMember(Name = "daiyakaiseibiFlag")]
        public string DaiyakaiseibiFlag { get; set; } = default!;

        /// <summary>
        /// 運賃改定日フラグ
        /// </summary>
        [DataMember(Name = "untinkaiteibiFlag")]
        public string UntinkaiteibiFlag { get; set; } = default!;

        /// <summary>
        /// 代替・払戻可能開始日
        /// </summary>
        [DataMember(Name = "daikaimetickethatsubaikanoukaishibiFlag")]
        public string DaikaimetickethatsubaikanoukaishibiFlag { get; set; } = default!;

        /// <summary>
        /// 更新時刻
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; } = default!;
    }
}
