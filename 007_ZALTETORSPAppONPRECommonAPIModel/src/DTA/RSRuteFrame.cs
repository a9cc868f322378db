using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 座席属性情報
    /// </summary>
    [DataContract]
    public class RSRuteFrame
    {
        /// <summary>
        /// グリーン車／グランクラス席号車種別
        /// </summary>
        [DataMember(Name = "wkShu")]
        public string WkShu { get; set; }

        /// <summary>
        /// グリーン車／グランクラス席号車番号
        /// </summary>
        [DataMember(Name = "wakuNo")]
        public int? WakuNo { get; set; }

    }
}
