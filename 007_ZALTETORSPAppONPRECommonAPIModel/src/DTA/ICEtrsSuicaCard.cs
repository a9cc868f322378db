using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Suicaカードの情報
    /// </summary>
    [DataContract()]
    public class ICEtrsSuicaCard
    {
        /// <summary>
        /// IDm
        /// </summary>
        [Required]
        [DataMember(Name = "idi")]
        public string Idi { get; set; } = string.Empty;

        /// <summary>
        /// 複数購入したか否かを返す。
        /// 　（true：複数購入、false：単独購入）
        /// </summary>
        [Required]
        [DataMember(Name = "status")]
        public string Status { get; set; } = string.Empty;
    }
}
