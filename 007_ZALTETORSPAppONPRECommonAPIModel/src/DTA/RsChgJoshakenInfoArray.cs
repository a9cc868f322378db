using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 乗車券情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgJoshakenInfoArray
    {
        /// <summary>
        /// 乗車券区間番号
        /// </summary>
        [DataMember(Name = "joshakenKukanNo")]
        public int JoshakenKukanNo { set; get; }

        /// <summary>
        /// 乗車券発駅名
        /// </summary>
        [DataMember(Name = "jekiName")]
        public string JekiName { set; get; }

        /// <summary>
        /// 乗車券発駅種別
        /// </summary>
        [DataMember(Name = "jekiSbt")]
        public string JekiSbt { set; get; }

        /// <summary>
        /// 乗車券発駅案内
        /// </summary>
        [DataMember(Name = "hatsuAnnaiEki")]
        public string HatsuAnnaiEki { set; get; }

        /// <summary>
        /// 乗車券着駅名
        /// </summary>
        [DataMember(Name = "kekiName")]
        public string KekiName { set; get; }

        /// <summary>
        /// 乗車券着駅種別
        /// </summary>
        [DataMember(Name = "kekiSbt")]
        public string KekiSbt { set; get; }

        /// <summary>
        /// 乗車券着駅案内
        /// </summary>
        [DataMember(Name = "chakuAnnaiEki")]
        public string ChakuAnnaiEki { set; get; }

        /// <summary>
        /// 大人運賃
        /// </summary>
        [DataMember(Name = "adultUn")]
        public int AdultUn { set; get; }

        /// <summary>
        /// 小人運賃
        /// </summary>
        [DataMember(Name = "childUn")]
        public int ChildUn { set; get; }

        /// <summary>
        /// 有効期間
        /// </summary>
        [DataMember(Name = "yuKikan")]
        public int YuKikan { set; get; }

        /// <summary>
        /// 有効カウンタ
        /// </summary>
        [DataMember(Name = "ektei")]
        public int Ektei { set; get; }

        /// <summary>
        /// Ｕ会社区分
        /// </summary>
        [DataMember(Name = "uKaishaKbn")]
        public string UKaishaKbn { set; get; }

        /// <summary>
        /// ＷＢコード
        /// </summary>
        [DataMember(Name = "wbCode")]
        public string WbCode { set; get; }

        /// <summary>
        /// ＷＢ名称
        /// </summary>
        [DataMember(Name = "wbName")]
        public string WbName { set; get; }

        /// <summary>
        /// ＫＫコード
        /// </summary>
        [DataMember(Name = "kkCode")]
        public string KkCode { set; get; }

        /// <summary>
        /// 企和表示
        /// </summary>
        [DataMember(Name = "kiwariHyoji")]
        public string KiwariHyoji { set; get; }
    }
}
