using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 特急指定状態（１）項目経路別特急指定状態
    /// </summary>
    [DataContract]
    public class PHRsltSection
    {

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
        /// 出発駅名
        /// </summary>
        [Required]
        [DataMember(Name = "depStation")]
        public string DepStation { get; set; } = string.Empty;

        /// <summary>
        /// 出発駅種別
        /// </summary>
        [Required]
        [DataMember(Name = "depStationType")]
        public string DepStationType { get; set; } = string.Empty;

        /// <summary>
        /// 到着駅名
        /// </summary>
        [Required]
        [DataMember(Name = "destStation")]
        public string DestStation { get; set; } = string.Empty;

        /// <summary>
        /// 到着駅種別
        /// </summary>
        [Required]
        [DataMember(Name = "destStationType")]
        public string DestStationType { get; set; } = string.Empty;

        /// <summary>
        /// 区間番号
        /// </summary>
        [DataMember(Name = "sectionNumber")]
        public int SectionNumber { get; set; }

        /// <summary>
        /// 出発駅  
        /// </summary>
        [DataMember(Name = "strainFromStationId")]
        public string StrainFromStationId { get; set; }

        /// <summary>
        /// 到着駅
        /// </summary>
        [DataMember(Name = "strainToStationId")]
        public string StrainToStationId { get; set; }

        /// <summary>
        /// 上り下り区分
        /// </summary>
        [DataMember(Name = "strainIsInbound")]
        public string StrainIsInbound { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        [DataMember(Name = "strainTrainName")]
        public string StrainTrainName { get; set; }

        /// <summary>
        /// 列車コード（上り／下り種別）
        /// </summary>
        [Required]
        [DataMember(Name = "trainKbn")]
        public string TrainKbn { get; set; } = string.Empty;

        /// <summary>
        /// 列車番号
        /// </summary>
        [Required]
        [DataMember(Name = "trainType")]
        public string TrainType { get; set; } = string.Empty;

        /// <summary>
        /// 列車名
        /// </summary>
        [Required]
        [DataMember(Name = "trainTypeName")]
        public string TrainTypeName { get; set; } = string.Empty;

        /// <summary>
        /// 指定状態の出力名称
        /// </summary>
        [Required]
        [DataMember(Name = "routOrTrainName")]
        public string RoutOrTrainName { get; set; } = string.Empty;

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "strainTrainNumber")]
        public string StrainTrainNumber { get; set; }

        /// <summary>
        /// 列車ICチケットタイプ
        /// </summary>
        [DataMember(Name = "strainIcTicketType")]
        public string StrainIcTicketType { get; set; }

        /// <summary>
        /// 列車施設数
        /// </summary>
        [DataMember(Name = "strainFacilitiesCnt")]
        public int? StrainFacilitiesCnt { get; set; }

        /// <summary>
        /// 列車区割数
        /// </summary>
        [DataMember(Name = "strainKiwariCnt")]
        public int? StrainKiwariCnt { get; set; }

        /// <summary>
        /// 条件座席情報
        /// </summary>
        [DataMember(Name = "strainSeatNumInput")]
        public string StrainSeatNumInput { get; set; }

        /// <summary>
        /// 進行列車通過中駅情報
        /// </summary>
        [DataMember(Name = "strainDtKknJsHnkFlg")]
        public bool StrainDtKknJsHnkFlg { get; set; }

        /// <summary>
        /// 予約席情報Mars生成要求種別
        /// </summary>
        [DataMember(Name = "yoyakuWkShu")]
        public string YoyakuWkShu { get; set; }

        /// <summary>
        /// 予約席情報Mars指定席枠No
        /// </summary>
        [DataMember(Name = "yoyakuWakuNo")]
        public int YoyakuWakuNo { get; set; }

        /// <summary>
        /// 列車区割
        /// </summary>
        [DataMember(Name = "kiwari")]
        public Kiwari[] Kiwari { get; set; }

        /// <summary>
        /// 列車施設管理情報
        /// </summary>
        [DataMember(Name = "facilities")]
        public PHRsltFacility[] Facilities { get; set; }

        /// <summary>
        /// 遡及購入区間判定ステータス
        /// </summary>
        [DataMember(Name = "yusoStatus")]
        public string YusoStatus { get; set; }

        /// <summary>
        /// 列車種別判定
        /// </summary>
        [Required]
        [DataMember(Name = "strainIsHcTrain")]
        public string StrainIsHcTrain { get; set; } = string.Empty;

        /// <summary>
        /// 始発乗車年月日
        /// </summary>
        [Required]
        [DataMember(Name = "startUriDay")]
        public string StartUriDay { get; set; } = string.Empty;
    }
}
