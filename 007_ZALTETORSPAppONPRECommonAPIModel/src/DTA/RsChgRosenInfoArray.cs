using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 路線情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgRosenInfoArray
    {
        /// <summary>
        /// 区間シークエンス番号
        /// </summary>
        [DataMember(Name = "kukanSeqNo")]
        public int KukanSeqNo { set; get; }

        /// <summary>
        /// 乗車年
        /// </summary>
        [DataMember(Name = "joshaYy")]
        public int JoshaYy { set; get; }

        /// <summary>
        /// 乗車月
        /// </summary>
        [DataMember(Name = "joshaMm")]
        public int JoshaMm { set; get; }

        /// <summary>
        /// 乗車日
        /// </summary>
        [DataMember(Name = "joshaDd")]
        public int JoshaDd { set; get; }

        /// <summary>
        /// 出発時
        /// </summary>
        [DataMember(Name = "departtHh")]
        public int DeparttHh { set; get; }

        /// <summary>
        /// 出発分
        /// </summary>
        [DataMember(Name = "departtMm")]
        public int DeparttMm { set; get; }

        /// <summary>
        /// 発駅
        /// </summary>
        [DataMember(Name = "departEki")]
        public string DepartEki { set; get; }

        /// <summary>
        /// 到着時
        /// </summary>
        [DataMember(Name = "arrivaltHh")]
        public int ArrivaltHh { set; get; }

        /// <summary>
        /// 到着分
        /// </summary>
        [DataMember(Name = "arrivaltMm")]
        public int ArrivaltMm { set; get; }

        /// <summary>
        /// 着駅
        /// </summary>
        [DataMember(Name = "arrivalEki")]
        public string ArrivalEki { set; get; }

        /// <summary>
        /// 列車区分
        /// </summary>
        [DataMember(Name = "sTrainSkbn")]
        public string STrainSkbn { set; get; }

        /// <summary>
        /// 列車種別名称
        /// </summary>
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { set; get; }

        /// <summary>
        /// 列車愛称
        /// </summary>
        [DataMember(Name = "rosenTrainName")]
        public string RosenTrainName { set; get; }
    }
}
