using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 車両施設情報
    /// </summary>
    [DataContract]
    public class STMapCoachFacility
    {

        /// <summary>
        /// 座席位置表示
        /// </summary>
        [DataMember(Name = "zohyoji")]
        public string Zohyoji { get; set; }

        /// <summary>
        /// 号車番号
        /// </summary>
        [DataMember(Name = "goshaNo")]
        public int? GoshaNo { get; set; }

        /// <summary>
        /// 単列逆
        /// </summary>
        [DataMember(Name = "danretsuGyaku")]
        public string DanretsuGyaku { get; set; }

        /// <summary>
        /// ブロック逆
        /// </summary>
        [DataMember(Name = "blockGyaku")]
        public string BlockGyaku { get; set; }

        /// <summary>
        /// 車両施設情報（車両前）
        /// </summary>
        [DataMember(Name = "frontFacilities")]
        public STMapFacility[] FrontFacilities { get; set; }

        /// <summary>
        /// 車両施設情報（車両後）
        /// </summary>
        [DataMember(Name = "rearFacilities")]
        public STMapFacility[] RearFacilities { get; set; }

        /// <summary>
        /// 箱種別
        /// </summary>
        [DataMember(Name = "boxSbt")]
        public string BoxSbt { get; set; }
    }
}
