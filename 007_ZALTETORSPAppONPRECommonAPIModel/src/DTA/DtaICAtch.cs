using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-ICATCH.
    /// </summary>
    [DataContract]
    [Description("DTA-ICATCH")]
    public class DtaICAtch
    {
        /// <summary>
        /// 紐付き区分
        /// </summary>
        [DataMember(Name = "himozukeKbn")]
        public bool HimozukeKbn { get; set; }

        /// <summary>
        /// 乗客数
        /// </summary>
        [DataMember(Name = "numOfPassengers")]
        public NumOfPassengers? NumOfPassengers { get; set; }

        /// <summary>
        /// 乗客
        /// </summary>
        [DataMember(Name = "passengers")]
        public ICAtchPassenger[]? Passengers { get; set; }
    }
}
