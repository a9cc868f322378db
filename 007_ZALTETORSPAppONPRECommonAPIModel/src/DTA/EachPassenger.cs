using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ・各人情報
    /// 各人単位の情報が設定されます。
    /// ・DTA-PELM：ELMを利用している場合に編集
    /// </summary>
    [DataContract()]
    public class EachPassenger
    {
        /// <summary>
        /// ・路線番号
        /// 取得した券類の路線番号
        /// </summary>
        [DataMember(Name = "rosenNo")]
        public int RosenNo { get; set; }

        /// <summary>
        /// ・入出場ステータス
        /// 入場・出場時に規約で該当するコードを設定
        /// </summary>
        [DataMember(Name = "nyuStatus")]
        public string NyuStatus { get; set; }

        /// <summary>
        /// ・乗札代理表示区分
        /// 乗札が代理表示であるかを設定
        /// "" : 乗札が本人旅客に対して印刷
        /// "0" : 乗札が代理人旅客に対して印刷
        /// </summary>
        [Required]
        [DataMember(Name = "ofukuKbn")]
        public string OfukuKbn { get; set; } = string.Empty;

        /// <summary>
        /// ・各人状態
        /// 乗車券等についている状態を編集（複数可）
        /// TA：駅入場済
        /// TB：改札出場済
        /// TC：船内
        /// D1：搭乗中
        /// D2：目的地下車中
        /// BA：払戻中
        /// BB：払戻済
        /// YA：予約取消済
        /// NT：ネット購入
        /// MK：申込書
        /// ET：URL取込済み
        /// DT：ET乗車券
        /// EX：EX予約
        /// ※カードは、空もしくはカード状態の設定
        /// ※新幹線特急券を含む場合は必須。
        /// </summary>
        [Required]
        [DataMember(Name = "status")]
        public string Status { get; set; } = string.Empty;
    }
}
