using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>受付情報</summary>
    [DataContract]
    public class Receipt
    {
        /// <summary>受付No.</summary>
        [DataMember(Name = "ukeNo")]
        public string UkeNo { get; set; }

        /// <summary>ポイント</summary>
        [DataMember(Name = "kibo")]
        public int? Kibo { get; set; }
    }
}
