using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// 座席情報
    /// </summary>
    [DataContract]
    public class STMapSeat
    {
        /// <summary>
        /// ブロック番号
        /// </summary>
        [DataMember(Name = "blockNo")]
        public int BlockNo { get; set; }

        /// <summary>
        /// A席
        /// </summary>
        [Required]
        [DataMember(Name = "aSeki")]
        public string ASeki { get; set; }        = string.Empty;

        /// <summary>
        /// B席
        /// </summary>
        [Required]
        [DataMember(Name = "bSeki")]
        public string BSeki { get; set; }        = string.Empty;

        /// <summary>
        /// C席
        /// </summary>
        [Required]
        [DataMember(Name = "cSeki")]
        public string CSeki { get; set; }        = string.Empty;

        /// <summary>
        /// D席
        /// </summary>
        [DataMember(Name = "dSeki")]
        public string DSeki { get; set; }

        /// <summary>
        /// E席
        /// </summary>
        [DataMember(Name = "eSeki")]
        public string ESeki { get; set; }

        /// <summary>
        /// F席
        /// </summary>
        [DataMember(Name = "fSeki")]
        public string FSeki { get; set; }

    }
}
