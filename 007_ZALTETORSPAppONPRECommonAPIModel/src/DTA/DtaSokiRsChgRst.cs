using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 証票印刷クラス
    /// </summary>
    [DataContract, Description("DTA-SOKIRSCHGRST")]
    public class DtaSokiRsChgRst
    {
        /// <summary>
        /// ポイント情報
        /// </summary>
        [DataMember(Name = "pointInfo")]
        public RsChgPointInfo PointInfo { set; get; }

        /// <summary>
        /// 予約関連情報
        /// </summary>
        [DataMember(Name = "yoyakuKanrenInfo")]
        public RsChgYoyakuKanrenInfo YoyakuKanrenInfo { set; get; }

        /// <summary>
        /// 受付番号関連情報配列
        /// </summary>
        [DataMember(Name = "uketsukeBangoKanrenInfoArray")]
        public RsChgUketsukeBangoKanrenInfoArray[] UketsukeBangoKanrenInfoArray { set; get; }

        /// <summary>
        /// 行程単位情報
        /// </summary>
        [DataMember(Name = "koteiTaniInfo")]
        public RsChgKoteiTaniInfo KoteiTaniInfo { set; get; }

        /// <summary>
        /// 人員別払戻情報配列
        /// </summary>
        [DataMember(Name = "jinimbetsuHaraimodoshiInfoArray")]
        public JinimbetsuHaraimodoshiInfoArray[] JinimbetsuHaraimodoshiInfoArray { set; get; }
    }
}
