/*
 * Describes one IC card linked to a user, an element of DtuUser.SuicaCards. It holds the IDi,
 * partner code, expiry, IDi class, IDiIbd and change date.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// IDi sets MinimumLength equal to its maximum of 17, so any non-null value, including an empty
    /// string, must be exactly 17 characters, and 16 or 18 fail. The other strings only cap length,
    /// and the two nullable ints stay null when absent.
    /// </summary>
    [DataContract]
    public class SuicaCard
    {
        /// <summary>
        /// IDi
        /// </summary>
        [DataMember(Name = "idi")]
        [StringLength(17, MinimumLength = 17)]
        public string IDi { get; set; }

        /// <summary>
        /// 提携先判定
        /// </summary>
        [DataMember(Name = "aisho")]
        [StringLength(32)]
        public string Aisho { get; set; }

        /// <summary>
        /// IDi 有効期限
        /// </summary>
        [DataMember(Name = "idiYukokigen")]
        [StringLength(8)]
        public string IDiYukokigen { get; set; }

        /// <summary>
        /// IDi区分
        /// </summary>
        [DataMember(Name = "idiKbn")]
        public int? IDiKbn { get; set; }

        /// <summary>
        /// IDi異動区分
        /// </summary>
        [DataMember(Name = "idiIbd")]
        public int? IDiIbd { get; set; }

        /// <summary>
        /// IDi変更日
        /// </summary>
        [DataMember(Name = "idiHenDate")]
        [StringLength(8)]
        public string IDiHenDate { get; set; }
    }
}
