using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System;

namespace ZALTETOR.SPApp.MOBILE.Models.DSAJS172.Share
{
    /// <summary>
    /// 申込確認のセクション情報のモデル
    /// </summary>
    public class BaseSectionEntity : BaseEntity
    {
        /// <summary>
        /// 列車名
        /// </summary>
        public string TrainName { get; set; }

        /// <summary>
        /// 列車種別
        /// </summary>
        public string TrainTypeName { get; set; }

        /// <summary>
        /// QR乗車券(きっぷ区分："3")のフラグ
        /// </summary>
        public bool IsQrTicket { get; set; } = false;

        /// <summary>
        /// きっぷ区分
        /// </summary>
        public string KippuKbn { get; set; }

        /// <summary>
        /// きっぷの名称
        /// </summary>
        public string KippuName { get; set; }

        /// <summary>
        /// 乗車駅の駅名
        /// </summary>
        public string DepartEkiName { get; set; }

        /// <summary>
        /// 乗車駅の駅コード
        /// </summary>
        public string DepartEkiCode { get; set; }

        /// <summary>
        /// 下車駅の駅名
        /// </summary>
        public string ArrivalEkiName { get; set; }

        /// <summary>
        /// 下車駅の駅コード
        /// </summary>
        public string ArrivalEkiCode { get; set; }

        /// <summary>
        /// 矢印のImage
        /// </summary>
        public string ArrowOrVectorImage { get; set; }

        /// <summary>
        /// 乗車日時
        /// </summary>
        public DateTime DeraptDateTime { get; set; }

        /// <summary>
        /// 下車日時
        /// </summary>
        public DateTime ArrivalDateTime { get; set; }

        /// <summary>
        /// 乗車駅の日付
        /// </summary>
        public DateTime TicketPeriodStartDateTime { get; set; }

        /// <summary>
        /// 下車駅の日付
        /// </summary>
        public DateTime TicketPeriodEndDateTime { get; set; }

        /// <summary>
        /// 在来線の輸送状態
        /// </summary>
        public string SectionYusoStatus { get; set; }

        /// <summary>
        /// 運休時注意メッセージ
        /// </summary>
        public bool IsSectionYusoshogai { get; set; } = false;

        /// <summary>
        /// 乗車日時超過のアイコンのフラグ
        /// </summary>
        public bool IsVisibleDepartureTimeExceededIcon { get; set; }
    }
}
