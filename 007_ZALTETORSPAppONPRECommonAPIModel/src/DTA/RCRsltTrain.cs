using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>乗車券列車情報 を処理します。</summary>
    [DataContract]
    public class RCRsltTrain
    {
        /// <summary>上下</summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>乗車券列車名</summary>
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;

        /// <summary>列車番号</summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }
    }
}
