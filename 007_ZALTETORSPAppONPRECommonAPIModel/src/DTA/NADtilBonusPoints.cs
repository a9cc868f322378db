/*
 * Serializes a set of bonus-point figures: seven int members and two required strings. Every int
 * defaults to 0, so a member missing from the input cannot be told apart from an explicit zero.
 * Only OfukuKbn and BpMei take part in Required validation.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilBonusPoints {
    [Required]
    [DataMember(Name = "ofukuKbn")]
    public string OfukuKbn { get; set; } = string.Empty;
    [DataMember(Name = "kiboNo")]
    public int KiboNo { get; set; }
    [DataMember(Name = "pnrNo")]
    public int PnrNo { get; set; }
    [DataMember(Name = "bpNo")]
    public int BpNo { get; set; }
    [Required]
    [DataMember(Name = "bpMei")]
    public string BpMei { get; set; } = string.Empty;
    [DataMember(Name = "adbPoint")]
    public int AdbPoint { get; set; }
    [DataMember(Name = "chbPoint")]
    public int ChbPoint { get; set; }
    [DataMember(Name = "getYBPointCreOtona")]
    public int GetYBPointCreOtona { get; set; }
    [DataMember(Name = "getYBPointCreKodomo")]
    public int GetYBPointCreKodomo { get; set; }
}
