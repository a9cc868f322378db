using Android.Content;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.BusinessCommon.ExternalLinkage.Store
{
    /// <summary>
    /// ストア連携クラス
    /// </summary>
    public static class StoreLinkageFuncton
    {
        /// <summary>
        /// ストア連携
        /// </summary>
        public static void StoreLink()
        {
#if ANDROID
            IOpenExternalApplication openExternalApplication = DependencyService.Get<IOpenExternalApplication>();
            openExternalApplication.OpenExternalAppStore();
#elif IOS
#endif
        }

    }
}
