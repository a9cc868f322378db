using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DirectSection
    /// </summary>
    [DataContract]
    public class DirectSection
    {
        /// <summary>
        /// DTA-RACOND取得対象区間内に存在する席番数
        /// </summary>
        [DataMember(Name = "tuBan")]
        public int TuBan { get; set; }

        /// <summary>
        /// 通過駅コード
        /// </summary>
        [DataMember(Name = "dsdepartekiCd")]
        public string? DsdepartekiCd { get; set; }

        /// <summary>
        /// 通過駅コード
        /// </summary>
        [DataMember(Name = "dsarrivalekiCd")]
        public string? DsarrivalekiCd { get; set; }

        /// <summary>
        /// 管線フラグ
        /// true: 途中の管線駅
        /// </summary>
        [DataMember(Name = "kansenFlg")]
        public bool? KansenFlg { get; set; }

        /// <summary>
        /// 高速手数料除外フラグ
        /// </summary>
        [DataMember(Name = "kosokuJogaiFlg")]
        public bool? KosokuJogaiFlg { get; set; }

        /// <summary>
        /// 在来線利用フラグ
        /// </summary>
        [DataMember(Name = "zairaiFlg")]
        public bool? ZairaiFlg { get; set; }

        /// <summary>
        /// ローカル線除外フラグ
        /// </summary>
        [DataMember(Name = "localJogaiFlg")]
        public bool? LocalJogaiFlg { get; set; }

        /// <summary>
        /// PHCondTrain
        /// </summary>
        [DataMember(Name = "trains")]
        public PHCondTrain[]? Trains { get; set; }
    }
}
