using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-ICLIST.
    /// </summary>
    [DataContract]
    [Description("DTA-ICLIST")]
    public class DtaICList
    {
        /// <summary>
        /// 交通系ICカードロール件数
        /// </summary>
        [DataMember(Name = "idiCnt")]
        public int IdiCnt { get; set; }

        /// <summary>
        /// Suicaカード
        /// </summary>
        [DataMember(Name = "suicaCards")]
        public ICListSuicaCard[]? SuicaCards { get; set; }
    }
}
