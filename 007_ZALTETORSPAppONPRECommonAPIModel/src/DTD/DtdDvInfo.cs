using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTD
{

    /// <summary>
    /// DataTransferObject: 端末情報
    /// </summary>
    [DataContract()]
    [Description("DTD-DVINFO")]
    public class DtdDvInfo
    {
        /// <summary>
        /// Gets or sets 端末種別
        /// </summary>
        [RegularExpression("[01]")]
        [DataMember(Name = "deviceType")]
        public string DeviceType { get; set; } = default!;

        /// <summary>
        /// Gets or sets 端末識別
        /// </summary>
        [StringLength(300)]
        [DataMember(Name = "deviceToken")]
        public string DeviceToken { get; set; } = default!;

        /// <summary>
        /// Gets or sets インストレーションID
        /// </summary>
        [StringLength(40)]
        [DataMember(Name = "installationId")]
        public string InstallationId { get; set; } = default!;

        /// <summary>
        /// Gets or sets アラーム設定
        /// </summary>
        [DataMember(Name = "receiveNotifications")]
        public bool? ReceiveNotifications { get; set; } = default!;

        /// <summary>
        /// Gets or sets 端末モデル
        /// </summary>
        [StringLength(40)]
        [DataMember(Name = "deviceModel")]
        public string? DeviceModel { get; set; }

        /// <summary>
        /// Gets or sets 固定クッキー情報
        /// </summary>
        [StringLength(32)]
        [DataMember(Name = "fixedCookie")]
        public string? FixedCookie { get; set; }

        /// <summary>
        /// Gets or sets OSバージョン
        /// </summary>
        [StringLength(9)]
        [RegularExpression("[0-9]+(?:\\.[0-9]+)?")]
        [DataMember(Name = "osVersion")]
        public string OsVersion { get; set; } = default!;

        /// <summary>
        /// Gets or sets アプリバージョン
        /// </summary>
        [StringLength(11)]
        [RegularExpression("\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}")]
        [DataMember(Name = "appVersion")]
        public string? AppVersion { get; set; }

        /// <summary>
        /// Gets or sets 生体認証
        /// </summary>
        [StringLength(1)]
        [DataMember(Name = "biometrics")]
        public string? Biometrics { get; set; }
    }
}
