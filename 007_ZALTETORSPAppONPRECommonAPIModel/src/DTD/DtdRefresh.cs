using ZALTETOR.SPApp.ONPRE.Common.Const;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD
{

    /// <summary>
    /// DataTransferObject: 最終更新日時設定（端末情報更新）データ
    /// </summary>
    [DataContract()]
    [Description("DTD-REFRESH")]
    public class DtdRefresh
    {
        /// <summary>
        /// Gets or sets 端末情報
        /// </summary>
        [DataMember(Name = "deviceInfo")]
        public DtdDvInfo DeviceInfo { get; set; } = default!;

        /// <summary>
        /// Gets or sets 最終更新日時
        /// </summary>
        [StringLength(14)]
        [DateTimeStringFormat("yyyyMMddHHmmss")]
        [DataMember(Name = "lastUpdateDateTime")]
        public string? LastUpdateDateTime { get; set; }

        /// <summary>
        /// Gets or sets プッシュ通知の履歴情報更新対象から除外するか
        /// </summary>
        [DefaultValue(false)]
        [DataMember(Name = "exclusionNotification")]
        public bool ExclusionNotification { get; set; } = false;

        /// <summary>
        /// Gets or sets 予約受理情報更新対象から除外するか
        /// </summary>
        [DefaultValue(false)]
        [DataMember(Name = "exclusionReceptionResults")]
        public bool ExclusionReceptionResults { get; set; } = false;
    }
}
