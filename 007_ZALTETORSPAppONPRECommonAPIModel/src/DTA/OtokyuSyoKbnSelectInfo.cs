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
    }
}
