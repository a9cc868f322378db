/*
 * Wraps a single DtaTRList value so that data-contract serialization reads and writes it under the
 * member name "sobtlt".
 */
namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// DTA-SOBTLT
    /// </summary>
    [DataContract]
    [Description("DTA-SOBTLT")]
    public class DtaSOBTlt
    {
        [DataMember(Name = "sobtlt")]
        public DtaTRList Sobtlt { get; set; }
    }
}
