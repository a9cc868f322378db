using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OKKCHK.
    /// </summary>
    [DataContract]
    [Description("DTA-OKKCHK")]
    public class DtaOKKchk
    {
        /// <summary>
        /// 乗車予定日
        /// </summary>
        [DataMember(Name = "jousyayymmdd")]
        [Required]
        public string Jousyayymmdd { get; set; } = string.Empty;

        /// <summary>
        /// 利用枠割
        /// </summary>
        [DataMember(Name = "ryowari")]
        [Required]
        public string Ryowari { get; set; } = string.Empty;

        /// <summary>
        /// オトクＭＡＸ人数
        /// </summary>
        [DataMember(Name = "otokyuKaiinNoCnt")]
        public int OtokyuKaiinNoCnt { get; set; }

        /// <summary>
        /// HAND_入力可能数
        /// </summary>
        [DataMember(Name = "maxCnt")]
        public int MaxCnt { get; set; }

        /// <summary>
        /// オペレーションコード
        /// </summary>
        [DataMember(Name = "opCode")]
        public string? OpCode { get; set; }

        /// <summary>
        /// オトク カードID
        /// </summary>
        [DataMember(Name = "otokyuKaiinNos")]
        public OKKchkOtokyuKaiinNo[]? OtokyuKaiinNos { get; set; }
    }
}
