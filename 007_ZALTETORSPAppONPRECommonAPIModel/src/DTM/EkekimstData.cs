using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅マスタ更新通知のDataデータ
    /// </summary>
    [DataContract()]
    public class EkekimstData
    {
        /// <summary>
        /// 路線コード
        /// </summary>
        [DataMember(Name = "rtCd")]
        public string RtCd { get; set; } = default!;

        /// <summary>
        /// 駅コード
        /// </summary>
        [DataMember(Name = "ekCd")]
        public string EkCd { get; set; } = default!;

        /// <summary>
        /// 利用可能区分
        /// </summary>
        [DataMember(Name = "riyouKanouKubun")]
        public string RiyouKanouKubun { get; set; } = default!;

        /// <summary>
        /// 登鉄事業者名
        /// </summary>
        [DataMember(Name = "ekNk")]
        public string EkNk { get; set; } = default!;

        /// <summary>
        /// 登鉄事業者名（半角）
        /// </summary>
        [DataMember(Name = "ekNkHg")]
        public string EkNkHg { get; set; } = default!;

        /// <summary>
        /// 登鉄事業者名（全角）
        /// </summary>
        [DataMember(Name = "ekNkZk")]
        public string EkNkZk { get; set; } = default!;

        /// <summary>
        /// 登鉄事業者英語名
        /// </summary>
        [DataMember(Name = "ekNkEg")]
        public string EkNkEg { get; set; } = default!;

        /// <summary>
        /// 登鉄事業者短縮名
        /// </summary>
        [DataMember(Name = "ekNkAe")]
        public string EkNkAe { get; set; } = default!;

        /// <summary>
        /// 駅フリガナ（北海道地区）
        /// </summary>
        [DataMember(Name = "ekFlHo")]
        public string EkFlHo { get; set; } = default!;

        /// <summary>
        /// 駅フリガナ（東日本地区）
        /// </summary>
        [DataMember(Name = "ekFlEn")]
        public string EkFlEn { get; set; } = default!;

        /// <summary>
        /// 駅フリガナ（東海地区）
        /// </summary>
        [DataMember(Name = "ekFlTk")]
        public string EkFlTk { get; set; } = default!;

        /// <summary>
        /// 駅フリガナ（西日本地区）
        /// </summary>
        [DataMember(Name = "ekFlNn")]
        public string EkFlNn { get; set; } = default!;

        /// <summary>
        /// 駅フリガナ（四国地区）
        /// </summary>
        [DataMember(Name = "ekFlSk")]
        public string EkFlSk { get; set; } = default!;

        /// <summary>
        /// 駅フリガナ（九州地区）
        /// </summary>
        [DataMember(Name = "ekFlKs")]
        public string EkFlKs { get; set; } = default!;

        /// <summary>
        /// 駅フリガナ（新幹線地区）
        /// </summary>
        [DataMember(Name = "ekFlSs")]
        public string EkFlSs { get; set; } = default!;

        /// <summary>
        /// 略称駅名
        /// </summary>
        [DataMember(Name = "ekRykNm")]
        public string EkRykNm { get; set; } = default!;

        /// <summary>
        /// 括弧略称駅名
        /// </summary>
        [DataMember(Name = "ekHryKNm")]
        public string EkHryKNm { get; set; } = default!;

        /// <summary>
        /// 表示順
        /// </summary>
        [DataMember(Name = "ekHyojiJun")]
        public int EkHyojiJun { get; set; }

        /// <summary>
        /// 更新時刻
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; } = default!;
    }
}
