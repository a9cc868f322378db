using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 票種別人数(発券前)
    /// </summary>
    [DataContract]
    public class NumberOfBefore
    {
        /// <summary>
        /// 大人(発券前)
        /// </summary>
        [DataMember(Name = "maeAdult")]
        public int MaeAdult { get; set; }

        /// <summary>
        /// 小児(発券前)
        /// </summary>
        [DataMember(Name = "maeChild")]
        public int MaeChild { get; set; }
    }
}
