using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// [DTU-CREDIT]クレジットカード情報参照（旧）_Response  DTU電文
    /// </summary>
    [DataContract]
    [Description("DTU-CREDIT")]
    public class DtuCredit
    {
        /// <summary>
        /// クレジットカード情報
        /// </summary>
        [DataMember(Name = "creditCards")]
        public CreditCard[] CreditCards { get; set; }
    }
}
