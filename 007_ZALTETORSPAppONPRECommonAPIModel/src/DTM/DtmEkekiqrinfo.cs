using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅QR情報更新通知リクエスト応答データ
    /// </summary>
    [DataContract()]
    [Description("DTM-EKEKIQRINFO")]
    public class DtmEkekiqrinfo
    {
        /// <summary>
        /// 情報リスト
        /// </summary>
        [DataMember(Name = "dataList")]
        public EkekiqrinfoData[]? DataList { get; set; }
    }
}
