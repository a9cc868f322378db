using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{

    /// <summary>
    /// モバイルSuica情報
    /// </summary>
    [DataContract()]
    public class MobileSuicaInfo
    {
        /// <summary>
        /// Gets or sets カードID
        /// </summary>
        [StringLength(17)]
        [DataMember(Name = "cardID")]
        public string? CardID { get; set; }

        /// <summary>
        /// Gets or sets モバイルSuicaカード名
        /// </summary>
        [StringLength(40)]
        [DataMember(Name = "suicaCardName")]
        public string SuicaCardName { get; set; } = default!;

        /// <summary>
        /// Gets or sets モバイルSuica以外の交通系ICカード名
        /// </summary>
        [StringLength(32)]
        [DataMember(Name = "icCardName")]
        public string? IcCardName { get; set; }
    }
}
