/*
 * Holds six optional string members with no validation attributes, so each one stays null when not
 * supplied, and callers must allow for null in every one of them.
 */
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilFacility {
    [DataMember(Name = "setsubiSbt")]
    public string SetsubiSbt { get; set; }
    [DataMember(Name = "kinKitu")]
    public string KinKitu { get; set; }
    [DataMember(Name = "goshaSkbt")]
    public string GoshaSkbt { get; set; }
    [DataMember(Name = "kosituFutai")]
    public string KosituFutai { get; set; }
    [DataMember(Name = "gcSkbt")]
    public string GcSkbt { get; set; }
    [DataMember(Name = "seetmapKahi")]
    public string SeetmapKahi { get; set; }
}
