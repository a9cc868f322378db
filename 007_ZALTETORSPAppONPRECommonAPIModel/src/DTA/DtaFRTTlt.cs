using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-FRTTLT.
    /// </summary>
    [DataContract]
    [Description("DTA-FRTTLT")]
    public class DtaFRTTlt
    {
        /// <summary>
        /// 空席状況情報確認遷移_経路情報一覧
        /// </summary>
        [DataMember(Name = "frttlt")]
        public DtaTRList? Frttlt { get; set; }
    }
}
