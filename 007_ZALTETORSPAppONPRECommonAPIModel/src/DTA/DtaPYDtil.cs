using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-PYDTIL.
    /// </summary>
    [DataContract]
    [Description("DTA-PYDTIL")]
    public class DtaPYDtil
    {
        /// <summary>
        /// 決済金額と受付番号
        /// </summary>
        [DataMember(Name = "receipts")]
        public Receipt[]? Receipts { get; set; }

        /// <summary>
        /// 各種情報
        /// </summary>
        [DataMember(Name = "additionalInfo")]
        public AdditionalInfo? AdditionalInfo { get; set; }

        /// <summary>
        /// オトク番号と決済方法紐づけ情報
        /// </summary>
        [DataMember(Name = "otokyuBangoIf")]
        public OtokyuBangoIf[]? OtokyuBangoIf { get; set; }

        /// <summary>
        /// 決済種別区分
        /// </summary>
        [DataMember(Name = "kessaiSbt")]
        [Required]
        public string KessaiSbt { get; set; } = string.Empty;
    }
}
