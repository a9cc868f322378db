/*
 * Location permission states and platform checks. RequestLocationPermission delivers its outcome
 * through a callback rather than a return value.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.GeoLocation
{
    public enum LocationPermissionStatus
    {
        PERMISSION_NOTDETERMINED = -1,
        PERMISSION_DENIED = 0,
        PERMISSION_AUTHORIZED = 1,
        /// <summary>
        /// Has the same value 1 as PERMISSION_AUTHORIZED, so the two compare equal and cannot be
        /// told apart once stored.
        /// </summary>
        PERMISSION_AUTHORIZED_ALWAYS = 1,
        PERMISSION_AUTHORIZED_WHENINUSE = 2,
    }
    public interface ILocationPermission
    {
        void RequestLocationPermission(Action<LocationPermissionStatus> callback);
        /// <summary>
        /// Androidは端末の位置情報サービスが「オフ」になっている可能性を考慮して、
        /// OSのバージョン関係なく「位置情報アクセス権限が許可されているか」は常時true返却
        /// </summary>
        bool IsLocationAuthorityDetermined();
        /// <summary>
        /// バックグランド指定：Android:true、IOS:アクセス権限の許可するに設定されているかを判定
        /// </summary>
        bool AllowedBackgroundLocationPermission();
        /// <summary>
        /// 端末の位置情報アクセス権限：Android:端末の位置情報サービスがオンになっているかを判定
        /// </summary>
        /// <returns>オンならtrue,オフならfalseを返す</returns>
        bool IsLocationServiceEnabled();
    }
}
