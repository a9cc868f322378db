using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{
    /// <summary>
    /// パラメータ情報
    /// </summary>
    [DataContract]
    public class Param
    {
        /// <summary>
        /// パラメータ種別
        /// </summary>
        [DataMember(Name = "type")]
        public string? Type { get; set; }

        /// <summary>
        /// パラメータ種別により異なるパラメータ
        /// </summary>
        [DataMember(Name = "data")]
        public object? Data { get; set; }
    }
}
