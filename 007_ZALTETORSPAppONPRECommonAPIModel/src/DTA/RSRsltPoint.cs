/*
 * Three int fields, PointTnk, PointNinzu and TotalPoint, each serialized under its key and 0 when
 * absent.
 */
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    [DataContract]
    public class RSRsltPoint
    {
        [DataMember(Name = "pointTnk")]
        public int PointTnk { get; set; }

        [DataMember(Name = "pointNinzu")]
        public int PointNinzu { get; set; }

        [DataMember(Name = "totalPoint")]
        public int TotalPoint { get; set; }
    }
}
