using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 利用内容情報
    /// </summary>
    [DataContract]
    public class ContentsOfUse
    {
        /// <summary>
        /// 切符区分
        /// </summary>
        [DataMember(Name = "kippuKbn")]
        public int KippuKbn { get; set; }

        /// <summary>
        /// 予約No
        /// </summary>
        [DataMember(Name = "yoyakuNo")]
        public string? YoyakuNo { get; set; }

        /// <summary>
        /// Amadeus予約番号
        /// </summary>
        [DataMember(Name = "pnrRef")]
        public string? PnrRef { get; set; }

        /// <summary>
        /// 予約順序番号
        /// </summary>
        [DataMember(Name = "yoyakujyunNo")]
        public int? YoyakujyunNo { get; set; }

        /// <summary>
        /// 磁気券受付番号
        /// </summary>
        [DataMember(Name = "jiukeNo")]
        public string? JiukeNo { get; set; }

        /// <summary>
        /// 紙票券受付番号
        /// </summary>
        [DataMember(Name = "yaukeNo")]
        public string? YaukeNo { get; set; }

        /// <summary>
        /// 乗車人数
        /// </summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers? NumOfPassengers { get; set; }

        /// <summary>
        /// 乗車駅
        /// </summary>
        [DataMember(Name = "departEki")]
        public string? DepartEki { get; set; }

        /// <summary>
        /// 下車駅
        /// </summary>
        [DataMember(Name = "arrivalEki")]
        public string? ArrivalEki { get; set; }

        /// <summary>
        /// 所要時間(秒)
        /// </summary>
        [DataMember(Name = "timeRequired")]
        public int TimeRequired { get; set; }

        /// <summary>
        /// 乗継回数
        /// </summary>
        [DataMember(Name = "changeCnt")]
        public int ChangeCnt { get; set; }

        /// <summary>
        /// 運賃
        /// </summary>
        [DataMember(Name = "ekTei")]
        public int EkTei { get; set; }

        /// <summary>
        /// 支払金
        /// </summary>
        [DataMember(Name = "shiharaiKin")]
        public int ShiharaiKin { get; set; }

        /// <summary>
        /// 利用ポイント
        /// </summary>
        [DataMember(Name = "riyoPoint")]
        public int RiyoPoint { get; set; }

        /// <summary>
        /// 獲得ポイント
        /// </summary>
        [DataMember(Name = "getpoint")]
        public int Getpoint { get; set; }

        /// <summary>
        /// 特記名
        /// </summary>
        [DataMember(Name = "tokkiMei")]
        public string? TokkiMei { get; set; }

        /// <summary>
        /// 料金支払い可能フラグ(true：可)
        /// </summary>
        [DataMember(Name = "haraiFlg")]
        public bool? HaraiFlg { get; set; }

        /// <summary>
        /// 有効期限
        /// </summary>
        [DataMember(Name = "yukoKikan")]
        public int? YukoKikan { get; set; }

        /// <summary>
        /// 予約時刻
        /// </summary>
        [DataMember(Name = "yoyakuJt")]
        public string? YoyakuJt { get; set; }

        /// <summary>
        /// 特定料率適用フラグ
        /// true：適用中
        /// false：未適用
        /// </summary>
        [DataMember(Name = "ryoFlg")]
        public bool RyoFlg { get; set; }

        /// <summary>
        /// 売上明細連携フラグ
        /// </summary>
        [DataMember(Name = "meisaiFlg")]
        public bool MeisaiFlg { get; set; }

        /// <summary>
        /// SKS-ETの処理状況
        /// オートドア用
        /// true：OK
        /// false：NG
        /// </summary>
        [DataMember(Name = "sksEtlFlg")]
        public bool SksEtlFlg { get; set; }

        /// <summary>
        /// ZRS-TLの処理状況
        /// オートドア用
        /// true：OK
        /// false：NG
        /// </summary>
        [DataMember(Name = "zrsTlFlg")]
        public bool ZrsTlFlg { get; set; }

        /// <summary>
        /// 受付番号
        /// </summary>
        [DataMember(Name = "reqUkeNo")]
        public string? ReqUkeNo { get; set; }

        /// <summary>
        /// QR買い求めフラグ
        /// 入場QR返却時、予約作成の場合
        /// true
        /// </summary>
        [DataMember(Name = "qrReserveFlg")]
        public bool QrReserveFlg { get; set; }

        /// <summary>
        /// QR購入前PNRリファレンス番号
        /// QR購入の券売機利用時の送客切符発行用
        /// QR購入前に保持しておいた予約情報(PNR参照番号)
        /// </summary>
        [DataMember(Name = "beforeBuyingPnrRef")]
        public string? BeforeBuyingPnrRef { get; set; }

        /// <summary>
        /// 往復フラグ
        /// AP制御用：古い券売機の使用時の往復処理時に、
        /// 往路/復路どちらの印刷かを判別する目的でセットする為のフラグ
        /// DTC-MRMEISデータ取得時にセットする
        /// </summary>
        [DataMember(Name = "roundTripFlg")]
        public bool RoundTripFlg { get; set; }

        /// <summary>
        /// 往路PNRリファレンス番号
        /// DTC-MRMEISで取得したpnrRefの値。
        /// リロクイファンクション（要件：PF0008.TsumoriPrint）のIF向けに保持。
        /// </summary>
        [DataMember(Name = "fstPnrRef")]
        public string? FstPnrRef { get; set; }

        /// <summary>
        /// 往路受付番号
        /// リロクイファンクション（要件：PF0008.TsumoriPrint）のIF向けに保持。
        /// </summary>
        [DataMember(Name = "fstJiukeNo")]
        public string? FstJiukeNo { get; set; }

        /// <summary>
        /// delFlg
        /// </summary>
        [DataMember(Name = "delFlg")]
        public bool? DelFlg { get; set; }

        /// <summary>
        /// sokiyoyakuStatus
        /// </summary>
        [DataMember(Name = "sokiyoyakuStatus")]
        public string? SokiyoyakuStatus { get; set; }

        /// <summary>
        /// 利用日時
        /// </summary>
        [DataMember(Name = "dateTimeOfUse")]
        [Required]
        public string DateTimeOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 利用日付
        /// </summary>
        [DataMember(Name = "dateOfUse")]
        public string DateOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 利用時刻
        /// </summary>
        [DataMember(Name = "timeOfUse")]
        public string TimeOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 利用到着日時
        /// </summary>
        [DataMember(Name = "dateTimeOfArrival")]
        [Required]
        public string DateTimeOfArrival { get; set; } = string.Empty;

        /// <summary>
        /// 利用到着時刻
        /// </summary>
        [DataMember(Name = "timeOfArrival")]
        public string TimeOfArrival { get; set; } = string.Empty;
    }
}
