using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>席予約区間情報 を処理します。</summary>
    [DataContract]
    public class RCSeatSection
    {
        /// <summary>路線番号</summary>
        [DataMember(Name = "rosenNo")]
        public int RosenNo { get; set; }

        /// <summary>[N]席予約ＨＣ列車情報</summary>
        [DataMember(Name = "hcTrain")]
        public RCSeatHcTrain HcTrain { get; set; }
    }
}
