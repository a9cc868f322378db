using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// ポイント情報クラス
    /// </summary>
    [DataContract]
    public class RsPointInfo
    {
        /// <summary>
        /// 決済カード
        /// </summary>
        [DataMember(Name = "kessaiSbt")]
        public string KessaiSbt { set; get; }

        /// <summary>
        /// 申込ＦＢポイント
        /// </summary>
        [DataMember(Name = "totalfPoint")]
        public int TotalfPoint { set; get; }

        /// <summary>
        /// 申込総ＢＰＯＩＮＴ収集数
        /// </summary>
        [DataMember(Name = "totalbPoint")]
        public int? TotalbPoint { set; get; }
        /// <summary>
        /// 確定ポイント件数
        /// </summary>
        [DataMember(Name = "ktbtPointCnt")]
        public int KtbtPointCnt { set; get; }

        /// <summary>
        /// 付与ポイント（単位種別：旅等） 入力不可
        /// </summary>
        [DataMember(Name = "fuyoPointErrFlg")]
        public bool FuyoPointErrFlg { set; get; }

        /// <summary>
        /// 工程別ポイント情報配列
        /// </summary>
        [DataMember(Name = "koteiBetsuPointInfoArray")]
        public KoteiBetsuPointInfoArray[] KoteiBetsuPointInfoArray { set; get; }

        /// <summary>
        /// ボーナスポイント情報配列
        /// </summary>
        [DataMember(Name = "bonusPointInfoArray")]
        public BonusPointInfoArray[] BonusPointInfoArray { set; get; }
    }
}
