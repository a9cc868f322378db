using Android.Content;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Line
{
    /// <summary>
    /// Line連携クラス
    /// </summary>
    public class LineLinkageFunction
    {
        /// <summary>
        /// Line連携
        /// </summary>
        public static bool LineLink(string aMsg)
        {
#if ANDROID
        IOpenExternalApplication openExternalApplication = DependencyService.Get<IOpenExternalApplication>();
        return openExternalApplication.OpenExternalAppLine(aMsg);
#elif IOS
        return false;
#else
        return false;
#endif
        }

    }
}
