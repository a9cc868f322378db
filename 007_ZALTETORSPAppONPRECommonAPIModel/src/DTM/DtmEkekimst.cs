using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 駅マスタ更新通知リクエスト応答データー
    /// </summary>
    [DataContract()]
    [Description("DTM-EKEKIMST")]
    public class DtmEkekimst
    {
        /// <summary>
        /// 情報リスト
        /// </summary>
        [DataMember(Name = "dataList")]
        public EkekimstData[]? DataList { get; set; }
    }
}
