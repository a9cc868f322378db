using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// CheckInOutProcess
    /// </summary>
    [DataContract]
    public class CheckInOutProcess
    {
        /// <summary>
        /// 入出場回数券ステータス
        /// </summary>
        [DataMember(Name = "nyushutsujoStatus")]
        public string? NyushutsujoStatus { get; set; }

        /// <summary>
        /// 特殊処理回数券ステータス
        /// </summary>
        [DataMember(Name = "tokushushoriStatus")]
        public string? TokushushoriStatus { get; set; }

        /// <summary>
        /// 最新基数
        /// </summary>
        [DataMember(Name = "saishinKishu")]
        public string? SaishinKishu { get; set; }

        /// <summary>
        /// 入場日時
        /// </summary>
        [DataMember(Name = "nyujoNichiji")]
        public string? NyujoNichiji { get; set; }

        /// <summary>
        /// 入場駅
        /// </summary>
        [DataMember(Name = "nyujoEki")]
        public string? NyujoEki { get; set; }

        /// <summary>
        /// 入場コーナーNO
        /// </summary>
        [DataMember(Name = "nyujoCornerNo")]
        public string? NyujoCornerNo { get; set; }

        /// <summary>
        /// 入場号機NO
        /// </summary>
        [DataMember(Name = "nyujoGokiNo")]
        public string? NyujoGokiNo { get; set; }

        /// <summary>
        /// 出場日時
        /// </summary>
        [DataMember(Name = "shutsujoNichiji")]
        public string? ShutsujoNichiji { get; set; }

        /// <summary>
        /// 出場駅
        /// </summary>
        [DataMember(Name = "shutsujoEki")]
        public string? ShutsujoEki { get; set; }

        /// <summary>
        /// 出場コーナーNO
        /// </summary>
        [DataMember(Name = "shutsujoCornerNo")]
        public string? ShutsujoCornerNo { get; set; }

        /// <summary>
        /// 出場号機NO
        /// </summary>
        [DataMember(Name = "shutsujoGokiNo")]
        public string? ShutsujoGokiNo { get; set; }

        /// <summary>
        /// QRチケットNO
        /// </summary>
        [DataMember(Name = "qrTicketNo")]
        [Required]
        public string QrTicketNo { get; set; } = string.Empty;

        /// <summary>
        /// QR工程ID
        /// </summary>
        [DataMember(Name = "qrKoteiId")]
        [Required]
        public string QrKoteiId { get; set; } = string.Empty;

        /// <summary>
        /// 使用状況
        /// </summary>
        [DataMember(Name = "shiyoStatus")]
        [Required]
        public string ShiyoStatus { get; set; } = string.Empty;
    }
}
