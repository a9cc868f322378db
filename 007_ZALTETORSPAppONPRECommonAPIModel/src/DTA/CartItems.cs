using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// One cart line: the basic data, item-specific data and the people it is for. The nested
    /// objects are not validated when this object is validated, so their length and regex rules
    /// must be checked separately.
    /// </summary>
    [DataContract]
    public class CartItems
    {
        /// <summary>
		/// <<BasicItemData>
		/// Type: Message assembly (Structure)
		/// DC Name: Basic_Item_Data_Type
		/// </summary>
        [DataMember(Name = "basicItemData")]
        public BasicItemData BasicItemData { get; set; }
        /// <summary>
		/// <<ItemSpecificData>
		/// Type: Message assembly (Structure)
		/// DC Name: Item_Specific_Data_Type
		/// </summary>
        [DataMember(Name = "itemSpecificData")]
        public ItemSpecificData ItemSpecificData { get; set; }
        /// <summary>
		/// <<Beneficiaries>
		/// Type: Message assembly (Structure)
		/// DC Name: Beneficiary_Type
		/// </summary>
        [DataMember(Name = "beneficiaries")]
        public Beneficiaries[] Beneficiaries { get; set; }
    }
}
