using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅購入推奨候補更新通知リクエスト応答データ
    /// </summary>
    [DataContract()]
    [Description("DTM-EKBUYMORECANDIDATE")]
    public class DtmEkbuymorecandidate
    {
        /// <summary>
        /// 情報リスト
        /// </summary>
        [DataMember(Name = "dataList")]
        public EkbuymorecandidateData[]? DataList { get; set; }
    }
}
