using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-NOTICE]お知らせ情報通知依頼  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-NOTICE")]
    public class DtuNotice
    {
        /// <summary>
        /// お知らせ種別
        /// </summary>
        [DataMember(Name = "typeOfNotice")]
        [Required]
        public string TypeOfNotice { get; set; } = string.Empty;

        /// <summary>
        /// 未取得お知らせ件数
        /// </summary>
        [DataMember(Name = "numOfUnread")]
        public int NumOfUnread { get; set; }

        /// <summary>
        /// 閲覧コンテンツ情報
        /// </summary>
        [DataMember(Name = "viewHTML")]
        public string ViewHTML { get; set; }

        /// <summary>
        /// 取得対象
        /// </summary>
        [DataMember(Name = "contents")]
        public Content[] Contents { get; set; }
    }
}
