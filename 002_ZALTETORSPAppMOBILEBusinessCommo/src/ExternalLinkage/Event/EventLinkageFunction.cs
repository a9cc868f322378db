using Android.Content;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event
{
    /// <summary>
    /// カレンダー連携クラス
    /// </summary>
    public static class EventLinkageFunction
    {
        /// <summary>
        /// カレンダー連携
        /// </summary>
        /// <param name="aSDate">開始日時</param>
        /// <param name="aEDate">終了日時</param>
        /// <param name="aSummary">題名</param>
        /// <param name="aBody">説明</param>
        /// <param name="aLocation">場所</param>
        public static void EventLink(DateTime aSDate, DateTime aEDate, string aSummary, string aBody, string aLocation, Action<CalendarLinkErrorType> showErrMsgAction)
        {
#if ANDROID
            IOpenExternalApplication openExternalApplication = DependencyService.Get<IOpenExternalApplication>();
            openExternalApplication.OpenExternalAppEvent(aSDate, aEDate, aSummary, aBody, aLocation, showErrMsgAction);
#elif IOS
#endif
        }

        /// <summary>
        /// カレンダー連携のポップアップ表示対象のエラー種別一覧
        /// </summary>
        public enum CalendarLinkErrorType
        {
            /// <summary>
            /// アクセス許可がない
            /// </summary>
            AccessDenied = 0x01,
            /// <summary>
            /// カレンダーアプリが無い
            /// </summary>
            NotInstalled = 0x02,
        }
    }
}
