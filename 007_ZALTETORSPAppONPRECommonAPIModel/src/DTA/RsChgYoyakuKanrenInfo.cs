using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 予約関連情報クラス
    /// </summary>
    [DataContract]
    public class RsChgYoyakuKanrenInfo
    {
        /// <summary>
        /// 予約番号
        /// </summary>
        [DataMember(Name = "yoyakuNo")]
        public string YoyakuNo { set; get; }

        /// <summary>
        /// ＰＮＲリファレンス
        /// </summary>
        [DataMember(Name = "pnrRef")]
        public string PnrRef { set; get; }

        /// <summary>
        /// 予約順序番号
        /// </summary>
        [DataMember(Name = "yoyakujyunNo")]
        public int YoyakujyunNo { set; get; }

        /// <summary>
        /// えきねっと受取コード
        /// </summary>
        [DataMember(Name = "ekinetUketoriCd")]
        public string EkinetUketoriCd { set; get; }
    }
}
