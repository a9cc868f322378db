using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTI
{

    /// <summary>
    /// PUSH配信検索可能情報取得のPush配信データ(コンテンツ)の中に含まれる、送信リストパスのデータクラス。
    /// </summary>
    [DataContract()]
    public class PhSendListPath
    {
        /// <summary>
        /// Gets or sets 送信リストURL
        /// </summary>
        [DataMember(Name = "Url")]
        public string Url { get; set; } = default!;

        /// <summary>
        /// Gets or sets Push通知番号
        /// </summary>
        [DataMember(Name = "PushNoticeNumber")]
        public int PushNoticeNumber { get; set; }
    }
}
