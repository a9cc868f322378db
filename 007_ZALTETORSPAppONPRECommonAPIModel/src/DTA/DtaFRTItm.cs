using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-FRTITM.
    /// </summary>
    [DataContract]
    [Description("DTA-FRTITM")]
    public class DtaFRTItm
    {
        /// <summary>
        /// 空席状況情報確認遷移_経路個別情報
        /// </summary>
        [DataMember(Name = "frtitm")]
        public DtaItems? Frtitm { get; set; }
    }
}
