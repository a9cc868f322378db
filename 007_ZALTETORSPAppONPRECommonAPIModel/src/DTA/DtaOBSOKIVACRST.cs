using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OBSOKIVACRST.
    /// </summary>
    [DataContract]
    [Description("DTA-OBSOKIVACRST")]
    public class DtaObSokiVacRst
    {
        /// <summary>
        /// 空席照会_空席情報結果
        /// </summary>
        [DataMember(Name = "obSokiVacRst")]
        public DtaSokiVacRst? ObSokiVacRst { get; set; }
    }
}
