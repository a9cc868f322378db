/*
 * Groups an int, a required string and a nested UsePoints object under data-contract names. The
 * Description attribute only adds metadata that reflection can read. UsePoints stays null when it
 * is not supplied.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

/// <summary> 
/// kohaarainfos 
/// </summary>  
[DataContract]
[Description("KoHaraInfo")]
public class KoHaraInfo {
    [DataMember(Name = "haraiKoteiNo")]
    public int haraiKoteiNo { get; set; }
    [Required]
    [DataMember(Name = "haraiOfukuKbn")]
    public string HaraiOfukuKbn { get; set; } = string.Empty;
    [DataMember(Name = "usePoints")]
    public UsePoints UsePoints { get; set; }
}
