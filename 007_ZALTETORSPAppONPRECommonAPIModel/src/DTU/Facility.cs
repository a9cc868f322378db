/*
 * Holds the facility codes of one Section in the DTU-COMOWN reservation tree: equipment type,
 * smoking, car type, private room and car code type.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// All five are unvalidated strings, so any value or null is taken as received, and reading the
    /// codes is left to the code that consumes them.
    /// </summary>
    [DataContract]
    public class Facility
    {
        /// <summary>
        /// [DTU-COMOWN]所有権持ち時間保留取消  DTU電文.6.設備状況.設備種別
        /// </summary>
        [DataMember(Name = "setsubiSbt")]
        public string SetsubiSbt { get; set; }

        /// <summary>
        /// 禁煙喫煙
        /// </summary>
        [DataMember(Name = "kinKitu")]
        public string KinKitu { get; set; }

        /// <summary>
        /// 号車種別
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// 個室付帯
        /// </summary>
        [DataMember(Name = "kosituFutai")]
        public string KosituFutai { get; set; }

        /// <summary>
        /// 号車コード種別
        /// </summary>
        [DataMember(Name = "gcSkbt")]
        public string GcSkbt { get; set; }
    }
}
