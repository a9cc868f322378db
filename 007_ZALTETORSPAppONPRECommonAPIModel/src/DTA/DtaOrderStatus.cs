using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 注文ステータス通知 API data contract
    /// </summary>
    [DataContract]
    [Description("DTA-ORDERSTATUS")]
    public class DtaOrderStatus
    {
        /// <summary>
        /// 注文ＩＤ
        /// </summary>
        [DataMember(Name = "orderId")]
        [StringLength(40)]
        public string? OrderId { get; set; }

        /// <summary>
        /// 判定結果
        /// </summary>
        [DataMember(Name = "verificationResults")]
        public VerificationResults? VerificationResults { get; set; }

        /// <summary>
        /// イベントタイムスタンプ
        /// </summary>
        [DataMember(Name = "eventTime")]
        public long EventTime { get; set; }

        /// <summary>
        /// 新しい注文ステータス
        /// </summary>
        [DataMember(Name = "updatedStatus")]
        public string? UpdatedStatus { get; set; }

        /// <summary>
        /// 新しい注文ステータスコードの変更理由
        /// </summary>
        [DataMember(Name = "statusChangeReason")]
        [StringLength(150)]
        public string? StatusChangeReason { get; set; }
    }

    /// <summary>
    /// 判定結果
    /// </summary>
    [DataContract]
    public class VerificationResults
    {
        /// <summary>
        /// 応答テキスト
        /// </summary>
        [DataMember(Name = "processorResponseText")]
        [StringLength(255)]
        public string? ProcessorResponseText { get; set; }

        /// <summary>
        /// CAVVの検証結果（カードシステムID：Visa）
        /// </summary>
        [DataMember(Name = "cavvResult")]
        [StringLength(50)]
        public string? CavvResult { get; set; }

        /// <summary>
        /// ＥＣＩ（カードシステムID：Mastercard） 
        /// </summary>
        [DataMember(Name = "eciValue")]
        [StringLength(2)]
        public string? EciValue { get; set; }

        /// <summary>
        /// 3Dセキュアステータス
        /// </summary>
        [DataMember(Name = "threeDsStatus")]
        [StringLength(100)]
        public string? ThreeDsStatus { get; set; }

        /// <summary>
        /// 3Dセキュアステータスコード(Y:許可、N:不許可、U:判別不能、C:課題あり（横方向課題を含む）)
        /// </summary>
        [DataMember(Name = "threeDsStatusCode")]
        [StringLength(1)]
        public string? ThreeDsStatusCode { get; set; }

        /// <summary>
        /// 3Dセキュアプロトコルバージョン
        /// </summary>
        [DataMember(Name = "threeDsVersion")]
        [StringLength(5)]
        public string? ThreeDsVersion { get; set; }
    }
}
