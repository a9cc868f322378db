using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 支払詳細
    /// </summary>
    [DataContract]
    public class ShiharaiShosai
    {
        /// <summary>
        /// 金額
        /// </summary>
        [DataMember(Name = "kingakuPoint")]
        public int KingakuPoint { get; set; }

        /// <summary>
        /// 人数
        /// </summary>
        [DataMember(Name = "ninzu")]
        public int Ninzu { get; set; }

        /// <summary>
        /// 支払区分
        /// </summary>
        [Required]
        [DataMember(Name = "siharaiKinKbn")]
        public string SiharaiKinKbn { get; set; }        = string.Empty;

    }
}
