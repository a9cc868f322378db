/*
 * Root of the RSRslt family: an OfukuKbn, a nullable StrainCnt, and four nullable arrays of
 * sections, trains, tickets and extra tickets.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltRouteInfo
    {
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; }

        /// <summary>
        /// StrainCnt is int?, so null means the key was not sent, which is distinct from a count of
        /// 0.
        /// </summary>
        [DataMember(Name = "strainCnt")]
        public int? StrainCnt { get; set; }

        [DataMember(Name = "sections")]
        public RSRsltSection[]? Sections { get; set; }

        [DataMember(Name = "hcTrain")]
        public RSRsltHcTrain[]? HcTrain { get; set; }

        [DataMember(Name = "tickets")]
        public RSRsltTicket[]? Tickets { get; set; }

        [DataMember(Name = "exTickets")]
        public RSRsltExTicket[]? ExTickets { get; set; }
    }
}
