namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl
{
    public static class DeviceBiometry
    {
        /// <summary>
        /// Check Biometry Type
        /// </summary>
        /// <returns>Face/Fingerprint enabled</returns>
        public static bool DeviceCheckBiometryType()
        {
            bool isState = false;

            #if ANDROID || IOS || MACCATALYST
            isState = DependencyService.Get<IDeviceBiometry>().CheckBiometryType();
            #endif

            return isState;
        }
    }
}
