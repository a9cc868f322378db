using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// The owner of the account that pays: name, mail address, account id and loyalty programmes.
    /// </summary>
    [DataContract]
    public class AccountOwner
    {
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }
        [DataMember(Name = "lastName")]
        public string LastName { get; set; }
        [DataMember(Name = "email")]
        public string Email { get; set; }
        [DataMember(Name = "accountId")]
        public string AccountId { get; set; }
        [DataMember(Name = "loyaltyProgramsInAccount")]
        public LoyaltyProgramsInAccount[] LoyaltyProgramsInAccount { get; set; }
    }
}
