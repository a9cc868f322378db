using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 料金区間情報配列クラス
    /// </summary>
    [DataContract]
    public class RsRyokinKukanArray
    {
        /// <summary>
        /// 区間シークエンス番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { set; get; }

        /// <summary>
        /// 乗車年
        /// </summary>
        [DataMember(Name = "jousyaYy")]
        public int JousyaYy { set; get; }

        /// <summary>
        /// 乗車月
        /// </summary>
        [DataMember(Name = "jousyaMm")]
        public int JousyaMm { set; get; }

        /// <summary>
        /// 乗車日
        /// </summary>
        [DataMember(Name = "jousyaDd")]
        public int JousyaDd { set; get; }

        /// <summary>
        /// 出発時
        /// </summary>
        [DataMember(Name = "departThh")]
        public int DepartThh { set; get; }

        /// <summary>
        /// 出発分
        /// </summary>
        [DataMember(Name = "departTmm")]
        public int DepartTmm { set; get; }

        /// <summary>
        /// 到着時
        /// </summary>
        [DataMember(Name = "arrivalThh")]
        public int ArrivalThh { set; get; }

        /// <summary>
        /// 到着分
        /// </summary>
        [DataMember(Name = "arrivalTmm")]
        public int ArrivalTmm { set; get; }

        /// <summary>
        /// 乗車駅コード
        /// </summary>
        [DataMember(Name = "jekiCd")]
        public string JekiCd { set; get; }

        /// <summary>
        /// 降車駅コード
        /// </summary>
        [DataMember(Name = "kekiCd")]
        public string KekiCd { set; get; }

        /// <summary>
        /// 上下
        /// </summary>
        [DataMember(Name = "joGe")]
        public string JoGe { set; get; }

        /// <summary>
        /// 列車愛称名
        /// </summary>
        [DataMember(Name = "trainName")]
        public string TrainName { set; get; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { set; get; }

        /// <summary>
        /// 設備種別
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { set; get; }

        /// <summary>
        /// 禁煙
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { set; get; }

        /// <summary>
        /// 発券方式
        /// </summary>
        [DataMember(Name = "hakkenHoshiki")]
        public string HakkenHoshiki { set; get; }

        /// <summary>
        /// 料金Ｗ方式
        /// </summary>
        [DataMember(Name = "ryoWbsbt")]
        public string RyoWbsbt { set; get; }

        /// <summary>
        /// 料金企画コード
        /// </summary>
        [DataMember(Name = "ryoKikakuCd")]
        public string RyoKikakuCd { set; get; }
    }
}
