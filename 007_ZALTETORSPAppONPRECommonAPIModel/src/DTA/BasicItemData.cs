using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Basic data of one cart line: its name, quantity, price and discount.
    /// </summary>
    [DataContract]
    public class BasicItemData
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }
        [DataMember(Name = "quantity")]
        public int? Quantity { get; set; }
        [DataMember(Name = "price")]
        public Price Price { get; set; }
        [DataMember(Name = "discount")]
        public Discount Discount { get; set; }
    }
}
