using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 申請書区分選択の情報
    /// </summary>
    [DataContract]
    public class OtokyuSyoKbnSelectInfo
    {
        /// <summary>
        /// 発券方法希望
        /// </summary>
        [DataMember(Name = nameof(OrderHope))]
        public string OrderHope { get; set; } = null;

        /// <summary>
        /// おトク区分
        /// </summary>
        [DataMember(Name = nameof(OtokyuSyoKbn))]
        public string OtokyuSyoKbn { get; set; } = null;

        /// <summary>
        /// 枠区分
        /// </summary>
        [DataMember(Name = nameof(WakuKbn))]
        public string WakuKbn { get; set; } = null;
    }
}
