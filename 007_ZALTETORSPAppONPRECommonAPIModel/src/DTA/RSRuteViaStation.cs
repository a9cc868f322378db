using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// ルート検索結果経過駅情報
    /// </summary>
    [DataContract]
    public class RSRuteViaStation
    {
        /// <summary>
        /// 経由駅名称コード
        /// </summary>
        [Required]
        [DataMember(Name = "keiyuNameCd")]
        public string KeiyuNameCd { get; set; }        = string.Empty;
    }
}
