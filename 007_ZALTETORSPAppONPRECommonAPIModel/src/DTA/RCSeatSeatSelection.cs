using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>座席詳細選択情報 を定義します。</summary>
    [DataContract]
    public class RCSeatSeatSelection
    {
        /// <summary>号車No.</summary>
        [DataMember(Name = "goshaNo")]
        public int GoshaNo { get; set; }

        /// <summary>指定BLｺｰﾄﾞ</summary>
        [DataMember(Name = "blockNo")]
        public int? BlockNo { get; set; }

        /// <summary>Ａ席</summary>
        [DataMember(Name = "aSeki")]
        public bool? ASeki { get; set; }

        /// <summary>Ｂ席</summary>
        [DataMember(Name = "bSeki")]
        public bool? BSeki { get; set; }

        /// <summary>Ｃ席</summary>
        [DataMember(Name = "cSeki")]
        public bool? CSeki { get; set; }

        /// <summary>Ｄ席</summary>
        [DataMember(Name = "dSeki")]
        public bool? DSeki { get; set; }

        /// <summary>Ｅ席</summary>
        [DataMember(Name = "eSeki")]
        public bool? ESeki { get; set; }

        /// <summary>Ｆ席</summary>
        [DataMember(Name = "fSeki")]
        public bool? FSeki { get; set; }
    }
}
