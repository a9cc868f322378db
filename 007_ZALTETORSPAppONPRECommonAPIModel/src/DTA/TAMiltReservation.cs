using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 座席予約情報
    /// </summary>
    [DataContract]
    public class TAMiltReservation
    {
        /// <summary>
        /// 予約受付No.	
        /// </summary>
        [Required]
        [DataMember(Name = "reqUkeNo")]
        public string ReqUkeNo { get; set; }        = string.Empty;

        /// <summary>
        /// 座席予約番号	
        /// </summary>
        [DataMember(Name = "yoyakuNo")]
        public string YoyakuNo { get; set; }

        /// <summary>
        /// PNRref#	
        /// </summary>
        [DataMember(Name = "pnrRef")]
        public string PnrRef { get; set; }

        /// <summary>
        /// 予約順序	
        /// </summary>
        [DataMember(Name = "yoyakujyunNo")]
        public int? YoyakujyunNo { get; set; }

        /// <summary>
        /// 自由席記号	
        /// </summary>
        [DataMember(Name = "jiukeNo")]
        public string JiukeNo { get; set; }

        /// <summary>
        /// 指定席記号	
        /// </summary>
        [DataMember(Name = "yaukeNo")]
        public string YaukeNo { get; set; }

        /// <summary>
        /// 出発駅	
        /// </summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { get; set; }

        /// <summary>
        /// 到着駅	
        /// </summary>
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { get; set; }

        /// <summary>
        /// 利用年月日時分	
        /// </summary>
        [Required]
        [DataMember(Name = "dateTimeOfUse")]
        public string DateTimeOfUse { get; set; }        = string.Empty;

        /// <summary>
        /// 到着年月日時分	
        /// </summary>
        [DataMember(Name = "dateTimeOfArrival")]
        public string DateTimeOfArrival { get; set; }

        /// <summary>
        /// 精算区分	
        /// </summary>
        [DataMember(Name = "kessaiKbn")]
        public string KessaiKbn { get; set; }

        /// <summary>
        /// 受付時刻	
        /// </summary>
        [DataMember(Name = "ukeJt")]
        public string UkeJt { get; set; }

        /// <summary>
        /// 予約完了時刻	
        /// </summary>
        [DataMember(Name = "yoyakuJt")]
        public string YoyakuJt { get; set; }
    }
}
