using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 工程別ポイント情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgKoteiBetsuPointInfoArray
    {
        /// <summary>
        /// 往復区分
        /// </summary>
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { set; get; }

        /// <summary>
        /// 路線情報配列の･･･路線№(B)
        /// </summary>
        [DataMember(Name = "rosenNoB")]
        public int RosenNoB { set; get; }

        /// <summary>
        /// 路線情報配列の･･･路線№(E)
        /// </summary>
        [DataMember(Name = "rosenNoE")]
        public int RosenNoE { set; get; }

        /// <summary>
        /// 決済カード
        /// </summary>
        [DataMember(Name = "kessaiSbt")]
        public string KessaiSbt { set; get; }

        /// <summary>
        /// ＦＢポイント単価A
        /// </summary>
        [DataMember(Name = "fPointAdTnk")]
        public int FPointAdTnk { set; get; }

        /// <summary>
        /// ＦＢポイント単価C
        /// </summary>
        [DataMember(Name = "fPointChTnk")]
        public int FPointChTnk { set; get; }

        /// <summary>
        /// ＢＰＯＩＮＴ収集数
        /// </summary>
        [DataMember(Name = "bPointCnt")]
        public int? BPointCnt { set; get; }

        /// <summary>
        /// ポイント発行区別フラグ
        /// </summary>
        [DataMember(Name = "pointFlg")]
        public bool? PointFlg { set; get; }
    }
}
