/*
 * One entry of the Contents arrays in DtuNotice and DtuNtcMyp, holding an index plus an optional
 * check state.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// Checked is nullable, so an omitted value stays null rather than false.
    /// </summary>
    [DataContract]
    public class Content
    {
        /// <summary>
        /// index
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// チェック状態
        /// </summary>
        [DataMember(Name = "checked")]
        public bool? Checked { get; set; }
    }
}
