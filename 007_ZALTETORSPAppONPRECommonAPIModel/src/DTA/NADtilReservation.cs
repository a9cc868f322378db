/*
 * Carries one reservation for serialization. It holds station names, codes and times as required
 * strings, nullable counts, a nested NumOfPassengers, via-station, section and ticket arrays, and
 * a mix of bool and string flags. Nothing is computed here. The arrays and the nested object stay
 * null unless set or sent. The Required strings must be non-empty and not whitespace for
 * DataAnnotations validation to pass.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilReservation {
    /// <summary>
    /// A plain int here, so a missing kiboNo reads 0, whereas NADtilPayment declares the same wire
    /// name as int?.
    /// </summary>
    [DataMember(Name = "kiboNo")]
    public int KiboNo { get; set; }
    [Required]
    [DataMember(Name = "ofukuKbn")]
    public string OfukuKbn { get; set; } = string.Empty;
    /// <summary>
    /// Nullable, so an unknown value stays null instead of 0.
    /// </summary>
    [DataMember(Name = "timeRequired")]
    public int? TimeRequired { get; set; }
    [DataMember(Name = "changeCnt")]
    public int? ChangeCnt { get; set; }
    [Required]
    [DataMember(Name = "departEki")]
    public string DepartEki { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "departEkiCd")]
    public string DepartEkiCd { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "arrivalEki")]
    public string ArrivalEki { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "arrivalEkiCd")]
    public string ArrivalEkiCd { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "dateTimeOfUse")]
    public string DateTimeOfUse { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "dateTimeOfArrival")]
    public string DateTimeOfArrival { get; set; } = string.Empty;
    [DataMember(Name = "ekTei")]
    public int? EkTei { get; set; }
    [DataMember(Name = "numOfPassengers")]
    public NumOfPassengers NumOfPassengers { get; set; }
    [DataMember(Name = "viaStations")]
    public NADtilViaStation[] ViaStations { get; set; }
    [DataMember(Name = "chuiFlg")]
    public bool ChuiFlg { get; set; }
    [DataMember(Name = "kippuKami")]
    public bool KippuKami { get; set; }
    [DataMember(Name = "kippuIc")]
    public bool KippuIc { get; set; }
    [DataMember(Name = "kippuTikeresu")]
    public bool KippuTikeresu { get; set; }
    [DataMember(Name = "reshahFlg")]
    public string ReshahFlg { get; set; }
    [DataMember(Name = "reshatFlg")]
    public string ReshatFlg { get; set; }
    /// <summary>
    /// kukanhFlg through sekiitihFlg are optional strings here, whereas NADtilPayment marks the
    /// same wire names Required.
    /// </summary>
    [DataMember(Name = "kukanhFlg")]
    public string KukanhFlg { get; set; }
    [DataMember(Name = "nitijihFlg")]
    public string NitijihFlg { get; set; }
    [DataMember(Name = "sekisyuruihFlg")]
    public string SekisyuruihFlg { get; set; }
    [DataMember(Name = "sekiitihFlg")]
    public string SekiitihFlg { get; set; }
    [DataMember(Name = "startUriDay")]
    public string StartUriDay { get; set; }
    [DataMember(Name = "kippuQr")]
    public bool KippuQr { get; set; }
    [DataMember(Name = "trainGroupNo")]
    public string TrainGroupNo { get; set; }
    [Required]
    [DataMember(Name = "icKbn")]
    public string IcKbn { get; set; } = string.Empty;
    /// <summary>
    /// The explicit false only restates the bool default, so a missing member still reads false.
    /// </summary>
    [DataMember(Name = "sharedUseFlg")]
    public bool SharedUseFlg { get; set; } = false;
    [DataMember(Name = "rsnCd")]
    public string RsnCd { get; set; }
    /// <summary>
    /// These arrays stay null when not sent, so check for null before iterating; an empty array and
    /// a missing one are different states.
    /// </summary>
    [DataMember(Name = "sections")]
    public NADtilSection[] Sections { get; set; }
    [DataMember(Name = "tickets")]
    public NADtilTicket[] Tickets { get; set; }
}
