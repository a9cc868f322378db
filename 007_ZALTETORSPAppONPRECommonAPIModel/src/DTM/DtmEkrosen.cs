using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅路線情報更新通知リクエスト応答データー
    /// </summary>
    [DataContract()]
    [Description("DTM-EKROSEN")]
    public class DtmEkrosen
    {
        /// <summary>
        /// 情報リスト
        /// </summary>
        [DataMember(Name = "dataList")]
        public EkrosenData[]? DataList { get; set; }
    }
}
