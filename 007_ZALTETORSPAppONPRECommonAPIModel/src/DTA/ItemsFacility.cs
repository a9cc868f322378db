using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 料金計算結果のほか版設備(発売所情報取得---設備情報_共通テーブル)
    /// </summary>
    [DataContract()]
    public class ItemsFacility
    {
        /// <summary>
        /// 設備の識別を行うために、変更前の設備に対して最初に付与するコード
        /// "（切符＋ＩＤ）１２桁”
        /// </summary>
        [Required]
        [DataMember(Name = "seShubetu")]
        public string SeShubetu { get; set; } = string.Empty;

        /// <summary>
        /// 設備情報_禁煙区分テーブルを識別するためのコード
        /// </summary>
        [DataMember(Name = "kinkitu")]
        public string Kinkitu { get; set; }

        /// <summary>
        /// 設備情報は、グレードＵＰ自由席票，指定席情報を持たないなどの特殊条件であることを識別するコード（乗車券）
        /// </summary>
        [DataMember(Name = "goshaSkbt")]
        public string GoshaSkbt { get; set; }

        /// <summary>
        /// 設備情報は、グレードＵＰ自由席票，指定席情報を持たないなどの特殊条件であることを識別するコード（指定券）
        /// </summary>
        [DataMember(Name = "incidental")]
        public string Incidental { get; set; }

        /// <summary>
        /// グリーン券１枚類と表示するか否かを識別するコード（乗車券）
        /// </summary>
        [DataMember(Name = "gcSkbt")]
        public string GcSkbt { get; set; }

        /// <summary>
        /// 座席多寡情報表示可否区分
        /// </summary>
        [DataMember(Name = "seatMapKahi")]
        public string SeatMapKahi { get; set; }

        /// <summary>
        /// 枠情報件数
        /// </summary>
        [DataMember(Name = "wakuCnt")]
        public int WakuCnt { get; set; }

        /// <summary>
        /// 設備情報_枠情報明細テーブル（指定券類を食うものに対する指定した制約文の文字列）
        /// </summary>
        [DataMember(Name = "wakus")]
        public Waku[] Wakus { get; set; }
    }
}
