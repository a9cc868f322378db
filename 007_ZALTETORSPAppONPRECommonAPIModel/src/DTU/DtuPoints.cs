using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-POINTS]インセンティブポイント照会  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-POINTS")]
    public class DtuPoints
    {
        /// <summary>
        /// ポイント累計
        /// </summary>
        [DataMember(Name = "totalPoints")]
        public int? TotalPoints { get; set; }

        /// <summary>
        /// ポイント有効期限
        /// </summary>
        [DataMember(Name = "expires")]
        [StringLength(8)]
        public string Expires { get; set; }
    }
}
