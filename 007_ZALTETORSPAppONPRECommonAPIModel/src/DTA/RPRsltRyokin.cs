/*
 * Two int amounts, AdultRyokin and ChildRyokin; a missing key leaves 0, not null.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltRyokin
    {
        [DataMember(Name = "adultRyokin")]
        public int AdultRyokin { get; set; }

        [DataMember(Name = "childRyokin")]
        public int ChildRyokin { get; set; }
    }
}
