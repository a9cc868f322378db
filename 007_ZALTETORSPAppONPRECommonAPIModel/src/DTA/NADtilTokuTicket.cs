using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 直通明細用パラメータ(料金明細用パラメータ)
    /// </summary>
    [DataContract]
    public class NADtilTokuTicket
    {
        /// <summary>
        /// 特企券番号
        /// </summary>
        [Required]
        [DataMember(Name = "tokkiNo")]
        public string TokkiNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品名称
        /// </summary>
        [Required]
        [DataMember(Name = "syohinMei")]
        public string SyohinMei { get; set; } = string.Empty;

        /// <summary>
        /// 大人枚数
        /// </summary>
        [DataMember(Name = "adultCnt")]
        public int AdultCnt { get; set; }

        /// <summary>
        /// 小児枚数
        /// </summary>
        [DataMember(Name = "childCnt")]
        public int ChildCnt { get; set; }

        /// <summary>
        /// 有効期間
        /// </summary>
        [DataMember(Name = "yukoKikan")]
        public int YukoKikan { get; set; }

        /// <summary>
        /// 開始日（年月日時分）
        /// </summary>
        [Required]
        [DataMember(Name = "startDate")]
        public string StartDate { get; set; } = string.Empty;
    }
}
