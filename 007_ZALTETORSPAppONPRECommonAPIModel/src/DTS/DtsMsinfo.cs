using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{

    /// <summary>
    /// DataTransferObject: モバイルSuica情報照会応答データ
    /// </summary>
    [DataContract()]
    [Description("DTS-MSINFO")]
    public class DtsMsinfo
    {
        /// <summary>
        /// Gets or sets 日付
        /// </summary>
        [StringLength(8)]
        [DataMember(Name = "birthday")]
        public string? Birthday { get; set; }

        /// <summary>
        /// Gets or sets モバイルSuica情報リスト
        /// </summary>
        [DataMember(Name = "mobileSuicaInfo")]
        public MobileSuicaInfo[]? MobileSuicaInfo { get; set; }
    }
}
