using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 区間情報クラス
    /// </summary>
    [DataContract]
    public class RsChgSectionInfo
    {
        /// <summary>
        /// 路線情報配列
        /// </summary>
        [DataMember(Name = "rosenInfoArray")]
        public RsChgRosenInfoArray[] RosenInfoArray { set; get; }

        /// <summary>
        /// 乗車券情報配列
        /// </summary>
        [DataMember(Name = "joshakenInfoArray")]
        public RsChgJoshakenInfoArray[] JoshakenInfoArray { set; get; }

        /// <summary>
        /// 料金情報配列
        /// </summary>
        [DataMember(Name = "ryokinInfoArray")]
        public RsChgRyokinInfoArray[] RyokinInfoArray { set; get; }

        /// <summary>
        /// 指定列車情報配列
        /// </summary>
        [DataMember(Name = "strainInfoArray")]
        public RsChgStrainInfoArray[] StrainInfoArray { set; get; }
    }
}
