/*
 * Describes one passenger entry: a required JininKbn string, an int JininNo that defaults to 0,
 * three optional strings, and a nested EachPassenger array that stays null when not sent.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;

[DataContract]
public class NADtilPassenger {
    [Required]
    [DataMember(Name = "jininKbn")]
    public string JininKbn { get; set; } = string.Empty;
    [DataMember(Name = "jininNo")]
    public int JininNo { get; set; }
    [DataMember(Name = "idi")]
    public string Idi { get; set; }
    [DataMember(Name = "ouroTicketNo")]
    public string OuroTicketNo { get; set; }
    [DataMember(Name = "fukuroTicketNo")]
    public string FukuroTicketNo { get; set; }
    [DataMember(Name = "eachpassenger")]
    public EachPassenger[] Eachpassenger { get; set; }
}
