using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{

    /// <summary>
    /// DataTransferObject: 総合窓口連携データ
    /// </summary>
    [DataContract()]
    [Description("DTC-IFDATA")]
    public class DtcIfdata
    {
        /// <summary>
        /// Gets or sets 連携情報ステータス
        /// </summary>
        [Required]
        [DataMember(Name = "status")]
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets opコード
        /// </summary>
        [DataMember(Name = "opCode")]
        public string OpCode { get; set; } = default!;

        /// <summary>
        /// Gets or sets システムID
        /// </summary>
        [DataMember(Name = "svIdNum")]
        public string SvIdNum { get; set; } = default!;

        /// <summary>
        /// Gets or sets リターン値
        /// </summary>
        [DataMember(Name = "rtnVal")]
        public string RtnVal { get; set; } = default!;

        /// <summary>
        /// Gets or sets 応答
        /// </summary>
        [DataMember(Name = "ans")]
        public string Ans { get; set; } = default!;

        /// <summary>
        /// Gets or sets カスタマ共通ID
        /// </summary>
        [DataMember(Name = "cupid")]
        public string Cupid { get; set; } = default!;

        /// <summary>
        /// Gets or sets MOID
        /// </summary>
        [DataMember(Name = "moid")]
        public string Moid { get; set; } = default!;

        /// <summary>
        /// Gets or sets エラー/成功値
        /// </summary>
        [DataMember(Name = "ansCode")]
        public string AnsCode { get; set; } = default!;

        /// <summary>
        /// Gets or sets エラー発生理由
        /// </summary>
        [DataMember(Name = "errorDetails")]
        public string ErrorDetails { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets API番号
        /// </summary>
        [DataMember(Name = "apiId")]
        public string ApiId { get; set; } = default!;

        /// <summary>
        /// Gets or sets 操作ログ情報
        /// </summary>
        [DataMember(Name = "operationLog")]
        public OperationLog? OperationLog { get; set; }

        /// <summary>
        /// Gets or sets 予備
        /// </summary>
        [DataMember(Name = "params")]
        public Param[]? Params { get; set; }
    }
}
