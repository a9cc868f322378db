/*
 * Platform hooks for opening outside apps: a text-sending call that returns a bool, a calendar
 * event whose failures go to a callback, and a store link.
 */
using ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event;
using static ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Event.EventLinkageFunction;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage
{
    /// <summary>
    /// The using static above lets CalendarLinkErrorType be named without its enclosing
    /// EventLinkageFunction.
    /// </summary>
    public interface IOpenExternalApplication
    {
        /// <summary>
        /// 共通:駅メロ・チャンス
        /// </summary>
        bool OpenExternalAppLine(string aMsg);

        /// <summary>
        /// 共通：デバイスカレンダーへイベントを登録する
        /// </summary>
        void OpenExternalAppEvent(DateTime aSDate, DateTime aEDate, string aSummary, string aBody, string aLocation, Action<CalendarLinkErrorType> showErrMsgAction);

        /// <summary>
        /// 共通:ストアリンク
        /// </summary>
        void OpenExternalAppStore();
    }
}
