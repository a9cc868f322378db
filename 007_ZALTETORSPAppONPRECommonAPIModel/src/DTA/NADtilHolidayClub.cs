/*
 * Wraps a single required string, which validation rejects when it is null, empty or whitespace.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilHolidayClub {
    [Required]
    [DataMember(Name = "otokyuNo")]
    public string OtokyuNo { get; set; } = string.Empty;
}
