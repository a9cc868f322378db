using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 割引情報(発売所情報取得――設備情報_割引-料金テーブル)
    /// </summary>
    [DataContract()]
    public class ItemsDiscountFareTicket
    {
        /// <summary>
        /// 指定する路線を構成する区間のうち、最初の区間の路線No
        /// </summary>
        [DataMember(Name = "rosenNoB")]
        public int? RosenNoB { get; set; }

        /// <summary>
        /// 指定する路線を構成する区間のうち、最後の区間の路線No
        /// </summary>
        [DataMember(Name = "rosenNoE")]
        public int? RosenNoE { get; set; }

        /// <summary>
        /// 料金計算用帯掲載フラグ
        /// </summary>
        [DataMember(Name = "zone1")]
        public string Zone1 { get; set; }

        /// <summary>
        /// 料金計算用帯3,6,12,25掲載フラグ
        /// </summary>
        [DataMember(Name = "zone2")]
        public string Zone2 { get; set; }

        /// <summary>
        /// 料金と利用条件区分
        /// </summary>
        [DataMember(Name = "discountType")]
        public string DiscountType { get; set; }

        /// <summary>
        /// 料金計算パターンコード
        /// </summary>
        [DataMember(Name = "discountPlan")]
        public string DiscountPlan { get; set; }

        /// <summary>
        /// 料金計算に使用する料金計算コード
        /// </summary>
        [DataMember(Name = "discountCode")]
        public string DiscountCode { get; set; }

        /// <summary>
        /// 料金計算結果券類画面表示区分
        /// </summary>
        [DataMember(Name = "screenDisplayType")]
        public string ScreenDisplayType { get; set; }

        /// <summary>
        /// 料金の表示順
        /// </summary>
        [DataMember(Name = "hyoujijun")]
        public int? Hyoujijun { get; set; }

        /// <summary>
        /// 乗車券の割引を列に表示する条件
        /// </summary>
        [DataMember(Name = "kiwarihyoji")]
        public string Kiwarihyoji { get; set; }

        /// <summary>
        /// 規則割表示文（統合規則割充当条件コードに対する表示文をセットする）
        /// </summary>
        [DataMember(Name = "kiwariWamei")]
        public string KiwariWamei { get; set; }

        /// <summary>
        /// 割引料金テーブルを識別するためのコード
        /// </summary>
        [DataMember(Name = "discountFareDiscountType")]
        public string DiscountFareDiscountType { get; set; }

        /// <summary>
        /// 料金作成する際に指定する企画コードの区分
        /// </summary>
        [DataMember(Name = "discountFarePlanningCode")]
        public string DiscountFarePlanningCode { get; set; }

        /// <summary>
        /// 乗車券類を識別する小分類コード
        /// </summary>
        [DataMember(Name = "ticketType")]
        public string TicketType { get; set; }

        /// <summary>
        /// 出発駅旅行案内用仕向地コード
        /// </summary>
        [DataMember(Name = "departGuideCd")]
        public string DepartGuideCd { get; set; }

        /// <summary>
        /// 出発駅旅行案内用仕向地名称
        /// </summary>
        [DataMember(Name = "departGuideDsp")]
        public string DepartGuideDsp { get; set; }

        /// <summary>
        /// 出発駅種別
        /// </summary>
        [DataMember(Name = "departStationType")]
        public string DepartStationType { get; set; }

        /// <summary>
        /// 到着駅旅行案内用仕向地コード
        /// </summary>
        [DataMember(Name = "arriveGuideCd")]
        public string ArriveGuideCd { get; set; }

        /// <summary>
        /// 到着駅旅行案内用仕向地名称
        /// </summary>
        [DataMember(Name = "arriveGuideDsp")]
        public string ArriveGuideDsp { get; set; }

        /// <summary>
        /// 到着駅種別
        /// </summary>
        [DataMember(Name = "arriveStationType")]
        public string ArriveStationType { get; set; }

        /// <summary>
        /// 大人運賃
        /// </summary>
        [DataMember(Name = "adultUnchin")]
        public int? AdultUnchin { get; set; }

        /// <summary>
        /// 小人運賃
        /// </summary>
        [DataMember(Name = "childUnchin")]
        public int? ChildUnchin { get; set; }

        /// <summary>
        /// 有効期間
        /// </summary>
        [DataMember(Name = "yuKikan")]
        public int? YuKikan { get; set; }

        /// <summary>
        /// 販売キロ
        /// </summary>
        [DataMember(Name = "salesKm")]
        public int? SalesKm { get; set; }

        /// <summary>
        /// ＪＲキロ
        /// </summary>
        [DataMember(Name = "jrKm")]
        public int? JrKm { get; set; }

        /// <summary>
        /// 会社線１キロ
        /// </summary>
        [DataMember(Name = "companyLine1km")]
        public int? CompanyLine1km { get; set; }

        /// <summary>
        /// 会社線２キロ
        /// </summary>
        [DataMember(Name = "companyLine2km")]
        public int? CompanyLine2km { get; set; }

        /// <summary>
        /// 区間識別記号
        /// </summary>
        [DataMember(Name = "brtSectionIdentification")]
        public string BrtSectionIdentification { get; set; }

        /// <summary>
        /// 運賃計算會社区分
        /// </summary>
        [DataMember(Name = "fareCompanyKbn")]
        public string FareCompanyKbn { get; set; }

        /// <summary>
        /// 乗車設備種別
        /// </summary>
        [DataMember(Name = "joshaSbt")]
        public string JoshaSbt { get; set; }

        /// <summary>
        /// 往復割引フラグ
        /// </summary>
        [DataMember(Name = "roundTripDiscountFlg")]
        public bool? RoundTripDiscountFlg { get; set; }

        /// <summary>
        /// 株主優待割引必要人数
        /// </summary>
        [DataMember(Name = "shareholderDiscountRequiredNum")]
        public int? ShareholderDiscountRequiredNum { get; set; }

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "jEkiCd")]
        public string JEkiCd { get; set; }

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "kekiCd")]
        public string KekiCd { get; set; }

        /// <summary>
        /// 乗継証区分
        /// </summary>
        [DataMember(Name = "otokyuSyoKbn")]
        public string OtokyuSyoKbn { get; set; }

        /// <summary>
        /// 券類にQRを印字するか？
        /// </summary>
        [DataMember(Name = "ticketQrFlg")]
        public bool? TicketQrFlg { get; set; }
    }
}
