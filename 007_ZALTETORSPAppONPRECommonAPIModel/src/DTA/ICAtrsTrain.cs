using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ICO-ICS-AC0001：列車情報
    /// </summary>
    [DataContract()]
    public class ICAtrsTrain
    {
        /// <summary>
        /// 列車名称
        /// </summary>
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;

        /// <summary>
        /// 上下
        /// 上り(上り＝“1”,下り＝“2”)
        /// </summary>
        [DataMember(Name = "joge")]
        public string IsInbound { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }
    }
}
