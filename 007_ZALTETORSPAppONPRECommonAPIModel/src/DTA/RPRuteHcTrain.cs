/*
 * Train details nested in RPRuteSection under hcTrain: a train, a frame, one seatRequest and a
 * seatSelection array, plus many optional string fields. Only Hakkenhoshiki is Required; every
 * other member may be null after deserialization.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRuteHcTrain
    {
        [DataMember(Name = "train")]
        public RPRuteTrain Train { get; set; }

        [DataMember(Name = "frame")]
        public RPRuteFrame Frame { get; set; }

        /// <summary>
        /// Because Required treats empty strings as missing, Hakkenhoshiki must be given a
        /// non-empty value even though it starts as string.Empty.
        /// </summary>
        [Required]
        [DataMember(Name = "hakkenhoshiki")]
        public string Hakkenhoshiki { get; set; } = string.Empty;

        [DataMember(Name = "zohyoji")]
        public string Zohyoji { get; set; }

        [DataMember(Name = "senyuryoku")]
        public string Senyuryoku { get; set; }

        [DataMember(Name = "noritugi")]
        public string Noritugi { get; set; }

        [DataMember(Name = "ryoWbSbt")]
        public string RyoWbSbt { get; set; }

        [DataMember(Name = "ryoKiwariKbn")]
        public string RyoKiwariKbn { get; set; }

        [DataMember(Name = "ryoKikakuCd")]
        public string RyoKikakuCd { get; set; }

        [DataMember(Name = "otokyuSyoKbn")]
        public string OtokyuSyoKbn { get; set; }

        [DataMember(Name = "kiwarihyoji")]
        public string Kiwarihyoji { get; set; }

        [DataMember(Name = "kiwariWamei")]
        public string KiwariWamei { get; set; }

        [DataMember(Name = "noriwari")]
        public string Noriwari { get; set; }

        [DataMember(Name = "sekinashi")]
        public string Sekinashi { get; set; }

        [DataMember(Name = "shiteinomi")]
        public string Shiteinomi { get; set; }

        [DataMember(Name = "sinomi")]
        public string Sinomi { get; set; }

        /// <summary>
        /// SeatRequest holds one set of preferences, while SeatSelection is an array in which each
        /// element can name its own car, block and seat letters.
        /// </summary>
        [DataMember(Name = "seatRequest")]
        public RPRuteSeatRequest SeatRequest { get; set; }

        [DataMember(Name = "seatSelection")]
        public RPRuteSeatSelection[] SeatSelection { get; set; }
    }
}
