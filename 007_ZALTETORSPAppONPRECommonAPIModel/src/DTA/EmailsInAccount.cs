using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// One mail address of the customer's account.
    /// </summary>
    [DataContract]
    public class EmailsInAccount
    {
        [DataMember(Name = "email")]
        public string Email { get; set; }
    }
}
