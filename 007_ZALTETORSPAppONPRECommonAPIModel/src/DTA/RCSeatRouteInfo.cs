using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>席予約経路情報 を処理します。</summary>
    [DataContract]
    public class RCSeatRouteInfo
    {
        /// <summary>往復区分</summary>
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; }

        /// <summary>区間情報</summary>
        [DataMember(Name = "sections")]
        public RCSeatSection[] Sections { get; set; }
    }
}
