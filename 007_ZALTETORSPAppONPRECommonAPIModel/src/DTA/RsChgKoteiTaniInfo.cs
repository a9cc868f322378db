using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// 工程単位情報クラス
    /// </summary>
    [DataContract]
    public class RsChgKoteiTaniInfo
    {
        /// <summary>
        /// 大人人数
        /// </summary>
        [DataMember(Name = "adultCnt")]
        public int AdultCnt { set; get; }

        /// <summary>
        /// 小人人数
        /// </summary>
        [DataMember(Name = "childCnt")]
        public int ChildCnt { set; get; }

        /// <summary>
        /// 大人単価
        /// </summary>
        [DataMember(Name = "adultTnk")]
        public int AdultTnk { set; get; }

        /// <summary>
        /// 小人単価
        /// </summary>
        [DataMember(Name = "childTnk")]
        public int ChildTnk { set; get; }

        /// <summary>
        /// 大人合計
        /// </summary>
        [DataMember(Name = "adultTotal")]
        public int AdultTotal { set; get; }

        /// <summary>
        /// 小人合計
        /// </summary>
        [DataMember(Name = "childTotal")]
        public int ChildTotal { set; get; }

        /// <summary>
        /// 合計
        /// </summary>
        [DataMember(Name = "total")]
        public int Total { set; get; }

        /// <summary>
        /// ｍｖ
        /// </summary>
        [DataMember(Name = "mv")]
        public string Mv { set; get; }

        /// <summary>
        /// 路線乖離カウント
        /// </summary>
        [DataMember(Name = "rosenKaitoCnt")]
        public int RosenKaitoCnt { set; get; }

        /// <summary>
        /// 変更後の値の和
        /// </summary>
        [DataMember(Name = "hMaisu")]
        public int HMaisu { set; get; }

        /// <summary>
        /// お申込者氏名
        /// </summary>
        [DataMember(Name = "custName")]
        public string CustName { set; get; }

        /// <summary>
        /// 区間情報
        /// </summary>
        [DataMember(Name = "sectionInfo")]
        public RsChgSectionInfo SectionInfo { set; get; }

        /// <summary>
        /// 人員情報
        /// </summary>
        [DataMember(Name = "jininInfo")]
        public RsChgJininInfo JininInfo { set; get; }
    }
}
