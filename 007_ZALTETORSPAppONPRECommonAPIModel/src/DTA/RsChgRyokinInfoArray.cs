using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 料金情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgRyokinInfoArray
    {
        /// <summary>
        /// 区間シークエンス番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { set; get; }

        /// <summary>
        /// 指定列車料金区分
        /// </summary>
        [DataMember(Name = "sTrainKbn")]
        public string STrainKbn { set; get; }

        /// <summary>
        /// 大人
        /// </summary>
        [DataMember(Name = "adult")]
        public int Adult { set; get; }

        /// <summary>
        /// 小人
        /// </summary>
        [DataMember(Name = "child")]
        public int Child { set; get; }

        /// <summary>
        /// 有効カウンタ
        /// </summary>
        [DataMember(Name = "ektei")]
        public int Ektei { set; get; }

        /// <summary>
        /// Ｒ会社区分
        /// </summary>
        [DataMember(Name = "rKaishaKbn")]
        public string RKaishaKbn { set; get; }

        /// <summary>
        /// 大人獲得予定－ポイント
        /// </summary>
        [DataMember(Name = "otonaKakutokuYoteiPoint")]
        public int OtonaKakutokuYoteiPoint { set; get; }

        /// <summary>
        /// 子供獲得予定－ポイント
        /// </summary>
        [DataMember(Name = "kodomoKakutokuYoteiPoint")]
        public int KodomoKakutokuYoteiPoint { set; get; }
    }
}
