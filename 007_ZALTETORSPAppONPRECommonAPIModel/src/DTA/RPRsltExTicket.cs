/*
 * Serializable pair of a StrainKbn string and a nested RPRsltRyokin, held by RPRsltSection under
 * rprsltExTicket.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltExTicket
    {
        [DataMember(Name = "strainKbn")]
        public string StrainKbn { get; set; } = default!;

        [DataMember(Name = "ryokin")]
        public RPRsltRyokin Ryokin { get; set; }= default!;

    }
}
