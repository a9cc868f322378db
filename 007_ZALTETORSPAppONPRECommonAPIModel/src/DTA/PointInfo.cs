using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 特急指定状態（１）項目ポイント経路情報
    /// </summary>
    [DataContract]
    public class PointInfo
    {
        /// <summary>
        /// 獲得予定ポイント
        /// </summary>
        [DataMember(Name = "getPoints")]
        public int GetPoints { get; set; }

        /// <summary>
        /// ボーナスポイント対象口数
        /// </summary>
        [DataMember(Name = "bonusPoints")]
        public int? BonusPoints { get; set; }

        /// <summary>
        /// 不要ポイント使用不可相当エラー判定結果
        /// </summary>
        [DataMember(Name = "fuyoPointErrFlg")]
        public bool? FuyoPointErrFlg { get; set; }

        /// <summary>
        /// 売上区間とポイント利用区間
        /// </summary>
        [DataMember(Name = "processes")]
        public Process[] Processes { get; set; }

        /// <summary>
        /// 決済区分
        /// </summary>
        [Required]
        [DataMember(Name = "paymentType")]
        public string PaymentType { get; set; } = string.Empty;
    }
}
