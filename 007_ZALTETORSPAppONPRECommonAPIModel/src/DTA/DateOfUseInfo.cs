using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 利用日情報
    /// </summary>
    [DataContract]
    public class DateOfUseInfo
    {
        /// <summary>
        /// 利用日
        /// </summary>
        [DataMember(Name = "dateOfUse")]
        public string? DateOfUse { get; set; }
    }
}
