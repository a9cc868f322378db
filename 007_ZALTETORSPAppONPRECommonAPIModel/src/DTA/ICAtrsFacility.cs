using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ICO-ICS-AC0001：設備情報
    /// </summary>
    [DataContract()]
    public class ICAtrsFacility
    {
        /// <summary>
        /// 禁煙等番号
        /// （設備分類が"06"以外の場合はnull）
        /// </summary>
        [DataMember(Name = "nonSmokingEtc")]
        public string NonSmokingEtc { get; set; }

        /// <summary>
        /// 設備番号（両側設備）
        /// （設備分類が"06"以外の場合はnull）
        /// </summary>
        [DataMember(Name = "coachType")]
        public string CoachType { get; set; }

        /// <summary>
        /// 表示文索引（個別）
        /// （設備分類が"06"以外の場合はnull）
        /// </summary>
        [DataMember(Name = "incidental")]
        public string Incidental { get; set; }

        /// <summary>
        /// 設備分類
        /// { “01” : (指定)グリーン券なし
        ///   “02” : (指定)グリーン券あり
        ///   “03” : (指定)グリーン個室
        ///   “04” : (指定)グランクラス
        ///   “05” : (指定)グランクラス個室
        ///   “06” : 自由席
        ///   “07” : 座席未指定
        /// }
        /// </summary>
        [Required]
        [DataMember(Name = "facilityType")]
        public string FacilityType { get; set; } = string.Empty;
    }
}
