using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 印刷結果クラス
    /// </summary>
    [DataContract, Description("DTA-SOKIRSRST")]
    public class DtaSokiRsRst
    {
        /// <summary>
        /// ポイント情報
        /// </summary>
        [DataMember(Name = "pointInfo")]
        public RsPointInfo PointInfo { set; get; }

        /// <summary>
        /// 予約関連情報
        /// </summary>
        [DataMember(Name = "yoyakuKanrenInfo")]
        public YoyakuKanrenInfo YoyakuKanrenInfo { set; get; }

        /// <summary>
        /// 受付番号関連情報配列
        /// </summary>
        [DataMember(Name = "uketsukeBangoKanrenInfoArray")]
        public UketsukeBangoKanrenInfoArray[] UketsukeBangoKanrenInfoArray { set; get; }

        /// <summary>
        /// 行程単位情報
        /// </summary>
        [DataMember(Name = "koteiTaniInfo")]
        public KoteiTaniInfo KoteiTaniInfo { set; get; }
    }
}
