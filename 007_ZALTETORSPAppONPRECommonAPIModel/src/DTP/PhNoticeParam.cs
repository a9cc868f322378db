using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP
{

    /// <summary>
    /// Push配信で使用する埋め込みパラメータリストのデータクラス。
    /// </summary>
    [DataContract()]
    public class PhNoticeParam
    {
        /// <summary>
        /// Gets or sets 配信先条件
        /// </summary>
        [DataMember(Name = "TagExpressions")]
        public string TagExpressions { get; set; } = default!;

        /// <summary>
        /// Gets or sets 配信メッセージ
        /// </summary>
        [DataMember(Name = "Message")]
        public string Message { get; set; } = default!;
    }
}
