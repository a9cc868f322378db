using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject: 企画割引表示更新通知リクエスト応答データ
    /// </summary>
    [DataContract()]
    [Description("DTM-KIWARIDISP")]
    public class DtmKiwaridisp
    {
        /// <summary>
        /// 情報リスト
        /// </summary>
        [DataMember(Name = "dataList")]
        public KiwaridispData[]? DataList { get; set; }
    }
}
