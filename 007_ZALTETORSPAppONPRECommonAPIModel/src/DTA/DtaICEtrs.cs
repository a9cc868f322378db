using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ICEtrs API data contract.
    /// </summary>
    [DataContract]
    [Description("DTA-ICETRS")]
    public class DtaICEtrs
    {
        /// <summary>
        /// Suicaカード
        /// </summary>
        [DataMember(Name = "suicaCards")]
        public ICEtrsSuicaCard[]? SuicaCards { get; set; }
    }
}
