using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅略表示名優先順更新通知リクエスト応答データ
    /// </summary>
    [DataContract()]
    [Description("DTM-EKRKNYSN")]
    public class DtmEkrknysn
    {
        /// <summary>
        /// 情報リスト
        /// </summary>
        [DataMember(Name = "dataList")]
        public EkrknysnData[]? DataList { get; set; }
    }
}
