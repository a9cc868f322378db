using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZALTETOR.SPApp.ONPRE.Common.Const;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTC
{
    /// <summary>
    /// マスタ情報
    /// </summary>
    [DataContract]
    public class MasterTableInforData
    {
        /// <summary>
        /// マスタテーブル名
        /// </summary>
        [DataMember(Name = "masterTabName")]
        [StringLength(100)]
        public string? MasterTabName { get; set; }

        /// <summary>
        /// マスタレコード件数
        /// </summary>
        [DataMember(Name = "recordNum")]
        public int? RecordNum { get; set; }

        /// <summary>
        /// マスタ最終更新日時
        /// </summary>
        [DataMember(Name = "lastUpdateTime")]
        [StringLength(14)]
        [DateTimeStringFormat("yyyyMMddHHmmss")]
        public string? LastUpdateTime { get; set; }
    }
}
