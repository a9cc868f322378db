using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>指定席詳細設定情報 を処理します。</summary>
    [DataContract]
    public class RCRsltSeat
    {
        /// <summary>[N].指定BLｺｰﾄﾞ</summary>
        [DataMember(Name = "blockNo")]
        public int BlockNo { get; set; }

        /// <summary>Ａ座席</summary>
        [DataMember(Name = "zasekiA")]
        public string ZasekiA { get; set; }

        /// <summary>Ｂ座席</summary>
        [DataMember(Name = "zasekiB")]
        public string ZasekiB { get; set; }

        /// <summary>Ｃ座席</summary>
        [DataMember(Name = "zasekiC")]
        public string ZasekiC { get; set; }

        /// <summary>Ｄ座席</summary>
        [DataMember(Name = "zasekiaD")]
        public string ZasekiaD { get; set; }

        /// <summary>Ｅ座席</summary>
        [DataMember(Name = "zasekiaE")]
        public string ZasekiaE { get; set; }

        /// <summary>Ｆ座席</summary>
        [DataMember(Name = "zasekiF")]
        public string ZasekiF { get; set; }
    }
}
