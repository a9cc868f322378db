using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 座席情報配列クラス
    /// </summary>
    [DataContract]
    public class ZasekiInfoArray
    {
        /// <summary>
        /// 区間シークエンス番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { set; get; }

        /// <summary>
        /// 列車番
        /// </summary>
        [DataMember(Name = "trainBan")]
        public int TrainBan { set; get; }

        /// <summary>
        /// 列車上下
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { set; get; }

        /// <summary>
        /// 列車種別名
        /// </summary>
        [DataMember(Name = "trainName")]
        public string TrainName { set; get; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public string TrainNo { set; get; }

        /// <summary>
        /// ブロック№
        /// </summary>
        [DataMember(Name = "blockNo")]
        public int BlockNo { set; get; }

        /// <summary>
        /// Ａ
        /// </summary>
        [DataMember(Name = "zasekiA")]
        public string ZasekiA { set; get; }

        /// <summary>
        /// Ｂ
        /// </summary>
        [DataMember(Name = "zasekiB")]
        public string ZasekiB { set; get; }

        /// <summary>
        /// Ｃ
        /// </summary>
        [DataMember(Name = "zasekiC")]
        public string ZasekiC { set; get; }

        /// <summary>
        /// Ｄ
        /// </summary>
        [DataMember(Name = "zasekiD")]
        public string ZasekiD { set; get; }

        /// <summary>
        /// Ｅ
        /// </summary>
        [DataMember(Name = "zasekiE")]
        public string ZasekiE { set; get; }

        /// <summary>
        /// Ｆ
        /// </summary>
        [DataMember(Name = "zasekiF")]
        public string ZasekiF { set; get; }
    }
}
