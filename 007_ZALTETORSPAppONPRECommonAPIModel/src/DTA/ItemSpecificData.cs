using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Holds the transport legs of one cart item. A null array and an empty one serialize
    /// differently.
    /// </summary>
    [DataContract]
    public class ItemSpecificData
    {
        /// <summary>
		/// <<Transport>
		/// Type: Message assembly (Structure)
		/// DC Name: Transport_Type
		/// </summary>
        [DataMember(Name = "transport")]
        public Transport[] Transport { get; set; }
    }
}
