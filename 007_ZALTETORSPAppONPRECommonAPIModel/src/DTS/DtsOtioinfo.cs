using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{

    /// <summary>
    /// DataTransferObject: 乗継割引適用案内情報照会応答データ
    /// </summary>
    [DataContract()]
    [Description("DTS-OTIOINFO")]
    public class DtsOtioinfo
    {
        /// <summary>
        /// Gets or sets ジェイアール乗車券案内
        /// </summary>
        [StringLength(14)]
        [DataMember(Name = "jrTicketGuide")]
        public string JrTicketGuide { get; set; } = default!;
    }
}
