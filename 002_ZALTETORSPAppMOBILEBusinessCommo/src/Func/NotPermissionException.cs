/*
 * An EkinetException for a missing permission, with a ready-made message for background location
 * access.
 */
using System;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.Func
{
    public class NotPermissionException : EkinetException
    {
        public static string NOT_PERMISSION_BACKGROUND_LOCATION = "バックグラウンド位置情報の権限がありません。";

        public NotPermissionException(string message) : base(message) { }
    }
}
