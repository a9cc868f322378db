namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl
{
    /// <summary>
    /// Platform implementations are obtained through DependencyService in DeviceBiometry.
    /// </summary>
    public interface IDeviceBiometry
    {
        /// <summary>
        /// Check Biometry Type
        /// </summary>
        /// <returns>Face/Fingerprint enabled</returns>
        bool CheckBiometryType();
    }
}
