using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 直通明細用パラメータ(区間明細)
    /// </summary>
    [DataContract]
    public class NADtilSection
    {
        /// <summary>
        /// パーソナル受付番号
        /// </summary>
        [DataMember(Name = "pnrNo")]
        public int PnrNo { get; set; }

        /// <summary>
        /// 路線番号
        /// </summary>
        [DataMember(Name = "rosenNo")]
        public int RosenNo { get; set; }

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "rosenNoS")]
        public int RosenNoS { get; set; }

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        [DataMember(Name = "reshaNo")]
        public int? ReshaNo { get; set; }

        /// <summary>
        /// 列車名種別
        /// </summary>
        [DataMember(Name = "reshaSbtKanji")]
        public string ReshaSbtKanji { get; set; }

        /// <summary>
        /// 列車名称
        /// </summary>
        [DataMember(Name = "trainMei")]
        public string TrainMei { get; set; }

        /// <summary>
        /// 設備アイコン
        /// </summary>
        [DataMember(Name = "setsubiIcon")]
        public string SetsubiIcon { get; set; }

        /// <summary>
        /// 座席種別名称
        /// </summary>
        [DataMember(Name = "zasekiSbtNm")]
        public string ZasekiSbtNm { get; set; }

        /// <summary>
        /// 禁煙席喫煙席区分名称
        /// </summary>
        [DataMember(Name = "wbSbt")]
        public string WbSbt { get; set; }

        /// <summary>
        /// 枚数情報(大人/小児)
        /// </summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers NumOfPassengers { get; set; }

        /// <summary>
        /// 料金情報
        /// </summary>
        [DataMember(Name = "price")]
        public NADtilRyokin Price { get; set; }

        /// <summary>
        /// ポイント情報
        /// </summary>
        [DataMember(Name = "getPoint")]
        public NADtilGetPoint GetPoint { get; set; }

        /// <summary>
        /// どこゆき情報
        /// </summary>
        [Required]
        [DataMember(Name = "trainIcon")]
        public string TrainIcon { get; set; } = string.Empty;

        /// <summary>
        /// 券種区分
        /// </summary>
        [Required]
        [DataMember(Name = "kippuKbn")]
        public string KippuKbn { get; set; } = string.Empty;

        /// <summary>
        /// 乗車駅名
        /// </summary>
        [Required]
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; } = string.Empty;

        /// <summary>
        /// 降車駅名
        /// </summary>
        [Required]
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; } = string.Empty;

        /// <summary>
        /// 乗車年月日
        /// </summary>
        [Required]
        [DataMember(Name = "dateTimeOfUse")]
        public string DateTimeOfUse { get; set; } = string.Empty;

        /// <summary>
        /// 降車年月日
        /// </summary>
        [Required]
        [DataMember(Name = "dateTimeOfArrival")]
        public string DateTimeOfArrival { get; set; } = string.Empty;

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [Required]
        [DataMember(Name = "jekiCd")]
        public string JekiCd { get; set; } = string.Empty;

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [Required]
        [DataMember(Name = "kekiCd")]
        public string KekiCd { get; set; } = string.Empty;

        /// <summary>
        /// 割引メッセージ情報
        /// </summary>
        [Required]
        [DataMember(Name = "tokudane")]
        public string Tokudane { get; set; } = string.Empty;

        /// <summary>
        /// 座席条件1
        /// </summary>
        [DataMember(Name = "seatCondition1")]
        public string SeatCondition1 { get; set; }

        /// <summary>
        /// 窓通路
        /// </summary>
        [DataMember(Name = "madoTsu")]
        public string MadoTsu { get; set; }

        /// <summary>
        /// ＤＡＮ列
        /// </summary>
        [DataMember(Name = "danRetsu")]
        public string DanRetsu { get; set; }

        /// <summary>
        /// シャトン紗
        /// </summary>
        [DataMember(Name = "shatanShao")]
        public string ShatanShao { get; set; }

        /// <summary>
        /// 列車情報
        /// </summary>
        [DataMember(Name = "train")]
        public NADtilTrain Train { get; set; }

        /// <summary>
        /// 列車（席）施設情報
        /// </summary>
        [DataMember(Name = "facility")]
        public NADtilFacility Facility { get; set; }

        /// <summary>
        /// 枠情報
        /// </summary>
        [DataMember(Name = "frame")]
        public NADtilFrame Frame { get; set; }

        /// <summary>
        /// 指定証表示情報
        /// </summary>
        [DataMember(Name = "zoHyoji")]
        public string ZoHyoji { get; set; }

        /// <summary>
        /// ポイント在り
        /// </summary>
        [DataMember(Name = "pointFlg")]
        public bool PointFlg { get; set; }

        /// <summary>
        /// POINT確定済
        /// </summary>
        [DataMember(Name = "pointKakutei")]
        public bool PointKakutei { get; set; }

        /// <summary>
        /// 無料区分
        /// </summary>
        [DataMember(Name = "muryoKbn")]
        public string MuryoKbn { get; set; }

        /// <summary>
        /// 割引分類
        /// </summary>
        [DataMember(Name = "waribikiBunrui")]
        public string WaribikiBunrui { get; set; }

        /// <summary>
        /// 料金割引
        /// </summary>
        [DataMember(Name = "ryoukinWaribiki")]
        public string RyoukinWaribiki { get; set; }

        /// <summary>
        /// 料金企画ｺｰﾄﾞ
        /// </summary>
        [DataMember(Name = "ryoukinKikakucd")]
        public string RyoukinKikakucd { get; set; }

        /// <summary>
        /// 制御コード
        /// </summary>
        [DataMember(Name = "seigyoCd")]
        public string SeigyoCd { get; set; }

        /// <summary>
        /// 利用ポイント
        /// </summary>
        [DataMember(Name = "riyouPoint")]
        public int RiyouPoint { get; set; }

        /// <summary>
        /// 獲得予定ポイント(大人)
        /// </summary>
        [DataMember(Name = "getYPointCreOtona")]
        public int GetYPointCreOtona { get; set; }

        /// <summary>
        /// 獲得予定ポイント(小児)
        /// </summary>
        [DataMember(Name = "getYPointCreKodomo")]
        public int GetYPointCreKodomo { get; set; }

        /// <summary>
        /// 発券入場フラグ
        /// </summary>
        [DataMember(Name = "hakkenNyujyoFlg")]
        public string HakkenNyujyoFlg { get; set; }

        /// <summary>
        /// 女性専用車区分
        /// </summary>
        [DataMember(Name = "joseiSeki")]
        public string JoseiSeki { get; set; }

        /// <summary>
        /// 座席情報
        /// </summary>
        [DataMember(Name = "seats")]
        public NADtilSeat[] Seats { get; set; }
    }
}
