using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{

    /// <summary>
    /// DataTransferObject: 連携ID照会応答データ
    /// </summary>
    [DataContract()]
    [Description("DTS-JIDASS")]
    public class DtsJidass
    {
        /// <summary>
        /// Gets or sets 連携IDリスト
        /// </summary>
        [DataMember(Name = "associateList")]
        public AssociateList[] AssociateList { get; set; } = default!;
    }
}
