/*
 * Platform checks for push notification permission: whether the user has decided at all, and
 * whether permission is currently granted.
 */
namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Controller.Notification
{
    public interface INotificationPermission
    {
        /// <summary>ユーザーが明示的にプッシュ通知の使用を許可もしくは許可していない状態</summary>
        /// <returns>false:アクセス権限の許可するを選択していない場合</returns>
        bool IsNotificationAuthorityDetermined();
        /// <summary>
        /// ユーザーが明示的にプッシュ通知を許可しているか確認
        /// Android ver12、ｖer13 ローカルプッシュは、OS自体で常時通知の許可
        /// </summary>
        /// <returns> アクセス権限の許可するを選択していて、かつアクセス権限が付与されているかに基づくフラグ</returns>
        bool AllowedNotificationPermission();
    }
}
