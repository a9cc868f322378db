using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 車内放送用の乗車位置ボードの情報
    /// </summary>
    [DataContract()]
    public class ICAtrsHcTrain
    {
        /// <summary>
        /// 列車情報
        /// {列車名称,上下,列車番号}
        /// </summary>
        [DataMember(Name = "train")]
        public ICAtrsTrain Train { get; set; }

        /// <summary>
        /// 設備情報（両側設備にしか入っていない）
        /// {設備分類,設備番号（両側設備）,禁煙等番号,表示文索引（個別）
        /// }
        /// </summary>
        [DataMember(Name = "facility")]
        public ICAtrsFacility Facility { get; set; }

        /// <summary>
        /// 号車番号
        /// </summary>
        [DataMember(Name = "coachNumber")]
        public int CoachNumber { get; set; }

        /// <summary>
        /// 席情報
        /// {ブロック番号,座席位置,ＩＤｉ,相性}
        /// </summary>
        [DataMember(Name = "seats")]
        public ICAtrsSeat[] Seats { get; set; }
    }
}
