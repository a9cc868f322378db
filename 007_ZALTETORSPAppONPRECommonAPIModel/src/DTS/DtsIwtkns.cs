using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{

    /// <summary>
    /// DataTransferObject: IWトークン返却データ
    /// </summary>
    [DataContract()]
    [Description("DTS-IWTKNS")]
    public class DtsIwtkns
    {
        /// <summary>
        /// Gets or sets トークンタイプ
        /// </summary>
        [DataMember(Name = "Token_Type")]
        public string TokenType { get; set; } = default!;

        /// <summary>
        /// Gets or sets IDトークン
        /// </summary>
        [DataMember(Name = "Id_Token")]
        public string IdToken { get; set; } = default!;

        /// <summary>
        /// Gets or sets アクセストークン
        /// </summary>
        [DataMember(Name = "Access_Token")]
        public string AccessToken { get; set; } = default!;

        /// <summary>
        /// Gets or sets 有効期間
        /// </summary>
        [DataMember(Name = "Expires_In")]
        public string ExpiresIn { get; set; } = default!;

        /// <summary>
        /// Gets or sets リフレッシュトークン
        /// </summary>
        [DataMember(Name = "Refresh_Token")]
        public string RefreshToken { get; set; } = default!;

        /// <summary>
        /// Gets or sets 応答コード
        /// </summary>
        [StringLength(3)]
        [DataMember(Name = "Error_Code")]
        public string ErrorCode { get; set; } = default!;
    }
}
