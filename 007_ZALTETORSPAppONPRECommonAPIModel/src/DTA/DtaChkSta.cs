using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Definition about DTA-CHKSTA
    /// </summary>
    [Description("DTA-CHKSTA")]
    [DataContract]
    public class DtaChkSta
    {
        /// <summary>
        /// 周辺駅選択インデックス
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int? _surroundEkiSelectIndex = null;

        /// <summary>
        /// 周辺駅選択インデックス
        /// </summary>
        [DataMember(Name = "SurroundEkiSelectIndex")]
        public int? SurroundEkiSelectIndex { get => _surroundEkiSelectIndex; set => _surroundEkiSelectIndex = value; }

        /// <summary>
        /// 周辺駅情報
        /// </summary>
        [DataMember(Name = "SurroundEkiInfos")]
        public SurroundEkiInfo[]? SurroundEkiInfos { get; set; } = null;
    }
}
