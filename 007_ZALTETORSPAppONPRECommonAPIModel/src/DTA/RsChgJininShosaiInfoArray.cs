using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 人員詳細情報配列クラス
    /// </summary>
    [DataContract]
    public class RsChgJininShosaiInfoArray
    {
        /// <summary>
        /// 人員番号
        /// </summary>
        [DataMember(Name = "jininNo")]
        public int JininNo { set; get; }

        /// <summary>
        /// 人員区分
        /// </summary>
        [DataMember(Name = "jininKbn")]
        public string JininKbn { set; get; }
    }
}
