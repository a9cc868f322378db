/*
 * Holds two int amounts, adult and child, each reading 0 when not supplied.
 */
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilRyokin {
    [DataMember(Name = "adultKin")]
    public int AdultKin { get; set; }
    [DataMember(Name = "childKin")]
    public int ChildKin { get; set; }
}
