using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 経路情報
    /// </summary>
    [DataContract]
    public class Path
    {
        /// <summary>
        /// 経路番号
        /// </summary>
        [DataMember(Name = "keiroNo")]
        public int KeiroNo { get; set; }

        /// <summary>
        /// 所要時間
        /// </summary>
        [DataMember(Name = "timeRequired")]
        public int TimeRequired { get; set; }

        /// <summary>
        /// 乗換回数
        /// </summary>
        [DataMember(Name = "numOfTransfers")]
        public int NumOfTransfers { get; set; }

        /// <summary>
        /// 経路合計数
        /// </summary>
        [DataMember(Name = "pathCnt")]
        public int PathCnt { get; set; }

        /// <summary>
        /// 予約番号結合警告マーク
        /// </summary>
        [DataMember(Name = "warningMark")]
        public bool WarningMark { get; set; }

        /// <summary>
        /// 走行中列車ひも付け警告フラグ
        /// </summary>
        [DataMember(Name = "warningMarkdaytrain")]
        public bool WarningMarkdaytrain { get; set; }

        /// <summary>
        /// 走行中列車数
        /// </summary>
        [DataMember(Name = "strainCnt")]
        public int? StrainCnt { get; set; }

        /// <summary>
        /// 参考企画きっぷ適用料金
        /// </summary>
        [DataMember(Name = "refKakaku")]
        public int? RefKakaku { get; set; }

        /// <summary>
        /// 参考ポイント
        /// </summary>
        [DataMember(Name = "refPoint")]
        public int? RefPoint { get; set; }

        /// <summary>
        /// 営業キロ数
        /// </summary>
        [DataMember(Name = "salesKm")]
        public int SalesKm { get; set; }

        /// <summary>
        /// 予約済みフラグ
        /// </summary>
        [DataMember(Name = "reservedInAdvanceFlg")]
        public bool ReservedInAdvanceFlg { get; set; }

        /// <summary>
        /// 経路に関するコメント情報
        /// </summary>
        [DataMember(Name = "comment")]
        public string Comment { get; set; }

        /// <summary>
        /// 特急指定状態（１）
        /// </summary>
        [DataMember(Name = "sections")]
        public PHRsltSection[] Sections { get; set; }

        /// <summary>
        /// 通常料金始点区間番号
        /// </summary>
        [DataMember(Name = "totalStartSectionNumber")]
        public int? TotalStartSectionNumber { get; set; }

        /// <summary>
        /// 通常料金終点区間番号
        /// </summary>
        [DataMember(Name = "totalEndSectionNumber")]
        public int? TotalEndSectionNumber { get; set; }

        /// <summary>
        /// 利用開始年月日時分
        /// </summary>
        [Required]
        [DataMember(Name = "dateTimeOfUse")]
        public string DateTimeOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 利用終了年月日時分
        /// </summary>
        [Required]
        [DataMember(Name = "dateTimeOfArrival")]
        public string DateTimeOfArrival { get; set; } = string.Empty;

        /// <summary>
        /// 参考企画きっぷ料金種別
        /// </summary>
        [Required]
        [DataMember(Name = "refKakakuType")]
        public string RefKakakuType { get; set; } = string.Empty;

        /// <summary>
        /// 始発乗車年月日
        /// </summary>
        [Required]
        [DataMember(Name = "StartUriDay")]
        public string StartUriDay { get; set; } = string.Empty;

        /// <summary>
        /// 予約可不可
        /// </summary>
        [Required]
        [DataMember(Name = "reservable")]
        public string Reservable { get; set; } = string.Empty;

        /// <summary>
        /// 得データ表示情報
        /// </summary>
        [Required]
        [DataMember(Name = "mochiInf")]
        public string MochiInf { get; set; } = string.Empty;

        /// <summary>
        /// QRコード可不可判定情報
        /// </summary>
        [Required]
        [DataMember(Name = "qrCtl")]
        public string QrCtl { get; set; } = string.Empty;
    }
}
