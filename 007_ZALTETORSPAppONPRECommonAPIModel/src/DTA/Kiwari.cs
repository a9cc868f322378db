/*
 * Holds a discount name and a discount rate, both as required strings, so the rate is kept as text
 * and is neither parsed nor range-checked here.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class Kiwari {
    [Required]
    [DataMember(Name = "discountName")]
    public string DiscountName { get; set; } = string.Empty;
    [Required]
    [DataMember(Name = "discountRate")]
    public string DiscountRate { get; set; } = string.Empty;
}
