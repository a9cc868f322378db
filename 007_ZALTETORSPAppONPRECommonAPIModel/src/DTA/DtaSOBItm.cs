/*
 * Wraps a single DtaItems value so that data-contract serialization reads and writes it under the
 * member name "sobitm".
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// DTA-SOBITM
    /// </summary>
    [DataContract]
    [Description("DTA-SOBITM")]
    public class DtaSOBItm
    {
        [DataMember(Name = "sobitm")]
        public DtaItems Sobitm { get; set; }
    }
}
