using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-IQSTMP.
    /// </summary>
    [DataContract]
    [Description("DTA-IQSTMP")]
    public class DtaIQStmp
    {
        /// <summary>
        /// 乗客数
        /// </summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers? NumOfPassengers { get; set; }

        /// <summary>
        /// 回数券時有効区間指定フラグ
        /// </summary>
        [DataMember(Name = "kaishiFlg")]
        public bool? KaishiFlg { get; set; }

        /// <summary>
        /// 回数券時有効区間指定
        /// </summary>
        [DataMember(Name = "jiyoyakuShitei")]
        public string? JiyoyakuShitei { get; set; }

        /// <summary>
        /// 列車情報
        /// </summary>
        [DataMember(Name = "trains")]
        public IQStmpTrain[]? Trains { get; set; }
    }
}
