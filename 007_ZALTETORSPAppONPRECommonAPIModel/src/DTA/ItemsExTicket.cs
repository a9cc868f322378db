using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ・「設備情報_拡張テーブル明細（乗車券）」に関する券類の情報
    /// </summary>
    [DataContract()]
    public class ItemsExTicket
    {
        /// <summary>
        /// ・乗車駅コード
        /// 設備情報_拡張テーブル明細（乗車券）.乗車駅コードをセット
        /// </summary>
        [Required]
        [DataMember(Name = "jEkico")]
        public string JEkico { get; set; } = string.Empty;

        /// <summary>
        /// ・降車駅コード
        /// 設備情報_拡張テーブル明細（乗車券）．壁車駅コードをセット
        /// </summary>
        [Required]
        [DataMember(Name = "kEkiCd")]
        public string KEkiCd { get; set; } = string.Empty;

        /// <summary>
        /// ・路線N０
        /// 設備情報_拡張テーブル明細（乗車券）．路線Ｎｏをセット
        /// </summary>
        [DataMember(Name = "rosenB")]
        public int RosenB { get; set; }

        /// <summary>
        /// N路線Noの範囲の最終パターン
        /// </summary>
        [DataMember(Name = "rosennE")]
        public int RosennE { get; set; }

        /// <summary>
        /// ・営業キロ程
        /// 設備情報_拡張テーブル明細（乗車券）．営業キロ程をセット
        /// </summary>
        [DataMember(Name = "ekTei")]
        public int EkTei { get; set; }

        /// <summary>
        /// ・乗継
        /// 設備情報_拡張テーブル明細（乗車券）．乗継規則をセット
        /// </summary>
        [DataMember(Name = "noritsugi")]
        public string Noritsugi { get; set; }

        /// <summary>
        /// ・ラッチフラグ
        /// 設備情報_拡張テーブル明細（乗車券）．ラッチフラグ
        /// </summary>
        [DataMember(Name = "latchFlg")]
        public bool LatchFlg { get; set; }

        /// <summary>
        /// ・契約書時に使用する枚数
        /// </summary>
        [DataMember(Name = "seShoCnt")]
        public int SeShoCnt { get; set; }

        /// <summary>
        /// ・乗車駅コード
        /// 設備情報_拡張テーブル明細（乗車券）．乗車駅コードをセット
        /// </summary>
        [DataMember(Name = "joshakenJEkiCd")]
        public string JoshakenJEkiCd { get; set; }

        /// <summary>
        /// ・降車駅コード
        /// 設備情報_拡張テーブル明細（乗車券）．降車駅コードをセット
        /// </summary>
        [DataMember(Name = "joshakenKEkiCd")]
        public string JoshakenKEkiCd { get; set; }

        /// <summary>
        /// 料金計算結果のほか版設備
        /// </summary>
        [DataMember(Name = "exFacilities")]
        public ItemsExFacility[] ExFacilities { get; set; }
    }
}
