using System.ComponentModel;
using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// Definition about DTA-BAIFST
    /// </summary>
    [Description("DTA-BAIFST")]
    [DataContract]
    public class DtaBaifst
    {
        /// <summary>
        /// 自駅コード
        /// </summary>
        [DataMember(Name = "jekiCd")]
        [System.ComponentModel.DataAnnotations.StringLength(12)]
        public string? JekiCd { get; set; }

        /// <summary>
        /// 自駅名
        /// </summary>
        [DataMember(Name = "jekiName")]
        [System.ComponentModel.DataAnnotations.StringLength(20)]
        public string? JekiName { get; set; }

        /// <summary>
        /// 他社コード
        /// </summary>
        [DataMember(Name = "kekiCd")]
        [System.ComponentModel.DataAnnotations.StringLength(12)]
        public string? KekiCd { get; set; }

        /// <summary>
        /// 他社名
        /// </summary>
        [DataMember(Name = "kekiName")]
        [System.ComponentModel.DataAnnotations.StringLength(20)]
        public string? KekiName { get; set; }

        /// <summary>
        /// カード会員番号
        /// </summary>
        [DataMember(Name = "cardCnt")]
        [System.ComponentModel.DataAnnotations.StringLength(16)]
        public string? CardCnt { get; set; }

        /// <summary>
        /// メモ通知フラグ
        /// 定数：1
        /// </summary>
        [DataMember(Name = "reservenoticeFlg")]
        [System.ComponentModel.DataAnnotations.RegularExpression("[01]")]
        public string? ReservenoticeFlg { get; set; }

        /// <summary>
        /// 窓口支援画面表示フラグ
        /// 定数：1
        /// </summary>
        [DataMember(Name = "guidenoticeFlg")]
        [System.ComponentModel.DataAnnotations.RegularExpression("[01]")]
        public string? GuidenoticeFlg { get; set; }

        /// <summary>
        /// 親
        /// </summary>
        [DataMember(Name = "otokyuNo")]
        [System.ComponentModel.DataAnnotations.StringLength(7)]
        public string? OtokyuNo { get; set; }

        /// <summary>
        /// 親
        /// </summary>
        [DataMember(Name = "otokyuNo1")]
        [System.ComponentModel.DataAnnotations.StringLength(7)]
        public string? OtokyuNo1 { get; set; }

        /// <summary>
        /// 親、一部子
        /// </summary>
        [DataMember(Name = "otokyuNo2")]
        [System.ComponentModel.DataAnnotations.StringLength(7)]
        public string? OtokyuNo2 { get; set; }

        /// <summary>
        /// 三枚併用
        /// </summary>
        [DataMember(Name = "otokyuNo3")]
        [System.ComponentModel.DataAnnotations.StringLength(7)]
        public string? OtokyuNo3 { get; set; }

        /// <summary>
        /// 定期入場(≒定期券情報親子ｼﾘｱﾙNO上位桁)
        /// 親（窓口用）
        /// </summary>
        [DataMember(Name = "otokyuNo4")]
        [System.ComponentModel.DataAnnotations.StringLength(7)]
        public string? OtokyuNo4 { get; set; }

        /// <summary>
        /// 定期入場(≒定期券情報親子ｼﾘｱﾙNO上位桁)
        /// 子（窓口用）
        /// </summary>
        [DataMember(Name = "otokyuNo5")]
        [System.ComponentModel.DataAnnotations.StringLength(7)]
        public string? OtokyuNo5 { get; set; }

        /// <summary>
        /// ICカード番号
        /// </summary>
        [DataMember(Name = "iccardNum")]
        [System.ComponentModel.DataAnnotations.StringLength(17)]
        public string? IccardNum { get; set; }

        /// <summary>
        /// 識別アイコン
        /// </summary>
        [DataMember(Name = "idiAisho")]
        [System.ComponentModel.DataAnnotations.StringLength(32)]
        public string? IdiAisho { get; set; }

        /// <summary>
        /// ICカード種別
        /// </summary>
        [DataMember(Name = "idiKbn")]
        public int? IdiKbn { get; set; }

        /// <summary>
        /// ICカード番号
        /// </summary>
        [DataMember(Name = "iccardNum1")]
        [System.ComponentModel.DataAnnotations.StringLength(17)]
        public string? IccardNum1 { get; set; }

        /// <summary>
        /// 識別アイコン
        /// </summary>
        [DataMember(Name = "idiAisho1")]
        [System.ComponentModel.DataAnnotations.StringLength(32)]
        public string? IdiAisho1 { get; set; }

        /// <summary>
        /// ICカード種別
        /// </summary>
        [DataMember(Name = "idiKbn1")]
        public int? IdiKbn1 { get; set; }

        /// <summary>
        /// ICカード番号
        /// </summary>
        [DataMember(Name = "iccardNum2")]
        [System.ComponentModel.DataAnnotations.StringLength(17)]
        public string? IccardNum2 { get; set; }

        /// <summary>
        /// 識別アイコン
        /// </summary>
        [DataMember(Name = "idiAisho2")]
        [System.ComponentModel.DataAnnotations.StringLength(32)]
        public string? IdiAisho2 { get; set; }

        /// <summary>
        /// ICカード種別
        /// </summary>
        [DataMember(Name = "idiKbn2")]
        public int? IdiKbn2 { get; set; }

        /// <summary>
        /// ICカード番号
        /// </summary>
        [DataMember(Name = "iccardNum3")]
        [System.ComponentModel.DataAnnotations.StringLength(17)]
        public string? IccardNum3 { get; set; }

        /// <summary>
        /// 識別アイコン
        /// </summary>
        [DataMember(Name = "idiAisho3")]
        [System.ComponentModel.DataAnnotations.StringLength(32)]
        public string? IdiAisho3 { get; set; }

        /// <summary>
        /// ICカード種別
        /// </summary>
        [DataMember(Name = "idiKbn3")]
        public int? IdiKbn3 { get; set; }

        /// <summary>
        /// ICカード番号
        /// </summary>
        [DataMember(Name = "iccardNum4")]
        [System.ComponentModel.DataAnnotations.StringLength(17)]
        public string? IccardNum4 { get; set; }

        /// <summary>
        /// 識別アイコン
        /// </summary>
        [DataMember(Name = "idiAisho4")]
        [System.ComponentModel.DataAnnotations.StringLength(32)]
        public string? IdiAisho4 { get; set; }

        /// <summary>
        /// ICカード種別
        /// </summary>
        [DataMember(Name = "idiKbn4")]
        public int? IdiKbn4 { get; set; }

        /// <summary>
        /// ICカード番号
        /// </summary>
        [DataMember(Name = "iccardNum5")]
        [System.ComponentModel.DataAnnotations.StringLength(17)]
        public string? IccardNum5 { get; set; }

        /// <summary>
        /// 識別アイコン
        /// </summary>
        [DataMember(Name = "idiAisho5")]
        [System.ComponentModel.DataAnnotations.StringLength(32)]
        public string? IdiAisho5 { get; set; }

        /// <summary>
        /// ICカード種別
        /// </summary>
        [DataMember(Name = "idiKbn5")]
        public int? IdiKbn5 { get; set; }

        /// <summary>
        /// 更新日時
        /// </summary>
        [DataMember(Name = "updateTime")]
        [System.ComponentModel.DataAnnotations.StringLength(14)]
        [DateTimeStringFormat("yyyyMMddHHmmss")]
        public string? UpdateTime { get; set; }

        /// <summary>
        /// otokyuNosSign
        /// </summary>
        [DataMember(Name = "otokyuNosSign")]
        [System.ComponentModel.DataAnnotations.StringLength(64)]
        public string? OtokyuNosSign { get; set; }

        /// <summary>
        /// QR情報通知フラグ
        /// 定数：3
        /// </summary>
        [DataMember(Name = "qrnoticeFlg")]
        [System.ComponentModel.DataAnnotations.StringLength(1)]
        public string? QrnoticeFlg { get; set; }
    }
}
