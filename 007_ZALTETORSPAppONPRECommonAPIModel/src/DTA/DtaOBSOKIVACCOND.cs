using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OBSOKIVACCOND.
    /// </summary>
    [DataContract]
    [Description("DTA-OBSOKIVACCOND")]
    public class DtaObSokiVacCond
    {
        /// <summary>
        /// 空席照会_空席情報照会
        /// </summary>
        [DataMember(Name = "obSokiVacCond")]
        public DtaSokiVacCond? ObSokiVacCond { get; set; }
    }
}
