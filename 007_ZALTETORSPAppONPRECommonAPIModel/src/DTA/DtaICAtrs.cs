using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-ICATRS.
    /// </summary>
    [DataContract]
    [Description("DTA-ICATRS")]
    public class DtaICAtrs
    {
        /// <summary>
        /// 添付有無状態情報
        /// </summary>
        [DataMember(Name = "attachStatusInfos")]
        public ICAtrsAttachStatusInfo[]? AttachStatusInfos { get; set; }
    }
}
