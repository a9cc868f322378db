/*
 * Four int amounts nested in RSRsltExTicket: UsepAdult, UsepChild, AdultRyokin and ChildRyokin.
 * Nothing here relates them; each is read as sent, or 0.
 */
using System.Runtime.Serialization;


namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltRyokin
    {
        [DataMember(Name = "usepAdult")]
        public int UsepAdult { get; set; }

        [DataMember(Name = "usepChild")]
        public int UsepChild { get; set; }

        [DataMember(Name = "adultRyokin")]
        public int AdultRyokin { get; set; }

        [DataMember(Name = "childRyokin")]
        public int ChildRyokin { get; set; }
    }
}
