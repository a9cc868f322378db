using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// ルート検索結果区間情報
    /// </summary>
    [DataContract]
    public class RSRuteSection
    {
        /// <summary>
        /// 対象経由の経由路線Ｎｏ
        /// </summary>
        [DataMember(Name = "rosenNo")]
        public int RosenNo { get; set; }

        /// <summary>
        /// fromStationName
        /// </summary>
        [DataMember(Name = "fromStationName")]
        public string FromStationName { get; set; }

        /// <summary>
        /// toStationName
        /// </summary>
        [DataMember(Name = "toStationName")]
        public string ToStationName { get; set; }

        /// <summary>
        /// departYYMMDD
        /// </summary>
        [Required]
        [DataMember(Name = "departYYMMDD")]
        public string DepartYYMMDD { get; set; }        = string.Empty;

        /// <summary>
        /// departTHHMM
        /// </summary>
        [Required]
        [DataMember(Name = "departTHHMM")]
        public string DepartTHHMM { get; set; }        = string.Empty;

        /// <summary>
        /// arrivalTHHMM
        /// </summary>
        [Required]
        [DataMember(Name = "arrivalTHHMM")]
        public string ArrivalTHHMM { get; set; }        = string.Empty;

        /// <summary>
        /// jEkiCd
        /// </summary>
        [Required]
        [DataMember(Name = "jEkiCd")]
        public string JEkiCd { get; set; }        = string.Empty;

        /// <summary>
        /// kEkiCd
        /// </summary>
        [Required]
        [DataMember(Name = "kEkiCd")]
        public string KEkiCd { get; set; }        = string.Empty;

        /// <summary>
        /// HC列車情報
        /// </summary>
        [DataMember(Name = "hcTrain")]
        public RSRuteHcTrain HcTrain { get; set; }

        /// <summary>
        /// trainKbn
        /// </summary>
        [Required]
        [DataMember(Name = "trainKbn")]
        public string TrainKbn { get; set; }        = string.Empty;
    }
}
