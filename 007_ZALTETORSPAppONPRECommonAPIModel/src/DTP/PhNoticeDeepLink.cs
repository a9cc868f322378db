using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTP
{

    /// <summary>
    /// Push配信で使用するディープリンク(回送データ・共通)のデータクラス。
    /// </summary>
    [DataContract()]
    public class PhNoticeDeepLink
    {
        /// <summary>
        /// Gets or sets 遷移先識別子
        /// </summary>
        [DataMember(Name = "ScreenId")]
        public string ScreenId { get; set; } = default!;

        /// <summary>
        /// Gets or sets ディープリンク引数
        /// </summary>
        [DataMember(Name = "Parameter")]
        public string[]? Parameter { get; set; }
    }
}
