using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-OBCOND.
    /// </summary>
    [DataContract]
    [Description("DTA-OBCOND")]
    public class DtaOBCond
    {
        /// <summary>
        /// 経路検索条件_経路指定検索
        /// </summary>
        [DataMember(Name = "obcond")]
        public DtaPHCond? Obcond { get; set; }
    }
}
