/*
 * Holds the train number of one Section.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTU
{
    /// <summary>
    /// TrainNo is a non-nullable int, so an omitted number reads as 0.
    /// </summary>
    [DataContract]
    public class Train
    {
        /// <summary>
        /// [DTU-COMOWN]所有権持ち時間保留取消  DTU電文.6.列車情報.列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }
    }
}
