#if IOS || iOS
using UIKit;
#endif
#if ANDROID
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;
#endif
using ZALTETOR.SPApp.MOBILE.Models;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace ZALTETOR.SPApp.MOBILE.Views
{
    /// <summary>
    /// This class manages the main menu page for the application, handling clicks on various buttons
    /// and navigating to different pages based on the clicked button.
    /// </summary>
    public class Main
    {
        public void Navigations(CMenuDto__SDAJS101 menuDto,string buttonTag)
        {
            switch (buttonTag)
            {
                case "0300":
                    Shell.Current.GoToAsync(nameof(GateListPage), new Dictionary<string, object>() { { "menuDto", menuDto } });
                    break;
                case "0400":
                    Shell.Current.GoToAsync(nameof(WebDesignEditPage));
                    break;
                case "search":
                    Shell.Current.GoToAsync(nameof(OperationSearchPage));
                    break;
                case "0200":
                    Shell.Current.GoToAsync(nameof(OperationRecordPage), new Dictionary<string, object>() { { "menuDto", menuDto } });
                    break;
                case "0600":
                    Shell.Current.GoToAsync(nameof(OperationFormSearchPage));
                    break;
                case "0800":
                    Shell.Current.GoToAsync(nameof(AdvertisementManagementPage));
                    break;
                case "0900":
                    Shell.Current.GoToAsync(nameof(RemarksSchedulingPage), new Dictionary<string, object>() { { "ImportantInformationFlag", false }, { "menuDto", menuDto }});
                    break;
                case "0701":
                    Shell.Current.GoToAsync(nameof(RemarksSchedulingPage), new Dictionary<string, object>() { { "ImportantInformationFlag", true }, { "menuDto", menuDto } });
                    break;
                case "0601":
                    break;
                default:
                    break;
            }
        }
    }
}
