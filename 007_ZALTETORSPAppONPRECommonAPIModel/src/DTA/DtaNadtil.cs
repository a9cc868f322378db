using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-NADTIL.
    /// </summary>
    [DataContract]
    [Description("DTA-NADTIL")]
    public class DtaNadtil
    {
        /// <summary>
        /// 記録番号
        /// </summary>
        [DataMember(Name = "kiboNo")]
        public int KiboNo { get; set; }
        /// <summary>
        /// 参照記録番号
        /// </summary>
        [DataMember(Name = "sansyKiboNo")]
        public int SansyKiboNo { get; set; }
        /// <summary>
        /// 予約番号
        /// </summary>
        [DataMember(Name = "yoyakuNo")]
        public string? YoyakuNo { get; set; }
        /// <summary>
        /// PNR参照
        /// </summary>
        [DataMember(Name = "pnrRef")]
        public string? PnrRef { get; set; }
        /// <summary>
        /// 予約順当番号
        /// </summary>
        [DataMember(Name = "yoyakujyunNo")]
        public int? YoyakujyunNo { get; set; }
        /// <summary>
        /// 受付番号(次予)
        /// </summary>
        [DataMember(Name = "jiukeNo")]
        public string? JiukeNo { get; set; }
        /// <summary>
        /// 受付番号(予約)
        /// </summary>
        [DataMember(Name = "yaukeNo")]
        public string? YaukeNo { get; set; }
        /// <summary>
        /// 乗車年月日
        /// </summary>
        [DataMember(Name = "dateOfUse")]
        public string? DateOfUse { get; set; }
        /// <summary>
        /// 受付番号2
        /// </summary>
        [DataMember(Name = "ukeNo2")]
        public string? UkeNo2 { get; set; }
        /// <summary>
        /// 受付番号3
        /// </summary>
        [DataMember(Name = "ukeNo3")]
        public string? UkeNo3 { get; set; }
        /// <summary>
        /// 予約日時
        /// </summary>
        [DataMember(Name = "yoyakuDate")]
        public string? YoyakuDate { get; set; }
        /// <summary>
        /// Qcode
        /// </summary>
        [DataMember(Name = "qCode")]
        public string? QCode { get; set; }
        /// <summary>
        /// 予約管理システム種別
        /// </summary>
        [DataMember(Name = "ykmSystemId")]
        public string? YkmSystemId { get; set; }
        /// <summary>
        /// 事前予約取消フラグ
        /// </summary>
        [DataMember(Name = "jizenYoyakuDate")]
        public string? JizenYoyakuDate { get; set; }
        /// <summary>
        /// エラーコード
        /// </summary>
        [DataMember(Name = "opCode")]
        public string? OpCode { get; set; }
        /// <summary>
        /// ポイント取得状態
        /// </summary>
        [DataMember(Name = "pointSyutokuJyoutai")]
        public string? PointSyutokuJyoutai { get; set; }
        /// <summary>
        /// 購入前予約PNR参照
        /// </summary>
        [DataMember(Name = "beforeBuyingPnrRef")]
        public string? BeforeBuyingPnrRef { get; set; }
        /// <summary>
        /// 購入前予約順当番号
        /// </summary>
        [DataMember(Name = "beforeRsvjunNo")]
        public int? BeforeRsvjunNo { get; set; }
        /// <summary>
        /// 往路回数券使用済だが変更扱い可能か
        /// </summary>
        [DataMember(Name = "ouroKaitashiFlg")]
        public string? OuroKaitashiFlg { get; set; }
        /// <summary>
        /// 復路回数券使用済だが変更扱い可能か
        /// </summary>
        [DataMember(Name = "fukuroKaitashiFlg")]
        public string? FukuroKaitashiFlg { get; set; }
        /// <summary>
        /// 往路片道使用済だが変更扱い可能か
        /// </summary>
        [DataMember(Name = "ouroUsedChangeFlg")]
        public string? OuroUsedChangeFlg { get; set; }
        /// <summary>
        /// 復路片道使用済だが変更扱い可能か
        /// </summary>
        [DataMember(Name = "fukuroUsedChangeFlg")]
        public string? FukuroUsedChangeFlg { get; set; }
        /// <summary>
        /// 物理券使用済フラグ
        /// </summary>
        [DataMember(Name = "usedTicketFlg")]
        public bool? UsedTicketFlg { get; set; }
        /// <summary>
        /// 即予約ステータス
        /// </summary>
        [DataMember(Name = "sokiyoyakuStatus")]
        public string? SokiyoyakuStatus { get; set; }
        /// <summary>
        /// 郵送取り扱い
        /// </summary>
        [DataMember(Name = "yusoToriatsukai")]
        public string? YusoToriatsukai { get; set; }
        /// <summary>
        /// 郵送在庫分変更
        /// </summary>
        [DataMember(Name = "yusoZaichikeHenko")]
        public string? YusoZaichikeHenko { get; set; }
        /// <summary>
        /// 郵送J-POINT返却
        /// </summary>
        [DataMember(Name = "yusoJhohenKahi")]
        public bool? YusoJhohenKahi { get; set; }
        /// <summary>
        /// 座席構改フラグ
        /// </summary>
        [DataMember(Name = "zawarikokaiFlg")]
        public bool? ZawarikokaiFlg { get; set; }
        /// <summary>
        /// 郵送ステータス
        /// </summary>
        [DataMember(Name = "yusoStatus")]
        public string? YusoStatus { get; set; }

        /// <summary>
        /// 予約ステータス
        /// </summary>
        [DataMember(Name = "yoyakuStatus")]
        [Required]
        public string YoyakuStatus { get; set; } = string.Empty;
        /// <summary>
        /// 予約情報
        /// </summary>
        [DataMember(Name = "reservations")]
        public NADtilReservation[]? Reservations { get; set; }
        /// <summary>
        /// ボーナスポイント
        /// </summary>
        [DataMember(Name = "bonusPoints")]
        public NADtilBonusPoints[]? BonusPoints { get; set; }
        /// <summary>
        /// 特定券情報
        /// </summary>
        [DataMember(Name = "tokuTickets")]
        public NADtilTokuTicket[]? TokuTickets { get; set; }
        /// <summary>
        /// 支払情報
        /// </summary>
        [DataMember(Name = "payments")]
        public NADtilPayment[]? Payments { get; set; }
        /// <summary>
        /// 乗客情報
        /// </summary>
        [DataMember(Name = "passengers")]
        public NADtilPassenger[]? Passengers { get; set; }

        /// <summary>
        /// 休日おでかけ割情報
        /// </summary>
        [DataMember(Name = "holidayClub")]
        public NADtilHolidayClub[]? HolidayClub { get; set; }
        /// <summary>
        /// 予約種別区分
        /// </summary>
        [DataMember(Name = "yoyakujtKbn")]
        [Required]
        public string YoyakujtKbn { get; set; } = string.Empty;
        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "ukeNo1")]
        [Required]
        public string UkeNo1 { get; set; } = string.Empty;
        /// <summary>
        /// 支払詳細情報（支払－共通）
        /// </summary>
        [DataMember(Name = "shiharaiShosai")]
        public ShiharaiShosai[]? ShiharaiShosai { get; set; }
        /// <summary>
        /// 払戻詳細情報（払戻－共通）
        /// </summary>
        [DataMember(Name = "haraimodoshiShosai")]
        public HaraimodoshiShosai[]? HaraimodoshiShosai { get; set; }
        /// <summary>
        /// QR認証管理情報
        /// </summary>
        [DataMember(Name = "qrNinshoKanri")]
        public QrNinshoKanri[]? QrNinshoKanri { get; set; }
    }
}
