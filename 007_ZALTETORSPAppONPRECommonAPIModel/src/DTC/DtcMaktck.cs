using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{
    /// <summary>
    /// Definition about DTC-MAKTCK
    /// </summary>
    [Description("DTC-MAKTCK")]
    [DataContract]
    public class DtcMaktck
    {
        /// <summary>
        /// 予定操作区分
        /// </summary>
        [DataMember(Name = "syncCheckType")]
        [RegularExpression("[01]")]
        public string? SyncCheckType { get; set; }

        /// <summary>
        /// チェック対象テーブルリスト
        /// </summary>
        [DataMember(Name = "checkList")]
        public MasterTableInforData?[]? CheckList { get; set; }
    }
}
