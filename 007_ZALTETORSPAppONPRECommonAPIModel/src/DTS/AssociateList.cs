/*
 * Declares a serializable association record that pairs an organization ID and name with an ID.
 * Each string has a maximum length, checked only when DataAnnotations validation runs.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTS
{
    /// <summary>
    /// Null properties pass these length checks.
    /// </summary>
    [DataContract]
    public class AssociateList
    {
        /// <summary>
        /// 組織ID
        /// </summary>
        [DataMember(Name = "orgId")]
        [StringLength(50)]
        public string OrgId { get; set; }

        /// <summary>
        /// 組織名
        /// </summary>
        [DataMember(Name = "orgName")]
        [StringLength(256)]
        public string OrgName { get; set; }

        /// <summary>
        /// 社員番号
        /// </summary>
        [DataMember(Name = "id")]
        [StringLength(256)]
        public string Id { get; set; }
    }
}
