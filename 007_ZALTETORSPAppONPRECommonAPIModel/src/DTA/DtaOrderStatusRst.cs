using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-ORDERSTATUSRST.
    /// </summary>
    [DataContract]
    [Description("DTA-ORDERSTATUSRST")]
    public class DtaOrderStatusRst
    {
        /// <summary>
        /// メッセージ
        /// </summary>
        [DataMember(Name = "message")]
        [StringLength(1000)]
        public string? Message { get; set; }

        /// <summary>
        /// ステータス
        /// </summary>
        [DataMember(Name = "status")]
        [StringLength(50)]
        public string? Status { get; set; }
    }
}
