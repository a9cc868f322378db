using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTM
{

    /// <summary>
    /// DataTransferObject:  企画割引表示更新通知のデータ情報
    /// </summary>
    [DataContract()]
    public class KiwaridispData
    {
        /// <summary>
        /// 企画割引区分
        /// </summary>
        [DataMember(Name = "kiwariKbn")]
        public string KiwariKbn { get; set; } = default!;

        /// <summary>
        /// 企画乗車券コード
        /// </summary>
        [DataMember(Name = "kikakuCd")]
        public string KikakuCd { get; set; } = default!;

        /// <summary>
        /// 割引率/割引額
        /// </summary>
        [DataMember(Name = "waribikiritsugaku")]
        public int Waribikiritsugaku { get; set; }

        /// <summary>
        /// 企画割引略称表示名称
        /// </summary>
        [DataMember(Name = "kiwaridispshortName")]
        public string KiwaridispshortName { get; set; } = default!;

        /// <summary>
        /// 企画割引表示名称
        /// </summary>
        [DataMember(Name = "kiwaridispName")]
        public string KiwaridispName { get; set; } = default!;

        /// <summary>
        /// 更新時刻
        /// </summary>
        [DataMember(Name = "updateTime")]
        public string UpdateTime { get; set; } = default!;
    }
}
