using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ボーナスポイント情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgBonusPointInfoArray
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
        /// ボーナスポイント名称
        /// </summary>
        [DataMember(Name = "bPointName")]
        public string BPointName { set; get; }

        /// <summary>
        /// ボーナスポイント種別
        /// </summary>
        [DataMember(Name = "bPointSbt")]
        public string BPointSbt { set; get; }

        /// <summary>
        /// ボーナスポイント単価A
        /// </summary>
        [DataMember(Name = "bPointAdTnk")]
        public int BPointAdTnk { set; get; }

        /// <summary>
        /// ボーナスポイント単価C
        /// </summary>
        [DataMember(Name = "bPointChTnk")]
        public int BPointChTnk { set; get; }
    }
}
