using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 直通明細用パラメータ(列車情報1～5)
    /// </summary>
    [DataContract]
    public class NADtilTrain
    {
        /// <summary>
        /// 列車ｺｰﾄﾞ(上下種別)
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>
        /// 列車番号
        /// </summary>
        [DataMember(Name = "trainNo")]
        public int TrainNo { get; set; }

        /// <summary>
        /// 列車名
        /// </summary>
        [Required]
        [DataMember(Name = "trainName")]
        public string TrainName { get; set; } = string.Empty;
    }
}
