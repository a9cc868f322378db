using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 指定列車情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgStrainInfoArray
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
        /// 車両設備種別
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { set; get; }

        /// <summary>
        /// 禁煙／喫煙
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { set; get; }

        /// <summary>
        /// 号車種別
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { set; get; }

        /// <summary>
        /// 個室／普通区分
        /// </summary>
        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { set; get; }

        /// <summary>
        /// グリーン車区分
        /// </summary>
        [DataMember(Name = "gcsKbt")]
        public string GcsKbt { set; get; }

        /// <summary>
        /// 列車種別区分
        /// </summary>
        [DataMember(Name = "trainSbt")]
        public string TrainSbt { set; get; }

        /// <summary>
        /// 前中後表示
        /// </summary>
        [DataMember(Name = "zoHyouji")]
        public string ZoHyouji { set; get; }

        /// <summary>
        /// 号車座席指定
        /// </summary>
        [DataMember(Name = "gsNo")]
        public int? GsNo { set; get; }

        /// <summary>
        /// Ｔ帳テ区分
        /// </summary>
        [DataMember(Name = "tTyeku")]
        public string TTyeku { set; get; }

        /// <summary>
        /// 所定所要区分
        /// </summary>
        [DataMember(Name = "josei")]
        public string Josei { set; get; }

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
        /// 企画きっぷコード
        /// </summary>
        [DataMember(Name = "kkCode")]
        public string KkCode { set; get; }

        /// <summary>
        /// 企画きっぷ表示名
        /// </summary>
        [DataMember(Name = "kiwariHyoji")]
        public string KiwariHyoji { set; get; }

        /// <summary>
        /// 料金券種別
        /// </summary>
        [DataMember(Name = "ryokinkenSbt")]
        public string RyokinkenSbt { set; get; }

        /// <summary>
        /// ｕｔ加算額
        /// </summary>
        [DataMember(Name = "utKasan")]
        public string UtKasan { set; get; }

        /// <summary>
        /// 座席情報配列
        /// </summary>
        [DataMember(Name = "zasekiInfoArray")]
        public ZasekiInfoArray[] ZasekiInfoArray { set; get; }
    }
}
