using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTI
{

    /// <summary>
    /// PUSH配信検索可能情報取得の配信メッセージリストのデータクラス。 
    /// </summary>
    [DataContract()]
    public class NoticeResults
    {
        /// <summary>
        /// Gets or sets レコード番号
        /// </summary>
        [DataMember(Name = "recNo")]
        public int RecNo { get; set; }

        /// <summary>
        /// Gets or sets 配信先条件
        /// </summary>
        [DataMember(Name = "tagExpressions")]
        public string? TagExpressions { get; set; }

        /// <summary>
        /// Gets or sets 配信メッセージ
        /// </summary>
        [DataMember(Name = "message")]
        public string? Message { get; set; }

        /// <summary>
        /// Gets or sets 配信情報
        /// </summary>
        [DataMember(Name = "condition")]
        public string Condition { get; set; } = default!;
    }
}
