/*
 * Holds two int point values, adult and child, each reading 0 when absent from the input.
 */
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilGetPoint {
    [DataMember(Name = "getpAdult")]
    public int GetpAdult { get; set; }
    [DataMember(Name = "getpChild")]
    public int GetpChild { get; set; }
}
