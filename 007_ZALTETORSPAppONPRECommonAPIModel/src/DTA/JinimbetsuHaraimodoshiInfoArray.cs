using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 人員別払戻情報配列クラス
    /// </summary>
    [DataContract]
    public class JinimbetsuHaraimodoshiInfoArray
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

        /// <summary>
        /// 払戻金額
        /// </summary>
        [DataMember(Name = "haraiGk")]
        public int HaraiGk { set; get; }

        /// <summary>
        /// 払戻手数料金額
        /// </summary>
        [DataMember(Name = "haraiTesugk")]
        public int HaraiTesugk { set; get; }
    }
}
