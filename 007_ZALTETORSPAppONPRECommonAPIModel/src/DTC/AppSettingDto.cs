using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{
    /// <summary>
    /// DataTransferObject: アプリ設定情報
    /// </summary>
    [DataContract()]
    public class AppSettingDto
    {
        /// <summary>
        /// Gets or sets 設定項目名
        /// </summary>
        [Required]
        [DataMember(Name = "name")]
        public string Name { get; set; } = default!;

        /// <summary>
        /// Gets or sets 設定値
        /// </summary>
        [DataMember(Name = "value")]
        public string? Value { get; set; }
    }
}
