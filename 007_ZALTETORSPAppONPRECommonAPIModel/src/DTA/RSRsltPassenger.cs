/*
 * A single passenger entry: a Required JininKbn string and an int JininNo that reads 0 when
 * missing.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltPassenger
    {
        [Required]
        [DataMember(Name = "jininKbn")]
        public string JininKbn { get; set; } = string.Empty;

        [DataMember(Name = "jininNo")]
        public int JininNo { get; set; }
    }
}
