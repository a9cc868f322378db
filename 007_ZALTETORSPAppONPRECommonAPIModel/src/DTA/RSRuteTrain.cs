using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{

    /// <summary>
    /// TRAIN
    /// </summary>
    [DataContract]
    public class RSRuteTrain
    {
        /// <summary>
        /// 上り下り
        /// </summary>
        [DataMember(Name = "joge")]
        public string Joge { get; set; }

        /// <summary>
        /// 種別名称
        /// </summary>
        [DataMember(Name = "trainSbtName")]
        public string TrainSbtName { get; set; }

        /// <summary>
        /// 列車名称
        /// </summary>
        [DataMember(Name = "ltrainName")]
        public string LtrainName { get; set; }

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
        public string TrainName { get; set; }        = string.Empty;

    }
}
