using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 印刷クラス
    /// </summary>
    [DataContract, Description("DTA-SOKIRSINFO")]
    public class DtaSokiRsInfo
    {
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
        /// ｕｔ加算額
        /// </summary>
        [DataMember(Name = "utKasan")]
        public string UtKasan { set; get; }

        /// <summary>
        /// ＪＯ変前の予約番号
        /// </summary>
        [DataMember(Name = "jouHenMaeYoyakuNo")]
        public string JouHenMaeYoyakuNo { set; get; }

        /// <summary>
        /// ＪＯ変前の乗車年
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaYy")]
        public int? JouHenMaeJousyaYy { set; get; }

        /// <summary>
        /// ＪＯ変前の乗車月
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaMm")]
        public int? JouHenMaeJousyaMm { set; get; }

        /// <summary>
        /// ＪＯ変前の乗車日
        /// </summary>
        [DataMember(Name = "jouHenMaeJousyaDd")]
        public int? JouHenMaeJousyaDd { set; get; }

        /// <summary>
        /// 区間カウント
        /// </summary>
        [DataMember(Name = "kukanCount")]
        public int KukanCount { set; get; }

        /// <summary>
        /// 料金区間情報配列
        /// </summary>
        [DataMember(Name = "ryokinKukanArray")]
        public RsRyokinKukanArray[] RyokinKukanArray { set; get; }
    }
}
