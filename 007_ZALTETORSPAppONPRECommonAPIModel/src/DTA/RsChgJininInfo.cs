using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 人員情報クラス
    /// </summary>
    [DataContract]
    public class RsChgJininInfo
    {
        /// <summary>
        /// 人員数
        /// </summary>
        [DataMember(Name = "jininCnt")]
        public int JininCnt { set; get; }

        /// <summary>
        /// 人員詳細情報配列
        /// </summary>
        [DataMember(Name = "jininShosaiInfoArray")]
        public RsChgJininShosaiInfoArray[] JininShosaiInfoArray { set; get; }
    }
}
