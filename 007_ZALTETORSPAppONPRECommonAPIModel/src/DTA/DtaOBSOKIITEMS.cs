using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OBSOKIITEMS.
    /// </summary>
    [DataContract]
    [Description("DTA-OBSOKIITEMS")]
    public class DtaObSokiItems
    {
        /// <summary>
        /// 空席照会_経路個別情報
        /// </summary>
        [DataMember(Name = "obSokiItems")]
        public DtaSokiItems? ObSokiItems { get; set; }
    }
}
