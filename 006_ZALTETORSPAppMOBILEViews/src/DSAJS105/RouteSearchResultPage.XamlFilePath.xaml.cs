using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.MOBILE.Common;
using ZALTETOR.SPApp.MOBILE.Common.Extensions;
using ZALTETOR.SPApp.MOBILE.BusinessCommon;

namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS105
{
    // 【設計ガイド】経路検索
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("DSAJS105\\RouteSearchResultPage.xaml")]
    public partial class RouteSearchResultPage : ContentPageBase
    {
    }
}
