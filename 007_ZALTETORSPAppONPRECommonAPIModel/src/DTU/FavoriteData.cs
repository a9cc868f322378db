/*
 * Models one saved search-condition favorite, an element of DtuSdfvrt.FavoriteDatas. It holds
 * passenger counts, boarding and alighting stations, train, times, seat and discount options, IC
 * card IDi slots, deal numbers, a card number and the last update time. Each property is
 * serialized under its DataMember name and bounded by DataAnnotations attributes that apply only
 * when a validator runs. Numeric fields are nullable, so an omitted value stays null rather than
 * 0. The IDi, partner and IDi class trio and the deal number appear once unnumbered and again as
 * slots 1 to 5, with the same 17, 32 and 7 character limits.
 */
using ZALTETOR.SPApp.ONPRE.Common.Const;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// Range bounds are inclusive: Adults and Childs accept 0 to 14, so 15 fails, and TrainNo
    /// accepts 0 to 999. RegularExpression must match the whole value. TravelClassType takes
    /// exactly one of 1, 3, 6, 7 or 9, ExtraFacilityType only 01 or 02, and FloorType 01, 02, 03,
    /// 10 or 11, while "13" fails a one-character pattern. Null or empty strings pass these checks
    /// and StringLength. DepartureTime and ArrivalTime pair a 6-character limit with the HHmm
    /// format attribute, and UpdateTime pairs 14 with yyyyMMddHHmmss. A new instance starts with
    /// OtokyusyoFlg as "0", which satisfies its [0-2] pattern.
    /// </summary>
    [DataContract]
    public class FavoriteData
    {
        /// <summary>
        /// [DTU-SDFVRT]検索条件お気に入り一覧取得  DTU電文.検索条件お気に入り.お気に入 idx
        /// </summary>
        [DataMember(Name = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// お気に入 順序
        /// </summary>
        [DataMember(Name = "favoriteOrder")]
        public int? FavoriteOrder { get; set; }

        /// <summary>
        /// お気に入り名
        /// </summary>
        [DataMember(Name = "favoriteName")]
        [StringLength(200)]
        public string FavoriteName { get; set; }

        /// <summary>
        /// 大人数
        /// </summary>
        [DataMember(Name = "adults")]
        [Range(0, 14)]
        public int? Adults { get; set; }

        /// <summary>
        /// 小児数
        /// </summary>
        [DataMember(Name = "childs")]
        [Range(0, 14)]
        public int? Childs { get; set; }

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "jEkiCd")]
        [StringLength(12)]
        public string JEkiCd { get; set; }

        /// <summary>
        /// 乗車駅名
        /// </summary>
        [DataMember(Name = "jEkiMei")]
        [StringLength(20)]
        public string JEkiMei { get; set; }

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "kEkiCd")]
        [StringLength(12)]
        public string KEkiCd { get; set; }

        /// <summary>
        /// 降車駅名
        /// </summary>
        [DataMember(Name = "kEkiMei")]
        [StringLength(20)]
        public string KEkiMei { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        [DataMember(Name = "trainName")]
        [StringLength(23)]
        public string TrainName { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        [Range(0, 999)]
        public int? TrainNo { get; set; }

        /// <summary>
        /// 出発時刻
        /// </summary>
        [DataMember(Name = "departureTime")]
        [StringLength(6)]
        [DateTimeStringFormat("HHmm")]
        public string DepartureTime { get; set; }

        /// <summary>
        /// 到着時刻
        /// </summary>
        [DataMember(Name = "arrivalTime")]
        [StringLength(6)]
        [DateTimeStringFormat("HHmm")]
        public string ArrivalTime { get; set; }

        /// <summary>
        /// 車格区分
        /// </summary>
        [DataMember(Name = "travelClassType")]
        [RegularExpression("[13679]")]
        public string TravelClassType { get; set; }

        /// <summary>
        /// 喫煙席区分
        /// </summary>
        [DataMember(Name = "smokingSeatType")]
        [RegularExpression("[125]")]
        public string SmokingSeatType { get; set; }

        /// <summary>
        /// 付加設備区分
        /// </summary>
        [DataMember(Name = "extraFacilityType")]
        [RegularExpression("0[12]")]
        public string ExtraFacilityType { get; set; }

        /// <summary>
        /// 階上階下区分
        /// </summary>
        [DataMember(Name = "floorType")]
        [RegularExpression("(0[123]|1[01])")]
        public string FloorType { get; set; }

        /// <summary>
        /// グランクラス区分
        /// </summary>
        [DataMember(Name = "granClassType")]
        [RegularExpression("[1-4]")]
        public string GranClassType { get; set; }

        /// <summary>
        /// 割引分類
        /// </summary>
        [DataMember(Name = "waribikiBunrui")]
        [RegularExpression("[1-4]")]
        public string WaribikiBunrui { get; set; }

        /// <summary>
        /// 割引種別
        /// </summary>
        [DataMember(Name = "waribikiShubetsu")]
        [StringLength(20)]
        public string WaribikiShubetsu { get; set; }

        /// <summary>
        /// 路線名
        /// </summary>
        [DataMember(Name = "routeName")]
        [StringLength(23)]
        public string RouteName { get; set; }

        /// <summary>
        /// 料金割引
        /// </summary>
        [DataMember(Name = "ryoukinWaribiki")]
        [StringLength(3)]
        public string RyoukinWaribiki { get; set; }

        /// <summary>
        /// 料金企画コード
        /// </summary>
        [DataMember(Name = "ryoukinKikakuCd")]
        [StringLength(3)]
        public string RyoukinKikakuCd { get; set; }

        /// <summary>
        /// 枠種
        /// </summary>
        [DataMember(Name = "wakuShu")]
        [StringLength(2)]
        public string WakuShu { get; set; }

        /// <summary>
        /// 枠番
        /// </summary>
        [DataMember(Name = "wakuNo")]
        public int? WakuNo { get; set; }

        /// <summary>
        /// IDi
        /// </summary>
        [DataMember(Name = "idi")]
        [StringLength(17)]
        public string Idi { get; set; }

        /// <summary>
        /// ICカード月定IDi提携先判定
        /// </summary>
        [DataMember(Name = "idiAisho")]
        [StringLength(32)]
        public string IdiAisho { get; set; }

        /// <summary>
        /// IDi区分
        /// </summary>
        [DataMember(Name = "idiKbn")]
        public int? IdiKbn { get; set; }

        /// <summary>
        /// IDi1 / ICカード月定
        /// </summary>
        [DataMember(Name = "idi1")]
        [StringLength(17)]
        public string Idi1 { get; set; }

        /// <summary>
        /// ICカード月定IDi提携先判定1
        /// </summary>
        [DataMember(Name = "idiAisho1")]
        [StringLength(32)]
        public string IdiAisho1 { get; set; }

        /// <summary>
        /// IDi区分
        /// </summary>
        [DataMember(Name = "idiKbn1")]
        public int? IdiKbn1 { get; set; }

        /// <summary>
        ///  IDi2 / ICカード月定
        /// </summary>
        [DataMember(Name = "idi2")]
        [StringLength(17)]
        public string Idi2 { get; set; }

        /// <summary>
        /// ICカード月定IDi提携先判定2
        /// </summary>
        [DataMember(Name = "idiAisho2")]
        [StringLength(32)]
        public string IdiAisho2 { get; set; }

        /// <summary>
        /// IDi区分
        /// </summary>
        [DataMember(Name = "idiKbn2")]
        public int? IdiKbn2 { get; set; }

        /// <summary>
        /// IDi3 / ICカード月定
        /// </summary>
        [DataMember(Name = "idi3")]
        [StringLength(17)]
        public string Idi3 { get; set; }

        /// <summary>
        /// ICカード月定IDi提携先判定3
        /// </summary>
        [DataMember(Name = "idiAisho3")]
        [StringLength(32)]
        public string IdiAisho3 { get; set; }

        /// <summary>
        /// IDi区分
        /// </summary>
        [DataMember(Name = "idiKbn3")]
        public int? IdiKbn3 { get; set; }

        /// <summary>
        /// IDi4 / ICカード月定
        /// </summary>
        [DataMember(Name = "idi4")]
        [StringLength(17)]
        public string Idi4 { get; set; }

        /// <summary>
        /// ICカード月定IDi提携先判定4
        /// </summary>
        [DataMember(Name = "idiAisho4")]
        [StringLength(32)]
        public string IdiAisho4 { get; set; }

        /// <summary>
        /// IDi区分
        /// </summary>
        [DataMember(Name = "idiKbn4")]
        public int? IdiKbn4 { get; set; }

        /// <summary>
        /// IDi5 / ICカード月定
        /// </summary>
        [DataMember(Name = "idi5")]
        [StringLength(17)]
        public string Idi5 { get; set; }

        /// <summary>
        /// ICカード月定IDi提携先判定5
        /// </summary>
        [DataMember(Name = "idiAisho5")]
        [StringLength(32)]
        public string IdiAisho5 { get; set; }

        /// <summary>
        /// IDi区分
        /// </summary>
        [DataMember(Name = "idiKbn5")]
        public int? IdiKbn5 { get; set; }

        /// <summary>
        /// おトク　共通
        /// </summary>
        [DataMember(Name = "otokyuNo")]
        [StringLength(7)]
        public string OtokyuNo { get; set; }

        /// <summary>
        /// おトク1
        /// </summary>
        [DataMember(Name = "otokyuNo1")]
        [StringLength(7)]
        public string OtokyuNo1 { get; set; }

        /// <summary>
        /// おトク2
        /// </summary>
        [DataMember(Name = "otokyuNo2")]
        [StringLength(7)]
        public string OtokyuNo2 { get; set; }

        /// <summary>
        /// おトク3
        /// </summary>
        [DataMember(Name = "otokyuNo3")]
        [StringLength(7)]
        public string OtokyuNo3 { get; set; }

        /// <summary>
        /// おトク4
        /// </summary>
        [DataMember(Name = "otokyuNo4")]
        [StringLength(7)]
        public string OtokyuNo4 { get; set; }

        /// <summary>
        /// おトク5
        /// </summary>
        [DataMember(Name = "otokyuNo5")]
        [StringLength(7)]
        public string OtokyuNo5 { get; set; }

        /// <summary>
        /// クレカ用 01カード番号/
        /// </summary>
        [DataMember(Name = "cardCnt")]
        [StringLength(16)]
        public string CardCnt { get; set; }

        /// <summary>
        /// 最終更新日時
        /// </summary>
        [DataMember(Name = "updateTime")]
        [StringLength(14)]
        [DateTimeStringFormat("yyyyMMddHHmmss")]
        public string UpdateTime { get; set; }

        /// <summary>
        /// 上下行
        /// </summary>
        [DataMember(Name = "joge")]
        [RegularExpression("[12]")]
        public string Joge { get; set; }

        /// <summary>
        /// 列車名カナ
        /// </summary>
        [DataMember(Name = "trainKana")]
        [StringLength(5)]
        public string TrainKana { get; set; }

        /// <summary>
        /// 切符区分
        /// </summary>
        [DataMember(Name = "kippuKbn")]
        [RegularExpression("[1-3]")]
        public string KippuKbn { get; set; }

        /// <summary>
        /// おトクにご利用情報取得要求
        /// </summary>
        [DataMember(Name = "otokyusyoFlg")]
        [RegularExpression("[0-2]")]
        public string OtokyusyoFlg { get; set; } = "0";
    }
}
