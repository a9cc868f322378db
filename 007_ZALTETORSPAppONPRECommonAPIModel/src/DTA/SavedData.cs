using System;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Whether saved payment data was used. This is a plain bool, so it is sent as false when
    /// unset.
    /// </summary>
    [DataContract]
    public class SavedData
    {
        /// <summary>
		/// <<UsedSavedData>
		/// Type: Data element (Boolean)
		/// DC Name: Boolean value flag 
		/// </summary>
        [DataMember(Name = "usedSavedData")]
        public bool UsedSavedData { get; set; }
    }
}
