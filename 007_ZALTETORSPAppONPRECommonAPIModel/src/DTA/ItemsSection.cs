/*
 * Carries one route section as a data contract, and each property is serialized under the wire
 * name in its DataMember attribute. Required marks the strings that DataAnnotations validation
 * rejects when null, empty or whitespace. The empty-string initializers keep code from seeing
 * null, but a new instance still fails validation until those members are set. Members with no
 * initializer, such as JEkkiCd, TrainName and Facilities, stay null when not supplied.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class ItemsSection {
    [Required]
    [DataMember(Name = "dateTimeOfUse")]
    public string DateTimeOfUse { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "dateTimeOfArrival")]
    public string DateTimeOfArrival { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "departEkiName")]
    public string DepartEkiName { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "departEkiSbt")]
    public string DepartEkiSbt { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "arriveEkiName")]
    public string ArriveEkiName { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "arriveEkiSbt")]
    public string ArriveEkiSbt { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "tarainSbtName")]
    public string TarainSbtName { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "rosenTrainName")]
    public string RosenTrainName { get; set; } = string.Empty;
    [DataMember(Name = "rosenNo")]
    public int RosenNo { get; set; }
    [DataMember(Name = "timeRequired")]
    public int TimeRequired { get; set; }
    [DataMember(Name = "transferTime")]
    public int TransferTime { get; set; }
    [DataMember(Name = "jEkkiCd")]
    public string JEkkiCd { get; set; }
    [DataMember(Name = "kEkiCd")]
    public string KEkiCd { get; set; }
    [DataMember(Name = "joge")]
    public string Joge { get; set; }
    [Required]
    [DataMember(Name = "trainKbn")]
    public string TrainKbn { get; set; } = string.Empty;
    /// <summary>
    /// The wire name starts with a capital S, unlike every other member here, so the counterpart
    /// must use exactly that casing wherever a serializer matches names case-sensitively.
    /// </summary>
    [Required]
    [DataMember(Name = "StrainSkbt")]
    public string StrainSkbt { get; set; } = string.Empty;
    [DataMember(Name = "trainName")]
    public string TrainName { get; set; }
    /// <summary>
    /// Nullable, so an absent train number stays null instead of becoming 0 as the plain int
    /// counters do.
    /// </summary>
    [DataMember(Name = "trainNo")]
    public int? TrainNo { get; set; }
    [DataMember(Name = "seCnt")]
    public int SeCnt { get; set; }
    [DataMember(Name = "facilities")]
    public ItemsFacility[] Facilities { get; set; }
}
