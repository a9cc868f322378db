/*
 * Four string fields under their DataMember keys, nested in RPRsltHcTrain under facility.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RPRsltFacility
    {
        /// <summary>
        /// SetsubiSbt has no default! initializer, but like the other three it stays null until
        /// set.
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; }

        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; } = default!;

        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; } = default!;

        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { get; set; } = default!;

    }
}
