/*
 * Platform hooks for OS version, calendar and camera permission queries, jumping to the app
 * settings screen and reading a device identifier; changing camera permission reports back through
 * a bool callback.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.DeviceControl
{
    public interface IDevicePermission
    {
        string GetOsVersionOrApiLebel();
        bool AllowedDeviceAccessCalendars();
        int AllowedDeviceCamera();
        void ChangeDeviceCamera(Action<bool> callback);
        void NotifyResultRequest(bool result);
        /// <summary>
        /// 端末設定画面へ遷移
        /// </summary>
        void GotoApplicationDetailsSettings();
        /// <summary>
        /// デバイス一意情報取得
        /// </summary>
        string GetDeviceUniqueID();
    }
}
