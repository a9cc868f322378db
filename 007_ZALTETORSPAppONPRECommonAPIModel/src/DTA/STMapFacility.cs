using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 車両施設情報
    /// </summary>
    [DataContract]
    public class STMapFacility
    {
        /// <summary>
        /// 施設種別
        /// </summary>
        [DataMember(Name = "shisetsu")]
        public string Shisetsu { get; set; }

    }
}
