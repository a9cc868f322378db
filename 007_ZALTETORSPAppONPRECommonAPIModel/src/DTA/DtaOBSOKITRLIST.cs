using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OBSOKITRLIST.
    /// </summary>
    [DataContract]
    [Description("DTA-OBSOKITRLIST")]
    public class DtaObSokiTrList
    {
        /// <summary>
        /// 空席照会_列車リスト
        /// </summary>
        [DataMember(Name = "obSokiTrList")]
        public DtaSokiTrList? ObSokiTrList { get; set; }
    }
}
