using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 日対応マスタ更新通知リクエスト応答データ
    /// </summary>
    [DataContract()]
    [Description("DTM-DATERELATION")]
    public class DtmDaterelation
    {
        /// <summary>
        /// 情報リスト
        /// </summary>
        [DataMember(Name = "dataList")]
        public DaterelationData[]? DataList { get; set; }
    }
}
