/*
 * Describes one credit card returned in DtuCredit.CreditCards, with the card number text, expiry
 * year and month, type, brand and display codes. Each is serialized under its camel-case
 * DataMember name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// Only CardCnt (16), Aisho (32) and CardHenDate (8) carry maximum lengths, enforced when
    /// DataAnnotations validation runs, and shorter or null values pass. The expiry fields are
    /// plain ints, so an omitted year or month reads as 0. CardSbt and ViewSbtShosai are nullable
    /// and stay null when absent, which lets callers tell missing from zero.
    /// </summary>
    [DataContract]
    public class CreditCard
    {
        /// <summary>
        /// 7.10.2.	クレカ連携用カード番号暗号化複合化.1.1）
        /// </summary>
        [StringLength(16)]
        [DataMember(Name = "cardCnt")]
        public string CardCnt { get; set; }

        /// <summary>
        /// クレジットカード有効期限 年
        /// </summary>
        [DataMember(Name = "yukokigenYY")]
        public int YukokigenYY { get; set; }

        /// <summary>
        /// クレジットカード有効期限 月
        /// </summary>
        [DataMember(Name = "yukokigenMM")]
        public int YukokigenMM { get; set; }

        /// <summary>
        /// カード種別
        /// </summary>
        [DataMember(Name = "cardSbt")]
        public int? CardSbt { get; set; }

        /// <summary>
        /// カードブランド名
        /// </summary>
        [DataMember(Name = "cardBrand")]
        public string CardBrand { get; set; }

        /// <summary>
        /// 表示区分文字
        /// </summary>
        [DataMember(Name = "viewSbt")]
        public string ViewSbt { get; set; }

        /// <summary>
        /// 表示区分詳細
        /// </summary>
        [DataMember(Name = "viewSbtShosai")]
        public int? ViewSbtShosai { get; set; }

        /// <summary>
        /// 提携先判定
        /// </summary>
        [StringLength(32)]
        [DataMember(Name = "aisho")]
        public string Aisho { get; set; }

        /// <summary>
        /// カード変更日
        /// </summary>
        [StringLength(8)]
        [DataMember(Name = "cardHenDate")]
        public string CardHenDate { get; set; }
    }
}
