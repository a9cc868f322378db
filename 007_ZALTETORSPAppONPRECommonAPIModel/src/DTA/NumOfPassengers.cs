using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 枚数情報(大人/小児)
    /// </summary>
    [DataContract]
    public class NumOfPassengers
    {
        /// <summary>
        /// 大人券枚数
        /// </summary>
        [DataMember(Name = "adultCnt")]
        public int AdultCnt { get; set; }

        /// <summary>
        /// 小人券枚数
        /// </summary>
        [DataMember(Name = "childCnt")]
        public int ChildCnt { get; set; }
    }
}
