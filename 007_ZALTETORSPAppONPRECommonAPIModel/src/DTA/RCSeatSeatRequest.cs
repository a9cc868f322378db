using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>座席希望情報 を定義します。</summary>
    [DataContract]
    public class RCSeatSeatRequest
    {
        /// <summary>座席配置</summary>
        [DataMember(Name = "disperse")]
        public string Disperse { get; set; }

        /// <summary>窓通</summary>
        [DataMember(Name = "madotsu")]
        public string Madotsu { get; set; }

        /// <summary>段列</summary>
        [DataMember(Name = "danretsu")]
        public string Danretsu { get; set; }

        /// <summary>車端照明</summary>
        [DataMember(Name = "shatanshao")]
        public string Shatanshao { get; set; }

        /// <summary>2列席フラグ</summary>
        [DataMember(Name = "niretsusekiFlg")]
        public bool? NiretsusekiFlg { get; set; }

        /// <summary>座席保持指定</summary>
        [DataMember(Name = "zasekihojisitei")]
        public string Zasekihojisitei { get; set; }
    }
}
