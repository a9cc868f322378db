using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅路線情報更新通知のData
    /// </summary>
    [DataContract()]
    public class EkrosenData
    {
        /// <summary>
        /// 路線コード
        /// </summary>
        [DataMember(Name = "rtCd")]
        public string RtCd { get; set; } = default!;

        /// <summary>
        /// 路線名
        /// </summary>
        [DataMember(Name = "rtNm")]
        public string RtNm { get; set; } = default!;

        /// <summary>
        /// 表示順
        /// </summary>
        [DataMember(Name = "hyojiJun")]
        public int HyojiJun { get; set; }

        /// <summary>
        /// 乗り越し理由表示コード
        /// </summary>
        [DataMember(Name = "jouiRsnCd")]
        public string JouiRsnCd { get; set; } = default!;

        /// <summary>
        /// 改訂理由表示フラグ
        /// </summary>
        [DataMember(Name = "kaiRsnFlg")]
        public string KaiRsnFlg { get; set; } = default!;

        /// <summary>
        /// 利用可能区分
        /// </summary>
        [DataMember(Name = "riyouKanouKubun")]
        public string RiyouKanouKubun { get; set; } = default!;

        /// <summary>
        /// 新幹線フラグ
        /// </summary>
        [DataMember(Name = "shinFlg")]
        public string ShinFlg { get; set; } = default!;

        /// <summary>
        /// 残区間フラグ
        /// </summary>
        [DataMember(Name = "zaiFlg")]
        public string ZaiFlg { get; set; } = default!;

        /// <summary>
        /// 更新時刻
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; } = default!;

        /// <summary>
        /// 即時予約利用フラグ
        /// </summary>
        [DataMember(Name = "sokiYoyakuFlg")]
        public string SokiYoyakuFlg { get; set; } = default!;

        /// <summary>
        /// 列車編成は号車表示グループナンバー
        /// </summary>
        [DataMember(Name = "trainGroupNo")]
        public string TrainGroupNo { get; set; } = default!;
    }
}
