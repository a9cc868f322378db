using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// The customer's account: its type, payment methods and mail addresses.
    /// </summary>
    [DataContract]
    public class CustomerAccountData
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }
        [DataMember(Name = "paymentMethodsInAccount")]
        public PaymentMethodsInAccount[] PaymentMethodsInAccount { get; set; }
        [DataMember(Name = "emailsInAccount")]
        public EmailsInAccount[] EmailsInAccount { get; set; }
    }
}
