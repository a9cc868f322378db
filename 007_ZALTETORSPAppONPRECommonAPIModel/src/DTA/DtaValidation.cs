using ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
	/// <<DTA-VALIDATION>
	/// Type: Complex type
	/// DC Name: V1_Request_DT
	/// </summary>
    [DataContract]
    [Description("DTA-VALIDATION")]
    public class DtaValidation
    {
        /// <summary>
		/// <<orderId>
		/// Type: Data element (Text)
		/// DC Name: Universal value text (40) 
		/// </summary>
        [StringLength(40)]
        [DataMember(Name = "orderId")]
        public string OrderId { get; set; }
        /// <summary>
		/// <<OrderType>
		/// Type: Data element (Text)
		/// DC Name: Immediate value list woven type
		/// </summary>
        [DataMember(Name = "orderType")]
        public string OrderType { get; set; }
        /// <summary>
		/// <<AuthorizationStep>
		/// Type: Data element (Text)
		/// DC Name: Immediate value list woven type
		/// </summary>
        [DataMember(Name = "authorizationStep")]
        public string AuthorizationStep { get; set; }
        /// <summary>
		/// <<TimeSentToCalrabex>
		/// Type: Data element (DateTime)
		/// DC Name: Date 
		/// </summary>
        [DataMember(Name = "timeSentToCalrabex")]
        public long TimeSentToCalrabex { get; set; }
        /// <summary>
		/// <<CheckoutTime>
		/// Type: Data element (DateTime)
		/// DC Name: Date 
		/// </summary>
        [DataMember(Name = "checkoutTime")]
        public long CheckoutTime { get; set; }
        /// <summary>
		/// <<AdditionalIdentifiers>
		/// Type: Message assembly (Structure)
		/// DC Name: Additional_Identifiers_Type
		/// </summary>
        [DataMember(Name = "additionalIdentifiers")]
        public AdditionalIdentifiers AdditionalIdentifiers { get; set; }
        /// <summary>
		/// <<ConnectionInformation>
		/// Type: Message assembly (Structure)
		/// DC Name: Connection_Information_Type
		/// </summary>
        [DataMember(Name = "connectionInformation")]
        public ConnectionInformation ConnectionInformation { get; set; }
        /// <summary>
		/// <<TotalAmount>
		/// Type: Message assembly (Structure)
		/// DC Name: Amount_Type
		/// </summary>
        [DataMember(Name = "totalAmount")]
        public TotalAmount TotalAmount { get; set; }
        /// <summary>
		/// <<AccountOwner>
		/// Type: Message assembly (Structure)
		/// DC Name: Account_Owner_Type
		/// </summary>
        [DataMember(Name = "accountOwner")]
        public AccountOwner AccountOwner { get; set; }
        /// <summary>
		/// <<CartItems>
		/// Type: Message assembly (Structure)
		/// </summary>
        [DataMember(Name = "cartItems")]
        public CartItems[] CartItems { get; set; }
        /// <summary>
		/// <<Payment>
		/// Type: Message assembly (Structure)
		/// </summary>
        [DataMember(Name = "payment")]
        public Payment[] Payment { get; set; }
        /// <summary>
		/// <<CustomerAccountData>
		/// Type: Message assembly (Structure)
		/// DC Name: Customer_Account_Data_Type
		/// </summary>
        [DataMember(Name = "customerAccountData")]
        public CustomerAccountData CustomerAccountData { get; set; }
        /// <summary>
		/// <<PrimaryDeliveryDetails>
		/// Type: Message assembly (Structure)
		/// DC Name: Primary_Delivery_Details_Type
		/// </summary>
        [DataMember(Name = "primaryDeliveryDetails")]
        public PrimaryDeliveryDetails PrimaryDeliveryDetails { get; set; }
        /// <summary>
		/// <<PrimaryRecipient>
		/// Type: Message assembly (Structure)
		/// DC Name: Primary_Recipient_Type
		/// </summary>
        [DataMember(Name = "primaryRecipient")]
        public PrimaryRecipient PrimaryRecipient { get; set; }
        /// <summary>
		/// <<AdditionalInformation>
		/// Type: Message assembly (Structure)
		/// DC Name: Additional_Information_Type
		/// </summary>
        [DataMember(Name = "additionalInformation")]
        public AdditionalInformation AdditionalInformation { get; set; }
    }
}
