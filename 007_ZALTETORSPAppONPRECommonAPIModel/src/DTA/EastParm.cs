/*
 * Holds one name/value pair of strings, serialized as "name" and "value".
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Neither member is required, so either may deserialize as null.
    /// </summary>
    [DataContract()]
    public class EastParm
    {
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember(Name ="name")]
        public string Name { get; set; }

        /// <summary>
        /// 値
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
