using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZALTETOR.SPApp.ONPRE.Common.API.Model.DTA
{
    /// <summary>
    /// DTA-QRTICKETDEVICEINFO.
    /// </summary>
    [DataContract]
    [Description("DTA-QRTICKETDEVICEINFO")]
    public class DtaQrTicketDeviceInfo
    {
        /// <summary>
        /// ディバイス識別子
        /// </summary>
        [DataMember(Name = "deviceIdentifier")]
        [Required]
        public string DeviceIdentifier { get; set; } = string.Empty;

        /// <summary>
        /// 往復区分
        /// </summary>
        [DataMember(Name = "roundTripType")]
        [Required]
        public string RoundTripType { get; set; } = string.Empty;

        /// <summary>
        /// 有効期限
        /// </summary>
        [DataMember(Name = "validDate")]
        [Required]
        public string ValidDate { get; set; } = string.Empty;
    }
}
