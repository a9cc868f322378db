using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 特急指定状態（２）項目列車施設情報
    /// </summary>
    [DataContract]
    public class PHRsltFacility
    {
        /// <summary>
        /// 施設種別
        /// </summary>
        [Required]
        [DataMember(Name = "facilityType")]
        public string FacilityType { get; set; } = string.Empty;

        /// <summary>
        /// 禁煙喫煙等
        /// </summary>
        [DataMember(Name = "nonSmokingEtc")]
        public string NonSmokingEtc { get; set; }

        /// <summary>
        /// 禁煙設備種別コード
        /// </summary>
        [Required]
        [DataMember(Name = "gcType")]
        public string GcType { get; set; } = string.Empty;

        /// <summary>
        /// 設備種別名称（座席）
        /// </summary>
        [Required]
        [DataMember(Name = "seatsVctType")]
        public string SeatsVctType { get; set; } = string.Empty;

        /// <summary>
        /// 車号
        /// </summary>
        [DataMember(Name = "coachType")]
        public string CoachType { get; set; }

        /// <summary>
        /// 簡易転落防止ロープの設置の有無
        /// </summary>
        [DataMember(Name = "incidental")]
        public string Incidental { get; set; }
    }
}
