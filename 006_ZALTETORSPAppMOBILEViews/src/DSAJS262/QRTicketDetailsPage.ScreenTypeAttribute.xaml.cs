using ZALTETOR.SPApp.MOBILE.BusinessCommon;
using ZALTETOR.SPApp.MOBILE.Common.Base;
using ZALTETOR.SPApp.MOBILE.Models;
using ZALTETOR.SPApp.ONPRE.Common.API.Model;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Mopups.Pages;
using Mopups.Services;
using Syncfusion.Maui.ListView;
using Constants = ZALTETOR.SPApp.MOBILE.Common.CommonConstraints.Constants;
using CollectionExtension = ZALTETOR.SPApp.MOBILE.Common.Extensions.ListExtensions;
using CryptoExtension = ZALTETOR.SPApp.MOBILE.Common.Extensions.EncryptExtensions;
using ObjectExtensions = ZALTETOR.SPApp.MOBILE.Common.Extensions.ObjectExtensions;
using StringExtensions = ZALTETOR.SPApp.MOBILE.Common.Extensions.StringExtensions;
namespace ZALTETOR.SPApp.MOBILE.Views.DSAJS262
{
    /// <summary>
    /// QRチケット詳細画面
    /// </summary>
    [ScreenTypeAttribute(ScreenType = ScreenTypeAttribute.ScreenTypeEnum.MAIN)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRTicketDetailsPage : ContentPageBase
    {
        #region メンバー変数
        #endregion
    }
}
