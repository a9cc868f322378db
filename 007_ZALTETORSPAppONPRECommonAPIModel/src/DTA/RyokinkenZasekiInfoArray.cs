using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 料金券座席情報配列クラス
    /// </summary>
    [DataContract]
    public class RyokinkenZasekiInfoArray
    {
        /// <summary>
        /// 区間シークエンス番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { set; get; }

        /// <summary>
        /// 通番
        /// </summary>
        [DataMember(Name = "Tuban")]
        public int Tuban { set; get; }

        /// <summary>
        /// ブロック番号
        /// </summary>
        [DataMember(Name = "blockNo")]
        public string BlockNo { set; get; }

        /// <summary>
        /// Ａ席
        /// </summary>
        [DataMember(Name = "aSeki")]
        public bool? ASeki { set; get; }

        /// <summary>
        /// Ｂ席
        /// </summary>
        [DataMember(Name = "bSeki")]
        public bool? BSeki { set; get; }

        /// <summary>
        /// Ｃ席
        /// </summary>
        [DataMember(Name = "cSeki")]
        public bool? CSeki { set; get; }

        /// <summary>
        /// Ｄ席
        /// </summary>
        [DataMember(Name = "dSeki")]
        public bool? DSeki { set; get; }

        /// <summary>
        /// Ｅ席
        /// </summary>
        [DataMember(Name = "eSeki")]
        public bool? ESeki { set; get; }

        /// <summary>
        /// Ｆ席
        /// </summary>
        [DataMember(Name = "fSeki")]
        public bool? FSeki { set; get; }
    }
}
