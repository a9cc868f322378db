using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{

    /// <summary>
    /// DataTransferObject: IWリフレッシュトークン取得要求データ
    /// </summary>
    [DataContract()]
    [Description("DTS-IWREFTKN")]
    public class DtsIwreftkn
    {
        /// <summary>
        /// Gets or sets クライアントID
        /// </summary>
        [DataMember(Name = "Client_Id")]
        public string ClientId { get; set; } = default!;

        /// <summary>
        /// Gets or sets クライアントシークレット
        /// </summary>
        [DataMember(Name = "Client_Secret")]
        public string ClientSecret { get; set; } = default!;

        /// <summary>
        /// Gets or sets グラントタイプ
        /// </summary>
        [DataMember(Name = "Grant_Type")]
        public string GrantType { get; set; } = default!;

        /// <summary>
        /// Gets or sets IWリフレッシュトークン
        /// </summary>
        [DataMember(Name = "IWRefreshToken")]
        public string IWRefreshToken { get; set; } = default!;
    }
}
