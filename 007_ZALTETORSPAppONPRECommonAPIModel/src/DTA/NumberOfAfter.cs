using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 票種別人数(発券後)
    /// </summary>
    [DataContract]
    public class NumberOfAfter
    {
        /// <summary>
        /// 大人(発券後)
        /// </summary>
        [DataMember(Name = "atoAdult")]
        public int AtoAdult { get; set; }

        /// <summary>
        /// 小児(発券後)
        /// </summary>
        [DataMember(Name = "atoChild")]
        public int AtoChild { get; set; }
    }
}
