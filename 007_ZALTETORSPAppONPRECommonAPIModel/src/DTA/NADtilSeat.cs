/*
 * Holds seat data: three int numbers that default to 0, a required Retsu string that validation
 * rejects when empty or whitespace, and an optional Facility string that stays null when absent.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilSeat {
    [DataMember(Name = "jininNo")]
    public int JininNo { get; set; }
    [DataMember(Name = "gsNo")]
    public int GsNo { get; set; }
    [Required]
    [DataMember(Name = "retsu")]
    public string Retsu { get; set; } = string.Empty;
    [DataMember(Name = "blockNo")]
    public int BlockNo { get; set; }
    [DataMember(Name = "facility")]
    public string Facility { get; set; }
}
