/*
 * Carries reservation data as a data contract. Each property is serialized under the camel-case
 * name in its DataMember attribute, and StringLength caps the string fields when data-annotation
 * validation runs.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-YOYAKUINFO
    /// </summary>
    [DataContract()]
    [Description("DTA-YOYAKUINFO")]
    public class DtaYoyakuInfo
    {
        /// <summary>
        /// API-DC-0001/RC0001
        /// </summary>
        [DataMember(Name = "pnrReference")]
        [StringLength(11)]
        public string PnrReference { get; set; }

        /// <summary>
        /// 予約順号
        /// </summary>
        [DataMember(Name = "yoyakuJyunNo")]
        public int? YoyakuJyunNo { get; set; }

        /// <summary>
        /// Validation rejects values longer than 16 characters. The attribute does not truncate the
        /// value when it is serialized.
        /// </summary>
        [DataMember(Name = "jiukeNo")]
        [StringLength(16)]
        public string JiukeNo { get; set; }

        /// <summary>
        /// Same 16-character validation limit as JiukeNo.
        /// </summary>
        [DataMember(Name = "yaukeNo")]
        [StringLength(16)]
        public string YaukeNo { get; set; }

        /// <summary>
        /// Same 16-character limit as the two fields above.
        /// </summary>
        [DataMember(Name = "ukeNo")]
        [StringLength(16)]
        public string UkeNo { get; set; }
    }
}
