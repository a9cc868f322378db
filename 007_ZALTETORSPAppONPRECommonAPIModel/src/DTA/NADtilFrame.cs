/*
 * Pairs an optional string with a nullable int, so an absent WakuNo stays null rather than reading
 * 0.
 */
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilFrame {
    [DataMember(Name = "wkSyu")]
    public string WkSyu { get; set; }
    [DataMember(Name = "wakuNo")]
    public int? WakuNo { get; set; }
}
