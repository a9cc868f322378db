/*
 * Entry in RSRsltRouteInfo.ExTickets: int RosenNoB and RosenNoE, a Required StrainKbn and a nested
 * RSRsltRyokin.
 */
using System.Runtime.Serialization;

using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltExTicket
    {
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { get; set; }

        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { get; set; }

        [Required]
        [DataMember(Name = "strainKbn")]
        public string StrainKbn { get; set; } = string.Empty;

        /// <summary>
        /// Ryokin has no initializer and stays null if the key is absent.
        /// </summary>
        [DataMember(Name = "ryokin")]
        public RSRsltRyokin Ryokin { get; set; }
    }
}
